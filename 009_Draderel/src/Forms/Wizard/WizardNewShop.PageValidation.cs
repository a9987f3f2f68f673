/*
 * Validates the pages of the new-shop wizard as the user moves forward through them, and writes
 * each page's choices into the shared _shop object. Each handler leaves at once on backward moves.
 * Most handlers persist through DataModel.SaveShop when the page passes, but the access page and
 * the general-article page also save before or despite failure. The handlers read shared form
 * state (_shop, _connector, _panelMarketAccess, grids and checkboxes) filled by the page setup
 * code. Setting e.Valid to false keeps the wizard on the current page. _connector.Supports gates
 * the shipping, payment and category steps per marketplace.
 */
using DevExpress.Utils.Design;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraWizard;
using DevExpress.XtraWizard.ViewInfo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Draderel.Controls;
using Draderel.Controls.MarketAccess;
using Draderel.Data;
using Draderel.Forms.Templates;
using Draderel.Marketplace;
using Draderel.Utils;
using Draderel.Common.Database;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Licence;
using DevExpress.XtraEditors.Repository;

namespace Draderel.Forms.Wizard
{
	public partial class WizardNewShop : FormPopupTemplate
	{
		/// <summary>
		/// Checks the marketplace access panel, stores its credentials, reloads shipping classes,
		/// and then may open the article mapper or shop purge dialog. The steps run in order: panel
		/// check, optional override, SaveSettings, shop save, shipping class refresh, then the
		/// article-handling step.
		/// </summary>
		private void wpMarktplatzZugang_PageValidating(object sender, WizardPageValidatingEventArgs e)
		{
			// On a backward move the handler returns at once, so nothing is checked or saved and
			// e.Valid stays as it arrived.
			if (e.Direction != Direction.Forward)
			{
				return;
			}
			// Each case casts _panelMarketAccess with "as" to the panel type for that marketplace
			// and reads a flag the panel set. The panel must really be that type, because a
			// mismatch gives null and the flag read throws.
			switch (_shop.Market.MarketplaceName)
			{
				case Marketplaces.Plugin:
				{
					if (!(_panelMarketAccess as ApiLokalAccessPanel).validated)
					{
						MessageBoxUnicorn.Show (true, LanguageModel.GetText ("txtPluginLicenceNotValid"));
						e.Valid = false;
					}
					break;
				}
				case Marketplaces.WebApi:
					{
						if (!(_panelMarketAccess as ApiWebAccessPanel).filled)
						{
							MessageBoxUnicorn.Show (true, LanguageModel.GetText ("txtApiUrlOrKeyMissing"));
							e.Valid = false;
						}
						break;
					}
				case Marketplaces.Auvito:
				{
					// Unlike the other cases, this one returns at once on failure, so the
					// Control+Shift override below and SaveSettings are never reached for it.
					if (!(_panelMarketAccess as AuvitoAccessPanel).filled)
					{
						MessageBoxUnicorn.Show(true, LanguageModel.GetText("txtUserOrPassIsMissingPleaseInsertToContinue"));
						e.Valid = false;
						return;
					}

					break;
				}

				case Marketplaces.DaWanda:
				{
					if (!(_panelMarketAccess as DaWandaAccessPanel).filled)
					{
						MessageBoxUnicorn.Show(true, LanguageModel.GetText("txtApiKeyIsMissing"));
						e.Valid = false;
					}

					break;
				}

				case Marketplaces.Hitmeister:
				{
					if (!(_panelMarketAccess as HitmeisterAccessPanel).filled)
					{
						MessageBoxUnicorn.Show(true, LanguageModel.GetText("txtUserOrPassIsMissingPleaseInsertToContinue"));
						e.Valid = false;
					}

					break;
				}
				
				case Marketplaces.Hood:
				{
					if (!(_panelMarketAccess as HoodAccessPanel).filled)
					{
						MessageBoxUnicorn.Show(true ,LanguageModel.GetText("txtUserOrPassIsMissingPleaseInsertToContinue"));
						e.Valid = false;
					}

					break;
				}

				case Marketplaces.MeinPaket:
				{
					if (!(_panelMarketAccess as MeinPaketAccessPanel).filled)
					{
						MessageBoxUnicorn.Show(true, LanguageModel.GetText("txtUserOrPassIsMissingPleaseInsertToContinue"));
						e.Valid = false;
					}

					break;
				}

				case Marketplaces.Rakuten:
				{
					var rakutenAccessPanel = _panelMarketAccess as RakutenAccessPanel;
					// This case counts keys instead of reading a flag: five are needed. With 3
					// keys the message gets 5 - 3 = 2 as its format argument.
					if (rakutenAccessPanel.KeyCount < 5)
					{
						MessageBoxUnicorn.Show(true, LanguageModel.GetText("txtNotEnoughApiKeysPleaseInsert"), 5 - rakutenAccessPanel.KeyCount);
						e.Valid = false;
					}

					break;
				}

				case Marketplaces.Ricardo:
				{
					if (!(_panelMarketAccess as RicardoAccessPanel).success)
					{
						MessageBoxUnicorn.Show(true, LanguageModel.GetText("txtCouldNotGenerateToken"));
						e.Valid = false;
					}
					break;
				}

				case Marketplaces.Shopgate:
				{
					if (!(_panelMarketAccess as ShopgateAccessPanel).filled)
					{
						MessageBoxUnicorn.Show(true, LanguageModel.GetText("txtKdNrShopNrOrApiKeyIsMissingPleaseInsertToContinue"));
						e.Valid = false;
					}

					break;
				}

				case Marketplaces.SumoScout:
				{
					if (!(_panelMarketAccess as SumoScoutAccessPanel).filled)
					{
						MessageBoxUnicorn.Show(true, LanguageModel.GetText("txtUserOrPassIsMissingPleaseInsertToContinue"));
						e.Valid = false;
					}

					break;
				}

				case Marketplaces.Crowdfox:
				{
					if (!(_panelMarketAccess as CrowdfoxAccessPanel).filled)
					{
						MessageBoxUnicorn.Show(true, LanguageModel.GetText("txtUserOrPassIsMissingPleaseInsertToContinue"));
						e.Valid = false;
					}

					break;
				}

				case Marketplaces.Wish:
				{
					if (!(_panelMarketAccess as WishAccessPanel).Success)
					{
						MessageBoxUnicorn.Show(true, LanguageModel.GetText("txtCouldNotGenerateToken"));
						e.Valid = false;
					}

					break;
				}

				case Marketplaces.Cdiscount:
				{
					if (!(_panelMarketAccess as CDiscountAccessPanel).filled)
					{
						MessageBoxUnicorn.Show(true, LanguageModel.GetText("txtUserOrPassIsMissingPleaseInsertToContinue"));
						e.Valid = false;
					}

					break;
				}


				case Marketplaces.Etsy:
				{
					if (!(_panelMarketAccess as EtsyAccessPanel).Success)
					{
						MessageBoxUnicorn.Show(true, LanguageModel.GetText("txtCouldNotGenerateToken"));
						e.Valid = false;
					}

					break;
				}

				case Marketplaces.Check24:
				{
					if (!(_panelMarketAccess as Check24AccessPanel).success)
					{
						MessageBoxUnicorn.Show(true ,"Der FTP Zugang scheint nicht zu stimmen.");
						e.Valid = false;
					}
					
					break;
				}

				case Marketplaces.ManoMano:
				{
					if (!(_panelMarketAccess as ManoManoAccessPanel).success)
					{
						MessageBoxUnicorn.Show(true ,LanguageModel.GetText("txtUserOrPassIsMissingPleaseInsertToContinue"));
						e.Valid = false;
					}

					break;
				}
				case Marketplaces.BOL:
				{
					if (!(_panelMarketAccess as BolAccessPanel).success)
					{
						MessageBoxUnicorn.Show(true ,LanguageModel.GetText("txtUserOrPassIsMissingPleaseInsertToContinue"));
						e.Valid = false;
					}

					break;
				}
				case Marketplaces.Lorvonia:
				{
					if (!(_panelMarketAccess as LorvoniaAccessPanel).success)
					{
						MessageBoxUnicorn.Show(true ,LanguageModel.GetText("txtUserOrPassIsMissingPleaseInsertToContinue"));
						e.Valid = false;
					}

					break;
				}
				case Marketplaces.DeepL:
				{
					if (!(_panelMarketAccess as DeepLAccessPanel).success)
					{
						MessageBoxUnicorn.Show(true, LanguageModel.GetText("txtPluginLicenceNotValid"));
						e.Valid = false;
					}
					break;
				}
				case Marketplaces.InternationalMarketplaceNetwork:
                {
					if (!(_panelMarketAccess as InternationalMarketplaceNetworkAccessPanel).filled)
                    {
						MessageBoxUnicorn.Show(true, "Bitte füllen Sie die geforderten Daten aus.");
						e.Valid = false;
					}
					break;
				}
				case Marketplaces.Wayfair:
                {
					if (!(_panelMarketAccess as WayfairAccessPanel).success)
                    {
						MessageBoxUnicorn.Show(true, "Bitte füllen Sie die geforderten Daten aus.");
						e.Valid = false;
					}
					break;
				}
				case Marketplaces.Check24Fashion:
                {
					if (!(_panelMarketAccess as Check24FashionAccessPanel).success)
					{
						MessageBoxUnicorn.Show(true, "Bitte füllen Sie die geforderten Daten aus.");
						e.Valid = false;
					}
					break;
				}
				case Marketplaces.OttoMarket:
                {
					if (!(_panelMarketAccess as OttoMarketAccessPanel).success)
					{
						MessageBoxUnicorn.Show(true, "Bitte füllen Sie die geforderten Daten aus.");
						e.Valid = false;
					}
					break;
				}
				case Marketplaces.BREUNINGER:
                    {
					if (!(_panelMarketAccess as BreuningerAccessPanel).success)
					{
						MessageBoxUnicorn.Show(true, "Bitte füllen Sie die geforderten Daten aus.");
						e.Valid = false;
					}
					break;
				}
			}
			// A failed panel check can be overridden: if Control and Shift are both held when the
			// page is left, validation goes on as if it had passed.
			if (e.Valid == false)
			{
				if (ModifierKeys == (Keys.Control | Keys.Shift))
				{
					e.Valid = true;
				}
				else
				{
					return;
				}
			}
			// SaveSettings decides the final result of the check, replacing whatever the switch
			// set. A false result marks the page invalid, but the shop save and shipping class
			// refresh below still run.
			if (!_panelMarketAccess.SaveSettings())
			{
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtCredentialsInvalid"));
				e.Valid = false;
			}
			else
			{
				e.Valid = true;
			}
			// The shop is saved whatever SaveSettings returned.
			DataModel.SaveShop(_shop);
			// Shipping classes are cleared and then fetched again in two separate try blocks, so a
			// failure in clearing does not stop the fetch.
			if (_connector.Supports(Features.Versandkosten) && e.Direction == Direction.Forward)
			{
				try
				{
					clearVersandklassen();
				}
				catch (Exception ex)
				{
					// An exception whose text holds both "403" and the German word for "not
					// allowed" counts as a rejected key and blocks the page. Any other exception
					// is only shown, and the page stays valid.
					if (ex.ToString().Contains("403") && ex.ToString().ToLower().Contains("unzulässig"))
					{
						MessageBoxUnicorn.Show(LanguageModel.GetText ("txtDaWandaApiKeyNotValid"));

						e.Valid = false;
					}
					else
					{
						MessageBoxUnicorn.Show(ex.ToString ());
					}
				}
				try
				{
					getVersandklassen();
				}
				catch (Exception ex)
				{
					if (ex.ToString().Contains("403") && ex.ToString().ToLower().Contains("unzulässig"))
					{
						MessageBoxUnicorn.Show(LanguageModel.GetText ("txtDaWandaApiKeyNotValid"));

						e.Valid = false;
					}
					else
					{
						MessageBoxUnicorn.Show(ex.ToString());
					}
				}
			}
			// From here on, the code runs only when every check above has passed.
			if (e.Valid == false)
			{
				return;
			}
			// The article step is skipped unless the article function is checked, jtlAccess is
			// set, and the shop is not a logistics shop.
			if (cheFunctionArticle.Checked == false)
			{
				return;
			}
			if (jtlAccess.IsNullOrEmpty () == true)
			{
				return;
			}
			if(_shop.UnicornShop.IsLogistican)
            {
				return;
            }
			// Four paths follow. With both delete and mapper support, the user chooses between
			// mapping and purging. With delete support only, the purge dialog opens. With mapper
			// support only, the mapper opens without asking. With neither, nothing happens.
			if (_connector.Supports (Features.ArticleDelete))
			{
				if (_connector.Supports (Features.Articles_Mapper))
				{
					// OK here means the first button, which maps existing marketplace articles to
					// the other system's articles. Any other result opens the purge dialog.
					if (MessageBoxUnicornWithButtons.Show (true, "Mappen", "Leeren", 
						"Mappen oder Leeren", "Sollen bereits auf dem Marktplatz existierende Artikel\r\nmit Wawi Artikeln verknüpft werden oder\r\nsoll der Shop geleert werden?") == DialogResult.OK)
					{
						FormMain.StartAutoCloseTimer ();
						// The mapper dialog runs inside both connection scopes: the outer one from
						// DoWithUnicorn, the inner one from DoWith on jtlAccess. The dialog gets
						// both connections and must close before either scope ends.
						DatabaseConnector.DoWithUnicorn (unicorn =>
						{
							DatabaseConnector.DoWith (wawi =>
							{
								new FormArticleMapper (_shop, unicorn, wawi).ShowDialog ();
							}, jtlAccess);
						});
						FormMain.StartAutoCloseTimer ();
					}
					else
					{
						new FormPurgeShop (_shop.UnicornShop).ShowDialog ();
					}
				}
				else
				{
					new FormPurgeShop (_shop.UnicornShop).ShowDialog ();
				}
			}
			else
			{
				if (_connector.Supports (Features.Articles_Mapper))
				{
					FormMain.StartAutoCloseTimer ();
					DatabaseConnector.DoWithUnicorn (unicorn =>
					{
						DatabaseConnector.DoWith (wawi =>
						{
							new FormArticleMapper (_shop, unicorn, wawi).ShowDialog ();
						}, jtlAccess);
					});
					FormMain.StartAutoCloseTimer ();
				}
			}
		}

