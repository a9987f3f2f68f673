namespace Draderel.Forms
{
    partial class FormWawiDeletion
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormWawiDeletion));
            this.dgvWawiDeletion = new System.Windows.Forms.DataGridView();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(FormWait), true, true);
            this.lblSearch = new System.Windows.Forms.Label();
            this.txbSearch = new System.Windows.Forms.TextBox();
            this.btnSearch = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.dgvWawiDeletion)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvWawiDeletion
            // 
            this.dgvWawiDeletion.AllowUserToAddRows = false;
            this.dgvWawiDeletion.AllowUserToDeleteRows = false;
            this.dgvWawiDeletion.AllowUserToResizeRows = false;
            this.dgvWawiDeletion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.dgvWawiDeletion.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvWawiDeletion.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvWawiDeletion.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvWawiDeletion.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvWawiDeletion.Location = new System.Drawing.Point(0, 0);
            this.dgvWawiDeletion.MultiSelect = false;
            this.dgvWawiDeletion.Name = "dgvWawiDeletion";
            this.dgvWawiDeletion.RowHeadersVisible = false;
            this.dgvWawiDeletion.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvWawiDeletion.Size = new System.Drawing.Size(415, 333);
            this.dgvWawiDeletion.TabIndex = 0;
            this.dgvWawiDeletion.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvWawiDeletion_CellContentClick);
            this.dgvWawiDeletion.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvWawiDeletion_ColumnHeaderMouseClick);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(328, 385);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Schließen";
            this.btnClose.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblSearch
            // 
            this.lblSearch.AutoSize = true;
            this.lblSearch.Location = new System.Drawing.Point(12, 346);
            this.lblSearch.Name = "lblSearch";
            this.lblSearch.Size = new System.Drawing.Size(40, 13);
            this.lblSearch.TabIndex = 3;
            this.lblSearch.Text = "Suche:";
            // 
            // txbSearch
            // 
            this.txbSearch.Location = new System.Drawing.Point(58, 343);
            this.txbSearch.Name = "txbSearch";
            this.txbSearch.Size = new System.Drawing.Size(264, 21);
            this.txbSearch.TabIndex = 4;
            // 
            // btnSearch
            // 
            this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearch.Location = new System.Drawing.Point(328, 342);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(75, 23);
            this.btnSearch.TabIndex = 5;
            this.btnSearch.Text = "Suchen";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // FormWawiDeletion
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(415, 420);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.txbSearch);
            this.Controls.Add(this.lblSearch);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.dgvWawiDeletion);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.Name = "FormWawiDeletion";
            this.Text = "!! MISSING TRANSLATION !!";
            this.Shown += new System.EventHandler(this.FormVersandKlassenMapping_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.dgvWawiDeletion)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.DataGridView dgvWawiDeletion;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;
        private System.Windows.Forms.Label lblSearch;
        private System.Windows.Forms.TextBox txbSearch;
        private DevExpress.XtraEditors.SimpleButton btnSearch;
    }
}
