using System.Linq;
using UnityEngine;
using Xunit;

public class MonsterTests : RunTest
{
	// Job 25: a wave of three comes down from the top; the ship's bullets kill them at three heights, each kill
	// scoring its points times the height factor (popup "2x\n200") and dropping its item; the whole row adds half
	// the wave's points.
	[Fact]
	public void WaveComesDownAndKillsScoreByHeightAndWholeRow()
	{
		GamePlayManager game = LoadGamePlay();
		MonsterControler monster = Monster(MyCharacterInfo.Element.normal);
		monster.itemTypeDrop = new[] { new ItemTypeDrop { item = Resources.Load<ItemControler>("Items/Gold").gameObject, tyLeXuatHien = 1f } };
		monster.minItemDrop = 1;
		monster.maxItemDrop = 2; // one item
		MonsterWaves(monster, 10f, 100);

		Assert.True(Engine.RunUntil(() => Monsters().Length == 3));
		MonsterControler[] row = Monsters();
		Assert.All(row, m => Assert.True(m.transform.position.y > 9.6f)); // above the screen
		Kill(row[0], 9f); // 1x
		Kill(row[1], 1.5f); // 2x
		Assert.Equal("2x\n200", Canvas().GetChild(Canvas().childCount - 1).GetComponent<UnityEngine.UI.Text>().text);
		Assert.False(WholeRowManager.Instance.Controller.gameObject.activeSelf);
		Kill(row[2], -2.5f); // 5x

		Assert.Equal(3, ItemManager.GetInstance().transform.childCount);
		Assert.Equal(100 + 200 + 500 + 300 / 2, game.collectionInfo.killingScore);
		Assert.True(WholeRowManager.Instance.Controller.gameObject.activeSelf);
		Assert.Equal("150", WholeRowManager.Instance.Controller.TextScore.text);
	}

	// Damage: the bullet's element against the monster's (fire does 200% to ice, dark 150% to all, the same
	// element 100%); an armoured monster only loses the armour-piercing damage; a hit despawns the bullet.
	[Fact]
	public void DamageFollowsElementAndArmour()
	{
		LoadGamePlay();
		MonsterWaves(Monster(MyCharacterInfo.Element.ice), 100f, 10);
		Assert.True(Engine.RunUntil(() => Monsters().Length == 3));
		MonsterControler[] row = Monsters();
		GunControler gun = PcPlayerManager.GetInstance().GetControlerOfPlayer().GetGunControler();

		BulletControler bullet = ShipBullet(); // normal, 10 damage at bullet level 1
		Hit(row[0], bullet.body);
		Assert.Equal(90f, row[0].GetInfo().hp);
		Assert.False(bullet.gameObject.activeSelf);
		gun.elementOfBullet = BulletInfo.Element.fire;
		Engine.RunSeconds(0.25f);
		Hit(row[0], ShipBullet().body);
		Assert.Equal(70f, row[0].GetInfo().hp);
		gun.elementOfBullet = BulletInfo.Element.dark;
		Engine.RunSeconds(0.25f);
		Hit(row[1], ShipBullet().body);
		Assert.Equal(85f, row[1].GetInfo().hp);

		row[2].GetInfo().hasArmor = true; // an armoured one
		Hit(row[2], ShipBullet().body);
		Assert.Equal(99f, row[2].GetInfo().hp);
	}

	// A monster prefab: the controller, its character info and a check collider (tag Enemy); no hp bar.
	static MonsterControler Monster(MyCharacterInfo.Element element)
	{
		MonsterControler monster = Resources.Load<MonsterControler>("Monsters/Monster" + element);
		monster.id = MonsterControler.IDMonster.monsterLv01;
		monster.hpBarPrefab = null;
		monster.GetComponent<MyCharacterInfo>().element = element;
		GameObject collider = new GameObject("CheckCollider");
		collider.transform.SetParent(monster.transform, false);
		collider.tag = "Enemy";
		collider.AddComponent<MonsterCheckCollider>().monsterController = monster;
		return monster;
	}

	// The scene's monster manager data: one kind of monster, one pattern (a row of three that gives the whole-row
	// bonus), the wave prefab.
	static void MonsterWaves(MonsterControler monster, float hp, int score)
	{
		MonsterManagerControler manager = MonsterManagerControler.GetInstance();
		manager.monsterType = new[] { new MonsterType { monsterSprite = monster.gameObject, hp = hp, scoreBonus = score } };
		manager.minLvOfMonster = manager.maxLvOfMonster = 1;
		MonsterPatternControler row = Resources.Load<MonsterPatternControler>("Patterns/Row");
		row.canBonusScoreWhenKillAll = true;
		foreach (float x in new[] { -2f, 0f, 2f })
		{
			GameObject slot = new GameObject("Slot");
			slot.transform.SetParent(row.transform, false);
			slot.transform.localPosition = new Vector3(x, 0f, 0f);
			slot.AddComponent<MonsterPlaceHolder>();
		}
		manager.monsterPatterns = new[] { new MonsterPatterns { pattern = row.gameObject, tyLeXuatHien = 1f } };
		manager.waveControlerPrefab = Resources.Load<WaveOfMonsterControler>("Waves/WaveOfMonster").gameObject;
	}

	// The monster flies down below that height, then the ship's newest bullet hits it: it is gone, back in the pool.
	static void Kill(MonsterControler monster, float y)
	{
		Assert.True(Engine.RunUntil(() => monster.transform.position.y < y));
		Hit(monster, ShipBullet().body);
		Assert.False(monster.gameObject.activeSelf);
	}

	static MonsterControler[] Monsters()
	{
		return Object.FindObjectsOfType<MonsterControler>().OrderBy(m => m.transform.position.x).ToArray();
	}

	static Transform Canvas()
	{
		return GameObject.Find("Canvas").transform;
	}
}
