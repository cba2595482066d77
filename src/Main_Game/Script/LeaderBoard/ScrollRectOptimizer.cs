/*
 * DoInit sizes the content for listSize rows and builds just enough row copies to fill the view.
 * DoUpdate places the rows from the first visible one onward and calls the handler for each. With
 * isAutoUpdate on, Update rebuilds when listSize changes and repositions when scrolling crosses a
 * row.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Reflection;

// Sits on a ScrollRect: keeps only the visible rows (copies of itemTemplate) under its content and
// hands each row with its list index to the list's OnItemChange / OnChange(GameObject, int) found in the parents.
[RequireComponent(typeof(ScrollRect))]
public class ScrollRectOptimizer : MonoBehaviour
{
	public int listSize;
	public bool isAutoUpdate;
	public float spacing;
	public float height = 100f;
	public GameObject itemTemplate;

	RectTransform content;
	Action<GameObject, int> onItemChange;
	List<GameObject> items = new List<GameObject>();
	int initSize = -1;
	int firstIndex = -1;

	public void DoInit()
	{
		content = GetComponent<ScrollRect>().content;
		onItemChange = FindItemChange();
		itemTemplate.SetActive(false);
		content.sizeDelta = new Vector2(content.sizeDelta.x, listSize * (height + spacing));
		// Rows needed are the view height divided by the row pitch, rounded up, plus one for a
		// partly shown row, capped by listSize. For example, a 450 view with a 100 + 10 pitch
		// gives 5 + 1 = 6.
		int count = Mathf.Min(listSize, Mathf.CeilToInt((transform as RectTransform).GetHeight() / (height + spacing)) + 1);
		while (items.Count < count)
		{
			GameObject item = Instantiate(itemTemplate) as GameObject;
			item.transform.SetParent(content, false);
			items.Add(item);
		}
		while (items.Count > count)
		{
			Destroy(items[count]);
			items.RemoveAt(count);
		}
		initSize = listSize;
		// Resetting firstIndex makes the next Update or DoUpdate reposition every row.
		firstIndex = -1;
	}

	public void DoRefresh()
	{
		DoInit();
		DoUpdate();
	}

	public void DoUpdate()
	{
		firstIndex = FirstVisibleIndex();
		for (int i = 0; i < items.Count; i++)
		{
			(items[i].transform as RectTransform).anchoredPosition = new Vector2(0, -(firstIndex + i) * (height + spacing));
			items[i].SetActive(true);
			onItemChange(items[i], firstIndex + i);
		}
	}

	void Update()
	{
		if (!isAutoUpdate)
			return;
		if (initSize != listSize)
			DoRefresh();
		else if (FirstVisibleIndex() != firstIndex)
			DoUpdate();
	}

	int FirstVisibleIndex()
	{
		// The scrolled offset divided by the row pitch, clamped so the last row copy never passes
		// the end of the list. For example, an offset of 230 with a 110 pitch gives row 2.
		return Mathf.Clamp(Mathf.FloorToInt(content.anchoredPosition.y / (height + spacing)), 0, listSize - items.Count);
	}

	Action<GameObject, int> FindItemChange()
	{
		Type[] parameters = new Type[] { typeof(GameObject), typeof(int) };
		foreach (MonoBehaviour behaviour in GetComponentsInParent<MonoBehaviour>(true))
		{
			MethodInfo method = behaviour.GetType().GetMethod("OnItemChange", parameters) ?? behaviour.GetType().GetMethod("OnChange", parameters);
			if (method != null)
				return (Action<GameObject, int>)Delegate.CreateDelegate(typeof(Action<GameObject, int>), behaviour, method);
		}
		return null;
	}
}
