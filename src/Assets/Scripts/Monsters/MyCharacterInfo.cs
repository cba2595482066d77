/*
 * Unity component holding a character's element type, hit points, armor flag and a separately
 * stored hit-point value.
 */
using UnityEngine;

public class MyCharacterInfo : MonoBehaviour
{
	public enum Element
	{
		normal,
		fire,
		ice,
		steel,
	}
	
	public Element element;
    public float hp;
	public bool hasArmor;

    private float saveHp;
    public float SaveHp
    {
        get
        {
            return saveHp;
        }
        set
        {
            saveHp = value;
        }
    }

}
