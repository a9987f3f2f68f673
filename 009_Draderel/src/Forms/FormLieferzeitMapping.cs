/*
 * Lets the user map each delivery-time value found in the shops' Wawi to a minimum delivery time
 * from 1 to 100, and set whether and at what stock level delivery times are increased. The
 * constructor builds and localizes the controls, then LoadSettings merges the Wawi values with the
 * saved mapping, and FillDgv turns that dictionary into one grid row per key. On accept, Save
 * rebuilds the dictionary from the grid and stores the settings. If the grid's CellValidating
 * handler saw a mapping value change, Save then reschedules the articles of every shop behind a
 * wait form. Cancel just closes.
 */
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Forms.Templates;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraSplashScreen;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using Draderel.Common.Interface;
using System.Diagnostics.CodeAnalysis;

namespace Draderel.Forms
{
    public class FormLieferzeitMapping : FormPopupTemplate
    {
        private ApplicationSettings settings;

        /// <summary>
        /// Set only by the validating handler when a mapping cell gets a different number; it is
        /// never reset, since the form closes right after Save.
        /// </summary>
        private bool hasChanged;

        private IContainer components;
        private DataGridView dgvLieferzeitMapping;
        private SimpleButton btnAccept;
        private SimpleButton btnCancel;
        private DataGridViewTextBoxColumn colLieferzeitWawi;
        private DataGridViewComboBoxColumn colMapping;
        private GroupControl grpLieferzeitAdd;
        private CheckEdit cheEnableLowStock;
        private Label label1;
        private TextEdit txeLowStock;
        private SplashScreenManager splashScreenManager1;

        /// <summary>
        /// Initializes a new instance of the <see cref="FormLieferzeitMapping"/> class.
        /// </summary>
        public FormLieferzeitMapping()
        {
            lieferzeitMapping = new Dictionary<string, long>();
            try
            {
                this.InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception e)
            {
                Log.Warning(e);
                ExceptionUtils.DoCatched(() => MessageBoxUnicorn.Show(Data.LanguageModel.GetText("txtProblemOnFormInitialize")));
                ExceptionUtils.DoCatched(this.Close);
            }
            LoadSettings();
            FillDgv();
        }

        /// <summary>
        /// Key is a delivery-time text from the Wawi, value is the chosen minimum. LoadSettings
        /// fills it, FillDgv reads it, and Save rebuilds it from the grid.
        /// </summary>
        private Dictionary<string, long> lieferzeitMapping;

        private void InitializeLanguage()
        {
            btnCancel.Text = Data.LanguageModel.GetText("txtCancel");
            btnAccept.Text = Data.LanguageModel.GetText("txtOk");
            colLieferzeitWawi.HeaderText = Data.LanguageModel.GetText("txtDeliveryTimeWawi");
            colMapping.HeaderText = Data.LanguageModel.GetText("txtMinDeliveryTime");
            grpLieferzeitAdd.Text = Data.LanguageModel.GetText("txtIncreaseDeliveryTime");
            cheEnableLowStock.Properties.Caption = Data.LanguageModel.GetText("txtAskIncreasingDeliveryTimeOnLowStock");
            label1.Text = Data.LanguageModel.GetText("txtOnStockBelowerOrEqualThan");
            Text = Data.LanguageModel.GetText("txtDeliveryTimes");
        }

        private void LoadSettings()
        {
            settings = Data.DataModel.UnicornModel.ApplicationSettings;
            cheEnableLowStock.Checked = settings.IncreaseDeliveryTimeOnLowStock;
            txeLowStock.Text = settings.LowStockIncreaseThreshold.ToString();
            txeLowStock.Enabled = cheEnableLowStock.Checked;
            // The indexer assignment folds a delivery time shared by several shops into one key
            // with default 1. Saved entries are written afterwards, so they win, and saved keys no
            // longer in any Wawi still get a row.
            foreach (string wawiType in Data.DataModel.Markets.SelectMany(m => m.Shops).SelectMany(s => s.Wawi.Lieferzeiten))
            {
                lieferzeitMapping[wawiType] = 1;
            }
            foreach (KeyValuePair<string, long> p in settings.Lieferzeit)
            {
                lieferzeitMapping[p.Key] = p.Value;
            }
        }

        private void FillDgv()
        {
            int i = 0;
            // The grid starts empty and has no new-row placeholder, so i is the index of the row
            // just added.
            foreach (string key in lieferzeitMapping.Keys)
            {
                dgvLieferzeitMapping.Rows.Add(new object[] { key });
                CreateLieferzeiten(i++, lieferzeitMapping[key]);
            }
        }

