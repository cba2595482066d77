/*
 * Lazily builds one hidden manager object per manager type, and on first use of Controller
 * instantiates that manager's prefab from Resources under its parent and caches the component.
 * Subclasses supply the prefab path and may override the parent. Controller always goes through
 * Instance, so the manager exists before its prefab is loaded.
 */
using UnityEngine;
using System.Collections;

public abstract class BaseManager<TManager, TController> : MonoBehaviour
	where TManager : BaseManager<TManager, TController>
	where TController : Component
{
	static TManager instance;
	TController controller;

	public static TManager Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject obj = new GameObject(typeof(TManager).Name);
				obj.hideFlags |= HideFlags.HideInHierarchy;
				instance = obj.AddComponent<TManager>();
			}
			return instance;
		}
	}

	public static TController Controller
	{
		get
		{
			if (Instance.controller == null)
			{
				GameObject prefab = Resources.Load(Instance.GetPrefabPath()) as GameObject;
				GameObject obj = Instantiate(prefab) as GameObject;
				obj.transform.SetParent(Instance.GetParent(), false);
				obj.transform.SetAsLastSibling();
				// The copy starts inactive, so nothing on it runs until something activates it.
				obj.SetActive(false);
				Instance.controller = obj.GetComponent<TController>();
			}
			return Instance.controller;
		}
	}

	protected abstract string GetPrefabPath();

	protected virtual Transform GetParent()
	{
		return GameObject.Find("Canvas").transform;
	}

	public CheckableCoroutine StartCheckableCoroutine(IEnumerator routine)
	{
		CheckableCoroutine coroutine = new CheckableCoroutine(routine);
		StartCoroutine(coroutine);
		return coroutine;
	}
}
