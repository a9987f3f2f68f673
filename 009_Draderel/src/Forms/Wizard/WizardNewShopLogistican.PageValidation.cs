/*
 * Checks the pages of a wizard that sets up a shipping-provider shop, copies control values into
 * _shop.Settings and persists them through DataModel.SaveShop. Every handler with a body acts only
 * when the wizard moves forward, and setting e.Valid to false keeps the wizard on the current
 * page. The market access page verifies the Shipcloud API key, loads the carriers the account
 * offers, enables the matching checkboxes and wires handlers that keep
 * logistikerWithUserManagedAccountsList up to date. The active carrier page later stores the
 * checked carriers and writes that list back, so it depends on the access page having run first.
 * The delivery time grid is filled from the Wawi delivery times merged with the application
 * settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Model;
using DevExpress.XtraTab;
using DevExpress.XtraWizard;
using Draderel.Common;
using Draderel.Common.Exceptions;
using Draderel.Common.Exchange;
using Draderel.Common.Exchange.Logistiker;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Settings.Shops;
using Draderel.Data;
using Draderel.Forms.Templates;
using Draderel.Marketplace;
using Draderel.Scheduler;
using Draderel.Utils;
using Draderel.Wawi;

namespace Draderel.Forms.Wizard
{
    public partial class WizardNewShopLogistican : FormPopupTemplate
    {
        /// <summary>
        /// Remembers which carrier checkboxes already have a CheckStateChanged handler. HashSet.Add
        /// returns false for an object already present, so each checkbox gets its handler only
        /// once, even when the access page is validated again after going back. Without this, a
        /// repeated validation would attach another handler, and one click would ask the contract
        /// question several times.
        /// </summary>
        private readonly HashSet<object> wiredCarrierChecks = new HashSet<object>();

        /// <summary>
        /// Validates the market access page. It saves the access panel, then saves the shop. For
        /// Shipcloud it also checks the API key and asks the connector for the carriers the account
        /// offers. Each carrier found enables its checkbox and gets a handler that records whether
        /// the user has their own contract with that carrier.
        /// </summary>
        private void wpMarktplatzZugang_PageValidating(object sender, WizardPageValidatingEventArgs e)
		{
			if (e.Direction != Direction.Forward)
			{
				return;
			}
			// SaveSettings reports whether the entered credentials were accepted. A false result
			// shows the invalid credentials message and blocks navigation.
			if (!_panelMarketAccess.SaveSettings())
			{
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtCredentialsInvalid", null));
				e.Valid = false;
			}
			else
			{
				e.Valid = true;
			}
			// The shop is saved whether or not SaveSettings succeeded, and before any Shipcloud
			// check runs.
			DataModel.SaveShop(_shop);
			if (_shop.Market.MarketplaceName == Marketplaces.Shipcloud)
			{
				// The connector is built from the shop's UnicornShop and is used for both the key
				// check and the carrier query.
				LogisticanConnector logisticanConnector = LogisticanConnectors.Create(_shop.UnicornShop);
				ShipcloudAccess shipcloudAccess = null;
				// Any exception while converting the stored access data is swallowed.
				// shipcloudAccess then stays null and the else branch at the end reports an
				// invalid API key.
				try
				{
					shipcloudAccess = _shop.Settings.Access.To<ShipcloudAccess>();
				}
				catch
				{
				}
				if (shipcloudAccess != null)
				{
					// A key that CheckCredentials rejects blocks the page. No carriers are loaded
					// and no checkboxes are enabled.
					if (!logisticanConnector.CheckCredentials(shipcloudAccess.ApiKey))
					{
						MessageBoxUnicorn.Show(true, LanguageModel.GetText("txtShipcloudApiKeyNotValid", null));
						e.Valid = false;
					}
					else
					{
						ShipcloudShopSettings shipcloudShopSettings = _shop.Settings.To<ShipcloudShopSettings>();
						// Seeds the list of carriers with user-managed contracts from the stored
						// Shipcloud settings. The handlers below add and remove fixed carrier tags
						// in this field, and wpActiveLogistican_PageValidating writes it back to
						// the settings.
						logistikerWithUserManagedAccountsList = shipcloudShopSettings.LogistikerWithUserManagedAccounts;
						// GetCarriers takes two callbacks: the first receives the offered
						// carriers, the second receives errors. Both the carrier matching and the
						// error handling happen inside these callbacks.
						logisticanConnector.GetCarriers(delegate(List<ILogistiker> logistiker)
						{
							foreach (ILogistiker logistiker2 in logistiker)
							{
								// Each carrier name is tested against every carrier type with
								// independent if statements rather than else-if. A name that
								// several types accept enables all of their checkboxes. A checkbox
								// whose carrier is not reported keeps whatever Enabled state it
								// already had.
								if (new DHL().IsLogistiker(logistiker2.Name))
								{
									cheDHL.Enabled = true;
									// When the box is checked, the handler asks whether the user's
									// own DHL contract is stored in Shipcloud. Answering OK adds
									// "DHL" if it is absent; any other answer removes it if
									// present. Unchecking the box always removes it. Example:
									// check DHL and answer Ja, and the list gains "DHL"; uncheck
									// the box later, and "DHL" is dropped. The return statements
									// only end the handler early.
									if (wiredCarrierChecks.Add(cheDHL)) cheDHL.CheckStateChanged += delegate(object s, EventArgs a)
									{
										if (cheDHL.Checked)
										{
											bool print = true;
											if (MessageBoxUnicornWithButtons.Show(print, "Ja", "Nein", "Eigene Vertragsdaten hinterlegt", "Haben Sie einen eigenen Vertrag mit dem Logistiker DHL und diese Vertragsdaten bereits in Shipcloud hinterlegt ?") == DialogResult.OK)
											{
												// The Contains check keeps each tag in the list at
												// most once, even if the box is checked and
												// confirmed repeatedly.
												if (!logistikerWithUserManagedAccountsList.Contains("DHL"))
												{
													logistikerWithUserManagedAccountsList.Add("DHL");
													return;
												}
											}
											else if (logistikerWithUserManagedAccountsList.Contains("DHL"))
											{
												logistikerWithUserManagedAccountsList.Remove("DHL");
												return;
											}
										}
										else if (logistikerWithUserManagedAccountsList.Contains("DHL"))
										{
											logistikerWithUserManagedAccountsList.Remove("DHL");
										}
									};
								}
								// UPS follows the same check, ask, add or remove pattern as DHL,
								// using the tag "UPS".
								if (new UPS().IsLogistiker(logistiker2.Name))
								{
									cheUPS.Enabled = true;
									if (wiredCarrierChecks.Add(cheUPS)) cheUPS.CheckStateChanged += delegate(object s, EventArgs a)
									{
										if (cheUPS.Checked)
										{
											bool print = true;
											if (MessageBoxUnicornWithButtons.Show(print, "Ja", "Nein", "Eigene Vertragsdaten hinterlegt", "Haben Sie einen eigenen Vertrag mit dem Logistiker UPS und diese Vertragsdaten bereits in Shipcloud hinterlegt ?") == DialogResult.OK)
											{
												if (!logistikerWithUserManagedAccountsList.Contains("UPS"))
												{
													logistikerWithUserManagedAccountsList.Add("UPS");
													return;
												}
											}
											else if (logistikerWithUserManagedAccountsList.Contains("UPS"))
											{
												logistikerWithUserManagedAccountsList.Remove("UPS");
												return;
											}
										}
										else if (logistikerWithUserManagedAccountsList.Contains("UPS"))
										{
											logistikerWithUserManagedAccountsList.Remove("UPS");
										}
									};
								}
								// Hermes uses the same pattern with the tag "Hermes".
								if (new Hermes().IsLogistiker(logistiker2.Name))
								{
									cheHermes.Enabled = true;
									if (wiredCarrierChecks.Add(cheHermes)) cheHermes.CheckStateChanged += delegate(object s, EventArgs a)
									{
										if (cheHermes.Checked)
										{
											bool print = true;
											if (MessageBoxUnicornWithButtons.Show(print, "Ja", "Nein", "Eigene Vertragsdaten hinterlegt", "Haben Sie einen eigenen Vertrag mit dem Logistiker Hermes und diese Vertragsdaten bereits in Shipcloud hinterlegt ?") == DialogResult.OK)
											{
												if (!logistikerWithUserManagedAccountsList.Contains("Hermes"))
												{
													logistikerWithUserManagedAccountsList.Add("Hermes");
													return;
												}
											}
											else if (logistikerWithUserManagedAccountsList.Contains("Hermes"))
											{
												logistikerWithUserManagedAccountsList.Remove("Hermes");
												return;
											}
										}
										else if (logistikerWithUserManagedAccountsList.Contains("Hermes"))
										{
											logistikerWithUserManagedAccountsList.Remove("Hermes");
										}
									};
								}
								// GLS uses the same pattern with the tag "GLS".
								if (new GLS().IsLogistiker(logistiker2.Name))
								{
									cheGLS.Enabled = true;
									if (wiredCarrierChecks.Add(cheGLS)) cheGLS.CheckStateChanged += delegate(object s, EventArgs a)
									{
										if (cheGLS.Checked)
										{
											bool print = true;
											if (MessageBoxUnicornWithButtons.Show(print, "Ja", "Nein", "Eigene Vertragsdaten hinterlegt", "Haben Sie einen eigenen Vertrag mit dem Logistiker GLS und diese Vertragsdaten bereits in Shipcloud hinterlegt ?") == DialogResult.OK)
											{
												if (!logistikerWithUserManagedAccountsList.Contains("GLS"))
												{
													logistikerWithUserManagedAccountsList.Add("GLS");
													return;
												}
											}
											else if (logistikerWithUserManagedAccountsList.Contains("GLS"))
											{
												logistikerWithUserManagedAccountsList.Remove("GLS");
												return;
											}
										}
										else if (logistikerWithUserManagedAccountsList.Contains("GLS"))
										{
											logistikerWithUserManagedAccountsList.Remove("GLS");
										}
									};
								}
								// DPD uses the same pattern with the tag "DPD".
								if (new DPD().IsLogistiker(logistiker2.Name))
								{
									cheDPD.Enabled = true;
									if (wiredCarrierChecks.Add(cheDPD)) cheDPD.CheckStateChanged += delegate(object s, EventArgs a)
									{
										if (cheDPD.Checked)
										{
											bool print = true;
											if (MessageBoxUnicornWithButtons.Show(print, "Ja", "Nein", "Eigene Vertragsdaten hinterlegt", "Haben Sie einen eigenen Vertrag mit dem Logistiker DPD und diese Vertragsdaten bereits in Shipcloud hinterlegt ?") == DialogResult.OK)
											{
												if (!logistikerWithUserManagedAccountsList.Contains("DPD"))
												{
													logistikerWithUserManagedAccountsList.Add("DPD");
													return;
												}
											}
											else if (logistikerWithUserManagedAccountsList.Contains("DPD"))
											{
												logistikerWithUserManagedAccountsList.Remove("DPD");
												return;
											}
										}
										else if (logistikerWithUserManagedAccountsList.Contains("DPD"))
										{
											logistikerWithUserManagedAccountsList.Remove("DPD");
										}
									};
								}
								// iloxx uses the same pattern. The tag is lower-case "iloxx",
								// which matches the entry added for this box in
								// wpActiveLogistican_PageValidating.
								if (new ILoxx().IsLogistiker(logistiker2.Name))
								{
									cheIloxx.Enabled = true;
									if (wiredCarrierChecks.Add(cheIloxx)) cheIloxx.CheckStateChanged += delegate(object s, EventArgs a)
									{
										if (cheIloxx.Checked)
										{
											bool print = true;
											if (MessageBoxUnicornWithButtons.Show(print, "Ja", "Nein", "Eigene Vertragsdaten hinterlegt", "Haben Sie einen eigenen Vertrag mit dem Logistiker iloxx und diese Vertragsdaten bereits in Shipcloud hinterlegt ?") == DialogResult.OK)
											{
												if (!logistikerWithUserManagedAccountsList.Contains("iloxx"))
												{
													logistikerWithUserManagedAccountsList.Add("iloxx");
													return;
												}
											}
											else if (logistikerWithUserManagedAccountsList.Contains("iloxx"))
											{
												logistikerWithUserManagedAccountsList.Remove("iloxx");
												return;
											}
										}
										else if (logistikerWithUserManagedAccountsList.Contains("iloxx"))
										{
											logistikerWithUserManagedAccountsList.Remove("iloxx");
										}
									};
								}
								// FedEx uses the same pattern with the tag "FedEx".
								if (new FedEx().IsLogistiker(logistiker2.Name))
								{
									cheFedEx.Enabled = true;
									if (wiredCarrierChecks.Add(cheFedEx)) cheFedEx.CheckStateChanged += delegate(object s, EventArgs a)
									{
										if (cheFedEx.Checked)
										{
											bool print = true;
											if (MessageBoxUnicornWithButtons.Show(print, "Ja", "Nein", "Eigene Vertragsdaten hinterlegt", "Haben Sie einen eigenen Vertrag mit dem Logistiker FedEx und diese Vertragsdaten bereits in Shipcloud hinterlegt ?") == DialogResult.OK)
											{
												if (!logistikerWithUserManagedAccountsList.Contains("FedEx"))
												{
													logistikerWithUserManagedAccountsList.Add("FedEx");
													return;
												}
											}
											else if (logistikerWithUserManagedAccountsList.Contains("FedEx"))
											{
												logistikerWithUserManagedAccountsList.Remove("FedEx");
												return;
											}
										}
										else if (logistikerWithUserManagedAccountsList.Contains("FedEx"))
										{
											logistikerWithUserManagedAccountsList.Remove("FedEx");
										}
									};
								}
								// Liefery uses the same pattern with the tag "Liefery".
								if (new Liefery().IsLogistiker(logistiker2.Name))
								{
									cheLiefery.Enabled = true;
									if (wiredCarrierChecks.Add(cheLiefery)) cheLiefery.CheckStateChanged += delegate(object s, EventArgs a)
									{
										if (cheLiefery.Checked)
										{
											bool print = true;
											if (MessageBoxUnicornWithButtons.Show(print, "Ja", "Nein", "Eigene Vertragsdaten hinterlegt", "Haben Sie einen eigenen Vertrag mit dem Logistiker Liefery und diese Vertragsdaten bereits in Shipcloud hinterlegt ?") == DialogResult.OK)
											{
												if (!logistikerWithUserManagedAccountsList.Contains("Liefery"))
												{
													logistikerWithUserManagedAccountsList.Add("Liefery");
													return;
												}
											}
											else if (logistikerWithUserManagedAccountsList.Contains("Liefery"))
											{
												logistikerWithUserManagedAccountsList.Remove("Liefery");
												return;
											}
										}
										else if (logistikerWithUserManagedAccountsList.Contains("Liefery"))
										{
											logistikerWithUserManagedAccountsList.Remove("Liefery");
										}
									};
								}
								// Deutsche Post uses the same pattern. The question shows the name
								// with a space, but the stored tag is "DeutschePost".
								if (new DeutschePost().IsLogistiker(logistiker2.Name))
								{
									cheDeutschePost.Enabled = true;
									if (wiredCarrierChecks.Add(cheDeutschePost)) cheDeutschePost.CheckStateChanged += delegate(object s, EventArgs a)
									{
										if (cheDeutschePost.Checked)
										{
											bool print = true;
											if (MessageBoxUnicornWithButtons.Show(print, "Ja", "Nein", "Eigene Vertragsdaten hinterlegt", "Haben Sie einen eigenen Vertrag mit dem Logistiker Deutsche Post und diese Vertragsdaten bereits in Shipcloud hinterlegt ?") == DialogResult.OK)
											{
												if (!logistikerWithUserManagedAccountsList.Contains("DeutschePost"))
												{
													logistikerWithUserManagedAccountsList.Add("DeutschePost");
													return;
												}
											}
											else if (logistikerWithUserManagedAccountsList.Contains("DeutschePost"))
											{
												logistikerWithUserManagedAccountsList.Remove("DeutschePost");
												return;
											}
										}
										else if (logistikerWithUserManagedAccountsList.Contains("DeutschePost"))
										{
											logistikerWithUserManagedAccountsList.Remove("DeutschePost");
										}
									};
								}
								// PARCEL.ONE uses the same pattern. The question shows the
								// carrier's display spelling, but the stored tag is "ParcelOne".
								if (new ParcelOne().IsLogistiker(logistiker2.Name))
								{
									cheParcelOne.Enabled = true;
									if (wiredCarrierChecks.Add(cheParcelOne)) cheParcelOne.CheckStateChanged += delegate(object s, EventArgs a)
									{
										if (cheParcelOne.Checked)
										{
											bool print = true;
											if (MessageBoxUnicornWithButtons.Show(print, "Ja", "Nein", "Eigene Vertragsdaten hinterlegt", "Haben Sie einen eigenen Vertrag mit dem Logistiker PARCEL.ONE und diese Vertragsdaten bereits in Shipcloud hinterlegt ?") == DialogResult.OK)
											{
												if (!logistikerWithUserManagedAccountsList.Contains("ParcelOne"))
												{
													logistikerWithUserManagedAccountsList.Add("ParcelOne");
													return;
												}
											}
											else if (logistikerWithUserManagedAccountsList.Contains("ParcelOne"))
											{
												logistikerWithUserManagedAccountsList.Remove("ParcelOne");
												return;
											}
										}
										else if (logistikerWithUserManagedAccountsList.Contains("ParcelOne"))
										{
											logistikerWithUserManagedAccountsList.Remove("ParcelOne");
										}
									};
								}
								// DHL Express gets its own tag, "DHLExpress". Its question
								// stresses that it is not plain DHL, so the two contract entries
								// stay separate.
								if (new DHLExpress().IsLogistiker(logistiker2.Name))
								{
									cheDhlExpress.Enabled = true;
									if (wiredCarrierChecks.Add(cheDhlExpress)) cheDhlExpress.CheckStateChanged += delegate(object s, EventArgs a)
									{
										if (cheDhlExpress.Checked)
										{
											bool print = true;
											if (MessageBoxUnicornWithButtons.Show(print, "Ja", "Nein", "Eigene Vertragsdaten hinterlegt", "Haben Sie einen eigenen Vertrag mit dem Logistiker DHL Express (nicht DHL!) und diese Vertragsdaten bereits in Shipcloud hinterlegt ?") == DialogResult.OK)
											{
												if (!logistikerWithUserManagedAccountsList.Contains("DHLExpress"))
												{
													logistikerWithUserManagedAccountsList.Add("DHLExpress");
													return;
												}
											}
											else if (logistikerWithUserManagedAccountsList.Contains("DHLExpress"))
											{
												logistikerWithUserManagedAccountsList.Remove("DHLExpress");
												return;
											}
										}
										else if (logistikerWithUserManagedAccountsList.Contains("DHLExpress"))
										{
											logistikerWithUserManagedAccountsList.Remove("DHLExpress");
										}
									};
								}
								// Packeta uses the same pattern with the tag "Packeta".
								if (new Packeta().IsLogistiker(logistiker2.Name))
								{
									chePacketa.Enabled = true;
									if (wiredCarrierChecks.Add(chePacketa)) chePacketa.CheckStateChanged += delegate(object s, EventArgs a)
									{
										if (chePacketa.Checked)
										{
											bool print = true;
											if (MessageBoxUnicornWithButtons.Show(print, "Ja", "Nein", "Eigene Vertragsdaten hinterlegt", "Haben Sie einen eigenen Vertrag mit dem Logistiker Packeta und diese Vertragsdaten bereits in Shipcloud hinterlegt ?") == DialogResult.OK)
											{
												if (!logistikerWithUserManagedAccountsList.Contains("Packeta"))
												{
													logistikerWithUserManagedAccountsList.Add("Packeta");
													return;
												}
											}
											else if (logistikerWithUserManagedAccountsList.Contains("Packeta"))
											{
												logistikerWithUserManagedAccountsList.Remove("Packeta");
												return;
											}
										}
										else if (logistikerWithUserManagedAccountsList.Contains("Packeta"))
										{
											logistikerWithUserManagedAccountsList.Remove("Packeta");
										}
									};
								}
								// CargoInternational uses the same pattern with the tag
								// "CargoInternational".
								if (new CargoInternational().IsLogistiker(logistiker2.Name))
								{
									cheCargoInternational.Enabled = true;
									if (wiredCarrierChecks.Add(cheCargoInternational)) cheCargoInternational.CheckStateChanged += delegate(object s, EventArgs a)
									{
										if (cheCargoInternational.Checked)
										{
											bool print2 = true;
											if (MessageBoxUnicornWithButtons.Show(print2, "Ja", "Nein", "Eigene Vertragsdaten hinterlegt", "Haben Sie einen eigenen Vertrag mit dem Logistiker CargoInternational und diese Vertragsdaten bereits in Shipcloud hinterlegt ?") == DialogResult.OK)
											{
												if (!logistikerWithUserManagedAccountsList.Contains("CargoInternational"))
												{
													logistikerWithUserManagedAccountsList.Add("CargoInternational");
													return;
												}
											}
											else if (logistikerWithUserManagedAccountsList.Contains("CargoInternational"))
											{
												logistikerWithUserManagedAccountsList.Remove("CargoInternational");
												return;
											}
										}
										else if (logistikerWithUserManagedAccountsList.Contains("CargoInternational"))
										{
											logistikerWithUserManagedAccountsList.Remove("CargoInternational");
										}
									};
								}
								// TNT uses the same pattern with the tag "TNT".
								if (new TNT().IsLogistiker(logistiker2.Name))
								{
									cheTNT.Enabled = true;
									if (wiredCarrierChecks.Add(cheTNT)) cheTNT.CheckStateChanged += delegate(object s, EventArgs a)
									{
										if (cheTNT.Checked)
										{
											bool print = true;
											if (MessageBoxUnicornWithButtons.Show(print, "Ja", "Nein", "Eigene Vertragsdaten hinterlegt", "Haben Sie einen eigenen Vertrag mit dem Logistiker TNT und diese Vertragsdaten bereits in Shipcloud hinterlegt ?") == DialogResult.OK)
											{
												if (!logistikerWithUserManagedAccountsList.Contains("TNT"))
												{
													logistikerWithUserManagedAccountsList.Add("TNT");
													return;
												}
											}
											else if (logistikerWithUserManagedAccountsList.Contains("TNT"))
											{
												logistikerWithUserManagedAccountsList.Remove("TNT");
												return;
											}
										}
										else if (logistikerWithUserManagedAccountsList.Contains("TNT"))
										{
											logistikerWithUserManagedAccountsList.Remove("TNT");
										}
									};
								}
							}
						}, delegate(List<ItemError> error)
						{
							// A failed carrier query is reported with the same message as an
							// invalid API key and blocks the page.
							MessageBoxUnicorn.Show(true, LanguageModel.GetText("txtShipcloudApiKeyNotValid", null));
							e.Valid = false;
						});
						// Leaves right after starting the carrier query, so the failure branch
						// below runs only when no access data could be read.
						return;
					}
				}
				else
				{
					// Reached when the stored access data could not be read as ShipcloudAccess or
					// was null.
					MessageBoxUnicorn.Show(true, LanguageModel.GetText("txtShipcloudApiKeyNotValid", null));
					e.Valid = false;
				}
			}
		}
        /// <summary>
        /// This handler and the other empty ones below check nothing, so leaving these pages is not
        /// blocked here.
        /// </summary>
        private void wpMarktplatzEinstellungen_PageValidating(object sender, WizardPageValidatingEventArgs e)
        {
        }

        private void wpVersandklassenMapping_PageValidating(object sender, WizardPageValidatingEventArgs e)
        {

        }

        private void wpVersandkosten_PageValidating(object sender, WizardPageValidatingEventArgs e)
        {

        }

        private void wpZahlungsarten_PageValidating(object sender, WizardPageValidatingEventArgs e)
        {

        }

        private void wpBestellungen1_PageValidating(object sender, WizardPageValidatingEventArgs e)
        {
        }

        private void wpBestellungen2_PageValidating(object sender, WizardPageValidatingEventArgs e)
        {
            if (e.Direction == DevExpress.XtraWizard.Direction.Forward)
            {
                // Stores whether delivery addresses should be validated.
                _shop.Settings.AdressvalidiererActive = cheCheckLieferadressen.Checked;
                // Converts the percentage in nudDifferenceLimit into a factor of 1 minus
                // percent/100. Example: 5 gives (100 - 5) / 100 = 0.95, 0 gives 1.0, and 100 gives
                // 0.
                _shop.Settings.DifferenceLimit = ((100 - (double)nudDifferenceLimit.Value) / 100);
                e.Valid = true;
                DataModel.SaveShop(_shop);
            }
        }

        private void wpArtikelAllgemein_PageValidating(object sender, WizardPageValidatingEventArgs e)
        {

        }

        private void wpArtikelAllgemein2_PageValidating(object sender, WizardPageValidatingEventArgs e)
        {

        }

        private void wpKategorieMapping_PageValidating(object sender, WizardPageValidatingEventArgs e)
        {
        }

        private void wpPortalRequired_PageValidating(object sender, WizardPageValidatingEventArgs e)
        {

        }

        private void wpTextspinning_PageValidating(object sender, WizardPageValidatingEventArgs e)
        {

        }

        private void wpKatalogdaten_PageValidating(object sender, WizardPageValidatingEventArgs e)
        {

        }

        private void wpEANVerwaltung_PageValidating(object sender, WizardPageValidatingEventArgs e)
        {

        }

        /// <summary>
        /// Validates the notification settings. The SMS sender and the smstrade key are checked
        /// only when SMS is enabled. E-mail requires that its settings have been configured, which
        /// is tracked by emailClicked. Settings are written and saved only after every check
        /// passes.
        /// </summary>
        private void wpBenachrichtigung_PageValidating(object sender, WizardPageValidatingEventArgs e)
        {
            if (e.Direction == DevExpress.XtraWizard.Direction.Forward)
            {
                if (cheBenachrichtigungUseSms.Checked)
                {
                    // The sender must have content after trimming and must not contain ä, ö, ü or
                    // ß. The text is lower-cased before the test, so Ä, Ö and Ü are rejected as
                    // well.
                    if (
                        !TextUtils.HasContent(txtSmsAbsender.Text.Trim()) ||
                        txtSmsAbsender.Text.ToLower().Contains("ä") ||
                        txtSmsAbsender.Text.ToLower().Contains("ö") ||
                        txtSmsAbsender.Text.ToLower().Contains("ü") ||
                        txtSmsAbsender.Text.ToLower().Contains("ß"))
                    {
                        MessageBoxUnicorn.Show(LanguageModel.GetText("txtPleaseInsertAValidSMSAbsender"));
                        e.Valid = false;
                        return;
                    }
                    // With no gateway key, the user is asked for one straight away and the answer
                    // is stored in smstradeApiKey. The page still stays invalid, so the next
                    // forward attempt runs every check again, including on the newly entered key.
                    if (!TextUtils.HasContent(smstradeApiKey.Trim()))
                    {
                        MessageBoxUnicorn.Show(LanguageModel.GetText("txtGatewayKeyIsNeeded"));
                        smstradeApiKey = MessageBoxUnicornWithInput.Show(true, "", "smstrade Gateway Key", LanguageModel.GetText("txtPleaseInsertSmsTradeApiKey"));
                        e.Valid = false;
                        return;
                    }
                }
                // E-mail notification is accepted only after emailClicked has been set. Otherwise
                // the user is told to configure the e-mail settings first.
                if (cheBenachrichtigungUseEMail.Checked && !emailClicked)
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtPleaseConfigEMailSettings"));
                    e.Valid = false;
                    return;
                }
                // Notification counts as active when at least one of the two channels is checked.
                _shop.Settings.BenachrichtigungActive = cheBenachrichtigungUseSms.Checked || cheBenachrichtigungUseEMail.Checked;
                _shop.Settings.BenachrichtigungUseSms = cheBenachrichtigungUseSms.Checked;
                _shop.Settings.BenachrichtigungUseEMail = cheBenachrichtigungUseEMail.Checked;
                // The trimmed sender and the key are stored even when SMS is unchecked. The key is
                // stored as entered, without trimming.
                _shop.Settings.BenachrichtigungSmsAbsender = txtSmsAbsender.Text.Trim();
                _shop.Settings.SMSTradeApiKey = smstradeApiKey;
                e.Valid = true;
                DataModel.SaveShop(_shop);
            }
        }

        /// <summary>
        /// Builds the delivery time mapping in two passes. Every Wawi delivery time starts with the
        /// value 1, then each entry from the application settings overwrites or adds its own value.
        /// Example: Wawi lists "A" and "B", and the settings hold A=3, so the result is A=3, B=1.
        /// After that the grid is filled and the progress bar is hidden.
        /// </summary>
        private void FillLieferzeitenDgv()
        {
            foreach(string lieferzeit in _shop.Wawi.Lieferzeiten)
            {
                // The indexer assignment replaces the value of a key that already exists, so
                // duplicate delivery times do not throw.
                lieferzeitMapping[lieferzeit] = 1;
            }
            foreach(KeyValuePair<string, long> lieferzeit in _applicationSettings.Lieferzeit)
            {
                lieferzeitMapping[lieferzeit.Key] = lieferzeit.Value;
            }
            FillDgv();
            pbLoadLieferzeiten.Visible = false;
        }

        /// <summary>
        /// Adds one grid row per mapping key in the dictionary's enumeration order. It passes the
        /// running index and the mapped value to CreateLieferzeiten. Because the index starts at 0,
        /// it matches the row positions only when the grid is empty beforehand.
        /// </summary>
        private void FillDgv()
        {
            int index = 0;
            foreach (string lz in lieferzeitMapping.Keys)
            {
                dgvLieferzeitMapping.Rows.Add(new object[] { lz });
                CreateLieferzeiten(index++, lieferzeitMapping[lz]);
            }
        }

		private void wpLieferzeiten_PageValidating(object sender, WizardPageValidatingEventArgs e)
        {
        }

        #region MyRegion

        /// <summary>
        /// Collects a tag for each checked carrier box and replaces the allowed carrier list with
        /// it. It also writes the user-managed contract list back into the Shipcloud settings. At
        /// least one carrier must be checked.
        /// </summary>
        private void wpActiveLogistican_PageValidating(object sender, WizardPageValidatingEventArgs e)
        {
            if (e.Direction == DevExpress.XtraWizard.Direction.Forward)
            {
                List<string> logistican = new List<string>();

                if (cheDHL.Checked) { logistican.Add("DHL"); }
                if (cheUPS.Checked) { logistican.Add("UPS"); }
                if (cheHermes.Checked) { logistican.Add("Hermes"); }
                if (cheGLS.Checked) { logistican.Add("GLS"); }
                if (cheDPD.Checked) { logistican.Add("DPD"); }
                if (cheIloxx.Checked) { logistican.Add("iloxx"); }
                if (cheFedEx.Checked) { logistican.Add("FedEx"); }
                if (cheLiefery.Checked) { logistican.Add("Liefery"); }
                if (cheDeutschePost.Checked) { logistican.Add("DeutschePost"); }
                if (chePacketa.Checked) { logistican.Add("SchweizerPost"); }
                if (cheParcelOne.Checked) { logistican.Add("ParcelOne"); }
                if (cheDhlExpress.Checked) { logistican.Add("DHLExpress"); }
                if (cheTNT.Checked) { logistican.Add("TNT"); }

                // Both lists are assigned before the count check, so they are set on the shop
                // object even when the page is rejected. They are only saved to storage on
                // success.
                _shop.Settings.LogisticanAllowedLogistiker = logistican;
                _shop.Settings.To<ShipcloudShopSettings>().LogistikerWithUserManagedAccounts = logistikerWithUserManagedAccountsList;

                // Example: no boxes checked leaves the list empty, which shows the choose-one
                // message and keeps the wizard on the page.
                if (logistican.Count > 0)
                {
                    e.Valid = true;
                    DataModel.SaveShop(_shop);
                }
                else
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtChooseMinOneLogistican"));
                    e.Valid = false;
                }
            }
        }
        #endregion

        private void wpPaketverwaltung_PageValidating(object sender, WizardPageValidatingEventArgs e)
        {
            if (e.Direction == Direction.Forward)
            {
                // Requires at least one parcel entry with a non-null first element. The Count test
                // runs first and short-circuits, so an empty list never reaches the [0] index.
                if (_shop.Settings.LogisticanParcel.Count >= 1 && _shop.Settings.LogisticanParcel[0] != null) { e.Valid = true; }
                else
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtChooseMinOneParcel"));
                    e.Valid = false;
                }
            }
        }

        private void wpAbholdatum_PageValidating(object sender, WizardPageValidatingEventArgs e)
        {
            if (e.Direction == DevExpress.XtraWizard.Direction.Forward)
            {
                // These checks are independent ifs, so if several boxes are checked, the last one
                // in this order wins. Example: Today and NextDay both checked results in NextDay.
                if (chePickupNone.Checked) { _shop.Settings.LogisticanPickup = ShopSettings.LogisticanPickupEnum.None; }
                if (chePickupToday.Checked) { _shop.Settings.LogisticanPickup = ShopSettings.LogisticanPickupEnum.Today; }
                if (chePickupNextDay.Checked) { _shop.Settings.LogisticanPickup = ShopSettings.LogisticanPickupEnum.NextDay; }
                if (chePickupNextButOneDay.Checked) { _shop.Settings.LogisticanPickup = ShopSettings.LogisticanPickupEnum.NextButOneDay; }
                // The weekday flags are written only for the Specific option. With any other
                // option they keep their previous stored values.
                if (chePickupSpecific.Checked)
                {
                    _shop.Settings.LogisticanPickup = ShopSettings.LogisticanPickupEnum.Specific;
                    _shop.Settings.LogisticanPickupNextMonday = chePickupMonday.Checked;
                    _shop.Settings.LogisticanPickupNextTuesday = chePickupTuesday.Checked;
                    _shop.Settings.LogisticanPickupNextWednesday = chePickupWednesday.Checked;
                    _shop.Settings.LogisticanPickupNextThursday = chePickupThursday.Checked;
                    _shop.Settings.LogisticanPickupNextFriday = chePickupFriday.Checked;
                    _shop.Settings.LogisticanPickupNextSaturday = chePickupSaturday.Checked;
                }
                e.Valid = true;
                DataModel.SaveShop(_shop);
            }
        }

        private void wpRestEinstellungen_PageValidating(object sender, WizardPageValidatingEventArgs e)
        {
            if (e.Direction == Direction.Forward)
            {
                // Copies the remaining logistics options. Each is a direct checkbox mapping except
                // the weight display setting.
                _shop.Settings.LogisticanConsiderWorkstation = cheWorkspace.Checked;
                // The fallback weight checkbox controls the setting that enforces a minimum weight
                // of 100 grams.
                _shop.Settings.LogisticanSetWeightMinimum100Gramm = cheFallbackWeight.Checked;
                // The checkbox is phrased as "don't show", so its value is inverted: checked means
                // the weight is not shown.
                _shop.Settings.LogisticanShowWeight = !cheDontShowWeight.Checked;
                _shop.Settings.LogisticanClearWeight = cheClearWeight.Checked;

                e.Valid = true;
                DataModel.SaveShop(_shop);
            }
        }
    }
}