        private void CreateLieferzeiten(int i, long value)
        {
            // Cells[1] is the combo column; any other cell type leaves the row without choices.
            if (!( dgvLieferzeitMapping.Rows[i].Cells[1] is DataGridViewComboBoxCell cell ))
            {
                return;
            }

            // Items are the strings "1" to "100", so a number n sits at index n - 1.
            foreach (string x in Enumerable.Range(1, 100).Select(x => x.ToString()))
            {
                cell.Items.Add(x);
            }

            // For example, a value of 5 selects index 4, which is "5". A value of 0 or below falls
            // back to "1".
            cell.Value = cell.Items[value > 0 ? (int)value - 1 : 0];
            cell.MaxDropDownItems = 3;
        }

        private void Save()
        {
            // Keys cannot clash on Add because every row came from a distinct dictionary key.
            // Convert.ToInt64 turns the selected combo string, such as "5", into 5.
            lieferzeitMapping.Clear();
            foreach (DataGridViewRow row in dgvLieferzeitMapping.Rows)
            {
                lieferzeitMapping.Add(
                    row.Cells[0].Value.ToString(),
                    Convert.ToInt64(row.Cells[1].Value));
            }
            settings.Lieferzeit = lieferzeitMapping;
            settings.IncreaseDeliveryTimeOnLowStock = cheEnableLowStock.Checked;
            // A text that does not parse keeps the previously stored threshold.
            if (long.TryParse(txeLowStock.Text, out long lowStockThreshold))
            {
                settings.LowStockIncreaseThreshold = lowStockThreshold;
            }
            // Settings are saved first. Only a changed mapping triggers rescheduling; toggling the
            // checkbox or editing the threshold alone does not.
            Data.DataModel.UnicornModel.Save(settings);
            if (hasChanged)
            {
                try
                {
                    // A failure to show the wait form is only logged and does not stop the
                    // rescheduling.
                    SplashScreenManager.ShowForm(null, typeof(FormWait), true, true, true);
                    SplashScreenManager.Default.SetWaitFormCaption(Data.LanguageModel.GetText("txtBitteWarten"));
                    SplashScreenManager.Default.SetWaitFormDescription(Data.LanguageModel.GetText("txtArticlesWillBeFlaged"));
                }
                catch (Exception ex)
                {
                    Log.Verbose(ex);
                }
                // Each shop gets its own connection with a new UnicornLogin, so a failing shop is
                // logged and the rest still run.
                foreach (Data.Shop shop in Data.DataModel.Markets.SelectMany(m => m.Shops))
                {
                    try
                    {
                        DatabaseConnector.DoWith(
                            (unicorn) =>
                            UArtikel.ReSchedule(unicorn, shop.UnicornShop, ActionValue.Full, "FormLieferzeitMapping.Save"),
                            new UnicornLogin());
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e);
                    }
                }
                try
                {
                    ExceptionUtils.DoCatched(() => SplashScreenManager.CloseForm(false));
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                }
            }
        }

        private void btnAccept_Click(object sender, EventArgs e)
        {
            // Save completes, including any rescheduling, before the form closes.
            Save();
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Grid edits are discarded; the shared settings object is left untouched.
            Close();
        }

        private void cheEnableLowStock_CheckedChanged(object sender, EventArgs e)
        {
            txeLowStock.Enabled = cheEnableLowStock.Checked;
        }

