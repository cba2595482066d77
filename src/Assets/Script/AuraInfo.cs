/*
 * Serializable pairing of an aura prefab with a local-space position, editable in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class AuraInfo {
    public GameObject auraPrefab;
    public Vector3 positionLocal;

}
