/*
 * Handles the notification, delivery-time, shipping-class and category pages of the new-shop
 * wizard, plus buttons that open helper dialogs. The page-validation handlers copy checkbox and
 * grid state into _shop.Settings or _applicationSettings and save it, but only when moving
 * forward. A BackgroundWorker starts Wawi loading, waits for the shop's categories and reports
 * them one at a time. The progress handler fills the delivery-time grid once, then adds each
 * category to the mapping grids and to Kategorien. The Map buttons in those grids find a row's
 * category again through the WawiId in column 4, then store the chosen shop or portal category.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraWizard;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms.Templates;
using Draderel.Marketplace;
using Draderel.Properties;
using Draderel.Utils;

namespace Draderel.Forms.Wizard
{
    public partial class WizardNewShop : FormPopupTemplate
    {
        #region Wizard

        #region Benachrichtigung

        private void wpBenachrichtigung_PageValidating(object sender, WizardPageValidatingEventArgs e)
        {
            // Going backwards skips every check and saves nothing, so settings change only when
            // the user presses Next.
            if (e.Direction == Direction.Forward)
            {
                if (cheBenachrichtigungUseSms.Checked)
                {
                    // Lowercasing first means upper-case umlauts are rejected too: "Ä" becomes "ä"
                    // and fails the same Contains test. A blank or whitespace-only sender also
                    // fails.
                    if (!txtSmsAbsender.Text.Trim().HasContent() || txtSmsAbsender.Text.ToLower().Contains("ä")
                        || txtSmsAbsender.Text.ToLower().Contains("ö")
                        || txtSmsAbsender.Text.ToLower().Contains("ü")
                        || txtSmsAbsender.Text.ToLower().Contains("ß"))
                    {
                        MessageBoxUnicorn.Show(LanguageModel.GetText("txtPleaseInsertAValidSMSAbsender"));
                        e.Valid = false;
                        return;
                    }
                    // The key field is not part of this page's controls. It is filled from the
                    // input box below, so a missing key costs one extra Next press: the first
                    // press asks for the key and rejects the page, and the second press passes if
                    // a key was entered.
                    if (!smstradeApiKey.Trim().HasContent())
                    {
                        MessageBoxUnicorn.Show(LanguageModel.GetText("txtGatewayKeyIsNeeded"));
                        smstradeApiKey = MessageBoxUnicornWithInput.Show(true, string.Empty, "smstrade Gateway Key", LanguageModel.GetText("txtPleaseInsertSmsTradeApiKey"));
                        e.Valid = false;
                        return;
                    }
                }

                // E-mail notification is only accepted after the settings dialog has been opened
                // at least once, which btnBenachrichtigungEMailSettings_Click records in
                // emailClicked.
                if (cheBenachrichtigungUseEMail.Checked)
                {
                    if (!emailClicked)
                    {
                        MessageBoxUnicorn.Show(LanguageModel.GetText("txtPleaseConfigEMailSettings"));
                        e.Valid = false;
                        return;
                    }
                }

                // Notification counts as active when either channel is ticked, for example SMS on
                // and e-mail off gives true.
                _shop.Settings.BenachrichtigungActive = cheBenachrichtigungUseSms.Checked
                                                        || cheBenachrichtigungUseEMail.Checked;
                _shop.Settings.BenachrichtigungUseSms = cheBenachrichtigungUseSms.Checked;
                _shop.Settings.BenachrichtigungUseEMail = cheBenachrichtigungUseEMail.Checked;
                _shop.Settings.BenachrichtigungSmsAbsender = txtSmsAbsender.Text.Trim();
                e.Valid = true;

                // The shop is saved only after every check above has passed, so a rejected page
                // leaves the stored shop unchanged.
                DataModel.SaveShop(_shop);
            }
        }

        #endregion

        #region Lieferzeiten

        private void wpLieferzeiten_PageValidating(object sender, WizardPageValidatingEventArgs e)
        {
            if (e.Direction == Direction.Forward)
            {
                // Saved keys that are missing from the working map are added first, so entries
                // that have no grid row still survive the write-back below.
                foreach (var lieferzeit in _applicationSettings.Lieferzeit)
                {
                    if (!lieferzeitMapping.ContainsKey(lieferzeit.Key))
                    {
                        lieferzeitMapping[lieferzeit.Key] = lieferzeit.Value;
                    }
                }
                // Column 0 holds the delivery-time key and column 1 holds the combo's selected
                // text. Convert.ToInt64 turns that text back into a number, for example "5"
                // becomes 5. Grid values always win over the saved ones.
                foreach (DataGridViewRow row in dgvLieferzeitMapping.Rows)
                {
                    if (!lieferzeitMapping.ContainsKey(row.Cells[0].Value.ToString()))
                    {
                        lieferzeitMapping.Add(row.Cells[0].Value.ToString(), Convert.ToInt64(row.Cells[1].Value));
                    }
                    else
                    {
                        lieferzeitMapping[row.Cells[0].Value.ToString()] = Convert.ToInt64(row.Cells[1].Value);
                    }
                }

                // The merged map replaces the whole stored delivery-time setting before it is
                // written through UnicornModel.
                _applicationSettings.Lieferzeit = lieferzeitMapping;
                e.Valid = true;
                DataModel.UnicornModel.Save(_applicationSettings);
            }
        }

        /// <summary>
        /// Every delivery time known to the Wawi starts at 1. Any value already saved in the
        /// application settings then overwrites that default, so saved choices win over the default
        /// of 1. Called once, from the first progress report.
        /// </summary>
        private void fillLieferzeitenDgv()
        {
            foreach (var lieferzeiten in _shop.Wawi.Lieferzeiten)
            {
                lieferzeitMapping[lieferzeiten] = 1;
            }

            foreach (var lieferzeit in _applicationSettings.Lieferzeit)
            {
                lieferzeitMapping[lieferzeit.Key] = lieferzeit.Value;
            }

            // FillDgv depends on the grid starting empty, because it addresses each new row by a
            // running index. The lieferzeitenFilled flag in worker_ProgressChanged keeps this
            // method from running twice.
            FillDgv();
            pbLoadLieferzeiten.Visible = false;
        }

        private void FillDgv()
        {
            var i = 0;
            // Rows follow the key order of lieferzeitMapping. Row i gets its combo filled straight
            // after it is added, so index and row stay in step.
            foreach (var person in lieferzeitMapping.Keys)
            {
                dgvLieferzeitMapping.Rows.Add(person);
                createLieferzeiten(i++, lieferzeitMapping[person]);
            }
        }

        /// <summary>
        /// Fills the combo in column 1 of row i with the texts "1" to "99" and selects the entry
        /// that matches value.
        /// </summary>
        private void createLieferzeiten(int i, long value)
        {
            var comboBox = dgvLieferzeitMapping.Rows[i].Cells[1] as DataGridViewComboBoxCell;
            for (int j = 1; j < 100; j++)
            {
                comboBox.Items.Add(j.ToString());
            }
            // The item at index value-1 is the text of value itself, for example value 5 selects
            // Items[4], which is "5". Zero or negative values fall back to "1".
            comboBox.Value = comboBox.Items[value > 0 ? Convert.ToInt32(value - 1) : 0];
            comboBox.MaxDropDownItems = 3;
        }
        #endregion

        #region Versandkosten

        /// <summary>
        /// Resets both cached lists and empties the grid, so that a following getVersandklassen
        /// call does not add rows a second time.
        /// </summary>
        private void clearVersandklassen()
        {
            versandklassen = null;
            versandKlassenMapping = null;
            dgvVersandKlassenMapping.Rows.Clear();
        }

        /// <summary>
        /// Builds one grid row for each Wawi shipping class, pairing it with a marketplace shipping
        /// class. The pairing is either a free-text cell or a combo box, depending on what the
        /// marketplace connector returns.
        /// </summary>
        private void getVersandklassen()
        {
            try
            {
                versandklassen = _shop.Wawi.Versandklassen;
                // The marketplace-wide mapping is the fallback. A shop-level mapping with at least
                // one entry replaces it completely; the two are not merged.
                versandKlassenMapping = DataModel.UnicornModel.LoadSettings(_shop.Market.MarketplaceName).VersandKlassenMapping;
                var shopSettings = DataModel.UnicornModel.LoadSettings(_shop.UnicornShop);
                if (shopSettings.VersandKlassenMapping.Count > 0)
                {
                    versandKlassenMapping = shopSettings.VersandKlassenMapping;
                }
                var uShop = _shop.UnicornShop;
                // The connector's OnCreate may fail; the failure is ignored and the code still
                // reads whatever VersandKlassen holds afterwards.
                var mConnector = MarketplaceConnectors.Create(uShop);
                try
                {
                    mConnector.OnCreate();
                }
                catch
                {
                    //ignore
                }
                marketplaceVersandklassen = mConnector.VersandKlassen;
                // For this one marketplace, no classes at all, or a single entry that is only one
                // of the two placeholder strings, counts as "no groups set up yet". The user is
                // then warned, but rows are still built below.
                if (marketplaceVersandklassen != null && marketplaceVersandklassen.Count <= 1 && uShop.Marketplace == Marketplaces.kaufland)
                {
                    //Kaufland hat auf Kundenanfrage den Versand freehand erlaubt. Wir hoffnen, das Kauflands Backend planbar funktioniert.
                    if ((marketplaceVersandklassen.Count == 0) || marketplaceVersandklassen.First().ToLower().Trim().Equals("customstring") || marketplaceVersandklassen.First().ToLower().Trim().Equals("auto_freeshipping") )
                    {
                        MessageBoxUnicornWithAlert.Show(true, "Es wurden bisher noch keine Versandgruppen bei Kaufland angelegt!"
                                             + "\r\n\r\nBitte öffnen Sie jetzt (!) www.kaufland.de und loggen sich ein,"
                                             + "\r\nwählen danach links im Menü unter \"Händlereinstellungen\" den Punkt \"Versandeinstellungen\" aus,"
                                             + "\r\nund legen dort mindestens eine (weitere) Versandgruppe vollständig an."
                                             + "\r\n\r\nAnschließend öffnen Sie das Versandklassenmapping erneut in unicorn 2,"
                                             + "\r\num den Wawi Versandklassen die passenden Kaufland Versandgruppen zuzuordnen.");
                    }
                }
                // This test compares case-sensitively against the upper-case text, unlike the
                // lowercased checks above. Exactly one entry equal to "CUSTOMSTRING" switches
                // every row to free text.
                var isHood = marketplaceVersandklassen != null
                                    && marketplaceVersandklassen.Count == 1
                                    && marketplaceVersandklassen.First().Equals("CUSTOMSTRING");

                foreach (var versandklasse in versandklassen)
                {
                    var dgvRow = new DataGridViewRow();

                    var cName = new DataGridViewTextBoxCell { Value = versandklasse.Name };
                    dgvRow.Cells.Add(cName);
                    dgvRow.Cells[0].ReadOnly = true;

                    // In free-text mode the cell is pre-filled with the mapped value for the
                    // class's WawiId, or left empty when there is no mapping, and the user types
                    // the target.
                    if (isHood)
                    {
                        var cMarket = new DataGridViewTextBoxCell();
                        var selectedValue = string.Empty;
                        if (versandKlassenMapping != null && versandKlassenMapping.Count > 0
                                                    && versandKlassenMapping.ContainsKey(versandklasse.WawiId))
                        {
                            selectedValue = versandKlassenMapping[versandklasse.WawiId];
                        }
                        cMarket.Value = selectedValue;
                        dgvRow.Cells.Add(cMarket);
                        dgvRow.Cells[1].ReadOnly = false;
                    }
                    else
                    {
                        var cMarket = new DataGridViewComboBoxCell();
                        // Item 0 is always the "please select" prompt, so marketplace classes
                        // start at item 1.
                        cMarket.Items.Add(LanguageModel.GetText("txtBitteAuswählen"));
                        var selectedValue = string.Empty;
                        if (versandKlassenMapping != null && versandKlassenMapping.Count > 0
                                                    && versandKlassenMapping.ContainsKey(versandklasse.WawiId))
                        {
                            selectedValue = versandKlassenMapping[versandklasse.WawiId];
                        }

                        // curIndex counts items from 1 to match their combo position. For example,
                        // with classes ["X","Y"] and a mapped value "Y", the items are [prompt, X,
                        // Y] and index becomes 2. With no match, index stays 0 and the prompt is
                        // shown. If the same text appears twice, the last one is selected.
                        var index = 0;
                        var curIndex = 0;
                        foreach (var mVersandklasse in marketplaceVersandklassen)
                        {
                            curIndex++;
                            cMarket.Items.Add(mVersandklasse);
                            if (mVersandklasse.Equals(selectedValue))
                            {
                                index = curIndex;
                            }
                        }
                        cMarket.Value = cMarket.Items[index];
                        cMarket.MaxDropDownItems = 3;
                        dgvRow.Cells.Add(cMarket);
                        dgvRow.Cells[1].ReadOnly = false;
                    }
                    dgvVersandKlassenMapping.Rows.Add(dgvRow);
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the row loop. Rows added before it stay in the grid, and the
                // exception is only logged as a warning.
                Log.Warning(ex);
            }
        }

        private void btnShippingGroup1_Click(object sender, EventArgs e)
        {
            showVersandkostenGruppe(1);
            // Only the first group button sets this flag; buttons 2 to 5 just open the dialog.
            versandkostenStandardGruppeConfiguratet = true;
        }

        private void btnShippingGroup2_Click(object sender, EventArgs e)
        {
            showVersandkostenGruppe(2);
        }

        private void btnShippingGroup3_Click(object sender, EventArgs e)
        {
            showVersandkostenGruppe(3);
        }

        private void btnShippingGroup4_Click(object sender, EventArgs e)
        {
            showVersandkostenGruppe(4);
        }

        private void btnShippingGroup5_Click(object sender, EventArgs e)
        {
            showVersandkostenGruppe(5);
        }

        /// <summary>
        /// Opens the shipping-cost dialog that matches the shop's marketplace for group id, passing
        /// an article whose WawiId is the negated id, for example group 3 gives -3. The checks are
        /// separate ifs, so a marketplace without a matching form opens nothing. Two marketplace
        /// values share the same form.
        /// </summary>
        private void showVersandkostenGruppe(int id)
        {
            var articel = new Artikel { WawiId = id * -1 }; //Negatives Z hat hier eine besondere Bedeutung.
            if (_shop.Market.MarketplaceName == Marketplaces.hood)
            {
                var form = new FormHoodVersandkosten(_shop, articel);
                form.ShowDialog();
            }

            if (_shop.Market.MarketplaceName == Marketplaces.meinPaket)
            {
                var form = new FormMeinPaketVersandkosten(_shop, articel);
                form.ShowDialog();
            }

            if (_shop.Market.MarketplaceName == Marketplaces.ricardo)
            {
                var form = new FormRicardoVersandkosten(_shop, articel);
                form.ShowDialog();
            }

            if (_shop.Market.MarketplaceName == Marketplaces.cDiscount)
            {
                var form = new FormCdiscountVersandkosten(_shop, articel);
                form.ShowDialog();
            }

            if (_shop.Market.MarketplaceName == Marketplaces.wish)
            {
                var form = new FormWishVersandkosten(_shop, articel);
                form.ShowDialog();
            }

            if (_shop.Market.MarketplaceName == Marketplaces.manoMano)
            {
                var form = new FormManoManoVersandkosten(_shop, articel);
                form.ShowDialog();
            }

            if (_shop.Market.MarketplaceName == Marketplaces.idealo)
            {
                var form = new FormIdealoVersandkosten(_shop, articel);
                form.ShowDialog();
            }

            if (_shop.Market.MarketplaceName == Marketplaces.check24 || _shop.Market.MarketplaceName == Marketplaces.checkYeah) // Check24 + CheckYeah
            {
                var form = new FormCheck24Versandkosten(_shop, articel);
                form.ShowDialog();
            }
        }

        #endregion
        #region Kategorien
        /// <summary>
        /// Starts the background category load; any exception while starting it is logged as a
        /// warning.
        /// </summary>
        private void fillCategoryDgv()
        {
            try
            {
                if (categoriesWorker.IsBusy)
                {
                    categoriesWorker.CancelAsync();
                }
                categoriesWorker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Builds the full path by walking up OberKategorie recursively, for example child "B"
        /// under parent "A" gives "A / B". A top-level category returns just its own name.
        /// </summary>
        private string buildKategorieName(Kategorie kategorie)
        {

            if (kategorie.OberKategorie != null)
            {
                return buildKategorieName(kategorie.OberKategorie) + " / " + kategorie.Name;
            }
            return kategorie.Name;
        }

        /// <summary>
        /// Sorting on column 0, the full path, puts each subcategory after its parent, for example
        /// "A" before "A / B". The loading indicators are hidden even when no category was
        /// reported.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (dgvCategoryMapping.Rows.Count > 1)
            {
                dgvCategoryMapping.Sort(dgvCategoryMapping.Columns[0], ListSortDirection.Ascending);
            }
            dgvCategoryMapping.Refresh();
            pbLoadCategories.Visible = false;

            if (dgvCategoryPortalRequired.Rows.Count > 1)
            {
                dgvCategoryPortalRequired.Sort(dgvCategoryPortalRequired.Columns[0], ListSortDirection.Ascending);
            }
            dgvCategoryPortalRequired.Refresh();
            pbLoadCategories2.Visible = false;

            if (dgvCategoryPortalOptional.Rows.Count > 1)
            {
                dgvCategoryPortalOptional.Sort(dgvCategoryPortalOptional.Columns[0], ListSortDirection.Ascending);
            }
            dgvCategoryPortalOptional.Refresh();
            pbLoadCategories3.Visible = false;
        }

        /// <summary>
        /// BackgroundWorker raises this through the synchronization context captured by
        /// RunWorkerAsync, which is why all grid building happens here and not in DoWork.
        /// </summary>
        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The delivery-time grid is filled on the first report, which comes only after the
            // categories have loaded.
            if (!lieferzeitenFilled)
            {
                fillLieferzeitenDgv();
                lieferzeitenFilled = true;
            }

            // Reports whose UserState is not a Kategorie are ignored after the delivery-time step
            // above.
            var kategorie = e.UserState as Kategorie;
            if (kategorie == null)
            {
                return;
            }

            // Each row has five cells: path, status image, mapped target, Map button and WawiId.
            // The click handlers rely on this layout, using column 3 for the button and column 4
            // for the id lookup.
            var dgvRow = new DataGridViewRow();

            var cName = new DataGridViewTextBoxCell { Value = buildKategorieName(kategorie) };

            var bitteZuordnen = new DataGridViewImageCell
            {
                Value = Resources.fragezeichen,
                ToolTipText = LanguageModel.GetText("txtPleaseMapThisCategory")
            };

            var cmarketKategorie = new DataGridViewTextBoxCell { Value = _bitteZuordnen };
            var bMap = new DataGridViewButtonCell { Value = LanguageModel.GetText("txtMap") };
            var cId = new DataGridViewTextBoxCell { Value = kategorie.WawiId };

            dgvRow.Cells.Add(cName);
            dgvRow.Cells.Add(bitteZuordnen);
            dgvRow.Cells.Add(cmarketKategorie);
            dgvRow.Cells.Add(bMap);
            dgvRow.Cells.Add(cId);

            dgvCategoryMapping.Rows.Add(dgvRow);
            dgvCategoryMapping.Refresh();

            #region Benötigt

            // Top-level categories go into the required-portal grid only, and subcategories go
            // into the optional grid only. Every category also goes into the main grid above.
            if (kategorie.OberKategorie == null)
            {// nur Hauptkategorien haben diese Möglichkeit
                var dgvRow2 = new DataGridViewRow();

                var cName2 = new DataGridViewTextBoxCell { Value = buildKategorieName(kategorie) };

                var bitteZuordnen2 = new DataGridViewImageCell
                {
                    Value = Resources.inaktivSmall,
                    ToolTipText = LanguageModel.GetText("txtPleaseMapThisPortalcategory")
                };

                var cmarketKategorie2 = new DataGridViewTextBoxCell { Value = _bitteZuordnen };
                var bMap2 = new DataGridViewButtonCell { Value = LanguageModel.GetText("txtMap") };
                var cId2 = new DataGridViewTextBoxCell { Value = kategorie.WawiId };

                dgvRow2.Cells.Add(cName2);
                dgvRow2.Cells.Add(bitteZuordnen2);
                dgvRow2.Cells.Add(cmarketKategorie2);
                dgvRow2.Cells.Add(bMap2);
                dgvRow2.Cells.Add(cId2);

                dgvCategoryPortalRequired.Rows.Add(dgvRow2);
                dgvCategoryPortalRequired.Refresh();
            }

            #endregion
            #region Optional
            if (kategorie.OberKategorie != null)
            {// nur Unterkategorien haben diese Möglichkeit
                var dgvRow3 = new DataGridViewRow();

                var cName3 = new DataGridViewTextBoxCell { Value = buildKategorieName(kategorie) };

                var bitteZuordnen3 = new DataGridViewImageCell
                {
                    Value = Resources.fragezeichen,
                    ToolTipText = LanguageModel.GetText("txtOptionalMapThisPortalcategory")
                };

                // Optional rows start with an empty target text, while required rows show the
                // _bitteZuordnen placeholder.
                var cmarketKategorie3 = new DataGridViewTextBoxCell { Value = string.Empty };
                var bMap3 = new DataGridViewButtonCell { Value = LanguageModel.GetText("txtMap") };
                var cId3 = new DataGridViewTextBoxCell { Value = kategorie.WawiId };

                dgvRow3.Cells.Add(cName3);
                dgvRow3.Cells.Add(bitteZuordnen3);
                dgvRow3.Cells.Add(cmarketKategorie3);
                dgvRow3.Cells.Add(bMap3);
                dgvRow3.Cells.Add(cId3);

                dgvCategoryPortalOptional.Rows.Add(dgvRow3);
                dgvCategoryPortalOptional.Refresh();
            }
            #endregion

            // Kategorien is keyed by WawiId, which lets the click handlers get back from a row's
            // column 4 to the category object.
            Kategorien.Add(kategorie.WawiId, kategorie);
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Waits a fixed five seconds before the Wawi loading is started.
            System.Threading.Thread.Sleep(5000);
            try
            {
                // Loading runs inside ExceptionUtils.DoCatched. The loop below then polls every 10
                // ms until _shop.CategoriesLoaded is true.
                ExceptionUtils.DoCatched(() => { DataModel.StartWawiLoading(this._shop); });
                while (!_shop.CategoriesLoaded)
                {
                    System.Threading.Thread.Sleep(10);
                }

                if (categoriesWorker != null)
                {
                    // Each non-null category is sent with progress 1 and itself as UserState.
                    // Every report is wrapped on its own in ExceptionUtils.DoCatched.
                    foreach (var kategorie in _shop.Categories)
                    {
                        if (kategorie != null)
                        {
                            ExceptionUtils.DoCatched(() => { categoriesWorker.ReportProgress(1, kategorie); });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message);
            }
        }

        /// <summary>
        /// Only clicks in column 3, the Map button, are handled, and only for the marketplace
        /// served by onEtsyMapping; for every other marketplace the click does nothing.
        /// </summary>
        private void dgvCategoryMapping_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex != 3)
            {// nur Button auf Feld reagieren lassen
                return;
            }

            if (_shop.Market.MarketplaceName == Marketplaces.etsy)
            {
                onEtsyMapping(e);
                return;
            }
        }

        private void onEtsyMapping(DataGridViewCellEventArgs e)
        {
            var form = new FormEtsyShopCategories(_shop);

            // The form can already be disposed before it is shown, in which case nothing happens.
            if (form.IsDisposed)
            {
                return;
            }
            form.ShowDialog();

            // An empty id after the dialog is treated as "nothing chosen": the grid and stored
            // data stay unchanged.
            if (form.id.IsNullOrEmpty())
            {
                return;
            }

            dgvCategoryMapping.Rows[e.RowIndex].Cells[2].Value = form.name;
            var imgCel = new DataGridViewImageCell
            {
                Value = Resources.aktivSmall,
                ToolTipText = LanguageModel.GetText("txtSuccessfullyMapped")
            };
            // The status cell is replaced with a new image cell instead of having its value
            // changed, which swaps both the icon and the tooltip.
            dgvCategoryMapping.Rows[e.RowIndex].Cells[1] = imgCel;

            var kategorie = Kategorien[Convert.ToInt64(dgvCategoryMapping.Rows[e.RowIndex].Cells[4].Value)];
            if (kategorie == null)
            {
                return;
            }

            kategorie.MappingShopkategorieName = form.name;
            kategorie.ShopId = form.id;
            // The category is saved with the new name and shop id, and the same name is then also
            // written into its per-category settings. Any failure in that second write is only
            // logged.
            DataModel.UnicornModel.Save(_shop.UnicornShop, kategorie);
            try
            {// Sicherung vor Löschen --> Geht verloren bei Löschung
                var sett = DataModel.UnicornModel.LoadSettings(_shop.UnicornShop, kategorie);
                sett.MappingShopkategorieName = form.name;
                sett.Set(kategorie);
                DataModel.UnicornModel.Save(_shop.UnicornShop, kategorie, sett);
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            // The database record for the category is updated if one exists, or else created for
            // this shop with Action add and Status clean. It is saved in both cases.
            DatabaseConnector.DoWith(unicorn =>
            {
                var uKategorie = UKategorie.GetFromWawiId(unicorn, this._shop.UnicornShop, kategorie);
                if (uKategorie != null)
                {
                    uKategorie.ShopKatId = form.id;
                }
                else
                {
                    uKategorie = new UKategorie
                    {
                        Playground = false,
                        WawiKatId = kategorie.WawiId,
                        ShopKatId = form.id,
                        ShopId = this._shop.UnicornShop.Id,
                        Action = ActionValue.add,
                        Status = StatusValue.clean,
                        LastCheck = DateTime.Now,
                        Hash = kategorie.Hash,
                        Type = typeof(Kategorie).Name

                    };
                }
                unicorn.Save(uKategorie);
            }, new UnicornLogin());
        }

        /// <summary>
        /// Shared by the required and optional portal grids. Finds the category through the WawiId
        /// in column 4 and opens the portal-category picker.
        /// </summary>
        private void OnSetCategory(DataGridView grid, int iRowIndex)
        {
            var kategorie = Kategorien[Convert.ToInt64(grid.Rows[iRowIndex].Cells[4].Value)];
            if (kategorie == null)
            {
                return;
            }

            // The using block disposes the picker; anything other than OK leaves the row and the
            // settings unchanged.
            using (var form = new FormPortalCategory(_shop, null, kategorie))
            {
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                grid.Rows[iRowIndex].Cells[2].Value = form.Portalcategory.Category.ToString();
                var cell = new DataGridViewImageCell
                {
                    Value = Resources.aktivSmall,
                    ToolTipText = LanguageModel.GetText("txtSuccessfullyMapped")
                };
                grid.Rows[iRowIndex].Cells[1] = cell;

                // Only PortalId and PortalName are changed in the loaded per-category settings
                // before they are saved back.
                var sett = DataModel.UnicornModel.LoadSettings(_shop.UnicornShop, kategorie);
                sett.PortalId = form.Portalcategory.ID;
                sett.PortalName = form.Portalcategory.Category.ToString();
                DataModel.UnicornModel.Save(_shop.UnicornShop, kategorie, sett);
            }
        }

        /// <summary>
        /// Only the button column is handled; the row work is done in OnSetCategory.
        /// </summary>
        private void dgvCategoryPortalRequired_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex != 3)
            {// nur Button auf Feld reagieren lassen
                return;
            }

            OnSetCategory(dgvCategoryPortalRequired, e.RowIndex);
        }
        private void dgvCategoryPortalOptional_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex != 3)
            {// nur Button auf Feld reagieren lassen
                return;
            }

            OnSetCategory(dgvCategoryPortalOptional, e.RowIndex);
        }
        #endregion

        #region Hilfetexte
        /// <summary>
        /// Each help link opens a fixed web address through Process.Start, which hands it to the
        /// shell's default handler.
        /// </summary>
        private void lnkDocu_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://dokumentation.vendor.example");
        }

        private void lnkForum_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://forum.vendor.example");
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("https://developers.google.com/translate/");
        }


        #endregion

        /// <summary>
        /// Compares the current local time with a fixed cutoff parsed in invariant culture. Before
        /// the cutoff, a warning is shown and the article-filter dialog still opens. From the
        /// cutoff on, a different warning is shown and the method returns without opening it.
        /// </summary>
        private void btnArtikelFilter_Click(object sender, EventArgs e)
        {
            if (DateTime.Now <
                DateTime.ParseExact("2020-06-30 23:59:59", "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture))
            {
                MessageBoxUnicornWithAlert.Show(true, "ACHTUNG"
                                     + "\r\n\r\nDie Artikelregeln sind bereits seit erscheinen der JTL-Wawi in Version 1.0 im September 2015"
                                     + "\r\nin unicorn 2 obsolet geworden, da seitdem in JTL-Wawi eigene Shops für unicorn 2 angelegt werden."
                                     + "\r\n\r\nBitte steuern Sie ihre Artikel ausschließlich (!) über die Shops in Ihrer angebundenen JTL-Wawi."
                                     + "\r\n\r\nDie Artikelregeln werden zum 01. Juli 2020 aus unicorn 2 entfernt!");
            }
            else
            {
                MessageBoxUnicornWithAlert.Show(true, "ACHTUNG"
                                     + "\r\n\r\nDie Artikelregeln sind bereits seit erscheinen der JTL-Wawi in Version 1.0 im September 2015"
                                     + "\r\nin unicorn 2 obsolet geworden, da seitdem in JTL-Wawi eigene Shops für unicorn 2 angelegt werden."
                                     + "\r\n\r\nBitte steuern Sie ihre Artikel ausschließlich (!) über die Shops in Ihrer angebundenen JTL-Wawi."
                                     + "\r\n\r\nDie Artikelregeln wurden zum 01. Juli 2020 aus unicorn 2 entfernt!" 
                                     + "\r\n\r\nÜber diese Änderung hat unicorn 4 Monate im Voraus bereits informiert.");
                return;
            }
            new FormArticleFilter(_shop).ShowDialog();
        }

        /// <summary>
        /// Same cutoff logic as the article-filter button: before the cutoff a warning is shown and
        /// the price-adaption dialog still opens, and after it only the warning is shown.
        /// </summary>
        private void btnPreisanpassung_Click(object sender, EventArgs e)
        {
            if (DateTime.Now <
                DateTime.ParseExact("2020-06-30 23:59:59", "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture))
            {
                MessageBoxUnicornWithAlert.Show(true, "ACHTUNG"
                                     + "\r\n\r\nDie Preisanpassung ist bereits seit erscheinen der JTL-Wawi in Version 1.0 im September 2015"
                                     + "\r\nin unicorn 2 obsolet geworden, da seitdem in JTL-Wawi eigene Shops für unicorn 2 angelegt werden."
                                     + "\r\n\r\nBitte steuern Sie ihre Preise ausschließlich (!) über die Shops in Ihrer angebundenen JTL-Wawi."
                                     + "\r\n\r\nDie Preisanpassung wird zum 01. Juli 2020 aus unicorn 2 entfernt!");
            }
            else
            {
                MessageBoxUnicornWithAlert.Show(true, "ACHTUNG"
                                     + "\r\n\r\nDie Preisanpassung ist bereits seit erscheinen der JTL-Wawi in Version 1.0 im September 2015"
                                     + "\r\nin unicorn 2 obsolet geworden, da seitdem in JTL-Wawi eigene Shops für unicorn 2 angelegt werden."
                                     + "\r\n\r\nBitte steuern Sie ihre Preise ausschließlich (!) über die Shops in Ihrer angebundenen JTL-Wawi."
                                     + "\r\n\r\nDie Preisanpassung wurde zum 01. Juli 2020 aus unicorn 2 entfernt!" 
                                     + "\r\n\r\nÜber diese Änderung hat unicorn 4 Monate im Voraus bereits informiert.");
                return;
            }
            new FormPriceAdaption(_shop).ShowDialog();
        }

        private void btnTemplate_Click(object sender, EventArgs e)
        {
            new FormTemplate(_shop).ShowDialog();
        }

        /// <summary>
        /// Whatever settings the dialog returns are saved for the shop. Setting emailClicked is
        /// what lets wpBenachrichtigung_PageValidating accept e-mail notification.
        /// </summary>
        private void btnBenachrichtigungEMailSettings_Click(object sender, EventArgs e)
        {
            var form = new FormBenachrichtungsEinstellungen(_shop);
            var settings = form.ShowDialog<Common.Settings.ShopSettings>();
            Common.Settings.ShopSettings.Save(_shop.UnicornShop, settings, nameof(FormBenachrichtungsEinstellungen), true);
            emailClicked = true;
        }
    }

    #endregion
}