        private void dgvLieferzeitMapping_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.ColumnIndex == 1)
            {
                // Both values are the combo strings, such as "3" and "7", which Convert.ToInt16
                // compares as numbers. Leaving a cell without picking a new value gives equal
                // numbers, so it does not count as a change. A conversion error is logged and
                // leaves hasChanged as it was.
                object oldFormattedValue = dgvLieferzeitMapping[e.ColumnIndex, e.RowIndex].Value;
                object newFormattedValue = e.FormattedValue;
                try
                {
                    if (Convert.ToInt16(oldFormattedValue) != Convert.ToInt16(newFormattedValue))
                    {
                        hasChanged = true;
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                }
            }
        }

        /// <summary>
        /// Releases the designer container's components before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The placeholder texts set here are overwritten by InitializeLanguage. The numeric mask
        /// "d" limits the threshold box to whole numbers, and EditOnEnter opens a combo cell for
        /// editing as soon as it is entered.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormLieferzeitMapping));
            this.btnCancel = new SimpleButton();
            this.btnAccept = new SimpleButton();
            this.dgvLieferzeitMapping = new DataGridView();
            this.colLieferzeitWawi = new DataGridViewTextBoxColumn();
            this.colMapping = new DataGridViewComboBoxColumn();
            this.grpLieferzeitAdd = new GroupControl();
            this.label1 = new Label();
            this.txeLowStock = new TextEdit();
            this.cheEnableLowStock = new CheckEdit();
            this.splashScreenManager1 = new SplashScreenManager(this, typeof(FormWait), true, true);
            ((ISupportInitialize)this.dgvLieferzeitMapping).BeginInit();
            ((ISupportInitialize)this.grpLieferzeitAdd).BeginInit();
            this.grpLieferzeitAdd.SuspendLayout();
            ((ISupportInitialize)this.txeLowStock.Properties).BeginInit();
            ((ISupportInitialize)this.cheEnableLowStock.Properties).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.Location = new Point(328, 267);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "!! MISSING TRANSLATION !!";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnAccept
            // 
            this.btnAccept.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnAccept.Location = new Point(247, 267);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new Size(75, 23);
            this.btnAccept.TabIndex = 1;
            this.btnAccept.Text = "!! MISSING TRANSLATION !!";
            this.btnAccept.Click += new EventHandler(this.btnAccept_Click);
            // 
            // dgvLieferzeitMapping
            // 
            this.dgvLieferzeitMapping.AllowUserToAddRows = false;
            this.dgvLieferzeitMapping.AllowUserToDeleteRows = false;
            this.dgvLieferzeitMapping.AllowUserToResizeColumns = false;
            this.dgvLieferzeitMapping.AllowUserToResizeRows = false;
            this.dgvLieferzeitMapping.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvLieferzeitMapping.BackgroundColor = SystemColors.Window;
            this.dgvLieferzeitMapping.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvLieferzeitMapping.Columns.AddRange(new DataGridViewColumn[] { this.colLieferzeitWawi, this.colMapping });
            this.dgvLieferzeitMapping.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dgvLieferzeitMapping.Location = new Point(0, 92);
            this.dgvLieferzeitMapping.MultiSelect = false;
            this.dgvLieferzeitMapping.Name = "dgvLieferzeitMapping";
            this.dgvLieferzeitMapping.RowHeadersVisible = false;
            this.dgvLieferzeitMapping.Size = new Size(415, 169);
            this.dgvLieferzeitMapping.TabIndex = 0;
            this.dgvLieferzeitMapping.CellValidating += new DataGridViewCellValidatingEventHandler(this.dgvLieferzeitMapping_CellValidating);
            // 
            // colLieferzeitWawi
            // 
            this.colLieferzeitWawi.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colLieferzeitWawi.FillWeight = 118.7817F;
            this.colLieferzeitWawi.HeaderText = "!! MISSING TRANSLATION !!";
            this.colLieferzeitWawi.Name = "colLieferzeitWawi";
            this.colLieferzeitWawi.ReadOnly = true;
            // 
            // colMapping
            // 
            this.colMapping.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colMapping.FillWeight = 81.21828F;
            this.colMapping.HeaderText = "!! MISSING TRANSLATION !!";
            this.colMapping.MinimumWidth = 80;
            this.colMapping.Name = "colMapping";
            this.colMapping.Resizable = DataGridViewTriState.False;
            this.colMapping.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // grpLieferzeitAdd
            // 
            this.grpLieferzeitAdd.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.grpLieferzeitAdd.Controls.Add(this.label1);
            this.grpLieferzeitAdd.Controls.Add(this.txeLowStock);
            this.grpLieferzeitAdd.Controls.Add(this.cheEnableLowStock);
            this.grpLieferzeitAdd.Location = new Point(12, 3);
            this.grpLieferzeitAdd.Name = "grpLieferzeitAdd";
            this.grpLieferzeitAdd.Size = new Size(391, 74);
            this.grpLieferzeitAdd.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(203, 46);
            this.label1.Name = "label1";
            this.label1.Size = new Size(144, 13);
            this.label1.TabIndex = 15;
            this.label1.Text = "!! MISSING TRANSLATION !!";
            // 
            // txeLowStock
            // 
            this.txeLowStock.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.txeLowStock.Location = new Point(316, 43);
            this.txeLowStock.Name = "txeLowStock";
            this.txeLowStock.Properties.Mask.EditMask = "d";
            this.txeLowStock.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txeLowStock.Size = new Size(67, 20);
            this.txeLowStock.TabIndex = 14;
            // 
            // cheEnableLowStock
            // 
            this.cheEnableLowStock.Location = new Point(5, 24);
            this.cheEnableLowStock.Name = "cheEnableLowStock";
            this.cheEnableLowStock.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheEnableLowStock.Size = new Size(255, 19);
            this.cheEnableLowStock.TabIndex = 9;
            this.cheEnableLowStock.CheckedChanged += new EventHandler(this.cheEnableLowStock_CheckedChanged);
            // 
            // FormLieferzeitMapping
            // 
            this.Appearance.BackColor = SystemColors.Window;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(415, 302);
            this.Controls.Add(this.grpLieferzeitAdd);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.dgvLieferzeitMapping);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.LookAndFeel.Style = LookAndFeelStyle.UltraFlat;
            this.Name = "FormLieferzeitMapping";
            this.Text = "!! MISSING TRANSLATION !!";
            ((ISupportInitialize)this.dgvLieferzeitMapping).EndInit();
            ((ISupportInitialize)this.grpLieferzeitAdd).EndInit();
            this.grpLieferzeitAdd.ResumeLayout(false);
            this.grpLieferzeitAdd.PerformLayout();
            ((ISupportInitialize)this.txeLowStock.Properties).EndInit();
            ((ISupportInitialize)this.cheEnableLowStock.Properties).EndInit();
            this.ResumeLayout(false);
        }

    }
}
