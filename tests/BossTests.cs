using UnityEngine;
using Xunit;

public class BossTests : RunTest
{
	// Job 27: the first stage's boss is announced, comes in and starts the clock; killed 20 s later it gives its
	// points with the "SS" rating bonus (+40%), shown by the boss result and the win screen; then the next stage
	// starts with monster waves again.
	[Fact]
	public void BossKilledWinsWithTheRatingOfTheFightTimeThenNextStage()
	{
		PlayerSetting.Instance.GetCurrentPcInfo().lvBullet = 20; // 200 damage: one shot kills the level-20 boss
		GamePlayManager game = LoadGamePlay(0);
		BossPrefab(60f);
		Ranks("SSS", "SS", "S", "A", "B", "C");
		Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<BossWarningController>() != null));
		Assert.Equal("Level 20", Object.FindObjectOfType<BossWarningController>().TextBossLevel.text);
		Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<Boss00Controler>() != null));
		Boss00Controler boss = Object.FindObjectOfType<Boss00Controler>();
		Engine.RunSeconds(1f + 20.5f); // its way in, then the fight

		boss.SetUpHit(ShipBullet().body.GetComponent<Collider2D>()); // what its collider would pass on
		Assert.Equal(1, game.killBossInfo.rate);
		Assert.Equal(1000 + 400, game.collectionInfo.killingScore);
		Engine.RunSeconds(2.1f);
		BossResultController result = BossResultManager.Instance.Controller;
		Assert.True(result.gameObject.activeSelf);
		Assert.Equal(StaticObj.convertMoneyToLocalLocale(1400), result.TextScore.text);
		Assert.Equal("20s (SS)", result.TextFightTime.text);
		Assert.Equal("Total: 1400", ScreenManager.GetInstance().winScreen.tfTotalScore.GetComponent<UnityEngine.UI.Text>().text);
		Assert.False(boss.gameObject.activeSelf);

		Engine.RunSeconds(5f);
		Assert.Equal(1, WaveManagerControler.GetInstance().IndexStage);
		Assert.False(ScreenManager.GetInstance().winScreen.gameObject.activeSelf);
		Assert.Equal(MonsterManagerControler.State.createWave, MonsterManagerControler.GetInstance().GetState());
	}

	// Job 27: a boss that leaves the screen is a draw: "missed", no points, one more time the first boss got away;
	// then the next stage.
	[Fact]
	public void BossThatLeavesIsADrawThenNextStage()
	{
		GamePlayManager game = LoadGamePlay(0);
		BossPrefab(0.5f);
		Assert.True(Engine.RunUntil(() => WaveManagerControler.GetInstance().IndexStage == 1, 20f));
		Assert.True(BossResultManager.Instance.Controller.gameObject.activeSelf);
		Assert.Equal(0, game.collectionInfo.killingScore);
		Assert.Equal(1, PlayerSetting.Instance.achievementValueDetail.countTimeCantKillFirstBoss);
		Assert.Equal(GamePlayManager.State.play, game.state);
		Assert.Null(Object.FindObjectOfType<Boss00Controler>());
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
		new GameObject("Canvas").AddComponent<Canvas>();
		Ranks("SSS", "SS", "S", "A");

		BossResultManager.DoShowRating(1, 12500, "25s (SS)", "10,000", "2,000(+20%)", "500(+5%)");
		BossResultController panel = BossResultManager.Instance.Controller;
		Assert.True(panel.gameObject.activeSelf);
		Assert.Equal(new[] { false, true, false, false }, ActiveRanks(panel));
		Assert.Equal(StaticObj.convertMoneyToLocalLocale(12500), panel.TextScore.text);
		Assert.Equal("25s (SS)", panel.TextFightTime.text);
		Assert.Equal("2,000(+20%)", panel.TextRatingBonus.text);

		BossResultManager.DoShowRating(60, 100, "300s (A)", "100", "0(+0%)", "0(+0%)");
		Assert.Equal(new[] { false, false, false, true }, ActiveRanks(panel));

		panel.OnFinishAnimation();
		BossResultManager.DoShowMissed();
		Assert.True(panel.gameObject.activeSelf);
	}

	// What the scene's first boss prefab holds: its points, its guns' bullet, its attack plan (come in, then leave
	// after a while); the ship's bullet has the place where hits show.
	static void BossPrefab(float timeBeforeLeaving)
	{
		Boss00Controler boss = BossManagerControler.GetInstance().bossPrefabs[0].GetComponent<Boss00Controler>();
		GameObject bullet = Resources.Load<BulletControler>("BossBullet").gameObject;
		foreach (GunControler gun in new[] { boss.gunOnLeftControler, boss.gunOnRightControler, boss.gunOnMiddleControler })
			gun.bulletType = new[] { new BulletType { damage = 1f, bulletElementSprite = new ElementSprite { normal = bullet } } };
		boss.scoreBonus = 1000;
		boss.speedToLeft = 10f;
		boss.hpBarPrefab = null;
		boss.attackControler.controller = boss;
		boss.attackControler.actions = new[] {
			new Boss00Action { state = Boss00AttackControler.State.intro, timeDelayToNextAction = timeBeforeLeaving },
			new Boss00Action { state = Boss00AttackControler.State.leave } };
		GameObject place = new GameObject("PosOfEffectHit");
		GunControler shipGun = ShipPrefab().gun.GetComponent<GunControler>();
		place.transform.SetParent(shipGun.bulletType[0].bulletElementSprite.normal.GetComponent<BulletControler>().body.transform, false);
	}

	// The boss result prefab's marks, one for each rating.
	static void Ranks(params string[] names)
	{
		Transform ranks = Resources.Load<BossResultController>("Prefabs/BossResult/PanelBossResult").GroupRanks;
		foreach (string rank in names) new GameObject(rank).transform.SetParent(ranks, false);
	}

	static bool[] ActiveRanks(BossResultController panel)
	{
		var active = new bool[panel.GroupRanks.childCount];
		for (int i = 0; i < active.Length; i++) active[i] = panel.GroupRanks.GetChild(i).gameObject.activeSelf;
		return active;
	}
}
