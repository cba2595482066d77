// Stand-in for UnityEngine.Camera (Unity engine): a plain orthographic camera at its transform's position, looking
// down +z, over the whole Screen; it renders nothing.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		// Half the view height in world units (9.6: a 720 x 1280 screen shows 10.8 x 19.2 units).
		public float orthographicSize = 9.6f;

		// The first camera on an active object tagged "MainCamera", as Unity finds it.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
					if (go.live && go.tag == "MainCamera")
						foreach (Component c in go.components)
							if (c is Camera && !c.destroyed) return (Camera)c;
				return null;
			}
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
				c.y + (p.y / Screen.height * 2f - 1f) * orthographicSize, c.z + p.z);
		}
	}
}
