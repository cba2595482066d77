using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ItemTests : RunTest
{
	// Job 29: a dropped gold item is collected by the ship (not before it can be collected): gold up, item gone;
	// a double-score item turns double score on for its time.
	[Fact]
	public void ShipCollectsDroppedGoldAndPowerUps()
	{
		GamePlayManager game = LoadGamePlay();
		ShipPrefab().timeUseDoubleScore = 1f;
		Engine.RunSeconds(1f);
		PcPlayerControler ship = PcPlayerManager.GetInstance().GetControlerOfPlayer();
		ItemControler gold = Drop(ItemControler.ItemID.gold01, 25);
		Collect(ship, gold);
		Assert.Equal(0, game.collectionInfo.gold); // not yet collectable
		Engine.Step();
		Collect(ship, gold);
		Assert.Equal(25, game.collectionInfo.gold);
		Assert.False(gold.gameObject.activeSelf);

		ItemControler doubleScore = Drop(ItemControler.ItemID.itemDoubleScore, 0);
		Engine.Step();
		Collect(ship, doubleScore);
		Assert.True(ship.isUsingDoubleScore);
		Engine.RunSeconds(1.1f);
		Assert.False(ship.isUsingDoubleScore);
	}

	// Job 29: the power shot button swaps in the super bullet for the power shot's time and uses one from the stock;
	// the slow wave button slows the wave by the ship's slow percent, once a run.
	[Fact]
	public void PowerShotAndSlowWaveButtonsUseTheirStock()
	{
		PlayerSetting.Instance.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.powerShot).quantity = 2;
		PlayerSetting.Instance.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.slowWave).quantity = 2;
		GamePlayManager game = LoadGamePlay();
		PcPlayerControler shipPrefab = ShipPrefab();
		shipPrefab.maxPowerShotItemCanUse = 3;
		shipPrefab.timeUsePowerShot = 1f;
		shipPrefab.speedSlowWave = 40f;
		SuperBulletInfo superBullet = shipPrefab.gun.GetComponent<GunControler>().superBullet;
		superBullet.sprite = Resources.Load<BulletControler>("SuperBullet").gameObject;
		superBullet.damage = 50f;
		Engine.RunSeconds(1f);
		game.waveManagerInfo.speedOfWaveInfo.CheckToUpSpeed(); // two waves have passed: the wave is faster
		game.waveManagerInfo.speedOfWaveInfo.CheckToUpSpeed();
		ConsumableItemManager items = ConsumableItemManager.Instance;
		PcPlayerControler ship = PcPlayerManager.GetInstance().GetControlerOfPlayer();

		items.UsePowerShot();
		Assert.True(ship.isUsingPowerShot);
		Assert.Equal(1, PlayerSetting.Instance.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.powerShot).quantity);
		Assert.Equal("1", items.btn_PowerShot.GetComponent<Btn_PowerShotController>().txt_CountItem.GetComponent<Text>().text);
		Engine.RunSeconds(0.3f);
		Assert.Equal(50f, ShipBullet().GetComponent<BulletInfo>().damageBasic);
		Engine.RunSeconds(1f);
		Assert.False(ship.isUsingPowerShot);
		Assert.Equal(10f, ShipBullet().GetComponent<BulletInfo>().damageBasic);

		float speed = game.waveManagerInfo.speedOfWave;
		Assert.True(speed > 9f);
		items.UseSlowWave();
		Assert.Equal(9f + (speed - 9f) * 0.6f, game.waveManagerInfo.speedOfWave, 3);
		Assert.False(items.btn_SlowWave.GetComponent<Button>().interactable);
		items.UseSlowWave();
		Assert.Equal(1, PlayerSetting.Instance.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.slowWave).quantity);
	}

	// Job 29: the super hyper dash button (shown at the start when in stock) speeds the wave up to the dash speed
	// with the ship out of harm's way; after the ship's number of waves it ends and the wave speed is back.
	[Fact]
	public void SuperHyperDashSpeedsUpAndProtectsForItsWaves()
	{
		PlayerSetting.Instance.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.superHyperDash).quantity = 1;
		GamePlayManager game = LoadGamePlay();
		ShipPrefab().timeUseSuperHyperDash = 2;
		Engine.RunSeconds(1f);
		ConsumableItemManager items = ConsumableItemManager.Instance;
		PcPlayerControler ship = PcPlayerManager.GetInstance().GetControlerOfPlayer();

		Assert.True(items.btn_SuperHyperDash.activeSelf);
		items.UseSuperHyperDash();
		Assert.False(items.btn_SuperHyperDash.activeSelf);
		Assert.Equal(0, PlayerSetting.Instance.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.superHyperDash).quantity);
		Assert.Equal(game.waveManagerInfo.speedWhenUseSpeedUp, game.waveManagerInfo.speedOfWave);
		ship.SetUpHit();
		Assert.Equal(PcPlayerControler.State.fly, ship.CurrentState);

		ship.AddCountTimeUseSuperHyperDash(); // as each new wave does
		Engine.RunFrames(2);
		Assert.True(ship.isUsingSuperHyperDash);
		ship.AddCountTimeUseSuperHyperDash();
		Engine.RunFrames(2);
		Assert.False(ship.isUsingSuperHyperDash);
		Assert.Equal(9f, game.waveManagerInfo.speedOfWave);
	}

	// Job 29: hit with a final dash in stock, the game stops and offers it; used, the ship flies on for the final
	// dash's time and then dies: the run ends.
	[Fact]
	public void FinalDashIsOfferedOnAHitAndEndsTheRunWhenOver()
	{
		PlayerSetting.Instance.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.finalDash).quantity = 1;
		LoadGamePlay();
		ShipPrefab().timeUseFinalDash = 2f;
		Engine.RunSeconds(1f);
		ConsumableItemManager items = ConsumableItemManager.Instance;
		PcPlayerControler ship = PcPlayerManager.GetInstance().GetControlerOfPlayer();

		ship.SetUpHit();
		Engine.RunSeconds(0.2f);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(items.btn_FinalDash.activeSelf);
		items.UseFinalDash();
		Assert.Equal(1f, Time.timeScale);
		Assert.False(items.btn_FinalDash.activeSelf);
		Assert.True(ship.isUsingFinalDash);
		Assert.Equal(0, PlayerSetting.Instance.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.finalDash).quantity);
		ship.SetUpHit();
		Assert.Equal(PcPlayerControler.State.fly, ship.CurrentState);
		Engine.RunSeconds(2.1f);
		Assert.Equal(PcPlayerControler.State.die, ship.CurrentState);
		Assert.Equal(GamePlayManager.State.end, GamePlayManager.GetInstance().state);
	}

	// An item prefab (its collider tagged Item) dropped at the ship by the item manager, as a dying monster drops it.
	static ItemControler Drop(ItemControler.ItemID id, int goldBonus)
	{
		ItemControler prefab = Resources.Load<ItemControler>("Items/" + id);
		prefab.id = id;
		prefab.goldBonus = goldBonus;
		GameObject collider = new GameObject("Collider");
		collider.transform.SetParent(prefab.transform, false);
		collider.tag = "Item";
		collider.AddComponent<Collider2D>();
		ItemManager.GetInstance().CreateItem(new[] { new ItemTypeDrop { item = prefab.gameObject, tyLeXuatHien = 1f } }, PcPlayerManager.GetInstance().GetPlayer().transform.position);
		Transform items = ItemManager.GetInstance().transform;
		return items.GetChild(items.childCount - 1).GetComponent<ItemControler>();
	}

	// What the physics engine would do when the item's collider enters the ship's trigger.
	static void Collect(PcPlayerControler ship, ItemControler item)
	{
		Hit(ship, item.transform.FindChild("Collider").gameObject);
	}
}
