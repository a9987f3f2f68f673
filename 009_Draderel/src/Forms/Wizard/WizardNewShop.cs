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

		private string smstradeApiKey = string.Empty;

		private readonly FormMain _father;

		private readonly Shop _shop;

		private readonly ApplicationSettings _applicationSettings;

		private readonly JTLAccessPanel _panelWawiAccess;

		private readonly MarketSpecificAccessPanel _panelMarketAccess;

		private readonly MarketSpecificSettingsPanel _panelMarketSettings;

		private readonly MarketplaceConnector _connector;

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

		private IContainer components;

		private WizardControl wizardControl1;

		private WelcomeWizardPage welcomeWizardPage1;

		private WizardPage wpAllgemein;

		private CompletionWizardPage completionWizardPage1;

		private TextEdit txtShopName;

		private Label lblShopname;

		private Label lblShopnameDescription;

		private CheckEdit cheShopAktiv;

		private Label lblShopAktivDescription;

		private Label lblEnabledFunctionsDescription;

		private CheckEdit cheFunctionCategories;

		private CheckEdit cheFunctionArticle;

		private CheckEdit cheFunctionOrder;

		private WizardPage wpWawiZugang;

		private PictureEdit picJTLWawi;

		private Label lblWawiZugangDescription;

		private Panel wawiPanel;

		private WizardPage wpMarktplatzZugang;

		private Label lblMarketplaceHeader;

		private PictureEdit picMarketplace;

		private Panel marketPanel;

		private WizardPage wpMarktplatzEinstellungen;

		private PictureEdit picMarketplace2;

		private Label label1;

		private Panel marketSettingsPanel;

		private WizardPage wpVersandklassenMapping;

		private Label label2;

		private DataGridView dgvVersandKlassenMapping;

		private DataGridViewTextBoxColumn colVersandklasseWawi;

		private DataGridViewComboBoxColumn colMapping;

		private WizardPage wpVersandkosten;

		private PictureEdit picVersandkosten;

		private Label label3;

		private SimpleButton btnShippingGroup5;

		private SimpleButton btnShippingGroup4;

		private SimpleButton btnShippingGroup3;

		private SimpleButton btnShippingGroup2;

		private SimpleButton btnShippingGroup1;

		private Label label4;

		private WizardPage wpZahlungsarten;

		private PictureEdit picZahlungsarten;

		private Label lblwelcome3;

		private Label lblwelcome2;

		private LinkLabel lnkForum;

		private LinkLabel lnkDocu;

		private Label label5;

		private WizardPage wpBestellungen1;

		private CheckEdit cheBestellNr;

		private Label lblBestellung1;

		private CheckEdit cheAddMarketplaceName;

		private Label lblBestellung2;

		private Label lblBestellung3;

		private CheckEdit chePending;

		private CheckEdit cheEditable;

		private GroupControl grpOrderState;

		private GroupControl grpMarketname;

		private GroupControl grpBestellnummer;

		private WizardPage wpBestellungen2;

		private CheckEdit cheCheckLieferadressen;

		private Label lblBeschreibung4;

		private PictureEdit picPCMaps;

		private GroupControl grpCheckProcent;

		private Label lblBeschreibung5;

		private Label lblDifferenceLimit;

		private NumericUpDown nudDifferenceLimit;

		private Label lblArtikel1;

		private PictureEdit picArtikelFilter;

		private SimpleButton btnArtikelFilter;

		private PictureEdit picPreisanpassung;

		private Label lblArtikel2;

		private SimpleButton btnPreisanpassung;

		private WizardPage wpTemplates;

		private PictureEdit picTemplate;

		private SimpleButton btnTemplate;

		private Label lblArtikel3;

		private WizardPage wpArtikelAllgemein;

		private GroupControl grpHTML;

		private CheckEdit cheHTMLErase;

		private Label lblArtikel4;

		private GroupControl grpTranslate;

		private CheckEdit cheTranslate;

		private Label lblArtikel6;

		private GroupControl grpCurrency;

		private CheckEdit cheCurrency;

		private Label lblArtikel5;

		private LinkLabel linkLabel1;

		private TextEdit txtGoogelTranslatorKey;

		private ProgressBarControl pbPanelStep;

		private WizardPage wpArtikelAllgemein2;

		private PictureEdit picSuppressActualyze;

		private GroupControl grpSuppressActualyze;

		private Label lblArtikel7;

		private CheckEdit cheSuppressActualyze;

		private Label lblSuppressAcutalyzeDo;

		private Label lblSuppressAcutalyze;

		private TextEdit txtArtikelSyncCooldown;

		private GroupControl grpArtikelPortalkat;

		private Label lblArtikel8;

		private CheckEdit cheArtikelPortalkat;

		private WizardPage wpKategorieMapping;

		private Label label6;

		private DataGridView dgvCategoryMapping;

		private ProgressPanel pbLoadCategories;

		private DataGridViewTextBoxColumn txeKategorie;

		private DataGridViewImageColumn picKatMap;

		private DataGridViewTextBoxColumn txeMPKategorie;

		private DataGridViewButtonColumn btnZuordnen;

		private DataGridViewTextBoxColumn txeCategorieId;

		private WizardPage wpPortalRequired;

		private WizardPage wpPortalOptional;

		private Label lblWelcome4;

		private Label lblPortalkat1;

		private ProgressPanel pbLoadCategories2;

		private DataGridView dgvCategoryPortalRequired;

		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;

		private DataGridViewImageColumn dataGridViewImageColumn1;

		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;

		private DataGridViewButtonColumn dataGridViewButtonColumn1;

		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;

		private Label lblWelcome5;

		private Label lblWelcome6;

		private Label lblPortalkat2;

		private ProgressPanel pbLoadCategories3;

		private DataGridView dgvCategoryPortalOptional;

		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;

		private DataGridViewImageColumn dataGridViewImageColumn2;

		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;

		private DataGridViewButtonColumn dataGridViewButtonColumn2;

		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;

		private WizardPage wpTextspinning;

		private GroupControl grpTextspinning;

		private Label lblTextspining2;

		private Label lblTextspinning;

		private WizardPage wpKatalogdaten;

		private GroupControl grpKatalogdaten;

		private Label lblKatalogdaten2;

		private Label lblKatalogdaten;

		private WizardPage wpEANVerwaltung;

		private GroupControl grpEANVerwaltung;

		private Label lblEANVerwaltung2;

		private Label lblEANVerwaltung;

		private WizardPage wpBenachrichtigung;

		private GroupControl grpBenachrichtigung;

		private Label lblBenachrichtigung2;

		private Label lblBenachrichtigung;

		private Label lblTextspinning3;

		private CheckEdit cheTextspinning;

		private Label lblKatalogdaten3;

		private CheckEdit cheKatalogdaten;

		private Label lblKatalogdatenIntervall;

		private LookUpEdit cbeKatalogdatenUpdateIntervall;

		private Label lblKatalogdaten4;

		private GroupControl grpIcecat;

		private Label lblIcecatlanguage;

		private Label lblIcecatPass;

		private Label lblIcecatUser;

		private TextEdit txtIcecatFullUsername;

		private LookUpEdit cbeIcecatPreferedLanguage;

		private TextEdit txtIcecatFullPassword;

		private Label lblEANVerwaltung3;

		private CheckEdit cheEANVerwaltung;

		private Label lblBenachrichtigung3;

		private Label lblBenachrichtigung4;

		private GroupControl grpEMail;

		private GroupControl grpSMS;

		private Label lblSMSSenderMaxChars;

		private Label lblSMSSender;

		private CheckEdit cheBenachrichtigungUseSms;

		private TextEdit txtSmsAbsender;

		private Label lblBenachrichtigung5;

		private CheckEdit cheBenachrichtigungUseEMail;

		private SimpleButton btnBenachrichtigungEMailSettings;

		private Label label7;

		private WizardPage wpLieferzeiten;

		private Label lblLieferzeiten1;

		private DataGridView dgvLieferzeitMapping;

		private DataGridViewTextBoxColumn colLieferzeitWawi;

		private DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;

		private ProgressPanel pbLoadLieferzeiten;

		private SplashScreenManager splashScreenManager1;

		private DataGridView dgvZahlungsarten;

		/// <summary>
		/// Builds the wizard for one shop. It throws ArgumentNullException for a null father or
		/// shop before changing anything on the shop.
		/// </summary>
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
			// Set before anything else runs, so the flag stays set on the shop even if the form
			// fails to initialize below.
			_shop.EssentialSettingChanged = true;
			try
			{
				InitializeComponent();
				// Looked up once here and kept readonly, so both texts stay the same for the life
				// of the form.
				_bitteWaehlen = LanguageModel.GetText("txtPleaseChoose");
				_bitteZuordnen = LanguageModel.GetText("txtPleaseMap");
				InitializeLanguage();
			}
			catch (Exception ex)
			{
				// Each recovery step has its own DoCatched, so a failing log call or message box
				// still lets the later steps run, including Close.
				ExceptionUtils.DoCatched(delegate
				{
					Log.Warning(ex);
				}, wholeMethod: false, Log.LogLevel.Warning);
				ExceptionUtils.DoCatched(delegate
				{
					MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
				}, wholeMethod: false, Log.LogLevel.Warning);
				// Close only asks the form to close. Construction still continues after this
				// catch, and both readonly texts keep null because their assignments inside the
				// try were skipped.
				ExceptionUtils.DoCatched(Close, wholeMethod: false, Log.LogLevel.Warning);
			}
			// Without the title bar's control box, the window has no close, minimize or maximize
			// buttons, so the wizard's own buttons are the way to leave it.
			base.ControlBox = false;
			txtShopName.Text = _shop.Name;
			// Taken from the shared data model, not from the shop, so every wizard sees the same
			// application settings instance.
			_applicationSettings = DataModel.UnicornModel.ApplicationSettings;
			// Cleared before the access panel loads from it, so the panel never shows access data
			// the shop already had.
			_shop.Settings.JtlAccess.Clear();
			// The wizard hides the panel's save button, locks the firm and mandant groups and
			// turns off the profile check. This leaves only the access fields editable.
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
			// A failure while loading is logged as a warning and the wizard still opens, with the
			// panel left as it is.
			ExceptionUtils.DoCatched(delegate
			{
				_panelWawiAccess.LoadSettings(_shop.Settings.JtlAccess, _shop);
			}, wholeMethod: false, Log.LogLevel.Warning);
			// The access panel type depends on the shop's marketplace name. It receives this form
			// rather than the shop.
			_panelMarketAccess = MarketAccessFactory.CreatePanel(_shop.Market.MarketplaceName, this);
			marketPanel.Controls.Add(_panelMarketAccess);
			// Docking fills the host panel, whose size is set by the designer layout.
			_panelMarketAccess.Dock = DockStyle.Fill;
			_panelMarketAccess.Visible = true;
			_panelMarketSettings = MarketSettingsFactory.CreatePanel(_shop);
			marketSettingsPanel.Controls.Add(_panelMarketSettings);
			_panelMarketSettings.Dock = DockStyle.Fill;
			_panelMarketSettings.Visible = true;
			// The connector is built from the shop's UnicornShop, not from the Shop itself.
			_connector = MarketplaceConnectors.Create(_shop.UnicornShop);
			// These run last, so every readonly field, including both market panels and
			// _connector, is already assigned when they run.
			Initialize();
			InitDataBindings();
		}
	}
}
