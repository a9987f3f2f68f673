/*
 * Lets the user switch automatic feedback for a shop on or off and maintain the list of feedback
 * texts kept in the shop's feedback settings. The constructor builds the form, fills a grid from
 * the keys of those settings, and enables or disables the editing controls from the shop's flag.
 * New texts pass a length and duplicate check against an in-memory list that mirrors the grid, and
 * the grid's button column removes entries after confirmation. Saving compares the grid with the
 * stored keys, applies additions and removals, sets the flag and persists the shop, while
 * cancelling only closes the form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Data;

namespace Draderel.Forms
{
    public class FormFeedbackManager : Templates.FormPopupTemplate
    {
        /// <summary>
        /// Settings read once in the constructor; its keys are the baseline that Safe compares the
        /// grid against.
        /// </summary>
        private readonly FeedbackSettings feedbackSettings;
        /// <summary>
        /// Texts currently shown in the grid, updated on every add and delete so duplicates can be
        /// refused without scanning rows.
        /// </summary>
        private readonly List<string> feedbacks;
        private readonly Shop shop;
        /// <summary>
        /// Chooses which input control supplies new texts.
        /// </summary>
        private readonly bool multiline;
        /// <summary>
        /// Height applied to every row after filling and after each add, so all rows keep the same
        /// size.
        /// </summary>
        private readonly int rowheight;

        public FormFeedbackManager(Shop shop, bool multiline)
        {
            try
            {
                InitializeComponent();
                // Runs after InitializeComponent so the translated texts replace the designer's
                // fixed captions.
                InitializeLanguage();
            }
            catch (Exception exception)
            {
                Log.Warning(exception);
                ExceptionUtils.DoCatched(() => MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize")), false); 
                Application.Exit();
            }

            // Starts from the grid template height, which multiline mode doubles, so a template of
            // 22 gives rows of 44.
            rowheight = dgvFeedback.RowTemplate.Height;

            if (multiline)
            {
                //Angepasste Row-Height bei Multiline zur Darstellung von mehrzeiligen Feedback.
                rowheight = rowheight * 2;

                //DatagridView gibt den rowheight frei und passt ihn dynamisch an
                dgvFeedback.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;

                //Wrap bei zu langen Zeilen
                dgvFeedback.Columns[0].DefaultCellStyle.WrapMode = DataGridViewTriState.True;

                dgvFeedback.RowTemplate.Height = rowheight;
            }

            // The handler is attached before the checkbox is loaded from the shop, so loading the
            // flag also toggles the editing controls.
            cheActive.CheckedChanged += (sender, args) =>
            {
                dgvFeedback.Enabled = cheActive.Checked;
                btnAddFeedback.Enabled = cheActive.Checked;
                txeNewFeedback.Enabled = cheActive.Checked;
            };

            cheActive.Checked = shop.Settings.FeedbackEnabled;
            // Set directly as well, because assigning an unchanged Checked value raises no
            // CheckedChanged event and the handler would not run.
            dgvFeedback.Enabled = shop.Settings.FeedbackEnabled;
            btnAddFeedback.Enabled = shop.Settings.FeedbackEnabled;
            txeNewFeedback.Enabled = shop.Settings.FeedbackEnabled;


            this.shop = shop;
            this.multiline = multiline;

            //Liste der Bewertungsfelder wird initialisiert (die alten + bearbeiteten Felder)
            feedbacks = new List<string>();
            feedbackSettings = shop.Settings.FeedbackSettings.To<FeedbackSettings>();
            foreach (string feedbackstring in feedbackSettings.Keys)
            {
                // Each stored key becomes a row with the delete caption in the second column and
                // is also recorded for the duplicate check.
                dgvFeedback.Rows.Add(feedbackstring, LanguageModel.GetText("txtDelete"));
                feedbacks.Add(feedbackstring);
            }

            foreach (DataGridViewRow row in dgvFeedback.Rows)
            {
                row.Height = rowheight;
            }

            dgvFeedback.ClearSelection();

            if (multiline)
            {
                //Bei Multiline wird der Einzeilige Control "Versteckt" und der Multizeilige sichtbar gemacht.
                txeNewFeedback.Visible = false;
                memNewFeedback.Visible = true;
            }
        }

        /// <summary>
        /// Setzt die Texte, welche in dynamischen Funktionen generiert werden
        /// </summary>
        private void InitializeLanguage()
        {
            cheActive.Properties.Caption = LanguageModel.GetText("txtCreateAutomaticFeedback");
            lblRandomText.Text = LanguageModel.GetText("txtRandomFeedback") + ":";
            btnAddFeedback.Text = LanguageModel.GetText("txtAddFeedback");
            btnSafe.Text = LanguageModel.GetText("txtSave");
            btnCancel.Text = LanguageModel.GetText("txtCancel");
            Text = LanguageModel.GetText("txtFeedbacks");
        }

        /// <summary>
        ///     speichert die Einstellungen
        /// </summary>
        private void Safe()
        {
            // Rebuilds the current texts from column 0 of every row; the second column only holds
            // the delete caption.
            List<string> editedDict = dgvFeedback.Rows.Cast<DataGridViewRow>()
                .Select(r => r.Cells[0].Value.ToString()).ToList();
            // Except yields distinct set differences: with stored keys {A, B} and grid rows {B,
            // C}, C is added, A is removed and B is left as it is.
            List<string> addedFeedbacks = editedDict.Except(feedbackSettings.Keys).ToList();
            List<string> deletedFeedbacks = feedbackSettings.Keys.Except(editedDict).ToList();

            foreach (string feedbackToBeAdded in addedFeedbacks)
            {
                feedbackSettings.Add(feedbackToBeAdded);
            }
            foreach (string feedbackToBeRemoved in deletedFeedbacks)
            {
                feedbackSettings.Remove(feedbackToBeRemoved);
            }

            // The enabled flag is written to the shop only here, on save.
            shop.Settings.FeedbackEnabled = cheActive.Checked;

            // Persists the shop only after both the key changes and the flag have been applied,
            // then confirms to the user.
            DataModel.SaveShop(shop);
            MessageBoxUnicorn.Show(LanguageModel.GetText("txtFeedbackSettingsSaved"));
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnSafe_Click(object sender, EventArgs e)
        {
            Safe();
            // Saves before closing, whereas the cancel button closes without calling Safe.
            Close();
        }

        private void btnAddFeedback_Click(object sender, EventArgs e)
        {
            //Wenn es sich nicht um Multiline handelt, wird der Text vom einzeiligen Control abgerufen.
            if (!multiline)
            {
                //Wenn der Text im Control zwischen min-25 && max-160 Zeichen ist, wird er dem Datagridview hinzugefügt
                if (txeNewFeedback.Text.Length >= 25 && txeNewFeedback.Text.Length <= 160)
                {
                    // Texts are compared exactly, case and whitespace included, against the texts
                    // already in the grid.
                    if (feedbacks.Contains(txeNewFeedback.Text))
                    {
                        MessageBoxUnicorn.Show(LanguageModel.GetText("txtFeedbackAlreadyExists"));
                        return;
                    }

                    dgvFeedback.Rows.Add(txeNewFeedback.Text, LanguageModel.GetText("txtDelete"));
                    feedbacks.Add(txeNewFeedback.Text);
                    // The input is cleared only after a successful add, so a rejected text stays
                    // in the box for editing.
                    txeNewFeedback.Text = string.Empty;
                }
                else
                {
                    // Accepted lengths run from 25 to 160 inclusive: an empty box or 24 characters
                    // gets the minimum message, 161 gets the maximum one, and a rejected text
                    // triggers exactly one of them.
                    if (txeNewFeedback.Text.Length < 25)
                    {
                        MessageBoxUnicorn.Show(LanguageModel.GetText("txtFeedbackMinLength20"));
                    }

                    if (txeNewFeedback.Text.Length > 160)
                    {
                        MessageBoxUnicorn.Show(LanguageModel.GetText("txtFeedbackMaxLength250"));
                    }
                }
            }
            //Wenn es sich um Multiline handelt, wird der Text vom mehrzeiligen Control abgerufen.
            else
            {
                //Wenn der Text im Control zwischen min-25 && max-160 Zeichen ist, wird er dem Datagridview hinzugefügt
                if (memNewFeedback.Text.Length >= 25 && memNewFeedback.Text.Length <= 160)
                {
                    // Same checks as the single-line branch, applied to the multiline control that
                    // is shown instead in this mode.
                    if (feedbacks.Contains(memNewFeedback.Text))
                    {
                        MessageBoxUnicorn.Show(LanguageModel.GetText("txtFeedbackAlreadyExists"));
                        return;
                    }

                    dgvFeedback.Rows.Add(memNewFeedback.Text, LanguageModel.GetText("txtDelete"));
                    feedbacks.Add(memNewFeedback.Text);
                    memNewFeedback.Text = string.Empty;
                }
                else
                {
                    if (memNewFeedback.Text.Length < 25)
                    {
                        MessageBoxUnicorn.Show(LanguageModel.GetText("txtFeedbackMinLength20"));
                    }
                
                    if (memNewFeedback.Text.Length > 160)
                    {
                        MessageBoxUnicorn.Show(LanguageModel.GetText("txtFeedbackMaxLength250"));
                    }
                }
            }

            // Reapplies the fixed height to all rows, including a newly added one; a duplicate
            // returns early and skips this.
            foreach (DataGridViewRow row in dgvFeedback.Rows)
            {
                row.Height = rowheight;
            }
        }

        private void dgvFeedback_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Column 1 is the button column holding the delete caption; clicks in the text column
            // do nothing.
            if (e.ColumnIndex == 1)
            {
                // The row is removed only when the dialog returns OK; the row's text is formatted
                // into the translated question.
                if (MessageBoxUnicornWithButtons.Show(LanguageModel.GetText("txtDelete"),
                        LanguageModel.GetText("txtNo"), LanguageModel.GetText("txtRemoveKey"),
                        string.Format(LanguageModel.GetText("txtQuestionRemoveFeedback") + "\r\n\r\n",
                            dgvFeedback.Rows[e.RowIndex].Cells[0].Value)) !=
                    DialogResult.OK)
                {
                    return;
                }

                // The text leaves the duplicate list first, because it is read from the row that
                // the next line removes.
                feedbacks.Remove(dgvFeedback.Rows[e.RowIndex].Cells[0].Value.ToString());
                dgvFeedback.Rows.Remove(dgvFeedback.Rows[e.RowIndex]);
            }
        }

        /// <param name="disposing">true wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases designer components only on explicit disposal, then lets the base form
            // clean up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.CheckEdit cheActive;
        private System.Windows.Forms.Label lblRandomText;
        private System.Windows.Forms.DataGridView dgvFeedback;
        private DevExpress.XtraEditors.SimpleButton btnAddFeedback;
        private DevExpress.XtraEditors.SimpleButton btnSafe;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.TextEdit txeNewFeedback;
        /// <summary>
        /// Added first, so it is column 0, holding the text that Safe and the delete handler read.
        /// </summary>
        private DataGridViewTextBoxColumn feedbackText;
        /// <summary>
        /// Added second, so it is column 1, the button column checked in
        /// dgvFeedback_CellContentClick.
        /// </summary>
        private DataGridViewButtonColumn FeedbackDelete;
        private DevExpress.XtraEditors.MemoEdit memNewFeedback;

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFeedbackManager));
            cheActive = new DevExpress.XtraEditors.CheckEdit();
            lblRandomText = new Label();
            dgvFeedback = new DataGridView();
            feedbackText = new DataGridViewTextBoxColumn();
            FeedbackDelete = new DataGridViewButtonColumn();
            btnAddFeedback = new DevExpress.XtraEditors.SimpleButton();
            btnSafe = new DevExpress.XtraEditors.SimpleButton();
            btnCancel = new DevExpress.XtraEditors.SimpleButton();
            txeNewFeedback = new DevExpress.XtraEditors.TextEdit();
            memNewFeedback = new DevExpress.XtraEditors.MemoEdit();
            ((System.ComponentModel.ISupportInitialize)cheActive.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dgvFeedback).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txeNewFeedback.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)memNewFeedback.Properties).BeginInit();
            SuspendLayout();
            // 
            // cheActive
            // 
            cheActive.Location = new System.Drawing.Point(13, 13);
            cheActive.Name = "cheActive";
            cheActive.Properties.Caption = "autom. Bewertung bei abgeschlossener, nicht stornierter Bestellung erzeugen";
            cheActive.Size = new System.Drawing.Size(553, 19);
            cheActive.TabIndex = 0;
            // 
            // lblRandomText
            // 
            lblRandomText.AutoSize = true;
            lblRandomText.Location = new System.Drawing.Point(13, 50);
            lblRandomText.Name = "lblRandomText";
            lblRandomText.Size = new System.Drawing.Size(134, 13);
            lblRandomText.TabIndex = 1;
            lblRandomText.Text = "zufälliger Bewertungstext:";
            // 
            // dgvFeedback
            // 
            dgvFeedback.AllowUserToAddRows = false;
            dgvFeedback.AllowUserToDeleteRows = false;
            dgvFeedback.AllowUserToResizeColumns = false;
            dgvFeedback.AllowUserToResizeRows = false;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(255, 224, 192);
            dgvFeedback.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
            dgvFeedback.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dgvFeedback.BackgroundColor = System.Drawing.SystemColors.Window;
            dgvFeedback.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
            dgvFeedback.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvFeedback.ColumnHeadersVisible = false;
            dgvFeedback.Columns.AddRange(new DataGridViewColumn[] { feedbackText, FeedbackDelete });
            dgvFeedback.Enabled = false;
            dgvFeedback.Location = new System.Drawing.Point(16, 66);
            dgvFeedback.MultiSelect = false;
            dgvFeedback.Name = "dgvFeedback";
            dgvFeedback.ReadOnly = true;
            dgvFeedback.RowHeadersVisible = false;
            dgvFeedback.ScrollBars = ScrollBars.Vertical;
            dgvFeedback.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvFeedback.ShowCellErrors = false;
            dgvFeedback.ShowCellToolTips = false;
            dgvFeedback.ShowEditingIcon = false;
            dgvFeedback.ShowRowErrors = false;
            dgvFeedback.Size = new System.Drawing.Size(550, 163);
            dgvFeedback.TabIndex = 2;
            dgvFeedback.CellContentClick += dgvFeedback_CellContentClick;
            // 
            // feedbackText
            // 
            feedbackText.HeaderText = "Column1";
            feedbackText.Name = "feedbackText";
            feedbackText.ReadOnly = true;
            feedbackText.Width = 450;
            // 
            // FeedbackDelete
            // 
            FeedbackDelete.HeaderText = "Column1";
            FeedbackDelete.Name = "FeedbackDelete";
            FeedbackDelete.ReadOnly = true;
            // 
            // btnAddFeedback
            // 
            btnAddFeedback.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnAddFeedback.Enabled = false;
            btnAddFeedback.Location = new System.Drawing.Point(415, 246);
            btnAddFeedback.Name = "btnAddFeedback";
            btnAddFeedback.Size = new System.Drawing.Size(151, 23);
            btnAddFeedback.TabIndex = 3;
            btnAddFeedback.Text = "Bewertungstext hinzufügen";
            btnAddFeedback.Click += btnAddFeedback_Click;
            // 
            // btnSafe
            // 
            btnSafe.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnSafe.Location = new System.Drawing.Point(388, 319);
            btnSafe.Name = "btnSafe";
            btnSafe.Size = new System.Drawing.Size(75, 23);
            btnSafe.TabIndex = 4;
            btnSafe.Text = "Speichern";
            btnSafe.Click += btnSafe_Click;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.Location = new System.Drawing.Point(491, 319);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 5;
            btnCancel.Text = "Abbrechen";
            btnCancel.Click += btnCancel_Click;
            // 
            // txeNewFeedback
            // 
            txeNewFeedback.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txeNewFeedback.Enabled = false;
            txeNewFeedback.Location = new System.Drawing.Point(16, 248);
            txeNewFeedback.Name = "txeNewFeedback";
            txeNewFeedback.Size = new System.Drawing.Size(393, 20);
            txeNewFeedback.TabIndex = 6;
            // 
            // memNewFeedback
            // 
            memNewFeedback.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            memNewFeedback.Location = new System.Drawing.Point(16, 245);
            memNewFeedback.Name = "memNewFeedback";
            memNewFeedback.Size = new System.Drawing.Size(393, 61);
            memNewFeedback.TabIndex = 7;
            memNewFeedback.Visible = false;
            // 
            // FormFeedbackManager
            // 
            Appearance.BackColor = System.Drawing.SystemColors.Window;
            Appearance.Options.UseBackColor = true;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(584, 361);
            Controls.Add(memNewFeedback);
            Controls.Add(txeNewFeedback);
            Controls.Add(btnCancel);
            Controls.Add(btnSafe);
            Controls.Add(btnAddFeedback);
            Controls.Add(dgvFeedback);
            Controls.Add(lblRandomText);
            Controls.Add(cheActive);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            MaximumSize = new System.Drawing.Size(600, 2000);
            Name = "FormFeedbackManager";
            Text = "Bewertungen";
            ((System.ComponentModel.ISupportInitialize)cheActive.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)dgvFeedback).EndInit();
            ((System.ComponentModel.ISupportInitialize)txeNewFeedback.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)memNewFeedback.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
