/*
 * Pairs a meteor layout object with its weighted appearance chance.
 */
using UnityEngine;

[System.Serializable]
public class MeteorPatterns {
    public GameObject pattern;
    public RateAppearInfo rateAppearInfo;
}
