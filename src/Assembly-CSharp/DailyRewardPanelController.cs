/*
 * Runs the daily login reward panel. On appear it locks every get button, fetches the server time
 * and turns it into a UTC+7 calendar day. It compares that day with the saved last-claim day and
 * streak count to decide which slots show as claimed and which button is enabled. Claiming a slot
 * adds its gold or diamonds, increments the streak, saves today as the last-claim day and fires
 * OnDailyRewardReceived. The today field is set only inside the time-server callback, so a claim
 * depends on that callback having run.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class DailyRewardPanelController : PanelController {
	
	/// <summary>
	/// Invoked after each claim, only when a listener is attached.
	/// </summary>
	public Action OnDailyRewardReceived;
	/// <summary>
	/// dailyRewards, btnGets and imgCompleteds are all indexed by the same slot number.
	/// </summary>
	public DailyReward[] dailyRewards;
	public Button[] btnGets;
	public GameObject[] imgCompleteds;

	/// <summary>
	/// Calendar day in UTC+7 taken from the last server-time response; saved as the last-claim day
	/// on a claim.
	/// </summary>
	private DateTime today;
	
	void Start(){}
	
	public override void PanelDidAppear ()
	{
		base.PanelDidAppear();
		// Every button starts visible but disabled until the server time arrives.
		for (int i = 0; i < btnGets.Length; i++) {
			btnGets[i].gameObject.SetActive(true);
			btnGets[i].interactable = false;
		}
		for (int i = 0; i < imgCompleteds.Length; i++) {
			imgCompleteds[i].SetActive(false);
		}
		StartCoroutine(loadICTTimeAndUpdateUI());

		GoogleAnalyticsV3.getInstance().LogScreen("DailyReward");
	}

	private IEnumerator loadICTTimeAndUpdateUI()
	{
		LoadingCanvas.Instance.Show();
		WebserviceHelper.Instance.GetTimeServer((time) => {
			LoadingCanvas.Instance.Hide();
			if (time != null)
			{
				DateTime now = System.DateTime.Parse(time);
				DateTime nowInICT = LocalToICTTime(now);
				DateTime today = new DateTime(nowInICT.Year, nowInICT.Month, nowInICT.Day);
				DateTime lastDay = today.AddDays(-1);
				this.today = today;
				DateTime lastUpdate = PlayerSetting.Instance.lastReceiveDailyRewardDay;
				int consecutiveAccess = PlayerSetting.Instance.numberOfConsecutiveReceivedDay;
				bool canNotReceiveInDayAfter = false;
				// No prior claim or a zero streak opens the first slot. A claim already made today
				// only shows the claimed slots. A claim yesterday opens the next slot, wrapping to
				// the first once the streak reaches 7. Any longer gap resets the streak and the
				// last day.
				if (lastUpdate.Equals(DateTime.MinValue) || consecutiveAccess == 0) {
					// lan dau tien
				} else if (lastUpdate.Equals(today)) {
					// o trong ngay, can phai dat mua hop o hom sau de nhan tiep
					canNotReceiveInDayAfter = true;
				} else if (lastUpdate.Equals(lastDay)) {
					// di vao ngay sau ngay nhan gan nhat
					// thi se hien thi hop tiep theo
					if (consecutiveAccess >= 7) {
						// sau 7 ngay ve lai dau
						consecutiveAccess = 0;
						PlayerSetting.Instance.numberOfConsecutiveReceivedDay = 0;
					}
				} else {
					// hop dang nhan tiep theo bị empty, reset lai
					PlayerSetting.Instance.numberOfConsecutiveReceivedDay = 0;
					PlayerSetting.Instance.lastReceiveDailyRewardDay = DateTime.MinValue;
					consecutiveAccess = 0;
				}
				if (consecutiveAccess == 0) {
					btnGets[0].interactable = true;
				} else {
					// Slots 0 through consecutiveAccess-1 show as completed; with a streak of 3
					// claimed yesterday, slots 0 to 2 are completed and button 3 is enabled.
					for (int i = 0; i < consecutiveAccess; i++) {
						btnGets[i].gameObject.SetActive(false);
						imgCompleteds[i].SetActive(true);
					}
					// When today's claim is already made, no button is enabled.
					if (!canNotReceiveInDayAfter) {
						btnGets[consecutiveAccess].interactable = true;
					}
				}
			}
			else
			{
				AlertPanel.instance.show(string.Empty, "Can't connect to Time Server", "OK", false);
			}
		});
		yield break;
	}

	/// <summary>
	/// Shifts the time by the gap between UTC+7 and the device's current UTC offset: on a device at
	/// UTC+2 the gap is +5 hours, so 22:00 becomes 03:00 the next day.
	/// </summary>
	private DateTime LocalToICTTime(DateTime time){
		var currentTimeZone = System.TimeZone.CurrentTimeZone.GetUtcOffset (System.DateTime.Now);
		var toTimeZone = new System.TimeSpan (7, 0, 0);
		var diffTime = toTimeZone - currentTimeZone;
		var converted = time.Add (diffTime);
		return converted;
	}
	
	public void OnButtonBackClicked()
	{
		panelNavigationController.PopPanelController(true, null);
	}
	
	/// <summary>
	/// index is the tapped slot; its reward is read from dailyRewards at that same index.
	/// </summary>
	public void OnButtonGetClickedAtIndex (int index)
	{
		DailyReward info = dailyRewards [index];
		if (info.type == DailyReward.DailyRewardType.gold) {
			PlayerSetting.Instance.gold += info.value;
			//write log for gold
			GoogleAnalyticsV3.getInstance().LogEvent("CashIn","DailyReward","Mineral",info.value);
			AudioManager.PlayGetGoldSound();
		} else if (info.type == DailyReward.DailyRewardType.diamond) {
			PlayerSetting.Instance.diamond += info.value;
			//write log for diamond
			GoogleAnalyticsV3.getInstance().LogEvent("CashIn","DailyReward","Diamond",info.value);
			AudioManager.PlayGetDiamondSound();
		}
		
		//save state
		PlayerSetting.Instance.numberOfConsecutiveReceivedDay = PlayerSetting.Instance.numberOfConsecutiveReceivedDay + 1;
		PlayerSetting.Instance.lastReceiveDailyRewardDay = today;
		btnGets [index].gameObject.SetActive (false);
		imgCompleteds [index].gameObject.SetActive (true);
		
		HomeScreenController.Instance.UpdatePlayerMoney();
		
		NoticeController.Instance.ShowNotice ("Get Successful", rectTransform, new Vector3 (0, 1000));
		if (OnDailyRewardReceived != null)
			OnDailyRewardReceived();
	}
	
	/// <summary>
	/// Fetches UTC time over HTTP and shows a badge on this panel's rect when the saved last-claim
	/// day is not today in UTC+7; otherwise it hides all badges, and on a request error it only
	/// logs.
	/// </summary>
	IEnumerator CheckDailyRewardAvailable ()
	{
		WWW www = new WWW("http://www.timeapi.org/utc/now");
		yield return www;

		if (www.error == null)
		{
			DateTime now = System.DateTime.Parse(www.text);
			DateTime nowInICT = LocalToICTTime(now);
			DateTime today = new DateTime(nowInICT.Year, nowInICT.Month, nowInICT.Day);
			
			DateTime lastReceivedDay = PlayerSetting.Instance.lastReceiveDailyRewardDay;
			
			RectTransform dailyRewardButtonRect = rectTransform;
			if (!lastReceivedDay.Equals(today))
			{
				NoticeBadgeController.ShowBadgeOnPanel(dailyRewardButtonRect, false);
			}
			else
			{
				NoticeBadgeController.HideAllBadgeOnPanel(dailyRewardButtonRect);
			}
		}
		else
		{
			Debug.Log ("WWW Error: " + www.error);
		}

	}
}
