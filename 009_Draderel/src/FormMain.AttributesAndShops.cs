/*
 * Keeps FormMain's marketplace and shop upkeep in one place. It imports a marketplace's attributes
 * into the Wawi database and reports them to the user. It records an article's portal category and
 * reschedules that article. It reads the licence to disable or prune shops, asks the user about
 * updates, and creates or deletes shops. GetAllowedMarketplaces fills the allowedMarketplaces and
 * suppressedBetaMarketplaces fields, and DisableDisallowedMarketplaces reads them to pick markets.
 * Both licence pruners record the shops they affect in missingMarketplaceLicenceShops or
 * missingMultishopLicenceShops.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Licence;
using Draderel.Marketplace;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraNavBar;

namespace Draderel
{
	using static Draderel.Data.DataModel;
	public partial class FormMain : RibbonForm
	{
		/// <summary>
		/// Tries the dictionary-based GetAttributesOld first and only falls back to the
		/// MarketplaceAttribute list when that returns nothing. Function attributes are created in
		/// either case, then the wait screen closes and a summary, a help dialog and an optional
		/// text export follow. With allAttributes true the category is ignored: the old call gets
		/// null and the new call takes no argument.
		/// </summary>
		private void ImportAttributes(MarketplaceConnector mpConnector, Shop shop, string portalCategoryId, string portalCategoryName, bool allAttributes = false)
		{
			if (mpConnector == null)
			{
				// A null connector raises ArgumentException, not ArgumentNullException.
				throw new ArgumentException();
			}
			// Without a category and without allAttributes the method returns before any wait
			// screen or database work.
			if (!allAttributes && portalCategoryId.IsNullOrEmpty())
			{
				return;
			}
			// Each list gathers names for the closing summary, and Contains checks keep duplicates
			// out.
			List<string> importedAttributes = new List<string>();
			List<string> importedPflichtAttributes = new List<string>();
			List<string> importedOptionalAttributes = new List<string>();
			// A failing wait screen is only logged at verbose level, so the import still runs.
			try
			{
				FormWaitScreen.Show(this, "Attribute werden importiert");
			}
			catch (Exception ex)
			{
				Log.Verbose(ex);
			}
			// Declared outside the delegate so the export offer further down can read it; it stays
			// null whenever the dictionary path was taken.
			List<MarketplaceAttribute> marketplaceAttributes = null;
			// Any exception here, from OnCreate or the fetch, ends this block early, yet the
			// function attributes and the summary still run.
			ExceptionUtils.DoCatched(delegate
			{
				mpConnector.OnCreate();
				// The dictionary maps an attribute key to its list of values.
				Dictionary<string, List<string>> attributes = (allAttributes ? mpConnector.GetAttributesOld(null) : mpConnector.GetAttributesOld(portalCategoryId));
				if (attributes != null && attributes.Count > 0)
				{
					DatabaseConnector.DoWith(delegate(DatabaseConnector wawi)
					{
						// German is the fallback language; it is replaced by the connector's first
						// supported language, and a failure while reading SupportedLanguages keeps
						// the fallback.
						Sprache sprache = Sprache.Deutsch;
						ExceptionUtils.DoCatched(delegate
						{
							if (mpConnector.SupportedLanguages.Count > 0)
							{
								sprache = mpConnector.SupportedLanguages[0];
							}
						}, silent: false, Log.LogLevel.Verbose);
						WawiShop shop2 = new WawiShop(shop.Settings.ShopInsteadOfTrigger);
						foreach (KeyValuePair<string, List<string>> item in attributes)
						{
							// Each attribute gets its own catch, so one failure does not stop the
							// rest. A key is recorded only after CreateNewWawiAttribute returned
							// without throwing.
							ExceptionUtils.DoCatched(delegate
							{
								// For key "Farbe" on market "M" the display name becomes "M
								// Attribut Farbe", stored under the group prefix plus the market
								// name.
								TAttribut.CreateNewWawiAttribute(wawi, shop2, item.Key, shop.Market.Name + " Attribut " + item.Key, item.Value, "unicorn 2: " + shop.Market.Name, sprache);
								if (!importedAttributes.Contains(item.Key))
								{
									importedAttributes.Add(item.Key);
								}
							}, silent: false, Log.LogLevel.Verbose);
						}
					}, shop.Settings.JtlAccess);
				}
				else
				{
					// Reached only when the dictionary was null or empty.
					marketplaceAttributes = (allAttributes ? mpConnector.GetAttributes() : mpConnector.GetAttributes(portalCategoryId));
					if (marketplaceAttributes != null && marketplaceAttributes.Count > 0)
					{
						DatabaseConnector.DoWith(delegate(DatabaseConnector wawi)
						{
							Sprache sprache = Sprache.Deutsch;
							ExceptionUtils.DoCatched(delegate
							{
								if (mpConnector.SupportedLanguages.Count > 0)
								{
									sprache = mpConnector.SupportedLanguages[0];
								}
							}, silent: false, Log.LogLevel.Verbose);
							WawiShop shop2 = new WawiShop(shop.Settings.ShopInsteadOfTrigger);
							// The text adds "zu dieser Kategorie" only when portalCategoryId has
							// content.
							DialogResult dialogResult = MessageBoxUnicornWithButtons.Show(forceModal: true, "Alle Attribute", "Nur Pflichtattribute", "Attribute importieren", "Sollen alle Attribute " + ((!portalCategoryId.HasContent()) ? string.Empty : "zu dieser Kategorie") + "\r\nin JTL-Wawi importiert werden oder\r\nnur die Pflichtattribute?");
							foreach (MarketplaceAttribute marketplaceAttribute2 in marketplaceAttributes)
							{
								// Any result other than Cancel imports every attribute; Cancel
								// limits the import to those with IsRequired.
								if (dialogResult != DialogResult.Cancel || marketplaceAttribute2.IsRequired)
								{
									ExceptionUtils.DoCatched(delegate
									{
										TAttribut.CreateNewWawiAttribute(wawi, shop2, marketplaceAttribute2, "unicorn 2: " + shop.Market.Name, sprache);
										// The name in the chosen language is used when present and
										// non-empty; otherwise DefaultName. An attribute with no
										// entry for sprache is therefore listed under its
										// DefaultName.
										string text = (marketplaceAttribute2.Names.ContainsKey(sprache) ? marketplaceAttribute2.Names[sprache] : null);
										if (text == null || !text.HasContent())
										{
											text = marketplaceAttribute2.DefaultName;
										}
										// Required and optional names go to separate lists because
										// the summary lists them in separate sections.
										if (marketplaceAttribute2.IsRequired)
										{
											if (!importedPflichtAttributes.Contains(text))
											{
												importedPflichtAttributes.Add(text);
											}
										}
										else if (!importedOptionalAttributes.Contains(text))
										{
											importedOptionalAttributes.Add(text);
										}
									}, silent: false, Log.LogLevel.Verbose);
								}
							}
						}, shop.Settings.JtlAccess);
					}
				}
			});
			// Function attributes are looked up from mpConnector.Shop.Marketplace and created
			// whether or not any category attributes were found.
			try
			{
				DatabaseConnector.DoWith(delegate(DatabaseConnector wawi)
				{
					WawiShop shop2 = new WawiShop(shop.Settings.ShopInsteadOfTrigger);
					foreach (MarketplaceAttribute item2 in Funktionsattribute.GetAll(mpConnector.Shop.Marketplace))
					{
						ExceptionUtils.DoCatched(delegate
						{
							List<string> list = new List<string>();
							try
							{
								// Only values in DEFAULT_LANGUAGE are used. A null, missing or
								// empty entry leaves the list empty, and the attribute is then
								// created with an empty value string.
								if (item2.Values != null && item2.Values.ContainsKey(MarketplaceAttribute.DEFAULT_LANGUAGE) && item2.Values[MarketplaceAttribute.DEFAULT_LANGUAGE] != null && item2.Values[MarketplaceAttribute.DEFAULT_LANGUAGE].Count > 0)
								{
									foreach (MarketplaceAttributeValue item3 in item2.Values[MarketplaceAttribute.DEFAULT_LANGUAGE])
									{
										// Empty values and repeats are skipped, so values "S",
										// "M", "S", "" are joined below as "S;M".
										if (item3.Value.HasContent() && !list.Contains(item3.Value))
										{
											list.Add(item3.Value);
										}
									}
								}
							}
							catch (Exception exception)
							{
								// A failure while collecting values is only logged; the attribute
								// is still created with the values gathered so far.
								Log.Warning(exception);
							}
							TAttribut.CreateNewWawiFunktionsAttribute(wawi, shop2, item2.DefaultName, item2.Description, string.Join(";", list), "unicorn 2: " + shop.Market.Name);
						}, silent: false, Log.LogLevel.Verbose);
					}
				}, shop.Settings.JtlAccess);
			}
			catch (Exception ex2)
			{
				Log.Warning(ex2);
			}
			try
			{
				FormWaitScreen.Hide();
			}
			catch (Exception ex3)
			{
				Log.Verbose(ex3);
			}
			// Function attributes do not count here, so with no category attributes imported no
			// message appears.
			if (importedAttributes.Count <= 0 && importedPflichtAttributes.Count <= 0 && importedOptionalAttributes.Count <= 0)
			{
				return;
			}
			try
			{
				// importedAttributes is filled only on the dictionary path and the other two lists
				// only on the fallback path, so just one branch ever has content.
				if (importedAttributes.Count > 0)
				{
					StringBuilder stringBuilder = new StringBuilder();
					foreach (string item in importedAttributes)
					{
						stringBuilder.AppendLine("- " + item);
					}
					MessageBoxUnicorn.Show(forceModal: true, $"Es wurden kategoriespezifische Attribute in Wawi importiert.\r\n\r\nBitte ordnen Sie daher die nachfolgenden Attribute der Gruppe\r\nunicorn 2: {shop.Market.Name}\r\nbzw. ggf. auch bereits in anderen Gruppen vorher vorhandene Attribute\r\nim Anschluß umgehend Ihren Artikeln in Wawi zu\r\nund füllen Sie diese mit Werten.\r\n\r\nAndernfalls kann unicorn nicht abgleichen!\r\n\r\nFolgende Attribute sollten zugeordnet werden:\r\n\r\n{stringBuilder}");
				}
				else
				{
					StringBuilder stringBuilder2 = new StringBuilder();
					StringBuilder stringBuilder3 = new StringBuilder();
					foreach (string item2 in importedPflichtAttributes)
					{
						stringBuilder2.AppendLine("- " + item2);
					}
					foreach (string importedOptionalAttribute in importedOptionalAttributes)
					{
						stringBuilder3.AppendLine("- " + importedOptionalAttribute);
					}
					string text = "Es wurden kategoriespezifische Attribute in Wawi importiert.\r\n\r\nBitte ordnen Sie daher die nachfolgenden Attribute der Gruppe\r\nunicorn 2: " + shop.Market.Name + "\r\nbzw. ggf. auch bereits in anderen Gruppen vorher vorhandene Attribute\r\nim Anschluß umgehend Ihren Artikeln in Wawi zu\r\nund füllen Sie diese mit Werten.\r\n\r\nAndernfalls kann unicorn nicht abgleichen!";
					// Each section is appended only when its list has entries.
					if (importedPflichtAttributes.Count > 0)
					{
						text = text + "\r\n\r\nFolgende Attribute MÜSSEN zugeordnet werden (Pflichtattribute),\r\nsonst lehnt der Marktplatz die Artikel in jedem Fall ab:\r\n\r\n" + stringBuilder2;
					}
					if (importedOptionalAttributes.Count > 0)
					{
						text = text + "\r\n\r\nFolgende Attribute können optional zugeordnet werden:\r\n\r\n" + stringBuilder3;
					}
					MessageBoxUnicorn.Show(forceModal: true, text);
				}
				new FormHelp("Bitte lesen Sie nachfolgende Erkärung zur Attributszuordnung!", "http://help.example/attributzuordnen").ShowDialog();
				// The export is offered only on the fallback path, because marketplaceAttributes
				// stays null on the dictionary path; OK is the "Ja" answer.
				if (marketplaceAttributes != null && marketplaceAttributes.Count > 0 && MessageBoxUnicornWithButtons.Show(forceModal: true, "Ja", "Nein", "Informationen", "Möchten Sie weitere Informationen\r\nzu den Attributen, bzw. Hilfen zu dessen Zuordnungen\r\nin JTL-Wawi anzeigen lassen?") == DialogResult.OK)
				{
					StringBuilder stringBuilder4 = new StringBuilder();
					if (TextUtils.HasContent(portalCategoryName))
					{
						stringBuilder4.AppendLine("Kategorie: " + portalCategoryName);
					}
					if (TextUtils.HasContent(portalCategoryId))
					{
						stringBuilder4.AppendLine("Kategorie ID: " + portalCategoryId);
					}
					stringBuilder4.AppendLine();
					// The time part is written with dots, for example 14.05.09.
					stringBuilder4.AppendLine($"Attribut-Export vom: {DateTime.Now:dd.MM.yyyy HH.mm.ss} Uhr");
					stringBuilder4.AppendLine();
					stringBuilder4.AppendLine();
					stringBuilder4.AppendLine("Pflichtattribute:");
					stringBuilder4.AppendLine("--------------------");
					// Each attribute is rendered by ToString with a five-space indent prefix,
					// required ones first and optional ones in the next block.
					foreach (string item3 in marketplaceAttributes.Where((MarketplaceAttribute a) => a.IsRequired).Select((MarketplaceAttribute a) => a.ToString("     ")))
					{
						stringBuilder4.AppendLine(item3);
					}
					stringBuilder4.AppendLine();
					stringBuilder4.AppendLine("Optionale Attribute:");
					stringBuilder4.AppendLine("--------------------");
					foreach (string item4 in marketplaceAttributes.Where((MarketplaceAttribute a) => !a.IsRequired).Select((MarketplaceAttribute a) => a.ToString("     ")))
					{
						stringBuilder4.AppendLine(item4);
					}
					// The category name is preferred over the ID, giving for example
					// "Attribut_Informationen_zu_Schuhe_vom_<timestamp>.txt".
					string text2 = "Attribut_Informationen";
					if (TextUtils.HasContent(portalCategoryName))
					{
						text2 = text2 + "_zu_" + portalCategoryName;
					}
					else if (TextUtils.HasContent(portalCategoryId))
					{
						text2 = text2 + "_zu_" + portalCategoryId;
					}
					text2 += $"_vom_{DateTime.Now:yyyy-MM-dd_HH-mm-ss}.txt";
					SaveFileDialog saveFileDialog = new SaveFileDialog
					{
						FileName = text2,
						Filter = "txt files (*.txt)|*.txt",
						RestoreDirectory = true
					};
					if (saveFileDialog.ShowDialog() == DialogResult.OK)
					{
						File.WriteAllText(saveFileDialog.FileName, stringBuilder4.ToString());
						// Opens the saved file with the program the shell associates with .txt.
						Process.Start(saveFileDialog.FileName);
					}
				}
			}
			catch (Exception ex4)
			{
				// Failures in the summary, help or export are logged against the shop's
				// UnicornShop.
				Log.Warning(ex4, shop.UnicornShop);
			}
		}

		/// <summary>
		/// Writes the category into the user values of MultiPortalId and MultiPortalName. It saves
		/// and reschedules only when at least one of them actually changed, so repeating the same
		/// category does nothing.
		/// </summary>
		private void SetOneArticlePortalcategory(Artikel artikel, string portalCategoryId, string portalCategoryName)
		{
			UShop currentShop = CurrentShop.UnicornShop;
			ArtikelSettings artikelSettings = UnicornModel.LoadSettings(currentShop, artikel);
			bool flag = false;
			if (artikel.MultiPortalId.ValueUser != portalCategoryId)
			{
				artikel.MultiPortalId.ValueUser = portalCategoryId;
				flag = true;
			}
			if (artikel.MultiPortalName.ValueUser != portalCategoryName)
			{
				artikel.MultiPortalName.ValueUser = portalCategoryName;
				flag = true;
			}
			if (flag)
			{
				// The settings loaded before the change are given the updated article, and then
				// the article is saved.
				artikelSettings.Set(artikel);
				UnicornModel.Save(currentShop, artikel);
				// Rescheduling runs after the save and in its own catch, so a failure there leaves
				// the saved category in place. Both the article and its variants are queued for
				// Update.
				ExceptionUtils.DoCatched(delegate
				{
					DatabaseConnector.DoWith(delegate(DatabaseConnector unicorn)
					{
						UArtikel.ReSchedule(unicorn, artikel, currentShop, ActionValue.Update, "FormMain.SetArticlePortalcategory");
						UVariant.ReSchedule(unicorn, artikel, currentShop, ActionValue.Update, "FormMain.SetArticlePortalcategory");
					}, new UnicornLogin());
				});
			}
		}

		/// <summary>
		/// The licence is fetched, checked and validated before any state is read. An exception
		/// anywhere in that chain leaves licenceActive, licenceInactiveReason and
		/// allowedMarketplaces at their earlier values.
		/// </summary>
		private void GetAllowedMarketplaces()
		{
			ExceptionUtils.DoCatched(delegate
			{
				using DatabaseConnector dbConnector = new DatabaseConnector(new LicenceLogin());
				string licence = Lic.GetLicence(dbConnector);
				Lic.CheckFullLicence(dbConnector, licence);
				Lic.Validate(dbConnector);
				licenceActive = Lic.IsActive(dbConnector);
				licenceInactiveReason = Lic.GetInactiveReason(dbConnector);
				allowedMarketplaces = Lic.GetMarketplace(dbConnector);
				Marketplaces[] array = Lic.SuppressedBetaMarketplaces(licence).ToArray();
				// Items are added to suppressedBetaMarketplaces without clearing it first.
				foreach (Marketplaces item in array)
				{
					suppressedBetaMarketplaces.Add(item);
				}
			});
		}

		private void DisableDisallowedMarketplaces()
		{
			ExceptionUtils.DoCatched(delegate
			{
				nbcMarketplaces.BeginUpdate();
				// A market is chosen when it is a suppressed beta marketplace, or when a specific
				// allowed marketplace is set and differs from it. Undefined means
				// allowedMarketplaces imposes no limit; with allowed X, market Y is chosen and
				// market X is not.
				foreach (Market item in DataModel.Markets.Where((Market m) => suppressedBetaMarketplaces.Contains(m.MarketplaceName) || (allowedMarketplaces != Marketplaces.Undefined && !(allowedMarketplaces == m.MarketplaceName))))
				{
					string name = item.Name;
					foreach (Shop shop in item.Shops)
					{
						// An active shop is deactivated and saved; every shop of the market is
						// recorded as lacking a licence and stays in item.Shops.
						ExceptionUtils.DoCatched(delegate
						{
							if (shop.Settings.ShopAktiv)
							{
								shop.Settings.ShopAktiv = false;
								DataModel.SaveShop(shop);
							}
							missingMarketplaceLicenceShops.Add(shop);
						}, silent: true, Log.LogLevel.Error);
					}
					// The navigation group is looked up by the market's Name and removed only if
					// one exists.
					NavBarGroup navBarGroup = nbcMarketplaces.Groups[name];
					if (navBarGroup != null)
					{
						ExceptionUtils.DoCatched(delegate
						{
							nbcMarketplaces.Groups.Remove(navBarGroup);
						});
					}
				}
			}, delegate
			{
				// Pairs with BeginUpdate above, as the second delegate given to DoCatched.
				nbcMarketplaces.EndUpdate();
			}, silent: true, Log.LogLevel.Error);
		}

		/// <summary>
		/// Without a multishop licence, every market keeps only the shop at index 0.
		/// </summary>
		private void CheckMultishop()
		{
			ExceptionUtils.DoCatched(delegate
			{
				DatabaseConnector dbConnector = new DatabaseConnector(new LicenceLogin());
				string licence = Lic.GetLicence(dbConnector);
				Lic.CheckFullLicence(dbConnector, licence);
				Lic.Validate(dbConnector);
				// If the licence checks throw, IsMultishop is never reached and no shop is
				// removed.
				if (!Lic.IsMultishop(dbConnector))
				{
					foreach (Market item in DataModel.Markets.Where((Market m) => m.Shops.Any()))
					{
						// Runs from the end down to index 1 so removals do not shift shops still
						// to be visited. With three shops, index 2 is removed, then index 1.
						for (int num = item.Shops.Count - 1; num >= 1; num--)
						{
							Shop shop = item.Shops[num];
							if (shop.Settings.ShopAktiv)
							{
								shop.Settings.ShopAktiv = false;
								DataModel.SaveShop(shop);
							}
							item.Shops.Remove(shop);
							// Logs the market and shop names of each removed shop.
							Log.Info(LanguageModel.GetText("txtShopIsBeeingDeletedBecauseNoMultishop"), shop.Market.Name, shop.Name);
							ExceptionUtils.DoCatched(delegate
							{
								missingMultishopLicenceShops.Add(shop);
							}, silent: false, Log.LogLevel.Verbose);
						}
					}
				}
			}, silent: true, Log.LogLevel.Error);
		}

		/// <summary>
		/// Suppresses update prompts for one minute before the notification flies in, then acts on
		/// the user's choice when it closes.
		/// </summary>
		private void ShowUpdateNotification()
		{
			Log.Info(LanguageModel.GetText("txtAskUpdateGUIAction"));
			FormUpdateNotification updateNotification = new FormUpdateNotification
			{
				StartLooking = true
			};
			updateNotification.FormClosed += delegate(object _, FormClosedEventArgs _)
			{
				DateTime? dateTime = null;
				// For a Later choice the pause is now plus that span, so Later30M suppresses
				// prompts for thirty minutes. None saves nothing, leaving the one-minute
				// suppression in force. An unlisted value throws inside the FormClosed handler.
				switch (updateNotification.UserAction)
				{
				case UpdateTime.Now:
				{
					Log.Info(LanguageModel.GetText("txtCloseGUIUpdate"));
					ApplicationSettings applicationSettings = UnicornModel.ApplicationSettings;
					// StartRemoteUpdate is saved before the form hides, the view closes and the
					// updater is started, and only then is the form closed.
					applicationSettings.StartRemoteUpdate = true;
					UnicornModel.Save(applicationSettings);
					Hide();
					ShowView(View.Close);
					UnicornEnvironment.RunLocalTemp(exit: true, "Updater.exe");
					Close();
					break;
				}
				case UpdateTime.Later5M:
					dateTime = DateTime.Now.AddMinutes(5.0);
					break;
				case UpdateTime.Later30M:
					dateTime = DateTime.Now.AddMinutes(30.0);
					break;
				case UpdateTime.Later1H:
					dateTime = DateTime.Now.AddHours(1.0);
					break;
				case UpdateTime.Later2H:
					dateTime = DateTime.Now.AddHours(2.0);
					break;
				default:
					throw new ArgumentOutOfRangeException();
				case UpdateTime.None:
					break;
				}
				if (dateTime.HasValue)
				{
					ExceptionUtils.DoCatched(delegate
					{
						ApplicationSettings applicationSettings2 = UnicornModel.ApplicationSettings;
						applicationSettings2.SuppressUpdateUntil = dateTime.Value;
						UnicornModel.Save(applicationSettings2);
						Log.Info(LanguageModel.GetText("txtUserWantToWaitTill") + " " + dateTime);
					}, silent: true, Log.LogLevel.Error);
				}
			};
			ExceptionUtils.DoCatched(delegate
			{
				// If saving the suppression throws, FlyIn is not reached and no notification
				// appears.
				ApplicationSettings applicationSettings = UnicornModel.ApplicationSettings;
				applicationSettings.SuppressUpdateUntil = DateTime.Now.AddMinutes(1.0);
				UnicornModel.Save(applicationSettings);
				updateNotification.FlyIn();
			}, silent: true, Log.LogLevel.Error);
		}

		private void NewMarket(Marketplaces market)
		{
			// The message depends on IsLogistican; then the market is fetched or added and the
			// shop wizard starts, and any failure is only logged.
			MessageBoxUnicorn.Show(market.IsLogistican() ? LanguageModel.GetText("txtShopLogisticanWizardAutoStart") : LanguageModel.GetText("txtShopWizardAutoStart"));
			ExceptionUtils.DoCatched(delegate
			{
				NewShop(DataModel.GetOrAddMarket(market));
			}, silent: true, Log.LogLevel.Error);
		}

		private void NewShop(Market market)
		{
			if (market == null)
			{
				throw new ArgumentNullException("market");
			}
			ShowWaitForm(LanguageModel.GetText("txtCheckLicence"));
			// Stays false if the licence checks throw, which blocks any second shop.
			bool isMultishopLic = false;
			ExceptionUtils.DoCatched(delegate
			{
				DatabaseConnector dbConnector = new DatabaseConnector(new LicenceLogin());
				string licence = Lic.GetLicence(dbConnector);
				Lic.CheckFullLicence(dbConnector, licence);
				Lic.Validate(dbConnector);
				isMultishopLic = Lic.IsMultishop(dbConnector);
			}, silent: false, Log.LogLevel.Verbose);
			CloseWaitForm();
			ExceptionUtils.DoCatched(delegate
			{
				int count = market.Shops.Count;
				// With one existing shop and no multishop licence, the user only sees a message.
				// Otherwise the new name is numbered count + 1, for example "Shop 2", or the
				// txtConnection text with that number for logistics markets.
				if (count >= 1 && !isMultishopLic)
				{
					MessageBoxUnicorn.Show(LanguageModel.GetText("txtNoMultiShopLicence"));
				}
				else
				{
					string name = (market.MarketplaceName.IsLogistican() ? $"{LanguageModel.GetText("txtConnection")} {count + 1}" : $"Shop {count + 1}");
					UShop uShop = new UShop
					{
						Marketplace = market.MarketplaceName,
						Name = name
					};
					Shop shop = new Shop(market, uShop, newShop: true)
					{
						AbortReason = AbortReason.NotSecified
					};
					// The shop joins market.Shops before the wizard opens; a Cancel result only
					// skips ShowMarketHierarchy.
					market.Shops.Add(shop);
					DialogResult dialogResult;
					if (market.MarketplaceName.IsLogistican())
					{
						shop.UnicornShop.IsLogistican = true;
						// The auto-close timer is stopped while the modal wizard is open and
						// started again once it closes.
						StopAutoCloseTimer();
						Forms.Wizard.WizardNewShopLogistican wizardNewShopLogistican = new Forms.Wizard.WizardNewShopLogistican(this, shop);
						dialogResult = wizardNewShopLogistican.ShowDialog();
						StartAutoCloseTimer();
					}
					else
					{
						StopAutoCloseTimer();
						Forms.Wizard.WizardNewShop wizardNewShop = new Forms.Wizard.WizardNewShop(this, shop);
						dialogResult = wizardNewShop.ShowDialog();
						StartAutoCloseTimer();
					}
					if (dialogResult != DialogResult.Cancel)
					{
						ShowMarketHierarchy();
					}
				}
			});
		}

		/// <summary>
		/// A null shop is ignored. A shop that is still loading only gets AbortLoading set;
		/// otherwise ActionAfterAbort runs at once. Either way AbortReason.Delete is set first.
		/// </summary>
		public void DeleteShop(Shop shop)
		{
			if (shop != null)
			{
				ExceptionUtils.DoCatched(delegate
				{
					shop.AbortReason = AbortReason.Delete;
					if (shop.IsLoading)
					{
						shop.AbortLoading = true;
					}
					else
					{
						ActionAfterAbort(shop);
					}
				}, silent: true, Log.LogLevel.Error);
			}
		}
	}
}
