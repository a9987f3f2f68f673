/*
 * Sets up the new-shop wizard form for the shop's marketplace: branding, licensed add-on groups,
 * control dependencies and the payment-method grid. Initialize first adjusts the progress bar and
 * function checkboxes. It then picks header text and pictures per marketplace, loads the access
 * and settings panels from _shop, and wires the checkbox handlers that enable or disable dependent
 * inputs. Next it enables the add-on groups according to licence queries and finishes by filling
 * the payment grid through LoadZahlungsarten. LoadZahlungsarten relies on
 * InitializeZahlungsartenDGV to rebuild the grid with a hidden first row. The row-count test that
 * decides the grid's visibility depends on that row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Controls;
using Draderel.Data;
using Draderel.Forms.Templates;
using Draderel.Licence;
using Draderel.Properties;

namespace Draderel.Forms.Wizard
{
	public partial class WizardNewShop : FormPopupTemplate
	{
		/// <summary>
		/// Prepares every wizard page for the current shop; it expects _shop, _shop.Market,
		/// _connector and the panel fields to be set before it runs, since all are dereferenced
		/// without checks.
		/// </summary>
		private void Initialize()
		{
			// The window title shows the market's display name rather than a fixed caption.
			Text = _shop.Market.Name;

			// The progress bar counts pages from zero, so its maximum is the page count minus one;
			// with 5 pages the bar runs from 0 to 4.
			pbPanelStep.Properties.Maximum = wizardControl1.Pages.Count - 1;
			pbPanelStep.Properties.Step = 0;

			// When the connector reports this feature, the article and category functions are
			// forced off and locked. This runs before the mirroring handlers further down are
			// attached, so these assignments do not trigger them.
			if (_connector.Supports(Features.DeaktivateAutoCreateBilder))
			{
				cheFunctionArticle.Checked = (false);
				cheFunctionCategories.Checked = (false);
				cheFunctionArticle.Enabled = (false);
				cheFunctionCategories.Enabled = (false);
			}

			// Each branch sets the header text and puts the same image into all four picture
			// boxes. Some branches set only the header, and the final group of cases changes
			// nothing. There is no default, so an unlisted marketplace keeps whatever the designer
			// set.
			switch (_shop.Market.MarketplaceName)
			{
				#region APILOKAL
				case Marketplaces.APILOKAL:
					lblMarketplaceHeader.Text = LanguageModel.GetText("txtInfoApiLokal");
					picMarketplace.Image = Resources.apilokal_angepasst;
					picMarketplace2.Image = Resources.apilokal_angepasst;
					picVersandkosten.Image = Resources.apilokal_angepasst;
					picZahlungsarten.Image = Resources.apilokal_angepasst;
					break;
				#endregion APILOKAL

				#region APIWEB
				case Marketplaces.APIWeb:
					lblMarketplaceHeader.Text = LanguageModel.GetText("txtInfoApiWeb");
					picMarketplace.Image = Resources.apiweb_angepasst;
					picMarketplace2.Image = Resources.apiweb_angepasst;
					picVersandkosten.Image = Resources.apiweb_angepasst;
					picZahlungsarten.Image = Resources.apiweb_angepasst;
					break;
				#endregion APIWEB

				#region AUVITO
				case Marketplaces.Auvito:
					lblMarketplaceHeader.Text = LanguageModel.GetText("txtInfoAuvito");
					picMarketplace.Image = Resources.auvito_original;
					picMarketplace2.Image = Resources.auvito_original;
					picVersandkosten.Image = Resources.auvito_original;
					picZahlungsarten.Image = Resources.auvito_original;
					break;
				#endregion AUVITO

				#region DAWANDA
				case Marketplaces.DaWanda:
					lblMarketplaceHeader.Text = LanguageModel.GetText("txtInfoDaWanda");
					picMarketplace.Image = Resources.dawanda_angepasst;
					picMarketplace2.Image = Resources.dawanda_angepasst;
					picVersandkosten.Image = Resources.dawanda_angepasst;
					picZahlungsarten.Image = Resources.dawanda_angepasst;
					break;
				#endregion DAWANDA

				#region HITMEISTER
				case Marketplaces.Hitmeister:
					{
						lblMarketplaceHeader.Text = LanguageModel.GetText("txtInfoHitmeister");
						// The image shown depends on the current local time compared with a fixed
						// cutoff parsed with the invariant culture. Up to and including the cutoff
						// the first image set is used, and after it the second.
						var endDate = DateTime.ParseExact("2021-04-13 23:59:59", "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
						if (DateTime.Now <= endDate)
						{
							picMarketplace.Image = Resources.real_angepasst;
							picMarketplace2.Image = Resources.real_angepasst;
							picVersandkosten.Image = Resources.real_angepasst;
							picZahlungsarten.Image = Resources.real_angepasst;
						}
						else
						{
							picMarketplace.Image = Resources.kaufland_angepasst;
							picMarketplace2.Image = Resources.kaufland_angepasst;
							picVersandkosten.Image = Resources.kaufland_angepasst;
							picZahlungsarten.Image = Resources.kaufland_angepasst;
						}

						break;
					}
				#endregion HITMEISTER

				#region HOOD
				case Marketplaces.Hood:
					lblMarketplaceHeader.Text = LanguageModel.GetText("txtInfoHood");
					picMarketplace.Image = Resources.hood_angepasst;
					picMarketplace2.Image = Resources.hood_angepasst;
					picVersandkosten.Image = Resources.hood_angepasst;
					picZahlungsarten.Image = Resources.hood_angepasst;
					break;
				#endregion HOOD

				#region MEINPAKET
				case Marketplaces.MeinPaket:
					lblMarketplaceHeader.Text = LanguageModel.GetText("txtInfoMeinPaket");
					picMarketplace.Image = Resources.allyouneed_angepasst;
					picMarketplace2.Image = Resources.allyouneed_angepasst;
					picVersandkosten.Image = Resources.allyouneed_angepasst;
					picZahlungsarten.Image = Resources.allyouneed_angepasst;
					break;
				#endregion MEINPAKET

				#region RAKUTEN
				case Marketplaces.Rakuten:
					lblMarketplaceHeader.Text = LanguageModel.GetText("txtInfoRakuten");
					picMarketplace.Image = Resources.rakuten_angepasst;
					picMarketplace2.Image = Resources.rakuten_angepasst;
					picVersandkosten.Image = Resources.rakuten_angepasst;
					picZahlungsarten.Image = Resources.rakuten_angepasst;
					break;
				#endregion RAKUTEN

				#region RICARDO
				case Marketplaces.Ricardo:
					lblMarketplaceHeader.Text = LanguageModel.GetText("txtInfoRicardo");
					picMarketplace.Image = Resources.ricardo_angepasst;
					picMarketplace2.Image = Resources.ricardo_angepasst;
					picVersandkosten.Image = Resources.ricardo_angepasst;
					picZahlungsarten.Image = Resources.ricardo_angepasst;
					break;
				#endregion RICARDO

				#region SHOPGATE
				case Marketplaces.Shopgate:
					lblMarketplaceHeader.Text = LanguageModel.GetText("txtInfoShopgate");
					picMarketplace.Image = Resources.shopgate_angepasst;
					picMarketplace2.Image = Resources.shopgate_angepasst;
					picVersandkosten.Image = Resources.shopgate_angepasst;
					picZahlungsarten.Image = Resources.shopgate_angepasst;
					break;
				#endregion SHOPGATE

				#region SUMOSCOUT
				case Marketplaces.Sumoscout:
					lblMarketplaceHeader.Text = LanguageModel.GetText("txtInfoSumoscout");
					picMarketplace.Image = Resources.sumoscout_angepasst;
					picMarketplace2.Image = Resources.sumoscout_angepasst;
					picVersandkosten.Image = Resources.sumoscout_angepasst;
					picZahlungsarten.Image = Resources.sumoscout_angepasst;
					break;
				#endregion SUMOSCOUT

				#region CROWDFOX
				case Marketplaces.Crowdfox:
					lblMarketplaceHeader.Text = LanguageModel.GetText("txtInfoCrowdfox");
					picMarketplace.Image = Resources.crowdfox_angepasst;
					picMarketplace2.Image = Resources.crowdfox_angepasst;
					picVersandkosten.Image = Resources.crowdfox_angepasst;
					picZahlungsarten.Image = Resources.crowdfox_angepasst;
					break;
				#endregion CROWDFOX

				#region IDEALO
				case Marketplaces.Idealo:
					lblMarketplaceHeader.Text = "Bitte geben Sie nachfolgend die Zugansdaten zum idealo Direktkauf an,\r\ndie Sie von Ihrem Ansprechpartner bei idealo erhalten.";
					picMarketplace.Image = Resources.idealo_angepasst;
					picMarketplace2.Image = Resources.idealo_angepasst;
					picVersandkosten.Image = Resources.idealo_angepasst;
					picZahlungsarten.Image = Resources.idealo_angepasst;
					break;
				#endregion

				#region Cdiscount
				case Marketplaces.Cdiscount:
					lblMarketplaceHeader.Text = "Bitte geben Sie nachfolgend die Cdiscount API Zugangsdaten ein,\r\ndie Sie in Ihrem Backend einsehen können.";
					picMarketplace.Image = Resources.cdiscount_angepasst;
					picMarketplace2.Image = Resources.cdiscount_angepasst;
					picVersandkosten.Image = Resources.cdiscount_angepasst;
					picZahlungsarten.Image = Resources.cdiscount_angepasst;
					break;
				#endregion

				#region WISH
				case Marketplaces.Wish:
					lblMarketplaceHeader.Text = "Bitte erzeugen Sie nun Ihr Wish Token.";
					picMarketplace.Image = Resources.wish_angepasst;
					picMarketplace2.Image = Resources.wish_angepasst;
					picVersandkosten.Image = Resources.wish_angepasst;
					picZahlungsarten.Image = Resources.wish_angepasst;
					break;
				#endregion

				#region CHECK24
				case Marketplaces.Check24:
					lblMarketplaceHeader.Text = "Bitte geben Sie nachfolgend die FTP Zugangsdaten ein,\r\ndie Sie von Ihrem Ansprechpartner bei Check24 erhalten.";
					picMarketplace.Image = Resources.check24_angepasst;
					picMarketplace2.Image = Resources.check24_angepasst;
					picVersandkosten.Image = Resources.check24_angepasst;
					picZahlungsarten.Image = Resources.check24_angepasst;
					break;
				#endregion

				#region MANOMANO
				case Marketplaces.ManoMano:
					lblMarketplaceHeader.Text = "Bitte geben Sie nachfolgend die Zugangsdaten zu Ihrem ManoMano Backend ein.";
					picMarketplace.Image = Resources.manomano_angepasst;
					picMarketplace2.Image = Resources.manomano_angepasst;
					picVersandkosten.Image = Resources.manomano_angepasst;
					picZahlungsarten.Image = Resources.manomano_angepasst;
					break;
				#endregion

				#region BOL
				// Only the header is set here; the picture boxes keep their existing images.
				case Marketplaces.Bol:
					lblMarketplaceHeader.Text = "Bitte geben Sie nachfolgend die Zugangsdaten zu Ihrem Bol Backend ein.";
					break;
				#endregion

				#region Lorvonia
				case Marketplaces.Lorvonia:
					lblMarketplaceHeader.Text = "Bitte geben Sie nachfolgend die Zugangsdaten zu Ihrem Lorvonia Backend ein.";
					break;
				#endregion

				#region DeepL
				case Marketplaces.DeepL:
					// An empty header is set on purpose, so earlier text does not remain while the
					// marketplace image still changes.
					lblMarketplaceHeader.Text = "";
					picMarketplace.Image = Resources.deepL_angepasst;
					picMarketplace2.Image = Resources.deepL_angepasst;
					picVersandkosten.Image = Resources.deepL_angepasst;
					picZahlungsarten.Image = Resources.deepL_angepasst;
					break;
				#endregion

				#region REWE
				case Marketplaces.REWE:
					lblMarketplaceHeader.Text = "";
					picMarketplace.Image = Resources.rewe_angepasst;
					picMarketplace2.Image = Resources.rewe_angepasst;
					picVersandkosten.Image = Resources.rewe_angepasst;
					picZahlungsarten.Image = Resources.rewe_angepasst;
					break;
				#endregion

				#region Individualfeed
				case Marketplaces.Individualfeed:
					lblMarketplaceHeader.Text = "";
					picMarketplace.Image = Resources.individualfeed_angepasst;
					picMarketplace2.Image = Resources.individualfeed_angepasst;
					picVersandkosten.Image = Resources.individualfeed_angepasst;
					picZahlungsarten.Image = Resources.individualfeed_angepasst;
					break;
				#endregion

				#region IMN
				case Marketplaces.IMN:
					lblMarketplaceHeader.Text = "";
					picMarketplace.Image = Resources.imn_angepasst;
					picMarketplace2.Image = Resources.imn_angepasst;
					picVersandkosten.Image = Resources.imn_angepasst;
					picZahlungsarten.Image = Resources.imn_angepasst;
					break;
				#endregion

				#region Wayfair
				case Marketplaces.Wayfair:
					lblMarketplaceHeader.Text = "";
					picMarketplace.Image = Resources.wayfair_angepasst;
					picMarketplace2.Image = Resources.wayfair_angepasst;
					picVersandkosten.Image = Resources.wayfair_angepasst;
					picZahlungsarten.Image = Resources.wayfair_angepasst;
					break;
				#endregion

				#region Check24 Fashion
				case Marketplaces.Check24Fashion:
					lblMarketplaceHeader.Text = "";
					picMarketplace.Image = Resources.check24fashion_angepasst;
					picMarketplace2.Image = Resources.check24fashion_angepasst;
					picVersandkosten.Image = Resources.check24fashion_angepasst;
					picZahlungsarten.Image = Resources.check24fashion_angepasst;
					break;
				#endregion

				#region Otto
				case Marketplaces.Otto:
					lblMarketplaceHeader.Text = "";
					picMarketplace.Image = Resources.otto_angepasst;
					picMarketplace2.Image = Resources.otto_angepasst;
					picVersandkosten.Image = Resources.otto_angepasst;
					picZahlungsarten.Image = Resources.otto_angepasst;
					break;
				#endregion

                #region Breuninger
                case Marketplaces.Breuninger:
                    lblMarketplaceHeader.Text = "";
                    picMarketplace.Image = Resources.breuninger_angepasst;
                    picMarketplace2.Image = Resources.breuninger_angepasst;
                    picVersandkosten.Image = Resources.breuninger_angepasst;
                    picZahlungsarten.Image = Resources.breuninger_angepasst;
                    break;
                #endregion


                // These marketplaces leave the header and pictures exactly as they were.
                case Marketplaces.Unknown:
				case Marketplaces.Willhaben:
				case Marketplaces.Fressnapf:
				case Marketplaces.Ebay:
				case Marketplaces.Amazon:
				case Marketplaces.DHL:
				case Marketplaces.Freshbox:
				case Marketplaces.Versandriese:
				case Marketplaces.Bartolini:
				case Marketplaces.GoFoxy:
				case Marketplaces.Stoffbook:
				case Marketplaces.ReBuy:
				case Marketplaces.Scholz:
				case Marketplaces.Weinvorteil:
				case Marketplaces.Praktiker:
				case Marketplaces.Zooplus:
				case Marketplaces.Mymuesli:
				case Marketplaces.Lyreco:
				case Marketplaces.Quelle:
					break;
			}
			// The two panel loads go through ExceptionUtils.DoCatched in separate calls, so each
			// load is handled on its own rather than both sharing one guarded block.
			ExceptionUtils.DoCatched(() => _panelMarketAccess.LoadSettings(_shop), false);
			ExceptionUtils.DoCatched(() => _panelMarketSettings.LoadSettings(_shop.Settings), false);

			// Turning off the order-number option also clears the add-marketplace-name option and
			// disables its group, so the name cannot stay switched on without the order number.
			cheBestellNr.CheckedChanged += (sender, args) =>
			{
				grpMarketname.Enabled = cheBestellNr.Checked;
				if (!cheBestellNr.Checked)
				{
					cheAddMarketplaceName.Checked = false;
				}
			};

			// The percentage group and the difference limit are usable only while delivery-address
			// checking is on.
			cheCheckLieferadressen.CheckedChanged += (sender, args) =>
			{
				grpCheckProcent.Enabled = cheCheckLieferadressen.Checked;
				nudDifferenceLimit.Enabled = cheCheckLieferadressen.Checked;
			};

			// The translator key field is editable only while translation is switched on.
			cheTranslate.CheckedChanged += (sender, args) =>
			{
				txtGoogelTranslatorKey.Enabled = cheTranslate.Checked;
			};

			// The article sync cooldown field is editable only while the suppress option is
			// checked.
			cheSuppressActualyze.CheckedChanged += (sender, args) =>
			{
				txtArtikelSyncCooldown.Enabled = cheSuppressActualyze.Checked;
			};

			// A new cancellable worker with progress reporting is created on each call. Its
			// DoWork, ProgressChanged and RunWorkerCompleted events are bound to this form's
			// worker_* handlers.
			this.categoriesWorker = new System.ComponentModel.BackgroundWorker();
			this.categoriesWorker.WorkerReportsProgress = true;
			this.categoriesWorker.WorkerSupportsCancellation = true;
			this.categoriesWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.worker_DoWork);
			this.categoriesWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.worker_ProgressChanged);
			this.categoriesWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.worker_RunWorkerCompleted);
			// Kategorien starts empty here, keyed by Int64 ids, so categories from an earlier run
			// are not kept.
			Kategorien = new Dictionary<Int64, Kategorie>();


			// One licence connector is shared by the three add-on checks below. Each check both
			// swaps the label text between ordered and not ordered and enables or disables the
			// matching group.
			var lizenzconnector = new DatabaseConnector(new LicenceLogin());

			if (Lic.IsTextSpinning(lizenzconnector))
			{

				lblTextspining2.Text = LanguageModel.GetText("txtAddonOrdered");
				grpTextspinning.Enabled = true;
			}
			else
			{
				lblTextspining2.Text = LanguageModel.GetText("txtAddonNotOrdered");
				grpTextspinning.Enabled = false;
			}
			if (Lic.IsKatalogdaten(lizenzconnector))
			{
				lblKatalogdaten2.Text = LanguageModel.GetText("txtAddonOrdered");
				grpKatalogdaten.Enabled = true;
			}
			else
			{
				lblKatalogdaten2.Text = LanguageModel.GetText("txtAddonNotOrdered");
				grpKatalogdaten.Enabled = false;
			}


			// The EAN management group is disabled unconditionally, whatever the licence says.
			grpEANVerwaltung.Enabled = false;

			if (Lic.IsBenachrichtigung(lizenzconnector))
			{
				lblBenachrichtigung2.Text = LanguageModel.GetText("txtAddonOrdered");
				grpBenachrichtigung.Enabled = true;
			}
			else
			{
				lblBenachrichtigung2.Text = LanguageModel.GetText("txtAddonNotOrdered");
				grpBenachrichtigung.Enabled = false;
			}

			// Choosing catalogue data makes its update interval and the Icecat group usable;
			// unchecking disables both again.
			cheKatalogdaten.CheckedChanged += (sender, args) =>
			{
				cbeKatalogdatenUpdateIntervall.Enabled = cheKatalogdaten.Checked;
				grpIcecat.Enabled = cheKatalogdaten.Checked;
			};

			// The defaults come from lookups on PanelAdvancedShopSettings under the keys "DE" and
			// "month". The displayed text is the value stored for each key.
			cbeIcecatPreferedLanguage.Text = PanelAdvancedShopSettings.IcecatLanguage["DE"];
			cbeKatalogdatenUpdateIntervall.Text = PanelAdvancedShopSettings.KatalogdatenUpdateIntervall["month"];

			// Checking SMS enables the sender field and shows a reminder to enter a sender.
			// Unchecking disables the field without a message.
			cheBenachrichtigungUseSms.CheckedChanged += (sender, args) =>
			{
				txtSmsAbsender.Enabled = cheBenachrichtigungUseSms.Checked;
				if (cheBenachrichtigungUseSms.Checked == true)
				{
					MessageBoxUnicorn.Show(LanguageModel.GetText("txtPleaseSMSAbsender"));
				}
			};

			// The e-mail settings button is usable only while e-mail notification is checked, and
			// checking it shows a configuration reminder.
			cheBenachrichtigungUseEMail.CheckedChanged += (sender, args) =>
			{
				btnBenachrichtigungEMailSettings.Enabled = cheBenachrichtigungUseEMail.Checked;
				if (cheBenachrichtigungUseEMail.Checked == true)
				{
					MessageBoxUnicorn.Show(LanguageModel.GetText("txtPleaseConfigEmail"));
				}
			};

			// A second handler on the same checkbox, bound to CheckStateChanged, asks for the
			// gateway key whenever SMS is checked. Each new check overwrites smstradeApiKey with
			// the newly entered value.
			cheBenachrichtigungUseSms.CheckStateChanged += (sender, args) =>
			{
				if (cheBenachrichtigungUseSms.Checked == true)
				{
					smstradeApiKey = MessageBoxUnicornWithInput.Show(true, string.Empty, "smstrade Gateway Key", LanguageModel.GetText("txtPleaseInsertSmsTradeApiKey"));

				}
			};

			// The article and category checkboxes mirror each other. When one changes, the other
			// is set to match, and that change fires its own handler. That handler finds both
			// equal and stops, so the inequality guard is what prevents endless back-and-forth.
			cheFunctionArticle.CheckStateChanged += (sender, args) =>
			{
				if (cheFunctionCategories.Checked != cheFunctionArticle.Checked) { cheFunctionCategories.Checked = cheFunctionArticle.Checked; }
			};

			cheFunctionCategories.CheckStateChanged += (sender, args) =>
			{
				if (cheFunctionArticle.Checked != cheFunctionCategories.Checked) { cheFunctionArticle.Checked = cheFunctionCategories.Checked; }
			};

			// The payment grid is filled last, after the connector-dependent setup above.
			LoadZahlungsarten();
		}

		/// <summary>
		/// Rebuilds the payment grid from scratch with three columns of widths 20, 200 and 230. It
		/// then adds a zero-height, read-only row of empty cells, so real payment rows start at
		/// index 1.
		/// </summary>
		private void InitializeZahlungsartenDGV()
		{
			dgvZahlungsarten.Rows.Clear();
			dgvZahlungsarten.Columns.Clear();

			dgvZahlungsarten.Columns.Add(new DataGridViewColumn() { Width = 20 });
			dgvZahlungsarten.Columns.Add(new DataGridViewColumn() { Width = 200 });
			dgvZahlungsarten.Columns.Add(new DataGridViewColumn() { Width = 230 });

			var row = new DataGridViewRow();
			// Height 0 makes the placeholder row invisible while it still counts in Rows.Count.
			row.Height = 0;

			var cell = new DataGridViewTextBoxCell();
			cell.Value = string.Empty;
			row.Cells.Add(cell);
			row.Cells[0].ReadOnly = true;

			cell = new DataGridViewTextBoxCell();
			cell.Value = string.Empty;
			row.Cells.Add(cell);
			row.Cells[1].ReadOnly = true;

			cell = new DataGridViewTextBoxCell();
			cell.Value = string.Empty;
			row.Cells.Add(cell);
			row.Cells[2].ReadOnly = true;

			dgvZahlungsarten.Rows.Add(row);
		}

		/// <summary>
		/// Fills the grid with one row per payment method from _connector.SupportedZahlungsarten.
		/// Each row holds an active checkbox, a read-only name and an option cell that can be
		/// edited only when the setting allows it.
		/// </summary>
		private void LoadZahlungsarten()
		{
			InitializeZahlungsartenDGV();
			// Selected cells are drawn in orange. The selection is cleared right away, so nothing
			// appears selected when the grid first shows.
			dgvZahlungsarten.DefaultCellStyle.SelectionBackColor = Color.Orange;
			dgvZahlungsarten.ClearSelection();
			dgvZahlungsarten.Refresh();

			foreach (var zahlungsart in _connector.SupportedZahlungsarten)
			{
				// Each payment method gets its own ZahlungsartEinstellung, which supplies the
				// active flag, the option text and whether that option may be edited.
				var Setting = new ZahlungsartEinstellung(zahlungsart);

				var row = new DataGridViewRow();

				var cell = new DataGridViewCheckBoxCell();
				cell.Value = Setting.Aktiv;
				row.Cells.Add(cell);

				var cell1 = new DataGridViewTextBoxCell();
				cell1.Value = zahlungsart.ToString();
				row.Cells.Add(cell1);
				row.Cells[1].ReadOnly = true;

				var cell2 = new DataGridViewTextBoxCell();
				cell2.Value = Setting.Option1;

				// When the option is not available, its cell is shaded light gray and made
				// read-only, so the user sees why it cannot be edited.
				if (!Setting.Option1Enabled)
					cell2.Style.BackColor = Color.LightGray;

				row.Cells.Add(cell2);
				row.Cells[2].ReadOnly = !Setting.Option1Enabled;

				dgvZahlungsarten.Rows.Add(row);
			}

			// The count includes the hidden placeholder row, so the grid shows only when at least
			// one payment row was added. With 3 supported methods there are 4 rows and the grid is
			// visible; with none there is 1 row and it stays hidden.
			dgvZahlungsarten.Visible = (dgvZahlungsarten.Rows.Count > 1);

			dgvZahlungsarten.Refresh();
		}

        /// <summary>
        /// Keeps cheEditable and chePending mutually exclusive: whichever box did not raise the
        /// event is set to the opposite of the sender's new state. Checking pending unchecks
        /// editable, and unchecking pending checks editable, so after each user change exactly one
        /// box is on.
        /// </summary>
        private void cheBestellungArt_CheckedChanged(object sender, EventArgs e)
        {
           
                DevExpress.XtraEditors.CheckEdit cb = sender as DevExpress.XtraEditors.CheckEdit;
                // The handler detaches itself from both boxes before changing them, so the
                // programmatic change does not call it again. Both are reattached right after, and
                // that step is needed or the exclusivity would stop working for later clicks.
                cheEditable.CheckedChanged -= cheBestellungArt_CheckedChanged;
                chePending.CheckedChanged -= cheBestellungArt_CheckedChanged;
                if (cb != cheEditable) cheEditable.Checked = !cb.Checked;
                if (cb != chePending) chePending.Checked = !cb.Checked;
                cheEditable.CheckedChanged += cheBestellungArt_CheckedChanged;
                chePending.CheckedChanged += cheBestellungArt_CheckedChanged;
           
        }
    }
}
