using UnityEngine;

public class BulletInfo : MonoBehaviour
{
    public enum BulletStyle
    {
        normal,
        canExplode,
        pursue,
        laser,
    }
    public enum Element
    {
        normal,
        fire,
        ice,
        lightning,
        dark,
    }
    public BulletStyle style;
    public Element element;
	public GameObject effectHit;
    public GameObject explosionBonus;
    public float damageBasic;

    public GameObject effCritical;
    public float criticalChance;

    public float armorPierceDamage = 1.0f;

    // Khi dan no che' can jet boss thi khong lm j ca
    public bool canDamageToBoss = true;

    public float slowRatio;

    public bool canDestroyMeteor = false;
    /// <summary>
    /// Đạn giờ đây đã xuyên thấu đc thì phải xác định là no có xóa thiên thạch đc hay không
    /// </summary>
    public bool canPenetrated = false;

	public AudioClip soundExplode;

	public float GetTotalDamage(MyCharacterInfo.Element _elementOfTarget)
	{
		float damage = damageBasic * GetElementRatio(_elementOfTarget);

		if (Random.Range(0f, 100f) < criticalChance)
		{
			damage *= 2f;
			AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.critical, 1f);
			EffectManager.GetInstance().CreateEffect(effCritical, transform.position, null, 0f, transform.position);
		}
		return damage;
	}

	// Neutral 100% to all, Water 200% to Fire and 150% to Steel, Fire 200% to Water and 150% to neutral,
	// Electricity 300% to Steel, Darkness 150% to all (GameInformationManager.InitBulletElementDetail)
	private float GetElementRatio(MyCharacterInfo.Element _elementOfTarget)
	{
		switch (element)
		{
		case Element.ice:
			if (_elementOfTarget == MyCharacterInfo.Element.fire) return 2f;
			if (_elementOfTarget == MyCharacterInfo.Element.steel) return 1.5f;
			break;
		case Element.fire:
			if (_elementOfTarget == MyCharacterInfo.Element.ice) return 2f;
			if (_elementOfTarget == MyCharacterInfo.Element.normal) return 1.5f;
			break;
		case Element.lightning:
			if (_elementOfTarget == MyCharacterInfo.Element.steel) return 3f;
			break;
		case Element.dark:
			return 1.5f;
		}
		return 1f;
	}

	// Armoured targets only take the armour-piercing damage of a hit
	public float GetArmorPierceDamage()
	{
		return armorPierceDamage;
	}
}
