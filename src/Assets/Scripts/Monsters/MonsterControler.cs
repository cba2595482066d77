/*
 * Drives a pooled monster from setup through movement, hits, temporary slowdown and death. Install
 * sets hp, score and speed. It keeps the destination from lying lower than half a sprite height
 * below the camera's bottom edge, and it raises item drop chances. SetUpMove starts a LeanTween
 * move whose completion calls DestroyEnemy. DoActionMove, SetUpSlow and DoActionSlow each cancel
 * that tween and restart it from the current position whenever speed changes, and the running
 * tween's id is kept in idTweenMove. SetUpHit subtracts damage and calls SetUpDie at zero hp,
 * which drops items, adds score and despawns; OnDespawned then runs Reset so the object can be
 * installed again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public class MonsterControler : EnemyControler
{
    public enum IDMonster
    {
        none,
        monsterLv01,
        monsterLv02,
        monsterLv03,
        monsterLv04,
        monsterLv05,
        monsterLv06,
        monsterLv07,
        monsterLv08,
        monsterLv09,
        monsterLv10,
        monsterLv11,
        monsterLv12,
        monsterLv13,
        monsterLv14,
        monsterLv15,
        monsterSpecial,
        treasure,
        miniMonster00,
        miniMonster01,
    }

    public enum State
    {
        none,
        move,
        die,
    }

    public enum SubState
    {
        none,
        hit,
    }
    
    /// <summary>
    /// Treasure selects a different death sound and an achievement counter in SetUpDie, and none
    /// makes AddScoreBonus award nothing.
    /// </summary>
    public IDMonster id;
    /// <summary>
    /// Die blocks move, hit and slow handling; move keeps DoActionMove looping and is required for
    /// SetUpSlow to act.
    /// </summary>
    private State state = State.none;
    /// <summary>
    /// Stays hit while the flash coroutine runs, so further hits within that window still deal
    /// damage but do not restart the flash.
    /// </summary>
    private SubState subState = SubState.none;
    public GameObject explosionPrefab;

    /// <summary>
    /// Every public action checks this flag. Install sets it and Reset clears it, so Install's work
    /// runs once per spawn.
    /// </summary>
    private bool isInstalled = false;
    /// <summary>
    /// Target of every move tween; it is also passed to the death and hit effects.
    /// </summary>
    private Vector2 destination;
    private float timeMoved = 0;
	/// <summary>
	/// Lets the move tween be cancelled on its own, without touching other tweens on this object.
	/// </summary>
	private int idTweenMove;
    /// <summary>
    /// Elapsed time of the current slow window; SetUpSlow resets it to 0, so each new slowing hit
    /// extends the slow.
    /// </summary>
    private float countTimeSlow = 0;
	private float timeSlow = 0;
	/// <summary>
	/// The running slow-restore coroutine, or null; it stops a second one from being started while
	/// one is active.
	/// </summary>
	private IEnumerator actionSlow;

    ///////////////

    void Awake()
    {
        // Awake caches the components, builds the hidden hp bar and snapshots the drop rates that
        // Install will later modify.
        info = GetComponent<MyCharacterInfo>();
        animator = body.GetComponent<Animator>();

        if (hpBarPrefab != null)
        {
            hpBar = Instantiate(hpBarPrefab) as GameObject;
            hpBar.transform.SetParent(transform);
            if (hpBarPlaceHolder != null)
            {
                // Shifting left by half the bar's width centres the bar horizontally on the
                // monster; its height is taken from the placeholder.
                hpBar.transform.localPosition = new Vector3(-hpBar.GetComponent<HealthBarController>().GetSize().x/2, hpBarPlaceHolder.transform.localPosition.y, 0);
            }
            else
            {
                // Without a placeholder, the bar sits half the sprite's rendered height below the
                // pivot.
                hpBar.transform.localPosition = new Vector3(-hpBar.GetComponent<HealthBarController>().GetSize().x/2, -body.GetComponent<SpriteRenderer>().bounds.size.y/2, 0);
            }

			for(int i = 0; i< hpBar.transform.childCount; i++)
			{
				SpriteRenderer spr = hpBar.transform.GetChild(i).GetComponent<SpriteRenderer>();
				// Every child renderer of the bar is put on the Enemy layer at order 100, so the
				// bar draws above the monster's sprites.
				spr.sortingLayerName = "Enemy";
				spr.sortingOrder = 100;
			}

            healthBarController = hpBar.GetComponent<HealthBarController>();
            // The bar stays hidden until SetUpHit shows it on the first damage.
            hpBar.SetActive(false);
        }


		//save itemTypeDrop
		if(itemTypeDrop != null)
		{
			// Install raises tyLeXuatHien in place, so these copied values let Reset restore the
			// base rates; without them the bonuses would compound each time the pooled object is
			// reused.
			save_itemTypeDrop = new ItemTypeDrop[itemTypeDrop.Length];
			for(int i = 0; i< itemTypeDrop.Length; i++)
			{
				ItemTypeDrop newItemTypeDrop = new ItemTypeDrop();
				newItemTypeDrop.item = itemTypeDrop[i].item;
				newItemTypeDrop.tyLeXuatHien = itemTypeDrop[i].tyLeXuatHien;;
				save_itemTypeDrop[i] = newItemTypeDrop;
			}
		}
    }
    
    /// <summary>
    /// Runs from OnDespawned and returns the object to its uninstalled state, ready for the next
    /// Install.
    /// </summary>
    void Reset()
    {
        state = State.none;
        subState = SubState.none;
        
        isInstalled = false;  
		actionSlow = null;

		// A save_speed of 0 means no slow is active, so the next SetUpSlow captures a fresh base
		// speed.
		save_speed = 0;  
		countTimeSlow = 0;  
		// Cancels every tween on the object, including the move tween and its DestroyEnemy
		// completion.
		if(LeanTween.isTweening(gameObject))
				LeanTween.cancel(gameObject);  

        if (piecesOfBody != null)
        {

            for (int i = 0; i < piecesOfBody.Count; i++)
            {
                piecesOfBody[i].GetComponent<SpriteRenderer>().material.SetFloat("_FlashAmount", 0f);
            }
        }

        if (hpBar != null)
        {
            healthBarController.Reset();
            hpBar.SetActive(false);
        }


		if(itemTypeDrop != null)
		{
			//reset itemTypeDrop
			for(int i = 0; i< itemTypeDrop.Length; i++)
			{
				// Restores each drop rate by index from the snapshot that Awake made.
				itemTypeDrop[i].tyLeXuatHien = save_itemTypeDrop[i].tyLeXuatHien;
			}
		}

		//stop coroutine
		StopAllCoroutines();
    } 
    
    /// <summary>
    /// Returns the sprite bounds of the Body child, in the sprite's own units, so the transform
    /// scale is ignored; it gives a zero vector when there is no body or renderer.
    /// </summary>
    public Vector2 GetSize()
    {
        Vector2 size = new Vector2(0, 0);

        if(body == null)
        {
            // Looks up the child named Body when body is unset, and caches it.
            Transform bodyTransform = transform.FindChild("Body");
            if (bodyTransform != null) body = bodyTransform.gameObject;
        }

        if (body == null)
        {
            return size;
        }

        var mySprite = body.GetComponent<SpriteRenderer>();

        if(mySprite == null)
        {
            return size;
        }
    
        size = mySprite.sprite.bounds.size;
        return size;
    } 

    /// <summary>
    /// Only the first call after a spawn or Reset has any effect; later calls are ignored until
    /// Reset clears isInstalled.
    /// </summary>
    public void Install(float _hp, int _scoreBonus, float _sp, Vector2 _des)
    {
		if(!isInstalled)
		{
	        isInstalled = true;
	
	        speed = _sp;
	
	        info.hp = _hp; 
	 
	        if (healthBarController != null)
	        {
	            healthBarController.Install(info.hp);
	        }
	
	        scoreBonus = _scoreBonus;
        
	        // Stores this monster's offset from the wave speed. For example, wave 3 and _sp 2 give
	        // deltaSpeed 1; if the wave later runs at 4, DoActionMove sets speed to 3.
	        deltaSpeed = GamePlayManager.GetInstance().waveManagerInfo.speedOfWave - speed;
	
	        //Cac toa do (0,0) nam o vi tri ngoai man hinh game dinh phao
	        destination = _des;

			// Limits how low the destination can be. For example, camera y 0, camera height 10 and
			// sprite height 1 give a limit of -5.5, so a _des.y of -8 becomes -5.5 while -3 is
			// kept.
			if(Camera.main.transform.position.y - StaticObj.SizeOfCamera().y/2 - GetSize().y/2 > _des.y)
			{
				destination = new Vector2(_des.x, Camera.main.transform.position.y - StaticObj.SizeOfCamera().y/2 - GetSize().y/2);
			}

            // Player-based drop bonuses apply only when the player and its controller exist.
            if (PcPlayerManager.GetInstance() != null && PcPlayerManager.GetInstance().GetPlayer() != null && PcPlayerManager.GetInstance().GetControlerOfPlayer() != null)
            {
                // The && binds tighter than ||, so the high-coin item counts only when it exists
                // and has quantity; any one of the three conditions enables the loop.
                if (PcPlayerManager.GetInstance().GetControlerOfPlayer().jewelDropRateBonus > 0 ||
                    PcPlayerManager.GetInstance().GetControlerOfPlayer().powerUpDropRateBonus > 0 ||
                    ConsumableItemManager.Instance.X2HighCoinsDropRateItem != null && ConsumableItemManager.Instance.X2HighCoinsDropRateItem.quantity > 0
                    )
                {
                    if (itemTypeDrop != null)
                    {
                        for (int i = 0; i < itemTypeDrop.Length; i++)
                        {
                            var itemControler = itemTypeDrop[i].item.GetComponent<ItemControler>();
                            // Only gold01 to gold03 are boosted, while gold00 keeps its base rate.
                            if (itemControler.id == ItemControler.ItemID.gold01 ||
                                itemControler.id == ItemControler.ItemID.gold02 ||
                                itemControler.id == ItemControler.ItemID.gold03
                                )
                            {
                                // The bonus is added before any doubling. For example, rate 10
                                // with jewel bonus 5 and the high-coin item active gives (10+5)*2
                                // = 30.
                                itemTypeDrop[i].tyLeXuatHien += PcPlayerManager.GetInstance().GetControlerOfPlayer().jewelDropRateBonus;

                                if (ConsumableItemManager.Instance.X2HighCoinsDropRateItem != null && ConsumableItemManager.Instance.X2HighCoinsDropRateItem.quantity > 0)
                                {
                                    itemTypeDrop[i].tyLeXuatHien *= 2;
                                }
                            }
                            else if (itemControler.id == ItemControler.ItemID.itemDoubleBullet ||
                                itemControler.id == ItemControler.ItemID.itemDoubleScore ||
                                itemControler.id == ItemControler.ItemID.itemMagnet ||
                                itemControler.id == ItemControler.ItemID.itemSpeedUp
                                )
                            {
                                // The four power-up items receive powerUpDropRateBonus, without
                                // doubling in this block.
                                itemTypeDrop[i].tyLeXuatHien += PcPlayerManager.GetInstance().GetControlerOfPlayer().powerUpDropRateBonus;
                            }
                        }
                    }
                }
            }

            // tra bonus gold, item
            if (ConsumableItemManager.Instance.X2ItemDropRateItem != null && ConsumableItemManager.Instance.X2ItemDropRateItem.quantity > 0 && itemTypeDrop != null)
            {
                // Doubles power-up chances after the player bonus was added, so 10 plus a bonus of
                // 5 becomes 30. This runs even when no player exists.
                for (int i = 0; i < itemTypeDrop.Length; i++)
                {
                    var itemControler = itemTypeDrop[i].item.GetComponent<ItemControler>();
					if (itemControler.id == ItemControler.ItemID.itemDoubleBullet ||
                        itemControler.id == ItemControler.ItemID.itemDoubleScore ||
                        itemControler.id == ItemControler.ItemID.itemMagnet ||
                        itemControler.id == ItemControler.ItemID.itemSpeedUp
						)
                    {
                        itemTypeDrop[i].tyLeXuatHien *= 2;
                    }
                }
            }
        
		}

    }
    
    /// <summary>
    /// Starts movement once per life; it does nothing before Install, after death, or while already
    /// moving.
    /// </summary>
    public void SetUpMove()
    {
        if(!isInstalled) { return; }

        if (state == State.die)
        {
            return;
        }

        if (state != State.move)
        {
			state = State.move;
			// The duration is distance divided by speed, which gives a constant speed. For
			// example, a distance of 6 at speed 2 takes 3 s.
			timeToMove = Vector2.Distance(new Vector2(transform.position.x, transform.position.y), destination)/speed;

            if (LeanTween.isTweening(gameObject) && LeanTween.isTweening(idTweenMove))
                LeanTween.cancel(gameObject, idTweenMove);
			
			// Reaching the destination calls DestroyEnemy, which reports the monster to the wave
			// as having moved over.
			idTweenMove = LeanTween.move(gameObject, destination, timeToMove).setOnComplete(DestroyEnemy).id;
			
			timeMoved = 0;
            // This coroutine keeps the monster's speed following the wave speed while it moves.
            StartCoroutine(DoActionMove());
        }
        
    } 

    /// <summary>
    /// Loops until state leaves move or Reset stops all coroutines.
    /// </summary>
    IEnumerator DoActionMove()
    {
        while (state == State.move)
        {
            yield return new WaitForFixedUpdate();

            timeMoved += Time.deltaTime;
			
			//neu toc do cua wave thay doi
			if(GamePlayManager.GetInstance().waveManagerInfo.speedOfWave - deltaSpeed != speed)
			{
				// Applies the stored offset to the new wave speed. SetUpSlow recomputes
				// deltaSpeed, so a slowed speed is not undone here.
				speed = GamePlayManager.GetInstance().waveManagerInfo.speedOfWave - deltaSpeed;
				
				// The duration is recomputed from the current position, so only the remaining
				// distance is covered at the new speed.
				timeToMove = Vector2.Distance(new Vector2(transform.position.x, transform.position.y), destination)/speed;
					
	            if (LeanTween.isTweening(gameObject) && LeanTween.isTweening(idTweenMove))
	                LeanTween.cancel(gameObject, idTweenMove);
				
				idTweenMove = LeanTween.move(gameObject, destination, timeToMove).setOnComplete(DestroyEnemy).id;

				timeMoved = 0;
			}

        }

    }
    
    /// <summary>
    /// Runs the death sequence once; setting state first makes later hits, moves and slows return
    /// early.
    /// </summary>
    public void SetUpDie()
    {
        if(!isInstalled) { return; }

        if (state != State.die)
        {
            state = State.die;

         
            if (piecesOfBody != null)
            {
                for (int i = 0; i < piecesOfBody.Count; i++)
                {
                    // Clears any hit flash so the monster does not die while flashing.
                    piecesOfBody[i].GetComponent<SpriteRenderer>().material.SetFloat("_FlashAmount", 0f);
                }
            }
        
			// Stops the move tween so the monster stays where it was killed and its completion
			// cannot fire.
			if(LeanTween.isTweening(gameObject))
                LeanTween.cancel(gameObject);
            

            if (ItemManager.GetInstance() != null && itemTypeDrop != null && itemTypeDrop.Length > 0 && maxItemDrop >= minItemDrop)
			{
                // Random.Range with ints excludes its maximum, so the +1 makes maxItemDrop
                // reachable. For example, min 0 and max 2 yield 0, 1 or 2, and 0 drops nothing.
                int sl = Random.Range(minItemDrop, maxItemDrop + 1);

                if (sl == 1)
				{
					ItemManager.GetInstance().CreateItem(itemTypeDrop, transform.position, false);
				}
				else if(sl > 1)
				{
					ItemManager.GetInstance().CreateItems(itemTypeDrop, sl, transform.position, false);
				}
			}

			if(effDie != null && EffectManager.GetInstance() != null)
				EffectManager.GetInstance().CreateEffect(effDie, transform.position, null, 0, destination);

            //tau no khi quai vat bi tieu diet
            if (explosionPrefab != null
                && ExplosionManager.GetInstance() != null)
            {
                BulletInfo explosionInfo = explosionPrefab.GetComponent<BulletInfo>();
                // The explosion prefab's own BulletInfo is passed as the damage source, along with
                // the monster's current speed.
                ExplosionManager.GetInstance().CreateExplosion(explosionPrefab, transform.position, speed, explosionInfo, null);
            } 
            
            AddScoreBonus(); 
            

            //tang so luong da tieu diet cua Wave
			var wave = transform.parent.GetComponent<WaveOfMonsterControler>();	
			if(wave != null)
			{
				wave.AddMonsterKilled();
			}

            if (id == IDMonster.treasure)
            {
                if (GamePlayManager.GetInstance() != null)
                {
                    AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.treasureBoxDie, 1f);
                }
                // The treasure kill count is stored in the player settings and then pushed to the
                // achievement tracker.
                PlayerSetting.Instance.achievementValueDetail.countTreasureMonsterKilled++;
                TempDataManager.Instance.SetValueToAchivement(AchievementValueInfo.AchivementValueType.killTreasureMonster, PlayerSetting.Instance.achievementValueDetail.countTreasureMonsterKilled); 
            }
            else 
            {
                if (GamePlayManager.GetInstance() != null)
                {
                    AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.monsterDie, 1f);
                }
            }

            // Despawning goes through DestroyEnemy, so for a killed monster the wave receives
            // AddMonsterMoveOver as well as AddMonsterKilled.
            DestroyEnemy();
        }  
         
    }
      
       
    /// <summary>
    /// Picks a multiplier from the first band with yMin &lt; y &lt;= yMax, and 1 if no band
    /// matches. For example, a band from 2 to 4 with heso 5 gives 5 at y 3 and 1 at y 2.
    /// </summary>
    void AddScoreBonus()
    {
        if (id == IDMonster.none) { return; }

        

        float heSoScore = 1;

        for (int i = 0; i < GamePlayManager.GetInstance().GetStyleKillingMonster.Count; i++)
        {
			if(transform.position.y <= GamePlayManager.GetInstance().GetStyleKillingMonster[i].yMax)
			{
				if(transform.position.y > GamePlayManager.GetInstance().GetStyleKillingMonster[i].yMin)
				{
			        heSoScore = GamePlayManager.GetInstance().GetStyleKillingMonster[i].heso;
					break;
				}
			}
        }


        // The exact value 20 is the only one that counts toward the 20x achievement.
        if (heSoScore == 20f)
        {
            PlayerSetting.Instance.achievementValueDetail.count20xKilling++;
            TempDataManager.Instance.SetValueToAchivement(AchievementValueInfo.AchivementValueType.get20xKilling, PlayerSetting.Instance.achievementValueDetail.count20xKilling);
        }

        // The result is truncated: a scoreBonus of 15 and heSoScore 1.5 give 22.
        int monsterScore = (int)(scoreBonus * heSoScore);

        // Score is added only when a player controller exists.
        if (PcPlayerManager.GetInstance() != null && PcPlayerManager.GetInstance().GetPlayer() != null && PcPlayerManager.GetInstance().GetControlerOfPlayer() != null)
        {
            if (PcPlayerManager.GetInstance().GetControlerOfPlayer().isUsingDoubleScore == true)
            {
                // Double score doubles the truncated value, and the popup shows the multiplier
                // above the doubled score.
                GamePlayManager.GetInstance().collectionInfo.killingScore += monsterScore * 2;
                ScorePopupManager.CreatePopup(transform.position, heSoScore + "x\n" + (monsterScore * 2).ToString());
            }
            else
            {
                GamePlayManager.GetInstance().collectionInfo.killingScore += monsterScore;
                ScorePopupManager.CreatePopup(transform.position, heSoScore + "x\n" + (monsterScore).ToString());
            }  

        } 
    } 
    
    
       
    /// <summary>
    /// Applies one bullet contact: it flashes, spawns effects, explodes or damages and slows,
    /// consumes non-penetrating bullets, and kills at hp &lt;= 0.
    /// </summary>
    public void SetUpHit(Collider2D _bodyOfBullet)
    {
        if (!isInstalled) { return; }

        if (state == State.die)
        {
            return;
        } 
        // Only the flash is skipped while flashing; damage below still applies on every hit.
        if (subState != SubState.hit)
        {
            subState = SubState.hit;

            //luu lan dau va lay ra tat ca nhung component can thiet
            if (piecesOfBody == null)
            {
                // Built once and kept across Reset; it holds the body plus direct children that
                // have a SpriteRenderer.
                piecesOfBody = new List<GameObject>();
                if (body != null && body.GetComponent<SpriteRenderer>() != null)
                {
                    piecesOfBody.Add (body);
                }
                for (int i = 0; i < body.transform.childCount; i++)
                {
                    SpriteRenderer spt = body.transform.GetChild(i).GetComponent<SpriteRenderer>();
                    if (spt != null)
                    {
                        piecesOfBody.Add(body.transform.GetChild(i).gameObject);
                    }
                }   
            }


            for (int i = 0; i < piecesOfBody.Count; i++)
            {
                // Renderer.material gives this renderer its own material instance, so only this
                // monster flashes.
                piecesOfBody[i].GetComponent<SpriteRenderer>().material.SetFloat("_FlashAmount", 0.2f);
            }

            StartCoroutine(DoActionHit(0.05f));
        }

        // The collider belongs to a child of the bullet object, and the BulletInfo sits on that
        // parent.
        GameObject bullet = _bodyOfBullet.transform.parent.gameObject;
        BulletInfo bulletInfo = bullet.GetComponent<BulletInfo>();

        if ( bulletInfo != null)
        {
            //hieu ung trung dan
            if (bulletInfo.effectHit != null)
            {
                Transform posOfEffectHitTransform = _bodyOfBullet.transform.FindChild("PosOfEffectHit");
                GameObject posOfEffectHit = posOfEffectHitTransform != null ? posOfEffectHitTransform.gameObject : null;

                // The effect spawns at the collider's PosOfEffectHit child or at the monster, then
                // is jittered by up to 0.1 on each axis.
                Vector3 posEffectHit = transform.position;

                if (posOfEffectHit == null)
                {
                    posEffectHit = transform.position;

                    posEffectHit.y += Random.Range(-0.1f, 0.1f);
                    posEffectHit.x += Random.Range(-0.1f, 0.1f);
                }
                else
                {
                    posEffectHit = posOfEffectHit.transform.position;

                    posEffectHit.y += Random.Range(-0.1f, 0.1f);
                    posEffectHit.x += Random.Range(-0.1f, 0.1f);
                }

               
                    if (bulletInfo.effectHit != null)
                    {
                        if (GamePlayManager.GetInstance() != null)
                        {
                            AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.hit, 1f);
                        }
                        if(EffectManager.GetInstance() != null)
                            EffectManager.GetInstance().CreateEffect(bulletInfo.effectHit, posEffectHit, gameObject, speed * 3/4, destination);
                    }
                 
            }
        

            // Exploding bullets deal no direct damage and no slow here; they only spawn their
            // explosion at the hit point.
            if (bulletInfo.style == BulletInfo.BulletStyle.canExplode)
            {
                    //dan no
                    if (ExplosionManager.GetInstance() != null
                        && bulletInfo.explosionBonus != null
                        )
                    {
                        Transform posOfEffectHitTransform = _bodyOfBullet.transform.FindChild("PosOfEffectHit");
                        GameObject posOfEffectHit = posOfEffectHitTransform != null ? posOfEffectHitTransform.gameObject : null;

                        Vector3 posEffectHit = transform.position;

                        if (posOfEffectHit == null)
                        {
                            posEffectHit = transform.position;
                        }
                        else
                        {
                            posEffectHit = posOfEffectHit.transform.position;
                        }


                        ExplosionManager.GetInstance().CreateExplosion(bulletInfo.explosionBonus, posEffectHit, speed, bulletInfo, bulletInfo.soundExplode);
                    }
               

            }
            else
            {
                if (bulletInfo.slowRatio > 0)
                {
                    SetUpSlow(bulletInfo.slowRatio);
                }

                //tru mau
                if (info.hasArmor)
                {
                    // Armored monsters take armor-pierce damage, which ignores info.element.
                    info.hp -= bullet.GetComponent<BulletInfo>().GetArmorPierceDamage();
                }
                else
                {  
                    info.hp -= bullet.GetComponent<BulletInfo>().GetTotalDamage(info.element);
                }
                if (hpBar != null)
                {
                    if (hpBar.activeSelf == false)
                    {
                        hpBar.SetActive(true);
                    }

                    if (healthBarController != null)
                    {
                        // The bar is shown on first damage and then tracks the current hp.
                        healthBarController.Health = info.hp;
                    }
                }

                //Neu la tia laser thi sau khi gap quai vat, he thong se tu dong vo hieu hoa luon bullet
                //khoi da cham vao
                if (bulletInfo.style == BulletInfo.BulletStyle.laser)
                {
                    // The laser's collider is disabled and the method returns early, so the
                    // penetration check and the final hp check below are skipped.
                    _bodyOfBullet.gameObject.SetActive(false);
                    if (info.hp <= 0)
                    {
                        SetUpDie();
                    }

                    return;
                }
            }

         

            //neu khong xuyen qua duoc quai vat thi tu huy dan
            if (!bulletInfo.canPenetrated)
            {
                // Non-penetrating bullets destroy themselves through the controller that matches
                // their tag; the Explosion tag is left alone.
                if (_bodyOfBullet.CompareTag("Missile"))
                {
                    bullet.gameObject.GetComponent<MissileControler>().DestroyMissile();
                }
                else if (_bodyOfBullet.CompareTag("Explosion"))
                {
                    //pass
                }
                else
                {
                    bullet.gameObject.GetComponent<BulletControler>().DestroyBullet();
                }
            }

		}


        // Reached for exploding bullets, for normal bullets, and when the bullet has no
        // BulletInfo.
        if (info.hp <= 0)
        {
            SetUpDie();
        }




    }

    /// <summary>
    /// After the delay it clears the flash and sets subState back to none, so the next hit can
    /// flash again.
    /// </summary>
    IEnumerator DoActionHit(float _time)
    {
        yield return new WaitForSeconds(_time);

        if (piecesOfBody != null)
        {
            for (int i = 0; i < piecesOfBody.Count; i++)
            {
                piecesOfBody[i].GetComponent<SpriteRenderer>().material.SetFloat("_FlashAmount", 0f);
            }
        }  

        subState = SubState.none;
    }  
    
    /// <summary>
    /// Acts only while moving, because it restarts the move tween.
    /// </summary>
    public void SetUpSlow(float _slowRatio)
    {
        if(!isInstalled) { return; }

        if (state == State.die)
        {
            return;
        }

        if (state == State.move)
        {
			// Each call restarts a 0.2 s window, so repeated slowing hits keep the monster slowed.
			timeSlow = 0.2f;
			countTimeSlow = 0;
			
			// The base speed is captured only on the first slow, so stacked slows are computed
			// from it. For example, speed 4 at ratio 25 gives 3, and a later ratio of 50 gives 2,
			// not 1.5.
			if(save_speed == 0)
			{
				 save_speed = speed;
				 save_deltaSpeed = deltaSpeed;
			}

			//tinh toc do nhan duoc
			float newSpeed = save_speed * (100 - _slowRatio)/100;
			
			//thiet lap lai toc do cho monster
			speed = newSpeed; 
			// deltaSpeed is recomputed so that DoActionMove sees wave speed minus deltaSpeed equal
			// to speed and does not undo the slow.
			deltaSpeed = GamePlayManager.GetInstance().waveManagerInfo.speedOfWave - speed;

			//tinh toan lai thoi gian di chuyen va di chuyen tiep
			timeToMove = Vector2.Distance(new Vector2(transform.position.x, transform.position.y), destination)/speed;
				
            if (LeanTween.isTweening(gameObject) && LeanTween.isTweening(idTweenMove))
                LeanTween.cancel(gameObject, idTweenMove);
			
			idTweenMove = LeanTween.move(gameObject, destination, timeToMove).setOnComplete(DestroyEnemy).id;

			timeMoved = 0;

			// One restore coroutine serves overlapping slows; new hits only reset the window it
			// watches.
			if(actionSlow == null)
			{
				actionSlow = DoActionSlow();
				StartCoroutine(actionSlow);
			}
			
			
		}
    } 

    /// <summary>
    /// Counts fixed steps until the window ends, then restores the saved speed and offset and
    /// restarts the tween at that speed.
    /// </summary>
    IEnumerator DoActionSlow()
    {
        while (countTimeSlow < timeSlow)
        {
			yield return new WaitForFixedUpdate();
			
            Debug.Log("countTimeSlow "+countTimeSlow + " - "+ timeSlow);
            countTimeSlow += Time.fixedDeltaTime;

			if(countTimeSlow >= timeSlow)
			{
				break;
			}
        }

			//tra lai toc do 
			speed = save_speed;
			deltaSpeed = save_deltaSpeed;
			// Zero marks that no slow is active, so the next SetUpSlow captures the base speed
			// again.
			save_speed = 0;
			
			//tinh toan lai thoi gian di chuyen va di chuyen tiep
			timeToMove = Vector2.Distance(new Vector2(transform.position.x, transform.position.y), destination)/speed;
		
            if (LeanTween.isTweening(gameObject) && LeanTween.isTweening(idTweenMove))
                LeanTween.cancel(gameObject, idTweenMove);
			
			idTweenMove = LeanTween.move(gameObject, destination, timeToMove).setOnComplete(DestroyEnemy).id;

			timeMoved = 0;

		// Clearing it allows a later slow to start a new restore coroutine.
		actionSlow = null;

    }     
    
    
    /// <summary>
    /// The check for an inactive object stops a second call from counting again or despawning
    /// twice.
    /// </summary>
    public void DestroyEnemy()
    {
        if (!gameObject.activeSelf) { return; }

        //tang so luong da di chuyen toi cuoi hang doi cua Wave
        var wave = transform.parent.GetComponent<WaveOfMonsterControler>();
        if (wave != null)
        {
            wave.AddMonsterMoveOver();
        }

        // Returns the object to the Monsters pool, which triggers OnDespawned and Reset.
        PathologicalGames.PoolManager.Pools["Monsters"].Despawn(gameObject.transform);

    }

    void OnSpawned()
    {

    }

    void OnDespawned()
    {
        Reset();

    }


}
