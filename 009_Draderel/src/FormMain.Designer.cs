using System;
using System.Drawing;
using System.Windows.Forms;
using Draderel.Forms;

namespace Draderel
{
    public partial class FormMain : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            bestellungBindingSource = new System.Windows.Forms.BindingSource(components);
            ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            applicationMenu1 = new DevExpress.XtraBars.Ribbon.ApplicationMenu(components);
            bbiDeleteShop = new DevExpress.XtraBars.BarButtonItem();
            bsiArticleCurrentPortalcategory = new DevExpress.XtraBars.BarStaticItem();
            bbiSetArticlePortalcategory = new DevExpress.XtraBars.BarButtonItem();
            bsiCurrentShop = new DevExpress.XtraBars.BarStaticItem();
            bsiCurrentCategory = new DevExpress.XtraBars.BarStaticItem();
            bsiCategoryCurrentPortalcategory = new DevExpress.XtraBars.BarStaticItem();
            bbiSetCategoryPortalcategory = new DevExpress.XtraBars.BarButtonItem();
            bciArticleActive = new DevExpress.XtraBars.BarCheckItem();
            bciArticleInactive = new DevExpress.XtraBars.BarCheckItem();
            bbiArticleDetails = new DevExpress.XtraBars.BarButtonItem();
            bbiVersandKlassenMapping = new DevExpress.XtraBars.BarButtonItem();
            bbiKontakt = new DevExpress.XtraBars.BarButtonItem();
            bbiAbout = new DevExpress.XtraBars.BarButtonItem();
            bbiLog = new DevExpress.XtraBars.BarButtonItem();
            bbiSettings = new DevExpress.XtraBars.BarButtonItem();
            bbiArticleFilter = new DevExpress.XtraBars.BarButtonItem();
            bbiKundecenter = new DevExpress.XtraBars.BarButtonItem();
            bbiLizenz = new DevExpress.XtraBars.BarButtonItem();
            bbiShopWawiAccess = new DevExpress.XtraBars.BarButtonItem();
            bbiShopSettings = new DevExpress.XtraBars.BarButtonItem();
            bbiShopAdvancedSettings = new DevExpress.XtraBars.BarButtonItem();
            bbiNewMarketplace = new DevExpress.XtraBars.BarButtonItem();
            bbiCurrentMarketplacePicture = new DevExpress.XtraBars.BarButtonItem();
            bbiShopMarketAccess = new DevExpress.XtraBars.BarButtonItem();
            bbiShopOrders = new DevExpress.XtraBars.BarButtonItem();
            bbiRSSFeed = new DevExpress.XtraBars.BarButtonItem();
            bbiPriceAdaption = new DevExpress.XtraBars.BarButtonItem();
            bbiTemplates = new DevExpress.XtraBars.BarButtonItem();
            bbiShopCategoryMapping = new DevExpress.XtraBars.BarButtonItem();
            bbiLieferzeiten = new DevExpress.XtraBars.BarButtonItem();
            bbiVersandkosten = new DevExpress.XtraBars.BarButtonItem();
            bbiZahlungsarten = new DevExpress.XtraBars.BarButtonItem();
            bbiDatenbank = new DevExpress.XtraBars.BarButtonItem();
            bbiBackup = new DevExpress.XtraBars.BarButtonItem();
            bbiNewLogistican = new DevExpress.XtraBars.BarButtonItem();
            bbiFeedbackManager = new DevExpress.XtraBars.BarButtonItem();
            bbiMeinPaketMapping = new DevExpress.XtraBars.BarButtonItem();
            bbiHitmeisterAttributMapping = new DevExpress.XtraBars.BarButtonItem();
            bbiPurgeShop = new DevExpress.XtraBars.BarButtonItem();
            bbiUpdateAllArticle = new DevExpress.XtraBars.BarButtonItem();
            bbiExpandAllCategories = new DevExpress.XtraBars.BarButtonItem();
            bbiImplodeAllCategories = new DevExpress.XtraBars.BarButtonItem();
            beiSearchCategory = new DevExpress.XtraBars.BarEditItem();
            repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            bbiZahlungsziel = new DevExpress.XtraBars.BarButtonItem();
            bbiProduktdatenUpload = new DevExpress.XtraBars.BarButtonItem();
            bbiReloadCategories = new DevExpress.XtraBars.BarButtonItem();
            bbiResetShop = new DevExpress.XtraBars.BarButtonItem();
            bsiRootCategory = new DevExpress.XtraBars.BarStaticItem();
            bbiUpdaten = new DevExpress.XtraBars.BarButtonItem();
            ribbonPageCategory1 = new DevExpress.XtraBars.Ribbon.RibbonPageCategory();
            ribbonPageCategory2 = new DevExpress.XtraBars.Ribbon.RibbonPageCategory();
            rbpDashboard = new DevExpress.XtraBars.Ribbon.RibbonPage();
            rbgGenerall = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            rpgDashboardHelp = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            rpgDashboardKundencenter = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            bbiTeamviewer = new DevExpress.XtraBars.BarButtonItem();
            rpgDashboardSettings = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            rpgNewMarketplace = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            rbpShop = new DevExpress.XtraBars.Ribbon.RibbonPage();
            rpg = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            rbpArticle = new DevExpress.XtraBars.Ribbon.RibbonPage();
            rpgDetails = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            rpgArticlePortalcategory = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            rpgArticleFilter = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            rpgArticlePriceAdaption = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            rpgTemplates = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            rpgUpdate = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            rpgProduktdaten = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            rbpCategory = new DevExpress.XtraBars.Ribbon.RibbonPage();
            rpgCategoryPortalcategory = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            rpgCategoryShopcategory = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            rpgCategoryExpand = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            rpgCategoryImplode = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            rpgSearchCategory = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            rpgCategoryReload = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            rpgRootCategory = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            repositoryItemButtonEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            repositoryItemComboBox2 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            repositoryItemComboBox3 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            repositoryItemImageEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageEdit();
            repositoryItemPictureEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            ppmUnusedMarketList = new DevExpress.XtraBars.PopupMenu(components);
            nbcMarketplaces = new DevExpress.XtraNavBar.NavBarControl();
            gdcOrders = new DevExpress.XtraGrid.GridControl();
            gdvOrders = new DevExpress.XtraGrid.Views.Grid.GridView();
            colStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            colZahlungsart = new DevExpress.XtraGrid.Columns.GridColumn();
            colGesammtkosten = new DevExpress.XtraGrid.Columns.GridColumn();
            colBestelldatum = new DevExpress.XtraGrid.Columns.GridColumn();
            colKunde = new DevExpress.XtraGrid.Columns.GridColumn();
            colKundenbemerkung = new DevExpress.XtraGrid.Columns.GridColumn();
            colShopId = new DevExpress.XtraGrid.Columns.GridColumn();
            pbArticleGrid = new DevExpress.XtraEditors.ProgressBarControl();
            gdcArticle = new DevExpress.XtraGrid.GridControl();
            artikelBindingSource = new System.Windows.Forms.BindingSource(components);
            gdvArticles = new DevExpress.XtraGrid.Views.Grid.GridView();
            colAktiv = new DevExpress.XtraGrid.Columns.GridColumn();
            colArtikelNummer = new DevExpress.XtraGrid.Columns.GridColumn();
            colName = new DevExpress.XtraGrid.Columns.GridColumn();
            colHersteller = new DevExpress.XtraGrid.Columns.GridColumn();
            colPreis = new DevExpress.XtraGrid.Columns.GridColumn();
            colLagerbestand = new DevExpress.XtraGrid.Columns.GridColumn();
            colPortalName = new DevExpress.XtraGrid.Columns.GridColumn();
            repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            repositoryItemCheckEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            webDashboardInfo = new System.Windows.Forms.WebBrowser();
            pnlMainLeft = new System.Windows.Forms.Panel();
            pnltMainContent = new System.Windows.Forms.Panel();
            pnlMainRight = new System.Windows.Forms.Panel();
            pnlCategories = new System.Windows.Forms.Panel();
            pbCategoryTreeView = new DevExpress.XtraEditors.ProgressBarControl();
            grbCategoryInfo = new System.Windows.Forms.GroupBox();
            btnUnmapShopCategory = new System.Windows.Forms.Button();
            btnRemovePortalCategory = new System.Windows.Forms.Button();
            lblCategoryMappingForCategory = new System.Windows.Forms.Label();
            lblCategoryMapping = new System.Windows.Forms.Label();
            btnMapShopCategory = new System.Windows.Forms.Button();
            lblPortalCategoryForCategory = new System.Windows.Forms.Label();
            lblPortalcategory = new System.Windows.Forms.Label();
            btnAddPortalCategory = new System.Windows.Forms.Button();
            lblRootCategory = new System.Windows.Forms.Label();
            btnSetRootKat = new System.Windows.Forms.Button();
            btnSetCategoryDefault = new System.Windows.Forms.Button();
            btnSaveCategory = new System.Windows.Forms.Button();
            btnCancelCategoryChanges = new System.Windows.Forms.Button();
            txbCategoryName = new System.Windows.Forms.TextBox();
            txbCategorySEOTitle = new System.Windows.Forms.TextBox();
            cbxCategoryVisible = new System.Windows.Forms.ComboBox();
            cbxCategoryLayout = new System.Windows.Forms.ComboBox();
            cbxCategoryProductOrder = new System.Windows.Forms.ComboBox();
            rtbCategoryDescription = new System.Windows.Forms.RichTextBox();
            trvCategory = new System.Windows.Forms.TreeView();
            pnlArticle = new System.Windows.Forms.Panel();
            btnErrorArticle = new DevExpress.XtraEditors.SimpleButton();
            btnSearchAticle = new DevExpress.XtraEditors.SimpleButton();
            btnAllArticle = new DevExpress.XtraEditors.SimpleButton();
            btnLastArticle = new DevExpress.XtraEditors.SimpleButton();
            btnNextArticle = new DevExpress.XtraEditors.SimpleButton();
            txtArticleSearch = new DevExpress.XtraEditors.TextEdit();
            defaultLookAndFeel = new DevExpress.LookAndFeel.DefaultLookAndFeel(components);
            listenerWorker = new System.ComponentModel.BackgroundWorker();
            splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(FormWait), true, true);
            ((System.ComponentModel.ISupportInitialize)bestellungBindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ribbonControl1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)applicationMenu1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemTextEdit1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemButtonEdit1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemComboBox1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemComboBox2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemComboBox3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemPictureEdit1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemImageEdit1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemPictureEdit2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ppmUnusedMarketList).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nbcMarketplaces).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gdcOrders).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gdvOrders).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pbArticleGrid.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gdcArticle).BeginInit();
            ((System.ComponentModel.ISupportInitialize)artikelBindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gdvArticles).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemCheckEdit1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemCheckEdit2).BeginInit();
            pnlMainLeft.SuspendLayout();
            pnltMainContent.SuspendLayout();
            pnlMainRight.SuspendLayout();
            pnlCategories.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pbCategoryTreeView.Properties).BeginInit();
            grbCategoryInfo.SuspendLayout();
            pnlArticle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)txtArticleSearch.Properties).BeginInit();
            SuspendLayout();
            // 
            // bestellungBindingSource
            // 
            bestellungBindingSource.DataSource = typeof(Draderel.Common.Interface.Bestellung);
            // 
            // ribbonControl1
            // 
            ribbonControl1.ApplicationButtonDropDownControl = applicationMenu1;
            ribbonControl1.ExpandCollapseItem.Id = 0;
            ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] { ribbonControl1.ExpandCollapseItem, bbiDeleteShop, bsiArticleCurrentPortalcategory, bbiSetArticlePortalcategory, bsiCurrentShop, bsiCurrentCategory, bsiCategoryCurrentPortalcategory, bbiSetCategoryPortalcategory, bciArticleActive, bciArticleInactive, bbiArticleDetails, bbiVersandKlassenMapping, bbiKontakt, bbiAbout, bbiLog, bbiSettings, bbiArticleFilter, bbiKundecenter, bbiLizenz, bbiShopWawiAccess, bbiShopSettings, bbiShopAdvancedSettings, bbiNewMarketplace, bbiCurrentMarketplacePicture, bbiShopMarketAccess, bbiShopOrders, bbiRSSFeed, bbiPriceAdaption, bbiTemplates, bbiShopCategoryMapping, bbiLieferzeiten, bbiVersandkosten, bbiZahlungsarten, bbiDatenbank, bbiNewLogistican, bbiFeedbackManager, bbiMeinPaketMapping, bbiHitmeisterAttributMapping, bbiPurgeShop, bbiUpdateAllArticle, bbiExpandAllCategories, bbiImplodeAllCategories, beiSearchCategory, bbiZahlungsziel, bbiProduktdatenUpload, bbiReloadCategories, bbiResetShop, bsiRootCategory, bbiUpdaten });
            resources.ApplyResources(ribbonControl1, "ribbonControl1");
            ribbonControl1.MaxItemId = 106;
            ribbonControl1.Name = "ribbonControl1";
            ribbonControl1.PageCategories.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageCategory[] { ribbonPageCategory1, ribbonPageCategory2 });
            ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] { rbpDashboard, rbpShop, rbpArticle, rbpCategory });
            ribbonControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { repositoryItemButtonEdit1, repositoryItemComboBox1, repositoryItemComboBox2, repositoryItemComboBox3, repositoryItemPictureEdit1, repositoryItemImageEdit1, repositoryItemPictureEdit2, repositoryItemTextEdit1 });
            ribbonControl1.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.Office2013;
            ribbonControl1.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            ribbonControl1.ShowToolbarCustomizeItem = false;
            ribbonControl1.Toolbar.ShowCustomizeItem = false;
            ribbonControl1.SelectedPageChanged += ribbonControl1_SelectedPageChanged;
            ribbonControl1.Click += OnUserAction;
            ribbonControl1.MouseClick += OnUserMouseAction;
            ribbonControl1.MouseDoubleClick += OnUserMouseAction;
            // 
            // applicationMenu1
            // 
            applicationMenu1.Name = "applicationMenu1";
            applicationMenu1.Ribbon = ribbonControl1;
            // 
            // bbiDeleteShop
            // 
            resources.ApplyResources(bbiDeleteShop, "bbiDeleteShop");
            bbiDeleteShop.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiDeleteShop.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiDeleteShop.Glyph")));
            bbiDeleteShop.Id = 4;
            bbiDeleteShop.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiDeleteShop.LargeGlyph")));
            bbiDeleteShop.Name = "bbiDeleteShop";
            bbiDeleteShop.ItemClick += bbiDeleteShop_ItemClick;
            // 
            // bsiArticleCurrentPortalcategory
            // 
            resources.ApplyResources(bsiArticleCurrentPortalcategory, "bsiArticleCurrentPortalcategory");
            bsiArticleCurrentPortalcategory.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bsiArticleCurrentPortalcategory.Id = 13;
            bsiArticleCurrentPortalcategory.Name = "bsiArticleCurrentPortalcategory";
            bsiArticleCurrentPortalcategory.TextAlignment = System.Drawing.StringAlignment.Near;
            bsiArticleCurrentPortalcategory.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // bbiSetArticlePortalcategory
            // 
            resources.ApplyResources(bbiSetArticlePortalcategory, "bbiSetArticlePortalcategory");
            bbiSetArticlePortalcategory.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiSetArticlePortalcategory.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiSetArticlePortalcategory.Glyph")));
            bbiSetArticlePortalcategory.Id = 14;
            bbiSetArticlePortalcategory.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiSetArticlePortalcategory.LargeGlyph")));
            bbiSetArticlePortalcategory.Name = "bbiSetArticlePortalcategory";
            bbiSetArticlePortalcategory.ItemClick += bbiSetArticlePortalcategory_ItemClick;
            // 
            // bsiCurrentShop
            // 
            resources.ApplyResources(bsiCurrentShop, "bsiCurrentShop");
            bsiCurrentShop.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bsiCurrentShop.Id = 35;
            bsiCurrentShop.Name = "bsiCurrentShop";
            bsiCurrentShop.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // bsiCurrentCategory
            // 
            resources.ApplyResources(bsiCurrentCategory, "bsiCurrentCategory");
            bsiCurrentCategory.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bsiCurrentCategory.Id = 36;
            bsiCurrentCategory.Name = "bsiCurrentCategory";
            bsiCurrentCategory.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // bsiCategoryCurrentPortalcategory
            // 
            resources.ApplyResources(bsiCategoryCurrentPortalcategory, "bsiCategoryCurrentPortalcategory");
            bsiCategoryCurrentPortalcategory.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bsiCategoryCurrentPortalcategory.Id = 37;
            bsiCategoryCurrentPortalcategory.Name = "bsiCategoryCurrentPortalcategory";
            bsiCategoryCurrentPortalcategory.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // bbiSetCategoryPortalcategory
            // 
            resources.ApplyResources(bbiSetCategoryPortalcategory, "bbiSetCategoryPortalcategory");
            bbiSetCategoryPortalcategory.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiSetCategoryPortalcategory.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiSetCategoryPortalcategory.Glyph")));
            bbiSetCategoryPortalcategory.Id = 38;
            bbiSetCategoryPortalcategory.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiSetCategoryPortalcategory.LargeGlyph")));
            bbiSetCategoryPortalcategory.Name = "bbiSetCategoryPortalcategory";
            bbiSetCategoryPortalcategory.ItemClick += bbiSetCategoryPortalcategory_ItemClick;
            // 
            // bciArticleActive
            // 
            resources.ApplyResources(bciArticleActive, "bciArticleActive");
            bciArticleActive.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bciArticleActive.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeText;
            bciArticleActive.Id = 41;
            bciArticleActive.Name = "bciArticleActive";
            bciArticleActive.CheckedChanged += bciArticleActive_CheckedChanged;
            // 
            // bciArticleInactive
            // 
            resources.ApplyResources(bciArticleInactive, "bciArticleInactive");
            bciArticleInactive.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bciArticleInactive.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeText;
            bciArticleInactive.Id = 47;
            bciArticleInactive.Name = "bciArticleInactive";
            bciArticleInactive.CheckedChanged += bciArticleInactive_CheckedChanged;
            // 
            // bbiArticleDetails
            // 
            resources.ApplyResources(bbiArticleDetails, "bbiArticleDetails");
            bbiArticleDetails.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiArticleDetails.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiArticleDetails.Glyph")));
            bbiArticleDetails.Id = 49;
            bbiArticleDetails.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiArticleDetails.LargeGlyph")));
            bbiArticleDetails.Name = "bbiArticleDetails";
            bbiArticleDetails.ItemClick += bbiArticleDetails_ItemClick;
            // 
            // bbiVersandKlassenMapping
            // 
            resources.ApplyResources(bbiVersandKlassenMapping, "bbiVersandKlassenMapping");
            bbiVersandKlassenMapping.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiVersandKlassenMapping.Enabled = false;
            bbiVersandKlassenMapping.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiVersandKlassenMapping.Glyph")));
            bbiVersandKlassenMapping.Id = 52;
            bbiVersandKlassenMapping.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiVersandKlassenMapping.LargeGlyph")));
            bbiVersandKlassenMapping.Name = "bbiVersandKlassenMapping";
            bbiVersandKlassenMapping.ItemClick += bbiVersandKlassenMapping_ItemClick;
            // 
            // bbiKontakt
            // 
            resources.ApplyResources(bbiKontakt, "bbiKontakt");
            bbiKontakt.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiKontakt.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiKontakt.Glyph")));
            bbiKontakt.Id = 53;
            bbiKontakt.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiKontakt.LargeGlyph")));
            bbiKontakt.Name = "bbiKontakt";
            bbiKontakt.ItemClick += bbiHelp_ItemClick;
            // 
            // bbiAbout
            // 
            resources.ApplyResources(bbiAbout, "bbiAbout");
            bbiAbout.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiAbout.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiAbout.Glyph")));
            bbiAbout.Id = 54;
            bbiAbout.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiAbout.LargeGlyph")));
            bbiAbout.Name = "bbiAbout";
            bbiAbout.ItemClick += bbiAbout_ItemClick;
            // 
            // bbiLog
            // 
            resources.ApplyResources(bbiLog, "bbiLog");
            bbiLog.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiLog.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiLog.Glyph")));
            bbiLog.Id = 55;
            bbiLog.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiLog.LargeGlyph")));
            bbiLog.Name = "bbiLog";
            bbiLog.ItemClick += bbiLog_ItemClick;
            // 
            // bbiSettings
            // 
            resources.ApplyResources(bbiSettings, "bbiSettings");
            bbiSettings.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiSettings.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiSettings.Glyph")));
            bbiSettings.Id = 57;
            bbiSettings.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiSettings.LargeGlyph")));
            bbiSettings.Name = "bbiSettings";
            bbiSettings.ItemClick += bbiSettings_ItemClick;
            // 
            // bbiArticleFilter
            // 
            resources.ApplyResources(bbiArticleFilter, "bbiArticleFilter");
            bbiArticleFilter.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiArticleFilter.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiArticleFilter.Glyph")));
            bbiArticleFilter.Id = 59;
            bbiArticleFilter.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiArticleFilter.LargeGlyph")));
            bbiArticleFilter.Name = "bbiArticleFilter";
            bbiArticleFilter.ItemClick += bbiArticleFilter_ItemClick;
            // 
            // bbiKundecenter
            // 
            resources.ApplyResources(bbiKundecenter, "bbiKundecenter");
            bbiKundecenter.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiKundecenter.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiKundecenter.Glyph")));
            bbiKundecenter.Id = 66;
            bbiKundecenter.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiKundecenter.LargeGlyph")));
            bbiKundecenter.Name = "bbiKundecenter";
            bbiKundecenter.ItemClick += bbiKundecenter_ItemClick;
            // 
            // bbiLizenz
            // 
            resources.ApplyResources(bbiLizenz, "bbiLizenz");
            bbiLizenz.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiLizenz.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiLizenz.Glyph")));
            bbiLizenz.Id = 67;
            bbiLizenz.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiLizenz.LargeGlyph")));
            bbiLizenz.Name = "bbiLizenz";
            bbiLizenz.ItemClick += bbiLizenz_ItemClick;
            // 
            // bbiShopWawiAccess
            // 
            resources.ApplyResources(bbiShopWawiAccess, "bbiShopWawiAccess");
            bbiShopWawiAccess.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiShopWawiAccess.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiShopWawiAccess.Glyph")));
            bbiShopWawiAccess.Id = 69;
            bbiShopWawiAccess.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiShopWawiAccess.LargeGlyph")));
            bbiShopWawiAccess.Name = "bbiShopWawiAccess";
            bbiShopWawiAccess.ItemClick += bbiShopWawiAccess_ItemClick;
            // 
            // bbiShopSettings
            // 
            resources.ApplyResources(bbiShopSettings, "bbiShopSettings");
            bbiShopSettings.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiShopSettings.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiShopSettings.Glyph")));
            bbiShopSettings.Id = 70;
            bbiShopSettings.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiShopSettings.LargeGlyph")));
            bbiShopSettings.Name = "bbiShopSettings";
            bbiShopSettings.ItemClick += bbiShopSettings_ItemClick;
            // 
            // bbiShopAdvancedSettings
            // 
            resources.ApplyResources(bbiShopAdvancedSettings, "bbiShopAdvancedSettings");
            bbiShopAdvancedSettings.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiShopAdvancedSettings.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiShopAdvancedSettings.Glyph")));
            bbiShopAdvancedSettings.Id = 71;
            bbiShopAdvancedSettings.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiShopAdvancedSettings.LargeGlyph")));
            bbiShopAdvancedSettings.Name = "bbiShopAdvancedSettings";
            bbiShopAdvancedSettings.ItemClick += bbiShopAdvancedSettings_ItemClick;
            // 
            // bbiNewMarketplace
            // 
            resources.ApplyResources(bbiNewMarketplace, "bbiNewMarketplace");
            bbiNewMarketplace.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiNewMarketplace.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiNewMarketplace.Glyph")));
            bbiNewMarketplace.Id = 69;
            bbiNewMarketplace.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiNewMarketplace.LargeGlyph")));
            bbiNewMarketplace.Name = "bbiNewMarketplace";
            bbiNewMarketplace.ItemClick += bbiNewMarketplaceBtn_ItemClick;
            // 
            // bbiCurrentMarketplacePicture
            // 
            resources.ApplyResources(bbiCurrentMarketplacePicture, "bbiCurrentMarketplacePicture");
            bbiCurrentMarketplacePicture.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiCurrentMarketplacePicture.Enabled = false;
            bbiCurrentMarketplacePicture.Id = 77;
            bbiCurrentMarketplacePicture.Name = "bbiCurrentMarketplacePicture";
            bbiCurrentMarketplacePicture.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            // 
            // bbiShopMarketAccess
            // 
            resources.ApplyResources(bbiShopMarketAccess, "bbiShopMarketAccess");
            bbiShopMarketAccess.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiShopMarketAccess.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiShopMarketAccess.Glyph")));
            bbiShopMarketAccess.Id = 78;
            bbiShopMarketAccess.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiShopMarketAccess.LargeGlyph")));
            bbiShopMarketAccess.Name = "bbiShopMarketAccess";
            bbiShopMarketAccess.ItemClick += bbiShopMarketAccess_ItemClick;
            // 
            // bbiShopOrders
            // 
            resources.ApplyResources(bbiShopOrders, "bbiShopOrders");
            bbiShopOrders.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiShopOrders.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiShopOrders.Glyph")));
            bbiShopOrders.Id = 79;
            bbiShopOrders.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiShopOrders.LargeGlyph")));
            bbiShopOrders.Name = "bbiShopOrders";
            bbiShopOrders.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            bbiShopOrders.ItemClick += bbiShopOrders_ItemClick;
            // 
            // bbiRSSFeed
            // 
            resources.ApplyResources(bbiRSSFeed, "bbiRSSFeed");
            bbiRSSFeed.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiRSSFeed.Glyph = Properties.Resources.draderel;
            bbiRSSFeed.Id = 81;
            bbiRSSFeed.LargeGlyph = Properties.Resources.draderel;
            bbiRSSFeed.Name = "bbiRSSFeed";
            bbiRSSFeed.ItemClick += bbiRSSFeed_ItemClick;
            // 
            // bbiPriceAdaption
            // 
            resources.ApplyResources(bbiPriceAdaption, "bbiPriceAdaption");
            bbiPriceAdaption.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiPriceAdaption.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiPriceAdaption.Glyph")));
            bbiPriceAdaption.Id = 82;
            bbiPriceAdaption.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiPriceAdaption.LargeGlyph")));
            bbiPriceAdaption.Name = "bbiPriceAdaption";
            bbiPriceAdaption.ItemClick += bbiPriceAdaption_ItemClick;
            // 
            // bbiTemplates
            // 
            resources.ApplyResources(bbiTemplates, "bbiTemplates");
            bbiTemplates.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiTemplates.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiTemplates.Glyph")));
            bbiTemplates.Id = 83;
            bbiTemplates.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiTemplates.LargeGlyph")));
            bbiTemplates.Name = "bbiTemplates";
            bbiTemplates.ItemClick += bbiTemplates_ItemClick;
            // 
            // bbiShopCategoryMapping
            // 
            resources.ApplyResources(bbiShopCategoryMapping, "bbiShopCategoryMapping");
            bbiShopCategoryMapping.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiShopCategoryMapping.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiShopCategoryMapping.Glyph")));
            bbiShopCategoryMapping.Id = 85;
            bbiShopCategoryMapping.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiShopCategoryMapping.LargeGlyph")));
            bbiShopCategoryMapping.Name = "bbiShopCategoryMapping";
            bbiShopCategoryMapping.ItemClick += bbiShopCategoryMapping_ItemClick;
            // 
            // bbiLieferzeiten
            // 
            resources.ApplyResources(bbiLieferzeiten, "bbiLieferzeiten");
            bbiLieferzeiten.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiLieferzeiten.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiLieferzeiten.Glyph")));
            bbiLieferzeiten.Id = 86;
            bbiLieferzeiten.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiLieferzeiten.LargeGlyph")));
            bbiLieferzeiten.Name = "bbiLieferzeiten";
            bbiLieferzeiten.ItemClick += bbiLieferzeiten_ItemClick;
            // 
            // bbiVersandkosten
            // 
            resources.ApplyResources(bbiVersandkosten, "bbiVersandkosten");
            bbiVersandkosten.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiVersandkosten.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiVersandkosten.Glyph")));
            bbiVersandkosten.Id = 87;
            bbiVersandkosten.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiVersandkosten.LargeGlyph")));
            bbiVersandkosten.Name = "bbiVersandkosten";
            bbiVersandkosten.ItemClick += bbiVersandkosten_ItemClick;
            // 
            // bbiZahlungsarten
            // 
            resources.ApplyResources(bbiZahlungsarten, "bbiZahlungsarten");
            bbiZahlungsarten.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiZahlungsarten.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiZahlungsarten.Glyph")));
            bbiZahlungsarten.Id = 88;
            bbiZahlungsarten.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiZahlungsarten.LargeGlyph")));
            bbiZahlungsarten.Name = "bbiZahlungsarten";
            bbiZahlungsarten.ItemClick += bbiZahlungsarten_ItemClick;
            // 
            // bbiDatenbank
            // 
            resources.ApplyResources(bbiDatenbank, "bbiDatenbank");
            bbiDatenbank.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiDatenbank.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiDatenbank.Glyph")));
            bbiDatenbank.Id = 89;
            bbiDatenbank.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiDatenbank.LargeGlyph")));
            bbiDatenbank.Name = "bbiDatenbank";
            bbiDatenbank.ItemClick += bbiDatenbank_ItemClick;
            // 
            // bbiBackup
            // 
            bbiBackup.Name = "bbiBackup";
            bbiBackup.ItemClick += bbiBackup_ItemClick;
            // 
            // bbiNewLogistican
            // 
            resources.ApplyResources(bbiNewLogistican, "bbiNewLogistican");
            bbiNewLogistican.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiNewLogistican.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiNewLogistican.Glyph")));
            bbiNewLogistican.Id = 92;
            bbiNewLogistican.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiNewLogistican.LargeGlyph")));
            bbiNewLogistican.Name = "bbiNewLogistican";
            bbiNewLogistican.ItemClick += bbiNewLogisticanBtn_ItemClick;
            // 
            // bbiFeedbackManager
            // 
            resources.ApplyResources(bbiFeedbackManager, "bbiFeedbackManager");
            bbiFeedbackManager.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiFeedbackManager.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiFeedbackManager.Glyph")));
            bbiFeedbackManager.Id = 92;
            bbiFeedbackManager.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiFeedbackManager.LargeGlyph")));
            bbiFeedbackManager.Name = "bbiFeedbackManager";
            bbiFeedbackManager.ItemClick += bbiFeedbackManager_ItemClick;
            // 
            // bbiMeinPaketMapping
            // 
            resources.ApplyResources(bbiMeinPaketMapping, "bbiMeinPaketMapping");
            bbiMeinPaketMapping.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiMeinPaketMapping.Enabled = false;
            bbiMeinPaketMapping.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiMeinPaketMapping.Glyph")));
            bbiMeinPaketMapping.Id = 93;
            bbiMeinPaketMapping.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiMeinPaketMapping.LargeGlyph")));
            bbiMeinPaketMapping.Name = "bbiMeinPaketMapping";
            bbiMeinPaketMapping.ItemClick += bbiMeinPaketMapping_ItemClick;
            // 
            // bbiHitmeisterAttributMapping
            // 
            resources.ApplyResources(bbiHitmeisterAttributMapping, "bbiHitmeisterAttributMapping");
            bbiHitmeisterAttributMapping.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiHitmeisterAttributMapping.Enabled = false;
            bbiHitmeisterAttributMapping.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiHitmeisterAttributMapping.Glyph")));
            bbiHitmeisterAttributMapping.Id = 93;
            bbiHitmeisterAttributMapping.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiHitmeisterAttributMapping.LargeGlyph")));
            bbiHitmeisterAttributMapping.Name = "bbiHitmeisterAttributMapping";
            bbiHitmeisterAttributMapping.ItemClick += bbiHitmeisterAttributMapping_ItemClick;
            // 
            // bbiPurgeShop
            // 
            resources.ApplyResources(bbiPurgeShop, "bbiPurgeShop");
            bbiPurgeShop.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiPurgeShop.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiPurgeShop.Glyph")));
            bbiPurgeShop.Id = 94;
            bbiPurgeShop.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiPurgeShop.LargeGlyph")));
            bbiPurgeShop.Name = "bbiPurgeShop";
            bbiPurgeShop.ItemClick += bbiPurgeShop_ItemClick;
            // 
            // bbiUpdateAllArticle
            // 
            resources.ApplyResources(bbiUpdateAllArticle, "bbiUpdateAllArticle");
            bbiUpdateAllArticle.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiUpdateAllArticle.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiUpdateAllArticle.Glyph")));
            bbiUpdateAllArticle.Id = 95;
            bbiUpdateAllArticle.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiUpdateAllArticle.LargeGlyph")));
            bbiUpdateAllArticle.Name = "bbiUpdateAllArticle";
            bbiUpdateAllArticle.ItemClick += bbiUpdateAllArticle_ItemClick;
            // 
            // bbiExpandAllCategories
            // 
            resources.ApplyResources(bbiExpandAllCategories, "bbiExpandAllCategories");
            bbiExpandAllCategories.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiExpandAllCategories.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiExpandAllCategories.Glyph")));
            bbiExpandAllCategories.Id = 96;
            bbiExpandAllCategories.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiExpandAllCategories.LargeGlyph")));
            bbiExpandAllCategories.Name = "bbiExpandAllCategories";
            bbiExpandAllCategories.ItemClick += bbiExpandAllCategories_ItemClick;
            // 
            // bbiImplodeAllCategories
            // 
            resources.ApplyResources(bbiImplodeAllCategories, "bbiImplodeAllCategories");
            bbiImplodeAllCategories.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiImplodeAllCategories.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiImplodeAllCategories.Glyph")));
            bbiImplodeAllCategories.GlyphDisabled = ((System.Drawing.Image)(resources.GetObject("bbiImplodeAllCategories.GlyphDisabled")));
            bbiImplodeAllCategories.Id = 97;
            bbiImplodeAllCategories.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiImplodeAllCategories.LargeGlyph")));
            bbiImplodeAllCategories.Name = "bbiImplodeAllCategories";
            bbiImplodeAllCategories.ItemClick += bbiImplodeAllCategories_ItemClick;
            // 
            // beiSearchCategory
            // 
            beiSearchCategory.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            beiSearchCategory.Edit = repositoryItemTextEdit1;
            beiSearchCategory.Glyph = ((System.Drawing.Image)(resources.GetObject("beiSearchCategory.Glyph")));
            beiSearchCategory.Id = 98;
            beiSearchCategory.Name = "beiSearchCategory";
            resources.ApplyResources(beiSearchCategory, "beiSearchCategory");
            beiSearchCategory.EditValueChanged += beiSearchCategory_EditValueChanged;
            // 
            // repositoryItemTextEdit1
            // 
            resources.ApplyResources(repositoryItemTextEdit1, "repositoryItemTextEdit1");
            repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // bbiZahlungsziel
            // 
            resources.ApplyResources(bbiZahlungsziel, "bbiZahlungsziel");
            bbiZahlungsziel.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiZahlungsziel.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiZahlungsziel.Glyph")));
            bbiZahlungsziel.Id = 99;
            bbiZahlungsziel.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiZahlungsziel.LargeGlyph")));
            bbiZahlungsziel.Name = "bbiZahlungsziel";
            bbiZahlungsziel.ItemClick += bbiZahlungsziel_ItemClick;
            // 
            // bbiProduktdatenUpload
            // 
            resources.ApplyResources(bbiProduktdatenUpload, "bbiProduktdatenUpload");
            bbiProduktdatenUpload.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiProduktdatenUpload.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiProduktdatenUpload.Glyph")));
            bbiProduktdatenUpload.Id = 100;
            bbiProduktdatenUpload.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiProduktdatenUpload.LargeGlyph")));
            bbiProduktdatenUpload.Name = "bbiProduktdatenUpload";
            bbiProduktdatenUpload.ItemClick += bbiProduktdatenUpload_ItemClick;
            // 
            // bbiReloadCategories
            // 
            resources.ApplyResources(bbiReloadCategories, "bbiReloadCategories");
            bbiReloadCategories.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiReloadCategories.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiReloadCategories.Glyph")));
            bbiReloadCategories.GlyphDisabled = ((System.Drawing.Image)(resources.GetObject("bbiReloadCategories.GlyphDisabled")));
            bbiReloadCategories.Id = 101;
            bbiReloadCategories.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiReloadCategories.LargeGlyph")));
            bbiReloadCategories.Name = "bbiReloadCategories";
            bbiReloadCategories.ItemClick += bbiReloadCategories_ItemClick;
            // 
            // bbiResetShop
            // 
            resources.ApplyResources(bbiResetShop, "bbiResetShop");
            bbiResetShop.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiResetShop.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiResetShop.Glyph")));
            bbiResetShop.GlyphDisabled = ((System.Drawing.Image)(resources.GetObject("bbiResetShop.GlyphDisabled")));
            bbiResetShop.Id = 102;
            bbiResetShop.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiResetShop.LargeGlyph")));
            bbiResetShop.Name = "bbiResetShop";
            bbiResetShop.ItemClick += bbiResetShop_ItemClick;
            // 
            // bsiRootCategory
            // 
            resources.ApplyResources(bsiRootCategory, "bsiRootCategory");
            bsiRootCategory.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bsiRootCategory.Id = 104;
            bsiRootCategory.Name = "bsiRootCategory";
            bsiRootCategory.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // bbiUpdaten
            // 
            resources.ApplyResources(bbiUpdaten, "bbiUpdaten");
            bbiUpdaten.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiUpdaten.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiUpdaten.Glyph")));
            bbiUpdaten.GlyphDisabled = ((System.Drawing.Image)(resources.GetObject("bbiUpdaten.GlyphDisabled")));
            bbiUpdaten.Id = 105;
            bbiUpdaten.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiUpdaten.LargeGlyph")));
            bbiUpdaten.Name = "bbiUpdaten";
            bbiUpdaten.ItemClick += bbiUpdaten_ItemClick;
            // 
            // ribbonPageCategory1
            // 
            ribbonPageCategory1.Name = "ribbonPageCategory1";
            resources.ApplyResources(ribbonPageCategory1, "ribbonPageCategory1");
            // 
            // ribbonPageCategory2
            // 
            ribbonPageCategory2.Name = "ribbonPageCategory2";
            resources.ApplyResources(ribbonPageCategory2, "ribbonPageCategory2");
            // 
            // rbpDashboard
            // 
            rbpDashboard.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] { rbgGenerall, rpgDashboardHelp, rpgDashboardKundencenter, rpgDashboardSettings, rpgNewMarketplace });
            rbpDashboard.Name = "rbpDashboard";
            resources.ApplyResources(rbpDashboard, "rbpDashboard");
            // 
            // rbgGenerall
            // 
            rbgGenerall.ItemLinks.Add(bbiRSSFeed);
            rbgGenerall.Name = "rbgGenerall";
            rbgGenerall.ShowCaptionButton = false;
            resources.ApplyResources(rbgGenerall, "rbgGenerall");
            // 
            // rpgDashboardHelp
            // 
            rpgDashboardHelp.ItemLinks.Add(bbiLog);
            rpgDashboardHelp.ItemLinks.Add(bbiAbout);
            rpgDashboardHelp.Name = "rpgDashboardHelp";
            rpgDashboardHelp.ShowCaptionButton = false;
            resources.ApplyResources(rpgDashboardHelp, "rpgDashboardHelp");
            // 
            // rpgDashboardKundencenter
            // 
            rpgDashboardKundencenter.ItemLinks.Add(bbiLizenz);
            rpgDashboardKundencenter.ItemLinks.Add(bbiKundecenter);
            rpgDashboardKundencenter.ItemLinks.Add(bbiTeamviewer);
            rpgDashboardKundencenter.ItemLinks.Add(bbiKontakt);
            rpgDashboardKundencenter.ItemLinks.Add(bbiDatenbank);
            rpgDashboardKundencenter.ItemLinks.Add(bbiBackup);
            rpgDashboardKundencenter.ItemLinks.Add(bbiUpdaten);
            rpgDashboardKundencenter.Name = "rpgDashboardKundencenter";
            rpgDashboardKundencenter.ShowCaptionButton = false;
            resources.ApplyResources(rpgDashboardKundencenter, "rpgDashboardKundencenter");
            // 
            // bbiTeamviewer
            // 
            resources.ApplyResources(bbiTeamviewer, "bbiTeamviewer");
            bbiTeamviewer.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bbiTeamviewer.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiTeamviewer.Glyph")));
            bbiTeamviewer.Id = 89;
            bbiTeamviewer.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiTeamviewer.LargeGlyph")));
            bbiTeamviewer.Name = "bbiTeamviewer";
            bbiTeamviewer.ItemClick += bbiTeamviewer_ItemClick;
            // 
            // rpgDashboardSettings
            // 
            rpgDashboardSettings.ItemLinks.Add(bbiSettings);
            rpgDashboardSettings.ItemLinks.Add(bbiLieferzeiten);
            rpgDashboardSettings.Name = "rpgDashboardSettings";
            rpgDashboardSettings.ShowCaptionButton = false;
            resources.ApplyResources(rpgDashboardSettings, "rpgDashboardSettings");
            // 
            // rpgNewMarketplace
            // 
            rpgNewMarketplace.ItemLinks.Add(bbiNewMarketplace);
            rpgNewMarketplace.ItemLinks.Add(bbiNewLogistican);
            rpgNewMarketplace.Name = "rpgNewMarketplace";
            rpgNewMarketplace.ShowCaptionButton = false;
            resources.ApplyResources(rpgNewMarketplace, "rpgNewMarketplace");
            // 
            // rbpShop
            // 
            rbpShop.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] { rpg });
            rbpShop.Name = "rbpShop";
            resources.ApplyResources(rbpShop, "rbpShop");
            // 
            // rpg
            // 
            rpg.ItemLinks.Add(bbiShopOrders);
            rpg.ItemLinks.Add(bbiShopMarketAccess);
            rpg.ItemLinks.Add(bbiShopWawiAccess);
            rpg.ItemLinks.Add(bbiShopSettings);
            rpg.ItemLinks.Add(bbiShopAdvancedSettings);
            rpg.ItemLinks.Add(bbiVersandkosten);
            rpg.ItemLinks.Add(bbiVersandKlassenMapping);
            rpg.ItemLinks.Add(bbiZahlungsarten);
            rpg.ItemLinks.Add(bbiZahlungsziel);
            rpg.ItemLinks.Add(bbiMeinPaketMapping);
            rpg.ItemLinks.Add(bbiHitmeisterAttributMapping);
            rpg.ItemLinks.Add(bbiFeedbackManager);
            rpg.ItemLinks.Add(bbiPurgeShop);
            rpg.ItemLinks.Add(bbiResetShop);
            rpg.ItemLinks.Add(bbiDeleteShop);
            rpg.Name = "rpg";
            rpg.ShowCaptionButton = false;
            resources.ApplyResources(rpg, "rpg");
            // 
            // rbpArticle
            // 
            rbpArticle.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] { rpgDetails, rpgArticlePortalcategory, rpgArticleFilter, rpgArticlePriceAdaption, rpgTemplates, rpgUpdate, rpgProduktdaten });
            rbpArticle.Name = "rbpArticle";
            resources.ApplyResources(rbpArticle, "rbpArticle");
            // 
            // rpgDetails
            // 
            rpgDetails.ItemLinks.Add(bciArticleActive);
            rpgDetails.ItemLinks.Add(bciArticleInactive);
            rpgDetails.ItemLinks.Add(bbiArticleDetails);
            rpgDetails.Name = "rpgDetails";
            rpgDetails.ShowCaptionButton = false;
            // 
            // rpgArticlePortalcategory
            // 
            rpgArticlePortalcategory.ItemLinks.Add(bbiSetArticlePortalcategory);
            rpgArticlePortalcategory.Name = "rpgArticlePortalcategory";
            rpgArticlePortalcategory.ShowCaptionButton = false;
            resources.ApplyResources(rpgArticlePortalcategory, "rpgArticlePortalcategory");
            // 
            // rpgArticleFilter
            // 
            rpgArticleFilter.ItemLinks.Add(bbiArticleFilter);
            rpgArticleFilter.Name = "rpgArticleFilter";
            rpgArticleFilter.ShowCaptionButton = false;
            resources.ApplyResources(rpgArticleFilter, "rpgArticleFilter");
            // 
            // rpgArticlePriceAdaption
            // 
            rpgArticlePriceAdaption.ItemLinks.Add(bbiPriceAdaption);
            rpgArticlePriceAdaption.Name = "rpgArticlePriceAdaption";
            rpgArticlePriceAdaption.ShowCaptionButton = false;
            resources.ApplyResources(rpgArticlePriceAdaption, "rpgArticlePriceAdaption");
            // 
            // rpgTemplates
            // 
            rpgTemplates.ItemLinks.Add(bbiTemplates);
            rpgTemplates.Name = "rpgTemplates";
            rpgTemplates.ShowCaptionButton = false;
            resources.ApplyResources(rpgTemplates, "rpgTemplates");
            // 
            // rpgUpdate
            // 
            rpgUpdate.ItemLinks.Add(bbiUpdateAllArticle);
            rpgUpdate.Name = "rpgUpdate";
            rpgUpdate.ShowCaptionButton = false;
            resources.ApplyResources(rpgUpdate, "rpgUpdate");
            // 
            // rpgProduktdaten
            // 
            rpgProduktdaten.ItemLinks.Add(bbiProduktdatenUpload);
            rpgProduktdaten.Name = "rpgProduktdaten";
            rpgProduktdaten.ShowCaptionButton = false;
            resources.ApplyResources(rpgProduktdaten, "rpgProduktdaten");
            // 
            // rbpCategory
            // 
            rbpCategory.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] { rpgCategoryPortalcategory, rpgCategoryShopcategory, rpgCategoryExpand, rpgCategoryImplode, rpgSearchCategory, rpgCategoryReload, rpgRootCategory });
            rbpCategory.Name = "rbpCategory";
            resources.ApplyResources(rbpCategory, "rbpCategory");
            // 
            // rpgCategoryPortalcategory
            // 
            rpgCategoryPortalcategory.ItemLinks.Add(bbiSetCategoryPortalcategory);
            rpgCategoryPortalcategory.Name = "rpgCategoryPortalcategory";
            rpgCategoryPortalcategory.ShowCaptionButton = false;
            resources.ApplyResources(rpgCategoryPortalcategory, "rpgCategoryPortalcategory");
            rpgCategoryPortalcategory.Visible = false;
            // 
            // rpgCategoryShopcategory
            // 
            rpgCategoryShopcategory.ItemLinks.Add(bbiShopCategoryMapping);
            rpgCategoryShopcategory.Name = "rpgCategoryShopcategory";
            rpgCategoryShopcategory.ShowCaptionButton = false;
            resources.ApplyResources(rpgCategoryShopcategory, "rpgCategoryShopcategory");
            rpgCategoryShopcategory.Visible = false;
            // 
            // rpgCategoryExpand
            // 
            rpgCategoryExpand.ItemLinks.Add(bbiExpandAllCategories);
            rpgCategoryExpand.Name = "rpgCategoryExpand";
            rpgCategoryExpand.ShowCaptionButton = false;
            resources.ApplyResources(rpgCategoryExpand, "rpgCategoryExpand");
            // 
            // rpgCategoryImplode
            // 
            rpgCategoryImplode.ItemLinks.Add(bbiImplodeAllCategories);
            rpgCategoryImplode.Name = "rpgCategoryImplode";
            rpgCategoryImplode.ShowCaptionButton = false;
            resources.ApplyResources(rpgCategoryImplode, "rpgCategoryImplode");
            // 
            // rpgSearchCategory
            // 
            rpgSearchCategory.ItemLinks.Add(beiSearchCategory);
            rpgSearchCategory.Name = "rpgSearchCategory";
            rpgSearchCategory.ShowCaptionButton = false;
            resources.ApplyResources(rpgSearchCategory, "rpgSearchCategory");
            // 
            // rpgCategoryReload
            // 
            rpgCategoryReload.ItemLinks.Add(bbiReloadCategories);
            rpgCategoryReload.Name = "rpgCategoryReload";
            rpgCategoryReload.ShowCaptionButton = false;
            resources.ApplyResources(rpgCategoryReload, "rpgCategoryReload");
            // 
            // rpgRootCategory
            // 
            rpgRootCategory.ItemLinks.Add(bsiRootCategory);
            rpgRootCategory.Name = "rpgRootCategory";
            // 
            // repositoryItemButtonEdit1
            // 
            resources.ApplyResources(repositoryItemButtonEdit1, "repositoryItemButtonEdit1");
            repositoryItemButtonEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            repositoryItemButtonEdit1.Name = "repositoryItemButtonEdit1";
            // 
            // repositoryItemComboBox1
            // 
            resources.ApplyResources(repositoryItemComboBox1, "repositoryItemComboBox1");
            repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("repositoryItemComboBox1.Buttons")) });
            repositoryItemComboBox1.Name = "repositoryItemComboBox1";
            // 
            // repositoryItemComboBox2
            // 
            resources.ApplyResources(repositoryItemComboBox2, "repositoryItemComboBox2");
            repositoryItemComboBox2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("repositoryItemComboBox2.Buttons")) });
            repositoryItemComboBox2.Name = "repositoryItemComboBox2";
            // 
            // repositoryItemComboBox3
            // 
            repositoryItemComboBox3.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("repositoryItemComboBox3.Buttons")) });
            repositoryItemComboBox3.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            repositoryItemComboBox3.Name = "repositoryItemComboBox3";
            repositoryItemComboBox3.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // repositoryItemPictureEdit1
            // 
            repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            // 
            // repositoryItemImageEdit1
            // 
            resources.ApplyResources(repositoryItemImageEdit1, "repositoryItemImageEdit1");
            repositoryItemImageEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("repositoryItemImageEdit1.Buttons")) });
            repositoryItemImageEdit1.Name = "repositoryItemImageEdit1";
            // 
            // repositoryItemPictureEdit2
            // 
            repositoryItemPictureEdit2.Name = "repositoryItemPictureEdit2";
            // 
            // ppmUnusedMarketList
            // 
            ppmUnusedMarketList.MinWidth = 100;
            ppmUnusedMarketList.Name = "ppmUnusedMarketList";
            ppmUnusedMarketList.Ribbon = ribbonControl1;
            // 
            // nbcMarketplaces
            // 
            nbcMarketplaces.ActiveGroup = null;
            nbcMarketplaces.BackColor = SystemColors.ButtonHighlight;
            resources.ApplyResources(nbcMarketplaces, "nbcMarketplaces");
            nbcMarketplaces.Name = "nbcMarketplaces";
            nbcMarketplaces.OptionsNavPane.ExpandedWidth = ((int)(resources.GetObject("resource.ExpandedWidth")));
            nbcMarketplaces.Click += OnUserAction;
            nbcMarketplaces.MouseClick += OnUserMouseAction;
            nbcMarketplaces.MouseDoubleClick += OnUserMouseAction;
            // 
            // gdcOrders
            // 
            gdcOrders.DataSource = bestellungBindingSource;
            resources.ApplyResources(gdcOrders, "gdcOrders");
            gdcOrders.MainView = gdvOrders;
            gdcOrders.MenuManager = ribbonControl1;
            gdcOrders.Name = "gdcOrders";
            gdcOrders.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gdvOrders });
            // 
            // gdvOrders
            // 
            gdvOrders.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { colStatus, colZahlungsart, colGesammtkosten, colBestelldatum, colKunde, colKundenbemerkung, colShopId });
            gdvOrders.GridControl = gdcOrders;
            gdvOrders.Name = "gdvOrders";
            gdvOrders.OptionsCustomization.AllowGroup = false;
            gdvOrders.OptionsSelection.EnableAppearanceFocusedCell = false;
            gdvOrders.OptionsView.ShowDetailButtons = false;
            gdvOrders.OptionsView.ShowGroupPanel = false;
            gdvOrders.OptionsView.ShowIndicator = false;
            gdvOrders.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] { new DevExpress.XtraGrid.Columns.GridColumnSortInfo(colBestelldatum, DevExpress.Data.ColumnSortOrder.Descending) });
            // 
            // colStatus
            // 
            colStatus.FieldName = "GuiBestellStatus";
            colStatus.Name = "colStatus";
            colStatus.OptionsColumn.AllowEdit = false;
            colStatus.OptionsColumn.AllowFocus = false;
            resources.ApplyResources(colStatus, "colStatus");
            // 
            // colZahlungsart
            // 
            colZahlungsart.FieldName = "Zahlungsart";
            colZahlungsart.Name = "colZahlungsart";
            colZahlungsart.OptionsColumn.AllowEdit = false;
            colZahlungsart.OptionsColumn.AllowFocus = false;
            resources.ApplyResources(colZahlungsart, "colZahlungsart");
            // 
            // colGesammtkosten
            // 
            resources.ApplyResources(colGesammtkosten, "colGesammtkosten");
            colGesammtkosten.DisplayFormat.FormatString = "{0:n}";
            colGesammtkosten.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            colGesammtkosten.FieldName = "Gesammtkosten";
            colGesammtkosten.Name = "colGesammtkosten";
            colGesammtkosten.OptionsColumn.AllowEdit = false;
            colGesammtkosten.OptionsColumn.AllowFocus = false;
            // 
            // colBestelldatum
            // 
            colBestelldatum.FieldName = "Bestelldatum";
            colBestelldatum.Name = "colBestelldatum";
            colBestelldatum.OptionsColumn.AllowEdit = false;
            colBestelldatum.OptionsColumn.AllowFocus = false;
            resources.ApplyResources(colBestelldatum, "colBestelldatum");
            // 
            // colKunde
            // 
            resources.ApplyResources(colKunde, "colKunde");
            colKunde.FieldName = "Kunde.GuiName";
            colKunde.FieldNameSortGroup = "Kunde";
            colKunde.Name = "colKunde";
            colKunde.OptionsColumn.AllowEdit = false;
            colKunde.OptionsColumn.AllowFocus = false;
            // 
            // colKundenbemerkung
            // 
            colKundenbemerkung.FieldName = "Kundenbemerkung";
            colKundenbemerkung.Name = "colKundenbemerkung";
            colKundenbemerkung.OptionsColumn.AllowEdit = false;
            colKundenbemerkung.OptionsColumn.AllowFocus = false;
            resources.ApplyResources(colKundenbemerkung, "colKundenbemerkung");
            // 
            // colShopId
            // 
            resources.ApplyResources(colShopId, "colShopId");
            colShopId.FieldName = "ShopId";
            colShopId.Name = "colShopId";
            colShopId.OptionsColumn.AllowEdit = false;
            colShopId.OptionsColumn.AllowFocus = false;
            // 
            // pbArticleGrid
            // 
            resources.ApplyResources(pbArticleGrid, "pbArticleGrid");
            pbArticleGrid.MenuManager = ribbonControl1;
            pbArticleGrid.Name = "pbArticleGrid";
            pbArticleGrid.Properties.EndColor = Color.Orange;
            pbArticleGrid.Properties.ShowTitle = true;
            pbArticleGrid.Properties.StartColor = Color.Orange;
            pbArticleGrid.Properties.Step = 1;
            // 
            // gdcArticle
            // 
            resources.ApplyResources(gdcArticle, "gdcArticle");
            gdcArticle.DataSource = artikelBindingSource;
            gdcArticle.MainView = gdvArticles;
            gdcArticle.MenuManager = ribbonControl1;
            gdcArticle.Name = "gdcArticle";
            gdcArticle.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { repositoryItemCheckEdit1, repositoryItemCheckEdit2 });
            gdcArticle.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gdvArticles });
            gdcArticle.Click += OnUserAction;
            gdcArticle.MouseClick += OnUserMouseAction;
            gdcArticle.MouseDoubleClick += OnUserMouseAction;
            // 
            // artikelBindingSource
            // 
            artikelBindingSource.DataSource = typeof(Draderel.Common.Artikel);
            // 
            // gdvArticles
            // 
            gdvArticles.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { colAktiv, colArtikelNummer, colName, colHersteller, colPreis, colLagerbestand, colPortalName });
            gdvArticles.GridControl = gdcArticle;
            gdvArticles.Name = "gdvArticles";
            gdvArticles.OptionsCustomization.AllowGroup = false;
            gdvArticles.OptionsSelection.EnableAppearanceFocusedCell = false;
            gdvArticles.OptionsSelection.MultiSelect = true;
            gdvArticles.OptionsView.HeaderFilterButtonShowMode = DevExpress.XtraEditors.Controls.FilterButtonShowMode.SmartTag;
            gdvArticles.OptionsView.ShowDetailButtons = false;
            gdvArticles.OptionsView.ShowGroupPanel = false;
            gdvArticles.OptionsView.ShowIndicator = false;
            gdvArticles.RowCellClick += gdvArticles_RowCellClick;
            gdvArticles.CustomDrawCell += gdvArticles_CustomDrawCell;
            gdvArticles.RowStyle += gdvArticles_RowStyle;
            gdvArticles.CustomRowCellEdit += gdvArticles_CustomRowCellEdit;
            gdvArticles.DoubleClick += gdvArticles_DoubleClick;
            // 
            // colAktiv
            // 
            resources.ApplyResources(colAktiv, "colAktiv");
            colAktiv.FieldName = "Aktiv";
            colAktiv.MaxWidth = 40;
            colAktiv.Name = "colAktiv";
            colAktiv.OptionsColumn.AllowEdit = false;
            colAktiv.OptionsColumn.AllowFocus = false;
            // 
            // colArtikelNummer
            // 
            colArtikelNummer.FieldName = "ArtikelNummer";
            colArtikelNummer.MaxWidth = 100;
            colArtikelNummer.MinWidth = 100;
            colArtikelNummer.Name = "colArtikelNummer";
            colArtikelNummer.OptionsColumn.AllowEdit = false;
            colArtikelNummer.OptionsColumn.AllowFocus = false;
            resources.ApplyResources(colArtikelNummer, "colArtikelNummer");
            // 
            // colName
            // 
            colName.FieldName = "Name";
            colName.Name = "colName";
            colName.OptionsColumn.AllowEdit = false;
            colName.OptionsColumn.AllowFocus = false;
            resources.ApplyResources(colName, "colName");
            // 
            // colHersteller
            // 
            resources.ApplyResources(colHersteller, "colHersteller");
            colHersteller.FieldName = "Hersteller.Name";
            colHersteller.Name = "colHersteller";
            colHersteller.OptionsColumn.AllowEdit = false;
            colHersteller.OptionsColumn.AllowFocus = false;
            // 
            // colPreis
            // 
            colPreis.DisplayFormat.FormatString = "{0:n}";
            colPreis.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            colPreis.FieldName = "FinalPreis";
            colPreis.MaxWidth = 60;
            colPreis.MinWidth = 60;
            colPreis.Name = "colPreis";
            colPreis.OptionsColumn.AllowEdit = false;
            colPreis.OptionsColumn.AllowFocus = false;
            resources.ApplyResources(colPreis, "colPreis");
            // 
            // colLagerbestand
            // 
            colLagerbestand.FieldName = "Lagerbestand";
            colLagerbestand.MaxWidth = 80;
            colLagerbestand.MinWidth = 80;
            colLagerbestand.Name = "colLagerbestand";
            colLagerbestand.OptionsColumn.AllowEdit = false;
            colLagerbestand.OptionsColumn.AllowFocus = false;
            resources.ApplyResources(colLagerbestand, "colLagerbestand");
            // 
            // colPortalName
            // 
            colPortalName.FieldName = "PortalName";
            colPortalName.Name = "colPortalName";
            colPortalName.OptionsColumn.AllowEdit = false;
            colPortalName.OptionsColumn.AllowFocus = false;
            resources.ApplyResources(colPortalName, "colPortalName");
            // 
            // repositoryItemCheckEdit1
            // 
            resources.ApplyResources(repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
            repositoryItemCheckEdit1.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Style14;
            repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            repositoryItemCheckEdit1.PictureChecked = ((System.Drawing.Image)(resources.GetObject("repositoryItemCheckEdit1.PictureChecked")));
            repositoryItemCheckEdit1.PictureUnchecked = ((System.Drawing.Image)(resources.GetObject("repositoryItemCheckEdit1.PictureUnchecked")));
            // 
            // repositoryItemCheckEdit2
            // 
            resources.ApplyResources(repositoryItemCheckEdit2, "repositoryItemCheckEdit2");
            repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
            repositoryItemCheckEdit2.PictureChecked = ((System.Drawing.Image)(resources.GetObject("repositoryItemCheckEdit2.PictureChecked")));
            repositoryItemCheckEdit2.PictureUnchecked = ((System.Drawing.Image)(resources.GetObject("repositoryItemCheckEdit2.PictureUnchecked")));
            // 
            // webDashboardInfo
            // 
            webDashboardInfo.AllowNavigation = false;
            webDashboardInfo.AllowWebBrowserDrop = false;
            webDashboardInfo.IsWebBrowserContextMenuEnabled = false;
            resources.ApplyResources(webDashboardInfo, "webDashboardInfo");
            webDashboardInfo.Name = "webDashboardInfo";
            webDashboardInfo.ScriptErrorsSuppressed = true;
            webDashboardInfo.Url = new System.Uri("", System.UriKind.Relative);
            webDashboardInfo.WebBrowserShortcutsEnabled = false;
            // 
            // pnlMainLeft
            // 
            pnlMainLeft.BackColor = System.Drawing.Color.FromArgb(235, 236, 239);
            pnlMainLeft.Controls.Add(nbcMarketplaces);
            resources.ApplyResources(pnlMainLeft, "pnlMainLeft");
            pnlMainLeft.Name = "pnlMainLeft";
            // 
            // pnltMainContent
            // 
            pnltMainContent.BackColor = System.Drawing.Color.FromArgb(235, 236, 239);
            pnltMainContent.Controls.Add(pnlMainRight);
            pnltMainContent.Controls.Add(pnlMainLeft);
            resources.ApplyResources(pnltMainContent, "pnltMainContent");
            pnltMainContent.Name = "pnltMainContent";
            // 
            // pnlMainRight
            // 
            pnlMainRight.BackColor = System.Drawing.Color.FromArgb(235, 236, 239);
            pnlMainRight.Controls.Add(pnlCategories);
            pnlMainRight.Controls.Add(pnlArticle);
            pnlMainRight.Controls.Add(gdcOrders);
            pnlMainRight.Controls.Add(webDashboardInfo);
            resources.ApplyResources(pnlMainRight, "pnlMainRight");
            pnlMainRight.Name = "pnlMainRight";
            // 
            // pnlCategories
            // 
            pnlCategories.Controls.Add(pbCategoryTreeView);
            pnlCategories.Controls.Add(grbCategoryInfo);
            pnlCategories.Controls.Add(trvCategory);
            resources.ApplyResources(pnlCategories, "pnlCategories");
            pnlCategories.Name = "pnlCategories";
            // 
            // pbCategoryTreeView
            // 
            resources.ApplyResources(pbCategoryTreeView, "pbCategoryTreeView");
            pbCategoryTreeView.MenuManager = ribbonControl1;
            pbCategoryTreeView.Name = "pbCategoryTreeView";
            pbCategoryTreeView.Properties.EndColor = Color.Orange;
            pbCategoryTreeView.Properties.ShowTitle = true;
            pbCategoryTreeView.Properties.StartColor = Color.Orange;
            pbCategoryTreeView.Properties.Step = 1;
            pbCategoryTreeView.ShowProgressInTaskBar = true;
            // 
            // grbCategoryInfo
            // 
            resources.ApplyResources(grbCategoryInfo, "grbCategoryInfo");
            grbCategoryInfo.Controls.Add(btnUnmapShopCategory);
            grbCategoryInfo.Controls.Add(btnRemovePortalCategory);
            grbCategoryInfo.Controls.Add(lblCategoryMappingForCategory);
            grbCategoryInfo.Controls.Add(lblCategoryMapping);
            grbCategoryInfo.Controls.Add(btnMapShopCategory);
            grbCategoryInfo.Controls.Add(lblPortalCategoryForCategory);
            grbCategoryInfo.Controls.Add(lblPortalcategory);
            grbCategoryInfo.Controls.Add(btnAddPortalCategory);
            grbCategoryInfo.Controls.Add(lblRootCategory);
            grbCategoryInfo.Controls.Add(btnSetRootKat);
            grbCategoryInfo.Controls.Add(btnSetCategoryDefault);
            grbCategoryInfo.Controls.Add(btnSaveCategory);
            grbCategoryInfo.Controls.Add(btnCancelCategoryChanges);
            grbCategoryInfo.Controls.Add(txbCategoryName);
            grbCategoryInfo.Controls.Add(txbCategorySEOTitle);
            grbCategoryInfo.Controls.Add(cbxCategoryVisible);
            grbCategoryInfo.Controls.Add(cbxCategoryLayout);
            grbCategoryInfo.Controls.Add(cbxCategoryProductOrder);
            grbCategoryInfo.Controls.Add(rtbCategoryDescription);
            grbCategoryInfo.Name = "grbCategoryInfo";
            grbCategoryInfo.TabStop = false;
            // 
            // btnUnmapShopCategory
            // 
            resources.ApplyResources(btnUnmapShopCategory, "btnUnmapShopCategory");
            btnUnmapShopCategory.Name = "btnUnmapShopCategory";
            btnUnmapShopCategory.UseVisualStyleBackColor = true;
            btnUnmapShopCategory.Click += btnUnmapShopCategory_Click;
            // 
            // btnRemovePortalCategory
            // 
            resources.ApplyResources(btnRemovePortalCategory, "btnRemovePortalCategory");
            btnRemovePortalCategory.Name = "btnRemovePortalCategory";
            btnRemovePortalCategory.UseVisualStyleBackColor = true;
            btnRemovePortalCategory.Click += btnRemovePortalCategory_Click;
            // 
            // lblCategoryMappingForCategory
            // 
            resources.ApplyResources(lblCategoryMappingForCategory, "lblCategoryMappingForCategory");
            lblCategoryMappingForCategory.Name = "lblCategoryMappingForCategory";
            // 
            // lblCategoryMapping
            // 
            resources.ApplyResources(lblCategoryMapping, "lblCategoryMapping");
            lblCategoryMapping.Name = "lblCategoryMapping";
            // 
            // btnMapShopCategory
            // 
            resources.ApplyResources(btnMapShopCategory, "btnMapShopCategory");
            btnMapShopCategory.Name = "btnMapShopCategory";
            btnMapShopCategory.UseVisualStyleBackColor = true;
            btnMapShopCategory.Click += btnMapShopCategory_Click;
            // 
            // lblPortalCategoryForCategory
            // 
            resources.ApplyResources(lblPortalCategoryForCategory, "lblPortalCategoryForCategory");
            lblPortalCategoryForCategory.Name = "lblPortalCategoryForCategory";
            // 
            // lblPortalcategory
            // 
            resources.ApplyResources(lblPortalcategory, "lblPortalcategory");
            lblPortalcategory.Name = "lblPortalcategory";
            // 
            // btnAddPortalCategory
            // 
            resources.ApplyResources(btnAddPortalCategory, "btnAddPortalCategory");
            btnAddPortalCategory.Name = "btnAddPortalCategory";
            btnAddPortalCategory.UseVisualStyleBackColor = true;
            btnAddPortalCategory.Click += btnAddPortalCategory_Click;
            // 
            // lblRootCategory
            // 
            resources.ApplyResources(lblRootCategory, "lblRootCategory");
            lblRootCategory.Name = "lblRootCategory";
            // 
            // btnSetRootKat
            // 
            resources.ApplyResources(btnSetRootKat, "btnSetRootKat");
            btnSetRootKat.Name = "btnSetRootKat";
            btnSetRootKat.UseVisualStyleBackColor = true;
            btnSetRootKat.Click += btnSetRootKat_Click;
            // 
            // btnSetCategoryDefault
            // 
            resources.ApplyResources(btnSetCategoryDefault, "btnSetCategoryDefault");
            btnSetCategoryDefault.Name = "btnSetCategoryDefault";
            btnSetCategoryDefault.UseVisualStyleBackColor = true;
            // 
            // btnSaveCategory
            // 
            resources.ApplyResources(btnSaveCategory, "btnSaveCategory");
            btnSaveCategory.Name = "btnSaveCategory";
            btnSaveCategory.UseVisualStyleBackColor = true;
            btnSaveCategory.Click += btnSaveCategory_Click;
            // 
            // btnCancelCategoryChanges
            // 
            resources.ApplyResources(btnCancelCategoryChanges, "btnCancelCategoryChanges");
            btnCancelCategoryChanges.Name = "btnCancelCategoryChanges";
            btnCancelCategoryChanges.UseVisualStyleBackColor = true;
            // 
            // txbCategoryName
            // 
            resources.ApplyResources(txbCategoryName, "txbCategoryName");
            txbCategoryName.Name = "txbCategoryName";
            // 
            // txbCategorySEOTitle
            // 
            resources.ApplyResources(txbCategorySEOTitle, "txbCategorySEOTitle");
            txbCategorySEOTitle.Name = "txbCategorySEOTitle";
            // 
            // cbxCategoryVisible
            // 
            resources.ApplyResources(cbxCategoryVisible, "cbxCategoryVisible");
            cbxCategoryVisible.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxCategoryVisible.FormattingEnabled = true;
            cbxCategoryVisible.Name = "cbxCategoryVisible";
            // 
            // cbxCategoryLayout
            // 
            resources.ApplyResources(cbxCategoryLayout, "cbxCategoryLayout");
            cbxCategoryLayout.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxCategoryLayout.FormattingEnabled = true;
            cbxCategoryLayout.Name = "cbxCategoryLayout";
            // 
            // cbxCategoryProductOrder
            // 
            resources.ApplyResources(cbxCategoryProductOrder, "cbxCategoryProductOrder");
            cbxCategoryProductOrder.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxCategoryProductOrder.FormattingEnabled = true;
            cbxCategoryProductOrder.Name = "cbxCategoryProductOrder";
            // 
            // rtbCategoryDescription
            // 
            resources.ApplyResources(rtbCategoryDescription, "rtbCategoryDescription");
            rtbCategoryDescription.Name = "rtbCategoryDescription";
            // 
            // trvCategory
            // 
            resources.ApplyResources(trvCategory, "trvCategory");
            trvCategory.Name = "trvCategory";
            trvCategory.BeforeExpand += trvCategory_BeforeExpand;
            trvCategory.AfterSelect += trvCategory_AfterSelect;
            trvCategory.Click += OnUserAction;
            trvCategory.MouseClick += OnUserMouseAction;
            trvCategory.MouseDoubleClick += OnUserMouseAction;
            // 
            // pnlArticle
            // 
            pnlArticle.Controls.Add(btnErrorArticle);
            pnlArticle.Controls.Add(btnSearchAticle);
            pnlArticle.Controls.Add(btnAllArticle);
            pnlArticle.Controls.Add(btnLastArticle);
            pnlArticle.Controls.Add(btnNextArticle);
            pnlArticle.Controls.Add(txtArticleSearch);
            pnlArticle.Controls.Add(gdcArticle);
            pnlArticle.Controls.Add(pbArticleGrid);
            resources.ApplyResources(pnlArticle, "pnlArticle");
            pnlArticle.Name = "pnlArticle";
            // 
            // btnErrorArticle
            // 
            resources.ApplyResources(btnErrorArticle, "btnErrorArticle");
            btnErrorArticle.Name = "btnErrorArticle";
            btnErrorArticle.Click += btnErrorArticle_Click;
            // 
            // btnSearchAticle
            // 
            resources.ApplyResources(btnSearchAticle, "btnSearchAticle");
            btnSearchAticle.Name = "btnSearchAticle";
            btnSearchAticle.Click += btnSearchAticle_Click;
            // 
            // btnAllArticle
            // 
            resources.ApplyResources(btnAllArticle, "btnAllArticle");
            btnAllArticle.Name = "btnAllArticle";
            btnAllArticle.Click += btnAllArticle_Click;
            // 
            // btnLastArticle
            // 
            resources.ApplyResources(btnLastArticle, "btnLastArticle");
            btnLastArticle.Name = "btnLastArticle";
            btnLastArticle.Click += btnLastArticle_Click;
            // 
            // btnNextArticle
            // 
            resources.ApplyResources(btnNextArticle, "btnNextArticle");
            btnNextArticle.Name = "btnNextArticle";
            btnNextArticle.Click += btnNextArticle_Click;
            // 
            // txtArticleSearch
            // 
            resources.ApplyResources(txtArticleSearch, "txtArticleSearch");
            txtArticleSearch.MenuManager = ribbonControl1;
            txtArticleSearch.Name = "txtArticleSearch";
            txtArticleSearch.KeyDown += txeArtcleSearch_KeyDown;
            // 
            // defaultLookAndFeel
            // 
            defaultLookAndFeel.LookAndFeel.SkinName = "Office 2013";
            // 
            // FormMain
            // 
            AllowFormGlass = DevExpress.Utils.DefaultBoolean.False;
            Appearance.BackColor = (Color)resources.GetObject("FormMain.Appearance.BackColor");
            Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(pnltMainContent);
            Controls.Add(ribbonControl1);
            Name = "FormMain";
            Ribbon = ribbonControl1;
            FormClosed += FormMain_FormClosed;
            Load += FormMain_Load;
            Shown += FormMain_Shown;
            Click += OnUserAction;
            MouseClick += OnUserMouseAction;
            MouseDoubleClick += OnUserMouseAction;
            ((System.ComponentModel.ISupportInitialize)bestellungBindingSource).EndInit();
            ((System.ComponentModel.ISupportInitialize)ribbonControl1).EndInit();
            ((System.ComponentModel.ISupportInitialize)applicationMenu1).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemTextEdit1).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemButtonEdit1).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemComboBox1).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemComboBox2).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemComboBox3).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemPictureEdit1).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemImageEdit1).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemPictureEdit2).EndInit();
            ((System.ComponentModel.ISupportInitialize)ppmUnusedMarketList).EndInit();
            ((System.ComponentModel.ISupportInitialize)nbcMarketplaces).EndInit();
            ((System.ComponentModel.ISupportInitialize)gdcOrders).EndInit();
            ((System.ComponentModel.ISupportInitialize)gdvOrders).EndInit();
            ((System.ComponentModel.ISupportInitialize)pbArticleGrid.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)gdcArticle).EndInit();
            ((System.ComponentModel.ISupportInitialize)artikelBindingSource).EndInit();
            ((System.ComponentModel.ISupportInitialize)gdvArticles).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemCheckEdit1).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemCheckEdit2).EndInit();
            pnlMainLeft.ResumeLayout(false);
            pnltMainContent.ResumeLayout(false);
            pnlMainRight.ResumeLayout(false);
            pnlCategories.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)pbCategoryTreeView.Properties).EndInit();
            grbCategoryInfo.ResumeLayout(false);
            grbCategoryInfo.PerformLayout();
            pnlArticle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)txtArticleSearch.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
