/*
 * Coordinates a run's waves through one scene instance. Install rolls how many waves pass before a
 * boss and installs the background plus the monster, boss and meteor managers; the SetUp methods
 * then start or restart each manager's wave creation. indexWave is set from outside through
 * SetIndexWave and compared with the rolled boss threshold to gate boss fights, meteors and
 * speed-up drops. SetUpCreateBossWave starts the next cycle, CheckBonus accumulates travel every
 * frame, and InitNextStage advances the stage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WaveManagerControler : MonoBehaviour {

    public MonsterManagerControler monsterManagerControler;
    public BossManagerControler bossManagerControler;
    public MeteorManagerControler meteorManagerControler;
    bool isInstalled = false;
    public bool IsInstalled
    {
        get
        {
            return isInstalled;
        }
    }

    int indexWave = 0;
    int numWaveToFightBoss;

    private int indexStage = 0;

    #region singleton
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so GetInstance returns null outside that span.
    /// </summary>
    static WaveManagerControler ins;

    private void Awake()
    {
        ins = this;
        Reset();
    }
    #endregion

    #region setup
    void Reset()
    {
        isInstalled = false;
    }

    /// <summary>
    /// Runs its body once until Reset clears isInstalled, and the SetUp methods below do nothing
    /// before it has run.
    /// </summary>
    public void Install()
    {
        if (!isInstalled)
        {
            isInstalled = true;

            // The result goes into an int, so this is the integer overload with an exclusive
            // maximum: min 5 and max 8 give 5, 6 or 7 waves.
            numWaveToFightBoss = Random.Range(GamePlayManager.GetInstance().waveManagerInfo.minRdWaveToFightBoss,
                GamePlayManager.GetInstance().waveManagerInfo.maxRdWaveToFightBoss);

            indexWave = 0;
            indexStage = 0;

            // The background is optional and skipped when absent, but the three manager fields are
            // used without a check.
            if (BackgroundManager.Instance != null)
            {
                BackgroundManager.Instance.Install();
            }

            monsterManagerControler.Install();
            bossManagerControler.Install();
            meteorManagerControler.Install();
        }
    }

    #endregion

    public static WaveManagerControler GetInstance()
    {
        return ins;
    }

    public MonsterManagerControler GetMonsterManagerControler()
    {
        return monsterManagerControler;
    }

    public BossManagerControler GetBossManagerControler()
    {
        return bossManagerControler;
    }

    public MeteorManagerControler GetMeteorManagerControler()
    {
        return meteorManagerControler;
    }

    public int IndexStage{
        get{
            return indexStage;
        }
        set{
            indexStage = value;
        }
            }

    public int GetIndexWave()
    {
        return indexWave;
    }

    public void SetIndexWave(int _newIndexWave)
    {
        indexWave = _newIndexWave;
    }

    public void SetNewNumWaveToFightBoss()
    {
        numWaveToFightBoss = Random.Range(GamePlayManager.GetInstance().waveManagerInfo.minRdWaveToFightBoss,
                    GamePlayManager.GetInstance().waveManagerInfo.maxRdWaveToFightBoss);
    }

    /// <summary>
    /// Blocks speed-up drops in the last three waves before the boss threshold (a threshold of 10
    /// blocks them from indexWave 7), during a boss wave and during a super meteor wave.
    /// </summary>
    public bool CanDropItemSpeedUp()
    {
        if(indexWave >= numWaveToFightBoss - 3)
        {
            return false;
        }
        else if(bossManagerControler.GetState() == BossManagerControler.State.createWave)
        {
            return false;
        }
        else if(meteorManagerControler.isCreateSuperMeteorWave)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Uses the same closing window as CanDropItemSpeedUp and also blocks meteors while the player
    /// uses speed-up or super hyper dash; the player's controller is read only when a player
    /// exists.
    /// </summary>
    public bool CanCreateMeteor()
    {
        if (indexWave >= numWaveToFightBoss - 3)
        {
            return false;
        }
        else if (PcPlayerManager.GetInstance().GetPlayer() != null
                   && PcPlayerManager.GetInstance().GetControlerOfPlayer().isUsingSpeedUpItem)
        {
            return false;
        }

        else if (PcPlayerManager.GetInstance().GetPlayer() != null
                   && PcPlayerManager.GetInstance().GetControlerOfPlayer().isUsingSuperHyperDash)
        {
            return false;
        }
        else if (bossManagerControler.GetState() == BossManagerControler.State.createWave)
        {
            return false;
        }

        return true;
    }


    /// <summary>
    /// True once indexWave reaches the rolled threshold, provided a player is present.
    /// </summary>
    public bool CanFightBoss()
    {
        if (indexWave >= numWaveToFightBoss
            && PcPlayerManager.GetInstance().GetPlayer() != null)
        {
            return true;
        }

        return false;
    }
    //Check to give player the true bonus
    public void SetUpCheckBonus()
    {
        StartCoroutine(CheckBonus());
    }

    /// <summary>
    /// Each call to SetUpCheckBonus starts another endless loop, and every running loop adds its
    /// own share each frame.
    /// </summary>
    IEnumerator CheckBonus()
    {
        while (true)
        {
            if (PcPlayerManager.GetInstance().GetPlayer() != null)
            {
                // Each frame adds speed times frame time times 100, and travelScore divides the
                // total by 100 and truncates, so at speed 2 one second adds 200 distance units and
                // 2 score points.
                GamePlayManager.GetInstance().collectionInfo.QuangDuongDiDuoc += GamePlayManager.GetInstance().waveManagerInfo.speedOfWave * Time.deltaTime * 100f;
                GamePlayManager.GetInstance().collectionInfo.travelScore = (long)(GamePlayManager.GetInstance().collectionInfo.QuangDuongDiDuoc / 100);
            }

            if(BackgroundManager.Instance != null)
            {
                // Reapplied every frame, even without a player, so the background follows any
                // change to speedOfWave.
                BackgroundManager.Instance.SetSpeedAtVerticalAgain(GamePlayManager.GetInstance().waveManagerInfo.speedOfWave);
            }

            yield return 0;
        }
    }

    /// <summary>
    /// Only starts creation when the monster manager is not already creating a wave;
    /// SetUpAgainCreateWave handles one already in progress.
    /// </summary>
    public void SetUpCreateMonsterWave(float _timeDelayToCallAction)
    {
        if (!isInstalled)
        {
            return;
        }
        else if (monsterManagerControler.GetState() != MonsterManagerControler.State.createWave)
        {
            monsterManagerControler.SetUpCreateWave(_timeDelayToCallAction);
        }

    }

    public void SetUpAgainCreateWave()
    {
        if (!isInstalled)
        {
            return;
        }

        if(monsterManagerControler.GetState() == MonsterManagerControler.State.createWave)
        {
            monsterManagerControler.SetUpAgainCreateWave();
        }
    }

    /// <summary>
    /// Monsters and meteors stop, the threshold is rerolled and indexWave returns to 0 before the
    /// boss wave starts, so counting toward the next boss begins fresh.
    /// </summary>
    public void SetUpCreateBossWave(float _timeDelayToCallAction)
    {
        if (!isInstalled)
        {
            return;
        }
        else if (bossManagerControler.GetState() != BossManagerControler.State.createWave)
        {
            monsterManagerControler.StopCreateWave();
            meteorManagerControler.StopCreateWave();

            SetNewNumWaveToFightBoss();
            indexWave = 0;

            bossManagerControler.SetUpCreateWave(_timeDelayToCallAction);
        }
    }

    public void SetUpCreateMeteorWave(float _timeDelayToCallAction)
    {
        if (!isInstalled)
        {
            return;
        }
        else if (meteorManagerControler.GetState() != MeteorManagerControler.State.createWave)
        {
            meteorManagerControler.SetUpCreateWave(_timeDelayToCallAction);
        }
    }

    public void StopAllWave()
    {
        monsterManagerControler.StopCreateWave();
        bossManagerControler.StopCreateWave();

        meteorManagerControler.StopCreateWave();
    }

    /// <summary>
    /// Every four seconds, applies a random background style, the same pick InitNextStage makes
    /// once.
    /// </summary>
    IEnumerator TestBg()
    {
        while (true)
        {
            yield return new WaitForSeconds(4f);

            //set random Bg
            System.Array listBG =
                System.Enum.GetValues(typeof(BackgroundController.StyleChangeBackground));

            int indexRandom = Random.Range(0, listBG.Length);

            BackgroundController.StyleChangeBackground temp =
                (BackgroundController.StyleChangeBackground)listBG.GetValue(indexRandom);

            BackgroundController.Instance.SetUpChangeStyleBg(temp);
        }
    }

    /// <summary>
    /// Monsters start after a 2 second delay and meteors with none. Both calls are ignored before
    /// Install, but the speed, meteor-rate, stage and background changes still apply.
    /// </summary>
    public void InitNextStage()
    {
        SetUpCreateMonsterWave(2f);
        SetUpCreateMeteorWave(0);

        GamePlayManager.GetInstance().waveManagerInfo.speedOfWaveInfo.CheckToUpSpeed();
        GamePlayManager.GetInstance().meteorManagerInfo.rateAppearSuperMeteorWaveInfo.SetRaiseRateAppear();

        meteorManagerControler.SetRateAppearAllMeteorAgain();

        indexStage++;

        //set random Bg
        System.Array listBG =
            System.Enum.GetValues(typeof(BackgroundController.StyleChangeBackground));

        int indexRandom = Random.Range(0, listBG.Length);

        BackgroundController.StyleChangeBackground temp =
            (BackgroundController.StyleChangeBackground)listBG.GetValue(indexRandom);

        BackgroundController.Instance.SetUpChangeStyleBg(temp);
    }

    #region keepInstance
    void OnDestroy()
    {
        ins = null;
    }
    #endregion
}
