// Stand-in for the CodeStage Anti-Cheat Toolkit's ObscuredString: holds a string as is, with the
// conversions that the game uses, so it reads back exactly the string that was put in.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public sealed class ObscuredString : IEquatable<ObscuredString>
	{
		private string value;

		private ObscuredString(string value)
		{
			this.value = value;
		}

		public static implicit operator ObscuredString(string value)
		{
			return value == null ? null : new ObscuredString(value);
		}

		public static implicit operator string(ObscuredString obscured)
		{
			return (object)obscured == null ? null : obscured.value;
		}

		public static bool operator ==(ObscuredString a, ObscuredString b)
		{
			return (string)a == (string)b;
		}

		public static bool operator !=(ObscuredString a, ObscuredString b)
		{
			return (string)a != (string)b;
		}

		public bool Equals(ObscuredString other)
		{
			return (object)other != null && value == other.value;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as ObscuredString);
		}

		public override int GetHashCode()
		{
			return value.GetHashCode();
		}

		public override string ToString()
		{
			return value;
		}
	}
}
