/*
 * Maps the tArtikelAttribut link table, which joins articles to attribute definitions, and reads
 * and writes article attributes through it. The two AddAttribute paths load an article's link rows
 * and each link's definition (TAttribut), its per-language names (TAttributSprache) and the
 * article's per-language values (TArtikelAttributSprache). From these they fill the article's
 * ArtikelAttribute, EigeneFelder and FunktionsAttribute collections; AddAttribute currently runs
 * the older row-by-row path. GetAttributes and GetAttributesByLanguage instead decode specially
 * named or grouped attributes, such as prefix|market|key, into key/value maps for one marketplace.
 * The two Set methods go the other way: they find or create a definition and a link row, then
 * write text through the language tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Utils;

namespace Draderel.Wawi.JTL.NewTable
{
    /// <summary>
    /// One row of tArtikelAttribut: an auto-increment id plus the article, attribute definition and
    /// shop it links. Property values are kept by the WawiTable base and addressed through the
    /// Columns enum, whose database names RegisterColumns supplies. All other logic lives in static
    /// methods that take the DatabaseConnector to use, so the class holds no state besides two
    /// static readonly lookups.
    /// </summary>
    [Serializable]
    public sealed class TArtikelAttribut : WawiTable
    {
        /// <summary>
        /// Titles that never become ordinary attributes. Both fill paths compare the lowercased,
        /// trimmed title against these entries. A match stores its value under the single key
        /// "zustand" in FunktionsAttribute instead, so both titles feed the same key.
        /// </summary>
        private static readonly List<string> DisallowedAttributes = new List<string>()
            {
                "zustand", 
                "condition", 
            };

        /// <summary>
        /// Matches the first run of decimal digits. It pulls the tab number out of names such as
        /// "tab3 inhalt", which yields "3".
        /// </summary>
        private static readonly Regex RegexNumber = new Regex(@"\d+", RegexOptions.Compiled);

        /// <summary>
        /// Passes the Columns enum type to the base, so that columns are addressed by enum value
        /// rather than by database name.
        /// </summary>
        public TArtikelAttribut()
            : base(typeof(Columns))
        { }

        /// <summary>
        /// The article's entry for the (message) custom field, created when missing; null when it cannot be made.
        /// </summary>
        public static int? CreateErrorEntryIfNotExist(DatabaseConnector wawi, int artikel, int attribut)
        {
            // Looks for an existing link for this article and attribute without filtering on shop.
            // The first match is reused, so repeated calls add no further rows.
            TArtikelAttribut entry = wawi.Select<TArtikelAttribut>().Where(Columns.Artikel, artikel).Where(Columns.Attribut, attribut).ExecuteFirst();
            if (entry == null)
            {
                // A newly created link is always tied to shop 0.
                entry = new TArtikelAttribut { Artikel = artikel, Attribut = attribut, Shop = 0 };
                wawi.Insert(entry);
            }
            // An id of zero or less gives null rather than an unusable key; any positive id is
            // returned as is.
            return entry.Id > 0 ? (int?)entry.Id : null;
        }


        /// <summary>
        /// Name of the database table these rows are read from and written to.
        /// </summary>
        public override string TableName
        {
            get { return "tArtikelAttribut"; }
        }

        /// <summary>
        /// Reports the key column kArtikelAttribut as generated by the database.
        /// </summary>
        public override Boolean AutoIncrement
        {
            get { return true; }
        }

        /// <summary>
        /// Article key (kArtikel). It is read through GetValue and written through the column
        /// indexer, like the two properties below.
        /// </summary>
        public Int32 Artikel
        {
            get { return GetValue<Int32>(Columns.Artikel); }
            set { this[Columns.Artikel] = value; }
        }

        /// <summary>
        /// Key of the attribute definition (kAttribut). Lookups in this class match it against
        /// TAttribut.Id.
        /// </summary>
        public Int32 Attribut
        {
            get { return GetValue<Int32>(Columns.Attribut); }
            set { this[Columns.Attribut] = value; }
        }

        /// <summary>
        /// Shop key (kShop). Links created in this class always use 0, and SetAttributInWawiArticle
        /// falls back to the shop-0 link when no shop-specific link exists.
        /// </summary>
        public Int32 Shop
        {
            get { return GetValue<Int32>(Columns.Shop); }
            set { this[Columns.Shop] = value; }
        }

        /// <summary>
        /// Gives each Columns value its database column name. The enum members and these four
        /// registrations must stay in step, or GetValue and the indexer address the wrong column.
        /// </summary>
        protected override void RegisterColumns()
        {
            RegisterColumn(Columns.Id, "kArtikelAttribut");
            RegisterColumn(Columns.Artikel, "kArtikel");
            RegisterColumn(Columns.Attribut, "kAttribut");
            RegisterColumn(Columns.Shop, "kShop");
        }

        /// <summary>
        /// Entry point for filling an article's attribute collections. It runs the row-by-row
        /// AddAttributeOld, so AddAttributeNew is reached only when called directly.
        /// </summary>
        public static void AddAttribute(DatabaseConnector wawi, DatabaseConnector unicorn, Artikel artikel, List<Sprache> supportedLanguages, ShopSettings shopSettings)
        {
            AddAttributeOld(wawi, unicorn, artikel, supportedLanguages, shopSettings);
        }


        /// <summary>
        /// Fills ArtikelAttribute, EigeneFelder and FunktionsAttribute for one article with four
        /// batched queries (links, definitions, definition names, article values) plus an optional
        /// shop query, then decides per link in memory. Multilingual attributes that are not free
        /// fields go through AddArtikelAttribut, and free fields go through AddArtikelEigenesFeld.
        /// Titles and values are also collected per supported language, so callers can pick a
        /// translation later.
        /// </summary>
        public static void AddAttributeNew(
            DatabaseConnector wawi,
            DatabaseConnector unicorn,
            Artikel artikel,
            List<Sprache> supportedLanguages,
            ShopSettings shopSettings)
        {
            // A null article leaves nothing to fill, so the method returns before touching the
            // database.
            if (artikel == null)
            {
                return;
            }

            // Falls noch keine AttributCollection-Instanz im Artikel-Object vorhanden ist, 
            // wird diese erstellt, um danach etwaige Attribute fuer den Artikel hinzufuegen zu können.
            if (artikel.ArtikelAttribute == null)
            {
                // The collections are created up front because the Add helpers index into them
                // without null checks.
                artikel.ArtikelAttribute = new List<ArtikelAttribut>();
            }

            if (artikel.FunktionsAttribute == null)
            {
                artikel.FunktionsAttribute = new Dictionary<string, string>();
            }

            if (artikel.EigeneFelder == null)
            {
                artikel.EigeneFelder = new List<ArtikelAttribut>();
            }

            // The Wawi standard language serves as the fallback language list. It is also the key
            // that picks Titel and Wert out of the per-language maps built below.
            var standardLanguage = TSpracheUsed.GetStandard(wawi);

            if (supportedLanguages == null)
            {
                supportedLanguages = new List<Sprache>();
            }

            // When no languages were requested, only the standard language is used.
            if (supportedLanguages.Count == 0)
            {
                supportedLanguages.Add(standardLanguage);
            }

            if (supportedLanguages.Count == 0)
            {
                var deutsch = Sprache.Deutsch;
                deutsch.Standard = true;
                supportedLanguages.Add(deutsch);
            }

            // Makes sure one entry is flagged Standard by marking the first entry when none is. An
            // exception here, for instance from a null entry, is only logged, and the fill
            // continues.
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

            // Replaces each language with its used-language record from the Wawi and drops
            // languages that have none. From here on, only languages in this list contribute to
            // the per-language title and value maps.
            supportedLanguages = supportedLanguages
                .Select(s => TSpracheUsed.FindByIso(wawi, s))
                .Where(s => s != null)
                .ToList();

            // Wawi language ids used to filter name and value rows. A row in any other language
            // never enters the per-language maps, although the fallbacks further down can still
            // pick it.
            var supportedSpracheIds = supportedLanguages.Select(x => x.WawiId).ToList();

            // All links of the article, in every shop. Everything below is derived from this list,
            // so an article without links adds nothing.
            var tArtikelAttribute =
                wawi.Select<TArtikelAttribut>()
                    .Where(Columns.Artikel, artikel.WawiId)
                    .Execute();

            // A single query loads every referenced definition instead of one query per link.
            var tAttribute =
                wawi.Select<TAttribut>()
                    .WhereIn(TAttribut.Columns.Id, tArtikelAttribute.Select(x => x.Attribut))
                    .Execute();

            // Ordering by attribute and then by language id makes the FirstOrDefault in the loop
            // return, for each attribute, the name row with the lowest language id. For example,
            // rows (attribute 7, language 2, "Farbe") and (7, 1, "Color") yield "Color" as the
            // classifying name.
            var tAttributeSprache =
                wawi.Select<TAttributSprache>()
                    .WhereIn(TAttributSprache.Columns.Attribut, tAttribute.Select(x => x.Id))
                    .Execute()
                    .OrderBy(x => x.Attribut)
                    .ThenBy(x => x.Sprache)
                    .ToList();

            // Every per-language value row of every link of the article, loaded in one query and
            // filtered per link inside the loop.
            var tArtikelAttributSprache =
                wawi.Select<TArtikelAttributSprache>()
                    .WhereIn(TArtikelAttributSprache.Columns.ArtikelAttribut, tArtikelAttribute.Select(x => x.Id))
                    .Execute();

            // A positive shop id turns on the shop filter for multilingual attributes; zero or
            // less turns it off.
            var lShopSettingsArticleDetailsFromShop = shopSettings.ArticleDetailsFromShop;

            var tAttributShops = new Dictionary<long, bool>();

            if (lShopSettingsArticleDetailsFromShop > 0)
            {
                // Maps attribute id to whether any of that attribute's shop rows names the
                // configured shop. Attributes with no shop rows get no entry and are therefore
                // kept. For example, attribute 12 with rows for shops 3 and 5 maps to true when
                // the setting is 5 and to false when it is 4.
                tAttributShops =
                    wawi.Select<TAttributShop>()
                    .WhereIn(TAttributShop.Columns.Attribut, tAttribute.Select(x => x.Id))
                    .Execute()
                    .GroupBy(k => k.Attribut)
                    .ToDictionary(k => (long)k.Key, k => k.Any(x => x.Shop == lShopSettingsArticleDetailsFromShop));
            }

            foreach (var tArtikelAttribut in tArtikelAttribute)
            {
                // Links whose definition could not be loaded are skipped.
                var tAttribut = tAttribute.FirstOrDefault(x => x.Id == tArtikelAttribut.Attribut);

                if (tAttribut == null)
                {
                    continue;
                }

                // The lowest-language name decides how the attribute is classified. An attribute
                // with no named row is skipped, so valueName below is never null.
                var tName = tAttributeSprache.FirstOrDefault(x => x.Attribut == tAttribut.Id)?.Name;

                if (string.IsNullOrEmpty(tName))
                {
                    continue;
                }

                var valueName = tName?.ToLower();

                // Only two kinds are handled: multilingual attributes that are not free fields,
                // and free fields. Any other combination, such as a single-language attribute that
                // is not a free field, adds nothing.
                if (tAttribut.IstFreifeld == 0 && tAttribut.IstMehrsprachig == 1)
                {
                    // The attribute is dropped only when it has shop rows and none of them names
                    // the configured shop.
                    if (lShopSettingsArticleDetailsFromShop > 0 && tAttributShops.ContainsKey(tAttribut.Id) &&
                        !tAttributShops[tAttribut.Id])
                    {
                        continue;
                    }

                    // Names containing both "tab" and "inhalt" take this branch, which does not
                    // call an Add helper itself.
                    if (valueName.Contains("tab") && valueName.Contains("inhalt"))
                    {
                        // For "tab3 inhalt" the match is "3", which gives tabIndex 3 and the
                        // search name "tab3 name". A number outside 1 to 10, or one too large for
                        // short, ends the check.
                        var numberMatch = RegexNumber.Match(valueName);
                        
                        if (numberMatch.Success)
                        {
                            if (short.TryParse(numberMatch.Value, out var tabIndex) && tabIndex > 0 && tabIndex <= 10)
                            {
                                var searchName = $"tab{tabIndex} name";

                                // The search runs over the name rows of all of the article's
                                // attributes in every language. The comparison is exact and
                                // case-sensitive.
                                if (tAttributeSprache.FirstOrDefault(x => x.Name == searchName) != null)
                                {
                                    continue;
                                }
                            }
                        }
                    }
                    else if (!valueName.Contains("tab") && !valueName.Contains("ampel_text_") && !valueName.Contains("meta_"))
                    {
                        // Per-language titles of this attribute, keyed by the matching language
                        // object from supportedLanguages. Blank names and unsupported languages
                        // are left out. Two name rows in the same language would make ToDictionary
                        // throw an ArgumentException.
                        var mappedTitels = tAttributeSprache
                            .Where(x => x.Attribut == tAttribut.Id && !string.IsNullOrWhiteSpace(x.Name) && supportedSpracheIds.Contains(x.Sprache))
                            .ToDictionary(x => supportedLanguages.First(s => s.WawiId == x.Sprache), x => x.Name);

                        // Titel is the standard-language name whenever the map holds one.
                        var tTitel = mappedTitels.ContainsKey(standardLanguage) ? mappedTitels[standardLanguage] : string.Empty;

                        if (string.IsNullOrEmpty(tTitel))
                        {
                            // Otherwise Titel becomes the first non-blank name of the attribute in
                            // any language, including languages filtered out above, and finally
                            // the classifying name tName.
                            tTitel = tAttributeSprache.FirstOrDefault(x => x.Attribut == tAttribut.Id && !string.IsNullOrWhiteSpace(x.Name))?.Name ?? tName;
                        }

                        // Per-language values of this article link, converted according to the
                        // definition's field type. A supported language with no value row gets no
                        // entry.
                        var mappedValues = tArtikelAttributSprache
                            .Where(x => x.ArtikelAttribut == tArtikelAttribut.Id && supportedSpracheIds.Contains(x.Sprache))
                            .ToDictionary(x => supportedLanguages.First(s => s.WawiId == x.Sprache), v => GetValueWithFeldTyp(tAttribut.FeldTyp, v));

                        // Wert follows the same rule as Titel: the standard-language value comes
                        // first.
                        var tValue = mappedValues.ContainsKey(standardLanguage) ? mappedValues[standardLanguage] : string.Empty;

                        if (string.IsNullOrEmpty(tValue))
                        {
                            // Falls back to the first value row of the link in any language, even
                            // one dropped from supportedLanguages. With no value rows at all,
                            // GetValueWithFeldTyp returns null.
                            var attributUbersetzung = tArtikelAttributSprache.FirstOrDefault(x => x.ArtikelAttribut == tArtikelAttribut.Id);
                            tValue = GetValueWithFeldTyp(tAttribut.FeldTyp, attributUbersetzung);
                        }

                        // Tab is not set, so this object carries whatever Tab value
                        // ArtikelAttribut starts with.
                        var newArtikelAttribut = new ArtikelAttribut
                        {
                            WawiId = tAttribut.Id,
                            Titel = tTitel,
                            Titels = mappedTitels,
                            Wert = tValue,
                            Werte = mappedValues
                        };
                        // Adds the attribute, replaces an existing one, or diverts the value to
                        // FunktionsAttribute according to the rules in AddArtikelAttribut.
                        AddArtikelAttribut(artikel, newArtikelAttribut);
                    }
                }
                else if (tAttribut.IstFreifeld == 1 && !valueName.Contains("tab") && !valueName.Contains("name") && !valueName.Contains("ampel_text_") && !valueName.Contains("meta_"))
                {
                    // Free fields follow the same title and value rules as above. The differences
                    // are that names containing "name" are excluded too, no shop filter applies,
                    // and the result goes to EigeneFelder.
                    var mappedTitels = tAttributeSprache
                            .Where(x => x.Attribut == tAttribut.Id && !string.IsNullOrWhiteSpace(x.Name) && supportedSpracheIds.Contains(x.Sprache))
                            .ToDictionary(x => supportedLanguages.First(s => s.WawiId == x.Sprache), x => x.Name);

                    var tTitel = mappedTitels.ContainsKey(standardLanguage) ? mappedTitels[standardLanguage] : string.Empty;

                    if (string.IsNullOrEmpty(tTitel))
                    {
                        tTitel = tAttributeSprache.FirstOrDefault(x => x.Attribut == tAttribut.Id && !string.IsNullOrWhiteSpace(x.Name))?.Name ?? tName;
                    }

                    var mappedValues = tArtikelAttributSprache
                            .Where(x => x.ArtikelAttribut == tArtikelAttribut.Id && supportedSpracheIds.Contains(x.Sprache))
                            .ToDictionary(x => supportedLanguages.First(s => s.WawiId == x.Sprache), v => GetValueWithFeldTyp(tAttribut.FeldTyp, v));

                    // As above, the standard-language value wins, and the first value row in any
                    // language is the fallback.
                    var tValue = mappedValues.ContainsKey(standardLanguage) ? mappedValues[standardLanguage] : string.Empty;

                    if (string.IsNullOrEmpty(tValue))
                    {
                        var attributUbersetzung = tArtikelAttributSprache.FirstOrDefault(x => x.ArtikelAttribut == tArtikelAttribut.Id);
                        tValue = GetValueWithFeldTyp(tAttribut.FeldTyp, attributUbersetzung);
                    }

                    var newArtikelAttribut = new ArtikelAttribut
                    {
                        WawiId = tAttribut.Id,
                        Titel = tTitel,
                        Titels = mappedTitels,
                        Wert = tValue,
                        Werte = mappedValues
                    };
                    // Free fields are never diverted to FunktionsAttribute; only title and value
                    // content are checked.
                    AddArtikelEigenesFeld(artikel, newArtikelAttribut);
                }
            }
        }

        /// <summary>
        /// Merges one attribute into artikel.ArtikelAttribute and expects that list and
        /// FunktionsAttribute to exist. A title with content, a value with content and a Tab not
        /// below zero are required. An existing entry with the same title, compared exactly and
        /// case-sensitively, is replaced only when its value differs. Adding ("Farbe","Rot") and
        /// then ("Farbe","Blau") therefore leaves one entry holding Blau.
        /// </summary>
        private static void AddArtikelAttribut(Artikel artikel, ArtikelAttribut newArtikelAttribut)
        {
            if (!newArtikelAttribut.Titel.HasContent() || !newArtikelAttribut.Wert.HasContent() || newArtikelAttribut.Tab < 0)
            {
                return;
            }

            // The comparison ignores case and surrounding spaces, so a title of " Condition "
            // matches.
            if (DisallowedAttributes.Contains(newArtikelAttribut.Titel.ToLower().Trim()))
            {
                // Both disallowed titles write the same key, so the last one processed wins.
                artikel.FunktionsAttribute["zustand"] = newArtikelAttribut.Wert;
                return;
            }

            var oldArtikelAttributIdx = artikel.ArtikelAttribute.FindIndex(x => x.Titel == newArtikelAttribut.Titel);

            if (oldArtikelAttributIdx < 0)
            {
                artikel.ArtikelAttribute.Add(newArtikelAttribut);
                return;
            }

            // An equal value keeps the existing object, including its per-language maps.
            if (artikel.ArtikelAttribute[oldArtikelAttributIdx].Wert != newArtikelAttribut.Wert)
            {
                artikel.ArtikelAttribute[oldArtikelAttributIdx] = newArtikelAttribut;
            }
        }

        /// <summary>
        /// Same merge as AddArtikelAttribut, applied to EigeneFelder, but without the Tab check and
        /// without the diversion of disallowed titles.
        /// </summary>
        private static void AddArtikelEigenesFeld(Artikel artikel, ArtikelAttribut newArtikelAttribut)
        {
            if (!newArtikelAttribut.Titel.HasContent() || !newArtikelAttribut.Wert.HasContent())
            {
                return;
            }

            var oldEigenesFeldIdx = artikel.EigeneFelder.FindIndex(x => x.Titel == newArtikelAttribut.Titel);

            if (oldEigenesFeldIdx < 0)
            {
                artikel.EigeneFelder.Add(newArtikelAttribut);
                return;
            }

            if (artikel.EigeneFelder[oldEigenesFeldIdx].Wert != newArtikelAttribut.Wert)
            {
                artikel.EigeneFelder[oldEigenesFeldIdx] = newArtikelAttribut;
            }
        }

        /// <summary>
        /// Row-by-row fill: for each link the definition, names and values are queried separately.
        /// Unlike AddAttributeNew, it keeps a tab content attribute as a tab entry whose title is
        /// the value of the matching "tabN name" attribute, and it renders field type 4 as
        /// "True"/"False". It adds an attribute unless one with the same title and value already
        /// exists. Most steps sit in try/catch blocks, so a failing query logs a warning and the
        /// article is filled as far as possible.
        /// </summary>
        public static void AddAttributeOld(
            DatabaseConnector wawi,
            DatabaseConnector unicorn,
            Artikel artikel,
            List<Sprache> supportedLanguages,
            ShopSettings shopSettings)
        {
            // A null article returns at once, before any database access.
            if (artikel == null)
            {
                return;
            }

            try
            {
                if (supportedLanguages == null)
                {
                    supportedLanguages = new List<Sprache>();
                }

                // An empty language list becomes the standard language alone.
                if (supportedLanguages.Count == 0)
                {
                    supportedLanguages.Add(TSpracheUsed.GetStandard(wawi));
                }

                List<TArtikelAttribut> tArtikelAttribute;

                if (supportedLanguages.Count == 0)
                {
                    var deutsch = Sprache.Deutsch;
                    deutsch.Standard = true;
                    supportedLanguages.Add(deutsch);
                }

                // Flags the first language as standard when none is; a failure here is only
                // logged.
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
                
                // All links of the article in every shop; the whole loop below works on this list.
                tArtikelAttribute = wawi.Select<TArtikelAttribut>().Where(Columns.Artikel, artikel.WawiId).Execute();

                foreach (var tArtikelAttribut in tArtikelAttribute)
                {
                    // One query per link loads its definition; links without a definition are
                    // skipped.
                    var tAttribut = wawi.Select<TAttribut>().Where(TAttribut.Columns.Id, tArtikelAttribut.Attribut).ExecuteFirst();
                    if (tAttribut == null)
                    {
                        continue;
                    }

                    // Multilingual attributes that are not free fields are handled here, and free
                    // fields in the else branch further down. Other kinds add nothing.
                    if (tAttribut.IstFreifeld == 0 && tAttribut.IstMehrsprachig == 1)
                    {
                        // An attribute is dropped only when it has shop rows and none matches the
                        // configured shop. With no rows or a null result the attribute is kept.
                        if (shopSettings.ArticleDetailsFromShop > 0)
                        {
                            var tAttributShops = wawi.Select<TAttributShop>()
                                .Where(TAttributShop.Columns.Attribut, tAttribut.Id)
                                .Execute();

                            if (tAttributShops != null && tAttributShops.Any())
                            {
                                var found = false;
                                // Every shop row is scanned, and one row naming the configured
                                // shop is enough to keep the attribute.
                                foreach (var tAttributShop in tAttributShops)
                                {
                                    if (tAttributShop.Shop == shopSettings.ArticleDetailsFromShop)
                                    {
                                        found = true;
                                    }
                                }

                                if (!found)
                                {
                                    continue;
                                }
                            }
                        }

                        TAttributSprache tAttributSprache = null;
                        try
                        {
                            // The first name row returned, in whatever language, decides the
                            // classification and later supplies the title. A failed query leaves
                            // it null, and the attribute is skipped.
                            tAttributSprache = wawi.Select<TAttributSprache>().Where(TAttributSprache.Columns.Attribut, tAttribut.Id).ExecuteFirst();
                        }
                        catch (Exception ex)
                        {
                            Log.Warning("TArtikelAttribut::AddAttribut step a");
                            Log.Warning(ex);
                        }

                        if (tAttributSprache?.Name != null)
                        {
                            var valueName = tAttributSprache.Name.ToLower();
                            // Tab content: "tab2 inhalt" gives the number "2" and the partner name
                            // "tab2 name". The value of the partner attribute becomes the title of
                            // this tab.
                            if (valueName.Contains("tab") && valueName.Contains("inhalt"))
                            {
                                // The value is an empty string when the name has no digits, which
                                // makes the partner name "tab name".
                                var number = System.Text.RegularExpressions.Regex.Match(valueName, @"\d+").Value;
                                var name = "tab" + number + " name";

                                TArtikelAttribut tNAttribut = new TArtikelAttribut();

                                if (tArtikelAttribute != null)
                                {
                                    try
                                    {
                                        // Re-reads the article's links and takes the first one
                                        // whose first name row equals the partner name exactly.
                                        // Any exception during this search is swallowed, and the
                                        // search simply ends.
                                        foreach (var lArtikelAttribut in wawi.Select<TArtikelAttribut>().Where(TArtikelAttribut.Columns.Artikel, artikel.WawiId).Execute())
                                        {
                                            var attSprache = wawi.Select<TAttributSprache>().Where(TAttributSprache.Columns.Attribut, lArtikelAttribut.Attribut).ExecuteFirst();
                                            if (attSprache != null && attSprache.Name.Equals(name))
                                            {
                                                tNAttribut = lArtikelAttribut;
                                                break;
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }

                                if (tNAttribut != null)
                                {
                                    var artikelAttribut = new ArtikelAttribut();

                                    try
                                    {
                                        TArtikelAttributSprache tArtikelAttributSprache = new TArtikelAttributSprache();
                                        try
                                        {
                                            // Value row of the tab content link: the first row the
                                            // query returns, in any language.
                                            tArtikelAttributSprache = wawi.Select<TArtikelAttributSprache>().Where(TArtikelAttributSprache.Columns.ArtikelAttribut, tArtikelAttribut.Id).ExecuteFirst();
                                        }
                                        catch (Exception innerException)
                                        {
                                            Log.Warning("TArtikelAttribut::AddAttribute step c");
                                            Log.Warning(innerException);
                                        }

                                        var tAttributUbersetzung = new TArtikelAttributSprache();
                                        try
                                        {
                                            // Value row of the partner "tabN name" link, whose
                                            // text becomes the tab title.
                                            tAttributUbersetzung = wawi.Select<TArtikelAttributSprache>().Where(TArtikelAttributSprache.Columns.ArtikelAttribut, tNAttribut.Id).ExecuteFirst();
                                        }
                                        catch (Exception innerException)
                                        {
                                            Log.Warning("TArtikelAttribut::AddAttribute step d");
                                            Log.Warning(innerException);
                                        }

                                        // Without both rows this link adds nothing, and the loop
                                        // moves on to the next link.
                                        if (tArtikelAttributSprache == null ||
                                            tAttributUbersetzung == null)
                                        {
                                            continue;
                                        }

                                        var mappedValues = new Dictionary<Sprache, string>();
                                        try
                                        {
                                            // Value of the content link for each supported
                                            // language that has both a used-language record and a
                                            // value row. The trailing suffix that
                                            // Constants.Deprecated returns for that language is
                                            // cut from the end of the text.
                                            mappedValues =
                                                supportedLanguages.Select(s => TSpracheUsed.FindByIso(wawi, s))
                                                    .Where(s => s != null)
                                                    .Select(s => new Tuple<Sprache, TArtikelAttributSprache>(s, wawi.Select<TArtikelAttributSprache>().Where(TArtikelAttributSprache.Columns.ArtikelAttribut, tArtikelAttribut.Id).Where(TArtikelAttributSprache.Columns.Sprache, s.WawiId).ExecuteFirst()))
                                                    .Where(t => t.Item2 != null)
                                                    .ToDictionary(
                                                        t => t.Item1,
                                                        t =>
                                                        {
                                                            var deprecated = Constants.Deprecated(t.Item1);
                                                            return t.Item2.WertVarchar != null && t.Item2.WertVarchar.EndsWith(deprecated) ? t.Item2.WertVarchar.Substring(0, t.Item2.WertVarchar.Length - deprecated.Length) : t.Item2.WertVarchar;
                                                        });
                                        }
                                        catch (Exception innerException)
                                        {
                                            Log.Warning("TArtikelAttribut::AddAttribute step e");
                                            Log.Warning(innerException);
                                        }

                                        if (mappedValues == null)
                                        {
                                            continue;
                                        }

                                        try
                                        {
                                            // Tab holds the parsed number, so "2" gives 2. An
                                            // empty or oversized number makes Convert.ToInt16
                                            // throw, which is logged at step f and leaves the
                                            // blank ArtikelAttribut created above. For field type
                                            // 4, Wert is "True" only when WertInt is exactly 1 and
                                            // "False" otherwise.
                                            artikelAttribut = new ArtikelAttribut
                                            {
                                                WawiId = tAttribut.Id,
                                                Titel = tAttributUbersetzung.WertVarchar,
                                                Wert = tAttribut.FeldTyp == 4
                                                    ? (tArtikelAttributSprache.WertInt == 1).ToString()
                                                    : tArtikelAttributSprache.WertVarchar,
                                                Werte = mappedValues,
                                                Tab = Convert.ToInt16(number)
                                            };
                                        }
                                        catch (Exception innerException)
                                        {
                                            Log.Warning("TArtikelAttribut::AddAttribute step f");
                                            Log.Warning(innerException);
                                        }


                                        // Only tabs that have a title, a value and a positive tab
                                        // number are kept.
                                        if (artikelAttribut.Titel.HasContent() && artikelAttribut.Wert.HasContent() && artikelAttribut.Tab > 0)
                                        {
                                            if (!DisallowedAttributes.Any(disallowedAttribut => disallowedAttribut.Equals(artikelAttribut.Titel.ToLower().Trim())))
                                            {
                                                if (artikel.ArtikelAttribute == null)
                                                {
                                                    artikel.ArtikelAttribute = new List<ArtikelAttribut>();
                                                }

                                                // Adds the attribute unless an entry with the same
                                                // title and the same value already exists. The same
                                                // title with a different value produces a second
                                                // entry, unlike the replace rule of
                                                // AddArtikelAttribut.
                                                if (artikel.ArtikelAttribute.All(attribut => !attribut.Titel.Equals(artikelAttribut.Titel) || !attribut.Wert.Equals(artikelAttribut.Wert)))
                                                {
                                                    artikel.ArtikelAttribute.Add(artikelAttribut);
                                                }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    // Disallowed titles do not become attributes; their
                                                    // value is stored under
                                                    // FunktionsAttribute["zustand"].
                                                    if (artikelAttribut.Titel.ToLower().Trim().Equals("zustand") ||
                                                        artikelAttribut.Titel.ToLower().Trim().Equals("condition"))
                                                    {
                                                        if (artikel.FunktionsAttribute == null)
                                                        {
                                                            artikel.FunktionsAttribute = new Dictionary<string, string>();
                                                        }

                                                        artikel.FunktionsAttribute["zustand"] = artikelAttribut.Wert;
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    Log.Warning(ex);
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        Log.Warning("TArtikelAttribut::AddAttribute step g");
                                        Log.Warning(ex);
                                    }
                                }
                            }
                            else if (!valueName.Contains("tab") && !valueName.Contains("ampel_text_") && !valueName.Contains("meta_"))
                            {
                                // Plain multilingual attribute: the first value row of the link,
                                // in any language, supplies Wert. Without any row, nothing is
                                // added.
                                TArtikelAttributSprache tArtikelAttributSprache = new TArtikelAttributSprache();
                                try
                                {
                                    tArtikelAttributSprache = wawi.Select<TArtikelAttributSprache>().Where(TArtikelAttributSprache.Columns.ArtikelAttribut, tArtikelAttribut.Id).ExecuteFirst();
                                }
                                catch (Exception ex)
                                {
                                    Log.Warning("TArtikelAttribut::AddAttribute step h");
                                    Log.Warning(ex);
                                }

                                if (tArtikelAttributSprache != null)
                                {
                                    try
                                    {
                                        var mappedValues = new Dictionary<Sprache, string>();
                                        try
                                        {
                                            // Unlike the tab branch, supported languages without a
                                            // value row stay in the map with an empty string. The
                                            // suffix is removed only when Deprecated returns
                                            // content.
                                            mappedValues =
                                                supportedLanguages.Select(s => TSpracheUsed.FindByIso(wawi, s))
                                                    .Where(s => s != null)
                                                    .Select(s => new
                                                    Tuple<Sprache, TArtikelAttributSprache>(s, wawi.Select<TArtikelAttributSprache>().Where(TArtikelAttributSprache.Columns.ArtikelAttribut, tArtikelAttribut.Id).Where(TArtikelAttributSprache.Columns.Sprache, s.WawiId).ExecuteFirst()))
                                                    .ToDictionary(t => t.Item1,
                                                        t =>
                                                        {
                                                            var deprecated = Constants.Deprecated(t.Item1);
                                                            if (t.Item2 != null && t.Item2.WertVarchar != null && t.Item2.WertVarchar.EndsWith(deprecated))
                                                            {
                                                                return t.Item2.WertVarchar.Substring(0, t.Item2.WertVarchar.Length - (deprecated.HasContent() ? deprecated.Length : 0));
                                                            }

                                                            return t.Item2?.WertVarchar ?? string.Empty;
                                                        });
                                        }
                                        catch (Exception ex)
                                        {
                                            Log.Warning("TArtikelAttribut::AddAttribute step i");
                                            Log.Warning(ex);
                                        }
                                        var mappedNames = new Dictionary<Sprache, string>();
                                        try
                                        {
                                            // Names of the definition in each supported language
                                            // that has a name row; languages without one are
                                            // omitted.
                                            mappedNames =
                                                supportedLanguages.Select(s => TSpracheUsed.FindByIso(wawi, s))
                                                    .Where(s => s != null)
                                                    .Select(s => new Tuple<Sprache, TAttributSprache>(s,
                                                        wawi.Select<TAttributSprache>()
                                                            .Where(TAttributSprache.Columns.Attribut, tAttribut.Id)
                                                            .Where(TAttributSprache.Columns.Sprache, s.WawiId)
                                                            .ExecuteFirst()))
                                                    .Where(t => t.Item2 != null)
                                                    .ToDictionary(t => t.Item1, t => t.Item2.Name);
                                        }
                                        catch (Exception ex)
                                        {
                                            Log.Warning("TArtikelAttribut::AddAttribute step e #2");
                                            Log.Warning(ex);
                                        }

                                        var artikelAttribut = new ArtikelAttribut();
                                        try
                                        {
                                            // Titel is the classifying name from the first name
                                            // row, which need not be the standard-language name.
                                            artikelAttribut = new ArtikelAttribut
                                            {
                                                WawiId = tAttribut.Id,
                                                Titel = tAttributSprache.Name,
                                                Wert = tAttribut.FeldTyp == 4 ? (tArtikelAttributSprache.WertInt == 1).ToString() : tArtikelAttributSprache.WertVarchar,
                                                Werte = mappedValues,
                                                Titels = mappedNames
                                            };
                                        }
                                        catch (Exception ex)
                                        {
                                            Log.Warning("TArtikelAttribut::AddAttribute step j");
                                            Log.Warning(ex);
                                        }

                                        // Same rules as the tab branch: add unless the title and
                                        // value pair already exists, and send disallowed titles to
                                        // FunktionsAttribute.
                                        if (artikelAttribut.Titel.HasContent() && artikelAttribut.Wert.HasContent())
                                        {
                                            if (!DisallowedAttributes.Any(disallowedAttribut => disallowedAttribut.Equals(artikelAttribut.Titel.ToLower().Trim())))
                                            {
                                                if (artikel.ArtikelAttribute == null)
                                                {
                                                    artikel.ArtikelAttribute = new List<ArtikelAttribut>();
                                                }

                                                if (artikel.ArtikelAttribute.All(attribut => !attribut.Titel.Equals(artikelAttribut.Titel) || !attribut.Wert.Equals(artikelAttribut.Wert)))
                                                {
                                                    artikel.ArtikelAttribute.Add(artikelAttribut);
                                                }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    if (artikelAttribut.Titel.ToLower().Trim().Equals("zustand") ||
                                                        artikelAttribut.Titel.ToLower().Trim().Equals("condition"))
                                                    {
                                                        if (artikel.FunktionsAttribute == null)
                                                        {
                                                            artikel.FunktionsAttribute = new Dictionary<string, string>();
                                                        }

                                                        artikel.FunktionsAttribute["zustand"] = artikelAttribut.Wert;
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    Log.Warning(ex);
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        Log.Warning(ex);
                                    }
                                }
                            }
                        }
                    }
                    else if (tAttribut.IstFreifeld == 1)
                    {
                        // Free-field branch: the first name row classifies the attribute, and
                        // names containing tab, name, ampel_text_ or meta_ are excluded.
                        TAttributSprache tAttributSprache = null;
                        try
                        {
                            tAttributSprache = wawi.Select<TAttributSprache>().Where(TAttributSprache.Columns.Attribut, tAttribut.Id).ExecuteFirst();
                        }
                        catch (Exception ex)
                        {
                            Log.Warning("TArtikelAttribut::AddAttribut step a");
                            Log.Warning(ex);
                        }

                        if (tAttributSprache?.Name != null)
                        {
                            var valueName = tAttributSprache.Name.ToLower();
                            if (!valueName.Contains("tab") && !valueName.Contains("name") && !valueName.Contains("ampel_text_") && !valueName.Contains("meta_"))
                            {
                                TArtikelAttributSprache tArtikelAttributSprache = new TArtikelAttributSprache();
                                try
                                {
                                    // Prefers the first value row whose text is neither null nor
                                    // empty, then falls back below to any row of the link.
                                    tArtikelAttributSprache = wawi.Select<TArtikelAttributSprache>().Where(TArtikelAttributSprache.Columns.ArtikelAttribut, tArtikelAttribut.Id).WhereRaw(TArtikelAttributSprache.Columns.WertVarchar, "is not null").WhereRaw(TArtikelAttributSprache.Columns.WertVarchar, "!= ''").ExecuteFirst();
                                }
                                catch (Exception ex)
                                {
                                    Log.Warning("TArtikelAttribut::AddAttribute step h");
                                    Log.Warning(ex);
                                }

                                if (tArtikelAttributSprache == null)
                                {
                                    try
                                    {
                                        tArtikelAttributSprache = wawi.Select<TArtikelAttributSprache>().Where(TArtikelAttributSprache.Columns.ArtikelAttribut, tArtikelAttribut.Id).ExecuteFirst();
                                    }
                                    catch (Exception ex)
                                    {
                                        Log.Warning("TArtikelAttribut::AddAttribute step h");
                                        Log.Warning(ex);
                                    }
                                }

                                if (tArtikelAttributSprache != null)
                                {
                                    // Language-independent suffix, removed from the stored text
                                    // before it is converted.
                                    var deprecated = Constants.Deprecated(null);

                                    if (tArtikelAttributSprache.WertVarchar.HasContent() && tArtikelAttributSprache.WertVarchar.EndsWith(deprecated))
                                    {
                                        tArtikelAttributSprache.WertVarchar = tArtikelAttributSprache.WertVarchar.Substring(0, tArtikelAttributSprache.WertVarchar.Length - deprecated.Length);
                                    }

                                    try
                                    {
                                        var artikelAttribut = new ArtikelAttribut();
                                        try
                                        {
                                            // Free fields carry a single converted value and an
                                            // empty per-language map.
                                            artikelAttribut = new ArtikelAttribut
                                            {
                                                WawiId = tAttribut.Id,
                                                Titel = tAttributSprache.Name,
                                                Wert = GetValueFromAttribut(tAttribut, tArtikelAttributSprache),
                                                Werte = new Dictionary<Sprache, string>()
                                            };
                                        }
                                        catch (Exception ex)
                                        {
                                            Log.Warning("TArtikelAttribut::AddAttribute step j");
                                            Log.Warning(ex);
                                        }

                                        if (artikelAttribut.Titel.HasContent() && artikelAttribut.Wert.HasContent())
                                        {
                                            if (artikel.EigeneFelder == null)
                                            {
                                                artikel.EigeneFelder = new List<ArtikelAttribut>();
                                            }

                                            // Adds the field unless one with the same title and
                                            // value is already present.
                                            if (artikel.EigeneFelder.All(attribut => !attribut.Titel.Equals(artikelAttribut.Titel) || !attribut.Wert.Equals(artikelAttribut.Wert)))
                                            {
                                                artikel.EigeneFelder.Add(artikelAttribut);
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        Log.Warning(ex);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception outside the inner guards ends the loop for this article; entries
                // added before it stay.
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Gibt die Attribute aus den Attributen (Markierung in Wawi muss gesetzt sein) des Artikels zurueck.
        /// Marketplace kann in der Wawi gesetzt werden.
        /// </summary>
        /// <returns>Atrribute in Form eines Key (Titel) - Value (Wert) Dictionary</returns>
        public static Dictionary<string, string> GetAttributes(DatabaseConnector wawi, Marketplaces marketplace, long artikelId)
        {
            // For these three marketplaces, the attributes stored under a second market name are
            // merged in. Keys found under the first name win, and the second name only fills gaps,
            // so a key "farbe" present under both keeps the first name's value.
            if (marketplace == Marketplaces.MeinPaket)
            {
                var atts = GetAttributes(wawi, "MeinPaket", artikelId);
                foreach (var lKeyValuePair in GetAttributes(wawi, "AllYouNeed", artikelId))
                {
                    if (!atts.ContainsKey(lKeyValuePair.Key))
                    {
                        atts.Add(lKeyValuePair.Key, lKeyValuePair.Value);
                    }
                }

                return atts;
            }

            if (marketplace == Marketplaces.Rakuten)
            {
                var atts = GetAttributes(wawi, "Rakuten", artikelId);
                foreach (var lKeyValuePair in GetAttributes(wawi, "Tradoria", artikelId))
                {
                    if (!atts.ContainsKey(lKeyValuePair.Key))
                    {
                        atts.Add(lKeyValuePair.Key, lKeyValuePair.Value);
                    }
                }

                return atts;
            }

            if (marketplace == Marketplaces.Hitmeister)
            {
                var atts = GetAttributes(wawi, "Hitmeister", artikelId);
                foreach (var lKeyValuePair in GetAttributes(wawi, "Real", artikelId))
                {
                    if (!atts.ContainsKey(lKeyValuePair.Key))
                    {
                        atts.Add(lKeyValuePair.Key, lKeyValuePair.Value);
                    }
                }

                return atts;
            }

            // Every other marketplace uses its enum name as the market text.
            return GetAttributes(wawi, marketplace.ToString(), artikelId);
        }

        /// <summary>
        /// Same merge as GetAttributes, applied per language: missing language buckets are created,
        /// and only keys absent from a bucket are copied over.
        /// </summary>
        public static Dictionary<Sprache, Dictionary<string, string>> GetAttributesByLanguage(DatabaseConnector wawi, Marketplaces marketplace, long artikelId)
        {
            if (marketplace == Marketplaces.MeinPaket)
            {
                var atts = GetAttributesByLanguage(wawi, "MeinPaket", artikelId);
                foreach (var lKeyValuePair in GetAttributesByLanguage(wawi, "AllYouNeed", artikelId))
                {
                    var lan = lKeyValuePair.Key;
                    if (!atts.ContainsKey(lan))
                    {
                        atts.Add(lan, new Dictionary<string, string>());
                    }

                    foreach (var kv in lKeyValuePair.Value)
                    {
                        if (!atts[lan].ContainsKey(kv.Key))
                        {
                            atts[lan].Add(kv.Key, kv.Value);
                        }
                    }
                }

                return atts;
            }

            if (marketplace == Marketplaces.Rakuten)
            {
                var atts = GetAttributesByLanguage(wawi, "Rakuten", artikelId);
                foreach (var lKeyValuePair in GetAttributesByLanguage(wawi, "Tradoria", artikelId))
                {
                    var lan = lKeyValuePair.Key;
                    if (!atts.ContainsKey(lan))
                    {
                        atts.Add(lan, new Dictionary<string, string>());
                    }

                    foreach (var kv in lKeyValuePair.Value)
                    {
                        if (!atts[lan].ContainsKey(kv.Key))
                        {
                            atts[lan].Add(kv.Key, kv.Value);
                        }
                    }
                }

                return atts;
            }

            if (marketplace == Marketplaces.Hitmeister)
            {
                var atts = GetAttributesByLanguage(wawi, "Hitmeister", artikelId);
                foreach (var lKeyValuePair in GetAttributesByLanguage(wawi, "Real", artikelId))
                {
                    var lan = lKeyValuePair.Key;
                    if (!atts.ContainsKey(lan))
                    {
                        atts.Add(lan, new Dictionary<string, string>());
                    }

                    foreach (var kv in lKeyValuePair.Value)
                    {
                        if (!atts[lan].ContainsKey(kv.Key))
                        {
                            atts[lan].Add(kv.Key, kv.Value);
                        }
                    }
                }

                return atts;
            }

            // Every other marketplace uses its enum name as the market text.
            return GetAttributesByLanguage(wawi, marketplace.ToString(), artikelId);
        }

        /// <summary>
        /// Creates, through TAttribut, a function attribute named unicorn|market|attribute in the
        /// given group and makes sure the article links to it in shop 0. It then writes the value
        /// as text for language id 0, allowing an update. Spaces are stripped from both names, so
        /// "My Shop" and "Lead Time" give "unicorn|MyShop|LeadTime". Errors are logged and
        /// swallowed.
        /// </summary>
        public static void SetFunktionsAttributInWawiArticle(DatabaseConnector wawi, WawiShop wawiShop, Artikel artikel, string marketplaceName, string attributName, string beschreibung, string wert, string gruppe = "unicorn 2")
        {
            try
            {
                var fullName = "unicorn|" + marketplaceName.Replace(" ", string.Empty) + "|" + attributName.Replace(" ", string.Empty);
                TAttribut.CreateNewWawiFunktionsAttribute(wawi, wawiShop, fullName, beschreibung, wert, gruppe);
                // The definition is read back by group and full name; when it cannot be found,
                // nothing is linked or written.
                var attribut = TAttribut.GetAttribut(wawi, gruppe, fullName);
                if (attribut != null)
                {
                    // Reuses the existing shop-0 link, so repeated calls update the same row
                    // instead of adding new ones.
                    var attributArtikel = wawi.Select<TArtikelAttribut>()
                    .Where(TArtikelAttribut.Columns.Artikel, artikel.WawiId)
                    .Where(TArtikelAttribut.Columns.Attribut, attribut.Id)
                    .Where(TArtikelAttribut.Columns.Shop, 0)
                    .ExecuteFirst();

                    if (attributArtikel == null)
                    {
                        attributArtikel = new TArtikelAttribut()
                        {
                            Artikel = Convert.ToInt32(artikel.WawiId),
                            Attribut = Convert.ToInt32(attribut.Id),
                            Shop = 0
                        };

                        wawi.Insert(attributArtikel);
                    }

                    TArtikelAttributSprache.InsertOrUpdateArtikelAttributText(wawi, attributArtikel, 0, wert, true);
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Writes one attribute text for an article. Without a WawiId, it searches the group
        /// "unicorn 2: " plus the marketplace name for a definition with FeldTyp 5, IstStandard 0,
        /// IstMehrsprachig 1 and Bezugstyp 0 whose name in any language equals the title exactly.
        /// The id found is stored on the ArtikelAttribut passed in. Type Wert writes the article's
        /// value; any other type writes the definition's name in that language.
        /// </summary>
        public static void SetAttributInWawiArticle(DatabaseConnector wawi, WawiShop wawiShop, Artikel artikel, ArtikelAttribut artikelAttribut, string text, Sprache sprache, bool allowUpdate = false, ArtikelAttributType artikelAttributTye = ArtikelAttributType.Wert)
        {
            try
            {
                if (artikelAttribut.WawiId <= 0)
                {
                    if (wawiShop.MarketplaceName.HasContent() &&
                        artikelAttribut.Titel.HasContent())
                    {
                        var availableAttribute =
                            wawi.Select<TAttribut>()
                                .Where(TAttribut.Columns.FeldTyp, 5)
                                .Where(TAttribut.Columns.IstStandard, 0)
                                .Where(TAttribut.Columns.IstMehrsprachig, 1)
                                .Where(TAttribut.Columns.Bezugstyp, 0)
                                .Where(TAttribut.Columns.GruppeName, "unicorn 2: " + wawiShop.MarketplaceName)
                                .Execute();

                        // The first definition with a matching name row wins.
                        foreach (var tAttribut in availableAttribute)
                        {
                            var tAttributSprache =
                                wawi.Select<TAttributSprache>()
                                    .Where(TAttributSprache.Columns.Attribut, tAttribut.Id)
                                    .Where(TAttributSprache.Columns.Name, artikelAttribut.Titel)
                                    .ExecuteFirst();

                            if (tAttributSprache != null)
                            {
                                artikelAttribut.WawiId = tAttribut.Id;
                                break;
                            }
                        }
                    }
                }

                // Without a definition there is nothing to link, so nothing is written.
                if (artikelAttribut.WawiId <= 0)
                {
                    return;
                }

                // Link lookup order is the shop's own link, then the shop-0 link, and only then a
                // new shop-0 link.
                var attributArtikel = wawi.Select<TArtikelAttribut>()
                    .Where(Columns.Artikel, artikel.WawiId)
                    .Where(Columns.Attribut, artikelAttribut.WawiId)
                    .Where(Columns.Shop, wawiShop.WawiId)
                    .ExecuteFirst();

                if (attributArtikel == null)
                {
                    attributArtikel = wawi.Select<TArtikelAttribut>()
                                   .Where(Columns.Artikel, artikel.WawiId)
                                   .Where(Columns.Attribut, artikelAttribut.WawiId)
                                   .Where(Columns.Shop, 0)
                                   .ExecuteFirst();

                    if (attributArtikel == null)
                    {
                        attributArtikel = new TArtikelAttribut()
                        {
                            Artikel = Convert.ToInt32(artikel.WawiId),
                            Attribut = Convert.ToInt32(artikelAttribut.WawiId),
                            Shop = 0
                        };

                        wawi.Insert(attributArtikel);
                    }
                }

                // The language is replaced by its used-language record so that its Wawi id can be
                // written, converted to int for the language tables.
                sprache = TSpracheUsed.FindByIso(wawi, sprache);
                if (artikelAttributTye == ArtikelAttributType.Wert)
                {
                    TArtikelAttributSprache.InsertOrUpdateArtikelAttributText(
                        wawi,
                        attributArtikel,
                        Convert.ToInt32(sprache.WawiId),
                        text,
                        allowUpdate);
                }
                else
                {
                    // Writes the attribute's name in this language rather than the article's
                    // value.
                    TAttributSprache.InsertOrUpdate(wawi, artikelAttribut.WawiId, Convert.ToInt32(sprache.WawiId), text, null, allowUpdate);
                }
            }
            catch (Exception ex)
            {
                // Any failure, in the lookups or the writes, is logged, and the call returns
                // normally.
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Builds a flat key/value map for one marketplace from the article's single-language
        /// attributes, fed by two independent sources. The first is attributes whose name contains
        /// an entry of noAdditionalAttribute, decoded from names like prefix|market|key; the second
        /// is attributes in a group named unicorn, draderel or unicorn 2, decoded from market|key.
        /// Keys are lowercased and trimmed, and a later write for the same key overwrites an
        /// earlier one, in link order.
        /// </summary>
        public static Dictionary<string, string> GetAttributes(DatabaseConnector wawi, string marketplace, long artikelId)
        {
            // Folgende Parameter sind für die Suchmaschinen gedacht, also wenn man in der Eigenschaftsdefinition Marktplatz, Tits oder Merkmalname mit trennzeichen | 
            // Katalogdaten angibt:
            // unicorn|Katalogdaten|MPN
            // unicorn|Katalogdaten|EAN
            // (unicorn|Katalogdaten|ISBN)
            // unicorn|Katalogdaten|UPC
            List<string> noAdditionalAttribute = new List<string>()
            {
                "unicorn",
                "bildname",
                "keine preissuchmaschinen",
                "unverkaeuflich",
                "unverkäuflich",
                "processingtime",
                "supplytime",
                "suchbegriffe",
                "Suchbegriffe",
                "fsk 18",
                "erscheinungsdatum",
                "fsk",
                "usk"
            };

            var attributes = new Dictionary<string, string>();

            // One query per link loads its definition, and further queries per link follow below.
            foreach (var tArtikelAttribut in wawi.Select<TArtikelAttribut>().Where(TArtikelAttribut.Columns.Artikel, artikelId).Execute())
            {
                var tAttribut = wawi.Select<TAttribut>().Where(TAttribut.Columns.Id, tArtikelAttribut.Attribut).ExecuteFirst();
                if (tAttribut == null)
                {
                    continue;
                }

                // Only single-language attributes are considered; both sources ignore multilingual
                // ones.
                if (tAttribut.IstMehrsprachig == 0)
                {
                    // The first name row returned supplies the name that both sources decode.
                    var tAttributSprache =
                        wawi.Select<TAttributSprache>().Where(TAttributSprache.Columns.Attribut, tAttribut.Id).ExecuteFirst();
                    if (tAttributSprache != null && tAttributSprache.Name != null)
                    {
                        //Indicator ob der Name im NoAdditionalAttribute-Dictionary vorkommt.
                        if (noAdditionalAttribute.Exists(name => tAttributSprache.Name.ToLower().Contains(name)))
                        {
                            TArtikelAttributSprache tArtikelAttributSprache = null;
                            try
                            {
                                // Prefers a value row with non-empty text and falls back below to
                                // any row of the link.
                                tArtikelAttributSprache = wawi.Select<TArtikelAttributSprache>().Where(TArtikelAttributSprache.Columns.ArtikelAttribut, tArtikelAttribut.Id).WhereRaw(TArtikelAttributSprache.Columns.WertVarchar, "is not null").WhereRaw(TArtikelAttributSprache.Columns.WertVarchar, "!= ''").ExecuteFirst();
                            }
                            catch (Exception ex)
                            {
                                Log.Warning("TArtikelAttribut::AddAttribute step h");
                                Log.Warning(ex);
                            }

                            if (tArtikelAttributSprache == null)
                            {
                                try
                                {
                                    tArtikelAttributSprache = wawi.Select<TArtikelAttributSprache>().Where(TArtikelAttributSprache.Columns.ArtikelAttribut, tArtikelAttribut.Id).ExecuteFirst();
                                }
                                catch (Exception ex)
                                {
                                    Log.Warning("TArtikelAttribut::AddAttribute step h2");
                                    Log.Warning(ex);
                                }
                            }

                            if (tArtikelAttributSprache != null)
                            {
                                var key = tAttributSprache.Name.ToLower().Trim();
                                var value = GetValueFromAttribut(tAttribut, tArtikelAttributSprache);

                                // A name such as "Unicorn|Alle|Farbe" becomes "unicorn|alle|farbe"
                                // and splits into three parts. Because the prefix is known and the
                                // market is "alle", the value is stored under "farbe". A name with
                                // a pipe but not exactly three non-empty parts, or with an unknown
                                // prefix, is dropped.
                                if (key.Contains("|"))
                                {
                                    var keyParts = key.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

                                    if (keyParts.Length == 3)
                                    {
                                        var prefix = keyParts[0].Trim().ToLower();

                                        if (prefix.Equals("unicorn") || prefix.Equals("draderel") || prefix.Equals("unicorn 2"))
                                        {
                                            var market = keyParts[1].Trim().ToLower();
                                            var k = keyParts[2].Trim().ToLower();

                                            if (market.Equals(marketplace.ToLower()) || market.Equals("all") || market.Equals("alle"))
                                            {
                                                attributes[k] = value;
                                            }

                                            // Catalogue data such as "unicorn|katalogdaten|ean" is
                                            // kept under its full lowercased three-part key,
                                            // whatever marketplace was requested.
                                            if (market.Equals("katalogdaten"))
                                            {
                                                var kk = string.Format("{0}|{1}|{2}", prefix, market, k);
                                                attributes[kk] = value;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // A name without a pipe is stored under itself, lowercased and
                                    // trimmed, for example "fsk 18".
                                    attributes[key] = value;
                                }
                            }
                        }
                    }

                    // Second source, checked independently of the first. An attribute in one of
                    // the known groups can pass both checks, and its value is then written again
                    // under the group-based key.
                    var tGruppeName = (tAttribut.GruppeName ?? string.Empty).Trim().ToLower();
                    if (tGruppeName.Equals("unicorn") || tGruppeName.Equals("draderel") || tGruppeName.Equals("unicorn 2"))
                    {
                        // Here the first value row of the link is used directly, without
                        // preferring non-empty text.
                        TArtikelAttributSprache tArtikelAttributSprache =
                            wawi.Select<TArtikelAttributSprache>()
                                .Where(TArtikelAttributSprache.Columns.ArtikelAttribut, tArtikelAttribut.Id)
                                .ExecuteFirst();
                        if (tArtikelAttributSprache != null)
                        {
                            var key = tAttributSprache.Name.ToLower().Trim();
                            var value = GetValueFromAttribut(tAttribut, tArtikelAttributSprache);

                            // Reuses the name from the first source. With marketplace "shop1", the
                            // name "shop1|farbe" gives the key "farbe", and "katalogdaten|ean" is
                            // stored as "unicorn|katalogdaten|ean", whatever group the attribute
                            // belongs to.
                            if (key.Contains("|"))
                            {
                                var keyParts = key.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

                                if (keyParts.Length == 2)
                                {
                                    var market = keyParts[0].Trim().ToLower();
                                    var k = keyParts[1].Trim().ToLower();

                                    if (market.Equals(marketplace.ToLower()) || market.Equals("all") || market.Equals("alle"))
                                    {
                                        attributes[k] = value;
                                    }

                                    if (market.Equals("katalogdaten"))
                                    {
                                        var kk = string.Format("{0}|{1}|{2}", "unicorn", market, k);
                                        attributes[kk] = value;
                                    }
                                }
                            }
                            else
                            {
                                attributes[key] = value;
                            }
                        }
                    }
                }
            }

            return attributes;
        }

        /// <summary>
        /// Same two sources as GetAttributes, but the names carry a language part:
        /// prefix|market|language|key for the listed-name source and market|language|key for the
        /// group source. The language text goes to Sprache.Find, and unresolved languages are
        /// skipped. A bucket is created for a resolved language even when the market does not
        /// match, so inner maps may be empty; catalogue-data keys are not collected here.
        /// </summary>
        public static Dictionary<Sprache, Dictionary<string, string>> GetAttributesByLanguage(DatabaseConnector wawi, string marketplace, long artikelId)
        {
            // Folgende Parameter sind für die Suchmaschinen gedacht, also wenn man in der Eigenschaftsdefinition Marktplatz, Tits oder Merkmalname mit trennzeichen | 
            // Katalogdaten angibt:
            // unicorn|Katalogdaten|MPN
            // unicorn|Katalogdaten|EAN
            // (unicorn|Katalogdaten|ISBN)
            // unicorn|Katalogdaten|UPC
            List<string> noAdditionalAttribute = new List<string>()
            {
                "unicorn",
                "bildname",
                "keine preissuchmaschinen",
                "unverkaeuflich",
                "unverkäuflich",
                "processingtime",
                "supplytime",
                "suchbegriffe",
                "Suchbegriffe",
                "fsk 18",
                "erscheinungsdatum",
                "fsk",
                "usk"
            };

            var attributes = new Dictionary<Sprache, Dictionary<string, string>>();

            // Each link of the article is visited in query order, with separate queries for its
            // definition, name and value.
            foreach (var tArtikelAttribut in wawi.Select<TArtikelAttribut>().Where(TArtikelAttribut.Columns.Artikel, artikelId).Execute())
            {
                var tAttribut = wawi.Select<TAttribut>().Where(TAttribut.Columns.Id, tArtikelAttribut.Attribut).ExecuteFirst();
                if (tAttribut == null)
                {
                    continue;
                }

                if (tAttribut.IstMehrsprachig == 0)
                {
                    var tAttributSprache =
                        wawi.Select<TAttributSprache>().Where(TAttributSprache.Columns.Attribut, tAttribut.Id).ExecuteFirst();
                    if (tAttributSprache != null && tAttributSprache.Name != null)
                    {
                        //Indicator ob der Name im NoAdditionalAttribute-Dictionary vorkommt.
                        if (noAdditionalAttribute.Exists(name => tAttributSprache.Name.ToLower().Contains(name)))
                        {
                            TArtikelAttributSprache tArtikelAttributSprache = null;
                            try
                            {
                                // Prefers a value row with non-empty text and falls back below to
                                // any row of the link.
                                tArtikelAttributSprache = wawi.Select<TArtikelAttributSprache>().Where(TArtikelAttributSprache.Columns.ArtikelAttribut, tArtikelAttribut.Id).WhereRaw(TArtikelAttributSprache.Columns.WertVarchar, "is not null").WhereRaw(TArtikelAttributSprache.Columns.WertVarchar, "!= ''").ExecuteFirst();
                            }
                            catch (Exception ex)
                            {
                                Log.Warning("TArtikelAttribut::AddAttribute step h");
                                Log.Warning(ex);
                            }

                            if (tArtikelAttributSprache == null)
                            {
                                try
                                {
                                    tArtikelAttributSprache = wawi.Select<TArtikelAttributSprache>().Where(TArtikelAttributSprache.Columns.ArtikelAttribut, tArtikelAttribut.Id).ExecuteFirst();
                                }
                                catch (Exception ex)
                                {
                                    Log.Warning("TArtikelAttribut::AddAttribute step h2");
                                    Log.Warning(ex);
                                }
                            }

                            if (tArtikelAttributSprache != null)
                            {
                                var key = tAttributSprache.Name.ToLower().Trim();
                                var value = GetValueFromAttribut(tAttribut, tArtikelAttributSprache);

                                if (key.Contains("|"))
                                {
                                    var keyParts = key.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

                                    // For example, "unicorn|all|de|farbe" has four parts: prefix
                                    // "unicorn", market "all", language text "de" and key "farbe".
                                    // The value lands in the bucket Sprache.Find returns for "de".
                                    if (keyParts.Length == 4)
                                    {
                                        var prefix = keyParts[0].Trim().ToLower();

                                        if (prefix.Equals("unicorn") || prefix.Equals("draderel") || prefix.Equals("unicorn 2"))
                                        {
                                            var market = keyParts[1].Trim().ToLower();
                                            var tlt = keyParts[2].Trim().ToLower();
                                            var k = keyParts[3].Trim().ToLower();

                                            var sprache = Sprache.Find(tlt);
                                            if (sprache != null)
                                            {
                                                // The bucket is added before the market check, so a
                                                // language can appear with no keys.
                                                if (!attributes.ContainsKey(sprache))
                                                {
                                                    attributes.Add(sprache, new Dictionary<string, string>());
                                                }

                                                if (market.Equals(marketplace.ToLower()) || market.Equals("all") || market.Equals("alle"))
                                                {
                                                    attributes[sprache][k] = value;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    var tGruppeName = (tAttribut.GruppeName ?? string.Empty).Trim().ToLower();
                    if (tGruppeName.Equals("unicorn") || tGruppeName.Equals("draderel") || tGruppeName.Equals("unicorn 2"))
                    {
                        TArtikelAttributSprache tArtikelAttributSprache =
                            wawi.Select<TArtikelAttributSprache>()
                                .Where(TArtikelAttributSprache.Columns.ArtikelAttribut, tArtikelAttribut.Id)
                                .ExecuteFirst();
                        if (tArtikelAttributSprache != null)
                        {
                            var key = tAttributSprache.Name.ToLower().Trim();
                            var value = GetValueFromAttribut(tAttribut, tArtikelAttributSprache);

                            if (key.Contains("|"))
                            {
                                var keyParts = key.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

                                // Three parts, market|language|key. For example, "all|de|farbe"
                                // stores the value under "farbe" in the bucket for "de".
                                if (keyParts.Length == 3)
                                {
                                    var market = keyParts[0].Trim().ToLower();
                                    var tlt = keyParts[1].Trim().ToLower();
                                    var k = keyParts[2].Trim().ToLower();

                                    var sprache = Sprache.Find(tlt);
                                    if (sprache != null)
                                    {
                                        if (!attributes.ContainsKey(sprache))
                                        {
                                            attributes.Add(sprache, new Dictionary<string, string>());
                                        }

                                        if (market.Equals(marketplace.ToLower()) || market.Equals("all") || market.Equals("alle"))
                                        {
                                            attributes[sprache][k] = value;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return attributes;
        }

        /// <summary>
        /// Turns a value row into text according to the field type. Type 1 gives integer digits,
        /// and types 2 and 10 use the current culture's "N" format, so 1234.5 becomes 1,234.50
        /// under an English culture. Type 4 gives "Ja" for a non-zero WertInt and "Nein" for zero,
        /// type 11 gives a date and time, and every other type, known or not, returns the stored
        /// text. A null row gives null.
        /// </summary>
        private static string GetValueWithFeldTyp(int feldTyp, TArtikelAttributSprache tArtikelAttributSprache)
        {
            if (tArtikelAttributSprache == null)
            {
                return null;
            }

            switch (feldTyp)
            {
                case 1:
                    // The "D" format writes plain digits with a leading minus for negatives and no
                    // group separators.
                    return tArtikelAttributSprache.WertInt.ToString("D");
                case 2:
                    return tArtikelAttributSprache.WertDecimal.ToString("N");
                case 3:
                    return tArtikelAttributSprache.WertVarchar;
                case 4:
                    return Convert.ToBoolean(tArtikelAttributSprache.WertInt) ? "Ja" : "Nein";
                case 5:
                    return tArtikelAttributSprache.WertVarchar;
                case 6:
                    return tArtikelAttributSprache.WertVarchar;
                case 7:
                    return tArtikelAttributSprache.WertVarchar;
                case 8:
                    return tArtikelAttributSprache.WertVarchar;
                case 9:
                    return tArtikelAttributSprache.WertVarchar;
                case 10:
                    return tArtikelAttributSprache.WertDecimal.ToString("N");
                case 11:
                    {
                        // With no stored date, the current local time is formatted instead.
                        return (tArtikelAttributSprache.WertDateTime ?? DateTime.Now).ToString("dd.MM.yyyy hh:mm:ss");
                    }
                case 12:
                    return tArtikelAttributSprache.WertVarchar;
                default:
                    return tArtikelAttributSprache.WertVarchar;
            }
        }

        /// <summary>
        /// Same conversion as GetValueWithFeldTyp, keyed on the definition's FeldTyp. Instead of
        /// returning null for a missing row, any exception, such as one from a null row, is logged
        /// and an empty string is returned.
        /// </summary>
        private static string GetValueFromAttribut(TAttribut tAttribut, TArtikelAttributSprache tArtikelAttributSprache)
        {
            try
            {
                switch (tAttribut.FeldTyp)
                {
                    case 1:
                        return tArtikelAttributSprache.WertInt.ToString("D");
                    case 2:
                        return tArtikelAttributSprache.WertDecimal.ToString("N");
                    case 3:
                        return tArtikelAttributSprache.WertVarchar;
                    case 4:
                        return Convert.ToBoolean(tArtikelAttributSprache.WertInt) ? "Ja" : "Nein";
                    case 5:
                        return tArtikelAttributSprache.WertVarchar;
                    case 6:
                        return tArtikelAttributSprache.WertVarchar;
                    case 7:
                        return tArtikelAttributSprache.WertVarchar;
                    case 8:
                        return tArtikelAttributSprache.WertVarchar;
                    case 9:
                        return tArtikelAttributSprache.WertVarchar;
                    case 10:
                        return tArtikelAttributSprache.WertDecimal.ToString("N");
                    case 11:
                        {
                            // With no stored date, the current local time is formatted instead.
                            return (tArtikelAttributSprache.WertDateTime ?? DateTime.Now).ToString("dd.MM.yyyy hh:mm:ss");
                        }
                    case 12:
                        return tArtikelAttributSprache.WertVarchar;
                    default:
                        return tArtikelAttributSprache.WertVarchar;
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            return string.Empty;
        }

        /// <summary>
        /// Column keys for GetValue and the indexer; RegisterColumns gives each its database name.
        /// </summary>
        public enum Columns : int
        {
            Id = 0,
            Artikel = 1,
            Attribut = 2,
            Shop = 3,
        }
    }
}
