using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ItemTests : RunTest
{
	// Job 29: items that a monster drops (as its death drops them, above the ship) fall; the ship collects a mineral
	// (its gold added, the item gone) and a double-score item (double score for its time); one that falls past
	// the ship goes away below the screen.
	[Fact]
	public void ShipCollectsDroppedGoldAndPowerUps()
	{
		GamePlayManager game = LoadGamePlay();
		// A 1 s double score, so 1.1 s of play sees it both start and end.
		ShipPrefab().timeUseDoubleScore = 1f;
		Engine.RunSeconds(1f);
		PcPlayerControler ship = PcPlayerManager.GetInstance().GetControlerOfPlayer();
		ItemControler gold = Collect(ship, ItemControler.ItemID.gold02);
		// gold02 is worth 10.
		Assert.Equal(10, game.collectionInfo.gold);
		Assert.False(gold.gameObject.activeSelf);

		Collect(ship, ItemControler.ItemID.itemDoubleScore);
		Assert.True(ship.isUsingDoubleScore);
		Engine.RunSeconds(1.1f);
		Assert.False(ship.isUsingDoubleScore);

		// Dropped 3 to the left, out of the ship's reach, so it falls past.
		ItemControler missed = Drop(ItemControler.ItemID.gold03, -3f);
		Assert.True(Engine.RunUntil(() => !missed.gameObject.activeSelf, 3f));
		// Below −10.5, under the bottom of the screen, before it is put away.
		Assert.True(missed.transform.position.y < -10.5f);
	}

	// Job 29: a new profile holds the double gold item (none in stock); PcPlayer03 collects a mineral at its worth, and
	// at twice it while a double gold item is in stock.
	[Fact]
	public void DoubleGoldItemDoublesTheMineralsOfShip03()
	{
		PlayerSetting.Instance.AddNewPcPlayerInfoWithId(IDPlayer.pc03);
		PlayerSetting.Instance.EquipPcPlayerWithId(IDPlayer.pc03);
		GamePlayManager game = LoadGamePlay();
		Engine.RunSeconds(1f);
		PcPlayerControler ship = PcPlayerManager.GetInstance().GetControlerOfPlayer();
		Collect(ship, ItemControler.ItemID.gold02);
		// Without a double gold item in stock, the mineral counts at its worth: 10.
		Assert.Equal(10, game.collectionInfo.gold);

		PlayerSetting.Instance.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.doubleGold).quantity = 1;
		Collect(ship, ItemControler.ItemID.gold02);
		// 10 + 2 × 10 = 30 with one double gold item in stock.
		Assert.Equal(30, game.collectionInfo.gold);
	}

	// The magnet item: for its time, an item that comes within the ship's magnet aura is drawn to the ship and collected.
	[Fact]
	public void MagnetDrawsItemsToTheShip()
	{
		GamePlayManager game = LoadGamePlay();
		Engine.RunSeconds(1f);
		PcPlayerControler ship = PcPlayerManager.GetInstance().GetControlerOfPlayer();
		Collect(ship, ItemControler.ItemID.itemMagnet);
		Assert.True(ship.isUsingMagnetItem);

		ItemControler gold = Drop(ItemControler.ItemID.gold01, 6f);
		Assert.True(Engine.RunUntil(() => gold.CanBeCollected));
		// Moved 3 to the right of the ship, inside the aura but not touching the ship.
		gold.transform.position = ship.transform.position + new Vector3(3f, 0f, 0f); // within the aura's reach
		Assert.True(Engine.RunUntil(() => !gold.gameObject.activeSelf, 1f));
		// gold01 is worth 5.
		Assert.Equal(5, game.collectionInfo.gold);
	}

	// Job 29: the power shot button swaps in the super bullet for the ship's 5 s (1.5 s more from its Power Shot
	// Booster) and uses one from the stock (3 a run at most); the slow wave button slows the wave by the ship's 40%,
	// once a run.
	[Fact]
	public void PowerShotAndSlowWaveButtonsUseTheirStock()
	{
		PlayerSetting.Instance.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.powerShot).quantity = 5;
		PlayerSetting.Instance.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.slowWave).quantity = 2;
		GamePlayManager game = LoadGamePlay();
		Engine.RunSeconds(1f);
		// Each call raises the wave speed, so the slow wave below has speed above the base 9 to
		// cut.
		game.waveManagerInfo.speedOfWaveInfo.CheckToUpSpeed(); // two waves have passed: the wave is faster
		game.waveManagerInfo.speedOfWaveInfo.CheckToUpSpeed();
		ConsumableItemManager items = ConsumableItemManager.Instance;
		PcPlayerControler ship = PcPlayerManager.GetInstance().GetControlerOfPlayer();
		// 5 in stock, but the button offers at most 3 a run.
		Assert.Equal("3", items.btn_PowerShot.GetComponent<Btn_PowerShotController>().txt_CountItem.GetComponent<Text>().text);

		items.UsePowerShot();
		Assert.True(ship.isUsingPowerShot);
		Assert.Equal(4, PlayerSetting.Instance.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.powerShot).quantity);
		// Stock 5 − 1 = 4; the button now counts the run's 2 left.
		Assert.Equal("2", items.btn_PowerShot.GetComponent<Btn_PowerShotController>().txt_CountItem.GetComponent<Text>().text);
		// The super bullet shows on the next shot fired after the swap.
		Engine.RunSeconds(0.3f);
		Assert.Equal("SuperBullet(Clone)", ShipBullet().name);
		// 0.3 + 6 = 6.3 s is inside the 5 + 1.5 = 6.5 s of power shot.
		Engine.RunSeconds(6f);
		Assert.True(ship.isUsingPowerShot);
		// At 6.8 s it has ended and the plain bullet is back.
		Engine.RunSeconds(0.5f);
		Assert.False(ship.isUsingPowerShot);
		Assert.Equal("Bullet(Clone)", ShipBullet().name);

		float speed = game.waveManagerInfo.speedOfWave;
		Assert.True(speed > 9f);
		items.UseSlowWave();
		// 40% off only the part above the base 9: 9 + (speed − 9) × 0.6.
		Assert.Equal(9f + (speed - 9f) * 0.6f, game.waveManagerInfo.speedOfWave, 3);
		// Once a run: the button turns off after one use.
		Assert.False(items.btn_SlowWave.GetComponent<Button>().interactable);
		items.UseSlowWave();
		// The second use takes nothing from the stock: 2 − 1 = 1.
		Assert.Equal(1, PlayerSetting.Instance.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.slowWave).quantity);
	}

	// Job 29: the super hyper dash button (shown at the start when in stock) speeds the wave up to the dash speed
	// with the ship out of harm's way; after the ship's 3 waves it ends and the wave speed is back.
	[Fact]
	public void SuperHyperDashSpeedsUpAndProtectsForItsWaves()
	{
		PlayerSetting.Instance.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.superHyperDash).quantity = 1;
		GamePlayManager game = LoadGamePlay();
		Engine.RunSeconds(1f);
		ConsumableItemManager items = ConsumableItemManager.Instance;
		PcPlayerControler ship = PcPlayerManager.GetInstance().GetControlerOfPlayer();

		Assert.True(items.btn_SuperHyperDash.activeSelf);
		items.UseSuperHyperDash();
		Assert.False(items.btn_SuperHyperDash.activeSelf);
		Assert.Equal(0, PlayerSetting.Instance.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.superHyperDash).quantity);
		Assert.Equal(game.waveManagerInfo.speedWhenUseSpeedUp, game.waveManagerInfo.speedOfWave);
		// A hit during the dash leaves the ship flying.
		ship.SetUpHit();
		Assert.Equal(PcPlayerControler.State.fly, ship.CurrentState);

		for (int wave = 1; wave <= 3; wave++)
		{
			Assert.True(ship.isUsingSuperHyperDash);
			// Three waves counted, after which the dash ends.
			ship.AddCountTimeUseSuperHyperDash(); // as each new wave does
			Engine.RunFrames(2);
		}
		Assert.False(ship.isUsingSuperHyperDash);
		// The wave is back at the base speed, 9.
		Assert.Equal(9f, game.waveManagerInfo.speedOfWave);
	}

	// Job 29: the final dash button shows only when it is offered: hit with a final dash in stock, the game stops and
	// offers it; used, the ship flies on for the final dash's 5 s and then dies: the run ends.
	[Fact]
	public void FinalDashIsOfferedOnAHitAndEndsTheRunWhenOver()
	{
		PlayerSetting.Instance.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.finalDash).quantity = 1;
		LoadGamePlay();
		Engine.RunSeconds(1f);
		ConsumableItemManager items = ConsumableItemManager.Instance;
		PcPlayerControler ship = PcPlayerManager.GetInstance().GetControlerOfPlayer();
		// Not offered before a hit, even with one in stock.
		Assert.False(items.btn_FinalDash.activeSelf);
		Assert.False(items.shadow.activeSelf);

		ship.SetUpHit();
		// The hit stops the game, time scale 0, while the offer is shown.
		Engine.RunSeconds(0.2f);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(items.btn_FinalDash.activeSelf);
		items.UseFinalDash();
		Assert.Equal(1f, Time.timeScale);
		Assert.False(items.btn_FinalDash.activeSelf);
		Assert.True(ship.isUsingFinalDash);
		Assert.Equal(0, PlayerSetting.Instance.GetConsumableItem(ConsumableItemInfo.ConsumableItemID.finalDash).quantity);
		// A hit during the final dash leaves the ship flying.
		ship.SetUpHit();
		Assert.Equal(PcPlayerControler.State.fly, ship.CurrentState);
		// Just past the final dash's 5 s: the ship dies and the run ends.
		Engine.RunSeconds(5.1f);
		Assert.Equal(PcPlayerControler.State.die, ship.CurrentState);
		Assert.Equal(GamePlayManager.State.end, GamePlayManager.GetInstance().state);
	}

	// That item dropped right above the ship, then put on it once it can be collected.
	static ItemControler Collect(PcPlayerControler ship, ItemControler.ItemID id)
	{
		// dx 0: straight above the ship, so it can be put on it once collectable.
		ItemControler item = Drop(id, 0f);
		Assert.True(Engine.RunUntil(() => item.CanBeCollected));
		Hit(ship, item);
		return item;
	}

	// The item of the monsters' drop table with that id, dropped by the item manager as a dying monster drops it, 3
	// above the ship's line (dx beside it).
	static ItemControler Drop(ItemControler.ItemID id, float dx)
	{
		// The drop table is read from the first monster type's prefab; the item sought must be in
		// it, or First throws.
		MonsterControler monster = MonsterManagerControler.GetInstance().monsterType[0].monsterSprite.GetComponent<MonsterControler>();
		ItemTypeDrop drop = monster.itemTypeDrop.First(d => d.item.GetComponent<ItemControler>().id == id);
		Vector3 ship = PcPlayerManager.GetInstance().GetPlayer().transform.position;
		ItemManager.GetInstance().CreateItem(new[] { drop }, ship + new Vector3(dx, 3f, 0f));
		Transform items = ItemManager.GetInstance().transform;
		// The item just made is taken as the last child under the item manager.
		return items.GetChild(items.childCount - 1).GetComponent<ItemControler>();
	}
}