		/// <summary>
		/// Saves the settings panel and the shop, then builds the shipping class mapping from the
		/// grid when the connector supports shipping costs.
		/// </summary>
		private void wpMarktplatzEinstellungen_PageValidating(object sender, WizardPageValidatingEventArgs e)
		{
			if (e.Direction != Direction.Forward)
			{
				return;
			}
			_panelMarketSettings.SaveSettings();
			DataModel.SaveShop(_shop);
			// The page is marked valid before the mapping loop, so an exception caught below
			// leaves it valid. Only an unmapped row blocks it.
			e.Valid = true;
			if (_connector.Supports (Features.Versandkosten))
			{
				try
				{
					versandKlassenMapping.Clear();
					// Row i is paired with versandklassen[i], so the grid rows must stay in the
					// same order and count as the versandklassen list.
					for (int i = 0; i < dgvVersandKlassenMapping.Rows.Count; i++)
					{
						string vkFromMarketplace = dgvVersandKlassenMapping.Rows[i].Cells[1].Value.ToString();
						// Column 1 holds the chosen marketplace class. An empty cell or the
						// _bitteWaehlen placeholder, compared without case, stops the whole
						// mapping and keeps the user on the page.
						if (vkFromMarketplace.IsNullOrEmpty() || vkFromMarketplace.Equals(_bitteWaehlen, StringComparison.OrdinalIgnoreCase))
						{
							MessageBoxUnicorn.Show (LanguageModel.GetText ("txtPleaseMapALLVersandklassen"));
							e.Valid = false;
							return;
						}
						versandKlassenMapping.Add(versandklassen[i].WawiId, vkFromMarketplace);
					}

					// The finished mapping is stored twice: in the marketplace-wide settings, and
					// in this shop's settings under the "WizardNewShop" source label.
					Marketplaces marketplaceName = _shop.Market.MarketplaceName;
					var settings = MarketplaceSettings.Load(marketplaceName);
					settings.VersandKlassenMapping = versandKlassenMapping;
					MarketplaceSettings.Save(marketplaceName, settings);
					_shop.Settings.VersandKlassenMapping = versandKlassenMapping;
					ShopSettings.Save(_shop.UnicornShop, _shop.Settings, "WizardNewShop");
				}
				catch (Exception ex)
				{
					Log.Warning(ex);
				}
			}
		}

