/*
 * Builds a combined hash code fluently: Of starts from one item, And and AndEach fold in further
 * items, and the struct converts implicitly to int. Null items hash to 0, and a null sequence
 * leaves the value unchanged.
 */
using System.Collections.Generic;

namespace System
{
	public struct HashCode
	{
		readonly int _value;
		HashCode(int value)
		{
			_value = value;
		}

		public static implicit operator int(HashCode hashCode)
		{
			return hashCode._value;
		}

		public static HashCode Of<T>(T item)
		{
			return new HashCode(GetHashCode(item));
		}

		public HashCode And<T>(T item)
		{
			return new HashCode(CombineHashCodes(_value, GetHashCode(item)));
		}

		public HashCode AndEach<T>(IEnumerable<T> items)
		{
			if (items == null) return new HashCode(_value);
			var value = _value;
			foreach (var item in items)
			{
				value = CombineHashCodes(value, GetHashCode(item));
			}
			return new HashCode(value);
		}

		static int CombineHashCodes(int h1, int h2)
		{
			// Each step computes h1 * 33 XOR h2, since the shift by 5 plus h1 multiplies by 33.
			// For example, Of(1).And(2) gives 33 ^ 2 = 35.
			return ((h1 << 5) + h1) ^ h2;
		}

		static int GetHashCode<T>(T item)
		{
			return item == null ? 0 : item.GetHashCode();
		}
	}
}
