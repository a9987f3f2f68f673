/*
 * Saves per-shop settings when the user leaves a settings page of the main form, and switches the
 * right-hand panel between the dashboard and the shop views. ChangeView tears down the current
 * view, hiding or removing its panel and, if asked, saving it through one of the Save methods;
 * then ShowView builds the new view and selects the matching ribbon page. When a change needs the
 * shop reloaded, RefreshShop or ChangeWawiAccess sets AbortReason to Update and then either flags
 * a running load to abort or calls ActionAfterAbort at once. ActionAfterAbort clears cached data,
 * prunes filters and restarts Wawi loading. CurrentShop, currentView and the panel fields are
 * shared by all of these methods.
 */
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraNavBar;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Controls;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Marketplace;
using JTLAccess = Draderel.Common.Settings.Access.JTLAccess;

namespace Draderel
{
	public partial class FormMain : RibbonForm
	{
		/// <summary>
		/// Reads the edited shop from the settings panel and, for an inactive shop or an active
		/// non-logistician shop with a sync switched off, asks the user modal questions before
		/// persisting it. Exceptions are only logged verbosely and not rethrown, so ChangeView
		/// carries on switching even when the save failed.
		/// </summary>
		private void SaveShopSettings()
		{
			try
			{
				Shop shop = this.panelShopSettings.Save();
				string shopId = shop.Id.ToString();
				string shopName = shop.Name;
				if (!shop.Settings.ShopAktiv)
				{
					// The answer replaces the flag: it becomes true only if the user picks the
					// activation button (DialogResult.OK), and otherwise stays false.
					shop.Settings.ShopAktiv = AskForSetShopAktiv(shopId, shopName);
				}
				if (shop.Settings.ShopAktiv && !shop.UnicornShop.IsLogistican)
				{
					// The article sync question is asked only when sync is off and the marketplace
					// connector does not report SyncArticles support.
					if (!shop.Settings.SyncArtikel && !MarketplaceConnectors.Create(shop.UnicornShop).Supports(Features.SyncArticles))
					{
						shop.Settings.SyncArtikel = AskForSetSyncArtikel(shopId, shopName);
					}
					if (!shop.Settings.SyncBestellungen)
					{
						shop.Settings.SyncBestellungen = AskForSetSyncBestellungen(shopId, shopName);
					}
					// Only shops not on the old connector are checked; when no default shipping
					// slot is set, the user is told and FormFallbackVersandart is opened modally
					// on the same shop object before it is saved below.
					if (!shop.Wawi.IsOldConnector && !IsVersandartConfigured(shop.Settings))
					{
						MessageBoxUnicorn.Show(forceModal: true, "Es wurde keine gemappte Versandart für den Shop\r\n" + shopName + " gefunden.\r\nFür einen reibungslosen Bestellungsabgleich benötigt die\r\nWawi jedoch zwingend mindestens ein Versandmapping.\r\n\r\nBitte wählen Sie im nachfolgenden Fenster bitte für jede Lieferlandgruppe,\r\ndie Sie beliefern mindestens eine Versandart aus.");
						FormFallbackVersandart formFallbackVersandart = new FormFallbackVersandart(shop);
						((Form)formFallbackVersandart).ShowDialog();
					}
				}
				// The shop is persisted whatever the user answered; declined prompts simply leave
				// the flags false.
				DataModel.SaveShop(shop);
				// The panel decides whether the edit requires a reload; RefreshShop then aborts or
				// restarts loading for CurrentShop.
				if (this.panelShopSettings.ShopNeedsRefresh)
				{
					this.RefreshShop();
				}
			}
			catch (Exception ex)
			{
				Log.Verbose("Exception occured: {0}", ex.Message);
			}
		}

		/// <summary>
		/// The OK button is the one labelled to activate the shop, so true means the user chose to
		/// activate it.
		/// </summary>
		private static bool AskForSetShopAktiv(string shopId, string shopName)
		{
			return MessageBoxUnicornWithButtons.Show("FormMain", "AskForSetShopAktiv", shopId, forceModal: true, "Shop aktivieren", "Weiterhin inaktiv lassen", "Achtung", "Der Shop\r\n" + shopName + "\r\nist derzeit nicht aktiv geschaltet.\r\n\r\nEin inaktiver Shop wird von unicorn 2 nicht abgeglichen.\r\nSoll der Shop weiterhin inaktiv bleiben?") == DialogResult.OK;
		}

