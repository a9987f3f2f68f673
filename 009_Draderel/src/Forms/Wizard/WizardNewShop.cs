/*
 * Sets up the wizard form that walks a user through creating a shop. The constructor rejects null
 * arguments and flags the shop's essential settings as changed. It then builds the form's controls
 * and language texts, clears the shop's JTL access settings and embeds three panels: WaWi access,
 * market access and market settings. Finally it creates the marketplace connector and calls
 * Initialize and InitDataBindings, so both run with every panel and the connector already
 * assigned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraWaitForm;
using DevExpress.XtraWizard;
using DevExpress.XtraSplashScreen;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Utils;
using Draderel.Controls;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Forms.Templates;
using Draderel.Marketplace;

namespace Draderel.Forms.Wizard
{
	public partial class WizardNewShop : FormPopupTemplate
	{
		private Dictionary<string, long> lieferzeitMapping = new Dictionary<string, long>();

		/// <summary>
		/// Starts as an empty string rather than null.
		/// </summary>
		private string smstradeApiKey = string.Empty;

		private readonly FormMain _father;

		private readonly Shop _shop;

		private readonly ApplicationSettings _applicationSettings;

		private readonly JTLAccessPanel _panelWawiAccess;

		private readonly MarketSpecificAccessPanel _panelMarketAccess;

		private readonly MarketSpecificSettingsPanel _panelMarketSettings;

		private readonly MarketplaceConnector _connector;

		/// <summary>
		/// Read once in the constructor from the "txtPleaseChoose" language text.
		/// </summary>
		private readonly string _bitteWaehlen;

		private readonly string _bitteZuordnen;

		private string firmaName;

		private bool shopActive;

		private List<string> marketplaceVersandklassen;

		private List<Versandklasse> versandklassen;

		private Dictionary<long, string> versandKlassenMapping;

		private bool versandkostenStandardGruppeConfiguratet;

		private BackgroundWorker categoriesWorker;

		private Dictionary<long, Kategorie> Kategorien;

		private bool emailClicked;

		private bool lieferzeitenFilled;

		private JTLAccess jtlAccess;

		public WizardNewShop(FormMain father, Shop shop)
		{
			if (father == null)
			{
				throw new ArgumentNullException("father");
			}
			if (shop == null)
			{
				throw new ArgumentNullException("shop");
			}
			_father = father;
			_shop = shop;
			// Set first, before any step that can fail, so the shop stays flagged even if form
			// initialization throws.
			_shop.EssentialSettingChanged = true;
			try
			{
				InitializeComponent();
				_bitteWaehlen = LanguageModel.GetText("txtPleaseChoose");
				_bitteZuordnen = LanguageModel.GetText("txtPleaseMap");
				InitializeLanguage();
			}
			catch (Exception ex)
			{
				// Each recovery step is wrapped in its own DoCatched call, so a failure while
				// logging or showing the message still lets the later steps run, including Close.
				ExceptionUtils.DoCatched(delegate
				{
					Log.Warning(ex);
				}, wholeMethod: false, Log.LogLevel.Warning);
				ExceptionUtils.DoCatched(delegate
				{
					MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
				}, wholeMethod: false, Log.LogLevel.Warning);
				ExceptionUtils.DoCatched(Close, wholeMethod: false, Log.LogLevel.Warning);
			}
			// Construction carries on from here even after the catch block has called Close.
			base.ControlBox = false;
			txtShopName.Text = _shop.Name;
			_applicationSettings = DataModel.UnicornModel.ApplicationSettings;
			// The access panel is loaded from these cleared settings at LoadSettings below, so it
			// starts from the cleared state.
			_shop.Settings.JtlAccess.Clear();
			// The wizard hides the panel's save button, locks the firm and mandant groups and
			// turns off the profile check. This leaves only the access fields editable until the
			// login works.
			_panelWawiAccess = new JTLAccessPanel(_father)
			{
				ReadyForUser = true,
				Dock = DockStyle.Fill,
				Visible = true,
				BtnSafeVisible = false,
				GrpFirmaEnabled = false,
				GrpMandantEnabled = false,
				CheckProfileAllowed = false
			};
			wawiPanel.Controls.Add(_panelWawiAccess);
			ExceptionUtils.DoCatched(delegate
			{
				_panelWawiAccess.LoadSettings(_shop.Settings.JtlAccess, _shop);
			}, wholeMethod: false, Log.LogLevel.Warning);
			// The panel type is chosen by the shop's marketplace name, and the panel receives this
			// form.
			_panelMarketAccess = MarketAccessFactory.CreatePanel(_shop.Market.MarketplaceName, this);
			marketPanel.Controls.Add(_panelMarketAccess);
			_panelMarketAccess.Dock = DockStyle.Fill;
			_panelMarketAccess.Visible = true;
			_panelMarketSettings = MarketSettingsFactory.CreatePanel(_shop);
			marketSettingsPanel.Controls.Add(_panelMarketSettings);
			_panelMarketSettings.Dock = DockStyle.Fill;
			_panelMarketSettings.Visible = true;
			// Built from the shop's UnicornShop before Initialize runs.
			_connector = MarketplaceConnectors.Create(_shop.UnicornShop);
			Initialize();
			InitDataBindings();
		}
	}
}
