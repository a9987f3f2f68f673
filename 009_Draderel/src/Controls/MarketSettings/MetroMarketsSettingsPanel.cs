/*
 * Shows a marketplace settings panel with three check boxes and a storefront selector. The
 * constructor builds a connector for the shop so it can list storefronts, and if that fails the
 * connector is left null. LoadSettings copies the settings into the controls and fills the
 * storefront list from the connector or from a fallback list. Only then does it set
 * finishedLoading, so the selection handler ignores the programmatic selection. SaveSettings reads
 * the controls back into the same settings object, taking the storefront code and language from
 * the chosen country; it does not write to a database itself.
 */
using System;
using DevExpress.XtraEditors;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Marketplace.MetroMarkets;
using System.Windows.Forms;
using Draderel.Common.Interface;
using Draderel.Common.Database.Unicorn;
using Draderel.Marketplace;
using System.Diagnostics;

namespace Draderel.Controls.MarketSettings
{
	internal class MetroMarketsSettingsPanel : MarketSpecificSettingsPanel
	{
		/// <summary>
		/// Assigned in LoadSettings and read back by SaveSettings and the storefront handler.
		/// </summary>
		private MetroMarketsShopSettings _settings;
		private readonly MetroMarketsConnector _connector;
		/// <summary>
		/// Stays false during loading, so the initial programmatic selection does not trigger the
		/// translation prompts.
		/// </summary>
		private bool finishedLoading;

		private System.ComponentModel.IContainer components;
		private Label lblRakutenVariations;
		private CheckEdit cheNoCsvAdd;
		private CheckEdit cheNoCsvUpdate;
		private Label lblSelectStorefront;
		private ComboBox cbStorefront;
		private CheckEdit cheImportTaxNumber;

		public override Marketplaces Market { get; } = Marketplaces.MetroMarkets;