		private void wpVersandklassenMapping_PageValidating(object sender, WizardPageValidatingEventArgs e)
		{
			// This page has no checks of its own, so it always passes.
			e.Valid = true;
		}

		private void wpVersandkosten_PageValidating(object sender, WizardPageValidatingEventArgs e)
		{
			if (e.Direction != Direction.Forward)
			{
				return;
			}
			// When the connector needs a standard shipping group, the page passes only once the
			// flag versandkostenStandardGruppeConfiguratet is set. Otherwise it always passes.
			if (_connector.Supports (Features.ShippingStandardGroup) && e.Direction == Direction.Forward)
			{
				e.Valid = versandkostenStandardGruppeConfiguratet;
				if (!versandkostenStandardGruppeConfiguratet)
				{
					MessageBoxUnicorn.Show (LanguageModel.GetText ("txtPleaseConfigStandardShippingGroup1"));
					return;
				}
			}
			else
			{
				e.Valid = true;
			}
		}

		private void wpZahlungsarten_PageValidating(object sender, WizardPageValidatingEventArgs e)
		{
			if (e.Direction != Direction.Forward)
			{
				return;
			}
			// Rebuilds the payment method settings from dgvZahlungsarten. At least one method must
			// be active, and a changed first option must differ from its starting value.
			if (_connector.Supports (Features.Zahlungsarten) && e.Direction == Direction.Forward)
			{
				var zahlungsartEinstellungen = new List<ZahlungsartEinstellung>();
				// The first grid row is skipped as a header row.
				bool header = true;
				foreach (DataGridViewRow dataGridViewRow in dgvZahlungsarten.Rows)
				{
					if (header) { header = false; continue; }
					try
					{
						// Column 1 is parsed as a Zahlungsart name, and rows marked
						// Nicht_angegeben are left out. A row that fails to parse or convert is
						// logged and skipped, and the other rows go on.
						var zahlungsart = (Zahlungsart)Enum.Parse(typeof(Zahlungsart), dataGridViewRow.Cells[1].Value.ToString());
						if (zahlungsart != Zahlungsart.Nicht_angegeben)
						{
							var einstellung = new ZahlungsartEinstellung(zahlungsart);
							einstellung.Aktiv = Convert.ToBoolean(dataGridViewRow.Cells[0].Value);
							// The option text in column 2 is used only for an active method whose
							// first option is enabled and whose cell has content.
							if (einstellung.Aktiv && einstellung.Option1Enabled && dataGridViewRow.Cells[2].Value.ToString().HasContent())
							{
								// If the entered text equals the option value the new setting
								// already holds, the page is blocked with a message naming the
								// method and that value.
								if (einstellung.Option1.Equals(dataGridViewRow.Cells[2].Value.ToString()))
								{
									MessageBoxUnicorn.Show(LanguageModel.GetText("txtCorrectValuesForZahlungsart"), zahlungsart.ToString(), einstellung.Option1);
									e.Valid = false;
									return;
								}
								einstellung.Option1 = dataGridViewRow.Cells[2].Value.ToString();
							}
							zahlungsartEinstellungen.Add(einstellung);
						}
					}
					catch (Exception ex)
					{
						Log.Warning(ex);
					}
				}
				// If the list is empty, or every method is inactive, the page is blocked.
				if (!zahlungsartEinstellungen.Any(z => z.Aktiv))
				{
					MessageBoxUnicorn.Show (LanguageModel.GetText ("txtAtLeast1ActiveZahlungsart"));
					e.Valid = false;
					return;
				}
				_shop.Settings.ZahlungsartEinstellungen = zahlungsartEinstellungen;
				e.Valid = true;
				DataModel.SaveShop(_shop);
				// After saving, the user is reminded to set up the same payment methods on the
				// marketplace side.
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtAlsoConfigureZahlungsartInMarketplace"));
			}
			else
			{
				e.Valid = true;
			}
		}

