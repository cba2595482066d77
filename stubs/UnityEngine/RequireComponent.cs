// Stand-in for UnityEngine.RequireComponent (Unity engine): AddComponent adds the required component first
// (e.g. a UI component gets its RectTransform).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}
}
