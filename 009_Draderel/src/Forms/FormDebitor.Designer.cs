namespace Draderel.Forms
{
    partial class FormDebitor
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

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDebitor));
            this.cheDebitorActive = new DevExpress.XtraEditors.CheckEdit();
            this.grpSammelkonten = new DevExpress.XtraEditors.GroupControl();
            this.btnSettingNachname = new DevExpress.XtraEditors.SimpleButton();
            this.btnSettingZahlungsart = new DevExpress.XtraEditors.SimpleButton();
            this.txeFestesKonto = new DevExpress.XtraEditors.TextEdit();
            this.rdgSammelkonten = new DevExpress.XtraEditors.RadioGroup();
            this.rdgMethod = new DevExpress.XtraEditors.RadioGroup();
            this.btnSafe = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.cheDebitorActive.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSammelkonten)).BeginInit();
            this.grpSammelkonten.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txeFestesKonto.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdgSammelkonten.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdgMethod.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cheDebitorActive
            // 
            this.cheDebitorActive.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cheDebitorActive.Location = new System.Drawing.Point(13, 13);
            this.cheDebitorActive.Name = "cheDebitorActive";
            this.cheDebitorActive.Properties.Caption = "Debitorennummer bei Neukunden vergeben";
            this.cheDebitorActive.Size = new System.Drawing.Size(390, 19);
            this.cheDebitorActive.TabIndex = 0;
            // 
            // grpSammelkonten
            // 
            this.grpSammelkonten.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.grpSammelkonten.Controls.Add(this.btnSettingNachname);
            this.grpSammelkonten.Controls.Add(this.btnSettingZahlungsart);
            this.grpSammelkonten.Controls.Add(this.txeFestesKonto);
            this.grpSammelkonten.Controls.Add(this.rdgSammelkonten);
            this.grpSammelkonten.Enabled = false;
            this.grpSammelkonten.Location = new System.Drawing.Point(13, 94);
            this.grpSammelkonten.Name = "grpSammelkonten";
            this.grpSammelkonten.Size = new System.Drawing.Size(388, 147);
            this.grpSammelkonten.TabIndex = 1;
            this.grpSammelkonten.Text = "Sammelkonten";
            // 
            // btnSettingNachname
            // 
            this.btnSettingNachname.Location = new System.Drawing.Point(277, 109);
            this.btnSettingNachname.Name = "btnSettingNachname";
            this.btnSettingNachname.Size = new System.Drawing.Size(93, 23);
            this.btnSettingNachname.TabIndex = 3;
            this.btnSettingNachname.Text = "Einstellen";
            this.btnSettingNachname.Click += new System.EventHandler(this.btnSettingNachname_Click);
            // 
            // btnSettingZahlungsart
            // 
            this.btnSettingZahlungsart.Location = new System.Drawing.Point(277, 71);
            this.btnSettingZahlungsart.Name = "btnSettingZahlungsart";
            this.btnSettingZahlungsart.Size = new System.Drawing.Size(93, 23);
            this.btnSettingZahlungsart.TabIndex = 2;
            this.btnSettingZahlungsart.Text = "Einstellen";
            this.btnSettingZahlungsart.Click += new System.EventHandler(this.btnSettingZahlungsart_Click);
            // 
            // txeFestesKonto
            // 
            this.txeFestesKonto.EditValue = "000000000";
            this.txeFestesKonto.Location = new System.Drawing.Point(277, 36);
            this.txeFestesKonto.Name = "txeFestesKonto";
            this.txeFestesKonto.Properties.Mask.EditMask = "\\d\\d\\d\\d\\d\\d\\d\\d\\d";
            this.txeFestesKonto.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.txeFestesKonto.Properties.Mask.ShowPlaceHolders = false;
            this.txeFestesKonto.Size = new System.Drawing.Size(93, 20);
            this.txeFestesKonto.TabIndex = 1;
            // 
            // rdgSammelkonten
            // 
            this.rdgSammelkonten.Location = new System.Drawing.Point(5, 24);
            this.rdgSammelkonten.Name = "rdgSammelkonten";
            this.rdgSammelkonten.Properties.Appearance.BackColor = System.Drawing.Color.White;
            this.rdgSammelkonten.Properties.Appearance.Options.UseBackColor = true;
            this.rdgSammelkonten.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.rdgSammelkonten.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "festes Sammelkonto für diesen Shop:"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Sammelkonto je Zahlungsart"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Sammelkonto nach 1. Buchstabe vom Nachnamen")});
            this.rdgSammelkonten.Size = new System.Drawing.Size(378, 117);
            this.rdgSammelkonten.TabIndex = 0;
            // 
            // rdgMethod
            // 
            this.rdgMethod.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.rdgMethod.Enabled = false;
            this.rdgMethod.Location = new System.Drawing.Point(12, 38);
            this.rdgMethod.Name = "rdgMethod";
            this.rdgMethod.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.rdgMethod.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "nächste freie Debitorennummer verwenden"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Sammelkonten verwenden")});
            this.rdgMethod.Size = new System.Drawing.Size(391, 50);
            this.rdgMethod.TabIndex = 3;
            // 
            // btnSafe
            // 
            this.btnSafe.Location = new System.Drawing.Point(236, 258);
            this.btnSafe.Name = "btnSafe";
            this.btnSafe.Size = new System.Drawing.Size(75, 23);
            this.btnSafe.TabIndex = 4;
            this.btnSafe.Text = "Speichern";
            this.btnSafe.Click += new System.EventHandler(this.btnSafe_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(328, 258);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FormDebitor
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(415, 293);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSafe);
            this.Controls.Add(this.rdgMethod);
            this.Controls.Add(this.grpSammelkonten);
            this.Controls.Add(this.cheDebitorActive);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.Name = "FormDebitor";
            this.Text = "Debitoren Einstellungen";
            ((System.ComponentModel.ISupportInitialize)(this.cheDebitorActive.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSammelkonten)).EndInit();
            this.grpSammelkonten.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txeFestesKonto.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdgSammelkonten.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdgMethod.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private DevExpress.XtraEditors.CheckEdit cheDebitorActive;
        private DevExpress.XtraEditors.GroupControl grpSammelkonten;
        private DevExpress.XtraEditors.RadioGroup rdgMethod;
        private DevExpress.XtraEditors.RadioGroup rdgSammelkonten;
        private DevExpress.XtraEditors.SimpleButton btnSettingNachname;
        private DevExpress.XtraEditors.SimpleButton btnSettingZahlungsart;
        private DevExpress.XtraEditors.TextEdit txeFestesKonto;
        private DevExpress.XtraEditors.SimpleButton btnSafe;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
    }
}
