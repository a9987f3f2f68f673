/*
 * Array helpers that return new arrays with one element removed, and that compare arrays element
 * by element or as distinct, sorted sets. RemoveLast delegates to RemoveAt with the last index.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Draderel.Utils
{
	public static class ArrayExtension
	{
		public static T[] RemoveAt<T>(this T[] from, int position)
		{
			// An out-of-range index returns the same array instance rather than a copy. This
			// includes every index on an empty array, because Length - 1 is then -1.
			if (position < 0 || position > from.Length - 1)
				return from;

			var destArray = new T[from.Length - 1];
			// The elements before and after the position are copied into an array one shorter,
			// e.g. removing index 1 from [a, b, c] gives [a, c].
			Array.Copy(from, 0, destArray, 0, position);
			Array.Copy(from, position + 1, destArray, position, from.Length - position - 1);
			return destArray;
		}

		public static T[] RemoveLast<T>(this T[] from)
		{
			return from.RemoveAt(from.Length - 1);
		}

		public static bool IsEquals<T>(this T[] from, T[] other) where T : class
		{
			// Two null arrays compare as not equal, because the result only becomes true when both
			// are non-null and have equal length.
			bool retVal = false; // result value, pessimistic

			if (from != null
				&& other != null
				&& from.Length == other.Length)
			{
				// Elements that are the same reference, including two nulls, pass; otherwise a
				// single null fails, and Equals decides for the rest.
				for (int i = 0; i < from.Length; i++)
				{
					var arr1Object = from[i];
					var arr2Object = other[i];

					// check for nulls
					if (arr1Object != arr2Object)
					{
						// one is a null, the other is not
						if (arr1Object == null || arr2Object == null)
						{
							// not equal
							return false;
						}

						// otherwise, check the values
						if (!arr1Object.Equals(arr2Object))
						{
							return false;
						}
					}
				}

				retVal = true; // equal
			} // if correct types

			return retVal;
		}

		public static bool IsDistinctEqual<T>(this T[] from, T[] other, IEqualityComparer<T> comparer) where T : class
		{
			if (from == null && other == null)
			{
				return true;
			}

			if(from == null || other == null)
			{
				return false;
			}

			// Only the Distinct steps use the given comparer. OrderBy and SequenceEqual use the
			// default comparers, so sorting needs elements the default comparer can order.
			return from.Distinct(comparer).OrderBy(x => x)
				.SequenceEqual(other.Distinct(comparer).OrderBy(x => x));
		}

		public static bool AreBothNullOrEmpty<T>(this T[] first, T[] second) where T : class
		{
			// Null arrays and zero-length arrays count alike as empty.
			return (first == null || first.Length == 0) && (second == null || second.Length == 0);
		}
	}
}
