/*
 * Seeds the web image cache, presses Start on the home panel, then checks the saved gold, the
 * emptied cache and, one engine step later, the scene switch.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Job 22: the home panel's Start button saves the profile, clears the image cache and loads GamePlay.
public class StartRunTests : GameTest
{
	[Fact]
	public void StartSavesClearsTheImageCacheAndAsksForGamePlay()
	{
		// Reaches WebserviceHelper's private loader and its private store dictionary by
		// reflection; the entry added next must be gone after Start.
		object loader = typeof(WebserviceHelper).GetField("imageLoader", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(WebserviceHelper.Instance);
		var images = (Dictionary<string, Texture2D>)typeof(WebserviceImageLoader).GetField("store", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(loader);
		images["http://example.com/avatar.png"] = new Texture2D(1, 1);
		LoadHome();

		PlayerSetting.Instance.gold = 1234;
		((HomePanelController)Object.FindObjectOfType<LeaderboardController>().homePanel).OnButtonStartClicked();
		Assert.Equal(1234, SaveData.LoadFromFile<PlayerSetting>(saveFile).gold);
		Assert.Empty(images);
		// The scene switch only takes effect on the next engine step.
		Engine.Step();
		Assert.True(GamePlayManager.GetInstance() != null);
		Assert.True(HomeScreenController.Instance == null);
	}
}
