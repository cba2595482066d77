// Stand-in for the game's scenes (Unity scene files, not in the repository): each builder makes the scene's root
// objects with their real components as placeholders (missing serialized parts come as blanks), plus the references
// between the game's own components that the scene holds and the code needs. Here: the Login scene and the helpers
// that the Home builder (HomeScene) shares. Tests call Register() too.
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Player
{
	public static class Scenes
	{
		public static void Register()
		{
			Engine.RegisterScene("Login", BuildLogin);
			Engine.RegisterScene("Home", HomeScene.Build);
			Engine.RegisterScene("GamePlay", GamePlayScene.Build);
		}

		static void BuildLogin()
		{
			Make("Canvas", null).AddComponent<Canvas>();
			Make("LoginManager", null).AddComponent<LoginManager>();
		}

		// A scene object: a placeholder with a RectTransform, under the parent.
		internal static GameObject Make(string name, Transform parent)
		{
			GameObject go = new GameObject(name);
			go.isPlaceholder = true;
			go.AddComponent<RectTransform>();
			go.transform.SetParent(parent, false);
			return go;
		}

		// n objects under the parent, each with a T: the rows, buttons and texts that the panel lays out.
		internal static T[] Children<T>(Transform parent, string name, int n) where T : Component
		{
			return Enumerable.Range(1, n).Select(i => Make(name + i, parent).AddComponent<T>()).ToArray();
		}

		// A prefab built in code (a Resources asset, outside the scene) with its component.
		internal static T Prefab<T>(string path) where T : Component
		{
			GameObject go = Make(path.Substring(path.LastIndexOf('/') + 1), null);
			Resources.Add(path, go);
			return go.AddComponent<T>();
		}

		// A reference the scene holds, in place of the blank that the placeholder put there.
		internal static T Set<T>(T blank, T value) where T : Object
		{
			Object.DestroyImmediate(blank is Component ? ((Component)(Object)blank).gameObject : (Object)blank);
			return value;
		}
	}
}
