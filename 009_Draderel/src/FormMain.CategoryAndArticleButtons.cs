/*
 * Implements the main window's handlers for saving a selected category, toggling the shop's root
 * category, loading and paging the article grid, colouring grid rows and opening several mapping
 * dialogs. Most handlers first call SetUserActionRecognized and stop any running Wawi load on
 * CurrentShop, then reset the search box to its grey watermark before asking DataModel for
 * articles. Category saves take their values from the edit controls and the selected tree node's
 * Kategorie. They load that category's stored settings, apply the edits, and write both back
 * through DataModel.UnicornModel. Errors are mostly logged rather than shown, so one failing step
 * does not stop the rest of a handler.
 */
namespace Draderel
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;
    using DevExpress.Utils.Menu;
    using DevExpress.XtraBars;
    using DevExpress.XtraBars.Ribbon;
    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;
    using Microsoft.Win32;
    using Draderel.Common;
    using Draderel.Common.Database;
    using Draderel.Common.Database.Unicorn;
    using Draderel.Common.Interface;
    using Draderel.Common.Logging;
    using Draderel.Data;
    using Draderel.Forms;
    using Draderel.Utils;
    public partial class FormMain : RibbonForm
    {
        /// <summary>
        /// Saves the edits for the category in the selected tree node. The category's settings are
        /// loaded before any field is changed and saved together with it at the end. Name,
        /// description and SEO title are stored as user overrides only when they differ from the
        /// category's current values. If the visibility override changes, dependent articles are
        /// flagged. Any exception shows its message after the wait form closes.
        /// </summary>
        private void btnSaveCategory_Click(object sender, EventArgs e)
        {
            SetUserActionRecognized();
            if (trvCategory == null || trvCategory.SelectedNode == null)
            {
                return;
            }

            try
            {
                Kategorie kategorie = trvCategory.SelectedNode.Tag as Kategorie;

                if (kategorie != null)
                {
                    // The wait form stays open until the save completes or the outer catch closes
                    // it.
                    ShowWaitForm(LanguageModel.GetText(L.txtArticlesWillBeFlaged), null);
                    Common.Settings.KategorieSettings kategorieSettings = DataModel.UnicornModel.LoadSettings(CurrentShop.UnicornShop, kategorie);
                    kategorie.MultiName.ValueUser = null;
                    kategorie.MultiBeschreibung.ValueUser = null;
                    kategorie.MultiMetaTitle.ValueUser = null;

                    kategorie.MultiName.ValueUser = OnlyChanges(kategorie.Name, txbCategoryName.Text);
                    kategorie.MultiBeschreibung.ValueUser = OnlyChanges(kategorie.Beschreibung, rtbCategoryDescription.Text);
                    kategorie.MultiMetaTitle.ValueUser = OnlyChanges(kategorie.MetaTitle, txbCategorySEOTitle.Text);

                    try
                    {
                        // The override is kept from before the change so the code can tell whether
                        // the visibility actually changed and articles need flagging.
                        bool? aktive = kategorie.MultiAktiv.ValueUser;

                        // The index that means "hidden" depends on the marketplace: 2 for Rakuten,
                        // 1 for the others. Hidden stores false as the override; any other index
                        // clears it to null.
                        if (CurrentShop.Market.MarketplaceName == Marketplaces.Rakuten)
                        {
                            if (cbxCategoryVisible.SelectedIndex != 2)
                            {
                                kategorie.MultiAktiv.ValueUser = null;
                            }
                            else
                            {
                                kategorie.MultiAktiv.ValueUser = false;
                            }
                        }
                        else
                        {
                            if (cbxCategoryVisible.SelectedIndex != 1)
                            {
                                kategorie.MultiAktiv.ValueUser = null;
                            }
                            else
                            {
                                kategorie.MultiAktiv.ValueUser = false;
                            }
                        }

                        if (aktive != kategorie.MultiAktiv.ValueUser)
                        {
                            // SetArticleMod runs only when the override changed, e.g. null to
                            // false when the category is hidden. Every loaded article's copy of
                            // this category, matched by WawiId, then gets the same override so the
                            // grid stays consistent.
                            SetArticleMod(kategorie, null, "FormMain.btnSaveCategory_Click");

                            if (CurrentShop != null)
                            {
                                foreach (Artikel article in CurrentShop.Articles)
                                {
                                    foreach (Kategorie articleKategory in article.Kategorien)
                                    {
                                        if (articleKategory.WawiId == kategorie.WawiId)
                                        {
                                            articleKategory.MultiAktiv.ValueUser = kategorie.MultiAktiv.ValueUser;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure here is only logged, so the text edits and settings are still
                        // saved.
                        Log.Warning(ex);
                    }

                    // die Unterkategorien, falls nötig, ebenfalls updaten
                    try
                    {
                        PassStateToSubcategories(kategorie);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex);
                    }

                    // The settings object takes the category's state before the combo box values
                    // are written onto it. Sort order and layout are stored for every marketplace,
                    // but visibility is stored only for Rakuten.
                    kategorieSettings.Set(kategorie);
                    kategorieSettings.RakutenSortierenNach = (string)cbxCategoryProductOrder.SelectedValue;
                    kategorieSettings.RakutenLayout = (string)cbxCategoryLayout.SelectedValue;

                    if (CurrentShop.Market.MarketplaceName == Marketplaces.Rakuten)
                    {
                        kategorieSettings.RakutenSichtbar = Convert.ToString(cbxCategoryVisible.SelectedValue);
                    }

                    DataModel.UnicornModel.Save(CurrentShop.UnicornShop, kategorie, kategorieSettings);
                    // Refreshes the selected node with the saved category.
                    UpdateTreeNode(trvCategory.SelectedNode, kategorie);
                    CloseWaitForm();
                }
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
                CloseWaitForm();
                MessageBoxUnicorn.Show(ex.Message);
            }
        }
        /// <summary>
        /// Toggles the shop's single root category. If the current category is already the root,
        /// the root is cleared to 0; otherwise it moves to this category and replaces any earlier
        /// one. The settings are saved with EssentialSettingChanged set, then articles are
        /// rescheduled. The wait form is closed on every path after the try.
        /// </summary>
        private void btnSetRootKat_Click(object sender, EventArgs e)
        {
            SetUserActionRecognized();
            if (trvCategory == null || trvCategory.SelectedNode == null)
            {
                MessageBoxUnicorn.Show(LanguageModel.GetText(L.txtChooseKategorie));
                return;
            }

            try
            {
                // The notice is chosen before the value changes. A non-zero root equal to the
                // current category means it is about to be removed.
                if (CurrentShop.Settings.RootKategorie != 0 && CurrentShop.Settings.RootKategorie == CurrentCategory.WawiId)
                {
                    MessageBoxUnicorn.Show(true, "Die Wurzelkategorie wird nun entfernt.");
                }
                else
                {
                    MessageBoxUnicorn.Show(true,
                                           "Die Wurzelkategorie wird nun auf die Kategorie\r\n{0}\r\ngesetzt.\r\n\r\nEs werden dadurch nur noch Artikel und Kategorien beachtet,\r\ndie innerhalb dieser Kategorie und deren Unterkategorien liegen.\r\nAlle Artikel und Kategorien außerhalb dieser Wurzelkategorie,\r\nsind für unicorn 2 nun irrelevant.\r\n\r\nACHTUNG:\r\nEtwaige vorher gesetzt Wurzelkategorien werden hierdurch entfernt,\r\nda es immer nur eine Wurzelkategorie geben kann.",
                                           CurrentCategory.Name);
                }
                ShowWaitForm(LanguageModel.GetText(L.txtArticlesWillBeFlaged), null);

                // Example: with root 0 and the current category's WawiId 42, the root becomes 42;
                // running it again on the same category sets it back to 0.
                CurrentShop.Settings.RootKategorie = CurrentShop.Settings.RootKategorie != CurrentCategory.WawiId ? CurrentCategory.WawiId : 0;
                CurrentShop.EssentialSettingChanged = true;
                DataModel.UnicornModel.Save(CurrentShop.UnicornShop, CurrentShop.Settings);
                UpdateTreeNode(trvCategory.SelectedNode, CurrentCategory);

                // The label and button text follow the new state: "delete" while a root is set,
                // "set" when none is.
                if (CurrentShop.Settings.RootKategorie > 0)
                {
                    lblRootCategory.Text = LanguageModel.GetText(L.txtRootKatIs);
                    btnSetRootKat.Text = LanguageModel.GetText(L.txtDelete);
                    btnSetRootKat.Enabled = true;
                }
                else
                {
                    lblRootCategory.Text = LanguageModel.GetText(L.txtRootKatSet);
                    btnSetRootKat.Text = LanguageModel.GetText(L.txtSet2);
                    btnSetRootKat.Enabled = true;
                }

                try
                {
                    // Reschedules the shop's articles with ActionValue.StockPriceAndInfoContent
                    // through a new UnicornLogin connection. A failure is only logged and does not
                    // undo the saved root setting.
                    DatabaseConnector.DoWith(unicorn => UArtikel.ReSchedule(unicorn, CurrentShop.UnicornShop, ActionValue.StockPriceAndInfoContent, "FormMain.btnSetRootKat_Click"), new UnicornLogin());
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                }

            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }
            CloseWaitForm();
        }

        /// <summary>
        /// Liefert den übergebenen neuen Wert <paramref name="newValue"/> nur dann zurück, wenn er ungleich gegenüber dem alten Wert vom <paramref name="oldValue"/> ist
        /// </summary>
        private static string OnlyChanges(string oldValue, string newValue)
        {
            // Empty new text returns null, so clearing a field never becomes an override. Example:
            // old "Shoes" with new "Shoes" gives null, and old "" with new "Boots" gives "Boots".
            if (TextUtils.HasContent(newValue) == false)
            {
                return null;
            }
            if (TextUtils.HasContent(oldValue) == false)
            {
                return newValue;
            }
            return oldValue.Equals(newValue) ? null : newValue;
        }
        /// <summary>
        /// Closes the current view before stopping the upload manager.
        /// </summary>
        private void FormMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            ChangeView(View.Close, true);
            Common.Upload.UploadManager.Stop();
        }
        private void btnSearchAticle_Click(object sender, EventArgs e)
        {
            OnSearchArtikel();
        }

        /// <summary>
        /// Shared by the search button, the Return key and RefreshArticleGrid. Only article loading
        /// is stopped before the grid reloads.
        /// </summary>
        private void OnSearchArtikel()
        {
            SetUserActionRecognized();
            DataModel.StopWawiLoading(CurrentShop, AbortReason.NotSecified, AbortTyp.Articles);

            string searchValue = txtArticleSearch.Text;
            // The watermark text counts as no search. A real term loads matches with the progress
            // maximum at 0, because the number of results is not known beforehand.
            if (searchValue.HasContent() && searchValue.Equals(LanguageModel.GetText(L.txtSearch)) == false)
            {
                pbArticleGrid.Properties.Maximum = 0;
                DataModel.LoadArtikel(CurrentShop, searchValue);
            }
            else
            {
                // With no term, the loaded articles are cleared and the progress bar is sized to
                // the shop's total article count. The watermark is then restored and all articles
                // are loaded.
                CurrentShop.ArticlesClear();
                pbArticleGrid.Properties.Maximum = Convert.ToInt32(DataModel.GetArtikelAmount(CurrentShop));
                waterMarkActive = true;
                txtArticleSearch.Text = LanguageModel.GetText(L.txtSearch);
                txtArticleSearch.ForeColor = Color.Gray;
                DataModel.LoadArtikel(CurrentShop);
            }
        }

        private void txeArtcleSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                OnSearchArtikel();
            }
        }

        /// <summary>
        /// Shows the last page of the articles already held in CurrentShop.Articles without
        /// reloading from the database.
        /// </summary>
        private void btnLastArticle_Click(object sender, EventArgs e)
        {
            SetUserActionRecognized();
            if (CurrentShop == null)
            {
                return;
            }

            DataModel.StopWawiLoading(CurrentShop, AbortReason.NotSecified, AbortTyp.All);
            if (pbArticleGrid != null)
            {
                pbArticleGrid.Properties.Maximum = articlesPerPage;
            }

            waterMarkActive = true;
            txtArticleSearch.Text = LanguageModel.GetText(L.txtSearch);
            txtArticleSearch.ForeColor = Color.Gray;

            int count = CurrentShop.Articles.Count;
            // Example with articlesPerPage 20: 45 articles give pages 44/20 = 2 and rest 5,
            // showing items 40 to 44. Exactly 40 give pages 1 and rest 20, a full last page. 0
            // gives pages 0 and rest 0, an empty grid.
            int pages = (count - 1) / articlesPerPage;
            int rest = count - pages * articlesPerPage;

            IEnumerable<Artikel> articles = CurrentShop.Articles.Skip(pages * articlesPerPage).Take(rest).ToList();

            try
            {
                // Clearing the data source first makes the grid rebind even when the new list
                // matches the old one.
                gdcArticle.DataSource = null; //resets grid;
                gdcArticle.DataSource = articles;
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }

            if (pbArticleGrid != null)
            {
                try
                {
                    // Progress is set only when the maximum is non-zero.
                    if (pbArticleGrid.Properties.Maximum != 0 && CurrentShop != null)
                    {
                        pbArticleGrid.EditValue = count;
                    }
                }
                catch (Exception ex)
                {
                    Log.Verbose(ex);
                }
            }
        }

        /// <summary>
        /// Stops all loading and sizes the progress bar to the total article count before loading
        /// every article. If the count cannot be read, the maximum falls back to 0 and loading
        /// still goes ahead.
        /// </summary>
        private void btnAllArticle_Click(object sender, EventArgs e)
        {
            SetUserActionRecognized();
            if (CurrentShop == null)
            {
                return;
            }

            DataModel.StopWawiLoading(CurrentShop, AbortReason.NotSecified, AbortTyp.All);
            CurrentShop.ArticlesClear();

            if (pbArticleGrid != null)
            {
                try
                {
                    pbArticleGrid.Properties.Maximum = Convert.ToInt32(DataModel.GetArtikelAmount(CurrentShop));
                }
                catch (Exception ex)
                {
                    pbArticleGrid.Properties.Maximum = 0;
                    Log.Warning(ex);
                }
            }

            waterMarkActive = true;
            txtArticleSearch.Text = LanguageModel.GetText(L.txtSearch);
            txtArticleSearch.ForeColor = Color.Gray;

            CurrentShop.ArticlesClear();
            DataModel.LoadArtikel(CurrentShop);
        }

        /// <summary>
        /// Requests the next page of articlesPerPage articles. The callback replaces the shop's
        /// list only when that page has results, so an empty or null page leaves the current
        /// articles in place.
        /// </summary>
        private void btnNextArticle_Click(object sender, EventArgs e)
        {
            SetUserActionRecognized();
            if (CurrentShop == null)
            {
                return;
            }

            DataModel.StopWawiLoading(CurrentShop, AbortReason.NotSecified, AbortTyp.All);
            if (pbArticleGrid != null)
            {
                pbArticleGrid.Properties.Maximum = articlesPerPage;
            }

            waterMarkActive = true;
            txtArticleSearch.Text = LanguageModel.GetText(L.txtSearch);
            txtArticleSearch.ForeColor = Color.Gray;

            try
            {
                DataModel.LoadArtikel(CurrentShop, articlesPerPage, null, lstOnFinish =>
                                                                          {
                                                                              if (lstOnFinish == null || lstOnFinish.Count == 0)
                                                                              {
                                                                                  return;
                                                                              }

                                                                              CurrentShop.ArticlesClear();
                                                                              foreach (Artikel article in lstOnFinish)
                                                                              {
                                                                                  // ArticlesDistinctAdd is used in place of a plain
                                                                                  // add when refilling the list.
                                                                                  CurrentShop.ArticlesDistinctAdd(article);
                                                                              }
                                                                          });
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Does nothing without a shop; otherwise reruns the current search, or the full load if
        /// the box holds only the watermark.
        /// </summary>
        public void RefreshArticleGrid()
        {
            SetUserActionRecognized();
            if (CurrentShop == null)
            {
                return;
            }

            OnSearchArtikel();
        }

        private void btnErrorArticle_Click(object sender, EventArgs e)
        {
            SetUserActionRecognized();
            DataModel.StopWawiLoading(CurrentShop, AbortReason.NotSecified, AbortTyp.All);

            waterMarkActive = true;
            txtArticleSearch.Text = LanguageModel.GetText(L.txtSearch);
            txtArticleSearch.ForeColor = Color.Gray;
            // Passes a fixed marker string as the search value instead of user text, with the
            // progress maximum at 0 and the article list cleared first.
            pbArticleGrid.Properties.Maximum = 0;
            CurrentShop.ArticlesClear();

            DataModel.LoadArtikel(CurrentShop, "$#_DRADEREL_PLACEHOLDER_4_ERROR_ARTICLES_#$");
        }

        /// <summary>
        /// Colours rows by article state: uploaded rows are pale green, and rows with error text
        /// are light pink. An uploaded row with errors gets pink as BackColor and pale green as
        /// BackColor2.
        /// </summary>
        private void gdvArticles_RowStyle(object sender, RowStyleEventArgs e)
        {
            if (!(sender is GridView gridView))
            {
                return;
            }
            // Negative handles are DevExpress rows that carry no data object, such as group rows.
            if (e.RowHandle < 0)
            {
                return;
            }

            if (!(gridView.GetRow(e.RowHandle) is Artikel article))
            {
                return;
            }

            if (article.IsUploaded)
            {
                e.Appearance.BackColor = Color.PaleGreen;
            }

            // Error text that is only whitespace counts as no error, so the row keeps the green or
            // default colour.
            if (TextUtils.HasContent(article.ErrorMessages.Trim(), true) == false)
            {
                return;
            }

            e.Appearance.BackColor = Color.LightPink;
            if (article.IsUploaded)
            {
                e.Appearance.BackColor2 = Color.PaleGreen;
            }
        }

        /// <summary>
        /// A remote disconnect ends the process at once with exit code 0; other session switches
        /// are only logged.
        /// </summary>
        private void SystemEvents_SessionSwitch(object sender, SessionSwitchEventArgs e)
        {
            Log.Verbose("session switch " + e.Reason.ToString());
            if (e.Reason == SessionSwitchReason.RemoteDisconnect)
            {
                ExitEnvironment();
            }
        }

        static void ExitEnvironment()
        {
            Environment.Exit(0);
        }

        /// <summary>
        /// The thread body waits about five seconds in 100 ms sleeps and then ends the process. A
        /// failure to create it is only logged.
        /// </summary>
        private void GenerateThreadExit()
        {
            try
            {
                threadExit = new Thread(() =>
                {
                    Log.Info("Started shutdown countdown");
                    DateTime exit = DateTime.Now.AddSeconds(5);
                    do
                    {
                        Thread.Sleep(100);
                    } while (DateTime.Now < exit);
                    ExitEnvironment();
                });

            }
            catch (Exception ex)
            {
                Log.Warning("Could not generate shutdown thread");
                Log.Warning(ex);
            }
        }

        private void bbiMeinPaketMapping_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (CurrentShop != null)
            {
                new FormMeinPaketMapping(CurrentShop).ShowDialog();
            }
        }

        private void bbiHitmeisterAttributMapping_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (CurrentShop != null)
            {
                new FormHitmeistMapping(CurrentShop).ShowDialog();
            }
        }

        private void bbiZahlungsziel_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (CurrentShop == null)
            {
                return;
            }

            // The dialog depends on the clock: an even current second opens ZahlungszieleForm, an
            // odd one opens FormZahlungsziel.
            if (DateTime.Now.Second % 2 == 0)
            {
                ZahlungszieleForm form = new ZahlungszieleForm(CurrentShop);
                form.ShowDialog();
            }
            else
            {
                FormZahlungsziel form = new FormZahlungsziel(CurrentShop);
                form.ShowDialog();
            }
        }
    }
}
