/*
 * Adapts the main window to the shop the user has picked in CurrentShop: it shows or hides ribbon
 * pages and buttons by marketplace and supported features, fills the article grid and category
 * panel, and builds the navigation bar of markets and their shops. Feature checks come from
 * MarketplaceConnectors or SupportFeaturesFactory, and nearly every button gets its tooltip from
 * CreateToolTip, with the shop and marketplace names in the footer. UpdateArticleGrid,
 * UpdateCategoryTreeView and UpdateCategoryProgressBar are progress callbacks that can arrive off
 * the UI thread and re-enter themselves on it through Invoke. Most methods return early when no
 * shop is current, and failures are logged rather than rethrown.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using Draderel.Common;
using Draderel.Common.Enums;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Data;
using Draderel.Marketplace;
using Marketplaces = Draderel.Common.Interface.Marketplaces;

namespace Draderel
{
    public partial class FormMain : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Brings up the article panel for the current shop. It sets the progress bar, binds the
        /// grid, resets the article details and sets the tooltips on the article ribbon buttons.
        /// The body runs inside ExceptionUtils.DoCatched with the Warning log level, and it does
        /// nothing when no shop is selected.
        /// </summary>
        private void ShowArticelGrid()
        {
            if (CurrentShop == null)
                return;

            Common.Utils.ExceptionUtils.DoCatched(() =>
                {
                    var connector = MarketplaceConnectors.Create(CurrentShop.UnicornShop);
                    // The portal category ribbon group is shown only when the shop's connector
                    // reports the PortalCategoryForArticle feature.
                    rpgArticlePortalcategory.Visible = connector.Supports(Features.PortalCategoryForArticle);

                    try
                    {
                        // Failures while switching the bar to percent display are logged at
                        // verbose level only, so the grid is still filled.
                        pbArticleGrid.Properties.PercentView = true;
                        pbArticleGrid.Properties.ShowTitle = true;
                    }
                    catch (Exception inner)
                    {
                        Log.ReleaseVerbose(inner);
                    }
                    // The maximum is the shop's expected article total, and the value is the
                    // number loaded so far. With 250 of 1000 loaded, the percent view shows 25%.
                    // Convert.ToInt32 throws if a value does not fit an int, and that skips the
                    // rest of the body.
                    pbArticleGrid.Properties.Maximum = Convert.ToInt32(CurrentShop.ArtikelMax);
                    pbArticleGrid.EditValue = Convert.ToInt32(CurrentShop.Articles.Count);
                    // The grid filter comes from the shop, so each shop keeps its own filter when
                    // the user switches between shops.
                    gdvArticles.ActiveFilterString = CurrentShop.ArticelGridFilter;
                    // The grid is rebound only when it is not already showing this shop's list.
                    // The columns are then best-fitted, so an unchanged grid keeps its column
                    // widths. The source is set to null before the new list is assigned.
                    if (gdcArticle.DataSource != CurrentShop.Articles)
                    {
                        gdcArticle.DataSource = null;
                        gdcArticle.DataSource = CurrentShop.Articles;
                        gdvArticles.BestFitColumns();
                    }

                    try
                    {
                        // Docking and showing the panel is guarded separately, so a failure here
                        // still lets the details reset and the tooltips run.
                        pnlArticle.Dock = DockStyle.Fill;
                        pnlArticle.Visible = true;
                    }
                    catch (Exception inner)
                    {
                        Log.ReleaseVerbose(inner);
                    }
                    // Calls SetArticleInformation with no article, so the panel opens without an
                    // article picked.
                    SetArticleInformation(null, false);

                    // The formatted shop and marketplace names become the footer of the four
                    // article-button tooltips below.
                    var header = string.Format(LanguageModel.GetText("txtShopMarketplace"), CurrentShop.Name, CurrentShop.Market.Name);
                    bbiArticleFilter.SuperTip = CreateToolTip(bbiArticleFilter, null, LanguageModel.GetText("txtArticleFilterToolTip"), header);
                    bbiPriceAdaption.SuperTip = CreateToolTip(bbiPriceAdaption, null, LanguageModel.GetText("txtPriceAdaptionToolTip"), header);
                    bbiTemplates.SuperTip = CreateToolTip(bbiTemplates, null, LanguageModel.GetText("txtTemplatesToolTip"), header);
                    bbiUpdateAllArticle.SuperTip = CreateToolTip(bbiUpdateAllArticle, null, LanguageModel.GetText("txtUpdateAllArticleTooltip"), header);

                    Common.Utils.ExceptionUtils.DoCatched(() =>
                        {
                            // The bar is finished only once loading has ended. While the shop is
                            // still loading, UpdateArticleGrid keeps moving it forward as articles
                            // arrive.
                            if (!CurrentShop.IsLoading)
                                FinishProgressbar(CurrentShop);
                        }, true, Log.LogLevel.Warning);
                }, true, Log.LogLevel.Warning
            );
        }

        /// <summary>
        /// Sets up the category panel for the current shop and reloads its category tree. Any
        /// exception in the body is logged as a warning, and it returns at once when no shop is
        /// selected.
        /// </summary>
        private void ShowCategories()
        {
            if (CurrentShop == null)
                return;

            try
            {
                var connector = MarketplaceConnectors.Create(CurrentShop.UnicornShop);
                var supportsPortalCategory = connector.Supports(Features.PortalCategoryForArticle);
                var supportsCategoryMapping = connector.Supports(Features.CategoryMapping);
                // Portal category controls follow the PortalCategoryForArticle feature, and shop
                // category mapping controls follow CategoryMapping. A connector that supports only
                // one of them shows only that set.
                btnAddPortalCategory.Visible = supportsPortalCategory;
                
                // Product order and layout choices apply only to the Fressnapf marketplace, so
                // both are enabled and visible only there. The visibility choice is always enabled
                // and shown.
                cbxCategoryProductOrder.Enabled = CurrentShop.Market.MarketplaceName == Marketplaces.Fressnapf;
                cbxCategoryLayout.Enabled = CurrentShop.Market.MarketplaceName == Marketplaces.Fressnapf;
                cbxCategoryVisible.Enabled = true;

                cbxCategoryProductOrder.Visible = CurrentShop.Market.MarketplaceName == Marketplaces.Fressnapf;
                cbxCategoryLayout.Visible = CurrentShop.Market.MarketplaceName == Marketplaces.Fressnapf;
                cbxCategoryVisible.Visible = true;
                
                lblPortalCategoryForCategory.Visible = supportsPortalCategory;
                lblPortalcategory.Visible = supportsPortalCategory;
                rpgCategoryPortalcategory.Visible = supportsPortalCategory;


                lblCategoryMapping.Visible = supportsCategoryMapping;
                lblCategoryMappingForCategory.Visible = supportsCategoryMapping;
                btnMapShopCategory.Visible = supportsCategoryMapping;
                rpgCategoryShopcategory.Visible = supportsCategoryMapping;
                pnlCategories.Dock = DockStyle.Fill;
                pnlCategories.Visible = true;


                // The two per-category actions start disabled, with a tooltip asking the user to
                // pick a category first, because they act on a selected category.
                var defaultTooltipContent = LanguageModel.GetText("txtPleaseChoiceCategoryFirst");
                bbiSetCategoryPortalcategory.Enabled = false;
                bbiSetCategoryPortalcategory.SuperTip = CreateToolTip(bbiSetCategoryPortalcategory, null, defaultTooltipContent);
                bbiShopCategoryMapping.Enabled = false;
                bbiShopCategoryMapping.SuperTip = CreateToolTip(bbiShopCategoryMapping, null, defaultTooltipContent);
                bbiExpandAllCategories.SuperTip = CreateToolTip(bbiExpandAllCategories, null, "Öffnet alle Kategorien");
                bbiImplodeAllCategories.SuperTip = CreateToolTip(bbiImplodeAllCategories, null, "Schließt alle Kategorien");
                
                try
                {
                    // Clearing the tree is moved to the UI thread when needed. Any failure is
                    // ignored, so LoadShopCategories still runs and fills the tree.
                    trvCategory.InvokeIfRequired(() => { trvCategory.Nodes.Clear(); });
                }
                catch (Exception)
                {
                }

                LoadShopCategories(CurrentShop);
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Fits the shop ribbon to the current shop's marketplace and features. The shop page is
        /// shown outside the guarded block, so it stays visible even if the rest fails. CurrentShop
        /// is read without a null check, so this must only be called after a shop has been chosen.
        /// </summary>
        private void ShowRibbonEnterShop()
        {
            rbpShop.Visible = true;

            Common.Utils.ExceptionUtils.DoCatched(
                () =>
                {
                    var shopName = CurrentShop.Name;
                    var marketplaceName = CurrentShop.Market.Name;
                    var tooltipFooter = string.Format(LanguageModel.GetText("txtShopMarketplace"), shopName, marketplaceName);

                    var supportFeatures = SupportFeaturesFactory.Create(CurrentShop);
                    var marketplaces = CurrentShop.Market.MarketplaceName;
                    // Logistics marketplaces never show the article or category pages. Any other
                    // marketplace shows both, unless OrdersOnly hides both or NoCategories hides
                    // just the category page. For example, a shop with NoCategories but not
                    // OrdersOnly keeps its article page.
                    if (marketplaces.IsLogistican())
                    {
                        // Don't support Articles and Categories
                        rbpArticle.Visible = false;
                        rbpCategory.Visible = false;
                    }
                    else
                    {
                        rbpArticle.Visible = true;
                        rbpCategory.Visible = true;
                        if (supportFeatures.Supports(Features.OrdersOnly))
                        {
                            rbpArticle.Visible = false;
                            rbpCategory.Visible = false;
                        }
                        else if (supportFeatures.Supports(Features.NoCategories))
                        {
                            rbpCategory.Visible = false;
                        }
                    }


                    bbiShopOrders.SuperTip = CreateToolTip(bbiShopOrders, null, LanguageModel.GetText("txtShopOrdersToolTip"), tooltipFooter);

                    // The market access button changes its caption and tooltip by marketplace.
                    // Zooplus gets plugin settings, Galaxus gets web API settings, logistics
                    // marketplaces get logistics credentials, and all others get marketplace
                    // credentials. Zooplus and Galaxus are tested before the logistics check.
                    if (marketplaces.Equals(Marketplaces.Zooplus))
                    {
                        bbiShopMarketAccess.Caption = LanguageModel.GetText("txtPluginSettings");
                        bbiShopMarketAccess.SuperTip = CreateToolTip(bbiShopMarketAccess, null, LanguageModel.GetText("txtPluginAccessToolTip"), string.Format(LanguageModel.GetText("txtShopPlugin"), shopName));
                    }
                    else if (marketplaces.Equals(Marketplaces.Galaxus))
                    {
                        bbiShopMarketAccess.Caption = LanguageModel.GetText("txtWebAPISettings");
                        bbiShopMarketAccess.SuperTip = CreateToolTip(bbiShopMarketAccess, null, LanguageModel.GetText("txtAPIAccessToolTip"), string.Format(LanguageModel.GetText("txtShopAPI"), shopName));
                    }
                    else if (marketplaces.IsLogistican())
                    {
                        bbiShopMarketAccess.Caption = LanguageModel.GetText("txtLogisticanCredentials");
                        bbiShopMarketAccess.SuperTip = CreateToolTip(bbiShopMarketAccess, null, LanguageModel.GetText("txtShopLogisticanAccessToolTip"), string.Format(LanguageModel.GetText("txtShopLogistican"), shopName, marketplaceName));
                    }
                    else 
                    {
                        bbiShopMarketAccess.Caption = LanguageModel.GetText("txtMarketplaceCredentials");
                        bbiShopMarketAccess.SuperTip = CreateToolTip(bbiShopMarketAccess, null, LanguageModel.GetText("txtShopMarketAccessToolTip"), tooltipFooter);
                    }

                    bbiShopWawiAccess.SuperTip = CreateToolTip(bbiShopWawiAccess, null, LanguageModel.GetText("txtShopWawiAccessToolTip"), tooltipFooter);
                    bbiShopSettings.SuperTip = CreateToolTip(bbiShopSettings, null, LanguageModel.GetText("txtShopSettingsToolTip"), tooltipFooter);
                    
                    // Each optional shop function below follows one rule. It is enabled and always
                    // visible only when its feature is supported and the shop is not OrdersOnly.
                    // Otherwise it is disabled and hidden, and some hidden buttons still get a
                    // tooltip saying the function is not needed.
                    if (supportFeatures.Supports(Features.Purge) && !supportFeatures.Supports(Features.OrdersOnly))
                    {
                        bbiPurgeShop.Enabled = true;
                        bbiPurgeShop.Visibility = BarItemVisibility.Always;
                        bbiPurgeShop.SuperTip = CreateToolTip(bbiPurgeShop, null, LanguageModel.GetText("txtPurgeShopTooltip"), tooltipFooter);
                    }
                    else
                    {
                        bbiPurgeShop.Enabled = false;
                        bbiPurgeShop.Visibility = BarItemVisibility.Never;
                    }

                    // Advanced settings depend only on whether the marketplace is a logistics one,
                    // not on the feature set.
                    if (!marketplaces.IsLogistican())
                    {
                        bbiShopAdvancedSettings.Enabled = true;
                        bbiShopAdvancedSettings.Visibility = BarItemVisibility.Always;
                        bbiShopAdvancedSettings.SuperTip = CreateToolTip(bbiShopAdvancedSettings, null, LanguageModel.GetText("txtShopAdvancedSettingsToolTip"), tooltipFooter);
                    }
                    else
                    {
                        bbiShopAdvancedSettings.Enabled = false;
                        bbiShopAdvancedSettings.Visibility = BarItemVisibility.Never;
                    }

                    // Templates only switch between enabled and disabled, so the button stays
                    // visible, greyed out, when unsupported.
                    if (supportFeatures.Supports(Features.Templates) && !supportFeatures.Supports(Features.OrdersOnly))
                    {
                        bbiTemplates.Enabled = true;
                    }
                    else
                    {
                        bbiTemplates.Enabled = false;
                    }

                    // Product data controls the whole ribbon group and its upload button together.
                    if (supportFeatures.Supports(Features.ProductData) && !supportFeatures.Supports(Features.OrdersOnly))
                    {
                        rpgProduktdaten.Enabled = true;
                        rpgProduktdaten.Visible = true;
                        bbiProduktdatenUpload.Enabled = true;
                        bbiProduktdatenUpload.Visibility = BarItemVisibility.Always;
                        bbiProduktdatenUpload.SuperTip = CreateToolTip(bbiProduktdatenUpload, null, "Markiert alle Artikel für ein erneutes Hochladen der Produktdaten", tooltipFooter);
                    }
                    else
                    {
                        rpgProduktdaten.Enabled = false;
                        rpgProduktdaten.Visible = false;
                        bbiProduktdatenUpload.Enabled = false;
                        bbiProduktdatenUpload.Visibility = BarItemVisibility.Never;
                    }

                    if (supportFeatures.Supports(Features.ShippingMapping) && !supportFeatures.Supports(Features.OrdersOnly))
                    {
                        bbiVersandKlassenMapping.Enabled = true;
                        bbiVersandKlassenMapping.Visibility = BarItemVisibility.Always;
                        bbiVersandKlassenMapping.SuperTip = CreateToolTip(bbiVersandKlassenMapping, null, LanguageModel.GetText("txtVersandklassenMappingToolTip"), tooltipFooter);
                    }
                    else
                    {
                        bbiVersandKlassenMapping.Enabled = false;
                        bbiVersandKlassenMapping.Visibility = BarItemVisibility.Never;
                        bbiVersandKlassenMapping.SuperTip = CreateToolTip(bbiVersandKlassenMapping, null, LanguageModel.GetText("txtVersandklassenMappingToolTipNoMappingNeedet"), tooltipFooter);
                    }
                    if (supportFeatures.Supports(Features.ShippingCost) && !supportFeatures.Supports(Features.OrdersOnly))
                    {
                        bbiVersandkosten.Enabled = true;
                        bbiVersandkosten.Visibility = BarItemVisibility.Always;
                        bbiVersandkosten.SuperTip = CreateToolTip(bbiVersandkosten, null, LanguageModel.GetText("txtVersandkostenToolTip"), tooltipFooter);
                    }
                    else
                    {
                        bbiVersandkosten.Enabled = false;
                        bbiVersandkosten.Visibility = BarItemVisibility.Never;
                        bbiVersandkosten.SuperTip = CreateToolTip(bbiVersandkosten, null, LanguageModel.GetText("txtVersandostenToolTipNotNeedet"), tooltipFooter);
                    }
                    if (supportFeatures.Supports(Features.PaymentMapping) && !supportFeatures.Supports(Features.OrdersOnly))
                    {
                        bbiZahlungsarten.Enabled = true;
                        bbiZahlungsarten.Visibility = BarItemVisibility.Always;
                        bbiZahlungsarten.SuperTip = CreateToolTip(bbiZahlungsarten, null, LanguageModel.GetText("txtZahlungsartenToolTip"), tooltipFooter);
                    }
                    else
                    {
                        bbiZahlungsarten.Enabled = false;
                        bbiZahlungsarten.Visibility = BarItemVisibility.Never;
                        bbiZahlungsarten.SuperTip = CreateToolTip(bbiZahlungsarten, null, LanguageModel.GetText("txtZahlungsartenToolTipNotNeedet"), tooltipFooter);
                    }
                    if (supportFeatures.Supports(Features.PaymentMapping) && !supportFeatures.Supports(Features.OrdersOnly))
                    {
                        bbiZahlungsarten.Enabled = true;
                        bbiZahlungsarten.Visibility = BarItemVisibility.Always;
                        bbiZahlungsarten.SuperTip = CreateToolTip(bbiZahlungsarten, null, LanguageModel.GetText("txtZahlungsartenToolTip"), tooltipFooter);
                    }
                    else
                    {
                        bbiZahlungsarten.Enabled = false;
                        bbiZahlungsarten.Visibility = BarItemVisibility.Never;
                        bbiZahlungsarten.SuperTip = CreateToolTip(bbiZahlungsarten, null, LanguageModel.GetText("txtZahlungsartenToolTipNotNeedet"), tooltipFooter);
                    }

                    // Either of the two feedback features is enough for the feedback manager.
                    // Unlike the buttons above, it is not blocked by OrdersOnly.
                    var feedbackSupported = supportFeatures.Supports(Features.Feedback) || supportFeatures.Supports(Features.FeedbackManager);
                    if (feedbackSupported)
                    {
                        bbiFeedbackManager.Enabled = true;
                        bbiFeedbackManager.Visibility = BarItemVisibility.Always;
                        bbiFeedbackManager.SuperTip = CreateToolTip(bbiFeedbackManager, null, LanguageModel.GetText("txtFeedbackManagerToolTip"), tooltipFooter);
                    }
                    else
                    {
                        bbiFeedbackManager.Enabled = false;
                        bbiFeedbackManager.Visibility = BarItemVisibility.Never;
                        bbiFeedbackManager.SuperTip = CreateToolTip(bbiFeedbackManager, null, LanguageModel.GetText("txtFeedbackManagerToolTipNotSupported"), tooltipFooter);
                    }

                    // default settings
                    bbiDeleteShop.SuperTip = CreateToolTip(bbiDeleteShop, null, LanguageModel.GetText("txtDeleteShopToolTip"), tooltipFooter);
                    bbiResetShop.SuperTip = CreateToolTip(bbiResetShop, null, "Setzt den Shop in unicorn 2 zurück", tooltipFooter);
                    
                    // The orders button and the two mapping buttons are always disabled and hidden
                    // here, after the orders tooltip set above, so none of them shows for any
                    // shop.
                    bbiShopOrders.Enabled = false;
                    bbiShopOrders.Visibility = BarItemVisibility.Never;
                    bbiMeinPaketMapping.Enabled = false;
                    bbiMeinPaketMapping.Visibility = BarItemVisibility.Never;
                    bbiHitmeisterAttributMapping.Enabled = false;
                    bbiHitmeisterAttributMapping.Visibility = BarItemVisibility.Never;

                    // Payment terms need a non-logistics marketplace and a shop that is not
                    // OrdersOnly.
                    if (!marketplaces.IsLogistican() && !supportFeatures.Supports(Features.OrdersOnly))
                    {
                        bbiZahlungsziel.Enabled = true;
                        bbiZahlungsziel.Visibility = BarItemVisibility.Always;
                        bbiZahlungsziel.SuperTip = CreateToolTip(bbiZahlungsziel, null, "Wählen Sie die Zahlungsziele der einzelnen Zahlungsarten für den aktuellen Shop aus.", tooltipFooter);
                    }
                    else
                    {
                        bbiZahlungsziel.Enabled = false;
                        bbiZahlungsziel.Visibility = BarItemVisibility.Never;
                    }
                }, true, Log.LogLevel.Warning
            );
        }

        /// <summary>
        /// Hides the shop, article and category pages and disables the shipping class, shipping
        /// cost and payment buttons. ShowRibbonEnterShop sets them again by feature when a shop is
        /// entered. Any exception is logged as a warning.
        /// </summary>
        private void HideRibbons()
        {
            try
            {
                rbpShop.Visible = false;
                rbpArticle.Visible = false;
                rbpCategory.Visible = false;
                bbiVersandKlassenMapping.Enabled = false;
                bbiVersandkosten.Enabled = false;
                bbiZahlungsarten.Enabled = false;
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Builds a tooltip for a ribbon item. The title is titel when it is not blank; otherwise
        /// it is the item's caption when content is given, or empty. The content falls back to the
        /// caption. For example, with no title, content "X" and caption "Orders", the title is
        /// "Orders" and the content is "X". With blank content, the title is empty and the content
        /// is "Orders".
        /// </summary>
        private SuperToolTip CreateToolTip(object item, string titel, string content, string footer = null)
        {
            var tooltip = new SuperToolTip();
            var args = new SuperToolTipSetupArgs();
            try
            {
                // Only BarButtonItem and BarCheckItem captions are read. Any other item, or null,
                // gives an empty caption.
                var caption = (item as BarButtonItem)?.Caption ?? (item as BarCheckItem)?.Caption ?? "";
                args.Title.Text = !string.IsNullOrWhiteSpace(titel) ? titel : !string.IsNullOrWhiteSpace(content) ? caption : "";
                args.Contents.Text = !string.IsNullOrWhiteSpace(content) ? content : caption;
                // A footer and its separator are added only for non-blank footer text.
                if (!string.IsNullOrWhiteSpace(footer))
                {
                    args.ShowFooterSeparator = true;
                    args.Footer.Text = footer;
                }
            }
            catch (Exception e)
            {
                Log.Verbose("Exception occured: {0}", e.Message);
            }

            // Setup runs even if filling the arguments failed, so a tooltip object is returned in
            // every case.
            tooltip.Setup(args);
            return tooltip;
        }

        /// <summary>
        /// Builds or updates the navigation bar so it has one group per visible market and one item
        /// per shop, styled by the shop's state. BeginUpdate is paired with the EndUpdate in the
        /// second delegate given to DoCatched. When a shop has been deleted, all groups and items
        /// are cleared first so the removed shop does not stay; otherwise existing entries are
        /// reused by name.
        /// </summary>
        public void ShowMarketHierarchy(Shop newShop = null, bool shopDeleted = false)
        {
            Common.Utils.ExceptionUtils.DoCatched(() =>
                {
                    nbcMarketplaces.BeginUpdate();

                    if (shopDeleted)
                    {
                        nbcMarketplaces.Groups.Clear();
                    nbcMarketplaces.Items.Clear();
                    }

                    // A market is kept when it is not a suppressed beta marketplace, matches
                    // allowedMarketplaces (Undefined allows all), and has at least one shop.
                    // Markets are sorted by name. With allowedMarketplaces set to Undefined, every
                    // non-suppressed market with shops is listed.
                    var markets = DataModel.Markets.Where(m => !suppressedBetaMarketplaces.Contains(m.MarketplaceName) && ((allowedMarketplaces == Marketplaces.Undefined) || (allowedMarketplaces == m.MarketplaceName))).Where(m => m.Shops.Any()).OrderBy(m => m.Name).ToList();
                    foreach (var market in markets)
                    {
                        var marketName = market.Name;
                        var addedNow = false;
                        // Groups are looked up by market name. A missing group is built here but
                        // added to the bar only after its shops are linked.
                        var group = nbcMarketplaces.Groups[marketName];
                        if (group == null)
                        {
                            addedNow = true;
                            group = new NavBarGroup
                            {
                                Name = marketName,
                                Caption = marketName,
                                Tag = market,
                                Expanded = expandMarketNavBarItem
                            };
                        }

                        foreach (var shop in market.Shops.OrderBy(s => s.Name))
                        {
                            var shopName = shop.Name;
                            var existing = nbcMarketplaces.Items[shopName];
                            // An item is reused when one with this shop name exists and its shop
                            // is in the same market. If not, a new item is added and linked to the
                            // group, so equal shop names in two markets get separate items.
                            if (existing == null || ((Shop)existing.Tag).Market.Name != marketName)
                            {
                                existing = nbcMarketplaces.Items.Add();
                                existing.Name = shopName;
                                existing.Caption = shopName;
                                existing.Tag = shop;
                                existing.CanDrag = false;
                                existing.LinkClicked += Shop_LinkClicked;
                                group.ItemLinks.Add(existing);
                            }
                            // An inactive shop is struck out, and the shop passed as newShop is
                            // also drawn bold and underlined. The picked shop's italic marking
                            // (bold while active, see OnShopClicked) is kept.
                            var style = existing.Appearance.Font.Style.HasFlag(FontStyle.Italic) ? existing.Appearance.Font.Style & (FontStyle.Italic | FontStyle.Bold) : FontStyle.Regular;
                            if (!shop.Settings.ShopAktiv)
                                style |= FontStyle.Strikeout;
                            if (newShop != null && newShop.Id == shop.Id)
                            {
                                style |= FontStyle.Bold | FontStyle.Underline;
                            }
                            // A shop with a wrong ERP database, a wrong ERP version or wrong
                            // marketplace credentials is struck out and shown in red; others are
                            // shown in black. The font is rebuilt each time from the current
                            // family and size with the computed style.
                            if (shop.WawiDbWrong || shop.WawiVersionWrong || shop.ShopCredentialsWrong)
                            {
                                style |= FontStyle.Strikeout;
                                existing.Appearance.Font = new Font(existing.Appearance.Font.FontFamily, existing.Appearance.Font.SizeInPoints, style);
                                existing.Appearance.ForeColor = Color.Red;
                            }
                            else
                            {
                                existing.Appearance.Font = new Font(existing.Appearance.Font.FontFamily, existing.Appearance.Font.SizeInPoints, style);
                                existing.Appearance.ForeColor = Color.Black;
                            }
                        }

                        // A new group is added only after its shop links are in place.
                        if (addedNow)
                            nbcMarketplaces.Groups.Add(@group);

                        // When expandMarketNavBarItem is set, collapsed groups are reopened. When
                        // it is not set, existing groups keep the state the user left them in.
                        if (expandMarketNavBarItem && !@group.Expanded)
                            @group.Expanded = true;
                    }
                },
                () =>
                {
                    nbcMarketplaces.EndUpdate();
                }, true, Log.LogLevel.Verbose
            );
        }


        /// <summary>
        /// Progress callback for each article loaded for the current shop. Off the UI thread, it
        /// calls itself again on the UI thread through Invoke, unless the form is being disposed or
        /// no shop is current. On the UI thread, it runs the shop's filters on the article and
        /// moves the progress bar forward.
        /// </summary>
        private void UpdateArticleGrid(Common.Artikel artikel)
        {
            if (InvokeRequired)
            {
                if (!Disposing)
                {
                    if (CurrentShop == null)
                        return;

                    Invoke((MethodInvoker)(() =>
                        {
                            UpdateArticleGrid(artikel);
                        }
                    ));
                }
                return;
            }
            if (Disposing)
                return;

            if (CurrentShop == null)
                return;
            
            // Every entry in ArticleFilter is cast to FilterArtikel, so an entry of any other type
            // throws InvalidCastException.
            foreach (var filter in CurrentShop.ArticleFilter)
            {
                ((FilterArtikel)filter).Apply(artikel);
            }
            var count = CurrentShop.Articles.Count;

            // The bar moves only once ShowArticelGrid has set a non-zero maximum, so updates that
            // arrive before the panel is shown are skipped.
            if (pbArticleGrid != null && pbArticleGrid.Properties.Maximum != 0)
                pbArticleGrid.EditValue = count;
            // The grid is rebound only when the count is a multiple of 20, which limits how often
            // it rebinds during loading. At 40 articles it rebinds, but at 41 to 59 it keeps
            // showing the list as bound at 40. A count of 0 also rebinds.
            if (count % 20 == 0)
            {
                gdcArticle.DataSource = null;
                gdcArticle.DataSource = CurrentShop.Articles;
            }
       }

        /// <summary>
        /// Reloads the category tree when categories change, but only for the shop currently shown.
        /// Off the UI thread, it calls itself again on the UI thread. Load failures are logged at
        /// verbose level.
        /// </summary>
        private void UpdateCategoryTreeView(Shop shop)
        {
            if (CurrentShop == null || CurrentShop.Id != shop.Id)
                return;

            if (InvokeRequired && !Disposing)
            {
                Invoke((MethodInvoker)(() => { UpdateCategoryTreeView(shop); }));
                return;
            }

            Common.Utils.ExceptionUtils.DoCatched(() =>
                {
                    LoadShopCategories(shop);
                }, true, Log.LogLevel.Verbose
            );
        }

        /// <summary>
        /// Moves the category progress bar for the current shop once its Categories collection
        /// exists. Calls for other shops, or when the bar is missing, are ignored, and calls from
        /// other threads are sent to the UI thread first.
        /// </summary>
        private void UpdateCategoryProgressBar(long count, Shop shop)
        {
            if (CurrentShop?.Categories == null || CurrentShop.Id != shop.Id)
                return;

            if (pbCategoryTreeView == null)
                return;
            
            if (InvokeRequired && !Disposing)
            {
                Invoke((MethodInvoker)(() => { UpdateCategoryProgressBar(count, shop); }));
                return;
            }

            Common.Utils.ExceptionUtils.DoCatched(() =>
                {
                    // The maximum is the shop's expected category total, and the value is the
                    // count passed in. For example, 30 of 120 categories puts the bar a quarter
                    // full.
                    pbCategoryTreeView.Properties.Maximum = Convert.ToInt32(CurrentShop.CategoriesMax);
                    pbCategoryTreeView.EditValue = count;
                }, true, Log.LogLevel.Verbose
            );
        }
    }
}
