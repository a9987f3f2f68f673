/*
 * Fills the placeholders of delivery notice templates; the two constants are the plain and HTML
 * defaults used when the shop has set no body text.
 */
using System;
using Draderel.Common.Exchange.Logistiker;

namespace Draderel.Addon.Benachrichtigungen.Carrier
{
	/// <summary>
	/// Delivery notice mails: the default texts and the filling of their placeholders.
	/// </summary>
	public static class EMail
	{
		/// <summary>
		/// Lines end in CR LF; {Versanddatum} is not used here but is still filled when a shop's
		/// own template contains it.
		/// </summary>
		public const string defaultMessagePlain =
			"{Anrede},\r\n\r\nIhr Paket zur Bestellung {Bestellnummer} vom {Bestelldatum} ({Marktplatz}) wird heute zugestellt.\r\n" +
			"Sendungsnummer: {Sendungsnummer}\r\n\r\nLieferanschrift:\r\n{Firma}\r\n{Strasse}\r\n{PLZ} {Ort}\r\n{Land}\r\n\r\n" +
			"Mit freundlichen Grüßen\r\n{Shopname}\r\n{Homepage}";

		public const string defaultMessageHTML =
			"<p>{Anrede},</p><p>Ihr Paket zur Bestellung <b>{Bestellnummer}</b> vom {Bestelldatum} ({Marktplatz}) wird heute zugestellt.<br>" +
			"Sendungsnummer: {Sendungsnummer}</p><p>Lieferanschrift:<br>{Firma}<br>{Strasse}<br>{PLZ} {Ort}<br>{Land}</p>" +
			"<p>Mit freundlichen Grüßen<br>{Shopname}<br>{Homepage}</p>";

		/// <summary>
		/// The text with its placeholders replaced: order data from the shipment, sender (name, www) and
		/// the recipient's salutation and address.
		/// </summary>
		public static string generateText(string text, Sending doc, string name, string www, string company, string salutation,
			string street, string plz, string city, string country)
		{
			// A null template gives null, so a caller's missing text stays missing.
			if (text == null) return null;
			// Each null value becomes an empty string, so no placeholder survives in the result;
			// both dates are written as dd.MM.yyyy, and a missing send date gives an empty string.
			return text
				.Replace("{Anrede}", salutation ?? string.Empty)
				.Replace("{Firma}", company ?? string.Empty)
				.Replace("{Strasse}", street ?? string.Empty)
				.Replace("{PLZ}", plz ?? string.Empty)
				.Replace("{Ort}", city ?? string.Empty)
				.Replace("{Land}", country ?? string.Empty)
				.Replace("{Shopname}", name ?? string.Empty)
				.Replace("{Homepage}", www ?? string.Empty)
				.Replace("{Bestellnummer}", doc?.MarketplaceOrderId ?? string.Empty)
				.Replace("{Bestelldatum}", doc == null ? string.Empty : doc.OrderDate.ToString("dd.MM.yyyy"))
				.Replace("{Marktplatz}", doc?.Marketplace ?? string.Empty)
				.Replace("{Sendungsnummer}", doc?.IdentCode ?? string.Empty)
				.Replace("{Versanddatum}", doc?.SendDate?.ToString("dd.MM.yyyy") ?? string.Empty);
		}
	}
}
