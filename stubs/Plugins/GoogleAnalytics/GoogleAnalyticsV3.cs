// Stand-in for GoogleAnalyticsV3 (Google Analytics plug-in): prints each screen and event to the console.
using UnityEngine;

public class GoogleAnalyticsV3
{
	static GoogleAnalyticsV3 instance = new GoogleAnalyticsV3();

	public static GoogleAnalyticsV3 getInstance()
	{
		return instance;
	}

	public void LogScreen(string title)
	{
		Debug.Log("Analytics screen: " + title);
	}

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		Debug.Log("Analytics event: " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
	}
}
