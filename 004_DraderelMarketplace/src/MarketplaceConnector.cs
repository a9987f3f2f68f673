/*
 * Base class for marketplace connectors: it holds the shop, its settings, the database
 * connections, the marketplace settings and the licence key, and supplies defaults that subclasses
 * override. OnCreate opens the Unicorn database and then loads the settings, the Wawi connection,
 * the marketplace settings and the licence key, each only if not yet set; OnDestroy and Dispose
 * close both connections again. Item and order operations report "not supported" through onError
 * by default, while links, attributes and cross-selling succeed with null. The public wrappers
 * with doubled letters run those operations inside Guard, so an exception reaches onError instead
 * of the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Licence;
using Draderel.Marketplace.Enums;
using Kategorie = Draderel.Common.Interface.Kategorie;
using OttoCondition = Draderel.Marketplace.OttoMarket.Model.Returns.v2.Condition;

namespace Draderel.Marketplace
{
	public abstract class MarketplaceConnector : IDisposable, ISupportFeatures
	{
		/// <summary>
		/// The Unicorn connection opened by OnCreate, which also loads the settings and marketplace
		/// settings through it.
		/// </summary>
		protected DatabaseConnector unicorn;
		/// <summary>
		/// The shop's Wawi database, opened only when the settings carry JtlAccess.
		/// </summary>
		protected DatabaseConnector wawi;
		/// <summary>
		/// The shop settings, also reachable as _settings and Settings, which read and write this
		/// same field.
		/// </summary>
		protected ShopSettings zb;
		protected string licenceKey;
		protected MarketplaceSettings _marketplaceAttributes;

		protected MarketplaceConnector(UShop shop, string name, params Features[] features)
		{
			Shop = shop;
			Name = name;
			// A null features array gives an empty set.
			SupportedFeatures = new HashSet<Features>(features ?? new Features[0]);
			// By default only German, EUR and no payment methods are supported; subclasses replace
			// these lists through the protected setters.
			SupportedLanguages = new List<Sprache> { Sprache.Deutsch };
			SupportedWaehrungen = new List<Waehrung> { Waehrung.EUR };
			SupportedZahlungsarten = new List<Zahlungsart>();
		}

		public UShop Shop { get; }
		public string Name { get; }

		protected ShopSettings _settings { get => zb; set => zb = value; }
		protected ShopSettings Settings { get => zb; set => zb = value; }
		protected MarketplaceSettings MarketplaceSettings { get => _marketplaceAttributes; set => _marketplaceAttributes = value; }

		public List<Sprache> SupportedLanguages { get; protected set; }
		public List<Zahlungsart> SupportedZahlungsarten { get; protected set; }
		public List<Waehrung> SupportedWaehrungen { get; protected set; }
		public HashSet<Features> SupportedFeatures { get; protected set; }

		public virtual int MaxPicturesOnMarketplace => int.MaxValue;
		public virtual List<string> OnlyAllowedTags => new List<string>();
		public virtual List<string> DisallowedTags => new List<string>();
		public virtual List<string> VersandKlassen => null;
		public virtual OrderBestätigung OrderBestätigungsMethode => OrderBestätigung.Immer;
		public virtual List<Bestellung> Bestellungen => new List<Bestellung>();
		public virtual Land SteuerRelevantesLand => Land.DE;
		/// <summary>
		/// The supported languages less those the shop settings disallow.
		/// </summary>
		public virtual List<Sprache> AllowedLanguages => zb?.DisallowedLanguages == null ? SupportedLanguages : SupportedLanguages.Where(s => !zb.DisallowedLanguages.Contains(s)).ToList();
		/// <summary>
		/// Falls back to 60 when there is no shop or it has no value.
		/// </summary>
		public virtual int SuppressMinutes => Shop?.SuppressMinutes ?? 60;
		public virtual int MaxArticleOnMarketplace => int.MaxValue;
		public int UploadedArticleCount { get; protected set; }
		public virtual DateTime? MarketplaceOfflineDateTime => null;
		public virtual string MarketplaceOfflineMessage => null;
		public virtual List<OttoCondition> AllowedRetourenZustände => new List<OttoCondition>();

		public virtual void CheckUploadedArticleCount() { }

		/// <summary>
		/// A combination of the flag features (NoProductList | NoCategoryList, own bits from 1 << 20 on) is
		/// supported when each of its parts is.
		/// </summary>
		public virtual bool Supports(Features feature)
		{
			// Any feature in the set is supported directly, whether it is a plain feature or a
			// combination.
			if (SupportedFeatures.Contains(feature)) return true;
			var value = Convert.ToInt64(feature);
			// Values below 1 << 20, values with any of the low 20 bits set, and single bits (value
			// & (value - 1) == 0) need exact membership, which has already failed.
			if (value < 1L << 20 || (value & ((1L << 20) - 1)) != 0 || (value & (value - 1)) == 0) return false;
			// ORs together every supported flag feature whose bits all lie inside value; for
			// example value 0x300000 with 0x100000 and 0x200000 in the set gives 0x300000 and
			// true, while with only 0x100000 it gives 0x100000 and false.
			var covered = SupportedFeatures.Select(f => Convert.ToInt64(f)).Where(f => f >= 1L << 20 && (value & f) == f).Aggregate(0L, (a, f) => a | f);
			return covered == value;
		}

		/// <summary>
		/// False for an empty array.
		/// </summary>
		public bool SupportsSome(params Features[] features) => features.Any(Supports);

		#region Lifecycle

		public virtual void OnCreate()
		{
			// A connection that is already set is kept, so OnCreate can run again without opening
			// a second one.
			if (unicorn == null)
			{
				unicorn = new DatabaseConnector();
				// This connect is outside any try, so a failure here is thrown to the caller.
				unicorn.Connect(new UnicornLogin());
			}
			// Settings and the shop's Wawi database are only logged when they fail: not every
			// connector needs them, and the GUI creates connectors for shops not yet set up.
			try
			{
				// A failed settings load also skips the Wawi connection, since both share this
				// try.
				if (zb == null)
				{
					zb = SettingsConnector.LoadSettings(unicorn, Shop);
				}
				// The field is assigned only after Connect succeeds, so a failed connect leaves
				// wawi null and a later OnCreate tries again.
				if (wawi == null && zb?.JtlAccess != null)
				{
					var connector = new DatabaseConnector();
					connector.Connect(zb.JtlAccess);
					wawi = connector;
				}
			}
			catch (Exception e)
			{
				Log.Warning(e, Shop);
			}
			if (_marketplaceAttributes == null)
			{
				try
				{
					_marketplaceAttributes = MarketplaceSettings.Load(unicorn, Shop.Marketplace);
				}
				catch (Exception e)
				{
					// Logged without the shop.
					Log.Warning(e);
				}
			}
			if (licenceKey == null)
			{
				try
				{
					// On failure licenceKey stays null, so the next OnCreate tries to read it
					// again.
					licenceKey = DatabaseConnector.DoWith(licence => Lic.GetLicence(licence), new LicenceLogin());
				}
				catch (Exception e)
				{
					Log.Warning(e);
				}
			}
		}

		/// <summary>
		/// Both fields are set back to null, so a second call does nothing and a later OnCreate
		/// reconnects.
		/// </summary>
		public virtual void OnDestroy()
		{
			wawi?.Dispose();
			wawi = null;
			unicorn?.Dispose();
			unicorn = null;
		}

		/// <summary>
		/// The using block in MarketplaceConnectors.Supports closes connectors through this.
		/// </summary>
		public virtual void Dispose()
		{
			OnDestroy();
		}

		public virtual void Purge() { }
		public virtual void Flush() { }
		public virtual void Finish() { }
		public virtual void OnArtikelFinished() { }

		#endregion

		#region GUI

		/// <summary>
		/// Null means the connector offers no feed URL.
		/// </summary>
		public virtual string GetFeedUrl(bool force = false, string feedName = null) => null;

		/// <summary>
		/// The base accepts any credentials; connectors with a real check override this.
		/// </summary>
		public virtual bool ValidateCredentials(ShopSettings shopSettings) => true;

		public virtual bool ValidateCredentials(object param1, object param2 = null, object param3 = null, object param4 = null) => true;

		/// <summary>
		/// Parameters 5 to 10 are dropped, so connectors that override only the four-parameter
		/// overload still receive calls with more arguments.
		/// </summary>
		public virtual bool ValidateCredentials(object param1, object param2, object param3, object param4, object param5,
			object param6 = null, object param7 = null, object param8 = null, object param9 = null, object param10 = null)
			=> ValidateCredentials(param1, param2, param3, param4);

		/// <summary>
		/// The cast to object selects the four-parameter virtual overload instead of calling this
		/// method again.
		/// </summary>
		public bool ValidateCredentials(string username, string password) => ValidateCredentials((object) username, password, null, null);

		public virtual void GetArtikel(Action<Artikel> onArtikel, bool reverse) { }
		public virtual Artikel GetArtikel(Artikel artikel) => null;
		public virtual string GetArtikelUrl(Artikel artikel) => null;
		public virtual Dictionary<string, List<string>> GetAttributesOld(string category) => null;
		public virtual List<MarketplaceAttribute> GetAttributes(string category = null) => null;
		/// <summary>
		/// By default the key is returned unchanged as the portal id.
		/// </summary>
		public virtual string GetPortalIdFromKey(string key) => key;

		#endregion

		#region Scheduler

		public virtual Kategorie GetKategorie(Kategorie kategorie) => null;
		public virtual bool HandleError(Artikel artikel, long code) => true;
		public virtual bool HandleError(Kategorie kategorie, long code) => true;
		public virtual List<ArtikelBaseFields> AssertBase() => new List<ArtikelBaseFields>();
		public virtual List<ArtikelFields> AssertArtikel() => new List<ArtikelFields>();
		public virtual List<KategorieFields> AssertKategorien() => new List<KategorieFields>();

		#endregion

		#region Orders

		/// <summary>
		/// No cancellations unless overridden.
		/// </summary>
		public virtual List<Storno> GetStorno(int days) => new List<Storno>();
		public virtual void SetBezahlt(BestellungsInfo info, Action<string> onSuccess, Action<List<ItemError>> onError) => NotSupported(onError);
		public virtual void SetVersendet(BestellVersandInfo info, Action<VersandInfo> onSuccess, Action<List<ItemError>> onError) => NotSupported(onError);
		public virtual void SetStorno(Storno info, Action<string> onSuccess, Action<List<ItemError>> onError) => NotSupported(onError);
		public virtual void SetAuftragsbestätigung(BestellungsInfo info, Action<Bestellung> onSuccess, Action<List<ItemError>> onError) => NotSupported(onError);

		#endregion

		#region Items

		/// <summary>
		/// CallerMemberName fills in the calling member, so the default SetBezahlt reports
		/// "SetBezahlt is not supported by" followed by the connector's Name, as one error in a
		/// list; onSuccess is never called.
		/// </summary>
		protected void NotSupported(Action<List<ItemError>> onError, [System.Runtime.CompilerServices.CallerMemberName] string what = null)
		{
			onError?.Invoke(new ItemError($"{what} is not supported by {Name}", true).ToList());
		}

		public virtual void AddArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError) => NotSupported(onError);
		public virtual void SetArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError) => NotSupported(onError);
		/// <summary>
		/// Falls back to the full SetArtikel when a connector has no quicker update.
		/// </summary>
		public virtual void SetArtikelQuick(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError) => SetArtikel(artikel, onSuccess, onError);
		public virtual void DeleteArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError) => NotSupported(onError);
		public virtual void AddVako(Artikel artikel, VakoArtikel vako, Action<string> onSuccess, Action<List<ItemError>> onError) => NotSupported(onError);
		public virtual void SetVako(Artikel artikel, VakoArtikel vako, Action<string> onSuccess, Action<List<ItemError>> onError) => NotSupported(onError);
		public virtual void DeleteVako(Artikel artikel, VakoArtikel vako, Action<string> onSuccess, Action<List<ItemError>> onError) => NotSupported(onError);
		public virtual void AddArtikelBild(Artikel artikel, ArtikelBild artikelBild, Action<string> onSuccess, Action<List<ItemError>> onError) => NotSupported(onError);
		public virtual void SetArtikelBild(Artikel artikel, ArtikelBild artikelBild, Action<string> onSuccess, Action<List<ItemError>> onError) => NotSupported(onError);
		public virtual void DeleteArtikelBild(Artikel artikel, ArtikelBild artikelBild, Action<string> onSuccess, Action<List<ItemError>> onError) => NotSupported(onError);
		public virtual void AddKategorie(Kategorie kategorie, Action<string> onSuccess, Action<List<ItemError>> onError) => NotSupported(onError);
		public virtual void SetKategorie(Kategorie kategorie, Action<string> onSuccess, Action<List<ItemError>> onError) => NotSupported(onError);
		public virtual void DeleteKategorie(Kategorie kategorie, Action<string> onSuccess, Action<List<ItemError>> onError) => NotSupported(onError);
		// Links, attributes and cross-selling have no own object on most marketplaces: nothing to send, the
		// caller keeps its ShopId (null).
		public virtual void AddKategorieLink(Artikel artikel, Kategorie kategorie, Action<string> onSuccess, Action<List<ItemError>> onError) => onSuccess(null);
		public virtual void DeleteKategorieLink(Artikel artikel, Kategorie kategorie, Action<string> onSuccess, Action<List<ItemError>> onError) => onSuccess(null);
		public virtual void AddArtikelAttribut(Artikel artikel, ArtikelAttribut attribut, Action<string> onSuccess, Action<List<ItemError>> onError) => onSuccess(null);
		public virtual void DeleteArtikelAttribut(Artikel artikel, ArtikelAttribut attribut, Action<string> onSuccess, Action<List<ItemError>> onError) => onSuccess(null);
		public virtual void AddCrossselling(Artikel artikel, CrossSelling crossSelling, Action<string> onSuccess, Action<List<ItemError>> onError) => onSuccess(null);
		public virtual void DeleteCrossselling(Artikel artikel, CrossSelling crossSelling, Action<string> onSuccess, Action<List<ItemError>> onError) => onSuccess(null);

		// Wrappers the scheduler calls: a failing connector call ends in onError instead of aborting the sync.
		private void Guard(Action call, Action<List<ItemError>> onError)
		{
			// Logs the exception with the shop and passes its message on as a single ItemError.
			try
			{
				call();
			}
			catch (Exception e)
			{
				Log.Warning(e, Shop);
				onError(new ItemError(e.Message, true).ToList());
			}
		}

		/// <summary>
		/// Each wrapper calls the virtual member with the same name, without the doubled letter,
		/// inside Guard.
		/// </summary>
		public void AdddArtikelBild(Artikel artikel, ArtikelBild bild, Action<string> onSuccess, Action<List<ItemError>> onError) => Guard(() => AddArtikelBild(artikel, bild, onSuccess, onError), onError);
		public void SettArtikelBild(Artikel artikel, ArtikelBild bild, Action<string> onSuccess, Action<List<ItemError>> onError) => Guard(() => SetArtikelBild(artikel, bild, onSuccess, onError), onError);
		public void DeleteeArtikelBild(Artikel artikel, ArtikelBild bild, Action<string> onSuccess, Action<List<ItemError>> onError) => Guard(() => DeleteArtikelBild(artikel, bild, onSuccess, onError), onError);
		public void AdddVako(Artikel artikel, VakoArtikel vako, Action<string> onSuccess, Action<List<ItemError>> onError) => Guard(() => AddVako(artikel, vako, onSuccess, onError), onError);
		public void SettVako(Artikel artikel, VakoArtikel vako, Action<string> onSuccess, Action<List<ItemError>> onError) => Guard(() => SetVako(artikel, vako, onSuccess, onError), onError);
		public void DeleteeVako(Artikel artikel, VakoArtikel vako, Action<string> onSuccess, Action<List<ItemError>> onError) => Guard(() => DeleteVako(artikel, vako, onSuccess, onError), onError);
		public void AdddKategorie(Kategorie kategorie, Action<string> onSuccess, Action<List<ItemError>> onError) => Guard(() => AddKategorie(kategorie, onSuccess, onError), onError);
		public void SettKategorie(Kategorie kategorie, Action<string> onSuccess, Action<List<ItemError>> onError) => Guard(() => SetKategorie(kategorie, onSuccess, onError), onError);
		public void DeleteeKategorie(Kategorie kategorie, Action<string> onSuccess, Action<List<ItemError>> onError) => Guard(() => DeleteKategorie(kategorie, onSuccess, onError), onError);
		public void AdddKategorieLink(Artikel artikel, Kategorie kategorie, Action<string> onSuccess, Action<List<ItemError>> onError) => Guard(() => AddKategorieLink(artikel, kategorie, onSuccess, onError), onError);
		public void DeleteeKategorieLink(Artikel artikel, Kategorie kategorie, Action<string> onSuccess, Action<List<ItemError>> onError) => Guard(() => DeleteKategorieLink(artikel, kategorie, onSuccess, onError), onError);
		public void AdddArtikelAttribut(Artikel artikel, ArtikelAttribut attribut, Action<string> onSuccess, Action<List<ItemError>> onError) => Guard(() => AddArtikelAttribut(artikel, attribut, onSuccess, onError), onError);
		public void DeleteeArtikelAttribut(Artikel artikel, ArtikelAttribut attribut, Action<string> onSuccess, Action<List<ItemError>> onError) => Guard(() => DeleteArtikelAttribut(artikel, attribut, onSuccess, onError), onError);
		public void AdddCrossselling(Artikel artikel, CrossSelling crossSelling, Action<string> onSuccess, Action<List<ItemError>> onError) => Guard(() => AddCrossselling(artikel, crossSelling, onSuccess, onError), onError);
		public void DeleteeCrossselling(Artikel artikel, CrossSelling crossSelling, Action<string> onSuccess, Action<List<ItemError>> onError) => Guard(() => DeleteCrossselling(artikel, crossSelling, onSuccess, onError), onError);
		// Also called on its own from the GUI, so a batching connector sends the deletion right away.
		public void DeleteeArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError) => Guard(() =>
		{
			DeleteArtikel(artikel, onSuccess, onError);
			// Flush runs only for connectors that declare Features.Flush.
			if (Supports(Features.Flush)) Flush();
		}, onError);

		#endregion
	}
}
