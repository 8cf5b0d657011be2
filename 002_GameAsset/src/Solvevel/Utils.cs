using System;
using System.Reflection;

namespace Solvevel
{
	public static class Utils
	{
		/// <summary>
		/// A new unique id, used for request keys and the receiver object's name.
		/// </summary>
		public static string GenerateGUID()
		{
			return Guid.NewGuid().ToString();
		}

		/// <summary>
		/// The plugin's string for an enum member: its EnumDescription, else its name.
		/// </summary>
		public static string EnumToDescription(Enum value)
		{
			FieldInfo field = value.GetType().GetField(value.ToString());
			EnumDescriptionAttribute attribute = field.GetCustomAttribute<EnumDescriptionAttribute>();

			return attribute != null ? attribute.Description : value.ToString();
		}

		/// <summary>
		/// The enum member whose plugin string (see EnumToDescription) is description.
		/// </summary>
		public static object DescriptionToEnum(System.Type enumType, string description)
		{
			foreach (object value in Enum.GetValues(enumType))
			{
				if (EnumToDescription((Enum)value) == description)
				{
					return value;
				}
			}

			throw new ArgumentException(enumType.Name + " has no member for '" + description + "'");
		}
	}
}
