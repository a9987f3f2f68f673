/*
 * Carries an order cancellation with its reason, which ReasonAsString turns into German display
 * text, and a voucher record with code, discount and remark.
 */
using System;

namespace Draderel.Common.Interface
{
	/// <summary>
	/// Cancellation of an order with its reason.
	/// </summary>
	[Serializable]
	public class Storno
	{
		public Storno(Bestellung bestellung, StornoReason reason)
		{
			Bestellung = bestellung;
			Reason = reason;
		}

		public Bestellung Bestellung { get; set; }
		public StornoReason Reason { get; set; }

		public string ReasonAsString
		{
			get
			{
				switch (Reason)
				{
					case StornoReason.BUYER_CANCELED: return "Vom Käufer storniert";
					case StornoReason.REASON_INCOMPLETE_ITEMS: return "Artikel nicht vollständig lieferbar";
					case StornoReason.Refunded: return "Erstattet";
					case StornoReason.BestellungGeandert: return "Bestellung geändert";
					// Any reason without its own case, such as a value cast from an undefined
					// number, shows the enum's name or number instead.
					default: return Reason.ToString();
				}
			}
		}
	}

	[Serializable]
	public class Gutschein
	{
		public string Code { get; set; }
		public decimal Rabatt { get; set; }
		public string Bemerkung { get; set; }
	}
}