		private void wpBestellungen1_PageValidating(object sender, WizardPageValidatingEventArgs e)
		{
			if (e.Direction != Direction.Forward)
			{
				return;
			}
			// Each checkbox maps to one of two enum values: checked picks beideStattEnd or
			// FromShop, and unchecked picks normal or FromMarketplace.
			_shop.Settings.BestellungArt = cheEditable.Checked ? ShopSettings.BestellungArtEnum.beideStattEnd : ShopSettings.BestellungArtEnum.normal;
			_shop.Settings.UseMarketplaceOrderId = cheBestellNr.Checked;
			_shop.Settings.UseMarketplaceOrderIdStrategy = cheAddMarketplaceName.Checked ? ShopSettings.UseMarketplaceOrderIdStrategyEnum.FromShop : ShopSettings.UseMarketplaceOrderIdStrategyEnum.FromMarketplace;
			e.Valid = true;
			DataModel.SaveShop(_shop);
		}

		private void wpBestellungen2_PageValidating(object sender, WizardPageValidatingEventArgs e)
		{
			if (e.Direction != Direction.Forward)
			{
				return;
			}
			_shop.Settings.AdressvalidiererActive = cheCheckLieferadressen.Checked;
			// The control value is stored as the remaining fraction: an entry of 5 gives (100 - 5)
			// / 100 = 0.95.
			_shop.Settings.DifferenceLimit = ((double)(100) - (double)nudDifferenceLimit.Value) / 100;
			e.Valid = true;
			DataModel.SaveShop(_shop);
		}

