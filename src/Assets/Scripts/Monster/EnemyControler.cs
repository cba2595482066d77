/*
 * Unity component holding an enemy's configuration (type, item drops and drop counts, health bar
 * prefab and placeholder, score bonus, death effect) plus protected movement, animation and
 * body-piece state; callers read the character info through GetInfo.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

public class EnemyControler : MonoBehaviour {
	public enum EnemyType {
		monster,
		boss,
		other
	}

	public EnemyType enemyType;

	public GameObject body;

	public ItemTypeDrop[] itemTypeDrop;
	
	public int minItemDrop;

	public int maxItemDrop;
	
	protected ItemTypeDrop[] save_itemTypeDrop;

	public GameObject hpBarPrefab;

	public GameObject hpBarPlaceHolder;

	protected GameObject hpBar;

	protected HealthBarController healthBarController;

	public int scoreBonus;

	protected Animator animator;

	protected float deltaSpeed;

	protected float timeToMove;

	protected float speed;

	protected float save_deltaSpeed;

	protected float save_speed;

	protected MyCharacterInfo info;

	public GameObject effDie;

	protected List<GameObject> piecesOfBody;

	/// <summary>
	/// Returns the stored info field, which is null until something assigns it.
	/// </summary>
	public MyCharacterInfo GetInfo() {
		return info;
	}
	
	public void DestroyEnemy() {
	}

}
