namespace Draderel.Controls.MarketSettings
{
    partial class Check24SettingsPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.dgvCustomAttribute = new System.Windows.Forms.DataGridView();
            this.CustomAttribut = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Delete = new System.Windows.Forms.DataGridViewButtonColumn();
            this.lblSelfHerstellerTitle = new System.Windows.Forms.Label();
            this.cbxAttribute = new System.Windows.Forms.ComboBox();
            this.btnAddSelftHersteller = new System.Windows.Forms.Button();
            this.cheDisallowWawiInvoiceCreation = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCustomAttribute)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvCustomAttribute
            // 
            this.dgvCustomAttribute.AllowUserToAddRows = false;
            this.dgvCustomAttribute.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvCustomAttribute.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCustomAttribute.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.CustomAttribut,
            this.Delete});
            this.dgvCustomAttribute.Location = new System.Drawing.Point(8, 68);
            this.dgvCustomAttribute.Name = "dgvCustomAttribute";
            this.dgvCustomAttribute.RowHeadersVisible = false;
            this.dgvCustomAttribute.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvCustomAttribute.Size = new System.Drawing.Size(409, 165);
            this.dgvCustomAttribute.TabIndex = 0;
            this.dgvCustomAttribute.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvCustomAttribute_CellContentClick);
            // 
            // CustomAttribut
            // 
            this.CustomAttribut.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.CustomAttribut.HeaderText = "Attribut";
            this.CustomAttribut.Name = "CustomAttribut";
            this.CustomAttribut.ReadOnly = true;
            // 
            // Delete
            // 
            this.Delete.HeaderText = "Löschen";
            this.Delete.MinimumWidth = 60;
            this.Delete.Name = "Delete";
            this.Delete.ReadOnly = true;
            this.Delete.Width = 78;
            // 
            // lblSelfHerstellerTitle
            // 
            this.lblSelfHerstellerTitle.AutoSize = true;
            this.lblSelfHerstellerTitle.Location = new System.Drawing.Point(14, 43);
            this.lblSelfHerstellerTitle.Name = "lblSelfHerstellerTitle";
            this.lblSelfHerstellerTitle.Size = new System.Drawing.Size(125, 13);
            this.lblSelfHerstellerTitle.TabIndex = 3;
            this.lblSelfHerstellerTitle.Text = "Zu übertragene Attribute:";
            // 
            // cbxAttribute
            // 
            this.cbxAttribute.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxAttribute.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxAttribute.FormattingEnabled = true;
            this.cbxAttribute.Location = new System.Drawing.Point(8, 248);
            this.cbxAttribute.Name = "cbxAttribute";
            this.cbxAttribute.Size = new System.Drawing.Size(328, 21);
            this.cbxAttribute.TabIndex = 1;
            // 
            // btnAddSelftHersteller
            // 
            this.btnAddSelftHersteller.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddSelftHersteller.Location = new System.Drawing.Point(342, 248);
            this.btnAddSelftHersteller.Name = "btnAddSelftHersteller";
            this.btnAddSelftHersteller.Size = new System.Drawing.Size(75, 23);
            this.btnAddSelftHersteller.TabIndex = 2;
            this.btnAddSelftHersteller.Text = "Hinzufügen";
            this.btnAddSelftHersteller.UseVisualStyleBackColor = true;
            this.btnAddSelftHersteller.Click += new System.EventHandler(this.btnAddSelftHersteller_Click);
            // 
            // cheDisallowWawiInvoiceCreation
            // 
            this.cheDisallowWawiInvoiceCreation.AutoSize = true;
            this.cheDisallowWawiInvoiceCreation.Location = new System.Drawing.Point(8, 12);
            this.cheDisallowWawiInvoiceCreation.Name = "cheDisallowWawiInvoiceCreation";
            this.cheDisallowWawiInvoiceCreation.Size = new System.Drawing.Size(226, 17);
            this.cheDisallowWawiInvoiceCreation.TabIndex = 4;
            this.cheDisallowWawiInvoiceCreation.Text = "Verhindere Rechnungserzeugung in Wawi";
            this.cheDisallowWawiInvoiceCreation.UseVisualStyleBackColor = true;
            // 
            // Check24SettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.cheDisallowWawiInvoiceCreation);
            this.Controls.Add(this.btnAddSelftHersteller);
            this.Controls.Add(this.cbxAttribute);
            this.Controls.Add(this.lblSelfHerstellerTitle);
            this.Controls.Add(this.dgvCustomAttribute);
            this.Name = "Check24SettingsPanel";
            this.Size = new System.Drawing.Size(437, 276);
            ((System.ComponentModel.ISupportInitialize)(this.dgvCustomAttribute)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView dgvCustomAttribute;
        private System.Windows.Forms.Label lblSelfHerstellerTitle;
        private System.Windows.Forms.ComboBox cbxAttribute;
        private System.Windows.Forms.Button btnAddSelftHersteller;
        private System.Windows.Forms.DataGridViewTextBoxColumn CustomAttribut;
        private System.Windows.Forms.DataGridViewButtonColumn Delete;
        private System.Windows.Forms.CheckBox cheDisallowWawiInvoiceCreation;
    }
}
