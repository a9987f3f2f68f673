/*
 * Handles the main ribbon form's events for picking a shop, for the article grid and for the
 * category tree. Picking a shop makes it current, restyles the navigation items and sets which
 * ribbon pages show. It then opens a correction view if the Wawi database, the Wawi version or the
 * market credentials are flagged wrong, and the shop settings view otherwise. Category handlers
 * write portal-category or shop-category mappings into stored settings and then reschedule every
 * article of the category and of its subcategories through SetArticleMod. The handlers share state
 * through CurrentShop, CurrentArticle, CurrentArticleList, CurrentCategory and the tree's selected
 * node.
 */
#region
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraNavBar;
using DevExpress.XtraTab;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Wawi.JTL.Table;
using Draderel.Marketplace;
using Draderel.Utils;
using Point = System.Drawing.Point;
#endregion

namespace Draderel
{
    public partial class FormMain : RibbonForm
    {
        #region Shop

        private void OnShopClicked(Shop shop, NavBarItem navBarItem)
        {
            // Both arguments are required; a null throws before any state changes, so the current
            // shop stays as it was.
            if (shop is null) throw new ArgumentNullException(nameof(shop));
            if (navBarItem is null) throw new ArgumentNullException(nameof(navBarItem));
            // SetCurrentShop returning false stops everything, so fonts, ribbon pages and views
            // are left untouched.
            if (SetCurrentShop(shop) == false)
                return;
            // Runs between BeginUpdate and EndUpdate so the navigation control repaints once after
            // all fonts are swapped, not once per item.
            void FontChanged()
            {
                nbcMarketplaces.BeginUpdate();
                // The clicked item is always bold and italic, with strikeout as well when the shop
                // is inactive, so an inactive current shop still shows as selected but crossed
                // out.
                var style = shop.Settings.ShopAktiv ? FontStyle.Italic | FontStyle.Bold : FontStyle.Strikeout | FontStyle.Italic;
                navBarItem.Appearance.Font = new Font(navBarItem.Appearance.Font.FontFamily, navBarItem.Appearance.Font.SizeInPoints, style);
                // Bold marks the previous selection, so only bold items other than the clicked one
                // are reset; items whose Tag is not a Shop are skipped.
                foreach (NavBarItem item in nbcMarketplaces.Items)
                    if (item != navBarItem && item.Appearance.Font.Style.HasFlag(FontStyle.Bold))
                        if (item.Tag is Shop otherShop)
                        {
                            // Example: shop A is active and was selected (bold italic); clicking
                            // shop B resets A to Regular, while an inactive previous shop drops to
                            // plain Italic.
                            var style2 = otherShop.Settings.ShopAktiv ? FontStyle.Regular : FontStyle.Italic;
                            // The family and size are taken from the clicked item's font, so every
                            // reset item ends up matching it.
                            item.Appearance.Font = new Font(navBarItem.Appearance.Font.FontFamily, navBarItem.Appearance.Font.SizeInPoints, style2);
                        }
            }

            // FontChanged runs through DoCatched with logging at Release level, and the second
            // delegate calls EndUpdate to close the BeginUpdate opened inside FontChanged.
            ExceptionUtils.DoCatched(FontChanged, () => nbcMarketplaces.EndUpdate(), true, Log.LogLevel.Release);
            // The feature set is built for the shop SetCurrentShop just made current and decides
            // which ribbon pages stay visible.
            var features = SupportFeaturesFactory.Create(CurrentShop);
            {
                // Logistics marketplaces have no article or category pages, so both are hidden
                // whatever features are supported.
                if (CurrentShop.Market.MarketplaceName.IsLogistican())
                {
                    rbpArticle.Visible = false;
                    rbpCategory.Visible = false;
                }
                else
                {
                    rbpArticle.Visible = true;
                    rbpCategory.Visible = true;
                    // Example: a shop with Category support hides both pages; with only Tags it
                    // keeps the article page and hides the category page; with neither, both stay
                    // visible.
                    if (features.Supports(Features.Category))
                    {
                        rbpArticle.Visible = false;
                        rbpCategory.Visible = false;
                    }
                    else if (features.Supports(Features.Tags))
                    {
                        rbpCategory.Visible = false;
                    }
                }
            }

            // The checks below run in a fixed order (database, version, credentials); the first
            // one that fails shows its message, opens its correction view and returns, so the
            // settings view only opens when all three pass.
            if (CurrentShop == null) return;
            // A wrong database connection sends the user to the Wawi access view so the data can
            // be corrected there.
            if (CurrentShop.WawiDbWrong)
            {
                MessageBoxUnicorn.Show(true, "Die Verbindungsdaten zur Wawi Datenbank sind nicht richtig!\r\n" + "Bitte korrigieren Sie diese, um den Shop weiterhin mit unicorn 2 abgleichen zu können.");
                this.ChangeView(View.ShopWawiAccess, true);
                return;
            }

            // On a version mismatch the user is offered the updater; unless the process ends, this
            // branch also finishes on the Wawi access view.
            if (CurrentShop.WawiVersionWrong)
            {
                // Settings are loaded only to name the allowed minimum and maximum Wawi versions;
                // a load failure is logged and leads to the same message without the numbers.
                ApplicationSettings appSettings = null;
                {
                    try
                    {
                        appSettings = ApplicationSettings.Load();
                    }
                    catch (Exception ex)
                    {
                        Log.ReleaseVerbose(ex);
                    }
                }
                if (appSettings != null)
                {
                    MessageBoxUnicorn.Show(true, "Die Wawi Version ist nicht passend (zu alt oder zu neu)!\r\n" +
                                                 "Die angebundene Wawi muss mindestens Version " + appSettings.MinWawiVersion + " und maximal Version " +
                                                 appSettings.MaxWawiVersion + " haben." +
                                                 "\r\nBitte updaten Sie unicorn 2, bzw. fordern Sie ein Update für unicorn 2 von Ihrem ServicePartner für die betroffenen Wawis an.");

                    // The updater is looked for next to the application's environment path;
                    // whether it exists decides between offering it and opening the support page.
                    var path = System.IO.Path.Combine(UnicornEnvironment.EnvironmentPath, "Updaten.exe");
                    if (System.IO.File.Exists(path))
                    {
                        var result = MessageBoxUnicornWithButtons.Show(true, "Update starten", "Später updaten", "Updaten ?", "Soll unicorn 2 jetzt den Updater starten\r\noder möchten Sie später updaten?\r\n\r\n" +
                                                                                                                                                                "Wir empfehlen direkt zu updaten,\r\n" +
                                                                                                                                                                "da nur so ein reibungsloser Abgleich\r\n" +
                                                                                                                                                                "gewährleistet werden kann.");
                        // OK starts the updater and then ends this process so the updater can
                        // replace the program's files.
                        if (result == DialogResult.OK)
                        {
                            System.Diagnostics.Process.Start(path);
                            try
                            {
                                // Exit(0) below is the fallback used only when killing the current
                                // process throws.
                                System.Diagnostics.Process.GetCurrentProcess().Kill();
                            }
                            catch
                            {
                                System.Environment.Exit(0);
                            }
                        }

                        // Cancel just repeats a reminder; any other result adds nothing, and the
                        // method goes on to the Wawi access view.
                        if (result == DialogResult.Cancel)
                            MessageBoxUnicorn.Show(true, "Bitte denken Sie daran,\r\n" +
                                                         "unicorn 2 schnellstmöglich zu updaten.\r\n\r\n" +
                                                         "Dies ist SEHR wichtig!\r\n\r\n" +
                                                         "Andernfalls kann ein reibungsloser Abgleich\r\n" +
                                                         "nicht mehr erfolgen!");
                    }
                    else
                    {
                        // With no updater present, the support article on manual updating is
                        // opened through the shell, which launches the default browser.
                        System.Diagnostics.Process.Start("https://portal.vendor.example/support/solutions/articles/26000026593-wie-spiele-ich-ein-update-ein-#manuell");
                    }
                }
                else
                {
                    // Same flow as above, only the message cannot name the version range because
                    // settings failed to load.
                    MessageBoxUnicorn.Show(true, "Die Wawi Version ist nicht passend (zu alt oder zu neu)!" +
                                                 "\r\nBitte updaten Sie unicorn 2, bzw. fordern Sie ein Update für unicorn 2 von Ihrem ServicePartner für die betroffenen Wawis an.");

                    var path = System.IO.Path.Combine(UnicornEnvironment.EnvironmentPath, "Updaten.exe");
                    if (System.IO.File.Exists(path))
                    {
                        var result = MessageBoxUnicornWithButtons.Show(true, "Update starten", "Später updaten", "Updaten ?", "Soll unicorn 2 jetzt den Updater starten\r\noder möchten Sie später updaten?\r\n\r\n" +
                                                                                                                                                                "Wir empfehlen direkt zu updaten,\r\n" +
                                                                                                                                                                "da nur so ein reibungsloser Abgleich\r\n" +
                                                                                                                                                                "gewährleistet werden kann.");
                        if (result == DialogResult.OK)
                        {
                            System.Diagnostics.Process.Start(path);
                            try
                            {
                                System.Diagnostics.Process.GetCurrentProcess().Kill();
                            }
                            catch
                            {
                                System.Environment.Exit(0);
                            }
                        }

                        if (result == DialogResult.Cancel)
                            MessageBoxUnicorn.Show(true, "Bitte denken Sie daran,\r\n" +
                                                         "unicorn 2 schnellstmöglich zu updaten.\r\n\r\n" +
                                                         "Dies ist SEHR wichtig!\r\n\r\n" +
                                                         "Andernfalls kann ein reibungsloser Abgleich\r\n" +
                                                         "nicht mehr erfolgen!");
                    }
                    else
                    {
                        System.Diagnostics.Process.Start("https://portal.vendor.example/support/solutions/articles/26000026593-wie-spiele-ich-ein-update-ein-#manuell");
                    }
                }

                // Reached after the update prompt whenever the process was not ended, so the user
                // lands on the view where Wawi access is configured.
                this.ChangeView(View.ShopWawiAccess, true);
                return;
            }

            // Checked only after the Wawi checks passed; wrong marketplace login data opens the
            // market access view instead.
            if (CurrentShop.ShopCredentialsWrong)
            {
                MessageBoxUnicorn.Show(true, "Die Zugangsdaten zum Marktplatz sind für diesen Shop nicht richtig!\r\n" + "Bitte korrigieren Sie diese, um den Shop weiterhin mit unicorn 2 abgleichen zu können.");
                this.ChangeView(View.ShopMarketAccess, true);
                return;
            }

            // All checks passed, so the normal settings view for the shop is shown.
            this.ChangeView(View.ShopSettings, true);
        }

