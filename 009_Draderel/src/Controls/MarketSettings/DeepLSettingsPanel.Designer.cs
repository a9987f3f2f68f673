namespace Draderel.Controls.MarketSettings
{
  partial class DeepLSettingsPanel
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
      this.lblRakutenVariations = new System.Windows.Forms.Label();
      this.cbxSpracheDestination = new System.Windows.Forms.ComboBox();
      this.cbxShopDestination = new System.Windows.Forms.ComboBox();
      this.label1 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.cbxShopSource = new System.Windows.Forms.ComboBox();
      this.label4 = new System.Windows.Forms.Label();
      this.btnAddStopWord = new DevExpress.XtraEditors.SimpleButton();
      this.txeStopWord = new DevExpress.XtraEditors.TextEdit();
      this.btnAddHerstellerAsStopwords = new DevExpress.XtraEditors.SimpleButton();
      this.dgvDeepLStopwords = new System.Windows.Forms.DataGridView();
      this.SelfHersteller = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Delete = new System.Windows.Forms.DataGridViewButtonColumn();
      ((System.ComponentModel.ISupportInitialize)(this.txeStopWord.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dgvDeepLStopwords)).BeginInit();
      this.SuspendLayout();
      // 
      // lblRakutenVariations
      // 
      this.lblRakutenVariations.AutoSize = true;
      this.lblRakutenVariations.Location = new System.Drawing.Point(3, 208);
      this.lblRakutenVariations.Name = "lblRakutenVariations";
      this.lblRakutenVariations.Size = new System.Drawing.Size(0, 13);
      this.lblRakutenVariations.TabIndex = 3;
      // 
      // cbxSpracheDestination
      // 
      this.cbxSpracheDestination.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbxSpracheDestination.FormattingEnabled = true;
      this.cbxSpracheDestination.Location = new System.Drawing.Point(329, 25);
      this.cbxSpracheDestination.Name = "cbxSpracheDestination";
      this.cbxSpracheDestination.Size = new System.Drawing.Size(204, 21);
      this.cbxSpracheDestination.TabIndex = 4;
      // 
      // cbxShopDestination
      // 
      this.cbxShopDestination.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbxShopDestination.FormattingEnabled = true;
      this.cbxShopDestination.Location = new System.Drawing.Point(329, 79);
      this.cbxShopDestination.Name = "cbxShopDestination";
      this.cbxShopDestination.Size = new System.Drawing.Size(204, 21);
      this.cbxShopDestination.TabIndex = 5;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(8, 28);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(180, 13);
      this.label1.TabIndex = 6;
      this.label1.Text = "Sprache in die übersetzt werden soll:";
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(8, 82);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(250, 13);
      this.label2.TabIndex = 7;
      this.label2.Text = "Shop in den die Übersetzung eingefügt werden soll:";
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(8, 55);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(242, 13);
      this.label3.TabIndex = 9;
      this.label3.Text = "Shop aus dem die Text genommen werden sollen:";
      // 
      // cbxShopSource
      // 
      this.cbxShopSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbxShopSource.FormattingEnabled = true;
      this.cbxShopSource.Location = new System.Drawing.Point(329, 52);
      this.cbxShopSource.Name = "cbxShopSource";
      this.cbxShopSource.Size = new System.Drawing.Size(204, 21);
      this.cbxShopSource.TabIndex = 8;
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(8, 131);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(222, 13);
      this.label4.TabIndex = 42;
      this.label4.Text = "nicht zu übersetzendes Wort (sog. Stopword):";
      // 
      // btnAddStopWord
      // 
      this.btnAddStopWord.Location = new System.Drawing.Point(329, 156);
      this.btnAddStopWord.Name = "btnAddStopWord";
      this.btnAddStopWord.Size = new System.Drawing.Size(204, 23);
      this.btnAddStopWord.TabIndex = 41;
      this.btnAddStopWord.Text = "Stopword hinzufügen";
      this.btnAddStopWord.Click += new System.EventHandler(this.btnAddStopWord_Click);
      // 
      // txeStopWord
      // 
      this.txeStopWord.EditValue = "";
      this.txeStopWord.Location = new System.Drawing.Point(11, 158);
      this.txeStopWord.Name = "txeStopWord";
      this.txeStopWord.Properties.NullValuePrompt = "";
      this.txeStopWord.Properties.NullValuePromptShowForEmptyValue = true;
      this.txeStopWord.Size = new System.Drawing.Size(312, 20);
      this.txeStopWord.TabIndex = 40;
      // 
      // btnAddHerstellerAsStopwords
      // 
      this.btnAddHerstellerAsStopwords.Location = new System.Drawing.Point(329, 185);
      this.btnAddHerstellerAsStopwords.Name = "btnAddHerstellerAsStopwords";
      this.btnAddHerstellerAsStopwords.Size = new System.Drawing.Size(204, 23);
      this.btnAddHerstellerAsStopwords.TabIndex = 39;
      this.btnAddHerstellerAsStopwords.Text = "Hersteller nicht übersetzen";
      this.btnAddHerstellerAsStopwords.Click += new System.EventHandler(this.btnAddHerstellerAsStopwords_Click);
      // 
      // dgvDeepLStopwords
      // 
      this.dgvDeepLStopwords.AllowUserToAddRows = false;
      this.dgvDeepLStopwords.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.dgvDeepLStopwords.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dgvDeepLStopwords.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SelfHersteller,
            this.Delete});
      this.dgvDeepLStopwords.Location = new System.Drawing.Point(11, 227);
      this.dgvDeepLStopwords.Name = "dgvDeepLStopwords";
      this.dgvDeepLStopwords.RowHeadersVisible = false;
      this.dgvDeepLStopwords.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.dgvDeepLStopwords.Size = new System.Drawing.Size(522, 219);
      this.dgvDeepLStopwords.TabIndex = 38;
      this.dgvDeepLStopwords.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvDeepLStopwords_CellContentClick);
      // 
      // SelfHersteller
      // 
      this.SelfHersteller.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.SelfHersteller.HeaderText = "Stopword";
      this.SelfHersteller.Name = "SelfHersteller";
      this.SelfHersteller.ReadOnly = true;
      // 
      // Delete
      // 
      this.Delete.HeaderText = "Löschen";
      this.Delete.MinimumWidth = 60;
      this.Delete.Name = "Delete";
      this.Delete.ReadOnly = true;
      this.Delete.Width = 78;
      // 
      // DeepLSettingsPanel
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.Window;
      this.Controls.Add(this.label4);
      this.Controls.Add(this.btnAddStopWord);
      this.Controls.Add(this.txeStopWord);
      this.Controls.Add(this.btnAddHerstellerAsStopwords);
      this.Controls.Add(this.dgvDeepLStopwords);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.cbxShopSource);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.cbxShopDestination);
      this.Controls.Add(this.cbxSpracheDestination);
      this.Controls.Add(this.lblRakutenVariations);
      this.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
      this.Name = "DeepLSettingsPanel";
      this.Size = new System.Drawing.Size(550, 463);
      ((System.ComponentModel.ISupportInitialize)(this.txeStopWord.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dgvDeepLStopwords)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
    private System.Windows.Forms.Label lblRakutenVariations;
    private System.Windows.Forms.ComboBox cbxSpracheDestination;
    private System.Windows.Forms.ComboBox cbxShopDestination;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.ComboBox cbxShopSource;
    private System.Windows.Forms.Label label4;
    private DevExpress.XtraEditors.SimpleButton btnAddStopWord;
    private DevExpress.XtraEditors.TextEdit txeStopWord;
    private DevExpress.XtraEditors.SimpleButton btnAddHerstellerAsStopwords;
    private System.Windows.Forms.DataGridView dgvDeepLStopwords;
    private System.Windows.Forms.DataGridViewTextBoxColumn SelfHersteller;
    private System.Windows.Forms.DataGridViewButtonColumn Delete;
  }
}
