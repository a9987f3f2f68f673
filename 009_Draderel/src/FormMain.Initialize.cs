/*
 * Sets up the main ribbon form and handles portal-category assignment for articles. Initialize
 * connects data-model events to grid and progress-bar updates, loads shops and builds the
 * marketplace navigation bar, applies skin and language from the stored application settings, adds
 * a watermark to the article search box and starts timers. InitializeLanguage fills ribbon, grid
 * and button captions through LanguageModel. SetArticlePortalcategory asks the user for a portal
 * category and applies it to the current article or article list. Initialize and
 * SetArticlePortalcategory read and change form fields such as CurrentShop, CurrentArticle and
 * waterMarkActive.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using Draderel.Common;
using Draderel.Common.Enums;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Marketplace;
using Draderel.Utils;
using Control = System.Windows.Forms.Control;

namespace Draderel
{
	/// <summary>
	/// Hauptformular.
	/// </summary>
	public partial class FormMain : RibbonForm
	{
			/// <summary>
			/// The DataModel handlers are attached before LoadShops and StartWawiLoading are called
			/// further down, so article and category events raised by that loading already reach
			/// the grid and progress bars.
			/// </summary>
			private void Initialize()
			{
				Draderel.Common.Settings.ApplicationSettings settings = ApplicationSettings.Load();
				// This value comes from ApplicationSettings.Load() and is separate from the
				// DataModel.UnicornModel.ApplicationSettings object read further down for skin,
				// language and auto-close.
				expandMarketNavBarItem = settings.ExpandMarketNavBarItem;

				// Marks a shop's active state on its navigation bar item. Every item keeps bold
				// and underline, and an inactive shop also gets strikeout; for example,
				// deactivating a shop strikes through its entry, and reactivating it removes the
				// strikeout.
				panelShopSettings.OnShopActiveChanged += (shop, active) =>
				{
					var fontStyle = active
						? FontStyle.Bold | FontStyle.Underline
						: FontStyle.Bold | FontStyle.Underline | FontStyle.Strikeout;

					// The item is found by comparing each item's Tag, cast to Shop, with the
					// changed shop using ==; items whose Tag is not a Shop give null and do not
					// match.
					var navBaritem =
						nbcMarketplaces.Items.FirstOrDefault(nbi => (nbi.Tag as Draderel.Data.Shop) == shop);

					// A shop without an item in the bar is ignored.
					if (navBaritem == null)
					{
						return;
					}

					// A new Font is built because only the style should change; the family and
					// point size are taken from the current font.
					navBaritem.Appearance.Font = new Font(
						navBaritem.Appearance.Font.FontFamily,
						navBaritem.Appearance.Font.SizeInPoints,
						fontStyle
					);
				};


				// Both panels are added to pnlMainRight but start hidden, so the form opens
				// without them showing.
				panelShopSettings.Visible = false;
				panelAdvancedShopSettings.Visible = false;

				pnlMainRight.Controls.Add(panelShopSettings);
				pnlMainRight.Controls.Add(panelAdvancedShopSettings);

				DataModel.OnArticleLoaded += artikel => { UpdateArticleGrid(artikel); };

				DataModel.OnArticleLoadedFinished += shop => { FinishProgressbar(shop); };

				DataModel.OnCategoryProcessed += (count, shop) => { UpdateCategoryProgressBar(count, shop); };

				DataModel.OnCategoriesLoadedFinished += shop => { FinishCategoryProgressbar(shop); };

				DataModel.OnAbortedLoading += shop => { ActionAfterAbort(shop); };

				DataModel.OnUpdateAvailable += ShowUpdateNotification;

				Microsoft.Win32.SystemEvents.SessionSwitch += SystemEvents_SessionSwitch;

				// Shops are deactivated and loaded here only when the current thread is named
				// "UserInterface2"; on any other thread this step is skipped.
				if (Thread.CurrentThread.Name == "UserInterface2")
				{
					ExceptionUtils.DoCatched(() =>
					{
						DataModel.DeactivateFormallyInvalidShops();
						DataModel.LoadShops();
					}, true, Log.LogLevel.Error);
				}

				// The order matters: the allowed marketplaces are fetched first, then the
				// hierarchy is built, and only then can the disallowed entries in it be disabled.
				GetAllowedMarketplaces();

				ShowMarketHierarchy(null);

				DisableDisallowedMarketplaces();

				CheckMultishop();

				ChangeView(View.DashboardRSS, true);

				// appSettings stays null if reading DataModel.UnicornModel.ApplicationSettings
				// fails, and the auto-close check below depends on that. If the skin or language
				// call fails after the read, appSettings is still set.
				ApplicationSettings appSettings = null;
				ExceptionUtils.DoCatched(() =>
				{
					appSettings = DataModel.UnicornModel.ApplicationSettings;
					UserLookAndFeel.Default.SetSkinStyle(appSettings.Skin);
					LanguageModel.Change(appSettings.Language);
				}, false, Log.LogLevel.Warning);


				try
				{
					// Wawi loading starts only with an active licence; an exception is logged as a
					// warning and the rest of the initialization still runs.
					if (licenceActive)
					{
						DataModel.StartWawiLoading();
					}
				}
				catch (Exception ex)
				{
					Log.Warning(ex);
				}

				// The box starts with the localized "txtSearch" text in gray as a placeholder.
				// waterMarkActive tells the placeholder apart from a real search term.
				txtArticleSearch.ForeColor = Color.Gray;
				txtArticleSearch.Text = LanguageModel.GetText("txtSearch");

				// On focus the placeholder is removed once and the text turns black. If the user
				// leaves the box empty, the placeholder comes back; if "abc" was typed, it stays.
				txtArticleSearch.GotFocus += (source, e) =>
				{
					if (waterMarkActive)
					{
						waterMarkActive = false;
						txtArticleSearch.Text = "";
						txtArticleSearch.ForeColor = Color.Black;
					}
				};

				txtArticleSearch.LostFocus += (source, e) =>
				{
					if (!waterMarkActive && string.IsNullOrEmpty(txtArticleSearch.Text))
					{
						waterMarkActive = true;
						txtArticleSearch.Text = LanguageModel.GetText("txtSearch");
						txtArticleSearch.ForeColor = Color.Gray;
					}
				};

				// The auto-close timer is hooked and started only when the settings could be read
				// and AutoCloseGUI is set.
				if (appSettings != null && appSettings.AutoCloseGUI)
				{
					ExceptionUtils.DoCatched(() =>
					{
						AutoCloseTimer.Elapsed += AutoCloseTimer_Elapsed;

						StartAutoCloseTimer();
					}, true, Log.LogLevel.Warning);
				}


				// TimeSpan.FromMinutes(1) gives 60000 ms, and AutoReset makes the timer fire every
				// minute. System.Timers.Timer raises Elapsed on a thread-pool thread, not on the
				// UI thread.
				checkServicesTimer = new System.Timers.Timer(TimeSpan.FromMinutes(1).TotalMilliseconds)
					{AutoReset = true};
				checkServicesTimer.Elapsed += (sender, args) =>
				{
					// Each service proxy has its own try block, so if one IsRunning or Stop call
					// throws, the remaining services are still checked and stopped.
					try
					{
						if (CoreServiceProxy.IsRunning())
						{
							CoreServiceProxy.Stop();
						}
					}
					catch (Exception ex)
					{
						Log.Warning(ex);
					}

					try
					{
						if (UpdateServiceProxy.IsRunning())
						{
							UpdateServiceProxy.Stop();
						}
					}
					catch (Exception ex)
					{
						Log.Warning(ex);
					}

					try
					{
						if (DeletionServiceProxy.IsRunning())
						{
							DeletionServiceProxy.Stop();
						}
					}
					catch (Exception ex)
					{
						Log.Warning(ex);
					}

					try
					{
						if (OrderServiceProxy.IsRunning())
						{
							OrderServiceProxy.Stop();
						}
					}
					catch (Exception ex)
					{
						Log.Warning(ex);
					}

					try
					{
						if (StockServiceProxy.IsRunning())
						{
							StockServiceProxy.Stop();
						}
					}
					catch (Exception ex)
					{
						Log.Warning(ex);
					}

					try
					{
						if (WawiServiceProxy.IsRunning())
						{
							WawiServiceProxy.Stop();
						}
					}
					catch (Exception ex)
					{
						Log.Warning(ex);
					}
					
					try
					{
						if (RessourcesServiceProxy.IsRunning())
						{
							RessourcesServiceProxy.Stop();
						}
					}
					catch (Exception ex)
					{
						Log.Warning(ex);
					}

					// Processes are killed by name only when running as administrator. A single
					// try block covers the whole list, so an exception stops the names that follow
					// it.
					if (AdminUtils.IsAdministrator())
					{
						try
						{
							ProcessUtils.KillProcesses("Core");
							ProcessUtils.KillProcesses("UpdateService");
							ProcessUtils.KillProcesses("Logistican");
							ProcessUtils.KillProcesses("OrderService");
							ProcessUtils.KillProcesses("StockService");
							ProcessUtils.KillProcesses("DeletionService");
							ProcessUtils.KillProcesses("WawiService");
							ProcessUtils.KillProcesses("RessourcesService");
							ProcessUtils.KillProcesses("Updater");
						}
						catch (Exception ex)
						{
							Log.Warning(ex);
						}
					}
				};
				// The first tick comes one interval, one minute, after Start.
				checkServicesTimer.Start();
			}
		
			
		   
		   
		   
		   /// <summary>
		   /// Most captions are looked up by key through LanguageModel.GetText. The literal German
		   /// strings stay the same whatever the chosen language.
		   /// </summary>
		   private void InitializeLanguage()
		   {
			   bbiDeleteShop.Caption = LanguageModel.GetText("txtDeleteShop");
			   bbiResetShop.Caption = "Shop zurücksetzen";
			   bsiArticleCurrentPortalcategory.Caption = LanguageModel.GetText("txtTestShort");
			   bbiSetArticlePortalcategory.Caption = LanguageModel.GetText("txtPortalcategory");
			   bsiCurrentShop.Caption = LanguageModel.GetText("txtMyShop");
			   bsiCurrentCategory.Caption = LanguageModel.GetText("txtTestShort");
			   bsiCategoryCurrentPortalcategory.Caption = LanguageModel.GetText("txtPortalTest");
			   bbiSetCategoryPortalcategory.Caption = LanguageModel.GetText("txtPortalcategory");
			   bciArticleActive.Caption = LanguageModel.GetText("txtArticleEverytimeActive");
			   bciArticleInactive.Caption = LanguageModel.GetText("txtArticleEverytimeInactive");
			   bbiArticleDetails.Caption = "Artikeldetails öffnen";
			   bbiVersandKlassenMapping.Caption = LanguageModel.GetText("txtShippingClassMapping");
			   bbiKontakt.Caption = LanguageModel.GetText("txtContact");
			   bbiAbout.Caption = LanguageModel.GetText("txtAbout");
			   bbiLog.Caption = LanguageModel.GetText("txtLog");
			   bbiSettings.Caption = LanguageModel.GetText("txtSettings");
			   bbiArticleFilter.Caption = LanguageModel.GetText("txtFilter");
			   bbiKundecenter.Caption = LanguageModel.GetText("txtKundencenter");
			   bbiLizenz.Caption = LanguageModel.GetText("txtLicence");
			   bbiShopWawiAccess.Caption = LanguageModel.GetText("txtWawiAccess");
			   bbiShopSettings.Caption = LanguageModel.GetText("txtSettings");
			   bbiPurgeShop.Caption = LanguageModel.GetText("txtPurgeShop");
			   bbiShopAdvancedSettings.Caption = LanguageModel.GetText("txtAdvancedSettings");
			   bbiNewMarketplace.Caption = LanguageModel.GetText("txtMarketplace");
			   bbiShopMarketAccess.Caption = LanguageModel.GetText("txtMarketAccess");
			   bbiShopOrders.Caption = LanguageModel.GetText("txtOrders");
			   bbiRSSFeed.Caption = LanguageModel.GetText("txtÜbersicht");
			   bbiPriceAdaption.Caption = LanguageModel.GetText("txtPriceAdaption");
			   bbiTemplates.Caption = LanguageModel.GetText("txtTemplates");
			   bbiUpdateAllArticle.Caption = LanguageModel.GetText("txtAllArticle");
			   bbiShopCategoryMapping.Caption = LanguageModel.GetText("txtShopCategory");
			   // Expand and collapse get the same caption; the group texts "aufklappen" and
			   // "einklappen" tell them apart on the ribbon.
			   bbiExpandAllCategories.Caption = "Alle Kategorien";
			   bbiImplodeAllCategories.Caption = "Alle Kategorien";
		       bbiLieferzeiten.Caption = LanguageModel.GetText("txtDeliveryTimes");
			   bbiVersandkosten.Caption = LanguageModel.GetText("txtShippingcosts");
			   bbiZahlungsarten.Caption = LanguageModel.GetText("txtPaymentOptions");
			   bbiZahlungsziel.Caption = "Zahlungsziele";

			   rbpDashboard.Text = LanguageModel.GetText("txtDashboard");
			   rbgGenerall.Text = LanguageModel.GetText("txtGeneral");
			   rpgDashboardHelp.Text = LanguageModel.GetText("txtHelp");
			   rpgDashboardKundencenter.Text = LanguageModel.GetText("txtTelmevikSoftware");
			   bbiTeamviewer.Caption = LanguageModel.GetText("txtFernwartung");
			   bbiDatenbank.Caption = LanguageModel.GetText("txtManageDatabases");
			   bbiBackup.Caption = LanguageModel.GetText("txtCreateBackup");
			   bbiUpdaten.Caption = LanguageModel.GetText("txtDraderelUpdate");
			   rpgDashboardSettings.Text = LanguageModel.GetText("txtSettings");
			   rpgNewMarketplace.Text = LanguageModel.GetText("txtAdd");
		       rbpShop.Text = LanguageModel.GetText("txtShop");
			   rpg.Text = LanguageModel.GetText("txtAktionen");
			   rbpArticle.Text = LanguageModel.GetText("txtArticle");
			   rpgArticlePortalcategory.Text = LanguageModel.GetText("txtSetzen");
			   rpgArticleFilter.Text = LanguageModel.GetText("txtSet");
			   rpgArticlePriceAdaption.Text = LanguageModel.GetText("txtSet");
			   rpgTemplates.Text = LanguageModel.GetText("txtSet");
			   rpgUpdate.Text = LanguageModel.GetText("txtUpdate");
			   rbpCategory.Text = LanguageModel.GetText("txtCategory");
			   rpgCategoryPortalcategory.Text = LanguageModel.GetText("txtSetzen");
			   rpgCategoryShopcategory.Text = LanguageModel.GetText("txtMappen");
			   rpgCategoryExpand.Text = "aufklappen";
			   rpgCategoryImplode.Text= "einklappen";
			   rpgSearchCategory.Text = "Kategorie suchen";
			   
			   colGesammtkosten.Caption = LanguageModel.GetText("txtGesamtkosten");
			   colKunde.Caption = LanguageModel.GetText("txtKunde");
			   colShopId.Caption = LanguageModel.GetText("txtOrderNumberShort");
			   colAktiv.Caption = LanguageModel.GetText("txtAktiv");
			   colHersteller.Caption = LanguageModel.GetText("txtHersteller");
			   
			   repositoryItemCheckEdit1.Caption = LanguageModel.GetText("txtCheck");
			   repositoryItemCheckEdit2.Caption = LanguageModel.GetText("txtCheck");

			   grbCategoryInfo.Text = LanguageModel.GetText("txtCategories");
			   lblCategoryMappingForCategory.Text = LanguageModel.GetText("txtKeine");
			   lblCategoryMapping.Text = LanguageModel.GetText("txtShopCategory") + ":";
			   btnMapShopCategory.Text = LanguageModel.GetText("txtMap");
			   btnUnmapShopCategory.Text = "Shopkategorie Mapping aufheben";
			   lblPortalCategoryForCategory.Text = LanguageModel.GetText("txtKeine");
			   lblPortalcategory.Text = LanguageModel.GetText("txtPortalcategory") + ":";
			   btnAddPortalCategory.Text = LanguageModel.GetText("txtAdd");
			   btnRemovePortalCategory.Text = "Portalkategorie löschen";
			   btnSetCategoryDefault.Text = LanguageModel.GetText("txtStandard");
			   btnSaveCategory.Text = LanguageModel.GetText("txtSave");
			   btnCancelCategoryChanges.Text = LanguageModel.GetText("txtVerwerfen");

			   btnErrorArticle.Text = LanguageModel.GetText("txtFailure");
			   btnAllArticle.Text = LanguageModel.GetText("txtAll");
			   btnSearchAticle.Text = LanguageModel.GetText("txtSearch");

			   bbiNewLogistican.Caption = LanguageModel.GetText("txtLogistican");
			   // Name receives the localized "txtDraderel" text, while the window title shows the
			   // instance name from UnicornInstance.
			   Name = LanguageModel.GetText("txtDraderel");
			   bbiFeedbackManager.Caption = LanguageModel.GetText("txtFeedbackManager");
			   bbiMeinPaketMapping.Caption = LanguageModel.GetText("txtVakoMapping");
			   bbiHitmeisterAttributMapping.Caption = LanguageModel.GetText("txtAttributMapping");

			   Text = "unicorn 2 (" + UnicornInstance.InstanceName + ")";

			   // The button caption "Neu" and the group text "laden" read together on the ribbon.
			   bbiReloadCategories.Caption = "Neu";
			   rpgCategoryReload.Text = "laden";
	 }

		
		  /// <summary>
		  /// Setze die Portalkategorie eines oder mehrerer Artikel.
		  /// </summary>
		  private void SetArticlePortalcategory()
		  {
			  // A shop and either a single article or an article list are required; otherwise
			  // nothing happens.
			  if (CurrentShop == null)
			  {
				  return;
			  }

			  if (CurrentArticle == null && CurrentArticleList == null)
			  {
				  return;
			  }

			  ExceptionUtils.DoCatched(() =>
			  {
				  // Each return inside this lambda ends the whole operation, because the lambda is
				  // the method's entire body. Shops whose marketplace lacks
				  // Features.Portalcategories get a message and no change.
				  MarketplaceConnector marketplace = MarketplaceConnectors.Create(CurrentShop.UnicornShop);

				  if (!marketplace.Supports(Features.Portalcategories))
				  {
					  MessageBoxUnicorn.Show(CurrentShop.Market.Name + " " +
					                         LanguageModel.GetText("txtNoPortalcatSupport"));
					  return;
				  }

				  // Single mode applies when an article is selected and the list is null or holds
				  // one entry. For example, with CurrentArticle set and three articles in the
				  // list, singleArticle stays false and all three are updated.
				  bool singleArticle = false;
				  if (CurrentArticle != null)
				  {
					  if (CurrentArticleList == null || CurrentArticleList.Count == 1)
					  {
						  singleArticle = true;
					  }
				  }

				  string portalCategoryId;
				  string portalCategoryName;
				  // The dialog gets the current article only in single mode. Cancelling it leaves
				  // everything unchanged, and the id and name are copied out before the form is
				  // disposed.
				  using (FormPortalCategory form =
				         new FormPortalCategory(CurrentShop, singleArticle ? CurrentArticle : null))
				  {
					  if (form.ShowDialog() != DialogResult.OK)
					  {
						  return;
					  }

					  portalCategoryId = form.Portalcategory.ID;
					  portalCategoryName = form.Portalcategory.Category.ToString();
				  }

				  // The chosen id is kept as the shop's FallbackPortalId and saved only when it is
				  // non-empty and differs, so picking the same category again skips the save.
				  ExceptionUtils.DoCatched(() =>
				  {
					  if (portalCategoryId.HasContent() && CurrentShop.Settings.FallbackPortalId != portalCategoryId)
					  {
						  CurrentShop.Settings.FallbackPortalId = portalCategoryId;
						  DataModel.SaveShop(CurrentShop);
					  }
				  }, false, Log.LogLevel.Warning);

				  if (singleArticle)
				  {
					  SetOneArticlePortalcategory(CurrentArticle, portalCategoryId, portalCategoryName);
				  }
				  else
				  {
					  foreach (var article in CurrentArticleList)
					  {
						  SetOneArticlePortalcategory(article, portalCategoryId, portalCategoryName);
					  }
				  }

				  // Attributes for the category are imported once, after all the articles have
				  // been assigned.
				  ImportAttributes(marketplace, CurrentShop, portalCategoryId, portalCategoryName, false);

				  // When the grid shows another list, it is rebound to the shop's full article
				  // list; setting null first clears the old binding.
				  if (gdcArticle.DataSource != CurrentShop.Articles)
				  {
					  gdcArticle.DataSource = null;
					  gdcArticle.DataSource = CurrentShop.Articles;
				  }

				  gdcArticle.RefreshDataSource();
				  gdcArticle.Refresh();
				  Refresh();
			  }, true, Log.LogLevel.Error);
		  }
	}
}
