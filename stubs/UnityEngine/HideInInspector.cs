// Stand-in for UnityEngine.HideInInspector (Unity engine): editor-only marker, no effect here.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}
}
