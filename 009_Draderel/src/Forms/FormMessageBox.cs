/*
 * Borderless popup dialog that shows a caption, a main text and a detail text, and is closed by
 * its single button. ShowException fills these with a localized failure caption, the given file
 * string and the exception message, then shows the form modally.
 */
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Data;

namespace Draderel.Forms
{
    public class FormMessageBox : Forms.Templates.FormPopupTemplate
    {
        private System.ComponentModel.IContainer components = null;
        private SimpleButton btnAccept;
        private LabelControl lblCaption;
        private System.Windows.Forms.RichTextBox rtbFurther;
        private System.Windows.Forms.RichTextBox rtbText;

        public FormMessageBox()
        {
            try
            {
                // InitializeLanguage must run after InitializeComponent, because it writes to
                // rtbText, which InitializeComponent creates.
                this.InitializeComponent();
                this.InitializeLanguage();
            }
            catch (Exception e)
            {
                Log.Warning(e);
                // Each recovery step goes through DoCatched on its own, so a failure while showing
                // the fallback message does not stop the Close attempt.
                ExceptionUtils.DoCatched(() =>
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
                });
                ExceptionUtils.DoCatched(() => this.Close());
            }
        }

        private void InitializeLanguage()
        {
            this.rtbText.Text = LanguageModel.GetText("txtHello");
            this.Text = LanguageModel.GetText("txtBenachrichtigung");
        }

        public static void ShowException(Exception e, string file)
        {
           FormMessageBox msg = new FormMessageBox();
           msg.lblCaption.Text = LanguageModel.GetText("txtFailure");
           msg.rtbText.Text = file;
           msg.rtbFurther.Text = e.Message;
           // ShowDialog blocks until btnAccept_Click closes the form.
           msg.ShowDialog();
        }

        private void btnAccept_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only when disposing is true and it exists; the
            // base form is disposed in every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormMessageBox));
            this.btnAccept = new DevExpress.XtraEditors.SimpleButton();
            this.lblCaption = new DevExpress.XtraEditors.LabelControl();
            this.rtbFurther = new System.Windows.Forms.RichTextBox();
            this.rtbText = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // btnAccept
            // 
            this.btnAccept.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnAccept.ButtonStyle = BorderStyles.Flat;
            this.btnAccept.Location = new Point(355, 212);
            this.btnAccept.LookAndFeel.SkinName = "Office 2013 Light Gray";
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new Size(75, 23);
            this.btnAccept.TabIndex = 0;
            this.btnAccept.Text = "Accept";
            this.btnAccept.Click += new EventHandler(this.btnAccept_Click);
            // 
            // lblCaption
            // 
            this.lblCaption.Appearance.Font = new Font("Tahoma",
                12.75F, FontStyle.Regular, GraphicsUnit.Point, ((Byte) (0)));
            this.lblCaption.Location = new Point(12, 12);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new Size(97, 21);
            this.lblCaption.TabIndex = 1;
            this.lblCaption.Text = "labelControl1";
            // 
            // rtbFurther
            // 
            this.rtbFurther.Anchor =
                ((AnchorStyles)
                    ((((AnchorStyles.Top | AnchorStyles.Bottom)
                       | AnchorStyles.Left)
                      | AnchorStyles.Right)));
            this.rtbFurther.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbFurther.Location = new Point(12, 138);
            this.rtbFurther.Name = "rtbFurther";
            this.rtbFurther.Size = new Size(337, 95);
            this.rtbFurther.TabIndex = 2;
            this.rtbFurther.Text = "";
            // 
            // rtbText
            // 
            this.rtbText.Anchor =
                ((AnchorStyles)
                    (((AnchorStyles.Top | AnchorStyles.Left)
                      | AnchorStyles.Right)));
            this.rtbText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbText.Font = new Font("Microsoft Sans Serif",
                9F, FontStyle.Regular, GraphicsUnit.Point, ((Byte) (0)));
            this.rtbText.Location = new Point(12, 39);
            this.rtbText.Name = "rtbText";
            this.rtbText.Size = new Size(337, 93);
            this.rtbText.TabIndex = 3;
            this.rtbText.Text = LanguageModel.GetText("txtHello");
            // 
            // FormMessageBox
            // 
            this.Appearance.BackColor = SystemColors.Window;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(442, 247);
            this.Controls.Add(this.rtbText);
            this.Controls.Add(this.rtbFurther);
            this.Controls.Add(this.lblCaption);
            this.Controls.Add(this.btnAccept);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((Icon) (resources.GetObject("$this.Icon")));
            this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.LookAndFeel.Style = LookAndFeelStyle.UltraFlat;
            this.Name = "FormMessageBox";
            this.ShowIcon = false;
            this.Text = LanguageModel.GetText("txtBenachrichtigung");
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
