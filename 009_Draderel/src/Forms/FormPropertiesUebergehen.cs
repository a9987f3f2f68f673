/*
 * Lets the user pick which article details are hidden for one shop, with one checkbox per "No"
 * flag of its ShopSettings. The constructor copies the flags into the checkboxes. Speichern writes
 * every checkbox back into the same settings object, persists it with UnicornModel.Save for the
 * shop and closes. Abbrechen closes without writing anything back.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Settings;
using Draderel.Forms.Templates;

namespace Draderel.Forms
{
    using static Draderel.Data.DataModel;
    public class FormPropertiesUebergehen : FormPopupTemplate
    {
        /// <summary>
        /// The settings object the checkboxes are read from and written into; it is the caller's
        /// instance, not a copy made here.
        /// </summary>
        private ShopSettings shopSettings;

        /// <summary>
        /// Used only as the target passed to UnicornModel.Save.
        /// </summary>
        private UShop shop;

        private IContainer components = null;

        private Label label1;

        private Label txtPerformanceSettings;

        private DevExpress.XtraEditors.CheckEdit cheEan;

        private DevExpress.XtraEditors.CheckEdit cheHan;

        private DevExpress.XtraEditors.CheckEdit cheHersteller;

        private DevExpress.XtraEditors.CheckEdit cheErscheinungsdatum;

        private DevExpress.XtraEditors.CheckEdit cheIsbn;

        private DevExpress.XtraEditors.CheckEdit cheUpc;

        private DevExpress.XtraEditors.CheckEdit cheTaric;

        private DevExpress.XtraEditors.CheckEdit cheHerkunftsland;

        private DevExpress.XtraEditors.SimpleButton btnCancel;

        private DevExpress.XtraEditors.SimpleButton btnSafe;

        private DevExpress.XtraEditors.CheckEdit cheUvp;

        private DevExpress.XtraEditors.CheckEdit cheMeta;

        private DevExpress.XtraEditors.CheckEdit cheAbnahmeintervall;

        private DevExpress.XtraEditors.CheckEdit cheMindestbestellmenge;

        public FormPropertiesUebergehen(UShop shop, ShopSettings shopSettings)
        {
            // InitializeComponent must run before LoadSettings, since the checkboxes that
            // LoadSettings fills are created there.
            InitializeComponent();
            this.shop = shop;
            this.shopSettings = shopSettings;
            LoadSettings();
        }

        /// <summary>
        /// Each checkbox mirrors exactly one flag: checked means the flag is true, i.e. that detail
        /// is hidden.
        /// </summary>
        private void LoadSettings()
        {
            cheEan.Checked = shopSettings.NoEan;
            cheHan.Checked = shopSettings.NoHan;
            cheHersteller.Checked = shopSettings.NoHersteller;
            cheErscheinungsdatum.Checked = shopSettings.NoErscheinungsdatum;
            cheIsbn.Checked = shopSettings.NoIsbn;
            cheUpc.Checked = shopSettings.NoUpc;
            cheTaric.Checked = shopSettings.NoTaric;
            cheHerkunftsland.Checked = shopSettings.NoHerkunftsland;
            cheUvp.Checked = shopSettings.NoUvp;
            cheMeta.Checked = shopSettings.NoMeta;
            cheAbnahmeintervall.Checked = shopSettings.NoAbnahmeintervall;
            cheMindestbestellmenge.Checked = shopSettings.NoMindestbestellmenge;
        }

        /// <summary>
        /// Leaves shopSettings untouched, so any checkbox changes are discarded.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Copies all twelve flags back, persists them and only then closes. If Save throws, Close
        /// is not reached, but shopSettings already holds the new values.
        /// </summary>
        private void btnSafe_Click(object sender, EventArgs e)
        {
            shopSettings.NoEan = cheEan.Checked;
            shopSettings.NoHan = cheHan.Checked;
            shopSettings.NoHersteller = cheHersteller.Checked;
            shopSettings.NoErscheinungsdatum = cheErscheinungsdatum.Checked;
            shopSettings.NoIsbn = cheIsbn.Checked;
            shopSettings.NoUpc = cheUpc.Checked;
            shopSettings.NoTaric = cheTaric.Checked;
            shopSettings.NoHerkunftsland = cheHerkunftsland.Checked;
            shopSettings.NoUvp = cheUvp.Checked;
            shopSettings.NoMeta = cheMeta.Checked;
            shopSettings.NoAbnahmeintervall = cheAbnahmeintervall.Checked;
            shopSettings.NoMindestbestellmenge = cheMindestbestellmenge.Checked;
            UnicornModel.Save(shop, shopSettings);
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
        /// The checkboxes are stacked at x 16 in 25-pixel steps from y 178 to 453. The tab indices
        /// place the buttons (11, 12) between the first eight boxes (3–10) and the last four
        /// (13–16).
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Draderel.Forms.FormPropertiesUebergehen));
            label1 = new System.Windows.Forms.Label();
            txtPerformanceSettings = new System.Windows.Forms.Label();
            cheEan = new DevExpress.XtraEditors.CheckEdit();
            cheHan = new DevExpress.XtraEditors.CheckEdit();
            cheHersteller = new DevExpress.XtraEditors.CheckEdit();
            cheErscheinungsdatum = new DevExpress.XtraEditors.CheckEdit();
            cheIsbn = new DevExpress.XtraEditors.CheckEdit();
            cheUpc = new DevExpress.XtraEditors.CheckEdit();
            cheTaric = new DevExpress.XtraEditors.CheckEdit();
            cheHerkunftsland = new DevExpress.XtraEditors.CheckEdit();
            btnCancel = new DevExpress.XtraEditors.SimpleButton();
            btnSafe = new DevExpress.XtraEditors.SimpleButton();
            cheUvp = new DevExpress.XtraEditors.CheckEdit();
            cheMeta = new DevExpress.XtraEditors.CheckEdit();
            cheAbnahmeintervall = new DevExpress.XtraEditors.CheckEdit();
            cheMindestbestellmenge = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)cheEan.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cheHan.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cheHersteller.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cheErscheinungsdatum.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cheIsbn.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cheUpc.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cheTaric.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cheHerkunftsland.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cheUvp.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cheMeta.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cheAbnahmeintervall.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cheMindestbestellmenge.Properties).BeginInit();
            SuspendLayout();
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(13, 59);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(307, 104);
            label1.TabIndex = 0;
            label1.Text = resources.GetString("label1.Text");
            txtPerformanceSettings.AutoSize = true;
            txtPerformanceSettings.Font = new System.Drawing.Font("Tahoma", 12f, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, 0);
            txtPerformanceSettings.ForeColor = System.Drawing.Color.FromArgb(255, 128, 0);
            txtPerformanceSettings.Location = new System.Drawing.Point(12, 22);
            txtPerformanceSettings.Name = "txtPerformanceSettings";
            txtPerformanceSettings.Size = new System.Drawing.Size(218, 19);
            txtPerformanceSettings.TabIndex = 2;
            txtPerformanceSettings.Text = "Artikeldetails ausblenden";
            ((System.Windows.Forms.Control)cheEan).Location = new System.Drawing.Point(16, 178);
            ((System.Windows.Forms.Control)cheEan).Name = "cheEan";
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)cheEan.Properties).Caption = "EAN";
            ((System.Windows.Forms.Control)cheEan).Size = new System.Drawing.Size(170, 19);
            ((System.Windows.Forms.Control)cheEan).TabIndex = 3;
            ((System.Windows.Forms.Control)cheHan).Location = new System.Drawing.Point(16, 203);
            ((System.Windows.Forms.Control)cheHan).Name = "cheHan";
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)cheHan.Properties).Caption = "HAN";
            ((System.Windows.Forms.Control)cheHan).Size = new System.Drawing.Size(170, 19);
            ((System.Windows.Forms.Control)cheHan).TabIndex = 4;
            ((System.Windows.Forms.Control)cheHersteller).Location = new System.Drawing.Point(16, 228);
            ((System.Windows.Forms.Control)cheHersteller).Name = "cheHersteller";
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)cheHersteller.Properties).Caption = "Hersteller";
            ((System.Windows.Forms.Control)cheHersteller).Size = new System.Drawing.Size(170, 19);
            ((System.Windows.Forms.Control)cheHersteller).TabIndex = 5;
            ((System.Windows.Forms.Control)cheErscheinungsdatum).Location = new System.Drawing.Point(16, 253);
            ((System.Windows.Forms.Control)cheErscheinungsdatum).Name = "cheErscheinungsdatum";
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)cheErscheinungsdatum.Properties).Caption = "Erscheinungsdatum";
            ((System.Windows.Forms.Control)cheErscheinungsdatum).Size = new System.Drawing.Size(170, 19);
            ((System.Windows.Forms.Control)cheErscheinungsdatum).TabIndex = 6;
            ((System.Windows.Forms.Control)cheIsbn).Location = new System.Drawing.Point(16, 278);
            ((System.Windows.Forms.Control)cheIsbn).Name = "cheIsbn";
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)cheIsbn.Properties).Caption = "ISBN";
            ((System.Windows.Forms.Control)cheIsbn).Size = new System.Drawing.Size(170, 19);
            ((System.Windows.Forms.Control)cheIsbn).TabIndex = 7;
            ((System.Windows.Forms.Control)cheUpc).Location = new System.Drawing.Point(16, 303);
            ((System.Windows.Forms.Control)cheUpc).Name = "cheUpc";
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)cheUpc.Properties).Caption = "UPC";
            ((System.Windows.Forms.Control)cheUpc).Size = new System.Drawing.Size(170, 19);
            ((System.Windows.Forms.Control)cheUpc).TabIndex = 8;
            ((System.Windows.Forms.Control)cheTaric).Location = new System.Drawing.Point(16, 328);
            ((System.Windows.Forms.Control)cheTaric).Name = "cheTaric";
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)cheTaric.Properties).Caption = "TARIC";
            ((System.Windows.Forms.Control)cheTaric).Size = new System.Drawing.Size(170, 19);
            ((System.Windows.Forms.Control)cheTaric).TabIndex = 9;
            ((System.Windows.Forms.Control)cheHerkunftsland).Location = new System.Drawing.Point(16, 353);
            ((System.Windows.Forms.Control)cheHerkunftsland).Name = "cheHerkunftsland";
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)cheHerkunftsland.Properties).Caption = "Herkunftsland";
            ((System.Windows.Forms.Control)cheHerkunftsland).Size = new System.Drawing.Size(170, 19);
            ((System.Windows.Forms.Control)cheHerkunftsland).TabIndex = 10;
            ((System.Windows.Forms.Control)btnCancel).Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            ((System.Windows.Forms.Control)btnCancel).Location = new System.Drawing.Point(272, 501);
            ((System.Windows.Forms.Control)btnCancel).Name = "btnCancel";
            ((System.Windows.Forms.Control)btnCancel).Size = new System.Drawing.Size(75, 23);
            ((System.Windows.Forms.Control)btnCancel).TabIndex = 12;
            ((System.Windows.Forms.Control)btnCancel).Text = "Abbrechen";
            ((System.Windows.Forms.Control)btnCancel).Click += new System.EventHandler(btnCancel_Click);
            ((System.Windows.Forms.Control)btnSafe).Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            ((System.Windows.Forms.Control)btnSafe).Location = new System.Drawing.Point(171, 501);
            ((System.Windows.Forms.Control)btnSafe).Name = "btnSafe";
            ((System.Windows.Forms.Control)btnSafe).Size = new System.Drawing.Size(75, 23);
            ((System.Windows.Forms.Control)btnSafe).TabIndex = 11;
            ((System.Windows.Forms.Control)btnSafe).Text = "Speichern";
            ((System.Windows.Forms.Control)btnSafe).Click += new System.EventHandler(btnSafe_Click);
            ((System.Windows.Forms.Control)cheUvp).Location = new System.Drawing.Point(16, 378);
            ((System.Windows.Forms.Control)cheUvp).Name = "cheUvp";
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)cheUvp.Properties).Caption = "UVP";
            ((System.Windows.Forms.Control)cheUvp).Size = new System.Drawing.Size(170, 19);
            ((System.Windows.Forms.Control)cheUvp).TabIndex = 13;
            ((System.Windows.Forms.Control)cheMeta).Location = new System.Drawing.Point(16, 403);
            ((System.Windows.Forms.Control)cheMeta).Name = "cheMeta";
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)cheMeta.Properties).Caption = "Meta Angaben";
            ((System.Windows.Forms.Control)cheMeta).Size = new System.Drawing.Size(170, 19);
            ((System.Windows.Forms.Control)cheMeta).TabIndex = 14;
            ((System.Windows.Forms.Control)cheAbnahmeintervall).Location = new System.Drawing.Point(16, 428);
            ((System.Windows.Forms.Control)cheAbnahmeintervall).Name = "cheAbnahmeintervall";
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)cheAbnahmeintervall.Properties).Caption = "Abnahmeintervall";
            ((System.Windows.Forms.Control)cheAbnahmeintervall).Size = new System.Drawing.Size(170, 19);
            ((System.Windows.Forms.Control)cheAbnahmeintervall).TabIndex = 15;
            ((System.Windows.Forms.Control)cheMindestbestellmenge).Location = new System.Drawing.Point(16, 453);
            ((System.Windows.Forms.Control)cheMindestbestellmenge).Name = "cheMindestbestellmenge";
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)cheMindestbestellmenge.Properties).Caption = "Mindestbestellmenge";
            ((System.Windows.Forms.Control)cheMindestbestellmenge).Size = new System.Drawing.Size(170, 19);
            ((System.Windows.Forms.Control)cheMindestbestellmenge).TabIndex = 16;
            base.Appearance.BackColor = System.Drawing.SystemColors.Window;
            base.Appearance.Options.UseBackColor = true;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(359, 536);
            base.Controls.Add(cheMindestbestellmenge);
            base.Controls.Add(cheAbnahmeintervall);
            base.Controls.Add(cheMeta);
            base.Controls.Add(cheUvp);
            base.Controls.Add(btnCancel);
            base.Controls.Add(btnSafe);
            base.Controls.Add(cheHerkunftsland);
            base.Controls.Add(cheTaric);
            base.Controls.Add(cheUpc);
            base.Controls.Add(cheIsbn);
            base.Controls.Add(cheErscheinungsdatum);
            base.Controls.Add(cheHersteller);
            base.Controls.Add(cheHan);
            base.Controls.Add(cheEan);
            base.Controls.Add(txtPerformanceSettings);
            base.Controls.Add(label1);
            base.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            ((DevExpress.LookAndFeel.UserLookAndFeel)base.LookAndFeel).SkinName = "Visual Studio 2013 Dark";
            base.Name = "FormPropertiesUebergehen";
            Text = "Artikeldetails ausblenden";
            ((System.ComponentModel.ISupportInitialize)cheEan.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)cheHan.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)cheHersteller.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)cheErscheinungsdatum.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)cheIsbn.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)cheUpc.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)cheTaric.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)cheHerkunftsland.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)cheUvp.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)cheMeta.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)cheAbnahmeintervall.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)cheMindestbestellmenge.Properties).EndInit();
            ResumeLayout(performLayout: false);
            PerformLayout();
        }
    }
}
