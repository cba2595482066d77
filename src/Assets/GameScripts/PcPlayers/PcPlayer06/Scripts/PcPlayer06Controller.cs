/*
 * Player ship variant that spawns one elemental spirit per prefab below the camera view. While the
 * player is flying, it repeatedly calls a spirit into a free slot of a placement pattern.
 * InstallMore must run first: it builds the spirits, their controllers and the slot availability
 * flags, then starts the single summon coroutine. A special summon stops that coroutine, sends
 * active spirits away, and restarts it so its next pass places spirits on every point of the
 * special pattern. Before the player is destroyed, active spirits are told to disappear, because
 * they are parented outside it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PcPlayer06Controller : PcPlayerControler
{
    public List<GameObject> elementalSpiritPrefabs;
    public GameObject partternOfSpirit;
	public GameObject partternSpecialOfSpirit;
    /// <summary>
    /// Parallel to elementalSpiritControllers: index i in both lists refers to the same spawned
    /// spirit.
    /// </summary>
    private List<GameObject> elementalSpirits;
    private List<ElementalSpiritController> elementalSpiritControllers;
    /// <summary>
    /// One availability flag per child of partternOfSpirit; the list is handed to a spirit's
    /// SetUpIntro together with the chosen slot index.
    /// </summary>
    private List<bool> parternCanPut;
    public float timeDelayToSummon;

    /// <summary>
    /// Handle of the running summon coroutine; null means none is running, which
    /// SetUpSummonElementalSpirit checks so it never starts a second one.
    /// </summary>
    private IEnumerator actionSummon;

    public void InstallMore()
    {
        canSummonElementalSpirit = true;
        if (elementalSpiritPrefabs != null)
        {
            // Splits the camera width into equal columns and centers the first spirit in the
            // leftmost one; with width 10 and 4 prefabs, wSpace is 2.5 and spirits sit at camera x
            // -3.75, -1.25, 1.25 and 3.75.
            float wSpace = StaticObj.SizeOfCamera().x / elementalSpiritPrefabs.Count;
            float startPosX = Camera.main.transform.position.x - (StaticObj.SizeOfCamera().x/2) + (wSpace/2);

            elementalSpirits = new List<GameObject>();
            elementalSpiritControllers = new List<ElementalSpiritController>();

            for(int i = 0; i < elementalSpiritPrefabs.Count; i++)
            {
                // Spawns 3 units below the bottom edge of the view, so the spirit starts off
                // screen.
                GameObject obj = (GameObject)Instantiate(elementalSpiritPrefabs[i], new Vector3(startPosX + (i * wSpace), Camera.main.transform.position.y - (StaticObj.SizeOfCamera().y/2) - 3, transform.position.z), Quaternion.identity);
                // Parented to the player's parent rather than the player, so spirits do not follow
                // the ship's movement.
                obj.transform.SetParent(transform.parent);
                elementalSpirits.Add(obj);

                ElementalSpiritController scr = obj.GetComponent<ElementalSpiritController>();
                scr.Install(new Vector2(startPosX + (i* wSpace), Camera.main.transform.position.y - (StaticObj.SizeOfCamera().y / 2) - 3), damageOfElementalSpirit, timeSummonElementalSpirit );
                elementalSpiritControllers.Add(scr);
            }

            //Pattern
            parternCanPut = new List<bool>();
            // Every slot of the regular pattern starts out free.
            for (int i = 0; i < partternOfSpirit.transform.childCount; i++)
            {
                parternCanPut.Add(true);
            }
        }

        SetUpSummonElementalSpirit();
    }

    public void SetUpSummonElementalSpirit()
    {
        if (actionSummon == null)
        {
            actionSummon = DoActionSummonElementalSpirit();
            StartCoroutine(actionSummon);
        }
    }

    public void SetUpSummonSpecialElementalSpirit(bool _flag)
    {
        // Ignored while a special summon is already pending, so repeated calls do not restart the
        // cycle.
        if (summonSpecialSpirit == false)
        {
            summonSpecialSpirit = true;
            //Neu summon dac biet thi dung summon thuong
            if (actionSummon != null)
            {
                StopCoroutine(actionSummon);
                actionSummon = null;
            }

            //De cac spirit hien tai bien mat
            for(int i = 0; i < elementalSpirits.Count; i++)
            {
                if(elementalSpiritControllers[i] != null)
                {
                    // Only spirits in some state other than none are sent away; idle ones are left
                    // alone.
                    if(elementalSpiritControllers[i].CurrentState != ElementalSpiritController.State.none)
                        elementalSpiritControllers[i].SetUpDisappear();
                }
            }

            //Summon dac biet
            actionSummon = DoActionSummonElementalSpirit();
            // The restarted coroutine sees summonSpecialSpirit set on its first pass, provided the
            // player is in the fly state.
            StartCoroutine(actionSummon);
        }
    }

    private IEnumerator DoActionSummonElementalSpirit()
    {
        while (canSummonElementalSpirit)
        {
            // Outside the fly state nothing is summoned, but the loop keeps waiting
            // timeDelayToSummon and checking again.
            if(state == State.fly)
            {
                if (summonSpecialSpirit)
                {
                    if(partternSpecialOfSpirit != null)
                    {
						// Child i of the special pattern is filled by spirit i, so the pattern
						// must not have more children than there are spirits; a null flag list is
						// passed because special placements do not use the regular slot flags.
						for (int i = 0; i < partternSpecialOfSpirit.transform.childCount; i++) {
							if (elementalSpirits != null) {
								if (elementalSpiritControllers [i] != null) {
									//Cho xuat hien
									Vector3 _tmpPos = partternSpecialOfSpirit.transform.GetChild (i).position;
									elementalSpiritControllers [i].SetUpIntro (null, i, new Vector2 (_tmpPos.x, _tmpPos.y));
								}
							}
						}
                    }

                    summonSpecialSpirit = false;
                    // The special pass waits timeSummonElementalSpirit and then the regular
                    // timeDelayToSummon below before the next summon.
                    yield return new WaitForSeconds(timeSummonElementalSpirit);
                }
                else
                {
                    //Chon ngau nhien Spirit
                    List<int> _tmpListIndex = new List<int>();
                    for (int i = 0; i < elementalSpirits.Count; i++)
                    {
                        _tmpListIndex.Add(i);
                    }
                    // Random.Range with ints excludes the upper bound, so _rd is always a valid
                    // index into the candidate list.
                    int _rd = Random.Range(0, _tmpListIndex.Count);
                    int _index = _tmpListIndex[_rd];
                    // Draws spirit indices without replacement until one is in state none; if
                    // every spirit is busy, the last one drawn is used anyway.
                    _tmpListIndex.RemoveAt(_rd);

                    //Dam bao spirit nao cung se xuat hien
                    while (elementalSpiritControllers[_index].CurrentState != ElementalSpiritController.State.none && _tmpListIndex.Count > 0)
                    {
                        _rd = Random.Range(0, _tmpListIndex.Count);
                        _index = _tmpListIndex[_rd];
                        _tmpListIndex.RemoveAt(_rd);
                    }

                    //Pattern
                    List<int> _tmpListIndex_2 = new List<int>();
                    // Only slots still marked free become candidates for placement.
                    for (int i = 0; i < parternCanPut.Count; i++)
                    {
                            if (parternCanPut[i] == true)
                                _tmpListIndex_2.Add(i);
                    }
                    int _rd_2 = Random.Range(0, _tmpListIndex_2.Count);
                    int _index_2 = _tmpListIndex_2[_rd_2];
                    GameObject _tmp = partternOfSpirit.transform.GetChild(_index_2).gameObject;
                    float _x = _tmp.transform.position.x;
                    float _y = _tmp.transform.position.y;

                    // The spirit receives the shared flag list and its slot index, so whatever it
                    // records there is what the next pass reads.
                    elementalSpiritControllers[_index].SetUpIntro(parternCanPut, _index_2, new Vector2(_x, _y));
                }
            }

            yield return new WaitForSeconds(timeDelayToSummon);
        }
    }

    #region Private method

    public void SelfDestruction()
    {
        if (elementalSpirits != null)
        {
            for(int i = 0; i < elementalSpirits.Count; i++)
            {
                if (elementalSpiritControllers[i] != null && elementalSpirits[i] != null)
                {
                    if(elementalSpirits[i].activeSelf)
                    {
                        // Only active spirits are told to disappear; they live under the player's
                        // parent, so destroying the player alone would leave them in the scene.
                        elementalSpiritControllers[i].SetUpDisappear();
                    }
                }
            }
        }
        Destroy(gameObject);
    }

    private void OnDestroy()
    {
        
    }

    #endregion
}
