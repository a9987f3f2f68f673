using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Draderel.Common.Exceptions;
using Draderel.Utils;

namespace Draderel.Common.Interface
{
	/// <summary>
	/// Master data of an article as read from the merchandise system: texts, codes, prices, stock,
	/// pictures and the function attributes (free key/value settings per article).
	/// </summary>
	[Serializable]
	public class ArtikelBase : MappingObject, Initializable<ArtikelBase>
	{
		public ArtikelBase()
		{
			MultiAktiv = new MultiStructValue<bool>(true);
			FunktionsAttribute = new Dictionary<string, string>();
			ArtikelBilder = new List<ArtikelBild>();
			ArtikelLinks = new List<ArtikelLink>();
			Preise = new Dictionary<Waehrung, decimal>();
			StaffelPreise = new Dictionary<int, decimal>();
			OriginalStaffelPreise = new Dictionary<int, decimal>();
			SupportedLanguages = new List<Sprache>();
			SupportedWaehrungen = new List<Waehrung>();
			Shops = new List<WawiShop>();
			FreitextEigenschaften = new List<FreitextEigenschaft>();
			MaxArtikelBilderCount = int.MaxValue;
		}

		/// <summary>
		/// Copies the master data of the source; the collections become new containers holding the
		/// same elements.
		/// </summary>
		public void Init(ArtikelBase artikel)
		{
			base.Init(artikel);
			if (artikel == null)
				return;
			WawiId = artikel.WawiId;
			Parent = artikel.Parent;
			name = artikel.name;
			ArtikelNummer = artikel.ArtikelNummer;
			Ean = artikel.Ean;
			Mpn = artikel.Mpn;
			Isbn = artikel.Isbn;
			Asin = artikel.Asin;
			Taric = artikel.Taric;
			Herkunftsland = artikel.Herkunftsland;
			Preis = artikel.Preis;
			PreisReduziert = artikel.PreisReduziert;
			PreisUvp = artikel.PreisUvp;
			OriginalPreis = artikel.OriginalPreis;
			OriginalPreisReduziert = artikel.OriginalPreisReduziert;
			OriginalWaehrung = artikel.OriginalWaehrung;
			SonderpreisDatum = artikel.SonderpreisDatum;
			Grundpreis = artikel.Grundpreis;
			Preise = new Dictionary<Waehrung, decimal>(artikel.Preise);
			StaffelPreise = new Dictionary<int, decimal>(artikel.StaffelPreise);
			OriginalStaffelPreise = new Dictionary<int, decimal>(artikel.OriginalStaffelPreise);
			LagerbestandWawi = artikel.LagerbestandWawi;
			LagerAktiv = artikel.LagerAktiv;
			GlobalPuffer = artikel.GlobalPuffer;
			ArtikelPuffer = artikel.ArtikelPuffer;
			Lieferzeit = artikel.Lieferzeit;
			Lieferstatus = artikel.Lieferstatus;
			VersandKlasse = artikel.VersandKlasse;
			LastCheck = artikel.LastCheck;
			LastChange = artikel.LastChange;
			MultiAktiv.ValueWawi = artikel.MultiAktiv.ValueWawi;
			InactiveReason = artikel.InactiveReason;
			ArtikelBilder = new List<ArtikelBild>(artikel.ArtikelBilder);
			ArtikelLinks = new List<ArtikelLink>(artikel.ArtikelLinks);
			MaxArtikelBilderCount = artikel.MaxArtikelBilderCount;
			SupportedLanguages = new List<Sprache>(artikel.SupportedLanguages);
			SupportedWaehrungen = new List<Waehrung>(artikel.SupportedWaehrungen);
			Shops = new List<WawiShop>(artikel.Shops);
			Option3 = artikel.Option3;
		}

		private string name;

		/// <summary>
		/// Until a name is read, a raw placeholder (e.g. "Uni2Raw-Artikel-42") that the text readers and connectors treat as no name.
		/// </summary>
		public string Name { get => name ?? Artikel.RawPrefix + Artikel.ArticlePrefix + WawiId; set => name = value; }
		public string ArtikelNummer { get; set; }
		public string Ean { get; set; }
		public string Mpn { get; set; }
		public string Isbn { get; set; }
		public string Asin { get; set; }
		public string Taric { get; set; }
		public string Herkunftsland { get; set; }

		public virtual Dictionary<string, string> FunktionsAttribute { get; set; }
		public virtual Dictionary<Sprache, Dictionary<string, string>> FunktionsAttributeMultiLanguage { get; set; }

		public List<ArtikelBild> ArtikelBilder { get; set; }
		public List<ArtikelLink> ArtikelLinks { get; set; }
		public int MaxArtikelBilderCount { get; set; }
		public List<FreitextEigenschaft> FreitextEigenschaften { get; set; }

