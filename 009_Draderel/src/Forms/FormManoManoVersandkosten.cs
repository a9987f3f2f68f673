/*
 * Edits the ManoMano shipping costs of one article, or of a shipping group loaded under a
 * non-positive WawiId, in a popup form. The constructor reads UseGrid from the shop's ManoMano
 * settings to choose between a single carrier list and four ordered grid carrier slots. It removes
 * the unused tab, fills the combo boxes and then loads the saved cost dictionary into the controls
 * through EnableShippingClasses. Loading a numbered shipping group runs the same method with that
 * group's dictionary, so its values can be taken over before saving. On OK the costs, and in
 * standard mode the chosen carrier key, go into the article's VersandkostenGroup dictionary, while
 * grid carrier keys go onto the shop-level ManoMano settings; the article settings and then the
 * shop settings are saved and the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms.Templates;
using Draderel.Marketplace.ManoMano.Models;
using Draderel.Utils;

namespace Draderel.Forms
{public class FormManoManoVersandkosten : FormPopupTemplate
{        readonly Shop shop;        readonly Artikel artikel;        public readonly ArtikelSettings settings;        const string DontUseCarrier1 = "Logistiker 1 nicht benutzen";        const string DontUseCarrier2 = "Logistiker 2 nicht benutzen";        const string DontUseCarrier3 = "Logistiker 3 nicht benutzen";        const string DontUseCarrier4 = "Logistiker 4 nicht benutzen";

        /// <summary>
        /// Set only when the shop has ManoMano settings with UseGrid on; otherwise it stays false.
        /// It picks the tab that survives, decides whether the carrier is read from the cost
        /// dictionary or from the four GridCarrier fields, and decides where OK stores it.
        /// </summary>
        bool useGrid;
        /// <summary>
        /// May be null when the shop has no ManoMano settings; the grid code that dereferences it
        /// runs only when useGrid is true, and useGrid can only become true when this is non-null.
        /// </summary>
        ManoManoShopSettings manoManoShopSettings;

        private IContainer components;


        private Label label9;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnAcceptShippingGroup;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit1;
        private DevExpress.XtraEditors.SimpleButton btnStandardVersandgruppen;
        private DevExpress.XtraEditors.GroupControl grpOtherSettings;
        private TextBox txeAdditionalShippingCostPerArticle;
        private DevExpress.XtraEditors.CheckEdit cheShippingCostFreeRetour;
        private Label label2;
        private Label lblVersandkosten;
        private TextBox txeShippingCost;
        private TabControl tabContainer;
        private TabPage tabStandard;
        private TabPage tabGrid;
        private ComboBox cbxStandardCarrier;
        private Label label1;
        private ComboBox cbxGrid4;
        private Label label6;
        private ComboBox cbxGrid3;
        private Label label5;
        private ComboBox cbxGrid2;
        private Label label4;
        private ComboBox cbxGrid1;
        private Label label3;
        private Label label7;

        public FormManoManoVersandkosten(Shop shop, Artikel artikel)
        {
            this.shop = shop;
            this.artikel = artikel;
            // If building the controls throws, the error is logged, a message is shown and Close
            // is called, each through ExceptionUtils.DoCatched; the constructor then carries on
            // with the steps below.
            try
            {
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                ExceptionUtils.DoCatched(() =>
                    {
                        MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
                    },
                    false, Log.LogLevel.Error);
                ExceptionUtils.DoCatched(Close, false, Log.LogLevel.Error);
            }

            // The designer creates the additional-cost box disabled; these lines switch it and its
            // group on in both modes.
            grpOtherSettings.Enabled = true;
            txeAdditionalShippingCostPerArticle.Enabled = true;
            cheShippingCostFreeRetour.Enabled = true;

            manoManoShopSettings = shop.Settings.To<ManoManoShopSettings>();
            if (manoManoShopSettings != null)
            {
                useGrid = manoManoShopSettings.UseGrid;
            }

            // Only one tab stays in the control, so the user sees just one layout; the kept tab
            // gets the same caption in either mode.
            if (useGrid)
            {
                tabContainer.SelectedTab = tabGrid;
                tabContainer.TabPages.Remove(tabStandard);
                tabGrid.Text = "Logistikereinstellungen";
            }
            else
            {
                tabContainer.SelectedTab = tabStandard;
                tabContainer.TabPages.Remove(tabGrid);
                tabStandard.Text = "Logistikereinstellungen";
            }

            // Wenn NICHT Grid, setze Comboxen des Standardtabs
            if (!useGrid)
            {
                cbxStandardCarrier.Items.Clear();
                // Items hold the display values of AllowedCarrier in its enumeration order;
                // btnOk_Click maps the selected text back to a key by value, so two carriers with
                // the same display text resolve to the first matching key.
                foreach (KeyValuePair<string, string> item in ManoManoArtikel.AllowedCarrier)
                {
                    cbxStandardCarrier.Items.Add(item.Value);
                }

                // Index 0 is only a default until EnableShippingClasses selects the saved carrier;
                // it needs AllowedCarrier to have at least one entry, or setting the index throws.
                cbxStandardCarrier.SelectedIndex = 0;
            }

            // Wenn GRID, setze Comboxen im GridTab
            if (useGrid)
            {
                // Each grid combo starts with its own "don't use" text at index 0, followed by the
                // carrier display values; index 0 is the default and also the entry
                // EnableShippingClasses falls back to when a saved key is empty or unknown.
                cbxGrid1.Items.Clear();

                cbxGrid1.Items.Add(DontUseCarrier1);
                foreach (KeyValuePair<string, string> item in ManoManoArtikel.AllowedCarrier)
                {
                    cbxGrid1.Items.Add(item.Value);
                }

                cbxGrid1.SelectedIndex = 0;

                cbxGrid2.Items.Clear();
                cbxGrid2.Items.Add(DontUseCarrier2);
                foreach (KeyValuePair<string, string> item in ManoManoArtikel.AllowedCarrier)
                {
                    cbxGrid2.Items.Add(item.Value);
                }

                cbxGrid2.SelectedIndex = 0;

                cbxGrid3.Items.Clear();
                cbxGrid3.Items.Add(DontUseCarrier3);
                foreach (KeyValuePair<string, string> item in ManoManoArtikel.AllowedCarrier)
                {
                    cbxGrid3.Items.Add(item.Value);
                }

                cbxGrid3.SelectedIndex = 0;

                cbxGrid4.Items.Clear();
                cbxGrid4.Items.Add(DontUseCarrier4);
                foreach (KeyValuePair<string, string> item in ManoManoArtikel.AllowedCarrier)
                {
                    cbxGrid4.Items.Add(item.Value);
                }

                cbxGrid4.SelectedIndex = 0;
            }


            // Preselects shipping group 1 for btnAcceptShippingGroup; it only fills the box and
            // loads nothing.
            comboBoxEdit1.Text = "1";

            // A positive WawiId loads the article's own settings and keeps the button for the
            // standard groups. Zero or negative ids, such as -3 for shipping group 3, are loaded
            // through a fresh Artikel that carries only that id, and the button is hidden.
            if (artikel.WawiId > 0)
            {
                settings = DataModel.UnicornModel.LoadSettings(shop.UnicornShop, artikel);
            }
            else
            {
                settings = DataModel.UnicornModel.LoadSettings(shop.UnicornShop, new Artikel {WawiId = artikel.WawiId});
                btnStandardVersandgruppen.Visible = false;
            }

            // Must run after the combo boxes are filled, because the carrier selection is found
            // with Items.IndexOf on the texts added above.
            var versandkostenDic = settings.VersandkostenGroup;
            EnableShippingClasses(versandkostenDic);
        }


        /// <summary>
        /// Replaces the designer's placeholder texts with translated ones, so it has to run after
        /// InitializeComponent has created the controls.
        /// </summary>
        private void InitializeLanguage()
        {
            Text = LanguageModel.GetText("txtShippingCost");
            btnStandardVersandgruppen.Text = LanguageModel.GetText("txtShippingGroupSettings");	label9.Text = LanguageModel.GetText("txtPriceFromShippinggroup");	btnAcceptShippingGroup.Text = LanguageModel.GetText("txtOverwrite");
            btnOk.Text = LanguageModel.GetText("txtOk");	btnCancel.Text = LanguageModel.GetText("txtCancel");
        }

        private void btnAcceptShippingGroup_Click(object sender, EventArgs e)
        {
            // Shipping groups are stored under the negated group number. For example, "3" loads
            // WawiId -3. Text that is not a whole number loads nothing.
            int groupNumber;
            if (!int.TryParse(comboBoxEdit1.Text, out groupNumber))
            {
                return;
            }
            var id = groupNumber * -1;
            var shippingGroup = DataModel.UnicornModel.LoadSettings(shop.UnicornShop, new Artikel {WawiId = id});
            var dic = shippingGroup.VersandkostenGroup;
            // Overwrites only the fields present in the group's dictionary and saves nothing; the
            // values reach the article only if OK is pressed. In grid mode the four carrier combos
            // are also reset to the shop's saved slots, which drops any unsaved choice there.
            this.EnableShippingClasses(dic);
        }

        /// <summary>
        /// Builds a fresh cost dictionary from the controls, validates it and saves; if validation
        /// fails the form stays open and nothing is stored. Cost text goes through
        /// TextUtils.CatchParseErrors with 0.0 passed as the fallback value.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            var versandkostenDic = new Dictionary<string, double>();

            var versandkosten = Convert.ToDouble(TextUtils.CatchParseErrors(txeShippingCost.Text, double.Parse, 0.0));
            var versandkostenFuerWeiteresArtickel =
                Convert.ToDouble(TextUtils.CatchParseErrors(txeAdditionalShippingCostPerArticle.Text, double.Parse, 0.0));

            versandkostenDic.Add("ShippingCosts", versandkosten);
            versandkostenDic.Add("AddCostPerArticle", versandkostenFuerWeiteresArtickel);

            // The checkbox is stored as 1.0 or 0.0; EnableShippingClasses reads anything above
            // 0.01 back as checked.
            versandkostenDic.Add("FreeReturn", Convert.ToDouble(cheShippingCostFreeRetour.Checked ? 1 : 0));

            // An additional per-article cost is accepted only when it is below the regular cost,
            // and one under 0.01 always passes. For example, shipping 4.90 with additional 4.90 is
            // rejected, additional 2.50 passes, and additional 0 passes even with shipping 0.
            if (versandkostenFuerWeiteresArtickel >= 0.01 && versandkostenFuerWeiteresArtickel >= versandkosten)
            {
                MessageBoxUnicornWithAlert.Show("Die weiteren Versandkosten je Artikel dürfen nicht\r\nhöher sein, als die regulären Versandkosten.");
                return;
            }

            if (!useGrid)
            {
                try // Spalte 1 ANFANG

                {
                    // FirstOrDefault over the pairs yields a default pair with a null Key when no
                    // display value matches, and the ?? turns that into "other". A null
                    // SelectedItem throws instead and reaches the catch, which also stores
                    // "other". The key is stored with 1.0 so that EnableShippingClasses, which
                    // needs a value above 0.01, selects it again.
                    var item = ManoManoArtikel.AllowedCarrier.FirstOrDefault(x => x.Value == this.cbxStandardCarrier.SelectedItem.ToString())
                        .Key ?? "other"; // if not matching key-value-pair is found, the "other" option of shipping is selected.
                    versandkostenDic.Add(item, 1.0);
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, shop.UnicornShop);
                    versandkostenDic.Add("other", 1.0);
                }
            } // Spalte 1 ENDE

            if (useGrid)
            {
                #region Überschreibe Logistiker 1
                // Grid carriers are not put into the cost dictionary; each slot writes a carrier
                // key onto the shop's ManoMano settings, so the choice is shared by the whole shop
                // rather than kept per article.
                try
                {
                    var item = ManoManoArtikel.AllowedCarrier.FirstOrDefault(x => x.Value == this.cbxGrid1.SelectedItem.ToString())
                                   .Key ?? "other";
                    // The "don't use" text is not among the carrier values, so its lookup also
                    // ends as "other"; this check tells it apart from a real miss and stores an
                    // empty key, which EnableShippingClasses shows as the "don't use" entry again.
                    if (item == "other" && (cbxGrid1.SelectedItem.ToString() == DontUseCarrier1))
                    {
                        item = string.Empty;
                    }

                    manoManoShopSettings.GridCarrier1 = item;
                }
                catch (Exception ex)
                {
                    // A null selection lands here and leaves the slot empty, the same as choosing
                    // "don't use".
                    Log.Warning(ex, shop.UnicornShop);
                    manoManoShopSettings.GridCarrier1 = string.Empty;
                }
                #endregion

                #region Überschreibe Logistiker 2
                try
                {
                    var item = ManoManoArtikel.AllowedCarrier.FirstOrDefault(x => x.Value == this.cbxGrid2.SelectedItem.ToString())
                                   .Key ?? "other";
                    if (item == "other" && (cbxGrid2.SelectedItem.ToString() == DontUseCarrier2))
                    {
                        item = string.Empty;
                    }

                    manoManoShopSettings.GridCarrier2 = item;
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, shop.UnicornShop);
                    manoManoShopSettings.GridCarrier2 = string.Empty;
                }
                #endregion

                #region Überschreibe Logistiker 3
                try
                {
                    var item = ManoManoArtikel.AllowedCarrier.FirstOrDefault(x => x.Value == this.cbxGrid3.SelectedItem.ToString())
                                   .Key ?? "other";
                    if (item == "other" && (cbxGrid3.SelectedItem.ToString() == DontUseCarrier3))
                    {
                        item = string.Empty;
                    }
                    manoManoShopSettings.GridCarrier3 = item;
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, shop.UnicornShop);
                    manoManoShopSettings.GridCarrier3 = string.Empty;
                }
                #endregion

                #region Überschreibe Logistiker 4
                try
                {
                    var item = ManoManoArtikel.AllowedCarrier.FirstOrDefault(x => x.Value == this.cbxGrid4.SelectedItem.ToString())
                                   .Key ?? "other";
                    if (item == "other" && (cbxGrid4.SelectedItem.ToString() == DontUseCarrier4))
                    {
                        item = string.Empty;
                    }
                    manoManoShopSettings.GridCarrier4 = item;
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, shop.UnicornShop);
                    manoManoShopSettings.GridCarrier4 = string.Empty;
                }
                #endregion
            }

            // The article settings are saved under the same Artikel that was passed in, so a form
            // opened for a non-positive WawiId stores under that id. The shop settings are saved
            // afterwards in both modes, not only in grid mode.
            settings.VersandkostenGroup = versandkostenDic;
            DataModel.UnicornModel.Save(shop.UnicornShop, artikel, settings);
            DataModel.UnicornModel.Save(shop.UnicornShop, shop.Settings);
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Pushes a stored cost dictionary into the controls. Keys missing from the dictionary
        /// leave their control unchanged, so loading a group without "FreeReturn" keeps the
        /// checkbox as it was.
        /// </summary>
        private void EnableShippingClasses(Dictionary<string, double> versandkostenDic)
        {
            if (useGrid)
            {
                string station1 = string.Empty;
                try
                {
                    // The indexer throws for a saved key that is not in AllowedCarrier, such as an
                    // empty slot; the catch logs it and leaves the name empty, and the check below
                    // then selects index 0, the "don't use" entry.
                    station1 = ManoManoArtikel.AllowedCarrier[manoManoShopSettings.GridCarrier1];
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, shop.UnicornShop);
                }
                if (!station1.HasContent())
                {
                    station1 = DontUseCarrier1;
                }

                this.cbxGrid1.SelectedIndex = cbxGrid1.Items.IndexOf(station1);

                #region Logistiker 2

                string station2 = string.Empty;
                try
                {
                    station2 = ManoManoArtikel.AllowedCarrier[manoManoShopSettings.GridCarrier2];
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, shop.UnicornShop);
                }
                if (!station2.HasContent())
                {
                    station2 = DontUseCarrier2;
                }

                this.cbxGrid2.SelectedIndex = cbxGrid2.Items.IndexOf(station2);
                #endregion

                #region Logistiker 3
                string station3 = string.Empty;
                try
                {
                    station3 = ManoManoArtikel.AllowedCarrier[manoManoShopSettings.GridCarrier3];
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, shop.UnicornShop);
                }
                if (!station3.HasContent())
                {
                    station3 = DontUseCarrier3;
                }

                this.cbxGrid3.SelectedIndex = cbxGrid3.Items.IndexOf(station3);
                #endregion

                #region Logistiker 4

                string station4 = string.Empty;
                try
                {
                    station4 = ManoManoArtikel.AllowedCarrier[manoManoShopSettings.GridCarrier4];
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, shop.UnicornShop);
                }
                if (!station4.HasContent())
                {
                    station4 = DontUseCarrier4;
                }

                this.cbxGrid4.SelectedIndex = cbxGrid4.Items.IndexOf(station4);
                #endregion
            }

            // If several carrier keys are above 0.01, the last one enumerated decides the
            // selection. A group never saved has no dictionary.
            foreach (var kVp in versandkostenDic ?? new Dictionary<string, double>())
            {
                switch (kVp.Key)
                {
                    case "AddCostPerArticle":
                        // Costs are shown with two decimals in the current culture, the same
                        // culture that double.Parse uses when btnOk_Click reads them back.
                        this.txeAdditionalShippingCostPerArticle.Text = kVp.Value.ToString("0.00");
                        break;
                    case "FreeReturn":
                        cheShippingCostFreeRetour.Checked = kVp.Value > 0.01;
                        break;
                    case "ShippingCosts":
                        this.txeShippingCost.Text = kVp.Value.ToString("0.00");
                        break;
                    default:
                        // Every other key is taken as a carrier key. In grid mode these keys are
                        // ignored, since the grid carriers come from the shop settings above.
                        if (!useGrid)
                        {
                            try
                            {
                                // Only entries above 0.01 select a carrier, so a key saved with 0
                                // is skipped.
                                if (kVp.Value > 0.01)
                                {

                                    string station = string.Empty;
                                    try
                                    {
                                        station = ManoManoArtikel.AllowedCarrier[kVp.Key];
                                    }
                                    catch (Exception ex)	{
                                        Log.Warning(ex, shop.UnicornShop);
                                    }
                                    if (!station.HasContent())	{
                                        // An unknown key falls back to this display text. If that
                                        // text is not among the items either, IndexOf returns -1
                                        // and the combo ends with no selection, which btnOk_Click
                                        // later stores as "other".
                                        station = "Transportunternehmen";
                                    }
                            
                                cbxStandardCarrier.SelectedIndex = cbxStandardCarrier.Items.IndexOf(station);
                                }
                            }
                            catch(Exception ex)
                            {
                                Log.Warning(ex, shop.UnicornShop);
                                cbxStandardCarrier.SelectedIndex = 0;
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Opens the standard shipping group editor modally. When ShowDialog returns, this form's
        /// fields are not reloaded, so a changed group shows here only after btnAcceptShippingGroup
        /// loads it again.
        /// </summary>
        private void btnStandardVersandgruppen_Click(object sender, EventArgs e)
        {
            var frm = new FormStandardVersandkosten(this.shop, false);
            frm.ShowDialog();
        }


        /// <summary>
        /// Disposes the designer container when one exists, then lets the base form release its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. Labels and buttons get placeholder texts that InitializeLanguage
        /// replaces. The group number box lists 1 to 5, and btnAcceptShippingGroup checks its text
        /// with int.TryParse. The additional-cost box is created disabled and is enabled by the
        /// constructor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormManoManoVersandkosten));
            this.label9 = new System.Windows.Forms.Label();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnAcceptShippingGroup = new DevExpress.XtraEditors.SimpleButton();
            this.comboBoxEdit1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.btnStandardVersandgruppen = new DevExpress.XtraEditors.SimpleButton();
            this.grpOtherSettings = new DevExpress.XtraEditors.GroupControl();
            this.label2 = new System.Windows.Forms.Label();
            this.cheShippingCostFreeRetour = new DevExpress.XtraEditors.CheckEdit();
            this.txeAdditionalShippingCostPerArticle = new System.Windows.Forms.TextBox();
            this.lblVersandkosten = new System.Windows.Forms.Label();
            this.txeShippingCost = new System.Windows.Forms.TextBox();
            this.tabContainer = new System.Windows.Forms.TabControl();
            this.tabStandard = new System.Windows.Forms.TabPage();
            this.cbxStandardCarrier = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tabGrid = new System.Windows.Forms.TabPage();
            this.cbxGrid4 = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cbxGrid3 = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cbxGrid2 = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbxGrid1 = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpOtherSettings)).BeginInit();
            this.grpOtherSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cheShippingCostFreeRetour.Properties)).BeginInit();
            this.tabContainer.SuspendLayout();
            this.tabStandard.SuspendLayout();
            this.tabGrid.SuspendLayout();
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
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(377, 472);
            this.btnOk.LookAndFeel.SkinName = "Office 2013 Light Gray";
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(74, 23);
            this.btnOk.TabIndex = 133;
            this.btnOk.Text = "!! MISSING TRANSLATION !!";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(460, 472);
            this.btnCancel.LookAndFeel.SkinName = "Office 2013 Light Gray";
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(74, 23);
            this.btnCancel.TabIndex = 134;
            this.btnCancel.Text = "!! MISSING TRANSLATION !!";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnAcceptShippingGroup
            // 
            this.btnAcceptShippingGroup.Location = new System.Drawing.Point(460, 14);
            this.btnAcceptShippingGroup.LookAndFeel.SkinName = "Office 2013 Light Gray";
            this.btnAcceptShippingGroup.Name = "btnAcceptShippingGroup";
            this.btnAcceptShippingGroup.Size = new System.Drawing.Size(74, 23);
            this.btnAcceptShippingGroup.TabIndex = 135;
            this.btnAcceptShippingGroup.Text = "!! MISSING TRANSLATION !!";
            this.btnAcceptShippingGroup.Click += new System.EventHandler(this.btnAcceptShippingGroup_Click);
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
            this.btnStandardVersandgruppen.Click += new System.EventHandler(this.btnStandardVersandgruppen_Click);
            // 
            // grpOtherSettings
            // 
            this.grpOtherSettings.Controls.Add(this.label2);
            this.grpOtherSettings.Controls.Add(this.cheShippingCostFreeRetour);
            this.grpOtherSettings.Controls.Add(this.txeAdditionalShippingCostPerArticle);
            this.grpOtherSettings.Location = new System.Drawing.Point(12, 345);
            this.grpOtherSettings.Name = "grpOtherSettings";
            this.grpOtherSettings.Size = new System.Drawing.Size(523, 117);
            this.grpOtherSettings.TabIndex = 156;
            this.grpOtherSettings.Text = "Weitere Einstellungen";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(163, 13);
            this.label2.TabIndex = 159;
            this.label2.Text = "Zusatzkosten je weiterer Artikel:";
            // 
            // cheShippingCostFreeRetour
            // 
            this.cheShippingCostFreeRetour.Location = new System.Drawing.Point(16, 82);
            this.cheShippingCostFreeRetour.Name = "cheShippingCostFreeRetour";
            this.cheShippingCostFreeRetour.Properties.Caption = "Keine Versandkosten bei Retouren";
            this.cheShippingCostFreeRetour.Size = new System.Drawing.Size(200, 19);
            this.cheShippingCostFreeRetour.TabIndex = 157;
            // 
            // txeAdditionalShippingCostPerArticle
            // 
            this.txeAdditionalShippingCostPerArticle.Enabled = false;
            this.txeAdditionalShippingCostPerArticle.Location = new System.Drawing.Point(232, 37);
            this.txeAdditionalShippingCostPerArticle.Name = "txeAdditionalShippingCostPerArticle";
            this.txeAdditionalShippingCostPerArticle.Size = new System.Drawing.Size(60, 21);
            this.txeAdditionalShippingCostPerArticle.TabIndex = 92;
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
            // tabContainer
            // 
            this.tabContainer.Controls.Add(this.tabStandard);
            this.tabContainer.Controls.Add(this.tabGrid);
            this.tabContainer.Location = new System.Drawing.Point(12, 109);
            this.tabContainer.Name = "tabContainer";
            this.tabContainer.SelectedIndex = 0;
            this.tabContainer.Size = new System.Drawing.Size(522, 213);
            this.tabContainer.TabIndex = 163;
            // 
            // tabStandard
            // 
            this.tabStandard.Controls.Add(this.cbxStandardCarrier);
            this.tabStandard.Controls.Add(this.label1);
            this.tabStandard.Location = new System.Drawing.Point(4, 22);
            this.tabStandard.Name = "tabStandard";
            this.tabStandard.Padding = new System.Windows.Forms.Padding(3);
            this.tabStandard.Size = new System.Drawing.Size(514, 187);
            this.tabStandard.TabIndex = 0;
            this.tabStandard.Text = "Standard";
            this.tabStandard.UseVisualStyleBackColor = true;
            // 
            // cbxStandardCarrier
            // 
            this.cbxStandardCarrier.BackColor = System.Drawing.SystemColors.Window;
            this.cbxStandardCarrier.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxStandardCarrier.FormattingEnabled = true;
            this.cbxStandardCarrier.Location = new System.Drawing.Point(227, 29);
            this.cbxStandardCarrier.Name = "cbxStandardCarrier";
            this.cbxStandardCarrier.Size = new System.Drawing.Size(202, 21);
            this.cbxStandardCarrier.TabIndex = 163;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(19, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 13);
            this.label1.TabIndex = 162;
            this.label1.Text = "Logistiker:";
            // 
            // tabGrid
            // 
            this.tabGrid.Controls.Add(this.label7);
            this.tabGrid.Controls.Add(this.cbxGrid4);
            this.tabGrid.Controls.Add(this.label6);
            this.tabGrid.Controls.Add(this.cbxGrid3);
            this.tabGrid.Controls.Add(this.label5);
            this.tabGrid.Controls.Add(this.cbxGrid2);
            this.tabGrid.Controls.Add(this.label4);
            this.tabGrid.Controls.Add(this.cbxGrid1);
            this.tabGrid.Controls.Add(this.label3);
            this.tabGrid.Location = new System.Drawing.Point(4, 22);
            this.tabGrid.Name = "tabGrid";
            this.tabGrid.Padding = new System.Windows.Forms.Padding(3);
            this.tabGrid.Size = new System.Drawing.Size(514, 187);
            this.tabGrid.TabIndex = 1;
            this.tabGrid.Text = "Grid";
            this.tabGrid.UseVisualStyleBackColor = true;
            // 
            // cbxGrid4
            // 
            this.cbxGrid4.BackColor = System.Drawing.SystemColors.Window;
            this.cbxGrid4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxGrid4.FormattingEnabled = true;
            this.cbxGrid4.Location = new System.Drawing.Point(227, 109);
            this.cbxGrid4.Name = "cbxGrid4";
            this.cbxGrid4.Size = new System.Drawing.Size(202, 21);
            this.cbxGrid4.TabIndex = 171;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(17, 112);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 13);
            this.label6.TabIndex = 170;
            this.label6.Text = "Logistiker 4:";
            // 
            // cbxGrid3
            // 
            this.cbxGrid3.BackColor = System.Drawing.SystemColors.Window;
            this.cbxGrid3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxGrid3.FormattingEnabled = true;
            this.cbxGrid3.Location = new System.Drawing.Point(227, 79);
            this.cbxGrid3.Name = "cbxGrid3";
            this.cbxGrid3.Size = new System.Drawing.Size(202, 21);
            this.cbxGrid3.TabIndex = 169;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(17, 82);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 13);
            this.label5.TabIndex = 168;
            this.label5.Text = "Logistiker 3:";
            // 
            // cbxGrid2
            // 
            this.cbxGrid2.BackColor = System.Drawing.SystemColors.Window;
            this.cbxGrid2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxGrid2.FormattingEnabled = true;
            this.cbxGrid2.Location = new System.Drawing.Point(227, 48);
            this.cbxGrid2.Name = "cbxGrid2";
            this.cbxGrid2.Size = new System.Drawing.Size(202, 21);
            this.cbxGrid2.TabIndex = 167;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(17, 51);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 13);
            this.label4.TabIndex = 166;
            this.label4.Text = "Logistiker 2:";
            // 
            // cbxGrid1
            // 
            this.cbxGrid1.BackColor = System.Drawing.SystemColors.Window;
            this.cbxGrid1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxGrid1.FormattingEnabled = true;
            this.cbxGrid1.Location = new System.Drawing.Point(227, 15);
            this.cbxGrid1.Name = "cbxGrid1";
            this.cbxGrid1.Size = new System.Drawing.Size(202, 21);
            this.cbxGrid1.TabIndex = 165;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(17, 18);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 13);
            this.label3.TabIndex = 164;
            this.label3.Text = "Logistiker 1:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(17, 148);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(481, 26);
            this.label7.TabIndex = 172;
            this.label7.Text = "Achten Sie darauf, dass die Logistiker in allen Versandkostengruppen in der gleic" +
    "hen\r\nReihenfolge ausgewählt sind! Andernfalls lehnt ManoMano die Artikel ab!";
            // 
            // FormManoManoVersandkosten
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(546, 504);
            this.Controls.Add(this.tabContainer);
            this.Controls.Add(this.txeShippingCost);
            this.Controls.Add(this.lblVersandkosten);
            this.Controls.Add(this.grpOtherSettings);
            this.Controls.Add(this.btnStandardVersandgruppen);
            this.Controls.Add(this.comboBoxEdit1);
            this.Controls.Add(this.btnAcceptShippingGroup);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.label9);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.Name = "FormManoManoVersandkosten";
            this.Text = "!! MISSING TRANSLATION !!";
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpOtherSettings)).EndInit();
            this.grpOtherSettings.ResumeLayout(false);
            this.grpOtherSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cheShippingCostFreeRetour.Properties)).EndInit();
            this.tabContainer.ResumeLayout(false);
            this.tabStandard.ResumeLayout(false);
            this.tabStandard.PerformLayout();
            this.tabGrid.ResumeLayout(false);
            this.tabGrid.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }}
