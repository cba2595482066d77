/*
 * Serializable holder of sleep aura info set in the Inspector, plus a runtime sleep aura object
 * reached through a plain get/set property.
 */
using UnityEngine;

[System.Serializable]
public class AuraOfPet
{ 
    public AuraInfo sleepAuraInfo;
    private GameObject sleepAura;

    public GameObject SleepAura
    {
        get
        {
            return this.sleepAura;
        }
        set
        {
            this.sleepAura = value;
        }
    }

}
