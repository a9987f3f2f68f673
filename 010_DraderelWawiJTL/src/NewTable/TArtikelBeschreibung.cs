/*
 * Maps the tArtikelBeschreibung table onto a WawiTable row whose properties read and write column
 * slots by index, and decides which Name, KurzBeschreibung and Beschreibung apply to an Artikel in
 * a given shop and language. GetComplete and its three field helpers pick each field separately: a
 * non-empty value from the shop's own row, else one from the general row with Shop 0, else
 * string.Empty. GetArtikelName does the same for Name alone in a single SQL query. The three
 * UpdateBeschreibung variants first normalise the language list and the Artikel's per-language
 * dictionaries. They then copy database text into any entry that is missing, empty or contains one
 * of the Constants Folgt texts. InsertOrUpdateText works the other way, writing one text for a
 * non-German language after registering that language and, for a real shop, linking it to the
 * shop.
 */
namespace Draderel.Wawi.JTL.NewTable
{
    using System.Collections.Generic;

    using System;
    using System.Linq;

    using Draderel.Common;
    using Draderel.Common.Database;
    using Draderel.Common.Interface;
    using Draderel.Common.Logging;
    using Draderel.Wawi.JTL.Procedures;

    /// <summary>
    /// tArtikelBeschreibung
    /// </summary>
    [Serializable]
    public sealed class TArtikelBeschreibung : WawiTable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TArtikelBeschreibung"/> class.
        /// </summary>
        public TArtikelBeschreibung() : base(typeof(Columns))
        {
        }

        /// <summary>
        /// Enum for the table structure of "tArtikelBeschreibung"
        /// </summary>
        public enum Columns
        {
            /// <summary>
            /// kArtikel
            /// </summary>
            Artikel = 0,

            /// <summary>
            /// kSprache
            /// </summary>
            Sprache,

            /// <summary>
            /// kPlattform
            /// </summary>
            Plattform,

            /// <summary>
            /// kShop
            /// </summary>
            Shop,

            /// <summary>
            /// cName
            /// </summary>
            Name,

            /// <summary>
            /// cBeschreibung
            /// </summary>
            Beschreibung,

            /// <summary>
            /// cKurzBeschreibung
            /// </summary>
            KurzBeschreibung,

            /// <summary>
            /// cUrlPfad
            /// </summary>
            UrlPfad,

            /// <summary>
            /// cTitleTag
            /// </summary>
            TitleTag,

            /// <summary>
            /// cMetaKeywords
            /// </summary>
            MetaKeywords,

            /// <summary>
            /// cMetaDescription
            /// </summary>
            MetaDescription
        }

        /// <summary>
        /// Gets the name of the table
        /// </summary>
        public override string TableName
        {
            get
            {
                return "tArtikelBeschreibung";
            }
        }

        /// <summary>
        /// kArtikel - Type: int
        /// </summary>
        public int Artikel
        {
            // Index 0 equals Columns.Artikel. Every property's index must equal the enum value
            // that RegisterColumns binds to its column name, otherwise reads and writes land in a
            // different column.
            get { return GetValue<int>(0); }
            set { this[0] = value; }
        }

        /// <summary>
        /// kSprache - Type: int
        /// </summary>
        public int Sprache
        {
            get { return GetValue<int>(1); }
            set { this[1] = value; }
        }

        /// <summary>
        /// kPlattform - Type: int
        /// </summary>
        public int Plattform
        {
            get { return GetValue<int>(2); }
            set { this[2] = value; }
        }

        /// <summary>
        /// kShop - Type: int
        /// </summary>
        public int Shop
        {
            get { return GetValue<int>(3); }
            set { this[3] = value; }
        }

        /// <summary>
        /// cName - Type: TString
        /// </summary>
        public string Name
        {
            // The string properties cast the stored object directly, so an empty slot yields null
            // and any non-string value would throw InvalidCastException. The int properties use
            // the base class's typed GetValue<int> instead.
            get { return (string)this[4]; }
            set { this[4] = value; }
        }

        /// <summary>
        /// cBeschreibung - Type: TString
        /// </summary>

        public string Beschreibung
        {
            get { return (string)this[5]; }
            set { this[5] = value; }
        }

        /// <summary>
        /// cKurzBeschreibung - Type: TString
        /// </summary>

        public string KurzBeschreibung
        {
            get { return (string)this[6]; }
            set { this[6] = value; }
        }

        /// <summary>
        /// cUrlPfad - Type: TString
        /// </summary>

        public string UrlPfad
        {
            get { return (string)this[7]; }
            set { this[7] = value; }
        }

        /// <summary>
        /// cTitleTag - Type: TString
        /// </summary>

        public string TitleTag
        {
            get { return (string)this[8]; }
            set { this[8] = value; }
        }

        /// <summary>
        /// cMetaKeywords - Type: TString
        /// </summary>

        public string MetaKeywords
        {
            get { return (string)this[9]; }
            set { this[9] = value; }
        }

        /// <summary>
        /// cMetaDescription - Type: TString
        /// </summary>

        public string MetaDescription
        {
            get { return (string)this[10]; }
            set { this[10] = value; }
        }

        /// <summary>
        /// First time initialize of the columns
        /// </summary>
        protected override void RegisterColumns()
        {
            // The query builders in this file are given Columns members, and this list is what
            // pairs those members with the database column names. The enum order, the property
            // indexes and these registrations must stay in step.
            this.RegisterColumn((int)Columns.Artikel, "kArtikel");
            this.RegisterColumn((int)Columns.Sprache, "kSprache");
            this.RegisterColumn((int)Columns.Plattform, "kPlattform");
            this.RegisterColumn((int)Columns.Shop, "kShop");
            this.RegisterColumn((int)Columns.Name, "cName");
            this.RegisterColumn((int)Columns.Beschreibung, "cBeschreibung");
            this.RegisterColumn((int)Columns.KurzBeschreibung, "cKurzBeschreibung");
            this.RegisterColumn((int)Columns.UrlPfad, "cUrlPfad");
            this.RegisterColumn((int)Columns.TitleTag, "cTitleTag");
            this.RegisterColumn((int)Columns.MetaKeywords, "cMetaKeywords");
            this.RegisterColumn((int)Columns.MetaDescription, "cMetaDescription");
        }

