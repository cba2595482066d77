using UnityEngine;
using PathologicalGames;

// Score popups on the Canvas, from the "ScorePopup" pool; ScorePopupController despawns itself
public class ScorePopupManager
{
	public static void CreatePopup(Vector2 worldPos, string text)
	{
		GameObject prefab = Resources.Load("Prefabs/ScorePopup/ScorePopup") as GameObject;
		Transform popup = PoolManager.Pools["ScorePopup"].Spawn(prefab.transform);
		popup.SetParent(GameObject.Find("Canvas").transform, false);
		popup.SetAsLastSibling();
		// Set after parenting, which kept local values; only x and y follow worldPos, and the
		// popup keeps its own z.
		popup.position = new Vector3(worldPos.x, worldPos.y, popup.position.z);
		popup.GetComponent<ScorePopupController>().SetUpShow(text);
	}
}
