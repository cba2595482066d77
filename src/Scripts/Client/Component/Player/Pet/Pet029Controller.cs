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
        GameObject item = (GameObject)Instantiate(itemLauncherPrefab, this.transform.position, Quaternion.identity);
        item.transform.SetParent(this.transform);
        ItemLauncherController ilc = item.GetComponent<ItemLauncherController>();
        ilc.Install(this.timeDelayThrowItem[level - 1], Constant.LOOP_FOREVER);
        ilc.SetUpThrowItem();
        this.itemLaunCher.Add(item);
    }
}
