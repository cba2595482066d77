/// <summary>
/// Bullet elements: five single elements and four pairings of two.
/// </summary>
public enum BulletElement
{
	normal,
	fire,
	ice,
	lightning,
	dark,
	darkfire,
	electricFire,
	darkWater,
	electricWater
}
