using System.Globalization;
using System.Linq;

namespace Draderel.Common.Database.Sex
{
	public static class Cleaning
	{
		/// <summary>
		/// First word of a first name, letters and hyphens only, written as in the name lists
		/// ("hans-peter " gives "Hans-Peter").
		/// </summary>
		public static string clean(string name)
		{
			var word = (name ?? string.Empty).Trim().Split(' ', '\t', ',', ';').FirstOrDefault() ?? string.Empty;
			var letters = new string(word.Where(c => char.IsLetter(c) || c == '-').ToArray()).ToLower(CultureInfo.GetCultureInfo("de-DE"));
			var chars = letters.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
				if (i == 0 || chars[i - 1] == '-')
					chars[i] = char.ToUpper(chars[i], CultureInfo.GetCultureInfo("de-DE"));
			return new string(chars);
		}
	}
}
