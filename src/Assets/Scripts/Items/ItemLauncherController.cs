/*
 * Throws items on a timer through ItemManager. Install fixes the interval and the throw count
 * once. SetUpThrowItem then starts a single coroutine that, every interval, picks a count between
 * minItemDrop and maxItemDrop and spawns that many items. It stops after countThrow ticks unless
 * countThrow equals Constant.LOOP_FOREVER.
 */
using UnityEngine;
using System.Collections;


public class ItemLauncherController : MonoBehaviour {

    public ItemTypeDrop[] itemTypeDrop;
    public int minItemDrop;
    public int maxItemDrop;

    IEnumerator actionThrowItem;
    float timeDelay;
    int countThrow;
    /// <summary>
    /// While false, ticks pass without throwing and are not counted toward countThrow.
    /// </summary>
    public bool canThrow = true;

    bool isInstalled;

    void Awake()
    {
        isInstalled = false;
        actionThrowItem = null;
    }
    public void Install(float _timeDelay, int _countThrow)
    {
        if (!isInstalled)
        {
            isInstalled = true;
            timeDelay = _timeDelay;
            countThrow = _countThrow;
        }
    }

    public void SetUpThrowItem()
    {
        if (!isInstalled)
            return;
        // Only one throw coroutine can run; because actionThrowItem is never reset, later calls do
        // not restart it even after it finishes.
        if (actionThrowItem == null)
        {
            actionThrowItem = DoActionThrowItem();
            StartCoroutine(actionThrowItem);
        }
    }

    IEnumerator DoActionThrowItem()
    {
        int _tmpCountThrow = 0;
        while (true)
        {
            yield return new WaitForSeconds(timeDelay);
            if (canThrow)
            {
                if (ItemManager.GetInstance() != null && itemTypeDrop != null && itemTypeDrop.Length > 0 && maxItemDrop >= minItemDrop)
                {
                    // The int overload of Random.Range excludes its upper bound, so +1 makes the
                    // max reachable; min 1 and max 3 gives 1, 2 or 3. A result of 0 throws nothing
                    // but still counts as a throw.
                    int _numItemDrop = Random.Range(minItemDrop, maxItemDrop + 1);

                    if (_numItemDrop == 1)
                    {
                        AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.throwItem, 1f);
                        ItemManager.GetInstance().CreateItem(itemTypeDrop, transform.position, true);
                    }
                    else if (_numItemDrop > 1)
                    {
                        AudioManager.PlaySound(DataAudioList.Instance.listAudioInGamePlay.throwItem, 1f);
                        ItemManager.GetInstance().CreateItems(itemTypeDrop, _numItemDrop, transform.position, true);
                    }
                }
                if (countThrow != Constant.LOOP_FOREVER)
                {
                    _tmpCountThrow++;
                    if (_tmpCountThrow >= countThrow)
                    {
                        yield break;
                        
                    }
                }
            }
            
        }

    }
}
/// <summary>
/// One weighted drop option; tyLeXuatHien is the relative weight that ItemManager sums and samples
/// against.
/// </summary>
[System.Serializable]
public class ItemTypeDrop
{
    public GameObject item;
    public float tyLeXuatHien;
}
