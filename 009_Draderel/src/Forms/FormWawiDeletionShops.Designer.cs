namespace Draderel.Forms
{
    partial class FormWawiDeletionShops
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormWawiDeletionShops));
			this.btnClose = new DevExpress.XtraEditors.SimpleButton();
			this.dgvWawiDeletion = new System.Windows.Forms.DataGridView();
			((System.ComponentModel.ISupportInitialize)(this.dgvWawiDeletion)).BeginInit();
			this.SuspendLayout();
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.Location = new System.Drawing.Point(300, 322);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 4;
			this.btnClose.Text = "Schließen";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// dgvWawiDeletion
			// 
			this.dgvWawiDeletion.AllowUserToAddRows = false;
			this.dgvWawiDeletion.AllowUserToDeleteRows = false;
			this.dgvWawiDeletion.AllowUserToResizeRows = false;
			this.dgvWawiDeletion.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.dgvWawiDeletion.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
			this.dgvWawiDeletion.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dgvWawiDeletion.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvWawiDeletion.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			this.dgvWawiDeletion.Location = new System.Drawing.Point(1, 1);
			this.dgvWawiDeletion.MultiSelect = false;
			this.dgvWawiDeletion.Name = "dgvWawiDeletion";
			this.dgvWawiDeletion.RowHeadersVisible = false;
			this.dgvWawiDeletion.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.dgvWawiDeletion.Size = new System.Drawing.Size(387, 299);
			this.dgvWawiDeletion.TabIndex = 3;
			this.dgvWawiDeletion.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvWawiDeletion_CellContentClick);
			// 
			// FormWawiDeletionShops
			// 
			this.Appearance.BackColor = System.Drawing.SystemColors.Window;
			this.Appearance.Options.UseBackColor = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(387, 357);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.dgvWawiDeletion);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
			this.Name = "FormWawiDeletionShops";
			this.Text = "!! MISSING TRANSLATION !!";
			((System.ComponentModel.ISupportInitialize)(this.dgvWawiDeletion)).EndInit();
			this.ResumeLayout(false);

        }

		#endregion
		private DevExpress.XtraEditors.SimpleButton btnClose;
		private System.Windows.Forms.DataGridView dgvWawiDeletion;
	}
}
