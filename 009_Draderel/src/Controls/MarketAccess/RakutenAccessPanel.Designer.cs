namespace Draderel.Controls.MarketAccess
{
  partial class RakutenAccessPanel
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
      this.grpApiKeys = new DevExpress.XtraEditors.GroupControl();
      this.lblHinweis = new System.Windows.Forms.Label();
      this.btnAdd = new DevExpress.XtraEditors.SimpleButton();
      this.txeApiKey = new DevExpress.XtraEditors.TextEdit();
      this.dgvApiKeys = new System.Windows.Forms.DataGridView();
      this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Column2 = new System.Windows.Forms.DataGridViewButtonColumn();
      this.splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(Draderel.Forms.FormWait), true, true, DevExpress.XtraSplashScreen.ParentType.WindowsForm);
      ((System.ComponentModel.ISupportInitialize)(this.grpApiKeys)).BeginInit();
      this.grpApiKeys.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.txeApiKey.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dgvApiKeys)).BeginInit();
      this.SuspendLayout();
      // 
      // grpApiKeys
      // 
      this.grpApiKeys.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.grpApiKeys.Controls.Add(this.lblHinweis);
      this.grpApiKeys.Controls.Add(this.btnAdd);
      this.grpApiKeys.Controls.Add(this.txeApiKey);
      this.grpApiKeys.Controls.Add(this.dgvApiKeys);
      this.grpApiKeys.Location = new System.Drawing.Point(16, 13);
      this.grpApiKeys.Name = "grpApiKeys";
      this.grpApiKeys.Size = new System.Drawing.Size(545, 268);
      this.grpApiKeys.TabIndex = 4;
      this.grpApiKeys.Text = "API Keys";
      // 
      // lblHinweis
      // 
      this.lblHinweis.AutoSize = true;
      this.lblHinweis.Location = new System.Drawing.Point(20, 235);
      this.lblHinweis.Name = "lblHinweis";
      this.lblHinweis.Size = new System.Drawing.Size(144, 13);
      this.lblHinweis.TabIndex = 7;
      this.lblHinweis.Text = "!! MISSING TRANSLATION !!";
      // 
      // btnAdd
      // 
      this.btnAdd.Location = new System.Drawing.Point(407, 194);
      this.btnAdd.Name = "btnAdd";
      this.btnAdd.Size = new System.Drawing.Size(98, 23);
      this.btnAdd.TabIndex = 6;
      this.btnAdd.Text = "!! MISSING TRANSLATION !!";
      this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
      // 
      // txeApiKey
      // 
      this.txeApiKey.Location = new System.Drawing.Point(23, 196);
      this.txeApiKey.Name = "txeApiKey";
      this.txeApiKey.Size = new System.Drawing.Size(365, 20);
      this.txeApiKey.TabIndex = 5;
      // 
      // dgvApiKeys
      // 
      this.dgvApiKeys.AllowUserToAddRows = false;
      this.dgvApiKeys.AllowUserToDeleteRows = false;
      this.dgvApiKeys.AllowUserToResizeColumns = false;
      this.dgvApiKeys.AllowUserToResizeRows = false;
      this.dgvApiKeys.BackgroundColor = System.Drawing.SystemColors.Window;
      this.dgvApiKeys.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.dgvApiKeys.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
      this.dgvApiKeys.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
      this.dgvApiKeys.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dgvApiKeys.ColumnHeadersVisible = false;
      this.dgvApiKeys.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2});
      this.dgvApiKeys.Location = new System.Drawing.Point(23, 30);
      this.dgvApiKeys.Name = "dgvApiKeys";
      this.dgvApiKeys.RowHeadersVisible = false;
      this.dgvApiKeys.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.dgvApiKeys.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.dgvApiKeys.Size = new System.Drawing.Size(503, 155);
      this.dgvApiKeys.TabIndex = 4;
      this.dgvApiKeys.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvApiKeys_CellContentClick);
      // 
      // Column1
      // 
      this.Column1.Frozen = true;
      this.Column1.HeaderText = "Column1";
      this.Column1.Name = "Column1";
      this.Column1.ReadOnly = true;
      this.Column1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      this.Column1.Width = 382;
      // 
      // Column2
      // 
      this.Column2.Frozen = true;
      this.Column2.HeaderText = "Column2";
      this.Column2.Name = "Column2";
      this.Column2.ReadOnly = true;
      this.Column2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      // 
      // RakutenAccessPanel
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.Window;
      this.Controls.Add(this.grpApiKeys);
      this.Name = "RakutenAccessPanel";
      this.Size = new System.Drawing.Size(583, 305);
      ((System.ComponentModel.ISupportInitialize)(this.grpApiKeys)).EndInit();
      this.grpApiKeys.ResumeLayout(false);
      this.grpApiKeys.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.txeApiKey.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dgvApiKeys)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion
    private DevExpress.XtraEditors.GroupControl grpApiKeys;
    private DevExpress.XtraEditors.SimpleButton btnAdd;
    private DevExpress.XtraEditors.TextEdit txeApiKey;
    private System.Windows.Forms.DataGridView dgvApiKeys;
    private System.Windows.Forms.Label lblHinweis;
    private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
    private System.Windows.Forms.DataGridViewButtonColumn Column2;
    private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;
  }
}
