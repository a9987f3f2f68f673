/*
 * Handles main form ribbon and navigation events that act on the current shop's selected article,
 * its list of selected articles, or its selected category. Most handlers return at once when no
 * shop, article or category is selected. They then open a dialog or change values, and write the
 * result back through DataModel.UnicornModel or a DatabaseConnector callback. Article changes are
 * followed by ReSchedule calls with ActionValue.FullSync, and category changes by SetArticleMod.
 * Exceptions are caught and logged inside each handler and are not passed on to the caller.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraNavBar;
using DevExpress.XtraSplashScreen;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Marketplace;
using Draderel.Scheduler.Tasks;
using Draderel.Utils;
using BarItem = DevExpress.XtraBars.BarItem;
using LanguageModel = Draderel.Data.LanguageModel;
using NavBarItem = DevExpress.XtraNavBar.NavBarItem;
using Timer = System.Threading.Timer;

namespace Draderel
{
    public partial class FormMain : RibbonForm
    {
        #region bciArticleInactive_CheckedChanged
        /// <summary>
        /// Copies the inactive check box state either to the current article or to every article in
        /// the selection list. Each changed article and its variants are then rescheduled for a
        /// full sync and saved. The single-article path runs when CurrentArticle is set and the
        /// list is null or holds one entry. Otherwise the list path runs. For example, with
        /// CurrentArticle set and a list of three articles, all three are updated.
        /// </summary>
        private void bciArticleInactive_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            #region Un-/successfully?
            // A single article (the list is null then) or a selection list must be set. An empty list skips
            // both paths below, so nothing is changed and only the grid check at the end runs.
            if (CurrentArticle == null && CurrentArticleList == null) return;
            #endregion

            // Set only when the single-article branch runs, so that the list branch does not also
            // run for the same click.
            var singleArticleHandled = false;

            #region current artikel
            if (CurrentArticle != null)
            {
                if (CurrentArticleList == null || CurrentArticleList.Count == 1)
                {
                    singleArticleHandled = true;
                    try
                    {
                        // The active check box is read back from UserAktiv after this assignment,
                        // so both ribbon items show the article's state after the change.
                        CurrentArticle.UserInAktiv = bciArticleInactive.Checked;
                        // The handler is detached while Checked is set so that refreshing the
                        // active check box does not fire bciArticleActive_CheckedChanged and start
                        // a second update. It is attached again right after.
                        bciArticleActive.CheckedChanged -= bciArticleActive_CheckedChanged;
                        bciArticleActive.Checked = CurrentArticle.UserAktiv;
                        bciArticleActive.CheckedChanged += bciArticleActive_CheckedChanged;
                        // Reschedule failures are only logged as warnings, and the article is
                        // still saved in the next step.
                        try
                        {
                            // reset article variant stores
                            DatabaseConnector.DoWith(unicorn =>
                            {
                                // The article row and its variant rows are rescheduled in the same
                                // database callback. The last argument is this handler's name.
                                Common.Database.Unicorn.UArtikel.ReSchedule(unicorn, CurrentArticle, CurrentShop.UnicornShop, ActionValue.FullSync, "FormMain.bciArticleInactive_CheckedChanged");
                                Common.Database.Unicorn.UVariant.ReSchedule(unicorn, CurrentArticle, CurrentShop.UnicornShop, ActionValue.FullSync, "FormMain.bciArticleInactive_CheckedChanged");
                            }, new UnicornLogin());
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(ex);
                        }
                        // Saves the changed article for this shop. An exception here or above is
                        // caught by the outer block and logged at verbose level only.
                        DataModel.UnicornModel.Save(CurrentShop.UnicornShop, CurrentArticle);
                    }
                    catch (Exception ex)
                    {
                        Log.Verbose(ex);
                    }
                }
            }
            #endregion

            #region selected articles
            // Each article has its own try block, so a failure on one article is logged and the
            // loop goes on to the next.
            if (!singleArticleHandled)
            {
                foreach (var article in CurrentArticleList)
                {
                    try
                    {
                        article.UserInAktiv = bciArticleInactive.Checked;
                        // As in the single path, the active check box follows each article in
                        // turn. After the loop it shows the state of the last article in the list.
                        bciArticleActive.CheckedChanged -= bciArticleActive_CheckedChanged;
                        bciArticleActive.Checked = article.UserAktiv;
                        bciArticleActive.CheckedChanged += bciArticleActive_CheckedChanged;
                        try
                        {
                            // reset article variant stores
                            DatabaseConnector.DoWith(unicorn =>
                            {
                                Common.Database.Unicorn.UArtikel.ReSchedule(unicorn, article, CurrentShop.UnicornShop, ActionValue.FullSync, "FormMain.bciArticleInactive_CheckedChanged");
                                Common.Database.Unicorn.UVariant.ReSchedule(unicorn, article, CurrentShop.UnicornShop, ActionValue.FullSync, "FormMain.bciArticleInactive_CheckedChanged");
                            }, new UnicornLogin());
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(ex);
                        }

                        DataModel.UnicornModel.Save(CurrentShop.UnicornShop, article);
                    }
                    catch (Exception ex)
                    {
                        Log.Verbose(ex);
                    }
                }
            }
            #endregion
            // Setting the data source to null and back makes the grid bind to the shop's Articles
            // collection when it was bound to something else. When it already is that collection,
            // the grid is not rebound.
            if (gdcArticle.DataSource != CurrentShop.Articles)
            {
                gdcArticle.DataSource = null;
                gdcArticle.DataSource = CurrentShop.Articles;
            }
        }
        #endregion

        #region bbiSetArticlePortalcategory_ItemClick
        /// <summary>
        /// Delegates to SetArticlePortalcategory. Any exception from it is logged at verbose level
        /// and is not shown to the user.
        /// </summary>
        private void bbiSetArticlePortalcategory_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                SetArticlePortalcategory();
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }
        }
        #endregion

        #region bbiArticleDetails_ItemClick
        /// <summary>
        /// Opens the details dialog only when both a shop and an article are selected.
        /// </summary>
        private void bbiArticleDetails_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (CurrentShop == null) return;
            if (CurrentArticle == null) return;
            DoShowArticleDetails(CurrentShop, CurrentArticle);
        }

        /// <summary>
        /// Static, so it depends only on its arguments. The using block disposes the modal dialog
        /// once it closes.
        /// </summary>
        private static void DoShowArticleDetails(Data.Shop shop, Artikel article)
        {
            using (var frm = new FormArticleDetails(shop, article)) frm.ShowDialog();
        }
        #endregion

        #region bbiArticleFilter_ItemClick
        /// <summary>
        /// Always shows a warning message box, picking the text by comparing the local clock with a
        /// fixed cutoff. Only before that cutoff does the handler go on to open the filter dialog.
        /// </summary>
        private void bbiArticleFilter_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (CurrentShop == null) return;
            // ParseExact with the invariant culture makes the cutoff parse the same under any
            // regional setting. Because DateTime.Now is local time, the switch happens in local
            // time.
            if (DateTime.Now < DateTime.ParseExact("2020-06-30 23:59:59", "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture))
            {
                MessageBoxUnicornWithAlert.Show(true,
                    $"{"ACHTUNG"}\r\n" +
                    $"\r\n" +
                    $"{"Die Artikelregeln sind bereits seit erscheinen der JTL-Wawi in Version 1.0 im September 2015"}\r\n" +
                    $"{"in unicorn 2 obsolet geworden, da seitdem in JTL-Wawi eigene Shops für unicorn 2 angelegt werden."}\r\n" +
                    $"\r\n" +
                    $"{"Bitte steuern Sie ihre Artikel ausschließlich (!) über die Shops in Ihrer angebundenen JTL-Wawi."}\r\n" +
                    $"\r\n" +
                    $"{"Die Artikelregeln werden zum 01. Juli 2020 aus unicorn 2 entfernt!"}");
            }
            else
            {
                MessageBoxUnicornWithAlert.Show(true,
                    $"{"ACHTUNG"}\r\n" +
                    $"\r\n" +
                    $"{"Die Artikelregeln sind bereits seit erscheinen der JTL-Wawi in Version 1.0 im September 2015"}\r\n" +
                    $"{"in unicorn 2 obsolet geworden, da seitdem in JTL-Wawi eigene Shops für unicorn 2 angelegt werden."}\r\n" +
                    $"\r\n" +
                    $"{"Bitte steuern Sie ihre Artikel ausschließlich (!) über die Shops in Ihrer angebundenen JTL-Wawi."}\r\n" +
                    $"\r\n" +
                    $"{"Die Artikelregeln wurden zum 01. Juli 2020 aus unicorn 2 entfernt!"}\r\n" +
                    $"\r\n" +
                    $"{"Über diese Änderung hat unicorn 4 Monate im Voraus bereits informiert."}");
                // After the cutoff the filter dialog is never opened.
                return;
            }
            try
            {
                // RefreshArticleFilter runs after the dialog closes whatever its result, including
                // when it is cancelled.
                using (var frm = new FormArticleFilter(CurrentShop)) frm.ShowDialog();
                RefreshArticleFilter(CurrentShop);
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }
        }
        #endregion

        #region bbiPriceAdaption_ItemClick
        /// <summary>
        /// Same flow as the article filter handler: a warning chosen by the cutoff, then the price
        /// adaption dialog only before the cutoff, followed by a filter refresh.
        /// </summary>
        private void bbiPriceAdaption_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (CurrentShop == null) return;
            if (DateTime.Now < DateTime.ParseExact("2020-06-30 23:59:59", "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture))
            {
                MessageBoxUnicornWithAlert.Show(true,
                    $"{"ACHTUNG"}\r\n" +
                    $"\r\n" +
                    $"{"Die Preisanpassung ist bereits seit erscheinen der JTL-Wawi in Version 1.0 im September 2015"}\r\n" +
                    $"{"in unicorn 2 obsolet geworden, da seitdem in JTL-Wawi eigene Shops für unicorn 2 angelegt werden."}\r\n" +
                    $"\r\n" +
                    $"{"Bitte steuern Sie ihre Preise ausschließlich (!) über die Shops in Ihrer angebundenen JTL-Wawi."}\r\n" +
                    $"\r\n" +
                    $"{"Die Preisanpassung wird zum 01. Juli 2020 aus unicorn 2 entfernt!"}");
            }
            else
            {
                MessageBoxUnicornWithAlert.Show(true,
                    $"{"ACHTUNG"}\r\n" +
                    $"\r\n" +
                    $"{"Die Preisanpassung ist bereits seit erscheinen der JTL-Wawi in Version 1.0 im September 2015"}\r\n" +
                    $"{"in unicorn 2 obsolet geworden, da seitdem in JTL-Wawi eigene Shops für unicorn 2 angelegt werden."}\r\n" +
                    $"\r\n" +
                    $"{"Bitte steuern Sie ihre Preise ausschließlich (!) über die Shops in Ihrer angebundenen JTL-Wawi."}\r\n" +
                    $"\r\n" +
                    $"{"Die Preisanpassung wurde zum 01. Juli 2020 aus unicorn 2 entfernt!"}\r\n" +
                    $"\r\n" +
                    $"{"Über diese Änderung hat unicorn 4 Monate im Voraus bereits informiert."}");
                return;
            }
            try
            {
                using (var frm = new FormPriceAdaption(CurrentShop)) frm.ShowDialog();
                RefreshArticleFilter(CurrentShop);
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }
        }
        #endregion

        #region RefreshArticleFilter
        /// <summary>
        /// Resets the computed-price flag of every article, then applies the active price filters
        /// in Position order. Each article's result is stored in MultiAktiv.ValueFilter. With no
        /// active price filter the method returns right after the reset and leaves ValueFilter
        /// untouched.
        /// </summary>
        private void RefreshArticleFilter(Data.Shop shop)
        {
            // Runs before the early return, so every article counts as not computed even when no
            // price filter is active.
            foreach (var article in shop.Articles) article.PreisBerechnet = false;


            var lstFilterArticlePrice = new List<FilterArtikel>();
            // Keeps only filters that are active and of FilterType.Price. The cast turns each one
            // into the FilterArtikel element type of the list.
            lstFilterArticlePrice.AddRange(shop.ArticleFilter
                .Where(x => x.IsActive && x.Type == (int)FilterType.Price)
                .Select(x => (FilterArtikel)x));

            if (lstFilterArticlePrice.Count == 0) return;
            // Sorting by Position sets the order in which the filters are handed on. For Positions
            // 3, 1, 2 the list becomes 1, 2, 3.
            lstFilterArticlePrice.Sort((x, y) => x.Position.CompareTo(y.Position));
            // The outer callback supplies the first connection, and the inner one a connection
            // built from shop.Settings.JtlAccess. FilterInactive receives both handles.
            DatabaseConnector.DoWithUnicorn(unicorn =>
            {
                DatabaseConnector.DoWith(wawi =>
                {
                    // One marketplace connector is created per refresh and shared by all articles
                    // in the loop.
                    var marketplace = MarketplaceConnectors.Create(CurrentShop.UnicornShop);
                    foreach (var article in shop.Articles)
                    {
                        // init with wawi active state
                        article.MultiAktiv.ValueFilter = null;
                        // Each article starts with no filter result and ValueWawi true, so a
                        // result from an earlier run is not kept. The callbacks below set
                        // ValueFilter to true or false. If neither is called, it stays null.
                        article.MultiAktiv.ValueWawi = true;

                        // Update filter action
                        TaskSyncArtikel.FilterInactive(article,
                            onActive: x => article.MultiAktiv.ValueFilter = true,
                            onInActive: x => article.MultiAktiv.ValueFilter = false,
                            unicorn, wawi, marketplace, shop.Settings, shop.UnicornShop, lstFilterArticlePrice);
                    }
                }, shop.Settings.JtlAccess);
            });
        }
        #endregion

        #region bbiUpdateAllArticle_ItemClick
        /// <summary>
        /// Deletes the stored request hashes of the current shop and marks all of its articles for
        /// a new sync. Holding Ctrl during the click uses ReScheduleAll instead of a FullSync
        /// reschedule.
        /// </summary>
        private void bbiUpdateAllArticle_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (CurrentShop == null) return;

            // The wait form is closed after the try/catch, so it closes both on success and after
            // a logged exception.
            ShowWaitForm(LanguageModel.GetText("txtArticlesWillBeFlaged"));
            try
            {
                // remove last update from hash
                DatabaseConnector.DoWithUnicorn(unicorn =>
                {
                    // DoCatched keeps a failed hash deletion from stopping the reschedule that
                    // follows.
                    ExceptionUtils.DoCatched(() => { URequestHash.DeleteAllForShop(unicorn, CurrentShop.UnicornShop); });
                    

                    // ModifierKeys is read while the click is being handled. With Ctrl held,
                    // ReScheduleAll is called without the handle this callback provides, and the
                    // FullSync reschedule below is skipped.
                    if ((ModifierKeys & Keys.Control) == Keys.Control)
                    {
                        UArtikel.ReScheduleAll(CurrentShop.UnicornShop, "FormMain.UpdateAllArticle");
                        return;
                    }

                    UArtikel.ReSchedule(unicorn, CurrentShop.UnicornShop, ActionValue.FullSync, "FormMain.bbiUpdateAllArticle_ItemClick");
                });
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
            CloseWaitForm();
        }
        #endregion

        #region bbiTemplates_ItemClick
        /// <summary>
        /// Opens the template dialog only when the shop's marketplace connector reports template
        /// support. Otherwise the click does nothing and shows no message.
        /// </summary>
        private void bbiTemplates_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (CurrentShop == null) return;
            try
            {
                if (MarketplaceConnectors.Create(CurrentShop.UnicornShop).Supports(Features.Templates) == false) return;
                using (var frm = new FormTemplate(CurrentShop)) frm.ShowDialog();
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }
        }
        #endregion

        #region bbiProduktdatenUpload_ItemClick
        /// <summary>
        /// Requests a product data upload for all articles of the current shop. Each marketplace
        /// branch returns with a message when its settings disable listing files. Otherwise it
        /// moves LastProductDataUpload one month back, resets the shop's article flags and saves
        /// the settings. The closing message also appears for marketplaces with no branch here, and
        /// after a branch whose exception was logged as a warning.
        /// </summary>
        private void bbiProduktdatenUpload_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (CurrentShop == null) return;
            try
            {
                #region Hitmeister
                if (CurrentShop.Market.MarketplaceName.Equals(Marketplaces.Hitmeister))
                {
                    try
                    {
                        // The settings object from To<T>() is changed below and is the one passed
                        // to SaveSettings.
                        var shopSettings = CurrentShop.Settings.To<HitmeisterShopSettings>();
                        if ((shopSettings).NoCsvListing == true)
                        {
                            MessageBoxUnicornWithAlert.Show(true, "Sie haben in den unicorn 2 Kaufland Einstellungen ausgewählt, dass keine CSV Dateien erstellt werden sollen.\r\nDaher können auch keine manuellen CSV Dateien erstellt werden.\r\n\r\nWenn dies abgeändert werden soll, ändern Sie bitte die unicorn 2 Kaufland Einstellungen diesbezüglich.\r\n");
                            return;
                        }
                        // AddMonths(-1) keeps the time of day and limits the day to the length of
                        // the earlier month when that month is shorter.
                        shopSettings.LastProductDataUpload = DateTime.Now.AddMonths(-1);
                        DatabaseConnector.DoWithUnicorn(unicorn =>
                        {
                            // update all flags
                            UArtikel.ClearAndSetAllFlagsForShop(unicorn, CurrentShop.UnicornShop, ArtikelFlag.None);

                            // save setting
                            SettingsConnector.SaveSettings(unicorn, "GUI", CurrentShop.UnicornShop, shopSettings);
                        });
                    }
                    catch (Exception exception)
                    {
                        Log.Warning(exception);
                    }
                }
                #endregion

                #region Metro
                // Follows the same steps and settings type as the previous branch, with its own
                // message text.
                if (CurrentShop.Market.MarketplaceName.Equals(Marketplaces.Metro))
                {
                    try
                    {
                        var shopSettings = CurrentShop.Settings.To<HitmeisterShopSettings>();
                        if ((shopSettings).NoCsvListing == true)
                        {
                            MessageBoxUnicornWithAlert.Show(true, "Sie haben in den unicorn 2 Metro Einstellungen ausgewählt, dass keine CSV Dateien erstellt werden sollen.\r\nDaher können auch keine manuellen CSV Dateien erstellt werden.\r\n\r\nWenn dies abgeändert werden soll, ändern Sie bitte die unicorn 2 Metro Einstellungen diesbezüglich.\r\n");
                            return;
                        }
                        shopSettings.LastProductDataUpload = DateTime.Now.AddMonths(-1);
                        DatabaseConnector.DoWithUnicorn(unicorn =>
                        {
                            // update all flags
                            UArtikel.ClearAndSetAllFlagsForShop(unicorn, CurrentShop.UnicornShop, ArtikelFlag.None);

                            // save setting
                            SettingsConnector.SaveSettings(unicorn, "GUI", CurrentShop.UnicornShop, shopSettings);
                        });
                    }
                    catch (Exception exception)
                    {
                        Log.Warning(exception);
                    }
                }
                #endregion

                #region Cdiscount
                if (CurrentShop.Market.MarketplaceName.Equals(Marketplaces.Cdiscount))
                {
                    try
                    {
                        // This branch checks NoProductDataListing instead, and sets two flags
                        // combined with a bitwise OR instead of ArtikelFlag.None.
                        var shopSettings = CurrentShop.Settings.To<CdiscountShopSettings>();
                        if ((shopSettings).NoProductDataListing == true)
                        {
                            MessageBoxUnicornWithAlert.Show(true, "Sie haben in den unicorn 2 Cdiscount Einstellungen ausgewählt, dass keine CSV Dateien erstellt werden sollen.\r\nDaher können auch keine manuellen CSV Dateien erstellt werden.\r\n\r\nWenn dies abgeändert werden soll, ändern Sie bitte die unicorn 2 Cdiscount Einstellungen diesbezüglich.\r\n");
                            return;
                        }
                        shopSettings.LastProductDataUpload = DateTime.Now.AddMonths(-1);
                        DatabaseConnector.DoWithUnicorn(unicorn =>
                        {
                            // update all flags
                            UArtikel.ClearAndSetAllFlagsForShop(unicorn, CurrentShop.UnicornShop, ArtikelFlag.CdiscountSyncTicket | ArtikelFlag.CdiscountSyncComplet);

                            // save setting
                            SettingsConnector.SaveSettings(unicorn, "GUI", CurrentShop.UnicornShop, shopSettings);
                        });
                    }
                    catch (Exception exception)
                    {
                        Log.Warning(exception);
                    }
                }
                #endregion

                // Shown once after the branches. A branch that stops at its no-listing check
                // returns before reaching this.
                MessageBoxUnicorn.Show(true, "Beim nächsten Start des unicorn 2 Core Dienstes\r\nwird der Produktdatenupload für alle Artikel dieses Shops gestartet.");
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }
        }
        #endregion

        #region bbiSetCategoryPortalcategory_ItemClick
        /// <summary>
        /// Lets the user pick a portal category for the current category, stores its ID as the
        /// shop's fallback portal ID and imports its attributes. When the ID or name differs from
        /// the stored user value, it also saves the category settings and flags the category's
        /// articles as modified.
        /// </summary>
        private void bbiSetCategoryPortalcategory_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (CurrentShop == null) return;
            if (CurrentCategory == null) return;
            try
            {
                var marketplace = MarketplaceConnectors.Create(CurrentShop.UnicornShop);
                if (marketplace.Supports(Features.Portalcategory) == false)
                {
                    MessageBoxUnicorn.Show(CurrentShop.Market.Name + " " + LanguageModel.GetText("txtNoPortalcatSupport"));
                    return;
                }
                string mpId;
                string mpName;

                // The dialog is opened with no article and the current category. Closing it with
                // anything but OK ends the handler before any change is made.
                using (var frm = new FormPortalCategory(CurrentShop, null, CurrentCategory))
                {
                    if (frm.ShowDialog() != DialogResult.OK) return;
                    // Both values are read inside the using block, before the dialog is disposed.
                    mpId = frm.Portalcategory.ID;
                    mpName = frm.Portalcategory.Category.ToString();
                }

                {
                    // fill default portal category, used as fallback
                    try
                    {
                        // The fallback is written only when the chosen ID has content and differs
                        // from the stored one, so the shop is not saved when the ID is unchanged.
                        // Failures here are dropped without logging.
                        if (mpId.HasContent() && CurrentShop.Settings.FallbackPortalId != mpId)
                        {
                            CurrentShop.Settings.FallbackPortalId = mpId;
                            DataModel.SaveShop(CurrentShop);
                        }
                    }
                    catch
                    {
                        // ignore, not so important
                    }

                    // Attributes are imported even when the check below finds the selection
                    // unchanged.
                    ImportAttributes(marketplace, CurrentShop, mpId, mpName, false);
                }

                var changedId = true;
                // A value counts as changed unless both the stored and the new value have content
                // and are equal. Stored "A1" with new "A1" is unchanged, "A1" with "B2" is
                // changed, and a stored value without content always counts as changed.
                if (CurrentCategory.MultiPortalId.ValueUser.HasContent() && mpId.HasContent())
                {
                    changedId = CurrentCategory.MultiPortalId.ValueUser != mpId;
                }

                var changedName = true;
                if (CurrentCategory.MultiPortalName.ValueUser.HasContent() && mpName.HasContent())
                {
                    changedName = CurrentCategory.MultiPortalName.ValueUser != mpName;
                }

                // The handler stops only when neither ID nor name changed, so a new name with the
                // same ID is still saved.
                if (changedId == false && changedName == false)
                {
                    return;
                }

                ShowWaitForm(LanguageModel.GetText("txtArticlesWillBeFlaged"));
                // Settings are loaded before the new values are written to the category. Set then
                // receives the updated category before the settings are saved.
                var getUnicornSettings = DataModel.UnicornModel.LoadSettings(CurrentShop.UnicornShop, CurrentCategory);

                #region Schreibe in die hoffentlich richtige Kategorie
                CurrentCategory.MultiPortalId.ValueUser = mpId;
                CurrentCategory.MultiPortalName.ValueUser = mpName;
                getUnicornSettings.Set(CurrentCategory);
                #endregion

                DataModel.UnicornModel.Save(CurrentShop.UnicornShop, CurrentCategory, getUnicornSettings);

                #region Artikel-Mod
                // No database handle is passed here, unlike the shop category mapping handler,
                // which passes its open one.
                SetArticleMod(CurrentCategory, null, "FormMain.bbiSetCategoryPortalcategory_ItemClick");
                #endregion
                // The selected tree node is refreshed from the updated category before the wait
                // form closes.
                UpdateTreeNode(trvCategory.SelectedNode, CurrentCategory);
                CloseWaitForm();
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }
        }
        #endregion

        #region bbiShopCategoryMapping_ItemClick
        /// <summary>
        /// Maps the current category to a shop category picked in a dialog. Only the
        /// Marketplaces.Etsy branch opens such a dialog. For other marketplaces that pass the
        /// support check, nothing further happens.
        /// </summary>
        private void bbiShopCategoryMapping_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (CurrentShop == null) return;
            if (CurrentCategory == null) return;
            try
            {
                var marketplace = MarketplaceConnectors.Create(CurrentShop.UnicornShop);
                if (marketplace.Supports(Features.ShopkatMapping) == false)
                {
                    MessageBoxUnicorn.Show(CurrentShop.Market.Name + " " + LanguageModel.GetText("txtNoShopkatMappingSupport"));
                    return;
                }
                if (CurrentShop.Market.MarketplaceName == Marketplaces.Etsy)
                {
                    // The dialog gets this form as owner. The IsDisposed check skips showing it
                    // when the new form is already disposed.
                    var ShopCategoryMapping = new FormEtsyShopCategories(CurrentShop);
                    ShopCategoryMapping.Owner = this;
                    if (!ShopCategoryMapping.IsDisposed)
                    {
                        ShopCategoryMapping.ShowDialog();
                        // return from shop dialog
                        if (TextUtils.HasContent(ShopCategoryMapping.id))
                        {
                            // Everything below runs only when the dialog returned an ID with
                            // content. Closing without a choice leaves the mapping as it was.
                            lblCategoryMappingForCategory.Text = ShopCategoryMapping.name;
                            // store mapping in category
                            try
                            {
                                // The shop category name is stored in the category settings first.
                                // A failure here is logged and does not stop the ID mapping below.
                                var getUnicornSettings = DataModel.UnicornModel.LoadSettings(CurrentShop.UnicornShop, CurrentCategory);
                                getUnicornSettings.MappingShopkategorieName = ShopCategoryMapping.name;
                                getUnicornSettings.Set(CurrentCategory);
                                DataModel.UnicornModel.Save(CurrentShop.UnicornShop, CurrentCategory, getUnicornSettings);
                            }
                            catch (Exception ex)
                            {
                                Log.Warning(ex);
                            }

                            DatabaseConnector.DoWith(unicorn =>
                            {
                                // Looks up the stored mapping row for this category. When none
                                // exists, a new row is built. Otherwise its ID is replaced when it
                                // differs.
                                var shopkat = UKategorie.GetFromWawiId(unicorn, CurrentShop.UnicornShop, CurrentCategory);
                                if (shopkat != null)
                                {
                                    var changed = true;
                                    // The row counts as unchanged only when both IDs have content
                                    // and are equal. In that case article flagging is skipped, but
                                    // the row is still saved below.
                                    if (TextUtils.HasContent(shopkat.ShopKatId) && TextUtils.HasContent(ShopCategoryMapping.id) && shopkat.ShopKatId.Equals(ShopCategoryMapping.id))
                                    {
                                        changed = false;
                                    }

                                    if (changed)
                                    {
                                        ShowWaitForm(LanguageModel.GetText("txtArticlesWillBeFlaged"));
                                        shopkat.ShopKatId = ShopCategoryMapping.id;
                                        #region Artikel-Mod
                                        SetArticleMod(CurrentCategory, unicorn, "FormMain.bbiShopCategoryMapping_ItemClick");
                                        #endregion
                                        CloseWaitForm();
                                    }
                                }
                                else
                                {
                                    // A new row is marked New and Changed, takes the category's
                                    // WawiId and Hash, and records the Kategorie class name as its
                                    // Type.
                                    shopkat = new UKategorie
                                    {
                                        Playground = false,
                                        WawiKatId = CurrentCategory.WawiId,
                                        ShopKatId = ShopCategoryMapping.id,
                                        ShopId = CurrentShop.UnicornShop.Id,
                                        Action = ActionValue.New,
                                        Status = StatusValue.Changed,
                                        LastCheck = DateTime.Now,
                                        Hash = CurrentCategory.Hash,
                                        Type = typeof(Kategorie).Name
                                    };
                                    ShowWaitForm(LanguageModel.GetText("txtArticlesWillBeFlaged"));
                                    #region Artikel-Mod
                                    SetArticleMod(CurrentCategory, unicorn, "FormMain.bbiShopCategoryMapping_ItemClick");
                                    #endregion
                                    CloseWaitForm();
                                }
                                // Saved in both cases, even when the ID did not change.
                                unicorn.Save(shopkat);
                            }, new UnicornLogin());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }
        }
        #endregion

        #region Shop_LinkClicked
        /// <summary>
        /// Only a NavBarItem whose Tag holds a Data.Shop is passed to OnShopClicked. Any other
        /// sender or tag is ignored.
        /// </summary>
        private void Shop_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            if (!(sender is NavBarItem navBarItem)) return;

            if (!(navBarItem.Tag is Data.Shop shop)) return;
            OnShopClicked(shop, navBarItem);
        }
        #endregion
    }
}
