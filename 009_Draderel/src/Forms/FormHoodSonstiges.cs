/*
 * Shows a popup where the user can switch listing features for one article in a shop and store the
 * choice. The constructor builds the controls and loads the article's settings through
 * DataModel.UnicornModel. It then copies five flags into check boxes. The OK handler writes those
 * five back into the same settings object, sets the gallery and XXL image flags to true, saves and
 * closes. Cancel closes without saving.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Data;

namespace Draderel.Forms
{
    public class FormHoodSonstiges : Draderel.Forms.Templates.FormPopupTemplate
    {
        private Common.Artikel article;
        private Data.Shop shop;
        /// <summary>
        /// Loaded once in the constructor. btnOk_Click changes this same instance and passes it to
        /// Save.
        /// </summary>
        private ArtikelSettings settings;

        public FormHoodSonstiges(Data.Shop shop, Common.Artikel article)
        {
            this.article = article;
            this.shop = shop;

            // If building the controls fails, the failure is logged as a warning, and a message
            // box and Close are each run through ExceptionUtils.DoCatched at warning level.
            try
            {
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception ex)
            {
                Draderel.Common.Logging.Log.Warning(ex);
                Draderel.Common.Utils.ExceptionUtils.DoCatched(() =>
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
                }, false, Log.LogLevel.Warning);
                Draderel.Common.Utils.ExceptionUtils.DoCatched(Close, false, Log.LogLevel.Warning);
            }

            settings = DataModel.UnicornModel.LoadSettings(shop.UnicornShop, article);

            // Only five flags are read from settings. The XXL image and gallery boxes keep the
            // ticked, read-only state set in InitializeComponent.
            this.cheFeatureBoldTitle.Checked = settings.FeatureBoldTitle;
            this.cheFeatureHomePage.Checked = settings.FeatureHomePage;
            this.cheFeatureHomePageImage.Checked = settings.FeatureHomePageImage;
            this.cheFeatureCategory.Checked = settings.FeatureCategory;
            this.cheFeatureBackGroundColor.Checked = settings.FeatureBackGroundColor;
        }

        /// <summary>
        /// Looks up the captions of all seven check boxes, both button texts and the window title
        /// by text key through LanguageModel.GetText.
        /// </summary>
        private void InitializeLanguage()
        {
            this.cheFeatureBoldTitle.Properties.Caption = LanguageModel.GetText("txtHoodSonstigesFettschrift");
            this.cheFeatureHomePage.Properties.Caption = LanguageModel.GetText("txtHoodSonstigesTopAngebot");
            this.cheFeatureHomePageImage.Properties.Caption = LanguageModel.GetText("txtHoodSonstigesTopAngebotBild");
            this.cheFeatureCategory.Properties.Caption = LanguageModel.GetText("txtHoodSonstigesGaleriePremium");
            this.cheFeatureBackGroundColor.Properties.Caption = LanguageModel.GetText("txtHoodSonstigesHintergrundfarbe");
            this.cheFeatureXxlImage.Properties.Caption = LanguageModel.GetText("txtHoodSonstigesXXLImage");
            this.cheFeatureGallery.Properties.Caption = LanguageModel.GetText("txtHoodSonstigesGalerieBild");

            this.btnOk.Text = LanguageModel.GetText("txtOk");
            this.btnCancel.Text = LanguageModel.GetText("txtCancel");
            this.Text = LanguageModel.GetText("txtSonstiges");
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // If no settings were loaded, OK does nothing: nothing is saved and the form stays
            // open.
            if (settings == null)
            {
                return;
            }

            settings.FeatureBoldTitle = cheFeatureBoldTitle.Checked;
            settings.FeatureHomePage = cheFeatureHomePage.Checked;
            settings.FeatureHomePageImage = cheFeatureHomePageImage.Checked;
            settings.FeatureCategory = cheFeatureCategory.Checked;
            settings.FeatureBackGroundColor = cheFeatureBackGroundColor.Checked;
            // These two flags are stored as true whatever their boxes show, which matches the
            // boxes being read-only and ticked.
            settings.FeatureGallery = true;
            settings.FeatureXxlImage = true;

            // Save runs before Close, so if Save throws, the exception leaves this handler and the
            // form stays open.
            DataModel.UnicornModel.Save(shop.UnicornShop, article, settings);
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without touching settings, so any box changes are dropped; settings only
            // change in btnOk_Click.
            this.Close();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose; the base class then
            // frees the rest of the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormHoodSonstiges));
            this.cheFeatureBoldTitle = new DevExpress.XtraEditors.CheckEdit();
            this.cheFeatureHomePage = new DevExpress.XtraEditors.CheckEdit();
            this.cheFeatureHomePageImage = new DevExpress.XtraEditors.CheckEdit();
            this.cheFeatureCategory = new DevExpress.XtraEditors.CheckEdit();
            this.cheFeatureBackGroundColor = new DevExpress.XtraEditors.CheckEdit();
            this.cheFeatureXxlImage = new DevExpress.XtraEditors.CheckEdit();
            this.cheFeatureGallery = new DevExpress.XtraEditors.CheckEdit();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.cheFeatureBoldTitle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheFeatureHomePage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheFeatureHomePageImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheFeatureCategory.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheFeatureBackGroundColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheFeatureXxlImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheFeatureGallery.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cheFeatureBoldTitle
            // 
            this.cheFeatureBoldTitle.Location = new System.Drawing.Point(3, 12);
            this.cheFeatureBoldTitle.Name = "cheFeatureBoldTitle";
            this.cheFeatureBoldTitle.Properties.Caption = Draderel.Data.LanguageModel.GetText("txtHoodSonstigesFettschrift");
            this.cheFeatureBoldTitle.Size = new System.Drawing.Size(256, 19);
            this.cheFeatureBoldTitle.TabIndex = 9;
            // 
            // cheFeatureHomePage
            // 
            this.cheFeatureHomePage.Location = new System.Drawing.Point(3, 37);
            this.cheFeatureHomePage.Name = "cheFeatureHomePage";
            this.cheFeatureHomePage.Properties.Caption = Draderel.Data.LanguageModel.GetText("txtHoodSonstigesTopAngebot");
            this.cheFeatureHomePage.Size = new System.Drawing.Size(256, 19);
            this.cheFeatureHomePage.TabIndex = 10;
            // 
            // cheFeatureHomePageImage
            // 
            this.cheFeatureHomePageImage.Location = new System.Drawing.Point(3, 62);
            this.cheFeatureHomePageImage.Name = "cheFeatureHomePageImage";
            this.cheFeatureHomePageImage.Properties.Caption = Draderel.Data.LanguageModel.GetText("txtHoodSonstigesTopAngebotBild");
            this.cheFeatureHomePageImage.Size = new System.Drawing.Size(256, 19);
            this.cheFeatureHomePageImage.TabIndex = 11;
            // 
            // cheFeatureCategory
            // 
            this.cheFeatureCategory.Location = new System.Drawing.Point(3, 87);
            this.cheFeatureCategory.Name = "cheFeatureCategory";
            this.cheFeatureCategory.Properties.Caption = Draderel.Data.LanguageModel.GetText("txtHoodSonstigesGaleriePremium");
            this.cheFeatureCategory.Size = new System.Drawing.Size(256, 19);
            this.cheFeatureCategory.TabIndex = 12;
            // 
            // cheFeatureBackGroundColor
            // 
            this.cheFeatureBackGroundColor.Location = new System.Drawing.Point(3, 112);
            this.cheFeatureBackGroundColor.Name = "cheFeatureBackGroundColor";
            this.cheFeatureBackGroundColor.Properties.Caption = Draderel.Data.LanguageModel.GetText("txtHoodSonstigesHintergrundfarbe");
            this.cheFeatureBackGroundColor.Size = new System.Drawing.Size(256, 19);
            this.cheFeatureBackGroundColor.TabIndex = 13;
            // 
            // cheFeatureXxlImage
            // 
            this.cheFeatureXxlImage.EditValue = true;
            this.cheFeatureXxlImage.Location = new System.Drawing.Point(3, 162);
            this.cheFeatureXxlImage.Name = "cheFeatureXxlImage";
            this.cheFeatureXxlImage.Properties.Caption = Draderel.Data.LanguageModel.GetText("txtHoodSonstigesXXLImage");
            this.cheFeatureXxlImage.Properties.ReadOnly = true;
            this.cheFeatureXxlImage.Size = new System.Drawing.Size(256, 19);
            this.cheFeatureXxlImage.TabIndex = 14;
            // 
            // cheFeatureGallery
            // 
            this.cheFeatureGallery.EditValue = true;
            this.cheFeatureGallery.Location = new System.Drawing.Point(3, 137);
            this.cheFeatureGallery.Name = "cheFeatureGallery";
            this.cheFeatureGallery.Properties.Caption = Draderel.Data.LanguageModel.GetText("txtHoodSonstigesGalerieBild");
            this.cheFeatureGallery.Properties.ReadOnly = true;
            this.cheFeatureGallery.Size = new System.Drawing.Size(256, 19);
            this.cheFeatureGallery.TabIndex = 15;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(103, 201);
            this.btnOk.LookAndFeel.SkinName = "Visual Studio 2013 Light";
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 16;
            this.btnOk.Text = Draderel.Data.LanguageModel.GetText("txtOk");
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(184, 201);
            this.btnCancel.LookAndFeel.SkinName = "Visual Studio 2013 Light";
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 17;
            this.btnCancel.Text = Draderel.Data.LanguageModel.GetText("txtCancel");
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FormHoodSonstiges
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(271, 230);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.cheFeatureGallery);
            this.Controls.Add(this.cheFeatureXxlImage);
            this.Controls.Add(this.cheFeatureBackGroundColor);
            this.Controls.Add(this.cheFeatureCategory);
            this.Controls.Add(this.cheFeatureHomePageImage);
            this.Controls.Add(this.cheFeatureHomePage);
            this.Controls.Add(this.cheFeatureBoldTitle);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.Name = "FormHoodSonstiges";
            this.Text = Draderel.Data.LanguageModel.GetText("txtSonstiges");
            ((System.ComponentModel.ISupportInitialize)(this.cheFeatureBoldTitle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheFeatureHomePage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheFeatureHomePageImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheFeatureCategory.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheFeatureBackGroundColor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheFeatureXxlImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheFeatureGallery.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraEditors.CheckEdit cheFeatureBoldTitle;
        private DevExpress.XtraEditors.CheckEdit cheFeatureHomePage;
        private DevExpress.XtraEditors.CheckEdit cheFeatureHomePageImage;
        private DevExpress.XtraEditors.CheckEdit cheFeatureCategory;
        private DevExpress.XtraEditors.CheckEdit cheFeatureBackGroundColor;
        /// <summary>
        /// Both this box and cheFeatureGallery are preset to true and read-only, and their Checked
        /// value is never read.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit cheFeatureXxlImage;
        private DevExpress.XtraEditors.CheckEdit cheFeatureGallery;

        #endregion
        /// <summary>
        /// Both buttons are anchored bottom-right, so they stay in the corner if the form is
        /// resized.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
    }
}
