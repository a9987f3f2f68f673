/*
 * Serializable data holders without logic: Zahlung records one received payment with amount, date,
 * transaction id and its method, and ZahlungDaten carries account or card details; unset members
 * stay null, zero or the enum's default.
 */
using System;

namespace Draderel.Common.Interface
{
	/// <summary>
	/// One payment received for an order.
	/// </summary>
	[Serializable]
	public class Zahlung
	{
		public decimal Betrag { get; set; }
		public string Hinweis { get; set; }
		public DateTime? ZahlungsDatum { get; set; }
		public string ZahlungsTransactionId { get; set; }
		public Zahlungsart Zahlungsart { get; set; }
		public bool ZahlungsartIstLastschrift { get; set; }
		/// <summary>
		/// The method as the merchandise system's own id and name, kept beside the Zahlungsart enum
		/// value.
		/// </summary>
		public long WawiZahlungsartId { get; set; }
		public string WawiZahlungsartName { get; set; }
	}

	/// <summary>
	/// Bank or card data of a payment.
	/// </summary>
	[Serializable]
	public class ZahlungDaten
	{
		public string Inhaber { get; set; }
		public string Bank { get; set; }
		public string Blz { get; set; }
		public string KontoNummer { get; set; }
		public string IBAN { get; set; }
		public string BIC { get; set; }
		public string KartenTyp { get; set; }
		public string Kartennummer { get; set; }
		public string Gueltigkeit { get; set; }
		public string CVV { get; set; }
	}
}
