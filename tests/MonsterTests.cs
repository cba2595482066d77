using UnityEngine;
using Xunit;

public class MonsterTests : RunTest
{
	// The first wave: a row of five level-1 monsters (20 hp, 10 points) from above the screen, no bomb or treasure.
	static MonsterControler[] FirstWave(int bulletLevel)
	{
		PlayerSetting.Instance.GetCurrentPcInfo().lvBullet = bulletLevel;
		GamePlayManager game = LoadGamePlay();
		// With both rates at 0, every kill drops an ordinary item. The five-item count below
		// relies on this.
		game.waveManagerInfo.tyLeRaChimBom = game.waveManagerInfo.tyLeRaRuongVang = 0f;
		// The ship is there only after the scene has run.
		Engine.RunSeconds(1f);
		PcPlayerManager.GetInstance().GetPlayer().transform.position = new Vector3(5.23f, -6f, 0f); // its bullets fly beside the row
		Assert.True(Engine.RunUntil(() => Monsters().Length == 5));
		return Monsters();
	}

	// Jobs 25 and 36: a wave comes down from the top; the ship's bullets kill its five monsters at five heights, each
	// kill scoring its points times the height factor (popup "2x\n20" where it died) and dropping an item; the whole
	// row adds half the wave's points (its panel shows them).
	[Fact]
	public void WaveComesDownAndKillsScoreByHeightAndWholeRow()
	{
		MonsterControler[] row = FirstWave(2); // 20 damage: a bullet kills
		Assert.All(row, m => Assert.True(m.transform.position.y > 9.6f)); // above the screen
		Kill(row[0], 9f, 10); // 1x
		float x = row[1].transform.position.x;
		Kill(row[1], 1.5f, 20); // 2x
		// The newest popup is the Canvas's last child.
		Transform popup = GameObject.Find("Canvas").transform.GetChild(GameObject.Find("Canvas").transform.childCount - 1);
		Assert.Equal("2x\n20", popup.GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal(x, popup.position.x);
		// The monster died somewhere below 1.5, so only a range can be asserted.
		Assert.InRange(popup.position.y, -2.1f, 1.5f);
		Kill(row[2], -2.5f, 50); // 5x
		Kill(row[3], -4.2f, 100); // 10x
		// The row panel stays hidden until the last of the five dies.
		Assert.False(WholeRowManager.Instance.Controller.gameObject.activeSelf);
		// Five monsters of 10 make 50 wave points, and half of that is 25.
		Kill(row[4], -5.5f, 200 + 50 / 2); // 20x, and the whole row

		Assert.Equal(5, ItemManager.GetInstance().transform.childCount);
		Assert.True(WholeRowManager.Instance.Controller.gameObject.activeSelf);
		Assert.Equal("25", WholeRowManager.Instance.Controller.TextScore.text);
	}

	// Damage: the bullet's element against the monster's (the same 100%, fire 200% to ice, dark 150% to all); an
	// armoured monster only loses the armour-piercing damage; a hit despawns the bullet and shows the hp bar.
	[Fact]
	public void DamageFollowsElementAndArmour()
	{
		MonsterControler[] row = FirstWave(1);
		GunControler gun = PcPlayerManager.GetInstance().GetControlerOfPlayer().GetGunControler();

		BulletControler bullet = ShipBullet(); // normal, 10 damage at bullet level 1
		Hit(row[0], bullet);
		// 20 hp less 10 damage leaves 10.
		Assert.Equal(10f, row[0].GetInfo().hp);
		Assert.False(bullet.gameObject.activeSelf);
		Assert.True(row[0].transform.FindChild("HpBar(Clone)").gameObject.activeSelf);
		gun.elementOfBullet = BulletInfo.Element.fire;
		row[1].GetInfo().element = MyCharacterInfo.Element.ice;
		// The wait lets the gun fire a bullet after the element change.
		Engine.RunSeconds(0.25f);
		Hit(row[1], ShipBullet());
		Assert.False(row[1].gameObject.activeSelf); // 20 damage: dead
		gun.elementOfBullet = BulletInfo.Element.dark;
		Engine.RunSeconds(0.25f);
		Hit(row[2], ShipBullet());
		// Dark does 150% of 10, which is 15, leaving 5 of 20.
		Assert.Equal(5f, row[2].GetInfo().hp);

		row[3].GetInfo().hasArmor = true; // an armoured one
		Hit(row[3], ShipBullet());
		// Only 1 of the bullet's damage gets through the armour.
		Assert.Equal(19f, row[3].GetInfo().hp);
	}

	// The monster flies down below that height, then the ship's newest bullet hits it: it dies, for these points.
	static void Kill(MonsterControler monster, float y, long points)
	{
		// Waits until the monster has flown below that height.
		Assert.True(Engine.RunUntil(() => monster.transform.position.y < y));
		long score = GamePlayManager.GetInstance().collectionInfo.killingScore;
		Hit(monster, ShipBullet());
		Assert.Equal(score + points, GamePlayManager.GetInstance().collectionInfo.killingScore);
	}
}
