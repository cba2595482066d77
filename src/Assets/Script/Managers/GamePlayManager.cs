/*
 * Runs one play session: Awake registers the static instance and resets the per-run info blocks,
 * and Start sets up the player, waves or tutorial, music and analytics. Update polls Escape to
 * pause or resume. Every ending goes through SetUpEndGame. A loss first submits the score to the
 * web service and only starts the end coroutine on success. A win or draw shows a result panel and
 * then calls ContinueToPlayGame to start the next stage. Once the run is recorded as lost, further
 * end or continue calls are ignored. The serializable classes below hold the tunable and per-run
 * data this manager and the wave code read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GamePlayManager : MonoBehaviour
{
    public enum State
    {
        none,
        play,
        pause,
        end,
    }
    public enum StatusEndGame
    {
        none,
        win,
        lose,
        draw,
    }

    public WaveManagerInfo waveManagerInfo;
    public MeteorManagerInfo meteorManagerInfo;
    public CollectionInfo collectionInfo;
    public KillBossInfo killBossInfo;

    /// <summary>
    /// Stays null until SetUpStyleKillingMonster runs, so readers of GetStyleKillingMonster must
    /// call that first.
    /// </summary>
    private List<StyleKillingMonster> styleKillingMonster;
    public List<StyleKillingMonster> GetStyleKillingMonster
    {
        get { return styleKillingMonster; }
    }

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so GetInstance returns null before this object wakes
    /// and after it is destroyed.
    /// </summary>
    private static GamePlayManager ins;

    /// <summary>
    /// Tracks which ending is currently shown. Lose is terminal: SetUpEndGame and
    /// ContinueToPlayGame both return early once it is set.
    /// </summary>
    private StatusEndGame currentStatusEndGame;
    /// <summary>
    /// Handle to the running end-of-game coroutine, kept so a new ending can stop the previous one.
    /// </summary>
    private IEnumerator actionEndGame;

    public State state { get; set; }
    /// <summary>
    /// Blocks further Escape handling once set; nothing in this class clears it.
    /// </summary>
    public bool pressBtnBack { get; set; }

    void Start()
    {
        state = State.play;
        UnityEngine.Profiler.maxNumberOfSamplesPerFrame = -1;

        initAchievementNeedToCheckInGame();
        ConsumableItemManager.Instance.Init();

        PcPlayerManager.GetInstance().Install();
        PcPlayerManager.GetInstance().GetControlerOfPlayer().SetUpIntro();

        WaveManagerControler.GetInstance().Install();
        // On a first play, no monster, meteor or bonus waves are scheduled here; the tutorial is
        // shown instead.
        if (!PlayerSetting.Instance.playFirstTime)
        {
            WaveManagerControler.GetInstance().SetUpCreateMonsterWave(2f);
            WaveManagerControler.GetInstance().SetUpCreateMeteorWave(0f);
            WaveManagerControler.GetInstance().SetUpCheckBonus();
        }
        else
        {
            ScreenManager.GetInstance().ShowWhenTutorial();
            TutorialController.Instance.SetUpShow();
        }

        PlayerSetting.Instance.achievementValueDetail.countPlayGame++;
        TempDataManager.Instance.SetValueToAchivement(AchievementValueInfo.AchivementValueType.timePlayGame, PlayerSetting.Instance.achievementValueDetail.countPlayGame);

        var playback = DataAudioList.Instance.listAudioInGamePlay.playback;
        // The int overload of Random.Range excludes its upper bound, so the index is always valid;
        // an empty playback list would throw.
        AudioManager.PlayMusic(playback[UnityEngine.Random.Range(0, playback.Count)], 1f);
        AudioManager.RestartMusic();

        GoogleAnalyticsV3.getInstance().LogEvent("Game", "Play", string.Empty, 1L);
        GoogleAnalyticsV3.getInstance().LogScreen("GamePlay");
    }

    void Awake()
    {
        // Done in Awake, so the instance and wave bounds exist before any other object's Start
        // asks for them.
        ins = this;
        currentStatusEndGame = StatusEndGame.none;

        initWaveManagerInfo();
        initMeteorManagerInfo();
        initCollectionInfo();
        initKillBossInfo();
    }

    private void initAchievementNeedToCheckInGame()
    {
        TempDataManager.Instance.listAchievementCompleteInGamePlay = new List<AchievementDetailInfo>();
    }

    private void initWaveManagerInfo()
    {
        float camY = Camera.main.transform.position.y;
        float halfCamHeight = StaticObj.SizeOfCamera().y / 2f;
        // Waves spawn 5 units above the top edge and finish 5 units below the bottom edge, so they
        // enter and leave fully off-screen.
        waveManagerInfo.posYStartOfWave = camY + halfCamHeight + 5f;
        waveManagerInfo.posYEndOfWave = camY - halfCamHeight - 5f;
        waveManagerInfo.speedOfWaveInfo.Init();
    }

    private void initMeteorManagerInfo()
    {
        meteorManagerInfo.Init();
    }

    private void initCollectionInfo()
    {
        collectionInfo.killingScore = 0;
        collectionInfo.gold = 0;
        collectionInfo.percentScoreBonus = 0;
        collectionInfo.percentGoldBonus = 0;
        collectionInfo.travelScore = 0;
        collectionInfo.QuangDuongDiDuoc = 0;
    }

    private void initKillBossInfo()
    {
        killBossInfo.ResetKillBossInfo();
    }

    public static GamePlayManager GetInstance()
    {
        return ins;
    }

    void Update()
    {
        AndroidOnBackClicked();
    }

    public void AndroidOnBackClicked()
    {
        // Reacts only on the frame Escape goes down, and not at all once pressBtnBack is set.
        if (pressBtnBack || !Input.GetKeyDown(KeyCode.Escape))
            return;

        // In the end and none states the key is ignored.
        switch (state)
        {
            case State.play:
                pressBtnBack = true;
                PauseManager.DoShow();
                break;
            case State.pause:
                pressBtnBack = true;
                PauseManager.ResumeToPlay();
                break;
        }
    }

    public void SetUpStyleKillingMonster()
    {
        styleKillingMonster = new List<StyleKillingMonster>();

        float gunY = PcPlayerManager.GetInstance().GetControlerOfPlayer().GetGunControler().transform.position.y;
        float camTop = Camera.main.transform.position.y + StaticObj.SizeOfCamera().y / 2f;
        // Vertical gap from the top edge of the camera down to the gun.
        float distance = Vector2.Distance(new Vector2(0f, camTop), new Vector2(0f, gunY));

        // Càng gần súng thì hệ số càng cao
        float[] listHeso = { 1f, 2f, 5f, 10f };
        // Builds bands that halve in height toward the gun, with growing heso. Example: gun at -4
        // and top at 6 give distance 10. The bands are [1,6] with heso 1, [-1.5,1] with 2,
        // [-2.75,-1.5] with 5 and [-3.375,-2.75] with 10.
        float yMax = gunY + distance;
        for (int i = 0; i < listHeso.Length; i++)
        {
            distance /= 2f;
            StyleKillingMonster style = new StyleKillingMonster();
            style.heso = listHeso[i];
            style.yMax = yMax;
            style.yMin = gunY + distance;
            styleKillingMonster.Add(style);
            yMax = style.yMin;
        }

        StyleKillingMonster last = new StyleKillingMonster();
        last.heso = 20f;
        last.yMax = yMax;
        // The closest band, with heso 20, reaches from the last boundary down to a full camera
        // height below the camera centre.
        last.yMin = Camera.main.transform.position.y - StaticObj.SizeOfCamera().y;
        styleKillingMonster.Add(last);
    }

    public void SetUpEndGame(StatusEndGame _statusEndGame, float _timeDelayFirst)
    {
        // After a loss has been recorded, later end requests are dropped.
        if (currentStatusEndGame == StatusEndGame.lose)
            return;

        // Every ending, win included, switches to the end state and stops all waves before
        // branching.
        state = State.end;
        if (WaveManagerControler.GetInstance() != null)
            WaveManagerControler.GetInstance().StopAllWave();

        if (_statusEndGame == StatusEndGame.lose)
        {
            // Stops any running win or draw sequence, so it cannot call ContinueToPlayGame while
            // the score is being submitted.
            if (actionEndGame != null)
                StopCoroutine(actionEndGame);
            SetScoreInEndGame();
            ScreenManager.GetInstance().KeepScoresSent(collectionInfo);

            var pcInfo = PlayerSetting.Instance.GetCurrentPcInfo();
            string token = TempDataManager.Instance.loginResponse.token;
            string killingScore = collectionInfo.killingScore.ToString();
            string travelScore = collectionInfo.travelScore.ToString();
            string mineral = collectionInfo.gold.ToString();
            string shipId = ((int)pcInfo.id).ToString();
            string bulletLevel = pcInfo.lvBullet.ToString();

            // A side with no pet found is sent as id 0 and level 0.
            string firstDroneId = "0";
            string firstDroneLevel = "0";
            PetInfo pet = PlayerSetting.Instance.GetPetInfoByID(PlayerSetting.Instance.idPetInLeft);
            if (pet != null)
            {
                firstDroneId = ((int)pet.nameOfPet).ToString();
                firstDroneLevel = pet.level.ToString();
            }

            string secondDroneId = "0";
            string secondDroneLevel = "0";
            pet = PlayerSetting.Instance.GetPetInfoByID(PlayerSetting.Instance.idPetInRight);
            if (pet != null)
            {
                secondDroneId = ((int)pet.nameOfPet).ToString();
                secondDroneLevel = pet.level.ToString();
            }

            CallSubmitScore(token, killingScore, travelScore, mineral, shipId, bulletLevel, firstDroneId, firstDroneLevel, secondDroneId, secondDroneLevel, _statusEndGame, _timeDelayFirst);
        }
        else
        {
            StartActionEndGame(_statusEndGame, _timeDelayFirst);
        }
    }

    private void StartActionEndGame(StatusEndGame _statusEndGame, float _timeDelayFirst)
    {
        if (actionEndGame != null)
            StopCoroutine(actionEndGame);
        actionEndGame = DoActionEndGame(_statusEndGame, _timeDelayFirst);
        StartCoroutine(actionEndGame);
    }

    private void CallSubmitScore(string _token, string _killingScore, string _travelScore, string _mineral, string _shipId, string _bulletLevel, string _firstDroneId, string _firstDroneLevel, string _secondDroneId, string _secondDroneLevel, StatusEndGame _statusEndGame, float _timeDelayFirst)
    {
        // The loading overlay stays up until the web service callback fires, whatever the outcome.
        LoadingCanvas.Instance.Show();
        WebserviceHelper.Instance.SubmitScore(_token, _killingScore, _travelScore, _mineral, _shipId, _bulletLevel, _firstDroneId, _firstDroneLevel, _secondDroneId, _secondDroneLevel,
            (bool success, WSError error, NOVAStrikers.WSSubmitScoreResponse response) =>
            {
                LoadingCanvas.Instance.Hide();
                if (success)
                {
                    // The end sequence, with the achievement popups and gold payout, only starts
                    // after a successful submit.
                    PlayerSetting.Instance.highScore = response.gameInfo.weekScore;
                    StartActionEndGame(_statusEndGame, _timeDelayFirst);
                }
                else if (error != null)
                {
                    // A server-reported error sends the player to the login scene with the saved
                    // login cleared, and the run is not resumed.
                    AlertPanel.instance.show("Error", error.message, "OK", (AlertPanel alert, int index) =>
                    {
                        ApplicationManager.ClearLoginInfo();
                        SceneLoader.LoadLevel(Constant.kSceneLogin, true);
                    }, false);
                }
                else
                {
                    // With no error object, the player may retry, which repeats the same submit
                    // with identical arguments.
                    AlertPanel.instance.show("Error", "Can't connect to server", "Try Again", (AlertPanel alert, int index) =>
                    {
                        CallSubmitScore(_token, _killingScore, _travelScore, _mineral, _shipId, _bulletLevel, _firstDroneId, _firstDroneLevel, _secondDroneId, _secondDroneLevel, _statusEndGame, _timeDelayFirst);
                    }, false);
                }
            });
    }

    private IEnumerator DoActionEndGame(StatusEndGame _statusEndGame, float _timeDelayFirst)
    {
        // The caller chooses this delay, so the ending can wait for on-screen effects.
        yield return new WaitForSeconds(_timeDelayFirst);

        switch (_statusEndGame)
        {
            case StatusEndGame.win:
            {
                currentStatusEndGame = StatusEndGame.win;
                RatingKillBossInfo rating = killBossInfo.ratingKillBossInfo[killBossInfo.rate];
                // The int casts truncate. A kill time of 42.7 shows as "42s (...)", and a
                // scorePercentBonus of 0.15 shows as "+15%".
                string timeText = (int)killBossInfo.timeKillBoss + "s (" + rating.rateName + ")";
                string ratingBonusText = StaticObj.convertMoneyToLocalLocale((int)killBossInfo.scoreRatingBonus) + "(+" + (int)(rating.scorePercentBonus * 100) + "%)";
                string otherBonusText = StaticObj.convertMoneyToLocalLocale((int)killBossInfo.scoreOtherBonus) + "(+" + (int)(killBossInfo.percentScoreOtherBonus * 100) + "%)";
                BossResultManager.DoShowRating(killBossInfo.rate, (int)killBossInfo.totalScoreKillBoss, timeText, StaticObj.convertMoneyToLocalLocale((int)killBossInfo.scoreKillBoss), ratingBonusText, otherBonusText);
                ScreenManager.GetInstance().EndGame(_statusEndGame);

                // The boss result stays up for 5 seconds, then play moves on to the next stage.
                yield return new WaitForSeconds(5f);
                ContinueToPlayGame();
                break;
            }
            case StatusEndGame.lose:
            {
                // A loss that follows a win or draw hides that boss result panel if it is still
                // active.
                if (currentStatusEndGame == StatusEndGame.win || currentStatusEndGame == StatusEndGame.draw)
                {
                    GameObject resultObj = BossResultManager.Instance.Controller.gameObject;
                    if (resultObj.activeSelf)
                        resultObj.SetActive(false);
                }
                currentStatusEndGame = StatusEndGame.lose;

                // Hiện lần lượt các achievement đạt được trong màn chơi
                if (TempDataManager.Instance.listAchievementCompleteInGamePlay != null)
                {
                    // Yields on each popup before removing it, so achievements show one at a time
                    // and the list ends empty.
                    while (TempDataManager.Instance.listAchievementCompleteInGamePlay.Count > 0)
                    {
                        AchievementDetailInfo achievement = TempDataManager.Instance.listAchievementCompleteInGamePlay[0];
                        Sprite icon = Resources.Load(achievement.imageIconPath, typeof(Sprite)) as Sprite;
                        bool canRecieve = !achievement.isReceived;

                        yield return AchievementDetailsManager.DoShow(icon, achievement.point, achievement.name, achievement.description, achievement.valueInfo.GetProgess(), achievement.rewardValue, canRecieve, achievement.ReceiveReward);

                        TempDataManager.Instance.listAchievementCompleteInGamePlay.RemoveAt(0);
                    }
                }

                ScreenManager.GetInstance().EndGame(_statusEndGame);
                // Gold is added to the player's saved total only after all popups are done.
                AddScoreInEndGame();
                break;
            }
            case StatusEndGame.draw:
            {
                currentStatusEndGame = StatusEndGame.draw;
                BossResultManager.DoShowMissed();

                // Counts missed bosses only on the first stage, for the related achievement.
                if (WaveManagerControler.GetInstance() != null && WaveManagerControler.GetInstance().IndexStage == 0)
                {
                    PlayerSetting.Instance.achievementValueDetail.countTimeCantKillFirstBoss++;
                    TempDataManager.Instance.SetValueToAchivement(AchievementValueInfo.AchivementValueType.cantKillFirstBoss, PlayerSetting.Instance.achievementValueDetail.countTimeCantKillFirstBoss);
                }

                yield return new WaitForSeconds(1f);
                ContinueToPlayGame();
                break;
            }
        }
    }

    private void SetScoreInEndGame()
    {
        // Example: 3000 kill plus 1500 travel with a 0.2 bonus gives 5400. Integer division by 100
        // gives 54 exp, which an x2 item with quantity above zero doubles to 108.
        long totalScore = collectionInfo.killingScore + collectionInfo.travelScore;
        totalScore = (long)(totalScore + totalScore * collectionInfo.percentScoreBonus);
        collectionInfo.exp = totalScore / 100;

        ConsumableItemInfo x2ExpItem = ConsumableItemManager.Instance.X2ExpToPetItem;
        if (x2ExpItem != null && x2ExpItem.quantity > 0)
            collectionInfo.exp *= 2;

        // A gold bonus of 0.1 turns 500 into 550; the long cast truncates fractions.
        collectionInfo.gold += (long)(collectionInfo.gold * collectionInfo.percentGoldBonus);
    }

    private void AddScoreInEndGame()
    {
        PlayerSetting.Instance.gold += collectionInfo.gold;
        GoogleAnalyticsV3.getInstance().LogEvent("CashIn", "PlayGame", "Mineral", collectionInfo.gold);
    }

    public void ContinueToPlayGame()
    {
        // Once the run is lost, no new stage starts.
        if (currentStatusEndGame == StatusEndGame.lose)
            return;

        WaveManagerControler.GetInstance().InitNextStage();
        ScreenManager.GetInstance().HideResultInfo();
        currentStatusEndGame = StatusEndGame.none;
        state = State.play;
    }

    void OnDestroy()
    {
        // Clearing the static reference here stops the next scene from reaching this destroyed
        // manager.
        ins = null;
    }
}

/// <summary>
/// One vertical band [yMin, yMax] with its multiplier heso, built by SetUpStyleKillingMonster.
/// </summary>
[Serializable]
public class StyleKillingMonster
{
	public float heso;
	public float yMin;
	public float yMax;
}

#region RatingKillBossInfo
[Serializable]
public class RatingKillBossInfo
{
    public string rateName;
    public float scorePercentBonus;
}

[Serializable]
public class KillBossInfo
{
    [HideInInspector]
    public float scoreKillBoss = 0f;
    [HideInInspector]
    public float scoreRatingBonus = 0f;
    [HideInInspector]
	public float scoreOtherBonus = 0f;
    [HideInInspector]
    public float totalScoreKillBoss = 0f;

    [HideInInspector]
    public float timeStartKillBoss = 0f;
    [HideInInspector]
    public float timeKillBoss = 0f;

    [HideInInspector]
    public float percentScoreOtherBonus = 0f;

    [HideInInspector]
	public int rate = 0;
    /// <summary>
    /// DoActionEndGame indexes this array with rate, so rate must stay within its bounds.
    /// </summary>
    public RatingKillBossInfo[] ratingKillBossInfo;

    public void ResetKillBossInfo()
    {
		rate = 0;
		scoreKillBoss = 0f;
    	scoreRatingBonus = 0f;
    	totalScoreKillBoss = 0f;

		timeStartKillBoss = 0f;
    	timeKillBoss = 0f;

    	percentScoreOtherBonus = 0f;
    }
}

#endregion


[Serializable]
public class CollectionInfo
{
	[HideInInspector]
	public double percentScoreBonus = 0;
	[HideInInspector]
	public double percentGoldBonus = 0;
	
	[HideInInspector]
	public double QuangDuongDiDuoc = 0;
	
	[HideInInspector]
	public long gold = 0;
	[HideInInspector]
	public long killingScore = 0;// diem so kill dc quai vat
	[HideInInspector]
	public long travelScore = 0; // diem so bat dc sao
	/// <summary>
	/// Not reset in initCollectionInfo, because SetScoreInEndGame always assigns it before use.
	/// </summary>
	[HideInInspector]
	public long exp = 0;
}

[Serializable]
public class SpeedOfWaveInfomation
{
	public float speed = 9f;
	/// <summary>
	/// Mỗi boss có 1 speed riêng
	/// </summary>
	public int limitStepToUpSpeed = 5;
	public float deltaSpeed = 1f;
	
	// Đc truyền giá trị lúc đầu
	private int step;
	/// <summary>
	/// Baselines written by Init, which initWaveManagerInfo calls; until then both stay 0.
	/// </summary>
	private int limitStepToUpSpeed_Saved;
	private float speed_Saved;

	public void Init()
	{
		limitStepToUpSpeed_Saved = limitStepToUpSpeed;
		speed_Saved = speed;
	}
	public void SetSpeedWhenUseSlowItem(float _currentSpeedPercent)
	{
		// Do đang dùng item chậm nên cần cho nó nhanh dần lên
		limitStepToUpSpeed = limitStepToUpSpeed_Saved;
		step = 0;

		// Keeps the given percent of the gain above the baseline. Speed 12, baseline 9 and 50 give
		// 9 + 3 × 0.5 = 10.5.
		speed = speed_Saved + (speed - speed_Saved) * (_currentSpeedPercent / 100);
	}
	public void CheckToUpSpeed()
	{
		// Each group of limitStepToUpSpeed calls adds deltaSpeed in total, and each group is one
		// call longer than the last. With speed 9, delta 1 and limit 5, five calls reach 10, and
		// the next six reach 11.
		speed += deltaSpeed/limitStepToUpSpeed;

		step++;
		if(step >= limitStepToUpSpeed)
		{
			step = 0;
			limitStepToUpSpeed++;
		}
	}
}

/// <summary>
/// Truong chua gia tri cua wave hien tai dang chay
/// </summary>
[Serializable]
public class WaveManagerInfo
{
    /// <summary>
    /// Nếu cần đổi các wave phải đổi giá trị khi chuyển qua wave mới
    /// </summary>
	public float posYStartOfWave;
	public float posYEndOfWave;

    public SpeedOfWaveInfomation speedOfWaveInfo;

	private float speedSave; 


	/// <summary>
	/// Số wave trong khoảng min, max(random) sau đó sẽ xuất hiện Boss
	/// </summary>
	public int minRdWaveToFightBoss;
	public int maxRdWaveToFightBoss;
	/// <summary>
	/// Số wave trong khoảng min, max(random) sau đó sẽ xuất hiện Boss loop
	/// </summary>
	public int minRdWaveLoop;
	public int maxRdWaveLoop;

	/// <summary>
	/// Chỉ Sinh ra khi tỷ lệ sinh ra > this
	/// </summary>
	public float tyLeRaChimBom;
	/// <summary>
	/// Chỉ Sinh ra khi tỷ lệ sinh ra > this
	/// </summary>
	public float tyLeRaRuongVang;

    public float speedWhenUseSpeedUp = 60f;
    /// <summary>
    /// Distance of every wave, mỗi wave giống nhau nên dùng chung 1 distance
    /// </summary>
    public float distanceOfWaves = 16f;
    /// <summary>
    /// Khoảng cách giữa 2 wave là random, khi wave đó hoàn thành
    /// </summary>
    public float minDistanceOfWaves = 16;
    public float maxDistanceOfWaves = 20;

	/// <summary>
	/// Thời gian để hút tất cả item trên màn hình
	/// </summary>
	public float timeToCollectCoins = 4f;

	public float speedOfWave
	{
		get { return speedOfWaveInfo.speed; }
		set { speedOfWaveInfo.speed = value; }
	}

	public float GetTimeToMove()
	{
		return GetTimeToMove(speedOfWave);
	}
	public float GetTimeToMove(float _sp)
	{
		float dis = Mathf.Abs(this.posYStartOfWave - this.posYEndOfWave);
		// Travel time from start to end. A 30-unit span at speed 9 takes about 3.33 s; a speed of
		// 0 gives float infinity.
		float timeToMove = dis/_sp;
		return timeToMove;
	}

	public float RandomNewDistance()
	{
		return UnityEngine.Random.Range(minDistanceOfWaves, maxDistanceOfWaves);
	}

	/// <summary>
	/// Save curent wave speed
	/// </summary>
	public void SaveCurrentSpeed()
	{
		speedSave = speedOfWave;
	}
	/// <summary>
	/// Return to the old wave speed
	/// </summary>
	public void LoadCurrentSpeed()
	{
		// Restores 0 if SaveCurrentSpeed was never called, since speedSave starts at its default.
		speedOfWave = speedSave;
	}
}

[Serializable]
public class MeteorManagerInfo
{
	public float xMinOfMeteor;
	public float xMaxOfMeteor;
	/// <summary>
	///  Khoảng random delay thời gian để tạo ra thiên thạch ở wave thường
	/// </summary>
	public float minTimeDelayToSpawnMeteor;
	public float maxTimeDelayToSpawnMeteor;
    /// <summary>
    /// khi ở trạng thái này thì nó có thể phá vỡ đc
    /// </summary>
    public float timeToMeteorActive;
    public RateAppearInfo rateAppearSuperMeteorWaveInfo;

    public void Init()
    {
        // Called from GamePlayManager.Awake, before waves start.
        rateAppearSuperMeteorWaveInfo.SaveRateAppear();
    }
}

#region SuperBulletInfo

[Serializable]
public class SuperBulletInfo
{
    public GameObject sprite;
    public float damage = -1;
    public float speedOfBullet = -1;
    public float timeDelayToShot = -1;
    public float sizeOfBulletIncrease = -1;
    public float armorPierceDamage = -1;
}
#endregion

#region BulletInfo

[Serializable]
public class BulletType
{ 
    public ElementSprite bulletElementSprite;
    public float damage;
    public float criticalChance;
	public float sizeOfBulletIncrease;

	public float speedOfLazerStrike;
	public float armorPierceDamage = 1;
}

#endregion

#region AutoUsePowerShot
[Serializable]
public class AutoUsePowerShotInfo
{
    public enum StyleAutoUsePowerShot
    {
        turn,
        rate,
    }

    public StyleAutoUsePowerShot style;

    public bool autoUsePowerShot;

    public int numAutoUsePowerShotLoop = 1;

    public int turnDelayToAutoUsePowerShot;

    public float rateUse;

    /// <summary>
    /// As a private field it is not serialized by Unity, so it starts false on each load.
    /// </summary>
    private bool stopAutoUsePowerShot;
    public bool StopAutoUsePowerShot
    {
        get { return stopAutoUsePowerShot; }
        set { stopAutoUsePowerShot = value; }
    }
}
#endregion
