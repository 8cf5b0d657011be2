// Stand-in for the game engine's script attributes: the engine can't be had here. RequireComponent makes
// AddComponent add the named component first.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type required;

		public RequireComponent(Type requiredComponent) { required = requiredComponent; }
	}
}