		internal MetroMarketsSettingsPanel(UShop uShop)
		{
			try
			{
				InitializeComponent();
				InitializeLanguage();
			}
			catch (Exception ex)
			{
				Log.Warning(ex);
				ExceptionUtils.DoCatched(
					() => MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize")));
				Application.Exit();
			}
			try
			{
				// The cast yields null when the factory returns another connector type. Exceptions
				// are only logged, and LoadSettings then falls back to the static storefront list.
				_connector = MarketplaceConnectors.Create(uShop) as MetroMarketsConnector;
				_connector?.OnCreate();
			}
			catch (Exception ex)
			{
				Log.Warning(ex);
			}
		}

		/// <summary>
		/// In this method you should initialize language elements.
		/// </summary>
		private void InitializeLanguage()
		{
		}

		public override void LoadSettings(ShopSettings settings)
		{
			_settings = settings.To<MetroMarketsShopSettings>();
			// Not listing implies not updating. SaveSettings enforces the same rule again, so the
			// stored pair stays consistent whatever the check boxes say.
			if (_settings.NoCsvListing)
			{
				_settings.NoCsvUpdate = true;
			}
			cheNoCsvAdd.Checked = _settings.NoCsvListing;
			cheNoCsvUpdate.Checked = _settings.NoCsvUpdate;
			cbStorefront.Items.Clear();
			if (_connector != null)
			{
                foreach (var storefront in _connector.Storefronts)
                {
					// Items are German country names, so SaveSettings maps the selection back to a
					// country by that name.
					cbStorefront.Items.Add(storefront.Deutsch);
                }
            }
			if(cbStorefront.Items.Count == 0)
			{
                foreach (var storefront in MetroMarketsConnector.FallbackStorefronts)
                {
					cbStorefront.Items.Add(storefront.Deutsch);
                }
            }
			// The stored storefront code, or the DE code through WithFallback, is turned into a
			// country, and that country's German name is selected.
			var org = _settings?.Storefront.WithFallback(Land.DE.Iso2) ?? Land.DE.Iso2; 
			var stf = Land.GetLandFromIso(org); 
			cbStorefront.SelectedItem = stf.Deutsch;

			cheImportTaxNumber.Checked = _settings.ImportTaxNumbers;

			finishedLoading = true;
		}

		public override void SaveSettings()
		{
			_settings.NoCsvListing = cheNoCsvAdd.Checked;
			_settings.NoCsvUpdate = cheNoCsvUpdate.Checked;
			if(_settings.NoCsvListing)
			{
				_settings.NoCsvUpdate = true;
			}
			// Maps the German name back to a country, then stores its ISO2 code and its language
			// together.
			var selectedStorefront = Land.GetLand((string)cbStorefront.SelectedItem); 
			_settings.Storefront = selectedStorefront.Iso2;
			_settings.Language = selectedStorefront.Sprache;
			_settings.ImportTaxNumbers = cheImportTaxNumber.Checked;
		}

		/// <summary>
		/// Acts only after loading, when a storefront other than Germany is picked. It shows a
		/// notice that texts must be in the target market's language. If the licence allows
		/// automatic translation, it asks whether to enable it, sets the flag from the answer, and
		/// opens the documentation page on acceptance. Without that licence the flag is left
		/// untouched.
		/// </summary>
		private void cbStorefront_SelectedValueChanged(object sender, EventArgs e)
		{
			if(finishedLoading)
			{
				if (!cbStorefront.SelectedItem.ToString().Equals(Land.DE.Deutsch))
				{
					MessageBoxUnicorn.Show(true,
						"Bitte beachten Sie, dass Metro Markets die Texte"
						+ "\r\nwie Titel, Beschreibungen, Attribute, etc. ausschließlich"
						+ "\r\nin der Sprache des Zielmarktes akzeptiert."
						+ "\r\n\r\nSie können diese jedoch automatisch von unicorn 2"
						+ "\r\nmittels DeepL übersetzen lassen. Sprechen Sie zur Freischaltung"
						+ "\r\ngerne unsere Supportkollegen unter support@vendor-support.example an.");
					var licence = new LicenceModel();
					if (licence.DeepL)
					{
						if (MessageBoxUnicornWithButtons.Show(true, "Aktivieren", "Nicht aktivieren", "Automatische Übersetung aktivieren",
		"Ihr Account ist bereits für die Übersetzung freigeschaltet."
		+ "\r\n\r\nBeim autom. Übersetzungsservice werden nur Texte im Artikel übersetzt,"
		+ "\r\ndie noch nicht in der Sprache des Storefronts in JTL-Wawi vorliegen."
		+ "\r\nHierfür wird DeepL genutzt - es fallen Kosten in Höhe von"
		+ "\r\n30 EUR je 1 Milliion Zeichen für die Übersetzung an."
		+ "\r\n\r\nMöchten Sie die automatische Übersetzung nun aktivieren?") == System.Windows.Forms.DialogResult.OK)
						{
							_settings.DeepLAutomaticActive = true;
							MessageBoxUnicorn.Show(true, "Die automatische Übersetzung wurde aktiviert."
								+ "\r\n\r\nBitte lesen Sie sich nun den zugehörigen Dokumentationsartikel"
								+ "\r\nzum Übersetzungsservice durch, insbesondere zu den Thematiken:"
								+ "\r\n- Stopwords & Übersetzungsausschlüsse"
								+ "\r\n- Übersetzungen in JTL-Wawi finden"
								+ "\r\n\r\nDer Dokumentationsartikel:"
			+ "\r\nhttps://portal.vendor-support.example/support/solutions/articles/26000032410-wie-nutze-ich-die-%C3%BCbersetzung-der-artikeltexte-in-unicorn-2-"
												+ "\r\n\r\nVielen Dank");
							Process.Start("https://portal.vendor-support.example/support/solutions/articles/26000032410-wie-nutze-ich-die-%C3%BCbersetzung-der-artikeltexte-in-unicorn-2-");

						}
						else
						{
							_settings.DeepLAutomaticActive = false;
						}
					}
				}
			}
		}

		#region Designer

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// BeginInit and EndInit bracket the setup of the CheckEdit properties. The storefront
		/// label and combo box start hidden.
		/// </summary>
		private void InitializeComponent()
		{
			lblRakutenVariations = new Label();
			cheNoCsvAdd = new CheckEdit();
			cheNoCsvUpdate = new CheckEdit();
			lblSelectStorefront = new Label();
			cbStorefront = new ComboBox();
			cheImportTaxNumber = new CheckEdit();
			((System.ComponentModel.ISupportInitialize)cheNoCsvAdd.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)cheNoCsvUpdate.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)cheImportTaxNumber.Properties).BeginInit();
			SuspendLayout();
			// 
			// lblRakutenVariations
			// 
			lblRakutenVariations.AutoSize = true;
			lblRakutenVariations.Location = new System.Drawing.Point(3, 208);
			lblRakutenVariations.Name = "lblRakutenVariations";
			lblRakutenVariations.Size = new System.Drawing.Size(0, 13);
			lblRakutenVariations.TabIndex = 3;
			// 
			// cheNoCsvAdd
			// 
			cheNoCsvAdd.Location = new System.Drawing.Point(3, 3);
			cheNoCsvAdd.Name = "cheNoCsvAdd";
			cheNoCsvAdd.Properties.Caption = "Produktdaten NICHT listen (CSV)";
			cheNoCsvAdd.Size = new System.Drawing.Size(428, 20);
			cheNoCsvAdd.TabIndex = 15;
			// 
			// cheNoCsvUpdate
			// 
			cheNoCsvUpdate.Location = new System.Drawing.Point(3, 28);
			cheNoCsvUpdate.Name = "cheNoCsvUpdate";
			cheNoCsvUpdate.Properties.Caption = "Geänderte Produktdaten NICHT updaten";
			cheNoCsvUpdate.Size = new System.Drawing.Size(428, 20);
			cheNoCsvUpdate.TabIndex = 19;
			// 
			// lblSelectStorefront
			// 
			lblSelectStorefront.AutoSize = true;
			lblSelectStorefront.Location = new System.Drawing.Point(11, 91);
			lblSelectStorefront.Name = "lblSelectStorefront";
			lblSelectStorefront.Size = new System.Drawing.Size(53, 13);
			lblSelectStorefront.TabIndex = 25;
			lblSelectStorefront.Text = "Zielmarkt:";
			lblSelectStorefront.Visible = false;
			// 
			// cbStorefront
			// 
			cbStorefront.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			cbStorefront.DropDownStyle = ComboBoxStyle.DropDownList;
			cbStorefront.FormattingEnabled = true;
			cbStorefront.Location = new System.Drawing.Point(90, 88);
			cbStorefront.Name = "cbStorefront";
			cbStorefront.Size = new System.Drawing.Size(341, 21);
			cbStorefront.TabIndex = 24;
			cbStorefront.Visible = false;
			cbStorefront.SelectedValueChanged += cbStorefront_SelectedValueChanged;
			// 
			// cheImportTaxNumber
			// 
			cheImportTaxNumber.Location = new System.Drawing.Point(3, 54);
			cheImportTaxNumber.Name = "cheImportTaxNumber";
			cheImportTaxNumber.Properties.Caption = "SteuerNr, bzw. UStIdNr importieren";
			cheImportTaxNumber.Size = new System.Drawing.Size(428, 20);
			cheImportTaxNumber.TabIndex = 26;
			// 
			// MetroMarketsSettingsPanel
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = System.Drawing.SystemColors.Window;
			Controls.Add(cheImportTaxNumber);
			Controls.Add(lblSelectStorefront);
			Controls.Add(cbStorefront);
			Controls.Add(cheNoCsvUpdate);
			Controls.Add(cheNoCsvAdd);
			Controls.Add(lblRakutenVariations);
			Margin = new Padding(3, 8, 3, 8);
			Name = "MetroMarketsSettingsPanel";
			Size = new System.Drawing.Size(437, 112);
			((System.ComponentModel.ISupportInitialize)cheNoCsvAdd.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)cheNoCsvUpdate.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)cheImportTaxNumber.Properties).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion
	}
}
