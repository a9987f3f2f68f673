namespace Draderel.Common.Enums
{
	/// <summary>
	/// Order state on the marketplace.
	/// </summary>
	public enum Status
	{
		None = 0, Neu, OK, Changed, InPruefung, NichtFreigegeben, TransactionPending, Bezahlt, Versendet, PartialCanceled, Storniert,
		New = Neu, Payed = Bezahlt, Storno = Storniert,
	}
}

namespace Draderel.Common.Interface
{
	/// <summary>
	/// Order state as the user interface shows it (Bestellung.GuiBestellStatus).
	/// </summary>
	public enum GuiStatus
	{
		Offen, Bezahlt, Versandt, Storniert, Abgeschlossen
	}

	public enum Zahlungsart
	{
		Unknown = 0, Nicht_angegeben, Ohne, Andere, Vorkasse, Rechnung, Nachnahme, Lastschrift, Bankeinzug, Kreditkarte, Scheck,
		PayPal, PayPalPlus, SKRILL, BILLSAFE, ManoMano, NET_SALES, E_COMMERCE_SOFORTUEBERWEISUNG,
		CREDITCARD = Kreditkarte, PAYPAL_PLUS = PayPalPlus, E_COMMERCE_PAYPAL = PayPal, E_COMMERCE_BANKUEBERWEISUNG = Vorkasse,
		E_COMMERCE_NACHNAHME = Nachnahme,
	}
}
