// Stand-in for Unity's script attributes (SerializeField); it has no effect here; not the engine.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
