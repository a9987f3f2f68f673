/*
 * Reads articles, variants, categories, images and delivery-status names from a JTL Wawi database
 * and hands them to caller callbacks, checking them against lists kept for the shop in a second
 * "unicorn" database. Create and the static checks compare TVersion.GetVersion with MinVersion and
 * send databases below it to JtlConnector2. GetArtikel and GetVakoArtikel take their work list
 * from the unicorn side and look each entry up in tArtikel. The table row then fills the object
 * through UpdateArtikel/UpdateChild, and the object goes to onArtikel, onInactiveArtikel or
 * onError. Callback exceptions are logged and passed to onError, except
 * ThreadInterruptedException, which is rethrown out of the loop. The Shop given at construction is
 * used for every settings and list lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Wawi.JTL
{
	public partial class JtlConnector
	{
		public const int PlatformDraderel = 140;
		public const string NichtFreigegeben = "Bestellung noch nicht freigegeben";
		public const string MarktplatzAttribut = "Marktplatz";
		public const string LieferadresseOriginalAttribut = "Original Lieferadresse";
		public const string LieferadresseChangesAttribut = "Korrekturen der Lieferadresse";
		public const string MailReOriginalAttribut = "Original Rechnungsadressenmail";
		public const string MailLiOriginalAttribut = "Original Lieferadressenmail";
		public const string OriginalWaehrungAttribut = "Original Waehrung";
		public const string OriginalGesamtkostenAttribut = "Original Gesamtkosten";

		/// <summary>
		/// The version check runs only when a wawi connection is given, and any exception it throws
		/// is swallowed, so a null connection or a failing check yields a plain JtlConnector.
		/// </summary>
		public static JtlConnector Create(
			DatabaseConnector wawi,
			UShop shop)
		{
			if(wawi != null)
			{
				try
				{
					if(TVersion.GetVersion(wawi, shop) < MinVersion)
						return new JtlConnector2(shop);
				}
				catch { }
			}
			
			return new JtlConnector(shop);
		}
		
		/// <summary>
		/// Unlike Create, the version check here is not caught, so a failing TVersion lookup
		/// reaches the caller. The category query runs inside ExceptionUtils.DoCatched, and exists
		/// stays false unless that query completes and returns a row.
		/// </summary>
		public static bool CategoryExists(
			DatabaseConnector wawi,
			UShop shop,
			UKategorie kategorie)
		{
			if(TVersion.GetVersion(wawi, shop) < MinVersion)
				return JtlConnector2.CategoryExists(wawi, kategorie);
			var exists = false;
			ExceptionUtils.DoCatched(() =>
			{
				exists = wawi.Select<TKategorie>()
					.Where(TKategorie.Columns.ID, kategorie.WawiKatId)
					.ExecuteFirst() != null;
			});
			return exists;
		}
		
		/// <summary>
		/// Checks run in a fixed order and return true at the first hit: the article's own picture
		/// link, then for a variant its parent's link and its property-value pictures, then each
		/// child variant's property-value pictures plus a recursive check of that child. Each step
		/// is a separate COUNT query.
		/// </summary>
		public static bool HasImage(
			DatabaseConnector wawi,
			UShop shop,
			Artikel artikel,
			ArtikelBild artikelBild)
		{
			if(TVersion.GetVersion(wawi, shop) < MinVersion)
				return JtlConnector2.HasImage(wawi, shop, artikel, artikelBild);
			
			if(wawi.AggregateFunction<TArtikelbildPlattform>()
				.Where(TArtikelbildPlattform.Columns.Artikel, artikel.WawiId)
				.Where(TArtikelbildPlattform.Columns.Id, artikelBild.WawiId)
				.Count(TArtikelbildPlattform.Columns.Id)
				.ExecuteInt64() > 0)
			{
				return true;
			}

			// A variant also counts as showing the image when its parent has it or when one of its
			// property values uses it as a picture.
			var vako = artikel as VakoArtikel;
			if(vako != null)
			{
				if(vako.Parent != null &&
					wawi.AggregateFunction<TArtikelbildPlattform>()
					.Where(TArtikelbildPlattform.Columns.Artikel, vako.Parent.WawiId)
					.Where(TArtikelbildPlattform.Columns.Id, artikelBild.WawiId)
					.Count(TArtikelbildPlattform.Columns.Id)
					.ExecuteInt64() > 0)
				{
					return true;
				}
				
				foreach(var eigenschaft in vako.Eigenschaften)
				{
					// Properties without a value are skipped because the query filters on
					// Wert.WawiId.
					if(eigenschaft.Wert == null) continue;
					if(wawi.AggregateFunction<TEigenschaftWertPict>()
						.Where(TEigenschaftWertPict.Columns.EigenschaftWert, eigenschaft.Wert.WawiId)
						.Where(TEigenschaftWertPict.Columns.Bild, artikelBild.WawiId)
						.Count(TEigenschaftWertPict.Columns.ID)
						.ExecuteInt64() > 0)
					{
						return true;
					}
				}
			}
			
			foreach(var x in artikel.VakoArtikel)
			{
				foreach(var eigenschaft in x.Eigenschaften)
				{
					if(eigenschaft.Wert == null) continue;
					if(wawi.AggregateFunction<TEigenschaftWertPict>()
						.Where(TEigenschaftWertPict.Columns.EigenschaftWert, eigenschaft.Wert.WawiId)
						.Where(TEigenschaftWertPict.Columns.Bild, artikelBild.WawiId)
						.Count(TEigenschaftWertPict.Columns.ID)
						.ExecuteInt64() > 0)
					{
						return true;
					}
				}
				// The recursive call runs the whole check on the child, including its parent link
				// and its own VakoArtikel list.
				if(HasImage(wawi, shop, x, artikelBild)) return true;
			}
			
			return false;
		}

		protected JtlConnector(UShop shop)
		{
			Shop = shop;
		}

		public virtual UShop Shop
		{
			get;
			private set;
		}

		public virtual string Name
		{
			get { return "JTL Wawi"; }
		}

		/// <summary>
		/// Only tArtikel rows whose VaterArtikel is 0 are counted, so rows that point to a parent
		/// article are left out.
		/// </summary>
		public virtual long GetArtikelCount(DatabaseConnector wawi)
		{			
			return wawi.AggregateFunction<TArtikel>()
				.Count(TArtikel.Columns.ID)
				.Where(TArtikel.Columns.VaterArtikel, 0)
				.ExecuteInt64();
		}
		
		/// <summary>
		/// Behaves the same as Get, except the table type must derive from NewTable.WawiTable. A
		/// row whose Convert throws ArgumentException or returns null is dropped. For example, 5
		/// rows with one throwing and one returning null give a list of 3.
		/// </summary>
		public virtual List<I> GetN<D, I>(DatabaseConnector wawi)
			where D : NewTable.WawiTable, ITransformable<I>, new()
		{
			var list = new List<I>();
			foreach(var x in wawi.Select<D>().Execute())
			{
				try
				{
					var i = x.Convert();
					if(i != null) list.Add(i);
				}
				catch(ArgumentException) { /* Argument couldn't be transformed*/ }
			}
			return list;
		}
		
		public virtual List<I> Get<D, I>(DatabaseConnector wawi)
			where D : Table.WawiTable, ITransformable<I>, new()
		{
			var list = new List<I>();
			foreach(var x in wawi.Select<D>().Execute())
			{
				try
				{
					var i = x.Convert();
					if(i != null) list.Add(i);
				}
				catch(ArgumentException) { /* Argument couldn't be transformed*/ }
			}
			return list;
		}
		
		public virtual List<string> GetLieferzeit(
			DatabaseConnector wawi,
			DatabaseConnector unicorn)
		{
			var settings = SettingsConnector.LoadSettings(unicorn, Shop);
			// The configured language is used only when its WawiId is above 0. A missing language
			// or id 0 falls back to the standard language from TSpracheUsed.GetStandard, and if
			// that is also null the result is an empty list.
			var sprache = settings.Language?.WawiId > 0 ? settings.Language : NewTable.TSpracheUsed.GetStandard(wawi);
			var list = new List<string>();
			if(sprache != null)
			{
				foreach(var x in wawi.Select<TLieferStatus>()
					.Where(TLieferStatus.Columns.Sprache, sprache.WawiId)
					.Execute())
				{
					try
					{						
						list.Add(x.Name);
					}
					catch(ArgumentException) { }
				}
			}
			return list;
		}
		
		/// <summary>
		/// Only active top-level rows (Aktiv 'Y', VaterArtikel 0) are read. A null from
		/// CreateArtikel is skipped without any callback. NotSupportedException and
		/// ArgumentException, including those thrown by onArtikel, are logged and passed to
		/// onError, while other exceptions end the loop.
		/// </summary>
		public virtual void GetAllActiveArtikel(
			DatabaseConnector wawi,
			DatabaseConnector unicorn,
			List<Sprache> supportedLanguages,
			List<Common.Enums.Features> supportedFeatures,
			Action<Artikel> onArtikel,
			Action<Exception> onError,
			int maxPictures,
			Land steuerRelevantesLand)
		{
			foreach(var x in wawi.Select<TArtikel>()
				.Where(TArtikel.Columns.Aktiv, 'Y')
				.Where(TArtikel.Columns.VaterArtikel, "=", 0)
				.Execute())
			{
				try
				{
					var artikel = x.CreateArtikel(wawi, unicorn, Shop, supportedLanguages, supportedFeatures, maxPictures, steuerRelevantesLand);
					if(artikel != null) onArtikel(artikel);
				}
				catch(NotSupportedException ex)
				{
					Log.Warning("Artikel (" + x.ArtNr + ") not supported: " + ex.Message);
					onError(ex);
				}
				catch(ArgumentException ex)
				{
					Log.Warning("Artikel (" + x.ArtNr + ") not valid: " + ex.Message);
					onError(ex);
				}
			}
		}
		
		public virtual void GetArtikel(
			DatabaseConnector wawi,
			DatabaseConnector unicorn,
			List<Sprache> supportedLanguages,
			List<Common.Enums.Features> supportedFeatures,
			bool filterUnreleased, 
			ModuloSplit split,
			ActionValue objectAction,
			Artikel customArtikel,
			Action<Artikel> onArtikel,
			Action<Artikel> onInactiveArtikel,
			Action<Exception> onError,
			int maxPictures,
			Land steuerRelevantesLand)
		{
			Log.Verbose("GetArtikel()");
			// The work list comes from the unicorn database: either all articles for the split and
			// action, or only the entries matching customArtikel.
			List<Artikel> artikelList = null;
			if(customArtikel == null)
			{
				artikelList = UArtikel.GetAll(unicorn, Shop, false, split, objectAction);
			}
			else
			{
				artikelList = UArtikel.GetSpecific(unicorn, Shop, false, customArtikel);
			}
			if(artikelList == null)				
				Log.Verbose("artikelList was null!");
			if(artikelList != null)
			{
				var artikelCount = artikelList.Count;
				Log.Verbose("Found {0} artikel", artikelCount);
				for(var i = 0; i < artikelCount; i++)
				{
					var artikel = artikelList[i];
					
					// For LazyRemove the article goes to onArtikel as stored in unicorn, with no
					// Wawi lookup.
					if(objectAction == ActionValue.LazyRemove)
					{
						try
						{
							onArtikel(artikel);
						}
						catch(ThreadInterruptedException) { throw; }
						catch(Exception ex)
						{
							Log.Warning(ex, Shop);
							onError(ex);
						}
						continue;
					}
					
					var action = wawi.Select<TArtikel>().Where(TArtikel.Columns.ID, artikel.WawiId);
					// For Update, Add and LazyAdd the row is fetched whatever its Aktiv flag, so
					// an inactive article can be filled and reported. For other actions only
					// active rows match, and an inactive article arrives as null and goes to the
					// else branch.
					if(objectAction != ActionValue.Update &&
					   objectAction != ActionValue.Add &&
					   objectAction != ActionValue.LazyAdd)
					{
						action.Where(TArtikel.Columns.Aktiv, 'Y');
					}
					
					Log.Verbose("Getting tArtikel");
					var tArtikel = action.ExecuteFirst();					
					if(tArtikel == null)				
						Log.Verbose("tArtikel was null!");					
					if(tArtikel != null)
					{
						try
						{
							Log.Verbose("updating artikel ...");
							tArtikel.UpdateArtikel(wawi, unicorn, Shop, supportedLanguages, artikel, supportedFeatures, maxPictures, steuerRelevantesLand);
							try
							{
								// A failing shop lookup is ignored, and the article keeps its
								// previous Shops value.
								artikel.Shops = TArtikelShop.GetShops(wawi, artikel);
							}
							catch { }
							Log.Verbose("... updating artikel finished!");
							if(objectAction == ActionValue.Update ||
							   objectAction == ActionValue.Add ||
							   objectAction == ActionValue.LazyAdd)
							{
								// The inactive check comes after UpdateArtikel, so
								// onInactiveArtikel receives a filled article.
								if(!tArtikel.Aktiv)
								{
									Log.Verbose("artikel is inactive");
									onInactiveArtikel(artikel);
									continue;
								}
							}
							try
							{								
								Log.Verbose("artikel is active");
								onArtikel(artikel);
							}
							catch(ThreadInterruptedException) { throw; }
							catch(Exception ex)
							{
								Log.Warning(ex, Shop);
								onError(ex);
							}
						}
						catch(NotSupportedException ex)
						{
							Log.Warning("Artikel (" + tArtikel.ArtNr + ") not supported: " + ex.Message);
							UArtikel.Error(unicorn, Shop, new Artikel { WawiId = tArtikel.Id }, ErrorValue.Artikel_NotSupported, ex.Message, new List<long> { -1 }, false);
						}
						catch(ArgumentException ex)
						{
							Log.Warning("Artikel (" + tArtikel.ArtNr + ") not valid: " + ex.Message);
							UArtikel.Error(unicorn, Shop, new Artikel { WawiId = tArtikel.Id }, ErrorValue.Artikel_NotValid, ex.Message, new List<long> { -1 }, false);
						}
					}
					else
					{
						// A missing row, or an inactive row for actions that filter on Aktiv, is
						// reported as inactive.
						try
						{
							onInactiveArtikel(artikel);
						}
						catch(ThreadInterruptedException) { throw; }
						catch(Exception ex)
						{
							Log.Warning(ex, Shop);
							onError(ex);
						}
					}
				}
			}
		}

		/// <summary>
		/// Fills vako.Parent and vako from the parent row with fixed arguments instead of caller
		/// settings: German only, no features, 10 pictures, Land.DE. A null vako or parent, or a
		/// missing row, leaves them unchanged, and any exception is logged and swallowed.
		/// </summary>
		public static void FillEigenschaften(
			DatabaseConnector wawi,
			DatabaseConnector unicorn,
			UShop shop,
			VakoArtikel vako)
		{
			try
			{
				if(vako?.Parent == null) return;
				var parent = wawi.Select<TArtikel>()
					.Where(TArtikel.Columns.ID, vako.Parent.WawiId)
					.ExecuteFirst();
				if(parent != null)
				{
					var settings = SettingsConnector.LoadSettings(unicorn, shop);
					parent.UpdateArtikel(wawi, unicorn, shop, 
						new List<Sprache> { Sprache.Deutsch }, vako.Parent, new List<Common.Enums.Features>(), 10, Land.DE);
					parent.UpdateChild(wawi, unicorn, shop, new List<Sprache> { Sprache.Deutsch }, 
						new Dictionary<long, Artikel>(), vako.Parent, vako, new List<Common.Enums.Features>(), 
						settings, 10, Land.DE);
				}
			}
			catch(Exception ex)
			{
				Log.Warning(ex, shop);
			}
		}

		public virtual void GetVakoArtikel(
			DatabaseConnector wawi,
			DatabaseConnector unicorn,
			List<Sprache> supportedLanguages,
			List<Common.Enums.Features> supportedFeatures,
			bool filterUnreleased, 
			ModuloSplit split,
			ActionValue objectAction,
			Artikel customArtikel,
			Action<VakoArtikel> onArtikel,
			Action<VakoArtikel> onInactiveArtikel,
			Action<Exception> onError,
			int maxPictures,
			Land steuerRelevantesLand,
			bool checkAddActionNeedet)
		{
			Log.Verbose("GetVakoArtikel()");
			// Settings are loaded once for the whole list and passed to every UpdateChild call.
			var settings = SettingsConnector.LoadSettings(unicorn, Shop);
			List<VakoArtikel> vakoList = null;
			if(customArtikel == null)
			{
				vakoList = UVariant.GetAll(unicorn, Shop, split, objectAction);
			}
			else
			{
				vakoList = UVariant.GetSpecific(unicorn, Shop, customArtikel);
			}
			if(vakoList != null)
			{
				foreach(var x in vakoList)
				{
					var vako = x;
					{
						if(objectAction == ActionValue.LazyRemove)
						{
							try
							{
								onArtikel(vako);
							}
							catch(ThreadInterruptedException) { throw; }
							catch(Exception ex)
							{
								Log.Warning(ex, Shop);
								onError(ex);
							}
							continue;
						}
						
						// This skips only this variant; the remaining variants in the list are
						// still processed.
						if(checkAddActionNeedet &&
							UVariant.ActionNotNeededAnymore(unicorn, Shop, vako, ActionValue.LazyAdd))
						{
							Log.ReleaseVerbose("HandleVako()syncType == LazyAdd not needet anymore");
							Log.Verbose("~HandleArtikel({0})", vako);
							continue;
						}
						// vako.Parent must be set here, because the lookup uses the parent's Wawi
						// id rather than the variant's own.
						var action = wawi.Select<TArtikel>().Where(TArtikel.Columns.ID, vako.Parent.WawiId);
						if(objectAction != ActionValue.Update && 
							objectAction != ActionValue.Add &&
							objectAction != ActionValue.LazyAdd)
						{
							action.Where(TArtikel.Columns.Aktiv, 'Y');
						}
						var tArtikel = action.ExecuteFirst();
						if(tArtikel != null)
						{
							try
							{
								// The parent is filled first, then UpdateChild fills the variant
								// against that parent.
								tArtikel.UpdateArtikel(wawi, unicorn, Shop, supportedLanguages, vako.Parent, supportedFeatures, maxPictures, steuerRelevantesLand);
								tArtikel.UpdateChild(wawi, unicorn, Shop, supportedLanguages,
									new Dictionary<long, Artikel>(), vako.Parent, vako, supportedFeatures, settings, maxPictures, steuerRelevantesLand);
								
								// A variant whose parent is a configurator article is treated as a
								// configurator article itself.
								if(vako.IsKonfiguratorartikel ||
								   (vako.Parent != null && vako.Parent.IsKonfiguratorartikel))
								{
									vako.IsKonfiguratorartikel = true;
								}
								
								if(vako.IsKonfiguratorartikel)
								{
									// After UpdateChild, the parent's variant list is searched for
									// an entry with the same VakoHash. VakoHash must be non-null
									// here.
									if(vako.Parent != null && vako.Parent.VakoArtikel != null)
									{
										var delivered = false;
										foreach(var y in vako.Parent.VakoArtikel)
										{
											// The sibling with the same VakoHash is delivered
											// instead of this variant. After that, processing moves
											// on to the next variant in the list.
											if(vako.VakoHash.Equals(y.VakoHash))
											{
												delivered = true;
												foreach(var z in y.Eigenschaften)
												{
													// Every property value of the matched sibling is
													// marked active, so each Wert must be non-null.
													z.Wert.Aktiv = true;
												}
												// A sibling without an article number takes the
												// parent row's ArtNr.
												if(!y.ArtikelNummer.HasContent())
												{
													ExceptionUtils.DoCatched(() =>
													{
														y.ArtikelNummer = tArtikel.ArtNr;
													});
												}
												
												if(objectAction == ActionValue.Update ||
												   objectAction == ActionValue.Add ||
												   objectAction == ActionValue.LazyAdd)
												{
													if(!tArtikel.Aktiv)
													{
														onInactiveArtikel(y);
														// After reporting the sibling as inactive, the loop
														// stops and delivered is already true, so the outer
														// loop moves on.
														break;
													}
												}
												try
												{
													onArtikel(y);
												}
												catch(ThreadInterruptedException) { throw; }
												catch(Exception ex)
												{
													Log.Warning(ex, Shop);
													onError(ex);
												}
												break;
											}
										}
										// When no sibling matched, the variant itself continues
										// through price inheritance and delivery below.
										if(delivered) continue;
									}
									// A zero variant price takes a positive parent price. For
									// example, a variant at 0 with a parent at 19.99 becomes
									// 19.99, and with a parent at 0 it stays 0.
									if(vako.Preis == decimal.Zero && vako.Parent != null &&
									   vako.Parent.Preis > decimal.Zero)
									{
										vako.Preis = vako.Parent.Preis;
									}
									foreach(var x2 in vako.Eigenschaften) x2.Wert.Aktiv = true;
								}
								// The same article-number fallback as for the matched sibling.
								if(!vako.ArtikelNummer.HasContent())
								{
									ExceptionUtils.DoCatched(() =>
									{
										vako.ArtikelNummer = tArtikel.ArtNr;
									});
								}
								if(objectAction == ActionValue.Update ||
								   objectAction == ActionValue.Add ||
								   objectAction == ActionValue.LazyAdd)
								{
									if(!tArtikel.Aktiv)
									{
										onInactiveArtikel(vako);
										continue;
									}
								}
								try
								{
									onArtikel(vako);
								}								
								catch(ThreadInterruptedException) { throw; }
								catch(Exception ex)
								{
									Log.Warning(ex, Shop);
									onError(ex);
								}
							}
							catch(NotSupportedException ex)
							{
								Log.Warning("Artikel (" + tArtikel.ArtNr + ") not supported: " + ex.Message);
								UArtikel.Error(unicorn, Shop, new Artikel { WawiId = tArtikel.Id }, ErrorValue.Artikel_NotSupported, ex.Message, new List<long> { -1 }, false);
							}
							catch(ArgumentException ex)
							{
								Log.Warning("Artikel (" + tArtikel.ArtNr + ") not valid: " + ex.Message);
								UArtikel.Error(unicorn, Shop, new Artikel { WawiId = tArtikel.Id }, ErrorValue.Artikel_NotValid, ex.Message, new List<long> { -1 }, false);
							}
							// Every variant with a found row ends here, so the inactive report
							// below is reached only when no row matched.
							continue;
						}
					}
					// Reached when the parent row is missing, or is inactive under an action that
					// filters on Aktiv.
					try
					{
						onInactiveArtikel(vako);
					}
					catch(ThreadInterruptedException) { throw; }
					catch(Exception ex)
					{
						Log.Warning(ex, Shop);
						onError(ex);
					}
				}
			}
		}
	}
}
