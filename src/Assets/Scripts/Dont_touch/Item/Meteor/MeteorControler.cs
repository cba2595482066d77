/*
 * Drives one pooled meteor through a warning-then-fall sequence. Install records the spawn mode
 * and speeds once; SetUpIntro tweens the meteor to just above the camera view, SetUpWait shows a
 * warning marker at its x for a set time, and SetUpMove tweens it down past the bottom of the view
 * and then despawns it. During intro and fall, a coroutine polls the wave speed on each fixed step
 * and rebuilds the tween when that speed changes. Hits from the speed-up aura, or from bullets and
 * explosions whose BulletInfo allows it, play an effect and a sound, count toward an achievement
 * and despawn the meteor; despawning runs Reset so the pooled object can be installed again.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class MeteorControler : MonoBehaviour {
    /// <summary>
    /// Decides the x that SetUpIntro uses: keep the current x, pick a random x between the meteor
    /// manager's limits, or take the player's x.
    /// </summary>
    public enum TypeSpawn {
        posFixed,
        posRandom,
        posOfPlayer
    };

    /// <summary>
    /// Runs none, then intro, wait and move; each setup method checks it so a stage cannot start
    /// twice.
    /// </summary>
    public enum State {
        none,
        intro,
        move,
        wait
    };

    private TypeSpawn typeSpawn;
    private State state;

    public GameObject effDie;
    public GameObject placeEffDestroy;
    public GameObject alertNotice;

    private bool isFolowPC;

    /// <summary>
    /// Set by the first Install call and cleared only by Reset; every SetUp method returns early
    /// while it is false, so Install must be called after each spawn.
    /// </summary>
    private bool isInstalled;

    private float speedCurrent;
    private float speedBonus;
    private float speedOrigin;
    /// <summary>
    /// Gap between the wave speed and speedOrigin at install time, used to rebuild speedOrigin when
    /// the wave speed changes: wave 5 with origin 3 gives 2, and a later wave speed of 7 makes
    /// speedOrigin 5.
    /// </summary>
    private float deltaSpeed;
    private float timeToMove;
    /// <summary>
    /// X of the fall line, where the warning marker is placed.
    /// </summary>
    private float xActive;
    private float destination;

    private IEnumerator waitAndShoot;

    void Awake() {
        Reset();
    }

    /// <summary>
    /// Runs from Awake and OnDespawned; cancelling tweens and coroutines keeps a reused instance
    /// from firing SetUpWait or DestroyMeteor callbacks left over from its previous life.
    /// </summary>
    void Reset() {
        state = State.none;
        isInstalled = false;
        alertNotice.SetActive(false);
        if (LeanTween.isTweening(gameObject)) {
            LeanTween.cancel(gameObject);
        }
        StopAllCoroutines();
    }

    /// <summary>
    /// Only the fall uses the bonus; the intro tweens run at speedOrigin alone.
    /// </summary>
    private float GetSpeed() {
        speedCurrent = speedOrigin + speedBonus;
        return speedCurrent;
    }

    /// <summary>
    /// Later calls before a Reset are ignored. The destination set here is overwritten when
    /// SetUpMove starts the fall.
    /// </summary>
    public void Install(TypeSpawn _typeSpawn, float _spOrigin, float _spBonus, bool _isFollowPlayer) {
        if (!isInstalled) {
            isInstalled = true;
            destination = GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave;
            typeSpawn = _typeSpawn;
            speedOrigin = _spOrigin;
            deltaSpeed = GamePlayManager.GetInstance().waveManagerInfo.speedOfWave - speedOrigin;
            speedBonus = _spBonus;
            isFolowPC = _isFollowPlayer;
        }
    }

    /// <summary>
    /// Only a meteor in state none starts its intro, so repeated calls do nothing.
    /// </summary>
    public void SetUpIntro() {
        if (!isInstalled)
            return;
        if (state == State.none) {
            state = State.intro;
            switch (typeSpawn) {
            case TypeSpawn.posFixed:
                xActive = transform.position.x;
                // Target is two units above the top edge of the view, and time is distance over
                // speed, so the tween moves at speedOrigin units per second: 6 units at speed 3
                // takes 2 seconds.
                float _posY1 = Camera.main.transform.position.y + StaticObj.SizeOfCamera().y / 2 + 2f;
                float _time1 = Mathf.Abs(transform.position.y - _posY1)/speedOrigin;
                LeanTween.moveY(gameObject, _posY1, _time1).setOnComplete(() => {
                    SetUpWait();
                });
			
                break;
            case TypeSpawn.posRandom:
                transform.position = new Vector3(Random.Range(GamePlayManager.GetInstance().meteorManagerInfo.xMinOfMeteor, GamePlayManager.GetInstance().meteorManagerInfo.xMaxOfMeteor), transform.position.y, transform.position.z);
                xActive = transform.position.x;
                float _posY2 = Camera.main.transform.position.y + StaticObj.SizeOfCamera().y / 2 + 2f;
                float _time2 = Mathf.Abs(transform.position.y - _posY2)/speedOrigin;
                LeanTween.moveY(gameObject, _posY2, _time2).setOnComplete(() => {
                    SetUpWait();
                });
		
                break;
            case TypeSpawn.posOfPlayer:
                // With no player, the meteor despawns at once, and the return skips the intro
                // coroutine.
                if(PcPlayerManager.GetInstance().GetPlayer() != null){
                    transform.position = new Vector3(PcPlayerManager.GetInstance().GetPlayer().transform.position.x, transform.position.y, transform.position.z);
                    xActive = transform.position.x;
                    float _posY3 = Camera.main.transform.position.y + StaticObj.SizeOfCamera().y / 2 + 2f;
                    float _time3 = Mathf.Abs(transform.position.y - _posY3)/speedOrigin;
                    LeanTween.moveY(gameObject, _posY3, _time3).setOnComplete(() => {
                        SetUpWait();
                    });
                } else {
                    DestroyMeteor();
                    return;
                }
			
                break;
            }
			
            // Runs alongside the tween and stops once the tween's completion callback moves the
            // state to wait.
            StartCoroutine(DoActionIntro());
        }
    }

    IEnumerator DoActionIntro() {
        while (state == State.intro) {
            yield return new WaitForFixedUpdate();
            if (GamePlayManager.GetInstance().waveManagerInfo.speedOfWave - deltaSpeed != speedOrigin) {	//speed of wave change by event speedOfWave change
                speedOrigin = GamePlayManager.GetInstance().waveManagerInfo.speedOfWave - deltaSpeed;
                if (LeanTween.isTweening(gameObject)) {
                    LeanTween.cancel(gameObject);
                }
                // The new tween starts from the current position, so only the remaining distance
                // is timed at the new speed.
                float _tmpY = Camera.main.transform.position.y + StaticObj.SizeOfCamera().y / 2 + 2f;
                float _tmpT = Mathf.Abs(transform.position.y - _tmpY)/speedOrigin;
                LeanTween.moveY(gameObject, _tmpY, _tmpT).setOnComplete(() => {
                    SetUpWait();
                });
            }
        }
    }

    /// <summary>
    /// Reached from the intro tween's completion callback.
    /// </summary>
    public void SetUpWait() {
        if (!isInstalled)
            return;
        if (state != State.wait) {
            state = State.wait;
            if (alertNotice != null) {
                alertNotice.SetActive(true);
                // The marker sits at y 0 on the meteor's fall line and stays there while the
                // meteor waits above the view.
                alertNotice.transform.position = new Vector3(xActive, 0f, 0f);
                alertNotice.transform.rotation = Quaternion.identity;
            }
            StartCoroutine(DoActionWait());
        }
    }

    /// <summary>
    /// Counts fixed steps until the manager's activation time has passed, then starts the fall. If
    /// that time is zero or less, the loop body never runs and the meteor falls at once.
    /// </summary>
    IEnumerator DoActionWait() {
        float _countTime = 0f;
        while (_countTime < GamePlayManager.GetInstance().meteorManagerInfo.timeToMeteorActive) {
            yield return new WaitForFixedUpdate();

            if (isFolowPC) {
                if (PcPlayerManager.GetInstance() != null) {
                    if (PcPlayerManager.GetInstance().GetPlayer() != null) {
                        Vector3 _pos = transform.position;
                        float _y = transform.position.y;
                        // Drift rate is 1 unit per second toward the player's x; at a fixed step
                        // of 0.02 each step moves 0.02, and xActive follows.
                        float _sp = 1f*Time.fixedDeltaTime;
                        if (PcPlayerManager.GetInstance().GetPlayer().transform.position.x > _pos.x) {
                            _pos.x += _sp;
                        } else if (PcPlayerManager.GetInstance().GetPlayer().transform.position.x < _pos.x) {
                            _pos.x -= _sp;
                        }
                        _pos.y = _y;
                        transform.position = _pos;
                        xActive = transform.position.x;
                    }
                }
            }

            // Time counts only fixed steps that have already run, so the wait lasts at least the
            // activation time.
            _countTime += Time.fixedDeltaTime;
            if (_countTime >= GamePlayManager.GetInstance().meteorManagerInfo.timeToMeteorActive)
                break;
        }
        SetUpMove();
    }

    public void SetUpMove() {
        if (!isInstalled)
            return;
        if (state != State.move) {
            state = State.move;
            // Both sounds play when the fall begins, and the warning marker is hidden.
            AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.meteorAppear, 1f);
            AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.meteorFall, 1f);
            if (alertNotice != null) {
                alertNotice.SetActive(false);
            }

            // The fall ends two units below the bottom edge of the view, and its time uses
            // GetSpeed, so the bonus shortens it.
            destination = Camera.main.transform.position.y - StaticObj.SizeOfCamera().y / 2 - 2f;
            float _time = Mathf.Abs(transform.position.y - destination)/GetSpeed();
            LeanTween.moveY(gameObject, destination, _time).setOnComplete(() => {
                DestroyMeteor();
            });
            StartCoroutine(DoActionMove());
        }
    }

    /// <summary>
    /// Same polling as the intro, but the retimed tween ends in DestroyMeteor. The state stays move
    /// until Reset runs, and Reset's StopAllCoroutines ends this loop.
    /// </summary>
    IEnumerator DoActionMove() {
        while (state == State.move) {
            yield return new WaitForFixedUpdate();
            if (GamePlayManager.GetInstance().waveManagerInfo.speedOfWave - deltaSpeed != speedOrigin) {	//speed of wave change by event speedOfWave change
                speedOrigin = GamePlayManager.GetInstance().waveManagerInfo.speedOfWave - deltaSpeed;
                if (LeanTween.isTweening(gameObject)) {
                    LeanTween.cancel(gameObject);
                }
                float _tmpT = Mathf.Abs(transform.position.y - destination)/GetSpeed();
                LeanTween.moveY(gameObject, destination, _tmpT).setOnComplete(() => {
                    DestroyMeteor();
                });
            }
        }
    }

    /// <summary>
    /// Aura hits count only while the player is using the speed-up item or the super hyper dash;
    /// bullet and explosion hits count only when canDestroyMeteor is set.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other) {
        if (other.CompareTag("SpeedUpAura")) {
            if (PcPlayerManager.GetInstance().GetPlayer() != null) {
                if (PcPlayerManager.GetInstance().GetControlerOfPlayer().isUsingSpeedUpItem || PcPlayerManager.GetInstance().GetControlerOfPlayer().isUsingSuperHyperDash) {
                    if (effDie != null) {
                        if (EffectManager.GetInstance() != null) {
                            // The effect is handed three quarters of the wave speed and a point on
                            // the fall line at the destination height.
                            EffectManager.GetInstance().CreateEffect(effDie, placeEffDestroy.transform.position, null, GamePlayManager.GetInstance().waveManagerInfo.speedOfWave*3/4, new Vector2(transform.position.x, destination));
                        }
                    }	
                    PlayerSetting.Instance.achievementValueDetail.countMeteorDestroyed += 1;
                    TempDataManager.Instance.SetValueToAchivement(AchievementValueInfo.AchivementValueType.destroyMeteor, PlayerSetting.Instance.achievementValueDetail.countMeteorDestroyed);
                    AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.meteorExplode, 1f);
                    DestroyMeteor();
                }
            }
        } else if (other.CompareTag("BulletOfPlayer") || other.CompareTag("BulletOfPet")) {
            // BulletInfo is read from the parent of the collider's object, not from the collider's
            // object itself.
            BulletInfo _tmpInfo = other.transform.parent.gameObject.GetComponent<BulletInfo>();
            if (_tmpInfo != null) {
                if (_tmpInfo.canDestroyMeteor) {
                    if (effDie != null) {
                        if (EffectManager.GetInstance() != null) {
                            EffectManager.GetInstance().CreateEffect(effDie, placeEffDestroy.transform.position, null, GamePlayManager.GetInstance().waveManagerInfo.speedOfWave*3/4,  new Vector2(transform.position.x, destination));
                        }
                    }	
                    PlayerSetting.Instance.achievementValueDetail.countMeteorDestroyed += 1;
                    TempDataManager.Instance.SetValueToAchivement(AchievementValueInfo.AchivementValueType.destroyMeteor, PlayerSetting.Instance.achievementValueDetail.countMeteorDestroyed);
                    AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.meteorExplode, 1f);
                    DestroyMeteor();
                }
            }
        } else if (other.CompareTag("Explosion")) {
            BulletInfo _tmpInfo = other.transform.parent.gameObject.GetComponent<BulletInfo>();
            if (_tmpInfo != null) {
                if (_tmpInfo.canDestroyMeteor) {
                    if (effDie != null) {
                        if (EffectManager.GetInstance() != null) {
                            EffectManager.GetInstance().CreateEffect(effDie, placeEffDestroy.transform.position, null, GamePlayManager.GetInstance().waveManagerInfo.speedOfWave*3/4, new Vector2(transform.position.x, destination));
                        }
                    }
                    PlayerSetting.Instance.achievementValueDetail.countMeteorDestroyed += 1;
                    TempDataManager.Instance.SetValueToAchivement(AchievementValueInfo.AchivementValueType.destroyMeteor, PlayerSetting.Instance.achievementValueDetail.countMeteorDestroyed);
                    AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.meteorExplode, 1f);
                    DestroyMeteor();
                }
            }
        }
    }

    /// <summary>
    /// The active check avoids a second despawn when a hit and the tween's completion happen close
    /// together, or when two colliders hit before the pool deactivates the object.
    /// </summary>
    public void DestroyMeteor() {
        if (!gameObject.activeSelf)
            return;
        PoolManager.Pools["Meteors"].Despawn(gameObject.transform);
    }

    /// <summary>
    /// Despawns only meteors that are not yet falling; a falling meteor finishes its drop.
    /// </summary>
    public void StopActiveAndDestroy() {
        if (state != State.move) {
            DestroyMeteor();
        }
    }

    void OnSpawned() {
    }

    /// <summary>
    /// Called by the pool on despawn, so a reused instance starts again from state none and must be
    /// installed again.
    /// </summary>
    void OnDespawned() {
        Reset();
    }
}
