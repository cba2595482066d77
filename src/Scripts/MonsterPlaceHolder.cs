/*
 * Spawn point in a pattern; when monsterPrefab is set, its hp and scoreBonus replace the
 * level-based monster's.
 */
using UnityEngine;

public class MonsterPlaceHolder : MonoBehaviour {

    public GameObject monsterPrefab;
    public float hp = 0;
    public int scoreBonus = 0;

    public bool moveToDestination = false;
    public Vector3 destination;

}
