/*
 * Gives this pet an item launcher: InstallMore spawns one from itemLauncherPrefab as a child, sets
 * its throw delay by level, starts throwing and records it in itemLaunCher.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pet029Controller : PetControler
{
    public List<float> timeDelayThrowItem;

    void Awake()
    {
        base.Awake();
    }

    public void InstallMore()
    {
        GameObject itemLauncherObject = (GameObject)Instantiate(itemLauncherPrefab, this.transform.position, Quaternion.identity);
        itemLauncherObject.transform.SetParent(this.transform);
        ItemLauncherController ilc = itemLauncherObject.GetComponent<ItemLauncherController>();
        // Index is level - 1, so level 1 uses the first delay; the list needs at least level
        // entries.
        ilc.Install(this.timeDelayThrowItem[level - 1], Constant.LOOP_FOREVER);
        ilc.SetUpThrowItem();
        this.itemLaunCher.Add(itemLauncherObject);
    }
}
