/*
 * Runs one pooled row of monsters. Install stores the type table, candidate patterns and per-slot
 * levels. SetUpActive then picks a weighted random pattern and spawns a monster from the
 * "Monsters" pool at each child placeholder, parented to this wave. Monsters report through
 * AddMonsterKilled and AddMonsterMoveOver, and once the move-over count reaches the monster count
 * the bonus is settled and the wave returns to the "Waves" pool. OnDespawned resets state, so each
 * reuse needs a new Install.
 */
using UnityEngine;
using PathologicalGames;
using System;

public class WaveOfMonsterControler : MonoBehaviour {


    public enum State
    {
        none,
        active
    }

    State state = State.none;

    MonsterPatterns[] monsterPatterns;

    GameObject monsterPatternPrefab;
    GameObject monsterPrefab;

    MonsterType[] monsterType;
    int[] listLvOfMonster;

    int totalScoreBonusOfWave = 0;

    int totalMonster = 0;
    int totalMonsterKilled = 0;
    int totalMonsterMoveOver = 0;

    bool isInstalled = false;
    /// <summary>
    /// Taken from the chosen pattern in SetUpActive; neither Reset nor Install clears it.
    /// </summary>
    bool canBonusScoreWhenKillAll = false;
    #region setup
    private void Awake()
    {
        Reset();
    }

    void Reset()
    {
        isInstalled = false;
        state = State.none;
    }

    /// <summary>
    /// The counters are zeroed only here, so a reused wave relies on OnDespawned having cleared
    /// isInstalled.
    /// </summary>
    public void Install(
        MonsterType[] _monsterType,
        MonsterPatterns[] _monsterPatterns,
        int[] _listLvOfMonster
    )
    {
        if (!isInstalled)
        {
            isInstalled = true;

            totalScoreBonusOfWave = 0;
            totalMonster = 0;
            totalMonsterKilled = 0;
            totalMonsterMoveOver = 0;


            monsterType = _monsterType;
            monsterPatterns = _monsterPatterns;
            listLvOfMonster = _listLvOfMonster;
        }
    }
    #endregion
    /// <summary>
    /// Pays out only when kills reach totalMonster: a 45-point row gives 45 with double score and
    /// 45 / 2 = 22 without, by integer division.
    /// </summary>
    void AddComboScore()
    {
        if(!canBonusScoreWhenKillAll)
        {
            return;
        }

        //Bonus Score
        if (totalMonsterKilled >= totalMonster)
        {
            
            if (PcPlayerManager.GetInstance() != null && PcPlayerManager.GetInstance().GetPlayer() != null &&
                PcPlayerManager.GetInstance().GetControlerOfPlayer())
            {
                if (PcPlayerManager.GetInstance().GetControlerOfPlayer().isUsingDoubleScore)
                {
                    GamePlayManager.GetInstance().collectionInfo.killingScore += totalScoreBonusOfWave;

                    WholeRowManager.DoShow("" + totalScoreBonusOfWave);
                }
                else
                {
                    GamePlayManager.GetInstance().collectionInfo.killingScore += totalScoreBonusOfWave / 2;

                    WholeRowManager.DoShow("" + (totalScoreBonusOfWave / 2));
                }

                
            }

            // The achievement count rises on every full kill, even when no player receives the
            // score.
            PlayerSetting.Instance.achievementValueDetail.countKillWholeRow ++;
            TempDataManager.Instance.SetValueToAchivement(AchievementValueInfo.AchivementValueType.killWholeRow, PlayerSetting.Instance.achievementValueDetail.countKillWholeRow );

            // If this wave is its parent's last child, the monster manager is under half of
            // distanceOfWaves and the player is not using speed-up or super hyper dash, the
            // manager's distance jumps to exactly half and its wave creation is set up again.
            if (MonsterManagerControler.GetInstance() != null && transform.GetSiblingIndex() == transform.parent.childCount - 1
                && MonsterManagerControler.GetInstance().quangDuongDaDi < GamePlayManager.GetInstance().waveManagerInfo.distanceOfWaves / 2f
                 && PcPlayerManager.GetInstance() != null && PcPlayerManager.GetInstance().GetPlayer() != null 
                  && !PcPlayerManager.GetInstance().GetControlerOfPlayer().isUsingSpeedUpItem
                    && !PcPlayerManager.GetInstance().GetControlerOfPlayer().isUsingSuperHyperDash)
            {
                MonsterManagerControler.GetInstance().quangDuongDaDi = GamePlayManager.GetInstance().waveManagerInfo.distanceOfWaves / 2f;
                MonsterManagerControler.GetInstance().SetUpAgainCreateWave();
            }
        }

    }

    /// <summary>
    /// Counts nothing for patterns without the kill-all bonus, because only AddComboScore reads
    /// this count.
    /// </summary>
    public void AddMonsterKilled()
    {
        if(!canBonusScoreWhenKillAll)
        {
            return;
        }

        totalMonsterKilled++;   
    }

    public void AddMonsterMoveOver()
    {
        totalMonsterMoveOver++;

        // This is the only caller of AddComboScore, so the bonus is settled once the move-over
        // count reaches totalMonster.
        if (totalMonsterMoveOver >= totalMonster)
        {
            AddComboScore();
            DestroyWave();
        }
    }

