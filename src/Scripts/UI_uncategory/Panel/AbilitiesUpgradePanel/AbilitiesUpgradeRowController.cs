/*
 * One ability row. setDetail fills the icon, the name, the price or the maxed label and the level
 * pips. It also stores the callback to which OnBtnUpgradeClick passes this row.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class AbilitiesUpgradeRowController : MonoBehaviour {

    [HideInInspector]
    public int index;
    public Image imgAbilityType;
    public Text txtName;
    public Text txtCoin;
    public Image[] imgLevels;
    public Button btnUpgrade;
    public Text txtNext;
    public Image imgMineral;
    public Text txtLevelMaxed;

    public Sprite levelUpgraded;
    public Sprite levelUnUpgraded;

    public Action<AbilitiesUpgradeRowController> OnAbilitiesUpgradeClicked;

    public void OnBtnUpgradeClick()
    {
        if(OnAbilitiesUpgradeClicked != null)
        {
            OnAbilitiesUpgradeClicked(this);
        }
    }

    /// <summary>
    /// When isLevelMaxed is true, txtCoin is hidden but keeps its previous text.
    /// </summary>
    public void setDetail(int index, 
        Sprite image,
        string name, 
        int coin, 
        int level, 
        bool isLevelMaxed,
        Action<AbilitiesUpgradeRowController> OnAbilitiesUpgradeClickedCallBack)
    {
        this.index = index;
        imgAbilityType.sprite = image;
        txtName.text = name;
        if (isLevelMaxed) 
        {
            txtLevelMaxed.gameObject.SetActive(true);
            txtCoin.gameObject.SetActive (false);
            txtNext.gameObject.SetActive (false);
            imgMineral.gameObject.SetActive (false);
        } 
        else 
        {
            txtCoin.text = coin.ToString ();
            txtLevelMaxed.gameObject.SetActive(false);
            txtCoin.gameObject.SetActive (true);
            txtNext.gameObject.SetActive (true);
            imgMineral.gameObject.SetActive (true);
        }
        // All pips are reset before the first level pips are filled, so a reused row showing a
        // lower level keeps no stale pips. For example, level 3 with 10 images fills images 0 to
        // 2. level must not exceed imgLevels.Length or imgLevels[i] throws.
        foreach (Image _image in imgLevels) {
            _image.sprite = levelUnUpgraded;
        }
        for (int i = 0; i < level; i++) {
            imgLevels [i].sprite = levelUpgraded;
        }
        OnAbilitiesUpgradeClicked = OnAbilitiesUpgradeClickedCallBack;
    }
}