        #endregion

        #region UI

        #region Artikel

        /// <summary>
        /// Clicks on rows that hold no object are ignored.
        /// </summary>
        private void gdvArticles_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            var row = gdvArticles.GetRow(e.RowHandle);
            if (row == null) return;

            var selectedRows = gdvArticles.GetSelectedRows();
            // With several rows selected, the click only refreshes CurrentArticleList from all
            // selected rows, keeping those that are Artikel, and returns before CurrentArticle
            // changes or a menu opens.
            if (selectedRows.Length > 1)
            {
                CurrentArticleList = selectedRows
                    .Select(x => gdvArticles.GetRow(x))
                    .OfType<Artikel>()
                    .ToList();
                return;
            }

            var article = row as Artikel;
            if (article == null) return;

            // A single click makes the clicked article current, so the menu actions and the
            // double-click handler act on this row.
            CurrentArticle = article;
            gdvArticles.SelectRow(e.RowHandle);
            gdcArticle.Refresh();

            // Only the right button goes on to build the context menu; it is rebuilt on every
            // right click.
            if (e.Button != MouseButtons.Right) return;
            try
            {
                var contextMenuStrip = new ContextMenuStrip();
                var toolStripMenuItem1 = new ToolStripMenuItem(LanguageModel.GetText("txtArtikelBearbeiten"))
                {
                    Image = _imgArtikelDetails,
                };
                // The edit entry reuses the double-click handler, so it opens the details of
                // CurrentArticle.
                toolStripMenuItem1.Click += gdvArticles_DoubleClick;
                contextMenuStrip.Items.Add(toolStripMenuItem1);
                var toolStripMenuItem2 = new ToolStripMenuItem(LanguageModel.GetText("txtPortalKategorieSetzen"))
                {
                    Image = _imgSetPortalcategory
                };
                toolStripMenuItem2.Click += gdvArticles_SetArticlePortalcategory;
                contextMenuStrip.Items.Add(toolStripMenuItem2);
                contextMenuStrip.Items.Add(new ToolStripSeparator());
                var itemCopyArticleNr = new ToolStripMenuItem("Artikelnummer kopieren");
                // The copy entries read CurrentArticle when clicked, so they copy the article that
                // was current at that moment.
                itemCopyArticleNr.Click += (o, args) =>
                {
                    if (CurrentShop == null)
                        return;
                    if (CurrentArticle == null && CurrentArticleList == null)
                        return;
                    Clipboard.SetText(CurrentArticle.ArtikelNummer);
                };
                contextMenuStrip.Items.Add(itemCopyArticleNr);
                var itemCopyArticleName = new ToolStripMenuItem("Artikelname kopieren");
                itemCopyArticleName.Click += (o, args) =>
                {
                    if (CurrentShop == null)
                        return;
                    if (CurrentArticle == null && CurrentArticleList == null)
                        return;
                    Clipboard.SetText(CurrentArticle.Name);
                };
                contextMenuStrip.Items.Add(itemCopyArticleName);
                // MousePosition is in screen coordinates, so it is converted to form coordinates
                // before the menu is shown relative to the form.
                contextMenuStrip.Show(this, PointToClient(MousePosition));
            }
            catch (Exception ex)
            {
                // Any failure while building or showing the menu is only logged, and the click
                // still leaves the article selected.
                Log.Verbose(ex);
            }
        }