		private static bool AskForSetSyncArtikel(string shopId, string shopName)
		{
			return MessageBoxUnicornWithButtons.Show("FormMain", "AskForSetSyncArtikel", shopId, "Artikelabgleich", forceModal: true, "Artikelabgleich aktivieren", "Artikelabgleich deaktiviert lassen", "Achtung", "Der Shop\r\n" + shopName + "\r\nhat derzeit den Artikelabgleich nicht aktiviert.\r\n\r\nBei einem deaktivierten Artikelabgleich synchronisiert unicorn 2\r\nkeine Artikeldetails, d.h. keine Änderungen an Artikeln wie Bestände,\r\nPreise, Beschreibungen, Bilder, neue Artikel, gelöschte Artikel, etc.\r\n\r\nSoll der Artikelabgleich weiterhin deaktiviert bleiben?") == DialogResult.OK;
		}

		private static bool AskForSetSyncBestellungen(string shopId, string shopName)
		{
			return MessageBoxUnicornWithButtons.Show("FormMain", "AskForSetSyncBestellungen", shopId, "Bestellungsabgleich", forceModal: true, "Bestellungsabgleich aktivieren", "Bestellungsabgleich deaktiviert lassen", "Achtung", "Der Shop\r\n" + shopName + "\r\nhat derzeit den Bestellungsabgleich nicht aktiviert.\r\n\r\nBei einem deaktivierten Bestellungsabgleich holt unicorn 2\r\nkeine neuen Bestellungen vom Marktplatz und\r\nsendet keine Versanddaten, Stornierungen, etc. an den Marktplatz\r\n\r\nSoll der Bestellungsabgleich weiterhin deaktiviert bleiben?") == DialogResult.OK;
		}

