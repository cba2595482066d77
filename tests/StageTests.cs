using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests : RunTest
{
	// Job 31: a meteor comes down to just above the screen, its warning shows where it will fall, then it falls
	// through the screen; the ship's bullet does not break it, a bullet that can destroy meteors does.
	[Fact]
	public void MeteorWarnsFallsAndBreaks()
	{
		LoadGamePlay(10); // meteors come in all but a stage's last three waves
		MeteorManagerControler manager = MeteorManagerControler.GetInstance();
		// Only the first pattern is kept.
		manager.meteorPatterns = manager.meteorPatterns.Take(1).ToArray(); // the one that falls where the ship is
		Engine.RunSeconds(1f);
		PcPlayerManager.GetInstance().GetPlayer().transform.position = new Vector3(5.23f, -6f, 0f); // beside the waves
		// Up to 12 s for the first meteor wave to appear.
		Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<MeteorControler>() != null, 12f));
		MeteorControler meteor = Object.FindObjectOfType<MeteorControler>();
		Assert.True(Engine.RunUntil(() => meteor.alertNotice.activeSelf));
		Assert.Equal(11.6f, meteor.transform.position.y, 1); // just above the screen
		// The warning sits at the meteor's x, on the screen's middle line.
		Assert.Equal(new Vector3(meteor.transform.position.x, 0f, 0f), meteor.alertNotice.transform.position);
		Assert.True(Engine.RunUntil(() => !meteor.alertNotice.activeSelf));
		Assert.True(Engine.RunUntil(() => meteor.transform.position.y < 0f));

		Hit(meteor, BulletAbove(meteor));
		// An ordinary bullet leaves the meteor whole.
		Assert.True(meteor.gameObject.activeSelf);
		BulletControler bullet = BulletAbove(meteor);
		bullet.GetComponent<BulletInfo>().canDestroyMeteor = true;
		Hit(meteor, bullet);
		Assert.False(meteor.gameObject.activeSelf);
		Assert.Equal(1, PlayerSetting.Instance.achievementValueDetail.countMeteorDestroyed);
	}

	// Job 32: the travel score grows with the distance flown at the wave's speed; the next stage counts the stage,
	// starts the monster and meteor waves again, speeds the wave up, makes super meteor waves likelier and turns the
	// background to another look; the third stage to an advanced one.
	[Fact]
	public void TravelScoreAndNextStage()
	{
		GamePlayManager game = LoadGamePlay();
		Engine.RunSeconds(3f);
		// 9 units a second for 3 s is 27. 26 allows for frame timing.
		Assert.InRange(game.collectionInfo.travelScore, 26, 27); // 9 units a second for 3 s
		Transform background = BackgroundController.Instance.transform;
		Sprite look = background.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sprite;

		WaveManagerControler waves = WaveManagerControler.GetInstance();
		// The next stage is set up after the waves have stopped.
		waves.StopAllWave(); // as the boss fight's end does
		float speed = game.waveManagerInfo.speedOfWave;
		waves.InitNextStage();
		Assert.Equal(1, waves.IndexStage);
		Assert.Equal(MonsterManagerControler.State.createWave, MonsterManagerControler.GetInstance().GetState());
		Assert.Equal(MeteorManagerControler.State.createWave, MeteorManagerControler.GetInstance().GetState());
		// Each stage adds 0.2 to the wave speed.
		Assert.Equal(speed + 0.2f, game.waveManagerInfo.speedOfWave, 3);
		Assert.Equal(5f, game.meteorManagerInfo.rateAppearSuperMeteorWaveInfo.rateAppear);
		Engine.RunSeconds(8f);
		// Every piece of every background child has to show the same sprite.
		Sprite[] looks = Children(background).SelectMany(Children).Select(piece => piece.GetComponent<SpriteRenderer>().sprite).Distinct().ToArray();
		Assert.Single(looks);
		// It must differ from the first stage's look.
		Assert.NotSame(look, looks[0]);

		waves.StopAllWave();
		waves.InitNextStage();
		Engine.RunSeconds(8f);
		looks = Children(background).SelectMany(Children).Select(piece => piece.GetComponent<SpriteRenderer>().sprite).Distinct().ToArray();
		Assert.Single(looks);
		// From the third stage on, the look comes from the advanced list.
		Assert.Contains(looks[0], BackgroundController.Instance.listBgAdvance.Select(style => style.sprite));
	}

	// Wave speed: each step adds delta/limit, the limit grows by one every limit steps; the slow item keeps only a
	// percent of the speed gained and starts the steps over.
	[Fact]
	public void WaveSpeedRisesInStepsAndSlowsByPercent()
	{
		var info = new SpeedOfWaveInfomation { speed = 9f, limitStepToUpSpeed = 5, deltaSpeed = 1f };
		info.Init();
		// Limit 5 and delta 1 give +0.2 a step, so 5 steps take 9 to 10.
		for (int i = 0; i < 5; i++) info.CheckToUpSpeed();
		Assert.Equal(10f, info.speed, 3);
		// The limit is now 6, so 6 steps of 1/6 take 10 to 11.
		for (int i = 0; i < 6; i++) info.CheckToUpSpeed();
		Assert.Equal(11f, info.speed, 3);

		// 50% keeps half of the 2 gained over 9, which gives 10.
		info.SetSpeedWhenUseSlowItem(50f);
		Assert.Equal(10f, info.speed, 3);
		// The steps start over at limit 5: +0.2 × 5 takes 10 to 11.
		for (int i = 0; i < 5; i++) info.CheckToUpSpeed();
		Assert.Equal(11f, info.speed, 3);
	}

	// One of the ship's bullets that has flown past the meteor: not touching it, nor on the last physics step.
	static BulletControler BulletAbove(MeteorControler meteor)
	{
		// 3 units above the meteor's centre keeps the bullet clear of it.
		return Object.FindObjectsOfType<BulletControler>().Where(b => b.transform.position.y > meteor.transform.position.y + 3f).OrderBy(b => b.transform.position.y).First();
	}

	static Transform[] Children(Transform parent)
	{
		return Enumerable.Range(0, parent.childCount).Select(parent.GetChild).ToArray();
	}
}
