/*
 * Builds and maintains the category tree for the current shop, and fills the category and article
 * detail panels and ribbon buttons of the main form. Worker threads call in through InvokeRequired
 * checks that re-run each method on the UI thread. The tree loads lazily: a category with
 * subcategories first gets a single placeholder child named LoadingNodeText. Expanding that node,
 * or an eager load with loadSubCategories, asks DataModel.StartCategoryLoading for the children,
 * and its callback feeds them back into PopulateTreeView. Nodes are found again by Name, which
 * holds the category name, and told apart by the WawiId of the Kategorie in their Tag. Progress
 * bar completion, the ribbon page switch and the settings dialog, which can restart the
 * application, are also handled here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGauges.Core.Base;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraRichEdit;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraWizard;
using Draderel.Common;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Marketplace;
using Draderel.Properties;
using Draderel.Utils;
using Draderel.Wawi;

namespace Draderel {
    public partial class FormMain : RibbonForm {
        /// <summary>
        /// Completes the category progress bar and rebuilds the tree for a shop once its categories
        /// are loaded. Results for a shop that is no longer selected are dropped.
        /// </summary>
        private void FinishCategoryProgressbar(Shop shop) {
            if (shop != CurrentShop) {
                return;
            }

            if (pbCategoryTreeView == null) {
                return;
            }

            // While the form is disposing, no marshalling happens and the rest runs on the calling
            // thread.
            if (InvokeRequired && !Disposing) {
                Invoke(new MethodInvoker(() => FinishCategoryProgressbar(shop)));
                return;
            }

            ExceptionUtils.DoCatched(() => {
                    // A Maximum of 0 leaves the bar untouched. Otherwise the bar is set to the
                    // final category count and shown full, e.g. 240 categories gives Maximum 240
                    // and value 240.
                    if (pbCategoryTreeView.Properties.Maximum != 0) {
                        pbCategoryTreeView.Properties.Maximum = shop.Categories.Count;
                        pbCategoryTreeView.EditValue = pbCategoryTreeView.Properties.Maximum;
                    }

                    UpdateCategoryTreeView(shop);
                    // Closes the tree update batch after UpdateCategoryTreeView, so the repaint
                    // happens once the tree is in its final state.
                    trvCategory.EndUpdate();
                    trvCategory.Refresh();
                },
                true, Log.LogLevel.INFO);
        }

        /// <summary>
        /// Completes the article progress bar, reapplies the article filter and rebinds the article
        /// grid for the current shop.
        /// </summary>
        private void FinishProgressbar(Shop shop) {
            if (shop != CurrentShop) {
                return;
            }

            if (InvokeRequired && !Disposing) {
                Invoke(new MethodInvoker(() => FinishProgressbar(shop)));
                return;
            }

            // Kept in its own try block so that a failure in the bar or filter still lets the grid
            // rebind below.
            try {
                if (pbArticleGrid.Properties.Maximum != 0) {
                    pbArticleGrid.Properties.Maximum = shop.Articles.Count;
                    pbArticleGrid.EditValue = pbArticleGrid.Properties.Maximum;
                }

                RefreshArticleFilter(shop);
            }
            catch (Exception ex) {
                Log.Verbose(ex);
            }

            try {
                // Binds a new list of the shop's articles sorted by WawiId in ascending order,
                // then forces the grid to reread it.
                gdcArticle.DataSource = CurrentShop.Articles.OrderBy(x => x.WawiId).ToList();
                gdcArticle.RefreshDataSource();
            }
            catch (Exception e) {
                Log.ReleaseVerbose(e);
            }
        }

        /// <summary>
        /// Restyles an existing node after its Kategorie changed. Null inputs or no selected shop
        /// leave the node as it is.
        /// </summary>
        private void UpdateTreeNode(TreeNode node, Kategorie kategorie) {
            if (CurrentShop == null || kategorie == null || node == null) {
                return;
            }

            if (InvokeRequired && !Disposing) {
                Invoke(new MethodInvoker(() => UpdateTreeNode(node, kategorie)));
                return;
            }

            ExceptionUtils.DoCatched(() => {
                    // The shop's root category is bold and underlined. Any inactive category is
                    // also struck through, e.g. an inactive root gets Bold, Underline and
                    // Strikeout.
                    if (kategorie.WawiId == CurrentShop.Settings.RootKategorie) {
                        node.NodeFont = kategorie.Aktiv
                            ? new Font("Tahoma", 8f,
                                FontStyle.Bold | FontStyle.Underline)
                            : new Font("Tahoma", 8f,
                                FontStyle.Bold | FontStyle.Underline | FontStyle.Strikeout);
                    }
                    else {
                        // This sets a regular font explicitly for active categories, so a node
                        // that was struck through loses it once the category is active again.
                        node.NodeFont = kategorie.Aktiv
                            ? new Font("Tahoma", 8f)
                            : new Font("Tahoma", 8f, FontStyle.Strikeout);
                    }

                    // Green means nothing is left to assign: either the marketplace has no
                    // category feature or a portal category is set on the category or its parent.
                    // Salmon marks categories that still need one.
                    if (!SupportFeaturesFactory.Create(CurrentShop).Supports(Features.Categories) ||
                        HasPortalCategory(kategorie)) {
                        node.BackColor = Color.SpringGreen;
                    }
                    else {
                        node.BackColor = Color.DarkSalmon;
                    }

                    SetNodeText(node, kategorie.Name);
                },
                true, Log.LogLevel.DEBUG);
        }

        /// <summary>
        /// Lazy loading happens here, just before a node opens. Only nodes that still hold the
        /// placeholder trigger a load, so a node whose children are already present expands without
        /// any request.
        /// </summary>
        private void trvCategory_BeforeExpand(object sender, TreeViewCancelEventArgs e) {
            ExceptionUtils.DoCatched(() => {
                    var node = e.Node;
                    var subNodes = node.Nodes.Find(LoadingNodeText, false);
                    if (subNodes.Length == 0) {
                        return;
                    }

                    // The placeholders are removed before loading starts, so a second expand
                    // during a slow load finds none and does not request the children again.
                    foreach (var subNode in subNodes) {
                        subNode.Remove();
                    }

                    var kategorie = node.Tag as Kategorie;
                    if (kategorie == null) {
                        return;
                    }

                    Log.Verbose("Load subcategories of WawiKatId: {0}", kategorie.WawiId);

                    // The callback adds the loaded subcategories under this category and then
                    // opens the node. ExpandNode marshals to the UI thread itself, so the callback
                    // may arrive from another thread.
                    DataModel.StartCategoryLoading(CurrentShop, kategorie, subcategories => {
                            PopulateTreeView(CurrentShop, subcategories, kategorie);
                            ExpandNode(node);
                        }
                    );
                },
                true, Log.LogLevel.INFO);
        }

        /// <summary>
        /// Expands a node on the UI thread. With expandParentNodes it climbs the Parent chain
        /// recursively until it reaches a root node, so a deep match becomes visible.
        /// </summary>
        private void ExpandNode(TreeNode node, bool expandParentNodes = false) {
            if (InvokeRequired && !Disposing) {
                Invoke(new MethodInvoker(() => ExpandNode(node, expandParentNodes)));
                return;
            }

            ExceptionUtils.DoCatched(() => node.Expand(), true, Log.LogLevel.INFO);
            if (expandParentNodes && node.Parent != null) {
                ExpandNode(node.Parent, true);
            }
        }

        /// <summary>
        /// Removes every child of the node, which in practice means the loading placeholder, before
        /// real children are added.
        /// </summary>
        private void ClearLoadingNodes(TreeNode node) {
            if (InvokeRequired && !Disposing) {
                Invoke(new MethodInvoker(() => ClearLoadingNodes(node)));
                return;
            }

            ExceptionUtils.DoCatched(() => node.Nodes.Clear(),
                true, Log.LogLevel.INFO);
        }

        /// <summary>
        /// Adds a child on the UI thread unless the parent already has a child with the same Name.
        /// Because Name is the category name, a second sibling category named like an earlier one
        /// is skipped, e.g. two subcategories both called "Sale" give a single node.
        /// </summary>
        private void AddChildNode(TreeNode parent, TreeNode child, List<long> kategoriesToExpand = null) {
            if (InvokeRequired && !Disposing) {
                Invoke(new MethodInvoker(() => AddChildNode(parent, child, kategoriesToExpand)));
                return;
            }

            ExceptionUtils.DoCatched(() => {
                    if (parent.Nodes.Find(child.Name, false).Length == 0) {
                        parent.Nodes.Add(child);
                    }
                },
                true, Log.LogLevel.INFO);

            // With a list of category ids to reveal, each insertion gives CheckNodeForExpanding
            // another chance to open nodes that have now arrived.
            ExceptionUtils.DoCatched(() => {
                    if (kategoriesToExpand != null) {
                        CheckNodeForExpanding(kategoriesToExpand);
                    }
                },
                true, Log.LogLevel.DEBUG);
        }

        private void SetNodeText(TreeNode node, string text) {
            if (InvokeRequired && !Disposing) {
                Invoke(new MethodInvoker(() => SetNodeText(node, text)));
                return;
            }

            ExceptionUtils.DoCatched(() => { node.Text = text; }, true,
                Log.LogLevel.INFO);
        }

        /// <summary>
        /// Turns Kategorie objects into tree nodes. With categories null, the whole tree is rebuilt
        /// from shop.Categories; otherwise the given categories are added under the node of parent.
        /// kategoriesToExpand and needle drive search results, and loadSubCategories makes the load
        /// eager and recursive instead of lazy.
        /// </summary>
        private void PopulateTreeView(Shop shop, List<Kategorie> categories = null, Kategorie parent = null,
            bool loadSubCategories = false, List<long> kategoriesToExpand = null, string needle = null) {
            if (shop == null) {
                return;
            }

            if (InvokeRequired && !Disposing) {
                Invoke(new MethodInvoker(() => PopulateTreeView(shop, categories, parent, loadSubCategories,
                    kategoriesToExpand, needle)));
                return;
            }

            // The placeholder under the parent node is cleared only once per call, just before the
            // first real child is added. Later children in the same batch therefore do not wipe
            // earlier ones.
            bool firstRun = true;
            if (categories == null) {
                if (trvCategory.Nodes.Count > 0) {
                    InvokeUtil.InvokeIfRequired(trvCategory, () => trvCategory.Nodes.Clear());
                }

                categories = shop.Categories;
            }

            var supportsCategoryFeature = MarketplaceConnectors.Create(shop.UnicornShop)
                .Supports(Features.Categories);

            // Population calls from several loading callbacks are serialized on categoryLocker so
            // they do not interleave their node insertions.
            lock (categoryLocker) {
                try {
                    foreach (var category in categories) {
                        TreeNode node;

                        // Each category has its own try block, so one failing category is logged
                        // and the rest of the list is still added.
                        try {
                            // Name carries the category name, which the parent lookup and the
                            // duplicate check in AddChildNode use. Tag carries the Kategorie
                            // itself for later WawiId checks.
                            node = new TreeNode {
                                Name = category.Name,
                                Tag = category
                            };

                            // Unlike UpdateTreeNode, active non-root categories keep the tree's
                            // default font here.
                            if (category.WawiId == shop.Settings.RootKategorie) {
                                node.NodeFont = category.Aktiv
                                    ? new Font("Tahoma", 8f,
                                        FontStyle.Bold | FontStyle.Underline)
                                    : new Font("Tahoma", 8f,
                                        FontStyle.Bold | FontStyle.Underline | FontStyle.Strikeout);
                            }
                            else if (!category.Aktiv) {
                                node.NodeFont = new Font("Tahoma", 8f,
                                    FontStyle.Strikeout);
                            }


                            if (!supportsCategoryFeature || HasPortalCategory(category)) {
                                node.BackColor = Color.SpringGreen;
                            }
                            else {
                                node.BackColor = Color.DarkSalmon;
                            }

                            // During a search, matching names are painted aqua over the green or
                            // salmon colour. The match is a case-insensitive substring test, e.g.
                            // needle "shoe" matches "Running Shoes".
                            if (kategoriesToExpand != null && kategoriesToExpand.Count > 0 &&
                                TextUtils.HasContent(needle) && category.Name.ToLower().Contains(needle.ToLower())) {
                                node.BackColor = Color.Aqua;
                            }

                            if (category.SubCategoryCount > 0) {
                                // In lazy mode a single placeholder child makes the expand arrow
                                // show and marks the node for trvCategory_BeforeExpand to load.
                                if (!loadSubCategories) {
                                    node.Nodes.Add(new TreeNode(LoadingNodeText) {
                                            Name = LoadingNodeText
                                        }
                                    );
                                }
                                else {
                                    // In eager mode the children are requested right away and
                                    // added recursively with the same search arguments. With no
                                    // ids to reveal, each loaded node is opened; otherwise only
                                    // the nodes on the way to the searched ids are opened.
                                    DataModel.StartCategoryLoading(CurrentShop, category,
                                        subcategories => {
                                            PopulateTreeView(CurrentShop, subcategories, category, true,
                                                kategoriesToExpand, needle);
                                            if (kategoriesToExpand == null || kategoriesToExpand.Count == 0)
                                                ExpandNode(node);
                                            else
                                                CheckNodeForExpanding(kategoriesToExpand);
                                        }
                                    );
                                }
                            }


                            // A category with no parent, or a parent WawiId of 0, becomes a
                            // top-level node. A child category passed without a parent argument is
                            // not attached anywhere.
                            if (category.OberKategorie == null || category.OberKategorie.WawiId == 0) {
                                InvokeUtil.InvokeIfRequired(trvCategory,
                                    () => trvCategory.Nodes.Add(node));
                            }
                            else if (parent != null) {
                                var parentNodes = new TreeNode[0];

                                // The lookup searches the whole tree by name. Since names can
                                // repeat, each hit is then checked against the parent's WawiId
                                // before the child is added.
                                InvokeUtil.InvokeIfRequired(trvCategory,
                                    () => parentNodes = trvCategory.Nodes.Find(parent.Name, true));
                                if (parentNodes != null) {
                                    foreach (var x in parentNodes) {
                                        if (!(x.Tag is Kategorie foundCategory) ||
                                            foundCategory.WawiId != @parent.WawiId) {
                                            continue;
                                        }

                                        if (firstRun) {
                                            ClearLoadingNodes(x);
                                            firstRun = false;
                                        }

                                        AddChildNode(x, node, kategoriesToExpand);
                                    }
                                }
                            }

                            // The text is set last, through the marshalling helper, once the node
                            // is styled and placed.
                            SetNodeText(node, category.Name);
                        }
                        catch (Exception e) {
                            Log.Verbose(e);
                        }
                    }
                }
                catch (Exception e) {
                    Log.Verbose(e);
                }
            }
        }

        /// <summary>
        /// Entry point for showing a shop's categories, optionally with search arguments that
        /// reveal and highlight given category ids.
        /// </summary>
        private void LoadShopCategories(Shop shop, bool loadSubCategories = false,
            List<long> kategorieIds = null,
            string needle = null) {
            // The root category group only appears when a root category id above 0 is configured.
            rpgRootCategory.Visible = shop.Settings.RootKategorie > 0;
            if (rpgRootCategory.Visible) {
                bsiRootCategory.Caption = "Wurzelkategorie vorhanden";
            }

            // BeginUpdate and EndUpdate keep the tree from repainting for every node added during
            // the top-level population.
            trvCategory.BeginUpdate();
            PopulateTreeView(shop, loadSubCategories: loadSubCategories, kategoriesToExpand: kategorieIds,
                needle: needle);
            trvCategory.EndUpdate();
        }

        /// <summary>
        /// Reports whether the category has its own portal category or inherits one from its
        /// parent. Empty strings and the localized "none" text count as unset, e.g.
        /// PortalkategorieName equal to txtKeine with an empty ParentPortalcategory gives false.
        /// </summary>
        private bool HasPortalCategory(Kategorie kategorie) {
            if (TextUtils.HasContent(kategorie.PortalkategorieName) &&
                !kategorie.PortalkategorieName.Equals(LanguageModel.GetText("txtKeine"))) {
                return true;
            }

            if (TextUtils.HasContent(kategorie.ParentPortalcategory) &&
                !kategorie.ParentPortalcategory.Equals(LanguageModel.GetText("txtKeine"))) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Sets the article ribbon buttons for three cases: no selection (article null, isList
        /// false), a multi-selection (isList true, article ignored), or a single article.
        /// </summary>
        private void SetArticleInformation(Artikel article, bool isList) {
            var msg = LanguageModel.GetText("txtPleaseChoiceArticleFirst");
            if (article == null && !isList) {
                // Buttons are disabled only if they are still enabled, so repeated calls without a
                // selection do not rebuild the tooltips.
                if (bbiArticleDetails.Enabled) {
                    bbiArticleDetails.Enabled = false;
                    bbiArticleDetails.Visibility = BarItemVisibility.Never;
                    bbiArticleDetails.SuperTip = CreateToolTip(bbiArticleDetails,
                        null,
                        msg);
                }

                if (bciArticleActive.Enabled) {
                    bciArticleActive.Enabled = false;
                    bciArticleActive.SuperTip = CreateToolTip(bciArticleActive,
                        null,
                        msg);
                }

                if (bciArticleInactive.Enabled) {
                    bciArticleInactive.Enabled = false;
                    bciArticleInactive.SuperTip = CreateToolTip(bciArticleInactive,
                        null,
                        msg);
                }

                if (bbiSetArticlePortalcategory.Enabled) {
                    bbiSetArticlePortalcategory.Enabled = false;
                    bbiSetArticlePortalcategory.Visibility = BarItemVisibility.Never;
                    bbiSetArticlePortalcategory.SuperTip = CreateToolTip(bbiSetArticlePortalcategory,
                        null,
                        msg);
                }

                return;
            }

            var shopName = CurrentShop.Name;
            var marketplace = CurrentShop.Market.Name;
            var shopMarketplaceName = string.Format(LanguageModel.GetText("txtShopMarketplace"), shopName, marketplace);

            // In list mode the tooltips use "***" instead of an article name. The portal category
            // tooltip reuses whatever caption bsiArticleCurrentPortalcategory still holds from the
            // last single selection.
            if (isList) {
                if (bbiArticleDetails.Enabled) {
                    bbiArticleDetails.Enabled = false;
                    bbiArticleDetails.Visibility = BarItemVisibility.Never;
                    bbiArticleDetails.SuperTip = CreateToolTip(bbiArticleDetails, null, msg);
                }

                bciArticleActive.Enabled = true;
                bciArticleActive.SuperTip = CreateToolTip(bciArticleActive, null,
                    string.Format(LanguageModel.GetText("txtArticleActiveToolTip"), "***"));
                bciArticleInactive.Enabled = true;
                bciArticleInactive.SuperTip = CreateToolTip(bciArticleInactive, null,
                    string.Format(LanguageModel.GetText("txtArticelInactiveToolTip"), "***"));

                bbiSetArticlePortalcategory.Enabled = true;
                bbiSetArticlePortalcategory.Visibility = BarItemVisibility.Always;
                bbiSetArticlePortalcategory.SuperTip = CreateToolTip(bbiSetArticlePortalcategory,
                    null,
                    string.Format(LanguageModel.GetText("txtSetPortalcategoryToolTip"),
                        "***", bsiArticleCurrentPortalcategory.Caption),
                    shopMarketplaceName);
                return;
            }

            var articleName = article.Name;

            bbiArticleDetails.Enabled = true;
            bbiArticleDetails.Visibility = BarItemVisibility.Always;
            bbiArticleDetails.SuperTip = CreateToolTip(bbiArticleDetails, null,
                string.Format(LanguageModel.GetText("txtArticleDetailsToolTip"), articleName),
                shopMarketplaceName);

            bciArticleActive.Enabled = true;
            bciArticleActive.SuperTip = CreateToolTip(bciArticleActive, null,
                string.Format(LanguageModel.GetText("txtArticleActiveToolTip"), articleName));
            bciArticleInactive.Enabled = true;
            bciArticleInactive.SuperTip = CreateToolTip(bciArticleInactive, null,
                string.Format(LanguageModel.GetText("txtArticelInactiveToolTip"), articleName));

            // The caption shows where the portal category comes from. Collector and User join
            // PortalId and PortalName with no separator, e.g. "123" and "Shoes" give "123Shoes
            // (User)". None and Sql keep the "none" text, and any other source throws.
            var currentPortalCategory = LanguageModel.GetText("txtKeine");
            switch (article.MultiPortalId.Source) {
                case ValueSource.AttributValue:
                    currentPortalCategory = article.PortalId + " (" +
                                            LanguageModel.GetText("txtByFunktionsattribut") + ")";
                    break;
                case ValueSource.Collector:
                    currentPortalCategory = article.PortalId + article.PortalName + " (Collector)";
                    break;
                case ValueSource.User:
                    currentPortalCategory = article.PortalId + article.PortalName + " (User)";
                    break;
                case ValueSource.None:
                case ValueSource.Sql:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            bsiArticleCurrentPortalcategory.Caption = currentPortalCategory;

            bbiSetArticlePortalcategory.Enabled = true;
            bbiSetArticlePortalcategory.Visibility = BarItemVisibility.Always;
            bbiSetArticlePortalcategory.SuperTip = CreateToolTip(bbiSetArticlePortalcategory,
                null,
                string.Format(LanguageModel.GetText("txtSetPortalcategoryToolTip"),
                    articleName, bsiArticleCurrentPortalcategory.Caption),
                shopMarketplaceName);

            // The handlers are detached while Checked is set from the article's state, so loading
            // the state does not run the user change handlers. They are attached again right
            // after.
            bciArticleActive.CheckedChanged -= bciArticleActive_CheckedChanged;
            bciArticleActive.Checked = article.AktivState == AktivStates.Active;
            bciArticleActive.CheckedChanged += bciArticleActive_CheckedChanged;

            bciArticleInactive.CheckedChanged -= bciArticleInactive_CheckedChanged;
            bciArticleInactive.Checked = article.AktivState == AktivStates.Inactive;
            bciArticleInactive.CheckedChanged += bciArticleInactive_CheckedChanged;

            // The article is marked as changed, with a caller tag naming this method as the
            // source.
            DataModel.SetChanged(CurrentShop, article, "GUI.FormMain.SetArticleInformation");
        }

        /// <summary>
        /// Binds a combo box to a collection whose items have Key and Value properties, such as
        /// dictionary entries. Key becomes the value and Value the displayed text.
        /// </summary>
        private static void SetupDatabinding(ComboBox control, object dict) {
            control.DataSource = new BindingSource(dict, null);
            control.ValueMember = "Key";
            control.DisplayMember = "Value";
        }

        /// <summary>
        /// Fills the category detail panel from the stored settings for this category and from the
        /// category itself. Each combo box is bound first and then selected by setting Text to what
        /// Get returns for the stored key, with a localized default passed alongside.
        /// </summary>
        private void ShowCategoryDetails(Kategorie category) {
            var settings = DataModel.UnicornModel.LoadSettings(CurrentShop.UnicornShop, category);

            SetupDatabinding(cbxCategoryProductOrder, RakutenProductOrder);
            cbxCategoryProductOrder.Text =
                RakutenProductOrder.Get(settings.RakutenSortierenNach, LanguageModel.GetText("txtRakutenProductOrderNameAsc"));

            SetupDatabinding(cbxCategoryLayout, RakutenLayout);
            cbxCategoryLayout.Text =
                RakutenLayout.Get(settings.RakutenLayout, LanguageModel.GetText("txtProductsFromThisCategoryAndSubCategories"));

            // Rakuten has its own visibility choices. Inactive categories always show the entry
            // for key -1, whatever the stored setting.
            if (CurrentShop.Market.MarketplaceName == Marketplaces.Rakuten) {
                SetupDatabinding(cbxCategoryVisible, RakutenVisible);
                if (category.Aktiv) {
                    // The stored visibility is text. It is parsed into a long, with 0 passed for
                    // text that fails to parse.
                    var rakutenSichtbarId =
                        TextUtils.CatchParseErrors(settings.RakutenSichtbar, long.Parse, (long)0);
                    cbxCategoryVisible.Text = RakutenVisible.Get(rakutenSichtbarId,
                        LanguageModel.GetText("txtShownInCategoryTree"));
                }
                else {
                    cbxCategoryVisible.Text = RakutenVisible.Get(-1L,
                        LanguageModel.GetText("txtDeaktiviert"));
                }
            }
            else {
                SetupDatabinding(cbxCategoryVisible, KategorieAktiv);
                // Other marketplaces only offer active or inactive, keyed 1 and 0.
                var katId = category.Aktiv ? 1L : 0L;
                cbxCategoryVisible.Text = KategorieAktiv.Get(katId, LanguageModel.GetText("txtAktiviert"));
            }

            txbCategoryName.Text = category.Name;
            rtbCategoryDescription.Text = category.Beschreibung;
            txbCategorySEOTitle.Text = category.MetaTitle;

            lblPortalCategoryForCategory.Text = LanguageModel.GetText("txtKeine");
            try {
                // The category's own portal category takes precedence; the parent's inherited one
                // is shown only when none is set.
                var portalPath = category.PortalkategorieName ?? LanguageModel.GetText("txtKeine");
                if (!portalPath.Equals(LanguageModel.GetText("txtKeine")) && TextUtils.HasContent(portalPath)) {
                    lblPortalCategoryForCategory.Text = portalPath;
                    btnAddPortalCategory.Text = LanguageModel.GetText("txtChange");
                    btnRemovePortalCategory.Visible = true;

                    // Only the last segment of a " > " path is shown. For "Fashion > Shoes >
                    // Sneakers", LastIndexOf finds the last separator, +3 skips its three
                    // characters, and "Sneakers" remains.
                    if (lblPortalCategoryForCategory.Text.Contains(" > ")) {
                        var katNameIndex = lblPortalCategoryForCategory.Text.LastIndexOf(" > ") + 3;
                        lblPortalCategoryForCategory.Text = lblPortalCategoryForCategory.Text.Substring(katNameIndex);
                    }
                }
                else {
                    lblPortalCategoryForCategory.Text = category.ParentPortalcategory;
                    if (!TextUtils.HasContent(lblPortalCategoryForCategory.Text)) {
                        lblPortalCategoryForCategory.Text = LanguageModel.GetText("txtKeine");
                        btnAddPortalCategory.Text = LanguageModel.GetText("txtAdd");
                        btnRemovePortalCategory.Visible = false;
                    }
                    else {
                        btnAddPortalCategory.Text = LanguageModel.GetText("txtChange");
                        btnRemovePortalCategory.Visible = true;
                    }

                    if (lblPortalCategoryForCategory.Text.Contains(" > ")) {
                        var katNameIndex = lblPortalCategoryForCategory.Text.LastIndexOf(" > ") + 3;
                        lblPortalCategoryForCategory.Text = lblPortalCategoryForCategory.Text.Substring(katNameIndex);
                    }
                }

                bsiCategoryCurrentPortalcategory.Caption = lblPortalCategoryForCategory.Text;

                lblCategoryMappingForCategory.Text = LanguageModel.GetText("txtKeine");
                // The mapping name comes from the stored settings first, then the category, then
                // the localized "none" text, so the Equals call below never sees null.
                var shopCategoryMappingName = settings.MappingShopkategorieName ?? category.MappingShopkategorieName ??
                    LanguageModel.GetText("txtKeine");
                if (!shopCategoryMappingName.Equals(LanguageModel.GetText("txtKeine")) &&
                    TextUtils.HasContent(shopCategoryMappingName)) {
                    lblCategoryMappingForCategory.Text = shopCategoryMappingName;
                    btnMapShopCategory.Text = LanguageModel.GetText("txtChange");
                    btnUnmapShopCategory.Visible = true;
                }
                else {
                    lblCategoryMappingForCategory.Text = LanguageModel.GetText("txtKeine");
                    btnMapShopCategory.Text = LanguageModel.GetText("txtMap");
                    btnUnmapShopCategory.Visible = false;
                }

                bbiSetCategoryPortalcategory.Enabled = true;
                bbiSetCategoryPortalcategory.SuperTip = CreateToolTip(bbiSetCategoryPortalcategory, null,
                    string.Format(LanguageModel.GetText("txtSetCategoryPortalcategoryToolTip"), category.Name,
                        lblPortalCategoryForCategory.Text),
                    string.Format(LanguageModel.GetText("txtShopMarketplace"), CurrentShop.Name,
                        CurrentShop.Market.Name));

                bbiShopCategoryMapping.Enabled = true;
                bbiShopCategoryMapping.SuperTip = CreateToolTip(bbiShopCategoryMapping, null,
                    string.Format(LanguageModel.GetText("txtShopCategoryMappingToolTip"), category.Name,
                        lblCategoryMappingForCategory.Text),
                    string.Format(LanguageModel.GetText("txtShopMarketplace"), CurrentShop.Name,
                        CurrentShop.Market.Name));

                // The root button toggles: on the current root category it offers delete, on any
                // other category it offers to set it as root.
                if (category.WawiId == CurrentShop.Settings.RootKategorie) {
                    lblRootCategory.Text = LanguageModel.GetText("txtRootKatIs");
                    btnSetRootKat.Text = LanguageModel.GetText("txtDelete");
                    btnSetRootKat.Enabled = true;
                }
                else {
                    lblRootCategory.Text = LanguageModel.GetText("txtRootKatSet");
                    btnSetRootKat.Text = LanguageModel.GetText("txtSet2");
                    btnSetRootKat.Enabled = true;
                }
            }
            catch (Exception e) {
                Log.Verbose(e);
            }
        }

        /// <summary>
        /// Maps each ribbon page to its view. Any other page leaves the current view unchanged.
        /// </summary>
        private void ribbonControl1_SelectedPageChanged(object sender, EventArgs e) {
            if (ribbonControl1.SelectedPage == rbpDashboard) {
                ChangeView(View.DashboardRSS);
            }
            else if (ribbonControl1.SelectedPage == rbpShop) {
                ChangeView(View.ShopSettings);
            }
            else if (ribbonControl1.SelectedPage == rbpArticle) {
                ChangeView(View.ShopArticles);
            }
            else if (ribbonControl1.SelectedPage == rbpCategory) {
                ChangeView(View.ShopCategories);
            }
        }

        private void bbiRSSFeed_ItemClick(object sender, ItemClickEventArgs e) {
            ChangeView(View.DashboardRSS);
        }

        /// <summary>
        /// This button opens the shop settings view.
        /// </summary>
        private void bbiGlobalStatistics_ItemClick(object sender, ItemClickEventArgs e) {
            ChangeView(View.ShopSettings);
        }

        /// <summary>
        /// Opens the settings dialog modally and restarts the application if the language changed.
        /// A missing stored language is treated as "de".
        /// </summary>
        private void bbiSettings_ItemClick(object sender, ItemClickEventArgs e) {
            var lastLanguage = DataModel.UnicornModel.ApplicationSettings.Language ?? "de";
            var settings = new FormSettings(this);
            settings.ShowDialog();
            // A null newLanguage also counts as a change, e.g. "de" compared with null leads to a
            // restart.
            if (!lastLanguage.Equals(settings.newLanguage)) {
                ShowWaitForm(LanguageModel.GetText("txtGUIIsRestarting"));
                // The wait form stays up for five seconds on the UI thread, which is blocked
                // meanwhile, before Application.Restart closes and relaunches the program.
                Thread.Sleep(5000);
                CloseWaitForm();
                System.Windows.Forms.Application.Restart();
            }
        }
    }
}
