using UnityEngine;
using PathologicalGames;

// Score popups on the Canvas (rendered by the main camera, so world positions), from the "ScorePopup" pool;
// ScorePopupController despawns itself when its animation ends
public class ScorePopupManager : MonoBehaviour
{
	private static ScorePopupManager instance;
	public static ScorePopupManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (new GameObject("ScorePopupManager")).AddComponent<ScorePopupManager>();
				instance.gameObject.hideFlags |= HideFlags.HideInHierarchy;
			}
			return instance;
		}
	}

	private GameObject prefab;

	private GameObject Prefab
	{
		get
		{
			if (prefab == null)
			{
				prefab = Resources.Load("Prefabs/ScorePopup/ScorePopup") as GameObject;
			}
			return prefab;
		}
	}

	public static void CreatePopup(Vector2 worldPos, string text)
	{
		Transform popup = PoolManager.Pools["ScorePopup"].Spawn(Instance.Prefab.transform);
		popup.SetParent(GameObject.Find("Canvas").transform, false);
		popup.SetAsLastSibling();
		popup.position = new Vector3(worldPos.x, worldPos.y, popup.position.z);
		popup.GetComponent<ScorePopupController>().SetUpShow(text);
	}

	void OnDestroy()
	{
		instance = null;
	}
}
