using System;
using System.Collections.Generic;
using System.Linq;

namespace Draderel.Utils
{
	public static class ListExtension
	{
		[ThreadStatic]
		private static Random random;

		/// <summary>
		/// Joins the values with the separator; with skipEmpty, values without content are left out.
		/// </summary>
		public static string Implode<T>(this IEnumerable<T> values, string separator = ", ", bool skipEmpty = false)
		{
			if (values == null) return string.Empty;
			var texts = values.Select(v => v?.ToString());
			if (skipEmpty) texts = texts.Where(t => t.HasContent());
			return string.Join(separator, texts);
		}

		/// <summary>
		/// The values keyed by the given key; a later value with the same key replaces an earlier one.
		/// </summary>
		public static Dictionary<TKey, T> Assoc<T, TKey>(this IEnumerable<T> values, Func<T, TKey> key)
		{
			var result = new Dictionary<TKey, T>();
			if (values != null)
				foreach (var value in values) result[key(value)] = value;
			return result;
		}

		public static List<TResult> Map<T, TResult>(this IEnumerable<T> values, Func<T, TResult> map)
		{
			return values == null ? new List<TResult>() : values.Select(map).ToList();
		}

		public static List<T> ToList<T>(IEnumerable<T> values)
		{
			return new List<T>(values);
		}

		/// <summary>
		/// Puts the list in random order, in place.
		/// </summary>
		public static void Shuffle<T>(this IList<T> list)
		{
			if (random == null) random = new Random(Guid.NewGuid().GetHashCode());
			for (var i = list.Count - 1; i > 0; i--)
			{
				var j = random.Next(i + 1);
				var tmp = list[i];
				list[i] = list[j];
				list[j] = tmp;
			}
		}

		/// <summary>
		/// Cuts the list into lists of at most size entries.
		/// </summary>
		public static List<List<T>> Split<T>(this IList<T> list, int size)
		{
			var result = new List<List<T>>();
			for (var i = 0; i < list.Count; i += size)
				result.Add(list.Skip(i).Take(size).ToList());
			return result;
		}

		/// <summary>
		/// Number of combinations of one entry of each list.
		/// </summary>
		public static long Combinations<T>(this List<List<T>> lists)
		{
			return lists.Aggregate(1L, (count, list) => count * list.Count);
		}

		/// <summary>
		/// Every combination of one entry of each list.
		/// </summary>
		public static List<List<T>> CartesianProduct<T>(this List<List<T>> lists)
		{
			var result = new List<List<T>> { new List<T>() };
			foreach (var list in lists)
				result = result.SelectMany(c => list.Select(v => new List<T>(c) { v })).ToList();
			return result;
		}

		/// <summary>
		/// A sorted copy of the list, ordered by the key (descending when asked).
		/// </summary>
		public static List<T> SortByProperty<T, TKey>(this IEnumerable<T> values, Func<T, TKey> key, bool descending = false)
		{
			return (descending ? values.OrderByDescending(key) : values.OrderBy(key)).ToList();
		}

		/// <summary>
		/// The items in order, keeping the first one for each key.
		/// </summary>
		public static IEnumerable<T> DistinctBy<T, TKey>(this IEnumerable<T> items, Func<T, TKey> key)
		{
			var seen = new HashSet<TKey>();
			foreach (var item in items)
			{
				if (seen.Add(key(item))) yield return item;
			}
		}

		public static TValue Get<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue fallback)
		{
			TValue value;
			return key != null && dictionary.TryGetValue(key, out value) ? value : fallback;
		}

		/// <summary>
		/// Like Get, but a stored null or empty text also gives the fallback.
		/// </summary>
		public static TValue GetWithFallback<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue fallback)
		{
			var value = dictionary == null ? fallback : dictionary.Get(key, fallback);
			return value == null || (value is string text && text.Length == 0) ? fallback : value;
		}

		/// <summary>
		/// Sets the value of key in group, adding the group when it is missing.
		/// </summary>
		public static void Set(this Dictionary<string, Dictionary<string, string>> map, string group, string key, string value)
		{
			Dictionary<string, string> values;
			if (!map.TryGetValue(group, out values))
				map[group] = values = new Dictionary<string, string>();
			values[key] = value;
		}

		/// <summary>
		/// Compares this map with the new one: changed is called for every value that is new or
		/// differs, removed for every key the new map no longer holds.
		/// </summary>
		public static void ForEachChangedValue(this Dictionary<string, Dictionary<string, string>> current,
			Dictionary<string, Dictionary<string, string>> changedMap,
			Action<string, string, string, string> changed, Action<string, string> removed)
		{
			foreach (var group in changedMap)
				foreach (var entry in group.Value)
				{
					var old = current.Get(group.Key, null)?.Get(entry.Key, null);
					if (old != entry.Value)
						changed(group.Key, entry.Key, old, entry.Value);
				}
			foreach (var group in current)
				foreach (var entry in group.Value)
					if (!changedMap.ContainsKey(group.Key) || !changedMap[group.Key].ContainsKey(entry.Key))
						removed(group.Key, entry.Key);
		}
	}
}
