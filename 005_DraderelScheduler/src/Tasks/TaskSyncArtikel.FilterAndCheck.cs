/*
 * Decides whether an article is active on a marketplace and keeps its cross-selling and attribute
 * links in step with the Unicorn store. The static FilterInactive fills in missing parent
 * categories and runs every configured filter. It checks the root category, resolves parent
 * categories, and applies marketplace-specific inactivity rules. It then hands the article to
 * onActive or onInActive depending on its Aktiv value. The instance overload supplies the task's
 * connectors and filter list. CheckDeletedArtikel, CheckCrossselling and CheckAttribute share one
 * pattern: call the marketplace, and only in its success callback change the Unicorn record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Marketplace;
using Draderel.Utils;
using Draderel.Wawi.JTL;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Scheduler.Tasks
{
	public partial class TaskSyncArtikel : TaskArtikel
	{
		/// <summary>
		/// Decides the article's active state and routes it to one of the two callbacks. If a root
		/// category is configured, t.Kategorien must be non-null, because ForEach is called on it
		/// without a check.
		/// </summary>
		public static void FilterInactive<T>(T t, Action<T> onActive, Action<T> onInActive, DatabaseConnector unicorn, DatabaseConnector wawi, MarketplaceConnector marketplace, ShopSettings shopSettings, UShop shop, List<FilterArtikel> filterArtikelList) where T : Draderel.Common.Artikel
		{
			// A failure to load parent categories is only logged, so processing continues with the
			// parent's categories possibly still empty.
			try
			{
				if (t.Parent != null && (t.Parent.Kategorien == null || t.Parent.Kategorien.Count == 0))
				{
					TKategorie.AddKategorien(wawi, unicorn, t, shop, t.Parent, shopSettings);
				}
			}
			catch (Exception ex)
			{
				Log.Warning(ex.Message, shop);
			}
			// Filters run in list order and each may change t, so later filters see earlier
			// changes; CPU is throttled before each.
			foreach (FilterArtikel filter in filterArtikelList)
			{
				ProcessUtilsSettings.CheckAndThrottleCPU();
                filter.Apply(t);
			}
			long rootKategorie = shopSettings.RootKategorie;
			// A root id of 0 or less means no root. A configured id missing from Wawi is cleared
			// and saved, so later runs skip it, and it is zeroed locally even when saving fails.
			if (rootKategorie > 0L && !TKategorie.Exists(wawi, rootKategorie))
			{
				try
				{
					Log.Warning("Removed not existing root category with id: " + rootKategorie, shop);
					shopSettings.RootKategorie = 0L;
					SettingsConnector.SaveSettings(unicorn, "TaskSyncArtikel", shop, shopSettings, true);
				}
				catch (Exception ex2)
				{
					Log.Warning(ex2.Message, shop);
				}
				rootKategorie = 0L;
			}
			// Loads OberKategorie for the categories of the article, its parent, each Vako child
			// and that child's parent, giving CheckRoot the hierarchy.
			if (rootKategorie > 0L)
			{
				t.Kategorien.ForEach((Kategorie kategorie) => {
					kategorie.OberKategorie = TKategorie.LoadOberkat(wawi, unicorn, shop, kategorie.WawiId, shopSettings);
				});
				if (t.Parent != null && t.Parent.Kategorien != null)
				{
					t.Parent.Kategorien.ForEach((Kategorie kategorie) => {
						kategorie.OberKategorie = TKategorie.LoadOberkat(wawi, unicorn, shop, kategorie.WawiId, shopSettings);
					});
				}
				if (t.VakoArtikel != null)
				{
					foreach (VakoArtikel vakoArtikel in t.VakoArtikel)
					{
						if (vakoArtikel.Kategorien != null)
						{
							vakoArtikel.Kategorien.ForEach(delegate(Kategorie kategorie) {
								kategorie.OberKategorie = TKategorie.LoadOberkat(wawi, unicorn, shop, kategorie.WawiId, shopSettings);
							});
						}
						if (vakoArtikel.Parent != null && vakoArtikel.Parent.Kategorien != null)
						{
							vakoArtikel.Parent.Kategorien.ForEach(delegate(Kategorie kategorie) {
								kategorie.OberKategorie = TKategorie.LoadOberkat(wawi, unicorn, shop, kategorie.WawiId, shopSettings);
							});
						}
					}
				}
				Artikel artikel = t;
				Kategorie root = new Kategorie();
				root.WawiId = rootKategorie;
				// The root passed to CheckRoot carries only the configured WawiId.
				artikel.CheckRoot(root);
				// Iterates a snapshot array, so the loop is not disturbed if the category list
				// changes meanwhile.
				Kategorie[] kategorien = t.Kategorien.ToArray();
				for (int i = 0; i < kategorien.Length; i++)
				{
					Kategorie artikelKategorie = kategorien[i];
					// Only inactive categories are refreshed from Wawi. A true result produces
					// nothing but a verbose log line.
					if (!artikelKategorie.Aktiv && UKategorie.UpdateFromWawiId(unicorn, marketplace.Shop, artikelKategorie))
					{
						Log.Verbose("holla die waldfee!");
					}
				}
			}
			// Only an already active article with categories is checked. For categories [inactive,
			// active] ValueWawi ends true, while for [inactive, inactive] it stays false and a
			// reason is recorded.
			if (t.Kategorien != null && t.Kategorien.Count > 0 && t.Aktiv)
			{
				t.MultiAktiv.ValueWawi = false;
				using (List<Kategorie>.Enumerator enumerator = t.Kategorien.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						if (enumerator.Current.Aktiv)
						{
							t.MultiAktiv.ValueWawi = true;
							break;
						}
					}
				}
				if (!t.MultiAktiv.ValueWawi)
				{
					t.InactiveReason = "Artikel hat nur inaktive Kategorien";
				}
			}
			// Each rule below sets ValueFinal to false and overwrites InactiveReason, so the last
			// matching rule's reason is kept. A configurator article that also has no active
			// children ends with the parent-article reason.
			if (marketplace != null && t.IsKonfiguratorartikel && !marketplace.Supports(Features.MarketplaceNativeKonfigArtikel) && shopSettings.KonfigartikelMode == ShopSettings.KonfigartikelModeEnum.Ignore)
			{
				t.MultiAktiv.ValueFinal = new bool?(false);
				t.InactiveReason = "Marktplatz unterstützt keine Konfiguratorartikel";
			}
			if (t.VakoArtikel != null && t.VakoArtikel.Count > 0 && !t.VakoArtikel.Exists((VakoArtikel v) => { return v.Aktiv; }))
			{
				t.MultiAktiv.ValueFinal = new bool?(false);
				t.InactiveReason = "Artikel ist Vaterartikel, aber hat keine aktive Kinder";
			}
			if (t.ErscheinungsDatum.HasValue && t.ErscheinungsDatum > DateTime.Now && !marketplace.Supports(Features.FutureErscheinungsDatum))
			{
				t.MultiAktiv.ValueFinal = new bool?(false);
				t.InactiveReason = "Marktplatz unterstützt kein zukünftiges Erscheinungsdatum";
			}
			// Exactly one of the two callbacks runs, chosen by Aktiv after all rules above have
			// been applied.
			if (t.Aktiv)
			{
				Log.Transaction("Active: artikel {0}", new object[]
				{
					t
				});
				onActive(t);
				return;
			}
			Log.Transaction("Inactive: artikel {0}", new object[]
			{
				t
			});
			onInActive(t);
		}

		/// <summary>
		/// Checks the interrupt flag and loads the filter list from Unicorn on every call before
		/// delegating to the static version.
		/// </summary>
		protected void FilterInactive<T>(T t, Action<T> onActive, Action<T> onInActive) where T : Draderel.Common.Artikel
		{
			CheckForInterruptFlag();
			ProcessUtilsSettings.CheckAndThrottleCPU();
			TaskSyncArtikel.FilterInactive<T>(t, onActive, onInActive, this.unicorn, this.wawi, this.marketplace, this.shopSettings, this.Shop, UFilterArtikel.Get(this.unicorn, this.marketplace.Shop));
		}

		/// <summary>
		/// Removes from the marketplace, and then from Unicorn, articles that Unicorn still tracks
		/// but Wawi no longer has.
		/// </summary>
		protected void CheckDeletedArtikel()
		{
			CheckForInterruptFlag();
			ProcessUtilsSettings.CheckAndThrottleCPU();
			// Only Unicorn articles with the IsMarked status are visited.
			UArtikel.ForAll(this.unicorn, this.marketplace.Shop, delegate(UArtikel uArtikel)
			{
				ProcessUtilsSettings.CheckAndThrottleCPU();
				Artikel artikel = uArtikel.ToArtikel(null);
				if (!this.jtl.Exists(this.wawi, this.unicorn, artikel))
				{
					if (this.marketplace.Supports(Features.ArtikelRawData))
					{
						// For raw-data marketplaces the RawPrefix is stripped so the delete call
						// gets the marketplace's own id.
						artikel.ShopId = artikel.ShopId.Replace(Artikel.RawPrefix, string.Empty);
					}
					// The Unicorn record is removed only in the success callback. On errors it
					// stays and CouldNotDelete handles it.
					this.marketplace.DeleteeArtikel(artikel, delegate(string deleted)
					{
						UArtikel.Delete(this.unicorn, this.marketplace.Shop, artikel);
					}, delegate(List<ItemError> error)
					{
						this.CouldNotDelete(artikel, error);
					});
				}
			}, new StatusValue[]
			{
				StatusValue.IsMarked
			});
		}

		/// <summary>
		/// Uploads new cross-selling links for the article, then deletes links that Unicorn holds
		/// but the article no longer lists.
		/// </summary>
		private void CheckCrossselling(Artikel artikel)
		{
			Log.Verbose("CheckCrossselling({0})", new object[]
			{
				artikel
			});
			SetJob(string.Format("CheckCrossselling({0})", artikel));
			// The hash stays empty when the marketplace calculates it itself. Otherwise it is
			// computed once and stored with every successful link.
			string hashNew = string.Empty;
			if (!this.marketplace.Supports(Features.ExportHashUnicornCalculation))
			{
				hashNew = HashUtils.CalculateUnicornHash(artikel);
			}
			using (List<Draderel.Common.Interface.CrossSelling>.Enumerator enumerator = artikel.ArtikelQuerverkaufe.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
                    Draderel.Common.Interface.CrossSelling crossArtikel = enumerator.Current;
					SetJob(string.Format("Check CrossSelling for artikel {0} (Cross: {1})", artikel, crossArtikel));
					ProcessUtilsSettings.CheckAndThrottleCPU();
					// FilterNew invokes the callback for links to add. Of those, only targets
					// flagged IsUploaded are sent to the marketplace.
					UArtikel.FilterNew(this.unicorn, this.marketplace.Shop, artikel, crossArtikel, delegate(Draderel.Common.Interface.CrossSelling add)
					{
						if (add.IsUploaded)
						{
							this.marketplace.AdddCrossselling(artikel, add, delegate(string ignore)
							{
								UArtikel.Success(this.unicorn, this.marketplace.Shop, artikel, crossArtikel, hashNew, true);
								this.SetJob(string.Format("Successfully addet CrossSelling for artikel {0} (Cross: {1})", artikel, crossArtikel));
								Log.Verbose("Successfully addet CrossSelling for artikel {0} (Cross: {1})", new object[]
								{
									artikel,
									crossArtikel
								});
							}, delegate(List<ItemError> errors)
							{
								UArtikel.Error(this.unicorn, this.marketplace.Shop, artikel, crossArtikel, errors, false);
								this.SetJob(string.Format("Error on adding CrossSelling for artikel {0} (Cross: {1}): {2}", artikel, crossArtikel, errors.AsString()));
								Log.Verbose("Error on adding CrossSelling for artikel {0} (Cross: {1}): {2}", new object[]
								{
									artikel,
									crossArtikel,
									errors.AsString()
								});
							});
						}
					});
				}
			}
			// FilterDeleted is given the current link list and calls back for each stored link to
			// remove. A failed removal leaves the Unicorn record in place and is only logged.
			UArtikel.FilterDeleted(this.unicorn, this.marketplace.Shop, artikel, artikel.ArtikelQuerverkaufe, delegate(Draderel.Common.Interface.CrossSelling delete)
			{
				this.marketplace.DeleteeCrossselling(artikel, delete, delegate(string shopId)
				{
					UArtikel.Delete(this.unicorn, this.marketplace.Shop, artikel, delete);
					this.SetJob(string.Format("Successfully deleted crossselling from {0} to {1}: ", artikel, delete));
				}, delegate(List<ItemError> error)
				{
					Log.Warning("Could not delete crossselling from {0} to {1}", this.Shop, new object[]
					{
						artikel,
						delete
					});
					Log.Warning(error.AsString(), this.Shop);
					this.SetJob(string.Format("Could not delete crossselling from {0} to {1}: {2}", artikel, delete, error.AsString()));
				});
			});
		}

		/// <summary>
		/// Same add-then-delete flow as CheckCrossselling, applied to article attributes.
		/// </summary>
		private void CheckAttribute(Artikel artikel)
		{
			Log.Verbose("CheckAttribute({0})", new object[]
			{
				artikel
			});
			SetJob(string.Format("CheckAttribute({0})", artikel));
			string hashNew = string.Empty;
			if (!this.marketplace.Supports(Features.ExportHashUnicornCalculation))
			{
				hashNew = HashUtils.CalculateUnicornHash(artikel);
			}
			foreach (ArtikelAttribut attribut in artikel.ArtikelAttribute)
			{
				SetJob(string.Format("Check Attribut for artikel {0} (Attribut: {1})", artikel, attribut));
				ProcessUtilsSettings.CheckAndThrottleCPU();
				UArtikel.Filter<ArtikelAttribut>(this.unicorn, this.marketplace.Shop, artikel, attribut, delegate(ArtikelAttribut add)
				{
					this.marketplace.AdddArtikelAttribut(artikel, add, delegate(string shopId)
					{
						// A null id from the marketplace keeps the attribute's existing ShopId
						// before the success is stored.
						if (shopId != null)
						{
							add.ShopId = shopId;
						}
						this.SetJob(string.Format("Successfully addet Attribut for artikel {0} (Attribut: {1})", artikel, add));
						UArtikel.Success(this.unicorn, this.marketplace.Shop, artikel, add, hashNew, true);
					}, delegate(List<ItemError> errors)
					{
						UArtikel.Error(this.unicorn, this.marketplace.Shop, artikel, attribut, errors, false);
						Log.Warning("Errors on adding Attribut for artikel {0} (Attribut: {1}): {2}", this.Shop, new object[]
						{
							artikel,
							attribut,
							errors.AsString()
						});
						this.SetJob(string.Format("Errors on adding Attribut for artikel {0} (Attribut: {1}): {2}", artikel, attribut, errors.AsString()));
					});
				});
			}
			// Deletion is checked against attributes plus Merkmale, so stored Merkmal entries are
			// not removed even though only attributes are added above.
			List<ArtikelAttribut> list = new List<ArtikelAttribut>();
			list.AddRange(artikel.ArtikelAttribute);
			list.AddRange(artikel.ArtikelMerkmale);
			UArtikel.FilterDeleted<ArtikelAttribut>(this.unicorn, this.marketplace.Shop, artikel, list, delegate(ArtikelAttribut delete)
			{
				this.marketplace.DeleteeArtikelAttribut(artikel, delete, delegate(string ignore)
				{
					UArtikel.Delete(this.unicorn, this.marketplace.Shop, artikel, delete);
					this.SetJob(string.Format("Successfully deleted Attribut for artikel {0} (Attribut: {1})", artikel, delete));
				}, delegate(List<ItemError> error)
				{
					Log.Warning("Could not delete attribut from {0} to {1}", this.Shop, new object[]
					{
						artikel,
						delete
					});
					Log.Warning(error.AsString(), this.Shop);
					this.SetJob(string.Format("Could not delete attribut from {0} to {1}: {2}", artikel, delete, error.AsString()));
				});
			});
		}
	}
}
