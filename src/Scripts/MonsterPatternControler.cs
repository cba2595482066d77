/*
 * Flag that a monster wave reads to decide whether killing every monster earns a bonus.
 */
using UnityEngine;

public class MonsterPatternControler : MonoBehaviour {


    public bool canBonusScoreWhenKillAll;
}
