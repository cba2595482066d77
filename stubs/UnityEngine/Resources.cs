// Stand-in for UnityEngine.Resources (Unity engine): assets by path. A path with no asset (none added with the
// stand-in's Resources.Add) gives a blank placeholder: a GameObject (the missing prefab) or a new instance of the type.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Resources
	{
		static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static Dictionary<string, Object> placeholders = new Dictionary<string, Object>();
		static List<Type> filling = new List<Type>();

		// Stand-in member: a real asset (e.g. a prefab built in code) for Load(path). A GameObject leaves the scene:
		// prefabs are templates and get no messages (add its components after this call to spare them Awake).
		public static void Add(string path, Object asset)
		{
			assets[path] = asset;
			var go = asset as GameObject;
			if (go != null) Engine.Change(go, () => go.asset = true);
		}

		internal static void Clear()
		{
			assets.Clear();
			placeholders.Clear();
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance;
			Object a;
			if (assets.TryGetValue(path, out a))
			{
				if (type.IsInstanceOfType(a)) return a;
				if (a is GameObject && typeof(Component).IsAssignableFrom(type)) return ((GameObject)a).GetComponent(type);
			}
			bool prefab = type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
			string key = (prefab ? "" : type.FullName) + ":" + path;
			if (!placeholders.TryGetValue(key, out a) || !a)
			{
				string name = path.Substring(path.LastIndexOf('/') + 1);
				if (prefab)
				{
					var go = new GameObject(name);
					go.asset = true;
					go.isPlaceholder = true;
					a = go;
				}
				else
				{
					a = (Object)Engine.New(type);
					a._name = name;
					Fill(a, null);
				}
				placeholders[key] = a;
			}
			return a is GameObject && type != typeof(Object) && type != typeof(GameObject) ? ((GameObject)a).GetComponent(type) : a;
		}

		// A component added to a placeholder, or a placeholder asset: its null serialized fields get what Unity's serializer would leave there
		// for a missing asset: blank placeholders for engine objects (components on a child named after the field),
		// empty strings, lists and arrays, and new [Serializable] objects filled the same way.
		internal static void Fill(Component c)
		{
			filling.Add(c.GetType());
			Fill(c, c.gameObject);
			filling.RemoveAt(filling.Count - 1);
		}

		static void Fill(object target, GameObject go)
		{
			for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || f.GetValue(target) != null) continue;
					Type ft = f.FieldType;
					object v = null;
					if (ft == typeof(string)) v = "";
					else if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(ft);
					else if (typeof(Object).IsAssignableFrom(ft)) v = Make(ft, f.Name, go);
					else if (ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false) && !ft.IsAbstract && !typeof(Delegate).IsAssignableFrom(ft) && !(ft.Namespace ?? "").StartsWith("System"))
					{
						v = Engine.New(ft);
						Fill(v, go);
					}
					if (v != null) f.SetValue(target, v);
				}
		}

		static Object Make(Type type, string name, GameObject go)
		{
			if (type.IsAbstract) return null;
			if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
			{
				var o = (Object)Engine.New(type);
				o._name = name;
				return o;
			}
			if (typeof(Component).IsAssignableFrom(type) && !typeof(Transform).IsAssignableFrom(type) && (filling.Contains(type) || filling.Count >= 4)) return null;
			var child = new GameObject(name);
			child.isPlaceholder = true;
			if (go == null) child.asset = true;
			else
			{
				if (go.transform is RectTransform) child.AddComponent<RectTransform>();
				child.transform.SetParent(go.transform, false);
			}
			if (type == typeof(GameObject)) return child;
			return child.GetComponent(type);
		}
	}
}
