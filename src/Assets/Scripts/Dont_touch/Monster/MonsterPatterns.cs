/*
 * A serializable entry pairing a monster pattern object with its tyLeXuatHien value.
 */
using UnityEngine;

[System.Serializable]
public class MonsterPatterns {
    public GameObject pattern;
    public float tyLeXuatHien;
}
