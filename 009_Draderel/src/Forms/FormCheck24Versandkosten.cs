/*
 * Edits one article's shipping data: a base shipping cost, a delivery mode and up to three
 * optional service fees, held as a string-to-double dictionary in ArtikelSettings. The constructor
 * loads the settings and pushes them into the controls through EnableShippingClasses. The
 * shipping-group button reuses EnableShippingClasses to copy a group's stored values into the
 * controls. The three checkbox handlers enable their fee box and write a preset into it, so code
 * that fills a fee box must set Checked before Text. OK reads the controls back into a new
 * dictionary, stores it with the delivery mode in settings, saves and closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Utils;
using Log = Draderel.Common.Logging.Log;

namespace Draderel.Forms
{
    public class FormCheck24Versandkosten : Templates.FormPopupTemplate
    {
        private readonly Shop shop;
        private readonly Common.Artikel artikel;
        /// <summary>
        /// Assigned once in the constructor and never replaced; the shipping-group button only
        /// changes the controls, and only btnOk_Click writes the controls back into this object
        /// before saving it for artikel.
        /// </summary>
        public readonly ArtikelSettings settings;

        private System.ComponentModel.IContainer components;
        private Label label9;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnAcceptShippingGroup;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit1;
        private DevExpress.XtraEditors.SimpleButton btnStandardVersandgruppen;
        private Label lblVersandkosten;
        private TextBox txeShippingCost;
        private Label label1;
        private ComboBox cbxLieferart;
        private CheckBox cheTwoMenHandling;
        private CheckBox chePackagingDisposal;
        private TextBox txeTwoMenHandling;
        private TextBox txePackagingDisposal;
        private TextBox txeOldApplicanceDisposal;
        private CheckBox cheOldApplianceDisposal;
        
        public FormCheck24Versandkosten(Shop shop, Common.Artikel artikel)
        {
            this.shop = shop;
            this.artikel = artikel;
            // If building the controls or their texts throws, the exception is logged, a message
            // is shown and Close is requested, each call wrapped in ExceptionUtils.DoCatched; the
            // constructor then carries on with the code after the catch.
            try
            {
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception e)
            {
                Log.Warning(e);
                ExceptionUtils.DoCatched(() =>
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
                }, logLevelOnException: Log.LogLevel.Normal);
                ExceptionUtils.DoCatched(Close, logLevelOnException: Log.LogLevel.Normal);
            }
            //Standard Versandkosten
            comboBoxEdit1.Text = "1";
            // Starting values only: EnableShippingClasses below sets cbxLieferart.Text again from
            // the loaded DeliveryMode.
            cbxLieferart.Text = "Paket";
            //bestimme settings
            if(artikel.WawiId > 0)
                this.settings = DataModel.UnicornModel.LoadSettings(shop.UnicornShop, artikel);
            else
            {
                // Reached for a WawiId of zero or below; only that WawiId is copied into a fresh
                // Artikel. Negative ids are also how btnAcceptShippingGroup_Click addresses
                // shipping groups, so an article with WawiId -2 loads group 2's settings here.
                this.settings = DataModel.UnicornModel.LoadSettings(shop.UnicornShop, new Common.Artikel(){WawiId = artikel.WawiId});//load dummy settings
                // The standard shipping-group editor is offered only for articles with a positive
                // WawiId.
                btnStandardVersandgruppen.Visible = false;
            }
            EnableShippingClasses(settings);
        }


        #region functions

        private void InitializeLanguage()
        {
            Text = LanguageModel.GetText("txtShippingCost");
            btnStandardVersandgruppen.Text = LanguageModel.GetText("txtShippingGroupSettings");
            label9.Text = LanguageModel.GetText("txtPriceFromShippinggroup");
            btnAcceptShippingGroup.Text = LanguageModel.GetText("txtOverwrite");
            btnOk.Text = LanguageModel.GetText("txtOk");
            btnCancel.Text = LanguageModel.GetText("txtCancel");
        }

        private void btnAcceptShippingGroup_Click(object sender, EventArgs e)
        {
            // The chosen group number is negated into a WawiId: picking "3" loads the settings
            // stored under WawiId -3. Text that is not a whole number makes Convert.ToInt32 throw.
            int shippingGroup = Convert.ToInt32(this.comboBoxEdit1.Text)*-1;
            ArtikelSettings shippingSettings = DataModel.UnicornModel.LoadSettings(shop.UnicornShop, new Common.Artikel() {WawiId = shippingGroup});
            // Only the controls change; the group's values reach the article when OK is pressed,
            // and Cancel discards them.
            this.EnableShippingClasses(shippingSettings);
        }
        private void btnOk_Click(object sender, EventArgs e)
        {
            // A new dictionary replaces the stored one, so a fee whose box is unchecked loses its
            // key and its value on save.
            Dictionary<string, double> shippingInfo = new Dictionary<string, double>();

            // double.Parse reads the text in the current culture, matching the ToString("0.00")
            // used to fill the box. With a German culture, 4.9 is shown as "4,90" and parses back
            // to 4.9. ShippingCosts is added unconditionally, unlike the three fee keys below.
            double shippingCost = Convert.ToDouble(TextUtils.CatchParseErrors<double>(this.txeShippingCost.Text, double.Parse, 0));
            shippingInfo.Add("ShippingCosts", shippingCost);

            // A fee key is written only when its checkbox is ticked, and EnableShippingClasses
            // reads a missing key as an unticked fee.
            if (this.cheTwoMenHandling.Checked)
            {
                double twoMenHandling = Convert.ToDouble(TextUtils.CatchParseErrors<double>(this.txeTwoMenHandling.Text, double.Parse, 0));
                shippingInfo.Add("two_men_handling", twoMenHandling);
            }

            if (this.chePackagingDisposal.Checked)
            {
                double packagingDisposal = Convert.ToDouble(TextUtils.CatchParseErrors<double>(this.txePackagingDisposal.Text, double.Parse, 0));
                shippingInfo.Add("packaging_disposal", packagingDisposal);

            }

            if (this.cheOldApplianceDisposal.Checked)
            {
                double oldApplianceDisposal = Convert.ToDouble(TextUtils.CatchParseErrors<double>(this.txeOldApplicanceDisposal.Text, double.Parse, 0));
                shippingInfo.Add("old_appliance_disposal", oldApplianceDisposal);
            }


            this.settings.DeliveryMode = cbxLieferart.Text;
            this.settings.VersandkostenGroup = shippingInfo;
            // Saves the article's settings first, then the shop's settings object as it currently
            // stands.
            Data.DataModel.UnicornModel.Save(shop.UnicornShop, this.artikel, this.settings);
            Data.DataModel.UnicornModel.Save(shop.UnicornShop, this.shop.Settings);
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
            
        /// <summary>
        /// First clears all three fee rows, so that a fee missing from the new settings does not
        /// keep a value from an earlier load. Each known key then fills its row, and unknown keys
        /// are ignored. txeShippingCost is not cleared, so it keeps its old text when ShippingCosts
        /// is absent. Example: {ShippingCosts: 4.9, packaging_disposal: 10} gives shipping "4.90"
        /// and a ticked packaging row with "10.00", while the other two rows stay unticked and
        /// empty.
        /// </summary>
        private void EnableShippingClasses(ArtikelSettings settings)
        {
            cheTwoMenHandling.Checked = false;
            txeTwoMenHandling.Enabled = false;
            txeTwoMenHandling.Text = "";
            chePackagingDisposal.Checked = false;
            txePackagingDisposal.Enabled = false;
            txePackagingDisposal.Text = "";
            cheOldApplianceDisposal.Checked = false;
            txeOldApplicanceDisposal.Enabled = false;
            txeOldApplicanceDisposal.Text = "";
            this.cbxLieferart.Text = settings.DeliveryMode;

            foreach (KeyValuePair<string,double> shippingInfo in settings.VersandkostenGroup)
            {
                switch (shippingInfo.Key)
                {
                    case "ShippingCosts":
                        this.txeShippingCost.Text = shippingInfo.Value.ToString("0.00");
                        break;
                    case "two_men_handling":
                        // Setting Checked fires the CheckedChanged handler, which writes the 999.99 preset.
                        // The stored value must therefore be assigned after it, as here.
                        this.cheTwoMenHandling.Checked = true;
                        txeTwoMenHandling.Enabled = true;
                        txeTwoMenHandling.Text = shippingInfo.Value.ToString("0.00");
                        break;
                    case "packaging_disposal":
                        chePackagingDisposal.Checked = true;
                        txePackagingDisposal.Enabled = true;
                        txePackagingDisposal.Text = shippingInfo.Value.ToString("0.00");
                        break;
                    case "old_appliance_disposal":
                        cheOldApplianceDisposal.Checked = true;
                        txeOldApplicanceDisposal.Enabled = true;
                        txeOldApplicanceDisposal.Text = shippingInfo.Value.ToString("0.00");
                        break;
                }
            }
        }


        private void btnStandardVersandgruppen_Click(object sender, EventArgs e)
        {
            // Shown modally; nothing here refreshes the controls after it closes.
            new FormStandardVersandkosten(this.shop, true).ShowDialog();
        }

        /// <summary>
        /// Runs for user clicks and for the Checked changes made in EnableShippingClasses. Ticking
        /// enables the box and writes 999.99 as "0.00" text in the current culture; unticking
        /// disables and empties it.
        /// </summary>
        private void cheTwoMenHandling_CheckedChanged(object sender, EventArgs e)
        {
            if (cheTwoMenHandling.Checked)
            {
                txeTwoMenHandling.Enabled = true;
                txeTwoMenHandling.Text = (999.99).ToString("0.00");
            }
            else
            {
                txeTwoMenHandling.Enabled = false;
                txeTwoMenHandling.Text = "";
            }
        }

        /// <summary>
        /// Same enable-and-preset behaviour as cheTwoMenHandling_CheckedChanged, for the packaging
        /// disposal row.
        /// </summary>
        private void chePackagingDisposal_CheckedChanged(object sender, EventArgs e)
        {
            if (chePackagingDisposal.Checked)
            {
                txePackagingDisposal.Enabled = true;
                txePackagingDisposal.Text = (999.99).ToString("0.00");
            }
            else
            {
                txePackagingDisposal.Enabled = false;
                txePackagingDisposal.Text = "";
            }
        }

        /// <summary>
        /// Same enable-and-preset behaviour as cheTwoMenHandling_CheckedChanged, for the old
        /// appliance row.
        /// </summary>
        private void cheOldApplianceDisposal_CheckedChanged(object sender, EventArgs e)
        {
            if (cheOldApplianceDisposal.Checked)
            {
                txeOldApplicanceDisposal.Enabled = true;
                txeOldApplicanceDisposal.Text = (999.99).ToString("0.00");
            }
            else
            {
                txeOldApplicanceDisposal.Enabled = false;
                txeOldApplicanceDisposal.Text = "";
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls and wires the click and CheckedChanged handlers.
        /// InitializeLanguage later overwrites the texts set here for the buttons, label9 and the
        /// title, while the labels and checkboxes keep their German texts.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCheck24Versandkosten));
            this.label9 = new Label();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnAcceptShippingGroup = new DevExpress.XtraEditors.SimpleButton();
            this.comboBoxEdit1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.btnStandardVersandgruppen = new DevExpress.XtraEditors.SimpleButton();
            this.lblVersandkosten = new Label();
            this.txeShippingCost = new TextBox();
            this.label1 = new Label();
            this.cbxLieferart = new ComboBox();
            this.cheTwoMenHandling = new CheckBox();
            this.chePackagingDisposal = new CheckBox();
            this.txeTwoMenHandling = new TextBox();
            this.txePackagingDisposal = new TextBox();
            this.txeOldApplicanceDisposal = new TextBox();
            this.cheOldApplianceDisposal = new CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(273, 19);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(144, 13);
            this.label9.TabIndex = 130;
            this.label9.Text = "!! MISSING TRANSLATION !!";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(378, 261);
            this.btnOk.LookAndFeel.SkinName = "Office 2013 Light Gray";
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(74, 23);
            this.btnOk.TabIndex = 133;
            this.btnOk.Text = "!! MISSING TRANSLATION !!";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(461, 261);
            this.btnCancel.LookAndFeel.SkinName = "Office 2013 Light Gray";
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(74, 23);
            this.btnCancel.TabIndex = 134;
            this.btnCancel.Text = "!! MISSING TRANSLATION !!";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnAcceptShippingGroup
            // 
            this.btnAcceptShippingGroup.Location = new System.Drawing.Point(460, 14);
            this.btnAcceptShippingGroup.LookAndFeel.SkinName = "Office 2013 Light Gray";
            this.btnAcceptShippingGroup.Name = "btnAcceptShippingGroup";
            this.btnAcceptShippingGroup.Size = new System.Drawing.Size(74, 23);
            this.btnAcceptShippingGroup.TabIndex = 135;
            this.btnAcceptShippingGroup.Text = "!! MISSING TRANSLATION !!";
            this.btnAcceptShippingGroup.Click += new EventHandler(this.btnAcceptShippingGroup_Click);
            // 
            // comboBoxEdit1
            // 
            this.comboBoxEdit1.EditValue = "1";
            this.comboBoxEdit1.Location = new System.Drawing.Point(411, 16);
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.comboBoxEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit1.Properties.DropDownRows = 5;
            this.comboBoxEdit1.Properties.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5"});
            this.comboBoxEdit1.Size = new System.Drawing.Size(34, 20);
            this.comboBoxEdit1.TabIndex = 154;
            // 
            // btnStandardVersandgruppen
            // 
            this.btnStandardVersandgruppen.Location = new System.Drawing.Point(17, 14);
            this.btnStandardVersandgruppen.Name = "btnStandardVersandgruppen";
            this.btnStandardVersandgruppen.Size = new System.Drawing.Size(198, 23);
            this.btnStandardVersandgruppen.TabIndex = 155;
            this.btnStandardVersandgruppen.Text = "!! MISSING TRANSLATION !!";
            this.btnStandardVersandgruppen.Click += new EventHandler(this.btnStandardVersandgruppen_Click);
            // 
            // lblVersandkosten
            // 
            this.lblVersandkosten.AutoSize = true;
            this.lblVersandkosten.Location = new System.Drawing.Point(14, 75);
            this.lblVersandkosten.Name = "lblVersandkosten";
            this.lblVersandkosten.Size = new System.Drawing.Size(82, 13);
            this.lblVersandkosten.TabIndex = 159;
            this.lblVersandkosten.Text = "Versandkosten:";
            // 
            // txeShippingCost
            // 
            this.txeShippingCost.Location = new System.Drawing.Point(243, 72);
            this.txeShippingCost.Name = "txeShippingCost";
            this.txeShippingCost.Size = new System.Drawing.Size(60, 21);
            this.txeShippingCost.TabIndex = 160;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 124);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 13);
            this.label1.TabIndex = 161;
            this.label1.Text = "Lieferart:";
            // 
            // cbxLieferart
            // 
            this.cbxLieferart.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxLieferart.FormattingEnabled = true;
            this.cbxLieferart.Items.AddRange(new object[] {
            "Paket",
            "Spedition",
            "Päckchen",
            "Warensendung"});
            this.cbxLieferart.Location = new System.Drawing.Point(243, 121);
            this.cbxLieferart.Name = "cbxLieferart";
            this.cbxLieferart.Size = new System.Drawing.Size(202, 21);
            this.cbxLieferart.TabIndex = 162;
            // 
            // cheTwoMenHandling
            // 
            this.cheTwoMenHandling.AutoSize = true;
            this.cheTwoMenHandling.Location = new System.Drawing.Point(17, 167);
            this.cheTwoMenHandling.Name = "cheTwoMenHandling";
            this.cheTwoMenHandling.Size = new System.Drawing.Size(101, 17);
            this.cheTwoMenHandling.TabIndex = 163;
            this.cheTwoMenHandling.Text = "2-Mann-Service";
            this.cheTwoMenHandling.UseVisualStyleBackColor = true;
            this.cheTwoMenHandling.CheckedChanged += new EventHandler(this.cheTwoMenHandling_CheckedChanged);
            // 
            // chePackagingDisposal
            // 
            this.chePackagingDisposal.AutoSize = true;
            this.chePackagingDisposal.Location = new System.Drawing.Point(17, 194);
            this.chePackagingDisposal.Name = "chePackagingDisposal";
            this.chePackagingDisposal.Size = new System.Drawing.Size(142, 17);
            this.chePackagingDisposal.TabIndex = 164;
            this.chePackagingDisposal.Text = "Verpackungsentsorgung";
            this.chePackagingDisposal.UseVisualStyleBackColor = true;
            this.chePackagingDisposal.CheckedChanged += new EventHandler(this.chePackagingDisposal_CheckedChanged);
            // 
            // txeTwoMenHandling
            // 
            this.txeTwoMenHandling.Location = new System.Drawing.Point(243, 165);
            this.txeTwoMenHandling.Name = "txeTwoMenHandling";
            this.txeTwoMenHandling.Size = new System.Drawing.Size(60, 21);
            this.txeTwoMenHandling.TabIndex = 165;
            // 
            // txePackagingDisposal
            // 
            this.txePackagingDisposal.Location = new System.Drawing.Point(243, 192);
            this.txePackagingDisposal.Name = "txePackagingDisposal";
            this.txePackagingDisposal.Size = new System.Drawing.Size(60, 21);
            this.txePackagingDisposal.TabIndex = 166;
            // 
            // txeOldApplicanceDisposal
            // 
            this.txeOldApplicanceDisposal.Location = new System.Drawing.Point(243, 219);
            this.txeOldApplicanceDisposal.Name = "txeOldApplicanceDisposal";
            this.txeOldApplicanceDisposal.Size = new System.Drawing.Size(60, 21);
            this.txeOldApplicanceDisposal.TabIndex = 167;
            // 
            // cheOldApplianceDisposal
            // 
            this.cheOldApplianceDisposal.AutoSize = true;
            this.cheOldApplianceDisposal.Location = new System.Drawing.Point(17, 221);
            this.cheOldApplianceDisposal.Name = "cheOldApplianceDisposal";
            this.cheOldApplianceDisposal.Size = new System.Drawing.Size(117, 17);
            this.cheOldApplianceDisposal.TabIndex = 168;
            this.cheOldApplianceDisposal.Text = "Altgerätemitnahme";
            this.cheOldApplianceDisposal.UseVisualStyleBackColor = true;
            this.cheOldApplianceDisposal.CheckedChanged += new EventHandler(this.cheOldApplianceDisposal_CheckedChanged);
            // 
            // FormCheck24Versandkosten
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(547, 293);
            this.Controls.Add(this.cheOldApplianceDisposal);
            this.Controls.Add(this.txeOldApplicanceDisposal);
            this.Controls.Add(this.txePackagingDisposal);
            this.Controls.Add(this.txeTwoMenHandling);
            this.Controls.Add(this.chePackagingDisposal);
            this.Controls.Add(this.cheTwoMenHandling);
            this.Controls.Add(this.cbxLieferart);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txeShippingCost);
            this.Controls.Add(this.lblVersandkosten);
            this.Controls.Add(this.btnStandardVersandgruppen);
            this.Controls.Add(this.comboBoxEdit1);
            this.Controls.Add(this.btnAcceptShippingGroup);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.label9);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.Name = "FormCheck24Versandkosten";
            this.Text = "!! MISSING TRANSLATION !!";
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
