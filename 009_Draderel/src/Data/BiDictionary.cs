/*
 * Keeps two dictionaries, one for each direction, plus a list of pairs. Add and Clear change all
 * three so they stay in step. Lookups go through the dictionaries, and enumeration goes through
 * the list, which keeps insertion order.
 */
using System.Collections;
using System.Collections.Generic;

namespace Draderel.Data
{
	// A one-to-one map that looks up in both directions; enumerates its pairs in insertion order.
	public class BiDictionary<TFirst, TSecond> : IEnumerable<BiDictionary<TFirst, TSecond>.Pair>
	{
		public struct Pair
		{
			public TFirst First { get; }
			public TSecond Second { get; }

			public Pair(TFirst first, TSecond second)
			{
				First = first;
				Second = second;
			}
		}

		private readonly List<Pair> pairs = new List<Pair>();
		private readonly Dictionary<TFirst, TSecond> byFirst = new Dictionary<TFirst, TSecond>();
		private readonly Dictionary<TSecond, TFirst> bySecond = new Dictionary<TSecond, TFirst>();

		public void Add(TFirst first, TSecond second)
		{
			// Dictionary.Add throws on a null or already present key, so each First and each
			// Second can appear only once.
			byFirst.Add(first, second);
			bySecond.Add(second, first);
			pairs.Add(new Pair(first, second));
		}

		public bool TryGetByFirst(TFirst first, out TSecond second) => byFirst.TryGetValue(first, out second);

		/// <summary>
		/// Unlike TryGetByFirst, this throws KeyNotFoundException for an unknown second value.
		/// </summary>
		public TFirst GetBySecond(TSecond second) => bySecond[second];

		public void Clear()
		{
			pairs.Clear();
			byFirst.Clear();
			bySecond.Clear();
		}

		public IEnumerator<Pair> GetEnumerator() => pairs.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
