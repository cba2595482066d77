/*
 * Per-spawn-point settings that are passed into each spawned meteor's Install.
 */
using UnityEngine;

public class MeteorPlaceHolder : MonoBehaviour{
    public MeteorControler.TypeSpawn typeSpawn;
    public bool isFolowPlayer;
    public float speedBonus;
}
