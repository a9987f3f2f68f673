using System.Collections.Generic;
using System.Linq;

namespace Draderel
{
	internal enum DictionaryColumn { KEY, VALUE }

	internal enum DictionarySorting { ASCENDING, DESCENDING }

	internal static class DictionaryExtension
	{
		// A copy of the dictionary with its entries in the order of the key or value column.
		public static Dictionary<TKey, TValue> OrderBy<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, DictionaryColumn column, DictionarySorting sorting)
		{
			var entries = column == DictionaryColumn.KEY
				? (sorting == DictionarySorting.ASCENDING ? dictionary.OrderBy(e => e.Key) : dictionary.OrderByDescending(e => e.Key))
				: (sorting == DictionarySorting.ASCENDING ? dictionary.OrderBy(e => e.Value) : dictionary.OrderByDescending(e => e.Value));
			return entries.ToDictionary(e => e.Key, e => e.Value);
		}
	}
}
