/*
 * Edits the shipping-cost settings of one article for a Metro shop, or switches to mapping
 * shipping classes onto shipping groups instead. The constructor builds the controls, loads the
 * article's ArtikelSettings, then asks the shop's MarketplaceConnector for its shipping classes.
 * When those pass the check below, it shows a notice, opens FormVersandKlassenMapping, saves the
 * mapping, sets useShippingGroups and closes. Otherwise EnableShippingClasses copies the stored
 * cost and freight flag into the controls. The useShippingGroups flag switches the Accept, OK and
 * fill methods between per-article costs and group mode, and OK writes the controls back and
 * saves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Draderel.Common;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms.Templates;
using Draderel.Marketplace;
using Draderel.Utils;

namespace Draderel.Forms;

public class FormMetroVersandkosten : FormPopupTemplate
{
	private readonly Shop shop;

	private readonly Artikel artikel;

	/// <summary>
	/// ArtikelSettings loaded in the constructor; OK writes the control values into it and saves it
	/// against artikel.
	/// </summary>
	public readonly ArtikelSettings settings;

	/// <summary>
	/// Set only in the constructor's mapping path. While true, Accept does nothing,
	/// EnableShippingClasses leaves the fields unfilled, and OK stores only the freight flag and
	/// the group name.
	/// </summary>
	private bool useShippingGroups;

	private IContainer components;

	private Label label9;

	private DevExpress.XtraEditors.SimpleButton btnOk;

	private DevExpress.XtraEditors.SimpleButton btnCancel;

	private DevExpress.XtraEditors.SimpleButton btnAcceptShippingGroup;

	private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit1;

	private DevExpress.XtraEditors.SimpleButton btnStandardVersandgruppen;

	private Label lblVersandkosten;

	private TextBox txeShippingCost;

	private CheckBox cheSpedition;

	private Label lblEinpreisung;

	private DevExpress.XtraEditors.ComboBoxEdit cbxShippingGroupNames;

	public FormMetroVersandkosten(Shop shop, Artikel artikel)
	{
		this.shop = shop;
		this.artikel = artikel;
		try
		{
			// InitializeComponent must run first, because InitializeLanguage then replaces the
			// placeholder texts it sets on the controls.
			InitializeComponent();
			InitializeLanguage();
		}
		catch (Exception ex)
		{
			Log.Warning(ex);
			ExceptionUtils.DoCatched(delegate
			{
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
			}, mustCatch: false, Log.LogLevel.Error);
			ExceptionUtils.DoCatched(Close, mustCatch: false, Log.LogLevel.Error);
		}
		((System.Windows.Forms.Control)comboBoxEdit1).Text = "1";
		((System.Windows.Forms.Control)cbxShippingGroupNames).Enabled = false;
		((System.Windows.Forms.Control)cbxShippingGroupNames).Visible = false;
		((System.Windows.Forms.Control)cbxShippingGroupNames).Refresh();
		// Both branches load by the same WawiId; for an id of zero or below, the standard shipping
		// group button is also hidden.
		if (((WawiObject)artikel).WawiId > 0)
		{
			settings = DataModel.UnicornModel.LoadSettings(shop.UnicornShop, artikel);
		}
		else
		{
			settings = DataModel.UnicornModel.LoadSettings(shop.UnicornShop, new Artikel
			{
				WawiId = ((WawiObject)artikel).WawiId
			});
			((System.Windows.Forms.Control)btnStandardVersandgruppen).Visible = false;
		}
		try
		{
			MarketplaceConnector marketplaceConnector = MarketplaceConnectors.Create(shop.UnicornShop);
			marketplaceConnector.OnCreate();
			List<string> versandKlassen = marketplaceConnector.VersandKlassen;
			// Group mode is entered only when this list passes all four checks. A null or empty
			// list, or any exception from the connector, falls through to the per-article cost
			// fields.
			if (versandKlassen != null && versandKlassen.Count > 0 && versandKlassen.Count != 5 && versandKlassen[0] != "0")
			{
				MessageBoxUnicorn.Show(forceModal: true, "Sie haben Versandgruppen im Metro Seller Office konfiguriert.\r\nDie Versandkosten stellen Sie daher ebenso über das Metro Seller Office,\r\n in den jeweiligen Versandgruppen ein.\r\n\r\nIn unicorn brauchen Sie nun nur noch die JTL-Wawi Versandklassen auf\r\nMetro Versandgruppen zu mappen - das Fenster dazu öffnet sich nun.");
				try
				{
					MarketplaceSettings marketplaceSettings = DataModel.UnicornModel.LoadSettings(shop.Market.MarketplaceName);
					// This local shadows the settings field: here it holds the shop's
					// ShopSettings, not the article's ArtikelSettings.
					ShopSettings settings = shop.Settings;
					// Each mapping prefers the shop's own map when it has entries and otherwise
					// falls back to the marketplace-wide map; the last two fall back to an empty
					// map instead.
					Dictionary<long, string> vK = ((settings.VersandKlassenMapping.Count > 0) ? settings.VersandKlassenMapping : marketplaceSettings.VersandKlassenMapping);
					Dictionary<long, long> vk_additon_mapping = ((settings.VersandKlassenLieferzeitAddMapping.Count > 0) ? settings.VersandKlassenLieferzeitAddMapping : marketplaceSettings.VersandKlassenLieferzeitAddMapping);
					Dictionary<long, string> vk_versandkosten_mapping = ((settings.VersandKlassenVersandkostenMapping.Count > 0) ? settings.VersandKlassenVersandkostenMapping : marketplaceSettings.VersandKlassenVersandkostenMapping);
					Dictionary<long, long> vk_versandzeit_bis_mapping = ((settings.VersandklassenLieferzeitBisAdditionMapping.Count > 0) ? settings.VersandklassenLieferzeitBisAdditionMapping : new Dictionary<long, long>());
					Dictionary<long, bool> vk_spedition_mapping = ((settings.VersandklassenSpeditionMapping.Count > 0) ? settings.VersandklassenSpeditionMapping : new Dictionary<long, bool>());
					FormVersandKlassenMapping formVersandKlassenMapping = new FormVersandKlassenMapping(shop.Wawi.Versandklassen, vK, shop, vk_additon_mapping, vk_versandkosten_mapping, vk_versandzeit_bis_mapping, vk_spedition_mapping);
					VersandKlassenMappingResult versandKlassenMappingResult = formVersandKlassenMapping.ShowDialog<VersandKlassenMappingResult>();
					if (versandKlassenMappingResult != null)
					{
						// The marketplace settings receive only three of the five maps, while the
						// shop settings below receive all five.
						marketplaceSettings.VersandKlassenMapping = versandKlassenMappingResult.VersandKlassenMapping;
						marketplaceSettings.VersandKlassenLieferzeitAddMapping = versandKlassenMappingResult.LieferzeitAddMapping;
						marketplaceSettings.VersandKlassenVersandkostenMapping = versandKlassenMappingResult.VersandklassenVersandkostenMapping;
						DataModel.UnicornModel.Save(shop.Market.MarketplaceName, marketplaceSettings);
						settings.VersandKlassenMapping = versandKlassenMappingResult.VersandKlassenMapping;
						settings.VersandKlassenLieferzeitAddMapping = versandKlassenMappingResult.LieferzeitAddMapping;
						settings.VersandKlassenVersandkostenMapping = versandKlassenMappingResult.VersandklassenVersandkostenMapping;
						settings.VersandklassenLieferzeitBisAdditionMapping = versandKlassenMappingResult.VersandklassenLieferzeitAdditionMapping;
						settings.VersandklassenSpeditionMapping = versandKlassenMappingResult.VersandklassenSpeditionMapping;
						DataModel.UnicornModel.Save(shop.UnicornShop, settings);
					}
					// Set even when the dialog returned null, so the form stays in group mode
					// either way.
					useShippingGroups = true;
				}
				catch (Exception ex2)
				{
					Log.Verbose(ex2);
				}
				// Closes from inside the constructor and returns before EnableShippingClasses
				// runs.
				Close();
				return;
			}
		}
		catch (Exception ex3)
		{
			Log.Warning(ex3, shop.UnicornShop);
		}
		EnableShippingClasses(settings);
	}

	private void InitializeLanguage()
	{
		((System.Windows.Forms.Control)(object)this).Text = LanguageModel.GetText("txtShippingCost");
		((System.Windows.Forms.Control)btnStandardVersandgruppen).Text = LanguageModel.GetText("txtShippingGroupSettings");
		label9.Text = LanguageModel.GetText("txtPriceFromShippinggroup");
		((System.Windows.Forms.Control)btnAcceptShippingGroup).Text = LanguageModel.GetText("txtOverwrite");
		((System.Windows.Forms.Control)btnOk).Text = LanguageModel.GetText("txtOk");
		((System.Windows.Forms.Control)btnCancel).Text = LanguageModel.GetText("txtCancel");
	}

	private void btnAcceptShippingGroup_Click(object sender, EventArgs e)
	{
		if (!useShippingGroups)
		{
			// The combo offers only "1" to "5", so the pseudo-article id ranges from -1 to -5;
			// choosing "3" loads the settings stored under WawiId -3.
			int wawiId = Convert.ToInt32(((Control)(object)comboBoxEdit1).Text) * -1;
			ArtikelSettings settings = DataModel.UnicornModel.LoadSettings(shop.UnicornShop, new Artikel
			{
				WawiId = wawiId
			});
			// Only fills the controls from the loaded template. The settings field stays untouched
			// until OK saves the control values into it.
			EnableShippingClasses(settings);
		}
	}

	private void btnOk_Click(object sender, EventArgs e)
	{
		if (!useShippingGroups)
		{
			Dictionary<string, double> dictionary = new Dictionary<string, double>();
			// The text is parsed with double.Parse through TextUtils.CatchParseErrors, which is
			// handed 0.0 as its default value.
			double num = Convert.ToDouble(TextUtils.CatchParseErrors<double>(txeShippingCost.Text, double.Parse, 0.0));
			dictionary.Add("shippingcosts", num);
			// The freight flag is stored as a key with value 1.0. Unchecked means the key is
			// absent, which EnableShippingClasses reads back as unchecked.
			if (cheSpedition.Checked)
			{
				dictionary.Add("spedition", 1.0);
			}
			settings.VersandkostenGroup = dictionary;
		}
		else
		{
			Dictionary<string, double> dictionary2 = new Dictionary<string, double>();
			if (cheSpedition.Checked)
			{
				dictionary2.Add("spedition", 1.0);
			}
			settings.VersandkostenGroup = dictionary2;
			// With no freight flag the map would be empty, so a placeholder entry is added; in
			// group mode the stored map therefore always has at least one entry.
			if (dictionary2.Count == 0)
			{
				dictionary2.Add("ungueltigAberNoetig", 0.0);
				settings.VersandkostenGroup = dictionary2;
			}
			settings.VersandkostenGroupName = ((Control)(object)cbxShippingGroupNames).Text ?? string.Empty;
		}
		// Saves the article's settings, then the shop settings, which the constructor may have
		// changed in the mapping path.
		DataModel.UnicornModel.Save(shop.UnicornShop, artikel, settings);
		DataModel.UnicornModel.Save(shop.UnicornShop, shop.Settings);
		Close();
	}

	private void btnCancel_Click(object sender, EventArgs e)
	{
		Close();
	}

	private void EnableShippingClasses(ArtikelSettings settings)
	{
		try
		{
			// Reset first so that a source without a "spedition" key leaves the box unchecked. The
			// cost text box is not cleared, so it keeps its text when "shippingcosts" is missing.
			cheSpedition.Checked = false;
			if (useShippingGroups)
			{
				return;
			}
			foreach (KeyValuePair<string, double> item in settings.VersandkostenGroup)
			{
				switch (item.Key)
				{
				case "shippingcosts":
					// Formatted with two decimals, so 4.5 becomes 4.50, using the decimal
					// separator of the current culture.
					txeShippingCost.Text = item.Value.ToString("0.00");
					break;
				case "spedition":
					cheSpedition.Checked = true;
					break;
				}
			}
		}
		catch (Exception ex)
		{
			Log.Warning(ex, shop?.UnicornShop);
		}
	}

	private void btnStandardVersandgruppen_Click(object sender, EventArgs e)
	{
		((Form)new FormStandardVersandkosten(shop, true)).ShowDialog();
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
	/// Sets placeholder texts that InitializeLanguage overwrites. comboBoxEdit1 lists "1" to "5"
	/// with typing disabled, which keeps the Convert.ToInt32 in btnAcceptShippingGroup_Click on
	/// numeric input.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMetroVersandkosten));
		label9 = new System.Windows.Forms.Label();
		btnOk = new DevExpress.XtraEditors.SimpleButton();
		btnCancel = new DevExpress.XtraEditors.SimpleButton();
		btnAcceptShippingGroup = new DevExpress.XtraEditors.SimpleButton();
		comboBoxEdit1 = new DevExpress.XtraEditors.ComboBoxEdit();
		btnStandardVersandgruppen = new DevExpress.XtraEditors.SimpleButton();
		lblVersandkosten = new System.Windows.Forms.Label();
		txeShippingCost = new System.Windows.Forms.TextBox();
		cheSpedition = new System.Windows.Forms.CheckBox();
		lblEinpreisung = new System.Windows.Forms.Label();
		cbxShippingGroupNames = new DevExpress.XtraEditors.ComboBoxEdit();
		((System.ComponentModel.ISupportInitialize)comboBoxEdit1.Properties).BeginInit();
		((System.ComponentModel.ISupportInitialize)cbxShippingGroupNames.Properties).BeginInit();
		((System.Windows.Forms.Control)this).SuspendLayout();
		label9.AutoSize = true;
		label9.Location = new System.Drawing.Point(273, 19);
		label9.Name = "label9";
		label9.Size = new System.Drawing.Size(144, 13);
		label9.TabIndex = 130;
		label9.Text = "!! MISSING TRANSLATION !!";
		((System.Windows.Forms.Control)btnOk).Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		((System.Windows.Forms.Control)btnOk).Location = new System.Drawing.Point(384, 264);
		((DevExpress.XtraEditors.BaseControl)btnOk).LookAndFeel.SkinName = "Office 2013 Light Gray";
		((System.Windows.Forms.Control)btnOk).Name = "btnOk";
		((System.Windows.Forms.Control)btnOk).Size = new System.Drawing.Size(74, 23);
		((System.Windows.Forms.Control)btnOk).TabIndex = 133;
		((System.Windows.Forms.Control)btnOk).Text = "!! MISSING TRANSLATION !!";
		((System.Windows.Forms.Control)btnOk).Click += new System.EventHandler(btnOk_Click);
		((System.Windows.Forms.Control)btnCancel).Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		((System.Windows.Forms.Control)btnCancel).Location = new System.Drawing.Point(467, 264);
		((DevExpress.XtraEditors.BaseControl)btnCancel).LookAndFeel.SkinName = "Office 2013 Light Gray";
		((System.Windows.Forms.Control)btnCancel).Name = "btnCancel";
		((System.Windows.Forms.Control)btnCancel).Size = new System.Drawing.Size(74, 23);
		((System.Windows.Forms.Control)btnCancel).TabIndex = 134;
		((System.Windows.Forms.Control)btnCancel).Text = "!! MISSING TRANSLATION !!";
		((System.Windows.Forms.Control)btnCancel).Click += new System.EventHandler(btnCancel_Click);
		((System.Windows.Forms.Control)btnAcceptShippingGroup).Location = new System.Drawing.Point(460, 14);
		((DevExpress.XtraEditors.BaseControl)btnAcceptShippingGroup).LookAndFeel.SkinName = "Office 2013 Light Gray";
		((System.Windows.Forms.Control)btnAcceptShippingGroup).Name = "btnAcceptShippingGroup";
		((System.Windows.Forms.Control)btnAcceptShippingGroup).Size = new System.Drawing.Size(74, 23);
		((System.Windows.Forms.Control)btnAcceptShippingGroup).TabIndex = 135;
		((System.Windows.Forms.Control)btnAcceptShippingGroup).Text = "!! MISSING TRANSLATION !!";
		((System.Windows.Forms.Control)btnAcceptShippingGroup).Click += new System.EventHandler(btnAcceptShippingGroup_Click);
		((DevExpress.XtraEditors.BaseEdit)comboBoxEdit1).EditValue = "1";
		((System.Windows.Forms.Control)comboBoxEdit1).Location = new System.Drawing.Point(411, 16);
		((System.Windows.Forms.Control)comboBoxEdit1).Name = "comboBoxEdit1";
		((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)comboBoxEdit1.Properties).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[1]
		{
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
		});
		comboBoxEdit1.Properties.DropDownRows = 5;
		comboBoxEdit1.Properties.Items.AddRange(new object[5] { "1", "2", "3", "4", "5" });
		((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)comboBoxEdit1.Properties).TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
		((System.Windows.Forms.Control)comboBoxEdit1).Size = new System.Drawing.Size(34, 20);
		((System.Windows.Forms.Control)comboBoxEdit1).TabIndex = 154;
		((System.Windows.Forms.Control)btnStandardVersandgruppen).Location = new System.Drawing.Point(17, 14);
		((System.Windows.Forms.Control)btnStandardVersandgruppen).Name = "btnStandardVersandgruppen";
		((System.Windows.Forms.Control)btnStandardVersandgruppen).Size = new System.Drawing.Size(198, 23);
		((System.Windows.Forms.Control)btnStandardVersandgruppen).TabIndex = 155;
		((System.Windows.Forms.Control)btnStandardVersandgruppen).Text = "!! MISSING TRANSLATION !!";
		((System.Windows.Forms.Control)btnStandardVersandgruppen).Click += new System.EventHandler(btnStandardVersandgruppen_Click);
		lblVersandkosten.AutoSize = true;
		lblVersandkosten.Location = new System.Drawing.Point(14, 75);
		lblVersandkosten.Name = "lblVersandkosten";
		lblVersandkosten.Size = new System.Drawing.Size(82, 13);
		lblVersandkosten.TabIndex = 159;
		lblVersandkosten.Text = "Versandkosten:";
		txeShippingCost.Location = new System.Drawing.Point(243, 72);
		txeShippingCost.Name = "txeShippingCost";
		txeShippingCost.Size = new System.Drawing.Size(60, 21);
		txeShippingCost.TabIndex = 160;
		cheSpedition.AutoSize = true;
		cheSpedition.Location = new System.Drawing.Point(17, 100);
		cheSpedition.Name = "cheSpedition";
		cheSpedition.Size = new System.Drawing.Size(117, 17);
		((System.Windows.Forms.Control)cheSpedition).TabIndex = 163;
		cheSpedition.Text = "Speditionslieferung";
		cheSpedition.UseVisualStyleBackColor = true;
		lblEinpreisung.AutoSize = true;
		lblEinpreisung.Font = new System.Drawing.Font("Tahoma", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
		lblEinpreisung.ForeColor = System.Drawing.Color.Red;
		lblEinpreisung.Location = new System.Drawing.Point(14, 135);
		lblEinpreisung.Name = "lblEinpreisung";
		lblEinpreisung.Size = new System.Drawing.Size(437, 112);
		lblEinpreisung.TabIndex = 164;
		lblEinpreisung.Text = resources.GetString("lblEinpreisung.Text");
		((DevExpress.XtraEditors.BaseEdit)cbxShippingGroupNames).EditValue = "";
		((System.Windows.Forms.Control)cbxShippingGroupNames).Location = new System.Drawing.Point(269, 72);
		((System.Windows.Forms.Control)cbxShippingGroupNames).Name = "cbxShippingGroupNames";
		((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)cbxShippingGroupNames.Properties).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[1]
		{
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
		});
		cbxShippingGroupNames.Properties.DropDownRows = 5;
		((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)cbxShippingGroupNames.Properties).TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
		((System.Windows.Forms.Control)cbxShippingGroupNames).Size = new System.Drawing.Size(265, 20);
		((System.Windows.Forms.Control)cbxShippingGroupNames).TabIndex = 165;
		Appearance.BackColor = System.Drawing.SystemColors.Window;
		Appearance.Options.UseBackColor = true;
		((Form)this).AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		((Form)this).AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		((Control)this).ClientSize = new System.Drawing.Size(553, 296);
		((Control)this).Controls.Add((Control)(object)cbxShippingGroupNames);
		((Control)this).Controls.Add((Control)(object)lblEinpreisung);
		((Control)this).Controls.Add((Control)(object)cheSpedition);
		((Control)this).Controls.Add((Control)(object)txeShippingCost);
		((Control)this).Controls.Add((Control)(object)lblVersandkosten);
		((Control)this).Controls.Add((Control)(object)btnStandardVersandgruppen);
		((Control)this).Controls.Add((Control)(object)comboBoxEdit1);
		((Control)this).Controls.Add((Control)(object)btnAcceptShippingGroup);
		((Control)this).Controls.Add((Control)(object)btnCancel);
		((Control)this).Controls.Add((Control)(object)btnOk);
		((Control)this).Controls.Add((Control)(object)label9);
		((Form)this).Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
		LookAndFeel.SkinName = "Visual Studio 2013 Dark";
		LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
		((Form)this).Name = "FormMetroVersandkosten";
		((System.Windows.Forms.Control)(object)this).Text = "!! MISSING TRANSLATION !!";
		((System.ComponentModel.ISupportInitialize)comboBoxEdit1.Properties).EndInit();
		((System.ComponentModel.ISupportInitialize)cbxShippingGroupNames.Properties).EndInit();
		((System.Windows.Forms.Control)this).ResumeLayout(performLayout: false);
		((System.Windows.Forms.Control)this).PerformLayout();
	}
}
