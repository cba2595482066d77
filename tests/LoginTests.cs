using System;
using System.Net;
using System.Net.Sockets;
using NOVAStrikers;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Jobs 1-3 and the login's error paths, against the game server stand-in on a loopback port of each test's own.
public class LoginTests : GameTest
{
	/// <summary>
	/// Each instance takes its own free port, so a server left from another test class can never
	/// answer these calls.
	/// </summary>
	readonly int port = FreePort();
	readonly GameServer.Server server;

	public LoginTests()
	{
		// Every test starts logged out of Facebook, so a login happens only where the test
		// triggers it.
		FacebookAPI.LogOut();
		server = GameServer.Server.Start(port);
		PointAt(port);
	}

	public override void Dispose()
	{
		server.Stop();
		base.Dispose();
	}

	internal static int FreePort()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	// WebserviceHelper reads the setting when its instance is made.
	internal static void PointAt(int port)
	{
		Environment.SetEnvironmentVariable("SERVICE_BASE_URL", "http://127.0.0.1:" + port + "/api");
		// This must come after the variable is set. Every change of port calls it again.
		WebserviceHelper.InitInstance();
	}

	static bool AtHome()
	{
		return Object.FindObjectOfType<HomeScreenController>() != null;
	}

	// Job 1: the Login screen waits for the button; once logged in before ("LogedIn" 1), it logs in by itself.
	[Fact]
	public void LoginWaitsForTheButtonUnlessLoggedInBefore()
	{
		Application.LoadLevel("Login");
		// A second gives an automatic login time to start. The asserts below show none did.
		Engine.RunSeconds(1f);
		Assert.NotNull(Object.FindObjectOfType<LoginManager>());
		Assert.False(AtHome());
		Assert.Null(TempDataManager.Instance.loginResponse);

		// This flag is left by an earlier login. With it, the same scene reaches Home without a
		// click.
		PlayerPrefs.SetInt("LogedIn", 1);
		Application.LoadLevel("Login");
		Assert.True(Engine.RunUntil(AtHome, 30f));
		Assert.NotEmpty(TempDataManager.Instance.loginResponse.token);
	}

	// Job 2: the button signs in with Facebook, GET /user/login gives the session, Home is loaded.
	[Fact]
	public void LoginButtonKeepsTheSessionAndLoadsHome()
	{
		Application.LoadLevel("Login");
		// The scene loads on the next frame, and the click needs its LoginManager.
		Engine.Step();
		Player.Program.Click("LoginManager.OnButtonLoginClicked", new string[0]);

		Assert.True(Engine.RunUntil(AtHome, 30f));
		Assert.NotEmpty(TempDataManager.Instance.loginResponse.token);
		Assert.Equal(1, PlayerPrefs.GetInt("LogedIn"));
		Assert.Null(Object.FindObjectOfType<LoginManager>());
	}

	// Job 2: without the setting the game reaches its own server over https, as the access and session tokens go with the requests.
	[Fact]
	public void OwnServerIsReachedOverHttps()
	{
		// Null removes the variable, so the new instance uses its built-in URL.
		Environment.SetEnvironmentVariable("SERVICE_BASE_URL", null);
		WebserviceHelper.InitInstance();
		Assert.Equal("https", new Uri(WebserviceHelper.Instance.serviceBaseURL).Scheme);
		PointAt(port);
	}

	// Job 3: a session the server doesn't know (error 8001) says so; OK clears the login and goes back to Login.
	[Fact]
	public void UnknownSessionTokenLeadsBackToLogin()
	{
		PlayerPrefs.SetInt("LogedIn", 1);
		TempDataManager.Instance.loginResponse = new WSLoginResponse { token = "expired" };
		Application.LoadLevel("Home");
		Assert.True(Engine.RunUntil(() => AlertPanel.instance.gameObject.activeSelf, 30f));
		Assert.Equal("Invalid Session", AlertPanel.instance.txtMessage.text);

		AlertPanel.instance.OnButtonClicked(0);
		Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<LoginManager>() != null));
		Assert.False(AtHome());
		Assert.False(PlayerPrefs.HasKey("LogedIn"));
		Assert.Null(TempDataManager.Instance.loginResponse);
	}

	// No server: the login call gets no answer; the Login screen stays, unblocked, and a later try goes through.
	[Fact]
	public void WithoutServerLoginScreenStaysAndCanTryAgain()
	{
		// Nothing listens on this fresh port, so the call can't connect.
		PointAt(FreePort());
		Application.LoadLevel("Login");
		Engine.Step();
		Player.Program.Click("LoginManager.OnButtonLoginClicked", new string[0]);
		Assert.True(Engine.RunUntil(() => !LoadingCanvas.Instance.IsShowing(), 30f));
		// A few more frames, so a late switch to Home would show.
		Engine.RunFrames(10);
		Assert.False(AtHome());
		Assert.Null(TempDataManager.Instance.loginResponse);
		Assert.NotEqual(1, PlayerPrefs.GetInt("LogedIn"));

		// There is no reload here. The second click shows the button was left usable.
		PointAt(port);
		Player.Program.Click("LoginManager.OnButtonLoginClicked", new string[0]);
		Assert.True(Engine.RunUntil(AtHome, 30f));
	}
}
