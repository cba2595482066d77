using UnityEngine;
using Xunit;

public class StageTests : RunTest
{
	// Job 31: a meteor comes down to just above the screen, its warning shows where it will fall, then it falls
	// through the screen; the ship's bullet does not break it, a bullet that can destroy meteors does.
	[Fact]
	public void MeteorWarnsFallsAndBreaks()
	{
		GamePlayManager game = LoadGamePlay();
		game.meteorManagerInfo.minTimeDelayToSpawnMeteor = game.meteorManagerInfo.maxTimeDelayToSpawnMeteor = 1f;
		game.meteorManagerInfo.timeToMeteorActive = 1f;
		MeteorManagerControler manager = MeteorManagerControler.GetInstance();
		manager.meteorPrefab = Resources.Load<MeteorControler>("Meteors/Meteor").gameObject;
		manager.meteorPrefab.tag = "Meteor";
		GameObject pattern = Resources.Load<GameObject>("Meteors/Pattern");
		GameObject slot = new GameObject("Slot");
		slot.transform.SetParent(pattern.transform, false);
		slot.transform.localPosition = new Vector3(1.5f, 0f, 0f);
		slot.AddComponent<MeteorPlaceHolder>();
		manager.meteorPatterns = new[] { new MeteorPatterns { pattern = pattern, rateAppearInfo = new RateAppearInfo { rateAppear = 1f } } };

		Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<MeteorControler>() != null));
		MeteorControler meteor = Object.FindObjectOfType<MeteorControler>();
		Assert.True(Engine.RunUntil(() => meteor.alertNotice.activeSelf));
		Assert.Equal(11.6f, meteor.transform.position.y, 1); // just above the screen
		Assert.Equal(new Vector3(1.5f, 0f, 0f), meteor.alertNotice.transform.position);
		Assert.True(Engine.RunUntil(() => !meteor.alertNotice.activeSelf));
		Assert.True(Engine.RunUntil(() => meteor.transform.position.y < 0f));

		BulletControler bullet = ShipBullet();
		Hit(meteor, bullet.body);
		Assert.True(meteor.gameObject.activeSelf);
		bullet.GetComponent<BulletInfo>().canDestroyMeteor = true;
		Hit(meteor, bullet.body);
		Assert.False(meteor.gameObject.activeSelf);
		Assert.Equal(1, PlayerSetting.Instance.achievementValueDetail.countMeteorDestroyed);
	}

	// Job 32: the travel score grows with the distance flown at the wave's speed; the next stage counts the stage,
	// starts the monster and meteor waves again, speeds the wave up and makes super meteor waves likelier.
	[Fact]
	public void TravelScoreAndNextStage()
	{
		GamePlayManager game = LoadGamePlay();
		game.meteorManagerInfo.rateAppearSuperMeteorWaveInfo = new RateAppearInfo { dRate = 5f, rateMax = 50f };
		Engine.RunSeconds(3f);
		Assert.InRange(game.collectionInfo.travelScore, 26, 27); // 9 units a second for 3 s

		WaveManagerControler waves = WaveManagerControler.GetInstance();
		waves.StopAllWave(); // as the boss fight's end does
		float speed = game.waveManagerInfo.speedOfWave;
		waves.InitNextStage();
		Assert.Equal(1, waves.IndexStage);
		Assert.Equal(MonsterManagerControler.State.createWave, MonsterManagerControler.GetInstance().GetState());
		Assert.Equal(MeteorManagerControler.State.createWave, MeteorManagerControler.GetInstance().GetState());
		Assert.Equal(speed + 0.2f, game.waveManagerInfo.speedOfWave, 3);
		Assert.Equal(5f, game.meteorManagerInfo.rateAppearSuperMeteorWaveInfo.rateAppear);
	}

	// Wave speed: each step adds delta/limit, the limit grows by one every limit steps; the slow item keeps only a
	// percent of the speed gained and starts the steps over.
	[Fact]
	public void WaveSpeedRisesInStepsAndSlowsByPercent()
	{
		var info = new SpeedOfWaveInfomation { speed = 9f, limitStepToUpSpeed = 5, deltaSpeed = 1f };
		info.Init();
		for (int i = 0; i < 5; i++) info.CheckToUpSpeed();
		Assert.Equal(10f, info.speed, 3);
		for (int i = 0; i < 6; i++) info.CheckToUpSpeed();
		Assert.Equal(11f, info.speed, 3);

		info.SetSpeedWhenUseSlowItem(50f);
		Assert.Equal(10f, info.speed, 3);
		for (int i = 0; i < 5; i++) info.CheckToUpSpeed();
		Assert.Equal(11f, info.speed, 3);
	}
}
