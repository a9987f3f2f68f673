using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Draderel.Utils
{
	/// <summary>
	/// Where TextUtils.Cut puts the dots of a shortened text.
	/// </summary>
	public enum Points
	{
		Ende,
		Mitte,
		Three,
		Dot
	}

	public static class TextUtils
	{
		public static bool HasContent(string text, bool noHtmlTagsAndBlanks = false)
		{
			return text.HasContent(noHtmlTagsAndBlanks);
		}

		public static bool HasContent(object value)
		{
			return value != null && !(value is DBNull) && value.ToString().HasContent();
		}

		/// <summary>
		/// Shortens the text to length characters.
		/// </summary>
		public static string Cut(this string text, int length)
		{
			if (text == null || text.Length <= length) return text;
			return text.Substring(0, length);
		}

		/// <summary>
		/// Shortens the text to length characters and marks the cut with "...": at the end (Ende,
		/// Three) or in the middle (Mitte). With pointsWithin the dots count into length.
		/// </summary>
		public static string Cut(string text, int length, Points points, bool pointsWithin)
		{
			var dots = points == Points.Dot ? "." : "...";
			if (text == null || text.Length <= length) return text;
			var keep = pointsWithin ? Math.Max(0, length - dots.Length) : length;
			if (points == Points.Mitte)
			{
				var head = (keep + 1) / 2;
				return text.Substring(0, head) + dots + text.Substring(text.Length - (keep - head));
			}
			return text.Substring(0, keep) + dots;
		}

		/// <summary>
		/// With trim the text is trimmed first; with points the cut is marked within length.
		/// </summary>
		public static string Cut(this string text, int length, Points? points = null, bool trim = false)
		{
			if (trim) text = text?.Trim();
			return points.HasValue ? Cut(text, length, points.Value, true) : text.Cut(length);
		}

		public static string ReplaceLastOccurrence(string text, string find, string replace)
		{
			if (text == null || !find.HasContent()) return text;
			var index = text.LastIndexOf(find, StringComparison.Ordinal);
			if (index < 0) return text;
			return text.Remove(index, find.Length).Insert(index, replace);
		}

		/// <summary>
		/// The value's text; null and DBNull give null.
		/// </summary>
		public static string ToString<T>(T value)
		{
			if (value == null || value is DBNull) return null;
			return value.ToString();
		}

		/// <summary>
		/// Parses the text, or gives the fallback when it is empty or cannot be parsed.
		/// </summary>
		public static T CatchParseErrors<T>(object value, Func<string, T> parse, T fallback)
		{
			return ToString(value).CatchParseErrors(parse, fallback);
		}

		public static T CatchParseErrors<T>(this string text, Func<string, T> parse, T fallback)
		{
			if (!text.HasContent()) return fallback;
			try
			{
				return parse(text);
			}
			catch (Exception)
			{
				return fallback;
			}
		}

		/// <summary>
		/// "1", "true", "y", "yes", "j", "ja" and "on" are true, any other text false.
		/// </summary>
		public static bool DecodeBool(this string text, bool fallback = false)
		{
			if (!text.HasContent()) return fallback;
			switch (text.Trim().ToLowerInvariant())
			{
				case "1":
				case "true":
				case "y":
				case "yes":
				case "j":
				case "ja":
				case "on":
					return true;
				default:
					return false;
			}
		}

		public static T DecodeEnum<T>(string text, T fallback) where T : struct
		{
			T result;
			return text.HasContent() && Enum.TryParse(text.Trim(), true, out result) ? result : fallback;
		}

		public static string Implode<T>(IEnumerable<T> values, string separator)
		{
			return values == null ? string.Empty : string.Join(separator, values);
		}

		/// <summary>
		/// Adds value to text, with the separator between them when both have content.
		/// </summary>
		public static string Append(this string text, string value, string separator)
		{
			if (!value.HasContent()) return text;
			if (!text.HasContent()) return value;
			return text + separator + value;
		}

		public static bool IsDigitsOnly(string text)
		{
			return text.HasContent() && text.All(char.IsDigit);
		}

		public static bool IsDigitsOnlyWithSeparator(string text, char separator)
		{
			return text.HasContent() && text.All(c => char.IsDigit(c) || c == separator) && text.Count(c => c == separator) <= 1
				&& text[0] != separator && text[text.Length - 1] != separator;
		}

		/// <summary>
		/// The number made of the text's digits (at most 18 of them); 0 without digits.
		/// </summary>
		public static long ExtractDigitsToInt(string text)
		{
			var digits = new string((text ?? string.Empty).Where(char.IsDigit).Take(18).ToArray());
			return digits.Length == 0 ? 0 : long.Parse(digits);
		}

		public static int CountLines(string text)
		{
			if (!text.HasContent()) return 0;
			return text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries).Count(l => l.HasContent());
		}

		public static string RemoveStrings(string text, IEnumerable<string> strings)
		{
			if (text == null) return null;
			foreach (var s in strings.Where(s => s.HasContent()))
				text = text.Replace(s, string.Empty);
			return text.Trim();
		}

		public static string RemoveLastChar(this string text)
		{
			if (!text.HasContent()) return text;
			return text.Substring(0, text.Length - 1);
		}

		/// <summary>
		/// Escapes a value for a single-quoted part of a connection string.
		/// </summary>
		public static string ConvertSonderzeichen(this string text)
		{
			return text?.Replace("'", "''");
		}

		public static bool ContainsAny(this string text, IEnumerable<string> values, StringComparison comparison)
		{
			return text != null && values.Any(v => text.IndexOf(v, comparison) >= 0);
		}

		public static bool ContainsNone(this string text, IEnumerable<string> values, StringComparison comparison)
		{
			return !text.ContainsAny(values, comparison);
		}

		public static bool HasColumn(this IDataRecord record, string name)
		{
			for (var i = 0; i < record.FieldCount; i++)
				if (record.GetName(i).Equals(name, StringComparison.OrdinalIgnoreCase))
					return true;
			return false;
		}
	}
}
