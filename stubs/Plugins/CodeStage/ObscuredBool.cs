// Stand-in for the CodeStage Anti-Cheat Toolkit's ObscuredBool: holds a bool as is, with the conversions
// and operators that the game uses, so it computes exactly as a plain bool does.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredBool : IEquatable<ObscuredBool>, IComparable<ObscuredBool>
	{
		private bool value;

		private ObscuredBool(bool value)
		{
			this.value = value;
		}

		public static implicit operator ObscuredBool(bool value)
		{
			return new ObscuredBool(value);
		}

		public static implicit operator bool(ObscuredBool obscured)
		{
			return obscured.value;
		}

		public bool Equals(ObscuredBool other)
		{
			return value.Equals(other.value);
		}

		public override bool Equals(object obj)
		{
			return obj is ObscuredBool && Equals((ObscuredBool)obj);
		}

		public override int GetHashCode()
		{
			return value.GetHashCode();
		}

		public int CompareTo(ObscuredBool other)
		{
			return value.CompareTo(other.value);
		}

		public override string ToString()
		{
			return value.ToString();
		}
	}
}
