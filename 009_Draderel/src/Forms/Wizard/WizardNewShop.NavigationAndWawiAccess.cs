/*
 * Runs the navigation and database-access steps of a wizard that creates a new marketplace shop.
 * Page-change handlers show the step bar, track progress and skip pages, based on the sync flags
 * chosen on the first page and the features the connector supports. Validation of the general page
 * saves the shop as inactive and keeps the chosen active state in shopActive until Finish applies
 * it. Validation of the Wawi access page checks the connection, may install database objects and a
 * shop entry, and fills the category grid that later pages rely on. Cancel deletes the already
 * saved shop, and Finish saves it and starts loading.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Utils;
using Draderel.Controls;
using Draderel.Data;
using Draderel.Forms.Templates;
using Draderel.Marketplace;
using Draderel.Properties;
using Draderel.Wawi.JTL;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Forms.Wizard
{
    public partial class WizardNewShop : FormPopupTemplate
    {
        /// <summary>
        /// The shop is saved during page validation before the wizard ends, so cancelling must
        /// delete it again. This happens only after the user confirms with the OK button of the
        /// yes/no box.
        /// </summary>
        private void wizardControl1_CancelClick(object sender, CancelEventArgs e)
        {
            if (MessageBoxUnicornWithButtons.Show(true, LanguageModel.GetText("txtYes"), LanguageModel.GetText("txtNo"), LanguageModel.GetText("txtCloseWizard"), LanguageModel.GetText("txtAskCloseWizard")) != DialogResult.OK)
            {
                return;
            }

            // Set before the deletion, so the form returns Cancel even if a later step fails; each
            // later step runs through DoCatched and logs its own errors.
            DialogResult = DialogResult.Cancel;

            ExceptionUtils.DoCatched(() =>
            {
                // The wait form is shown first so that the user sees progress while DeleteShop and
                // the following pause block this thread.
                DevExpress.XtraSplashScreen.SplashScreenManager.ShowForm(null, typeof(FormWait), true, true);
                DevExpress.XtraSplashScreen.SplashScreenManager.Default.SetWaitFormCaption(LanguageModel.GetText("txtPleaseWait"));
                DevExpress.XtraSplashScreen.SplashScreenManager.Default.SetWaitFormDescription(LanguageModel.GetText("txtShopIsBeeingDeleted"));
            }, true, Log.LogLevel.Debug);
            ExceptionUtils.DoCatched(() =>
            {
                _father.DeleteShop(_shop);
            }, true, Log.LogLevel.Error);
            // Blocks for five seconds with the wait form still visible before it is closed and the
            // wizard closes.
            Thread.Sleep(5000);
            ExceptionUtils.DoCatched(() =>
            {
                DevExpress.XtraSplashScreen.SplashScreenManager.CloseForm();
            });
            Close();
        }

        /// <summary>
        /// The step progress bar is hidden on the welcome page and the completion page, and is
        /// shown on every page between them.
        /// </summary>
        private void wizardControl1_SelectedPageChanging(object sender, DevExpress.XtraWizard.WizardPageChangingEventArgs e)
        {
            if (e.Page == welcomeWizardPage1 || e.Page == completionWizardPage1)
            {
                pbPanelStep.Visible = false;
                return;
            }

            pbPanelStep.Visible = true;
        }

        private void wizardControl1_SelectedPageChanged(object sender, DevExpress.XtraWizard.WizardPageChangedEventArgs e)
        {
            // The progress bar value follows the page index, so page 3 shows step 3. The finish
            // summary is rebuilt on every page change so it reflects the latest settings.
            pbPanelStep.EditValue = wizardControl1.SelectedPageIndex;
            actualizeFinishText();

            // Entering the Wawi access page enables the profile check on the access panel and runs
            // it at once.
            if (wizardControl1.SelectedPage == wpWawiZugang)
            {
                ExceptionUtils.DoCatched(() =>
                {
                    _panelWawiAccess.CheckProfileAllowed = true;
                    _panelWawiAccess.CheckProfile();
                });
            }

            // Entering the marketplace access page opens the firewall dialog modally, and
            // navigation waits until the dialog is closed.
            if (wizardControl1.SelectedPage == wpMarktplatzZugang)
            {
                ExceptionUtils.DoCatched(() =>
                {
                    FormFirewall formFirewall = new FormFirewall { Enabled = true };
                    formFirewall.ShowDialog();
                }, true, Log.LogLevel.Error);
            }

            if (wizardControl1.SelectedPage == wpLieferzeiten)
            {
                // The delivery time page is skipped when there is no mapping to edit, either
                // because none was built or because it is empty.
                if (lieferzeitMapping == null || lieferzeitMapping.Count == 0)
                {
                    skipPage(e.Direction);
                }
            }

            if (wizardControl1.SelectedPage == wpVersandklassenMapping)
            {
                if (!_connector.Supports(Features.CanGetListOfVersandarten))
                {
                    skipPage(e.Direction);
                }
            }

            if (wizardControl1.SelectedPage == wpVersandkosten)
            {
                if (!_connector.Supports(Features.CanGetListOfVersandkosten))
                {
                    skipPage(e.Direction);
                }
            }

            if (wizardControl1.SelectedPage == wpZahlungsarten)
            {
                if (!_connector.Supports(Features.CanGetListOfZahlungsarten))
                {
                    skipPage(e.Direction);
                }
            }

            // Both order pages depend only on the order sync flag set on the general page.
            if (wizardControl1.SelectedPage == wpBestellungen1 || wizardControl1.SelectedPage == wpBestellungen2)
            {
                if (!_shop.Settings.SyncBestellungen)
                {
                    skipPage(e.Direction);
                }
            }

            if (wizardControl1.SelectedPage == wpTemplates)
            {
                if (!_shop.Settings.SyncArtikel || !_connector.Supports(Features.ProductContentAsTemplate))
                {
                    skipPage(e.Direction);
                }
            }

            if (wizardControl1.SelectedPage == wpArtikelAllgemein || wizardControl1.SelectedPage == wpArtikelAllgemein2)
            {
                if (!_shop.Settings.SyncArtikel)
                {
                    skipPage(e.Direction);
                }
            }

            if (wizardControl1.SelectedPage == wpKategorieMapping)
            {
                // Category mapping needs category sync, connector support for category lists, and
                // a grid with rows. The grid is filled by fillCategoryDgv at the end of the Wawi
                // page validation.
                if (!_shop.Settings.SyncKategorien || !_connector.Supports(Features.CategoriesList)
                    || dgvCategoryMapping == null || dgvCategoryMapping.Rows.Count == 0)
                {
                    skipPage(e.Direction);
                }
            }

            if (wizardControl1.SelectedPage == wpPortalRequired
                 || wizardControl1.SelectedPage == wpPortalOptional)
            {
                // Both portal pages are shown or skipped together, and the check uses only the
                // required-portal grid.
                if (!_shop.Settings.SyncKategorien
                    || !_connector.Supports(Features.CategoriesList)
                    || dgvCategoryPortalRequired == null
                    || dgvCategoryPortalRequired.Rows.Count == 0)
                {
                    skipPage(e.Direction);
                }
            }

            // The text spinning, catalog data and EAN pages are skipped every time they are
            // reached, whatever the settings.
            if (wizardControl1.SelectedPage == wpTextspinning)
            {
                skipPage(e.Direction);
            }

            if (wizardControl1.SelectedPage == wpKatalogdaten)
            {
                skipPage(e.Direction);
            }

            if (wizardControl1.SelectedPage == wpEANVerwaltung)
            {
                skipPage(e.Direction);
            }
        }

        /// <summary>
        /// Moves one page further in the direction of travel, so a skipped page is passed over
        /// forward or backward instead of blocking navigation. It indexes Pages directly, so the
        /// skipped page must have a neighbour in that direction.
        /// </summary>
        private void skipPage(DevExpress.XtraWizard.Direction direction)
        {
            wizardControl1.SelectedPage
                = wizardControl1.Pages[wizardControl1.SelectedPageIndex + (direction == DevExpress.XtraWizard.Direction.Forward ? 1 : -1)];
        }

        private void wizardControl1_FinishClick(object sender, CancelEventArgs e)
        {
            // The active state chosen on the general page is applied only now, so the shop stays
            // inactive while the wizard runs.
            _shop.Settings.ShopAktiv = shopActive;
            _shop.Settings.SearchNewArtikel = true;

            ExceptionUtils.DoCatched(() =>
            {
                // Saving and starting the Wawi load are caught separately, so a failed save still
                // lets the load and the messages run.
                DataModel.SaveShop(_shop);
            });

            ExceptionUtils.DoCatched(() =>
            {
                DataModel.StartWawiLoading(_shop);
            });

            // The message puts shop name and market name into the summary text and adds an active
            // or inactive note. Only one of the two checks below can match, because they test
            // opposite values of ShopAktiv.
            var message = String.Format(LanguageModel.GetText("txtNewShopWasAddedAndConfigurated") + "\r\n\r\n", _shop.Name, _shop.Market.Name);

            if (_shop.Settings.ShopAktiv)
            {
                message += String.Format(LanguageModel.GetText("txtFinishShopWizardActive") + "\r\n\r\n", _shop.Market.Name);
            }

            if (!_shop.Settings.ShopAktiv)
            {
                message += String.Format(LanguageModel.GetText("txtFinishShopWizardInactive") + "\r\n\r\n", _shop.Market.Name);
            }

            message += LanguageModel.GetText("txtFinishShopWizardServiceInfo");

            MessageBoxUnicorn.Show(true, message);
            // A second, fixed notice asks the user to wait at least a week before adding another
            // marketplace shop, so that the load caused by this one can be measured.
            MessageBoxUnicorn.Show(true, "Bitte lassen Sie mindestens eine Woche vergehen\r\n" +
                "ehe Sie einen weiteren Marktplatz(shop) hinzufügen!\r\n\r\n" +
                "unicorn 2 benötigt diese Zeit um die durch den neuen Marktplatz(shop)\r\n" +
                "verursachte Auslastung zu messen und intern auszuwerten.");
            Close();
        }

        private void actualizeFinishText()
        {
            // Builds the completion page text from a localized format string. The trailing numbers
            // count the arguments starting at 1. The three function flags insert an empty string
            // or a negating word. The password is masked by replacing every character, so "abc"
            // becomes "***".
            completionWizardPage1.FinishText = String.Format(LanguageModel.GetText("txtFinishShopWizardSummary"),
                _shop.Market.Name, // 1
                _shop.Name, // 2
                cheShopAktiv.Checked ? LanguageModel.GetText("txtYes") : LanguageModel.GetText("txtNo"), // 3
                cheFunctionOrder.Checked ? String.Empty : "nicht ", // 4
                cheFunctionArticle.Checked ? String.Empty : "nicht ", // 5
                cheFunctionCategories.Checked ? String.Empty : "nicht ", // 6
                _shop.Settings.JtlAccess.Database, // 7
                _shop.Settings.JtlAccess.User, // 8
                Regex.Replace(_shop.Settings.JtlAccess.Password, ".", "*"), // 9
                _shop.Settings.JtlAccess.Instance, // 10
                firmaName, // 11
                _shop.Settings.UseMarketplaceOrderId ? LanguageModel.GetText("txtYes") : LanguageModel.GetText("txtNo"), // 12
                _shop.Settings.UseMarketplaceOrderIdStrategy == ShopSettings.UseMarketplaceOrderIdStrategyEnum.MarketplaceOrderIdOnly ? LanguageModel.GetText("txtYes") : LanguageModel.GetText("txtNo"), // 13
                _shop.Settings.BestellungArt == ShopSettings.BestellungArtEnum.WartendUndFreigegebene ? "wartende und freigegebene Bestellungen" : "nur freigegebene Bestellungen", // 14
                _shop.Settings.AdressvalidiererActive ? LanguageModel.GetText("txtYes") : LanguageModel.GetText("txtNo"), // 15
                _shop.Settings.NoHtml ? LanguageModel.GetText("txtYes") : LanguageModel.GetText("txtNo"), // 16
                _shop.Settings.CurrencyConverterActive ? LanguageModel.GetText("txtYes") : LanguageModel.GetText("txtNo"), // 17
                _shop.Settings.GoogelTranslatorActive ? LanguageModel.GetText("txtYes") : LanguageModel.GetText("txtNo"), // 18
                _shop.Settings.ArtikelSyncCooldown > 0 ? LanguageModel.GetText("txtYes") : LanguageModel.GetText("txtNo"), // 19
                _shop.Settings.PortalWizard ? LanguageModel.GetText("txtYes") : LanguageModel.GetText("txtNo"), // 20
                _shop.Settings.TextSpinning ? LanguageModel.GetText("txtYes") : LanguageModel.GetText("txtNo"), // 21
                _shop.Settings.Katalogdaten ? LanguageModel.GetText("txtYes") : LanguageModel.GetText("txtNo"), // 22
                _shop.Settings.EanVerwaltungActive ? LanguageModel.GetText("txtYes") : LanguageModel.GetText("txtNo"), // 23
                _shop.Settings.BenachrichtigungUseSms ? LanguageModel.GetText("txtYes") : LanguageModel.GetText("txtNo"), // 24
                _shop.Settings.BenachrichtigungUseEMail ? LanguageModel.GetText("txtYes") : LanguageModel.GetText("txtNo"));
        }

        private void wpAllgemein_PageValidating(object sender, DevExpress.XtraWizard.WizardPageValidatingEventArgs e)
        {
            // Going back never validates, and moving forward requires a shop name that is not
            // blank after trimming.
            if (e.Direction != DevExpress.XtraWizard.Direction.Forward)
            {
                return;
            }

            var shopname = txtShopName.Text.Trim();

            if (shopname.IsNullOrEmpty())
            {
                MessageBoxUnicorn.Show(true, LanguageModel.GetText("txtNoEmptyShopname"));
                e.Valid = false;
                return;
            }

            _shop.UnicornShop.Name = shopname;
            // The shop is stored as inactive during the wizard. The checkbox value goes to
            // shopActive and is applied only when Finish is clicked.
            _shop.Settings.ShopAktiv = false;

            shopActive = cheShopAktiv.Checked;
            // These three sync flags decide which later pages SelectedPageChanged skips.
            _shop.Settings.SyncArtikel = cheFunctionArticle.Checked;
            _shop.Settings.SyncKategorien = cheFunctionCategories.Checked;
            _shop.Settings.SyncBestellungen = cheFunctionOrder.Checked;
            e.Valid = true;
            // The shop is saved here already, which is why cancelling the wizard has to delete it.
            DataModel.SaveShop(_shop);
        }

        private void wpWawiZugang_PageValidating(object sender, DevExpress.XtraWizard.WizardPageValidatingEventArgs e)
        {
            // Only forward navigation is checked. Moving back skips everything below and is always
            // valid.
            if (e.Direction == DevExpress.XtraWizard.Direction.Forward)
            {
                // Connection, client (Mandant) and company (Firma) are checked in that order, and
                // the first failure blocks navigation with its own message.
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

                // The company name is kept for the finish summary, and the panel settings are
                // written into the shop before it is saved.
                firmaName = _panelWawiAccess.FirmaName;
                _panelWawiAccess.SaveSettings();
                DataModel.SaveShop(_shop);

                var wawi = new DatabaseConnector(_panelWawiAccess.Access);

                if (_panelWawiAccess.ConnectionWorks)
                {
                    // Registers the new database connector with the shop and keeps the access data
                    // in jtlAccess.
                    _shop.CheckConnector(wawi);
                    jtlAccess = _panelWawiAccess.Access;
                }

                #region Shop Funktionen in JTL einbauen lassen

                // Database objects are installed only for shops that are not logistics shops, only
                // when the application uses a shop entry instead of triggers, and only when the
                // Wawi version is at least the connector's minimum version.
                if (!_shop.UnicornShop.IsLogistican && _applicationSettings.UseShopInsteadOfTrigger
                    && Wawi.JTL.Table.TVersion.GetVersion(wawi, _shop.UnicornShop) >= JtlConnector.MinVersion)
                {
                    try
                    {
                        // The five resource scripts run in this order, each in its own DoCatched
                        // call, so a failing script does not stop the ones after it.
                        ExceptionUtils.DoCatched(() =>
                        {
                            wawi.Execute(Resources.wawi);
                        });

                        ExceptionUtils.DoCatched(() =>
                        {
                            wawi.Execute(Resources.wawiFunction);
                        });

                        ExceptionUtils.DoCatched(() =>
                        {
                            wawi.Execute(Resources.wawiView);
                        });

                        ExceptionUtils.DoCatched(() =>
                        {
                            wawi.Execute(Resources.wawiProcedure);
                        });

                        ExceptionUtils.DoCatched(() =>
                        {
                            wawi.Execute(Resources.wawiTrigger);
                        });

                        string[] nichtMehrBenoetigteTrigger = {"draderel_trArtikel", "draderel_trBestand", "draderel_trPreis", "draderel_trArtikelSonderpreis", "draderel_trSonderpreis", "draderel_trKategorie", "draderel_trKundengruppe"};

                        string[] nichtMehrBenoetigteViews = {"draderel_vKategorie", "draderel_vArtikel", "draderel_vArtikelQuick"};

                        // Each trigger and view in these lists is dropped only if sysobjects has
                        // an object with that name. Each drop is caught on its own and logged at
                        // verbose level, so one failure does not stop the rest.
                        foreach (var trigger in nichtMehrBenoetigteTrigger)
                        {
                            try
                            {
                                wawi.Execute($@"IF EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = '{trigger}') EXEC('DROP TRIGGER {trigger}')");
                            }
                            catch (Exception ex)
                            {
                                Log.Verbose(ex);
                            }
                        }

                        foreach (var view in nichtMehrBenoetigteViews)
                        {
                            try
                            {
                                wawi.Execute($@"IF EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = '{view}') EXEC('DROP VIEW {view}')");
                            }
                            catch (Exception ex)
                            {
                                Log.Verbose(ex);
                            }
                        }

                        // Clears the existing-article table and the cached article changes after
                        // the objects are installed.
                        ExceptionUtils.DoCatched(() =>
                        {
                            wawi.Execute("TRUNCATE TABLE draderel_tExistingArtikel");
                        });

                        ExceptionUtils.DoCatched(() =>
                        {
                            wawi.Execute("DELETE FROM draderel_tChangeCache WHERE cType = 'Artikel'");
                        });
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex);
                    }

                    #region Shopzugehörigkeit in JTL anlegen lassen

                    try
                    {
                        // The Wawi shop name is the fixed prefix plus the market description, with
                        // the shop name's remainder in brackets. For example, description "M" and
                        // shop name "M North" leave "North", giving prefix + "M (North)". A shop
                        // name equal to the description adds no brackets.
                        var marketplaceName = _shop.Market.MarketplaceName;
                        var marktName = marketplaceName.GetDescription();

                        var uShopName = _shop.Name.Replace(marktName, string.Empty).Trim();

                        var wShopName = "unicorn 2: " + marktName;

                        if (uShopName.HasContent())
                        {
                            wShopName = wShopName + " (" + uShopName + ")";
                        }

                        WawiShop wawiShop = null;

                        var supportedLanguages = new List<Sprache>();
                        var supportedWaehrungen = new List<Waehrung>();

                        try
                        {
                            // For these two marketplaces the connector's language and currency
                            // lists are read directly. All other markets call OnCreate first. A
                            // failure is logged and leaves the lists empty.
                            if (marketplaceName == Marketplaces.Otto || marketplaceName == Marketplaces.Kaufland)
                            {
                                supportedLanguages = _connector.SupportedLanguages;
                                supportedWaehrungen = _connector.SupportedWaehrungen;
                            }
                            else
                            {
                                _connector.OnCreate();
                                supportedLanguages = _connector.SupportedLanguages;
                                supportedWaehrungen = _connector.SupportedWaehrungen;
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(ex);
                        }

                        try
                        {
                            // If the user does not confirm creating missing languages, the
                            // language list is cleared. The fallback below then reduces it to
                            // German only.
                            if (MessageBoxUnicornWithButtons.Show(
                                nameof(WizardNewShop),
                                nameof(wpWawiZugang_PageValidating),
                                _shop.Id.ToString(),
                                true,
                                "Ja",
                                "Nein",
                                "Fehlende Sprache anlegen", "Sollen alle Sprachen die dieser Marktplatz unterstützt\r\nin JTL-Wawi angelegt werden, falls diese dort noch fehlen?") != DialogResult.OK)
                            {
                                supportedLanguages.Clear();
                            }
                        }
                        catch (Exception)
                        {
                        }

                        // An empty list falls back to a single default, German for languages and
                        // Euro for currencies, so CreateShop always gets at least one of each.
                        if (supportedLanguages.Count == 0)
                        {
                            supportedLanguages.Add(Sprache.Deutsch);
                        }

                        if (supportedWaehrungen.Count == 0)
                        {
                            supportedWaehrungen.Add(Waehrung.Euro);
                        }

                        wawiShop = Wawi.JTL.NewTable.TShop.CreateShop(wawi, wShopName, _shop.Settings, _shop.UnicornShop, false, supportedLanguages, supportedWaehrungen);

                        // If no Wawi shop was created, a placeholder with id 0 is used, so all
                        // three shop-id settings below are set to 0.
                        if (wawiShop == null)
                        {
                            wawiShop = new WawiShop(0, wShopName);
                        }

                        _shop.Settings.ShopInsteadOfTrigger = wawiShop.WawiId;
                        _shop.Settings.ArticleDetailsFromShop = wawiShop.WawiId;
                        _shop.Settings.OrderAsShop = wawiShop.WawiId;
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex);
                    }

                    #endregion

                    // Saves the shop-id settings, which are set only when the version and settings
                    // check passed.
                    DataModel.SaveShop(_shop);
                }

                #endregion

                try
                {
                    // Reads shipping methods through old and new table types. When at least one
                    // exists, the user is told and must set the fallback shipping method mapping
                    // in a modal dialog.
                    if (_shop.Wawi.GetOldOrNew<Wawi.JTL.Table.TVersandart, Wawi.JTL.NewTable.TVersandart, Versandart>().Count > 0)
                    {
                        MessageBoxUnicorn.Show(true, "Damit unicorn 2 fertige Bestellungen reibungslos vom Marktplatz abholen kann,\r\n" +
                            "müssen Sie nun eine Zuordnung einstellen, welche Versandarten\r\n" +
                            "unicorn 2 beim Erzeugen der Bestellung innerhalb der Wawi benutzen soll.\r\n\r\n" +
                            "Hinweis: Diese kann jederzeit nachträglich in den Auftragsdetail geändert werden.");
                        FormFallbackVersandart f = new FormFallbackVersandart(_shop);
                        f.ShowDialog();
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                }

                // Fills the category grid here, because the category mapping page is skipped when
                // this grid has no rows.
                fillCategoryDgv();
            }

            // Reached on every forward path that passed the three checks above, even when
            // installing objects or the shipping-method step only logged warnings.
            e.Valid = true;
        }
    }
}
