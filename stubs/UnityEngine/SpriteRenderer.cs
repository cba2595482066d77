// Stand-in for UnityEngine.SpriteRenderer (Unity engine): draws nothing; its bounds are the sprite's, scaled.
namespace UnityEngine
{
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = new Color(1f, 1f, 1f);

		public override Bounds bounds
		{
			get
			{
				if (sprite == null)
					return base.bounds;
				Vector3 size = Vector3.Scale(sprite.bounds.size, transform.lossyScale);
				return new Bounds { size = new Vector3(System.Math.Abs(size.x), System.Math.Abs(size.y), System.Math.Abs(size.z)) };
			}
		}
	}
}
