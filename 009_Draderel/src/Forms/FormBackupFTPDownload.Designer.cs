using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Draderel.Data;

namespace Draderel.Forms
{
    partial class FormBackupFTPDownload
    {
        private IContainer components;
        private SimpleButton btnCancel;
        private PictureEdit picDownload;
        private Label lblDownload;
        private Label lblFileName;
        private ProgressBarControl pbDownload;
        private Label lblFileSize;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormBackupFTPDownload));
            this.btnCancel = new SimpleButton();
            this.picDownload = new PictureEdit();
            this.lblDownload = new Label();
            this.lblFileName = new Label();
            this.pbDownload = new ProgressBarControl();
            this.lblFileSize = new Label();
            ((ISupportInitialize)(this.picDownload.Properties)).BeginInit();
            ((ISupportInitialize)(this.pbDownload.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.Location = new Point(297, 127);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = LanguageModel.GetText("txtCancel");
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // picDownload
            // 
            this.picDownload.EditValue = resources.GetObject("picDownload.EditValue");
            this.picDownload.Location = new Point(12, 12);
            this.picDownload.Name = "picDownload";
            this.picDownload.Properties.Appearance.BackColor = Color.Transparent;
            this.picDownload.Properties.Appearance.Options.UseBackColor = true;
            this.picDownload.Properties.BorderStyle = BorderStyles.NoBorder;
            this.picDownload.Size = new Size(39, 38);
            this.picDownload.TabIndex = 1;
            // 
            // lblDownload
            // 
            this.lblDownload.AutoSize = true;
            this.lblDownload.Font = new Font("Tahoma", 24F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblDownload.Location = new Point(57, 11);
            this.lblDownload.Name = "lblDownload";
            this.lblDownload.Size = new Size(157, 39);
            this.lblDownload.TabIndex = 2;
            this.lblDownload.Text = LanguageModel.GetText("txtDownload");
            // 
            // lblFileName
            // 
            this.lblFileName.AutoSize = true;
            this.lblFileName.Location = new Point(64, 51);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new Size(50, 13);
            this.lblFileName.TabIndex = 3;
            this.lblFileName.Text = LanguageModel.GetText("txtUnknown");
            // 
            // pbDownload
            // 
            this.pbDownload.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.pbDownload.Location = new Point(12, 89);
            this.pbDownload.Name = "pbDownload";
            this.pbDownload.Properties.EndColor = Color.Orange;
            this.pbDownload.Size = new Size(360, 18);
            this.pbDownload.TabIndex = 4;
            // 
            // lblFileSize
            // 
            this.lblFileSize.AutoSize = true;
            this.lblFileSize.Location = new Point(64, 64);
            this.lblFileSize.Name = "lblFileSize";
            this.lblFileSize.Size = new Size(50, 13);
            this.lblFileSize.TabIndex = 5;
            this.lblFileSize.Text = LanguageModel.GetText("txtUnknown");
            // 
            // FormBackupFTPDownload
            // 
            this.Appearance.BackColor = SystemColors.Window;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(384, 162);
            this.Controls.Add(this.lblFileSize);
            this.Controls.Add(this.pbDownload);
            this.Controls.Add(this.lblFileName);
            this.Controls.Add(this.lblDownload);
            this.Controls.Add(this.picDownload);
            this.Controls.Add(this.btnCancel);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.MinimumSize = new Size(230, 193);
            this.Name = "FormBackupFTPDownload";
            this.Text = LanguageModel.GetText("txtDownloadFTPBackup");
            this.FormClosing += new FormClosingEventHandler(this.FormBackupFTPDownload_FormClosing);
            ((ISupportInitialize)(this.picDownload.Properties)).EndInit();
            ((ISupportInitialize)(this.pbDownload.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
