/*
 * Holds the fields shared by all boss controllers. SetUpAttackAction passes the next-attack
 * request, by id, to the matching controller on the same object through GetComponent. DestroyEnemy
 * returns the boss to the "Bosses" pool, which is what lets a subclass's OnDespawned reset it.
 */
using UnityEngine;

public class BossControler : EnemyControler {

	public enum IDBoss
	{
		boss00,
		boss01,
		boss02,
		boss03,
		boss04,
		boss05,
		boss06,
		boss07
	}
	public IDBoss id;
	public float additionalSpeed;
	public float speedToLeft;
	protected int level;
	protected bool isInstalled;
	protected bool canBeDamaged;
	protected float hpMultiplier;
	public int Level {
		get{ return this.level;}
	}

	public void SetUpAttackAction()
	{
		// The id must match the controller on the same GameObject; an id with no matching case
		// does nothing.
		switch (this.id) {
		case IDBoss.boss00:
			GetComponent<Boss00Controler> ().SetUpAttackActionMore ();
			break;
		case IDBoss.boss01:
			GetComponent<Boss01Controller> ().SetUpAttackActionMore ();
			break;
		case IDBoss.boss02:
			GetComponent<Boss02Controller> ().SetUpAttackActionMore ();
			break;
		case IDBoss.boss03:
			GetComponent<Boss03Controller> ().SetUpAttackActionMore ();
			break;
		case IDBoss.boss04:
			GetComponent<Boss04Controller> ().SetUpAttackActionMore ();
			break;
		case IDBoss.boss05:
			GetComponent<Boss05Controller> ().SetUpAttackActionMore ();
			break;
		case IDBoss.boss06:
			GetComponent<Boss06Controller> ().SetUpAttackActionMore ();
			break;
		case IDBoss.boss07:
			GetComponent<Boss07Controller> ().SetUpAttackActionMore ();
			break;
		}
	}
	public void DestroyEnemy()
	{
		// An inactive boss is treated as already despawned and is not sent to the pool again.
		if (!this.gameObject.activeSelf) {
			return;
		}
		PathologicalGames.PoolManager.Pools ["Bosses"].Despawn (this.gameObject.transform);
	}
}
