/*
 * Checks shops before they are used and cleans up their settings: a background worker pass
 * validates each shop's marketplace credentials and repairs or creates the linked shop record in
 * the merchandise database, and a foreground pass walks the current shop's settings and sends the
 * user to the first dialog that needs attention. The worker receives its shop list through
 * DoWorkEventArgs.Argument and returns the problem shops through Result. The foreground check
 * returns false as soon as it opens a dialog or changes the view, so later checks run only once
 * earlier ones pass. The rest of the file handles the idle auto-close timer, which every user
 * action restarts, and the category tree, which can be expanded, collapsed, searched and reloaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Marketplace;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Views;

namespace Draderel
{
    public partial class FormMain : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Runs as a BackgroundWorker DoWork handler. For each active shop it validates
        /// credentials, then optionally repairs the linked shop id fields. Shops with wrong
        /// credentials, or shops for which no linked shop could be created, are returned in
        /// e.Result.
        /// </summary>
        private void CheckShopCredentialsOld(object sender, DoWorkEventArgs e)
        {
            List<Data.Shop> shopsToCheck = null;

            // A wrong argument type is caught here and leaves shopsToCheck null. That null case
            // falls through to the empty result below.
            ExceptionUtils.DoCatched(() =>
            {
                shopsToCheck = (List<Data.Shop>)e.Argument;

            }, true, Log.LogLevel.ExceptionOnly);

            if (shopsToCheck == null || shopsToCheck.Count == 0)
            {
                // A null or empty input yields an empty list rather than null, so the caller can
                // always enumerate Result.
                e.Result = new List<Data.Shop>();
                return;
            }

            var shopsWithInvalidCredentials = new List<Data.Shop>();

            DatabaseConnector.DoWithUnicorn(unicorn =>
            {
                ApplicationSettings appSettings = null;

                // If loading fails, appSettings stays null. Later this counts as permission to
                // deactivate, and it skips the whole repair stage.
                ExceptionUtils.DoCatched(() =>
                {
                    appSettings = SettingsConnector.LoadSettings(unicorn);

                }, true, Log.LogLevel.ExceptionOnly);

                foreach (var shop in shopsToCheck)
                {
                    ShopSettings shopSettings = null;

                    ExceptionUtils.DoCatched(() =>
                    {
                        shopSettings = ShopSettings.Load(unicorn, shop.UnicornShop);

                    }, true, Log.LogLevel.ExceptionOnly);

                    // Shops whose settings cannot be loaded, or which are already inactive, are
                    // skipped entirely and never appear in the result.
                    if (shopSettings == null || !shopSettings.ShopAktiv)
                        continue;

                    MarketplaceConnector marketplace = null;

                    ExceptionUtils.DoCatched(() =>
                    {
                        marketplace = MarketplaceConnectors.Create(shop.UnicornShop);

                    }, true, Log.LogLevel.ExceptionOnly);

                    // Without a marketplace connector, the credential check is skipped and the
                    // shop goes straight to the repair stage.
                    if (marketplace != null)
                    {
                        // Starts as true, so an exception from OnCreate or ValidateCredentials
                        // leaves the shop treated as valid.
                        bool credsValid = true;

                        ExceptionUtils.DoCatched(() =>
                        {
                            marketplace.OnCreate();

                            credsValid = marketplace.ValidateCredentials(shopSettings);

                            if (credsValid)
                                return;

                            shop.ShopCredentialsWrong = true;

                            // A shop is deactivated on bad credentials when application settings
                            // are missing or explicitly allow it. Either way the wrong-credentials
                            // flag is saved with the settings.
                            if (appSettings == null || appSettings.AllowShopInactiveOnWrongCredentials)
                            {
                                shopSettings.ShopAktiv = false;
                            }

                            SettingsConnector.SaveSettings(unicorn, "GUI", shop.UnicornShop, shopSettings, true);

                        }, true, Log.LogLevel.ExceptionOnly);

                        // A shop with invalid credentials is reported and skips the repair stage.
                        if (!credsValid)
                        {
                            shopsWithInvalidCredentials.Add(shop);
                            continue;
                        }
                    }

                    // Repair runs only for non-logistician shops, and only when settings loaded
                    // and UseShopInsteadOfTrigger is on. This guarantees appSettings is non-null
                    // below.
                    if (!shop.UnicornShop.IsLogistican && appSettings != null && appSettings.UseShopInsteadOfTrigger)
                    {
                        if (shopSettings.ShopInsteadOfTrigger > 0)
                        {
                            if (marketplace != null)
                            {
                                ExceptionUtils.DoCatched(() =>
                                {
                                    DatabaseConnector.DoWith(wawi =>
                                    {
                                        // A TShop carrying only the linked id is enough to assign
                                        // the marketplace's allowed languages to that shop.
                                        var tshop = new TShop { Id = shopSettings.ShopInsteadOfTrigger };
                                        TShopSprache.SetSprachenToShop(wawi, tshop, marketplace.AllowedLanguages);

                                    }, shopSettings.JtlAccess);

                                }, true, Log.LogLevel.ExceptionOnly);
                            }
                        }

                        // There are three repair cases. A linked id already exists; the two
                        // per-purpose ids agree and can be promoted; or the linked shop must be
                        // found or created.
                        if (appSettings.AllowShopRepair)
                        {
                            if (shopSettings.ShopInsteadOfTrigger > 0)
                            {
                                // Example: ShopInsteadOfTrigger 7, ArticleDetailsFromShop 0 and
                                // OrderAsShop 3 give ArticleDetailsFromShop 7 and OrderAsShop 3,
                                // with one save. Ids already set are never overwritten.
                                var needsSave = false;

                                if (shopSettings.ArticleDetailsFromShop <= 0)
                                {
                                    shopSettings.ArticleDetailsFromShop = shopSettings.ShopInsteadOfTrigger;
                                    needsSave = true;
                                }

                                if (shopSettings.OrderAsShop <= 0)
                                {
                                    shopSettings.OrderAsShop = shopSettings.ShopInsteadOfTrigger;
                                    needsSave = true;
                                }

                                if (needsSave)
                                {
                                    SettingsConnector.SaveSettings(unicorn, "GUI", shop.UnicornShop, shopSettings, true);
                                }
                            }
                            else if ((shopSettings.OrderAsShop > 0) && (shopSettings.ArticleDetailsFromShop > 0) && shopSettings.OrderAsShop == shopSettings.ArticleDetailsFromShop)
                            {
                                // Example: OrderAsShop 5 and ArticleDetailsFromShop 5 make 5 the
                                // linked id. Differing values fall to the lookup branch instead.
                                shopSettings.ShopInsteadOfTrigger = shopSettings.OrderAsShop;
                                SettingsConnector.SaveSettings(unicorn, "GUI", shop.UnicornShop, shopSettings, true);
                            }
                            else
                            {
                                // The connector is disposed after the lookup or creation,
                                // including the full shop scan and the creation call.
                                using (var jtlConnector = new DatabaseConnector(shopSettings.JtlAccess))
                                {
                                    // The key is the fixed prefix plus the shop's own id; id 42
                                    // gives "DO_NOT_CHANGE_42".
                                    var tshop = TShop.GetByApiKeyBenutzerWeb(jtlConnector, "draderel", "DO_NOT_CHANGE_" + shop.UnicornShop.Id.ToString());

                                    if (tshop != null)
                                    {
                                        shopSettings.ShopInsteadOfTrigger = tshop.Id;
                                        SettingsConnector.SaveSettings(unicorn, "GUI", shop.UnicornShop, shopSettings, true);
                                    }

                                    if (tshop == null)
                                    {
                                        // Fallback scan over all candidate shop records. The loop
                                        // does not break, so if several records resolve to this
                                        // shop's id, the last one wins.
                                        var totalTShops = TShop.FindAllUnicornShops(jtlConnector);

                                        foreach (var tshopX in totalTShops)
                                        {
                                            var uShopId = TShop.GetUnicornShopId(tshopX);

                                            if (uShopId > 0)
                                            {
                                                // A match overwrites all three id fields with the
                                                // found record's id, not just the missing ones.
                                                if (uShopId == shop.Id)
                                                {
                                                    Log.ReleaseVerbose("Successfully restored tShop {0}", tshopX.Id);

                                                    shopSettings.ShopInsteadOfTrigger = tshopX.Id;
                                                    shopSettings.ArticleDetailsFromShop = tshopX.Id;
                                                    shopSettings.OrderAsShop = tshopX.Id;

                                                    ExceptionUtils.DoCatched(() =>
                                                    {
                                                        SettingsConnector.SaveSettings(unicorn, "GUI", shop.UnicornShop, shopSettings, true);
                                                    }, true, Log.LogLevel.ExceptionOnly);

                                                    tshop = tshopX;
                                                }
                                            }
                                        }
                                    }

                                    // Only when both lookups failed and a connector exists is a
                                    // new shop record created.
                                    if (tshop == null && marketplace != null)
                                    {
                                        // Replace removes every occurrence of the market name, not
                                        // just a prefix. For shop "Alpha Beta" in market "Alpha",
                                        // the sub name is "Beta", which goes in parentheses after
                                        // the market name. An empty remainder omits the
                                        // parentheses.
                                        var shopSubName = shop.Name.Replace(shop.Market.Name, string.Empty).Trim();

                                        var shopName = (!string.IsNullOrEmpty(shopSubName)) ? ("unicorn 2: " + shop.Market.Name + " (" + shopSubName + ")") : ("unicorn 2: " + shop.Market.Name);

                                        var tshopX = TShop.CreateShop(jtlConnector, shopName, shopSettings, shop.UnicornShop,
                                                                      true, marketplace.SupportedLanguages, marketplace.SupportedWaehrungen);

                                        bool shopSettingsWasModified = false;

                                        // Creation counts as successful only when a positive
                                        // WawiId comes back. That id becomes all three linked ids.
                                        if (tshopX != null && tshopX.WawiId > 0)
                                        {
                                            shopSettings.ShopInsteadOfTrigger = tshopX.WawiId;
                                            shopSettings.ArticleDetailsFromShop = tshopX.WawiId;
                                            shopSettings.OrderAsShop = tshopX.WawiId;

                                            SettingsConnector.SaveSettings(unicorn, "GUI", shop.UnicornShop, shopSettings, true);
                                        }
                                        else
                                        {
                                            // Failed creation is flagged on the shop, deactivates
                                            // it under the same rule as bad credentials, and adds
                                            // it to the result list.
                                            shop.ShopInsteadOfTriggerMissing = true;
                                            shopSettingsWasModified = true;

                                            if (appSettings == null || appSettings.AllowShopInactiveOnWrongCredentials)
                                            {
                                                shopSettings.ShopAktiv = false;
                                            }

                                            SettingsConnector.SaveSettings(unicorn, "GUI", shop.UnicornShop, shopSettings, true);
                                        }

                                        // Only the failed-creation path sets this flag. Successful
                                        // repairs never put a shop in the result.
                                        if (shopSettingsWasModified)
                                        {
                                            shopsWithInvalidCredentials.Add(shop);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            });

            // Contains shops with wrong credentials plus shops for which no linked record could be
            // created, in input order.
            e.Result = shopsWithInvalidCredentials;
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            // A blank repository item is created once at load and registered with the article
            // grid's repository items.
            emptyEditor = new RepositoryItem();
            gdcArticle.RepositoryItems.Add(emptyEditor);
        }

        public void ChangeUserLevel(bool isSupportUser)
        {
            // Also changes the value AutoCloseTimespan returns, because both read the same static
            // flag.
            IsSupportUser = isSupportUser;
        }

        private static double AutoCloseTimespan
        {
            get
            {
                // Support users get 6 hours (21,600,000 ms); everyone else gets 10 minutes
                // (600,000 ms).
                return IsSupportUser ? TimeSpan.FromHours(6).TotalMilliseconds : TimeSpan.FromMinutes(10).TotalMilliseconds;
            }
        }

        private static void AutoCloseTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Confirming the self-closing prompt exits the application. Cancelling, or any other
            // result, restarts the idle countdown.
            if (Forms.MessageBoxUnicornAutocloseWithButtons.Show(30, true, "Schließen", "Abbrechen",
                                                                 "Die unicorn 2 Konfigurationsoberfläche wurde seit 10 Minuten nicht mehr benutzt.\r\nBitte lassen Sie die Oberfläche nicht dauerhaft geöffnet.\r\nDie Abgleiche werden von den beiden unicorn 2 Diensten durchgeführt,\r\ndie Oberfläche ist rein für Konfigurationszwecken konzipiert.\r\n\r\nDie unicorn 2 Oberfläche wird sich nun automatisch schließen.") == System.Windows.Forms.DialogResult.OK)
            {
                ExitEnvironment();
            }
            else
            {
                SetUserActionRecognized();
            }
        }

        public static void StopAutoCloseTimer()
        {
            AutoCloseTimer.Stop();
        }

        public static void StartAutoCloseTimer()
        {
            AutoCloseTimer.Start();
        }

        public static void SetUserActionRecognized()
        {
            // Stopping before starting restarts the countdown, so the full interval must pass
            // again without user action before the prompt reappears.
            StopAutoCloseTimer();

            StartAutoCloseTimer();
        }

        /// <summary>
        /// Wired to user input events; every event counts as activity and resets the idle
        /// countdown.
        /// </summary>
        private void OnUserAction(object sender, EventArgs e)
        {
            SetUserActionRecognized();
        }

        private void OnUserMouseAction(object sender, EventArgs e)
        {
            SetUserActionRecognized();
        }

        /// <summary>
        /// Returns true when there is no current shop or every applicable check passes. Checks run
        /// in a fixed order: article rules, root category, portal category mappings, payment
        /// options, shipping class mappings, then calculated shipping costs. Each failing check
        /// shows a message and opens a dialog or view, then returns false.
        /// </summary>
        private bool CheckShopSettings()
        {
            if (CurrentShop == null)
                return true;

            List<Filter> filterList = null;

            ExceptionUtils.DoCatched(() =>
            {
                // Advanced and inactive rules are dropped and the rest sorted by descending
                // Position, so element 0 is the rule with the highest position.
                filterList = (CurrentShop.ArticleFilter.Where(x => (x.Type != (int)Filter.FilterType.AdvancedFilter))
                                                       .Where(x => x.IsActive)
                                                       .OrderByDescending(x => x.Position)).ToList();

            }, false, Log.LogLevel.ExceptionOnly);


            // The warning fires only when that top rule is the all-articles rule with Value false,
            // meaning it disables all articles.
            if ((filterList != null) && (filterList.Count > 0) && (filterList[0].Type == (int)Filter.FilterType.AllArticlesFilter) &&
                (filterList[0].Value == false))
            {
                // OK means the user chose to change the rule; keeping the rule continues with the
                // next check.
                if (Forms.MessageBoxUnicornWithButtons.Show(true, "Regel ändern", "Regel belassen", "Artikelregeln",
                                                            "Sie haben als letzte Artikelregel für den Shop\r\n{0}\r\n\"Alle Artikel deaktivieren\" eingestellt.\r\n\r\nMit dieser Einstellung werden von unicorn 2\r\nkeine Artikel zu dem Shop synchronisiert.\r\n\r\nIst dies Absicht, oder möchten Sie die Regel ändern?",
                                                            CurrentShop.Name) == System.Windows.Forms.DialogResult.OK)
                {
                    // Before a fixed cutoff time, the user is warned and then gets the rule
                    // dialog. After it, the warning says the feature is gone and the method
                    // returns without opening the dialog.
                    if (DateTime.Now < DateTime.ParseExact("2020-06-30 23:59:59", "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture))
                    {
                        Forms.MessageBoxUnicornWithAlert.Show(true, "ACHTUNG\r\n\r\n" +
                            "Die Artikelregeln sind bereits seit erscheinen der JTL-Wawi in Version 1.0 im September 2015\r\n" +
                            "in unicorn 2 obsolet geworden, da seitdem in JTL-Wawi eigene Shops für unicorn 2 angelegt werden.\r\n\r\n" +
                            "Bitte steuern Sie ihre Artikel ausschließlich (!) über die Shops in Ihrer angebundenen JTL-Wawi.\r\n\r\n" +
                            "Die Artikelregeln werden zum 01. Juli 2020 aus unicorn 2 entfernt!");
                    }
                    else
                    {
                        Forms.MessageBoxUnicornWithAlert.Show(true, "ACHTUNG\r\n\r\n" +
                            "Die Artikelregeln sind bereits seit erscheinen der JTL-Wawi in Version 1.0 im September 2015\r\n" +
                            "in unicorn 2 obsolet geworden, da seitdem in JTL-Wawi eigene Shops für unicorn 2 angelegt werden.\r\n\r\n" +
                            "Bitte steuern Sie ihre Artikel ausschließlich (!) über die Shops in Ihrer angebundenen JTL-Wawi.\r\n\r\n" +
                            "Die Artikelregeln wurden zum 01. Juli 2020 aus unicorn 2 entfernt!\r\n\r\n" +
                            "Über diese Änderung hat unicorn 4 Monate im Voraus bereits informiert.");
                        return false;
                    }
                    new Forms.FormArticleFilter(CurrentShop).ShowDialog();
                    // The shop's filter list is reloaded after the dialog so the UI reflects any
                    // edits before the user retries.
                    RefreshArticleFilter(CurrentShop);
                    return false;
                }
            }


            // A positive RootKategorie means a root category is set. Choosing to remove it opens
            // the categories view instead of proceeding.
            if (CurrentShop.Settings.RootKategorie > 0)
            {
                if (Forms.MessageBoxUnicornWithButtons.Show("FormMain", "CheckShopSettings", CurrentShop.Id.ToString(), "Wurzelkategorie", true,
                                                            "Wurzelkategorie entfernen", "Wurzelkategorie behalten", "Wurzelkategorie",
                                                            "Im Shop {0}\r\nist eine Wurzelkategorie gesetzt.\r\nWurzelkategorien bewirken, dass ausschließlich (!) Unterkategorien und deren Artikel,\r\ndie sich innerhalb der Wurzelkategorie befinden, von unicorn 2 beachtet werden.\r\nAlle anderen Artikel und Kategorien außerhalb der Wurzelkategorie,\r\nwerden von unicorn 2 nicht abgeglichen.\r\n\r\nSind Sie sicher,\r\ndass Sie mit einer Wurzelkategorie arbeiten möchten?",
                                                            CurrentShop.Name) == System.Windows.Forms.DialogResult.OK)
                {
                    ChangeView(View.ShopCategories, true);

                    CloseWaitForm();

                    return false;
                }
            }

            // Created outside any catch wrapper. The Supports checks below decide which of the
            // remaining checks apply to this marketplace.
            MarketplaceConnector marketplace = MarketplaceConnectors.Create(CurrentShop.UnicornShop);

            if (marketplace.Supports(Draderel.Common.Enums.Features.SupportsCategories))
            {
                bool checkNotPassed = false;

                // A placeholder holding only the root's id is enough for CheckRoot to compare
                // against each category's parent chain.
                var rootCategory = new Kategorie { WawiId = CurrentShop.Settings.RootKategorie };

                DatabaseConnector.DoWithUnicorn(unicorn =>
                {
                    DatabaseConnector.DoWith(wawi =>
                    {
                        // Only active categories are checked. With a root set, each category's
                        // parent chain is loaded first, and categories outside the root are
                        // skipped.
                        foreach (var kategorie in (CurrentShop.Categories.Where(k => k.Aktiv)))
                        {
                            if (rootCategory.WawiId > 0)
                            {
                                kategorie.OberKategorie = TKategorie.LoadOberkat(wawi, unicorn, CurrentShop.UnicornShop, kategorie.WawiId, CurrentShop.Settings);

                                if (!kategorie.CheckRoot(rootCategory, false))
                                    continue;
                            }

                            if (!HasPortalCategory(kategorie))
                            {
                                // Choosing "later" continues the loop, so the prompt can appear
                                // again for each further unmapped category.
                                if (Forms.MessageBoxUnicornWithButtons.Show( "FormMain", "CheckShopSettings", CurrentShop.Id.ToString(), "Portalkategorie", true,
                                                                             "Jetzt mappen","Später mappen", "Portalkategorie", 
                                                                             "Im Shop {0}\r\nwurde mindestens eine Shopkategorie noch\r\nnicht auf eine Portalkategorie gemappt.\r\n\r\nWir empfehlen dringend,\r\nausnahmslos alle aktiven Shopkategorien eine Portalkategorie zuzuordnen,\r\num einen reibungslosen Abgleich gewährleisten zu können\r\n\r\nMöchten Sie die fehlenden Mappings jetzt vornehmen?",
                                                                             CurrentShop.Name) == System.Windows.Forms.DialogResult.OK)
                                {
                                    // This break leaves only the foreach inside the nested
                                    // lambdas. The flag carries the outcome out to the method.
                                    checkNotPassed = true;
                                    break;
                                }
                            }
                        }
                    }, CurrentShop.Settings.JtlAccess);
                });

                if (checkNotPassed)
                {
                    ChangeView(View.ShopCategories, true);

                    return false;
                }
            }

            if (marketplace.Supports(Draderel.Common.Enums.Features.SupportsPaymentOptions))
            {
                // Zahlungsarten
                var zahlungsarten = CurrentShop.Settings.ZahlungsartEinstellungen.Where(x => x.Aktiv).ToList();

                // Zero active payment options opens the payment dialog and fails the check.
                if (zahlungsarten.Count == 0)
                {
                    Forms.MessageBoxUnicorn.Show(true, "Bitte stellen Sie für den Shop\r\n{0}\r\nmindestens eine aktive Zahlungsart ein.", CurrentShop.Name);

                    new Forms.FormZahlungsarten(CurrentShop).ShowDialog();

                    return false;
                }
                else
                {
                    // wenn als einzige Zahlungsart Kreditkarte ausgewählt wurde, soll der Benutzer gebeten werden,
                    // auch noch eine andere Zahlungsart auszuwählen

                    var kreditkartenzahlungParameter = true == zahlungsarten.Any(x => x.Zahlungsart == Zahlungsart.NET_SALES);
                    // Example: active options {NET_SALES} give true and false, which prompts for a
                    // second option. {NET_SALES, any other} passes. A list without NET_SALES
                    // always passes.
                    var andereZahlungsartParameter = true == zahlungsarten.Any(x => x.Zahlungsart != Zahlungsart.NET_SALES);

                    if (kreditkartenzahlungParameter && !andereZahlungsartParameter)
                    {
                        Forms.MessageBoxUnicorn.Show(true, "Bitte stellen Sie für den Shop\r\n{0},\r\n neben der Zahlung per Kreditkarte,\r\nmindestens eine weitere, aktive Zahlungsart ein.", CurrentShop.Name);

                        new Forms.FormZahlungsarten(CurrentShop).ShowDialog();

                        return false;
                    }
                }
            }

            if (marketplace.Supports(Draderel.Common.Enums.Features.SupportsShippingOptions))
            {
                // Each mapping falls back from the shop's own settings to the marketplace-wide
                // settings when the shop's dictionary is empty. The last two fall back to new
                // empty dictionaries instead.
                var marketSettings = Data.DataModel.UnicornModel.LoadSettings(CurrentShop.Market.MarketplaceName);
                var settings = CurrentShop.Settings;

                var vkMapping = settings.VersandKlassenMapping.Count > 0 ? settings.VersandKlassenMapping : marketSettings.VersandKlassenMapping;
                var laAddMapping = settings.VersandKlassenLieferzeitAddMapping.Count > 0 ? settings.VersandKlassenLieferzeitAddMapping : marketSettings.VersandKlassenLieferzeitAddMapping;
                var vkFeesMapping = settings.VersandKlassenVersandkostenMapping.Count > 0 ? settings.VersandKlassenVersandkostenMapping : marketSettings.VersandKlassenVersandkostenMapping;
                var vkLaBisAdd = settings.VersandklassenLieferzeitBisAdditionMapping.Count > 0 ? settings.VersandklassenLieferzeitBisAdditionMapping : new Dictionary<long, long>();
                var vkSpedition = settings.VersandklassenSpeditionMapping.Count > 0 ? settings.VersandklassenSpeditionMapping : new Dictionary<long, bool>();

                var vklassen = CurrentShop.Wawi.Versandklassen;

                // Only the count is compared. Example: 3 shipping classes with 2 mapped entries
                // prompts, while 3 entries pass even if they name other classes.
                if (vkMapping.Count < vklassen.Count)
                {
                    Forms.MessageBoxUnicorn.Show(true, "Es wurden für den Shop\r\n{0}\r\nnicht für alle Versandklassen ein Mapping eingestellt.", CurrentShop.Name);

                    try
                    {
                        var win = new Forms.FormVersandKlassenMapping(vklassen, vkMapping, CurrentShop, laAddMapping, vkFeesMapping, vkLaBisAdd, vkSpedition);
                        var vkMappingResult = win.ShowDialog<Forms.VersandKlassenMappingResult>();

                        // A null result leaves both settings untouched. Otherwise three mappings
                        // become the marketplace defaults, and all five are stored for this shop.
                        if (vkMappingResult != null)
                        {
                            marketSettings.VersandKlassenMapping = vkMappingResult.VersandKlassenMapping;
                            marketSettings.VersandKlassenLieferzeitAddMapping = vkMappingResult.LieferzeitAddMapping;
                            marketSettings.VersandKlassenVersandkostenMapping = vkMappingResult.VersandklassenVersandkostenMapping;

                            Data.DataModel.UnicornModel.Save(CurrentShop.Market.MarketplaceName, marketSettings);

                            settings.VersandKlassenMapping = vkMappingResult.VersandKlassenMapping;
                            settings.VersandKlassenLieferzeitAddMapping = vkMappingResult.LieferzeitAddMapping;
                            settings.VersandKlassenVersandkostenMapping = vkMappingResult.VersandklassenVersandkostenMapping;
                            settings.VersandklassenLieferzeitBisAdditionMapping = vkMappingResult.VersandklassenLieferzeitAdditionMapping;
                            settings.VersandklassenSpeditionMapping = vkMappingResult.VersandklassenSpeditionMapping;

                            Data.DataModel.UnicornModel.Save(CurrentShop.UnicornShop, settings);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Verbose(ex);
                    }

                    // Returns false whether the dialog saved, was cancelled or threw, so the user
                    // must pass the check again.
                    return false;
                }

            }

            if (marketplace.Supports(Draderel.Common.Enums.Features.SupportsCalculatedShippingCosts))
            {
                var found = false;

                //1. Arikelversanfkosten prüfen
                for (int i = -1; i >= -5; i--)
                {
                    // Settings for article WawiIds -1 through -5 are probed in turn. Example: if
                    // -1 is empty and -2 has one entry, the loop stops after two loads with found
                    // true.
                    var artikelSettings = Data.DataModel.UnicornModel.LoadSettings(CurrentShop.UnicornShop, new Artikel { WawiId = i });

                    var list = artikelSettings.VersandkostenGroup;

                    if (list.Count > 0)
                    {
                        found = true;
                        break;
                    }
                }

                // No entries in any of the five probes opens the standard shipping cost dialog and
                // fails the check.
                if (!found)
                {
                    Forms.MessageBoxUnicorn.Show(true, "Für den Shop {0}\r\nwurden keine Versandkosten gefunden.\r\nBitte tragen Sie nun die Versandkosten ein.", CurrentShop.Name);

                    try
                    {
                        new Forms.FormStandardVersandkosten(CurrentShop, true).ShowDialog();
                    }
                    catch (Exception ex)
                    {
                        Log.Verbose(ex);
                    }

                    return false;
                }
            }

            return true;
        }

        private void bbiExpandAllCategories_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Clearing the search text goes through the wrapper so an exception from the change
            // handler does not stop the reload.
            TryUtils.DoCatched(() => 
            {
                beiSearchCategory.EditValue = null;

            });

            // BeginUpdate and EndUpdate bracket the clear and reload so the tree is redrawn once
            // at the end.
            trvCategory.BeginUpdate();

            trvCategory.Nodes.Clear();
            trvCategory.Refresh();

            // Null id list and search text load the whole category tree rather than a filtered
            // one.
            LoadShopCategories(CurrentShop, true, null, null);

            trvCategory.EndUpdate();
        }

        private void bbiImplodeAllCategories_ItemClick(object sender, ItemClickEventArgs e)
        {
            TryUtils.DoCatched(() =>
            {
                beiSearchCategory.EditValue = null;

            });

            // Collapses in place without reloading, so nodes loaded by an earlier search stay in
            // the tree.
            trvCategory.CollapseAll();
        }

        private void beiSearchCategory_EditValueChanged(object sender, EventArgs e)
        {
            var editItem = (BarEditItem)sender;

            try
            {
                var kategorieIds = new List<long>();

                // A null EditValue throws here; that exception and any search failure are logged
                // as warnings by the catch below.
                var needle = editItem.EditValue.ToString();

                DatabaseConnector.DoWithWawi(CurrentShop.UnicornShop, wawi =>
                {
                    kategorieIds.AddRange(VKategorieStruktur.SearchKategorie(wawi, needle));

                });

                // With no matching categories, a message is shown and the current tree is left as
                // it is.
                if (kategorieIds.Count == 0)
                {
                    Forms.MessageBoxUnicorn.Show(true, "Es wurde keine Kategorie mit\r\n" + needle + "\r\nim Namen gefunden.");
                }
                else
                {
                    trvCategory.Nodes.Clear();
                    trvCategory.Refresh();

                    // The matching ids and search text are passed so the reload can show the
                    // matches.
                    LoadShopCategories(CurrentShop, true, kategorieIds, needle);
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Recursively walks the tree, starting at the root nodes when nodes is null. Every node
        /// whose category id is in kategorieIds is expanded together with all its ancestors.
        /// </summary>
        public void CheckNodeForExpanding(List<long> kategorieIds, TreeNodeCollection nodes = null)
        {
            try
            {
                foreach (TreeNode node in nodes ?? trvCategory.Nodes)
                {
                    // The per-node catch lets one failing node be logged while its siblings are
                    // still visited.
                    try
                    {
                        var currentKategorie = node.Tag as Kategorie;

                        if (currentKategorie != null && kategorieIds.Contains(currentKategorie.WawiId))
                        {
                            ExpandNodeToUpper(node);
                        }

                        if (node.Nodes.Count > 0)
                        {
                            CheckNodeForExpanding(kategorieIds, node.Nodes);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Expands the given node and each ancestor up to the root. Because this is a do-while, the
        /// starting node must not be null.
        /// </summary>
        public void ExpandNodeToUpper(TreeNode node)
        {
            do
            {
                node.Expand();
                node = node.Parent;

            } while (node != null);
        }

        private void bbiReloadCategories_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Reloads categories by redoing the connection setup with the flag true, rather than
            // only rebuilding the tree.
            ChangeWawiAccess(true);
        }
    }
}
