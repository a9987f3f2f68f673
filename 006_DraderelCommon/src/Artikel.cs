/*
 * Represents an article whose settings are looked up along a chain: its own values first, then its
 * categories ordered deepest first, then its Parent article. Portal id and portal name, LookUp and
 * FindAttribute all search in that order, and FindAttribute ends with LookUp when no attribute
 * value is found. Init either copies another article or sets empty defaults, and the constructor
 * runs it with null. The age ratings (Fsk, Usk, Pegi) and Condition are worked out on demand from
 * attributes and function attributes. The rating getters cache into nullable fields and fill in
 * each other's values.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Utils;
using Kategorie = Draderel.Common.Interface.Kategorie;

namespace Draderel.Common
{
	/// <summary>
	/// Marked serializable for the runtime serializer. Properties marked JsonIgnore are left out
	/// when the article goes through Newtonsoft.Json.
	/// </summary>
	[Serializable]
	public class Artikel : ArtikelBase, Initializable<Artikel>
	{
		public static readonly int QuickPrioLimit = 5;
		/// <summary>
		/// ShopId falls back to RawPrefix followed by ArticlePrefix and the WawiId. For example,
		/// WawiId 42 gives "Uni2Raw-Artikel-42".
		/// </summary>
		public static readonly String RawPrefix = "Uni2Raw-";
		public static readonly String ArticlePrefix = "Artikel-";
		public static readonly String EmulatedVakoChilds = "emulatedVakoChilds";
		public static readonly String EmulatedPrefix = "Emulated-";

		/// <summary>
		/// Built in the constructor with a delegate that tries the "portal" lookup first. If that
		/// is null, it searches the categories for a portal id and prefers active ones.
		/// </summary>
		private readonly MultiValue<String> _portalId;

		private readonly MultiValue<String> _portalName;

		/// <summary>
		/// PortalId uses this only when neither this article's nor the Parent's portal-id holder
		/// yields a value.
		/// </summary>
		public String PortalFallbackId;

		/// <summary>
		/// Cache for KategorienSortedbyDepthDesc, so the categories are not sorted again on every
		/// lookup.
		/// </summary>
		private List<Kategorie> _kategorienSortedbyDepthDesc;

		private bool _stockPolicywawi;

		public virtual Artikel Self
		{
			get
			{
				return this;
			}
		}

		/// <summary>
		/// Produced by GetArtikelName, so subclasses that override it also change this display
		/// text.
		/// </summary>
		public String DisplayName
		{
			get
			{
				return GetArtikelName();
			}
		}

		public Boolean IsGlättung
		{
			get;
			set;
		}

		/// <summary>
		/// Each delegate captures this instance. It therefore sees the categories and attributes
		/// that exist at the time it runs, not the empty defaults set by Init below.
		/// </summary>
		public Artikel()
		{
			_portalId = new MultiValue<String>(() => LookUp("portal") ?? FindPortalId(true));
			_portalName = new MultiValue<String>(() => LookUp("portal") ?? FindPortalName(true));

			Init(null);
		}

		public String PortalId
		{
			get
			{
				// Searches in this order: own holder value, Parent holder value, own
				// PortalFallbackId, Parent PortalFallbackId. The first non-null value wins. For
				// example, an article with no portal of its own, whose Parent resolves "7",
				// returns "7" before any fallback id is checked.
				return (MultiPortalId.Value ?? (Parent != null ? Parent.MultiPortalId.Value : null)) ?? PortalFallbackId ?? (Parent != null ? Parent.PortalFallbackId : null);
			}
		}

		public MultiValue<String> MultiPortalId
		{
			get
			{
				// If the own holder is missing, the Parent's holder is used instead. Without a
				// Parent the result is null.
				if (_portalId == null)
				{
					if (Parent == null)
					{
						return null;
					}
					return Parent._portalId;
				}
				return _portalId;
			}
		}

		public String PortalName
		{
			get
			{
				// Unlike PortalId, this has no fallback-id step. It only tries the own holder and
				// then the Parent's holder.
				return MultiPortalName.Value ?? Parent?.MultiPortalName.Value;
			}
		}

		public MultiValue<String> MultiPortalName
		{
			get
			{
				if (_portalName == null)
				{
					return Parent?._portalName;
				}
				return _portalName;
			}
		}

		/// <summary>
		/// onlyActive is a preference, not a filter. A second pass accepts inactive categories, and
		/// after that the Parent is searched with the same flag. Null comes back only when every
		/// step finds nothing.
		/// </summary>
		public String FindPortalId(Boolean onlyActive = false)
		{
			// Deepest categories come first, so a portal id on a specific subcategory beats one on
			// a broader category.
			foreach (Kategorie kategorie in KategorienSortedbyDepthDesc)
			{
				if (!onlyActive || kategorie.Aktiv)
				{
					String portalId = kategorie.FindPortalId(onlyActive);
					if (portalId.HasContent())
					{
						return portalId;
					}
				}
			}
			// This second pass runs only when the first pass skipped inactive categories. It asks
			// each category with onlyActive false.
			if (onlyActive)
			{
				foreach (Kategorie kategorie in KategorienSortedbyDepthDesc)
				{
					String portalId = kategorie.FindPortalId(false);
					if (portalId.HasContent())
					{
						return portalId;
					}
				}
			}
			return Parent?.FindPortalId(onlyActive);
		}

		/// <summary>
		/// Uses the same two passes as FindPortalId but does not continue to the Parent. The
		/// PortalName property covers the Parent through its holder.
		/// </summary>
		private String FindPortalName(Boolean onlyActive = false)
		{
			foreach (Kategorie kategorie in KategorienSortedbyDepthDesc)
			{
				if (!onlyActive || kategorie.Aktiv)
				{
					String portalId = kategorie.FindPortalName(onlyActive);
					if (portalId.HasContent())
					{
						return portalId;
					}
				}
			}
			if (onlyActive)
			{
				foreach (Kategorie kategorie in KategorienSortedbyDepthDesc)
				{
					String portalId = kategorie.FindPortalName(false);
					if (portalId.HasContent())
					{
						return portalId;
					}
				}
			}
			return null;
		}

		public override string ShopId
		{
			get
			{
				// Returns the stored id when one is set, including an empty string. Only a null id
				// gives the prefixed WawiId form.
				return shopId ?? string.Format("{0}{1}{2}", RawPrefix, ArticlePrefix, WawiId);
			}
			set
			{
				shopId = value;
			}
		}

		/// <summary>
		/// With a source article, the lists and dictionaries are copied into new containers, but
		/// their elements are shared with the source. ArtikelUrls and WarenLaeger are passed by
		/// reference. With null, every collection is created empty and placeholder texts are set.
		/// </summary>
		public void Init(Artikel artikel)
		{
			// The base part is initialised first, so members the base sets (Preis, for example)
			// are already present when GesamtPreis is computed below.
			base.Init(artikel);
			if (artikel != null)
			{
				FunktionsAttribute = new Dictionary<string, string>(artikel.FunktionsAttribute);
				FunktionsAttributeMultiLanguage = new Dictionary<Sprache, Dictionary<String, String>>(artikel.FunktionsAttributeMultiLanguage);
				ArtikelQuerverkaufe = new List<CrossSelling>(artikel.ArtikelQuerverkaufe);
				ArtikelAttribute = new List<ArtikelAttribut>(artikel.ArtikelAttribute);
				EigeneFelder = new List<ArtikelAttribut>(artikel.EigeneFelder);
				ArtikelMerkmale = new List<ArtikelAttribut>(artikel.ArtikelMerkmale);
				Kategorien = new List<Kategorie>(artikel.Kategorien);
				KundenGruppen = new List<Kundengruppe>(artikel.KundenGruppen);
				Menge = artikel.Menge;
				// Recomputed from the source's quantity and unit price rather than copied. For
				// example, Menge 3 and Preis 9.99 give 29.97.
				GesamtPreis = artikel.Menge * artikel.Preis;
				Hersteller = artikel.Hersteller;
				StockPolicyWawi = artikel.StockPolicyWawi;
				// Takes the source's Lagerbestand, not its LagerbestandWawi.
				LagerbestandWawi = artikel.Lagerbestand;
				MindestBestellMenge = artikel.MindestBestellMenge;
				Staffelung = artikel.Staffelung;
				MwSt = artikel.MwSt;
				Homepage = artikel.Homepage;
				Beschreibung = artikel.Beschreibung;
				KurzBeschreibung = artikel.KurzBeschreibung;
				Anmerkung = artikel.Anmerkung;
				ArtikelGewicht = artikel.ArtikelGewicht;
				VersandGewicht = artikel.VersandGewicht;
				Suchbegriffe = artikel.Suchbegriffe;
				EAMapping = artikel.EAMapping;
				OrderItemId = artikel.OrderItemId;
				Hinweis = artikel.Hinweis;
				ErrorMessages = artikel.ErrorMessages;
				HatDropshippingLieferant = artikel.HatDropshippingLieferant;
				EkNetto = artikel.EkNetto;
				Lager = artikel.Lager;
				IsKonfiguratorartikel = artikel.IsKonfiguratorartikel;
				Rabatt = artikel.Rabatt;
				Bearbeitungszeit = artikel.Bearbeitungszeit;
				_fsk = artikel._fsk;
				usk = artikel.usk;
				shopSku = artikel.ShopSku;
				Option1 = artikel.Option1;
				Option2 = artikel.Option2;
				ArtikelUrls = artikel.ArtikelUrls;
				WarenLaeger = artikel.WarenLaeger;
			}
			else
			{
				StockPolicyWawi = false;
				MwSt = Steuer.Undefined;
				// WawiId -1 marks a manufacturer without a backing record.
				Hersteller = new Hersteller
				{
					WawiId = -1L
				};
				Beschreibung = Constants.BeschreibungFolgt(null);
				Beschreibungen = new Dictionary<Sprache, String>();
				KurzBeschreibung = Constants.KurzBeschreibungFolgt(null);
				KurzBeschreibungen = new Dictionary<Sprache, String>();
				Bezeichnungen = new Dictionary<Sprache, String>();
				FunktionsAttribute = new Dictionary<string, string>();
				FunktionsAttributeMultiLanguage = new Dictionary<Sprache, Dictionary<String, String>>();
				ArtikelQuerverkaufe = new List<CrossSelling>();
				ArtikelAttribute = new List<ArtikelAttribut>();
				EigeneFelder = new List<ArtikelAttribut>();
				ArtikelMerkmale = new List<ArtikelAttribut>();
				Kategorien = new List<Kategorie>();
				KundenGruppen = new List<Kundengruppe>();
				Hinweis = "";
				ErrorMessages = "";
				Suchbegriffe = "";
				IsKonfiguratorartikel = false;
				Bearbeitungszeit = 0;
				_fsk = null;
				usk = null;
				ArtikelUrls = new List<String>();
				WarenLaeger = new Dictionary<WarenLager, decimal>();
			}
			// Both branches reset these. A copied article therefore starts with no variant
			// children and no variant property names.
			VakoArtikel = new List<VakoArtikel>();
			EigenschaftenNamen = new List<EigenschaftBase>();
		}

		public virtual List<CrossSelling> ArtikelQuerverkaufe { get; set; }

		public virtual List<ArtikelAttribut> ArtikelAttribute { get; set; }

		public virtual List<ArtikelAttribut> EigeneFelder { get; set; }

		public virtual List<ArtikelAttribut> ArtikelMerkmale { get; set; }

		public List<Kategorie> Kategorien { get; set; }

		/// <summary>
		/// Returns Kategorien unchanged, even when it is null, if there is nothing to sort.
		/// </summary>
		public List<Kategorie> KategorienSortedbyDepthDesc
		{
			get
			{
				if (Kategorien == null || Kategorien.Count == 0)
				{
					return Kategorien;
				}
				// Only the count is compared. A category list of equal or smaller size keeps the
				// previously cached order.
				if (_kategorienSortedbyDepthDesc == null || _kategorienSortedbyDepthDesc.Count < Kategorien.Count)
				{
					_kategorienSortedbyDepthDesc = Kategorie.OrderByDepthDesc(Kategorien);
				}
				return _kategorienSortedbyDepthDesc;
			}
		}

		public virtual List<Kundengruppe> KundenGruppen { get; set; }

		public long Menge { get; set; }

		public decimal GesamtPreis { get; set; }

		public virtual Hersteller Hersteller { get; set; }

		public virtual Boolean StockPolicy
		{
			get
			{
				// A "bestandsverwaltung" value found through LookUpBool overrides the stored flag.
				// The stored flag counts only when the lookup returns null.
				return StockPolicyFunktion ?? StockPolicyWawi;
			}
		}

		public virtual Boolean StockPolicyWawi
		{
			get
			{
				return _stockPolicywawi;
			}
			set
			{
				_stockPolicywawi = value;
			}
		}

		public virtual Boolean? StockPolicyFunktion
		{
			get
			{
				return LookUpBool("bestandsverwaltung");
			}
		}

		public Double MindestBestellMenge { get; set; }

		public Double Staffelung { get; set; }

		public virtual Steuer MwSt { get; set; }

		public Boolean Homepage { get; set; }

		public virtual String Beschreibung { get; set; }

		public virtual String BeschreibungOriginal { get; set; }

		public virtual Dictionary<Sprache, String> Beschreibungen { get; set; }

		public virtual String KurzBeschreibung { get; set; }

		public virtual Dictionary<Sprache, String> KurzBeschreibungen { get; set; }

		public virtual Dictionary<Sprache, String> Bezeichnungen { get; set; }

		[JsonIgnoreAttribute]
		public virtual String Anmerkung { get; set; }

		[JsonIgnoreAttribute]
		public virtual String WawiAnmerkung { get; set; }

		public float ArtikelGewicht { get; set; }

		public float VersandGewicht { get; set; }

		public float Breite { get; set; }

		public float Hoehe { get; set; }

		public float Laenge { get; set; }

		public virtual String Suchbegriffe { get; set; }

		public virtual String EAMapping { get; set; }

		/// <summary>
		/// A missing "unverkaeuflich" lookup counts as sellable.
		/// </summary>
		public virtual Boolean Unverkaeuflich
		{
			get
			{
				return LookUpBool("unverkaeuflich") ?? false;
			}
		}

		[JsonIgnoreAttribute]
		public virtual DateTime? ErscheinungsDatum { get; set; }

		public String OrderItemId { get; set; }

		public String Hinweis { get; set; }

		public Boolean HatDropshippingLieferant { get; set; }

		public virtual List<int> Lager { get; set; }

		public virtual Dictionary<Land, decimal> LagerbestandByLand { get; set; }

		public virtual decimal EkNetto { get; set; }

		public String ErrorMessages { get; set; }

		public Boolean PicturesChanged { get; set; }

		public Boolean IsUploaded { get; set; }

		public String ZustandStringDe { private get; set; }

		public String ZustandStringEn { private get; set; }

		public String ZustandSuffix { private get; set; }

		public Condition ZustandAmazon { private get; set; }

		public Condition ZustandEbay { private get; set; }

		public Condition ZustandGoogle { private get; set; }

		public Object Option1 { get; set; }

		public Object Option2 { get; set; }

		/// <summary>
		/// True for variant children and for any article with a Parent, including one whose Parent
		/// has no positive WawiId.
		/// </summary>
		public Boolean Emulated
		{
			get
			{
				return this is VakoArtikel || Parent != null;
			}
		}

		[JsonIgnoreAttribute]
		public List<string> ArtikelUrls { get; set; }

		public Dictionary<WarenLager, decimal> WarenLaeger { get; set; }

		/// <summary>
		/// New articles start with type 1 unless the setter changes it.
		/// </summary>
		private int artikelType = 1;

		public int ArtikelType
		{
			get
			{
				return artikelType;
			}
			set
			{
				artikelType = value;
			}
		}

		/// <summary>
		/// Null means Fsk has not been computed yet. -1 means it was computed and no rating was
		/// found.
		/// </summary>
		[JsonIgnoreAttribute]
		private int? _fsk { get; set; }

		/// <summary>
		/// Works out an age rating and stores it in _fsk. The steps run in order and each later
		/// step runs only while the result is still -1. First, a yes-like "FSK 18" attribute gives
		/// 18. Next, the "FSK", "FSK/USK" and "FSK / USK" titles are read. Finally, USK or PEGI
		/// values are borrowed. The first call also fills usk and may trigger Usk and Pegi.
		/// </summary>
		[JsonIgnoreAttribute]
		public int Fsk
		{
			get
			{
				if (_fsk != null)
				{
					return _fsk ?? -1;
				}

				// -1 is stored before any lookup to mark the value as computed. Usk and Pegi read
				// Fsk back, so they get this cached value instead of calling Fsk again without
				// end.
				this._fsk = -1;
				// FindAttribute matches titles by substring. A title such as "FSK 18
				// Kennzeichnung" therefore also matches, and the value is compared after
				// lower-casing and removing spaces, so "J a" counts as "ja".
				String astring = FindAttribute("FSK 18");
				if (astring.HasContent())
				{
					String clearedKennezeichnungForFsk = astring.ToLower().Replace(" ", "");
					if (clearedKennezeichnungForFsk.Equals("ja") || clearedKennezeichnungForFsk.Equals("yes") || clearedKennezeichnungForFsk.Equals("j") || clearedKennezeichnungForFsk.Equals("y") || clearedKennezeichnungForFsk.Equals("true") || clearedKennezeichnungForFsk.Equals("x") || clearedKennezeichnungForFsk.Equals("erforderlich") || clearedKennezeichnungForFsk.Equals("necessary")) {this._fsk = 18; return 18;

					}
				}
				// Also a substring match, so "FSK" can find the same "FSK 18" attribute or an
				// "FSK/USK" one, whichever comes first in the lists.
				var fsk = FindAttribute("FSK");
				int i = -1;
				if (fsk.HasContent())

				{
					// Only the first run of digits counts. With no digits, int.MaxValue is parsed
					// instead, so none of the number bands below apply and the text checks decide.
					var matchFsk = new Regex(@"\d+").Match(fsk).Value;
					int.TryParse(matchFsk.HasContent() ? matchFsk : int.MaxValue.ToString(), out i);
					// The bands overwrite each other, so a number is rounded up to the next band.
					// For example, 14 becomes 18, then 16, and stays 16. 7 ends at 12, and 0 ends
					// at 0. Numbers above 18 leave the value at -1.
					if (i <= 18)
					{
						this._fsk = 18;
					}
					if (i <= 16)
					{
						this._fsk = 16;
					}
					if (i <= 12)
					{
						this._fsk = 12;
					}
					if (i <= 6)
					{
						this._fsk = 6;
					}
					if (i == 0)
					{
						this._fsk = 0;
					}
					// "nicht erforderlich" must be checked before the plain "erforderlich" check
					// below. Otherwise its substring would give 18 instead of 0.
					if (this._fsk < 0 && fsk.ToLower().Contains("nicht erforderlich"))
					{
						this._fsk = 0;
					}                    if (this._fsk < 0 && fsk.ToLower().Contains("lehr"))
					{
						this._fsk = 0;
					}
					if (this._fsk < 0 && fsk.ToLower().Contains("info"))
					{
						this._fsk =  0;
					}
					if (this._fsk < 0 && fsk.ToLower().Contains("erforderlich"))
					{
						this._fsk = 18;
					}
				}
				// Runs only when the "FSK" attribute gave nothing, and repeats the same banding on
				// the "FSK/USK" title.
				if (this._fsk < 0)
				{
					var fsk2 = FindAttribute("FSK/USK");
					int j = -1;
					if (fsk2.HasContent())
					{
						var matchFsk = new Regex(@"\d+").Match(fsk2).Value;
						int.TryParse(matchFsk.HasContent() ? matchFsk : int.MaxValue.ToString(), out j);
						if (j <= 18)
						{
							this._fsk = 18;
						}
						if (j <= 16)
						{
							this._fsk = 16;
						}
						if (j <= 12)
						{
							this._fsk = 12;
						}
						if (j <= 6)
						{
							this._fsk = 6;
						}
						if (j == 0)
						{
							this._fsk = 0;
						}
						if (this._fsk < 0 && fsk2.ToLower().Contains("nicht erforderlich"))
						{
							this._fsk = 0;
						}
						if (this._fsk < 0 && fsk2.ToLower().Contains("lehr"))
						{
							this._fsk = 0;
						}
						if (this._fsk < 0 && fsk2.ToLower().Contains("info"))
						{
							this._fsk = 0;
						}
						if (this._fsk < 0 && fsk2.ToLower().Contains("erforderlich"))
						{
							this._fsk = 18;
						}
						;
					}
				}
				// The spaced title triggers FindAttribute's second search, which removes spaces
				// from both key and titles.
				if (this._fsk < 0)
				{
					var fsk2 = FindAttribute("FSK / USK");
					int k = -1;
					if (fsk2.HasContent())
					{
						var matchFsk = new Regex(@"\d+").Match(fsk2).Value;
						int.TryParse(matchFsk.HasContent() ? matchFsk : int.MaxValue.ToString(), out k);
						if (k <= 18)
						{
							this._fsk = 18;
						}
						if (k <= 16)
						{
							this._fsk = 16;
						}
						if (k <= 12)
						{
							this._fsk = 12;
						}
						if (k <= 6)
						{
							this._fsk = 6;
						}
						if (k == 0)
						{
							this._fsk = 0;
						}
						if (this._fsk < 0 && fsk2.ToLower().Contains("nicht erforderlich"))
						{
							this._fsk = 0;
						}
						if (this._fsk < 0 && fsk2.ToLower().Contains("lehr"))
						{
							this._fsk = 0;
						}
						if (this._fsk < 0 && fsk2.ToLower().Contains("info"))
						{
							this._fsk = 0;
						}
						if (this._fsk < 0 && fsk2.ToLower().Contains("erforderlich"))
						{
							this._fsk = 18;
						}
						;
					}
				}
				// Reading Usk here computes it if needed. A rating found here is copied into usk
				// when no USK exists.
				if (this._fsk >= 0 && Usk < 0)
				{
					this.usk = this._fsk;
				} if (this._fsk < 0 && Usk > 0)
				{
					this._fsk = this.usk;
				}
				// If neither rating exists but any PEGI value does, both are set to 18, whatever
				// the PEGI number was.
				if(this._fsk < 0 && this.usk < 0 && Pegi >= 0)
				{
					this._fsk = 18;
					this.usk = 18;
				}
				return this._fsk ?? -1;
			}
		}

		/// <summary>
		/// Same marker rule as _fsk: null means not computed, -1 means nothing was found.
		/// </summary>
		[JsonIgnoreAttribute]
		private int? usk { get; set; }

		/// <summary>
		/// Mirrors Fsk with the titles "USK 18", "USK", "USK/FSK" and "USK / FSK" and the same
		/// bands, 18, 16, 12, 6 and 0. At the end it borrows from Fsk and Pegi.
		/// </summary>
		[JsonIgnoreAttribute]
		public int Usk
		{
			get
			{
				if (this.usk != null)
				{
					return this.usk ?? -1;
				}

				// Setting -1 first stops Fsk and Pegi from running this lookup again when they
				// read Usk during this call.
				this.usk = -1;
				String astring = FindAttribute("USK 18");
				if (astring.HasContent())
				{
					String clearedKennezeichnungForFsk = astring.ToLower().Replace(" ", "");
					if (clearedKennezeichnungForFsk.Equals("ja") || clearedKennezeichnungForFsk.Equals("yes") || clearedKennezeichnungForFsk.Equals("j") || clearedKennezeichnungForFsk.Equals("y") || clearedKennezeichnungForFsk.Equals("true") || clearedKennezeichnungForFsk.Equals("x") || clearedKennezeichnungForFsk.Equals("erforderlich") || clearedKennezeichnungForFsk.Equals("necessary")) { this.usk = 18; return 18; }
				}
				// The local string named usk hides the private usk property. The property is
				// reached only as this.usk in this method.
				var usk = FindAttribute("USK");
				int i = -1;
				if (usk.HasContent())
				{
					var matchFsk = new Regex(@"\d+").Match(usk).Value;
					int.TryParse(matchFsk.HasContent() ? matchFsk : int.MaxValue.ToString(), out i);
					if (i <= 18)
					{
						this.usk = 18;
					}
					if (i <= 16)
					{
						this.usk = 16;
					}
					if (i <= 12)
					{
						this.usk = 12;
					}
					if (i <= 6)
					{
						this.usk = 6;
					}
					if (i == 0)
					{
						this.usk = 0;
					}
					// The "nicht erforderlich" text has to come before "erforderlich", for the
					// same reason as in Fsk.
					if (this.usk < 0 && usk.ToLower().Contains("nicht erforderlich"))
					{
						this.usk = 0;
					}
					if (this.usk < 0 && usk.ToLower().Contains("lehr"))
					{
						this.usk = 0;
					}
					if (this.usk < 0 && usk.ToLower().Contains("info"))
					{
						this.usk = 0;
					}
					if (this.usk < 0 && usk.ToLower().Contains("erforderlich"))
					{
						this.usk = 18;
					}
				}
				// The combined title is tried only when the plain "USK" attribute gave nothing.
				if (this.usk < 0)
				{
					var fsk2 = FindAttribute("USK/FSK");
					int j = -1;
					if (fsk2.HasContent())
					{
						var matchFsk = new Regex(@"\d+").Match(fsk2).Value;
						int.TryParse(matchFsk.HasContent() ? matchFsk : int.MaxValue.ToString(), out j);
						if (j <= 18)
						{
							this.usk = 18;
						}
						if (j <= 16)
						{
							this.usk = 16;
						}
						if (j <= 12)
						{
							this.usk = 12;
						}
						if (j <= 6)
						{
							this.usk = 6;
						}
						if (j == 0)
						{
							this.usk = 0;
						}
						if (this.usk < 0 && fsk2.ToLower().Contains("nicht erforderlich"))
						{
							this.usk = 0;
						}
						if (this.usk < 0 && fsk2.ToLower().Contains("lehr"))
						{
							this.usk = 0;
						}
						if (this.usk < 0 && fsk2.ToLower().Contains("info"))
						{
							this.usk = 0;
						}
						if (this.usk < 0 && fsk2.ToLower().Contains("erforderlich"))
						{
							this.usk = 18;
						}
						;
					}
				}
				// The spaced form is matched through FindAttribute's space-removing retry.
				if (this.usk < 0)
				{
					var fsk2 = FindAttribute("USK / FSK");
					int k = -1;
					if (fsk2.HasContent())
					{
						var matchFsk = new Regex(@"\d+").Match(fsk2).Value;
						int.TryParse(matchFsk.HasContent() ? matchFsk : int.MaxValue.ToString(), out k);
						if (k <= 18)
						{
							this.usk = 18;
						}
						if (k <= 16)
						{
							this.usk = 16;
						}
						if (k <= 12)
						{
							this.usk = 12;
						}
						if (k <= 6)
						{
							this.usk = 6;
						}
						if (k == 0)
						{
							this.usk = 0;
						}
						if (this.usk < 0 && fsk2.ToLower().Contains("nicht erforderlich"))
						{
							this.usk = 0;
						}
						if (this.usk < 0 && fsk2.ToLower().Contains("lehr"))
						{
							this.usk = 0;
						}
						if (this.usk < 0 && fsk2.ToLower().Contains("info"))
						{
							this.usk = 0;
						}
						if (this.usk < 0 && fsk2.ToLower().Contains("erforderlich"))
						{
							this.usk = 18;
						}
						;
					}
				}
				// Reading Fsk here is safe from recursion because this.usk is already set. A found
				// USK fills an empty FSK.
				if (this.usk >= 0 && Fsk < 0)
				{
					this._fsk = this.usk;
				}
				// Only a positive FSK is copied back into usk.
				if (this.usk < 0 && Fsk > 0)
				{
					this.usk = this._fsk;
				}

				// With both ratings still missing, any PEGI value gives 18 for both.
				if (this.usk < 0 && this._fsk < 0 && Pegi >= 0)
				{
					this.usk = 18;
					this._fsk = 18;
				}
				return this.usk ?? -1;
			}
		}

		/// <summary>
		/// Null means not computed, -1 means no PEGI value was found.
		/// </summary>
		[JsonIgnoreAttribute]
		private int? pegi { get; set; }

		/// <summary>
		/// Reads "PEGI 18" and then "PEGI", using the PEGI bands 18, 16, 12, 7, 3 and 0. It fills
		/// FSK and USK with 18 when PEGI exists and both are missing.
		/// </summary>
		[JsonIgnoreAttribute]
		public int Pegi
		{
			get
			{
				if (pegi != null)
				{
					return this.pegi ?? -1;
				}

				// The marker is set first because Fsk and Usk can read Pegi back during this
				// computation.
				this.pegi = -1;
				String astring = FindAttribute("PEGI 18");
				if (astring.HasContent())
				{
					String clearedKennezeichnungForPEGI = astring.ToLower().Replace(" ", "");
					if (clearedKennezeichnungForPEGI.Equals("ja") || clearedKennezeichnungForPEGI.Equals("yes") || clearedKennezeichnungForPEGI.Equals("j") || clearedKennezeichnungForPEGI.Equals("y") || clearedKennezeichnungForPEGI.Equals("true") || clearedKennezeichnungForPEGI.Equals("x") || clearedKennezeichnungForPEGI.Equals("erforderlich") || clearedKennezeichnungForPEGI.Equals("necessary")) { this.pegi = 18; return 18; }
				}
				var PEGI = FindAttribute("PEGI");
				int i = -1;
				if (PEGI.HasContent())
				{
					var matchPegi = new Regex(@"\d+").Match(PEGI).Value;
					int.TryParse(matchPegi.HasContent() ? matchPegi : int.MaxValue.ToString(), out i);
					// For example, "PEGI 5" passes ≤18, ≤16, ≤12 and ≤7, fails ≤3, and ends as 7.
					if (i <= 18)
					{
						this.pegi = 18;
					}
					if (i <= 16)
					{
						this.pegi = 16;
					}
					if (i <= 12)
					{
						this.pegi = 12;
					}
					if (i <= 7)
					{
						this.pegi = 7;
					}
					if (i <= 3)
					{
						this.pegi = 3;
					}
					if (i == 0)
					{
						this.pegi = 0;
					}
					if (this.pegi < 0 && PEGI.ToLower().Contains("nicht erforderlich"))
					{
						this.pegi = 0;
					}
					if (this.pegi < 0 && PEGI.ToLower().Contains("lehr"))
					{
						this.pegi = 0;
					}
					if (this.pegi < 0 && PEGI.ToLower().Contains("info"))
					{
						this.pegi = 0;
					}
					if (this.pegi < 0 && PEGI.ToLower().Contains("erforderlich"))
					{
						this.pegi = 18;
					}
				}
				// Reading Fsk and Usk here computes them if needed. Both are overwritten with 18
				// only when neither found a rating.
				if (this.pegi >= 0 && Fsk < 0 && Usk < 0)
				{
					this._fsk = 18;
					this.usk = 18;
				}
				return this.pegi ?? -1;
			}
		}

		/// <summary>
		/// Turns the resolved Condition into a German display label.
		/// </summary>
		public String ConditionText
		{
			get
			{
				Condition condition = Condition;
				try
				{
					switch (condition)
					{
						case Condition.neu: return "Neu";
						case Condition.wieNeu: return "Wie neu";
						case Condition.sehrGut: return "Sehr gut";
						case Condition.gut: return "Gut";
						case Condition.akzeptabel: return "Akzeptabel";
						case Condition.antik: return "Antik";
						case Condition.defekt: return "Defekt";
						case Condition.überholt: return "Überholt";
						case Condition.bWare: return "B-Ware";
						case Condition.verpackungschaden: return "Verpackungsschaden";
						case Condition.demoWare: return "Demoware";
					}
				}
				catch
				{
				}
				// Conditions without a label above, such as gemäßBeschreibung, show as "Neu".
				return "Neu";
			}
		}

		public Condition? ManualCondition { get; set; }

		/// <summary>
		/// Resolves the condition in order of precedence. First comes the manual value. Next come
		/// the three marketplace-specific Zustand values, each used unless it is no_condition. Then
		/// the German, English and suffix strings are parsed. After that come the function
		/// attributes, then the attribute titles, and finally neu.
		/// </summary>
		public Condition Condition
		{
			get
			{
				// A manual choice always wins, so setting ManualCondition overrides every source
				// below.
				if (ManualCondition != null)
				{
					return ManualCondition ?? Condition.wieNeu;
				}
				if (ZustandAmazon != Condition.no_condition)
				{
					return ZustandAmazon;
				}
				if (ZustandEbay != Condition.no_condition)
				{
					return ZustandEbay;
				}
				if (ZustandGoogle != Condition.no_condition)
				{
					return ZustandGoogle;
				}

				// A string that GetConditionFromString does not recognise is skipped, and the next
				// source is tried.
				if (ZustandStringDe.HasContent())
				{
					Condition? cond = GetConditionFromString(ZustandStringDe);
					if (cond != null)
					{
						return cond ?? Condition.wieNeu;
					}
				}
				if (ZustandStringEn.HasContent())
				{
					Condition? cond = GetConditionFromString(ZustandStringEn);
					if (cond != null)
					{
						return cond ?? Condition.wieNeu;
					}
				}
				if (ZustandSuffix.HasContent())
				{
					Condition? cond = GetConditionFromString(ZustandSuffix);
					if (cond != null)
					{
						return cond ?? Condition.wieNeu;
					}
				}

				// Function-attribute keys are tried in a fixed order. "zustand" beats
				// "artikelzustand", which beats "condition".
				String condtionString = String.Empty;
				if (FunktionsAttribute.ContainsKey("zustand"))
				{
					condtionString = FunktionsAttribute["zustand"];
				}
				else if (FunktionsAttribute.ContainsKey("artikelzustand"))
				{
					condtionString = FunktionsAttribute["artikelzustand"];
				}
				else if (FunktionsAttribute.ContainsKey("condition"))
				{
					condtionString = FunktionsAttribute["condition"];
				}
				// A later attribute title is tried only when the earlier FindAttribute returns
				// null. Because FindAttribute ends with LookUp, a null here means neither an
				// attribute nor a lookup matched.
				if (!condtionString.HasContent())
				{
					condtionString = FindAttribute("Zustand") ?? FindAttribute("Artikelzustand") ?? FindAttribute("Condition");
				}

				// Unrecognised or missing text gives neu.
				return GetConditionFromString(condtionString) ?? Condition.neu;
			}
		}

		/// <summary>
		/// Returns null for null or empty input and for text it does not recognise. Callers use
		/// that null to move on to the next source.
		/// </summary>
		public Condition? GetConditionFromString(String value)
		{
			if (!value.HasContent())
			{
				return null;
			}
			// The match is exact after lower-casing and removing spaces. For example, " Gebraucht
			// - Gut " becomes "gebraucht-gut" and maps to gut.
			switch (value.ToLower().Replace(" ", ""))
			{
				// The numeric codes 1–5 and 100–500 map to neu, wieNeu, sehrGut, gut and
				// akzeptabel in that order.
				case "new":
				case "neu":
				case "100":
				case "1":
					return Condition.neu;
				case "used":
				case "gebraucht":
				case "gebraucht-wieneu":
				case "gebrauchtwieneu":
				case "used-asnew":
				case "usedasnew":
				case "asnew":
				case "wieneu":
				case "200":
				case "2":
					return Condition.wieNeu;
				case "gebraucht-sehrgut":
				case "gebrauchtsehrgut":
				case "used-verygood":
				case "usedverygood":
				case "verygood":
				case "sehrgut":
				case "300":
				case "3":
					return Condition.sehrGut;
				case "gebraucht-gut":
				case "gebrauchtgut":
				case "used-good":
				case "usedgood":
				case "good":
				case "gut":
				case "400":
				case "4":
					return Condition.gut;
				case "gebraucht-akzeptabel":
				case "gebrauchtakzeptabel":
				case "used-acceptable":
				case "usedacceptable":
				case "acceptable":
				case "akzeptabel":
				case "500":
				case "5":
					return Condition.akzeptabel;
				case "antik":
				case "ancient":
				case "antique":
				case "antiquely":
					return Condition.antik;
				case "defekt":
				case "kaputt":
				case "bastler":
				case "fürbastler":
				case "fuerbastler":
				case "nurfürbastler":
				case "nurfuerbastler":
				case "damaged":
					return Condition.defekt;
				case "refurbished":
				case "generalüberholt":
				case "überholt":
				case "generalueberholt":
				case "ueberholt":
				case "general-überholt":
				case "general-ueberholt":
					return Condition.überholt;
				case "gebraucht-b-ware":
				case "gebrauchtb-ware":
				case "gebraucht-bware":
				case "gebrauchtbware":
				case "b-ware":
				case "b ware":
				case "b -ware":
				case "b- ware":
				case "b - ware":
				case "bware":
				case "b-wahre":
				case "b wahre":
				case "b -wahre":
				case "b- wahre":
				case "b - wahre":
				case "bwahre":
					return Condition.bWare;
				case "verpackungsschäden":
				case "verpackung":
				case "verpackungsschaden":
				case "schaden":
				case "schaeden":
				case "verpackungsschaeden":
				case "verpackungs-schaden":
				case "verpackungs-schaeden":
					return Condition.verpackungschaden;
				case "demo":
				case "demoware":
				case "demo-ware":
				case "demogerät":
				case "demo-gerät":
				case "demogeraet":
				case "demo-geraet":
				case "vorführ":
				case "vorfür":
				case "vorfuehr":
				case "vorfuer":
				case "vorführgerät":
				case "vorfürgerät":
				case "vorführ-gerät":
				case "vorfür-gerät":
				case "vorfuehrgerät":
				case "vorfuergerät":
				case "vorfuehr-gerät":
				case "vorfuer-gerät":
				case "vorführgeraet":
				case "vorfürgeraet":
				case "vorführ-geraet":
				case "vorfür-geraet":
				case "vorfuehrgeraet":
				case "vorfuergeraet":
				case "vorfuehr-geraet":
				case "vorfuer-geraet":
					return Condition.demoWare;
				case "gemäßbeschreibung":
				case "gemässbeschreibung":
				case "gemäß-beschreibung":
				case "gemäss-beschreibung":
				case "gemaeßbeschreibung":
				case "gemaessbeschreibung":
				case "gemaeß-beschreibung":
				case "gemaess-beschreibung":
				case "beschreibung":
				case "siehebeschreibung":
				case "siehe-beschreibung":
					return Condition.gemäßBeschreibung;
			}
			return null;
		}

		public Decimal Rabatt { get; set; }

		[JsonIgnoreAttribute]
		public Boolean PicturesLoaded { get; set; }

		[JsonIgnoreAttribute]
		public Boolean VakoDetailsLoaded { get; set; }

		public Boolean IsKonfiguratorartikel { get; set; }

		public virtual long Bearbeitungszeit { get; set; }

		/// <summary>
		/// Keeps only categories that lie under root. Categories outside it are deactivated with a
		/// reason. The Parent's categories are checked only when none of this article's own
		/// categories qualified. If nothing qualified, the article itself is deactivated. Otherwise
		/// Kategorie.RemoveRoot runs.
		/// </summary>
		public void CheckRoot(Kategorie root)
		{
			bool atLeastOneIncluded = false;
			if (Kategorien != null)
			{
				try
				{
					// Iterating over a copy means the loop is not broken if Kategorien changes
					// during CheckRoot. An exception ends the scan of this list but not the
					// method.
					foreach (Kategorie kat in Kategorien.ToArray())
					{
						if (kat.CheckRoot(root, true))
						{
							atLeastOneIncluded = true;
						}
						else
						{
							// The text names the article (name, WawiId, article number) and the
							// rejected category. It is kept as the category's reason for being
							// inactive.
							kat.InaktivGrund = String.Format("Artikel Zeile 958 (Artikel: {0} (kArtikel {1}, Artikelnummer: {4}), Kategorie: {2} (kKategorie: {3}))", Name, WawiId, kat.Name, kat.WawiId, ArtikelNummer);
							kat.MultiAktiv.ValueWawi = false;
						}
					}
				}
				catch
				{
				}
			}
			// Parent categories serve as a fallback, so a variant whose own categories all lie
			// outside root can still pass through its Parent.
			if (Parent != null && !atLeastOneIncluded && Parent.Kategorien != null)
			{
				try
				{
					foreach (Kategorie kat in Parent.Kategorien.ToArray())
					{
						if (kat.CheckRoot(root, true))
						{
							atLeastOneIncluded = true;
						}
						else
						{
                            kat.InaktivGrund = "Artikel Zeile 505";
							kat.MultiAktiv.ValueWawi = false;
						}
					}
				}
				catch
				{
				}
			}
			// The article is deactivated only when neither its own categories nor the Parent's
			// fell under root.
			if (!atLeastOneIncluded)
			{
				MultiAktiv.ValueWawi = false;
				InactiveReason = "Artikel außerhalb Wurzelkategorie";
			}
			else
			{
				// Runs only after at least one category qualified.
				Kategorie.RemoveRoot(this, root);
			}
		}

		/// <summary>
		/// True when the article has variant property names or children, or belongs to a Parent
		/// with a positive WawiId.
		/// </summary>
		public bool IsVako
		{
			get
			{
				return EigenschaftenNamen.Count > 0 || VakoArtikel.Count > 0 || (Parent != null && Parent.WawiId > 0);
			}
		}

		/// <summary>
		/// A variant parent has property names or children, plus no real Parent, a Parent without a
		/// positive WawiId, or a Parent with the same WawiId.
		/// </summary>
		public bool IsVakoParent
		{
			get
			{
				return (EigenschaftenNamen.Count > 0 || VakoArtikel.Count > 0) && (Parent == null || Parent.WawiId <= 0 || Parent.WawiId == WawiId);
			}
		}

		public bool IsVakoChild
		{
			get
			{
				return this is VakoArtikel;
			}
		}

		public List<VakoArtikel> VakoArtikel { get; set; }

		public List<EigenschaftBase> EigenschaftenNamen { get; set; }

		/// <summary>
		/// Returns null when there are no variant property names.
		/// </summary>
		public String VariantDefinitionHash
		{
			get
			{
				String rc = null;
				if (EigenschaftenNamen.Count > 0)
				{
					String[] names = new String[EigenschaftenNamen.Count];
					for (int i = 0; i < EigenschaftenNamen.Count; i++)
					{
						// The hash covers each name with "!" appended, in list order. Reordering
						// the properties therefore changes the hash.
						names[i] = EigenschaftenNamen[i].Name + "!";
					}
					rc = HashUtils.CalculateUnicornHash(names);
				}
				return rc;
			}
		}

		/// <summary>
		/// Does nothing when Schreibschutz is set.
		/// </summary>
		public void ApplyArtikelBildAttributes()
		{
			if (Schreibschutz)
			{
				return;
			}
			// "bildname" numbers the pictures from 1. For example, "Shirt" with three pictures
			// gives "Shirt 1", "Shirt 2" and "Shirt 3". The per-picture notes below run afterwards
			// and can overwrite these.
			if (FunktionsAttribute.ContainsKey("bildname"))
			{
				String bildname = FunktionsAttribute["bildname"];
				for (int i = 0; i < ArtikelBilder.Count; i++)
				{
					ArtikelBilder[i].Beschreibung = string.Format("{0} {1}", bildname, i + 1); ;
				}
			}
			foreach (String key in FunktionsAttribute.Keys)
			{
				String value = FunktionsAttribute[key];
				if (key.Contains("bild") && key.Contains("anmerkung") && ArtikelBilder.Count > 0)
				{
					// The index is read from the text between "bild" and "anmerkung" and counts
					// from zero. For example, "artikelbild2anmerkung" gives 7 and 12, so the
					// substring is "2" and the third picture's text changes.
					int startindex = key.IndexOf("bild");
					int endindex = key.IndexOf("anmerkung");
					// startindex must be above 0, so a key that begins with "bild" is ignored.
					if (startindex > 0 && endindex > 0 && endindex > startindex)
					{
						try
						{
							// Text between the markers that is not a number, or that is too large,
							// is skipped without changing any picture.
							int imageindex = int.Parse(key.Substring(startindex + 4, endindex - (startindex + 4)));
							if (imageindex < ArtikelBilder.Count)
							{
								ArtikelBilder[imageindex].Beschreibung = value;
							}
						}
						catch (FormatException)
						{
						}
						catch (OverflowException)
						{
						}
					}
				}
			}
		}

		/// <summary>
		/// Searches the base values, then each category deepest first, then the Parent, which
		/// repeats the same chain. An exception from one category skips only that category.
		/// </summary>
		public override String LookUp(String key)
		{
			String rc = base.LookUp(key);
			if (rc != null)
			{
				return rc;
			}
			// The deepest-first order means a value on a specific subcategory beats one on a
			// broader category.
			foreach (Kategorie kat in KategorienSortedbyDepthDesc)
			{
				try
				{
					String kattext = kat.LookUp(key);
					if (kattext != null)
					{
						return kattext;
					}
				}
				catch (Exception)
				{
				}
			}
			// Returns null only when the base, every category and the whole Parent chain all found
			// nothing.
			if (Parent != null)
			{
				return Parent.LookUp(key);
			}
			return null;
		}

		/// <summary>
		/// C# overload resolution picks this overload for a single argument, because it omits no
		/// optional parameter. It passes a null language on.
		/// </summary>
		public String FindAttribute(String key)
		{
			return FindAttribute(key, null);
		}

		/// <summary>
		/// Finds the first attribute whose title contains the key, ignoring case. It searches
		/// ArtikelAttribute, then ArtikelMerkmale, then EigeneFelder. It returns the value for the
		/// given language, then the plain value, and otherwise falls back to LookUp(key).
		/// </summary>
		public String FindAttribute(String key, Sprache sprache = null)
		{
			String lkey = key.ToLower();
			ArtikelAttribut weiteresFeld = null;
			try
			{
				// This is a substring match, so the first title containing the key wins. For
				// example, "FSK" matches a title "FSK 18" when that title comes first.
				weiteresFeld = ArtikelAttribute.Find(a => (a.Titel != null && a.Titel.ToLower().Contains(lkey))) ??
							   ArtikelMerkmale.Find(a => (a.Titel != null && a.Titel.ToLower().Contains(lkey)));
				if (weiteresFeld == null && EigeneFelder != null && EigeneFelder.Count > 0)
				{
					weiteresFeld = EigeneFelder.Find(a => (a.Titel != null && a.Titel.ToLower().Contains(lkey)));
				}
                // A key with spaces gets a second search with spaces removed from both sides. For
                // example, "FSK / USK" becomes "fsk/usk" and matches the title "FSK/USK".
                if (weiteresFeld == null && lkey.Contains(" "))
				{
					String ltkey = key.ToLower().Replace(" ", String.Empty);
					weiteresFeld = ArtikelAttribute.Find(a => (a.Titel != null && a.Titel.ToLower().Replace(" ", String.Empty).Contains(ltkey))) ??
					ArtikelMerkmale.Find(a => (a.Titel != null && a.Titel.ToLower().Replace(" ", String.Empty).Contains(ltkey)));
					if (weiteresFeld == null && EigeneFelder != null && EigeneFelder.Count > 0)
					{
						weiteresFeld = EigeneFelder.Find(a => (a.Titel != null && a.Titel.ToLower().Replace(" ", String.Empty).Contains(ltkey)));
					}
				}
			}
			catch (Exception)
			{
			}
			if (weiteresFeld != null)
			{
				// A language value is used only when a language is given and the attribute has an
				// entry for it. Otherwise the plain value is used.
				if (sprache != null && weiteresFeld.Werte != null && weiteresFeld.Werte.ContainsKey(sprache))
				{
					return weiteresFeld.Werte[sprache];
				}
				if (weiteresFeld.Wert.HasContent())
				{
					return weiteresFeld.Wert;
				}
			}
			// A matching attribute with an empty value also ends up here, so lookups along the
			// category and Parent chain can still supply the value.
			return LookUp(key);
		}

		/// <summary>
		/// Checks each requested field and collects the errors.
		/// </summary>
		public List<ItemError> Assert(List<ArtikelFields> fields)
		{
			List<ItemError> errors = new List<ItemError>();
			foreach (ArtikelFields field in fields)
			{
				switch (field)
				{
					case ArtikelFields.Beschreibung:
						errors.Assert(ItemError.Artikel.Allgemeines.ArticleHasNoDescription, Beschreibung);
						break;

					// A null category list is reported as missing categories. Otherwise the list
					// Assert helper receives 30 as its limit.
					case ArtikelFields.KategorienMax30:
						if (Kategorien == null)
							errors.Add(ItemError.Artikel.Allgemeines.AtLeastOneShopCategoryIsNeeded);
						else
							errors.Assert(Kategorien, 30);
						break;

					case ArtikelFields.PortalId:
						errors.Assert(ItemError.Artikel.Allgemeines.ArticleHasNoPortalKat, PortalId);
						break;

					case ArtikelFields.Gewicht:
						errors.Assert(ItemError.Artikel.Allgemeines.ArticleHasNoWeight, ArtikelGewicht, VersandGewicht);
						break;
				}
			}
			// Each error overwrites InactiveReason, so the last collected message is the one that
			// stays.
			foreach (ItemError ie in errors)
			{
				InactiveReason = ie.Message;
			}
			return errors;
		}

		/// <summary>
		/// True if this article has a positive normal or reduced price, or if any variant child
		/// does.
		/// </summary>
		public bool HasPrice
		{
			get
			{
				if (Preis > 0 || PreisReduziert > 0)
				{
					return true;
				}
				return VakoArtikel.Exists(vakoArtikel => vakoArtikel.Preis > 0 || vakoArtikel.PreisReduziert > 0);
			}
		}

		/// <summary>
		/// Reads the public Artikel property whose name equals the enum member's name. If no such
		/// property exists, GetProperty returns null and the call throws.
		/// </summary>
		public String ToString(Enum property)
		{
			return TextUtils.ToString<Object>(typeof(Artikel).GetProperty(property.ToString()).GetValue(this, null));
		}

		/// <summary>
		/// Produces text such as "Artikel Shirt(42, A-1, Uni2Raw-Artikel-42)". For variants it
		/// appends the property names, for example "{Größe; Farbe}".
		/// </summary>
		public override String ToString()
		{
			StringBuilder rc = new StringBuilder();
			rc.Append("Artikel ");
			rc.Append(Name);
			rc.Append("(");
			rc.Append(WawiId);
			rc.Append(", ");
			rc.Append(ArtikelNummer);
			rc.Append(", ");
			rc.Append(ShopId);
			rc.Append(")");
			// IsVako can be true only because of a Parent. In that case the braces are empty.
			if (IsVako)
			{
				Boolean first = true;
				rc.Append("{");
				foreach (EigenschaftBase eigenschaft in EigenschaftenNamen)
				{
					if (first)
					{
						first = false;
					}
					else
					{
						rc.Append("; ");
					}
					rc.Append(eigenschaft.Name ?? "");
				}
				rc.Append("}");
			}
			return rc.ToString();
		}

		/// <summary>
		/// Builds a complete sample article with fixed texts, prices, pictures, links, features,
		/// cross-sells, variant properties and a category.
		/// </summary>
		public static Artikel CreateDummyArtikel()
		{
			Artikel artikel = new Artikel();

			#region Text 1
			artikel.Name = "Testartikel";

			artikel.ArtikelNummer = "0123-AB:0001";
			artikel.Hersteller = new Hersteller
			{
				Name = "Testhersteller",
				Homepage = "http://www.testhersteller.de",
				Beschreibung = "Perfekter Hersteller von 1A Testartikeln!"
			};
			artikel.Mpn = "TH-Test-0001";
			artikel.Ean = "1234567890123";
			artikel.Isbn = "123-4-5678-9012-3";
			artikel.Preis = Convert.ToDecimal(99.99);
			artikel.PreisReduziert = Convert.ToDecimal(74.99);
			artikel.PreisUvp = Convert.ToDecimal(114.99);
			artikel.MwSt = Steuer.MwSt19;
			artikel.Grundpreis = Grundpreis.Create("ml", 400);
			artikel.MindestBestellMenge = 2.0;
			artikel.Anmerkung = "Das ist nur ein Testartikel - ein Verkauf oder Versand findet nicht statt.";
			artikel.ArtikelGewicht = (float)0.620;
			artikel.KurzBeschreibung = "Testartikel für Template Vorschau";
			artikel.Lieferzeit = 3;
			artikel.Suchbegriffe = "Testen Vorschau Template Dummy";
			artikel.Name = "Testartikel";
			artikel.ArtikelNummer = "0123-AB:0001";
			artikel.Hersteller = new Hersteller
			{
				Name = "Testhersteller",
				Homepage = "http://www.testhersteller.de",
				Beschreibung = "Perfekter Hersteller von 1A Testartikeln!"
			};
			artikel.Mpn = "TH-Test-0001";
			artikel.Ean = "1234567890123";
			artikel.Isbn = "123-4-5678-9012-3";
			artikel.Preis = Convert.ToDecimal(99.99);
			artikel.PreisReduziert = Convert.ToDecimal(74.99);
			artikel.PreisUvp = Convert.ToDecimal(114.99);
			artikel.MwSt = Steuer.MwSt19;
			artikel.Grundpreis = Grundpreis.Create("ml", 400);
			artikel.MindestBestellMenge = 2.0;
			artikel.Anmerkung = "Das ist nur ein Testartikel - ein Verkauf oder Versand findet nicht statt.";
			artikel.ArtikelGewicht = (float)0.620;
			artikel.KurzBeschreibung = "Testartikel für Template Vorschau";
			artikel.Lieferzeit = 3;
			artikel.Suchbegriffe = "Testen Vorschau Template Dummy";

			#endregion

			#region Bilder 2

			ArtikelBild bild1 =
				new ArtikelBild
				{
					Url = "http://download.vendor.example/sonstiges/Testartikel_1.jpg",
					Beschreibung = "Artikel als Qualle."
				};

			ArtikelBild bild2 = new ArtikelBild
			{
				Url = "http://download.vendor.example/sonstiges/Testartikel_2.jpg",
				Beschreibung = "Artikel als Tulpe."
			};

			ArtikelBild bild3 = new ArtikelBild
			{
				Url = "http://download.vendor.example/sonstiges/Testartikel_3.jpg",
				Beschreibung = "Artikel als Pinguin."
			};

			ArtikelBild bild4 = new ArtikelBild
			{
				Url = "http://download.vendor.example/sonstiges/Testartikel_4.jpg",
				Beschreibung = "Artikel als Hortensie."
			};

			ArtikelBild bild5 = new ArtikelBild
			{
				Url = "http://download.vendor.example/sonstiges/Testartikel_5.jpg",
				Beschreibung = "Artikel als Koala."
			};

			artikel.ArtikelBilder = new List<ArtikelBild>
				{
					bild1, bild2, bild3, bild4, bild5
				};

			#endregion

			#region Links 3

			ArtikelLink link1 =
				new ArtikelLink
				{
					Url = "http://www.google.de",
					Name = "Testlink 1 (Google)"
				};

			ArtikelLink link2 =
				new ArtikelLink
				{
					Url = "http://www.vendor.example",
					Name = "Testlink 2 (Vendor)"
				};

			ArtikelLink link3 =
				new ArtikelLink
				{
					Url = "http://www.jtl-software.de",
					Name = "Testlink 3 (JTL-Software)"
				};

			ArtikelLink link4 =
				new ArtikelLink
				{
					Url = "http://www.facebook.com",
					Name = "Testlink 4 (Facebook)"
				};

			ArtikelLink link5 =
				new ArtikelLink
				{
					Url = "http://www.youtube.com",
					Name = "Testlink 5 (Youtube)"
				};

			artikel.ArtikelLinks = new List<ArtikelLink>
				{
					link1, link2, link3, link4, link5
				};

			#endregion

			#region Merkmale 4

			ArtikelAttribut merkmal1 = new ArtikelAttribut
			{
				Titel = "Konsistenz",
				Wert = "knackig"
			};

			ArtikelAttribut merkmal2 = new ArtikelAttribut
			{
				Titel = "Frische",
				Wert = "max. 1 Woche"
			};

			ArtikelAttribut merkmal3 = new ArtikelAttribut
			{
				Titel = "Allergene",
				Wert = "nein"
			};

			ArtikelAttribut merkmal4 = new ArtikelAttribut
			{
				Titel = "Geschmack",
				Wert = "süßlich"
			};

			ArtikelAttribut merkmal5 = new ArtikelAttribut
			{
				Titel = "Herkunft",
				Wert = "Südafrika"
			};

			artikel.ArtikelMerkmale = new List<ArtikelAttribut>
				{
					merkmal1, merkmal2, merkmal3, merkmal4, merkmal5
				};

			#endregion

			#region Crosssellings 5

			CrossSelling crosssell1 = new CrossSelling
				{
					ArtikelNummer = "Xsell:0001"
				};

			CrossSelling crosssell2 = new CrossSelling
				{
					ArtikelNummer = "Xsell:0002"
				};

			CrossSelling crosssell3 = new CrossSelling
				{
					ArtikelNummer = "Xsell:0003"
				};

			CrossSelling crosssell4 = new CrossSelling
				{
					ArtikelNummer = "Xsell:0004"
				};

			CrossSelling crosssell5 = new CrossSelling
				{
					ArtikelNummer = "Xsell:0005"
				};

			artikel.ArtikelQuerverkaufe = new List<CrossSelling>
				{
					crosssell1, crosssell2, crosssell3, crosssell4, crosssell5
				};

			#endregion

			#region VakoMerkmale 6

			EigenschaftBase eigenschaft1 = new EigenschaftBase
			{
				Name = "Größe"
			};

			EigenschaftBase eigenschaft2 = new EigenschaftBase
			{
				Name = "Farbe"
			};

			EigenschaftBase eigenschaft3 = new EigenschaftBase
			{
				Name = "Gewicht"
			};

			EigenschaftBase eigenschaft4 = new EigenschaftBase
			{
				Name = "Volumen"
			};

			EigenschaftBase eigenschaft5 = new EigenschaftBase
			{
				Name = "Verpackung"
			};

			artikel.EigenschaftenNamen = new List<EigenschaftBase>
				{
					eigenschaft1, eigenschaft2, eigenschaft3, eigenschaft4, eigenschaft5
				};

			#endregion

			#region Kategorie 7

			Kategorie kat1 = new Kategorie
			{
				ShopId = "kat-0-1",
				OberKategorie = null
			};
			kat1.MultiName.ValueWawi = "Kategorie 0 - 1";

			Kategorie kat2 = new Kategorie
			{
				ShopId = "kat-1-1",
				OberKategorie = kat1
			};
			kat2.MultiName.ValueWawi = "Kategorie 1 - 1";

			Kategorie kat3 = new Kategorie
			{
				ShopId = "kat-2-1",
				OberKategorie = kat2
			};
			kat3.MultiName.ValueWawi = "Kategorie 2 - 1";

			Kategorie kat4 = new Kategorie
			{
				ShopId = "kat-0-2",
				OberKategorie = null
			};
			kat4.MultiName.ValueWawi = "Kategorie 0 - 2";

			Kategorie kat5 = new Kategorie
			{
				ShopId = "kat-0-3",
				OberKategorie = null
			};

			Kategorie kat6 = new Kategorie
			{
				ShopId = "kat-1-3",
				OberKategorie = kat5
			};

			kat5.MultiName.ValueWawi = "Kategorie 0 - 3";
			kat6.MultiName.ValueWawi = "Kategorie 1 - 3";

			// Only the deepest category is attached. Through its OberKategorie links it still
			// forms a three-level path.
			artikel.Kategorien = new List<Kategorie>
				{
					kat3
				};
			#endregion

			return artikel;
		}

		/// <summary>
		/// Puts together the name, article number, EAN, manufacturer, ShopId and ShopSku in that
		/// order. Parts without content are left out, and the Append helper joins the rest with the
		/// given separators.
		/// </summary>
		public virtual String GetArtikelName()
		{
			String rc = string.Empty;
			String name = Name.HasContent() ? Name : "";
			String artNr = ArtikelNummer.HasContent() ? "ArtNr: " + ArtikelNummer : "";
			String eAn = Ean.HasContent() ? "Ean: " + Ean : "";
			// With a null Hersteller, the comparison with true is false, so the manufacturer part
			// is left out.
			String hersteller = Hersteller?.Name.HasContent() == true ? "Hersteller: " + Hersteller?.Name : "";
			String ShopSKU = ShopSku.HasContent() == true ? "ShopSku: " + ShopSku : "";
			// Because ShopId falls back to the prefixed WawiId when no id is stored, this part
			// usually appears even for articles never sent to a shop.
			String ShopID = ShopId.HasContent() == true ? "ShopId: " + ShopId : "";
			if (!String.IsNullOrEmpty(name))
			{
				rc = rc.Append(name, " ");
			}
			if (!String.IsNullOrEmpty(artNr))
			{
				rc = rc.Append(artNr, ", ");
			}
			if (!String.IsNullOrEmpty(eAn))
			{
				rc = rc.Append(eAn, ", ");
			}
			if (!String.IsNullOrEmpty(hersteller))
			{
				rc = rc.Append(hersteller, ", ");
			}
			if (!String.IsNullOrEmpty(ShopID))
			{
				rc = rc.Append(ShopID, ", ");
			}
			if (!String.IsNullOrEmpty(ShopSKU))
			{
				rc = rc.Append(ShopSKU, ", ");
			}
			return rc;
		}

		/// <summary>
		/// First uses the shipping-cost group stored in this article's settings. If that is empty,
		/// it picks a group id and loads the settings stored under that group instead. Any
		/// exception is logged as a warning, and whatever was collected up to then is returned.
		/// </summary>
		public Dictionary<string, double> GetVersandkosten(DatabaseConnector unicorn, UShop shop, ShopSettings shopSettings, MarketplaceSettings marketplaceSettings)
		{
			Dictionary<string, double> versandkosten = new Dictionary<string, double>();
			try
			{
				// Variant children read their Parent's settings.
				ArtikelSettings artikelSettings = SettingsConnector.LoadSettings(unicorn, shop, this is VakoArtikel ? Parent : this);
				if (artikelSettings != null)
				{
					versandkosten = artikelSettings.VersandkostenGroup ?? new Dictionary<string, double>();
				}
				if (versandkosten.Count == 0)
				{
					// Every Get call receives the next lookup as its fallback argument. The order
					// is therefore: "versandgruppe", then "versandkostengruppe", then the shop's
					// mappings by VersandKlasse, then the marketplace's mappings, and finally the
					// literal "6".
					String versandkostengruppe = FunktionsAttribute.Get("versandgruppe", FunktionsAttribute.Get("versandkostengruppe", shopSettings.VersandKlassenVersandkostenMapping.Get(this.VersandKlasse, shopSettings.VersandKlassenMapping.Get(this.VersandKlasse, marketplaceSettings.VersandKlassenVersandkostenMapping.Get(this.VersandKlasse, marketplaceSettings.VersandKlassenMapping.Get(this.VersandKlasse, "6"))))));
					int groupId;
					int artikelId = -1;
					// A numeric group g is stored as WawiId -g. For example, "6" gives -6. A value
					// that is not a number keeps -1.
					if (versandkostengruppe != null && int.TryParse(versandkostengruppe, out groupId))
					{
						artikelId = -groupId;
					}
					// A temporary article that carries only this WawiId selects the group's
					// settings.
					artikelSettings = SettingsConnector.LoadSettings(unicorn, shop, new Artikel
					{
						WawiId = artikelId
					});
					if (artikelSettings != null)
					{
						versandkosten = artikelSettings.VersandkostenGroup;
					}
				}
			}
			catch (Exception ex)
			{
				Log.Warning(ex);
			}
			return versandkosten;
		}

		/// <summary>
		/// Articles are equal when they have the same WawiId. Name, ShopId and ArtikelNummer must
		/// also match, but each is compared only when both sides have content.
		/// </summary>
		public override Boolean Equals(Object obj)
		{
			try
			{
				Artikel o = (obj as Artikel);
				if (o == null)
				{
					return false;
				}
				if (this.WawiId != o.WawiId)
				{
					return false;
				}
				// For example, WawiId 5 with Name "Shirt" equals WawiId 5 with an empty Name, but
				// not WawiId 5 with Name "Hose".
				if (this.Name.HasContent() && o.Name.HasContent() && this.Name != o.Name)
				{
					return false;
				}
				if (this.ShopId.HasContent() && o.ShopId.HasContent() && this.ShopId != o.ShopId)
				{
					return false;
				}
				if (this.ArtikelNummer.HasContent() && o.ArtikelNummer.HasContent() && this.ArtikelNummer != o.ArtikelNummer)
				{
					return false;
				}
				return true;
			}
			catch
			{
				return false;
			}
		}
	}
}
