/*
 * Lists every shop of every market in a grid, with a button per row that opens FormWawiDeletion
 * for that shop. The constructor builds the three columns first and then the rows, because each
 * row is created with exactly three cells. The hidden first column holds the shop ID, which the
 * click handler uses to find the Shop in _shops. The reactivate limit is not used here and is only
 * passed on to each FormWawiDeletion that is opened.
 */
using Draderel.Data;
using Draderel.Forms.Templates;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Draderel.Common.Logging;
using Draderel.Common.Utils;

namespace Draderel.Forms
{
    public partial class FormWawiDeletionShops : FormPopupTemplate
    {
        /// <summary>
        /// Keyed by shop ID, the same value stored in the hidden column 0 of each row.
        /// </summary>
        private readonly Dictionary<long, Shop> _shops;
        private readonly int _reactivateLimit;

        public FormWawiDeletionShops(int reactivateLimit)
        {
            _shops = new Dictionary<long, Shop>();
            try
            {
                this.InitializeComponent();
            }
            catch(Exception ex)
            {
                Log.Warning(ex);
                // DoCatched wraps the message box and the Close call, so an error in either one
                // cannot escape the constructor.
                ExceptionUtils.DoCatched(() =>
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
                });
                ExceptionUtils.DoCatched(Close);
            }
            _reactivateLimit = reactivateLimit;
            this.Text = "Überwachte Artikel anzeigen";
            this.InitializeDgv();
            this.LoadShops();
        }

        /// <summary>
        /// Clears any columns set by the designer and replaces them with: hidden shop ID, shop
        /// name, and a button column. The handler finds the button column by its type.
        /// </summary>
        private void InitializeDgv()
        {
            try
            {
                this.dgvWawiDeletion.Rows.Clear();
                this.dgvWawiDeletion.Columns.Clear();
                this.dgvWawiDeletion.Columns.Add(new DataGridViewColumn());
                this.dgvWawiDeletion.Columns.Add(new DataGridViewColumn());
                this.dgvWawiDeletion.Columns.Add(new DataGridViewButtonColumn());
                this.dgvWawiDeletion.Columns[0].HeaderText = "kShopId";
                this.dgvWawiDeletion.Columns[1].HeaderText = "Shop";
                this.dgvWawiDeletion.Columns[2].HeaderText = "";
                this.dgvWawiDeletion.Columns[0].Visible = false;
                this.dgvWawiDeletion.Columns[1].MinimumWidth = 100;
                this.dgvWawiDeletion.Columns[2].MinimumWidth = 100;
                this.dgvWawiDeletion.ScrollBars = ScrollBars.None;
            }
            catch(Exception ex)
            {
                Log.Warning(ex);
            }
        }

        private void LoadShops()
        {
            // Each shop is handled in its own try block, so one failure skips only that shop's
            // row.
            foreach(var shop in DataModel.Markets.SelectMany(m => m.Shops))
            {
                try
                {
                    // Adding to _shops before building the row means a duplicate shop ID throws
                    // here and no second row is added for it.
                    _shops.Add(shop.Id, shop);
                    var row = new DataGridViewRow();
                    var tbShopId = new DataGridViewTextBoxCell() {Value = shop.Id};
                    row.Cells.Add(tbShopId);
                    row.Cells[0].ReadOnly = true;
                    // Shows the market name next to the shop name, for example "Hauptshop
                    // (Amazon)", so shops that share a name can be told apart.
                    var tbShopName = new DataGridViewTextBoxCell() {Value = $"{shop.Name} ({shop.Market.MarketplaceName})"};
                    row.Cells.Add(tbShopName);
                    row.Cells[1].ReadOnly = true;
                    var btnShow = new DataGridViewButtonCell() {Value = "Überwachungen anzeigen"};
                    row.Cells.Add(btnShow);
                    row.Cells[2].ReadOnly = true;
                    this.dgvWawiDeletion.Rows.Add(row);
                }
                catch(Exception ex)
                {
                    Log.Warning(ex);
                }
            }
            // Vertical scrolling is turned back on only after all rows are added, because
            // InitializeDgv turned scroll bars off.
            this.dgvWawiDeletion.ScrollBars = ScrollBars.Vertical;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void dgvWawiDeletion_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                var grd = (DataGridView)sender;
                if(!(grd.Columns[e.ColumnIndex] is DataGridViewButtonColumn))
                {
                    return;
                }
                // An empty ID cell becomes -1, so the check below ends the handler instead of
                // looking up a missing key.
                var shopId = Convert.ToInt64(grd.Rows[e.RowIndex].Cells[0]?.Value ?? -1);
                if(shopId <= 0)
                {
                    return;
                }
                // A shop ID not found in _shops throws KeyNotFoundException, which the catch below
                // logs.
                var shop = _shops[shopId];
                if(shop == null)
                {
                    return;
                }
                var f = new FormWawiDeletion(shop, _reactivateLimit);
                // Opens modally, so this list stays blocked until that shop's window is closed.
                f.ShowDialog();
            }
            catch(Exception ex)
            {
                Log.Warning(ex);
            }
        }
    }
}
