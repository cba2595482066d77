/*
 * Spawns waves of monsters at intervals of distance divided by speed. Install must run first.
 * SetUpCreateWave then starts a coroutine that, while the state is createWave, builds a level
 * list, spawns a pooled wave, and hands it the types, patterns and levels. FixedUpdate grows
 * quangDuongDaDi, which the loop zeroes each cycle and SetUpAgainCreateWave uses to restart with
 * only the remaining distance. Pause and Resume only flip canCreateWave, so timing continues
 * without spawning. When WaveManagerControler reports a boss fight, the loop waits, advances a
 * stage, or hands off to the boss wave and ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

public class MonsterManagerControler : MonoBehaviour {

    public enum State
    {
        none,
        createWave
    }

    public MonsterType[] monsterType;
    public MonsterPatterns[] monsterPatterns;

    private static MonsterManagerControler ins;

    private State state = State.none;

    public int minLvOfMonster;
    public int maxLvOfMonster;

    public bool canCreateWave = false;

    /// <summary>
    /// Distance covered since the last wave cycle. It grows each physics step by speedOfWave times
    /// the fixed step.
    /// </summary>
    public float quangDuongDaDi { get; set; }

    public GameObject waveControlerPrefab;
    bool isInstalled = false;

    float timeDelay;

    /// <summary>
    /// Level per slot for the current group of waves. Null means the next spawn generates a new
    /// list from lvOfWave.
    /// </summary>
    int[] listLvOfMonster = null;
    int maxTotalSlot;
    int lvOfWave;

    /// <summary>
    /// numWaveLoop waves share one level list; indexWaveLoop counts how many of them have spawned.
    /// </summary>
    int numWaveLoop;
    int indexWaveLoop;

    IEnumerator createWaveAction;
    #region setup

    private void Awake()
    {
        // Whichever instance wakes last becomes the static reference. OnDestroy clears it, so
        // GetInstance then returns null.
        ins = this;
        Reset();
    }

    void Reset()
    {
        state = State.none;
        isInstalled = false;
    }

    public static MonsterManagerControler GetInstance()
    {
        return ins;
    }

    /// <summary>
    /// Setup runs once, so later calls keep the current lvOfWave. Every wave-control method returns
    /// early until this has run.
    /// </summary>
    public void Install()
    {
        if (!isInstalled)
        {
            isInstalled = true;
            maxTotalSlot = 5;
            lvOfWave = 1;
        }
    }
    #endregion

    public State GetState()
    {
        return state;
    }

    void FixedUpdate()
    {
        quangDuongDaDi += GamePlayManager.GetInstance().waveManagerInfo.speedOfWave * Time.fixedDeltaTime;
    }

    public void SetUpCreateWave(float _timeDelayToCallAction)
    {
        if (!isInstalled)
        {
            return;
        }

        // Starting only when not already creating, and stopping every coroutine first, keeps a
        // single wave loop running.
        if(state != State.createWave)
        {
            state = State.createWave;
            canCreateWave = true;
            StopAllCoroutines();

            createWaveAction = CreateWaveAction(_timeDelayToCallAction);
            StartCoroutine(createWaveAction);
        }
    }

    public void StopCreateWave()
    {
        if (!isInstalled)
        {
            return;
        }

        if (state == State.createWave)
        {
            state = State.none;
            canCreateWave = false;
            StopAllCoroutines();
        }
    }

    public void PauseCreateWave()
    {
        if (!isInstalled)
        {
            return;
        }

        // The coroutine keeps running while paused; it still waits out intervals and zeroes
        // quangDuongDaDi, but spawns nothing.
        if (state == State.createWave)
        {
            canCreateWave = false;
        }
    }

    public void ResumeCreateWave()
    {
        if (!isInstalled)
        {
            return;
        }

        if (state == State.createWave)
        {
            canCreateWave = true;
        }
    }

    public void SetUpAgainCreateWave()
    {
        if (!isInstalled)
        {
            return;
        }

        if (state == State.createWave)
        {
            StopAllCoroutines();
            // Restarts the timer for the distance still left. Example: distanceOfWaves 10,
            // quangDuongDaDi 4, speedOfWave 2 gives (10 - 4) / 2 = 3 seconds. Distance covered
            // beyond 10 clamps the delay to 0.
            float _quangDuong = GamePlayManager.GetInstance().waveManagerInfo.distanceOfWaves - quangDuongDaDi;

            if (_quangDuong < 0)
                _quangDuong = 0;

            float _time = _quangDuong / GamePlayManager.GetInstance().waveManagerInfo.speedOfWave;

            createWaveAction = CreateWaveAction(_time);
            StartCoroutine(createWaveAction);
        }
    }

    IEnumerator CreateWaveAction(float _timeDelayFirst)
    {
        yield return new WaitForSeconds(_timeDelayFirst);

        while (state == State.createWave)
        {
            if (canCreateWave)
            {
                if(WaveManagerControler.GetInstance().CanFightBoss())
                {
                    // With the speed-up item the boss waits: a full interval passes and the loop
                    // continues without spawning or zeroing quangDuongDaDi.
                    if (PcPlayerManager.GetInstance().GetControlerOfPlayer().isUsingSpeedUpItem)
                    {
                        timeDelay = GamePlayManager.GetInstance().waveManagerInfo.distanceOfWaves / GamePlayManager.GetInstance().waveManagerInfo.speedOfWave;
                        yield return new WaitForSeconds(timeDelay);
                        continue;
                    }
                    else if (PcPlayerManager.GetInstance().GetControlerOfPlayer().isUsingSuperHyperDash)
                    {
                        // During super hyper dash the boss is skipped by moving to the next stage
                        // and restarting the wave count. A normal wave is still spawned below.
                        WaveManagerControler.GetInstance().IndexStage++;
                        WaveManagerControler.GetInstance().SetNewNumWaveToFightBoss();
                        WaveManagerControler.GetInstance().SetIndexWave(0);
                    }
                    else
                    {
                        // Otherwise the boss wave takes over and this coroutine ends, while state
                        // stays createWave.
                        WaveManagerControler.GetInstance().SetUpCreateBossWave(0f);
                        break;
                    }
                }

                if (listLvOfMonster == null)
                {
                    listLvOfMonster = GenerateLvEnemy(lvOfWave);

                    // Integer Random.Range excludes the maximum, so a group holds minRdWaveLoop to
                    // maxRdWaveLoop - 1 waves. If it rolls 0, the check below still ends the group
                    // after one wave.
                    numWaveLoop = Random.Range(GamePlayManager.GetInstance().waveManagerInfo.minRdWaveLoop, GamePlayManager.GetInstance().waveManagerInfo.maxRdWaveLoop);
                    indexWaveLoop = 0;
                }

                // This copy is restored after spawning. The special slot and shuffled order then
                // apply to this wave only, and the group keeps its base levels.
                int[] _listLvMonsterSave = new int[listLvOfMonster.Length];
                
                for (int i = 0; i < _listLvMonsterSave.Length; i++)
                {
                    _listLvMonsterSave[i] = listLvOfMonster[i];
                }

                randomEnemySpecial();

                listLvOfMonster = StaticObj.RandomViTri(listLvOfMonster);
                GameObject _tmpWave = PoolManager.Pools["Waves"].Spawn(waveControlerPrefab.transform).gameObject;

                Vector3 _tmpPos = transform.position;
                _tmpPos.x = 0;
                _tmpPos.y = GamePlayManager.GetInstance().waveManagerInfo.posYStartOfWave;

                _tmpWave.transform.position = _tmpPos;

                _tmpWave.transform.SetParent(transform);

                WaveOfMonsterControler _tmpWaveOfMonsterControler = _tmpWave.GetComponent<WaveOfMonsterControler>();

                _tmpWaveOfMonsterControler.Install(monsterType, monsterPatterns, listLvOfMonster);
                _tmpWaveOfMonsterControler.SetUpActive();

                listLvOfMonster = _listLvMonsterSave;

                indexWaveLoop ++;

                if(PcPlayerManager.GetInstance().GetControlerOfPlayer().isUsingSuperHyperDash)
                {
                    PcPlayerManager.GetInstance().GetControlerOfPlayer().AddCountTimeUseSuperHyperDash();
                }

                // After the group's last wave, the next spawn builds a fresh list from the raised
                // level.
                if (indexWaveLoop >= numWaveLoop)
                {
                    listLvOfMonster = null;
                    lvOfWave++;
                }

                // The wave index and speed check advance only while a player exists.
                if (PcPlayerManager.GetInstance().GetPlayer() != null)
                {
                    WaveManagerControler.GetInstance().SetIndexWave(WaveManagerControler.GetInstance().GetIndexWave() + 1);

                    GamePlayManager.GetInstance().waveManagerInfo.speedOfWaveInfo.CheckToUpSpeed();
                }
                GamePlayManager.GetInstance().waveManagerInfo.distanceOfWaves = GamePlayManager.GetInstance().waveManagerInfo.RandomNewDistance();
            }
            // Also reached on paused cycles, so covered distance always restarts with each
            // interval.
            quangDuongDaDi = 0f;

            timeDelay = GamePlayManager.GetInstance().waveManagerInfo.distanceOfWaves / GamePlayManager.GetInstance().waveManagerInfo.speedOfWave;

            yield return new WaitForSeconds(timeDelay);
        }
    }

    /// <summary>
    /// A roll in 0 to 100 below tyLeRaChimBom sets one slot to 16. A roll below tyLeRaChimBom plus
    /// tyLeRaRuongVang sets one to 17. Otherwise the list is unchanged. Example: rates 10 and 5
    /// with a roll of 12 gives 17.
    /// </summary>
    void randomEnemySpecial()
    {
        if(listLvOfMonster == null || listLvOfMonster.Length == 0)
        {
            return;
        }

        float random = Random.Range(0f, 100f);

        if (random < GamePlayManager.GetInstance().waveManagerInfo.tyLeRaChimBom )
        {
            int index = Random.Range(0, listLvOfMonster.Length);
            // When the picked slot holds 1, the scan collects other indices up to the first other
            // slot holding 1. If one is found, the picked slot itself is replaced. Otherwise one
            // of the collected indices is replaced instead.
            if(listLvOfMonster[index] == 1)
            {
                bool canChange = false;
                System.Collections.ArrayList listIndex = new System.Collections.ArrayList();
                
                for(int i = 0; i < listLvOfMonster.Length; i ++)
                {
                    if(i != index)
                    {
                        listIndex.Add(string.Empty + i);

                        if(listLvOfMonster[i] == 1)
                        {
                            canChange = true;
                            break;
                        }
                    }
                }


                if(canChange)
                {
                    listLvOfMonster[index] = 16;
                }
                else
                {
                    int i = Random.Range(0, listIndex.Count);
                    index = int.Parse(listIndex[i].ToString());

                    listLvOfMonster[index] = 16;
                }
            }
            else
            {
                listLvOfMonster[index] = 16;
            }
            
        }
        else if (random < GamePlayManager.GetInstance().waveManagerInfo.tyLeRaChimBom + GamePlayManager.GetInstance().waveManagerInfo.tyLeRaRuongVang)
        {
            int index = Random.Range(0, listLvOfMonster.Length);
            // Same slot choice as above, writing 17.
            if (listLvOfMonster[index] == 1)
            {
                bool canChange = false;
                System.Collections.ArrayList listIndex = new System.Collections.ArrayList();

                for (int i = 0; i < listLvOfMonster.Length; i++)
                {
                    if (i != index)
                    {
                        listIndex.Add(string.Empty + i);

                        if (listLvOfMonster[i] == 1)
                        {
                            canChange = true;
                            break;
                        }
                    }
                }


                if (canChange)
                {
                    listLvOfMonster[index] = 17;
                }
                else
                {
                    int i = Random.Range(0, listIndex.Count);
                    index = int.Parse(listIndex[i].ToString());

                    listLvOfMonster[index] = 17;
                }
            }
            else
            {
                listLvOfMonster[index] = 17;
            }
        }
    }

    int[] GenerateLvEnemy(int _lv)
    {
        // Slot 0 starts at 1. Slots 1 to 4 each rise by one every four levels, each reaching a
        // step one level after the slot before. Example: _lv 3 gives [1, 2, 2, 1, 1] and _lv 5
        // gives [1, 2, 2, 2, 2]. Indices 0 to 4 are written, so maxTotalSlot must be at least 5.
        int[] _listLv = new int[maxTotalSlot];

        _listLv[0] = 1; // vị trí đầu tiên luôn là 1

        _listLv[1] = 1 + (_lv + 2) / 4;
        _listLv[2] = 1 + (_lv + 1) / 4;
        _listLv[3] = 1 + (_lv + 0) / 4;
        _listLv[4] = 1 + (_lv - 1) / 4;

        // Every value, slot 0 included, is clamped into minLvOfMonster to maxLvOfMonster.
        for (int i = 0; i < _listLv.Length; i++)
        {
            if (_listLv[i] < minLvOfMonster)
            {
                _listLv[i] = minLvOfMonster;
            }
            else if (_listLv[i] > maxLvOfMonster)
            {
                _listLv[i] = maxLvOfMonster;
            }
        }

        return _listLv;
    }

    void OnDestroy()
    {
        ins = null;
    }
}
