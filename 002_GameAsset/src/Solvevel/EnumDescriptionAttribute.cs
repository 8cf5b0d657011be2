using System;

namespace Solvevel
{
	/// <summary>
	/// The string the native plugin uses for an enum member.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class EnumDescriptionAttribute : Attribute
	{
		public string Description { get; private set; }

		public EnumDescriptionAttribute(string description)
		{
			Description = description;
		}
	}
}