		/// <summary>
		/// Returns true as soon as any of the 25 default shipping ids (five slots each for the De,
		/// Au, Ch, Eu and Wo groups) is above zero; zero or a negative value counts as unset.
		/// Example: with only DefaultShippingEu3 = 7, every check up to Eu3 fails and Eu3 returns
		/// true. Null settings throw ArgumentException.
		/// </summary>
		private static bool IsVersandartConfigured(ShopSettings settings)
		{
			if (settings == null)
			{
				throw new ArgumentException();
			}
			if (settings.DefaultShippingDe1 > 0)
			{
				return true;
			}
			if (settings.DefaultShippingDe2 > 0)
			{
				return true;
			}
			if (settings.DefaultShippingDe3 > 0)
			{
				return true;
			}
			if (settings.DefaultShippingDe4 > 0)
			{
				return true;
			}
			if (settings.DefaultShippingDe5 > 0)
			{
				return true;
			}
			if (settings.DefaultShippingAu1 > 0)
			{
				return true;
			}
			if (settings.DefaultShippingAu2 > 0)
			{
				return true;
			}
			if (settings.DefaultShippingAu3 > 0)
			{
				return true;
			}
			if (settings.DefaultShippingAu4 > 0)
			{
				return true;
			}
			if (settings.DefaultShippingAu5 > 0)
			{
				return true;
			}
			if (settings.DefaultShippingCh1 > 0)
			{
				return true;
			}
			if (settings.DefaultShippingCh2 > 0)
			{
				return true;
			}
			if (settings.DefaultShippingCh3 > 0)
			{
				return true;
			}
			if (settings.DefaultShippingCh4 > 0)
			{
				return true;
			}
			if (settings.DefaultShippingCh5 > 0)
			{
				return true;
			}
			if (settings.DefaultShippingEu1 > 0)
			{
				return true;
			}
			if (settings.DefaultShippingEu2 > 0)
			{
				return true;
			}
			if (settings.DefaultShippingEu3 > 0)
			{
				return true;
			}
			if (settings.DefaultShippingEu4 > 0)
			{
				return true;
			}
			if (settings.DefaultShippingEu5 > 0)
			{
				return true;
			}
			if (settings.DefaultShippingWo1 > 0)
			{
				return true;
			}
			if (settings.DefaultShippingWo2 > 0)
			{
				return true;
			}
			if (settings.DefaultShippingWo3 > 0)
			{
				return true;
			}
			if (settings.DefaultShippingWo4 > 0)
			{
				return true;
			}
			if (settings.DefaultShippingWo5 > 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Takes the edited shop from the advanced settings panel and persists it inside
		/// ExceptionUtils.DoCatched at BUG log level with throwException set.
		/// </summary>
		private void SaveAdvancedShopSettings()
		{
			Shop shop = default(Shop);
			ExceptionUtils.DoCatched(delegate
			{
				shop = this.panelAdvancedShopSettings.Save();
				DataModel.SaveShop(shop);
			}, throwException: true, Log.LogLevel.BUG);
		}

		/// <summary>
		/// Does nothing when no market access panel was ever built or no shop is selected. The
		/// settings are written to the Unicorn database under the "GUI" key and the shop is saved
		/// only when the panel's SaveSettings returns true.
		/// </summary>
		private void SaveMarketAccess(Shop shop)
		{
			if (this.panelMarketAccess == null || this.CurrentShop == null)
			{
				return;
			}
			ExceptionUtils.DoCatched(delegate
			{
				if (this.panelMarketAccess.SaveSettings())
				{
					ExceptionUtils.DoCatched(delegate
					{
						DatabaseConnector.DoWithUnicorn(delegate(DatabaseConnector unicorn)
						{
							// This uses CurrentShop.UnicornShop together with shop.Settings;
							// ChangeView passes CurrentShop, so both refer to the same shop there.
							SettingsConnector.SaveSettings(unicorn, "GUI", this.CurrentShop.UnicornShop, shop.Settings, true);
						});
					}, throwException: true, Log.LogLevel.HARDWARN);
					DataModel.SaveShop(shop);
				}
			}, throwException: true, Log.LogLevel.BUG);
		}

		/// <summary>
		/// The return value of the panel's SaveSettings is not checked here, so the shop is saved
		/// whenever the panel and a current shop exist.
		/// </summary>
		private void SaveWawiAccess(Shop shop)
		{
			if (this.panelWawiAccess != null && this.CurrentShop != null)
			{
				ExceptionUtils.DoCatched(delegate
				{
					this.panelWawiAccess.SaveSettings();
					DataModel.SaveShop(shop);
				}, throwException: true, Log.LogLevel.BUG);
			}
		}

		private void RefreshShop()
		{
			// AbortReason is set first so that whichever path ends up in ActionAfterAbort treats
			// it as an update and restarts loading.
			CurrentShop.AbortReason = AbortReason.Update;
			ExceptionUtils.DoCatched(delegate
			{
				// While a load is running, only AbortLoading is set and the running load is left
				// to act on it; otherwise the reload is done here directly.
				if (CurrentShop.IsLoading)
				{
					CurrentShop.AbortLoading = true;
				}
				else
				{
					ActionAfterAbort(CurrentShop);
				}
			}, throwException: true, Log.LogLevel.BUG);
		}

		/// <summary>
		/// Saves the Wawi access panel and, when the connection fields changed, waits until the
		/// stored settings show the new values before reloading the shop. Calls from a worker
		/// thread are marshalled to the UI thread with Invoke and return immediately.
		/// </summary>
		public void ChangeWawiAccess(bool forceRefresh = false)
		{
			JTLAccess alt = new JTLAccess();
			if (base.InvokeRequired && !base.Disposing)
			{
				base.Invoke(new MethodInvoker(delegate ()
				{
					this.ChangeWawiAccess(false);
				}));
				return;
			}

			ExceptionUtils.DoCatched(delegate
			{
				// A snapshot of the access is taken before the save so it can be compared with the
				// values afterwards; until then alt is just an empty JTLAccess.
				alt = this.CopyJtlAccess(this.CurrentShop.Settings.JtlAccess);
				SaveWawiAccess(this.CurrentShop);
			}, throwException: true, Log.LogLevel.BUG);
			// Without forceRefresh, nothing is compared or reloaded when the Wawi panel was never
			// created.
			if (!forceRefresh && this.panelWawiAccess == null)
			{
				return;
			}
			if (this.CurrentShop == null || alt == null)
			{
				return;
			}
			ExceptionUtils.DoCatched(delegate
			{
				JTLAccess neuShould;
				JTLAccess neu = this.CopyJtlAccess(this.CurrentShop.Settings.JtlAccess);
				this.CurrentShop.AbortReason = AbortReason.Update;

				// A mismatch in Instance, User, Password or Database marks the change as essential
				// and defers the reload to the timer. Equal values reload at once through
				// ActionAfterAbort with AbortReason Update.
				if (!this.CompareJTlAccess(alt, neu))
				{
					this.CurrentShop.EssentialSettingChanged = true;
					// This first load only sets up the captured variables; each tick reloads the
					// settings and overwrites neuShould.
					ShopSettings settings = DataModel.UnicornModel.LoadSettings(CurrentShop.UnicornShop);
					neuShould = settings.JtlAccess;
					// The timer fires one millisecond after each check and keeps reloading the stored
					// settings until they hold the access just saved. Only then does the shop reload
					// start and the timer stop itself. Elapsed runs on the UI thread, and a tick that
					// finds no match starts the timer again.
					System.Timers.Timer timer = new System.Timers.Timer(1.0)
					{
						AutoReset = false,
						SynchronizingObject = this
					};
					timer.Elapsed += delegate (object s, ElapsedEventArgs a)
					{
						// With no shop selected, the tick just restarts the one-shot timer and
						// tries again later.
						if (CurrentShop == null)
						{
							((System.Timers.Timer)s).Start();
							return;
						}
						settings = DataModel.UnicornModel.LoadSettings(CurrentShop.UnicornShop);
						neuShould = settings.JtlAccess;
						System.Timers.Timer father = (System.Timers.Timer)s;
						// A match means the database now holds the saved access; the
						// abort-or-reload step then mirrors RefreshShop.
						if (this.CompareJTlAccess(neu, neuShould))
						{
							if (CurrentShop.IsLoading)
							{
								CurrentShop.AbortLoading = true;
							}
							else
							{
								ActionAfterAbort(CurrentShop);
							}
							// Stop, Close and Dispose each run in their own DoCatched with
							// throwException false, so a failure in one does not skip the others.
							ExceptionUtils.DoCatched(delegate
							{
								father.Stop();
							}, throwException: false, Log.LogLevel.HARDWARN);
							ExceptionUtils.DoCatched(delegate
							{
								father.Close();
							}, throwException: false, Log.LogLevel.HARDWARN);
							ExceptionUtils.DoCatched(delegate
							{
								father.Dispose();
							}, throwException: false, Log.LogLevel.HARDWARN);
						}
						else
						{
							father.Start();
						}
					};
					timer.Start();
				}
				else
				{
					this.ActionAfterAbort(CurrentShop);
				}
			}, throwException: true, Log.LogLevel.BUG);
		}

		/// <summary>
		/// Finishes an abort for the shop; a null shop is ignored. For Update or NotSecified it
		/// clears articles and/or categories according to AbortTyp and prunes filters, and only
		/// Update restarts Wawi loading. Delete removes the shop and redraws the market hierarchy.
		/// Example: Update with AbortTyp Categories keeps the articles, clears the categories,
		/// prunes filters and starts loading.
		/// </summary>
		private void ActionAfterAbort(Shop shop)
		{
			if (shop == null)
			{
				return;
			}
			ExceptionUtils.DoCatched(delegate
			{
				shop.AbortLoading = false;
				if (shop.AbortReason == AbortReason.Update || shop.AbortReason == AbortReason.NotSecified)
				{
					if (shop.AbortTyp == AbortTyp.All || shop.AbortTyp == AbortTyp.Articles)
					{
						shop.ArticlesClear();
					}
					if (shop.AbortTyp == AbortTyp.All || shop.AbortTyp == AbortTyp.Categories)
					{
						// Categories are cleared under a lock on the collection object itself.
						lock (shop.Categories)
						{
							shop.Categories.Clear();
						}
					}
					RemoveShopSpecificFilter(shop);
					if (shop.AbortReason == AbortReason.Update)
					{
						DataModel.StartWawiLoading(shop);
					}
				}
				if (shop.AbortReason == AbortReason.Delete)
				{
					DataModel.RemoveShop(shop);
					this.ShowMarketHierarchy(shop, true);
				}
				// The reason is reset so a later abort that sets no reason is handled as
				// NotSecified.
				shop.AbortReason = AbortReason.NotSecified;
			}, throwException: true, Log.LogLevel.BUG);
		}

		/// <summary>
		/// Iterates over a copy of ArticleFilter because matching filters are removed from the live
		/// list inside the loop. Filters of type Marktplaetze_Global, Marktplaetze_GlobalMySql or
		/// Versandklasse are removed from the shop and the data model, and every other filter is
		/// saved again.
		/// </summary>
		private void RemoveShopSpecificFilter(Shop shop)
		{
			using (List<Filter>.Enumerator enumerator = new List<Filter>(shop.ArticleFilter).GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Filter filter = enumerator.Current;
					ExceptionUtils.DoCatched(delegate
					{
						if (filter.Type != FilterArtikel.Marktplaetze_Global && filter.Type != FilterArtikel.Marktplaetze_GlobalMySql && filter.Type != FilterArtikel.Versandklasse)
						{
							DataModel.SaveFilter(shop, filter);
						}
						else
						{
							shop.ArticleFilter.Remove(filter);
							DataModel.RemoveFilter(shop, filter);
						}
					}, throwException: true, Log.LogLevel.BUG);
				}
			}
		}

		/// <summary>
		/// Builds a separate JTLAccess with the same five fields, so later edits to the shop's
		/// access do not change the copy.
		/// </summary>
		private JTLAccess CopyJtlAccess(JTLAccess source)
		{
			return new JTLAccess
			{
				Company = source.Company,
				Instance = source.Instance,
				Database = source.Database,
				Password = source.Password,
				User = source.User
			};
		}

		/// <summary>
		/// Returns true (treated as unchanged) when either side is null, so a missing value never
		/// triggers a reload. Company is not part of the comparison, and strings are compared
		/// case-sensitively.
		/// </summary>
		private bool CompareJTlAccess(JTLAccess lhs, JTLAccess rhs)
		{
			if (lhs == null || rhs == null)
			{
				return true;
			}
			return lhs.Instance == rhs.Instance && lhs.User == rhs.User && lhs.Password == rhs.Password && lhs.Database == rhs.Database;
		}

		private void SaveMarketSettings(Shop shop)
		{
		}

		/// <summary>
		/// Throws on a null shop and silently skips logistician shops and connectors without
		/// ExistingArticleMapping. Only on OK is the article mapper opened modally with a new
		/// UnicornLogin, and the auto-close timer is stopped around that dialog.
		/// </summary>
		private static void AskShowArtikelMapper(Shop shop)
		{
			if (shop == null)
			{
				throw new ArgumentNullException("shop");
			}
			if (shop.UnicornShop.IsLogistican)
			{
				return;
			}
			if (!MarketplaceConnectors.Create(shop.UnicornShop).Supports(Features.ExistingArticleMapping))
			{
				return;
			}
			if (MessageBoxUnicornWithButtons.Show(forceModal: true, "Jetzt erneut mappen", "Nicht erneut mappen", "Erneut mappen?", "Sollen bereits auf dem Marktplatz existierende Artikel\r\nmit Wawi Artikeln erneut verknüpft werden?") != DialogResult.OK)
			{
				return;
			}
			StopAutoCloseTimer();
			UnicornLogin unicorn = new UnicornLogin();
			FormFactoryArtikelMapper.GetForm(shop, unicorn).ShowDialog();
			StartAutoCloseTimer();
		}

		/// <summary>
		/// Does nothing while the form is being disposed. currentView still holds the previous view
		/// here because ChangeView updates it afterwards; that is what lets the article mapping
		/// question fire when the user leaves market access.
		/// </summary>
		private void ShowView(View newView)
		{
			if (base.Disposing)
			{
				return;
			}
			try
			{
				if (this.CurrentShop != null && currentView == View.ShopMarketAccess && newView != View.ShopMarketAccess)
				{
					AskShowArtikelMapper(CurrentShop);
				}
			}
			catch (Exception e)
			{
				// A failure in the mapping question is only logged, and the view switch continues.
				Log.ReleaseVerbose(e);
			}
			ExceptionUtils.DoCatched(delegate
			{
				// Each shop case shows the shop ribbon, builds or reveals its panel and selects
				// its ribbon page. There is no case for View.ShopMarketSettings, so nothing is
				// shown for it.
				switch (newView)
				{
				case View.DashboardRSS:
					this.SetCurrentShop(null);
					this.ShowDashboard();
					this.ribbonControl1.SelectedPage = this.rbpDashboard;
					break;
				case View.ShopSettings:
					this.ShowRibbonEnterShop();
					this.ShowShopSettings();
					this.ribbonControl1.SelectedPage = this.rbpShop;
					break;
				case View.ShopAdvancedSettings:
					this.ShowRibbonEnterShop();
					this.ShowAdvancedShopSettings();
					this.ribbonControl1.SelectedPage = this.rbpShop;
					break;
				case View.ShopWawiAccess:
					this.ShowRibbonEnterShop();
					this.ShowWawiAccess();
					this.ribbonControl1.SelectedPage = this.rbpShop;
					break;
				case View.ShopMarketAccess:
					this.ShowRibbonEnterShop();
					this.ShowMarketAccess();
					this.ribbonControl1.SelectedPage = this.rbpShop;
					break;
				case View.ShopOrders:
					this.ShowRibbonEnterShop();
					this.ShowOrderGrid();
					this.ribbonControl1.SelectedPage = this.rbpShop;
					break;
				case View.ShopArticles:
					this.ShowRibbonEnterShop();
					this.ShowArticelGrid();
					this.ribbonControl1.SelectedPage = this.rbpArticle;
					// The article filter is refreshed only after the grid is shown.
					RefreshArticleFilter(CurrentShop);
					break;
				case View.ShopCategories:
					// Categories are loaded lazily the first time the view opens with an empty
					// list, starting from a root Kategorie with WawiId 0 and an empty callback.
					if (this.CurrentShop.Categories.Count == 0)
					{
						DataModel.StartCategoryLoading(CurrentShop, new Kategorie
						{
							WawiId = 0L
						}, delegate
						{
						});
					}
					this.ShowRibbonEnterShop();
					this.ShowCategories();
					this.ribbonControl1.SelectedPage = this.rbpCategory;
					break;
				}
			}, throwException: true, Log.LogLevel.HARDWARN);
		}

		/// <summary>
		/// Re-selecting the current view is ignored, except for ShopSettings, which is always saved
		/// and rebuilt. The wait form is used only after initialization.
		/// </summary>
		private void ChangeView(View view, bool saveSettings = true)
		{
			if (view != View.ShopSettings && view == this.currentView)
			{
				return;
			}
			if (this._isInitialized)
			{
				ShowWaitForm();
			}
			try
			{
				base.SuspendLayout();
				// The handler is detached so that the page changes made below do not raise
				// ribbonControl1_SelectedPageChanged; it is reattached at the end and also in the
				// catch block.
				this.ribbonControl1.SelectedPageChanged -= this.ribbonControl1_SelectedPageChanged;
				// Tears down the old view. With saveSettings false nothing is saved. The Wawi and
				// market panels are saved only if they were still hosted in pnlMainRight.
				switch (this.currentView)
				{
				case View.DashboardRSS:
					if (this.panelDashboard != null)
					{
						ExceptionUtils.DoCatched(delegate
						{
							if (this.pnlMainRight.Controls.Contains(this.panelDashboard))
							{
								this.pnlMainRight.Controls.Remove(this.panelDashboard);
							}
						}, throwException: true, Log.LogLevel.HARDWARN);
					}
					break;
				case View.ShopSettings:
					this.panelShopSettings.Visible = false;
					if (saveSettings)
					{
						this.SaveShopSettings();
					}
					break;
				case View.ShopAdvancedSettings:
					this.panelAdvancedShopSettings.Visible = false;
					if (saveSettings)
					{
						this.SaveAdvancedShopSettings();
					}
					break;
				case View.ShopWawiAccess:
					if (this.panelWawiAccess != null)
					{
						ExceptionUtils.DoCatched(delegate
						{
							Control control = (Control)this.panelWawiAccess;
							if (this.pnlMainRight.Controls.Contains(control))
							{
								this.pnlMainRight.Controls.Remove(control);
								if (saveSettings)
								{
									this.SaveWawiAccess(this.CurrentShop);
								}
							}
						}, throwException: true, Log.LogLevel.HARDWARN);
					}
					break;
				case View.ShopMarketAccess:
					if (this.panelMarketAccess != null)
					{
						ExceptionUtils.DoCatched(delegate
						{
							Control control = this.panelMarketAccess;
							if (this.pnlMainRight.Controls.Contains(control))
							{
								this.pnlMainRight.Controls.Remove(control);
								if (saveSettings)
								{
									this.SaveMarketAccess(this.CurrentShop);
								}
							}
						}, throwException: true, Log.LogLevel.HARDWARN);
					}
					break;
				case View.ShopMarketSettings:
					if (this.panelMarketSettings != null)
					{
						ExceptionUtils.DoCatched(delegate
						{
							if (this.pnlMainRight.Controls.Contains(this.panelMarketSettings))
							{
								this.pnlMainRight.Controls.Remove(this.panelMarketSettings);
								if (saveSettings)
								{
									this.SaveMarketSettings(this.CurrentShop);
								}
							}
						}, throwException: true, Log.LogLevel.HARDWARN);
					}
					break;
				case View.ShopOrders:
					this.gdcOrders.Visible = false;
					break;
				case View.ShopArticles:
					if (this.CurrentShop != null)
					{
						// The grid's active filter is stored on the shop before the article panel
						// is hidden.
						this.CurrentShop.ArticelGridFilter = this.gdvArticles.ActiveFilterString;
					}
					this.pnlArticle.Visible = false;
					break;
				case View.ShopCategories:
					this.pnlCategories.Visible = false;
					break;
				}
				this.HideRibbons();
				this.ribbonControl1.SelectedPage = null;
				this.ShowView(newView: view);
				// currentView is assigned only after ShowView so that ShowView can still see which
				// view is being left.
				this.currentView = view;
				this.ribbonControl1.SelectedPageChanged += this.ribbonControl1_SelectedPageChanged;
				base.ResumeLayout();
			}
			catch (Exception ex)
			{
				// On failure the new view is still recorded, the handler is reattached and the
				// layout resumed, each in its own DoCatched, and then the warning is logged; the
				// wait form is closed afterwards either way.
				ExceptionUtils.DoCatched(delegate
				{
					this.currentView = view;
				}, throwException: true, Log.LogLevel.HARDWARN);
				ExceptionUtils.DoCatched(delegate
				{
					this.ribbonControl1.SelectedPageChanged += this.ribbonControl1_SelectedPageChanged;
				}, throwException: true, Log.LogLevel.HARDWARN);
				ExceptionUtils.DoCatched(delegate
				{
					base.ResumeLayout();
				}, throwException: true, Log.LogLevel.HARDWARN);
				Log.Warning(ex);
			}
			if (this._isInitialized)
			{
				CloseWaitForm();
			}
		}

		/// <summary>
		/// Expands the market groups when expandMarketNavBarItem is set and resets every item drawn
		/// exactly Bold|Underline back to Regular; a font that is only bold is left alone. The
		/// dashboard panel and the ribbon tooltips are created once, but the panel is added to
		/// pnlMainRight on every call, since ChangeView removes it when leaving.
		/// </summary>
		private void ShowDashboard()
		{
			ExceptionUtils.DoCatched(delegate
			{
				foreach (NavBarGroup group in this.nbcMarketplaces.Groups)
				{
					if (expandMarketNavBarItem && !group.Expanded)
					{
						group.Expanded = true;
					}
					foreach (NavBarItemLink itemLink in group.ItemLinks)
					{
						NavBarItem item = itemLink.Item;
						if (item.Appearance.Font.Style == (FontStyle.Bold | FontStyle.Underline))
						{
							item.Appearance.Font = new Font(item.Appearance.Font.FontFamily, item.Appearance.Font.SizeInPoints, FontStyle.Regular);
						}
					}
				}
				if (this.panelDashboard == null)
				{
					this.panelDashboard = new DashboardPanel
					{
						Dock = DockStyle.Fill,
						Visible = true
					};
					this.bbiRSSFeed.SuperTip = CreateToolTip(this.bbiRSSFeed, null, LanguageModel.GetText("txtRSSToolTip"));
					this.bbiLog.SuperTip = CreateToolTip(this.bbiLog, null, LanguageModel.GetText("txtLogToolTip"), LanguageModel.GetText("txtLogToolTipFooter"));
					this.bbiAbout.SuperTip = CreateToolTip(this.bbiAbout, null, LanguageModel.GetText("txtAboutToolTip"));
					this.bbiLizenz.SuperTip = CreateToolTip(this.bbiLizenz, null, LanguageModel.GetText("txtLizenzToolTip"));
					this.bbiKundecenter.SuperTip = CreateToolTip(this.bbiKundecenter, null, LanguageModel.GetText("txtKundencenterToolTip"), LanguageModel.GetText("txtKundencenterToolTipFooter"));
					this.bbiKontakt.SuperTip = CreateToolTip(this.bbiKontakt, null, LanguageModel.GetText("txtKontaktToolTip"));
					this.bbiSettings.SuperTip = CreateToolTip(this.bbiSettings, null, LanguageModel.GetText("txtSettingsToolTip"));
					this.bbiLieferzeiten.SuperTip = CreateToolTip(this.bbiLieferzeiten, null, LanguageModel.GetText("txtLieferzeitenToolTip"));
					this.bbiNewMarketplace.SuperTip = CreateToolTip(this.bbiNewMarketplace, null, LanguageModel.GetText("txtNewMarketplaceToolTip"));
				}
				this.pnlMainRight.Controls.Add(this.panelDashboard);
			}, throwException: true, Log.LogLevel.BUG);
		}

		/// <summary>
		/// The shop settings panel is reused: it is reloaded and shown here and only hidden, not
		/// removed, when the view is left.
		/// </summary>
		private void ShowShopSettings()
		{
			if (this.CurrentShop != null)
			{
				ExceptionUtils.DoCatched(delegate
				{
					this.panelShopSettings.LoadSettings(this.CurrentShop);
					this.panelShopSettings.Visible = true;
					this.panelShopSettings.Dock = DockStyle.Fill;
				}, throwException: true, Log.LogLevel.HARDWARN);
			}
		}

		/// <summary>
		/// Like the basic settings panel, this one is reused, and vertical scrolling is switched on
		/// each time it is shown.
		/// </summary>
		private void ShowAdvancedShopSettings()
		{
			if (this.CurrentShop != null)
			{
				ExceptionUtils.DoCatched(delegate
				{
					this.panelAdvancedShopSettings.LoadSettings(this.CurrentShop);
					this.panelAdvancedShopSettings.Visible = true;
					this.panelAdvancedShopSettings.VerticalScroll.Enabled = true;
					this.panelAdvancedShopSettings.Dock = DockStyle.Fill;
				}, throwException: true, Log.LogLevel.HARDWARN);
			}
		}

		/// <summary>
		/// A fresh JTLAccessPanel is built on each visit with its save button visible; ChangeView
		/// removes it from pnlMainRight on leaving, while panelWawiAccess keeps pointing at it.
		/// </summary>
		private void ShowWawiAccess()
		{
			if (this.CurrentShop != null)
			{
				ExceptionUtils.DoCatched(delegate
				{
					this.panelWawiAccess = new JTLAccessPanel(this)
					{
						BtnSafeVisible = true
					};
					this.panelWawiAccess.LoadSettings(this.CurrentShop.Settings.JtlAccess, this.CurrentShop);
					UserControl obj = (UserControl)this.panelWawiAccess;
					this.pnlMainRight.Controls.Add(obj);
					obj.Dock = DockStyle.Fill;
					obj.Visible = true;
				}, throwException: true, Log.LogLevel.HARDWARN);
			}
		}

		/// <summary>
		/// The factory picks the panel by marketplace name and can return null, in which case
		/// nothing is shown and SaveMarketAccess later returns early.
		/// </summary>
		private void ShowMarketAccess()
		{
			if (this.CurrentShop != null)
			{
				ExceptionUtils.DoCatched(delegate
				{
					this.panelMarketAccess = MarketAccessFactory.CreatePanel(this.CurrentShop.Market.MarketplaceName, this);
					if (this.panelMarketAccess != null)
					{
						this.panelMarketAccess.LoadSettings(this.CurrentShop);
						UserControl obj = this.panelMarketAccess;
						this.pnlMainRight.Controls.Add(obj);
						obj.Dock = DockStyle.Fill;
						obj.Visible = true;
					}
				}, throwException: true, Log.LogLevel.HARDWARN);
			}
		}

		private void ShowOrderGrid()
		{
			Shop currentShop = this.CurrentShop;
		}
	}
}
