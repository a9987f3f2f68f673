/*
 * A popup dialog that lists the payment methods a shop's marketplace connector supports and lets
 * the user enter a payment term in days for each. The constructor builds the grid with a hidden
 * zero-height dummy row, then adds one row per supported payment method, filled from stored
 * settings where present. CheckValue clamps edited terms to 0..99 as cells are edited or left. On
 * OK, each row after the dummy is mapped back to a Zahlungsart value, merged with the existing
 * setting and collected into a new list that replaces the stored one before saving; Cancel closes
 * without writing anything.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms.Templates;
using Draderel.Marketplace;
using Draderel.Utils;

namespace Draderel.Forms
{
    using static Draderel.Data.DataModel;
    public class FormZahlungsziel : FormPopupTemplate
    {
        /// <summary>
        /// Shop whose settings list is read when loading and replaced on OK.
        /// </summary>
        private readonly Shop _shop;

        public FormZahlungsziel(Shop shop)
        {
            _shop = shop;
            // Each of the three setup stages has its own try; a failure logs, shows a message and
            // closes the form, but the catch does not return, so the next stage is still run.
            try
            {
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception e)
            {
                Log.Warning(e);
                ExceptionUtils.DoCatched(delegate
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
                }, false, Log.LogLevel.Off);
                ExceptionUtils.DoCatched(Close, false, Log.LogLevel.Off);
            }

            try
            {
                InitializeDgv();
            }
            catch (Exception e)
            {
                Log.Warning(e);
                ExceptionUtils.DoCatched(delegate
                {
                    MessageBoxUnicorn.Show("Problems on initialize dgv");
                }, false, Log.LogLevel.Off);
                ExceptionUtils.DoCatched(Close, false, Log.LogLevel.Off);
            }
            
            try
            {
                LoadZahlungsarten();
            }
            catch (Exception e)
            {
                Log.Warning(e);
                ExceptionUtils.DoCatched(delegate
                {
                    MessageBoxUnicorn.Show("Problems on load zahlungsarten");
                }, false, Log.LogLevel.Off);
                ExceptionUtils.DoCatched(Close, false, Log.LogLevel.Off);
            }
        }

        private void InitializeLanguage()
        {
            // Title and explanatory text are fixed German strings, not taken from LanguageModel
            // like the other captions.
            Text = @"Zahlungsziele";
            label1.Text = LanguageModel.GetText("txtNotification") + @":";
            label2.Text = "Bitte geben Sie hier die Zahlungsziele (Tage) der einzelnen\r\nvon diesem Marktplatz unterstützten Zahlungsarten an.";
            btnOk.Text = LanguageModel.GetText("txtOk");
            btnCancel.Text = LanguageModel.GetText("txtCancel");
        }

        private void InitializeDgv()
        {
            dgvZahlungsarten.Rows.Clear();
            dgvZahlungsarten.Columns.Clear();

            // Untyped columns with fixed widths, 255 for the name and 25 for the days, 280 in all
            // inside the 290-wide grid.
            dgvZahlungsarten.Columns.Add(new DataGridViewColumn { Width = 255 });
            dgvZahlungsarten.Columns.Add(new DataGridViewColumn { Width = 25 });

            // first row is dummy
            var dataGridViewRow = new DataGridViewRow { Height = 0 };
            var cell = new
            DataGridViewTextBoxCell { Value = "" };
            dataGridViewRow.Cells.Add(cell);
            dataGridViewRow.Cells[0].ReadOnly = true;
            dataGridViewRow.Cells.Add(new DataGridViewTextBoxCell { Value = "" });
            dataGridViewRow.Cells[1].ReadOnly = true;

            // Zero-height row that is never visible; btnOk_Click skips the first row, and
            // LoadZahlungsarten treats Rows.Count > 1 as having real entries.
            dgvZahlungsarten.Rows.Add(dataGridViewRow);
        }

        private void LoadZahlungsarten()
        {
            // Space the form uses outside the grid, kept so the form height can be rebuilt from
            // the number of rows below.
            var top = Height - dgvZahlungsarten.Height;
            
            dgvZahlungsarten.DefaultCellStyle.SelectionBackColor = Color.Orange;
            dgvZahlungsarten.ClearSelection();
            dgvZahlungsarten.Refresh();

            // zahlungsarten
            var connector = MarketplaceConnectors.Create(_shop.UnicornShop);
            // Any exception from OnCreate is swallowed without logging, and SupportedZahlungsarten
            // is read afterwards regardless.
            ExceptionUtils.DoCatched(() => connector.OnCreate(), false, Log.LogLevel.Off);
            var anz = 0;

            ZahlungsartEinstellung baseZahlungsart = null;
            var zas = _shop.Settings.ZahlungsartEinstellungen;
            // A payment method whose enum name or setting name matches the market's name or
            // marketplace name (ignoring case) is not listed but remembered as baseZahlungsart; if
            // several match, the last one wins.
            var blackList = new[] { _shop.Market.Name, _shop.Market.MarketplaceName.ToString() };
            foreach (var zahlungsart in connector.SupportedZahlungsarten)
            {
                // Stored setting for this method if one exists, otherwise a fresh one, so methods
                // never saved before still get a row.
                var zahlungsartEinstellung = zas.FirstOrDefault(x => x.Zahlungsart == zahlungsart) ?? new ZahlungsartEinstellung(zahlungsart);
                if (zahlungsart.ToString().EqualsAny(blackList, StringComparison.OrdinalIgnoreCase) ||
                    zahlungsartEinstellung.Name.EqualsAny(blackList, StringComparison.OrdinalIgnoreCase))
                {
                    baseZahlungsart = zahlungsartEinstellung;
                    continue;
                }
                try
                {
                    AddRow(zahlungsartEinstellung);
                    anz++;
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                }
            }

            // If the market's own method was the only supported one, it is shown rather than
            // leaving the grid empty.
            if (anz == 0 && baseZahlungsart != null)
            {
                AddRow(baseZahlungsart);
                anz++;
            }

            // Keeps room for one row in the height calculation; with only the dummy row, the grid
            // is hidden by the Visible line below.
            if (anz == 0)
            {
                anz = 1;
            }

            // The dummy row is excluded from the count because its height is 0. For example, with
            // a RowTemplate height of 22 and three rows, the grid area is 66 plus its top and
            // bottom margins, added to top.
            Height = top + anz * dgvZahlungsarten.RowTemplate.Height + dgvZahlungsarten.Margin.Top + dgvZahlungsarten.Margin.Bottom;
            dgvZahlungsarten.Visible = dgvZahlungsarten.Rows.Count > 1;

            Refresh();
        }

        /// <summary>
        /// The name cell is read-only and only the term cell is editable; btnOk_Click later maps
        /// the name text back to the enum value.
        /// </summary>
        private void AddRow(ZahlungsartEinstellung einstellung)
        {
            var dataGridViewRow = new DataGridViewRow();
            var cell = new DataGridViewTextBoxCell { Value = einstellung.Name };
            dataGridViewRow.Cells.Add(cell);
            dataGridViewRow.Cells[0].ReadOnly = true;
            cell = new DataGridViewTextBoxCell { Value = einstellung.Zahlungsziel };
            dataGridViewRow.Cells.Add(cell);
            dataGridViewRow.Cells[1].ReadOnly = false;

            dgvZahlungsarten.Rows.Add(dataGridViewRow);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Existing settings, reused so that fields other than the term keep their values.
            var ees = _shop.Settings.ZahlungsartEinstellungen;
            var zes = new List<ZahlungsartEinstellung>();
            var first = true;
            foreach (DataGridViewRow row in dgvZahlungsarten.Rows)
            {
                if (first) // 1. Zeile ist eine Dummy-Zeile
                {
                    first = false;
                    continue;
                }
                try
                {
                    // The name is first compared with the Name of a fresh setting for every enum
                    // value, then, if none matched, parsed as an enum name; text that is neither
                    // throws in Enum.Parse, and the outer catch logs it and skips the row.
                    var ename = row.Cells[0].Value.ToString();
                    var zahlungsart = default(Zahlungsart);
                    foreach (var enumZahlungsart in Enum.GetValues(typeof(Zahlungsart)))
                    {
                        if (new ZahlungsartEinstellung((Zahlungsart)enumZahlungsart).Name.Equals(ename))
                        {
                            zahlungsart = (Zahlungsart)enumZahlungsart;
                            break;
                        }
                    }

                    if (zahlungsart == default(Zahlungsart))
                    {
                        zahlungsart = (Zahlungsart)Enum.Parse(typeof(Zahlungsart), ename);
                    }
                    // The enum's default value doubles as "not found", so a row that resolves to
                    // it is dropped.
                    if (zahlungsart != default(Zahlungsart))
                    {
                        var ze = new ZahlungsartEinstellung(zahlungsart);

                        //alte Zahlungsart verwenden, wenn vorhanden
                        foreach (var alteEe in ees)
                        {
                            try
                            {
                                // Takes the stored setting object for this method if there is one,
                                // so only Zahlungsziel is overwritten on it.
                                if (alteEe.Zahlungsart == zahlungsart)
                                {
                                    ze = alteEe;
                                    break;
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.Warning(ex);
                            }
                        }

                        // neue Einstellung setzen
                        try
                        {
                            // Empty text counts as 0; a null cell or non-numeric text throws and
                            // is logged, and the setting keeps its previous term but is still
                            // added.
                            var zValue = row.Cells[1].Value.ToString(); //Zahlungsziel
                            if (!zValue.HasContent())
                                zValue = "0";
                            ze.Zahlungsziel = Convert.ToInt32(zValue);
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(ex);
                        }

                        zes.Add(ze); //hinzufügen
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                }
            }
            // The whole list is replaced, so settings for methods not shown in the grid, including
            // a hidden base method, are not carried over.
            _shop.Settings.ZahlungsartEinstellungen = zes;
            // Marked as an essential change before the settings are saved for the shop.
            _shop.EssentialSettingChanged = true;
            UnicornModel.Save(_shop.UnicornShop, _shop.Settings);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void dgvZahlungsarten_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            CheckValue(e);
        }
        private void dgvZahlungsarten_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
            CheckValue(e);
        }
        private void dgvZahlungsarten_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            CheckValue(e);
        }

        /// <summary>
        /// Shared handler for content click, cell leave and end edit; it acts only on the term
        /// column of data rows, as RowIndex -1 is the header. Examples: "150" becomes "99", "-3"
        /// becomes "0", and "abc" shows an alert and becomes "0". Empty text is left as it is and
        /// is read as 0 on OK; a null value throws in ToString and is only logged.
        /// </summary>
        private void CheckValue(DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex != 1 || e.RowIndex == -1)
                return;
            try
            {
                var wert = dgvZahlungsarten.Rows[e.RowIndex].Cells[1].Value.ToString(); //Zahlungsziel vom Bearbeiteten Wert
                if (wert.IsNullOrEmpty()) // sicherstellen das wert nicht leer ist
                {
                    return;
                }
                try
                {
                    var zahl = Convert.ToInt32(wert);
                    if (zahl < 0)
                    {
                        dgvZahlungsarten.Rows[e.RowIndex].Cells[1].Value = @"0";
                    }
                    if (zahl > 99)
                    {
                        dgvZahlungsarten.Rows[e.RowIndex].Cells[1].Value = @"99"; // max 99 Zahlungsziel
                    }
                }
                catch
                {
                    MessageBoxUnicornWithAlert.Show(true, "Bitte geben Sie das Zahlungsziel in Tagen (Zahl) ein.");
                    dgvZahlungsarten.Rows[e.RowIndex].Cells[1].Value = @"0";
                }
            }
            catch (Exception exception)
            {
                Log.Warning(exception);
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer component container before the base form cleans up.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// DevExpress buttons whose Click events are wired in InitializeComponent to btnOk_Click
        /// and btnCancel_Click.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        /// <summary>
        /// Grid that InitializeComponent sets to edit on enter, forbid adding or deleting rows by
        /// the user, and route three cell events to CheckValue.
        /// </summary>
        private DataGridView dgvZahlungsarten;
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormZahlungsziel));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.dgvZahlungsarten = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dgvZahlungsarten)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(11, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = ":";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0, 13);
            this.label2.TabIndex = 3;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(146, 194);
            this.btnOk.LookAndFeel.SkinName = "Visual Studio 2013 Light";
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 29;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(227, 194);
            this.btnCancel.LookAndFeel.SkinName = "Visual Studio 2013 Light";
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 30;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // dgvZahlungsarten
            // 
            this.dgvZahlungsarten.AllowUserToAddRows = false;
            this.dgvZahlungsarten.AllowUserToDeleteRows = false;
            this.dgvZahlungsarten.AllowUserToResizeColumns = false;
            this.dgvZahlungsarten.AllowUserToResizeRows = false;
            this.dgvZahlungsarten.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvZahlungsarten.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvZahlungsarten.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvZahlungsarten.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvZahlungsarten.ColumnHeadersVisible = false;
            this.dgvZahlungsarten.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvZahlungsarten.Location = new System.Drawing.Point(12, 57);
            this.dgvZahlungsarten.Name = "dgvZahlungsarten";
            this.dgvZahlungsarten.RowHeadersVisible = false;
            this.dgvZahlungsarten.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvZahlungsarten.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvZahlungsarten.Size = new System.Drawing.Size(290, 113);
            this.dgvZahlungsarten.TabIndex = 33;
            this.dgvZahlungsarten.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvZahlungsarten_CellContentClick);
            this.dgvZahlungsarten.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvZahlungsarten_CellEndEdit);
            this.dgvZahlungsarten.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvZahlungsarten_CellLeave);
            // 
            // FormZahlungsziel
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(314, 224);
            this.Controls.Add(this.dgvZahlungsarten);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Skin;
            this.MinimumSize = new System.Drawing.Size(330, 160);
            this.Name = "FormZahlungsziel";
            this.Text = "";
            ((System.ComponentModel.ISupportInitialize)(this.dgvZahlungsarten)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
