/*
 * Turns 2D trigger contacts on a player ship's child collider into gameplay results for the
 * PcPlayer05Controller on the parent object. Awake links the parent and its controller.
 * OnTriggerEnter2D drops contacts until the controller reports IsInstalled, then XuLyVaCham routes
 * by tag: hazards call SetUpHit and items go to XuLyAnItem. XuLyAnItem grants the item's gold,
 * counters, achievement values and score, then destroys the item, all within the one contact.
 */
using UnityEngine;

public class PcPlayer05CheckCollider : PcPlayerCheckCollider
{
    /// <summary>
    /// Set in Awake and dereferenced by every trigger handler, so the parent object must carry a
    /// PcPlayer05Controller.
    /// </summary>
    private PcPlayer05Controller pcPlayer05Controler;

    void Awake()
    {
        // The collider sits on a child object, so the inherited pcPlayer field is pointed at the
        // parent, where the controller lives.
        pcPlayer = transform.parent.gameObject;
        pcPlayer05Controler = pcPlayer.GetComponent<PcPlayer05Controller>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Contacts before installation are dropped, not queued, so an item touched then is neither
        // collected nor destroyed.
        if (!pcPlayer05Controler.IsInstalled)
        {
            return;
        }

        XuLyVaCham(other);
    }

    private void XuLyVaCham(Collider2D other)
    {
        if (other.CompareTag("Item"))
        {
            // Passes the collider's own object; XuLyAnItem reads the ItemControler from that
            // object's parent.
            XuLyAnItem(other.gameObject);
        }
        else if (other.CompareTag("Enemy"))
        {
            // Enemy, Meteor and BulletOfEnemy all cause the same hit; any other tag is ignored.
            pcPlayer05Controler.SetUpHit();
        }
        else if (other.CompareTag("Meteor"))
        {
            pcPlayer05Controler.SetUpHit();
        }
        else if (other.CompareTag("BulletOfEnemy"))
        {
            pcPlayer05Controler.SetUpHit();
        }
    }

    private void XuLyAnItem(GameObject other)
    {
        // The item script is on the parent of the object that owns the collider, not on the
        // collider object itself.
        ItemControler itemControler = other.transform.parent.GetComponent<ItemControler>();
        if (itemControler == null)
        {
            return;
        }

        // An item that cannot be collected is left untouched: no effect, no reward and no
        // destruction.
        if (!itemControler.CanBeCollected)
        {
            return;
        }

        if (EffectManager.GetInstance() != null)
        {
            // The effect is sent toward a point built from the player's x and the wave's end y
            // from waveManagerInfo.
            EffectManager.GetInstance().CreateEffect(itemControler.effectCollected, other.transform.position, other, 0, new Vector2(pcPlayer05Controler.transform.position.x, GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave));
        }

        switch (itemControler.id)
        {
            case ItemControler.ItemID.gold00:
            case ItemControler.ItemID.gold01:
            case ItemControler.ItemID.gold02:
            case ItemControler.ItemID.gold03:
                if (GamePlayManager.GetInstance() != null)
                {
                    // The bonus doubles while the double-gold consumable exists with a quantity
                    // above zero, e.g. a goldBonus of 5 adds 10 to gold.
                    long value = itemControler.goldBonus;
                    if (ConsumableItemManager.Instance.DoubleGoldItem != null && ConsumableItemManager.Instance.DoubleGoldItem.quantity > 0)
                    {
                        value *= 2;
                    }

                    // gold00 plays the coin sound, while gold01 to gold03 play the gem sound.
                    if (itemControler.id == ItemControler.ItemID.gold00)
                    {
                        AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.collectCoint, 1f);
                    }
                    else
                    {
                        AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.collectGem, 1f);
                    }

                    GamePlayManager.GetInstance().collectionInfo.gold += value;
                }

                // The jewel count sits outside the GamePlayManager check, so it still runs when
                // that manager is absent. The achievement receives the running total, not an
                // increment.
                if (itemControler.id != ItemControler.ItemID.gold00)
                {
                    PlayerSetting.Instance.achievementValueDetail.countJewelCollected++;
                    TempDataManager.Instance.SetValueToAchivement(AchievementValueInfo.AchivementValueType.collectJewels, PlayerSetting.Instance.achievementValueDetail.countJewelCollected);
                }

                break;
            case ItemControler.ItemID.itemDoubleBullet:
                // Each power-up case plays its sound, has the controller apply the effect, and
                // raises the shared power-up count sent to the collectPowerUp achievement.
                AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.collectPowerUp, 1f);
                pcPlayer05Controler.UsingDoubleBulletItem();
                PlayerSetting.Instance.achievementValueDetail.countPowerUpCollected += 1;
                TempDataManager.Instance.SetValueToAchivement(AchievementValueInfo.AchivementValueType.collectPowerUp, PlayerSetting.Instance.achievementValueDetail.countPowerUpCollected);
                break;
            case ItemControler.ItemID.itemMagnet:
                AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.collectPowerUp, 1f);
                pcPlayer05Controler.UsingMagnetItem();
                PlayerSetting.Instance.achievementValueDetail.countPowerUpCollected += 1;
                TempDataManager.Instance.SetValueToAchivement(AchievementValueInfo.AchivementValueType.collectPowerUp, PlayerSetting.Instance.achievementValueDetail.countPowerUpCollected);
                break;
            case ItemControler.ItemID.itemSpeedUp:
                AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.collectPowerUp, 1f);
                pcPlayer05Controler.UsingSpeedUpItem();
                PlayerSetting.Instance.achievementValueDetail.countPowerUpCollected += 1;
                TempDataManager.Instance.SetValueToAchivement(AchievementValueInfo.AchivementValueType.collectPowerUp, PlayerSetting.Instance.achievementValueDetail.countPowerUpCollected);
                break;
            case ItemControler.ItemID.itemDoubleScore:
                AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.collectDoubleScore, 1f);
                pcPlayer05Controler.UsingDoubleScore();
                PlayerSetting.Instance.achievementValueDetail.countPowerUpCollected += 1;
                TempDataManager.Instance.SetValueToAchivement(AchievementValueInfo.AchivementValueType.collectPowerUp, PlayerSetting.Instance.achievementValueDetail.countPowerUpCollected);
                break;
        }

        // The score bonus is checked for every item id, including ids with no switch case, e.g. a
        // scoreBonus of 50 adds 50 to killingScore and shows "50" at this collider.
        if (pcPlayer != null)
        {
            if (pcPlayer05Controler != null)
            {
                if (pcPlayer05Controler.CanGetScoreFromCollectCoins() && itemControler.scoreBonus > 0)
                {
                    GamePlayManager.GetInstance().collectionInfo.killingScore += itemControler.scoreBonus;
                    ScorePopupManager.CreatePopup(transform.position, itemControler.scoreBonus.ToString());
                }
            }
        }

        // Destruction comes last, so every step above reads the item's fields before it goes.
        other.transform.parent.GetComponent<ItemControler>().DestroyItem();
    }
}
