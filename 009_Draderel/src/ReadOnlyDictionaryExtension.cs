using System.Collections.Generic;

namespace Draderel
{
	internal static class ReadOnlyDictionaryExtension
	{
		// The value for the key, or the fallback when the key is null or missing (as ListExtension.Get).
		public static TValue Get<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> dictionary, TKey key, TValue fallback)
		{
			return key != null && dictionary.TryGetValue(key, out var value) ? value : fallback;
		}
	}
}
