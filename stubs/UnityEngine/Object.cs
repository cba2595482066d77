// Stand-in for UnityEngine.Object (Unity engine): the base of every engine object: name, equality with null after
// Destroy, Instantiate (deep copy of the object tree), Destroy, DontDestroyOnLoad, FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal string _name = "";
		internal bool destroyed;

		public string name
		{
			get { return this is Component ? ((Component)this).gameObject._name : _name; }
			set { if (this is Component) ((Component)this).gameObject._name = value; else _name = value; }
		}

		public HideFlags hideFlags { get; set; }

		static bool IsNull(Object o)
		{
			return (object)o == null || o.destroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			if ((object)x == null || (object)y == null) return IsNull(x) && IsNull(y);
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object)) return false;
			return this == (Object)other;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public static Object Instantiate(Object original)
		{
			return Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, true, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		public static void Destroy(Object obj)
		{
			if (obj) Engine.destroyQueue.Add(new KeyValuePair<Object, double>(obj, Engine.time));
		}

		public static void DestroyImmediate(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject) Engine.DestroyTree((GameObject)obj);
			else if (obj is Component) ((Component)obj).gameObject.RemoveComponent((Component)obj);
			else obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			// The root of the whole hierarchy is kept even when the target is a child, whereas
			// Unity applies DontDestroyOnLoad only to root GameObjects and warns for others.
			go.transform.root.gameObject.keep = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			T[] all = FindObjectsOfType<T>();
			return all.Length > 0 ? all[0] : null;
		}

		// The components of that type on the scene's active objects.
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var list = new List<T>();
			// Only components on live objects are gathered, so asking for GameObject or any
			// non-component type gives an empty array here, whereas Unity also returns
			// GameObjects.
			foreach (GameObject go in Engine.objects)
				if (go.live)
					foreach (Component c in go.components)
						if (c is T && !c.destroyed) list.Add((T)(Object)c);
			return list.ToArray();
		}

		// The deep copy: new objects and components of the same types; fields copied, references inside the copied
		// tree remapped to their copies, lists/arrays and [Serializable] plain objects (Dictionary too) copied, others shared.
		static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (original is GameObject || original is Component)
			{
				GameObject src = original is Component ? ((Component)original).gameObject : (GameObject)original;
				var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
				var pairs = new List<KeyValuePair<Component, Component>>();
				GameObject copy = CopyTree(src, map, pairs);
				copy._name = src._name + "(Clone)";
				foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
				if (place)
				{
					copy.transform.localPosition = position;
					copy.transform.localRotation = rotation;
				}
				else
				{
					copy.transform.localPosition = src.transform.position;
					copy.transform.localRotation = src.transform.rotation;
				}
				copy.transform.localScale = src.transform.localScale;
				Engine.Activate(copy);
				return (Object)map[original];
			}
			Object o = (Object)original.MemberwiseClone();
			o._name = original._name + "(Clone)";
			return o;
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var go = new GameObject(src._name);
			go.activeSelf = src.activeSelf;
			go.tag = src.tag;
			go.isPlaceholder = src.isPlaceholder;
			go.hideFlags = src.hideFlags;
			map[src] = go;
			foreach (Component c in src.components)
			{
				if (c.destroyed) continue;
				Component n = c is Transform ? go.SetTransform(c.GetType()) : go.Attach((Component)Engine.New(c.GetType()));
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform child in src.transform.children)
			{
				GameObject cc = CopyTree(child.gameObject, map, pairs);
				cc.transform.Link(go.transform);
				cc.transform.localPosition = child.localPosition;
				cc.transform.localRotation = child.localRotation;
				cc.transform.localScale = child.localScale;
			}
			return go;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			if (from is Object) ((Object)to).hideFlags = ((Object)from).hideFlags;
			// Every instance field below the engine base types is copied, private unserialized
			// ones included, whereas Unity's Instantiate carries only serialized fields into the
			// copy.
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Transform) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType || v is Delegate) return v;
			object done;
			if (map.TryGetValue(v, out done)) return done;
			if (v is Object) return v;
			Type t = v.GetType();
			if (v is Array)
			{
				var a = (Array)((Array)v).Clone();
				map[v] = a;
				for (int i = 0; i < a.Length; i++) a.SetValue(CopyValue(a.GetValue(i), map), i);
				return a;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var l = (IList)Activator.CreateInstance(t);
				map[v] = l;
				foreach (object e in (IList)v) l.Add(CopyValue(e, map));
				return l;
			}
			if (!t.IsDefined(typeof(SerializableAttribute), false) || v is MemberInfo) return v;
			object o = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			map[v] = o;
			CopyFields(v, o, map);
			return o;
		}
	}
}
