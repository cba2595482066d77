/// <summary>
/// Shared values: an endless-loop marker, a boss speed-up cap, the login scene name and an app
/// link.
/// </summary>
public class Constant
{
	public const int LOOP_FOREVER = -1;
	public const int MAX_BOSS_SPEED_UP_LEVEL = 130;
	public const string kSceneLogin = "Login";
	public const string kApplinkUrl = "https://applink.example/novastrikers";
}
