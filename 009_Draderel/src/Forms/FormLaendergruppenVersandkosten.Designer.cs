namespace Draderel.Forms
{
    partial class FormLaendergruppenVersandkosten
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormLaendergruppenVersandkosten));
            this.lblVk = new System.Windows.Forms.Label();
            this.txeVk = new DevExpress.XtraEditors.TextEdit();
            this.btnDach = new DevExpress.XtraEditors.SimpleButton();
            this.btnEu = new DevExpress.XtraEditors.SimpleButton();
            this.btnEuropa = new DevExpress.XtraEditors.SimpleButton();
            this.btnNordamerika = new DevExpress.XtraEditors.SimpleButton();
            this.btnSuedamerika = new DevExpress.XtraEditors.SimpleButton();
            this.btnAsien = new DevExpress.XtraEditors.SimpleButton();
            this.btnAfrika = new DevExpress.XtraEditors.SimpleButton();
            this.btnWelt = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.txeTage = new DevExpress.XtraEditors.TextEdit();
            this.lblTage = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.txeVk.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeTage.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblVk
            // 
            this.lblVk.AutoSize = true;
            this.lblVk.Location = new System.Drawing.Point(22, 26);
            this.lblVk.Name = "lblVk";
            this.lblVk.Size = new System.Drawing.Size(82, 13);
            this.lblVk.TabIndex = 0;
            this.lblVk.Text = "Versandkosten:";
            // 
            // txeVk
            // 
            this.txeVk.Location = new System.Drawing.Point(121, 23);
            this.txeVk.Name = "txeVk";
            this.txeVk.Properties.Mask.EditMask = "f";
            this.txeVk.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txeVk.Size = new System.Drawing.Size(75, 20);
            this.txeVk.TabIndex = 1;
            // 
            // btnDach
            // 
            this.btnDach.Location = new System.Drawing.Point(25, 100);
            this.btnDach.Name = "btnDach";
            this.btnDach.Size = new System.Drawing.Size(75, 23);
            this.btnDach.TabIndex = 2;
            this.btnDach.Text = "D-A-CH";
            this.btnDach.Click += new System.EventHandler(this.btnDach_Click);
            // 
            // btnEu
            // 
            this.btnEu.Location = new System.Drawing.Point(121, 100);
            this.btnEu.Name = "btnEu";
            this.btnEu.Size = new System.Drawing.Size(75, 23);
            this.btnEu.TabIndex = 3;
            this.btnEu.Text = "EU";
            this.btnEu.Click += new System.EventHandler(this.btnEu_Click);
            // 
            // btnEuropa
            // 
            this.btnEuropa.Location = new System.Drawing.Point(25, 129);
            this.btnEuropa.Name = "btnEuropa";
            this.btnEuropa.Size = new System.Drawing.Size(75, 23);
            this.btnEuropa.TabIndex = 4;
            this.btnEuropa.Text = "Europa";
            this.btnEuropa.Click += new System.EventHandler(this.btnEuropa_Click);
            // 
            // btnNordamerika
            // 
            this.btnNordamerika.Location = new System.Drawing.Point(121, 129);
            this.btnNordamerika.Name = "btnNordamerika";
            this.btnNordamerika.Size = new System.Drawing.Size(75, 23);
            this.btnNordamerika.TabIndex = 5;
            this.btnNordamerika.Text = "Nordamerika";
            this.btnNordamerika.Click += new System.EventHandler(this.btnNordamerika_Click);
            // 
            // btnSuedamerika
            // 
            this.btnSuedamerika.Location = new System.Drawing.Point(25, 158);
            this.btnSuedamerika.Name = "btnSuedamerika";
            this.btnSuedamerika.Size = new System.Drawing.Size(75, 23);
            this.btnSuedamerika.TabIndex = 6;
            this.btnSuedamerika.Text = "Südamerika";
            this.btnSuedamerika.Click += new System.EventHandler(this.btnSuedamerika_Click);
            // 
            // btnAsien
            // 
            this.btnAsien.Location = new System.Drawing.Point(121, 158);
            this.btnAsien.Name = "btnAsien";
            this.btnAsien.Size = new System.Drawing.Size(75, 23);
            this.btnAsien.TabIndex = 7;
            this.btnAsien.Text = "Asien";
            this.btnAsien.Click += new System.EventHandler(this.btnAsien_Click);
            // 
            // btnAfrika
            // 
            this.btnAfrika.Location = new System.Drawing.Point(25, 187);
            this.btnAfrika.Name = "btnAfrika";
            this.btnAfrika.Size = new System.Drawing.Size(75, 23);
            this.btnAfrika.TabIndex = 8;
            this.btnAfrika.Text = "Afrika";
            this.btnAfrika.Click += new System.EventHandler(this.btnAfrika_Click);
            // 
            // btnWelt
            // 
            this.btnWelt.Location = new System.Drawing.Point(121, 187);
            this.btnWelt.Name = "btnWelt";
            this.btnWelt.Size = new System.Drawing.Size(75, 23);
            this.btnWelt.TabIndex = 9;
            this.btnWelt.Text = "Welt";
            this.btnWelt.Click += new System.EventHandler(this.btnWelt_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(121, 242);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txeTage
            // 
            this.txeTage.Location = new System.Drawing.Point(121, 49);
            this.txeTage.Name = "txeTage";
            this.txeTage.Properties.Mask.EditMask = "f";
            this.txeTage.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txeTage.Size = new System.Drawing.Size(75, 20);
            this.txeTage.TabIndex = 11;
            // 
            // lblTage
            // 
            this.lblTage.AutoSize = true;
            this.lblTage.Location = new System.Drawing.Point(22, 52);
            this.lblTage.Name = "lblTage";
            this.lblTage.Size = new System.Drawing.Size(62, 13);
            this.lblTage.TabIndex = 12;
            this.lblTage.Text = "LieferTage:";
            // 
            // FormLaendergruppenVersandkosten
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(211, 277);
            this.Controls.Add(this.lblTage);
            this.Controls.Add(this.txeTage);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnWelt);
            this.Controls.Add(this.btnAfrika);
            this.Controls.Add(this.btnAsien);
            this.Controls.Add(this.btnSuedamerika);
            this.Controls.Add(this.btnNordamerika);
            this.Controls.Add(this.btnEuropa);
            this.Controls.Add(this.btnEu);
            this.Controls.Add(this.btnDach);
            this.Controls.Add(this.txeVk);
            this.Controls.Add(this.lblVk);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.Name = "FormLaendergruppenVersandkosten";
            this.Text = "Ländergruppen";
            ((System.ComponentModel.ISupportInitialize)(this.txeVk.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeTage.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label lblVk;
        private DevExpress.XtraEditors.TextEdit txeVk;
        private DevExpress.XtraEditors.SimpleButton btnDach;
        private DevExpress.XtraEditors.SimpleButton btnEu;
        private DevExpress.XtraEditors.SimpleButton btnEuropa;
        private DevExpress.XtraEditors.SimpleButton btnNordamerika;
        private DevExpress.XtraEditors.SimpleButton btnSuedamerika;
        private DevExpress.XtraEditors.SimpleButton btnAsien;
        private DevExpress.XtraEditors.SimpleButton btnAfrika;
        private DevExpress.XtraEditors.SimpleButton btnWelt;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.TextEdit txeTage;
        private System.Windows.Forms.Label lblTage;
    }
}
