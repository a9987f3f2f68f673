/*
 * Fills and maintains the wizard grids for delivery times, shipping classes and category mappings,
 * and handles the remaining buttons and links on these pages. Categories load on a
 * BackgroundWorker: DoWork starts loading, waits for the shop to report its categories, then
 * reports each one as progress. The BackgroundWorker raises ProgressChanged and RunWorkerCompleted
 * on the UI thread that created it, so those handlers build grid rows directly and record each
 * category in Kategorien by its WawiId. A row's Map button later looks that id up, opens the
 * portal category dialog and saves the chosen portal category to the category's settings.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Draderel.Data;
using Draderel.Forms.Templates;

namespace Draderel.Forms.Wizard
{
    public partial class WizardNewShopLogistican : FormPopupTemplate
    {
        private void CreateLieferzeiten(int i, long value)
        {
            // A cell in column 1 that is not a combo box makes the method return without changing
            // the row.
            DataGridViewComboBoxCell dataGridViewComboBoxCell = dgvLieferzeitMapping.Rows[i].Cells[1] as DataGridViewComboBoxCell;
            if (dataGridViewComboBoxCell == null)
            {
                return;
            }
            // The choices are the strings "1" to "100", so the item at index k is the text of k +
            // 1.
            foreach (string item in from x in Enumerable.Range(1, 100)
                select x.ToString())
            {
                dataGridViewComboBoxCell.Items.Add(item);
            }
            // Maps the stored number to a zero-based index: value 5 selects index 4, which is "5".
            // Zero or negative values fall back to "1". The list has 100 entries, so the index is
            // only valid for values up to 100.
            dataGridViewComboBoxCell.Value = dataGridViewComboBoxCell.Items[((value > 0) ? ((int)(value - 1)) : 0)];
            dataGridViewComboBoxCell.MaxDropDownItems = 3;
        }

        private void FillVersandklassen(int i, string mapping)
        {
            DataGridViewComboBoxCell dataGridViewComboBoxCell = dgvVersandKlassenMapping.Rows[i].Cells[1] as DataGridViewComboBoxCell;
            if (dataGridViewComboBoxCell == null)
            {
                return;
            }
            // The placeholder sits at index 0, so num stays 0 and selects it whenever no shipping
            // class matches the mapping, including when mapping is null.
            dataGridViewComboBoxCell.Items.Add(_bitteWaehlen);
            int num = 0;
            int num2 = 0;
            // num2 tracks each class's index after the placeholder. For classes ["A", "B"] and
            // mapping "B", "B" is item 2, so num becomes 2. If a name occurs twice, the later
            // index wins.
            foreach (string item in marketplaceVersandklassen)
            {
                num2++;
                dataGridViewComboBoxCell.Items.Add(item);
                if (item.Equals(mapping))
                {
                    num = num2;
                }
            }
            dataGridViewComboBoxCell.Value = dataGridViewComboBoxCell.Items[num];
            dataGridViewComboBoxCell.MaxDropDownItems = 3;
        }

        private void btnShippingGroup1_Click(object sender, EventArgs e)
        {

        }

        private void btnShippingGroup2_Click(object sender, EventArgs e)
        {

        }

        private void btnShippingGroup3_Click(object sender, EventArgs e)
        {

        }

        private void btnShippingGroup4_Click(object sender, EventArgs e)
        {

        }

        private void btnShippingGroup5_Click(object sender, EventArgs e)
        {

        }
        private void FillCategoryDgv()
        {
            // RunWorkerAsync throws InvalidOperationException while the worker is still running,
            // so a repeated call during a load is ignored.
            if (categoriesWorker.IsBusy)
            {
                return;
            }
            // The worker is started when no load is already running, so categories are loaded in
            // the background while the wizard stays responsive.
            categoriesWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Builds the full path by recursing up the parent chain first. A category C under B under
        /// root A yields "A / B / C". A top-level category yields just its own name.
        /// </summary>
        private string buildKategorieName(Common.Interface.Kategorie kategorie)
        {
            if (kategorie.OberKategorie != null)
            {
                return buildKategorieName(kategorie.OberKategorie) + " / " + kategorie.Name;
            }
            return kategorie.Name;
        }

        /// <summary>
        /// Runs after DoWork ends. DoWork catches its own exceptions, so this also runs after a
        /// failed load and sorts whatever rows arrived.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Sorts by column 0, the category path, only when the grid holds more than one row.
            // The same rule applies to the other two grids before their loading indicators are
            // hidden.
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

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The first progress report also fills the delivery-time grid, and the flag keeps that
            // to a single fill for the life of the form.
            if (!lieferzeitenFilled)
            {
                FillLieferzeitenDgv();
                lieferzeitenFilled = true;
            }
            // Reports whose user state is not a category add no rows.
            if (!(e.UserState is Common.Interface.Kategorie kategorie))
            {
                return;
            }
            // Each row has five cells in a fixed order: path, status icon, mapped portal name, Map
            // button and WawiId. OnSetCategory depends on this order: it reads the id from index
            // 4, and the click handlers react only to index 3.
            DataGridViewRow dataGridViewRow = new DataGridViewRow();
            DataGridViewTextBoxCell dataGridViewTextBoxCell = new DataGridViewTextBoxCell();
            dataGridViewTextBoxCell.Value = buildKategorieName(kategorie);
            DataGridViewImageCell dataGridViewImageCell = new DataGridViewImageCell();
            dataGridViewImageCell.Value = Draderel.Properties.Resources.fragezeichen;
            dataGridViewImageCell.ToolTipText = LanguageModel.GetText("txtPleaseMapThisCategory");
            DataGridViewTextBoxCell dataGridViewTextBoxCell2 = new DataGridViewTextBoxCell();
            dataGridViewTextBoxCell2.Value = _bitteZuordnen;
            DataGridViewButtonCell dataGridViewButtonCell = new DataGridViewButtonCell();
            dataGridViewButtonCell.Value = LanguageModel.GetText("txtMap");
            DataGridViewTextBoxCell dataGridViewTextBoxCell3 = new DataGridViewTextBoxCell();
            dataGridViewTextBoxCell3.Value = kategorie.WawiId;
            dataGridViewRow.Cells.Add(dataGridViewTextBoxCell);
            dataGridViewRow.Cells.Add(dataGridViewImageCell);
            dataGridViewRow.Cells.Add(dataGridViewTextBoxCell2);
            dataGridViewRow.Cells.Add(dataGridViewButtonCell);
            dataGridViewRow.Cells.Add(dataGridViewTextBoxCell3);
            dgvCategoryMapping.Rows.Add(dataGridViewRow);
            dgvCategoryMapping.Refresh();
            // Top-level categories also go to the required portal grid with the inactive icon.
            // Subcategories go to the optional grid with an empty mapped name. Every category
            // therefore appears in exactly one of the two portal grids.
            if (kategorie.OberKategorie == null)
            {
                DataGridViewRow dataGridViewRow2 = new DataGridViewRow();
                DataGridViewTextBoxCell dataGridViewTextBoxCell4 = new DataGridViewTextBoxCell();
                dataGridViewTextBoxCell4.Value = buildKategorieName(kategorie);
                DataGridViewImageCell dataGridViewImageCell2 = new DataGridViewImageCell();
                dataGridViewImageCell2.Value = Draderel.Properties.Resources.inaktivSmall;
                dataGridViewImageCell2.ToolTipText = LanguageModel.GetText("txtPleaseMapThisPortalcategory");
                DataGridViewTextBoxCell dataGridViewTextBoxCell5 = new DataGridViewTextBoxCell();
                dataGridViewTextBoxCell5.Value = _bitteZuordnen;
                DataGridViewButtonCell dataGridViewButtonCell2 = new DataGridViewButtonCell();
                dataGridViewButtonCell2.Value = LanguageModel.GetText("txtMap");
                DataGridViewTextBoxCell dataGridViewTextBoxCell6 = new DataGridViewTextBoxCell();
                dataGridViewTextBoxCell6.Value = kategorie.WawiId;
                dataGridViewRow2.Cells.Add(dataGridViewTextBoxCell4);
                dataGridViewRow2.Cells.Add(dataGridViewImageCell2);
                dataGridViewRow2.Cells.Add(dataGridViewTextBoxCell5);
                dataGridViewRow2.Cells.Add(dataGridViewButtonCell2);
                dataGridViewRow2.Cells.Add(dataGridViewTextBoxCell6);
                dgvCategoryPortalRequired.Rows.Add(dataGridViewRow2);
                dgvCategoryPortalRequired.Refresh();
            }
            if (kategorie.OberKategorie != null)
            {
                DataGridViewRow dataGridViewRow3 = new DataGridViewRow();
                DataGridViewTextBoxCell dataGridViewTextBoxCell7 = new DataGridViewTextBoxCell();
                dataGridViewTextBoxCell7.Value = buildKategorieName(kategorie);
                DataGridViewImageCell dataGridViewImageCell3 = new DataGridViewImageCell();
                dataGridViewImageCell3.Value = Draderel.Properties.Resources.fragezeichen;
                dataGridViewImageCell3.ToolTipText = LanguageModel.GetText("txtOptionalMapThisPortalcategory");
                DataGridViewTextBoxCell dataGridViewTextBoxCell8 = new DataGridViewTextBoxCell();
                dataGridViewTextBoxCell8.Value = "";
                DataGridViewButtonCell dataGridViewButtonCell3 = new DataGridViewButtonCell();
                dataGridViewButtonCell3.Value = LanguageModel.GetText("txtMap");
                DataGridViewTextBoxCell dataGridViewTextBoxCell9 = new DataGridViewTextBoxCell();
                dataGridViewTextBoxCell9.Value = kategorie.WawiId;
                dataGridViewRow3.Cells.Add(dataGridViewTextBoxCell7);
                dataGridViewRow3.Cells.Add(dataGridViewImageCell3);
                dataGridViewRow3.Cells.Add(dataGridViewTextBoxCell8);
                dataGridViewRow3.Cells.Add(dataGridViewButtonCell3);
                dataGridViewRow3.Cells.Add(dataGridViewTextBoxCell9);
                dgvCategoryPortalOptional.Rows.Add(dataGridViewRow3);
                dgvCategoryPortalOptional.Refresh();
            }
            // Keyed by WawiId, the same value stored in column 4, so OnSetCategory can map a
            // clicked row back to its category object.
            Kategorien.Add(kategorie.WawiId, kategorie);
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Waits five seconds on the worker thread before loading begins.
            Thread.Sleep(5000);
            try
            {
                DataModel.StartWawiLoading(_shop);
                // Spins until the shop reports its categories loaded. The worker thread stays busy
                // until then, and the loop does not end if the flag is never set.
                do
                {
                }
                while (!_shop.CategoriesLoaded);
                foreach (Common.Interface.Kategorie category in _shop.Categories)
                {
                    // Each category goes to the UI thread through ReportProgress, which requires
                    // WorkerReportsProgress to be enabled on the worker. The percentage is always
                    // 1 and is not used by the handler.
                    categoriesWorker.ReportProgress(1, category);
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged. The exception does not reach RunWorkerCompleted, so
                // the grids finish with whatever rows were reported before the failure.
                Common.Logging.Log.Error(ex.Message);
            }
        }

        private void OnSetCategory(DataGridView dgvCategory, int iRowIndex)
        {
            // Converts the id in column 4 to long and uses it to find the category recorded when
            // the row was built.
            Common.Interface.Kategorie kategorie = Kategorien[Convert.ToInt64(dgvCategory.Rows[iRowIndex].Cells[4].Value)];
            if (kategorie == null)
            {
                return;
            }
            using (FormPortalCategory formPortalCategory = new FormPortalCategory(_shop, null, kategorie))
            {
                // Closing the dialog without OK leaves the row unchanged and saves nothing.
                if (formPortalCategory.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                dgvCategory.Rows[iRowIndex].Cells[2].Value = formPortalCategory.Portalcategory.Category.ToString();
                DataGridViewImageCell dataGridViewImageCell = new DataGridViewImageCell();
                dataGridViewImageCell.Value = Draderel.Properties.Resources.aktivSmall;
                dataGridViewImageCell.ToolTipText = LanguageModel.GetText("txtSuccessfullyMapped");
                // Replaces the status cell with a new image cell, so the row shows the success
                // icon and tooltip instead of the question mark or inactive icon.
                dgvCategory.Rows[iRowIndex].Cells[1] = dataGridViewImageCell;
                // Loads the category's existing settings and changes only the portal id and name,
                // so the other stored values are kept when saving.
                Common.Settings.KategorieSettings kategorieSettings = DataModel.UnicornModel.LoadSettings(_shop.UnicornShop, kategorie);
                kategorieSettings.PortalId = formPortalCategory.Portalcategory.ID;
                kategorieSettings.PortalName = formPortalCategory.Portalcategory.Category.ToString();
                DataModel.UnicornModel.Save(_shop.UnicornShop, kategorie, kategorieSettings);
            }
        }

        private void dgvCategoryPortalRequired_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only column 3, the Map button, opens the mapping dialog. Clicks in other columns are
            // ignored.
            if (e.ColumnIndex != 3)
            {
                return;
            }
            OnSetCategory(dgvCategoryPortalRequired, e.RowIndex);
        }

        private void dgvCategoryPortalOptional_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Same rule as for the required grid: only the Map button column reacts.
            if (e.ColumnIndex != 3)
            {
                return;
            }
            OnSetCategory(dgvCategoryPortalOptional, e.RowIndex);
        }

        private void lnkDocu_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the documentation page with the system's default handler for the address.
            Process.Start("http://dokumentation.softwarehaus.example");
        }

        private void lnkForum_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the forum page with the system's default handler.
            Process.Start("http://forum.softwarehaus.example");
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the translation service's developer page with the system's default handler.
            Process.Start("https://developers.google.com/translate/");
        }

        private void btnArtikelFilter_Click(object sender, EventArgs e)
        {
            // Compares the local clock against a fixed cutoff. Before it, a notice is shown and
            // the article filter dialog still opens. After it, a different notice is shown and the
            // method returns without opening the dialog.
            if (DateTime.Now < DateTime.ParseExact("2020-06-30 23:59:59", "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture))
            {
                MessageBoxUnicornWithAlert.Show(true, "ACHTUNG" + Environment.NewLine + Environment.NewLine + "Die Artikelregeln sind bereits seit erscheinen der JTL-Wawi in Version 1.0 im September 2015" + Environment.NewLine + "in unicorn 2 obsolet geworden, da seitdem in JTL-Wawi eigene Shops für unicorn 2 angelegt werden." + Environment.NewLine + Environment.NewLine + "Bitte steuern Sie ihre Artikel ausschließlich (!) über die Shops in Ihrer angebundenen JTL-Wawi." + Environment.NewLine + Environment.NewLine + "Die Artikelregeln werden zum 01. Juli 2020 aus unicorn 2 entfernt!");
            }
            else
            {
                MessageBoxUnicornWithAlert.Show(true, "ACHTUNG" + Environment.NewLine + Environment.NewLine + "Die Artikelregeln sind bereits seit erscheinen der JTL-Wawi in Version 1.0 im September 2015" + Environment.NewLine + "in unicorn 2 obsolet geworden, da seitdem in JTL-Wawi eigene Shops für unicorn 2 angelegt werden." + Environment.NewLine + Environment.NewLine + "Bitte steuern Sie ihre Artikel ausschließlich (!) über die Shops in Ihrer angebundenen JTL-Wawi." + Environment.NewLine + Environment.NewLine + "Die Artikelregeln wurden zum 01. Juli 2020 aus unicorn 2 entfernt!" + Environment.NewLine + Environment.NewLine + "Über diese Änderung hat unicorn 4 Monate im Voraus bereits informiert.");
                return;
            }
            new FormArticleFilter(_shop).ShowDialog();
        }

        private void btnPreisanpassung_Click(object sender, EventArgs e)
        {
            // Same cutoff rule as the article filter: before it, the price adaption dialog opens
            // after the notice; after it, only the notice appears.
            if (DateTime.Now < DateTime.ParseExact("2020-06-30 23:59:59", "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture))
            {
                MessageBoxUnicornWithAlert.Show(true, "ACHTUNG" + Environment.NewLine + Environment.NewLine + "Die Preisanpassung ist bereits seit erscheinen der JTL-Wawi in Version 1.0 im September 2015" + Environment.NewLine + "in unicorn 2 obsolet geworden, da seitdem in JTL-Wawi eigene Shops für unicorn 2 angelegt werden." + Environment.NewLine + Environment.NewLine + "Bitte steuern Sie ihre Preise ausschließlich (!) über die Shops in Ihrer angebundenen JTL-Wawi." + Environment.NewLine + Environment.NewLine + "Die Preisanpassung wird zum 01. Juli 2020 aus unicorn 2 entfernt!");
            }
            else
            {
                MessageBoxUnicornWithAlert.Show(true, "ACHTUNG" + Environment.NewLine + Environment.NewLine + "Die Preisanpassung ist bereits seit erscheinen der JTL-Wawi in Version 1.0 im September 2015" + Environment.NewLine + "in unicorn 2 obsolet geworden, da seitdem in JTL-Wawi eigene Shops für unicorn 2 angelegt werden." + Environment.NewLine + Environment.NewLine + "Bitte steuern Sie ihre Preise ausschließlich (!) über die Shops in Ihrer angebundenen JTL-Wawi." + Environment.NewLine + Environment.NewLine + "Die Preisanpassung wurde zum 01. Juli 2020 aus unicorn 2 entfernt!" + Environment.NewLine + Environment.NewLine + "Über diese Änderung hat unicorn 4 Monate im Voraus bereits informiert.");
                return;
            }
            new FormPriceAdaption(_shop).ShowDialog();
        }

        private void btnTemplate_Click(object sender, EventArgs e)
        {
            // Opens the template dialog for the current shop and waits until it is closed.
            new FormTemplate(_shop).ShowDialog();
        }

        private void btnBenachrichtigungEMailSettings_Click(object sender, EventArgs e)
        {
            FormBenachrichtungsEinstellungen formBenachrichtungsEinstellungen = new FormBenachrichtungsEinstellungen(_shop);
            // The settings returned by the dialog are saved without checking how the dialog was
            // closed. The flag then records that the notification settings were opened.
            Common.Settings.ShopSettings shopSettings = formBenachrichtungsEinstellungen.ShowDialog<Common.Settings.ShopSettings>();
            Common.Settings.ShopSettings.Save(_shop.UnicornShop, shopSettings, "FormBenachrichtungsEinstellungen", true);
            emailClicked = true;
        }

        private void btnPaketverwaltung_Click(object sender, EventArgs e)
        {
            // The parcel dialog edits the shop's settings object, and the whole shop is saved
            // after the dialog closes, whatever result it returned.
            new FormParcel(_shop.Settings).ShowDialog();
            DataModel.SaveShop(_shop);
        }

        private void cheBenachrichtigungUseSms_CheckedChanged(object sender, EventArgs e)
        {
            // Asks for the gateway key only when the box becomes checked. Unchecking it leaves the
            // previously entered key stored.
            if (cheBenachrichtigungUseSms.Checked)
            {
                smstradeApiKey = MessageBoxUnicornWithInput.Show(true, "", "smstrade Gateway Key", LanguageModel.GetText("txtPleaseInsertSmsTradeApiKey"), false);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, not during
            // finalization. The base class is always called so the form releases its own
            // resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
