/*
 * Shows a popup for editing a stock grading table (pairs of an up-to value and a stock value) plus
 * an on/off switch, and writes the result back into the ApplicationSettings it was given. The
 * constructor builds and translates the controls, wires the checkbox to grey out or restore the
 * grid, and then calls LoadSettings, which stores the settings object and fills the grid sorted by
 * UpTo. While editing, EditingControlShowing attaches ValidateCell to filter keystrokes, and
 * CellValidating rejects non-numeric, too-large or duplicate up-to values. Save runs SafeSettings,
 * which rebuilds the step list from the grid, sorts it and persists it before the form closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms.Templates;
using Draderel.Properties;
using Draderel.Utils;

namespace Draderel.Forms
{
    using static Draderel.Data.DataModel;
    public class FormBestandsstaffelung : FormPopupTemplate
    {
        /// <summary>
        /// Set by LoadSettings and written back by SafeSettings, so LoadSettings must run before
        /// any save.
        /// </summary>
        private ApplicationSettings settings;

        /// <summary>
        /// Captured right after InitializeComponent, before any greying out, so re-enabling the
        /// grid can restore the designer colours.
        /// </summary>
        private readonly Color originalForeColor;

        private readonly Color originalColumHeadersDefaultCellStyleForeColor;

        private System.ComponentModel.IContainer components;

        private DevExpress.XtraEditors.PictureEdit picIcon;

        private Label txtWarning;

        private Label txtBestandsstaffelung;

        private Label txtInfo;

        private DevExpress.XtraEditors.CheckEdit cheActive;

        private DevExpress.XtraEditors.SimpleButton btnSafe;

        private DevExpress.XtraEditors.SimpleButton btnCancel;

        private DataGridView dgvGroups;

        private DataGridViewTextBoxColumn UpTo;

        private DataGridViewTextBoxColumn Stock;

        /// <summary>
        /// If building the controls throws, the error is logged, a message is shown and the
        /// application is asked to exit, but the rest of the constructor still runs.
        /// </summary>
        public FormBestandsstaffelung(ApplicationSettings settings)
        {
            try
            {
                this.InitializeComponent();
                this.InitializeLanguage();
            }
            catch (Exception exception)
            {
                Log.Warning(exception);
                ExceptionUtils.DoCatched(() => MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize")));
                System.Windows.Forms.Application.Exit();
            }

            this.originalForeColor = this.dgvGroups.ForeColor;
            this.originalColumHeadersDefaultCellStyleForeColor = this.dgvGroups.ColumnHeadersDefaultCellStyle.ForeColor;
            // Subscribed before LoadSettings, so setting Checked there triggers this handler when
            // the value changes.
            this.cheActive.CheckedChanged += delegate(object sender, EventArgs args)
            {
                this.dgvGroups.Enabled = this.cheActive.Checked;
                if (!this.cheActive.Checked)
                {
                    this.dgvGroups.ForeColor = Color.Gray;
                    this.dgvGroups.ColumnHeadersDefaultCellStyle.ForeColor = Color.Gray;
                    // Header visual styles are switched off while greyed, so the grey header fore
                    // colour is actually used.
                    this.dgvGroups.EnableHeadersVisualStyles = false;
                }
                else
                {
                    this.dgvGroups.ForeColor = this.originalForeColor;
                    this.dgvGroups.ColumnHeadersDefaultCellStyle.ForeColor = this.originalColumHeadersDefaultCellStyleForeColor;
                    this.dgvGroups.EnableHeadersVisualStyles = true;
                }
            };
            this.LoadSettings(settings);
        }

        private void InitializeLanguage()
        {
            Text = LanguageModel.GetText("txtStockGroups");
            this.btnSafe.Text = LanguageModel.GetText("txtSave");
            this.btnCancel.Text = LanguageModel.GetText("txtCancel");
            this.txtBestandsstaffelung.Text = LanguageModel.GetText("txtStockGroups");
            this.txtWarning.Text = LanguageModel.GetText("txtBestandsstaffelungWarning");
            this.txtInfo.Text = LanguageModel.GetText("txtBestandsstaffelungInfo");
            this.cheActive.Text = LanguageModel.GetText("txtBestandsstaffelungActive");
        }

        private void dgvGroups_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // The grid reuses its editing control, so the handler is removed first to keep it from
            // being attached once per edit.
            e.Control.KeyPress -= ValidateCell;
            if (e.Control is TextBox textBox)
            {
                textBox.KeyPress += ValidateCell;
            }
        }

        /// <summary>
        /// Only filters keystrokes; the final value is checked again in dgvGroups_CellValidating.
        /// </summary>
        private void ValidateCell(object sender, KeyPressEventArgs e)
        {
            if (!(sender is TextBox textBox))
            {
                return;
            }

            try
            {
                string text = textBox.Text;
                if (!TextUtils.HasContent(text))
                {
                    // An empty cell is treated as 1 so Convert.ToInt64 has a value to parse.
                    text = "1";
                }

                long big1 = Convert.ToInt64(text);
                // Non-digit printable keys are rejected and control keys such as Backspace pass. A
                // digit is rejected when the current value plus that digit is not above zero or
                // exceeds 999999999999999999; for text "0" and key '0', 0 + 0 = 0, so the key is
                // dropped.
                if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) || char.IsDigit(e.KeyChar) && (big1 + Convert.ToInt64(e.KeyChar.ToString()) <= 0L
                        || big1 + Convert.ToInt64(e.KeyChar.ToString()) > 999999999999999999L))
                {
                    e.Handled = true;
                }
            }
            catch
            {
                // Text that cannot be parsed as a long blocks every key.
                e.Handled = true;
            }
        }

        private void dgvGroups_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            long num = 0;
            // An empty or non-numeric entry fails TryParse, and cancelling keeps the user in the
            // cell without a message.
            if (!long.TryParse(e.FormattedValue.ToString(), out num))
            {
                e.Cancel = true;
                return;
            }

            if (num > 999999999999999999L)
            {
                e.Cancel = true;
                MessageBoxUnicorn.Show(forceModal: true, LanguageModel.GetText("txtValueMustBeSmallerInt64Max"));
                return;
            }

            // Only the up-to column must be unique; stock values may repeat.
            if (e.ColumnIndex == 0)
            {
                foreach (DataGridViewRow row in dgvGroups.Rows)
                {
                    try
                    {
                        // The row being edited is skipped so a value is not compared with itself.
                        if (row.Cells[0].RowIndex != e.RowIndex)
                        {
                            string text = row.Cells[0].Value.ToString();
                            if (TextUtils.HasContent(text) && Convert.ToInt64(text) == num)
                            {
                                e.Cancel = true;
                                MessageBoxUnicorn.Show(forceModal: true, LanguageModel.GetText("txtStockGroupMustBeUnique"));
                                break;
                            }
                        }
                    }
                    catch (Exception value)
                    {
                        // A row whose up-to cell cannot be read or converted is logged and left
                        // out of the comparison.
                        Log.Warning(value);
                    }
                }
            }
        }

        private void LoadSettings(ApplicationSettings applicationSettings)
        {
            settings = applicationSettings;
            cheActive.Checked = applicationSettings.BestandsstaffelungActive;
            // The styling is also applied here because the handler does not fire when Checked
            // already has the loaded value.
            if (!applicationSettings.BestandsstaffelungActive)
            {
                dgvGroups.Enabled = false;
                dgvGroups.ForeColor = Color.Gray;
                dgvGroups.ColumnHeadersDefaultCellStyle.ForeColor = Color.Gray;
                dgvGroups.EnableHeadersVisualStyles = false;
            }
            else
            {
                dgvGroups.Enabled = true;
                dgvGroups.ForeColor = originalForeColor;
                dgvGroups.ColumnHeadersDefaultCellStyle.ForeColor = originalColumHeadersDefaultCellStyleForeColor;
                dgvGroups.EnableHeadersVisualStyles = true;
            }

            List<BestandsstaffelungStep> bestandsstaffelungSteps = applicationSettings.BestandsstaffelungSteps;
            // With no steps stored, the grid keeps whatever rows it already has.
            if (bestandsstaffelungSteps.Count <= 0)
            {
                return;
            }

            // Sorts the list held by the settings object in place, so the grid shows rows in
            // ascending UpTo order.
            bestandsstaffelungSteps.Sort((BestandsstaffelungStep x, BestandsstaffelungStep y) => x.UpTo.CompareTo(y.UpTo));
            dgvGroups.Rows.Clear();
            foreach (BestandsstaffelungStep item in bestandsstaffelungSteps)
            {
                // Cells are added in the same order as the UpTo and Stock columns.
                DataGridViewRow dataGridViewRow = new DataGridViewRow();
                dataGridViewRow.Cells.Add(new DataGridViewTextBoxCell
                {
                    Value = item.UpTo
                });
                dataGridViewRow.Cells.Add(new DataGridViewTextBoxCell
                {
                    Value = item.Stock
                });
                dgvGroups.Rows.Add(dataGridViewRow);
            }
        }

        /// <summary>
        /// Only rows with content in both cells become steps; the list is sorted by UpTo, replaces
        /// the stored steps and is saved through UnicornModel.Save.
        /// </summary>
        private void SafeSettings()
        {
            settings.BestandsstaffelungActive = cheActive.Checked;
            List<BestandsstaffelungStep> list = new List<BestandsstaffelungStep>();
            foreach (DataGridViewRow row in dgvGroups.Rows)
            {
                if (TextUtils.HasContent(row.Cells[0].Value.ToString()) && TextUtils.HasContent(row.Cells[1].Value.ToString()))
                {
                    long upTo = Convert.ToInt64(row.Cells[0].Value.ToString());
                    long stock = Convert.ToInt64(row.Cells[1].Value.ToString());
                    list.Add(new BestandsstaffelungStep
                    {
                        UpTo = upTo,
                        Stock = stock
                    });
                }
            }

            list.Sort((BestandsstaffelungStep x, BestandsstaffelungStep y) => x.UpTo.CompareTo(y.UpTo));
            settings.BestandsstaffelungSteps = list;
            UnicornModel.Save(settings);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnSafe_Click(object sender, EventArgs e)
        {
            this.SafeSettings();
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid forbids adding and deleting rows, so the row count comes only from
        /// LoadSettings.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBestandsstaffelung));
            this.picIcon = new DevExpress.XtraEditors.PictureEdit();
            this.txtWarning = new Label();
            this.txtBestandsstaffelung = new Label();
            this.txtInfo = new Label();
            this.cheActive = new DevExpress.XtraEditors.CheckEdit();
            this.btnSafe = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.dgvGroups = new DataGridView();
            this.UpTo = new DataGridViewTextBoxColumn();
            this.Stock = new DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)this.picIcon.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.cheActive.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.dgvGroups).BeginInit();
            this.SuspendLayout();
            // 
            // picIcon
            // 
            this.picIcon.EditValue = Resources.bestandsstaffelung;
            this.picIcon.Location = new Point(12, 43);
            this.picIcon.Name = "picIcon";
            this.picIcon.Properties.Appearance.BackColor = Color.Transparent;
            this.picIcon.Properties.Appearance.Options.UseBackColor = true;
            this.picIcon.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picIcon.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picIcon.Size = new Size(125, 124);
            this.picIcon.TabIndex = 0;
            // 
            // txtWarning
            // 
            this.txtWarning.AutoSize = true;
            this.txtWarning.Location = new Point(153, 64);
            this.txtWarning.Name = "txtWarning";
            this.txtWarning.Size = new Size(271, 91);
            this.txtWarning.TabIndex = 4;
            this.txtWarning.Text = resources.GetString("txtWarning.Text");
            // 
            // txtBestandsstaffelung
            // 
            this.txtBestandsstaffelung.AutoSize = true;
            this.txtBestandsstaffelung.Font = new Font("Tahoma", 12F, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, (byte)0);
            this.txtBestandsstaffelung.ForeColor = Color.FromArgb(255, 128, 0);
            this.txtBestandsstaffelung.Location = new Point(152, 25);
            this.txtBestandsstaffelung.Name = "txtBestandsstaffelung";
            this.txtBestandsstaffelung.Size = new Size(165, 19);
            this.txtBestandsstaffelung.TabIndex = 3;
            this.txtBestandsstaffelung.Text = "Bestandsstaffelung";
            // 
            // txtInfo
            // 
            this.txtInfo.AutoSize = true;
            this.txtInfo.Location = new Point(12, 180);
            this.txtInfo.Name = "txtInfo";
            this.txtInfo.Size = new Size(418, 65);
            this.txtInfo.TabIndex = 5;
            this.txtInfo.Text = resources.GetString("txtInfo.Text");
            // 
            // cheActive
            // 
            this.cheActive.Location = new Point(15, 260);
            this.cheActive.Name = "cheActive";
            this.cheActive.Properties.Caption = "Bestandsstaffelung aktivieren";
            this.cheActive.Size = new Size(415, 19);
            this.cheActive.TabIndex = 6;
            // 
            // btnSafe
            // 
            this.btnSafe.Location = new Point(296, 546);
            this.btnSafe.Name = "btnSafe";
            this.btnSafe.Size = new Size(75, 23);
            this.btnSafe.TabIndex = 8;
            this.btnSafe.Text = "Speichern";
            this.btnSafe.Click += new EventHandler(this.btnSafe_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(377, 546);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // dgvGroups
            // 
            this.dgvGroups.AllowUserToAddRows = false;
            this.dgvGroups.AllowUserToDeleteRows = false;
            this.dgvGroups.AllowUserToResizeColumns = false;
            this.dgvGroups.AllowUserToResizeRows = false;
            this.dgvGroups.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvGroups.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvGroups.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvGroups.Columns.AddRange(new DataGridViewColumn[] { this.UpTo, this.Stock });
            this.dgvGroups.Location = new Point(12, 285);
            this.dgvGroups.Name = "dgvGroups";
            this.dgvGroups.RowHeadersVisible = false;
            this.dgvGroups.ScrollBars = ScrollBars.Vertical;
            this.dgvGroups.Size = new Size(440, 255);
            this.dgvGroups.TabIndex = 10;
            this.dgvGroups.CellValidating += new DataGridViewCellValidatingEventHandler(this.dgvGroups_CellValidating);
            this.dgvGroups.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dgvGroups_EditingControlShowing);
            // 
            // UpTo
            // 
            this.UpTo.HeaderText = "Bestand real [bis zu]";
            this.UpTo.Name = "UpTo";
            // 
            // Stock
            // 
            this.Stock.HeaderText = "Bestand an Marktplatz senden";
            this.Stock.Name = "Stock";
            // 
            // FormBestandsstaffelung
            // 
            this.Appearance.BackColor = SystemColors.Window;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(464, 581);
            this.Controls.Add(this.dgvGroups);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSafe);
            this.Controls.Add(this.cheActive);
            this.Controls.Add(this.txtInfo);
            this.Controls.Add(this.txtWarning);
            this.Controls.Add(this.txtBestandsstaffelung);
            this.Controls.Add(this.picIcon);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.Name = "FormBestandsstaffelung";
            this.Text = "Bestandsstaffelung";
            ((System.ComponentModel.ISupportInitialize)this.picIcon.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.cheActive.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.dgvGroups).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
