/*
 * Shows a popup grid of the shop's Wish warehouses, where the user turns each one on or off and
 * sets a minimum stock and a percentage, then stores these values in the shop's settings. On
 * construction the warehouse list is fetched from the Wish API, merged by Id with the values
 * already saved, and written into the grid as one row per warehouse. Edits to the stock and
 * percent columns are checked cell by cell and as a percent total, with each problem kept in the
 * cell's ErrorText. Saving is refused while any cell has error text; otherwise the grid values go
 * back into the settings, which are then persisted with the shop.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms.Templates;
using Draderel.Marketplace.Wish;
using Draderel.Marketplace.Wish.Models;
using Draderel.Utils;

namespace Draderel.Forms
{
    public class FormWishWarehouseSettings : FormPopupTemplate
    {
        private readonly Shop _shop;
        private readonly WishShopSettings _wishSettings;
        /// <summary>
        /// Built from _wishSettings in the constructor and used only by GetWarehouses to fetch the
        /// warehouse list.
        /// </summary>
        private readonly WishApiV3 _apiV3;

        /// <summary>
        /// The merged warehouse list behind the grid. SaveDgvSettings maps grid rows back to it
        /// through the Id held in column 0.
        /// </summary>
        private List<WishWarehouse> _warehouses;
        /// <summary>
        /// Set only when the API call succeeded. SaveDgvSettings checks it so a failed fetch cannot
        /// overwrite the stored list with an empty grid.
        /// </summary>
        private bool _warehousesLoaded;

        private IContainer components;
        private SimpleButton btnSave;
        private SimpleButton btnCancel;
        private DataGridView dgvWarehouses;
        private Label label1;
        private NumericUpDown nudWawiBeispiel;

        public FormWishWarehouseSettings(Shop shop)
        {
            // The steps must run in this order: InitializeComponent creates dgvWarehouses, and
            // InitializeDgv needs both the grid and the API client built in the second try block.
            _shop = shop;
            try
            {
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception e)
            {
                Log.Warning(e);
                // If the form cannot be built, the user is told and the whole application is asked
                // to exit, not just this form.
                ExceptionUtils.DoCatched(() => { MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize")); });
                Application.Exit();
            }

            try
            {
                _wishSettings = shop.Settings.To<WishShopSettings>();
                _apiV3 = new WishApiV3(_wishSettings);
            } catch (Exception e)
            {
                // A settings failure is only logged, and construction carries on to InitializeDgv.
                Log.Warning("Error loading settings for shop " + _shop.UnicornShop.Name + ":\r\n" + e.Message);
            }

            InitializeDgv();
        }

        private void InitializeDgv()
        {
            // The order in which columns are added fixes their indices: 0 Id (hidden), 1 active, 5
            // minimum stock, 6 percent, 7 example. AddRow, SaveDgvSettings, CalculateExamples and
            // the cell event handlers all rely on these indices.
            dgvWarehouses.Columns.Add(new DataGridViewTextBoxColumn
            {
                HeaderText = "ID",
                AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader,
                SortMode = DataGridViewColumnSortMode.NotSortable,
                ReadOnly=true,
                Visible = false
            }) ;
           dgvWarehouses.Columns.Add(new DataGridViewCheckBoxColumn
            {
                HeaderText = "Aktiv",
                AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader,
                SortMode = DataGridViewColumnSortMode.NotSortable
            });
            dgvWarehouses.Columns.Add(new DataGridViewTextBoxColumn
            {
                HeaderText = "Lagerhausname",
                AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader,
                SortMode = DataGridViewColumnSortMode.NotSortable,
                ReadOnly = true
            });
            dgvWarehouses.Columns.Add(new DataGridViewTextBoxColumn
            {
                HeaderText = "Länder",
                AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill,
                SortMode = DataGridViewColumnSortMode.NotSortable,
                ReadOnly = true
            });
            dgvWarehouses.Columns.Add(new DataGridViewCheckBoxColumn
            {
                HeaderText = "Express",
                AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader,
                SortMode = DataGridViewColumnSortMode.NotSortable,
                ReadOnly = true
            });
            dgvWarehouses.Columns.Add(new DataGridViewTextBoxColumn
            {
                HeaderText = "Mindestbestand",
                AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader,
                SortMode = DataGridViewColumnSortMode.NotSortable,
            });
            dgvWarehouses.Columns.Add(new DataGridViewTextBoxColumn
            {
                HeaderText = "% Wawi",
                AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader,
                SortMode = DataGridViewColumnSortMode.NotSortable,
            });
            dgvWarehouses.Columns.Add(new DataGridViewTextBoxColumn
            {
                HeaderText = "Beispiel",
                AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader,
                SortMode = DataGridViewColumnSortMode.NotSortable,
            });

            // Each row is added on its own, so an exception for one warehouse is swallowed and the
            // other rows are still shown.
            _warehouses = GetWarehouses();
            foreach (var wish in _warehouses)
            {
                try
                {
                    AddRow(wish);
                }
                catch (Exception)
                {
                }
            }
        }

        private void AddRow(WishWarehouse warehouse)
        {
            // Cells are added in the same order as the columns, so each value lands in the column
            // with the same index. The Tag strings are set, but the code here reads cells only by
            // index.
            DataGridViewRow row = new DataGridViewRow();
            var idCell = new DataGridViewTextBoxCell
            {
                Tag = "Id",
                  Value = warehouse.Id
            };
            row.Cells.Add(idCell);
            var aktivCell = new DataGridViewCheckBoxCell
            {
                Tag = "Aktiv",
                Value = warehouse.IsActive,
            };
            row.Cells.Add(aktivCell);

            var nameCell = new DataGridViewTextBoxCell
            {
                Tag = "Name",
                Value = warehouse.WarehouseName
            };
            row.Cells.Add(nameCell);

            var countryCell = new DataGridViewTextBoxCell
            {
                Tag = "Countries",
                Value = TextUtils.Implode(warehouse.DestinationCountries, ",")
            };
            row.Cells.Add(countryCell);

            var expressCell = new DataGridViewCheckBoxCell
            {
                Tag = "Express",
                Value = warehouse.Type.Equals(WishWarehouse.WishWarehouseType.EXTENDED)

            };
            row.Cells.Add(expressCell);

            var stockCell = new DataGridViewTextBoxCell
            {
                Tag = "MinWawi",
                Value = warehouse.MinWawiBestand
            };
            row.Cells.Add(stockCell);

            var percentCell = new DataGridViewTextBoxCell
            {
                Tag = "Percent",
                Value = warehouse.Percent
            };
            row.Cells.Add(percentCell);

            dgvWarehouses.Rows.Add(row);
        }

        private void InitializeLanguage()
        {
            btnSave.Text = LanguageModel.GetText("txtSave");
            btnCancel.Text = LanguageModel.GetText("txtCancel");
        }

        private List<WishWarehouse> GetWarehouses()
        {
            // When the call fails, an empty list is returned and _warehousesLoaded stays false.
            var list = _apiV3.ListWarehouses();
            // A non-zero code means the call failed. The grid then stays empty, and saving keeps
            // the stored warehouse list.
            if (list.code != 0)
            {
                Log.Warning($"FormWishWarehouseSettings.GetWarehouses failed root.code {list.code} root.message {list.message}", _shop);
                return new List<WishWarehouse>();
            }
            // The API supplies name, countries and type. For a warehouse whose Id matches a saved
            // entry, the saved MinWawiBestand, Percent and IsActive then replace the converted
            // values, so the user's earlier settings show up in the grid.
            var rootList = list.data.ConvertAll(x => x.ToWishWarehouse());
            _warehousesLoaded = true;
            foreach (var warehouse in rootList)
            {
                var config = _wishSettings.Warehouses.Find(x => x.Id == warehouse.Id);
                if (config != null)
                {
                    warehouse.MinWawiBestand = config.MinWawiBestand;
                    warehouse.Percent = config.Percent;
                    warehouse.IsActive = config.IsActive;
                }
            }
            return rootList;
        }

        private void SaveSettings()
        {
            // The grid values must be copied into _wishSettings before the settings are persisted.
            // Otherwise the old list would be saved.
            SaveDgvSettings();
            ShopSettings.Save(_shop.UnicornShop, _wishSettings, nameof(FormWishWarehouseSettings));
            DataModel.SaveShop(_shop);
            MessageBoxUnicorn.Show(true,"Die Warehouse - Einstellungen wurden gespeichert.");
        }

        private void SaveDgvSettings()
        {
            if (!_warehousesLoaded)
            {
                return;
            }
            var wish = new List<WishWarehouse>();
            for (int i = 0; i < dgvWarehouses.Rows.Count; i++)
            {
                DataGridViewRow row = dgvWarehouses.Rows[i];
                // The row is matched to its warehouse by the Id in hidden column 0. A row with no
                // match is left out of the new list.
                var item = _warehouses.FirstOrDefault(w => w.Id.Equals(row.Cells[0].Value));
                if (item != null)
                {
                    // Column 1 is read as a bool, and columns 5 and 6 are converted to int.
                    // btnSave_Click only gets this far when no cell has error text, which means
                    // edited number cells passed the digit check.
                    item.IsActive = (bool)row.Cells[1].Value;
                    item.MinWawiBestand = Convert.ToInt32(row.Cells[5].Value);
                    item.Percent = Convert.ToInt32(row.Cells[6].Value);
                    wish.Add(item);
                }
            }
            _warehouses = wish;
            // The stored list is replaced as a whole. A saved warehouse that the API no longer
            // returns is therefore dropped from the settings.
            _wishSettings.Warehouses = _warehouses;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Cell checks only set ErrorText and never block editing, so this check is the one
            // place where invalid input is stopped.
            if (DataGridHasErrors())
            {
                MessageBoxUnicorn.Show(true, "Bitte korrigieren Sie zuerst Ihre Eingabe!");
                return;
            }
            SaveSettings();
            Close();
        }

        private bool Over100Percent()
        {
            // Select sum of all Values
            int sum = 0;
            foreach (var row in dgvWarehouses.Rows.Cast<DataGridViewRow>())
            {
                // Rows whose percent is not a number count as 0. For example, 60 and 50 give 110,
                // which is over the limit, while 60 and 40 give exactly 100, which is allowed.
                sum += CellToInt(row.Cells[6].Value);
            }
            return sum > 100;
        }

        private static int CellToInt(object value)
        {
            int result;
            // Anything that is not an int string counts as 0, including null, "", "abc" and values
            // out of int range.
            return int.TryParse(Convert.ToString(value), out result) ? result : 0;
        }

        private bool DataGridHasErrors()
        {
            foreach (DataGridViewRow row in dgvWarehouses.Rows)
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    if (!string.IsNullOrEmpty(cell.ErrorText))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void CalculateExamples()
        {
            // Column 1 holds a bool on every row because AddRow fills it from IsActive. Columns 5
            // and 6 count as 0 when they do not hold a valid number.
            foreach (DataGridViewRow row in dgvWarehouses.Rows)
            {
                if ((bool)row.Cells[1].Value)
                {
                    int percent = CellToInt(row.Cells[6].Value);
                    int stock = CellToInt(row.Cells[5].Value);
                    // A row shows a share only when its minimum stock is at or below the example
                    // stock. With the default example stock of 100, percent 30 and minimum 50: 50
                    // <= 100, so floor(100 / 100 * 30) = 30. With an example stock of 250 the
                    // result is floor(2.5 * 30) = 75. If the minimum were 300, the row would show
                    // "0".
                    row.Cells[7].Value = stock <= nudWawiBeispiel.Value ? Math.Floor((nudWawiBeispiel.Value / 100) * percent).ToString(CultureInfo.InvariantCulture) : "0";
                }
                else
                {
                    row.Cells[7].Value = "0";
                }
            }
        }

        private void dgvWarehouses_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 5 || e.ColumnIndex == 6)
            {
                string value = dgvWarehouses.Rows[e.RowIndex].Cells[e.ColumnIndex].Value?.ToString();
                if (!string.IsNullOrEmpty(value))
                {
                    // IsDigitsOnly rejects signs, decimals and letters such as "-5" or "2,5".
                    // TryParse also rejects digit strings too large for int, such as
                    // "99999999999".
                    if (!TextUtils.IsDigitsOnly(value.Trim()) || !int.TryParse(value.Trim(), out _))
                    {
                        dgvWarehouses.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = "Muss eine Zahl sein!";
                    }
                    else
                    {
                        dgvWarehouses.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = null;
                        // The percent sum is checked after every edit of column 5 or 6. Its error
                        // is set on every row, so saving stays blocked until the total is fixed. A
                        // cell that does not hold a number keeps its own error.
                        if (Over100Percent())
                        {
                            // The error text on other rows is compared as a string literal, so the
                            // "Muss eine Zahl sein!" text here must match the text set above
                            // exactly.
                            foreach (DataGridViewRow row in dgvWarehouses.Rows)
                            {
                                if (row.Cells[6].ErrorText != "Muss eine Zahl sein!") row.Cells[6].ErrorText = "Summe muss unter 100% liegen!";
                            }
                        }
                        else
                        {
                            foreach (DataGridViewRow row in dgvWarehouses.Rows)
                            {
                                if (row.Cells[6].ErrorText != "Muss eine Zahl sein!") row.Cells[6].ErrorText = null;
                            }
                        }
                    }
                    // Examples are recomputed only when no cell has an error.
                    if (!DataGridHasErrors())
                    {
                        CalculateExamples();
                    }
                }
            }
        }

        /// <summary>
        /// Changing the example stock (0 to 10000, default 100) recomputes the example column
        /// straight away.
        /// </summary>
        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            CalculateExamples();
        }
        private void dgvWarehouses_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex -1 is the header row. Only changes to the active checkbox are handled here.
            if (e.ColumnIndex == 1 && e.RowIndex != -1)
            {
                if(!(bool)dgvWarehouses.Rows[e.RowIndex].Cells[e.ColumnIndex].Value)
                    MessageBoxUnicorn.Show(true, "Wenn Sie ein Warehouse deaktivieren, muss für eventuelle Promoted-Artikel in diesem Warehouse erst dieser Warehouse-Bestand abverkauft" +
                        " werden.Wish kann Promoted-Bestände nicht nach unten korrigieren. Für Nicht-Promoted-Artikel wird draderel versuchen, die Bestände aus dem Warehouse herauszunehmen." +
                        "");
                CalculateExamples();
            }
        }
        private void dgvWarehouses_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex == 1 && e.RowIndex != -1)
            {
                // A checkbox edit is only committed when its cell leaves edit mode. Ending the
                // edit on mouse up makes CellValueChanged fire, and the examples update, as soon
                // as the box is clicked.
                dgvWarehouses.EndEdit();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the controls and wires the grid, button and example-stock events.
        /// InitializeLanguage runs afterwards and replaces the button texts set here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormWishWarehouseSettings));
            this.btnSave = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.dgvWarehouses = new DataGridView();
            this.label1 = new Label();
            this.nudWawiBeispiel = new NumericUpDown();
            ((ISupportInitialize)(this.dgvWarehouses)).BeginInit();
            ((ISupportInitialize)(this.nudWawiBeispiel)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSave.Location = new Point(336, 283);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(75, 23);
            this.btnSave.TabIndex = 34;
            this.btnSave.Text = "Speichern";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.Location = new Point(417, 283);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 35;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // dgvWarehouses
            // 
            this.dgvWarehouses.AllowUserToAddRows = false;
            this.dgvWarehouses.AllowUserToDeleteRows = false;
            this.dgvWarehouses.AllowUserToResizeRows = false;
            this.dgvWarehouses.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvWarehouses.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvWarehouses.Location = new Point(12, 12);
            this.dgvWarehouses.Name = "dgvWarehouses";
            this.dgvWarehouses.RowHeadersVisible = false;
            this.dgvWarehouses.Size = new Size(480, 252);
            this.dgvWarehouses.TabIndex = 45;
            this.dgvWarehouses.CellEndEdit += new DataGridViewCellEventHandler(this.dgvWarehouses_CellEndEdit);
            this.dgvWarehouses.CellMouseUp += new DataGridViewCellMouseEventHandler(this.dgvWarehouses_CellMouseUp);
            this.dgvWarehouses.CellValueChanged += new DataGridViewCellEventHandler(this.dgvWarehouses_CellValueChanged);
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(14, 273);
            this.label1.Name = "label1";
            this.label1.Size = new Size(144, 13);
            this.label1.TabIndex = 46;
            this.label1.Text = "Lagerbestand Wawi Beispiel:";
            // 
            // nudWawiBeispiel
            // 
            this.nudWawiBeispiel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.nudWawiBeispiel.Location = new Point(164, 271);
            this.nudWawiBeispiel.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.nudWawiBeispiel.Name = "nudWawiBeispiel";
            this.nudWawiBeispiel.Size = new Size(72, 21);
            this.nudWawiBeispiel.TabIndex = 47;
            this.nudWawiBeispiel.TextAlign = HorizontalAlignment.Right;
            this.nudWawiBeispiel.ThousandsSeparator = true;
            this.nudWawiBeispiel.Value = new decimal(new int[] { 100, 0, 0, 0 });
            this.nudWawiBeispiel.ValueChanged += new EventHandler(this.numericUpDown1_ValueChanged);
            // 
            // FormWishWarehouseSettings
            // 
            this.Appearance.BackColor = SystemColors.Window;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(504, 331);
            this.Controls.Add(this.nudWawiBeispiel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dgvWarehouses);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.MinimumSize = new Size(520, 370);
            this.Name = "FormWishWarehouseSettings";
            this.Text = "Wish Warehouse Settings";
            this.TopMost = true;
            ((ISupportInitialize)(this.dgvWarehouses)).EndInit();
            ((ISupportInitialize)(this.nudWawiBeispiel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
