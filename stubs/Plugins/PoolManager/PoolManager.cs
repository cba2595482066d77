// Stand-in for PathologicalGames.PoolManager (PoolManager plug-in): the named pools.
namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}
}
