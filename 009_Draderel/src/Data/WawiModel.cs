/*
 * WawiModel reads articles, categories and lookup lists from a shop's JTL merchandise database
 * through one JtlConnector. Nearly every member first loads the shop's ShopSettings over the
 * unicorn connection given by Execute or BeginExecute. It then opens a wawi connection from their
 * JtlAccess via DatabaseConnector.DoWith. Article and category loads report through callbacks:
 * onStart with a count, one call per item, then onStop, or onAbort or onError when something
 * fails. The table layout flag, the languages and the shipping classes are cached in fields after
 * their first load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Utils;
using Draderel.Exceptions;
using Draderel.Utils;
using Draderel.Wawi.JTL;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Table;
using WawiTable = Draderel.Wawi.JTL.NewTable.WawiTable;

namespace Draderel.Data
{
	public class WawiModel : Model
	{
		/// <summary>
		/// Set once in the constructor; every member takes the shop from its Shop property.
		/// </summary>
		private readonly JtlConnector _jtlConnector;
		/// <summary>
		/// Null means the table layout has not been checked yet; IsOldConnector fills it on first
		/// read.
		/// </summary>
		private bool? _isOldConnector;

		/// <summary>
		/// With newShop true, or when the shop's settings hold no JtlAccess, the connector is
		/// created without a wawi connection. Otherwise a wawi connection is opened only for the
		/// duration of JtlConnector.Create and disposed right after.
		/// </summary>
		public WawiModel(UShop uShop, bool newShop = false)
			: base(new UnicornLogin())
		{
			if (uShop == null)
			{
				throw new ArgumentNullException(nameof(uShop));
			}

			if (newShop)
			{
				_jtlConnector = JtlConnector.Create(null, uShop);
				return;
			}

			using (DatabaseConnector unicorn = new DatabaseConnector(new UnicornLogin()))
			{
				ShopSettings shopSettings = ShopSettings.Load(unicorn, uShop);

				if (shopSettings.JtlAccess.IsNullOrEmpty())
				{
					_jtlConnector = JtlConnector.Create(null, uShop);
				}
				else
				{
					using (DatabaseConnector wawi = new DatabaseConnector(shopSettings.JtlAccess))
					{
						_jtlConnector = JtlConnector.Create(wawi, uShop);
					}
				}
			}
		}

		/// <summary>
		/// The first read asks TVersion.IsOld over a wawi connection and stores the answer. Later
		/// reads return the stored value without querying. If nothing was stored, the getter
		/// returns false and the check runs again on the next read.
		/// </summary>
		public bool IsOldConnector
		{
			get
			{
				if (!_isOldConnector.HasValue)
				{
					DatabaseConnector.DoWithWawi(_jtlConnector.Shop, wawi =>
					{
						return _isOldConnector = Draderel.Wawi.JTL.Table.TVersion.IsOld(wawi, _jtlConnector.Shop.Id);
					});
				}
				return _isOldConnector == true;
			}
		}

		/// <summary>
		/// Builds the worker that loads every matching article in batches of 50. Each call passes
		/// the largest WawiId of the previous batch as Paging.MaximumId, starting from 0. For
		/// example, a first batch with ids 1 to 50 makes the next call start from 50. All delivered
		/// articles are collected and returned as one list.
		/// </summary>
		private Func<DatabaseConnector, DatabaseConnector, Action<Artikel>, List<Artikel>> OnWorkAll(string query, Land steuerRelevantesLand, HashSet<Features> supportedFeatures, List<Sprache> supportedLanguages)
		{
			return (wawi, unicorn, onArtikel) =>
			{
				long lastWawiId = 0;
				var loadedArtikel = new List<Artikel>();

				do
				{
					// Checked before each batch, so a long load can be slowed or stopped between
					// batches.
					ProcessUtilsSettings.CheckAndThrottleCPU();

					List<Artikel> result = _jtlConnector.GetMinimumArtikel(wawi, unicorn, new Paging<Artikel> { MaximumId = lastWawiId }, query, artikel =>
					{
						// Added before the callback runs, so an article stays in the returned list
						// even when its callback fails.
						loadedArtikel.Add(artikel);
						try
						{
							onArtikel(artikel);
						}
						catch (AbortLoadingException)
						{
							// AbortLoadingException is rethrown to end the whole load.
							// ObjectDisposedException is ignored, and any other error is only
							// logged, so one failing article does not stop the batch.
							throw;
						}
						catch (ObjectDisposedException)
						{
							// Ignore
						}
						catch (Exception e)
						{
							Log.Error("Could not call onArtikel");
							Log.Error(e);
						}
					}, 50, steuerRelevantesLand, supportedFeatures?.ToList(), supportedLanguages, true).Results;

					// An empty batch means no articles remain after the cursor and ends the loop.
					if (result.Count == 0)
					{
						break;
					}

					lastWawiId = result.Max(x => x.WawiId);
				}
				while (query != "$#_DRADEREL_PLACEHOLDER_4_ERROR_ARTICLES_#$");

				return loadedArtikel;
			};
		}

		/// <summary>
		/// Loads all articles; the count reported to onStart is the full article count without
		/// parents, not just the matching ones.
		/// </summary>
		public void GetArtikel(string query, Land steuerRelevantesLand, HashSet<Features> supportedFeatures, List<Sprache> supportedLanguages, Action<long> onStart, Action<Artikel> onArtikel, Action<List<Artikel>> onStop, Action<Exception> onAbort, Action<Exception> onError)
		{
			GetArtikel(OnWorkAll(query, steuerRelevantesLand, supportedFeatures, supportedLanguages), wawi => Draderel.Wawi.JTL.NewTable.TArtikel.GetArtikelCountOhneVater(wawi), onStart, onArtikel, onStop, onAbort, onError);
		}

		/// <summary>
		/// Runs synchronously on its own connections; any failure, including missing settings, is
		/// logged and 0 is returned.
		/// </summary>
		public long GetArtikelAmount()
		{
			long amount = 0;
			using (DatabaseConnector unicorn = new DatabaseConnector(new UnicornLogin()))
			{
				try
				{
					using (DatabaseConnector wawi = new DatabaseConnector(ShopSettings.Load(unicorn, _jtlConnector.Shop).JtlAccess))
					{
						amount = Draderel.Wawi.JTL.NewTable.TArtikel.GetArtikelCountOhneVater(wawi);
					}
				}
				catch (Exception e)
				{
					Log.ReleaseVerbose(e);
				}
			}

			return amount;
		}

		/// <summary>
		/// Builds a worker that makes one connector call of up to count articles after
		/// abArtikelWawiId and returns that single page.
		/// </summary>
		private Func<DatabaseConnector, DatabaseConnector, Action<Artikel>, List<Artikel>> OnWorkPage(long abArtikelWawiId, int count, string query, Land steuerRelevantesLand, HashSet<Features> supportedFeatures, List<Sprache> supportedLanguages)
		{
			return (wawi, unicorn, onArtikel) =>
			{
				return _jtlConnector.GetMinimumArtikel(wawi, unicorn, new Paging<Artikel> { MaximumId = abArtikelWawiId }, query, artikel =>
				{
					try
					{
						onArtikel(artikel);
					}
					catch (AbortLoadingException)
					{
						throw;
					}
					catch (ObjectDisposedException)
					{
						// Ignore
					}
					catch (Exception e)
					{
						Log.Error("Could not call onArtikel");
						Log.Error(e);
					}
				}, count, steuerRelevantesLand, supportedFeatures?.ToList(), supportedLanguages, true).Results;
			};
		}

		public void GetArtikel(long abArtikelWawiId, int count, string query, Land steuerRelevantesLand, HashSet<Features> supportedFeatures, List<Sprache> allowedLanguages, Action<long> onStart, Action<Artikel> onArtikel, Action<List<Artikel>> onStop, Action<Exception> onAbort, Action<Exception> onError)
		{
			// onStart gets the remaining count capped at count: 120 remaining with count 50
			// reports 50, and 30 remaining reports 30.
			GetArtikel(OnWorkPage(abArtikelWawiId, count, query, steuerRelevantesLand, supportedFeatures, allowedLanguages), wawi =>
			{
				long total = Draderel.Wawi.JTL.NewTable.TArtikel.GetArtikelCountOhneVater(wawi, true, abArtikelWawiId);
				return total > count ? count : total;
			}, onStart, onArtikel, onStop, onAbort, onError);
		}

		/// <summary>
		/// Shared driver for both article loads: onStart(max) runs first, then onWork, then onStop
		/// with the collected list. An exception from onStart or onStop also ends in onError.
		/// Exceptions thrown by onAbort or onError themselves are logged, except
		/// ObjectDisposedException, which is ignored.
		/// </summary>
		private void GetArtikel(Func<DatabaseConnector, DatabaseConnector, Action<Artikel>, List<Artikel>> onWork, Func<DatabaseConnector, long> max, Action<long> onStart, Action<Artikel> onArtikel, Action<List<Artikel>> onStop, Action<Exception> onAbort, Action<Exception> onError)
		{
			BeginExecute(unicorn =>
			{
				try
				{
					ShopSettings shopSettings = ShopSettings.Load(unicorn, _jtlConnector.Shop);

					DatabaseConnector.DoWith(wawi =>
					{
						onStart(max(wawi));
						List<Artikel> artikels = onWork(wawi, unicorn, onArtikel);

						onStop(artikels);
					}, shopSettings.JtlAccess);
				}
				catch (AbortLoadingException e)
				{
					try
					{
						onAbort(e);
					}
					catch (ObjectDisposedException)
					{
						// Ignore
					}
					catch (Exception ex)
					{
						Log.Error("Could not call onAbort");
						Log.Error(ex);
					}
				}
				catch (Exception e)
				{
					try
					{
						onError(e);
					}
					catch (ObjectDisposedException)
					{
						// Ignore
					}
					catch (Exception ex)
					{
						Log.Error("Could not call onError");
						Log.Error(ex);
					}
				}
			});
		}

		/// <summary>
		/// Categories are loaded fully by the connector before any onKategorie call; onProcessed
		/// receives progress from the connector. Unlike the article loads, exceptions from onAbort
		/// and onError are not caught here.
		/// </summary>
		public void GetKategorien(Action<long> onStart, Action<Kategorie> onKategorie, Action onStop, Action<Exception> onAbort, Action<Exception> onError, Action<long> onProcessed)
		{
			BeginExecute(unicorn =>
			{
				try
				{
					ShopSettings shopSettings = ShopSettings.Load(unicorn, _jtlConnector.Shop);

					DatabaseConnector.DoWith(wawi =>
					{
						onStart(_jtlConnector.GetKategorieCount(wawi));

						List<Kategorie> kategorien = _jtlConnector.GetKategorien(wawi, unicorn, onProcessed, shopSettings);
						if (kategorien == null)
						{
							onError(new NullReferenceException("Got null list from jtl.GetKategorien(wawi, unicorn)"));
							onStop();
							return;
						}

						// An AbortLoadingException from a callback leaves ForEach and reaches
						// onAbort below; other callback errors are logged and the next category
						// follows.
						kategorien.ForEach(kategorie =>
						{
							try
							{
								onKategorie(kategorie);
							}
							catch (AbortLoadingException)
							{
								throw;
							}
							catch (ObjectDisposedException)
							{
								// Ignore
							}
							catch (Exception e)
							{
								Log.Error("Could not call onKategorie");
								Log.Error(e);
							}
						});
					}, shopSettings.JtlAccess);

					onStop();
				}
				catch (AbortLoadingException e)
				{
					onAbort(e);
				}
				catch (Exception e)
				{
					onError(e);
				}
			});
		}

		/// <summary>
		/// The connector streams child categories into the callback while the wawi connection is
		/// open. onStop runs only after that connection has been disposed.
		/// </summary>
		public void GetKategorieChildren(Kategorie parentKategorie, Action<long> onStart, Action<Kategorie> onKategorie, Action onStop, Action<Exception> onAbort, Action<Exception> onError, Action<long> onProcessed)
		{
			BeginExecute(unicorn =>
			{
				try
				{
					ShopSettings shopSettings = ShopSettings.Load(unicorn, _jtlConnector.Shop);

					using (DatabaseConnector wawi = new DatabaseConnector(shopSettings.JtlAccess))
					{
						onStart(_jtlConnector.GetChildrenCount(wawi, parentKategorie));

						_jtlConnector.GetChildrenKategorien(wawi, unicorn, parentKategorie, onProcessed, shopSettings, kategorie =>
						{
							try
							{
								onKategorie(kategorie);
							}
							catch (AbortLoadingException)
							{
								throw;
							}
							catch (ObjectDisposedException)
							{
								// Ignore
							}
							catch (Exception e)
							{
								Log.Error("Could not call onKategorie");
								Log.Error(e);
							}
						});
					}
					onStop();
				}
				catch (AbortLoadingException e)
				{
					onAbort(e);
				}
				catch (Exception e)
				{
					onError(e);
				}
			});
		}

		/// <summary>
		/// Chooses between the two table layouts via IsOldConnector, which opens its own wawi
		/// connection on first use.
		/// </summary>
		public List<T> GetOldOrNew<TOldTable, TNewTable, T>()
			where TOldTable : Draderel.Wawi.JTL.Table.WawiTable, ITransformable<T>, new()
			where TNewTable : WawiTable, ITransformable<T>, new()
		{
			return Execute(unicorn =>
			{
				ILogin jtlLogin = ShopSettings.Load(unicorn, _jtlConnector.Shop).JtlAccess;
				return IsOldConnector
					? DatabaseConnector.DoWith(wawi => _jtlConnector.Get<TOldTable, T>(wawi), jtlLogin)
					: DatabaseConnector.DoWith(wawi => _jtlConnector.GetN<TNewTable, T>(wawi), jtlLogin);
			});
		}
		
		/// <summary>
		/// Always reads the old table layout; itemType does not influence the query.
		/// </summary>
		public List<T> GetOldOrNew<TOldTable, T>(ItemType itemType = ItemType.Kategorie)
			where TOldTable : Draderel.Wawi.JTL.Table.WawiTable, ITransformable<T>, new()
		{
			return Execute(unicorn =>
			{
				ILogin jtlLogin = ShopSettings.Load(unicorn, _jtlConnector.Shop).JtlAccess;
				return DatabaseConnector.DoWith(wawi => _jtlConnector.Get<TOldTable, T>(wawi), jtlLogin);
			});
		}

		/// <summary>
		/// Only the table read is cached: each Sprachen read still loads the settings and opens a
		/// wawi connection.
		/// </summary>
		private List<Sprache> _sprachen;
		public List<Sprache> Sprachen
		{
			get
			{
				return Execute(unicorn =>
				{
					ShopSettings shopSettings = ShopSettings.Load(unicorn, _jtlConnector.Shop);
					return DatabaseConnector.DoWith(wawi => _sprachen ?? (_sprachen = _jtlConnector.Get<Draderel.Wawi.JTL.Table.TSpracheUsed, Sprache>(wawi)), shopSettings.JtlAccess);
				});
			}
		}

		public IEnumerable<ArtikelAttribut> Attribute
		{
			get
			{
				return Execute(unicorn =>
				{
					ShopSettings shopSettings = ShopSettings.Load(unicorn, _jtlConnector.Shop);

					return DatabaseConnector.DoWith(wawi =>
					{
						// Databases older than JtlConnector.MinVersion keep attribute and
						// characteristic names in the old tables. Newer ones keep them in
						// per-language tables, looked up by id.
						if (Draderel.Wawi.JTL.Table.TVersion.GetVersion(wawi, _jtlConnector.Shop) < JtlConnector.MinVersion)
						{
							IEnumerable<string> attribute = from Draderel.Wawi.JTL.Table.TAttribut a in wawi.Select<Draderel.Wawi.JTL.Table.TAttribut>().ExplicitColumns(Draderel.Wawi.JTL.Table.TAttribut.Columns.Name).Execute()
															select a.Name;
							IEnumerable<string> variations = from Draderel.Wawi.JTL.Table.TMerkmal m in wawi.Select<Draderel.Wawi.JTL.Table.TMerkmal>().ExplicitColumns(Draderel.Wawi.JTL.Table.TMerkmal.Columns.Name).Execute()
															 select m.Name;
							// Union drops duplicates, so an attribute and a characteristic with
							// the same name give a single entry.
							return from s in attribute.Union(variations)
								   select new ArtikelAttribut
								   {
									   Titel = s
								   };
						}
						else
						{
							List<long> attributIds = Draderel.Wawi.JTL.NewTable.TAttribut.GetIds(wawi);
							List<string> names = Draderel.Wawi.JTL.NewTable.TAttributSprache.GetNamesByAttributIds(wawi, attributIds);

							List<long> merkmalIds = Draderel.Wawi.JTL.NewTable.TMerkmal.GetIds(wawi);
							List<string> merkmalNames = Draderel.Wawi.JTL.NewTable.TMerkmalSprache.GetNamesByMerkmalIds(wawi, merkmalIds);

							return from s in names.Union(merkmalNames)
								   select new ArtikelAttribut
								   {
									   Titel = s
								   };
						}
					}, shopSettings.JtlAccess);
				});
			}
		}

		public List<string> Lieferzeiten
		{
			get
			{
				// Not cached: every read loads the settings and queries the connector again.
				return Execute(unicorn => DatabaseConnector.DoWith(wawi => _jtlConnector.GetLieferzeit(wawi, unicorn), ShopSettings.Load(unicorn, _jtlConnector.Shop).JtlAccess));
			}
		}

		/// <summary>
		/// Filled by the first read and returned from then on without another query.
		/// </summary>
		private List<Versandklasse> _versandklassen;
		public List<Versandklasse> Versandklassen
		{
			get
			{
				return _versandklassen ?? (_versandklassen = GetOldOrNew<Draderel.Wawi.JTL.Table.TVersandklasse, Versandklasse>(ItemType.Versandklasse));
			}
		}

		public List<EigenschaftBase> Eigenschaften
		{
			get
			{
				return Execute(unicorn =>
				{
					ShopSettings shopSettings = ShopSettings.Load(unicorn, _jtlConnector.Shop);
					// Each TEigenschaft row is converted while the wawi connection is still open,
					// since Convert is given that connection.
					return DatabaseConnector.DoWith(wawi => wawi.Select<Draderel.Wawi.JTL.NewTable.TEigenschaft>().Execute().Map(t => t.Convert(wawi)), shopSettings.JtlAccess);
				});
			}
		}

		public long StandardKundengruppe
		{
			get
			{
				return Execute(unicorn =>
				{
					ShopSettings shopSettings = ShopSettings.Load(unicorn, _jtlConnector.Shop);
					// The old or new table layout decides which table supplies the standard
					// customer group id.
					return DatabaseConnector.DoWith(wawi => IsOldConnector ? Draderel.Wawi.JTL.Table.TKundenGruppe.GetIdFromStandard(wawi) : Draderel.Wawi.JTL.NewTable.TKundenGruppe.GetIdFromStandard(wawi), shopSettings.JtlAccess);
				});
			}
		}

		public long StandardShop
		{
			get
			{
				return Execute(unicorn =>
				{
					ShopSettings shopSettings = ShopSettings.Load(unicorn, _jtlConnector.Shop);
					// Picks the standard shop from the old or new layout, like
					// StandardKundengruppe.
					return DatabaseConnector.DoWith(wawi => IsOldConnector ? Draderel.Wawi.JTL.Table.TShop.GetStandard(wawi) : Draderel.Wawi.JTL.NewTable.TShop.GetStandard(wawi), shopSettings.JtlAccess);
				});
			}
		}

		/// <summary>
		/// Uses the JtlAccess of the passed shopSettings instead of loading the settings of this
		/// model's shop.
		/// </summary>
		public List<Artikel> FindArtikelKopfsByNameArtNr(long shopId, ShopSettings shopSettings, string sSearch, HashSet<Features> supportedFeatures, Land steuerRelevantesLand, List<Sprache> allowedLanguages)
		{
			return Execute(unicorn => DatabaseConnector.DoWith(wawi => JtlConnector.FindArtikelKopfsByNameArtNr(unicorn, wawi, shopId, shopSettings, sSearch, supportedFeatures, steuerRelevantesLand, allowedLanguages), shopSettings.JtlAccess));
		}
	}
}
