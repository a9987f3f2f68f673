/*
 * Holds the state of the main ribbon window. It keeps read-only tables that turn stored codes into
 * localized display texts, and it tracks the selected shop, article, article list and category. On
 * closing it starts an external services process and then an exit thread. Shop selection goes
 * through SetCurrentShop, which can refuse a switch while the current shop has unchecked essential
 * setting changes. The article, article list and category setters pass every real change on to
 * SetArticleInformation or ShowCategoryDetails, and CurrentArticle and CurrentArticleList can
 * clear each other's backing field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraNavBar;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Controls;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Utils;
using Timer = System.Timers.Timer;
using Artikel = Draderel.Common.Artikel;

namespace Draderel
{
    public partial class FormMain : RibbonForm
    {
        /// <summary>
        /// Parameterless constructor runs the full, non-silent setup by delegating to
        /// FormMain(false).
        /// </summary>
        public FormMain() : this(false) { }

        /// <summary>
        /// Maps the stored category active flag (1 or 0) to localized texts. Field initializers run
        /// before the constructor body, so these texts are fetched before InitializeLanguage runs
        /// and keep whatever LanguageModel returns at that moment.
        /// </summary>
        readonly System.Collections.Generic.IReadOnlyDictionary<long, string> KategorieAktiv =
            new System.Collections.ObjectModel.ReadOnlyDictionary<long, string>(
                new System.Collections.Generic.Dictionary<long, string>
                {
                    { 1, LanguageModel.GetText("txtAktiviert") },
                    { 0, LanguageModel.GetText("txtDeaktiviert") }
                });

        /// <summary>
        /// Keys are the product-order codes and values are display text only, so looking up
        /// "price_asc" returns the txtRakutenProductOrderPriceAsc text. A code missing from the
        /// table makes the indexer throw KeyNotFoundException.
        /// </summary>
        readonly System.Collections.Generic.IReadOnlyDictionary<string, string> RakutenProductOrder =
            new System.Collections.ObjectModel.ReadOnlyDictionary<string, string>(
                new System.Collections.Generic.Dictionary<string, string>
                {
                    { "manual", LanguageModel.GetText("txtRakutenProductOrderManual") },
                    { "popularity", LanguageModel.GetText("txtRakutenProductOrderPopularity") },
                    { "price_asc", LanguageModel.GetText("txtRakutenProductOrderPriceAsc") },
                    { "price_desc", LanguageModel.GetText("txtRakutenProductOrderPriceDesc") },
                    { "name_asc", LanguageModel.GetText("txtRakutenProductOrderNameAsc") },
                    { "name_desc", LanguageModel.GetText("txtRakutenProductOrderNameDesc") },
                    { "created_desc", LanguageModel.GetText("txtRakutenProductOrderCreated") },
                    { "art_no_asc", LanguageModel.GetText("txtRakutenProductOrderArtNoAsc") },
                    { "art_no_desc", LanguageModel.GetText("txtRakutenProductOrderArtNoDesc") }
                });

        /// <summary>
        /// Layout codes to labels; exactly three codes have an entry.
        /// </summary>
        readonly System.Collections.Generic.IReadOnlyDictionary<string, string> RakutenLayout =
            new System.Collections.ObjectModel.ReadOnlyDictionary<string, string>(
                new System.Collections.Generic.Dictionary<string, string>
                {
                    { "products", LanguageModel.GetText("txtRakutenLayoutProducts") },
                    { "child_products", LanguageModel.GetText("txtRakutenLayoutChildProducts") },
                    { "no_products", LanguageModel.GetText("txtRakutenLayoutNoProducts") }
                });

        /// <summary>
        /// Visibility codes to labels: 0 and 1 have their own texts, while -1 reuses the
        /// txtDeaktiviert text that KategorieAktiv uses for 0, so different codes in the two tables
        /// show the same word.
        /// </summary>
        readonly System.Collections.Generic.IReadOnlyDictionary<long, string> RakutenVisible =
            new System.Collections.ObjectModel.ReadOnlyDictionary<long, string>(
                new System.Collections.Generic.Dictionary<long, string>
                {
                    { 0, LanguageModel.GetText("txtRakutenVisible0") },
                    { 1, LanguageModel.GetText("txtRakutenVisible1") },
                    { -1, LanguageModel.GetText("txtDeaktiviert") }
                });

        /// <summary>
        /// Initial state: no marketplace allowed, watermark, marketplace nav bar expansion and
        /// licence flags true, and licenceInactiveReason empty.
        /// </summary>
        Marketplaces allowedMarketplaces = Marketplaces.Nothing;
        bool waterMarkActive = true;
        bool expandMarketNavBarItem = true;
        bool licenceActive = true;      // Licence active default value is true
        string licenceInactiveReason = string.Empty;
        /// <summary>
        /// Sets keyed by marketplace or shop; a HashSet ignores duplicate adds, so each marketplace
        /// or shop is held at most once.
        /// </summary>
        readonly HashSet<Marketplaces> suppressedBetaMarketplaces = new HashSet<Marketplaces>();
        readonly HashSet<Shop> missingMarketplaceLicenceShops = new HashSet<Shop>();
        readonly HashSet<Shop> missingMultishopLicenceShops = new HashSet<Shop>();

        /// <summary>
        /// Runs when the window closes. It first starts the program at
        /// ServiceUtils.StartServicesPath without shell or window. The using block only disposes
        /// the local Process object after Start; it neither waits for nor stops the started
        /// program. A start failure is logged as a warning, and a failure of the logging itself is
        /// swallowed, so it does not keep the base call and the exit thread from running.
        /// </summary>
        protected override void OnFormClosing(System.Windows.Forms.FormClosingEventArgs e)
        {
            try
            {
                using (var process = new System.Diagnostics.Process())
                {
                    process.StartInfo.RedirectStandardOutput = true;
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.CreateNoWindow = true;
                    process.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                    process.StartInfo.FileName = ServiceUtils.StartServicesPath;

                    process.Start();
                }
            }
            catch (Exception exc)
            {
                try
                {
                    Log.Warning(exc);
                }
                catch
                {
                    // ignore
                }
            }

            // base.OnFormClosing raises the FormClosing event for subscribers before the exit
            // thread is built.
            base.OnFormClosing(e);

            // threadExit is checked after GenerateThreadExit; when it is still null there is
            // nothing to start and the method returns.
            GenerateThreadExit();

            if (threadExit == null)
                return;

            try
            {
                // Thread.Start throws, for example, when the thread was already started; such
                // errors are logged and swallowed in the same way as the process errors above.
                threadExit.Start();
            }
            catch (Exception exc)
            {
                try
                {
                    Log.Warning(exc);
                }
                catch
                {
                    // ignore
                }
            }
        }

        /// <summary>
        /// Returns the Market kept in the Tag of the active nav bar group. It yields null when no
        /// group is active or the Tag holds another type. The cast to NavElement is a direct cast,
        /// so an active group of another type throws InvalidCastException.
        /// </summary>
        Data.Market GetCurrentMarket()
        {
            return ((NavElement)nbcMarketplaces.ActiveGroup)?.Tag as Data.Market;
        }

        readonly System.Drawing.Bitmap _imgAktiv = Draderel.Properties.Resources.aktiv;
        readonly System.Drawing.Bitmap _imgInaktiv = Draderel.Properties.Resources.inaktiv;
        readonly System.Drawing.Bitmap _imgDauerhaftAktiv = Draderel.Properties.Resources.dauerhaftAktiv;
        readonly System.Drawing.Bitmap _imgDauerhaftInaktiv = Draderel.Properties.Resources.dauerhaftInaktiv;
        readonly System.Drawing.Bitmap _imgArtikelDetails = Draderel.Properties.Resources.artikeldetails;
        readonly System.Drawing.Bitmap _imgSetPortalcategory = Draderel.Properties.Resources.setPortalcategory;

        /// <summary>
        /// volatile, so a read of threadExit from any thread sees the latest assignment rather than
        /// a cached value.
        /// </summary>
        volatile System.Threading.Thread threadExit;
        public const int ShutdownCountdown = 5;

        /// <summary>
        /// Placeholder node caption; a fixed German literal that does not go through LanguageModel.
        /// </summary>
        const string LoadingNodeText = "Lade...";

        View currentView;
        const int articlesPerPage = 50;

        Controls.IWawiAccessPanel panelWawiAccess;
        MarketSpecificAccessPanel panelMarketAccess;
        readonly MarketSpecificSettingsPanel panelMarketSettings;
        readonly PanelShopSettings panelShopSettings;
        readonly PanelAdvancedShopSettings panelAdvancedShopSettings;
        DashboardPanel panelDashboard;

        RepositoryItem emptyEditor;

        /// <summary>
        /// Alias for System.Timers.Timer, so its Elapsed event runs on a thread-pool thread rather
        /// than the UI thread unless a SynchronizingObject is set.
        /// </summary>
        Timer checkServicesTimer = null;

        /// <summary>
        /// Backing field for the selected shop; CurrentShop has only a getter, so changes go
        /// through SetCurrentShop and its checks.
        /// </summary>
        Data.Shop _currentShop = null;
        Data.Shop CurrentShop
        {
            get
            {
                return _currentShop;
            }
        }

        /// <summary>
        /// Sets selected shop
        /// </summary>
        /// <param name="shop"></param>
        /// <returns>false if shop can not be set</returns>
        bool SetCurrentShop(Data.Shop shop)
        {
            // While the constructor has not finished, the call reports success but leaves
            // _currentShop and the caption unchanged.
            if (!_isInitialized)
            {
                return true;
            }

            // Selecting the same object again is a no-op, so the settings check below only runs on
            // a real switch; ReferenceEquals also treats null to null as the same.
            if (ReferenceEquals(_currentShop, shop))
            {
                return true;
            }

            // Switching away from a shop whose essential settings changed asks the user first. OK
            // runs CheckShopSettings behind a wait form: on success the flag is cleared and the
            // switch goes on, on failure false is returned and the old shop stays selected. Any
            // other answer skips the check, leaves the flag set and switches anyway.
            if (_currentShop != null && _currentShop.EssentialSettingChanged)
            {
                if (MessageBoxUnicornWithButtons.Show(nameof(FormMain), nameof(SetCurrentShop), _currentShop.Id.ToString(), true, "Prüfen", "Überspringen", "Einstellungen verändert", "Es wurden Einstellungen am Shop\r\n{0} verändert.\r\nWir empfehlen Ihnen, die neuen Einstellungen von unicorn 2\r\nprüfen zu lassen, um einen reibungslosen Abgleich\r\ngewährleisten zu können.\r\n\r\nMöchten Sie die Einstellungen jetzt\r\nvon unicorn 2 prüfen lassen ?", _currentShop.Name) == DialogResult.OK)
                {
                    ShowWaitForm("Einstellungen werden geprüft ...", null);
                    var settingsChecked = CheckShopSettings();
                    CloseWaitForm();
                    if (settingsChecked)
                    {
                        MessageBoxUnicorn.Show(true, "Die Prüfung war erfolgreich.");
                        _currentShop.EssentialSettingChanged = false;
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            // A null shop is stored as well, but the caption is only updated for a non-null shop,
            // so after a switch to null it still shows the previous shop's name.
            _currentShop = shop;

            if (_currentShop != null)
            {
                bsiCurrentShop.Caption = _currentShop.Name;
            }

            return true;
        }

        Artikel _currentArticle = null;
        Artikel CurrentArticle
        {
            get
            {
                return _currentArticle;
            }
            set
            {
                // Equals(object, object) compares references and nulls first and then uses the
                // Artikel equality, so assigning an equal article does not refresh the display.
                if (Equals(_currentArticle, value))
                {
                    return;
                }

                _currentArticle = value;

                // A single article replaces any list selection. Writing the backing field instead
                // of CurrentArticleList skips that setter and its SetArticleInformation(null,
                // true) call.
                if (!(_currentArticle is null) && CurrentArticleList != null)
                {
                    _currentArticleList = null;
                }
                // Also runs when value is null, passing null with false.
                SetArticleInformation(_currentArticle, false);
            }
        }

        System.Collections.Generic.List<Artikel> _currentArticleList;
        System.Collections.Generic.List<Artikel> CurrentArticleList
        {
            get
            {
                return _currentArticleList;
            }
            set
            {
                if (Equals(_currentArticleList, value))
                {
                    return;
                }

                _currentArticleList = value;

                // The article is dropped only for lists of two or more items: a one-item list
                // keeps the current article, a three-item list clears it. The backing field is
                // written directly so CurrentArticle's setter does not clear the list again.
                if (_currentArticleList != null && _currentArticleList.Count > 1 && !(CurrentArticle is null))
                {
                    _currentArticle = null;
                }

                // Always called with null and true, whatever the list holds, including null or an
                // empty list.
                SetArticleInformation(null, true);
            }
        }

        Common.Interface.Kategorie _currentCategory;
        Common.Interface.Kategorie CurrentCategory
        {
            get
            {
                return _currentCategory;
            }
            set
            {
                if (Equals(_currentCategory, value))
                {
                    return;
                }

                // value must not be null: Name is read right after the field is stored, so null
                // would throw NullReferenceException with _currentCategory already set.
                _currentCategory = value;
                bsiCurrentCategory.Caption = _currentCategory.Name;
                ShowCategoryDetails(_currentCategory);
            }
        }

        /// <summary>
        /// With silent true the shop settings panels and Initialize are skipped, so those readonly
        /// panels stay null, but the form is still marked initialized.
        /// </summary>
        public FormMain(bool silent)
        {
            // EnsureActive runs before any control is created.
            UnicornEnvironment.EnsureActive();

            try
            {
                // A failing InitializeComponent is logged, reported to the user and followed by a
                // Close request, each UI step wrapped in ExceptionUtils.DoCatched. Construction
                // then continues with InitializeLanguage and the steps after it.
                InitializeComponent();
            }
            catch (Exception exc)
            {
                Log.Warning(exc);
                ExceptionUtils.DoCatched(() =>
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
                });
                ExceptionUtils.DoCatched(Close);
            }


            InitializeLanguage();


            // When licencedata.txt exists in UnicornEnvironment.EnvironmentPath, bbiKundecenter
            // and bbiLizenz are disabled and never shown.
            if (File.Exists(System.IO.Path.Combine(UnicornEnvironment.EnvironmentPath, "licencedata.txt")))
            {
                bbiKundecenter.Enabled = false;
                bbiKundecenter.Visibility = BarItemVisibility.Never;
                bbiLizenz.Enabled = false;
                bbiLizenz.Visibility = BarItemVisibility.Never;
            }

            // This button is disabled and hidden whatever the environment holds.
            bbiTeamviewer.Enabled = false;
            bbiTeamviewer.Visibility = BarItemVisibility.Never;

            if (!silent)
            {
                panelShopSettings = new PanelShopSettings();
                panelAdvancedShopSettings = new PanelAdvancedShopSettings();
                Initialize();
            }
            // Set last, even in silent mode, so SetCurrentShop stores shops only after
            // construction; readonly allows this assignment only inside a constructor.
            _isInitialized = true;
        }

        /// <summary>
        /// Keeps its default false through field initialization and the constructor body until the
        /// assignment above.
        /// </summary>
        readonly bool _isInitialized = false;

        /// <summary>
        /// Control fields for the ribbon, grids, category tree and editors. The ones used in this
        /// class are bsiCurrentShop and bsiCurrentCategory, which show the selected names,
        /// bbiKundecenter, bbiLizenz and bbiTeamviewer, which the constructor can hide, and
        /// nbcMarketplaces, whose active group gives the current market.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        private DevExpress.XtraBars.Ribbon.RibbonPage rbpDashboard;
        private DevExpress.XtraNavBar.NavBarControl nbcMarketplaces;
        private DevExpress.XtraBars.BarButtonItem bbiDeleteShop;
        private DevExpress.XtraBars.BarStaticItem bsiArticleCurrentPortalcategory;
        private DevExpress.XtraBars.BarButtonItem bbiSetArticlePortalcategory;
        private DevExpress.XtraBars.Ribbon.RibbonPage rbpArticle;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgArticlePortalcategory;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit1;
        private DevExpress.XtraBars.PopupMenu ppmUnusedMarketList;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox3;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox2;
        private DevExpress.XtraBars.Ribbon.ApplicationMenu applicationMenu1;
        private DevExpress.XtraBars.BarStaticItem bsiCurrentShop;
        private System.Windows.Forms.WebBrowser webDashboardInfo;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgArticleFilter;
        private System.Windows.Forms.Panel pnlMainLeft;
        private System.Windows.Forms.Panel pnltMainContent;
        private System.Windows.Forms.Panel pnlMainRight;
        private DevExpress.XtraBars.Ribbon.RibbonPage rbpCategory;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgCategoryPortalcategory;
        private DevExpress.XtraGrid.GridControl gdcArticle;
        private DevExpress.XtraGrid.Views.Grid.GridView gdvArticles;
        private DevExpress.XtraBars.BarStaticItem bsiCurrentCategory;
        private DevExpress.XtraBars.BarStaticItem bsiCategoryCurrentPortalcategory;
        private DevExpress.XtraBars.BarButtonItem bbiSetCategoryPortalcategory;
        private System.Windows.Forms.BindingSource artikelBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colHersteller;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraGrid.Columns.GridColumn colLagerbestand;
        private DevExpress.XtraGrid.GridControl gdcOrders;
        private System.Windows.Forms.BindingSource bestellungBindingSource;
        private DevExpress.XtraGrid.Views.Grid.GridView gdvOrders;
        private DevExpress.XtraGrid.Columns.GridColumn colStatus;
        private DevExpress.XtraGrid.Columns.GridColumn colZahlungsart;
        private DevExpress.XtraGrid.Columns.GridColumn colGesammtkosten;
        private DevExpress.XtraGrid.Columns.GridColumn colBestelldatum;
        private DevExpress.XtraGrid.Columns.GridColumn colKunde;
        private DevExpress.XtraGrid.Columns.GridColumn colKundenbemerkung;
        private DevExpress.XtraGrid.Columns.GridColumn colShopId;
        private DevExpress.XtraBars.BarCheckItem bciArticleActive;
        private DevExpress.XtraBars.BarCheckItem bciArticleInactive;
        private DevExpress.XtraBars.BarButtonItem bbiArticleDetails;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgDetails;
        private DevExpress.XtraBars.BarButtonItem bbiVersandKlassenMapping;
        private DevExpress.XtraBars.BarButtonItem bbiKontakt;
        private DevExpress.XtraBars.BarButtonItem bbiAbout;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgDashboardHelp;
        private DevExpress.XtraBars.BarButtonItem bbiLog;
        private DevExpress.XtraBars.BarButtonItem bbiSettings;
        private DevExpress.XtraBars.BarButtonItem bbiArticleFilter;
        private DevExpress.XtraGrid.Columns.GridColumn colArtikelNummer;
        private DevExpress.XtraGrid.Columns.GridColumn colPreis;
        private DevExpress.XtraBars.BarButtonItem bbiKundecenter;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgDashboardKundencenter;
        private DevExpress.XtraBars.BarButtonItem bbiLizenz;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit2;
        private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel;
        private DevExpress.XtraGrid.Columns.GridColumn colPortalName;
        private DevExpress.XtraBars.Ribbon.RibbonPage rbpShop;
        private DevExpress.XtraBars.BarButtonItem bbiShopWawiAccess;
        private DevExpress.XtraBars.BarButtonItem bbiShopSettings;
        private DevExpress.XtraBars.BarButtonItem bbiShopAdvancedSettings;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpg;
        private DevExpress.XtraBars.BarButtonItem bbiNewMarketplace;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageEdit repositoryItemImageEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit2;
        private DevExpress.XtraBars.BarButtonItem bbiCurrentMarketplacePicture;
        private DevExpress.XtraEditors.ProgressBarControl pbArticleGrid;
        private DevExpress.XtraBars.BarButtonItem bbiShopMarketAccess;
        private System.Windows.Forms.Panel pnlArticle;
        private System.Windows.Forms.GroupBox grbCategoryInfo;
        private System.Windows.Forms.Label lblCategoryMappingForCategory;
        private System.Windows.Forms.Label lblCategoryMapping;
        private System.Windows.Forms.Button btnMapShopCategory;
        private System.Windows.Forms.Label lblPortalCategoryForCategory;
        private System.Windows.Forms.Label lblPortalcategory;
        private System.Windows.Forms.Button btnAddPortalCategory;
        private System.Windows.Forms.Button btnSetCategoryDefault;
        private System.Windows.Forms.Button btnSaveCategory;
        private System.Windows.Forms.Button btnCancelCategoryChanges;
        private System.Windows.Forms.TextBox txbCategoryName;
        private System.Windows.Forms.TextBox txbCategorySEOTitle;
        private System.Windows.Forms.ComboBox cbxCategoryVisible;
        private System.Windows.Forms.ComboBox cbxCategoryLayout;
        private System.Windows.Forms.ComboBox cbxCategoryProductOrder;
        private System.Windows.Forms.RichTextBox rtbCategoryDescription;
        private System.Windows.Forms.Panel pnlCategories;
        private System.Windows.Forms.TreeView trvCategory;
        private DevExpress.XtraBars.BarButtonItem bbiShopOrders;
        private DevExpress.XtraBars.BarButtonItem bbiRSSFeed;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rbgGenerall;
        private DevExpress.XtraBars.BarButtonItem bbiPriceAdaption;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgArticlePriceAdaption;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgNewMarketplace;
        private DevExpress.XtraBars.BarButtonItem bbiTemplates;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgTemplates;
        private DevExpress.XtraBars.BarButtonItem bbiShopCategoryMapping;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgCategoryShopcategory;
        private DevExpress.XtraBars.BarButtonItem bbiLieferzeiten;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgDashboardSettings;
        private DevExpress.XtraBars.BarButtonItem bbiVersandkosten;
        private DevExpress.XtraBars.BarButtonItem bbiZahlungsarten;
        private System.ComponentModel.BackgroundWorker listenerWorker;
        private DevExpress.XtraGrid.Columns.GridColumn colAktiv;
        private DevExpress.XtraBars.BarButtonItem bbiTeamviewer;
        private System.Windows.Forms.Label lblRootCategory;
        private System.Windows.Forms.Button btnSetRootKat;
        private DevExpress.XtraBars.BarButtonItem bbiDatenbank;
        private DevExpress.XtraBars.BarButtonItem bbiBackup;
        private DevExpress.XtraEditors.SimpleButton btnSearchAticle;
        private DevExpress.XtraEditors.SimpleButton btnAllArticle;
        private DevExpress.XtraEditors.SimpleButton btnLastArticle;
        private DevExpress.XtraEditors.SimpleButton btnNextArticle;
        private DevExpress.XtraEditors.TextEdit txtArticleSearch;
        private DevExpress.XtraBars.BarButtonItem bbiNewLogistican;
        private DevExpress.XtraEditors.SimpleButton btnErrorArticle;
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;
        private DevExpress.XtraBars.BarButtonItem bbiFeedbackManager;
        private DevExpress.XtraEditors.ProgressBarControl pbCategoryTreeView;
        private DevExpress.XtraBars.BarButtonItem bbiMeinPaketMapping;
        private DevExpress.XtraBars.BarButtonItem bbiHitmeisterAttributMapping;
        private DevExpress.XtraBars.BarButtonItem bbiPurgeShop;
        private DevExpress.XtraBars.BarButtonItem bbiUpdateAllArticle;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgUpdate;
        private DevExpress.XtraBars.BarButtonItem bbiExpandAllCategories;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgCategoryExpand;
        private DevExpress.XtraBars.BarButtonItem bbiImplodeAllCategories;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgCategoryImplode;
        private DevExpress.XtraBars.BarEditItem beiSearchCategory;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgSearchCategory;
        private DevExpress.XtraBars.BarButtonItem bbiZahlungsziel;
        private DevExpress.XtraBars.BarButtonItem bbiProduktdatenUpload;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgProduktdaten;
        private DevExpress.XtraBars.BarButtonItem bbiReloadCategories;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgCategoryReload;
        private DevExpress.XtraBars.BarButtonItem bbiResetShop;
        private DevExpress.XtraBars.BarStaticItem bsiRootCategory;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgRootCategory;
        private System.Windows.Forms.Button btnUnmapShopCategory;
        private System.Windows.Forms.Button btnRemovePortalCategory;
        private DevExpress.XtraBars.Ribbon.RibbonPageCategory ribbonPageCategory1;
        private DevExpress.XtraBars.Ribbon.RibbonPageCategory ribbonPageCategory2;
        private DevExpress.XtraBars.BarButtonItem bbiUpdaten;
    }
}
