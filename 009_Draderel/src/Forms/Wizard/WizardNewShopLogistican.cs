/*
 * Builds a popup wizard that configures a newly created shop, including its inventory-system
 * access, marketplace access and settings panels, and lookup editors for catalog-data options. The
 * constructor checks its arguments and flags the shop's essential settings as changed. It then
 * builds the designer controls and loads two localized prompt texts, recovering from failures
 * there by logging, showing a message and attempting to close. Next it clears the shop's
 * inventory-system access and embeds a preconfigured access panel that loads those cleared
 * settings. It creates the marketplace panels through factories, runs Initialize and binds two
 * lookup editors to static dictionaries. The lookup columns are built later in OnLoad, so they
 * depend on the data sources the constructor already assigned.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.Helpers;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraWaitForm;
using DevExpress.XtraWizard;
using RestSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Draderel.Common;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Properties;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Utils;
using Draderel.Controls;
using Draderel.Data;
using Draderel.Forms.Templates;

namespace Draderel.Forms.Wizard;
using static Draderel.Data.DataModel;

public partial class WizardNewShopLogistican : FormPopupTemplate
{
	/// <summary>
	/// Owning main form, passed on to the embedded inventory-system access panel; the constructor
	/// rejects null for it.
	/// </summary>
	private readonly FormMain _father;

	/// <summary>
	/// Shop being configured by the wizard; it is the same instance the caller passed in, so
	/// changes made here are visible to the caller.
	/// </summary>
	private readonly Shop _shop;

	/// <summary>
	/// Application-wide settings read from UnicornModel once, at construction time.
	/// </summary>
	private readonly ApplicationSettings _applicationSettings;

	/// <summary>
	/// Inventory-system access panel created in the constructor and hosted inside wawiPanel.
	/// </summary>
	private readonly JTLAccessPanel _panelWawiAccess;

	/// <summary>
	/// Marketplace access panel, chosen by MarketAccessFactory from the shop's marketplace name.
	/// </summary>
	private readonly MarketSpecificAccessPanel _panelMarketAccess;

	/// <summary>
	/// Marketplace-specific settings panel, chosen by MarketSettingsFactory from the shop.
	/// </summary>
	private readonly MarketSpecificSettingsPanel _panelMarketSettings;

	/// <summary>
	/// Localized "please choose" text, set inside the constructor's try block; it stays null if
	/// InitializeComponent throws first.
	/// </summary>
	private readonly string _bitteWaehlen;

	/// <summary>
	/// Localized "please map" text, set right after _bitteWaehlen and under the same try block, so
	/// it is null whenever that one is.
	/// </summary>
	private readonly string _bitteZuordnen;

	private string firmaName;

	private bool shopActive;

	private List<string> marketplaceVersandklassen;

	private List<Versandklasse> versandklassen;

	private Dictionary<long, string> versandKlassenMapping;

	private BackgroundWorker categoriesWorker;

	private Dictionary<long, Kategorie> Kategorien;

	private bool emailClicked;

	private bool lieferzeitenFilled;

	/// <summary>
	/// Starts as an empty dictionary rather than null, so lookups and adds work before any entries
	/// are filled in.
	/// </summary>
	private Dictionary<string, long> lieferzeitMapping = new Dictionary<string, long>();

	private string smstradeApiKey = string.Empty;

	/// <summary>
	/// Starts as an empty list rather than null, so it can be searched or added to without a null
	/// check.
	/// </summary>
	private List<string> logistikerWithUserManagedAccountsList = new List<string>();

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

	private TextEdit txtPayPalEmail;

	private CheckEdit cheCreditcard;

	private CheckEdit cheBillSAFE;

	private CheckEdit cheSkrillTreuhandservice;

	private CheckEdit cheSkrillMoneybookers;

	private CheckEdit cheSofortüberweisung;

	private CheckEdit chePayPal;

	private CheckEdit cheClickandBuy;

	private CheckEdit cheSieheArtikelbeschreibung;

	private CheckEdit cheTreuhandservice;

	private CheckEdit cheBarzahlung;

	private CheckEdit cheNachnahme;

	private CheckEdit cheRechnung;

	private CheckEdit cheVorkasse;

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

	private WizardPage wpArtikelfilter;

	private Label lblArtikel1;

	private PictureEdit picArtikelFilter;

	private SimpleButton btnArtikelFilter;

	private WizardPage wpPreisanpassung;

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

	private LookUpEdit cbeIcecatPreferedLanguage;

	private LookUpEdit cbeKatalogdatenUpdateIntervall;

	private Label lblKatalogdaten4;

	private GroupControl grpIcecat;

	private Label lblIcecatlanguage;

	private Label lblIcecatPass;

	private Label lblIcecatUser;

	private TextEdit txtIcecatFullUsername;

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

	private WizardPage wpRestEinstellungen;

	private WizardPage wpAbholdatum;

	private WizardPage wpPaketverwaltung;

	private WizardPage wpActiveLogistican;

	private Label lblActiveLogistican;

	private CheckEdit cheUPS;

	private CheckEdit cheTNT;

	private CheckEdit chePacketa;

	private CheckEdit cheParcelOne;

	private CheckEdit cheLiefery;

	private CheckEdit cheIloxx;

	private CheckEdit cheHermes;

	private CheckEdit cheGLS;

	private CheckEdit cheFedEx;

	private CheckEdit cheDPD;

	private CheckEdit cheDHL;

	private PictureBox picParcel;

	private Label lblPaketverwaltung;

	private SimpleButton btnPaketverwaltung;

	private Label lblAbholtermin;

	private CheckEdit chePickupSaturday;

	private CheckEdit chePickupFriday;

	private CheckEdit chePickupThursday;

	private CheckEdit chePickupWednesday;

	private CheckEdit chePickupTuesday;

	private CheckEdit chePickupMonday;

	private CheckEdit chePickupSpecific;

	private CheckEdit chePickupNextButOneDay;

	private CheckEdit chePickupNextDay;

	private CheckEdit chePickupToday;

	private CheckEdit chePickupNone;

	private Label lblWeitereEinstellungen;

	private Label label8;

	private CheckEdit cheClearWeight;

	private CheckEdit cheDontShowWeight;

	private CheckEdit cheFallbackWeight;

	private Label label9;

	private Label label10;

	private CheckEdit cheWorkspace;

	private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;

	private CheckEdit cheDeutschePost;

	private CheckEdit cheCargoInternational;

	private CheckEdit cheDhlExpress;

	public WizardNewShopLogistican(FormMain father, Shop shop)
	{
		// Both arguments are checked before any field is assigned, so a rejected call leaves
		// nothing half set on the passed shop.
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
		// The flag is set on the caller's shop before any UI work, so it stays set even if later
		// initialization fails or the wizard is closed.
		_shop.EssentialSettingChanged = true;
		// Designer setup and text loading share one guard. On failure the exception is logged as a
		// warning, then the message box and Close each run through DoCatched with throwException
		// false, so neither can throw out of the constructor. Construction then continues after
		// the catch block.
		try
		{
			InitializeComponent();
			_bitteWaehlen = LanguageModel.GetText("txtPleaseChoose");
			_bitteZuordnen = LanguageModel.GetText("txtPleaseMap");
		}
		catch (Exception arg)
		{
			Log.Warning(arg);
			ExceptionUtils.DoCatched(delegate
			{
				MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
			}, throwException: false, Log.LogLevel.Error);
			ExceptionUtils.DoCatched(Close, throwException: false, Log.LogLevel.Error);
		}
		// Hides the window's control box, so the title bar shows no close, minimize or maximize
		// buttons.
		base.ControlBox = false;
		// Prefills the name field with the shop's current name.
		txtShopName.Text = _shop.Name;
		_applicationSettings = UnicornModel.ApplicationSettings;
		// Access settings are reset before the panel loads them. The wizard therefore always
		// starts from the default inventory-system access, whatever the passed shop held before.
		_shop.Settings.JtlAccess.Clear();
		// Panel is docked to fill its host and shown at once. Its save button is hidden and its
		// company and client groups are disabled, and profile checking is turned off.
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
		// Adding the panel to wawiPanel places it on the inventory-system access page of the
		// wizard.
		wawiPanel.Controls.Add(_panelWawiAccess);
		// A failing LoadSettings is logged at Error level and swallowed, so the wizard still opens
		// with the panel in whatever state the failure left it.
		ExceptionUtils.DoCatched(delegate
		{
			_panelWawiAccess.LoadSettings(_shop.Settings.JtlAccess, _shop);
		}, throwException: false, Log.LogLevel.Error);
		// The marketplace name selects which access panel the factory returns; this form is passed
		// as the panel's context.
		_panelMarketAccess = MarketAccessFactory.CreatePanel(_shop.Market.MarketplaceName, this);
		_panelMarketSettings = MarketSettingsFactory.CreatePanel(_shop);
		// Initialize runs before the lookup bindings, and both run only after every panel field
		// above is assigned.
		Initialize();
		InitDataBindings();
	}

	/// <summary>
	/// Connects the Icecat language and the catalog-data update interval editors to their
	/// dictionaries from PanelAdvancedShopSettings.
	/// </summary>
	private void InitDataBindings()
	{
		InitDataBinding(cbeIcecatPreferedLanguage, PanelAdvancedShopSettings.IcecatLanguage);
		InitDataBinding(cbeKatalogdatenUpdateIntervall, PanelAdvancedShopSettings.KatalogdatenUpdateIntervall);
	}

	/// <summary>
	/// A BindingSource over the dictionary exposes its KeyValuePair entries, so the member names
	/// "Key" and "Value" resolve to the pair's properties. The editor stores an entry's key as its
	/// edit value and shows the entry's value as text; for an entry mapping key K to label L,
	/// choosing L sets the edit value to K.
	/// </summary>
	private static void InitDataBinding(LookUpEdit lookUpEdit, IReadOnlyDictionary<string, string> dictionary)
	{
		lookUpEdit.Properties.DataSource = new BindingSource(dictionary, null);
		lookUpEdit.Properties.ValueMember = "Key";
		lookUpEdit.Properties.DisplayMember = "Value";
	}

	/// <summary>
	/// Builds the lookup columns only after base loading, when the data sources set in the
	/// constructor are already in place.
	/// </summary>
	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);
		LookUpEditLoad(cbeIcecatPreferedLanguage);
		LookUpEditLoad(cbeKatalogdatenUpdateIntervall);
	}

	/// <summary>
	/// PopulateColumns creates one column per property of the bound items, here Key and Value. The
	/// header row is turned off, and the column named by ValueMember is hidden, so the dropdown
	/// lists only the display text. The indexer looks the column up by the name "Key", so
	/// InitDataBinding must have set ValueMember before this runs.
	/// </summary>
	private static void LookUpEditLoad(LookUpEdit lookUpEdit)
	{
		lookUpEdit.Properties.PopulateColumns();
		lookUpEdit.Properties.ShowHeader = false;
		lookUpEdit.Properties.Columns[lookUpEdit.Properties.ValueMember].Visible = false;
	}
}
