/*
 * Converts 2D trigger contacts on a child collider of the player ship into game events. Enemy,
 * Meteor and BulletOfEnemy contacts call SetUpHit on the parent's PcPlayer04Controller, and Item
 * contacts run the pickup routine. Awake caches the parent and controller that every later step
 * reads, and contacts are ignored until the controller reports IsInstalled. A pickup validates the
 * item, spawns an optional effect, updates gold, power-ups and achievement counters by item ID,
 * adds an optional score bonus, and destroys the item.
 */
using UnityEngine;

public class PcPlayer04CheckCollider : PcPlayerCheckCollider
{
	PcPlayer04Controller pcPlayer04Controler;
	
	void Awake()
	{
		// Because the collider is on a child object, the player object and PcPlayer04Controller
		// are taken from the parent. The trigger handler needs that controller to be present.
		pcPlayer = transform.parent.gameObject;
		pcPlayer04Controler = pcPlayer.GetComponent<PcPlayer04Controller>();
	}

	void OnTriggerEnter2D(Collider2D other) 
	{
		// No contact, hostile or item, is processed before the controller is installed.
		if(!pcPlayer04Controler.IsInstalled)
			return;
		XuLyVaCham(other);
	}

	private void XuLyVaCham(Collider2D other)
	{
		// Only Item, Enemy, Meteor and BulletOfEnemy tags are acted on; any other tag passes
		// through.
		if(other.CompareTag("Item"))
		{
			XuLyAnItem(other.gameObject);
		}
		else if(other.CompareTag("Enemy"))
		{
			pcPlayer04Controler.SetUpHit();
		}
		else if (other.CompareTag("Meteor"))
		{
			pcPlayer04Controler.SetUpHit();
		}
		else if (other.CompareTag("BulletOfEnemy"))
		{
			pcPlayer04Controler.SetUpHit();
		}
	}

	private void XuLyAnItem(GameObject other)
	{
		// ItemControler is fetched from the parent of the tagged collider. If none is found, or
		// CanBeCollected is false, nothing is awarded and the item stays.
		ItemControler item = other.transform.parent.GetComponent<ItemControler>(); 
		if(item == null)
		{
			return;
		}
		if(!item.CanBeCollected)
		{
			return;
		}
		//neu co hieu ung khi nhat thi se tao ra
		if (EffectManager.GetInstance() != null)
		{
			EffectManager.GetInstance().CreateEffect(
					item.effectCollected, 
					other.transform.position, 
					other, 
					0f,
					new Vector2(pcPlayer04Controler.transform.position.x, GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave));
		}
		
		//neu la item tien thi cong tien
		ItemControler.ItemID id = item.id;
		switch( id )
		{
		// The gold IDs share one branch. gold00 plays the coin sound; gold01 to gold03 play the
		// gem sound and count as jewels. With double gold active, goldBonus 12 adds 24 to
		// collectionInfo.gold.
		case ItemControler.ItemID.gold00:
		case ItemControler.ItemID.gold01:
		case ItemControler.ItemID.gold02:
		case ItemControler.ItemID.gold03:
			if(GamePlayManager.GetInstance()!= null)
			{
				long goldAmount = item.goldBonus;
				if (ConsumableItemManager.Instance.DoubleGoldItem != null && 
					ConsumableItemManager.Instance.DoubleGoldItem.quantity > 0) 
				{
					goldAmount *= 2;
				}
				if (id == ItemControler.ItemID.gold00)
					AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.collectCoint, 1f);
				else
					AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.collectGem, 1f);

				GamePlayManager.GetInstance().collectionInfo.gold += goldAmount;
			}
			
			// Jewels are counted outside the GamePlayManager check, so this still runs when that
			// manager is missing.
			if (id != ItemControler.ItemID.gold00) //ngoc
			{
				PlayerSetting.Instance.achievementValueDetail.countJewelCollected++;
				TempDataManager.Instance.SetValueToAchivement (AchievementValueInfo.AchivementValueType.collectJewels, 
					PlayerSetting.Instance.achievementValueDetail.countJewelCollected);
			}
			break;
			
			//power up
		case ItemControler.ItemID.itemDoubleBullet:
			// Each power-up case plays a sound, starts the effect via the controller, and
			// increments countPowerUpCollected before sending the total to TempDataManager.
			AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.collectPowerUp, 1f);
			pcPlayer04Controler.UsingDoubleBulletItem();

			//ghi nhan item thu thap dc
			PlayerSetting.Instance.achievementValueDetail.countPowerUpCollected += 1;
			TempDataManager.Instance.SetValueToAchivement (AchievementValueInfo.AchivementValueType.collectPowerUp, 
				PlayerSetting.Instance.achievementValueDetail.countPowerUpCollected);
			break;
			
		case ItemControler.ItemID.itemMagnet:
			AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.collectPowerUp, 1f);
			pcPlayer04Controler.UsingMagnetItem();

			//ghi nhan item thu thap dc
			PlayerSetting.Instance.achievementValueDetail.countPowerUpCollected += 1;
			TempDataManager.Instance.SetValueToAchivement (AchievementValueInfo.AchivementValueType.collectPowerUp, 
				PlayerSetting.Instance.achievementValueDetail.countPowerUpCollected);
			break;
			
		case ItemControler.ItemID.itemSpeedUp:
			AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.collectPowerUp, 1f);
			pcPlayer04Controler.UsingSpeedUpItem();

			//ghi nhan item thu thap dc
			PlayerSetting.Instance.achievementValueDetail.countPowerUpCollected += 1;
			TempDataManager.Instance.SetValueToAchivement (AchievementValueInfo.AchivementValueType.collectPowerUp, 
				PlayerSetting.Instance.achievementValueDetail.countPowerUpCollected);
			break;
			
		case ItemControler.ItemID.itemDoubleScore:
			AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.collectDoubleScore, 1f);
			pcPlayer04Controler.UsingDoubleScore();

			//ghi nhan item thu thap dc
			PlayerSetting.Instance.achievementValueDetail.countPowerUpCollected += 1;
			TempDataManager.Instance.SetValueToAchivement (AchievementValueInfo.AchivementValueType.collectPowerUp, 
				PlayerSetting.Instance.achievementValueDetail.countPowerUpCollected);
			break;
		}
		
		//neu item day co diem thi cong diem
		if(pcPlayer != null && pcPlayer04Controler != null && pcPlayer04Controler.CanGetScoreFromCollectCoins() && item.scoreBonus > 0)
		{
			// Requires the controller to allow scoring from coins and a positive scoreBonus. For
			// example, scoreBonus 40 adds 40 to killingScore, with a "40" popup at this collider's
			// position.
			GamePlayManager.GetInstance().collectionInfo.killingScore += item.scoreBonus;
            ScorePopupManager.CreatePopup(transform.position, item.scoreBonus.ToString());
		}
		
		//destroy item
		other.transform.parent.GetComponent<ItemControler>().DestroyItem();
	}
}
