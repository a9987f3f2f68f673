/*
 * Shows a popup that lets the user wipe a shop's data through its marketplace connector. The
 * constructor builds the controls, creates the connector for the given shop and reveals the purge
 * button and label only when the connector reports the purge feature. Clicking the button asks for
 * confirmation, then PurgeNow shows a wait screen, runs the connector's purge and closes the wait
 * screen before reporting success or the error message.
 */
using System;
using System.Windows.Forms;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms.Templates;
using Draderel.Marketplace;

namespace Draderel.Forms
{
    public class FormPurgeShop : FormPopupTemplate
    {
        /// <summary>
        /// Created once from the shop passed to the constructor; PurgeNow reuses this same instance
        /// for each confirmed click.
        /// </summary>
        private MarketplaceConnector connector;
        private System.ComponentModel.IContainer components;
        private PictureBox pictureBox1;
        private TextBox txbPleasePurge;
        private Label lblPurge;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraEditors.SimpleButton btnPurge;
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;

        public FormPurgeShop(UShop ushop)
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);

                // Showing the message and closing are each wrapped, so a second failure is only
                // logged at warning level instead of escaping the constructor.
                ExceptionUtils.DoCatched(() =>
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
                }, false, Log.LogLevel.WARNING);

                ExceptionUtils.DoCatched(Close, false, Log.LogLevel.WARNING);
            }
            connector = MarketplaceConnectors.Create(ushop);
            Text = LanguageModel.GetText("txtPurgeShop");
            // Read-only with an explicit white background, so the multiline box reads like plain
            // wrapped text instead of taking the gray read-only look.
            txbPleasePurge.BackColor = System.Drawing.Color.White; txbPleasePurge.ReadOnly = true;
            txbPleasePurge.Text = LanguageModel.GetText("txtPleasePurgeShop");
            // Moving the caret to the end and deselecting keeps the text from appearing fully
            // selected when the form gets focus.
            txbPleasePurge.SelectionStart = txbPleasePurge.Text.Length; txbPleasePurge.DeselectAll();
            btnClose.Text = LanguageModel.GetText("txtClose");
            // InitializeComponent creates the button disabled and hidden and the label hidden, so
            // shops whose connector lacks the purge feature only see the message and the close
            // button.
            if (connector.Supports(Common.Enums.Features.Purge))
            {
                btnPurge.Enabled = true; btnPurge.Visible = true;
                btnPurge.Text = LanguageModel.GetText("txtbtnPurgeNow");
                lblPurge.Visible = true;
                lblPurge.Text = LanguageModel.GetText("txtlblPurgeNow");
            }
        }
        private void btnPurge_Click(object sender, EventArgs e) {
            // Only DialogResult.OK starts the purge; any other result leaves the shop untouched.
            if (MessageBoxUnicornWithButtons.Show(true,
                LanguageModel.GetText("txtYesPurgeNow"), LanguageModel.GetText("txtCancel"), LanguageModel.GetText("txtPurgeShop"),
                LanguageModel.GetText("txtAskSurePurgeShop")) == DialogResult.OK) { PurgeNow(); }
        }
        private void PurgeNow()
        {
            try
            {
                // The wait form is optional: if it cannot be shown, the failure is only logged
                // verbosely and the purge still runs.
                DevExpress.XtraSplashScreen.SplashScreenManager.ShowForm(null, typeof(FormWait), true, true, true);
                DevExpress.XtraSplashScreen.SplashScreenManager.Default.SetWaitFormCaption(LanguageModel.GetText("txtBitteWarten"));
                DevExpress.XtraSplashScreen.SplashScreenManager.Default.SetWaitFormDescription(LanguageModel.GetText("txtShopIsPurging"));
            }
            catch (Exception myException)
            {
                Log.Verbose(myException);
            }
            // Holds the failure so the wait form can be closed first and the outcome reported
            // afterwards in a single message box.
            Exception purgeError = null;
            try
            {
                // Purged twice on purpose, as in FormMain: the patch queue can reinsert datasets
                // after the first purge.
                connector.OnCreate(); connector.Purge(); connector.Purge();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                purgeError = ex;
            }
            finally
            {
                // Closing in finally removes the wait form whether the purge succeeded or threw; a
                // failure while closing is logged and swallowed.
                ExceptionUtils.DoCatched(() =>
                {
                    DevExpress.XtraSplashScreen.SplashScreenManager.CloseForm(false);
                }, false, Log.LogLevel.WARNING);
            }
            // Shows the localized success text when nothing was thrown, otherwise the raw
            // exception message.
            MessageBoxUnicorn.Show(purgeError == null ? LanguageModel.GetText("txtPurchedSuccessfully") : purgeError.Message);
        }
        private void btnClose_Click(object sender, EventArgs e) {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the fixed 425 by 240 dialog; the button texts set here are overwritten by
        /// localized text in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPurgeShop));
            pictureBox1 = new PictureBox();
            txbPleasePurge = new TextBox();
            lblPurge = new Label();
            btnClose = new DevExpress.XtraEditors.SimpleButton();
            btnPurge = new DevExpress.XtraEditors.SimpleButton();
            splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(FormWait), true, true);
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            // 
            // pictureBox1
            // 
            pictureBox1.Image = (System.Drawing.Image)resources.GetObject("pictureBox1.Image");
            pictureBox1.Location = new System.Drawing.Point(12, 12);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(112, 111);
            pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBox1.TabIndex = 0;
            pictureBox1.TabStop = false;
            // 
            // txbPleasePurge
            // 
            txbPleasePurge.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txbPleasePurge.BorderStyle = BorderStyle.None;
            txbPleasePurge.Location = new System.Drawing.Point(130, 45);
            txbPleasePurge.Multiline = true;
            txbPleasePurge.Name = "txbPleasePurge";
            txbPleasePurge.Size = new System.Drawing.Size(283, 78);
            txbPleasePurge.TabIndex = 1;
            // 
            // lblPurge
            // 
            lblPurge.AutoSize = true;
            lblPurge.Location = new System.Drawing.Point(31, 135);
            lblPurge.Name = "lblPurge";
            lblPurge.Size = new System.Drawing.Size(35, 13);
            lblPurge.TabIndex = 2;
            lblPurge.Text = "label1";
            lblPurge.Visible = false;
            // 
            // btnClose
            // 
            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.Location = new System.Drawing.Point(328, 205);
            btnClose.LookAndFeel.SkinName = "Visual Studio 2013 Light";
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(85, 23);
            btnClose.TabIndex = 20;
            btnClose.Text = "!! MISSING TRANSLATION !!";
            btnClose.Click += btnClose_Click;
            // 
            // btnPurge
            // 
            btnPurge.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnPurge.Enabled = false;
            btnPurge.Location = new System.Drawing.Point(34, 161);
            btnPurge.LookAndFeel.SkinName = "Visual Studio 2013 Light";
            btnPurge.Name = "btnPurge";
            btnPurge.Size = new System.Drawing.Size(179, 23);
            btnPurge.TabIndex = 21;
            btnPurge.Text = "!! MISSING TRANSLATION !!";
            btnPurge.Visible = false;
            btnPurge.Click += btnPurge_Click;
            // 
            // FormPurgeShop
            // 
            Appearance.BackColor = System.Drawing.SystemColors.Window;
            Appearance.Options.UseBackColor = true;
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(425, 240);
            Controls.Add(btnPurge);
            Controls.Add(btnClose);
            Controls.Add(lblPurge);
            Controls.Add(txbPleasePurge);
            Controls.Add(pictureBox1);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            Name = "FormPurgeShop";
            Text = "FormPurgeShop";
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
