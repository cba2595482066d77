/*
 * Serializable pairing of a bullet GameObject with the damage it deals.
 */
using UnityEngine;
using System;

[Serializable]
public class BulletOfTargetType {
	public GameObject bulletImage;
	public float damage;
}
