/*
 * Presents a settings panel for one shop's marketplace options: the language used for articles and
 * what happens to deleted articles. LoadSettings converts the shared ShopSettings into the
 * market-specific settings object, and every control handler writes straight into that object.
 * SaveSettings persists the object through a new database connection. The language list is built
 * from the languages the marketplace connector reports, keeping only those also enabled for the
 * shop in the local database. LoadSettings must run before any handler or SaveSettings, because
 * they all dereference _settings.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Marketplace.ManoMano;
using Draderel.Wawi.JTL.NewTable;
using MessageBox = System.Windows.Forms.MessageBox;
using System.Windows.Forms;
using UnicornMarketplaceConnector = Draderel.Marketplace.MarketplaceConnector;
using Draderel.Common.Settings.Access;
using Draderel.Marketplace.MetroMarkets;

namespace Draderel.Controls.MarketSettings
{
    internal class ManoManoSettingsPanel : MarketSpecificSettingsPanel
    {
        /// <summary>
        /// Filled by LoadSettings and null until then; the combo box and button handlers change it
        /// in place.
        /// </summary>
        private ManoManoShopSettings _settings;
        private readonly Shop _shop;

        private System.ComponentModel.IContainer components;
        private Label lblRakutenVariations;
        private ComboBox cbShopLanguage;
        private Label lblSelectLanguage;
        private Label lblSelectDelete;
        private ComboBox cbDeleteBehaviour;
        private ToolTip toolTip1;
        private Button btnSetDelete;

        public override Marketplaces Market { get; } = Marketplaces.ManoMano;

        /// <summary>
        /// If designer setup throws, the error is logged, the user is told, and application exit is
        /// requested.
        /// </summary>
        internal ManoManoSettingsPanel(Shop shop)
        {
            _shop = shop;
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                ExceptionUtils.DoCatched(
                    () => MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize")));
                System.Windows.Forms.Application.Exit();
            }

            InitializeLanguage();
        }

		/// <summary>
		/// Binds the filtered languages and restores the saved choice when it is among the items
		/// (compared by Sprache equality). Otherwise it selects the first entry, and with no items
		/// nothing is selected.
		/// </summary>
		private void LoadLanguages()
		{
			// This is read before binding, because assigning DataSource raises
			// SelectedIndexChanged, and that handler overwrites _settings.ShopLanguage.
			var preSelected = _settings.ShopLanguage;

			var combinedlanguages = GetPossibleLanguages();

			cbShopLanguage.Items.Clear();
			cbShopLanguage.DataSource = combinedlanguages ?? new List<Sprache>();
			cbShopLanguage.ValueMember = "Self";
			cbShopLanguage.DisplayMember = "Name";
			if (cbShopLanguage.Items.Contains(preSelected))
			{
				cbShopLanguage.SelectedValue = preSelected;
			}
			else
			{
				if (cbShopLanguage.Items.Count > 0)
				{
					cbShopLanguage.SelectedIndex = 0;
				}
			}
		}

		/// <summary>
		/// Keeps the supported languages in the connector's order and drops any that are not
		/// installed for the shop. For example, supported {fr, de, es} and installed {de, fr} gives
		/// {fr, de}. If the connector throws, the supported list stays empty, so the result is
		/// empty.
		/// </summary>
		private List<Sprache> GetPossibleLanguages()
		{
			var shownLanguages = new List<Sprache>();

			var supportedLanguages = new List<Sprache>();
			try
			{
				using (var connector = new ManoManoConnector(_shop.UnicornShop))
				{
					supportedLanguages = connector.SupportedLanguages;
				}
			}
			catch (Exception ex)
			{
				Log.Warning(ex);
			}

			var installedLanguages = new List<Sprache>();

			// Errors from this query are not caught here and reach LoadSettings.
			using (var dbConnector = new DatabaseConnector(_settings.JtlAccess))
			{
				installedLanguages = TShopSprache.GetSprachenByShop(dbConnector, _settings.ShopInsteadOfTrigger);
			}

			foreach (var supported in supportedLanguages)
			{
				if (installedLanguages.Contains(supported))
				{
					shownLanguages.Add(supported);
				}
			}
			// An empty result shows a German notice asking the user to enable a shop language and
			// reopen the interface; the empty list is still returned.
			if (shownLanguages.Count == 0)
			{
				MessageBoxUnicorn.Show(true,
				"In JTL-Wawi scheint keine Sprache für diesen Shop aktiviert worden zu sein.\r\n"
				+ "Die Sprache, die Sie mit diesem Shop zu ManoMano abgleichen möchten\r\n"
				+ ",muss auch in JTL-Wawi in den Webshopeinstellungen für den Shop aktiviert werden.\r\n\r\n"
				+ "Bitte schließen Sie nun die unicorn 2 Oberfläche, tragen Sie die Shopsprachen danach\r\n"
				+ "umgehend in JTL-Wawi nach und öffnen anschließend die unicorn 2 Oberfläche erneut.");

			}
			return shownLanguages;
		}

		private void InitializeLanguage()
        {
            lblSelectLanguage.Text = LanguageModel.GetText("txtSelectShopLanguage", "Sprache für Artikel:");
            lblSelectDelete.Text = LanguageModel.GetText("lblSelectDelete", "Verhalten beim Löschen:");
            btnSetDelete.Text = LanguageModel.GetText("btnSetDelete", "Korrekturlauf");
			toolTip1.SetToolTip(cbDeleteBehaviour, "Empfohlene Einstellung: Artikel Bestand = 0 setzen"); 
        }

        public override void LoadSettings(ShopSettings settings)
        {
            // Without database access data no languages can be queried, so both combo boxes keep
            // their defaults.
            _settings = settings.To<ManoManoShopSettings>();
            if (_settings.JtlAccess.IsNullOrEmpty())
            {
                return;
            }
			LoadLanguages(); 
			// Index 1 is "set stock to 0" and index 0 is "remove from feed";
			// cbDeleteBehaviour_SelectedIndexChanged maps back using the same order.
			cbDeleteBehaviour.SelectedIndex = _settings.BestandZero ? 1 : 0;
		}

        public override void SaveSettings()
        {
			// Opens its own connection with a fresh login rather than the shop's access data, and
			// stores the object under the "GUI" key for this shop.
			using (var dbConnector = new DatabaseConnector(new UnicornLogin()))
			{
				SettingsConnector.SaveSettings(dbConnector, "GUI", _shop.UnicornShop, _settings);
			}
		}

        #region Events

        private void cbShopLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            _settings.ShopLanguage = cbShopLanguage.SelectedItem as Sprache;
        }

		private void cbDeleteBehaviour_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Any index other than 0, including -1 when nothing is selected, turns on stock-zero
			// mode.
			_settings.BestandZero = cbDeleteBehaviour.SelectedIndex != 0;
		}

        /// <summary>
        /// Yes arms a one-time correction run, No disarms it, and Cancel leaves the flag as it was.
        /// The flag lives in _settings, so it is stored only when SaveSettings runs.
        /// </summary>
        private void btnSetDelete_Click(object sender, EventArgs e)
        {
			DialogResult res = MessageBox.Show("Korrekturlauf:\r\n\r\nDer Korrekturlauf gleicht die Artikel gemäß der gewählten Option ab.\r\nBereits aus dem Feed gelöschte Artikel werden mit Bestand = 0 eingepflegt.\r\nArtikel mit Bestand = 0 werden gegebenenfalls aus dem Feed entfernt.\r\n\r\nMöchten Sie den Korrekturlauf jetzt starten?", "Korrekturlauf für bereits gelöschte Artikel", MessageBoxButtons.YesNoCancel);
			if(res == DialogResult.Yes)
			{
				_settings.RunSetDeleteOnce = true;
            }
            else if(res == DialogResult.No)
            {
                _settings.RunSetDeleteOnce = false; 
            }
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The texts set here are replaced by InitializeLanguage. The order of the delete-behaviour
        /// items must match the index mapping in LoadSettings and the handler.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            lblRakutenVariations = new Label();
            cbShopLanguage = new ComboBox();
            lblSelectLanguage = new Label();
            lblSelectDelete = new Label();
            cbDeleteBehaviour = new ComboBox();
            toolTip1 = new ToolTip(components);
            btnSetDelete = new Button();
            SuspendLayout();
            // 
            // lblRakutenVariations
            // 
            lblRakutenVariations.AutoSize = true;
            lblRakutenVariations.Location = new System.Drawing.Point(3, 208);
            lblRakutenVariations.Name = "lblRakutenVariations";
            lblRakutenVariations.Size = new System.Drawing.Size(0, 13);
            lblRakutenVariations.TabIndex = 3;
            // 
            // cbShopLanguage
            // 
            cbShopLanguage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cbShopLanguage.FormattingEnabled = true;
            cbShopLanguage.Location = new System.Drawing.Point(152, 13);
            cbShopLanguage.Name = "cbShopLanguage";
            cbShopLanguage.Size = new System.Drawing.Size(282, 21);
            cbShopLanguage.TabIndex = 15;
            cbShopLanguage.SelectedIndexChanged += cbShopLanguage_SelectedIndexChanged;
            // 
            // lblSelectLanguage
            // 
            lblSelectLanguage.AutoSize = true;
            lblSelectLanguage.Location = new System.Drawing.Point(5, 16);
            lblSelectLanguage.Name = "lblSelectLanguage";
            lblSelectLanguage.Size = new System.Drawing.Size(119, 13);
            lblSelectLanguage.TabIndex = 16;
            lblSelectLanguage.Text = "Select Shop Language:";
            // 
            // lblSelectDelete
            // 
            lblSelectDelete.AutoSize = true;
            lblSelectDelete.Location = new System.Drawing.Point(5, 43);
            lblSelectDelete.Name = "lblSelectDelete";
            lblSelectDelete.Size = new System.Drawing.Size(125, 13);
            lblSelectDelete.TabIndex = 17;
            lblSelectDelete.Text = "Select Delete Behaviour:";
            // 
            // cbDeleteBehaviour
            // 
            cbDeleteBehaviour.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cbDeleteBehaviour.FormattingEnabled = true;
            cbDeleteBehaviour.Items.AddRange(new object[] {
            "Artikel aus Feed entfernen",
            "Artikel Bestand = 0 setzen"});
            cbDeleteBehaviour.Location = new System.Drawing.Point(152, 40);
            cbDeleteBehaviour.Name = "cbDeleteBehaviour";
            cbDeleteBehaviour.Size = new System.Drawing.Size(176, 21);
            cbDeleteBehaviour.TabIndex = 18;
            toolTip1.SetToolTip(cbDeleteBehaviour, "We suggest you select Bestand = 0");
            cbDeleteBehaviour.SelectedIndexChanged += cbDeleteBehaviour_SelectedIndexChanged;
            // 
            // btnSetDelete
            // 
            btnSetDelete.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnSetDelete.Location = new System.Drawing.Point(334, 40);
            btnSetDelete.Name = "btnSetDelete";
            btnSetDelete.Size = new System.Drawing.Size(100, 23);
            btnSetDelete.TabIndex = 19;
            btnSetDelete.Text = "Run Magic";
            btnSetDelete.UseVisualStyleBackColor = true;
            btnSetDelete.Click += btnSetDelete_Click;
            // 
            // ManoManoSettingsPanel
            // 
            BackColor = System.Drawing.SystemColors.Window;
            Controls.Add(btnSetDelete);
            Controls.Add(cbDeleteBehaviour);
            Controls.Add(lblSelectDelete);
            Controls.Add(lblSelectLanguage);
            Controls.Add(cbShopLanguage);
            Controls.Add(lblRakutenVariations);
            Margin = new Padding(3, 8, 3, 8);
            Name = "ManoManoSettingsPanel";
            Size = new System.Drawing.Size(437, 72);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