		private void wpArtikelAllgemein_PageValidating(object sender, WizardPageValidatingEventArgs e)
		{
			if (e.Direction != Direction.Forward)
			{
				return;
			}
			_shop.Settings.NoHtml = cheHTMLErase.Checked;
			_shop.Settings.CurrencyConverterActive = cheCurrency.Checked;
			// This save happens before the key check, so the HTML and currency choices are kept
			// even when the page is then blocked.
			DataModel.SaveShop(_shop);
			if (cheTranslate.Checked)
			{
				// The key text is trimmed before the check. With no key, the translate box is
				// unchecked, so a second attempt to go forward passes with translation off.
				if (txtGoogelTranslatorKey.Text.Trim().HasContent() == false)
				{
					MessageBoxUnicorn.Show (LanguageModel.GetText ("txtPleaseInsertGoogleTranslateAPIKey"));
					cheTranslate.Checked = false;
					e.Valid = false;
					return;
				}

				_shop.Settings.GoogelTranslatorActive = true;
				_shop.Settings.GoogelTranslatorKey = txtGoogelTranslatorKey.Text.Trim();
			}
			else
			{
				// Turning translation off also clears any stored key.
				_shop.Settings.GoogelTranslatorActive = false;
				_shop.Settings.GoogelTranslatorKey = string.Empty;
			}
			e.Valid = true;
			DataModel.SaveShop(_shop);
		}

