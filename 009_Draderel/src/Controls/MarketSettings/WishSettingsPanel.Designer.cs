using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Draderel.Annotations;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Marketplace;
using Draderel.Marketplace.Wish;
using Draderel.Wawi.JTL;
using Draderel.Wawi.JTL.NewTable;
using Attribute = System.Attribute;

namespace Draderel.Controls.MarketSettings
{
    class WishSettingsPanel : MarketSpecificSettingsPanel
    {
        private System.Windows.Forms.Label lblRakutenVariations;
        private System.ComponentModel.IContainer components = null;
        private WishShopSettings _settings;
        [NotNull] private readonly Shop _shop;

        internal WishSettingsPanel([NotNull] Shop shop)
        {
            _shop = shop;

            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                ExceptionUtils.DoCatched(() =>
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
                },false,Log.LogLevel.Critical);
                Application.Exit();
            }

            InitializeLanguage();
        }

        private void LoadLanguages()
        {
            Sprache selectedLanguage = _settings.ShopLanguage;
            List<Sprache> allLanguages = GetPossibleLanguages();
            cbShopLanguage.Items.Clear();
            cbShopLanguage.DataSource = allLanguages ?? new List<Sprache>();
            cbShopLanguage.ValueMember = "Self";
            cbShopLanguage.DisplayMember = "Name";
            if (cbShopLanguage.Items.Contains(selectedLanguage))
            {
                cbShopLanguage.SelectedValue = selectedLanguage;
            }
            else
            {
                if (cbShopLanguage.Items.Count > 0)
                {
                    cbShopLanguage.SelectedIndex = 0;
                }
            }
        }

        private List<Sprache> GetPossibleLanguages()
        {
            List<Sprache> possibles = new List<Sprache>();

            List<Sprache> apiLanguages = new List<Sprache>();
            try
            {
                using(WishConnector apiConnector = new WishConnector(_shop.UnicornShop))
                {
                    apiLanguages = apiConnector.SupportedLanguages;
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            List<Sprache> jtlLanguages;
            using (DatabaseConnector dbc = new DatabaseConnector(_settings.JtlAccess))
            {
                jtlLanguages = TShopSprache.GetSprachenByShop(dbc, _settings.ShopInsteadOfTrigger);
            }
            
            foreach (Sprache apiLanguage in apiLanguages)
            {
                if(jtlLanguages.Contains(apiLanguage))
                {
                    possibles.Add(apiLanguage);
                }
            }

            return possibles;
        }


        private void InitializeLanguage()
        {
            lblSelectLanguage.Text = LanguageModel.GetText("txtSelectShopLanguage", "Sprache für Artikel:");
        }

        private System.Windows.Forms.ComboBox cbShopLanguage;
        private System.Windows.Forms.Label lblSelectLanguage;
        private System.Windows.Forms.Button btnWarehouseSettings;
        private System.Windows.Forms.Button btnPrioShipping;

        public override Marketplaces Market { get; } = Marketplaces.Wish;

        public override void LoadSettings(ShopSettings settings)
        {
            _settings = settings.To<WishShopSettings>();
            cheUseEurInsteadUsd.Checked = _settings.UseEurInsteadUsd;
            ckbFirstImageIsClean.Checked = _settings.FirstImageIsClean;
            numMinDurationBetweenAllCals.Value = _settings.MinDurationBetweenAllCals;
            if (!_settings.JtlAccess.IsNullOrEmpty())
            {
                LoadLanguages();
            }
        }

        public override void SaveSettings()
        {
            _settings.UseEurInsteadUsd = cheUseEurInsteadUsd.Checked;
            _settings.FirstImageIsClean = ckbFirstImageIsClean.Checked;
            _settings.MinDurationBetweenAllCals = (int)numMinDurationBetweenAllCals.Value;
            using (DatabaseConnector dbc = new DatabaseConnector(new UnicornLogin()))
            {
                SettingsConnector.SaveSettings(dbc, "GUI", _shop.UnicornShop, _settings, false);
            }
        }


        private void btnPrioShipping_Click(object sender, EventArgs e)
        {
            List<Versandart> shippingMethodLasts = _shop.Wawi.GetOldOrNew<Draderel.Wawi.JTL.Table.TVersandart, Draderel.Wawi.JTL.NewTable.TVersandart, Versandart>()
                .Where(v => v.Aktiv && v.EigeneVersandart && v.MainVersandart == 0 && v.Priorität > 0).ToList();
            if (!shippingMethodLasts.Any())
            {
                MessageBoxUnicorn.Show(
                    true,
                    "Es wurden in JTL Wawi noch keine Versandarten mit Priorität angelegt.\r\n" +
                    $"Bitte zuerst mindestens einer Versandart in der JTL Wawi\r\neine erhöhte Priorität geben.");
                return;
            }

            FormPremiumVersandart form = new FormPremiumVersandart(_shop);
            form?.ShowDialog();
        }

        private void cbShopLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            _settings.ShopLanguage = (Sprache)cbShopLanguage.SelectedItem;
        }

        private void btnWarehouseSettings_Click(object sender, EventArgs e)
        {
            if (MessageBoxUnicornScrollable.Show(true, false, 800, 1200, 400, 600, true, disclaimer).Equals(DialogResult.OK))
            {
                FormWishWarehouseSettings form = new FormWishWarehouseSettings(_shop);
                form.ShowDialog();
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private string disclaimer =
            "Wish nutzt für den Versand verschiedene Lager. Für den weltweiten Standardversand von Produkten wird immer das STANDARD Lager verwendet. Für Expressversand können verschiedene (virtuelle) Lager in den Zielländern verwendet, wie z.B EXPRESS-EU für EU-Länder oder EXPRESS-CN für China.\r\n" +
            "Die JTL-Wawi unterscheidet nicht zwischen diesen unterschiedlichen Lagern, daher müssen Regeln festgelegt werden, nach denen der Wawi-Lagerbestand in die verschiedenen Wish Lager aufgeteilt werden soll.\r\n" +
            "Hierbei ist es wichtig zu beachten, dass Promoted-Artikel ihren Lagerbestand nicht mehr nach unten verändern können, sobald sie den Promoted-Status erhalten haben. Werden auf anderen Marktplätzen dann zu viele Produkte verkauft, kann es zu Überverkäufen und Sanktionen bei Nichterfüllung der Wish-Bestellungen oder Deaktivierungder Promoted-Angebote kommen.\r\n" +
            "Sanktionen können von Ihrem Account Manager bei Wish aus Kulanz wieder zurückgenommen werden, wird aber nicht garantiert. Für Strafzahlungen, Überverkäufe und weitere Konsequenzen, die aus fehlerhaften oder leichtfertigen Einstellungen resultieren können wir keine Verantwortung übernehmen."
            ;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblRakutenVariations = new System.Windows.Forms.Label();
            this.cbShopLanguage = new System.Windows.Forms.ComboBox();
            this.lblSelectLanguage = new System.Windows.Forms.Label();
            this.btnWarehouseSettings = new System.Windows.Forms.Button();
            this.btnPrioShipping = new System.Windows.Forms.Button();
            this.cheUseEurInsteadUsd = new System.Windows.Forms.CheckBox();
            this.lblMinDurationBetweenAllCals = new System.Windows.Forms.Label();
            this.numMinDurationBetweenAllCals = new System.Windows.Forms.NumericUpDown();
            this.ckbFirstImageIsClean = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.numMinDurationBetweenAllCals)).BeginInit();
            this.SuspendLayout();
            // 
            // lblRakutenVariations
            // 
            this.lblRakutenVariations.AutoSize = true;
            this.lblRakutenVariations.Location = new System.Drawing.Point(3, 208);
            this.lblRakutenVariations.Name = "lblRakutenVariations";
            this.lblRakutenVariations.Size = new System.Drawing.Size(0, 13);
            this.lblRakutenVariations.TabIndex = 3;
            // 
            // cbShopLanguage
            // 
            this.cbShopLanguage.FormattingEnabled = true;
            this.cbShopLanguage.Location = new System.Drawing.Point(152, 102);
            this.cbShopLanguage.Name = "cbShopLanguage";
            this.cbShopLanguage.Size = new System.Drawing.Size(282, 21);
            this.cbShopLanguage.TabIndex = 15;
            this.cbShopLanguage.SelectedIndexChanged += new System.EventHandler(this.cbShopLanguage_SelectedIndexChanged);
            // 
            // lblSelectLanguage
            // 
            this.lblSelectLanguage.AutoSize = true;
            this.lblSelectLanguage.Location = new System.Drawing.Point(5, 105);
            this.lblSelectLanguage.Name = "lblSelectLanguage";
            this.lblSelectLanguage.Size = new System.Drawing.Size(119, 13);
            this.lblSelectLanguage.TabIndex = 16;
            this.lblSelectLanguage.Text = "Select Shop Language:";
            // 
            // btnWarehouseSettings
            // 
            this.btnWarehouseSettings.Location = new System.Drawing.Point(8, 73);
            this.btnWarehouseSettings.Name = "btnWarehouseSettings";
            this.btnWarehouseSettings.Size = new System.Drawing.Size(426, 23);
            this.btnWarehouseSettings.TabIndex = 17;
            this.btnWarehouseSettings.Text = "Warehouse Settings";
            this.btnWarehouseSettings.UseVisualStyleBackColor = true;
            this.btnWarehouseSettings.Click += new System.EventHandler(this.btnWarehouseSettings_Click);
            // 
            // btnPrioShipping
            // 
            this.btnPrioShipping.Location = new System.Drawing.Point(8, 44);
            this.btnPrioShipping.Name = "btnPrioShipping";
            this.btnPrioShipping.Size = new System.Drawing.Size(426, 23);
            this.btnPrioShipping.TabIndex = 14;
            this.btnPrioShipping.Text = "Versandarten für Prioritätsbestellungen";
            this.btnPrioShipping.UseVisualStyleBackColor = true;
            this.btnPrioShipping.Click += new System.EventHandler(this.btnPrioShipping_Click);
            // 
            // cheUseEurInsteadUsd
            // 
            this.cheUseEurInsteadUsd.AutoSize = true;
            this.cheUseEurInsteadUsd.Location = new System.Drawing.Point(8, 15);
            this.cheUseEurInsteadUsd.Name = "cheUseEurInsteadUsd";
            this.cheUseEurInsteadUsd.Size = new System.Drawing.Size(183, 17);
            this.cheUseEurInsteadUsd.TabIndex = 18;
            this.cheUseEurInsteadUsd.Text = "Euro-Preise statt USD übertragen";
            this.cheUseEurInsteadUsd.UseVisualStyleBackColor = true;
            // 
            // lblMinDurationBetweenAllCals
            // 
            this.lblMinDurationBetweenAllCals.AutoSize = true;
            this.lblMinDurationBetweenAllCals.Location = new System.Drawing.Point(5, 131);
            this.lblMinDurationBetweenAllCals.Name = "lblMinDurationBetweenAllCals";
            this.lblMinDurationBetweenAllCals.Size = new System.Drawing.Size(226, 13);
            this.lblMinDurationBetweenAllCals.TabIndex = 19;
            this.lblMinDurationBetweenAllCals.Text = "Mindestwartezeit zwichen API aufrufen (in ms):";
            // 
            // numMinDurationBetweenAllCals
            // 
            this.numMinDurationBetweenAllCals.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numMinDurationBetweenAllCals.Location = new System.Drawing.Point(345, 129);
            this.numMinDurationBetweenAllCals.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numMinDurationBetweenAllCals.Name = "numMinDurationBetweenAllCals";
            this.numMinDurationBetweenAllCals.Size = new System.Drawing.Size(89, 20);
            this.numMinDurationBetweenAllCals.TabIndex = 20;
            this.numMinDurationBetweenAllCals.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // ckbFirstImageIsClean
            // 
            this.ckbFirstImageIsClean.AutoSize = true;
            this.ckbFirstImageIsClean.Location = new System.Drawing.Point(225, 15);
            this.ckbFirstImageIsClean.Name = "ckbFirstImageIsClean";
            this.ckbFirstImageIsClean.Size = new System.Drawing.Size(153, 17);
            this.ckbFirstImageIsClean.TabIndex = 21;
            this.ckbFirstImageIsClean.Text = "Erstes Bild ist immer sauber";
            this.ckbFirstImageIsClean.UseVisualStyleBackColor = true;
            // 
            // WishSettingsPanel
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.ckbFirstImageIsClean);
            this.Controls.Add(this.numMinDurationBetweenAllCals);
            this.Controls.Add(this.lblMinDurationBetweenAllCals);
            this.Controls.Add(this.cheUseEurInsteadUsd);
            this.Controls.Add(this.btnWarehouseSettings);
            this.Controls.Add(this.lblSelectLanguage);
            this.Controls.Add(this.cbShopLanguage);
            this.Controls.Add(this.btnPrioShipping);
            this.Controls.Add(this.lblRakutenVariations);
            this.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.Name = "WishSettingsPanel";
            this.Size = new System.Drawing.Size(437, 173);
            ((System.ComponentModel.ISupportInitialize)(this.numMinDurationBetweenAllCals)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        
        private System.Windows.Forms.CheckBox cheUseEurInsteadUsd;
        private Label lblMinDurationBetweenAllCals;
        private NumericUpDown numMinDurationBetweenAllCals;
        private CheckBox ckbFirstImageIsClean;

        #endregion
    }
}