		public decimal Preis { get; set; }
		public decimal PreisReduziert { get; set; }
		public decimal PreisUvp { get; set; }
		public decimal? OriginalPreis { get; set; }
		public decimal? OriginalPreisReduziert { get; set; }
		public Waehrung OriginalWaehrung { get; set; }
		public DateTime? SonderpreisDatum { get; set; }
		public bool PreisBerechnet { get; set; }
		public Grundpreis Grundpreis { get; set; }
		public Dictionary<Waehrung, decimal> Preise { get; set; }
		public Dictionary<int, decimal> StaffelPreise { get; set; }
		public Dictionary<int, decimal> OriginalStaffelPreise { get; set; }
		public List<Waehrung> SupportedWaehrungen { get; set; }
		public List<Sprache> SupportedLanguages { get; set; }

		/// <summary>
		/// The price a buyer pays: the reduced price when one is set below the normal price.
		/// </summary>
		public decimal FinalPreis => PreisReduziert > 0 && (PreisReduziert < Preis || Preis <= 0) ? PreisReduziert : Preis;

		public decimal LagerbestandWawi { get; set; }
		public bool LagerAktiv { get; set; }
		public int GlobalPuffer { get; set; }
		public int? ArtikelPuffer { get; set; }

		/// <summary>
		/// Stock offered on the marketplace: the merchandise-system stock less the global and the
		/// article buffer, never below 0.
		/// </summary>
		public decimal Lagerbestand => Math.Max(0m, LagerbestandWawi - GlobalPuffer - (ArtikelPuffer ?? 0));

		public int Lieferzeit { get; set; }
		public string Lieferstatus { get; set; }
		public int VersandKlasse { get; set; }
		public DateTime? LastCheck { get; set; }
		public DateTime? LastChange { get; set; }
		public List<WawiShop> Shops { get; set; }
		public object Option3 { get; set; }

		public MultiStructValue<bool> MultiAktiv { get; set; }
		public bool Aktiv => MultiAktiv.Value;
		public string InactiveReason { get; set; }

		/// <summary>
		/// The user's choice: UserAktiv forces the article active, UserInAktiv forces it inactive,
		/// neither leaves it to the merchandise system and the filters.
		/// </summary>
		[JsonIgnore]
		public bool UserAktiv
		{
			get => MultiAktiv.ValueUser == true;
			set => MultiAktiv.ValueUser = value ? true : MultiAktiv.ValueUser == true ? null : MultiAktiv.ValueUser;
		}

		[JsonIgnore]
		public bool UserInAktiv
		{
			get => MultiAktiv.ValueUser == false;
			set => MultiAktiv.ValueUser = value ? false : MultiAktiv.ValueUser == false ? null : MultiAktiv.ValueUser;
		}

		public AktivStates AktivState =>
			MultiAktiv.ValueUser == true ? AktivStates.DauerhaftAktiv :
			MultiAktiv.ValueUser == false ? AktivStates.DauerhaftInaktiv :
			Aktiv ? AktivStates.Aktiv : AktivStates.Inaktiv;

		/// <summary>
		/// Write-protected articles keep their texts and pictures unchanged.
		/// </summary>
		public bool Schreibschutz => LookUpBool("schreibschutz") ?? false;

		/// <summary>
		/// Checks the base fields the marketplace requires; every failed check becomes the inactive
		/// reason.
		/// </summary>
		public List<ItemError> Assert(List<ArtikelBaseFields> fields)
		{
			var errors = new List<ItemError>();
			foreach (var field in fields)
			{
				if (field == ArtikelBaseFields.Name)
					errors.Assert(ItemError.Artikel.Allgemeines.ArticleHasNoName, name);
				else if (field == ArtikelBaseFields.Preis && Preis <= 0)
					errors.Add(ItemError.Artikel.Allgemeines.ArticleHasNoPrice);
			}
			foreach (var error in errors)
				InactiveReason = error.Message;
			return errors;
		}

		/// <summary>
		/// The article's own function attribute, or null.
		/// </summary>
		public virtual string LookUp(string key)
		{
			return FunktionsAttribute != null && key != null && FunktionsAttribute.ContainsKey(key) ? FunktionsAttribute[key] : null;
		}

		/// <summary>
		/// LookUp read as yes/no; null when the key is not set.
		/// </summary>
		public bool? LookUpBool(string key)
		{
			var value = LookUp(key);
			return value == null ? (bool?) null : TextUtils.DecodeBool(value);
		}
	}

	public enum AktivStates
	{
		Aktiv, Inaktiv, DauerhaftAktiv, DauerhaftInaktiv,
		Active = DauerhaftAktiv, Inactive = DauerhaftInaktiv,
	}
}
