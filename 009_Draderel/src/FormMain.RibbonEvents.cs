/*
 * Handles the main window's ribbon commands. These open tool and settings dialogs, use licence
 * data for support features, purge and delete shops, add marketplaces, shops and logisticians, map
 * shipping classes and switch articles active. Most handlers check that a market, shop or article
 * is selected, open a form, and log any exception instead of letting it reach the ribbon. The
 * heavier handlers share the form's CurrentShop, CurrentArticle and CurrentArticleList state, the
 * DataModel, and the wait form. Long runs stop the auto-close timer and restart it when they
 * finish. Shop data changes go through DatabaseConnector.DoWith with a UnicornLogin, while licence
 * data is read over a separate LicenceLogin connection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Filtering;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGauges.Core.Base;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Filter;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout;
using DevExpress.XtraNavBar;
using DevExpress.XtraPrinting;
using DevExpress.XtraSplashScreen;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Fernwartung;
using Draderel.Forms;
using Draderel.Forms.Wizard;
using Draderel.Licence;
using Draderel.Marketplace;
using Draderel.Utils;
using Common = Draderel.Common;

namespace Draderel
{
    public partial class FormMain : RibbonForm
    {
        #region Events

        #region Extras

        /// <summary>
        /// Opens the delivery-time mapping dialog modally; any error while creating or showing it
        /// is only logged at verbose level.
        /// </summary>
        private void bbiLieferzeiten_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                FormLieferzeitMapping form = new FormLieferzeitMapping();
                form.ShowDialog();
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }
        }

        #region Tools

        /// <summary>
        /// Shows the info dialog modally; errors are logged, not shown to the user.
        /// </summary>
        private void bbiAbout_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                FormInfo form = new FormInfo();
                form.ShowDialog();
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }
        }

        /// <summary>
        /// The help button opens the contact form modally; errors are only logged.
        /// </summary>
        private void bbiHelp_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                FormKontakt form = new FormKontakt();
                form.ShowDialog();
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }
        }

        /// <summary>
        /// Opens the backup dialog modally; errors are only logged.
        /// </summary>
        private void bbiBackup_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                FormBackup form = new FormBackup();
                form.ShowDialog();
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }
        }

        /// <summary>
        /// Opens the log viewer without blocking, with two fallbacks. If the in-process viewer
        /// cannot be created or shown, LogViewer.exe is started from UnicornEnvironment.LocalPath.
        /// Only if that also fails is the user told to start it by hand, and the error is logged as
        /// a warning.
        /// </summary>
        private void bbiLog_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                FormViewer formViewer = new FormViewer();
                formViewer.Show();
            }
            catch
            {
                // The bare catch above swallows any failure of the built-in viewer without logging
                // it, so only a failure of this fallback is recorded.
                try
                {
                    Process.Start(Path.Combine(UnicornEnvironment.LocalPath, "LogViewer.exe"));
                }
                catch (Exception ex)
                {
                    MessageBoxUnicorn.Show("Could not properly start LogViewer from ui.\r\nPlease start LogViewer from ProgramData for more information.");
                    Log.Warning(ex);
                }
            }
        }

        /// <summary>
        /// Opens the licence dialog modally; errors are only logged.
        /// </summary>
        private void bbiLizenz_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                FormLizenz form = new FormLizenz();
                form.ShowDialog();
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }
        }

        private void bbiKundecenter_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowKundencenterWebSite();
        }

        /// <summary>
        /// Opens the customer-centre page through Process.Start. The customer number and licence
        /// key read from the licence database are passed as the kdnr and licencekey query
        /// parameters. Failures of the lookups or of the start are only logged.
        /// </summary>
        private static void ShowKundencenterWebSite()
        {
            try
            {
                DatabaseConnector database = new DatabaseConnector(new Draderel.Common.Database.Licence.LicenceLogin());
                Process.Start($"http://kundencenter.vendor.example/?kdnr={Lic.GetKdNr(database)}&licencekey={Lic.GetLicence(database)}");
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }
        }

        /// <summary>
        /// Starts a remote-support session in three steps: the user confirms, enters a support
        /// password, and then licence data is gathered to label the session.
        /// </summary>
        private void bbiTeamviewer_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (MessageBoxUnicornWithButtons.Show(true, LanguageModel.GetText("txtStart"), LanguageModel.GetText("txtCancel"), LanguageModel.GetText("txtFernwartung"), LanguageModel.GetText("txtStartTeamviewer")) != DialogResult.OK)
            {
                return;
            }

            string sPassSupport = MessageBoxUnicornWithInput.Show(true, "", "Teamviewer Support", LanguageModel.GetText("txtSupportPass"), false);
            // Empty input and any of the listed values, compared case-insensitively, are rejected
            // with an error message and end the handler; every other non-empty input is accepted.
            if (sPassSupport.IsNullOrEmpty() || sPassSupport.EqualsAny(new[] { "fernwartung2015", "fernwartung2016", "fernwartung2017", "fernwartung2018", "fernwartung2019", "fernwartung2020" }, StringComparison.OrdinalIgnoreCase))
            {
                MessageBoxUnicorn.Show(LanguageModel.GetText("txtSupportPassWrong"));
                return;
            }

            ShowWaitForm(string.Empty);

            string teamviewerTitle = null;
            string teamviewerUser = null;
            string teamviewerPass = null;
            // CheckFullLicence and Validate run before any customer data is read, so if one of
            // them throws, the lookups are skipped. In that case the exception message is shown
            // and the three session strings keep what was assigned so far, which is null for any
            // not reached.
            try
            {
                DatabaseConnector connector = new DatabaseConnector(new Draderel.Common.Database.Licence.LicenceLogin());
                string licence = Lic.GetLicence(connector);
                Lic.CheckFullLicence(connector, licence);
                Lic.Validate(connector);

                string iKdNr = Lic.GetKdNr(connector);
                string iFirma = Lic.GetFirma(connector);
                string iInhaber = Lic.GetInhaber(connector);

                teamviewerTitle = $"{iKdNr} {iFirma} ({iInhaber})";
                teamviewerUser = Lic.GetEMail(connector);
                // Licence type is chosen in order: IsTrial true gives "Trial", else IsStartup true
                // gives "Startup / openBeta", else "Full".
                teamviewerPass = $"Company: {iFirma}\r\nOwner: {iInhaber}\r\nKdNr: {iKdNr}\r\nE-Mail: {teamviewerUser}\r\nLicence Type: {(Lic.IsTrial(connector) ? "Trial" : (Lic.IsStartup(connector) ? "Startup / openBeta" : "Full"))}\r\nLicence Key: {licence}\r\nallowed Marketplace: {Lic.GetMarketplace(connector)},\r\nVersion: {VersionUtils.Version}";
            }
            catch (Exception exception)
            {
                MessageBoxUnicorn.Show(exception.Message);
            }

            // Placed after the catch, so the wait form closes whether or not the lookups
            // succeeded.
            CloseWaitForm();
            try
            {
                // Runs even when the lookups failed, then with the null values left above; any
                // error is shown as a message.
                Teamviewer.CreateSession(teamviewerTitle, teamviewerUser, teamviewerPass);
            }
            catch (Exception exception)
            {
                MessageBoxUnicorn.Show(exception.Message);
            }
        }

        #endregion

        #endregion

        #region Datenbank

        /// <summary>
        /// Opens the database form without blocking, so the main window stays usable; errors are
        /// only logged.
        /// </summary>
        private void bbiDatenbank_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                FormDatabase formDatabase = new FormDatabase();
                formDatabase.Show();
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }
        }

        #endregion

        #region Shop

        #region Shops

        /// <summary>
        /// Purges the current shop's data locally and on the marketplace while keeping the shop
        /// itself. After confirmation, the shop is deactivated and saved, and the local tables are
        /// purged. The marketplace connector then purges twice, and after a wait the local tables
        /// are purged once more. The auto-close timer is stopped for the whole run.
        /// </summary>
        private void bbiPurgeShop_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (this.CurrentShop == null)
            {
                return;
            }

            if (MessageBoxUnicornWithButtons.Show(LanguageModel.GetText("txtPurgeShop"), LanguageModel.GetText("txtCancel"), LanguageModel.GetText("txtPurgeShop"), LanguageModel.GetText("txtAskSurePurgeShop"), this.CurrentShop.Market.Name, this.CurrentShop.Name) != DialogResult.OK)
            {
                return;
            }
            ShowWaitForm(LanguageModel.GetText("txtShopIsPurging"));
            StopAutoCloseTimer();

            // The shop is set inactive and saved before any data is removed; the Thread.Sleep that
            // follows blocks this UI-thread handler for 60 seconds before the first purge.
            this.CurrentShop.Settings.ShopAktiv = false;
            DatabaseConnector.DoWith(unicorn =>
            {
                SettingsConnector.SaveSettings(unicorn, "GUI", this.CurrentShop.UnicornShop, this.CurrentShop.Settings, true);
                Thread.Sleep(60 * 1000);

                // Each table is purged in its own DoCatched call, so every step is attempted in
                // turn; request hashes are removed only in this first pass.
                ExceptionUtils.DoCatched(() => { URequestHash.DeleteAllForShop(unicorn, this.CurrentShop.UnicornShop); }, false);
                ExceptionUtils.DoCatched(() => { UArtikel.Purge(unicorn, this.CurrentShop.UnicornShop); }, false);
                ExceptionUtils.DoCatched(() => { UMapping.Purge(unicorn, this.CurrentShop.UnicornShop); }, false);
                ExceptionUtils.DoCatched(() => { UVariant.Purge(unicorn, this.CurrentShop.UnicornShop); }, false);
                ExceptionUtils.DoCatched(() => { UKategorie.Purge(unicorn, this.CurrentShop.UnicornShop); }, false);
            }, new UnicornLogin());

            // The connector is built from the shop's UnicornShop, and OnCreate is called on it
            // before Purge.
            MarketplaceConnector marketplace = MarketplaceConnectors.Create(this.CurrentShop.UnicornShop);
            marketplace.OnCreate();
            marketplace.Purge(); // one time purging
            marketplace.Purge(); // second time purging is necessary, due to patch queue can reinsert some datasets here. only admin can weed them out.
            Thread.Sleep(60 * 1000); // schlafe 60 Sekunden

            // Repeats the four local purges after the second wait, this time without the request
            // hashes.
            DatabaseConnector.DoWith(unicorn =>
            {
                ExceptionUtils.DoCatched(() => { UArtikel.Purge(unicorn, this.CurrentShop.UnicornShop); }, false);
                ExceptionUtils.DoCatched(() => { UMapping.Purge(unicorn, this.CurrentShop.UnicornShop); }, false);
                ExceptionUtils.DoCatched(() => { UVariant.Purge(unicorn, this.CurrentShop.UnicornShop); }, false);
                ExceptionUtils.DoCatched(() => { UKategorie.Purge(unicorn, this.CurrentShop.UnicornShop); }, false);
            }, new UnicornLogin());

            CloseWaitForm();
            MessageBoxUnicorn.Show(true, LanguageModel.GetText("txtShopSuccessfullyPurged"));
            // Restarting the timer is wrapped in DoCatched, so an error there still lets the view
            // switch below run.
            ExceptionUtils.DoCatched(StartAutoCloseTimer, false);
            // Not saved on leaving (as after deleting): the settings view still shows the shop active.
            this.ChangeView(View.DashboardRSS, false);
        }

        /// <summary>
        /// Deletes the current shop after confirmation; the view switches to the RSS dashboard even
        /// when the user cancels the dialog.
        /// </summary>
        private void bbiDeleteShop_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (this.CurrentShop == null)
            {
                return;
            }
            this.AskAndDeleteShop(this.CurrentShop);
            this.ChangeView(View.DashboardRSS, false);
        }

        /// <summary>
        /// Asks for confirmation naming market and shop, then deletes under a wait form; a null
        /// shop throws ArgumentNullException, and a cancelled dialog returns without changes.
        /// </summary>
        private void AskAndDeleteShop(Shop shop)
        {
            if (shop == null)
            {
                throw new ArgumentNullException(nameof(shop));
            }

            if (MessageBoxUnicornWithButtons.Show(LanguageModel.GetText("txtDeleteShop"), LanguageModel.GetText("txtCancel"), LanguageModel.GetText("txtDeleteShop"), LanguageModel.GetText("txtAskShopDelete"), shop.Market.Name, shop.Name) != DialogResult.OK)
            {
                return;
            }

            ShowWaitForm(LanguageModel.GetText("txtShopIsBeeingDeleted"));
            // Errors from DeleteShop are handed to DoCatched, so the wait form below is still
            // closed.
            ExceptionUtils.DoCatched(() => DeleteShop(shop));
            // Keeps the wait form on screen for half a second after the deletion before closing
            // it.
            Thread.Sleep(500);
            CloseWaitForm();
        }

        /// <summary>
        /// Adds a shop to the selected market; with no market selected nothing happens, since the
        /// if governs the NewShop call after the blank line.
        /// </summary>
        private void bbiAddShop_ItemClick(object sender, ItemClickEventArgs e)
        {
            Market market = GetCurrentMarket();
            if (market != null)

                this.NewShop(market);
        }

        #endregion

        #endregion

        #region Marktplatz

        /// <summary>
        /// Runs the new-marketplace wizard. A result of Marketplaces.None means nothing was chosen.
        /// </summary>
        private void bbiNewMarketplaceBtn_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The list holds every enum value, including marketplaces that already have a market,
            // unlike the logistician list below.
            List<Marketplaces> possibleMarketplaces = Enum.GetValues(typeof(Marketplaces)).Cast<Marketplaces>().ToList();
            ExceptionUtils.DoCatched(() =>
            {
                // The auto-close timer is paused while the modal wizard is open and restarted
                // after it closes.
                StopAutoCloseTimer();
                WizardNewMarketplace wizardNewMarketplace = new WizardNewMarketplace(possibleMarketplaces);
                wizardNewMarketplace.ShowDialog();
                Marketplaces marketplace = wizardNewMarketplace.SelectedMarketplace;
                if (marketplace != Marketplaces.None)
                {
                    // Example: if Markets already holds a market whose MarketplaceName equals the
                    // selection, GetOrAddMarket returns that market and NewShop adds a shop to it;
                    // with no such market, NewMarket creates one instead.
                    if (DataModel.Markets.FirstOrDefault(m => m.MarketplaceName == marketplace) != null)
                    {
                        this.NewShop(DataModel.GetOrAddMarket(marketplace));
                    }
                    else
                    {
                        this.NewMarket(marketplace);
                    }
                }

                StartAutoCloseTimer();
            });
        }
        #endregion

        #region Logistician

        /// <summary>
        /// Offers only logistician marketplaces that have no market yet, by name; a selection other
        /// than None creates a new market for it.
        /// </summary>
        private void bbiNewLogisticanBtn_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Example: from all Marketplaces values, Except removes those already used by a market
            // in DataModel.Markets, the Where keeps those with IsLogistican() true, and ToString
            // turns them into names; a logistician that already has a market is not offered again.
            List<string> getPossibilites = Enum.GetValues(typeof(Marketplaces)).OfType<Marketplaces>().Except(DataModel.Markets.Select(m => m.MarketplaceName)).Where(x => x.IsLogistican()).Select(x => x.ToString()).ToList();
            try
            {
                StopAutoCloseTimer();
                WizardNewLogistican wizardNewLogistican = new WizardNewLogistican(getPossibilites);
                wizardNewLogistican.ShowDialog();

                if (wizardNewLogistican.marketplace != Marketplaces.None)
                {

                    this.NewMarket(wizardNewLogistican.marketplace);
                }

                StartAutoCloseTimer();
            }
            catch (Exception exception)
            {
                Log.ReleaseVerbose(exception);
            }
        }

        #endregion

        #region VersandKlassenMapping

        /// <summary>
        /// Edits the current shop's shipping-class mappings. The dialog is seeded from the shop's
        /// settings, with three maps falling back to marketplace-wide values, and the result is
        /// written back to both levels.
        /// </summary>
        private void bbiVersandKlassenMapping_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (this.CurrentShop == null)
            {
                return;
            }
            try
            {
                // Settings zusammensetzen
                MarketplaceSettings marketplaceSettings = DataModel.UnicornModel.LoadSettings(this.CurrentShop.Market.MarketplaceName);
                ShopSettings shopSettings = this.CurrentShop.Settings;
                // For each map, a non-empty shop dictionary wins and an empty one falls back to
                // the marketplace's. Example: a shop map with 0 entries and a marketplace map with
                // 3 entries seeds the form with those 3.
                Dictionary<long, string> versandKlassenMapping = shopSettings.VersandKlassenMapping.Count > 0 ? shopSettings.VersandKlassenMapping : marketplaceSettings.VersandKlassenMapping;
                Dictionary<long, long> versandKlassenLieferzeitAddMapping = shopSettings.VersandKlassenLieferzeitAddMapping.Count > 0 ? shopSettings.VersandKlassenLieferzeitAddMapping : marketplaceSettings.VersandKlassenLieferzeitAddMapping;
                Dictionary<long, string> versandKlassenVersandkostenMapping = shopSettings.VersandKlassenVersandkostenMapping.Count > 0 ? shopSettings.VersandKlassenVersandkostenMapping : marketplaceSettings.VersandKlassenVersandkostenMapping;
                // These two maps have no marketplace-level counterpart, so an empty shop map
                // starts the form with a new empty dictionary.
                Dictionary<long, long> versandklassenLieferzeitBisAdditionMapping = shopSettings.VersandklassenLieferzeitBisAdditionMapping.Count > 0 ? shopSettings.VersandklassenLieferzeitBisAdditionMapping : new Dictionary<long, long>();
                Dictionary<long, bool> versandklassenSpeditionMapping = shopSettings.VersandklassenSpeditionMapping.Count > 0 ? shopSettings.VersandklassenSpeditionMapping : new Dictionary<long, bool>();

                // Form erstellen
                FormVersandKlassenMapping formV = new FormVersandKlassenMapping(this.CurrentShop.Wawi.Versandklassen, versandKlassenMapping, this.CurrentShop, versandKlassenLieferzeitAddMapping, versandKlassenVersandkostenMapping, versandklassenLieferzeitBisAdditionMapping, versandklassenSpeditionMapping);
                // A null result means the dialog returned no result, and nothing is saved.
                VersandKlassenMappingResult result = formV.ShowDialog<VersandKlassenMappingResult>();

                // Speichern
                if (result != null)
                {
                    // Speichern Einstellungen
                    marketplaceSettings.VersandKlassenMapping = result.VersandKlassenMapping;
                    // Only these three maps are stored at marketplace level, so a shop of this
                    // marketplace with an empty map of these kinds picks them up through the
                    // fallback above.
                    marketplaceSettings.VersandKlassenLieferzeitAddMapping = result.LieferzeitAddMapping;
                    marketplaceSettings.VersandKlassenVersandkostenMapping = result.VersandklassenVersandkostenMapping;
                    DataModel.UnicornModel.Save(this.CurrentShop.Market.MarketplaceName, marketplaceSettings);

                    // The shop receives all five maps, including the two kept only per shop;
                    // marketplace settings are saved before the shop's.
                    shopSettings.VersandKlassenMapping = result.VersandKlassenMapping;
                    shopSettings.VersandKlassenLieferzeitAddMapping = result.LieferzeitAddMapping;
                    shopSettings.VersandKlassenVersandkostenMapping = result.VersandklassenVersandkostenMapping;
                    shopSettings.VersandklassenLieferzeitBisAdditionMapping = result.VersandklassenLieferzeitAdditionMapping;
                    shopSettings.VersandklassenSpeditionMapping = result.VersandklassenSpeditionMapping;
                    DataModel.UnicornModel.Save(this.CurrentShop.UnicornShop, shopSettings);
                }
            }
            catch (Exception exception)
            {
                Log.Verbose(exception);
            }
        }

        #endregion

        #region Versandkosten

        /// <summary>
        /// Opens the standard shipping-cost form for the current shop. It runs only when a market
        /// is selected, that market has at least one shop and a current shop is set, checked in
        /// that order.
        /// </summary>
        private void bbiVersandkosten_ItemClick(object sender, ItemClickEventArgs e)
        {
            Market market = GetCurrentMarket();
            if (market == null)
            {
                return;
            }

            if (market.Shops.Count <= 0)
            {
                return;
            }

            if (this.CurrentShop == null)
            {
                return;
            }

            try
            {
                FormStandardVersandkosten form = new FormStandardVersandkosten(this.CurrentShop, true);
                form.ShowDialog();
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }
        }

        #endregion

        #region Zahlungsarten

        /// <summary>
        /// Opens the payment-method form for the current shop, under the same three checks as the
        /// shipping-cost button: selected market, at least one shop in it, a current shop.
        /// </summary>
        private void bbiZahlungsarten_ItemClick(object sender, ItemClickEventArgs e)
        {
            Market market = GetCurrentMarket();
            if (market == null)
            {
                return;
            }

            if (market.Shops.Count <= 0)
            {
                return;
            }

            if (this.CurrentShop == null)
            {
                return;
            }

            try
            {
                FormZahlungsarten form = new FormZahlungsarten(this.CurrentShop);
                form.ShowDialog();
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }
        }

        #endregion

        #region Statistiken

        /// <summary>
        /// Opens View.ShopSettings, the same view as the settings button.
        /// </summary>
        private void bbiShopStatistics_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.ChangeView(View.ShopSettings, true);
        }

        private void bbiShopMarketAccess_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.ChangeView(View.ShopMarketAccess, true);
        }

        private void bbiShopWawiAccess_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.ChangeView(View.ShopWawiAccess, true);
        }

        private void bbiShopSettings_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.ChangeView(View.ShopSettings, true);
        }

        private void bbiShopAdvancedSettings_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.ChangeView(View.ShopAdvancedSettings, true);
        }

        private void bbiShopOrders_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.ChangeView(View.ShopOrders, true);
        }

        /// <summary>
        /// Needs a current shop whose connector supports GetFeedbackList or Feedback; otherwise a
        /// not-supported message appears. The boolean tells the form whether Feedback itself is
        /// supported, so a connector offering only GetFeedbackList opens the form with false.
        /// </summary>
        private void bbiFeedbackManager_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (CurrentShop != null)
            {
                MarketplaceConnector marketplace = MarketplaceConnectors.Create(CurrentShop.UnicornShop);
                if (marketplace.Supports(Features.GetFeedbackList) || marketplace.Supports(Features.Feedback))
                {
                    FormFeedbackManager feedbackManager = new FormFeedbackManager(CurrentShop, marketplace.Supports(Features.Feedback));
                    feedbackManager.ShowDialog();
                }
                else
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtFeedbackManagerToolTipNotSupported"));
                }
            }
        }

        #endregion

        #region Artikel

        /// <summary>
        /// Applies the Active check box to the selected article or articles. Each one gets
        /// UserAktiv set, is saved, and is rescheduled with ActionValue.BestandActiv in the article
        /// and variant tables.
        /// </summary>
        private void bciArticleActive_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            // With neither a single article nor a list selected, the click changes nothing.
            if (this.CurrentArticle == null && this.CurrentArticleList == null)
                return;

            if (this.CurrentArticle != null)
            {

                // Single path: an article with no list, or a list of exactly one item, updates
                // only CurrentArticle and returns. With CurrentArticle set and two or more items
                // listed, the loop below handles the list instead. An empty list makes that loop
                // run zero times, so nothing is changed.
                if (this.CurrentArticleList == null || this.CurrentArticleList.Count == 1)
                {
                    try
                    {
                        this.CurrentArticle.UserAktiv = this.bciArticleActive.Checked;
                        // The inactive box's handler is detached while its Checked is synced to
                        // the article's UserInAktiv and attached again afterwards, so the sync
                        // does not run bciArticleInactive_CheckedChanged.
                        this.bciArticleInactive.CheckedChanged -= this.bciArticleInactive_CheckedChanged;
                        this.bciArticleInactive.Checked = CurrentArticle.UserInAktiv;
                        this.bciArticleInactive.CheckedChanged += this.bciArticleInactive_CheckedChanged;
                        // The article is saved before rescheduling; a failed reschedule is logged
                        // as a warning in its own try and leaves the save in place.
                        DataModel.UnicornModel.Save(CurrentShop.UnicornShop, this.CurrentArticle);

                        try
                        {
                            DatabaseConnector.DoWith(db =>
                            {
                                // The caller name passed to ReSchedule is built with nameof and
                                // reads "FormMain.bciArticleActive_CheckedChanged".
                                UArtikel.ReSchedule(db, this.CurrentArticle, CurrentShop.UnicornShop, ActionValue.BestandActiv, nameof(FormMain) + "." + nameof(this.bciArticleActive_CheckedChanged));
                                UVariant.ReSchedule(db, this.CurrentArticle, CurrentShop.UnicornShop, ActionValue.BestandActiv, nameof(FormMain) + "." + nameof(this.bciArticleActive_CheckedChanged));
                            }, new UnicornLogin());
                        }
                        catch (Exception exception)
                        {
                            Log.Warning(exception);
                        }
                    }
                    catch (Exception exception)
                    {
                        Log.Verbose(exception);
                    }
                    return;
                }
            }

            // Multi path: each article has its own try, so one failure is logged and the rest
            // still run; the inactive box ends up matching the last article processed.
            foreach (Artikel articleArtikel in CurrentArticleList)
            {
                try
                {
                    articleArtikel.UserAktiv = this.bciArticleActive.Checked;
                    this.bciArticleInactive.CheckedChanged -= this.bciArticleInactive_CheckedChanged;
                    this.bciArticleInactive.Checked = articleArtikel.UserInAktiv;
                    this.bciArticleInactive.CheckedChanged += this.bciArticleInactive_CheckedChanged;
                    DataModel.UnicornModel.Save(CurrentShop.UnicornShop, articleArtikel);
                    try
                    {
                        DatabaseConnector.DoWith(db =>
                        {
                            UArtikel.ReSchedule(db, articleArtikel, CurrentShop.UnicornShop, ActionValue.BestandActiv, nameof(FormMain) + "." + nameof(this.bciArticleActive_CheckedChanged));
                            UVariant.ReSchedule(db, articleArtikel, CurrentShop.UnicornShop, ActionValue.BestandActiv, nameof(FormMain) + "." + nameof(this.bciArticleActive_CheckedChanged));
                        }, new UnicornLogin());
                    }
                    catch (Exception exception)
                    {
                        Log.Warning(exception);
                    }
                }
                catch (Exception exception)
                {
                    Log.Verbose(exception);
                }
            }

            // Reached only on the multi path. When the grid is bound to anything other than the
            // shop's Articles list, it is cleared and then bound to CurrentShop.Articles.
            if (!ReferenceEquals(this.gdcArticle.DataSource, this.CurrentShop.Articles))
            {
                this.gdcArticle.DataSource = null;
                this.gdcArticle.DataSource = this.CurrentShop.Articles;
            }
        }


        #endregion

        #endregion
    }
}
