/*
 * Handles trigger contacts on a child collider of the player, and ignores them until the player
 * controller is installed. Contacts tagged Item are collected, while Enemy, Meteor and
 * BulletOfEnemy call the controller's SetUpHit. Collecting plays a sound, applies gold or a
 * power-up, updates achievement counters, may add score, and then destroys the item.
 */
using UnityEngine;

public class PcPlayer00CheckCollider : PcPlayerCheckCollider
{
	private PcPlayer00Controller pcPlayer00Controler;

	void Awake()
	{
		// This collider object must be a direct child of the player, whose controller is looked up
		// once and cached.
		pcPlayer = transform.parent.gameObject;
		pcPlayer00Controler = pcPlayer.GetComponent<PcPlayer00Controller>();
	}

	void OnTriggerEnter2D(Collider2D other)
	{
        if (!pcPlayer00Controler.IsInstalled)
        {
            return;
        }

        XuLyVaCham(other);
	}


    void XuLyVaCham(Collider2D other)
    {
        if (other.CompareTag("Item"))
        {

            XuLyAnItem(other.gameObject);
        }
        else if (other.CompareTag("Enemy"))
        {
            pcPlayer00Controler.SetUpHit();
        }
        else if (other.CompareTag("Meteor"))
        {
            pcPlayer00Controler.SetUpHit();
        }
        else if (other.CompareTag("BulletOfEnemy"))
        {
            pcPlayer00Controler.SetUpHit();

        }


    }

	void XuLyAnItem(GameObject other)
	{
		// The item's collider is a child of the object that holds ItemControler.
		var itemControler = other.transform.parent.GetComponent<ItemControler>();

		if(itemControler == null) { return; }

        if (!itemControler.CanBeCollected) { return; }

        
     
        if (EffectManager.GetInstance() != null)
		EffectManager.GetInstance().CreateEffect(itemControler.effectCollected, other.transform.position, other, 0,
			new Vector2(pcPlayer00Controler.transform.position.x, GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave));

		switch(itemControler.id)
		{
			// All four gold ids add goldBonus, doubled when the double-gold item has quantity; for
			// example, 50 becomes 100. Gold00 plays the coin sound and the others play the gem
			// sound.
			case ItemControler.ItemID.gold00:
			case ItemControler.ItemID.gold01:
			case ItemControler.ItemID.gold02:
			case ItemControler.ItemID.gold03:
                if (GamePlayManager.GetInstance() != null)
                {
                    long goldBonus = itemControler.goldBonus;
                    
                    if (ConsumableItemManager.Instance.DoubleGoldItem != null
						&& ConsumableItemManager.Instance.DoubleGoldItem.quantity > 0)
                    {
                        goldBonus *= 2;
                    }

                    if (itemControler.id == ItemControler.ItemID.gold00)
                    {
                        AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.collectCoint, 1f);
                    }
                    else {
                        AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.collectGem, 1f);
                    }
                    GamePlayManager.GetInstance().collectionInfo.gold += goldBonus;

                }

                // Only gold01 to gold03 count as jewels for the achievement.
                if (itemControler.id != ItemControler.ItemID.gold00)
				{
					PlayerSetting.Instance.achievementValueDetail.countJewelCollected++;
					TempDataManager.Instance.SetValueToAchivement(AchievementValueInfo.AchivementValueType.collectJewels, PlayerSetting.Instance.achievementValueDetail.countJewelCollected);
				}

			break;
			// Each power-up calls its own controller method but increments the same power-up
			// achievement counter.
			case ItemControler.ItemID.itemDoubleBullet:
                AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.collectPowerUp, 1f);
				pcPlayer00Controler.UsingDoubleBulletItem();
				PlayerSetting.Instance.achievementValueDetail.countPowerUpCollected ++;
				TempDataManager.Instance.SetValueToAchivement(AchievementValueInfo.AchivementValueType.collectPowerUp, PlayerSetting.Instance.achievementValueDetail.countPowerUpCollected);
			break;
			case ItemControler.ItemID.itemMagnet:
                AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.collectPowerUp, 1f);
				pcPlayer00Controler.UsingMagnetItem();
				PlayerSetting.Instance.achievementValueDetail.countPowerUpCollected ++;
				TempDataManager.Instance.SetValueToAchivement(AchievementValueInfo.AchivementValueType.collectPowerUp, PlayerSetting.Instance.achievementValueDetail.countPowerUpCollected);
			break;
			case ItemControler.ItemID.itemSpeedUp:
                AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.collectPowerUp, 1f);
				pcPlayer00Controler.UsingSpeedUpItem();
				PlayerSetting.Instance.achievementValueDetail.countPowerUpCollected ++;
				TempDataManager.Instance.SetValueToAchivement(AchievementValueInfo.AchivementValueType.collectPowerUp, PlayerSetting.Instance.achievementValueDetail.countPowerUpCollected);
			break;
			case ItemControler.ItemID.itemDoubleScore:
                AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.collectDoubleScore, 1f);
				pcPlayer00Controler.UsingDoubleScore();
				PlayerSetting.Instance.achievementValueDetail.countPowerUpCollected ++;
				TempDataManager.Instance.SetValueToAchivement(AchievementValueInfo.AchivementValueType.collectPowerUp, PlayerSetting.Instance.achievementValueDetail.countPowerUpCollected);
			break;
		}
        
        //tang diem neu an dau sao
        
		if(pcPlayer != null && pcPlayer00Controler != null && pcPlayer00Controler.CanGetScoreFromCollectCoins() && itemControler.scoreBonus > 0)
		{
			GamePlayManager.GetInstance().collectionInfo.killingScore += itemControler.scoreBonus;
            ScorePopupManager.CreatePopup(transform.position, itemControler.scoreBonus.ToString()); 
		}

		// The item is destroyed last, after every field it provides has been read.
		other.transform.parent.GetComponent<ItemControler>().DestroyItem();
	}
}
