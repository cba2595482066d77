/// <summary>
/// Shot types, with none as the first and default value.
/// </summary>
public enum BulletShotType
{
	none,
	normal,
	copy,
	doubleBullet,
	explosion,
	freeze,
	item,
	laser,
	learnerDoubleScore,
	learnerDualGun,
	learnerHyperDash,
	learnerMagnetic,
	penetration,
	pursue,
	shield
}
