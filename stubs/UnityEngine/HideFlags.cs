// Stand-in for UnityEngine.HideFlags (Unity engine): editor visibility flags (kept, no effect here).
using System;

namespace UnityEngine
{
	[Flags]
	public enum HideFlags
	{
		HideInHierarchy = 1
	}
}