		private void wpArtikelAllgemein2_PageValidating(object sender, WizardPageValidatingEventArgs e)
		{
			if (e.Direction != Direction.Forward)
			{
				return;
			}
			// The sync cooldown is 0 when suppression is off. Otherwise it is a whole number from
			// 1 to 7 taken from txtArtikelSyncCooldown.
			long newSynccooldown = 1;
			if (cheSuppressActualyze.Checked)
			{
				try
				{
					// Text that Convert.ToInt64 cannot read blocks the page. The catch takes any
					// exception type.
					newSynccooldown = Convert.ToInt64(txtArtikelSyncCooldown.Text);
				}
				catch
				{
					MessageBoxUnicorn.Show (LanguageModel.GetText ("txtPleaseInsertValidNumberArticleActualyze"));
					e.Valid = false;
					return;
				}
			}
			if (!cheSuppressActualyze.Checked)
			{
				newSynccooldown = 0;
			}
			else
			{
				// An out-of-range value is snapped to the nearest bound in the text box, but the
				// page is still blocked: an entry of 9 becomes "7" and needs another press to go
				// forward.
				if (newSynccooldown < 1)
				{
					MessageBoxUnicorn.Show (LanguageModel.GetText ("txtNoValuesUnder1ForArticleActualyze"));
					txtArtikelSyncCooldown.Text = "1";
					e.Valid = false;
					return;
				}
				if (newSynccooldown > 7)
				{
					MessageBoxUnicorn.Show (LanguageModel.GetText ("txtArticleActualyzeAtLeastOnceAWeek"));
					txtArtikelSyncCooldown.Text = "7";
					e.Valid = false;
					return;
				}
			}
			_shop.Settings.ArtikelSyncCooldown = newSynccooldown;
			_shop.Settings.PortalWizard = cheArtikelPortalkat.Checked;
			e.Valid = true;
			DataModel.SaveShop(_shop);
		}

