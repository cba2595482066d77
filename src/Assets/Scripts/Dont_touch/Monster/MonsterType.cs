/*
 * A serializable monster entry holding a sprite object, hit points and score bonus.
 */
using UnityEngine;

[System.Serializable]
public class MonsterType  {
    public GameObject monsterSprite;
    public float hp;
    public int scoreBonus;

}
