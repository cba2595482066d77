using System.Linq;
using NOVAStrikers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// Jobs 23, 24, 28 and 33: a run in the GamePlay scene as the Player builds it: its start, flying, the ship's end
// (score sent to the game server stand-in on a loopback port of the test's own) and the pause panel; job 20's ships
// fly with their own parts (PcPlayer02's revive, PcPlayer06's elemental spirits).
public class GamePlayTests : RunTest
{
	GameServer.Server server;

	public override void Dispose()
	{
		// Only the tests that log in start a server.
		if (server != null) server.Stop();
		base.Dispose();
	}

	// The run starts; the ship's intro (half a second) is over.
	static PcPlayerControler LoadGamePlay()
	{
		RunTest.LoadGamePlay();
		// One second covers the ship's half-second intro.
		Engine.RunSeconds(1f);
		return PcPlayerManager.GetInstance().GetControlerOfPlayer();
	}

	// The player owns that ship and flies it.
	static PcPlayerControler Fly(IDPlayer id)
	{
		PlayerSetting.Instance.AddNewPcPlayerInfoWithId(id);
		PlayerSetting.Instance.EquipPcPlayerWithId(id);
		return LoadGamePlay();
	}

	// One touch at x (pixels), held two frames: the ship reads touches on physics steps, which some frames lack.
	static void Touch(float x, TouchPhase phase)
	{
		// Pushed twice so that each of the two frames has the touch.
		Input.PushTouch(new Vector2(x, 300f), phase);
		Input.PushTouch(new Vector2(x, 300f), phase);
		Engine.RunFrames(2);
	}

	// The first wave's leftmost monster, on the screen.
	static MonsterControler FirstMonster()
	{
		// y < 9 counts as on the screen.
		Assert.True(Engine.RunUntil(() => Monsters().Length > 0 && Monsters()[0].transform.position.y < 9f));
		return Monsters()[0];
	}

	static void EquipLeftPet(int level, string exp)
	{
		PlayerSetting.Instance.AddPetInfo(new PetInfo { nameOfPet = NameOfPet.pet003, id = "100", level = level, exp = exp });
		PlayerSetting.Instance.idPetInLeft = "100";
	}

	// The player is logged in to the game server (its session token is what the run's result is sent with).
	void LogIn()
	{
		int port = LoginTests.FreePort();
		server = GameServer.Server.Start(port);
		LoginTests.PointAt(port);
		// The response lands in loginResponse; its token goes with the run's result.
		WebserviceHelper.Instance.Login("pilot", (ok, error, response) => TempDataManager.Instance.loginResponse = response);
		Assert.True(Engine.RunUntil(() => TempDataManager.Instance.loginResponse != null, 30f));
	}

	// Job 23: the ship and the equipped pet are installed, the consumables shown, the ship flies and shoots after its
	// intro, and the monster and meteor waves and the travel score run.
	[Fact]
	public void RunStartsWithShipPetItemsAndWaves()
	{
		EquipLeftPet(2, "1500");
		// Two power shots make that button active; with no slow wave, its button stays off.
		PlayerSetting.Instance.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.powerShot).quantity = 2;

