/*
 * Shows one shop's monitored articles in a grid and lets the user stop monitoring them one at a
 * time. The constructor builds the controls, then the four grid columns, then fills them from
 * UWawiDeletion.GetDeletedArticles. Clicking the ArtNr or date header reloads the grid sorted by
 * that field, and the search button reloads it filtered by the text box. Each row's button asks
 * for confirmation, deletes the entry through UWawiDeletion.Delete and removes the row. A single
 * sort direction flag is shared by header sorting and search.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms.Templates;

namespace Draderel.Forms
{
    public partial class FormWawiDeletion : FormPopupTemplate
    {
        private readonly Shop _shop;
        private readonly int _reactivateLimit;
        /// <summary>
        /// Never reassigned, so the constructor and the search button always sort by article
        /// number.
        /// </summary>
        private readonly string _orderByColumn = "ArtNr";
        /// <summary>
        /// Flipped after each header click, so sorting alternates between ascending and descending
        /// whichever sortable header is clicked.
        /// </summary>
        private bool _sortAscending = true;

        public FormWawiDeletion(Shop shop, int reactivateLimit)
        {
            if (shop == null)
            {
                throw new ArgumentNullException(nameof(shop));
            }

            // If initialization fails, the user is told and Close is requested, but the
            // constructor still runs on.
            try
            {
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                ExceptionUtils.DoCatched(() => { MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize")); });
                ExceptionUtils.DoCatched(Close);
            }

            // Must be set before InitializeDgv and FillDgv, whose logging and queries read _shop.
            _shop = shop;
            _reactivateLimit = reactivateLimit;
            InitializeDgv();
            FillDgv(_orderByColumn, _sortAscending);
            Text = @"Überwachte Artikel";
        }

        private void InitializeLanguage()
        {
            btnClose.Text = LanguageModel.GetText("txtClose", "Schließen");
        }

        /// <summary>
        /// Column positions here are a contract: FillDgv adds cells in the same order, and the
        /// click handlers read the id from index 0, the article number from index 1 and detect the
        /// button column.
        /// </summary>
        private void InitializeDgv()
        {
            try
            {
                dgvWawiDeletion.Rows.Clear();
                dgvWawiDeletion.Columns.Clear();
                dgvWawiDeletion.Columns.Add(new DataGridViewColumn());
                dgvWawiDeletion.Columns.Add(new DataGridViewColumn());
                dgvWawiDeletion.Columns.Add(new DataGridViewColumn());
                dgvWawiDeletion.Columns.Add(new DataGridViewButtonColumn());

                dgvWawiDeletion.Columns[0].HeaderText = @"kWawiId";
                dgvWawiDeletion.Columns[1].HeaderText = @"ArtNr";
                dgvWawiDeletion.Columns[2].HeaderText = @"Haken entfernt am";
                dgvWawiDeletion.Columns[3].HeaderText = @"";

                dgvWawiDeletion.Columns[0].Visible = false;

                dgvWawiDeletion.Columns[1].MinimumWidth = 100;
                dgvWawiDeletion.Columns[2].MinimumWidth = 150;
                dgvWawiDeletion.Columns[3].MinimumWidth = 150;

                // Scroll bars stay off until FillDgv has added the rows and turns them back on.
                dgvWawiDeletion.ScrollBars = ScrollBars.None;
            }
            catch (Exception ex)
            {
                Log.Warning(ex, _shop.UnicornShop);
            }
        }

        /// <summary>
        /// Returns early, keeping the current rows, when the shop has no positive
        /// ShopInsteadOfTrigger id or when loading fails. The pattern is passed on unchanged and an
        /// empty string is the default.
        /// </summary>
        private void FillDgv(string orderByColumn, bool asc = true, string pattern = "")
        {
            var shopId = _shop.Settings.ShopInsteadOfTrigger;
            if (shopId <= 0)
            {
                return;
            }

            // Stays null if the query throws, which the check below uses to keep the old rows.
            List<UWawiDeletion> deletedArticles = null;
            try
            {
                using (var unicorn = new DatabaseConnector(new UnicornLogin()))
                {
                    deletedArticles = UWawiDeletion.GetDeletedArticles(unicorn, shopId, _shop.UnicornShop.Id,
                        orderByColumn, asc, pattern);
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, _shop.UnicornShop);
            }

            if (deletedArticles == null)
            {
                return;
            }

            try
            {
                dgvWawiDeletion.Rows.Clear();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
            
            // A row that fails to build is logged and skipped, so the others are still shown.
            foreach (var deletedArticle in deletedArticles)
            {
                try
                {
                    var row = new DataGridViewRow();

                    var cellWawiId = new DataGridViewTextBoxCell { Value = deletedArticle.WawiId };
                    row.Cells.Add(cellWawiId);
                    row.Cells[0].ReadOnly = true;

                    var cellArtNr = new DataGridViewTextBoxCell { Value = deletedArticle.ArtNr };
                    row.Cells.Add(cellArtNr);
                    row.Cells[1].ReadOnly = true;

                    // Shown as day.month.year with 24-hour time, so it sorts as text only by the
                    // server-side order, not by the grid.
                    var cellDate = new DataGridViewTextBoxCell { Value = deletedArticle.DeletionDate.ToString("dd.MM.yyyy HH:mm") };
                    row.Cells.Add(cellDate);
                    row.Cells[2].ReadOnly = true;

                    var cellButton = new DataGridViewButtonCell {Value = @"Überwachung stoppen"};
                    row.Cells.Add(cellButton);
                    row.Cells[3].ReadOnly = true;
                    
                    dgvWawiDeletion.Rows.Add(row);
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, _shop.UnicornShop);
                }
            }
            dgvWawiDeletion.ScrollBars = ScrollBars.Vertical;
         }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormVersandKlassenMapping_Shown(object sender, EventArgs e)
        {
            Refresh();
        }

        private void dgvWawiDeletion_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                var control = (DataGridView)sender;
                if (!(control.Columns[e.ColumnIndex] is DataGridViewButtonColumn))
                {
                    return;
                }

                var artNr = control.Rows[e.RowIndex].Cells[1]?.Value?.ToString() ?? string.Empty;
                // A missing id becomes -1, which is passed on to the delete call.
                var wawiId = Convert.ToInt64(control.Rows[e.RowIndex].Cells[0]?.Value ?? -1);

                var result = MessageBoxUnicornWithButtons.Show(true, btnOK: @"Überwachung stoppen",
                    btnCancel: @"Abbrechen", caption: @"Überwachung stoppen",
                    msg: "Möchten Sie für den Artikel mit ArtNr" + Environment.NewLine + artNr + Environment.NewLine +
                         "die Überwachung stoppen ?" + Environment.NewLine +
                         Environment.NewLine +
                         "unicorn wird dann nicht mehr den Webshopaktivhaken für den Shop" + Environment.NewLine +
                         $"{_shop.Name} ({_shop.Market.MarketplaceName}){Environment.NewLine}" +
                         $"setzen, auch wenn der verfügbare Bestand erneut über {_reactivateLimit} steigt.");

                // Any result other than OK, including closing the dialog, leaves the article
                // monitored.
                if (result != DialogResult.OK)
                {
                    return;
                }

                DatabaseConnector.DoWithUnicorn((unicorn) =>
                {
                    // Only the shop id is needed here, so the name is left empty.
                    var shop = new Common.Interface.WawiShop(_shop.Settings.ShopInsteadOfTrigger, "");
                    var artikel = new Common.Artikel { WawiId = wawiId };
                    UWawiDeletion.Delete(unicorn, shop, artikel, _shop.UnicornShop);
                });

                // Runs only after the deletion returns; if it throws, the catch logs and the row
                // stays.
                control.Rows.RemoveAt(e.RowIndex);
            }
            catch (Exception ex)
            {
                Log.Warning(ex, _shop.UnicornShop);
            }
        }

        private void dgvWawiDeletion_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            string column;
            // Only the ArtNr and date columns sort; the hidden id and the button column return
            // without reloading.
            switch (e.ColumnIndex)
            {
                case 1:
                    column = "ArtNr";
                    break;
                case 2:
                    column = "DeletionDate";
                    break;
                default:
                    return;
            }

            // Uses the current direction, then flips it. For example, the first click sorts
            // ascending and leaves the flag false, so the next click sorts descending.
            FillDgv(column, _sortAscending, txbSearch.Text);
            _sortAscending = !_sortAscending;
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Reads the flag as left by any header clicks. After one header click it is false, so
            // a search sorts by ArtNr descending.
            FillDgv(_orderByColumn, _sortAscending, txbSearch.Text);
        }
    }
}
