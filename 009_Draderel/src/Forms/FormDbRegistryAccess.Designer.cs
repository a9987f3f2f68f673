namespace Draderel.Forms
{
    partial class FormDbRegistryAccess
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDbRegistryAccess));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblHead = new System.Windows.Forms.Label();
            this.lblInfo = new System.Windows.Forms.Label();
            this.lblHost = new System.Windows.Forms.Label();
            this.txeHost = new DevExpress.XtraEditors.TextEdit();
            this.lblSaPass = new System.Windows.Forms.Label();
            this.txePass = new DevExpress.XtraEditors.TextEdit();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(FormWait), true, true);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeHost.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txePass.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = Draderel.Properties.Resources.MessageBoxUnicornInfo;
            this.pictureBox1.Location = new System.Drawing.Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(100, 91);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // lblHead
            // 
            this.lblHead.AutoSize = true;
            this.lblHead.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHead.Location = new System.Drawing.Point(133, 12);
            this.lblHead.Name = "lblHead";
            this.lblHead.Size = new System.Drawing.Size(163, 19);
            this.lblHead.TabIndex = 1;
            this.lblHead.Text = "Datenbank Zugang";
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Location = new System.Drawing.Point(134, 54);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(271, 78);
            this.lblInfo.TabIndex = 2;
            this.lblInfo.Text = resources.GetString("lblInfo.Text");
            // 
            // lblHost
            // 
            this.lblHost.AutoSize = true;
            this.lblHost.Location = new System.Drawing.Point(12, 176);
            this.lblHost.Name = "lblHost";
            this.lblHost.Size = new System.Drawing.Size(29, 13);
            this.lblHost.TabIndex = 3;
            this.lblHost.Text = "Host";
            // 
            // txeHost
            // 
            this.txeHost.Location = new System.Drawing.Point(137, 173);
            this.txeHost.Name = "txeHost";
            this.txeHost.Properties.NullValuePrompt = "localhost\\DRADEREL1 bzw. 127.0.0.1,1433\\DRADEREL1";
            this.txeHost.Properties.NullValuePromptShowForEmptyValue = true;
            this.txeHost.Size = new System.Drawing.Size(288, 20);
            this.txeHost.TabIndex = 4;
            // 
            // lblSaPass
            // 
            this.lblSaPass.AutoSize = true;
            this.lblSaPass.Location = new System.Drawing.Point(12, 202);
            this.lblSaPass.Name = "lblSaPass";
            this.lblSaPass.Size = new System.Drawing.Size(68, 13);
            this.lblSaPass.TabIndex = 5;
            this.lblSaPass.Text = "SA-Passwort";
            // 
            // txePass
            // 
            this.txePass.Location = new System.Drawing.Point(137, 199);
            this.txePass.Name = "txePass";
            this.txePass.Properties.PasswordChar = '*';
            this.txePass.Properties.UseSystemPasswordChar = true;
            this.txePass.Size = new System.Drawing.Size(288, 20);
            this.txePass.TabIndex = 6;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(350, 237);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 7;
            this.btnSave.Text = "Speichern";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // FormDbRegistryAccess
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(447, 281);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.txePass);
            this.Controls.Add(this.lblSaPass);
            this.Controls.Add(this.txeHost);
            this.Controls.Add(this.lblHost);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.lblHead);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.Name = "FormDbRegistryAccess";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Datenbank Zugang";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeHost.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txePass.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblHead;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Label lblHost;
        private DevExpress.XtraEditors.TextEdit txeHost;
        private System.Windows.Forms.Label lblSaPass;
        private DevExpress.XtraEditors.TextEdit txePass;
        private DevExpress.XtraEditors.SimpleButton btnSave;
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;
    }
}
