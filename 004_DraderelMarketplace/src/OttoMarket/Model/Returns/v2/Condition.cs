using System;
using System.ComponentModel;
using Draderel.Common.Database;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Marketplace.OttoMarket.Model.Returns.v2
{
	/// <summary>
	/// Condition of a returned item as the returns API (v2) reports and accepts it.
	/// </summary>
	public enum Condition
	{
		[Description("A - einwandfrei")]
		A,
		[Description("B - leichte Gebrauchsspuren")]
		B,
		[Description("C - beschädigt")]
		C,
		[Description("X - nicht verkaufsfähig")]
		X
	}

	public class ReturnedPositionItem
	{
		public Condition? Condition { get; set; }

		public static Condition? GetConditionFromOttoConditionString(string condition)
			=> Enum.TryParse(condition?.Trim(), true, out Condition value) ? value : (Condition?) null;

		// The text GetConditionFromOttoConditionString reads back, e.g. "A".
		public static string GetOttoConditionStringFromCondition(Condition condition) => condition.ToString();
	}

	public static class ConditionExtensions
	{
		/// <summary>
		/// The return condition matching a Wawi item condition by its German name; null without match.
		/// </summary>
		public static Condition? TryMapConditionFromWawi(this TZustand zustand, DatabaseConnector wawi)
		{
			var name = TZustandSprache.Get(wawi, zustand.Id, 1)?.Name?.Trim().ToLowerInvariant();
			switch (name)
			{
				case "neu":
				case "wie neu":
					return Condition.A;
				case "gebraucht":
				case "b-ware":
				case "sehr gut":
				case "gut":
					return Condition.B;
				case "beschädigt":
				case "defekt":
					return Condition.C;
				default:
					return null;
			}
		}
	}
}
