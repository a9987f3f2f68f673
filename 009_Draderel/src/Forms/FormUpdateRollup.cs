namespace Draderel.Forms
{
    using DevExpress.XtraEditors;
    using System;
    using Draderel.BackupManager;
    using System.ComponentModel;
    using System.IO;
    using System.Windows.Forms;
    using Draderel.Common.Logging;
    using Draderel.Data;
    using Draderel.Forms.Templates;
    using Draderel.Utils;

    public class FormUpdateRollup : FormPopupTemplate
    {
        private IContainer components;
        private SimpleButton btnCancel;
        private DataGridView dgvFTPRollups;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewButtonColumn Column2;
        private PictureEdit pictureEdit1;
        private Label label1;
        private Label lblNoRollup;

        public FormUpdateRollup()
        {
            this.InitializeComponent();
            this.dgvFTPRollups.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.Orange;
            this.load();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void dgvFTPRollups_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Column 1 is the button column. The path is rebuilt from the lowercased name in
            // column 0 plus .zip, so it relies on load having stripped exactly that suffix.
            if (e.ColumnIndex == 1)
            {
                MessageBoxUnicorn.Show(LanguageModel.GetText("txtRollupWirdGestartet", null));
                Manager.StartRollupProcess(Path.Combine(UnicornEnvironment.EnvironmentPath, @"rollups\", this.dgvFTPRollups.Rows[e.RowIndex].Cells[0].Value.ToString() + ".zip"));
                Application.Exit();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormUpdateRollup));
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.dgvFTPRollups = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.pictureEdit1 = new DevExpress.XtraEditors.PictureEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.lblNoRollup = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFTPRollups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(341, 260);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // dgvFTPRollups
            // 
            this.dgvFTPRollups.AllowUserToAddRows = false;
            this.dgvFTPRollups.AllowUserToDeleteRows = false;
            this.dgvFTPRollups.AllowUserToResizeColumns = false;
            this.dgvFTPRollups.AllowUserToResizeRows = false;
            this.dgvFTPRollups.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.dgvFTPRollups.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvFTPRollups.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvFTPRollups.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgvFTPRollups.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFTPRollups.ColumnHeadersVisible = false;
            this.dgvFTPRollups.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2});
            this.dgvFTPRollups.Location = new System.Drawing.Point(12, 141);
            this.dgvFTPRollups.Name = "dgvFTPRollups";
            this.dgvFTPRollups.RowHeadersVisible = false;
            this.dgvFTPRollups.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvFTPRollups.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvFTPRollups.Size = new System.Drawing.Size(404, 101);
            this.dgvFTPRollups.TabIndex = 1;
            this.dgvFTPRollups.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvFTPRollups_CellContentClick);
            // 
            // Column1
            // 
            this.Column1.HeaderText = "Column1";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column1.Width = 300;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "Column2";
            this.Column2.Name = "Column2";
            this.Column2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // pictureEdit1
            // 
            this.pictureEdit1.EditValue = global::Draderel.Properties.Resources.rollup;
            this.pictureEdit1.Location = new System.Drawing.Point(12, 20);
            this.pictureEdit1.Name = "pictureEdit1";
            this.pictureEdit1.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEdit1.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit1.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.pictureEdit1.Size = new System.Drawing.Size(104, 115);
            this.pictureEdit1.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(122, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(279, 104);
            this.label1.TabIndex = 4;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // lblNoRollup
            // 
            this.lblNoRollup.AutoSize = true;
            this.lblNoRollup.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNoRollup.Location = new System.Drawing.Point(122, 181);
            this.lblNoRollup.Name = "lblNoRollup";
            this.lblNoRollup.Size = new System.Drawing.Size(180, 13);
            this.lblNoRollup.TabIndex = 5;
            this.lblNoRollup.Text = "Derzeit kein Rollup vorhanden.";
            this.lblNoRollup.Visible = false;
            // 
            // FormUpdateRollup
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(428, 295);
            this.Controls.Add(this.lblNoRollup);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureEdit1);
            this.Controls.Add(this.dgvFTPRollups);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.Name = "FormUpdateRollup";
            this.Text = "Update Rollup";
            ((System.ComponentModel.ISupportInitialize)(this.dgvFTPRollups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void load()
        {
            bool flag = false;
            if (Directory.Exists(Path.Combine(UnicornEnvironment.EnvironmentPath, @"rollups\")))
            {
                // A name that is not a valid version makes the Version constructor throw. The
                // catch sits outside the loop, so the scan stops at that file and rows already
                // added stay.
                try
                {
                    foreach (string str in Directory.GetFiles(Path.Combine(UnicornEnvironment.EnvironmentPath, @"rollups\")))
                    {
                        string s = Path.GetFileName(str).ToLower().Replace(".zip", string.Empty);
                        if (TextUtils.HasContent(s, false) && (new Version(s) >= new Version("2.1.0.12")))
                        {
                            this.dgvFTPRollups.Rows.Add(new object[] { s, "Zurücksetzen" });
                            flag = true;
                        }
                    }
                }
                catch (Exception exception)
                {
                    Log.Warning(exception);
                }
            }
            // The no-rollup label shows when the folder is missing or no file qualified.
            this.lblNoRollup.Visible = !flag;
        }
    }
}
