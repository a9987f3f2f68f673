namespace Draderel.Forms
{
    partial class FormTimeRangePicker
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTimeRangePicker));
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.timeFrame = new Draderel.Controls.TimeFrame();
            this.picClock = new System.Windows.Forms.PictureBox();
            this.lblRunTime = new System.Windows.Forms.Label();
            this.lblRunTimeDescription = new System.Windows.Forms.Label();
            this.btnImport = new DevExpress.XtraEditors.SimpleButton();
            this.btnExport = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.picClock)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.LookAndFeel.SkinName = "Office 2010 Silver";
            this.btnOk.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnOk.Location = new System.Drawing.Point(732, 364);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // timeFrame
            // 
            this.timeFrame.GridBack = System.Drawing.Color.White;
            this.timeFrame.HotTrack = System.Drawing.Color.Red;
            this.timeFrame.Location = new System.Drawing.Point(12, 179);
            this.timeFrame.Name = "timeFrame";
            this.timeFrame.Selected = System.Drawing.SystemColors.Highlight;
            this.timeFrame.Size = new System.Drawing.Size(832, 160);
            this.timeFrame.TabIndex = 0;
            // 
            // picClock
            // 
            this.picClock.Image = global::Draderel.Properties.Resources.clock;
            this.picClock.Location = new System.Drawing.Point(33, 24);
            this.picClock.Name = "picClock";
            this.picClock.Size = new System.Drawing.Size(120, 119);
            this.picClock.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picClock.TabIndex = 2;
            this.picClock.TabStop = false;
            // 
            // lblRunTime
            // 
            this.lblRunTime.AutoSize = true;
            this.lblRunTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRunTime.Location = new System.Drawing.Point(173, 24);
            this.lblRunTime.Name = "lblRunTime";
            this.lblRunTime.Size = new System.Drawing.Size(264, 33);
            this.lblRunTime.TabIndex = 3;
            this.lblRunTime.Text = "Laufzeit auswählen";
            // 
            // lblRunTimeDescription
            // 
            this.lblRunTimeDescription.AutoSize = true;
            this.lblRunTimeDescription.Location = new System.Drawing.Point(176, 91);
            this.lblRunTimeDescription.Name = "lblRunTimeDescription";
            this.lblRunTimeDescription.Size = new System.Drawing.Size(471, 26);
            this.lblRunTimeDescription.TabIndex = 4;
            this.lblRunTimeDescription.Text = "Bitte wählen Sie durch markieren mit der Maus die Laufzeiten aus, an denen der unicorn 2 Dienst \r\nfür diesen Shop (Markplatz: {0}, Shopname: {1}) {2} abgleichen soll.";
            // 
            // btnImport
            // 
            this.btnImport.LookAndFeel.SkinName = "Office 2010 Silver";
            this.btnImport.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnImport.Location = new System.Drawing.Point(732, 86);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(75, 23);
            this.btnImport.TabIndex = 5;
            this.btnImport.Text = "Import";
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnExport
            // 
            this.btnExport.LookAndFeel.SkinName = "Office 2010 Silver";
            this.btnExport.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnExport.Location = new System.Drawing.Point(732, 115);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(75, 23);
            this.btnExport.TabIndex = 6;
            this.btnExport.Text = "Export";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // FormTimeRangePicker
            // 
            this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(819, 402);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.lblRunTimeDescription);
            this.Controls.Add(this.lblRunTime);
            this.Controls.Add(this.picClock);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.timeFrame);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormTimeRangePicker";
            this.Text = "unicorn 2";
            ((System.ComponentModel.ISupportInitialize)(this.picClock)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private Controls.TimeFrame timeFrame;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private System.Windows.Forms.PictureBox picClock;
        private System.Windows.Forms.Label lblRunTime;
        private System.Windows.Forms.Label lblRunTimeDescription;
        private DevExpress.XtraEditors.SimpleButton btnImport;
        private DevExpress.XtraEditors.SimpleButton btnExport;
    }
}
