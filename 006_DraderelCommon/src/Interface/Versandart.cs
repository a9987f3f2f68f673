using System;

namespace Draderel.Common.Interface
{
	/// <summary>
	/// Shipping method of the merchandise system.
	/// </summary>
	[Serializable]
	public class Versandart : WawiObject
	{
		public string Name { get; set; }
		public bool Aktiv { get; set; }
		public bool EigeneVersandart { get; set; }
		public int MainVersandart { get; set; }
		public int Priorität { get; set; }
	}

	/// <summary>
	/// Per-shop setting of one payment method: active, payment term and an extra value (for PayPal
	/// the fallback account).
	/// </summary>
	[Serializable]
	public class ZahlungsartEinstellung
	{
		public ZahlungsartEinstellung()
		{
		}

		public ZahlungsartEinstellung(Zahlungsart zahlungsart)
		{
			Zahlungsart = zahlungsart;
		}

		public Zahlungsart Zahlungsart { get; set; }
		public string Name => Zahlungsart.ToString().Replace('_', ' ');
		public bool Aktiv { get; set; }
		public int Zahlungsziel { get; set; }
		public string Option1 { get; set; } = string.Empty;
		public bool Option1Enabled => Zahlungsart == Zahlungsart.PayPal || Zahlungsart == Zahlungsart.PayPalPlus;
	}
}
