/*
 * Drives a leaderboard screen with three views (weekly league, friends and global) that the player
 * cycles through with one button. Each view's data is fetched once through the web service, kept
 * in a field and reused on later switches. After a load, UpdateUIToLeaderboard sets currentState
 * and toggles panels, then a ScrollRectOptimizer is sized and initialised, and its OnChange
 * callback fills rows from whichever list currentState selects. The weekly view also runs a chain
 * of coroutines: rename check, last league result with prize claim, rank-change popup, then a
 * countdown that reloads the board when the week ends. On appearance it also refreshes the
 * achievement badge and, once per successful server-time check, the daily reward badge.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NOVAStrikers;

public class LeaderboardController : PanelController
{
	#region States and subclass

	/// <summary>
	/// Declaration order matters: OnClickButtonChangeLeague cycles through these by their integer
	/// values, so adding a member changes the cycle.
	/// </summary>
	public enum LeaderBoardState
	{
		Weekly,
		Friends,
		Global,
	}

    #endregion

    #region Prefabs and references

    public GameObject homePanelPrefab;
    public GameObject dailyRewardPanelPrefab;
    public GameObject achievementListPanelPrefab;
    public GameObject settingPanelPrefab;

    public GameObject prefabPanelCharacter;

    public AudioClip musicHome;

    /// <summary>
    /// Read by OnChange to pick which list fills a recycled row, so it must be set before any
    /// optimizer is initialised or updated.
    /// </summary>
    public LeaderBoardState currentState;

    public RectTransform rectWeeklyLeaderboard;
	public RectTransform rectFriendsLeaderboard;
    public RectTransform rectTopLeaderboard;
    public ScrollRectOptimizer scrollRectOptimizer;
	public ScrollRectOptimizer friendsLeaderboardscrollRectOptimizer;
    public ScrollRectOptimizer topLeaderboardScrollRectOptimizer;
	public RectTransform btnAddFriend;
	public RectTransform btnLeague;

    public Button buttonAchievement;

    public RectTransform panelScrollTransform;
    public ScrollRect scrollRect;

    public RectTransform panelScrollTransformFriendsLeaderboard;
	public ScrollRect friendsLeaderboardScrollRect;

    public RectTransform panelScrollTransformTopLeaderboard;
    public ScrollRect topLeaderboardScrollRect;

    public Text textTitle;
    public Text textLeague;
    public Text textTime;

    public RectTransform dailyRewardButtonRect;

    #endregion


    #region Fields

    /// <summary>
    /// Null until the first successful weekly load; SwitchToLeaderBoard treats null as "needs a
    /// network fetch".
    /// </summary>
    WeeklyLeaderboard leaderboard;

    List<LeaderboardCharacter> listCharacters;

    /// <summary>
    /// Set only once the server time has been read (or a reward was claimed), so a failed check is
    /// retried the next time the panel appears.
    /// </summary>
    bool isDailyRewardChecked;

    FriendsLeaderboard friendLeaderboard;

    TopLeaderboard topLeaderBoard;

    #endregion

    #region Properties

    /// <summary>
    /// Logs an error when the weekly data has not loaded yet but still returns null, so callers
    /// must only use it after LoadWeeklyLeaderBoard has succeeded.
    /// </summary>
    public WeeklyLeaderboard Leaderboard
    {
		get
		{
			if (leaderboard == null)
			{
				Debug.LogError("Where is leaderboard??");
			}
			return leaderboard;
		}
    }

    #endregion

    #region Member functions

    /// <summary>
    /// Instantiates the prefab on first use and caches it; Unity's overloaded null test also makes
    /// a destroyed instance count as null, so it would be recreated.
    /// </summary>
    public PanelController homePanel
    {
        get
        {
            if (_homePanel == null)
            {
                _homePanel = Instantiate(homePanelPrefab).GetComponent<PanelController>();
            }
            return _homePanel;
        }
    }

    PanelController _homePanel;


    /// <summary>
    /// Same lazy creation as homePanel, typed so OnClickButtonDailyReward can attach its received
    /// callback.
    /// </summary>
    public DailyRewardPanelController dailyRewardPanel
    {
        get
        {
            if (_dailyRewardPanel == null)
            {
                _dailyRewardPanel = Instantiate(dailyRewardPanelPrefab).GetComponent<DailyRewardPanelController>();
            }
            return _dailyRewardPanel;
        }
    }

    DailyRewardPanelController _dailyRewardPanel;


    public PanelController achievementListPanel
    {
        get
        {
            if (_achievementListPanel == null)
            {
                _achievementListPanel = Instantiate(achievementListPanelPrefab).GetComponent<PanelController>();
            }
            return _achievementListPanel;
        }
    }

    PanelController _achievementListPanel;


    public PanelController settingPanel
    {
        get
        {
            if (_settingPanel == null)
            {
                _settingPanel = Instantiate(settingPanelPrefab).GetComponent<PanelController>();
            }
            return _settingPanel;
        }
    }

    PanelController _settingPanel;


    void Start ()
	{
        AudioManager.PlayMusic(musicHome, 1);
	}


    /// <summary>
    /// Every appearance resets the view to the weekly board, reusing cached data when it exists.
    /// </summary>
    public override void PanelWillAppear()
    {
        base.PanelWillAppear();

        SwitchToLeaderBoard(LeaderBoardState.Weekly);
    }


    public override void PanelDidAppear()
    {
        base.PanelDidAppear();
        GoogleAnalyticsV3.getInstance().LogScreen("Leaderboard");
        // The badge is shown if at least one achievement reports full progress (exactly 1) and has
        // not been received yet.
        var achievement = PlayerSetting.Instance.achievementDetailInfo.Find(x => x.valueInfo.GetProgess() == 1 && x.isReceived == false);
        if (achievement != null)
        {
            NoticeBadgeController.ShowBadgeOnPanel(buttonAchievement.GetComponent<RectTransform>(),false);
        }
        else
        {
            NoticeBadgeController.HideAllBadgeOnPanel(buttonAchievement.GetComponent<RectTransform>());
        }
        // Skipped once a check has succeeded, so the server time is not queried on every
        // appearance.
        if (!isDailyRewardChecked)
        {
            StartCoroutine(CheckDailyRewardAvailable());
        }
    }

    /// <summary>
    /// First visit to a view triggers a network load whose callback does the UI switch and show;
    /// later visits only switch panels and re-run the show step on the cached data.
    /// </summary>
    void SwitchToLeaderBoard(LeaderBoardState state)
    {
        if (state == LeaderBoardState.Weekly)
        {
            if (leaderboard == null)
            {
                LoadWeeklyLeaderBoard();
            }
            else
            {
                UpdateUIToLeaderboard(state);
                DoShow();
            }
        }
        else if (state == LeaderBoardState.Friends)
        {
            if (friendLeaderboard == null)
            {
                LoadFriendsLeaderBoard();
            }
            else
            {
                UpdateUIToLeaderboard(state);
                DoShowForFriendLeaderboard();
            }
        }
        else
        {
            if (topLeaderBoard == null)
            {
                LoadTopLeaderBoard();
            }
            else
            {
                UpdateUIToLeaderboard(state);
                DoShowForTopLeaderboard();
            }
        }
    }

	/// <summary>
	/// Only switches visibility and header texts; scroll contents are refreshed separately by the
	/// DoShow methods.
	/// </summary>
	void UpdateUIToLeaderboard(LeaderBoardState state)
	{
		currentState = state;
		if (currentState == LeaderBoardState.Weekly)
		{
			rectWeeklyLeaderboard.gameObject.SetActive(true);
			rectFriendsLeaderboard.gameObject.SetActive(false);
            rectTopLeaderboard.gameObject.SetActive(false);
			btnAddFriend.gameObject.SetActive(false);
			btnLeague.gameObject.SetActive(true);

			textTitle.text = "-League-";
			// Uses the Leaderboard property, so this branch requires the weekly data to be loaded.
			textLeague.text = Leaderboard.typeLeague.ToString().ToUpper();
		}
		else if (currentState == LeaderBoardState.Friends)
		{
			rectWeeklyLeaderboard.gameObject.SetActive(false);
			rectFriendsLeaderboard.gameObject.SetActive(true);
            rectTopLeaderboard.gameObject.SetActive(false);
			btnAddFriend.gameObject.SetActive(true);
			btnLeague.gameObject.SetActive(false);

			textTitle.text = "-Leaderboard-";
			textLeague.text = "FRIENDS";
		}
        else
        {
            rectWeeklyLeaderboard.gameObject.SetActive(false);
            rectFriendsLeaderboard.gameObject.SetActive(false);
            rectTopLeaderboard.gameObject.SetActive(true);
            btnAddFriend.gameObject.SetActive(false);
            btnLeague.gameObject.SetActive(false);
            textTitle.text = "-Leaderboard-";
            textLeague.text = "GLOBAL";
        }
	}

	#region Loading


	/// <summary>
	/// Shows the loading overlay until the callback fires; an empty token is sent when there is no
	/// login response.
	/// </summary>
	void LoadWeeklyLeaderBoard()
	{
		LoadingCanvas.Instance.Show();

		WebserviceHelper.Instance.GetWeeklyLeaderboard(
			TempDataManager.Instance.loginResponse != null ? TempDataManager.Instance.loginResponse.token : String.Empty,
		    (bool success, WSError error, WSWeeklyLeaderBoardResponse response) =>
			{
				LoadingCanvas.Instance.Hide();
				if (success)
				{
					leaderboard = new WeeklyLeaderboard(response);

					// Update date here
					if (response.isLoadedFromCache == false)
					{
						// Only fresh server data moves the countdown target that RoutineUpdateTime
						// reads.
						TempDataManager.Instance.weeklyLeaderboardEndDate = leaderboard.timeNext;
					}

					// currentState is updated before DoInit so the optimizer's first OnChange
					// calls read the weekly list.
					UpdateUIToLeaderboard (LeaderBoardState.Weekly);
					scrollRectOptimizer.listSize = leaderboard.listCharacters.Count;
					scrollRectOptimizer.DoInit();
					DoShow();
				}
				else
				{
					// When the call fails without an error object the overlay is hidden and
					// nothing else is shown.
					if (error != null)
					{
						AlertPanel.instance.show("Error", error.message, "OK");
					}
				}
			});
	}

	/// <summary>
	/// Same flow as LoadWeeklyLeaderBoard but for the friends list, and it does not touch the
	/// weekly end date.
	/// </summary>
	void LoadFriendsLeaderBoard()
	{
		LoadingCanvas.Instance.Show();

		WebserviceHelper.Instance.GetFriendsLeaderboard(
			TempDataManager.Instance.loginResponse != null ? TempDataManager.Instance.loginResponse.token : String.Empty,
			(bool success, WSError error, WSFriendLeaderBoardResponse response) =>
				{
					LoadingCanvas.Instance.Hide();
					if (success)
					{
						friendLeaderboard = new FriendsLeaderboard(response);

						UpdateUIToLeaderboard (LeaderBoardState.Friends);
						friendsLeaderboardscrollRectOptimizer.listSize = friendLeaderboard.listCharacters.Count;
						friendsLeaderboardscrollRectOptimizer.DoInit();
						DoShowForFriendLeaderboard();
					}
					else
					{
						if (error != null)
						{
							AlertPanel.instance.show("Error", error.message, "OK");
						}
					}
				});
	}

    /// <summary>
    /// Same flow again for the global list, ending in DoShowForTopLeaderboard.
    /// </summary>
    void LoadTopLeaderBoard()
    {
        LoadingCanvas.Instance.Show();

        WebserviceHelper.Instance.GetTop100Leaderboard(
            TempDataManager.Instance.loginResponse != null ? TempDataManager.Instance.loginResponse.token : String.Empty,
            (bool success, WSError error, WSTop100LeaderBoardResponse response) =>
        {
            LoadingCanvas.Instance.Hide();
            if (success)
            {
                topLeaderBoard = new TopLeaderboard(response);

                UpdateUIToLeaderboard(LeaderBoardState.Global);
                topLeaderboardScrollRectOptimizer.listSize = topLeaderBoard.listCharacters.Count;
                topLeaderboardScrollRectOptimizer.DoInit();
                DoShowForTopLeaderboard();
            }
            else
            {
                if (error != null)
                {
                    AlertPanel.instance.show("Error", error.message, "OK");
                }
            }
        });
    }
    #endregion - Loading -

    #region Do Action - Method DO return a coroutine every time .Doaction(object,value,callback)

    /// <summary>
    /// Activates the panel before starting the routine because Unity cannot start coroutines on an
    /// inactive object.
    /// </summary>
    public Coroutine DoShow()
    {
        gameObject.SetActive(true);
        return StartCoroutine(RoutineShow());
    }

    /// <summary>
    /// Each step waits for the previous nested coroutine to finish; the countdown starts last and
    /// keeps running.
    /// </summary>
    public IEnumerator RoutineShow()
    {
        yield return DoChangeName();
        yield return DoCheckForLeagueResult();
        yield return DoCheckForPlayerRank();
        yield return DoUpdateTime();
    }


   public Coroutine DoCheckForPlayerRank()
    {
        return StartCoroutine(RoutineCheckForPlayerRank());
    }

    /// <summary>
    /// Stores the new rank before comparing, so the popup appears at most once per improvement. A
    /// lower number is a better rank: old 12 and new 8 shows the popup with the entry just after
    /// the player in the list. After a league result the stored rank is -1, so the comparison fails
    /// and only the UI refresh runs.
    /// </summary>
    public IEnumerator RoutineCheckForPlayerRank()
    {
        LeaderboardCharacter player = Leaderboard.listCharacters.Find(x => x.isUser == true);
        int oldRank = PlayerSetting.Instance.lastLeagueRank;
        PlayerSetting.Instance.lastLeagueRank = player.rank;
        // The popup is shown only when the stored rank was numerically larger than the new one and
        // the new rank is below the list count.
        if (oldRank > player.rank && player.rank < Leaderboard.listCharacters.Count)
        {
            int playerIndex = Leaderboard.listCharacters.LastIndexOf(player);
            yield return RankChangedManager.DoShow(Leaderboard.listCharacters[playerIndex+1], player);
            DoRefreshUi();
        }
        else
        {
            DoRefreshUi();
        }
    }
    

  

    /// <summary>
    /// Holds the running countdown so DoUpdateTime can stop it before starting another.
    /// </summary>
    IEnumerator updateTimeAction;

    /// <summary>
    /// Stopping the previous routine keeps a single countdown writing textTime, even though
    /// RoutineShow runs on every show.
    /// </summary>
    public Coroutine DoUpdateTime()
    {
        if (updateTimeAction != null)
        {
            StopCoroutine(updateTimeAction);
        }
        updateTimeAction = RoutineUpdateTime();
        return StartCoroutine(updateTimeAction);
    }

    /// <summary>
    /// Updates the label once per second. When the end date has passed it reloads the weekly board
    /// and exits. The reload's DoShow starts a fresh countdown through DoUpdateTime.
    /// </summary>
    public IEnumerator RoutineUpdateTime()
    {
        while (true)
        {
            TimeSpan time = TempDataManager.Instance.weeklyLeaderboardEndDate.Subtract(System.DateTime.Now);
            if (time > TimeSpan.Zero)
            {
                // Example: 2 days 3 h 4 min 5 s left renders "2 Day(s) 03h 04m 05s"; days are not
                // zero-padded.
                textTime.text = String.Format("{0:0} Day(s) {1:00}h {2:00}m {3:00}s", time.Days, time.Hours, time.Minutes, time.Seconds);
            }
            else
            {
                textTime.text = "0 Day(s) 00h 00m 00s";
                LoadWeeklyLeaderBoard();
                yield break;
            }
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Requires weekly data; turning on auto-update after DoUpdate keeps rows refreshing while
    /// scrolling. The template row object is hidden at the end.
    /// </summary>
    public void DoRefreshUi()
    {
        textLeague.text = Leaderboard.typeLeague.ToString().ToUpper();
        scrollRectOptimizer.DoUpdate();
        scrollRectOptimizer.isAutoUpdate = true;
        DoScrollToPlayer();
        prefabPanelCharacter.SetActive(false);
    }

	/// <summary>
	/// Centers vertically on player's row
	/// </summary>
	public void DoScrollToPlayer()
	{
        Debug.Log("SCroll");

		// Half a row is added so the target is the centre of the player's row; if no row is the
		// user it stays 0, giving a negative offset that is clamped to 1, the top.
		float playerIndex = 0;
		for (int i = 0; i < leaderboard.listCharacters.Count; i++)
		{
			if (leaderboard.listCharacters[i].isUser)
			{
				playerIndex = i + 0.5f;
				break;
			}
		}
		
        Debug.Log("PlayerIndex : " + playerIndex);

		float spacing = scrollRectOptimizer.spacing;
		float heightItem = scrollRectOptimizer.height;
		// Number of rows the viewport can show, used to centre the player rather than align them
		// to the top.
		float numberItemOnScreen = panelScrollTransform.GetHeight() / heightItem;

		float totalOffset = numberItemOnScreen / 2;
		float relativeIndex = playerIndex - totalOffset;
		float totalHeightScroll = scrollRectOptimizer.listSize - totalOffset * 2;
		// 1 is the top in Unity's normalized scroll. Example: viewport 600, row 100 gives 6 rows
		// and offset 3; player at index 10 gives 10.5 - 3 = 7.5; 30 rows give a range of 24; 1 -
		// 7.5/24 = 0.6875.
		float relatPos = 1 - relativeIndex / totalHeightScroll;

		scrollRect.verticalNormalizedPosition = Mathf.Clamp01(relatPos);
	}

	public Coroutine DoChangeName()
	{
		return StartCoroutine(RoutineChangeName());
	}

	/// <summary>
	/// Exits without refreshing when the flag is already set; otherwise it refreshes the weekly UI.
	/// </summary>
	public IEnumerator RoutineChangeName()
	{
		if (PlayerSetting.Instance.isPanelChangeNameShowed)
		{
			yield break;
		}

		DoRefreshUi();
    }

	public Coroutine DoCheckForLeagueResult()
	{
		return StartCoroutine(RoutineCheckForLeagueResult());
	}

	public IEnumerator RoutineCheckForLeagueResult()
	{
		// Just check for one league time
		if (Leaderboard.lastResult != null)
		{
            // Resetting the remembered rank keeps RoutineCheckForPlayerRank from also showing a
            // rank-change popup after the result.
            PlayerSetting.Instance.lastLeagueRank = -1;

			// Waits until the result popup's coroutine finishes; OnClaim is passed as the claim
			// handler.
			yield return LeagueResultManager.DoShow(
				Leaderboard.lastResult.listCharacters,
				new EventHandler(OnClaim),
				leaderboard.lastResult.leagueType,
				Leaderboard.lastResult.prize);
		}
	}

	/// <summary>
	/// Credits the last result's prize once: Mineral goes to gold and any other type to diamonds.
	/// </summary>
	public void OnClaim(System.Object sender, EventArgs args)
	{
		var league = Leaderboard;
		var prize = league.lastResult.prize;

		switch (prize.typePrize)
		{
			case League.Prize.PrizeType.Mineral:
				{
                PlayerSetting.Instance.gold += prize.prizeValue;
                    GoogleAnalyticsV3.getInstance().LogEvent("CashIn", "Leaderboard", "Mineral", prize.prizeValue);
                    AudioManager.PlayGetGoldSound();
                    break;
				}
			default:
				{
                PlayerSetting.Instance.diamond += prize.prizeValue;
                    GoogleAnalyticsV3.getInstance().LogEvent("CashIn", "Leaderboard", "Diamond", prize.prizeValue);
                    AudioManager.PlayGetDiamondSound();
                    break;
				}
		}  
		// Clearing the result stops RoutineCheckForLeagueResult from showing it again on the next
		// show.
		league.lastResult = null;


		DoRefreshUi();
        // Updates the money display on the home screen as well.
        HomeScreenController.Instance.UpdatePlayerMoney();
    }
    #endregion  - Do Action -

    #region Do Action for Friend and Global leaderboard

    /// <summary>
    /// Friends counterpart of DoShow: no rename, result, rank or countdown steps, only the list
    /// refresh and scroll.
    /// </summary>
    public void DoShowForFriendLeaderboard()
    {
        gameObject.SetActive(true);
        friendsLeaderboardscrollRectOptimizer.DoUpdate();
        friendsLeaderboardscrollRectOptimizer.isAutoUpdate = true;
        DoScrollToPlayerInFriendsLeaderboard();
    }

    /// <summary>
    /// Centers vertically on player's row (or nothing, if there's no player on the leaderboard
    /// </summary>
    public void DoScrollToPlayerInFriendsLeaderboard()
    {
        Debug.Log("SCroll");
        bool findPlayerInFriendLeaderboard = false;
        float playerIndex = 0;
        // Early return when the user is absent leaves the scroll position unchanged, unlike the
        // weekly version, which jumps to the top.
        for (int i = 0; i < friendLeaderboard.listCharacters.Count; i++)
        {
			if (friendLeaderboard.listCharacters[i].isUser)
            {
                findPlayerInFriendLeaderboard = true;
                playerIndex = i + 0.5f;
                break;
            }
        }

        if (!findPlayerInFriendLeaderboard)
        {
            return;
        }

        Debug.Log("PlayerIndex : " + playerIndex);

        float spacing = friendsLeaderboardscrollRectOptimizer.spacing;
        float heightItem = friendsLeaderboardscrollRectOptimizer.height;
        // Same centring math as DoScrollToPlayer, using the friends viewport and optimizer.
        float numberItemOnScreen = panelScrollTransformFriendsLeaderboard.GetHeight() / heightItem;

        float totalOffset = numberItemOnScreen / 2;
        float relativeIndex = playerIndex - totalOffset;
        float totalHeightScroll = friendsLeaderboardscrollRectOptimizer.listSize - totalOffset * 2;
        float relatPos = 1 - relativeIndex / totalHeightScroll;

        friendsLeaderboardScrollRect.verticalNormalizedPosition = Mathf.Clamp01(relatPos);
    }

    /// <summary>
    /// Global counterpart of DoShowForFriendLeaderboard.
    /// </summary>
    public void DoShowForTopLeaderboard()
    {
        gameObject.SetActive(true);
        topLeaderboardScrollRectOptimizer.DoUpdate();
        topLeaderboardScrollRectOptimizer.isAutoUpdate = true;
        DoScrollToPlayerInTopLeaderboard();
    }

    /// <summary>
    /// Centers vertically on player's row (or nothing, if there's no player on the leaderboard
    /// </summary>
    public void DoScrollToPlayerInTopLeaderboard()
    {
        Debug.Log("SCroll");
        bool findPlayerInTopLeaderboard = false;
        float playerIndex = 0;
        for (int i = 0; i < topLeaderBoard.listCharacters.Count; i++)
        {
			if (topLeaderBoard.listCharacters[i].isUser)
            {
				playerIndex = i + 0.5f;
                findPlayerInTopLeaderboard = true;
                break;
            }
        }
        if (!findPlayerInTopLeaderboard)
        {
            return;
        }
        Debug.Log("PlayerIndex : " + playerIndex);

        float heightItem = topLeaderboardScrollRectOptimizer.height;
        // Same centring math as DoScrollToPlayer, using the global viewport and optimizer.
        float numberItemOnScreen = panelScrollTransformTopLeaderboard.GetHeight() / heightItem;

        float totalOffset = numberItemOnScreen / 2;
        float relativeIndex = playerIndex - totalOffset;
        float totalHeightScroll = topLeaderboardScrollRectOptimizer.listSize - totalOffset * 2;
        float relatPos = 1 - relativeIndex / totalHeightScroll;

        topLeaderboardScrollRect.verticalNormalizedPosition = Mathf.Clamp01(relatPos);
    }
    #endregion  - Do Action for Friend and Global leaderboard - 

    #region Delegate

    /// <summary>
    /// Row callback from the optimizers; index must be within the list selected by currentState.
    /// Weekly rows all get the board's league, while friends and global rows use each character's
    /// own league.
    /// </summary>
    public void OnChange(GameObject item, int index)
    {
        if (currentState == LeaderBoardState.Weekly)
        {
            item.GetComponent<LeaderboardItemController>().SetData(leaderboard.listCharacters[index], Leaderboard.typeLeague);
        }
		else if (currentState == LeaderBoardState.Friends)
		{
			item.GetComponent<LeaderboardItemController>().SetData(friendLeaderboard.listCharacters[index], friendLeaderboard.listCharacters[index].typeLeague);
		}
		else
		{
            item.GetComponent<LeaderboardItemController>().SetData(topLeaderBoard.listCharacters[index], topLeaderBoard.listCharacters[index].typeLeague);
        }
    }


    #endregion

    #region OnClick

    public void OnClickButtonSettings()
    {
        panelNavigationController.pushPanelController(settingPanel);
    }

    public void OnClickButtonAchievement()
    {
        panelNavigationController.pushPanelController(achievementListPanel);
    }

    /// <summary>
    /// Reading the property creates the panel if needed. The received callback is reassigned on
    /// each click and marks the check done, hiding the badge.
    /// </summary>
    public void OnClickButtonDailyReward()
    {
        panelNavigationController.pushPanelController(dailyRewardPanel);
        dailyRewardPanel.OnDailyRewardReceived = () =>
        {
            isDailyRewardChecked = true;
            NoticeBadgeController.HideAllBadgeOnPanel(dailyRewardButtonRect);
        };
    }

	public void OnClickButtonChangeLeague()
	{
		// Enum count is 3, so Weekly 0 goes to Friends 1, then Global 2, and (2 + 1) % 3 = 0
		// returns to Weekly.
		LeaderBoardState nextState = (LeaderBoardState)(((int)currentState + 1) % Enum.GetValues(typeof(LeaderBoardState)).Length);
		SwitchToLeaderBoard(nextState);
	}

	public void OnClickButtonAddFriend()
	{
        // Builds the invite link from a constant URL; malformed text would make the Uri
        // constructor throw.
        var source = new Uri(Constant.kApplinkUrl);
        FacebookAPI.InvitePlayer(source, null, null);
    }

	public void OnClickButtonStart()
	{
		panelNavigationController.pushPanelController(homePanel);
	}

	public void OnClickButtonLeague()
	{
		LeagueInformationManager.DoShow();
    }
    #endregion

    #region Daily rewards

    /// <summary>
    /// The enumerator ends at once; the badge work happens later in the web callback, so starting
    /// it as a coroutine does not wait for the server.
    /// </summary>
    private IEnumerator CheckDailyRewardAvailable()
    {
        WebserviceHelper.Instance.GetTimeServer((string time) =>
        {
			if (time != null)
			{
				// The parsed server time is shifted to a UTC+7 clock before its date is taken.
				DateTime dateTime = DateTime.Parse(time);
				DateTime ictTime = LocalToICTTime(dateTime);
            
				DateTime today = new DateTime(ictTime.Year, ictTime.Month, ictTime.Day);
				DateTime lastTime = PlayerSetting.Instance.lastReceiveDailyRewardDay;
				RectTransform internalDailyRewardButtonRect = dailyRewardButtonRect;
				// The badge shows when the stored last-claim day differs from today's date,
				// whether earlier or later.
				if (lastTime.Equals(today) == false)
				{
					NoticeBadgeController.ShowBadgeOnPanel(internalDailyRewardButtonRect,false);
				}
				else
				{
					NoticeBadgeController.HideAllBadgeOnPanel(internalDailyRewardButtonRect);
				}
            
				isDailyRewardChecked = true;
			}
			else
			{
				Debug.LogError("Error: can't get time from server");
			}
		});

        yield break;
    }

    /// <summary>
    /// Adds the gap between a fixed +7 h and the machine's current UTC offset. Example: a local
    /// offset of +2 h adds 5 h. The local offset is taken for the current moment, not for the given
    /// time.
    /// </summary>
    private DateTime LocalToICTTime(DateTime time)
    {
        TimeSpan timeZoneOffset = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
        TimeSpan ictOffset = new TimeSpan(7, 0, 0);

        TimeSpan offset = ictOffset - timeZoneOffset;
        DateTime result = time.Add(offset);
        return result;
    }
    #endregion
    #endregion
}