		private void wpKategorieMapping_PageValidating(object sender, WizardPageValidatingEventArgs e)
		{
			if (e.Direction != Direction.Forward)
			{
				return;
			}
			// The check runs only when category sync is on and the connector supports categories.
			// One mapped row anywhere is enough.
			if (_shop.Settings.SyncKategorien && _connector.Supports (Features.Categories))
			{
				bool mapped = false;
				foreach (DataGridViewRow dataGridViewRow in dgvCategoryMapping.Rows)
				{
					// A row counts as mapped when column 2 has content and is not the
					// _bitteZuordnen placeholder, compared without case.
					if (dataGridViewRow.Cells[2].Value.ToString().HasContent() && dataGridViewRow.Cells[2].Value.ToString().ToLower().Equals(_bitteZuordnen, StringComparison.OrdinalIgnoreCase).Equals(false))
					{
						mapped = true;
						break;
					}
				}
				// An empty category grid passes, because the block needs at least one row.
				if (dgvCategoryMapping.Rows.Count > 0 && mapped == false)
				{
					MessageBoxUnicorn.Show (LanguageModel.GetText ("txtPleaseMapMin1Category"));
					e.Valid = false;
					return;
				}
				DataModel.SaveShop(_shop);
			}
			e.Valid = true;
		}

		private void wpPortalRequired_PageValidating(object sender, WizardPageValidatingEventArgs e)
		{
			if (e.Direction != Direction.Forward)
			{
				return;
			}
			if (_shop.Settings.SyncKategorien && _connector.Supports (Features.CategoriesRequired))
			{
				// An empty portal-category grid passes right away.
				if (dgvCategoryPortalRequired.Rows.Count == 0)
				{
					e.Valid = true;
					return;
				}
				bool mapped = false;
				bool allMapped = true;
				foreach (DataGridViewRow dataGridViewRow in dgvCategoryPortalRequired.Rows)
				{
					// Here every row is checked. mapped records whether any row has a real portal
					// category, and allMapped whether all rows do.
					if (dataGridViewRow.Cells[2].Value.ToString().HasContent() == false || dataGridViewRow.Cells[2].Value.ToString().ToLower().Equals(_bitteZuordnen, StringComparison.OrdinalIgnoreCase))
					{
						allMapped = false;
						continue;
					}
					mapped = true;
				}
				if (mapped == false)
				{
					MessageBoxUnicorn.Show (LanguageModel.GetText ("txtPleaseMapMin1Portalcategory"));
					e.Valid = false;
					return;
				}
				// With at least one row mapped but not all, the user must confirm. Any answer
				// other than OK keeps them on the page to finish the mapping.
				if (allMapped == false && MessageBoxUnicornWithButtons.Show (LanguageModel.GetText ("txtContinue"), LanguageModel.GetText ("txtMapp"), LanguageModel.GetText ("txtMapPortal"),
					LanguageModel.GetText ("txtNotAllCategoriesHaveAPortalcategory")) != DialogResult.OK)
				{
					e.Valid = false;
					return;
				}
				DataModel.SaveShop(_shop);
			}
			e.Valid = true;
		}

		private void wpTextspinning_PageValidating(object sender, WizardPageValidatingEventArgs e)
		{
			if (e.Direction != Direction.Forward)
			{
				return;
			}
			_shop.Settings.TextSpinning = cheTextspinning.Checked;
			e.Valid = true;
			DataModel.SaveShop(_shop);
		}

		/// <summary>
		/// Stores the catalog data choices as text taken straight from the controls, with no
		/// checks, then saves the shop.
		/// </summary>
		private void wpKatalogdaten_PageValidating(object sender, WizardPageValidatingEventArgs e)
		{
			if (e.Direction != Direction.Forward)
			{
				return;
			}
			_shop.Settings.Katalogdaten = cheKatalogdaten.Checked;
			_shop.Settings.IcecatFullUsername = txtIcecatFullUsername.Text;
			_shop.Settings.IcecatFullPassword = txtIcecatFullPassword.Text;
			_shop.Settings.IcecatPreferedLanguage = cbeIcecatPreferedLanguage.Text;
			_shop.Settings.KatalogdatenUpdateIntervall = cbeKatalogdatenUpdateIntervall.Text;
			e.Valid = true;
			DataModel.SaveShop(_shop);
		}

		/// <summary>
		/// Stores the EAN handling switch and saves the shop. This page never blocks.
		/// </summary>
		private void wpEANVerwaltung_PageValidating(object sender, WizardPageValidatingEventArgs e)
		{
			if (e.Direction != Direction.Forward)
			{
				return;
			}
			_shop.Settings.EanVerwaltungActive = cheEANVerwaltung.Checked;
			e.Valid = true;
			DataModel.SaveShop(_shop);
		}
	}
}
