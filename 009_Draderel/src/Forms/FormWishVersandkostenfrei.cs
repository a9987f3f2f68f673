/*
 * Lets the user edit free-shipping limits per country, read from and written back into a
 * dictionary whose keys are a prefix plus a two-letter ISO country code. The prefix is "STA_" when
 * no warehouse name is given, and otherwise the warehouse name plus an underscore. The constructor
 * builds the grid and fills it from the keys with the matching prefix. CellEndEdit normalizes and
 * clamps each edited limit. OK parses every row back into the dictionary and closes, while Cancel
 * closes without writing anything.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Data;
using Draderel.Forms.Templates;
using Draderel.Utils;

namespace Draderel.Forms
{
    public partial class FormWishVersandkostenfrei : FormPopupTemplate
    {

        /// <summary>
        /// The constructor replaces this with the caller's dictionary, so OK writes straight into
        /// the caller's instance.
        /// </summary>
        private readonly Dictionary<string, double> _shippingCostFreeLimits = new Dictionary<string, double>();
        private string _warehouseName;

        #region Konstruktor

        public FormWishVersandkostenfrei(Dictionary<string, double> shippingCostFreeLimits, string warehouseName = "")
        {
            _warehouseName = warehouseName;
            _shippingCostFreeLimits = shippingCostFreeLimits;
            InitializeComponent();
            // Must run after InitializeComponent, because it discards the designer's columns and
            // adds its own two.
            InitializeDgv();
            FillDgv();
        }

        #endregion

       
        private void InitializeDgv()
        {
            // Zeilen löschen
            dgvFree.Rows.Clear();
            // Spalten komplett löschen
            dgvFree.Columns.Clear();
            // Spalten hinzufügen
            var land = new DataGridViewComboBoxColumn();
            land.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            land.HeaderText = LanguageModel.GetText("txtLand");
            dgvFree.Columns.Add(land);
            var grenze = new DataGridViewTextBoxColumn();
            grenze.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            grenze.HeaderText = LanguageModel.GetText("txtLimit");
            dgvFree.Columns.Add(grenze);
            dgvFree.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
        }

        private void FillDgv()
        {
            if (String.IsNullOrEmpty(_warehouseName))
            {
                foreach (var s in _shippingCostFreeLimits.Where(s => s.Key.StartsWith("STA_")))
                {
                    // The key "STA_DE" has length 6, so index is 2 and Substring(4, 2) yields
                    // "DE".
                    var index = s.Key.Length - 4;
                    var title = s.Key.Substring( 4, index);
                    var countryName = Land.GetLandFromIso(title);
                    dgvFree.Rows.Add( CreateRow( countryName.Deutsch, s.Value));
                }
            }
            else
            {
                // For warehouse "Lager1", index is 7, so the key "Lager1_AT" yields "AT".
                var index = _warehouseName.Length + 1;
                foreach (var s in _shippingCostFreeLimits.Where(s => s.Key.StartsWith(_warehouseName + "_")))
                {
                    var title = s.Key.Substring(index, s.Key.Length - index);
                    var countryName = Land.GetLandFromIso(title);
                    dgvFree.Rows.Add(CreateRow(countryName.Deutsch, s.Value));
                }
            }
            // Spalten anpassen
            ResizeColumns();
        }

        /// <summary>
        /// Builds one row with the country name in a read-only first cell and the limit, as a
        /// double, in the second cell.
        /// </summary>
        private DataGridViewRow CreateRow(string land, double kosten)
        {
            var reihe = new DataGridViewRow
                {
                    Cells =
                        {
                            new DataGridViewTextBoxCell {Value = land},
                            new DataGridViewTextBoxCell {Value = kosten}
                        }
                };
            reihe.Cells[0].ReadOnly = true;
            return reihe;
        }


        private void ResizeColumns()
        {
            dgvFree.AutoResizeColumns();
        }

        private void FormClose()
        {
            Close();
        }


        #region Buttons

        private void btnCancel_Click(object sender, EventArgs e)
        {
            FormClose();
        }


        private void btnOk_Click(object sender, EventArgs e)
        {
            //Speichere die Daten
            foreach (DataGridViewRow row in dgvFree.Rows)
            {
                try
                {
                    // Rebuilds the same prefix that FillDgv filtered on, so edited values land on
                    // the keys they were read from.
                    var index = String.IsNullOrEmpty(_warehouseName) ? "STA_" : _warehouseName + "_";
                    // Maps the German display name back to a country to rebuild the key. A null
                    // cell value makes ToString throw, which the catch logs before moving on to
                    // the next row.
                    var nation = Land.GetLand(row.Cells[0].Value.ToString());
                    double kosten;
                    // Commas become dots and parsing uses the invariant culture, so "12,5" and
                    // "12.5" both store 12.5. A value that fails to parse leaves the existing
                    // entry unchanged.
                    if (double.TryParse(row.Cells[1].Value.ToString().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out kosten))
                        _shippingCostFreeLimits[index +nation.Iso2] = kosten;
                }
                catch (Exception ex)
                {
                    Log.Warning("ShippingCostFree value seems to be not legal.");
                    Log.Warning(ex);
                }

            }
            FormClose();
        }

        #endregion

        private void dgvFree_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            ValidateShippingPrice(e.RowIndex);
        }

        /// <summary>
        /// Always checks the limit column of the edited row, whichever cell ended editing.
        /// </summary>
        private void ValidateShippingPrice(int rowIndex)
        {
            var price = dgvFree.Rows[rowIndex].Cells[1].Value.ToString().Replace( ',', '.');
            // Pads the value to decimal form before it is checked, so "12" becomes "12.00" and
            // "5," becomes "5.00".
            if (!price.Contains('.'))
            {
                price += ".00";
            }
            else if (price.EndsWith("."))
            {
                price += "00";
            }
            double priceParsed;
            // Both checks must pass. If either fails, a message is shown and the cell is reset to
            // "0.00".
            if (TextUtils.IsDigitsOnlyWithSeparator(price.Trim(), '.') && 
                double.TryParse(price, NumberStyles.Float, CultureInfo.InvariantCulture, out priceParsed))
            {
                if (priceParsed < 0)
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtShippingCostsBetween0And200"));
                    dgvFree.Rows[rowIndex].Cells[1].Value = "0.00";
                }
                else if (priceParsed >= 200)
                {
                    // Limits must stay below 200, so an entry of "250,5" parses to 250.5 and is
                    // clamped to "199.99".
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtShippingCostsBetween0And200"));
                    dgvFree.Rows[rowIndex].Cells[1].Value = "199.99";
                }
            }
            else
            {
                // Ungültiger Input:
                MessageBoxUnicorn.Show("Bitte geben Sie einen gültigen Wert ein.");
                dgvFree.Rows[rowIndex].Cells[1].Value = "0.00";
            }
        }
    }
}
