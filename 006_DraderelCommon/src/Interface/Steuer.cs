using System;
using System.Collections.Concurrent;

namespace Draderel.Common.Interface
{
	/// <summary>
	/// A VAT rate in percent. GetSteuer hands out one shared instance per rate, so instances can be
	/// compared and used as keys by reference.
	/// </summary>
	[Serializable]
	public class Steuer
	{
		private static readonly ConcurrentDictionary<decimal, Steuer> Steuern = new ConcurrentDictionary<decimal, Steuer>();

		public static readonly Steuer Undefined = new Steuer(-1m);
		public static readonly Steuer NoMwSt = GetSteuer(0m);
		public static readonly Steuer MwSt7 = GetSteuer(7m);
		public static readonly Steuer MwSt19 = GetSteuer(19m);

		private Steuer(decimal satz)
		{
			Satz = satz;
		}

		public decimal Satz { get; }

		public static Steuer GetSteuer(decimal satz) => Steuern.GetOrAdd(decimal.Round(satz, 2), s => new Steuer(s));

		public static decimal CalcBrutto(decimal netto, Steuer steuer) => steuer == null || steuer.Satz <= 0 ? netto : netto * (steuer.Satz / 100 + 1);

		public static decimal CalcNetto(decimal brutto, Steuer steuer) => steuer == null || steuer.Satz <= 0 ? brutto : brutto / (steuer.Satz / 100 + 1);

		public override bool Equals(object obj) => obj is Steuer other && other.Satz == Satz;

		public override int GetHashCode() => Satz.GetHashCode();

		public override string ToString() => this == Undefined ? "Undefined" : $"{Satz:0.##}%";
	}
}
