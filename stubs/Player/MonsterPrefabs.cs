// Stand-in for the GamePlay scene's monster content (the monster manager's values and the prefabs it holds, not in
// the repository): a kind of monster for each level 1-15, the bomb monster (16) and the treasure (17) that a wave
// sometimes swaps in, each with its check collider (tag Enemy), hp bar and item drop; the row pattern and the wave.
using System.Linq;
using UnityEngine;
using static Player.GamePlayScene;

namespace Player
{
	public static class MonsterPrefabs
	{
		public static void Build(MonsterManagerControler manager)
		{
			manager.minLvOfMonster = 1;
			manager.maxLvOfMonster = 15;
			// level n: 20 n^1.5 hp, 10 n points
			manager.monsterType = Enumerable.Range(1, 15).Select(level => Kind(Monster(level), 20f * level * (float)System.Math.Sqrt(level), 10 * level))
				.Concat(new[] { Kind(Monster(16), 30f, 50), Kind(Monster(17), 100f, 100) }).ToArray();
			manager.monsterPatterns = new[] { new MonsterPatterns { pattern = Row(), tyLeXuatHien = 1f } };
			manager.waveControlerPrefab = Scenes.Set(manager.waveControlerPrefab, Prefab("Prefabs/Waves/WaveOfMonster").AddComponent<WaveOfMonsterControler>().gameObject);
		}

		static MonsterType Kind(MonsterControler monster, float hp, int score)
		{
			return new MonsterType { monsterSprite = monster.gameObject, hp = hp, scoreBonus = score };
		}

		// A monster of that level (16: the bomb monster, which blows up its neighbours; 17: the treasure, full of
		// minerals), its element going round normal, fire, ice, steel; tagged Enemy for the pets' aim.
		static MonsterControler Monster(int level)
		{
			GameObject go = Prefab("Prefabs/Monsters/Monster" + level.ToString("00"));
			go.tag = "Enemy";
			go.AddComponent<MyCharacterInfo>().element = (MyCharacterInfo.Element)((level - 1) % 4);
			MonsterControler monster = go.AddComponent<MonsterControler>();
			monster.id = (MonsterControler.IDMonster)level;
			monster.enemyType = EnemyControler.EnemyType.monster;
			monster.hpBarPrefab = Scenes.Set(monster.hpBarPrefab, HpBar());
			monster.hpBarPlaceHolder.transform.localPosition = new Vector3(0f, 0.7f, 0f);
			monster.effDie = Scenes.Set(monster.effDie, Effect());
			monster.explosionPrefab = Scenes.Set(monster.explosionPrefab, level == 16 ? Explosion("Prefabs/Explosions/Explosion", 2.5f, 100f, 0f) : null);
			// one item each, a treasure five to nine
			monster.itemTypeDrop = Drops();
			monster.minItemDrop = level == 17 ? 5 : 1;
			monster.maxItemDrop = level == 17 ? 9 : 1;
			GameObject check = Part("CheckCollider", go.transform);
			check.tag = "Enemy";
			check.AddComponent<Collider2D>().radius = 0.5f;
			check.AddComponent<MonsterCheckCollider>().monsterController = monster;
			return monster;
		}

		// A row of five that gives the whole-row bonus when all five are killed.
		static GameObject Row()
		{
			GameObject row = Prefab("Prefabs/Patterns/Row");
			row.AddComponent<MonsterPatternControler>().canBonusScoreWhenKillAll = true;
			foreach (float x in new[] { -4f, -2f, 0f, 2f, 4f })
			{
				GameObject slot = Part("Slot", row.transform);
				slot.transform.localPosition = new Vector3(x, 0f, 0f);
				slot.AddComponent<MonsterPlaceHolder>();
			}
			return row;
		}
	}
}
