/*
 * SetRaiseRateAppear steps rateAppear by dRate and clamps it to rateMin..rateMax. Reset restores
 * the last SaveRateAppear value, or does nothing if none was saved.
 */
using UnityEngine;

[System.Serializable]
public class RateAppearInfo {

    public float rateAppear = 0;
    public float dRate;

    public float rateMin = 0;
    public float rateMax;
    float save_RateAppear;

    bool hasSaved;

    public void SaveRateAppear()
    {
        hasSaved = true;
        save_RateAppear = rateAppear;
    }

    public void Reset()
    {
        if (!hasSaved) {

            return;
        }

        rateAppear = save_RateAppear;
    }

    public void SetRaiseRateAppear()
    {
        rateAppear += dRate;

        if(rateAppear > rateMax)
        {
            rateAppear = rateMax;
        }
        else if(rateAppear < rateMin)
        {
            rateAppear = rateMin; 
        }
    }

        
}
