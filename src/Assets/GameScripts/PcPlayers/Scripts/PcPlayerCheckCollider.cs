/*
 * Trigger handler on a child object of the player ship that sorts what it touches by tag. Items go
 * through collection, which grants gold, jewels, power-ups or score and then removes the item.
 * Enemies, meteors and enemy bullets make the player controller register a hit. Awake caches the
 * parent object and its controller, so this component has to sit directly under the player.
 */
using UnityEngine;

public class PcPlayerCheckCollider : MonoBehaviour
{
    protected GameObject pcPlayer;
    private PcPlayerControler pcPlayerControler;

    void Start()
    {        
    }

    protected void Awake ()
    {
        // The parent is taken as the player; its controller is looked up once here and reused on
        // every trigger.
        pcPlayer = transform.parent.gameObject;
        pcPlayerControler = pcPlayer.GetComponent<PcPlayerControler>();
    }

    protected void OnTriggerEnter2D(Collider2D other)
    {
        XuLyVaCham(other);
    }

    protected void XuLyVaCham(Collider2D other)
    {
        // Tags are checked in order and at most one branch runs per contact; any other tag is
        // ignored.
        if (other.CompareTag("Item"))
        {
            XuLyAnItem(other.gameObject);
        }
        else if (other.CompareTag("Enemy"))
        {
            pcPlayerControler.SetUpHit();
        }
        else if (other.CompareTag("Meteor"))
        {
            pcPlayerControler.SetUpHit();
        }
        else if (other.CompareTag("BulletOfEnemy"))
        {
            pcPlayerControler.SetUpHit();
        }
    }

    protected void XuLyAnItem(GameObject other)
    {
        // The item's collider lives on a child, so the item controller is fetched from that
        // child's parent.
        ItemControler itemControler = other.transform.parent.GetComponent<ItemControler>();
        if (itemControler == null)
        {
            return;
        }

		// Items that cannot be collected yet are skipped before any effect, sound or reward.
		if (!itemControler.CanBeCollected) {
			return;
		}

        if (EffectManager.GetInstance() != null)
        {
            // The collect effect starts at the item and is given a target at the player's x and
            // the wave end y.
            EffectManager.GetInstance().CreateEffect(itemControler.effectCollected, other.transform.position, other, 0, new Vector2(pcPlayerControler.transform.position.x, GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave));
        }

        switch (itemControler.id)
        {
            case ItemControler.ItemID.gold00:
            case ItemControler.ItemID.gold01:
            case ItemControler.ItemID.gold02:
            case ItemControler.ItemID.gold03:
                if (GamePlayManager.GetInstance() != null)
                {
                    // With a double gold consumable in stock, the item's own goldBonus is doubled
                    // before it is added, e.g. 5 becomes 10.
                    if (ConsumableItemManager.Instance.DoubleGoldItem != null && ConsumableItemManager.Instance.DoubleGoldItem.quantity > 0)
                    {
                        itemControler.goldBonus *= 2;
                    }

                    // gold00 plays the coin sound; every other gold ID plays the gem sound.
                    if (itemControler.id == ItemControler.ItemID.gold00)
                    {
                        AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.collectCoint, 1f);
                    }
                    else
                    {
                        AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.collectGem, 1f);
                    }

                    GamePlayManager.GetInstance().collectionInfo.gold += itemControler.goldBonus;
                }

                // Every gold ID except gold00 counts as a jewel; the counter is incremented and
                // then pushed to TempDataManager.
                if(itemControler.id != ItemControler.ItemID.gold00)
                {
                    PlayerSetting.Instance.achievementValueDetail.countJewelCollected++;
                    TempDataManager.Instance.SetValueToAchivement(AchievementValueInfo.AchivementValueType.collectJewels, PlayerSetting.Instance.achievementValueDetail.countJewelCollected);
                }

                break;

            // Each power-up plays its sound, turns on its effect in the player controller and
            // bumps the shared power-up achievement count.
            case ItemControler.ItemID.itemDoubleBullet:
                AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.collectPowerUp, 1f);
                pcPlayerControler.UsingDoubleBulletItem();
                PlayerSetting.Instance.achievementValueDetail.countPowerUpCollected += 1;
                TempDataManager.Instance.SetValueToAchivement(AchievementValueInfo.AchivementValueType.collectPowerUp, PlayerSetting.Instance.achievementValueDetail.countPowerUpCollected);
                break;
           
            case ItemControler.ItemID.itemMagnet:
                AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.collectPowerUp, 1f);
                pcPlayerControler.UsingMagnetItem();
                PlayerSetting.Instance.achievementValueDetail.countPowerUpCollected += 1;
                TempDataManager.Instance.SetValueToAchivement(AchievementValueInfo.AchivementValueType.collectPowerUp, PlayerSetting.Instance.achievementValueDetail.countPowerUpCollected);
                break;
            
            case ItemControler.ItemID.itemSpeedUp:
                AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.collectPowerUp, 1f);
                pcPlayerControler.UsingSpeedUpItem();
                PlayerSetting.Instance.achievementValueDetail.countPowerUpCollected += 1;
                TempDataManager.Instance.SetValueToAchivement(AchievementValueInfo.AchivementValueType.collectPowerUp, PlayerSetting.Instance.achievementValueDetail.countPowerUpCollected);
                break;

            case ItemControler.ItemID.itemDoubleScore:
                AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.collectDoubleScore, 1f);
                pcPlayerControler.UsingDoubleScore();
                PlayerSetting.Instance.achievementValueDetail.countPowerUpCollected += 1;
                TempDataManager.Instance.SetValueToAchivement(AchievementValueInfo.AchivementValueType.collectPowerUp, PlayerSetting.Instance.achievementValueDetail.countPowerUpCollected);
                break;
        }

        if (pcPlayer != null)
        {
            if (pcPlayerControler != null)
            {
                // Score is added only if the player controller allows it and the bonus is
                // positive; the popup shows twice the added amount, so a bonus of 10 adds 10 and
                // shows 20.
                if (pcPlayerControler.CanGetScoreFromCollectCoins() && itemControler.scoreBonus > 0)
                {
                    GamePlayManager.GetInstance().collectionInfo.killingScore += itemControler.scoreBonus;
                    ScorePopupManager.CreatePopup(transform.position, (itemControler.scoreBonus * 2).ToString());
                }
            }
        }

        // Removal comes last, after every reward has been read from the item controller.
        other.transform.parent.GetComponent<ItemControler>().DestroyItem();
    }
}
