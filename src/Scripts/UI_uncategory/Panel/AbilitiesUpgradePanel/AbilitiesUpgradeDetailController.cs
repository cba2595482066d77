/*
 * Detail panel for one ability. SetDetail fills the name, description, current and next values and
 * cost, and stores the callback that the upgrade button calls with this panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class AbilitiesUpgradeDetailController : PanelController
{
    public Image imgAbility;
    public Text txtName;
    public Text txtDescription;

    public Text txtCurrentLevel;
    public Text txtCurrentLevelUnit;

    public Text txtNextLevel;
    public Text txtNextLevelUnit;
    public Text txtUpgradeCost;
    public Image imgIconMineral;
    public Button btnUpgrade;

    [HideInInspector]
    public int index;

    public Action<AbilitiesUpgradeDetailController> OnButtonUpgradeClickCallBack;

    /// <summary>
    /// upgradeCost also serves as the maxed flag. A cost of 0 blanks the next level, the cost and
    /// the mineral icon and disables the button, and any other cost shows them. icon may be null
    /// and is assigned as given.
    /// </summary>
    public void SetDetail(int index, 
                          Sprite icon,
                          string name,
                          string description, 
                          float currentLevel,
                          string currentLevelUnit,
                          float nextLevel,
                          string nextLevelUnit,
                          int upgradeCost,
                          Action<AbilitiesUpgradeDetailController> OnButtonUpgradeClickCallBack)
    {
        this.index = index;
        imgAbility.sprite = icon;
        txtName.text = name;
        txtDescription.text = description;

        txtCurrentLevel.text = currentLevel.ToString();
        txtCurrentLevelUnit.text = currentLevelUnit;

        if(upgradeCost != 0)
        {
            txtNextLevel.text = nextLevel.ToString();
            txtNextLevelUnit.text = nextLevelUnit;
            // "N0" adds group separators and no decimals. For example, 12500 shows as 12,500 under
            // a culture that groups digits with commas.
            txtUpgradeCost.text = upgradeCost.ToString("N0");
            btnUpgrade.interactable = true;
            imgIconMineral.gameObject.SetActive(true);
        }
        else
        {
            txtNextLevel.text = string.Empty;
            txtNextLevelUnit.text = string.Empty;
            txtUpgradeCost.text = string.Empty;
            btnUpgrade.interactable = false;
            imgIconMineral.gameObject.SetActive(false);
        }

        // Replaced on every call, so only the latest callback runs.
        this.OnButtonUpgradeClickCallBack = OnButtonUpgradeClickCallBack;
    }

    public void OnButtonCloseClicked()
    {
        presentingPanel.DismissPanel(true);
    }

    public void OnButtonUpgradeClicked()
    {
        // Does nothing until SetDetail has set a callback.
        if(OnButtonUpgradeClickCallBack != null)
        {
            OnButtonUpgradeClickCallBack(this);
        }
    }
}