		PcPlayerControler ship = LoadGamePlay();
		PcPlayerManager players = PcPlayerManager.GetInstance();
		Assert.Equal(IDPlayer.pc00, ship.idPlayer);
		Assert.Equal(PcPlayerControler.State.fly, ship.CurrentState);
		Assert.Equal(GunControler.State.shot, ship.GetGunControler().GetCurrentState());
		Assert.NotEmpty(Object.FindObjectsOfType<BulletControler>());
		Assert.Equal(NameOfPet.pet003, players.GetControlerOfPet(0).nameOfPet);
		Assert.Null(players.GetControlerOfPet(1));
		Assert.True(ConsumableItemManager.Instance.btn_PowerShot.GetComponent<Button>().interactable);
		Assert.False(ConsumableItemManager.Instance.btn_SlowWave.GetComponent<Button>().interactable);
		Assert.Equal(MonsterManagerControler.State.createWave, MonsterManagerControler.GetInstance().GetState());
		Assert.Equal(MeteorManagerControler.State.createWave, MeteorManagerControler.GetInstance().GetState());
		Assert.True(GamePlayManager.GetInstance().collectionInfo.travelScore > 0);
		Assert.False(ScreenManager.GetInstance().tutorialScreen.activeSelf);
		Assert.Equal(1, PlayerSetting.Instance.achievementValueDetail.countPlayGame);
	}

	// Job 23, first run: the tutorial shows and nothing comes or shoots until the first drag; then it goes away for
	// good and the run really starts.
	[Fact]
	public void FirstRunShowsTheTutorialUntilTheFirstDrag()
	{
		PlayerSetting.Instance.playFirstTime = true;
		PcPlayerControler ship = LoadGamePlay();
		GameObject tutorial = ScreenManager.GetInstance().tutorialScreen;
		Assert.True(tutorial.activeSelf);
		Assert.Equal(GunControler.State.none, ship.GetGunControler().GetCurrentState());
		// Three seconds with the tutorial up and still no waves.
		Engine.RunSeconds(3f);
		Assert.Equal(MonsterManagerControler.State.none, MonsterManagerControler.GetInstance().GetState());

		Touch(360f, TouchPhase.Began);
		Touch(400f, TouchPhase.Moved);
		Engine.RunFrames(3);
		Assert.False(tutorial.activeSelf);
		Assert.False(PlayerSetting.Instance.playFirstTime);
		Assert.Equal(MonsterManagerControler.State.createWave, MonsterManagerControler.GetInstance().GetState());
		Assert.Equal(GunControler.State.shot, ship.GetGunControler().GetCurrentState());
	}

	// Job 24: a drag moves the ship sideways by the finger's way (in world units) times the sensitivity, within the
	// ship's limits.
	[Fact]
	public void DragMovesTheShipBySensitivityWithinLimits()
	{
		PcPlayerControler ship = LoadGamePlay();
		// World units per screen pixel.
		float unitsPerPixel = StaticObj.SizeOfCamera().x / Screen.width;

		Touch(360f, TouchPhase.Began);
		Touch(460f, TouchPhase.Moved);
		Touch(460f, TouchPhase.Ended);
		// A 100-pixel drag at sensitivity 1 moves the ship 100 pixels' worth from x = 0.
		Assert.Equal(100f * unitsPerPixel, ship.transform.position.x, 3);

		PlayerSetting.Instance.sensitive = 2f;
		Touch(360f, TouchPhase.Began);
		Touch(320f, TouchPhase.Moved);
		Touch(320f, TouchPhase.Ended);
		// At sensitivity 2, a 40-pixel drag to the left moves it 80: 100 − 80 = 20 pixels' worth.
		Assert.Equal(20f * unitsPerPixel, ship.transform.position.x, 3);

		// A drag across the whole screen stops at limRight.
		Touch(0f, TouchPhase.Began);
		Touch(720f, TouchPhase.Moved);
		Assert.Equal(ship.limRight, ship.transform.position.x, 3);
	}

	// Job 28: a monster hits the ship: the run ends lost, the score goes to the server (whose week score becomes the high
	// score), the lose screen shows it, the pet gets the run's exp (levels by the exp table) and the gold is paid.
	[Fact]
	public void ShipHitEndsTheRunSendsTheScoreAndPaysGold()
	{
		LogIn();
		EquipLeftPet(1, "0");
		PlayerSetting.Instance.gold = 100;
		PcPlayerControler ship = LoadGamePlay();
		MonsterControler monster = FirstMonster();
		CollectionInfo run = GamePlayManager.GetInstance().collectionInfo;
		run.killingScore = 250000;
		run.gold = 700;

		GamePlayManager.GetInstance().waveManagerInfo.speedOfWave = 60f; // a point of travel each frame
		long total = run.killingScore + run.travelScore; // sent at the hit, up to a frame's travel later
		Hit(monster, ship);
		Assert.Equal(GamePlayManager.State.end, GamePlayManager.GetInstance().state);
		Assert.Equal(MonsterManagerControler.State.none, MonsterManagerControler.GetInstance().GetState());
		LoseScreenControler lose = ScreenManager.GetInstance().loseScreen;
		Assert.True(Engine.RunUntil(() => lose.gameObject.activeSelf, 30f));
		Assert.True(ship == null);
		// The high score may hold one more frame's travel point than the total taken before the
		// hit.
		Assert.InRange(PlayerSetting.Instance.highScore, total, total + 1);
		Assert.Equal("Killing Score: " + run.killingScore, lose.tfKillingScore.GetComponent<Text>().text); // the monster's 10 too
		Assert.Equal(PlayerSetting.Instance.highScore.ToString(), ResultsManager.Controller.TextTotalScore.text); // the total sent
		// 100 before the run plus the run's 700.
		Assert.Equal(800, PlayerSetting.Instance.gold);
		PetInfo pet = PlayerSetting.Instance.GetPetInfoByID("100");
		// The pet's exp is a hundredth of the score sent.
		Assert.Equal((PlayerSetting.Instance.highScore / 100).ToString(), pet.exp);
		Assert.Equal(3, pet.level); // 2000 exp or more: level 3; 4000 for level 4
	}

	// Job 28's rules: the run's exp is a hundredth of its score with the score bonus, doubled by the x2 exp item (spent
	// when a pet can take it); the gold gets its bonus.
	[Fact]
	public void EndOfRunExpAndGoldTakeTheirBonuses()
	{
		TempDataManager.Instance.loginResponse = new WSLoginResponse { token = "token" };
		LoginTests.PointAt(LoginTests.FreePort());
		EquipLeftPet(1, "0");
		ConsumableItemInfo x2Exp = PlayerSetting.Instance.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.x2ExpToPet);
		x2Exp.quantity = 1;
		LoadGamePlay();
		CollectionInfo run = GamePlayManager.GetInstance().collectionInfo;
		run.killingScore = 9000;
		run.QuangDuongDiDuoc = 100000;
		run.travelScore = 1000;
		// Exp: (9000 + 1000) × 1.5 / 100 = 150, doubled by the x2 item: 300. Gold: 200 × 1.25 =
		// 250.
		run.percentScoreBonus = 0.5;
		run.gold = 200;
		run.percentGoldBonus = 0.25;

		GamePlayManager.GetInstance().SetUpEndGame(GamePlayManager.StatusEndGame.lose, 0f);
		Assert.Equal(300, run.exp);
		Assert.Equal(250, run.gold);
		Assert.Equal(0, x2Exp.quantity);
	}

	// Job 28's error path: the server can't be reached: nothing is paid and "Try Again" sends the score again.
	[Fact]
	public void UnreachableServerHoldsTheResultUntilTryAgain()
	{
		LogIn();
		PcPlayerControler ship = LoadGamePlay();
		MonsterControler monster = FirstMonster();
		GamePlayManager.GetInstance().collectionInfo.gold = 50;
		string url = WebserviceHelper.Instance.serviceBaseURL;
		// The base URL now points at a port with nothing listening.
		WebserviceHelper.Instance.serviceBaseURL = "http://127.0.0.1:" + LoginTests.FreePort() + "/api";

		Hit(monster, ship);
		Assert.True(Engine.RunUntil(() => AlertPanel.instance.gameObject.activeSelf, 30f));
		Assert.Equal("Can't connect to server", AlertPanel.instance.txtMessage.text);
		// Three more seconds show that nothing is paid and no lose screen shows while the alert
		// waits.
		Engine.RunSeconds(3f);
		Assert.False(ScreenManager.GetInstance().loseScreen.gameObject.activeSelf);
		Assert.Equal(0, PlayerSetting.Instance.gold);

		// The URL is put back before "Try Again" (button 0) sends the score again.
		WebserviceHelper.Instance.serviceBaseURL = url;
		AlertPanel.instance.OnButtonClicked(0);
		Assert.True(Engine.RunUntil(() => PlayerSetting.Instance.gold == 50, 30f));
		Assert.True(ScreenManager.GetInstance().loseScreen.gameObject.activeSelf);
	}

	// Job 28 during job 27's result: the ship is hit while the boss's draw waits to go on to the next stage, the score
	// still on its way to the server: the run stays ended and no next stage starts.
	[Fact]
	public void ShipHitDuringTheBossResultEndsTheRun()
	{
		TempDataManager.Instance.loginResponse = new WSLoginResponse { token = "token" };
		LoginTests.PointAt(LoginTests.FreePort()); // no server there: the score doesn't get through
		PcPlayerControler ship = LoadGamePlay();
		MonsterControler monster = FirstMonster();
		GamePlayManager game = GamePlayManager.GetInstance();
		// The run is ended as a draw, and the result then waits for the next stage.
		game.SetUpEndGame(GamePlayManager.StatusEndGame.draw, 0f); // as a boss that leaves does

		Hit(monster, ship);
		// Two seconds, in which a draw would otherwise go on to the next stage.
		Engine.RunSeconds(2f);
		Assert.Equal(GamePlayManager.State.end, game.state);
		Assert.Equal(0, WaveManagerControler.GetInstance().IndexStage);
	}

	// Job 33: Escape shows the pause panel and stops time; Escape again resumes the run where it was.
	[Fact]
	public void EscapePausesTheRunAndEscapeResumesIt()
	{
		LoadGamePlay();
		// The key press is read on the next step.
		Input.PushKeyDown(KeyCode.Escape);
		Engine.Step();
		PauseController panel = PauseManager.Controller;
		Assert.True(panel.gameObject.activeInHierarchy);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(GamePlayManager.State.pause, GamePlayManager.GetInstance().state);
		long travel = GamePlayManager.GetInstance().collectionInfo.travelScore;
		// With time stopped, travel doesn't grow.
		Engine.RunSeconds(2f);
		Assert.Equal(travel, GamePlayManager.GetInstance().collectionInfo.travelScore);

		Input.PushKeyDown(KeyCode.Escape);
		Engine.RunFrames(3);
		// The panel is destroyed; Unity's == counts that as null.
		Assert.True(panel == null);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(GamePlayManager.State.play, GamePlayManager.GetInstance().state);
		Engine.RunSeconds(1f);
		Assert.True(GamePlayManager.GetInstance().collectionInfo.travelScore > travel);
	}

	// Job 33: the panel's sound and music buttons switch them off (the "off" face shown, the choice kept), the slider
	// sets the sensitivity in steps of 0.5, and Exit goes Home with time running again.
	[Fact]
	public void PausePanelSetsSoundMusicSensitivityAndExits()
	{
		LoadGamePlay();
		PauseManager.DoShow();
		PauseController panel = PauseManager.Controller;
		Assert.Equal("1.0", panel.TextSensitive.text);

		panel.OnClickButtonSoundOn();
		panel.OnClickButtonMusicOn();
		Assert.False(AudioManager.IsEnableSound);
		Assert.False(AudioManager.IsEnableMusic);
		Assert.False(panel.PanelButtonSound.GetChild(0).gameObject.activeSelf);
		Assert.True(panel.PanelButtonSound.GetChild(1).gameObject.activeSelf);
		Assert.True(panel.PanelButtonMusic.GetChild(1).gameObject.activeSelf);
		// 1.8 snaps to the nearest step of 0.5: 2.0.
		panel.SliderSensitive.value = 1.8f;
		panel.OnValueChanged();
		Assert.Equal(2f, PlayerSetting.Instance.sensitive);
		Assert.Equal("2.0", panel.TextSensitive.text);

		panel.OnClickButtonExit();
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Engine.RunUntil(() => HomeScreenController.Instance != null, 2f));
		Assert.True(GamePlayManager.GetInstance() == null);
		// The sound choice is kept in PlayerPrefs as 0.
		Assert.Equal(0, PlayerPrefs.GetInt("IsEnableSound", 1));
	}

	// PcPlayer02's first hit doesn't end the run: a second later the ship comes back in a blast that kills a monster
	// beside it; the second hit ends the run.
	[Fact]
	public void Ship02RevivesOnceInABlast()
	{
		PcPlayer02Controller ship = (PcPlayer02Controller)Fly(IDPlayer.pc02);
		// Waits for a row of five monsters on the screen.
		Assert.True(Engine.RunUntil(() => Monsters().Length == 5 && Monsters()[0].transform.position.y < 9f));
		MonsterControler[] row = Monsters();
		Hit(row[0], ship);
		Assert.False(ship.CanRevive);
		Assert.Equal(GamePlayManager.State.play, GamePlayManager.GetInstance().state);
		// The ship comes back a second after the hit.
		Engine.RunSeconds(1.1f);
		// The monster's tween is cancelled so that it stays where it is put.
		LeanTween.cancel(row[1].gameObject);
		// Three units beside the ship, within the blast.
		row[1].transform.position = ship.transform.position + new Vector3(3f, 0f, 0f);
		Engine.RunFrames(2);
		Assert.False(row[1].gameObject.activeSelf);

		Hit(row[2], ship);
		Assert.Equal(GamePlayManager.State.end, GamePlayManager.GetInstance().state);
	}

	// PcPlayer06 summons its four spirits one by one to free places above it; each fires its element's bullets for its
	// time (the spirit life ability's 4 s), then goes back below the screen.
	[Fact]
	public void Ship06SummonsSpiritsThatFireThenLeave()
	{
		PcPlayer06Controller ship = (PcPlayer06Controller)Fly(IDPlayer.pc06);
		ElementalSpiritController[] spirits = Object.FindObjectsOfType<ElementalSpiritController>();
		Assert.Equal(4, spirits.Length);
		ElementalSpiritController spirit = null;
		// The first spirit to start firing.
		Assert.True(Engine.RunUntil(() => (spirit = spirits.FirstOrDefault(s => s.CurrentState == ElementalSpiritController.State.fire)) != null, 5f));
		Vector3 place = spirit.transform.position;
		// It stands on one of the points of the ship's spirit pattern.
		Assert.Contains(ship.partternOfSpirit.transform.GetComponentsInChildren<Transform>(), t => (t.position - place).magnitude < 0.01f);
		BulletInfo.Element element = spirit.guncontroler[0].elementOfBullet;
		// Within a second, a bullet of that spirit's element is in flight.
		Assert.True(Engine.RunUntil(() => Object.FindObjectsOfType<BulletInfo>().Any(b => b.element == element), 1f));
		Assert.True(Engine.RunUntil(() => spirit.CurrentState == ElementalSpiritController.State.none, 5f));
		// Back below the screen, under y = −9.
		Assert.True(spirit.transform.position.y < -9f);
	}
}
