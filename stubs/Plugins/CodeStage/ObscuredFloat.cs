// Stand-in for the CodeStage Anti-Cheat Toolkit's ObscuredFloat: holds a float as is, with the conversions
// and operators that the game uses, so it computes exactly as a plain float does.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredFloat : IEquatable<ObscuredFloat>, IComparable<ObscuredFloat>, IFormattable
	{
		private float value;

		private ObscuredFloat(float value)
		{
			this.value = value;
		}

		public static implicit operator ObscuredFloat(float value)
		{
			return new ObscuredFloat(value);
		}

		public static implicit operator float(ObscuredFloat obscured)
		{
			return obscured.value;
		}

		public static ObscuredFloat operator ++(ObscuredFloat input)
		{
			return new ObscuredFloat((float)(input.value + 1));
		}

		public static ObscuredFloat operator --(ObscuredFloat input)
		{
			return new ObscuredFloat((float)(input.value - 1));
		}

		public bool Equals(ObscuredFloat other)
		{
			return value.Equals(other.value);
		}

		public override bool Equals(object obj)
		{
			return obj is ObscuredFloat && Equals((ObscuredFloat)obj);
		}

		public override int GetHashCode()
		{
			return value.GetHashCode();
		}

		public int CompareTo(ObscuredFloat other)
		{
			return value.CompareTo(other.value);
		}

		public override string ToString()
		{
			return value.ToString();
		}

		public string ToString(string format)
		{
			return value.ToString(format);
		}

		public string ToString(string format, IFormatProvider provider)
		{
			return value.ToString(format, provider);
		}
	}
}
