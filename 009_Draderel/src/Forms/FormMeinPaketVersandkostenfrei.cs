/*
 * Lets the user edit a per-country amount held in a string-to-double dictionary that the caller
 * passes in and keeps a reference to. The constructor builds the designer layout, swaps in a
 * country column and a limit column, and adds one row per dictionary entry. OK parses every row
 * into a new dictionary and, only if all rows succeed, clears and refills the caller's dictionary
 * in place before closing; Cancel closes without writing anything.
 */
using Draderel.Common.Logging;
using Draderel.Data;
using Draderel.Forms.Templates;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Draderel.Forms
{
    /// <summary>
    /// Form to edit the limits of MeinPaket's "shippingCostFree" field for each country
    /// </summary>
    public class FormMeinPaketVersandkostenfrei : FormPopupTemplate
    {
        /// <summary>
        /// The constructor replaces this initial instance with the caller's dictionary, so writes
        /// made in btnOk_Click reach the caller.
        /// </summary>
        private readonly Dictionary<string, double> _shippingCostFreeLimits = new Dictionary<string, double>();

        /// <summary>
        /// InitializeComponent must run first because it creates dgvFree, which InitializeDGV and
        /// FillDGV then use.
        /// </summary>
        public FormMeinPaketVersandkostenfrei(Dictionary<string, double> shippingCostFreeLimits)
        {
            _shippingCostFreeLimits = shippingCostFreeLimits;

            InitializeComponent();
            InitializeDGV();
            FillDGV();
        }

        /// <summary>
        /// Initialize the two-column datagridview
        /// </summary>
        private void InitializeDGV()
        {
            // Clearing the columns drops the designer's Column1 and Column2, so the grid ends with
            // only the two columns added below.
            dgvFree.Rows.Clear();
            dgvFree.Columns.Clear();

            dgvFree.Columns.Add(new DataGridViewComboBoxColumn()
            {
                Width = 200, HeaderText = LanguageModel.GetText("txtLand"),
            });
            dgvFree.Columns.Add(new DataGridViewTextBoxColumn()
            {
                Width = 170, HeaderText = LanguageModel.GetText("txtLimit"),
            });

            dgvFree.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
        }

        /// <summary>
        /// Filling the DataGridView with data
        /// </summary>
        private void FillDGV()
        {
            foreach (var textCountry in _shippingCostFreeLimits)
            {
                // Rows follow the dictionary's enumeration order, one per entry.
                dgvFree.Rows.Add(CreateRow(textCountry.Key, textCountry.Value));
            }

            ResizeColumns();
        }

        /// <summary>
        /// Create a new line in the DGV
        /// </summary>
        /// <param name="land"></param>
        /// <param name="kosten"></param>
        /// <returns></returns>
        private DataGridViewRow CreateRow(string land, double kosten)
        {
            // Cell order must match the columns: country first, limit second, because btnOk_Click
            // reads them by index 0 and 1.
            var row = new DataGridViewRow
            {
                Cells =
                {
                    new DataGridViewTextBoxCell {Value=land},
                    new DataGridViewTextBoxCell {Value=kosten }
                }
            };

            //first cell in column is combobox
            row.Cells[0].ReadOnly = true;

            return row;
        }

        /// <summary>
        /// Resizes the columns in the  DataGridView to the maximum width of the underlying text
        /// </summary>
        private void ResizeColumns()
        {
            dgvFree.AutoResizeColumns();
        }

        /// <summary>
        /// Close the form
        /// </summary>
        private void FormClose()
        {
            this.Close();
        }

        /// <summary>
        /// Closing here leaves the caller's dictionary exactly as it was passed in.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            FormClose();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Rows are collected separately first, so a row which fails below leaves the
            // caller's dictionary untouched.
            var limits = new Dictionary<string, double>();

            // AllowUserToAddRows is false, so there is no empty new-row placeholder; with it
            // enabled, that row's null cells would always land in the catch below.
            foreach (DataGridViewRow row in dgvFree.Rows)
            {
                try
                {
                    // This throws when a cell is empty (null Value), when a
                    // country appears twice (duplicate key), or when the text is not a number.
                    // Parsing uses the current culture, so under a German culture "49,90" becomes
                    // 49.9.
                    limits.Add(
                        row.Cells[0].Value.ToString(),
                        Convert.ToDouble(row.Cells[1].Value.ToString()));
                }
                catch (Exception exception)
                {
                    // Nothing is stored and the form stays open so the value can be corrected.
                    Log.Warning("ShippingCostFree value seems to be not legal.");
                    Log.Warning(exception);
                    MessageBox.Show(this, exception.Message);
                    return;
                }
            }

            // The caller's instance is refilled instead of replaced, so the caller sees the new
            // values; Clear also drops any key not present in the grid.
            _shippingCostFreeLimits.Clear();
            foreach (var limit in limits)
            {
                _shippingCostFreeLimits[limit.Key] = limit.Value;
            }

            FormClose();
        }

        /// <summary>
        /// Releases the designer's component container before the base form disposes itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Designer

        private System.ComponentModel.IContainer components = null;
        private DataGridView dgvFree;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        /// <summary>
        /// Both columns are removed by InitializeDGV during construction, so their headers are
        /// never shown; the localized headers appear instead.
        /// </summary>
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMeinPaketVersandkostenfrei));
            this.dgvFree = new DataGridView();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFree)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvFree
            // 
            this.dgvFree.AllowUserToAddRows = false;
            this.dgvFree.AllowUserToDeleteRows = false;
            this.dgvFree.AllowUserToResizeColumns = false;
            this.dgvFree.AllowUserToResizeRows = false;
            this.dgvFree.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.dgvFree.BorderStyle = BorderStyle.None;
            this.dgvFree.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFree.Columns.AddRange(new DataGridViewColumn[] {
            this.Column1,
            this.Column2});
            this.dgvFree.Location = new System.Drawing.Point(0, 0);
            this.dgvFree.Name = "dgvFree";
            this.dgvFree.RowHeadersVisible = false;
            this.dgvFree.Size = new System.Drawing.Size(367, 287);
            this.dgvFree.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(185, 327);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(280, 327);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // Column1
            // 
            this.Column1.HeaderText = "Land";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "Grenze";
            this.Column2.Name = "Column2";
            // 
            // FormMeinPaketVersandkostenfrei
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(367, 362);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.dgvFree);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.Name = "FormMeinPaketVersandkostenfrei";
            this.Text = "Versandkostenfrei - Grenzen";
            ((System.ComponentModel.ISupportInitialize)(this.dgvFree)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
