using System.Collections.Generic;
using Draderel.Utils;

namespace Draderel.Common.Interface
{
	public static class DictionaryExtension
	{
		/// <summary>
		/// The value of key as an Option: absent when the key or its value is missing.
		/// </summary>
		public static Option<string> GetOption(this IDictionary<string, string> dictionary, string key)
		{
			string value;
			return dictionary != null && key != null && dictionary.TryGetValue(key, out value) ? Option<string>.Create(value) : Option<string>.None;
		}
	}
}
