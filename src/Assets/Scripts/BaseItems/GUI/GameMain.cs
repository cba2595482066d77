/// <summary>
/// Loads the scene named after the PageID, always behind the loading screen.
/// </summary>
public class GameMain
{
	public enum PageID
	{
		GamePlay,
	}

	public static void ChangePage(PageID page)
	{
		SceneLoader.LoadLevel(page.ToString(), true);
	}
}
