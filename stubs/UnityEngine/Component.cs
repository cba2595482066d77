// Stand-in for UnityEngine.Component (Unity engine): a part of a GameObject; forwards to its object.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject _gameObject;

		public GameObject gameObject
		{
			// A destroyed component still gives its object here; Unity throws instead.
			get { return _gameObject; }
		}

		public Transform transform
		{
			get { return _gameObject.transform; }
		}

		public bool CompareTag(string tag)
		{
			// An undefined tag just compares false in this stub, unlike Unity, which reports an
			// error.
			return _gameObject.tag == tag;
		}

		public T GetComponent<T>()
		{
			return _gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return _gameObject.GetComponent(type);
		}

		// Unity skips inactive objects unless includeInactive.
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(transform, includeInactive, list);
			return list.ToArray();
		}

		static void Collect<T>(Transform t, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !t._gameObject.activeInHierarchy) return;
			foreach (Component c in t._gameObject.components)
				if (c is T && !c.destroyed) list.Add((T)(object)c);
			foreach (Transform child in t.children) Collect(child, includeInactive, list);
		}

		public T[] GetComponentsInParent<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			for (Transform t = transform; t != null; t = t._parent)
				if (includeInactive || t._gameObject.activeInHierarchy)
					foreach (Component c in t._gameObject.components)
						if (c is T && !c.destroyed) list.Add((T)(object)c);
			return list.ToArray();
		}

		public T GetComponentInParent<T>()
		{
			return _gameObject.GetComponentInParent<T>();
		}
	}
}
