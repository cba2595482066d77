using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests : RunTest
{
	// Job 27: the first stage's boss is announced, comes in and starts the clock, attacks (its animation events fire
	// its guns); the ship's bullets shoot it down 20 s into the fight: its points with the "SS" rating bonus (+40%),
	// shown by the boss result (its SS mark) and the win screen; then the next stage starts with monster waves again.
	[Fact]
	public void BossComesAttacksAndIsShotDownWithTheRatingOfItsFightTimeThenNextStage()
	{
		PlayerSetting.Instance.GetCurrentPcInfo().lvBullet = 20; // 200 damage: one hit shoots the level-20 boss down
		GamePlayManager game = LoadGamePlay(0);
		Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<BossWarningController>() != null));
		Assert.Equal("Level 20", Object.FindObjectOfType<BossWarningController>().TextBossLevel.text);
		Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<Boss00Controler>() != null));
		Boss00Controler boss = Object.FindObjectOfType<Boss00Controler>();
		GameObject ship = ShipAside();
		Assert.True(Engine.RunUntil(() => game.killBossInfo.timeStartKillBoss > 0f));
		Assert.True(Engine.RunUntil(() => EnemyBullets() > 0));
		// 200 hp against the 200 damage set above: one hit is enough.
		Assert.Equal(200f, boss.GetInfo().hp);

		// Runs on to 20.5 s after the fight clock started, so the kill lands just past 20 s, which
		// still gets the "SS" rating.
		Engine.RunSeconds(20.5f - (Time.time - game.killBossInfo.timeStartKillBoss));
		ship.transform.position = new Vector3(1f, -6f, 0f); // under the boss, between its mini monsters' lanes
		// Up to 2 s for a bullet to reach the boss.
		Assert.True(Engine.RunUntil(() => game.killBossInfo.totalScoreKillBoss > 0f, 2f));
		Assert.Equal(1, game.killBossInfo.rate);
		// The boss's 1000 points plus 40% for "SS": 1000 + 400 = 1400.
		Assert.Equal(1000 + 400, game.collectionInfo.killingScore);
		Engine.RunSeconds(2.1f);
		BossResultController result = BossResultManager.Instance.Controller;
		Assert.True(result.gameObject.activeSelf);
		// One mark per rating, in child order; rating 1 shows the second.
		Assert.Equal(new[] { false, true, false, false, false, false }, ActiveRanks(result));
		Assert.Equal(StaticObj.convertMoneyToLocalLocale(1400), result.TextScore.text);
		// The fight time shows as whole seconds: the cast drops the fraction.
		Assert.Equal((int)game.killBossInfo.timeKillBoss + "s (SS)", result.TextFightTime.text);
		Assert.Equal("Total: 1400", ScreenManager.GetInstance().winScreen.tfTotalScore.GetComponent<UnityEngine.UI.Text>().text);
		Assert.False(boss.gameObject.activeSelf);

		// Five seconds cover the win screen and the start of the next stage.
		Engine.RunSeconds(5f);
		Assert.Equal(1, WaveManagerControler.GetInstance().IndexStage);
		Assert.False(ScreenManager.GetInstance().winScreen.gameObject.activeSelf);
		Assert.Equal(MonsterManagerControler.State.createWave, MonsterManagerControler.GetInstance().GetState());
	}

	// Job 27: a boss that is never hit leaves the screen at the end of its attack plan: a draw, "missed", no points,
	// one more time the first boss got away; then the next stage.
	[Fact]
	public void BossThatLeavesIsADrawThenNextStage()
	{
		GamePlayManager game = LoadGamePlay(0);
		Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<Boss00Controler>() != null));
		ShipAside();
		// Up to 60 s for the boss to go through its plan, leave and let the next stage start.
		Assert.True(Engine.RunUntil(() => WaveManagerControler.GetInstance().IndexStage == 1, 60f));
		Assert.True(BossResultManager.Instance.Controller.gameObject.activeSelf);
		Assert.Equal(0, game.collectionInfo.killingScore);
		Assert.Equal(1, PlayerSetting.Instance.achievementValueDetail.countTimeCantKillFirstBoss);
		Assert.Equal(GamePlayManager.State.play, game.state);
		Assert.Null(Object.FindObjectOfType<Boss00Controler>());
	}

	// Companions: the second stage's boss comes with three mini meteors circling it; when it gathers energy (its
	// "ChargeAndFire" clip calls GetEnergy, then ShotSpreadAll) they burst into rings of bullets.
	[Fact]
	public void Boss01sMiniMeteorsCircleItThenBurstIntoBullets()
	{
		LoadGamePlay(0);
		// One step starts the run before the stage is changed.
		Engine.Step();
		// Stage indices start at 0: 1 is the second stage.
		WaveManagerControler.GetInstance().IndexStage = 1;
		Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<Boss01Controller>() != null));
		ShipAside();
		Boss01Controller boss = Object.FindObjectOfType<Boss01Controller>();
		MiniMeteorController[] meteors = Object.FindObjectsOfType<MiniMeteorController>();
		Assert.Equal(3, meteors.Length);
		Engine.RunSeconds(3f);
		// After 3 s each meteor circles about 4 units from the boss.
		Assert.All(meteors, m => Assert.InRange(Vector3.Distance(m.transform.position, boss.transform.position), 3.9f, 4.1f));

		Assert.True(Engine.RunUntil(() => meteors.All(m => !m.gameObject.activeSelf), 20f));
		// Each of the three meteors gives at least 8 bullets: 3 × 8 = 24.
		Assert.True(EnemyBullets() >= 3 * 8);
		Assert.True(boss.gameObject.activeSelf);
	}

	// Jobs 27 and 30: a rare drone's missile that reaches the boss hurts it and goes (the boss shows the hit where the
	// missile's body says).
	[Fact]
	public void DroneMissileHitsTheBoss()
	{
		EquipPet(NameOfPet.pet005, 1, true);
		GamePlayManager game = LoadGamePlay(0);
		Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<Boss00Controler>() != null));
		Boss00Controler boss = Object.FindObjectOfType<Boss00Controler>();
		ShipAside();
		Assert.True(Engine.RunUntil(() => game.killBossInfo.timeStartKillBoss > 0f && Object.FindObjectOfType<MissileControler>() != null));
		MissileControler missile = Object.FindObjectOfType<MissileControler>();
		float hp = boss.GetInfo().hp;

		// The hit is made directly instead of waiting for the missile to fly there.
		Hit(boss, missile);
		Assert.True(boss.GetInfo().hp < hp);
		Assert.False(missile.gameObject.activeSelf);
	}

	// Companions: the third stage's boss comes with two bombs (80 hp); once in place, one is shot down by the ship's
	// bullet: it goes, for its points.
	[Fact]
	public void Boss02sBombIsShotDownForItsPoints()
	{
		PlayerSetting.Instance.GetCurrentPcInfo().lvBullet = 20; // 200 damage
		GamePlayManager game = LoadGamePlay(0);
		Engine.Step();
		WaveManagerControler.GetInstance().IndexStage = 2;
		Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<BombController>() != null));
		ShipAside();
		BombController bomb = Object.FindObjectOfType<BombController>();
		// in place: down to 2 above the screen's middle
		Assert.True(Engine.RunUntil(() => bomb.transform.position.y < Camera.main.transform.position.y + 2.01f && !LeanTween.isTweening(bomb.gameObject)));
		long score = game.collectionInfo.killingScore;

		Hit(bomb, ShipBullet());
		Assert.False(bomb.gameObject.activeSelf);
		// The score grows by exactly the bomb's bonus.
		Assert.Equal(score + bomb.scoreBonus, game.collectionInfo.killingScore);
	}

	// Job 35: the warning shows the boss's name and level, then goes away once its animations are over.
	[Fact]
	public void BossWarningShowsNameAndLevelThenHides()
	{
		LoadGamePlay();

		BossWarningManager.Show("Boss02", 60, "fire");
		BossWarningController panel = BossWarningManager.Controller;
		Assert.True(panel.gameObject.activeSelf);
		Assert.Equal("Boss02", panel.TextBossName.text);
		Assert.Equal("Level 60", panel.TextBossLevel.text);

		// At 1.4 s the warning is still up; by 1.6 s it is gone.
		Engine.RunSeconds(1.4f);
		Assert.True(panel.gameObject.activeSelf);
		Engine.RunSeconds(0.2f);
		Assert.False(panel.gameObject.activeSelf);
	}

	// Job 35: the result shows the rating's mark (out-of-range ratings: the last mark) and the scores; a missed boss
	// shows the panel again.
	[Fact]
	public void BossResultShowsRatingAndScoresOrMissed()
	{
		LoadGamePlay();

		// Rating 1 shows the second mark, as after the fight above.
		BossResultManager.DoShowRating(1, 12500, "25s (SS)", "10,000", "2,000(+20%)", "500(+5%)");
		BossResultController panel = BossResultManager.Instance.Controller;
		Assert.True(panel.gameObject.activeSelf);
		Assert.Equal(new[] { false, true, false, false, false, false }, ActiveRanks(panel));
		Assert.Equal(StaticObj.convertMoneyToLocalLocale(12500), panel.TextScore.text);
		Assert.Equal("25s (SS)", panel.TextFightTime.text);
		Assert.Equal("2,000(+20%)", panel.TextRatingBonus.text);

		// Rating 60 is past the six marks: the last one shows.
		BossResultManager.DoShowRating(60, 100, "300s (A)", "100", "0(+0%)", "0(+0%)");
		Assert.Equal(new[] { false, false, false, false, false, true }, ActiveRanks(panel));

		// The earlier showing's animation is ended first, so "missed" opens the panel again.
		panel.OnFinishAnimation();
		BossResultManager.DoShowMissed();
		Assert.True(panel.gameObject.activeSelf);
	}

	// Job 27, Bosses 04-07: the sixth stage's boss goes through its whole attack plan, its centre spread and its
	// bullets that fan out and go for the ship each handing on to the next attack; never hit, it leaves: a draw, then
	// the next stage.
	[Fact]
	public void Boss05GoesThroughItsWholePlanThenLeaves()
	{
		GamePlayManager game = LoadGamePlay(0);
		Engine.Step();
		WaveManagerControler.GetInstance().IndexStage = 5;
		Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<Boss05Controller>() != null));
		ShipAside();
		Boss05AttackController plan = Object.FindObjectOfType<Boss05Controller>().attackControler;
		// The plan's states come in this order: the spread that goes for the ship, then the spread
		// on the left, then the boss leaves.
		Assert.True(Engine.RunUntil(() => plan.currentState == Boss05AttackController.State.shotSpreadAndPursue, 60f));
		Assert.True(Engine.RunUntil(() => plan.currentState == Boss05AttackController.State.shotSpreadOnLeft, 10f));
		Assert.True(Engine.RunUntil(() => WaveManagerControler.GetInstance().IndexStage == 6, 60f));
		Assert.Equal(0, game.collectionInfo.killingScore);
	}

	// The ship, moved to the side out of the boss's and its companions' way (and kept from being shot down meanwhile).
	static GameObject ShipAside()
	{
		// Kept immortal so that stray bullets don't end the run during the test.
		PcPlayerManager.GetInstance().GetControlerOfPlayer().isImmortal = true;
		GameObject ship = PcPlayerManager.GetInstance().GetPlayer();
		// x = 5.2, at the side of the screen.
		ship.transform.position = new Vector3(5.2f, -6f, 0f);
		return ship;
	}

	// The enemies' bullets in flight.
	static int EnemyBullets()
	{
		// Ship and enemy bullets share BulletControler; only the tag on the body tells them apart.
		return Object.FindObjectsOfType<BulletControler>().Count(b => b.body.CompareTag("BulletOfEnemy"));
	}

	static bool[] ActiveRanks(BossResultController panel)
	{
		// One flag per child of GroupRanks, in child order.
		var active = new bool[panel.GroupRanks.childCount];
		for (int i = 0; i < active.Length; i++) active[i] = panel.GroupRanks.GetChild(i).gameObject.activeSelf;
		return active;
	}
}