        /// <summary>
        /// Opens the detail view only when both a shop and an article are current.
        /// </summary>
        private void gdvArticles_DoubleClick(object sender, EventArgs e)
        {
            if (CurrentShop == null)
                return;
            if (CurrentArticle == null)
                return;
            DoShowArticleDetails(CurrentShop, CurrentArticle);
        }

        /// <summary>
        /// Toggles the ribbon check item instead of changing the article directly.
        /// </summary>
        private void gdvArticles_ActivateArticle(object sender, EventArgs e)
        {
            try
            {
                if (CurrentShop == null)
                    return;
                if (CurrentArticle == null)
                    return;
                bciArticleActive.Checked = !bciArticleActive.Checked;
                // When the grid shows a different list, setting DataSource to null first forces
                // the grid to rebind fully to the shop's article list.
                if (gdcArticle.DataSource != CurrentShop.Articles)
                {
                    gdcArticle.DataSource = null;
                    gdcArticle.DataSource = CurrentShop.Articles;
                }
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }
        }

        /// <summary>
        /// Mirrors the activate handler, toggling the inactive check item and rebinding the grid
        /// the same way.
        /// </summary>
        private void gdvArticles_DeactivateArticle(object sender, EventArgs e)
        {
            if (CurrentShop == null)
                return;
            if (CurrentArticle == null)
                return;
            try
            {
                bciArticleInactive.Checked = !bciArticleInactive.Checked;

                if (gdcArticle.DataSource != CurrentShop.Articles)
                {
                    gdcArticle.DataSource = null;
                    gdcArticle.DataSource = CurrentShop.Articles;
                }
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }
        }