    public void SetUpActive()
    {
        // A wave that is activated without Install goes straight back to the pool.
        if(!isInstalled)
        {
            DestroyWave();
            return;
        }
        if (state != State.active)
        {
            state = State.active;

            //Install MonsterPlaceHolder
            float totalRate = 0;
            // Roulette selection over tyLeXuatHien: with weights 1 and 3 the total is 4, and a
            // roll of 2.5 passes the first running sum of 1 and stops at 4, choosing index 1.
            for(int i=0; i < monsterPatterns.Length; i++)
            {
                totalRate += monsterPatterns[i].tyLeXuatHien;
            }

            float _randomResult = UnityEngine.Random.Range(0f, totalRate);
            float temp = 0;
            int _indexLucky = -1;

            for (int i = 0; i < monsterPatterns.Length; i++)
            {
                temp += monsterPatterns[i].tyLeXuatHien;

                if(_randomResult <= temp)
                {
                    _indexLucky = i;
                    break;
                }
            }

            // Stays -1 only when no running sum reaches the roll, as with an empty array, and then
            // nothing spawns.
            if(  _indexLucky != -1)
            {
                monsterPatternPrefab = monsterPatterns[_indexLucky].pattern;

                // Moves the pattern object itself to x 0, the wave start height and this wave's z,
                // so its children's world positions become the spawn points.
                Vector3 _fixPos = monsterPatternPrefab.transform.position;

                _fixPos.x = 0;
                _fixPos.y = GamePlayManager.GetInstance().waveManagerInfo.posYStartOfWave;
                _fixPos.z = transform.position.z;

                monsterPatternPrefab.transform.position = _fixPos;

                for (int i=0; i < monsterPatternPrefab.transform.childCount; i ++)
                {
                    AddMonster(i, monsterPatternPrefab.transform.GetChild(i).gameObject );
                }

                totalMonster = monsterPatternPrefab.transform.childCount;
                // The chosen pattern must carry a MonsterPatternControler.
                canBonusScoreWhenKillAll = monsterPatternPrefab.GetComponent<MonsterPatternControler>().canBonusScoreWhenKillAll;
            }
        }
    }

    /// <summary>
    /// Receives one placeholder child and its index into listLvOfMonster, which needs an entry for
    /// each child.
    /// </summary>
    void AddMonster(int _vitriPattern, GameObject _pattern )
    {
        MonsterPlaceHolder _tmpPlaceHolder = _pattern.GetComponent<MonsterPlaceHolder>();

        if(_tmpPlaceHolder.monsterPrefab == null)//thường
        {
            // Levels start at 1, so level 2 selects monsterType[1].
            monsterPrefab = monsterType[listLvOfMonster[_vitriPattern] - 1].monsterSprite;
            GameObject _tmpMonster = PoolManager.Pools["Monsters"].Spawn(monsterPrefab.transform).gameObject;

            _tmpMonster.transform.position = _pattern.transform.position;

            // Each monster heads for posYEndOfWave while keeping its spawn x.
            Vector2 targetPos = new Vector2(_tmpMonster.transform.position.x, GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave);

            _tmpMonster.transform.SetParent(transform);

            MonsterControler _tmpMonsterControler = _tmpMonster.GetComponent<MonsterControler>();

            _tmpMonsterControler.Install(monsterType[listLvOfMonster[_vitriPattern] - 1].hp,
                                        monsterType[listLvOfMonster[_vitriPattern] - 1].scoreBonus,
                                        GamePlayManager.GetInstance().waveManagerInfo.speedOfWave,
                                        targetPos);

            _tmpMonsterControler.SetUpMove();

            // Sums every spawned monster's scoreBonus; AddComboScore pays out all or half of it.
            totalScoreBonusOfWave += monsterType[listLvOfMonster[_vitriPattern] - 1].scoreBonus;
        }
        else//đặc biệt
        {
            monsterPrefab = _tmpPlaceHolder.monsterPrefab;
            GameObject _tmpMonster = PoolManager.Pools["Monsters"].Spawn(monsterPrefab.transform).gameObject;

            _tmpMonster.transform.position = _pattern.transform.position;

            Vector2 targetPos = new Vector2(_tmpMonster.transform.position.x, GamePlayManager.GetInstance().waveManagerInfo.posYEndOfWave);

            _tmpMonster.transform.SetParent(transform);

            MonsterControler _tmpMonsterControler = _tmpMonster.GetComponent<MonsterControler>();

            _tmpMonsterControler.Install(_tmpPlaceHolder.hp,
                                        _tmpPlaceHolder.scoreBonus,
                                        GamePlayManager.GetInstance().waveManagerInfo.speedOfWave,
                                        targetPos);

            _tmpMonsterControler.SetUpMove();

            totalScoreBonusOfWave += _tmpPlaceHolder.scoreBonus;
        }
    }

    public void DestroyWave()
    {
        // An inactive wave is not handed to the pool again, so repeated calls after despawning do
        // nothing.
        if(!gameObject.activeSelf)
        {
            return;
        }
        PoolManager.Pools["Waves"].Despawn(gameObject.transform);
    }

    #region ObjectPool
    void OnSpawned()
    {
    }

    /// <summary>
    /// Clearing isInstalled here lets the next Install on this pooled object take effect.
    /// </summary>
    void OnDespawned()
    {
        Reset();
    }
    #endregion
}
