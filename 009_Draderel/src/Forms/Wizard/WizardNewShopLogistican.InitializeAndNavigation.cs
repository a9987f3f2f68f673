/*
 * Drives a multi-page setup wizard for a new shop. Initialize fills the form from the shop's
 * market and settings, embeds the access and settings panels, checks add-on licences and wires
 * checkbox handlers that keep related options consistent. As the user moves between pages,
 * handlers update a progress bar, skip a fixed set of pages in the direction of travel and rebuild
 * the summary text. The general and ERP-access pages validate their input and save the shop before
 * the user may go forward. Finish saves the shop with the remembered active flag and starts
 * loading; cancel confirms, deletes the shop through _father and closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Images;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraWizard;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Controls;
using Draderel.Data;
using Draderel.Forms.Templates;
using Draderel.Properties;


namespace Draderel.Forms.Wizard
{
    public partial class WizardNewShopLogistican : FormPopupTemplate
    {
        private void Initialize()
        {
            Text = _shop.Market.Name;

            // Page indexes are zero-based, so the maximum is Count - 1 and the last page fills the
            // bar; with 20 pages the value runs 0 to 19.
            pbPanelStep.Properties.Maximum = wizardControl1.Pages.Count - 1;
            // Step is 0 because progress is never stepped; SelectedPageChanged writes the page
            // index straight into EditValue.
            pbPanelStep.Properties.Step = 0;

            // Only the Shipcloud market gets a special header text and images; every other market
            // keeps what the designer set.
            if (_shop.Market.MarketplaceName == Marketplaces.Shipcloud)
            {
                lblMarketplaceHeader.Text = LanguageModel.GetText("txtInfoShipcloud");
                picMarketplace.Image = Resources.shipcloud_angepasst;
                picMarketplace2.Image = Resources.shipcloud_angepasst;
                picVersandkosten.Image = Resources.shipcloud_angepasst;
                picZahlungsarten.Image = Resources.shipcloud_angepasst;
            }

            // Each panel loads its settings before it is docked to fill its host, so it appears
            // already populated.
            _panelMarketAccess.LoadSettings(_shop);
            marketPanel.Controls.Add(_panelMarketAccess);
            _panelMarketAccess.Dock = DockStyle.Fill;
            _panelMarketAccess.Visible = true;

            _panelMarketSettings.LoadSettings(_shop.Settings);
            marketSettingsPanel.Controls.Add(_panelMarketSettings);
            _panelMarketSettings.Dock = DockStyle.Fill;
            _panelMarketSettings.Visible = true;

            // The marketplace-name group is usable only while order numbers are taken over;
            // unchecking also clears cheAddMarketplaceName so that option cannot stay on inside a
            // disabled group.
            cheBestellNr.CheckedChanged += (sender, args) =>
            {
                grpMarketname.Enabled = cheBestellNr.Checked;
                if (!cheBestellNr.Checked) cheAddMarketplaceName.Checked = false;
            };

            // The percentage group and the difference limit are enabled together, only while
            // address checking is on.
            cheCheckLieferadressen.CheckedChanged += (sender, args) =>
            {
                grpCheckProcent.Enabled = cheCheckLieferadressen.Checked;
                nudDifferenceLimit.Enabled = cheCheckLieferadressen.Checked;
            };

            cheTranslate.CheckedChanged += (sender, args) => { txtGoogelTranslatorKey.Enabled = cheTranslate.Checked; };

            cheSuppressActualyze.CheckedChanged += (sender, args) => { txtArtikelSyncCooldown.Enabled = cheSuppressActualyze.Checked; };

            // The worker supports progress reports and cancellation; its DoWork, ProgressChanged
            // and completion handlers are the worker_* methods of this class.
            categoriesWorker = new BackgroundWorker();
            categoriesWorker.WorkerReportsProgress = true;
            categoriesWorker.WorkerSupportsCancellation = true;

            categoriesWorker.DoWork += worker_DoWork;
            categoriesWorker.ProgressChanged += worker_ProgressChanged;
            categoriesWorker.RunWorkerCompleted += worker_RunWorkerCompleted;

            // Starts with an empty category map keyed by long id.
            Kategorien = new Dictionary<long, Kategorie>();

            // One licence connector is reused for the three add-on checks below; each check sets
            // its label to ordered or not ordered and enables or disables the matching group.
            DatabaseConnector connector = new DatabaseConnector(new LicenceLogin());
            if (Licence.Lic.IsTextSpinning(connector))
            {
                lblTextspining2.Text = LanguageModel.GetText("txtAddonOrdered");
                grpTextspinning.Enabled = true;
            }
            else
            {
                lblTextspining2.Text = LanguageModel.GetText("txtAddonNotOrdered");
                grpTextspinning.Enabled = false;
            }

            if (Licence.Lic.IsKatalogdaten(connector))
            {
                lblKatalogdaten2.Text = LanguageModel.GetText("txtAddonOrdered");
                grpKatalogdaten.Enabled = true;
            }
            else
            {
                lblKatalogdaten2.Text = LanguageModel.GetText("txtAddonNotOrdered");
                grpKatalogdaten.Enabled = false;
            }

            // The EAN group is disabled whatever the licence says.
            grpEANVerwaltung.Enabled = false;

            if (Licence.Lic.IsBenachrichtigung(connector))
            {
                lblBenachrichtigung2.Text = LanguageModel.GetText("txtAddonOrdered");
                grpBenachrichtigung.Enabled = true;
            }
            else
            {
                lblBenachrichtigung2.Text = LanguageModel.GetText("txtAddonNotOrdered");
                grpBenachrichtigung.Enabled = false;
            }

            // Catalogue data switches both the update interval and the Icecat group.
            cheKatalogdaten.CheckedChanged += (sender, args) =>
            {
                cbeKatalogdatenUpdateIntervall.Enabled = cheKatalogdaten.Checked;
                grpIcecat.Enabled = cheKatalogdaten.Checked;
            };

            // Defaults come from PanelAdvancedShopSettings lookup tables, using the keys "DE" and
            // "month".
            cbeIcecatPreferedLanguage.Text = PanelAdvancedShopSettings.IcecatLanguage["DE"];
            cbeKatalogdatenUpdateIntervall.Text = PanelAdvancedShopSettings.KatalogdatenUpdateIntervall["month"];

            // A prompt appears each time SMS becomes checked; unchecking only disables the sender
            // field.
            cheBenachrichtigungUseSms.CheckedChanged += (sender, args) =>
            {
                txtSmsAbsender.Enabled = cheBenachrichtigungUseSms.Checked;
                if (cheBenachrichtigungUseSms.Checked)
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtPleaseSMSAbsender"));
            };

            // Same pattern as SMS: the e-mail settings button follows the box, and a prompt
            // appears on every check.
            cheBenachrichtigungUseEMail.CheckedChanged += (sender, args) =>
            {
                btnBenachrichtigungEMailSettings.Enabled = cheBenachrichtigungUseEMail.Checked;
                if (cheBenachrichtigungUseEMail.Checked)
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtPleaseConfigEmail"));
            };

            // The function boxes are hidden; article and category are forced unchecked, so
            // wpAllgemein later stores false for those sync flags, while cheFunctionOrder keeps
            // its designed state.
            lblEnabledFunctionsDescription.Visible = false;
            cheFunctionOrder.Visible = false;
            cheFunctionArticle.Checked = false;
            cheFunctionArticle.Visible = false;
            cheFunctionCategories.Checked = false;
            cheFunctionCategories.Visible = false;

            picParcel.Image = Draderel.Common.Properties.Resources.paket1;

            // Pickup options: None, Today, NextDay and NextButOneDay each clear every other box
            // when checked. Handlers act only when a box becomes checked, so unchecking leaves all
            // boxes free and all may end up unchecked.
            chePickupNone.CheckStateChanged += (sender, args) =>
            {
                if (chePickupNone.Checked)
                {
                    chePickupToday.Checked = false;
                    chePickupNextDay.Checked = false;
                    chePickupNextButOneDay.Checked = false;
                    chePickupSpecific.Checked = false;
                    chePickupMonday.Checked = false;
                    chePickupTuesday.Checked = false;
                    chePickupWednesday.Checked = false;
                    chePickupThursday.Checked = false;
                    chePickupFriday.Checked = false;
                    chePickupSaturday.Checked = false;
                }
            };
            chePickupToday.CheckStateChanged += (sender, args) =>
            {
                if (chePickupToday.Checked)
                {
                    chePickupNone.Checked = false;
                    chePickupNextDay.Checked = false;
                    chePickupNextButOneDay.Checked = false;
                    chePickupSpecific.Checked = false;
                    chePickupMonday.Checked = false;
                    chePickupTuesday.Checked = false;
                    chePickupWednesday.Checked = false;
                    chePickupThursday.Checked = false;
                    chePickupFriday.Checked = false;
                    chePickupSaturday.Checked = false;
                }
            };
            chePickupNextDay.CheckStateChanged += (sender, args) =>
            {
                if (chePickupNextDay.Checked)
                {
                    chePickupNone.Checked = false;
                    chePickupToday.Checked = false;
                    chePickupNextButOneDay.Checked = false;
                    chePickupSpecific.Checked = false;
                    chePickupMonday.Checked = false;
                    chePickupTuesday.Checked = false;
                    chePickupWednesday.Checked = false;
                    chePickupThursday.Checked = false;
                    chePickupFriday.Checked = false;
                    chePickupSaturday.Checked = false;
                }
            };
            chePickupNextButOneDay.CheckStateChanged += (sender, args) =>
            {
                if (chePickupNextButOneDay.Checked)
                {
                    chePickupNone.Checked = false;
                    chePickupToday.Checked = false;
                    chePickupNextDay.Checked = false;
                    chePickupSpecific.Checked = false;
                    chePickupMonday.Checked = false;
                    chePickupTuesday.Checked = false;
                    chePickupWednesday.Checked = false;
                    chePickupThursday.Checked = false;
                    chePickupFriday.Checked = false;
                    chePickupSaturday.Checked = false;
                }
            };
            // Specific clears only the four single-day options and leaves the weekday boxes alone,
            // so several weekdays may stay selected with it.
            chePickupSpecific.CheckStateChanged += (sender, args) =>
            {
                if (chePickupSpecific.Checked)
                {
                    chePickupNone.Checked = false;
                    chePickupToday.Checked = false;
                    chePickupNextDay.Checked = false;
                    chePickupNextButOneDay.Checked = false;
                }
            };
            // Checking a weekday implies Specific. Example: checking Tuesday clears None, Today,
            // NextDay and NextButOneDay and checks Specific, whose own handler then clears those
            // four again without effect.
            chePickupMonday.CheckStateChanged += (sender, args) =>
            {
                if (chePickupMonday.Checked)
                {
                    chePickupNone.Checked = false;
                    chePickupToday.Checked = false;
                    chePickupNextDay.Checked = false;
                    chePickupNextButOneDay.Checked = false;
                    chePickupSpecific.Checked = true;
                }
            };
            chePickupTuesday.CheckStateChanged += (sender, args) =>
            {
                if (chePickupTuesday.Checked)
                {
                    chePickupNone.Checked = false;
                    chePickupToday.Checked = false;
                    chePickupNextDay.Checked = false;
                    chePickupNextButOneDay.Checked = false;
                    chePickupSpecific.Checked = true;
                }
            };
            chePickupWednesday.CheckStateChanged += (sender, args) =>
            {
                if (chePickupWednesday.Checked)
                {
                    chePickupNone.Checked = false;
                    chePickupToday.Checked = false;
                    chePickupNextDay.Checked = false;
                    chePickupNextButOneDay.Checked = false;
                    chePickupSpecific.Checked = true;
                }
            };
            chePickupThursday.CheckStateChanged += (sender, args) =>
            {
                if (chePickupThursday.Checked)
                {
                    chePickupNone.Checked = false;
                    chePickupToday.Checked = false;
                    chePickupNextDay.Checked = false;
                    chePickupNextButOneDay.Checked = false;
                    chePickupSpecific.Checked = true;
                }
            };
            chePickupFriday.CheckStateChanged += (sender, args) =>
            {
                if (chePickupFriday.Checked)
                {
                    chePickupNone.Checked = false;
                    chePickupToday.Checked = false;
                    chePickupNextDay.Checked = false;
                    chePickupNextButOneDay.Checked = false;
                    chePickupSpecific.Checked = true;
                }
            };
            chePickupSaturday.CheckStateChanged += (sender, args) =>
            {
                if (chePickupSaturday.Checked)
                {
                    chePickupNone.Checked = false;
                    chePickupToday.Checked = false;
                    chePickupNextDay.Checked = false;
                    chePickupNextButOneDay.Checked = false;
                    chePickupSpecific.Checked = true;
                }
            };

            // The two weight options exclude each other; checking either clears the other, but
            // both may be unchecked.
            cheDontShowWeight.CheckStateChanged += (sender, args) =>
            {
                if (cheDontShowWeight.Checked)
                {
                    cheClearWeight.Checked = false;
                }
            };
            cheClearWeight.CheckStateChanged += (sender, args) =>
            {
                if (cheClearWeight.Checked)
                {
                    cheDontShowWeight.Checked = false;
                }
            };
        }

        /// <summary>
        /// Keeps cheEditable and chePending opposite each other. Example: checking cheEditable sets
        /// chePending to false, and the sender itself is left untouched.
        /// </summary>
        private void cheBestellungArt_CheckedChanged(object sender, EventArgs e)
        {
            CheckEdit checkEdit = (CheckEdit)sender;

            // Both boxes are detached first so that setting the partner does not re-enter this
            // handler; they are reattached afterwards.
            cheEditable.CheckedChanged -= cheBestellungArt_CheckedChanged;
            chePending.CheckedChanged -= cheBestellungArt_CheckedChanged;

            if (checkEdit != cheEditable) cheEditable.Checked = !checkEdit.Checked;
            if (checkEdit != chePending) chePending.Checked = !checkEdit.Checked;

            cheEditable.CheckedChanged += cheBestellungArt_CheckedChanged;
            chePending.CheckedChanged += cheBestellungArt_CheckedChanged;
        }

        /// <summary>
        /// Cancelling continues only if the confirmation returns OK; otherwise the wizard stays
        /// open unchanged.
        /// </summary>
        private void wizardControl1_CancelClick(object sender, CancelEventArgs e)
        {
            if (MessageBoxUnicornWithButtons.Show(true, LanguageModel.GetText("txtYes"), LanguageModel.GetText("txtNo"), LanguageModel.GetText("txtCloseWizard"), LanguageModel.GetText("txtAskCloseWizard")) != DialogResult.OK)
                return;

            // DialogResult is set before the shop is deleted, so the caller sees Cancel once the
            // form closes.
            DialogResult = DialogResult.Cancel;

            // Showing the wait form, deleting the shop and closing the wait form each run in their
            // own ExceptionUtils.DoCatched call; the wait form logs at Debug, the other two at
            // Error.
            ExceptionUtils.DoCatched(() =>
            {
                SplashScreenManager.ShowForm(null, typeof(FormWait), true, true, false);
                SplashScreenManager.Default.SetWaitFormCaption(LanguageModel.GetText("txtPleaseWait"));
                SplashScreenManager.Default.SetWaitFormDescription(LanguageModel.GetText("txtShopIsBeeingDeleted"));
            }, true, Log.LogLevel.Debug);

            ExceptionUtils.DoCatched(() =>
            {
                _father.DeleteShop(_shop);
            }, true, Log.LogLevel.Error);

            // Pauses the calling thread for five seconds while the wait form is still shown,
            // before it is closed.
            Thread.Sleep(5000);

            ExceptionUtils.DoCatched(() =>
            {
                SplashScreenManager.CloseForm(false);
            }, false, Log.LogLevel.Error);

            Close();
        }

        /// <summary>
        /// e.Page is the page being entered; the progress bar is hidden on the welcome and
        /// completion pages and shown on all others.
        /// </summary>
        private void wizardControl1_SelectedPageChanging(object sender, WizardPageChangingEventArgs e)
        {
            if (e.Page == welcomeWizardPage1 || e.Page == completionWizardPage1) pbPanelStep.Visible = false;
            else pbPanelStep.Visible = true;
        }

        private void wizardControl1_SelectedPageChanged(object sender, WizardPageChangedEventArgs e)
        {
            // The bar takes the index of the page just entered, and the summary is rebuilt on
            // every page change so it reflects the current settings.
            pbPanelStep.EditValue = wizardControl1.SelectedPageIndex;
            ActualizeFinishText();

            // The 17 pages listed here are passed over in the direction of travel. Each check
            // reads SelectedPage again, so after a skip a later check in this list can skip once
            // more. For example, if moving forward onto wpZahlungsarten lands next on
            // wpVersandklassenMapping, the check below skips that page too.
            if (wizardControl1.SelectedPage == wpMarktplatzEinstellungen) SkipPage(e.Direction);
            if (wizardControl1.SelectedPage == wpZahlungsarten) SkipPage(e.Direction);
            if (wizardControl1.SelectedPage == wpVersandklassenMapping) SkipPage(e.Direction);
            if (wizardControl1.SelectedPage == wpVersandkosten) SkipPage(e.Direction);
            if (wizardControl1.SelectedPage == wpBestellungen1) SkipPage(e.Direction);
            if (wizardControl1.SelectedPage == wpArtikelfilter) SkipPage(e.Direction);
            if (wizardControl1.SelectedPage == wpPreisanpassung) SkipPage(e.Direction);
            if (wizardControl1.SelectedPage == wpTemplates) SkipPage(e.Direction);
            if (wizardControl1.SelectedPage == wpArtikelAllgemein) SkipPage(e.Direction);
            if (wizardControl1.SelectedPage == wpArtikelAllgemein2) SkipPage(e.Direction);
            if (wizardControl1.SelectedPage == wpLieferzeiten) SkipPage(e.Direction);
            if (wizardControl1.SelectedPage == wpKategorieMapping) SkipPage(e.Direction);

            if (wizardControl1.SelectedPage == wpPortalRequired) SkipPage(e.Direction);
            if (wizardControl1.SelectedPage == wpPortalOptional) SkipPage(e.Direction);
            if (wizardControl1.SelectedPage == wpTextspinning) SkipPage(e.Direction);
            if (wizardControl1.SelectedPage == wpKatalogdaten) SkipPage(e.Direction);
            if (wizardControl1.SelectedPage == wpEANVerwaltung) SkipPage(e.Direction);
        }


        /// <summary>
        /// Moves one page from the current index: +1 for Forward and -1 for any other direction.
        /// Example: moving backward from index 5 selects index 4.
        /// </summary>
        private void SkipPage(Direction direction)
        {
            wizardControl1.SelectedPage = wizardControl1.Pages[wizardControl1.SelectedPageIndex + (direction == Direction.Forward ? 1 : -1)];
        }

        /// <summary>
        /// shopActive holds the choice taken on wpAllgemein, where ShopAktiv was forced to false;
        /// the shop gets the user's choice only here.
        /// </summary>
        private void wizardControl1_FinishClick(object sender, CancelEventArgs e)
        {
            _shop.Settings.ShopAktiv = shopActive;
            _shop.Settings.SearchNewArtikel = true;

            // The shop is saved with the final flags before loading starts.
            DataModel.SaveShop(_shop);
            DataModel.StartWawiLoading(_shop);
            // The message starts with the added-and-configured text, formatted with the shop name
            // and market name. The two conditions below are complementary, so exactly one active
            // or inactive paragraph follows. Each paragraph ends with a blank line, and the
            // service info comes last.
            string message = string.Format(LanguageModel.GetText("txtNewShopWasAddedAndConfigurated") + "\r\n\r\n", _shop.Name, _shop.Market.Name);

            if (_shop.Settings.ShopAktiv)
                message = message + string.Format(LanguageModel.GetText("txtFinishShopWizardActive") + "\r\n\r\n", _shop.Market.Name);

            if (!_shop.Settings.ShopAktiv)
                message = message + string.Format(LanguageModel.GetText("txtFinishShopWizardInactive") + "\r\n\r\n", _shop.Market.Name);

            message = message + LanguageModel.GetText("txtFinishShopWizardServiceInfo");

            MessageBoxUnicorn.Show(true, message);

            Close();
        }

        /// <summary>
        /// Fills the summary format string with 25 arguments, so placeholders {0} to {24} must
        /// follow this order. Active state comes from the checkbox rather than the settings,
        /// because ShopAktiv stays false until Finish. Each function flag inserts "nicht " when
        /// unchecked and an empty string when checked. The password is masked character by
        /// character, so "abc" shows as "***". An ArtikelSyncCooldown above 0 counts as yes, and 0
        /// or below as no.
        /// </summary>
        private void ActualizeFinishText()
        {
            completionWizardPage1.FinishText = string.Format(LanguageModel.GetText("txtFinishShopWizardSummary"), _shop.Market.Name, _shop.Name,
                cheShopAktiv.Checked ? LanguageModel.GetText("txtYes") : LanguageModel.GetText("txtNo"),
                cheFunctionOrder.Checked ? "" : "nicht ", cheFunctionArticle.Checked ? "" : "nicht ", cheFunctionCategories.Checked ? "" : "nicht ",
                _shop.Settings.JtlAccess.Database, _shop.Settings.JtlAccess.User, Regex.Replace(_shop.Settings.JtlAccess.Password, ".", "*"), _shop.Settings.JtlAccess.Instance, firmaName,
                _shop.Settings.UseMarketplaceOrderId ? LanguageModel.GetText("txtYes") : LanguageModel.GetText("txtNo"),
                _shop.Settings.UseMarketplaceOrderIdStrategy == ShopSettings.UseMarketplaceOrderIdStrategyEnum.MakeUnique ? LanguageModel.GetText("txtYes") : LanguageModel.GetText("txtNo"),
                _shop.Settings.BestellungArt == ShopSettings.BestellungArtEnum.KeinePruefung ? "wartende und freigegebene Bestellungen" : "nur freigegebene Bestellungen",
                _shop.Settings.AdressvalidiererActive ? LanguageModel.GetText("txtYes") : LanguageModel.GetText("txtNo"),
                _shop.Settings.NoHtml ? LanguageModel.GetText("txtYes") : LanguageModel.GetText("txtNo"),
                _shop.Settings.CurrencyConverterActive ? LanguageModel.GetText("txtYes") : LanguageModel.GetText("txtNo"),
                _shop.Settings.GoogelTranslatorActive ? LanguageModel.GetText("txtYes") : LanguageModel.GetText("txtNo"),
                _shop.Settings.ArtikelSyncCooldown > 0 ? LanguageModel.GetText("txtYes") : LanguageModel.GetText("txtNo"),
                _shop.Settings.PortalWizard ? LanguageModel.GetText("txtYes") : LanguageModel.GetText("txtNo"),
                _shop.Settings.TextSpinning ? LanguageModel.GetText("txtYes") : LanguageModel.GetText("txtNo"),
                _shop.Settings.Katalogdaten ? LanguageModel.GetText("txtYes") : LanguageModel.GetText("txtNo"),
                _shop.Settings.EanVerwaltungActive ? LanguageModel.GetText("txtYes") : LanguageModel.GetText("txtNo"),
                _shop.Settings.BenachrichtigungUseSms ? LanguageModel.GetText("txtYes") : LanguageModel.GetText("txtNo"),
                _shop.Settings.BenachrichtigungUseEMail ? LanguageModel.GetText("txtYes") : LanguageModel.GetText("txtNo"));
        }

        /// <summary>
        /// Moving backward skips all checks and leaves e.Valid as it arrives.
        /// </summary>
        private void wpAllgemein_PageValidating(object sender, WizardPageValidatingEventArgs e)
        {
            if (e.Direction == Direction.Backward) return;

            // An empty name blocks going forward; the emptiness test uses the untrimmed text.
            if (txtShopName.Text.IsNullOrEmpty())
            {
                MessageBoxUnicorn.Show(true, LanguageModel.GetText("txtNoEmptyShopname"));
                e.Valid = false;
                return;
            }

            // ShopAktiv is forced to false while the wizard runs, and the user's choice is kept in
            // shopActive for Finish. The shop is saved every time this page is left forward.
            _shop.UnicornShop.Name = txtShopName.Text.Trim();
            _shop.Settings.ShopAktiv = false;
            shopActive = cheShopAktiv.Checked;
            _shop.Settings.SyncArtikel = cheFunctionArticle.Checked;
            _shop.Settings.SyncKategorien = cheFunctionCategories.Checked;
            _shop.Settings.SyncBestellungen = cheFunctionOrder.Checked;
            e.Valid = true;

            DataModel.SaveShop(_shop);
        }

        /// <summary>
        /// Moving backward is always allowed without any check.
        /// </summary>
        private void wpWawiZugang_PageValidating(object sender, WizardPageValidatingEventArgs e)
        {
            if (e.Direction == Direction.Backward)
            {
                e.Valid = true;
                return;
            }

            // Connection, client and company are checked in that order; the first one that fails
            // shows its message and blocks the page.
            if (!_panelWawiAccess.ConnectionWorks)
            {
                MessageBoxUnicorn.Show(true, LanguageModel.GetText("txtWawiConnectionFailed"));
                e.Valid = false;
                return;
            }

            if (!_panelWawiAccess.MandantWorks)
            {
                MessageBoxUnicorn.Show(true, LanguageModel.GetText("txtChooseMandant"));
                e.Valid = false;
                return;
            }

            if (!_panelWawiAccess.FirmaWorks)
            {
                MessageBoxUnicorn.Show(true, LanguageModel.GetText("txtChooseFirma"));
                e.Valid = false;
                return;
            }

            // The company name is kept for the summary text built by ActualizeFinishText.
            firmaName = _panelWawiAccess.FirmaName;

            _panelWawiAccess.SaveSettings();
            DataModel.SaveShop(_shop);

            // The connector is built from the access data the panel just saved and is handed to
            // the shop's connector check.
            DatabaseConnector connector = new DatabaseConnector(_panelWawiAccess.Access);

            if (_panelWawiAccess.ConnectionWorks) _shop.CheckConnector(connector);

            // Categories are filled again each time this page is passed forward, using the access
            // data just saved.
            FillCategoryDgv();

            e.Valid = true;
        }
    }
}