        /// <summary>
        /// Builds an in-memory row for one Artikel, shop and language and fills its three text
        /// fields by shop-then-general fallback. A caller may pass rows already loaded for this
        /// Artikel and language. The helpers never check Sprache, so rows of another language in
        /// that list would be used too. The result is never null, and any field without usable text
        /// is string.Empty.
        /// </summary>
        public static TArtikelBeschreibung GetComplete(DatabaseConnector wawi, Artikel artikel, int shopId, Sprache sprache = null, bool fallbackShopDefault = true, List<TArtikelBeschreibung> tArtikelBeschreibungen = null)
        {
            if (sprache == null)
            {
                // A null sprache means the Wawi's standard language, so GetComplete(wawi, artikel,
                // 3) returns the standard-language texts for shop 3.
                sprache = TSpracheUsed.GetStandard(wawi);
            }

            // Plattform is fixed at 1 and the other key fields come from the arguments. Nothing is
            // inserted here; the row only carries the resolved texts back to the caller.
            TArtikelBeschreibung tArtikelBeschreibung = new TArtikelBeschreibung
            {
                Artikel = (int)artikel.WawiId,
                Plattform = 1,
                Shop = shopId,
                Sprache = (int)sprache.WawiId,
            };

            // An empty list is treated like null and queried again, so a caller cannot pass an
            // empty list to mean that no rows exist. The query has no Shop filter, so the shop's
            // rows and the Shop 0 rows arrive in one round trip. Only the four columns the helpers
            // read are loaded.
            if (tArtikelBeschreibungen == null || tArtikelBeschreibungen.Count == 0)
            {
                tArtikelBeschreibungen = wawi.Select<TArtikelBeschreibung>()
                    .ExplicitColumns(Columns.Shop, Columns.Name, Columns.KurzBeschreibung, Columns.Beschreibung)
                    .Where(Columns.Artikel, artikel.WawiId)
                    .Where(Columns.Sprache, sprache.WawiId)
                    .Execute();
            }

            // Each field is resolved on its own, so the result can mix sources. If shop 3 has only
            // a Name and Shop 0 has all three fields, Name comes from shop 3 while
            // KurzBeschreibung and Beschreibung come from Shop 0.
            tArtikelBeschreibung.Name = GetName(tArtikelBeschreibungen, shopId, fallbackShopDefault);
            tArtikelBeschreibung.KurzBeschreibung = GetKurzBeschreibung(tArtikelBeschreibungen, shopId, fallbackShopDefault);
            tArtikelBeschreibung.Beschreibung = GetLangBeschreibung(tArtikelBeschreibungen, shopId, fallbackShopDefault);

            return tArtikelBeschreibung;
        }

        /// <summary>
        /// Returns the first non-empty Name for shopId when shopId &gt; 0. If there is none, and
        /// shopId is 0 or fallbackShopDefault is set, it returns the first non-empty Name from a
        /// general row (Shop = 0). Otherwise it returns string.Empty. Example: rows {Shop 3: "",
        /// Shop 0: "A", Shop 5: "B"} with shopId 3 give "A", whatever the row order.
        /// </summary>
        private static string GetName(List<TArtikelBeschreibung> tArtikelBeschreibungen, int shopId, bool fallbackShopDefault = true)
        {
            // Only a positive id gets a shop-specific pass, because Shop 0 is itself the general
            // row.
            if (shopId > 0)
            {
                foreach (TArtikelBeschreibung tArtikelBeschreibung in tArtikelBeschreibungen)
                {
                    if (tArtikelBeschreibung.Shop == shopId && tArtikelBeschreibung.Name.HasContent())
                    {
                        return tArtikelBeschreibung.Name;
                    }
                }
            }

            // When shopId is 0 this pass runs whatever fallbackShopDefault says, since the general
            // row is then the requested shop. A negative shopId with fallbackShopDefault false
            // skips both passes.
            if (shopId == 0 || fallbackShopDefault)
            {
                foreach (TArtikelBeschreibung tArtikelBeschreibung in tArtikelBeschreibungen)
                {
                    if (tArtikelBeschreibung.Shop == 0 && tArtikelBeschreibung.Name.HasContent())
                    {
                        return tArtikelBeschreibung.Name;
                    }
                }
            }

            // When neither pass finds text, the result is an empty string, never null, so
            // GetComplete can assign it without a null check.
            return string.Empty;
        }

