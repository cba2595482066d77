// Stand-in for UnityEngine.Material (Unity engine): no shading here, so shader values are taken and dropped.
namespace UnityEngine
{
	public class Material : Object
	{
		public void SetFloat(string name, float value) { }
	}
}
