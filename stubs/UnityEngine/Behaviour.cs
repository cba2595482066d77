// Stand-in for UnityEngine.Behaviour (Unity engine): a component that can be enabled or disabled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (this is MonoBehaviour)
				{
					if (value) Engine.Activate((MonoBehaviour)this);
					else Engine.Disable((MonoBehaviour)this);
				}
			}
		}

		public bool isActiveAndEnabled
		{
			get { return _enabled && gameObject.activeInHierarchy; }
		}
	}
}
