namespace Draderel.Forms
{
    partial class FormLostPassword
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormLostPassword));
            this.label1 = new System.Windows.Forms.Label();
            this.lblKdNr = new System.Windows.Forms.Label();
            this.txeKdNr = new DevExpress.XtraEditors.TextEdit();
            this.txeLicKey = new DevExpress.XtraEditors.TextEdit();
            this.lblLicKey = new System.Windows.Forms.Label();
            this.txeUser = new DevExpress.XtraEditors.TextEdit();
            this.lblUser = new System.Windows.Forms.Label();
            this.txePass = new DevExpress.XtraEditors.TextEdit();
            this.lblPass = new System.Windows.Forms.Label();
            this.txePassAgain = new DevExpress.XtraEditors.TextEdit();
            this.lblPassAgain = new System.Windows.Forms.Label();
            this.btnSafe = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.lblLostKdNrKey = new System.Windows.Forms.Label();
            this.lblPflichtfeld = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.txeKdNr.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeLicKey.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeUser.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txePass.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txePassAgain.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(35, 48);
            this.label1.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(288, 34);
            this.label1.TabIndex = 0;
            this.label1.Text = "Login zurücksetzen";
            // 
            // lblKdNr
            // 
            this.lblKdNr.AutoSize = true;
            this.lblKdNr.Location = new System.Drawing.Point(37, 163);
            this.lblKdNr.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblKdNr.Name = "lblKdNr";
            this.lblKdNr.Size = new System.Drawing.Size(158, 24);
            this.lblKdNr.TabIndex = 1;
            this.lblKdNr.Text = "Kundennummer:";
            // 
            // txeKdNr
            // 
            this.txeKdNr.Location = new System.Drawing.Point(312, 157);
            this.txeKdNr.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.txeKdNr.Name = "txeKdNr";
            this.txeKdNr.Size = new System.Drawing.Size(397, 30);
            this.txeKdNr.TabIndex = 2;
            this.txeKdNr.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txeKdNr_KeyDown);
            // 
            // txeLicKey
            // 
            this.txeLicKey.Location = new System.Drawing.Point(312, 203);
            this.txeLicKey.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.txeLicKey.Name = "txeLicKey";
            this.txeLicKey.Size = new System.Drawing.Size(397, 30);
            this.txeLicKey.TabIndex = 4;
            this.txeLicKey.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txeKdNr_KeyDown);
            // 
            // lblLicKey
            // 
            this.lblLicKey.AutoSize = true;
            this.lblLicKey.Location = new System.Drawing.Point(37, 209);
            this.lblLicKey.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblLicKey.Name = "lblLicKey";
            this.lblLicKey.Size = new System.Drawing.Size(103, 24);
            this.lblLicKey.TabIndex = 3;
            this.lblLicKey.Text = "Lizenzkey:";
            // 
            // txeUser
            // 
            this.txeUser.Location = new System.Drawing.Point(312, 299);
            this.txeUser.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.txeUser.Name = "txeUser";
            this.txeUser.Size = new System.Drawing.Size(397, 30);
            this.txeUser.TabIndex = 6;
            this.txeUser.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txeKdNr_KeyDown);
            // 
            // lblUser
            // 
            this.lblUser.AutoSize = true;
            this.lblUser.Location = new System.Drawing.Point(37, 304);
            this.lblUser.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(203, 24);
            this.lblUser.TabIndex = 5;
            this.lblUser.Text = "neuer Benutzername:";
            // 
            // txePass
            // 
            this.txePass.Location = new System.Drawing.Point(312, 345);
            this.txePass.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.txePass.Name = "txePass";
            this.txePass.Properties.PasswordChar = '*';
            this.txePass.Size = new System.Drawing.Size(397, 30);
            this.txePass.TabIndex = 8;
            this.txePass.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txeKdNr_KeyDown);
            // 
            // lblPass
            // 
            this.lblPass.AutoSize = true;
            this.lblPass.Location = new System.Drawing.Point(37, 350);
            this.lblPass.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblPass.Name = "lblPass";
            this.lblPass.Size = new System.Drawing.Size(156, 24);
            this.lblPass.TabIndex = 7;
            this.lblPass.Text = "neues Passwort:";
            // 
            // txePassAgain
            // 
            this.txePassAgain.Location = new System.Drawing.Point(312, 391);
            this.txePassAgain.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.txePassAgain.Name = "txePassAgain";
            this.txePassAgain.Properties.PasswordChar = '*';
            this.txePassAgain.Size = new System.Drawing.Size(397, 30);
            this.txePassAgain.TabIndex = 10;
            this.txePassAgain.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txeKdNr_KeyDown);
            // 
            // lblPassAgain
            // 
            this.lblPassAgain.AutoSize = true;
            this.lblPassAgain.Location = new System.Drawing.Point(37, 396);
            this.lblPassAgain.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblPassAgain.Name = "lblPassAgain";
            this.lblPassAgain.Size = new System.Drawing.Size(271, 24);
            this.lblPassAgain.TabIndex = 9;
            this.lblPassAgain.Text = "neues Passwort wiederholen:";
            // 
            // btnSafe
            // 
            this.btnSafe.Location = new System.Drawing.Point(448, 483);
            this.btnSafe.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.btnSafe.Name = "btnSafe";
            this.btnSafe.Size = new System.Drawing.Size(125, 41);
            this.btnSafe.TabIndex = 11;
            this.btnSafe.Text = "Speichern";
            this.btnSafe.Click += new System.EventHandler(this.btnSafe_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(583, 483);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(125, 41);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblLostKdNrKey
            // 
            this.lblLostKdNrKey.AutoSize = true;
            this.lblLostKdNrKey.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLostKdNrKey.ForeColor = System.Drawing.Color.Blue;
            this.lblLostKdNrKey.Location = new System.Drawing.Point(307, 244);
            this.lblLostKdNrKey.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblLostKdNrKey.Name = "lblLostKdNrKey";
            this.lblLostKdNrKey.Size = new System.Drawing.Size(319, 19);
            this.lblLostKdNrKey.TabIndex = 13;
            this.lblLostKdNrKey.Text = "Kundennummer oder Lizenzkey vergessen ?";
            this.lblLostKdNrKey.Click += new System.EventHandler(this.lblLostKdNrKey_Click);
            // 
            // lblPflichtfeld
            // 
            this.lblPflichtfeld.AutoSize = true;
            this.lblPflichtfeld.Location = new System.Drawing.Point(37, 446);
            this.lblPflichtfeld.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblPflichtfeld.Name = "lblPflichtfeld";
            this.lblPflichtfeld.Size = new System.Drawing.Size(257, 24);
            this.lblPflichtfeld.TabIndex = 14;
            this.lblPflichtfeld.Text = "Alle Felder sind Pflichtfelder";
            // 
            // FormLostPassword
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 23F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(730, 545);
            this.Controls.Add(this.lblPflichtfeld);
            this.Controls.Add(this.lblLostKdNrKey);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSafe);
            this.Controls.Add(this.txePassAgain);
            this.Controls.Add(this.lblPassAgain);
            this.Controls.Add(this.txePass);
            this.Controls.Add(this.lblPass);
            this.Controls.Add(this.txeUser);
            this.Controls.Add(this.lblUser);
            this.Controls.Add(this.txeLicKey);
            this.Controls.Add(this.lblLicKey);
            this.Controls.Add(this.txeKdNr);
            this.Controls.Add(this.lblKdNr);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.Margin = new System.Windows.Forms.Padding(8, 9, 8, 9);
            this.Name = "FormLostPassword";
            this.Text = "Login zurücksetzen";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.txeKdNr.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeLicKey.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeUser.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txePass.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txePassAgain.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblKdNr;
        private DevExpress.XtraEditors.TextEdit txeKdNr;
        private DevExpress.XtraEditors.TextEdit txeLicKey;
        private System.Windows.Forms.Label lblLicKey;
        private DevExpress.XtraEditors.TextEdit txeUser;
        private System.Windows.Forms.Label lblUser;
        private DevExpress.XtraEditors.TextEdit txePass;
        private System.Windows.Forms.Label lblPass;
        private DevExpress.XtraEditors.TextEdit txePassAgain;
        private System.Windows.Forms.Label lblPassAgain;
        private DevExpress.XtraEditors.SimpleButton btnSafe;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private System.Windows.Forms.Label lblLostKdNrKey;
        private System.Windows.Forms.Label lblPflichtfeld;
    }
}
