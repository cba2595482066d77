/*
 * Drives timed meteor waves through a single scene-wide instance that other code reaches with
 * GetInstance. Install must run first, because every wave control method returns early until it
 * has. SetUpCreateWave starts one coroutine. On each random tick, if spawning is allowed, it picks
 * either a rare super wave or a weighted normal pattern and spawns pooled meteors as children of
 * this object. Pause and Stop despawn those children through their own controller, and a super
 * wave pauses the monster manager while it plays.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class MeteorManagerControler : MonoBehaviour {
    public enum State {
        none,
        createWave
    }

    /// <summary>
    /// Only createWave keeps the coroutine loop alive. Setting it to none ends the loop at its next
    /// check.
    /// </summary>
    private State state;

    public MeteorPatterns[] meteorPatterns;
    public MeteorPatterns[] superMeteorWavePatterns;
    public GameObject meteorPrefab;

    public bool canCreateWave;

    private GameObject meteorPatternPrefab;

    /// <summary>
    /// Delay before the next spawn attempt. It is rerolled between the min and max settings after
    /// every wait.
    /// </summary>
    private float timeDelayToSpawnMeteor;

    /// <summary>
    /// True from the moment a super wave is rolled until the next normal pattern is chosen, so it
    /// stays true through the super wave's hold time.
    /// </summary>
    public bool isCreateSuperMeteorWave{ set; get; }

    private bool  isInstalled;

    private static MeteorManagerControler ins;

    void Awake() {
        // Last one awakened wins; OnDestroy clears the reference again.
        ins = this;
    }

    void Reset() {
        isInstalled = false;
        state = State.none;
        canCreateWave = false;
    }

    public void Install() {
        if (!isInstalled) {
            isInstalled = true;
        }
    }

    public static MeteorManagerControler GetInstance() {
        return ins;
    }

    public State GetState() {
        return state;
    }

    private IEnumerator createWaveAction;

    /// <summary>
    /// The state check stops a repeated call from starting a second spawn loop while one is already
    /// running.
    /// </summary>
    public void SetUpCreateWave(float _timeDelayFirst) {
        if (!isInstalled)
            return;
        if (state != State.createWave) {
            state = State.createWave;
            canCreateWave = true;
            timeDelayToSpawnMeteor = Random.Range(GamePlayManager.GetInstance().meteorManagerInfo.minTimeDelayToSpawnMeteor, GamePlayManager.GetInstance().meteorManagerInfo.maxTimeDelayToSpawnMeteor);
            createWaveAction = CreateWaveAction(_timeDelayFirst);
            StartCoroutine(createWaveAction);
        }
    }

    public void StopCreateWave() {
        if (!isInstalled)
            return;
        if (state == State.createWave) {
            state = State.none;
            canCreateWave = false;
            // Stops every coroutine on this component at once, including one that is midway
            // through a wait.
            StopAllCoroutines();
            // Spawned meteors are parented to this transform, so its active children tagged Meteor
            // are exactly the live meteors.
            for(int i = 0; i < this.transform.childCount; i++){
                if(this.transform.GetChild(i).gameObject != null && this.transform.GetChild(i).gameObject.activeSelf == true){
                    if(this.transform.GetChild(i).gameObject.CompareTag("Meteor")){
                        this.transform.GetChild(i).gameObject.GetComponent<MeteorControler>().StopActiveAndDestroy();
                    }
                }
            }
        }
    }

    /// <summary>
    /// State stays createWave, so the loop keeps ticking and rerolling delays but skips spawning
    /// until Resume sets the flag again.
    /// </summary>
    public void PauseCreateWave() {
        if (!isInstalled)
            return;
        if (state == State.createWave) {
            canCreateWave = false;
            for(int i = 0; i < this.transform.childCount; i++){
                if(this.transform.GetChild(i).gameObject != null && this.transform.GetChild(i).gameObject.activeSelf == true){
                    if(this.transform.GetChild(i).gameObject.CompareTag("Meteor")){
                        this.transform.GetChild(i).gameObject.GetComponent<MeteorControler>().StopActiveAndDestroy();
                    }
                }
            }
        }
    }

    public void ResumeCreateWave() {
        if (!isInstalled)
            return;
        if (state == State.createWave) {
            canCreateWave = true;
        }
    }

    IEnumerator CreateWaveAction(float _timeDelayFirst) {
        yield return new WaitForSeconds(_timeDelayFirst);

        while (state == State.createWave) {
            yield return new WaitForSeconds(timeDelayToSpawnMeteor);
            // The next delay is rolled before the spawn, so a paused tick still consumes a delay.
            timeDelayToSpawnMeteor = Random.Range(GamePlayManager.GetInstance().meteorManagerInfo.minTimeDelayToSpawnMeteor, GamePlayManager.GetInstance().meteorManagerInfo.maxTimeDelayToSpawnMeteor);
            if (canCreateWave) {
                if (WaveManagerControler.GetInstance().CanCreateMeteor()) {
                    // Random.Range with ints excludes the max, so the roll is 0 to 99 and a
                    // rateAppear of 30 gives about a 30% chance.
                    if (Random.Range(0, 100) < GamePlayManager.GetInstance().meteorManagerInfo.rateAppearSuperMeteorWaveInfo.rateAppear) {
                        isCreateSuperMeteorWave = true;
                        WaveManagerControler.GetInstance().GetMonsterManagerControler().PauseCreateWave();
                        int _indexPattern = Random.Range(0, superMeteorWavePatterns.Length);
                        meteorPatternPrefab = superMeteorWavePatterns[_indexPattern].pattern;
                        // This moves the pattern object itself to x 0, just above the camera view
                        // by SizeOfCamera().y, so every placeholder child's world position shifts
                        // with it.
                        meteorPatternPrefab.transform.position = new Vector3( 0, Camera.main.transform.position.y + StaticObj.SizeOfCamera().y, transform.position.z);
                        for (int i = 0; i < meteorPatternPrefab.transform.childCount; i++) {
                            GameObject _tmpMeteorInfo = meteorPatternPrefab.transform.GetChild(i).gameObject;
                            if (_tmpMeteorInfo != null) {
                                MeteorPlaceHolder _tmpMeteorPlaceHolder = _tmpMeteorInfo.GetComponent<MeteorPlaceHolder>();
                                GameObject _tmpMeteor = PoolManager.Pools["Meteors"].Spawn(meteorPrefab.transform, _tmpMeteorInfo.transform.position, _tmpMeteorInfo.transform.rotation, gameObject.transform).gameObject;
                                MeteorControler _tmpMeteorControler = _tmpMeteor.GetComponent<MeteorControler>();
                                _tmpMeteorControler.Install(_tmpMeteorPlaceHolder.typeSpawn, GamePlayManager.GetInstance().waveManagerInfo.speedOfWave, _tmpMeteorPlaceHolder.speedBonus, _tmpMeteorPlaceHolder.isFolowPlayer);
                                _tmpMeteorControler.SetUpIntro();
                            }


                        }
                        // Hold time before monsters resume: for example, distance 20 over speed 5
                        // plus an active time of 1 gives 5 seconds. This comes on top of the
                        // loop's next delay.
                        float _t = (GamePlayManager.GetInstance().waveManagerInfo.distanceOfWaves / GamePlayManager.GetInstance().waveManagerInfo.speedOfWave) + GamePlayManager.GetInstance().meteorManagerInfo.timeToMeteorActive;
                        yield return new WaitForSeconds(_t);
                        WaveManagerControler.GetInstance().GetMonsterManagerControler().ResumeCreateWave();
                    } else {
                        isCreateSuperMeteorWave = false;
                        int _indexPattern = 0;
                        float _tongTyLe = 0;
                        for (int i = 0; i < meteorPatterns.Length; i++) {
                            _tongTyLe += meteorPatterns[i].rateAppearInfo.rateAppear;
                        }

                        // The float overload includes both ends. With weights 2, 3 and 5 the total
                        // is 10, and a roll of 4.2 passes the cumulative 2 and stops at 5, giving
                        // index 1. A roll exactly equal to the total, or all-zero weights, leaves
                        // index 0.
                        float _tyLe = Random.Range(0, _tongTyLe);
                        float _tmp = 0;
                        for (int i = 0; i < meteorPatterns.Length; i++) {
                            _tmp += meteorPatterns[i].rateAppearInfo.rateAppear;
                            if (_tyLe < _tmp) {
                                _indexPattern = i;
                                break;
                            }
                        }
                        meteorPatternPrefab = meteorPatterns[_indexPattern].pattern;
                        meteorPatternPrefab.transform.position = new Vector3( 0, Camera.main.transform.position.y + StaticObj.SizeOfCamera().y, transform.position.z);
                        for (int i = 0; i < meteorPatternPrefab.transform.childCount; i++) {
                            GameObject _tmpMeteorInfo = meteorPatternPrefab.transform.GetChild(i).gameObject;
                            if (_tmpMeteorInfo != null) {
                                MeteorPlaceHolder _tmpMeteorPlaceHolder = _tmpMeteorInfo.GetComponent<MeteorPlaceHolder>();
                                GameObject _tmpMeteor = PoolManager.Pools["Meteors"].Spawn(meteorPrefab.transform, _tmpMeteorInfo.transform.position, _tmpMeteorInfo.transform.rotation, gameObject.transform).gameObject;
                                MeteorControler _tmpMeteorControler = _tmpMeteor.GetComponent<MeteorControler>();
                                _tmpMeteorControler.Install(_tmpMeteorPlaceHolder.typeSpawn, GamePlayManager.GetInstance().waveManagerInfo.speedOfWave, _tmpMeteorPlaceHolder.speedBonus, _tmpMeteorPlaceHolder.isFolowPlayer);
                                _tmpMeteorControler.SetUpIntro();
                            }


                        }
                    }
                }
            }

        }
    }

    /// <summary>
    /// Calls SetRaiseRateAppear on every normal and super pattern's rate info.
    /// </summary>
    public void SetRateAppearAllMeteorAgain() {
        for(int i = 0; i < meteorPatterns.Length; i ++){
            meteorPatterns[i].rateAppearInfo.SetRaiseRateAppear();
        }
        for(int i = 0; i < superMeteorWavePatterns.Length; i ++){
            superMeteorWavePatterns[i].rateAppearInfo.SetRaiseRateAppear();
        }
    }

    void OnDestroy() {
        ins = null;
    }
}
