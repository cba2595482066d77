// Stand-in for UnityEngine.ContextMenu (Unity engine): editor-only menu item, no effect here.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class ContextMenu : Attribute
	{
		public ContextMenu(string itemName)
		{
		}
	}
}
