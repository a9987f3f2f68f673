/*
 * String helpers built around HasContent. Text counts as empty when it is null or only white
 * space, and, when requested, after stripping HTML tags and removing blanks. WithFallback,
 * IsNullOrEmpty and ReplaceNewLineWith all rely on it.
 */
using System.Text.RegularExpressions;
using Draderel.Utils;

namespace System
{
	public static class StringExtensions
	{
		public static string WithFallback(this string str, string fallback, bool noHtmlTagsAndBlanks = false) 
		{
			if (str.HasContent(noHtmlTagsAndBlanks)) return str;
			return fallback;
		}

		/// <summary>
		/// An exception message, or a fixed text when the message is empty.
		/// </summary>
		public static string WithFallbackNoExcMsg(this string str) => str.WithFallback("No Exception Message");

		/// <summary>
		/// values must not be null, and a null str matches a null entry.
		/// </summary>
		public static bool EqualsAny(this string str, Collections.Generic.IEnumerable<string> values, StringComparison comparison)
		{
			foreach (var value in values)
			{
				if (string.Equals(str, value, comparison)) return true;
			}
			return false;
		}

		public static bool HasContent(this string str, bool noHtmlTagsAndBlanks = false) 
		{
			if (str == null) return false;
			if(noHtmlTagsAndBlanks)
			{
				// Tags are stripped before blanks are removed, so text made only of markup and
				// spaces counts as empty.
				str = HtmlUtils.StripHtml(str);
				str = str.ExceptBlanks();
			}
			// Without the flag, Trim drops leading and trailing white space, so "  " counts as
			// empty.
			if (str.Trim().Length == 0) return false;
			return true;
		}

		/// <summary>
		/// A value's text has content (null has none).
		/// </summary>
		public static bool HasContent(this object value) => TextUtils.HasContent(value);

		/// <summary>
		/// The text with its first letter in upper case.
		/// </summary>
		public static string UppercaseFirst(this string str) => string.IsNullOrEmpty(str) ? str : char.ToUpper(str[0]) + str.Substring(1);

		/// <summary>
		/// Unlike string.IsNullOrEmpty, this also treats whitespace-only text as empty.
		/// </summary>
		public static bool IsNullOrEmpty(this string str, bool noHtmlTagsAndBlanks = false) 
		{
			return !str.HasContent(noHtmlTagsAndBlanks);
		}

		public static string Left(this string str, int length)
		{
			var returnValue = str;
			// A null string is returned as null.
			if (str != null && str.Length > length)
			{
				returnValue = str.Substring(0, length);
			}
			return returnValue;
		}

		public static string ReplaceNewLineWith(this string str, string replacementString) 
		{
			// Null or whitespace-only text is returned unchanged.
			if (!str.HasContent()) return str;
			// Environment.NewLine is replaced first, and the regex then catches any remaining
			// CRLF, lone CR or lone LF. For example, "a\r\nb\nc" with "; " becomes "a; b; c".
			str = str.Replace(Environment.NewLine, replacementString);
			return Regex.Replace(str, @"\r\n?|\n", replacementString);
		}

		public static string RemoveNewLine(this string str) 
		{
			return str.ReplaceNewLineWith(string.Empty);
		}

		public static string ExceptBlanks(this string str)
		{
			if (str == null)
			{
				return null;
			}

			var length = str.Length;
			// Characters are compacted within a copied array, with targetIdx trailing i, and only
			// the kept prefix becomes the result.
			var charArray = str.ToCharArray();

			var targetIdx = 0;
			for (int i = 0; i < length; i++)
			{
				char currentChar = charArray[i];
				switch (currentChar)
				{
					// These cases are the characters Unicode marks as white space; continue drops
					// each one without copying it.
					case '\u0009':
					case '\u000A':
					case '\u000b':
					case '\u000C':
					case '\u000D':
					case '\u0020':
					case '\u0085':
					case '\u00A0':
					case '\u1680':
					case '\u2000':
					case '\u2001':
					case '\u2002':
					case '\u2003':
					case '\u2004':
					case '\u2005':
					case '\u2006':
					case '\u2007':
					case '\u2008':
					case '\u2009':
					case '\u200A':
					case '\u2028':
					case '\u2029':
					case '\u202F':
					case '\u205F':
					case '\u3000':continue;
				}
				charArray[targetIdx++] = currentChar;
			}

			return new string(charArray, 0, targetIdx);
		}
	}
}
