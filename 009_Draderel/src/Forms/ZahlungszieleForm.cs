using Draderel.Data;

namespace Draderel.Forms
{
	// The payment-term dialog of the ribbon's second path; it edits the same settings as FormZahlungsziel.
	public class ZahlungszieleForm : FormZahlungsziel
	{
		public ZahlungszieleForm(Shop shop) : base(shop)
		{
		}
	}
}
