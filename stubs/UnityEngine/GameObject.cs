// Stand-in for UnityEngine.GameObject (Unity engine): an object of the scene with its components, active state, tag.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool asset, keep;
		Transform _transform;
		bool _active = true;

		public string tag = "Untagged";

		// Stand-in member: a placeholder (a missing prefab or scene object) adds a concrete component that
		// GetComponent asks for and it lacks, and fills the null serialized references of components added to it.
		public bool isPlaceholder;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			_name = name;
			SetTransform(typeof(Transform));
			Engine.objects.Add(this);
		}

		public Transform transform
		{
			get { return _transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return _active; }
			internal set { _active = value; }
		}

		public bool activeInHierarchy
		{
			get { return _active && (_transform._parent == null || _transform._parent._gameObject.activeInHierarchy); }
		}

		// In the scene and active: gets messages. Assets (prefabs) never do.
		internal bool live
		{
			get { return !destroyed && activeInHierarchy && !_transform.root._gameObject.asset; }
		}

		public void SetActive(bool value)
		{
			if (_active != value) Engine.Change(this, () => _active = value);
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (Find(r.m_Type0) == null) AddComponent(r.m_Type0);
			if (typeof(Transform).IsAssignableFrom(type)) return SetTransform(type);
			Component c = Attach((Component)Engine.New(type));
			if (isPlaceholder) Resources.Fill(c);
			if (c is MonoBehaviour) Engine.Activate((MonoBehaviour)c);
			return c;
		}

		internal Component Attach(Component c)
		{
			c._gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour) Engine.behaviours.Add((MonoBehaviour)c);
			return c;
		}

		// Gives the object a Transform of this type (a RectTransform replaces a plain Transform in place).
		internal Transform SetTransform(Type type)
		{
			Transform old = _transform;
			if (old != null && old.GetType() == type) return old;
			var t = (Transform)Engine.New(type);
			t._gameObject = this;
			_transform = t;
			if (old == null)
			{
				components.Add(t);
				return t;
			}
			components[components.IndexOf(old)] = t;
			t.localPosition = old.localPosition;
			t.localRotation = old.localRotation;
			t.localScale = old.localScale;
			t._parent = old._parent;
			if (t._parent != null) t._parent.children[t._parent.children.IndexOf(old)] = t;
			t.children = old.children;
			foreach (Transform child in t.children) child._parent = t;
			old.destroyed = true;
			return t;
		}

		internal void RemoveComponent(Component c)
		{
			if (c is MonoBehaviour) Engine.Destroyed((MonoBehaviour)c);
			components.Remove(c);
			c.destroyed = true;
		}

		Component Find(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			Component c = Find(type);
			if (c == null && isPlaceholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract) c = AddComponent(type);
			return c;
		}

		internal T GetComponentInParent<T>()
		{
			for (Transform t = _transform; t != null; t = t._parent)
			{
				Component c = t._gameObject.Find(typeof(T));
				if (c != null) return (T)(object)c;
			}
			return default(T);
		}

		// Calls the method (public or private, no parameters) on every script of the object, if it is active.
		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Send(methodName, null);
		}

		// The same with an argument, if one is given (the physics' trigger messages pass the other collider).
		internal void Send(string methodName, object arg)
		{
			if (live)
				foreach (Component c in components.ToArray())
					if (c is MonoBehaviour) Engine.Send((MonoBehaviour)c, methodName, arg);
		}

		// SendMessage to the object and every object below it (the PoolManager plug-in broadcasts its messages).
		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, options);
			foreach (Transform child in _transform.children.ToArray())
				child._gameObject.BroadcastMessage(methodName, options);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects)
				if (go._name == name && go.live) return go;
			return null;
		}
	}
}
