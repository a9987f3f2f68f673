/*
 * Edits ManoMano's shop-wide shipping values: the free-shipping limit, the extra cost per article
 * and free returns. The values are read from the ManoMano view of the shop settings, and OK writes
 * them back and saves them through DataModel.UnicornModel.
 */
using System.Windows.Forms;
using Draderel.Common.Settings.Shops;
using Draderel.Data;
using Draderel.Forms.Templates;

namespace Draderel.Forms
{
	// ManoMano: the shop-wide shipping values, shown before the per-group costs are edited.
	public class FormManoManoVersandkostenStandardVsGrid : FormPopupTemplate
	{
		public FormManoManoVersandkostenStandardVsGrid(Shop shop)
		{
			Text = "ManoMano " + LanguageModel.GetText("txtShippingCost");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			// The settings are edited through their ManoMano view, and that view is what gets
			// saved.
			var settings = shop.Settings.To<ManoManoShopSettings>();
			var layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(12), Dock = DockStyle.Fill };
			// Both fields accept 0 to 100000 with two decimals. A stored value outside that range
			// makes the assignment to Value throw.
			var nudLimit = new NumericUpDown { DecimalPlaces = 2, Maximum = 100000, Value = (decimal)settings.ShippingCostLimit };
			var nudAdditional = new NumericUpDown { DecimalPlaces = 2, Maximum = 100000, Value = (decimal)settings.AdditionalShippingCostPerArticle };
			var cheFreeRetour = new CheckBox { Text = "Kostenlose Retoure", AutoSize = true, Checked = settings.ShippingCostFreeRetour };
			layout.Controls.Add(new Label { Text = "Versandkostenfrei ab:", AutoSize = true, Anchor = AnchorStyles.Left });
			layout.Controls.Add(nudLimit);
			layout.Controls.Add(new Label { Text = "Zusätzliche Versandkosten je Artikel:", AutoSize = true, Anchor = AnchorStyles.Left });
			layout.Controls.Add(nudAdditional);
			layout.Controls.Add(cheFreeRetour);
			// The check box spans both columns of its row.
			layout.SetColumnSpan(cheFreeRetour, 2);
			var btnOk = new Button { Text = LanguageModel.GetText("txtOk"), DialogResult = DialogResult.OK };
			// The values go back only on OK and are converted from decimal to double. Cancel
			// leaves the settings untouched.
			btnOk.Click += (s, e) =>
			{
				settings.ShippingCostLimit = (double)nudLimit.Value;
				settings.AdditionalShippingCostPerArticle = (double)nudAdditional.Value;
				settings.ShippingCostFreeRetour = cheFreeRetour.Checked;
				DataModel.UnicornModel.Save(shop.UnicornShop, settings);
			};
			var btnCancel = new Button { Text = LanguageModel.GetText("txtCancel"), DialogResult = DialogResult.Cancel };
			layout.Controls.Add(btnOk);
			layout.Controls.Add(btnCancel);
			Controls.Add(layout);
			AcceptButton = btnOk;
			CancelButton = btnCancel;
		}
	}
}
