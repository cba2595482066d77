// Stand-in for UnityEngine.SerializeField (Unity engine): a private field that Unity serializes (placeholders fill it).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
