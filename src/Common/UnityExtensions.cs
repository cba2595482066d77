using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public static class UnityExtensions
{
	// Sprites are drawn at 100 pixels per unit; a UI copy is measured in pixels.
	const float pixelsPerUnit = 100f;

	public static void ClearChildren(this Transform transform)
	{
		for (int i = transform.childCount - 1; i >= 0; i--)
			Object.Destroy(transform.GetChild(i).gameObject);
	}

	// World position of the centre of a UI rect (of a plain Transform: its position).
	public static Vector3 GetCenter(this Transform transform)
	{
		RectTransform rectTransform = transform as RectTransform;
		return rectTransform == null ? transform.position : rectTransform.TransformPoint(rectTransform.rect.center);
	}

	// Draws a sprite object (and its children) in the given sorting layer and order, e.g. above a canvas.
	public static void SetSortingLayer(this Transform transform, int sortingLayerID, int sortingOrder)
	{
		foreach (Renderer renderer in transform.GetComponentsInChildren<Renderer>(true))
		{
			renderer.sortingLayerID = sortingLayerID;
			renderer.sortingOrder = sortingOrder;
		}
	}

	// Waits, frame by frame (also while the game is paused), until the animator has played the state to its end.
	public static IEnumerator WaitForFinish(this Animator animator, string stateName)
	{
		do
			yield return null;
		while (!animator.GetCurrentAnimatorStateInfo(0).IsName(stateName) || animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f);
	}

	public static float GetHeight(this RectTransform rectTransform)
	{
		return rectTransform.rect.height;
	}

	// Rebuilds a sprite object (its SpriteRenderers and children) as UI Images on this object.
	public static void CopyAsImage(this GameObject target, Transform source)
	{
		SpriteRenderer spriteRenderer = source.GetComponent<SpriteRenderer>();
		if (spriteRenderer != null)
		{
			Image image = target.AddComponent<Image>();
			image.sprite = spriteRenderer.sprite;
			image.color = spriteRenderer.color;
			image.SetNativeSize();
		}
		for (int i = 0; i < source.childCount; i++)
		{
			Transform child = source.GetChild(i);
			GameObject copy = new GameObject(child.name);
			copy.transform.SetParent(target.transform, false);
			copy.transform.localPosition = child.localPosition * pixelsPerUnit;
			copy.transform.localRotation = child.localRotation;
			copy.transform.localScale = child.localScale;
			copy.SetActive(child.gameObject.activeSelf);
			copy.CopyAsImage(child);
		}
	}
}
