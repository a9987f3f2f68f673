/*
 * Shows a borderless popup where the user picks a logistics provider; only Shipcloud is offered.
 * The constructor builds the controls, then reads the licence to decide whether Shipcloud may be
 * selected. It may be selected only if it is in the passed list, the licensed marketplace allows
 * it, and it is not a suppressed beta marketplace. A valid click on the Shipcloud picture stores
 * Shipcloud in the public marketplace field and closes the form; otherwise that field keeps COUNT.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Data;
using Draderel.Common.Utils;
using Draderel.Licence;
using Draderel.Properties;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System.ComponentModel;

namespace Draderel.Forms.Wizard
{
    /// <summary>
    /// Formular zum Hinzufügen eines neuen Loigistikers 
    /// </summary>
    public partial class WizardNewLogistican : Templates.FormPopupTemplate
    {
        DatabaseConnector licConnector;

        //Objektvariablen für die einzelnen Versender
        private bool shipcloud;
        public WizardNewLogistican(List<string> marketplaces)
        {
            // COUNT is the "nothing chosen" result, and it stays if the form is closed through the
            // button or a failed initialization.
            marketplace = Marketplaces.COUNT;
            try
            {
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception e)
            {
                Log.Warning(e);
                // Showing the message and closing are each wrapped, so a second failure is logged
                // instead of thrown; the constructor still continues to the licence check below.
                ExceptionUtils.DoCatched(() =>
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
                }, false, Log.LogLevel.Error);
                ExceptionUtils.DoCatched(Close, false, Log.LogLevel.Error);
            }

            // These defaults apply if any licence call throws: COUNT matches neither ANY nor
            // Shipcloud, so Shipcloud stays unavailable.
            Marketplaces myMarketplace = Marketplaces.COUNT;
            HashSet<Marketplaces> suppressedMarketplaces = new HashSet<Marketplaces>();
            try
            {
                licConnector = new DatabaseConnector(new LicenceLogin());
                // The licence string read here also feeds the full-licence check and the lookup of
                // suppressed beta marketplaces.
                string licence = Lic.GetLicence(licConnector);
                Lic.CheckFullLicence(licConnector, licence, false);
                Lic.Validate(licConnector);
                myMarketplace = Lic.GetMarketplace(licConnector);
                suppressedMarketplaces = Lic.SuppressedBetaMarketplaces(licence);
            }
            catch (Exception licenceException)
            {
                Log.Error(LanguageModel.GetText("txtCouldntValidateLicence"), licenceException);
            }

            this.lblMessageBoxUnicornTitel.BackColor = Color.Transparent;
            // Making the banner the label's parent lets the transparent background show the banner
            // image; the label's location is then relative to the banner.
            this.lblMessageBoxUnicornTitel.Parent = this.pictureBox1;

            foreach (string iMarketplaceToAdd in marketplaces)
            {
                // Matching ignores case, so "Shipcloud" and "SHIPCLOUD" both enable the entry;
                // unknown names and duplicates have no effect.
                switch (iMarketplaceToAdd.ToLower())
                {
                    case "shipcloud":
                        if (myMarketplace == Marketplaces.ANY || myMarketplace == Marketplaces.Shipcloud)
                        {
                            if (!suppressedMarketplaces.Contains(Marketplaces.Shipcloud))
                            {
                                shipcloud = true;
                            }
                        }
                        break;
                }
            }

            if (!shipcloud)
            {
                // The grey image marks Shipcloud as not selectable; the click handler below
                // refuses it.
                picBoxShipcloud.Image = Resources.shipcloud_angepasst_grau;
            }
        }

        public Marketplaces marketplace;
        /// <summary>
        /// Setzt die Anzeigetextelemente im Formular
        /// </summary>
        private void InitializeLanguage()
        {
            //Seite 1 
            lblMessageBoxUnicornTitel.Text = LanguageModel.GetText("txtAddANewLogistican");

            btnCancel.Text = LanguageModel.GetText("txtClose");

            Text = LanguageModel.GetText("txtDraderelAddANewLogistican");
        }
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // Add dro pshadow style (131072) to the base creation params
                cp.ClassStyle |= CS_DROPSHADOW;
                return cp;
            }
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
        private void picBoxRakuten_MouseEnter(object sender, EventArgs e)
        {
            // The hand cursor appears only when a click would actually select the provider.
            if (shipcloud)
            {
                picBoxShipcloud.Cursor = System.Windows.Forms.Cursors.Hand;
            }
        }

        private void picBoxRakuten_MouseLeave(object sender, EventArgs e)
        {
            picBoxShipcloud.Cursor = System.Windows.Forms.Cursors.Default;
        }

        private void picBoxRakuten_Click(object sender, EventArgs e)
        {
            // When Shipcloud was not enabled, a message is shown and marketplace keeps COUNT.
            if (!shipcloud)
            {
                MessageBoxUnicorn.Show(LanguageModel.GetText("txtLogisticanAlreadyAddedOrNotOrdered"));
                return;
            }
            // Callers can read marketplace after the form closes to learn the choice.
            marketplace = Marketplaces.Shipcloud;
            Close();
        }

        private const int CS_DROPSHADOW = 0x20000;
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private PictureBox pictureBox1;
        private LabelControl lblMessageBoxUnicornTitel;
        private PictureEdit picBoxShipcloud;
        private SimpleButton btnCancel;
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardNewLogistican));
            lblMessageBoxUnicornTitel = new LabelControl();
            picBoxShipcloud = new PictureEdit();
            pictureBox1 = new PictureBox();
            btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)picBoxShipcloud.Properties).BeginInit();
            ((ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            // 
            // lblMessageBoxUnicornTitel
            // 
            lblMessageBoxUnicornTitel.Appearance.BackColor = Color.Transparent;
            lblMessageBoxUnicornTitel.Appearance.Font = new System.Drawing.Font("Candara", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblMessageBoxUnicornTitel.BorderStyle = BorderStyles.NoBorder;
            lblMessageBoxUnicornTitel.Location = new System.Drawing.Point(23, 27);
            lblMessageBoxUnicornTitel.Name = "lblMessageBoxUnicornTitel";
            lblMessageBoxUnicornTitel.Size = new System.Drawing.Size(313, 33);
            lblMessageBoxUnicornTitel.TabIndex = 5;
            lblMessageBoxUnicornTitel.Text = LanguageModel.GetText("txtAddANewLogistican");
            // 
            // picBoxShipcloud
            // 
            picBoxShipcloud.EditValue = Resources.shipcloud_angepasst;
            picBoxShipcloud.Location = new System.Drawing.Point(23, 97);
            picBoxShipcloud.Name = "picBoxShipcloud";
            picBoxShipcloud.Properties.BorderStyle = BorderStyles.NoBorder;
            picBoxShipcloud.Size = new System.Drawing.Size(200, 100);
            picBoxShipcloud.TabIndex = 6;
            picBoxShipcloud.Click += new EventHandler(picBoxRakuten_Click);
            picBoxShipcloud.MouseEnter += new EventHandler(picBoxRakuten_MouseEnter);
            picBoxShipcloud.MouseLeave += new EventHandler(picBoxRakuten_MouseLeave);
            // 
            // pictureBox1
            // 
            pictureBox1.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
            pictureBox1.BackColor = System.Drawing.Color.FromArgb(235, 97, 10);
            pictureBox1.Image = (System.Drawing.Image)resources.GetObject("pictureBox1.Image");
            pictureBox1.Location = new System.Drawing.Point(0, 0);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(816, 80);
            pictureBox1.TabIndex = 4;
            pictureBox1.TabStop = false;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.Location = new System.Drawing.Point(480, 290);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 17;
            btnCancel.Text = LanguageModel.GetText("txtClose");
            btnCancel.Click += new System.EventHandler(btnCancel_Click);
            // 
            // WizardNewLogistican
            // 
            Appearance.BackColor = System.Drawing.SystemColors.Window;
            Appearance.Options.UseBackColor = true;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(580, 337);
            Controls.Add(btnCancel);
            Controls.Add(picBoxShipcloud);
            Controls.Add(lblMessageBoxUnicornTitel);
            Controls.Add(pictureBox1);
            FormBorderStyle = FormBorderStyle.None;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            Name = "WizardNewLogistican";
            Text = LanguageModel.GetText("txtDraderelAddANewLogistican");
            ((System.ComponentModel.ISupportInitialize)picBoxShipcloud.Properties).EndInit();
            ((ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }
    }
}
