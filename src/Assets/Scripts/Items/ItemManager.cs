/*
 * Spawns item prefabs from the "Items" pool by a weighted random choice among ItemTypeDrop
 * entries. It parents them under this object and launches them with ItemControler.Install.
 * CreateItems repeats the choice for each item and scatters them widely; CreateItem spawns one
 * with a gentler toss. Pet drops get a steep upward throw and a 0.5 s delay before they can be
 * collected.
 */
using UnityEngine;
using PathologicalGames;

public class ItemManager : MonoBehaviour {

    #region SingleTon
    private static ItemManager ins;
    void Awake()
    {
        ins = this;
    }
    public static ItemManager GetInstance()
    {
        return ins;

    }
    #endregion

    /// <summary>
    /// Scratch field for the chosen prefab, reset to null before every pick.
    /// </summary>
    GameObject itemPrefab;
   public void CreateItems(ItemTypeDrop[] _itemType, int _soLuong, Vector3 _pos, bool isItemFromPet = false)
    {
        if (_itemType == null || _soLuong <= 0)
            return;
        // Total weight; each pick draws a value in [0, total] and walks the running sums.
        float _allItemRate = 0;
        for(int i=0;i<_itemType.Length;i++)
        {
            _allItemRate += _itemType[i].tyLeXuatHien;
        }
        for (int i = 0; i < _soLuong; i++)
        {
            itemPrefab = null;
            // The float Random.Range includes its max, so a draw exactly equal to the total
            // matches no entry and nothing spawns; an empty array gives a total of 0 and also
            // spawns nothing.
            float _rate = Random.Range(0f,_allItemRate);

            for (int j = 0; j < _itemType.Length; j++)
            {
                // _k is the sum of weights 0..j, and the first j with _rate below it wins. With
                // weights 2, 3, 5 the total is 10, and a draw of 4.2 passes the sums 2 and 5,
                // picking index 1.
                float _k = 0;
                for(int _h= j; _h>=0;_h--)
                {
                    _k += _itemType[_h].tyLeXuatHien;
                }

                if (_rate < _k)
                {
                    // A speed-up pick is allowed only when WaveManagerControler permits it.
                    // Otherwise index 2 is used if it exists and is not a speed-up; if not, this
                    // item is skipped. The break stops the search either way.
                    if(_itemType[j].item.GetComponent<ItemControler>().id == ItemControler.ItemID.itemSpeedUp)
                    {
                        if(WaveManagerControler.GetInstance().CanDropItemSpeedUp())
                        {
                            itemPrefab = _itemType[j].item;
                        }
                        else if (_itemType.Length > 2 && _itemType[2].item.GetComponent<ItemControler>().id != ItemControler.ItemID.itemSpeedUp)
                        {
                            itemPrefab = _itemType[2].item;
                        }
                    }
                    else
                    {
                        
                        itemPrefab = _itemType[j].item;
                    }
                    break;
                }
            }

            if (itemPrefab != null)
            {
                GameObject _item = PoolManager.Pools["Items"].Spawn(itemPrefab.transform).gameObject;
                _item.transform.position = _pos;
                _item.transform.rotation = Quaternion.identity;
                _item.transform.SetParent(transform);
                // Normal drops scatter up to 10 units sideways at 10–20 upward; pet drops go
                // almost straight up at 20–23.
                Vector2 _velo = new Vector2(Random.Range(-10f, 10f), Random.Range(10f, 20f));
                float _timeDelayForColected = 0f;
                if (isItemFromPet)
                {
                    _velo = new Vector2(Random.Range(-2f, 2f), Random.Range(20f, 23f));
                    _timeDelayForColected = 0.5f;
                }
                _item.GetComponent<ItemControler>().Install(_velo, _timeDelayForColected);
            }
        }
    }


    /// <summary>
    /// Same weighted pick and speed-up substitution as CreateItems, for one item.
    /// </summary>
    public void CreateItem (ItemTypeDrop[] _itemType, Vector3 _pos, bool isItemFromPet = false)
    {
        if (_itemType == null)
            return;

        float _allItemRate = 0;
        for (int i = 0; i < _itemType.Length; i++)
        {
            _allItemRate += _itemType[i].tyLeXuatHien;
        }

        itemPrefab = null;
        float _rate = Random.Range(0f, _allItemRate);

        for (int j = 0; j < _itemType.Length; j++)
        {
            float _k = 0;
            for (int _h = j; _h >= 0; _h--)
            {
                _k += _itemType[_h].tyLeXuatHien;
            }

            if (_rate < _k)
            {
                if (_itemType[j].item.GetComponent<ItemControler>().id == ItemControler.ItemID.itemSpeedUp)
                {
                    if (WaveManagerControler.GetInstance().CanDropItemSpeedUp())
                    {
                        itemPrefab = _itemType[j].item;
                    }
                    else if (_itemType.Length > 2 && _itemType[2].item.GetComponent<ItemControler>().id != ItemControler.ItemID.itemSpeedUp)
                    {
                        itemPrefab = _itemType[2].item;
                    }
                }
                else
                {

                    itemPrefab = _itemType[j].item;
                }
                break;
            }
        }


        if (itemPrefab != null)
        {
            GameObject _item = PoolManager.Pools["Items"].Spawn(itemPrefab.transform).gameObject;
            _item.transform.position = _pos;
            _item.transform.rotation = Quaternion.identity;
            _item.transform.SetParent(transform);
            // A single normal drop gets a small sideways spread and an upward speed of 5; a pet
            // drop goes up at 20 with nearly no drift.
            Vector2 _velo = new Vector2(Random.Range(-2f, 2f), 5f);
            float _timeDelayForCollected = 0;
            if(isItemFromPet)
            {
                _velo = new Vector2(Random.Range(-0.5f, 0.5f), 20f);
                _timeDelayForCollected = 0.5f;

            }
            _item.GetComponent<ItemControler>().Install(_velo, _timeDelayForCollected);
        }

    }

    /// <summary>
    /// Clears the singleton so GetInstance does not return a destroyed object.
    /// </summary>
    void OnDestroy()
    {
        ins = null;
    }
}
