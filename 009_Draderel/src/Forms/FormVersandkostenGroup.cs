/*
 * Shows a grid of shipping methods and costs for the article's market and fills it from the
 * article's stored settings. On OK it writes the parsed rows back into that same settings object
 * and saves it. The fixed keys passed by a subclass always appear as rows, followed by any other
 * keys already stored, and the user may add rows. For a real article the top bar can copy the
 * costs of shipping group 1 to 5 into the grid, which only counts once OK saves them. Each
 * subclass just picks the keys for one market.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Draderel.Common;
using Draderel.Common.Settings;
using Draderel.Data;
using Draderel.Forms.Templates;

namespace Draderel.Forms
{
	// Shipping costs of one article or shipping group (WawiId -1..-5): one cost per key of
	// ArtikelSettings.VersandkostenGroup ("ShippingCosts" is the main cost); empty rows are not stored.
	public class FormVersandkostenGroup : FormPopupTemplate
	{
		private readonly Shop shop;
		private readonly Artikel artikel;
		/// <summary>
		/// Public so that callers can read the saved costs after the dialog closes; btnOk_Click
		/// replaces its VersandkostenGroup.
		/// </summary>
		public readonly ArtikelSettings settings;
		private readonly DataGridView dgvKosten = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = true, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
		private readonly ComboBox cbxGroup = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 60 };
		private readonly string[] keys;

		public FormVersandkostenGroup(Shop shop, Artikel artikel, params string[] keys)
		{
			this.shop = shop;
			this.artikel = artikel;
			this.keys = keys;
			Text = LanguageModel.GetText("txtShippingCost") + " - " + shop.Market.Name;
			ClientSize = new System.Drawing.Size(420, 420);
			dgvKosten.Columns.Add("colKey", LanguageModel.GetText("txtShippingMethod"));
			dgvKosten.Columns.Add("colValue", LanguageModel.GetText("txtShippingCost"));
			var top = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
			top.Controls.Add(new Label { Text = LanguageModel.GetText("txtPriceFromShippinggroup"), AutoSize = true, Anchor = AnchorStyles.Left });
			cbxGroup.Items.AddRange(new object[] { "1", "2", "3", "4", "5" });
			cbxGroup.SelectedIndex = 0;
			top.Controls.Add(cbxGroup);
			var btnAccept = new Button { Text = LanguageModel.GetText("txtOverwrite"), AutoSize = true };
			// Index 0..4 maps to WawiId -1..-5, so the third entry loads the settings stored under
			// -3. Only the grid changes; the article's own settings stay untouched until OK.
			btnAccept.Click += (s, e) => ShowKosten(DataModel.UnicornModel.LoadSettings(shop.UnicornShop, new Artikel { WawiId = -(cbxGroup.SelectedIndex + 1) }));
			top.Controls.Add(btnAccept);
			// A shipping group itself takes no costs from another group.
			top.Visible = artikel.WawiId > 0;
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
			var btnCancel = new Button { Text = LanguageModel.GetText("txtCancel"), DialogResult = DialogResult.Cancel };
			var btnOk = new Button { Text = LanguageModel.GetText("txtOk") };
			btnOk.Click += btnOk_Click;
			buttons.Controls.Add(btnCancel);
			buttons.Controls.Add(btnOk);
			// The grid is added before the top and bottom bars because docking runs in reverse
			// order of adding, so the grid fills what the bars leave.
			Controls.Add(dgvKosten);
			Controls.Add(top);
			Controls.Add(buttons);
			CancelButton = btnCancel;
			// Loaded after the grid columns exist, so ShowKosten has columns to fill.
			settings = DataModel.UnicornModel.LoadSettings(shop.UnicornShop, artikel);
			ShowKosten(settings);
		}

		private void ShowKosten(ArtikelSettings source)
		{
			var kosten = source.VersandkostenGroup ?? new Dictionary<string, double>();
			dgvKosten.Rows.Clear();
			// Union keeps the fixed keys first, in their given order, and drops stored keys
			// already among them. For example, keys ShippingCosts, dhl and stored dhl, ups give
			// the rows ShippingCosts, dhl, ups.
			foreach (var key in keys.Union(kosten.Keys))
			{
				// Costs are written with two decimals in the current culture, so 4.9 shows as 4,90
				// under a German culture. A key without a stored cost gets an empty cell.
				dgvKosten.Rows.Add(key, kosten.TryGetValue(key, out var value) ? value.ToString("0.00") : string.Empty);
			}
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			var kosten = new Dictionary<string, double>();
			foreach (DataGridViewRow row in dgvKosten.Rows)
			{
				// The grid's new-row line has null cells. Convert.ToString turns them into empty
				// text, so that row is skipped below.
				var key = Convert.ToString(row.Cells[0].Value)?.Trim();
				// A comma becomes a point so that both 4,90 and 4.90 parse as 4.9 with the
				// invariant culture.
				var text = Convert.ToString(row.Cells[1].Value)?.Trim().Replace(',', '.');
				if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(text))
				{
					continue;
				}
				if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
				{
					// The first unparsable cost stops the save: nothing is stored, and the dialog
					// stays open naming the key.
					MessageBoxUnicorn.Show(true, LanguageModel.GetText("txtShippingCost") + ": " + key);
					return;
				}
				// A key entered in two rows keeps the value of the last one.
				kosten[key] = value;
			}
			// The whole map is replaced, so rows the user emptied vanish from the stored settings.
			settings.VersandkostenGroup = kosten;
			DataModel.UnicornModel.Save(shop.UnicornShop, artikel, settings);
			Close();
		}
	}

	public class FormHoodVersandkosten : FormVersandkostenGroup
	{
		public FormHoodVersandkosten(Shop shop, Artikel artikel) : base(shop, artikel, "ShippingCosts") { }
	}

	public class FormMeinPaketVersandkosten : FormVersandkostenGroup
	{
		public FormMeinPaketVersandkosten(Shop shop, Artikel artikel) : base(shop, artikel, "ShippingCosts") { }
	}

	public class FormRicardoVersandkosten : FormVersandkostenGroup
	{
		public FormRicardoVersandkosten(Shop shop, Artikel artikel) : base(shop, artikel, "ShippingCosts") { }
	}

	public class FormOttoVersandkosten : FormVersandkostenGroup
	{
		public FormOttoVersandkosten(Shop shop, Artikel artikel) : base(shop, artikel, "ShippingCosts") { }
	}

	public class FormWishVersandkosten : FormVersandkostenGroup
	{
		public FormWishVersandkosten(Shop shop, Artikel artikel) : base(shop, artikel, "ShippingCosts") { }

		public ArtikelSettings Settings => settings;
	}

	// Idealo reads "ShippingCosts" and one key per carrier offered for direct purchase.
	public class FormIdealoVersandkosten : FormVersandkostenGroup
	{
		/// <summary>
		/// All sixteen keys show as rows even when no cost is stored for them.
		/// </summary>
		public FormIdealoVersandkosten(Shop shop, Artikel artikel) : base(shop, artikel, "ShippingCosts", "dp", "dhl", "dpd", "fedex", "gls", "hermes", "iloxx", "liefery", "oep", "parcelone", "sp", "tnt", "trans", "ups", "spedition") { }
	}
}