        /// <summary>
        /// Applies GetName's two passes to KurzBeschreibung. With shopId 3 and fallbackShopDefault
        /// false, a shop 3 row with an empty KurzBeschreibung gives string.Empty even when the Shop
        /// 0 row has text.
        /// </summary>
        private static string GetKurzBeschreibung(List<TArtikelBeschreibung> tArtikelBeschreibungen, int shopId, bool fallbackShopDefault = true)
        {
            if (shopId > 0)
            {
                foreach (TArtikelBeschreibung tArtikelBeschreibung in tArtikelBeschreibungen)
                {
                    if (tArtikelBeschreibung.Shop == shopId && tArtikelBeschreibung.KurzBeschreibung.HasContent())
                    {
                        return tArtikelBeschreibung.KurzBeschreibung;
                    }
                }
            }

            // The Shop 0 pass is the only way a shop without its own short text gets one, and
            // InsertOrUpdateText relies on turning it off through fallbackShopDefault false.
            if (shopId == 0 || fallbackShopDefault)
            {
                foreach (TArtikelBeschreibung tArtikelBeschreibung in tArtikelBeschreibungen)
                {
                    if (tArtikelBeschreibung.Shop == 0 && tArtikelBeschreibung.KurzBeschreibung.HasContent())
                    {
                        return tArtikelBeschreibung.KurzBeschreibung;
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Resolves Beschreibung with the same shop-then-Shop 0 rules. The first row that passes
        /// wins, so when several rows exist for the same shop, the list order decides.
        /// </summary>
        private static string GetLangBeschreibung(List<TArtikelBeschreibung> tArtikelBeschreibungen, int shopId, bool fallbackShopDefault = true)
        {
            if (shopId > 0)
            {
                foreach (TArtikelBeschreibung tArtikelBeschreibung in tArtikelBeschreibungen)
                {
                    if (tArtikelBeschreibung.Shop == shopId && tArtikelBeschreibung.Beschreibung.HasContent())
                    {
                        return tArtikelBeschreibung.Beschreibung;
                    }
                }
            }

            if (shopId == 0 || fallbackShopDefault)
            {
                foreach (TArtikelBeschreibung tArtikelBeschreibung in tArtikelBeschreibungen)
                {
                    if (tArtikelBeschreibung.Shop == 0 && tArtikelBeschreibung.Beschreibung.HasContent())
                    {
                        return tArtikelBeschreibung.Beschreibung;
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the artikel name
        /// </summary>
        public static string GetArtikelName(DatabaseConnector wawi, Artikel artikel, int shopId, Sprache sprache = null)
        {
            // Any failure, from resolving the standard language to running the query, is logged as
            // a warning and turned into string.Empty, so callers cannot tell an error from a
            // missing name.
            try
            {
                if (sprache == null)
                {
                    sprache = TSpracheUsed.GetStandard(wawi);
                }

                // Two TOP 1 subqueries go to WhereFirstIsNotNull in order: first the shop's own
                // row, then the general Shop 0 row, both for the same Artikel and language.
                // NULLIF(cName, '') IS NOT NULL keeps only names that are neither NULL nor an
                // empty string, so an empty shop name is not picked by the first subquery. When
                // shopId is 0, both subqueries select the same row.
                TArtikelBeschreibung tArtikelBeschreibung = wawi.Select<TArtikelBeschreibung>()
                    .WhereFirstIsNotNull(Columns.Name,
                        wawi.Select<TArtikelBeschreibung>().Top(1)
                            .ExplicitColumns(Columns.Name)
                            .Where(Columns.Artikel, artikel.WawiId)
                            .Where(Columns.Shop, shopId)
                            .Where(Columns.Sprache, sprache.WawiId)
                            .WhereRaw("AND NULLIF(", Columns.Name, ", '') IS NOT NULL"),
                        wawi.Select<TArtikelBeschreibung>().Top(1)
                            .ExplicitColumns(Columns.Name)
                            .Where(Columns.Artikel, artikel.WawiId)
                            .Where(Columns.Shop, 0)
                            .Where(Columns.Sprache, sprache.WawiId)
                            .WhereRaw("AND NULLIF(", Columns.Name, ", '') IS NOT NULL"))
                    .ExecuteFirst();

                // A null result from ExecuteFirst and a null Name both become string.Empty.
                return tArtikelBeschreibung?.Name ?? string.Empty;
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            return string.Empty;
        }

        /// <summary>
        /// Forwards to UpdateBeschreibungOld with the same arguments, so the other two variants are
        /// not reached through this method.
        /// </summary>
        public static void UpdateBeschreibung(DatabaseConnector wawi, Artikel artikel, List<Sprache> supportedLanguages, int shopId, bool vako = false)
        {
            UpdateBeschreibungOld(wawi, artikel, supportedLanguages, shopId, vako);
        }

        /// <summary>
        /// Fills the Artikel's Bezeichnungen, KurzBeschreibungen and Beschreibungen from one query
        /// over all valid languages, grouped by language. Per field it takes the shop's row if that
        /// row has text, else the first row of that language whatever its shop, else string.Empty.
        /// For the standard language with vako false, it also replaces the Artikel's own Name,
        /// KurzBeschreibung and Beschreibung when they contain a Folgt text. Languages with no rows
        /// in the database are left untouched.
        /// </summary>
        public static void UpdateBeschreibungNew(DatabaseConnector wawi, Artikel artikel, List<Sprache> supportedLanguages, int shopId, bool vako = false)
        {
            try
            {
                Sprache standard = TSpracheUsed.GetStandard(wawi);
                // A null list becomes a new list. A non-null list belongs to the caller, who will
                // see the standard language appended to it below.
                if (supportedLanguages == null)
                {
                    supportedLanguages = new List<Sprache>();
                }

                try
                {
                    // The standard language is flagged Standard only when none of the passed
                    // languages is. Otherwise it is added with Standard false, so the caller's
                    // choice of standard language stands.
                    if (!supportedLanguages.Any(sprache => sprache.Standard))
                    {
                        standard.Standard = true;
                    }
                    else
                    {
                        standard.Standard = false;
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                }

                // Appending the standard language makes sure its texts are loaded even when the
                // caller did not ask for that language.
                supportedLanguages.Add(standard);

                if (supportedLanguages.Count == 0)
                {
                    Sprache sprache = Draderel.Common.Interface.Sprache.Deutsch;
                    sprache.Standard = true;
                    supportedLanguages.Add(sprache);
                }

                try
                {
                    // If no entry ended up flagged Standard, the first entry takes the flag, so
                    // that the standard-language handling below applies to some language.
                    if (!supportedLanguages.Any(sprache => sprache.Standard))
                    {
                        supportedLanguages.First().Standard = true;
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                }

                // The three dictionaries are created when null because the loop below indexes and
                // writes them without further checks.
                if (artikel.Beschreibungen == null)
                {
                    artikel.Beschreibungen = new Dictionary<Sprache, string>();
                }

                if (artikel.KurzBeschreibungen == null)
                {
                    artikel.KurzBeschreibungen = new Dictionary<Sprache, string>();
                }

                if (artikel.Bezeichnungen == null)
                {
                    artikel.Bezeichnungen = new Dictionary<Sprache, string>();
                }
            }
            catch (Exception ex)
            {
                // This catch does not stop the method: the language loop below still runs with
                // whatever state the setup reached.
                Log.Warning(ex);
            }

            // validLanguages holds the Wawi's own language records rather than the caller's
            // objects, so the query and grouping below work with Wawi ids.
            List<Sprache> validLanguages = new List<Sprache>();

            foreach (Sprache supportedLanguage in supportedLanguages)
            {
                // A language that FindByIso cannot find is dropped. The caller's Standard flag is
                // copied onto the found record because the branches below decide by that flag.
                Sprache sprache = TSpracheUsed.FindByIso(wawi, supportedLanguage);
                if (sprache != null && !validLanguages.Contains(supportedLanguage))
                {
                    sprache.Standard = supportedLanguage.Standard;
                    validLanguages.Add(sprache);
                }
            }

            // One query loads every shop's rows for this Artikel in all valid languages. GroupBy
            // maps each row's Sprache id back to its validLanguages entry, which the WhereIn
            // filter ensures exists, so each group key carries the Standard flag set above.
            foreach (IGrouping<Sprache, TArtikelBeschreibung> groups in wawi.Select<TArtikelBeschreibung>()
                .ExplicitColumns(Columns.Shop, Columns.Sprache, Columns.Name, Columns.KurzBeschreibung, Columns.Beschreibung)
                .Where(Columns.Artikel, artikel.WawiId)
                .WhereIn(Columns.Sprache, validLanguages.Select(x => x.WawiId))
                .Execute().GroupBy(x => validLanguages.First(y => y.WawiId == x.Sprache)))
            {

                Sprache sprache = groups.Key;

                TArtikelBeschreibung specific = null;
                if (shopId > 0)
                {
                    // A shop-specific row is looked for only when shopId is positive; otherwise
                    // only the fallback row is used.
                    specific = groups.FirstOrDefault(x => x.Shop == shopId && x.Sprache == sprache.WawiId);
                }

                // fallback is the first row of the group whatever its Shop, not necessarily the
                // Shop 0 row. With rows for shop 5 then Shop 0 and a shopId of 3, the texts come
                // from shop 5.
                TArtikelBeschreibung fallback = groups.FirstOrDefault(x => x.Sprache == sprache.WawiId);

                // Each field falls back separately. If the shop row has a Name but an empty
                // KurzBeschreibung, name comes from the shop row while kurzBeschreibung comes from
                // fallback, and a field empty in both stays string.Empty.
                string name = string.Empty;
                if (specific != null && specific.Name.HasContent())
                {
                    name = specific.Name;
                }
                else if (fallback != null && fallback.Name.HasContent())
                {
                    name = fallback.Name;
                }

                string kurzBeschreibung = string.Empty;
                if (specific != null && specific.KurzBeschreibung.HasContent())
                {
                    kurzBeschreibung = specific.KurzBeschreibung;
                }
                else if (fallback != null && fallback.KurzBeschreibung.HasContent())
                {
                    kurzBeschreibung = fallback.KurzBeschreibung;
                }

                string beschreibung = string.Empty;
                if (specific != null && specific.Beschreibung.HasContent())
                {
                    beschreibung = specific.Beschreibung;
                }
                else if (fallback != null && fallback.Beschreibung.HasContent())
                {
                    beschreibung = fallback.Beschreibung;
                }

                // The Artikel's own Name, KurzBeschreibung and Beschreibung are changed only for
                // the standard language with vako false. Even then, a field is changed only if it
                // contains its generic Folgt text or, for Name, RawPrefix; any other existing
                // value is kept.
                if (sprache.Standard && !vako)
                {
                    if (artikel.Name.Contains(Constants.NameFolgt()) || artikel.Name.Contains(Draderel.Common.Artikel.RawPrefix))
                    {
                        artikel.Name = name;
                    }

                    if (artikel.KurzBeschreibung.Contains(Constants.KurzBeschreibungFolgt()))
                    {
                        artikel.KurzBeschreibung = kurzBeschreibung;
                    }

                    if (artikel.Beschreibung.Contains(Constants.BeschreibungFolgt()))
                    {
                        artikel.Beschreibung = beschreibung;
                    }
                }

                // An entry is replaced when it is missing, has no content, or contains the generic
                // or language-specific NameFolgt text or RawPrefix. An entry holding other text is
                // never overwritten, even when the database has a different value.
                if (!artikel.Bezeichnungen.ContainsKey(sprache) || !artikel.Bezeichnungen[sprache].HasContent() || artikel.Bezeichnungen[sprache].Contains(Constants.NameFolgt()) || artikel.Bezeichnungen[sprache].Contains(Constants.NameFolgt(sprache)) || artikel.Bezeichnungen[sprache].Contains(Draderel.Common.Artikel.RawPrefix))
                {
                    artikel.Bezeichnungen[sprache] = name;
                }

                if (!artikel.KurzBeschreibungen.ContainsKey(sprache) || !artikel.KurzBeschreibungen[sprache].HasContent() || artikel.KurzBeschreibungen[sprache].Contains(Constants.KurzBeschreibungFolgt()) || artikel.KurzBeschreibungen[sprache].Contains(Constants.KurzBeschreibungFolgt(sprache)))
                {
                    artikel.KurzBeschreibungen[sprache] = kurzBeschreibung;
                }

                // Beschreibungen accepts six text forms: BeschreibungFolgt,
                // BeschreibungFolgtMiddle and BeschreibungFolgtLong, each in its generic and its
                // language-specific form.
                if (!artikel.Beschreibungen.ContainsKey(sprache) || !artikel.Beschreibungen[sprache].HasContent() || artikel.Beschreibungen[sprache].Contains(Constants.BeschreibungFolgt()) || artikel.Beschreibungen[sprache].Contains(Constants.BeschreibungFolgt(sprache)) || artikel.Beschreibungen[sprache].Contains(Constants.BeschreibungFolgtMiddle()) || artikel.Beschreibungen[sprache].Contains(Constants.BeschreibungFolgtMiddle(sprache)) || artikel.Beschreibungen[sprache].Contains(Constants.BeschreibungFolgtLong()) || artikel.Beschreibungen[sprache].Contains(Constants.BeschreibungFolgtLong(sprache)))
                {
                    artikel.Beschreibungen[sprache] = beschreibung;
                }
            }
        }

        /// <summary>
        /// Has the same setup as UpdateBeschreibungNew, but puts rows into one bucket per language
        /// and passes each bucket through GetComplete with fallbackShopDefault true. Per field, the
        /// shop's row wins, then the Shop 0 row, then string.Empty. The dictionaries are filled in
        /// rounds: database text first, then for the standard language either the Artikel's own
        /// values (vako false) or database text written over the existing value (vako true).
        /// </summary>
        public static void UpdateBeschreibungNewNew(DatabaseConnector wawi, Artikel artikel, List<Sprache> supportedLanguages, int shopId, bool vako = false)
        {
            try
            {
                Sprache standard = TSpracheUsed.GetStandard(wawi);
                if (supportedLanguages == null)
                {
                    supportedLanguages = new List<Sprache>();
                }

                try
                {
                    if (!supportedLanguages.Any(sprache => sprache.Standard))
                    {
                        standard.Standard = true;
                    }
                    else
                    {
                        standard.Standard = false;
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                }

                // As in UpdateBeschreibungNew, the standard language is appended without checking
                // whether the list already holds it.
                supportedLanguages.Add(standard);

                if (supportedLanguages.Count == 0)
                {
                    Sprache sprache = Draderel.Common.Interface.Sprache.Deutsch;
                    sprache.Standard = true;
                    supportedLanguages.Add(sprache);
                }

                try
                {
                    if (!supportedLanguages.Any(sprache => sprache.Standard))
                    {
                        supportedLanguages.First().Standard = true;
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                }

                if (artikel.Beschreibungen == null)
                {
                    artikel.Beschreibungen = new Dictionary<Sprache, string>();
                }

                if (artikel.KurzBeschreibungen == null)
                {
                    artikel.KurzBeschreibungen = new Dictionary<Sprache, string>();
                }

                if (artikel.Bezeichnungen == null)
                {
                    artikel.Bezeichnungen = new Dictionary<Sprache, string>();
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            List<Sprache> validLanguages = new List<Sprache>();

            foreach (Sprache supportedLanguage in supportedLanguages)
            {
                Sprache sprache = TSpracheUsed.FindByIso(wawi, supportedLanguage);
                if (sprache != null && !validLanguages.Contains(supportedLanguage))
                {
                    sprache.Standard = supportedLanguage.Standard;
                    validLanguages.Add(sprache);
                }
            }

            // Unlike GetComplete's own query, this one selects Sprache, because the rows are
            // sorted into languages below.
            List<TArtikelBeschreibung> beschreibungen = wawi.Select<TArtikelBeschreibung>()
                .ExplicitColumns(Columns.Shop, Columns.Name, Columns.KurzBeschreibung, Columns.Beschreibung, Columns.Sprache)
                .Where(Columns.Artikel, artikel.WawiId)
                .WhereIn(Columns.Sprache, validLanguages.Select(lang => lang.WawiId))
                .Execute();

            Dictionary<Sprache, List<TArtikelBeschreibung>> beschreibungenPerLanguage = new Dictionary<Sprache, List<TArtikelBeschreibung>>();
            foreach (TArtikelBeschreibung artikelBeschreibung in beschreibungen)
            {
                // A row whose Sprache matches no valid language is skipped and takes no part in
                // the update.
                Sprache sprache = validLanguages.FirstOrDefault(x => x.WawiId == artikelBeschreibung.Sprache);
                if (sprache != null)
                {
                    // A bucket is created only when a row arrives, so every bucket has at least
                    // one row and GetComplete never queries again for it. Languages without rows
                    // get no bucket and their entries stay untouched.
                    if (!beschreibungenPerLanguage.ContainsKey(sprache))
                    {
                        beschreibungenPerLanguage.Add(sprache, new List<TArtikelBeschreibung>());
                    }

                    beschreibungenPerLanguage[sprache].Add(artikelBeschreibung);
                }
            }

            foreach (KeyValuePair<Sprache, List<TArtikelBeschreibung>> kvp in beschreibungenPerLanguage)
            {
                Sprache sprache = kvp.Key;
                List<TArtikelBeschreibung> artikelBeschreibungen = kvp.Value;

                // GetComplete returns a new object on every call, never null, with string.Empty in
                // any field for which neither the shop nor Shop 0 had text.
                TArtikelBeschreibung tArtikelBeschreibung = GetComplete(wawi, artikel, shopId, sprache, true, artikelBeschreibungen);

                // Beschreibung
                if (!artikel.Beschreibungen.ContainsKey(sprache) || !artikel.Beschreibungen[sprache].HasContent() || artikel.Beschreibungen[sprache].Contains(Constants.BeschreibungFolgt()) || artikel.Beschreibungen[sprache].Contains(Constants.BeschreibungFolgt(sprache)) || artikel.Beschreibungen[sprache].Contains(Constants.BeschreibungFolgtMiddle()) || artikel.Beschreibungen[sprache].Contains(Constants.BeschreibungFolgtMiddle(sprache)) || artikel.Beschreibungen[sprache].Contains(Constants.BeschreibungFolgtLong()) || artikel.Beschreibungen[sprache].Contains(Constants.BeschreibungFolgtLong(sprache)))
                {
                    // This first round runs for every language, standard or not. It writes
                    // database text into any entry that is missing, empty or holding a
                    // Beschreibung Folgt text.
                    artikel.Beschreibungen[sprache] = tArtikelBeschreibung.Beschreibung;
                }

                // KurzBeschreibung
                if (!artikel.KurzBeschreibungen.ContainsKey(sprache) || !artikel.KurzBeschreibungen[sprache].HasContent() || artikel.KurzBeschreibungen[sprache].Contains(Constants.KurzBeschreibungFolgt()) || artikel.KurzBeschreibungen[sprache].Contains(Constants.KurzBeschreibungFolgt(sprache)))
                {
                    artikel.KurzBeschreibungen[sprache] = tArtikelBeschreibung.KurzBeschreibung;
                }

                // Name
                if (!artikel.Bezeichnungen.ContainsKey(sprache) || !artikel.Bezeichnungen[sprache].HasContent() || artikel.Bezeichnungen[sprache].Contains(Constants.NameFolgt()) || artikel.Bezeichnungen[sprache].Contains(Constants.NameFolgt(sprache)) || artikel.Bezeichnungen[sprache].Contains(Draderel.Common.Artikel.RawPrefix))
                {
                    artikel.Bezeichnungen[sprache] = tArtikelBeschreibung.Name;
                }

                // The rounds below apply the same tests again, so they change only entries the
                // first round left empty or holding a Folgt text. That happens when the database
                // text itself was empty.
                if (tArtikelBeschreibung != null && !sprache.Standard)
                {
                    // Beschreibung
                    if (!artikel.Beschreibungen.ContainsKey(sprache) || !artikel.Beschreibungen[sprache].HasContent() ||
                        artikel.Beschreibungen[sprache].Contains(Constants.BeschreibungFolgt()) ||
                        artikel.Beschreibungen[sprache].Contains(Constants.BeschreibungFolgt(sprache)) ||
                        artikel.Beschreibungen[sprache].Contains(Constants.BeschreibungFolgtMiddle()) ||
                        artikel.Beschreibungen[sprache].Contains(Constants.BeschreibungFolgtMiddle(sprache)) ||
                        artikel.Beschreibungen[sprache].Contains(Constants.BeschreibungFolgtLong()) ||
                        artikel.Beschreibungen[sprache].Contains(Constants.BeschreibungFolgtLong(sprache)))
                    {
                        artikel.Beschreibungen[sprache] = tArtikelBeschreibung.Beschreibung;
                    }

                    // KurzBeschreibung
                    if (!artikel.KurzBeschreibungen.ContainsKey(sprache) || !artikel.KurzBeschreibungen[sprache].HasContent() || artikel.KurzBeschreibungen[sprache].Contains(Constants.KurzBeschreibungFolgt()) || artikel.KurzBeschreibungen[sprache].Contains(Constants.KurzBeschreibungFolgt(sprache)))
                    {
                        artikel.KurzBeschreibungen[sprache] = tArtikelBeschreibung.KurzBeschreibung;
                    }

                    // Name
                    if (!artikel.Bezeichnungen.ContainsKey(sprache) || !artikel.Bezeichnungen[sprache].HasContent() || artikel.Bezeichnungen[sprache].Contains(Constants.NameFolgt()) || artikel.Bezeichnungen[sprache].Contains(Constants.NameFolgt(sprache)) || artikel.Bezeichnungen[sprache].Contains(Draderel.Common.Artikel.RawPrefix))
                    {
                        artikel.Bezeichnungen[sprache] = tArtikelBeschreibung.Name;
                    }
                }
                else if (sprache.Standard)
                {
                    if (!vako)
                    {
                        if (!artikel.Beschreibungen.ContainsKey(sprache) ||
                            !artikel.Beschreibungen[sprache].HasContent() ||
                            artikel.Beschreibungen[sprache].Contains(Constants.BeschreibungFolgt()) ||
                            artikel.Beschreibungen[sprache].Contains(Constants.BeschreibungFolgt(sprache)) ||
                            artikel.Beschreibungen[sprache].Contains(Constants.BeschreibungFolgtMiddle()) ||
                            artikel.Beschreibungen[sprache].Contains(Constants.BeschreibungFolgtMiddle(sprache)) ||
                            artikel.Beschreibungen[sprache].Contains(Constants.BeschreibungFolgtLong()) ||
                            artikel.Beschreibungen[sprache].Contains(Constants.BeschreibungFolgtLong(sprache)))
                        {
                            // For the standard language with vako false, an entry still empty
                            // after the first round takes the Artikel's own field. Example:
                            // Beschreibungen has no entry and the database text is empty, so the
                            // first round writes string.Empty, this test finds no content, and
                            // artikel.Beschreibung is copied in.
                            artikel.Beschreibungen[sprache] = artikel.Beschreibung;
                        }

                        // KurzBeschreibung
                        if (!artikel.KurzBeschreibungen.ContainsKey(sprache) ||
                            !artikel.KurzBeschreibungen[sprache].HasContent() ||
                            artikel.KurzBeschreibungen[sprache].Contains(Constants.KurzBeschreibungFolgt()) ||
                            artikel.KurzBeschreibungen[sprache].Contains(Constants.KurzBeschreibungFolgt(sprache)))
                        {
                            artikel.KurzBeschreibungen[sprache] = artikel.KurzBeschreibung;
                        }

                        // Name
                        if (!artikel.Bezeichnungen.ContainsKey(sprache) ||
                            !artikel.Bezeichnungen[sprache].HasContent() ||
                            artikel.Bezeichnungen[sprache].Contains(Constants.NameFolgt()) ||
                            artikel.Bezeichnungen[sprache].Contains(Constants.NameFolgt(sprache)) ||
                            artikel.Bezeichnungen[sprache].Contains(Draderel.Common.Artikel.RawPrefix))
                        {
                            artikel.Bezeichnungen[sprache] = artikel.Name;
                        }

                        // Next, the database text is tried once more. It replaces only an entry
                        // that still has no content or contains a Folgt text, such as one just
                        // copied from an Artikel field that held that text.
                        if (tArtikelBeschreibung != null)
                        {
                            if (!artikel.Beschreibungen.ContainsKey(sprache) ||
                                !artikel.Beschreibungen[sprache].HasContent() ||
                                artikel.Beschreibungen[sprache].Contains(Constants.BeschreibungFolgt()) ||
                                artikel.Beschreibungen[sprache].Contains(Constants.BeschreibungFolgt(sprache)) ||
                                artikel.Beschreibungen[sprache].Contains(Constants.BeschreibungFolgtMiddle()) ||
                                artikel.Beschreibungen[sprache].Contains(Constants.BeschreibungFolgtMiddle(sprache)) ||
                                artikel.Beschreibungen[sprache].Contains(Constants.BeschreibungFolgtLong()) ||
                                artikel.Beschreibungen[sprache].Contains(Constants.BeschreibungFolgtLong(sprache)))
                            {
                                artikel.Beschreibungen[sprache] = tArtikelBeschreibung.Beschreibung;
                            }

                            // KurzBeschreibung
                            if (!artikel.KurzBeschreibungen.ContainsKey(sprache) ||
                                !artikel.KurzBeschreibungen[sprache].HasContent() ||
                                artikel.KurzBeschreibungen[sprache].Contains(Constants.KurzBeschreibungFolgt()) ||
                                artikel.KurzBeschreibungen[sprache].Contains(Constants.KurzBeschreibungFolgt(sprache)))
                            {
                                artikel.KurzBeschreibungen[sprache] = tArtikelBeschreibung.KurzBeschreibung;
                            }

                            // Name
                            if (!artikel.Bezeichnungen.ContainsKey(sprache) ||
                                !artikel.Bezeichnungen[sprache].HasContent() ||
                                artikel.Bezeichnungen[sprache].Contains(Constants.NameFolgt()) ||
                                artikel.Bezeichnungen[sprache].Contains(Constants.NameFolgt(sprache)) ||
                                artikel.Bezeichnungen[sprache].Contains(Draderel.Common.Artikel.RawPrefix))
                            {
                                artikel.Bezeichnungen[sprache] = tArtikelBeschreibung.Name;
                            }

                            // Last, each of the Artikel's own fields takes the database text when
                            // that text has content and the field contains a Folgt text (generic
                            // or language-specific, with the Middle and Long forms for
                            // Beschreibung) or, for Name, RawPrefix.
                            if (tArtikelBeschreibung.Beschreibung.HasContent())
                            {
                                if (artikel.Beschreibung.Contains(Constants.BeschreibungFolgt()) ||
                                    artikel.Beschreibung.Contains(Constants.BeschreibungFolgt(sprache)) ||
                                    artikel.Beschreibung.Contains(Constants.BeschreibungFolgtMiddle()) ||
                                    artikel.Beschreibung.Contains(Constants.BeschreibungFolgtMiddle(sprache)) ||
                                    artikel.Beschreibung.Contains(Constants.BeschreibungFolgtLong()) ||
                                    artikel.Beschreibung.Contains(Constants.BeschreibungFolgtLong(sprache)))
                                {
                                    artikel.Beschreibung = tArtikelBeschreibung.Beschreibung;
                                }
                            }

                            if (tArtikelBeschreibung.KurzBeschreibung.HasContent())
                            {
                                if (artikel.KurzBeschreibung.Contains(Constants.KurzBeschreibungFolgt()) || artikel.KurzBeschreibung.Contains(Constants.KurzBeschreibungFolgt(sprache)))
                                {
                                    artikel.KurzBeschreibung = tArtikelBeschreibung.KurzBeschreibung;
                                }
                            }

                            if (tArtikelBeschreibung.Name.HasContent())
                            {
                                if (artikel.Name.Contains(Constants.NameFolgt()) || artikel.Name.Contains(Constants.NameFolgt(sprache)) || artikel.Name.Contains(Draderel.Common.Artikel.RawPrefix))
                                {
                                    artikel.Name = tArtikelBeschreibung.Name;
                                }
                            }
                        }
                    }
                    else
                    {
                        // With vako true, database text that passes HasContent(true) overwrites
                        // the standard language's entries whatever they held before. A field
                        // without such text keeps the value from the first round.
                        if (tArtikelBeschreibung.Beschreibung.HasContent(true))
                        {
                            artikel.Beschreibungen[sprache] = tArtikelBeschreibung.Beschreibung;
                        }

                        if (tArtikelBeschreibung.KurzBeschreibung.HasContent(true))
                        {
                            artikel.KurzBeschreibungen[sprache] = tArtikelBeschreibung.KurzBeschreibung;
                        }

                        if (tArtikelBeschreibung.Name.HasContent(true))
                        {
                            artikel.Bezeichnungen[sprache] = tArtikelBeschreibung.Name;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles each supported language separately, calling GetComplete without a prepared list,
        /// so each language costs one query. Each language runs in its own try, so one failing
        /// language is logged and the rest still run. It recognises fewer Folgt forms than the
        /// other two variants: only the generic BeschreibungFolgt, KurzBeschreibungFolgt and
        /// NameFolgt texts plus RawPrefix.
        /// </summary>
        public static void UpdateBeschreibungOld(DatabaseConnector wawi, Artikel artikel, List<Sprache> supportedLanguages, int shopId, bool vako = false)
        {
            try
            {
                Sprache standard = TSpracheUsed.GetStandard(wawi);
                if (supportedLanguages == null)
                {
                    supportedLanguages = new List<Sprache>();
                }

                try
                {
                    if (!supportedLanguages.Any(sprache => sprache.Standard))
                    {
                        standard.Standard = true;
                    }
                    else
                    {
                        standard.Standard = false;
                    }
                }
                catch(Exception ex)
                {
                    Log.Warning(ex);
                }

                // Unlike the other two variants, this one adds the standard language only if the
                // list does not already contain it by Equals, so that language is not handled
                // twice.
                if (!supportedLanguages.Contains(standard))
                {
                    supportedLanguages.Add(standard);
                }

                if (supportedLanguages.Count == 0)
                {
                    Sprache sprache = Draderel.Common.Interface.Sprache.Deutsch;
                    sprache.Standard = true;
                    supportedLanguages.Add(sprache);
                }

                try
                {
                    if (!supportedLanguages.Any(sprache => sprache.Standard))
                    {
                        supportedLanguages.First().Standard = true;
                    }
                }
                catch(Exception ex)
                {
                    Log.Warning(ex);
                }

                if (artikel.Beschreibungen == null)
                {
                    artikel.Beschreibungen = new Dictionary<Sprache, string>();
                }

                if (artikel.KurzBeschreibungen == null)
                {
                    artikel.KurzBeschreibungen = new Dictionary<Sprache, string>();
                }

                if (artikel.Bezeichnungen == null)
                {
                    artikel.Bezeichnungen = new Dictionary<Sprache, string>();
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            foreach (Sprache s in supportedLanguages)
            {
                try
                {
                    // A language that FindByIso cannot find is skipped without logging. Unlike
                    // UpdateBeschreibungNew, a found language with no database rows still gets
                    // entries, set to string.Empty by GetComplete wherever they were missing.
                    Sprache sprache = TSpracheUsed.FindByIso(wawi, s);
                    if (sprache != null)
                    {
                        sprache.Standard = s.Standard;
                        // fallbackShopDefault keeps its default of true, so a shop with no text
                        // for a field inherits the Shop 0 text.
                        TArtikelBeschreibung tArtikelBeschreibung = GetComplete(wawi, artikel, shopId, sprache);

                        // Beschreibung
                        if (!artikel.Beschreibungen.ContainsKey(sprache) ||
                            !artikel.Beschreibungen[sprache].HasContent() ||
                            artikel.Beschreibungen[sprache].Contains(Constants.BeschreibungFolgt()))
                        {
                            artikel.Beschreibungen[sprache] = tArtikelBeschreibung.Beschreibung;
                        }

                        // KurzBeschreibung
                        if (!artikel.KurzBeschreibungen.ContainsKey(sprache) ||
                            !artikel.KurzBeschreibungen[sprache].HasContent() ||
                            artikel.KurzBeschreibungen[sprache].Contains(Constants.KurzBeschreibungFolgt()))
                        {
                            artikel.KurzBeschreibungen[sprache] = tArtikelBeschreibung.KurzBeschreibung;
                        }

                        // Name
                        if (!artikel.Bezeichnungen.ContainsKey(sprache) ||
                            !artikel.Bezeichnungen[sprache].HasContent() ||
                            artikel.Bezeichnungen[sprache].Contains(Constants.NameFolgt()) ||
                            artikel.Bezeichnungen[sprache].Contains(Draderel.Common.Artikel.RawPrefix))
                        {
                            artikel.Bezeichnungen[sprache] = tArtikelBeschreibung.Name;
                        }

                        // For a non-standard language, these tests repeat the ones just run and do
                        // not change any entry the first round filled with content.
                        if (!sprache.Standard)
                        {
                            // Beschreibung
                            if (!artikel.Beschreibungen.ContainsKey(sprache) ||
                                !artikel.Beschreibungen[sprache].HasContent() ||
                                artikel.Beschreibungen[sprache].Contains(Constants.BeschreibungFolgt()))
                            {
                                artikel.Beschreibungen[sprache] = tArtikelBeschreibung.Beschreibung;
                            }

                            // KurzBeschreibung
                            if (!artikel.KurzBeschreibungen.ContainsKey(sprache) ||
                                !artikel.KurzBeschreibungen[sprache].HasContent() ||
                                artikel.KurzBeschreibungen[sprache].Contains(Constants.KurzBeschreibungFolgt()))
                            {
                                artikel.KurzBeschreibungen[sprache] = tArtikelBeschreibung.KurzBeschreibung;
                            }

                            // Name
                            if (!artikel.Bezeichnungen.ContainsKey(sprache) ||
                                !artikel.Bezeichnungen[sprache].HasContent() ||
                                artikel.Bezeichnungen[sprache].Contains(Constants.NameFolgt()) ||
                                artikel.Bezeichnungen[sprache].Contains(Draderel.Common.Artikel.RawPrefix))
                            {
                                artikel.Bezeichnungen[sprache] = tArtikelBeschreibung.Name;
                            }
                        }
                        else
                        {
                            if (!vako)
                            {
                                if (!artikel.Beschreibungen.ContainsKey(sprache) ||
                                    !artikel.Beschreibungen[sprache].HasContent() ||
                                    artikel.Beschreibungen[sprache].Contains(Constants.BeschreibungFolgt()))
                                {
                                    // For the standard language with vako false, an entry still
                                    // without content takes the Artikel's own Beschreibung,
                                    // KurzBeschreibung or Name. Unlike in
                                    // UpdateBeschreibungNewNew, the database text is not tried
                                    // again for these entries.
                                    artikel.Beschreibungen[sprache] = artikel.Beschreibung;
                                }

                                // KurzBeschreibung
                                if (!artikel.KurzBeschreibungen.ContainsKey(sprache) ||
                                    !artikel.KurzBeschreibungen[sprache].HasContent() ||
                                    artikel.KurzBeschreibungen[sprache].Contains(Constants.KurzBeschreibungFolgt()))
                                {
                                    artikel.KurzBeschreibungen[sprache] = artikel.KurzBeschreibung;
                                }

                                // Name
                                if (!artikel.Bezeichnungen.ContainsKey(sprache) ||
                                    !artikel.Bezeichnungen[sprache].HasContent() ||
                                    artikel.Bezeichnungen[sprache].Contains(Constants.NameFolgt()) ||
                                    artikel.Bezeichnungen[sprache].Contains(Draderel.Common.Artikel.RawPrefix))
                                {
                                    artikel.Bezeichnungen[sprache] = artikel.Name;
                                }

                                // After that, the Artikel's own fields take database text that has
                                // content, but only when they contain the generic Folgt text or,
                                // for Name, RawPrefix.
                                if (tArtikelBeschreibung != null)
                                {
                                    if (tArtikelBeschreibung.Beschreibung.HasContent())
                                    {
                                        if (artikel.Beschreibung.Contains(Constants.BeschreibungFolgt()))
                                        {
                                            artikel.Beschreibung = tArtikelBeschreibung.Beschreibung;
                                        }
                                    }

                                    if (tArtikelBeschreibung.KurzBeschreibung.HasContent())
                                    {
                                        if (artikel.KurzBeschreibung.Contains(Constants.KurzBeschreibungFolgt()))
                                        {
                                            artikel.KurzBeschreibung = tArtikelBeschreibung.KurzBeschreibung;
                                        }
                                    }

                                    if (tArtikelBeschreibung.Name.HasContent())
                                    {
                                        if (artikel.Name.Contains(Constants.NameFolgt()) ||
                                            artikel.Name.Contains(Draderel.Common.Artikel.RawPrefix))
                                        {
                                            artikel.Name = tArtikelBeschreibung.Name;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // With vako true, database text that passes HasContent(true)
                                // overwrites the standard language's entries regardless of their
                                // current value.
                                if (tArtikelBeschreibung.Beschreibung.HasContent(true))
                                {
                                    artikel.Beschreibungen[sprache] = tArtikelBeschreibung.Beschreibung;
                                }

                                if (tArtikelBeschreibung.KurzBeschreibung.HasContent(true))
                                {
                                    artikel.KurzBeschreibungen[sprache] = tArtikelBeschreibung.KurzBeschreibung;
                                }

                                if (tArtikelBeschreibung.Name.HasContent(true))
                                {
                                    artikel.Bezeichnungen[sprache] = tArtikelBeschreibung.Name;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // This per-language catch keeps one failing language, such as a failed query,
                    // from stopping the others.
                    Log.Warning(ex);
                }
            }
        }

        /// <summary>
        /// Inserts or updates a specific text for an artikel
        /// </summary>
        public static void InsertOrUpdateText(DatabaseConnector wawi, Artikel artikel, Sprache sprache, ArtikelBeschreibungType artikelBeschreibungType, string text, WawiShop wawiShop = null, bool allowUpdate = false)
        {
            // Each guard returns without logging. The Artikel needs a positive WawiId, a language
            // and text with content must be given, the language must not equal Sprache.Deutsch,
            // and the text must not be one that Constants.IsDefaultText recognises. A caller
            // cannot tell a skipped write from a completed one.
            if (artikel.WawiId <= 0)
            {
                return;
            }

            if (sprache == null)
            {
                return;
            }

            if (!text.HasContent())
            {
                return;
            }

            if (sprache.Equals(Draderel.Common.Interface.Sprache.Deutsch))
            {
                return;
            }

            if (Constants.IsDefaultText(text))
            {
                return;
            }

            if (wawiShop == null)
            {
                // A missing shop becomes a WawiShop with id 0, the general Shop 0 text that the
                // fallback logic above uses for any shop without its own text.
                wawiShop = new WawiShop(0, "");
            }

            // AddLanguage runs before FindByIso, so a language new to the Wawi is registered by
            // the time it is looked up. For a shop id above 0, the language is also linked to that
            // shop.
            TSpracheUsed.AddLanguage(wawi, sprache);

            if (wawiShop.WawiId > 0)
            {
                TShopSprache.SetSprachenToShop(wawi, new TShop { Id = wawiShop.WawiId }, new List<Sprache>() { sprache });
            }

            // sprache is replaced by the Wawi's own record, whose WawiId both GetComplete and the
            // write use.
            sprache = TSpracheUsed.FindByIso(wawi, sprache);

            // fallbackShopDefault is false, so for a shop id above 0 only that shop's own row
            // counts as existing text, and general Shop 0 text does not block a shop-specific
            // write. For shop 0, the general row is read.
            TArtikelBeschreibung tArtikelBeschreibungDb = GetComplete(wawi, artikel, (int)wawiShop.WawiId, sprache, false);
            // Without allowUpdate, the write is skipped when the chosen field already has text by
            // HasContent(true). With allowUpdate, this check is bypassed and the text goes on to
            // the write.
            if (!allowUpdate)
            {
                // A type that matches none of these cases goes straight to the write, with no
                // existing-text check.
                switch (artikelBeschreibungType)
                {
                    case ArtikelBeschreibungType.Name:
                        if (tArtikelBeschreibungDb.Name.HasContent(true))
                        {
                            return;
                        }

                        break;

                    case ArtikelBeschreibungType.Beschreibung:
                        if (tArtikelBeschreibungDb.Beschreibung.HasContent(true))
                        {
                            return;
                        }

                        break;

                    case ArtikelBeschreibungType.KurzBeschreibung:
                        if (tArtikelBeschreibungDb.KurzBeschreibung.HasContent(true))
                        {
                            return;
                        }

                        break;
                }
            }

            try
            {
                // The fourth argument is 1 when the shop id is 0 or below and 2 otherwise.
                // Exceptions from the write are logged as warnings and not rethrown.
                Unicorn.AddOrUpdateProductText(wawi, artikel, sprache, wawiShop.WawiId <= 0 ? 1 : 2, wawiShop, artikelBeschreibungType, text);
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }
    }
}
