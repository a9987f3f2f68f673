/*
 * Lets the user choose which attribute titles from the connected Wawi database go into the check24
 * feed, and whether Wawi may create invoices for this shop. The constructor loads the attribute
 * titles once and fills the combo box. LoadSettings then shows the saved attributes in the grid,
 * sets the checkbox and only after that starts listening for checkbox changes. The grid's add and
 * delete actions both ask for confirmation first. SaveSettings writes the grid and the checkbox
 * back into the settings object that LoadSettings set, so LoadSettings must run before it.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Draderel.Common.Database;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Wawi.JTL.NewTable;

#endregion

namespace Draderel.Controls.MarketSettings
{
    internal partial class Check24SettingsPanel : MarketSpecificSettingsPanel
    {
        #region Fields

        /// <summary>
        /// Stays null until LoadSettings runs; SaveSettings and the checkbox handler both work on
        /// this same instance.
        /// </summary>
        private Check24ShopSettings _settings;
        private readonly Data.Shop _shop;
        /// <summary>
        /// Null means not yet fetched or the last fetch failed; otherwise it holds the distinct,
        /// non-blank attribute titles.
        /// </summary>
        private List<string> _attribute;
        /// <summary>
        /// Static, so every panel instance shares it; each constructor overwrites it with the same
        /// translated text, which becomes the caption of each delete button cell.
        /// </summary>
        private static string _remove;

        #endregion

        public override Marketplaces Market { get; } = Marketplaces.Check24;

        #region Constructor

        internal Check24SettingsPanel(Data.Shop shop)
        {
            _shop = shop;
            try
            {
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                // The message box is shown inside DoCatched, so a failure while showing it does
                // not escape the catch block; the fetch below still runs after Application.Exit is
                // called.
                ExceptionUtils.DoCatched(() =>
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
                });
                Application.Exit();
            }
            FetchAttribute();
            FillCbxAttribute();
        }

        private void InitializeLanguage()
        {
            _remove = LanguageModel.GetText("txtDelete");
        }

        #endregion

        #region Methods

        public override void LoadSettings(ShopSettings settings)
        {
            _settings = settings.To<Check24ShopSettings>();
            // Does nothing if the constructor's fetch succeeded, and tries again if that fetch
            // failed.
            FetchAttribute();
            foreach (string attribut in _settings.CustomAttributes)
            {
                // Saved attributes missing from the fetched list are not shown, so the next save
                // drops them. For example, saved {A,B} and fetched {A,C} shows A and saves [A]. If
                // the fetch failed, every saved attribute is kept.
                if (_attribute == null || _attribute.Contains(attribut))
                {
                    AddCustomAttributToDgv(attribut);
                }
            }

            cheDisallowWawiInvoiceCreation.Checked = _settings.DisallowWawiInvoiceCreation;
            // Subscribed after Checked is set, so loading the saved value does not open the Wawi
            // prompt.
            cheDisallowWawiInvoiceCreation.CheckedChanged += CheDisallowWawiInvoiceCreationOnCheckedChanged;
        }

        private void CheDisallowWawiInvoiceCreationOnCheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The prompt appears only when ShopInsteadOfTrigger is positive; that value is
                // passed as the Wawi shop whose existing orders get the invoice lock set or
                // cleared.
                if (_settings != null && _settings.ShopInsteadOfTrigger > 0)
                    if (MessageBoxUnicornWithButtons.Show(true, "Ja", "Nein", "Auf Wawi anwenden",
                            "Soll bei in Wawi bereits abgeholten Bestellungen für diesen Shop die Rechnungserzeugng rückwirkend " + (cheDisallowWawiInvoiceCreation.Checked ? "gesperrt" : "entsperrt") + " werden?") == DialogResult.OK)
                    {
                        DatabaseConnector.DoWithWawi(_shop.UnicornShop, wawi =>
                        {
                            TAuftrag.SetRechnungsSperreForSpecificWawiShop(wawi, _settings.ShopInsteadOfTrigger,
                                cheDisallowWawiInvoiceCreation.Checked);
                        });
                    }
            }
            catch (Exception ex)
            {
                // Errors are only logged; the checkbox keeps its new state and is still saved by
                // SaveSettings.
                Log.Warning(ex);
            }
        }

        public override void SaveSettings()
        {
            // The grid's row order becomes the order of the saved list.
            _settings.CustomAttributes = GetAttributFromDgv().ToList();
            _settings.DisallowWawiInvoiceCreation = cheDisallowWawiInvoiceCreation.Checked;
        }

        private void FillCbxAttribute()
        {
            FetchAttribute();
            // If the fetch failed, the combo box stays empty, so no attribute can be added.
            foreach (string item in _attribute ?? new List<string>())
            {
                cbxAttribute.Items.Add(item);
            }
        }

        private void FetchAttribute()
        {
            // The list is fetched once per panel and reused by the constructor and LoadSettings.
            // If the fetch fails, the list is reset to null and fetched again on the next call.
            if (_attribute != null)
            {
                return;
            }

            _attribute = new List<string>();
            try
            {
                List<Sprache> sprachen = new List<Sprache>();
                // Titles are read for the Wawi fallback language and for German, and the result is
                // keyed by language.
                Dictionary<Sprache, List<string>> attribute = new Dictionary<Sprache, List<string>>();
                DatabaseConnector.DoWithWawi(_shop.UnicornShop, wawi =>
                {
                    sprachen.Add(Sprache.WawiFallback);
                    sprachen.Add(TSpracheUsed.GetByIso(wawi, Sprache.Deutsch));
                    attribute = TAttributSprache.GetSprachenTitels(wawi, sprachen);
                });
                foreach (KeyValuePair<Sprache, List<string>> pair in attribute)
                {
                    try
                    {
                        foreach (string item in pair.Value)
                        {
                            try
                            {
                                // Merges the languages into one list, skipping blanks and
                                // duplicates and keeping first-seen order. For example, fallback
                                // ["Farbe","Größe"] plus German ["Farbe",""] gives
                                // ["Farbe","Größe"].
                                if (item.HasContent() && !_attribute.Contains(item))
                                {
                                    _attribute.Add(item);
                                }
                            }
                            catch (Exception ex)
                            {
                                // A bad title or language entry is skipped and logged; only an
                                // outer failure discards the whole list.
                                Log.Warning(ex);
                            }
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
                // Resetting to null lets the next FetchAttribute call try again instead of keeping
                // a partial list.
                _attribute = null;
            }
        }

        private void AddCustomAttributToDgv(string customAttribut)
        {
            // Adding an attribute already in the grid does nothing.
            if (GetAttributFromDgv().ToList().Contains(customAttribut))
            {
                return;
            }

            DataGridViewRow row = new DataGridViewRow();
            DataGridViewTextBoxCell textBox = new DataGridViewTextBoxCell
            {
                Value = customAttribut
            };
            row.Cells.Add(textBox);
            DataGridViewButtonCell btnDelete = new DataGridViewButtonCell
            {
                Value = _remove
            };
            row.Cells.Add(btnDelete);
            dgvCustomAttribute.Rows.Add(row);
        }

        private IEnumerable<string> GetAttributFromDgv()
        {
            int index = -1;
            if (dgvCustomAttribute.Columns.Contains("CustomAttribut")
                && dgvCustomAttribute.Columns["CustomAttribut"] != null)
            {
                // The column's display position is used as the cell index in each row.
                index = dgvCustomAttribute.Columns["CustomAttribut"].DisplayIndex;
            }
            if (index == -1)
            {
                yield break;
            }

            foreach (DataGridViewRow gridViewRow in dgvCustomAttribute.Rows)
            {
                string content = gridViewRow.Cells[index].Value.ToString();
                if (content.HasContent())
                {
                    yield return content;
                }
            }
        }

        private void dgvCustomAttribute_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Ignores the header row (RowIndex −1) and clicks outside the button column.
            if (!(((DataGridView)sender).Columns[e.ColumnIndex] is DataGridViewButtonColumn)
                || e.RowIndex < 0)
            {
                return;
            }

            int index = -1;
            if (dgvCustomAttribute.Columns.Contains("CustomAttribut")
                && dgvCustomAttribute.Columns["CustomAttribut"] != null)
            {
                index = dgvCustomAttribute.Columns["CustomAttribut"].DisplayIndex;
            }
            if (index == -1)
            {
                return;
            }
            try
            {
                string content = dgvCustomAttribute.Rows[e.RowIndex].Cells[index].Value.ToString();
                if (content.HasContent())
                {
                    if (MessageBoxUnicornWithButtons.Show(true, "Entfernen", "Abbrechen", content + " entfernen", $"Möchten Sie das Attribut\r\n{content}\r\nnicht mehr an check24 im Feed übermitteln?\r\n\r\nBitte beachten Sie, dass dann der komplette Feed\r\ngelöscht und neu angelegt werden muss.\r\nDies kann u.U. bis zu 72h dauern.") == DialogResult.OK)
                    {
                        // Only the grid changes here; the settings change only when SaveSettings
                        // runs.
                        dgvCustomAttribute.Rows.Remove(dgvCustomAttribute.Rows[e.RowIndex]);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        private void btnAddSelftHersteller_Click(object sender, EventArgs e)
        {
            string selectedItem = cbxAttribute.SelectedItem?.ToString();
            // Nothing happens when no item is selected.
            if (selectedItem.IsNullOrEmpty())
            {
                return;
            }

            if (MessageBoxUnicornWithButtons.Show(true, "Hinzufügen", "Abbrechen", selectedItem + " hinzufügen", $"Möchten Sie das Attribut\r\n{selectedItem}\r\nan check24 im Feed übermitteln?\r\n\r\nBitte beachten Sie, dass dann der komplette Feed\r\ngelöscht und neu angelegt werden muss.\r\nDies kann u.U. bis zu 72h dauern.") == DialogResult.OK)
            {
                // If the attribute is already listed, the confirmed add has no effect.
                AddCustomAttributToDgv(selectedItem);
            }
        }

        #endregion
    }
}