        private void gdvArticles_SetArticlePortalcategory(object sender, EventArgs e)
        {
            SetArticlePortalcategory();
        }

        #endregion

        #region Kategorie

        /// <summary>
        /// Only cells of colAktiv get custom drawing; every other column keeps its default look.
        /// </summary>
        private void gdvArticles_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.Column != colAktiv) return;

            var artikel = gdvArticles.GetRow(e.RowHandle) as Artikel;
            if (artikel == null) return;

            Bitmap imgToDraw = null;
            // Each of the four states maps to its own icon; any other state returns without
            // drawing, so the cell keeps its default content.
            switch (artikel.AktivState)
            {
                case AktivStates.Aktiv:
                {
                    imgToDraw = this._imgAktiv;
                    break;
                }
                case AktivStates.Inaktiv:
                {
                    imgToDraw = this._imgInaktiv;
                    break;
                }
                case AktivStates.DauerhaftAktiv:
                {
                    imgToDraw = this._imgDauerhaftAktiv;
                    break;
                }
                case AktivStates.DauerhaftInaktiv:
                {
                    imgToDraw = this._imgDauerhaftInaktiv;
                    break;
                }
                default:
                    return;
            }

            // The icon is drawn at its own size from the cell's top-left corner, without scaling
            // to the cell's bounds.
            e.Graphics.DrawImage(imgToDraw, e.Bounds.Location);
        }

        private void gdvArticles_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            // colAktiv cells get emptyEditor as their editor, so the icon drawn in CustomDrawCell
            // is what the user sees in that column.
            if (e.Column != colAktiv) return;
            try
            {
                e.RepositoryItem = emptyEditor;
            }
            catch
            { }
        }

        /// <summary>
        /// Nodes whose Tag is not a Kategorie leave CurrentCategory as it was; errors are logged at
        /// Release level.
        /// </summary>
        private void trvCategory_AfterSelect(object sender, TreeViewEventArgs e)
        {
            ExceptionUtils.DoCatched(() =>
            {
                var category = e.Node.Tag as Kategorie;
                if (category != null)
                {
                    CurrentCategory = category;
                }
            }, writeToLog: true, logLevel: Log.LogLevel.Release);
        }

        private void btnRemovePortalCategory_Click(object sender, EventArgs e)
        {
            // Both portal-category handlers require a selected tree node and a connector that
            // supports Features.Portalcategory, and show a message otherwise.
            SetUserActionRecognized();
            if (trvCategory?.SelectedNode == null)
            {
                MessageBoxUnicorn.Show(LanguageModel.GetText("txtChooseKategorie"));
                return;
            }

            var market = MarketplaceConnectors.Create(CurrentShop.UnicornShop);
            if (!market.Supports(Features.Portalcategory))
            {
                MessageBoxUnicorn.Show("{0} " + LanguageModel.GetText("txtNoPortalcatSupport"), CurrentShop.Market.Name);
                return;
            }

            // The user values are cleared before settings.Set so that the stored settings take
            // over the empty portal id and name.
            lblPortalCategoryForCategory.Text = string.Empty;
            CurrentCategory.MultiPortalId.ValueUser = string.Empty;
            CurrentCategory.MultiPortalName.ValueUser = string.Empty;

            // The wait form stays up while the category's articles, and those of its
            // subcategories, are rescheduled through SetArticleMod.
            ShowWaitForm(LanguageModel.GetText("txtArticlesWillBeFlaged"), null);
            var settings = DataModel.UnicornModel.LoadSettings(CurrentShop.UnicornShop, CurrentCategory);
            settings.Set(CurrentCategory);
            DataModel.UnicornModel.Save(CurrentShop.UnicornShop, CurrentCategory, settings);
            SetArticleMod(CurrentCategory, null, nameof(FormMain) + "." + nameof(btnRemovePortalCategory_Click));
            UpdateTreeNode(trvCategory.SelectedNode, CurrentCategory);
            CloseWaitForm();
        }

        private void btnAddPortalCategory_Click(object sender, EventArgs e)
        {
            SetUserActionRecognized();
            if (trvCategory?.SelectedNode == null)
            {
                MessageBoxUnicorn.Show(LanguageModel.GetText("txtChooseKategorie"));
                return;
            }

            var connector = MarketplaceConnectors.Create(CurrentShop.UnicornShop);
            if (!connector.Supports(Features.Portalcategory))
            {
                MessageBoxUnicorn.Show("{0} " + LanguageModel.GetText("txtNoPortalcatSupport"), CurrentShop.Market.Name);
                return;
            }

            string portalId;
            string categoryNames;
            // The dialog is disposed before use of its results; canceling returns before anything
            // is stored.
            using (var multipaths = new FormPortalCategory(CurrentShop, null, CurrentCategory))
            {
                if (multipaths.ShowDialog() != DialogResult.OK) return;
                portalId = multipaths.Portalcategory.ID;
                categoryNames = multipaths.Portalcategory.Category.ToString();
            }

            try
            {
                // A non-empty portal id that differs from the shop's fallback becomes the new
                // fallback and the shop is saved; any error here is ignored so the mapping still
                // goes ahead.
                if (StringExtensions.HasContent(portalId, false) && CurrentShop.Settings.FallbackPortalId != portalId)
                {
                    CurrentShop.Settings.FallbackPortalId = portalId;
                    DataModel.SaveShop(CurrentShop);
                }
            }
            catch
            {
            }


            // so attribute gleich ins Lager wandern lassen
            ImportAttributes(connector, CurrentShop, portalId, categoryNames, allAttributes: false);
            // A change counts as real unless both old and new values are non-empty and equal.
            // Example: stored id "12" and chosen id "12" with equal names skip the save and
            // rescheduling; an empty stored id always counts as changed.
            var different = true;
            //if we already got one multi category set and its either the same as the new one, we are done here
            if (StringExtensions.HasContent(CurrentCategory.MultiPortalId.ValueUser, false) && StringExtensions.HasContent(portalId, false))
                different = (CurrentCategory.MultiPortalId.ValueUser != portalId);
            var differentName = true;
            if (StringExtensions.HasContent(CurrentCategory.MultiPortalName.ValueUser, false) && StringExtensions.HasContent(categoryNames, false))
                differentName = CurrentCategory.MultiPortalName.ValueUser != categoryNames;
            if (different || differentName)
            {
                ShowWaitForm(LanguageModel.GetText("txtArticlesWillBeFlaged"), null);
                // Settings are loaded before the new values are set on the category, and
                // settings.Set then copies the new id and name into them before saving.
                var settings = DataModel.UnicornModel.LoadSettings(CurrentShop.UnicornShop, CurrentCategory);
                CurrentCategory.MultiPortalId.ValueUser = portalId;
                CurrentCategory.MultiPortalName.ValueUser = categoryNames.ToString();
                settings.Set(CurrentCategory);
                DataModel.UnicornModel.Save(CurrentShop.UnicornShop, CurrentCategory, settings);
                SetArticleMod(CurrentCategory, null, nameof(FormMain) + "." + nameof(btnAddPortalCategory_Click));
                UpdateTreeNode(trvCategory.SelectedNode, CurrentCategory);
                CloseWaitForm();
            }
        }

        /// <summary>
        /// Reschedules every article and its variants linked to the category with UpdateMod,
        /// tagging them with the given reason, then repeats this for all subcategories.
        /// </summary>
        private void SetArticleMod(Kategorie kategorie, DatabaseConnector unicorn, string reason)
        {
            if (CurrentShop == null) return;
            var removeAfter = false;
            // Without a connector passed in, one is opened here and disposed after the loop; a
            // connector passed in is left open for its caller.
            if (unicorn == null)
            {
                unicorn = new DatabaseConnector(new UnicornLogin());
                removeAfter = true;
            }

            // Each category-article link is turned into an article and rescheduled twice, once for
            // the article record and once for its variants.
            foreach (var ua in Draderel.Wawi.JTL.NewTable.TKategorieArtikel.GetAllFromKatId(unicorn, kategorie, CurrentShop.UnicornShop))
            {
                UArtikel.ReSchedule(unicorn, ua.ToArtikel(null), CurrentShop.UnicornShop, ActionValue.UpdateMod, reason);
                UVariant.ReSchedule(unicorn, ua.ToArtikel(null), CurrentShop.UnicornShop, ActionValue.UpdateMod, reason);
            }

            if (removeAfter)
                unicorn.Dispose();

            // Leaf categories end the recursion here.
            if (kategorie.SubCategoryCount == 0)
                return;

            // Subcategories arrive in a callback; they are first added to the tree and then each
            // is handled with a null connector, so every level opens and disposes its own
            // connection.
            DataModel.StartCategoryLoading(CurrentShop, kategorie, (subcategories) =>
            {
                PopulateTreeView(CurrentShop, subcategories, kategorie, false, null, null);
                foreach (var subkategori in subcategories)
                    SetArticleMod(subkategori, null, reason);
            });
        }

        private void btnUnmapShopCategory_Click(object sender, EventArgs e)
        {
            SetUserActionRecognized();
            if (trvCategory == null || trvCategory.SelectedNode == null)
            {
                MessageBoxUnicorn.Show(LanguageModel.GetText("txtChooseKategorie"));
                return;
            }

            lblCategoryMappingForCategory.Text = string.Empty;
            // The mapping name is cleared in the stored settings before the database record is
            // changed.
            var settings = DataModel.UnicornModel.LoadSettings(CurrentShop.UnicornShop, CurrentCategory);
            settings.MappingShopkategorieName = string.Empty;
            settings.Set(CurrentCategory);
            DataModel.UnicornModel.Save(CurrentShop.UnicornShop, CurrentCategory, settings);
            DatabaseConnector.DoWith(unicorn =>
            {
                // Only an existing category record is changed: its shop category id is cleared,
                // its articles are rescheduled on the same connection, and the record is saved
                // afterward; without a record only the settings change.
                var UKat = UKategorie.GetFromWawiId(unicorn, CurrentShop.UnicornShop, CurrentCategory);
                if (UKat != null)
                {
                    UKat.ShopKatId = string.Empty;

                    SetArticleMod(CurrentCategory, unicorn, nameof(FormMain) + "." + nameof(btnUnmapShopCategory_Click));

                    unicorn.Save(UKat);
                }
            }, new UnicornLogin());
        }

        private void btnMapShopCategory_Click(object sender, EventArgs e)
        {
            SetUserActionRecognized();
            if (trvCategory == null || trvCategory.SelectedNode == null)
            {
                MessageBoxUnicorn.Show(LanguageModel.GetText("txtChooseKategorie"));
                return;
            }

            try
            {
                // Shop-category mapping is handled only for Marketplaces.Etsy; for other
                // marketplaces the click does nothing after the selection check.
                if (CurrentShop.Market.MarketplaceName == Marketplaces.Etsy)
                {
                    var shopCategoryMapping = new FormEtsyShopCategories(CurrentShop) { Owner = this };
                    {
                        // A dialog that was already disposed while being constructed returns
                        // without showing anything.
                        if (shopCategoryMapping.IsDisposed) return;
                        shopCategoryMapping.ShowDialog();
                        // An empty id from the dialog means nothing was picked, so settings, label
                        // and database stay unchanged.
                        if (TextUtils.HasContent(shopCategoryMapping.id, false))
                        {
                            lblCategoryMappingForCategory.Text = shopCategoryMapping.name;
                            // A failure to save the mapping name is logged as a warning, and the
                            // database record is still written below.
                            try
                            {
                                var settings = DataModel.UnicornModel.LoadSettings(CurrentShop.UnicornShop, CurrentCategory);
                                settings.MappingShopkategorieName = shopCategoryMapping.name;
                                settings.Set(CurrentCategory);
                                DataModel.UnicornModel.Save(CurrentShop.UnicornShop, CurrentCategory, settings);
                            }
                            catch (Exception ex)
                            {
                                Log.Warning(ex);
                            }

                            DatabaseConnector.DoWith(unicorn =>
                            {
                                var uKat = UKategorie.GetFromWawiId(unicorn, CurrentShop.UnicornShop, CurrentCategory);
                                if (uKat != null)
                                {
                                    // Rescheduling is skipped only when both ids are non-empty and
                                    // equal, so remapping to the same shop category does not flag
                                    // the articles again.
                                    var b = true;
                                    if (TextUtils.HasContent(uKat.ShopKatId, false)
                                        && TextUtils.HasContent(shopCategoryMapping.id, false)
                                        && uKat.ShopKatId.Equals(shopCategoryMapping.id))
                                        b = false;
                                    if (b)
                                    {
                                        ShowWaitForm(LanguageModel.GetText("txtArticlesWillBeFlaged"), null);
                                        uKat.ShopKatId = shopCategoryMapping.id;
                                        SetArticleMod(CurrentCategory, unicorn, nameof(FormMain) + "." + nameof(bbiShopCategoryMapping_ItemClick));
                                        CloseWaitForm();
                                    }
                                }
                                else
                                {
                                    // With no record yet, a new one is built for insertion and
                                    // marked for update, linking the Wawi category to the chosen
                                    // shop category.
                                    uKat = new UKategorie()
                                    {
                                        Playground = false,
                                        WawiKatId = CurrentCategory.WawiId,
                                        ShopKatId = shopCategoryMapping.id,
                                        ShopId = CurrentShop.UnicornShop.Id,
                                        Action = ActionValue.Insert,
                                        Status = StatusValue.MarkedForUpdate,
                                        LastCheck = DateTime.Now,
                                        Hash = CurrentCategory.Hash,
                                        Type = nameof(Kategorie)
                                    };

                                    ShowWaitForm(LanguageModel.GetText("txtArticlesWillBeFlaged"), null);
                                    SetArticleMod(CurrentCategory, unicorn, nameof(FormMain) + "." + nameof(bbiShopCategoryMapping_ItemClick));
                                    CloseWaitForm();
                                }

                                // The record is saved in both cases, after the articles were
                                // rescheduled on the same connection.
                                unicorn.Save(uKat);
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

        /// <summary>
        /// Passes the parent's active state down through all loaded subcategories, depth first;
        /// leaves end the recursion.
        /// </summary>
        private void PassStateToSubcategories(Kategorie parent)
        {
            if (parent.SubCategoryCount == 0) return;

            DataModel.StartCategoryLoading(CurrentShop, parent, (subcategories) =>
            {
                PopulateTreeView(CurrentShop, subcategories, parent, false, null, null);
                foreach (var category in subcategories)
                {
                    try
                    {
                        var settings = DataModel.UnicornModel.LoadSettings(CurrentShop.UnicornShop, category);
                        // The user value is reset to null first and set to false only when the
                        // parent is inactive, so an active parent clears overrides and an inactive
                        // parent forces every descendant inactive.
                        category.MultiAktiv.ValueUser = null;
                        if (!parent.Aktiv)
                            category.MultiAktiv.ValueUser = parent.Aktiv;
                        settings.Set(category);
                        DataModel.UnicornModel.Save(CurrentShop.UnicornShop, category, settings);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex);
                    }

                    try
                    {
                        // The same value is copied onto the category objects held by the shop's
                        // loaded articles whose WawiId matches, so the open article list agrees
                        // with the saved settings.
                        if (CurrentShop != null)
                            foreach (var a in CurrentShop.Articles)
                                foreach (var c in a.Kategorien)
                                    if (c.WawiId == category.WawiId)
                                        c.MultiAktiv.ValueUser = category.MultiAktiv.ValueUser;
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex);
                    }

                    TreeNode[] nodes = null;
                    // The search runs on the UI thread because the callback may not; Find matches
                    // nodes by their Name key in the whole tree.
                    trvCategory.InvokeIfRequired(() =>
                    {
                        nodes = trvCategory.Nodes.Find(category.Name, true);
                    });
                    if (nodes != null)
                        foreach (var node in nodes)
                        {
                            var storedCategory = node.Tag as Kategorie;
                            // Nodes that share the name are filtered by WawiId, so only nodes for
                            // this category are redrawn.
                            if (storedCategory != null && storedCategory.WawiId == category.WawiId)
                                UpdateTreeNode(node, category);
                        }

                    // Recurses after this category's own state is saved, so each level passes on
                    // the value just set.
                    PassStateToSubcategories(category);
                }
            });
        }

        #endregion

        #endregion
    }
}
