using UnityEngine;
using System.Collections;

public class PcPlayer02Controller : PcPlayerControler
{
	public GameObject explosionRevivePrefab;
	public GameObject permanentMagnet;
	public GameObject trailEffect;

	private bool canRevive;
	
	public void InstallMore() 
	{
		canRevive = true;
	}

	public bool CanRevive
	{
		get
		{
			return canRevive;
		}
		set
		{
			canRevive = value;
		}
	}

	public void SetUpRevive()
	{
		if(!CanDie ())
			return;

		if(CanRevive)
		{
			CanRevive = false;
			StartCoroutine(DoActionRevive());
		}
	}

	private IEnumerator DoActionRevive()
	{
		//eff doi mau do ran ra
		if (EffectManager.GetInstance() != null)
		{
			EffectManager.GetInstance().CreateEffect(
					effect.effHitPrefab, 
					transform.position, 
					gameObject, 
					0f,
					new Vector2(transform.position.x, GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave));
		}

		//thi pc bien mat
		canTouch = false;

		//nhung buff dang su dung deu mat di
		if (isUsingDoubleBullet)
		{
			StopUsingDoubleBulletItem ();
		}
		if (isUsingMagnetItem)
		{
			StopUsingMagnetItem ();
		}
		if (isUsingDoubleScore)
		{
			StopUsingDoubleScore();
		}

		permanentMagnet.SetActive (false);
		//trail effect
		if (trailEffect != null)
		{
			trailEffect.SetActive(false);
		}

		//thoi diem nay vo thi gun bien mat
		transform.localScale = new Vector3(0f,0f,0f);
		gunControler.PauseShot();

		//sau 1 tgian thi chay visual effect "nos"
		yield return new WaitForSeconds(1f);

		//thi sau cai nos la hien lai
		transform.localScale = new Vector3(1f,1f,1f);

		canTouch = true;
		permanentMagnet.SetActive (true);
		//trail effect
		if (trailEffect != null)
		{
			trailEffect.SetActive(true);
		}
		
		gunControler.ResumeShot();

		//bom
		if (explosionRevivePrefab != null && ExplosionManager.GetInstance () != null) 
		{
			BulletInfo _bulletInfo = explosionRevivePrefab.GetComponent<BulletInfo>();
			ExplosionManager.GetInstance().CreateExplosion(explosionRevivePrefab, transform.position, 0f, _bulletInfo);
		}
	}

    //Huy chinh no
    public void SelfDestruction() {
        Destroy(gameObject);
    }
}
