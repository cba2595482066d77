/*
 * Runs the home screen: it shows the gold and diamond balances, opens purchase and achievement
 * panels through the content navigation controller, and hides or restarts the player ship as
 * navigation leaves or returns to the home panel. Awake sets the static Instance before Start
 * fills the balance texts. Event handlers are attached in OnEnable and detached in OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;
using NOVAStrikers;

public class HomeScreenController : MonoBehaviour 
{
	public GameObject achievementListPanelPrefab;
	public PcPlayerManager playerManager;
	public PanelNavigationController contentNavigationController;	
	public PanelController coinBuyPanel;
	public PanelController diamondBuyPanel;
	public AudioClip panelSlideSound;
	public static HomeScreenController Instance;
	private PanelController _achievementListPanel;
	/// <summary>
	/// The panel is instantiated from the prefab on first access and then cached. Unity treats a
	/// destroyed object as equal to null, so the next access after destruction instantiates a new
	/// one.
	/// </summary>
	public PanelController achievementListPanel
	{
		get
		{
			if(_achievementListPanel == null)
			{
				_achievementListPanel = PanelController.Instantiate(achievementListPanelPrefab).GetComponent<PanelController>();
			}
			return _achievementListPanel;
		}
	}
	public Text txtGold;
	public Text txtCrystal;
	
	void Awake()
	{
		HomeScreenController.Instance = this;		
		PlayerSetting.Instance.CalculateAP();		
	}
	
	void Start ()
	{		
		GenerateChildOutlet();
		UpdatePlayerMoney();
		if(BackgroundManager.Instance != null)
			BackgroundManager.Instance.Install();
	}

	void OnEnable()
	{
		if(contentNavigationController != null)
		{
			contentNavigationController.willMoveToPanelController += ContentWillNavigateToPanel;
			contentNavigationController.didMoveToPanelController += ContentDidNavigateToPanel;
		}

		AchievementNotificationManager.ControllerUpgrade.OnAchievementNotificationUpgradeClick += ShowAchievementList;
	}
	
	void OnDisable()
	{
		if(contentNavigationController != null)
		{
			contentNavigationController.willMoveToPanelController -= ContentWillNavigateToPanel;
			contentNavigationController.didMoveToPanelController -= ContentDidNavigateToPanel;
		}
		// Unsubscribing is skipped unless the upgrade controller reports itself initialized.
		if(AchievementNotificationManager.isControllerUpgradeInitialized)
		{
			AchievementNotificationManager.ControllerUpgrade.OnAchievementNotificationUpgradeClick -= ShowAchievementList;
		}
	}

	void ShowAchievementList()
	{
		contentNavigationController.pushPanelController(this.achievementListPanel, true, null);
	}

	void GenerateChildOutlet()
	{
	}

	/// <summary>
	/// Restarts the ship in a fixed order: reset and install come first, then the shot range is set
	/// to 4 and all shots start.
	/// </summary>
	public void SetUpPlayer()
	{
		playerManager.Reset();
		playerManager.Install();
		playerManager.SetRangeShot(4);
		playerManager.StartShotAll();
	}
	
	public void UpdatePlayerMoney()
	{
		txtGold.text = PlayerSetting.Instance.gold.ToString();
		txtCrystal.text = PlayerSetting.Instance.diamond.ToString();
	}

	public void PromtForMoreMoney()
	{
		// Index 0 is the first button, OK, which opens the gold purchase panel; any other index
		// does nothing.
		AlertPanel.instance.show("Not Enough Mineral","Do you want to get more Mineral?","OK","Close",(alertPanel,selectedButtonIndex)=>
		                         {
			if (selectedButtonIndex == 0)
			{
				OnButtonPurchaseGoldClicked();
			}
		});
	}

	public void PromtForMoreDiamond()
	{
		AlertPanel.instance.show("Not Enough Diamond","Do you want to get more diamond?","OK","Close",(alertPanel,selectedButtonIndex)=>
		                         {
			if (selectedButtonIndex == 0)
			{
				OnButtonPurchaseCrystalClicked();
			}
		});
	}
	
	void ContentWillNavigateToPanel(PanelNavigationController navigationController, PanelController panel)
	{
		AudioManager.PlaySound(panelSlideSound);
		
		// GetType().Equals is an exact type match, so only a HomePanelController itself keeps the
		// player visible. The ship is hidden only while it is active.
		if(!panel.GetType().Equals(typeof(HomePanelController)) && playerManager.isActiveAndEnabled)
		{
			//hide palyer manager
			playerManager.gameObject.SetActive(false);
		}
	}
	
	void ContentDidNavigateToPanel(PanelNavigationController navigationController, PanelController panel)
	{
		if(panel.GetType().Equals(typeof(HomePanelController)))
		{
			//show player manager
			playerManager.gameObject.SetActive(true);
			// Recentres the ship at x 0 and keeps its y; the two-argument Vector3 sets z to 0.
			playerManager.gameObject.transform.position = new Vector3(0, playerManager.gameObject.transform.position.y);
			SetUpPlayer();
			Debug.Log("Did navigate to home");
		}
	}
	
	public void OnButtonPurchaseGoldClicked()
	{		
		contentNavigationController.pushPanelController(coinBuyPanel, true, null);
	}

	public void OnButtonPurchaseCrystalClicked()
	{		
		contentNavigationController.pushPanelController(diamondBuyPanel, true, null);
	}
	
	public void OnButtonResetClicked()
	{		
		// Only in Test mode, the settings are restored to defaults and the current scene is
		// reloaded.
		if(GamePlaySetting.gameMode == GamePlaySetting.GameMode.Test)
		{
			PlayerSetting.ResetToDefault();
			Application.LoadLevel(Application.loadedLevel);
		}
	}
}
