/*
 * Shows the current pc skin's abilities as rows with level pips and upgrade prices, and spends
 * gold to raise one ability a level. PanelWillAppear caches PlayerSetting and calls UpdateUI,
 * which fills one row per ability. Clicking a row stores selectedAbilityIndex, fills the detail
 * panel through UpdateAbilityDetailPanel and presents it. The detail panel's upgrade callback
 * raises the level, takes the gold and refreshes both the rows and the detail panel. The detail
 * and element-change panels are made from their prefabs on first read and reused after that.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class AbilitiesUpgradeController : PanelController
{
    public GameObject abilityUpgradeDetailPanelPrefab;
    private AbilitiesUpgradeDetailController _abilityUpgradeDetailPanel;
    /// <summary>
    /// Made on first read by cloning abilityUpgradeDetailPanelPrefab, and later reads return the
    /// same instance. Since a destroyed Unity object compares equal to null, a destroyed panel is
    /// made again on the next read.
    /// </summary>
    public AbilitiesUpgradeDetailController abilityUpgradeDetailPanel
    {
        get
        {
            if (_abilityUpgradeDetailPanel == null)
            {
                _abilityUpgradeDetailPanel = GameObject.Instantiate(abilityUpgradeDetailPanelPrefab).GetComponent<AbilitiesUpgradeDetailController>();
            }
            return _abilityUpgradeDetailPanel;
        }
    }

    public GameObject elementChangePanelPrefab;
    private ElementChangeController _elementChangePanel;
    /// <summary>
    /// Made from elementChangePanelPrefab on first read, the same way as abilityUpgradeDetailPanel.
    /// </summary>
    public ElementChangeController elementChangePanel
    {
        get
        {
            if (_elementChangePanel == null)
            {
                _elementChangePanel = GameObject.Instantiate(elementChangePanelPrefab).GetComponent<ElementChangeController>();
            }
            return _elementChangePanel;
        }
    }

    public List<AbilitiesUpgradeRowController> rowControllers;
    public Image imgElement;

    /// <summary>
    /// Cached in PanelWillAppear. The upgrade callback reads and writes gold through it, so it must
    /// be set before any upgrade click.
    /// </summary>
    PlayerSetting playerSetting;

    public override void PanelWillAppear()
    {
        base.PanelWillAppear();

        playerSetting = PlayerSetting.Instance;
        UpdateUI();

        GoogleAnalyticsV3.getInstance().LogScreen("AbilityUpgrade");
    }

    /// <summary>
    /// All rows are hidden first, so only the first pcAbilityDetails.Count rows are shown.
    /// rowControllers must hold at least that many entries or rowControllers[i] throws.
    /// </summary>
    void UpdateUI()
    {
        var pcSkinInfo = PlayerSetting.Instance.GetCurrentPcInfo();
        var pcDetail = GameInformationManager.Instance.GetPcDetailWithId(pcSkinInfo.id);
        imgElement.sprite = GameInformationManager.Instance.GetIconOfBulletElement(pcSkinInfo.bulletElement);

        foreach (var rowController in rowControllers)
        {
            rowController.gameObject.SetActive(false);
        }

        for (int i = 0; i < pcDetail.pcAbilityDetails.Count; i++)
        {
            
            var abilityDetail = pcDetail.pcAbilityDetails[i];
            var userAbility = pcSkinInfo.GetPcAbilityUpgradeWithId(abilityDetail.id);
            // The price stays 0 once the level passes maxLevel. maxLevel is stored as a string and
            // parsed for every row.
            int upgradePrice = 0;
            if (userAbility.level <= int.Parse(abilityDetail.maxLevel) )
            {
                upgradePrice = abilityDetail.UpgradePriceForLevel(userAbility.level);
            }
            
            
            var icon = GameInformationManager.Instance.GetIconOfPCAblities(abilityDetail.id);
            // A row counts as maxed only at level 10. Its callback uses row.index, the index
            // passed here, to open the detail panel with animation.
            rowControllers[i].setDetail(i, 
                icon,
                abilityDetail.name,
                upgradePrice, 
                userAbility.level,
                userAbility.level == 10,
                (row) =>
                {
                    OnUpgradeAbilityClicked(row.index, true);
                });

            // For ints, gold > price - 1 is the same as gold >= price. With 500 gold and a price
            // of 500, 500 > 499 is true, so the badge shows.
            if (userAbility.level != 10 && PlayerSetting.Instance.gold > upgradePrice - 1)
            {
                NoticeBadgeController.ShowBadgeOnPanel (rowControllers [i].btnUpgrade.transform as RectTransform, false);
            } 
            else 
            {
                NoticeBadgeController.HideAllBadgeOnPanel (rowControllers[i].btnUpgrade.transform as RectTransform);
            }

            rowControllers[i].gameObject.SetActive(true);

        }

        // Reading abilityUpgradeDetailPanel makes the panel if it does not exist yet, so this
        // check can create it. The detail is only refreshed while it is shown.
        if(abilityUpgradeDetailPanel.isActiveAndEnabled)
        {
            UpdateAbilityDetailPanel();
        }
    }

    /// <summary>
    /// Index into pcAbilityDetails of the ability the detail panel shows. OnUpgradeAbilityClicked
    /// sets it.
    /// </summary>
    int selectedAbilityIndex;
    void UpdateAbilityDetailPanel()
    {
        var pcSkinInfo = PlayerSetting.Instance.GetCurrentPcInfo();
        var pcDetail = GameInformationManager.Instance.GetPcDetailWithId(pcSkinInfo.id);

        var abilityDetail = pcDetail.pcAbilityDetails[selectedAbilityIndex];

        var userAbility = pcSkinInfo.GetPcAbilityUpgradeWithId(abilityDetail.id);

        // Maxed here means the level is at or above maxLevel. The price then stays 0, which the
        // detail panel reads as no further upgrade.
        bool isLevelMaxed = userAbility.level >= int.Parse (abilityDetail.maxLevel);
        int upgradePrice = 0;
        if (!isLevelMaxed)
        {
            upgradePrice = abilityDetail.UpgradePriceForLevel (userAbility.level);
            if (PlayerSetting.Instance.gold > upgradePrice - 1) 
            {
                NoticeBadgeController.ShowBadgeOnPanel (abilityUpgradeDetailPanel.btnUpgrade.transform as RectTransform, false);
            } 
            else 
            {
                NoticeBadgeController.HideAllBadgeOnPanel (abilityUpgradeDetailPanel.btnUpgrade.transform as RectTransform);
            }
        }
        else
        {
            NoticeBadgeController.HideAllBadgeOnPanel (abilityUpgradeDetailPanel.btnUpgrade.transform as RectTransform);
        }

        
        // Passing null leaves the detail icon empty. For a maxed ability the next value is 0 and
        // its unit is empty.
        abilityUpgradeDetailPanel.SetDetail(selectedAbilityIndex,
            null,
            abilityDetail.name,
            abilityDetail.description,
            abilityDetail.BonusValueForLevel(userAbility.level),
            abilityDetail.GetValueUnit(),
            isLevelMaxed? 0 :abilityDetail.BonusValueForLevel(userAbility.level + 1),
            isLevelMaxed? string.Empty : abilityDetail.GetValueUnit(),
            upgradePrice, 
            (detailPanel) => {
                
                // upgradePrice and userAbility are captured when this callback is built. The panel
                // must be rebuilt after each upgrade so the callback holds the next level's price.
                if (playerSetting.gold > upgradePrice - 1)
                {
                    userAbility.level++;
                    playerSetting.gold -= upgradePrice;

					GoogleAnalyticsV3.getInstance().LogEvent("CashOut", "UpgradeAbility", "Mineral", upgradePrice);
					AudioManager.PlayConsumeGoldSound ();

                    HomeScreenController.Instance.UpdatePlayerMoney();
                    // UpdateUI redraws the rows and, while the detail panel is active, refreshes
                    // it too. The call below rebuilds it in any case, which rebinds this callback
                    // with the new price.
                    UpdateUI();

                    UpdateAbilityDetailPanel();

                    NoticeController.Instance.ShowNotice("Upgrade Successful", this.abilityUpgradeDetailPanel.rectTransform, new Vector3 (0,600,0), true);
					// Spawns the highlight effect from the UpgradeHighlight pool at the upgrade
					// button, as a child of that button.
					PathologicalGames.PoolManager.Pools ["UpgradeHighlight"].Spawn ("UpgradeHighlight", this.abilityUpgradeDetailPanel.btnUpgrade.transform.position, Quaternion.identity, this.abilityUpgradeDetailPanel.btnUpgrade.transform);
                }
                else
                {
					// Not enough gold, so the home screen prompts the player for more money.
					HomeScreenController.Instance.PromtForMoreMoney ();
                }
            });
    }

    /// <summary>
    /// Fills the detail panel before presenting it, so the panel already shows the right ability
    /// when it appears.
    /// </summary>
    public void OnUpgradeAbilityClicked(int index, bool isAnimated)
    {
        selectedAbilityIndex = index;
        UpdateAbilityDetailPanel();
            
        PresentPanel(abilityUpgradeDetailPanel, isAnimated);
    }

    public void OnButtonChangeElementClicked()
    {
        // The callback is replaced on every click, so only the latest one runs. It redraws the
        // rows after the element changes, and that also updates imgElement.
        elementChangePanel.DidChangeElement = () =>
        {
            UpdateUI();
        };
        PresentPanel(elementChangePanel, true);
    }

    public void OnButtonCloseClicked()
    {
        presentingPanel.DismissPanel(true);
    }  
}
