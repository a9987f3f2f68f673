/*
 * Holds a value that may be absent; Create treats null as absent, and Map, Apply, Handle and
 * GetOrDefault branch on HasValue. TryMap wraps Map so a throwing function gives an absent result,
 * which the parse extensions use to turn bad text into None.
 */
using System;
using System.Globalization;

namespace Draderel.Utils
{
	/// <summary>
	/// A value that may be absent. Map and Apply run only when a value is present; Handle runs only
	/// when it is absent.
	/// </summary>
	[Serializable]
	public class Option<T>
	{
		private readonly T value;

		public bool HasValue { get; }

		private Option(T value, bool hasValue)
		{
			this.value = value;
			HasValue = hasValue;
		}

		public static Option<T> None => new Option<T>(default(T), false);

		public static Option<T> Create(T value)
		{
			// Create(null) gives an absent option, so a present option never holds null.
			return new Option<T>(value, value != null);
		}

		public Option<TResult> Map<TResult>(Func<T, TResult> map)
		{
			// A map that returns null gives None, because its result also goes through Create.
			return HasValue ? Option<TResult>.Create(map(value)) : Option<TResult>.None;
		}

		public Option<TResult> TryMap<TResult>(Func<T, TResult> map)
		{
			try
			{
				return Map(map);
			}
			catch (Exception)
			{
				return Option<TResult>.None;
			}
		}

		public Option<T> Apply(Action<T> action)
		{
			if (HasValue)
				action(value);
			return this;
		}

		public Option<T> Handle(Action ifAbsent)
		{
			if (!HasValue)
				ifAbsent();
			return this;
		}

		public T GetOrDefault(T fallback = default(T))
		{
			return HasValue ? value : fallback;
		}
	}

	public static class OptionExtension
	{
		public static Option<int> ParseInt32(this Option<string> option)
		{
			return option.TryMap(s => int.Parse(s.Trim(), CultureInfo.InvariantCulture));
		}

		public static Option<decimal> ParseDecimal(this Option<string> option)
		{
			// A comma is read as the decimal point: " 1,5 " becomes 1.5; "1.234,5" cannot be
			// parsed and gives None.
			return option.TryMap(s => decimal.Parse(s.Trim().Replace(',', '.'), CultureInfo.InvariantCulture));
		}
	}
}
