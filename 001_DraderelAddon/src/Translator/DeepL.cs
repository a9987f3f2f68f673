/*
 * Fills in missing per-language article texts through a remote translation endpoint and writes the
 * results back to the wawi database. Apply checks licence and settings, then, for each language of
 * the article, calls TranslatMissingTexts on names, descriptions, short descriptions, attribute
 * values and titles, and variation properties. Each of those calls Translate, which wraps
 * protected words and HTML tags in ignore tags, checks a hash-keyed cache in the unicorn database,
 * posts the request and unwraps the answer. InheritDefaultTexts then fills placeholder main texts
 * from the default language, and StoreTextsInWawi writes the non-source languages.
 * GetEstimatedConsumption runs the same path on a deep copy with a flag set, so Translate counts
 * UTF-8 bytes instead of calling out and nothing is stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Upload;
using Draderel.Common.Utils;
using Draderel.Licence;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;
using DatabaseConnector = Draderel.Common.Database.DatabaseConnector;

namespace Draderel.Addon.Translator
{
    /// <summary>
    /// Addon that translates an article's missing texts and stores them. Instance state (default
    /// language, source language, consumption flag and counter) is reset per Apply or per
    /// GetEstimatedConsumption call. The licence fields and the lock are static, so they are shared
    /// across all instances.
    /// </summary>
    public class DeepL : AddonConnector
    {
        /// <summary>
        /// Base URL of the translation service, read once from the app settings key with a built-in
        /// fallback. CreateRequest appends the version and endpoint path to it.
        /// </summary>
        private static readonly string _host = System.Configuration.ConfigurationManager.AppSettings["DeepLHost"] ?? "https://translator.vendor.example";
        private const string _apiVersion = "1";
        private const string _endpointTranslate = "translate/index.php";
        private const string _endpointStatus = "status/index.php";
        /// <summary>
        /// Returned by Translate in consumption mode so that callers see non-empty text and take
        /// the same "changed" branches as in a real run.
        /// </summary>
        private const string _consumptionFakeText = "fake new text";

        // marker for DeepL, texts between the two ignore tags are not translated
        private const string _ignoreTag = "ignore";
        /// <summary>
        /// Wraps text that the service must leave untouched. The same tag name is sent as the
        /// ignore_tags query parameter, and Translate strips any of these markers that remain in
        /// the answer.
        /// </summary>
        public static readonly string StopWordPrefix = $"<{_ignoreTag}>";
        public static readonly string StopWordSuffix = $"</{_ignoreTag}>";
        /// <summary>
        /// Words that PrepareText always protects, before any shop-specific stopwords are added.
        /// ReplaceWithOriginal unwraps the same list after translation.
        /// </summary>
        private static readonly List<string> _internalStopWords = new List<string>
        {
            "unicorn", "telmevik-software", "quavito"
        };

        /// <summary>
        /// Static, so they are shared by every instance and keep the value from the last Apply
        /// call. Apply overwrites them on each run, and CreateRequest reads them for the query and
        /// the user agent.
        /// </summary>
        private static string _licenceKey = string.Empty;
        private static string _kdnr = string.Empty;
        /// <summary>
        /// Serialises all Translate calls across instances. The cache lookup, the HTTP request and
        /// the cache write therefore run one at a time.
        /// </summary>
        private static readonly object _johnLock = new object();

        /// <summary>
        /// First entry of the article's SupportedLanguages, set at the start of Apply. Property
        /// translations use it as their source language, and InheritDefaultTexts copies its texts
        /// into the main fields.
        /// </summary>
        private Sprache _defaultLanguage;
        /// <summary>
        /// Set by the first successful text translation that had a known source language, and
        /// cleared at the start of each article. StoreTextsInWawi skips this language so the source
        /// text is not written back.
        /// </summary>
        private Sprache _translationSourceLanguage;

        /// <summary>
        /// Only these target languages are sent to the service. Translate returns an empty string
        /// for any other language and logs a verbose message.
        /// </summary>
        public static readonly List<Sprache> SupportedLanguages = new List<Sprache>() {
            Sprache.Deutsch,
            Sprache.Englisch,
            Sprache.Franzoesisch,
            Sprache.Spanisch,
            Sprache.Italienisch,
            Sprache.Niederlaendisch,
            Sprache.Polnisch
        };

        /// <summary>
        /// When non-null, Apply and Translate run even if automatic translation is switched off in
        /// the shop settings.
        /// </summary>
        public Sprache SpecificTargetLanguage;

        /// <summary>
        /// Byte total collected by AddToEstimatedConsumption while _onlyGetConsumption is set.
        /// GetEstimatedConsumption resets it before each run.
        /// </summary>
        private int _estimatedConsumption;
        private bool _onlyGetConsumption;

        /// <summary>
        /// The base class keeps the shop and its settings; the name identifies the addon.
        /// </summary>
        public DeepL(UShop shop, ShopSettings shopSettings) : base(shop, shopSettings)
        {
            this.Name = "DeepL";
        }

        public override void Apply(DatabaseConnector wawi, DatabaseConnector unicorn, Artikel artikel)
        {
            // Nothing happens unless automatic translation is on or a specific target language was
            // requested.
            if (!this.shopSettings.DeepLAutomaticActive && SpecificTargetLanguage == null)
            {
                return;
            }

            // Reads the licence key, customer number and addon permission from the licence
            // database. DoCatched swallows a failing lookup; in that case the flag keeps its
            // initial true and the static key keeps its previous value, so the key check below
            // decides whether to go on.
            var _deppLLicAllowed = true;
            ExceptionUtils.DoCatched(() =>
            {
                DatabaseConnector.DoWith(licence =>
                {
                    _licenceKey = Lic.GetLicence(licence);
                    _kdnr = Lic.GetKdNr(licence);
                    _deppLLicAllowed = Lic.IsDeepL(licence);
                }, new LicenceLogin());
            });

            if (!_deppLLicAllowed)
            {
                return;
            }

            if (!_licenceKey.HasContent())
            {
                return;
            }

            if (wawi == null)
            {
                return;
            }

            if (unicorn == null)
            {
                return;
            }

            if (artikel == null)
            {
                return;
            }

            try
            {
                // Alle Texte, welche wir finden, in Wawi speichern

                var wawiShop = new WawiShop(this.shopSettings.ArticleDetailsFromShop, "");

                // An article with an empty SupportedLanguages list throws here, and the outer
                // catch logs it. The source language is cleared so that one article's choice does
                // not carry over to the next.
                _defaultLanguage = artikel.SupportedLanguages[0];
                _translationSourceLanguage = null;

                var save = false;

                // Every text group has its own try/catch, so a failure in one group is logged and
                // the others are still translated. save is set when any call filled in a text,
                // including the consumption placeholder text.
                foreach (var language in artikel.SupportedLanguages)
                {
                    #region Texte

                    // The article's current main text serves as the fallback source when no
                    // language entry has content.
                    try
                    {
                        if (TranslatMissingTexts(unicorn, artikel.Bezeichnungen, language, artikel.Name))
                        {
                            save = true;
                        }
                    }
                    catch (Exception exception)
                    {
                        Log.Warning(exception);
                    }

                    try
                    {
                        if (TranslatMissingTexts(unicorn, artikel.Beschreibungen, language, artikel.Beschreibung))
                        {
                            save = true;
                        }
                    }
                    catch (Exception exception)
                    {
                        Log.Warning(exception);
                    }

                    try
                    {
                        if (TranslatMissingTexts(unicorn, artikel.KurzBeschreibungen, language, artikel.KurzBeschreibung))
                        {
                            save = true;
                        }
                    }
                    catch (Exception exception)
                    {
                        Log.Warning(exception);
                    }

                    #endregion

                    #region Attributes

                    if (artikel.ArtikelAttribute != null)
                    {
                        foreach (var attribute in artikel.ArtikelAttribute)
                        {
                            try
                            {
                                if (TranslatMissingTexts(unicorn, attribute.Werte, language, attribute.Wert))
                                {
                                    save = true;
                                }
                            }
                            catch (Exception exception)
                            {
                                Log.Warning(exception);
                            }

                            try
                            {
                                if (TranslatMissingTexts(unicorn, attribute.Titels, language, attribute.Titel))
                                {
                                    save = true;
                                }
                            }
                            catch (Exception exception)
                            {
                                Log.Warning(exception);
                            }
                        }
                    }

                    #endregion

                    #region Eigenschaften

                    // A variation article translates its own properties. Each child variation in
                    // VakoArtikel is handled by the same overload afterwards.
                    if (artikel.IsVako && artikel is VakoArtikel e)
                    {
                        if (e?.EigenschaftenMultiLanguage != null)
                        {
                            try
                            {
                                if (TranslatMissingTexts(unicorn, e, language))
                                {
                                    save = true;
                                }
                            }
                            catch (Exception exception)
                            {
                                Log.Warning(exception);
                            }
                        }
                    }

                    if (artikel.VakoArtikel != null)
                    {
                        foreach (var feature in artikel.VakoArtikel)
                        {
                            try
                            {
                                if (TranslatMissingTexts(unicorn, feature, language))
                                {
                                    save = true;
                                }
                            }
                            catch (Exception exception)
                            {
                                Log.Warning(exception);
                            }
                        }
                    }

                    #endregion
                }

                // Runs after all languages are filled, so the main fields can take the
                // default-language translation before anything is stored.
                InheritDefaultTexts(artikel);

                #region Speichern

                if (save)
                {
                    // Only runs when at least one text changed. In consumption mode
                    // StoreTextsInWawi returns without writing.
                    StoreTextsInWawi(wawi, artikel, wawiShop);
                }

                #endregion
            }
            catch (Exception exception)
            {
                Log.Warning(exception, shop);
            }
        }

        /// <summary>
        /// Writes the article's language texts, attributes and variation properties to the wawi
        /// database. One try/catch per language, plus inner ones per attribute and per variation,
        /// keep a failing write from stopping the rest.
        /// </summary>
        private void StoreTextsInWawi(DatabaseConnector wawi, Artikel artikel, WawiShop wawiShop)
        {
            // Consumption runs work on a deep copy that holds placeholder translations, so nothing
            // from them may reach the database.
            if (_onlyGetConsumption)
            {
                Log.Verbose("Just get consumption, dont store new textx in wawi!");
                return;
            }

            // Skips the language the translations came from, or the default language when no known
            // source was recorded. For example, with languages [de, en, fr] and German recorded as
            // the source, only en and fr are written. Every other language with content is
            // written, not only the ones translated in this run.
            foreach (var sprache in artikel.SupportedLanguages.Where(sprache => _translationSourceLanguage == null ? !sprache.Equals(_defaultLanguage) : !sprache.Equals(_translationSourceLanguage)))
            {
                try
                {
                    // Empty entries are never written, so a failed translation does not overwrite
                    // existing wawi text with blank text.
                    if (artikel.Bezeichnungen.ContainsKey(sprache) && artikel.Bezeichnungen[sprache].HasContent())
                    {
                        TArtikelBeschreibung.InsertOrUpdateText(
                            wawi, artikel, sprache, ArtikelBeschreibungType.Name, artikel.Bezeichnungen[sprache]);
                    }

                    if (artikel.Beschreibungen.ContainsKey(sprache) && artikel.Beschreibungen[sprache].HasContent())
                    {
                        TArtikelBeschreibung.InsertOrUpdateText(
                            wawi, artikel, sprache, ArtikelBeschreibungType.Beschreibung, artikel.Beschreibungen[sprache]);
                    }

                    if (artikel.KurzBeschreibungen.ContainsKey(sprache) && artikel.KurzBeschreibungen[sprache].HasContent())
                    {
                        TArtikelBeschreibung.InsertOrUpdateText(wawi, artikel, sprache,
                            ArtikelBeschreibungType.KurzBeschreibung, artikel.KurzBeschreibungen[sprache]);
                    }

                    if (artikel.ArtikelAttribute != null)
                    {
                        foreach (var attribute in artikel.ArtikelAttribute)
                        {
                            try
                            {
                                // The attribute write is called once for the value and once for
                                // the title. The enum argument selects the field.
                                if (attribute.Werte.ContainsKey(sprache) && attribute.Werte[sprache].HasContent())
                                {
                                    TArtikelAttribut.SetAttributInWawiArticle(wawi, wawiShop, artikel,
                                        attribute, attribute.Werte[sprache], sprache, false, ArtikelAttributType.Wert);
                                }
                            }
                            catch (Exception exception)
                            {
                                Log.Warning(exception);
                            }

                            try
                            {
                                if (attribute.Titels.ContainsKey(sprache) && attribute.Titels[sprache].HasContent())
                                {
                                    TArtikelAttribut.SetAttributInWawiArticle(wawi, wawiShop, artikel,
                                        attribute, attribute.Titels[sprache], sprache, false, ArtikelAttributType.Titel);
                                }
                            }
                            catch (Exception exception)
                            {
                                Log.Warning(exception);
                            }
                        }
                    }

                    #region Eigenschaften

                    // Property titles and values are written only when they have content and a
                    // positive wawi id. Entries built by TranslatMissingTexts copy the id from the
                    // global property, so entries without an id are skipped.
                    if (artikel.IsVako && artikel is VakoArtikel vako)
                    {
                        if (vako?.EigenschaftenMultiLanguage != null && vako.EigenschaftenMultiLanguage.ContainsKey(sprache))
                        {
                            try
                            {
                                foreach (var vakoCurProperty in vako.EigenschaftenMultiLanguage[sprache])
                                {
                                    if (vakoCurProperty.Name.HasContent() && vakoCurProperty.WawiId > 0)
                                    {
                                        TEigenschaftSprache.InsertOrUpdateEigenschaftTitel(wawi,
                                            Convert.ToInt32(vakoCurProperty.WawiId), sprache,
                                            vakoCurProperty.Name);
                                    }

                                    if (vakoCurProperty.Wert != null && vakoCurProperty.Wert.Wert.HasContent() && vakoCurProperty.Wert.WawiId > 0)
                                    {
                                        TEigenschaftWertSprache.InsertOrUpdateEigenschaftWert(wawi,
                                            Convert.ToInt32(vakoCurProperty.Wert.WawiId), sprache, vakoCurProperty.Wert.Wert);
                                    }
                                }
                            }
                            catch (Exception exception)
                            {
                                Log.Warning(exception);
                            }
                        }
                    }

                    // The outer catch guards each child variation separately, so one failing child
                    // does not stop the others.
                    if (artikel.VakoArtikel != null)
                    {
                        foreach (var feature in artikel.VakoArtikel)
                        {
                            try
                            {
                                if (feature?.EigenschaftenMultiLanguage != null && feature.EigenschaftenMultiLanguage.ContainsKey(sprache))
                                {
                                    try
                                    {
                                        foreach (var vakoCurProperty in feature.EigenschaftenMultiLanguage[sprache])
                                        {
                                            if (vakoCurProperty.Name.HasContent() && vakoCurProperty.WawiId > 0)
                                            {
                                                TEigenschaftSprache.InsertOrUpdateEigenschaftTitel(wawi,
                                                    Convert.ToInt32(vakoCurProperty.WawiId), sprache,
                                                    vakoCurProperty.Name);
                                            }

                                            if (vakoCurProperty.Wert != null && vakoCurProperty.Wert.Wert.HasContent() && vakoCurProperty.Wert.WawiId > 0)
                                            {
                                                TEigenschaftWertSprache.InsertOrUpdateEigenschaftWert(wawi,
                                                    Convert.ToInt32(vakoCurProperty.Wert.WawiId), sprache,
                                                    vakoCurProperty.Wert.Wert);
                                            }
                                        }
                                    }
                                    catch (Exception exception)
                                    {
                                        Log.Warning(exception);
                                    }
                                }
                            }
                            catch (Exception exception)
                            {
                                Log.Warning(exception);
                            }
                        }
                    }

                    #endregion
                }
                catch (Exception exception)
                {
                    Log.Warning(exception);
                }
            }
        }

        /// <summary>
        /// Unicorn braucht einen "default" Text, welcher Wawi tauglich ist, übersetzte Texte gelten nicht als %Name folgt% oder so, 
        /// deshalb muss der %Name folgt% hier bei einem Fehlen ersetzt werden 
        /// </summary>
        /// <param name="artikel"></param>
        private void InheritDefaultTexts(Artikel artikel)
        {
            // Only the language-neutral placeholders are checked here, and only a non-empty
            // default-language entry replaces a main field. If the default-language entry is
            // empty, the placeholder stays.
            try
            {
                // The name is also replaced when it holds the raw prefix, which
                // TranslatMissingTexts likewise treats as untranslated.
                if (!artikel.Name.HasContent() ||
                    artikel.Name.Contains(Constants.NameFolgt()) || artikel.Name.Contains(Artikel.RawPrefix))
                {
                    if (artikel.Bezeichnungen
                           != null && artikel.Bezeichnungen.ContainsKey(_defaultLanguage) &&
                        artikel.Bezeichnungen[_defaultLanguage].HasContent())
                    {
                        artikel.Name = artikel.Bezeichnungen[_defaultLanguage];
                    }
                }

                if (!artikel.Beschreibung.HasContent() || artikel.Beschreibung.Contains(Constants.BeschreibungFolgt()))
                {
                    if (artikel.Beschreibungen
                           != null && artikel.Beschreibungen.ContainsKey(_defaultLanguage) &&
                        artikel.Beschreibungen[_defaultLanguage].HasContent())
                    {
                        artikel.Beschreibung = artikel.Beschreibungen[_defaultLanguage];
                    }
                }

                if (!artikel.KurzBeschreibung.HasContent() ||
                    artikel.KurzBeschreibung.Contains(Constants.KurzBeschreibungFolgt()))
                {
                    if (artikel.KurzBeschreibungen
                           != null && artikel.KurzBeschreibungen.ContainsKey(_defaultLanguage) &&
                        artikel.KurzBeschreibungen[_defaultLanguage].HasContent())
                    {
                        artikel.KurzBeschreibung = artikel.KurzBeschreibungen[_defaultLanguage];
                    }
                }
            }
            catch (Exception exception)
            {
                Log.Warning(exception);
            }
        }

        /// <summary>
        /// Variation overload: makes sure a per-language property list exists for the target
        /// language, and creates entries matched by WawiId to the global Eigenschaften. Missing
        /// names and values are then translated from _defaultLanguage. Returns true when any name
        /// or value was set. It mutates the article even when nothing is translated.
        /// </summary>
        private bool TranslatMissingTexts(DatabaseConnector unicorn, VakoArtikel vako, Sprache targetLanguage)
        {
            var change = false;

            // Without global properties there is nothing to mirror, so the multi-language map is
            // left untouched.
            if (vako?.Eigenschaften == null)
            {
                return false;
            }

            try
            {
                #region Vorbereiten

                if (vako.EigenschaftenMultiLanguage == null)
                {
                    vako.EigenschaftenMultiLanguage =
                        new Dictionary<Sprache, List<WertEigenschaft>>();
                }

                if (!vako.EigenschaftenMultiLanguage.ContainsKey(targetLanguage))
                {
                    vako.EigenschaftenMultiLanguage[targetLanguage] = new List<WertEigenschaft>();
                }
                #endregion

                #region Ranklappen


                foreach (var wertEigenschaftGlobal in vako.Eigenschaften)
                {
                    // Global properties without a name or value text are ignored and get no
                    // per-language entry.
                    if (wertEigenschaftGlobal.Name.HasContent() && wertEigenschaftGlobal.Wert != null &&
                        wertEigenschaftGlobal.Wert.Wert.HasContent())
                    {
                        // Looks up the existing entry for this property by WawiId, or creates one
                        // carrying the same id. The second lookup below adds the new entry only
                        // when none existed, so each id appears at most once per language.
                        var wertEigenschaft = vako.EigenschaftenMultiLanguage[targetLanguage]
                                                  .FirstOrDefault(eig => eig.WawiId == wertEigenschaftGlobal.WawiId)
                                              ?? new WertEigenschaft()
                        {
                            WawiId = wertEigenschaftGlobal.WawiId
                        };

                        if (vako.EigenschaftenMultiLanguage[targetLanguage].FirstOrDefault(eig =>
                                eig.WawiId == wertEigenschaftGlobal.WawiId) == null)
                        {
                            vako.EigenschaftenMultiLanguage[targetLanguage].Add(wertEigenschaft);
                        }

                        if (!wertEigenschaft.Name.HasContent())
                        {
                            var name = Translate(unicorn, wertEigenschaftGlobal.Name, targetLanguage, _defaultLanguage);
                            if (name.HasContent())
                            {
                                wertEigenschaft.Name = name;
                                change = true;
                            }
                        }

                        // A missing value is deep-cloned from the global one, so the global object
                        // is never shared or changed. Language, active flag and id are then synced
                        // from the global property on every run.
                        if (wertEigenschaft.Wert == null)
                        {
                            wertEigenschaft.Wert = ClassUtils.Clone(wertEigenschaftGlobal.Wert);
                        }

                        wertEigenschaft.Wert.Sprache = targetLanguage;
                        wertEigenschaft.Wert.Aktiv = wertEigenschaftGlobal.Wert.Aktiv;
                        wertEigenschaft.Wert.WawiId = wertEigenschaftGlobal.Wert.WawiId;

                        if (!wertEigenschaft.Wert.Wert.HasContent())
                        {
                            var value = Translate(unicorn, wertEigenschaftGlobal.Wert.Wert, targetLanguage, _defaultLanguage);
                            if (value.HasContent())
                            {
                                wertEigenschaft.Wert.Wert = value;
                                change = true;
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Log.Warning(exception);
            }

            #endregion

            return change;
        }

        /// <summary>
        /// Text-map overload: translates the entry for targetLanguage when it is missing, empty or
        /// still holds a placeholder or raw-prefixed text. Returns true only when a non-empty
        /// translation was stored. A null map is treated as empty, which sends the fallback text.
        /// </summary>
        private bool TranslatMissingTexts(DatabaseConnector unicorn, Dictionary<Sprache, string> texte,
            Sprache targetLanguage,
            string fallbackText)
        {
            if (texte == null)
            {
                texte = new Dictionary<Sprache, string>();
            }

            var change = false;
            try
            {
                // Any of the language-neutral or target-specific placeholders triggers a
                // retranslation, whichever field the map belongs to. For example, a name entry
                // holding the description placeholder is replaced too.
                if (!texte.ContainsKey(targetLanguage) || !texte[targetLanguage].HasContent()
                                                       || texte[targetLanguage].Contains(Constants.BeschreibungFolgt())
                                                       || texte[targetLanguage]
                                                           .Contains(Constants.KurzBeschreibungFolgt())
                                                       || texte[targetLanguage].Contains(Constants.NameFolgt())
                                                       || texte[targetLanguage].Contains(Constants.BeschreibungFolgt(targetLanguage))
                                                       || texte[targetLanguage]
                                                           .Contains(Constants.KurzBeschreibungFolgt(targetLanguage))
                                                       || texte[targetLanguage].Contains(Constants.NameFolgt(targetLanguage))
                                                       || texte[targetLanguage].Contains(Artikel.RawPrefix))
                {
                    var sourceText = string.Empty;
                    Sprache sourceLanguage = null;
                    // Fallback = Deutsch (Standardsprache!)
                    if (!Sprache.Deutsch.Equals(targetLanguage) && texte.ContainsKey(Sprache.Deutsch))
                    {
                        var deutsch = texte[Sprache.Deutsch];
                        if (deutsch.HasContent())
                        {
                            sourceText = deutsch;
                            sourceLanguage = Sprache.Deutsch;
                        }
                    }

                    // Sonst eine andere Sprache mit Text, welche verfügbar ist.
                    if (!sourceText.HasContent())
                    {
                        // The loop does not stop at the first hit, so the last entry enumerated
                        // with content wins. With entries fr="Bonjour" and it="Ciao" and target
                        // es, it is chosen.
                        foreach (var text in texte)
                        {
                            if (!text.Key.Equals(targetLanguage) && text.Value.HasContent())
                            {
                                sourceText = text.Value;
                                sourceLanguage = text.Key;
                            }
                        }
                    }

                    // Und wenns es die einzige Sprache ist, dann wird der fallback result genommen.
                    if (!sourceText.HasContent())
                    {
                        // A null source language makes Translate send German as the source
                        // language.
                        sourceText = fallbackText;
                        sourceLanguage = null;
                    }

                    // Translate may return an empty string (blocked, unsupported language, service
                    // error). In that case the map and the change flag are left as they were.
                    var targetText = Translate(unicorn, sourceText, targetLanguage, sourceLanguage);
                    if (targetText.HasContent())
                    {
                        texte[targetLanguage] = targetText;
                        change = true;
                        // Only the first known source is recorded for the whole article. Later
                        // texts may have used a different source language.
                        if(sourceLanguage != null && _translationSourceLanguage == null)
                            _translationSourceLanguage = sourceLanguage;
                    }
                }
            }
            catch (Exception exception)
            {
                Log.Warning(exception);
            }

            return change;
        }

        /// <summary>
        /// Wraps each occurrence of every list entry in ignore tags, using the case-sensitive
        /// ordinal string.Replace. For example, "unicorn shop" becomes
        /// "&lt;ignore&gt;unicorn&lt;/ignore&gt; shop". An empty or null entry makes Replace throw;
        /// that entry is logged and skipped, and the loop goes on.
        /// </summary>
        private string ReplaceWithStopword(string text, List<string> stopwordList)
        {
            foreach (var stopword in stopwordList)
            {
                try
                {
                    text = text.Replace(stopword, StopWordPrefix + stopword + StopWordSuffix);
                }
                catch (Exception exception)
                {
                    Log.Warning(exception, shop);
                }
            }

            return text;
        }

        /// <summary>
        /// Reverses ReplaceWithStopword for the same list, matching only the exact wrapped form.
        /// Any ignore tags still left are stripped by Translate afterwards.
        /// </summary>
        private string ReplaceWithOriginal(string text, List<string> stopwordList)
        {
            foreach (var stopword in stopwordList)
            {
                try
                {
                    text = text.Replace(StopWordPrefix + stopword + StopWordSuffix, stopword);
                }
                catch (Exception exception)
                {
                    Log.Warning(exception, shop);
                }
            }

            return text;
        }

        /// <summary>
        /// Turns raw article text into what is sent and hashed for the cache. Steps run in this
        /// order: newlines become spaces, stopwords are wrapped, style blocks are wrapped,
        /// all-uppercase words are lowercased, and the HTML is tidied. If an exception occurs, the
        /// text as changed up to the failing step is returned.
        /// </summary>
        private string PrepareText(string sourceText)
        {
            try
            {
                sourceText = sourceText.ReplaceNewLineWith(" ");

                // Text that already carries ignore tags is not wrapped again. This prevents nested
                // tags when the same text passes through more than once.
                if (!sourceText.Contains(StopWordPrefix)
                    && !sourceText.Contains(StopWordSuffix))
                {
                    sourceText = ReplaceWithStopword(sourceText, _internalStopWords);
                    if (shopSettings?.DeepLStopwords != null)
                        sourceText = ReplaceWithStopword(sourceText, shopSettings.DeepLStopwords);
                }

                if (sourceText.Contains("</style>"))
                {
                    // Only the four listed spellings of the opening tag are recognised. When one
                    // is present, the ignore suffix is added after every closing style tag and the
                    // prefix before each matching opening tag, so the CSS is excluded from
                    // translation.
                    if (sourceText.Contains("<style type=\"text / css\">") ||
                        sourceText.Contains("<style type=\"text/ css\">") ||
                        sourceText.Contains("<style type=\"text /css\">") ||
                        sourceText.Contains("<style type=\"text/css\">"))
                    {
                        sourceText = sourceText.Replace("</style>", $"</style>{StopWordSuffix}");
                        sourceText = sourceText.Replace("<style type=\"text / css\">",
                            StopWordPrefix + "<style type=\"text / css\">");
                        sourceText = sourceText.Replace("<style type=\"text/ css\">",
                            StopWordPrefix + "<style type=\"text/ css\">");
                        sourceText = sourceText.Replace("<style type=\"text /css\">",
                            StopWordPrefix + "<style type=\"text /css\">");
                        sourceText = sourceText.Replace("<style type=\"text/css\">",
                            StopWordPrefix + "<style type=\"text/css\">");
                    }
                }

                #region Fix nur-Großbuchstaben Wörter in nur-Kleinbuchstaben
                // DeepL verkackt kleingeschriebene Wörter, wenn es komplett großgeschriebene Wörter in einem Satz gibt.
                // Lösung ist, diese Wörter einfach temporär klein zu machen.

                sourceText = LowerCaseWordsThatAreOnlyUppercase(sourceText);

                #endregion

                // The tidied HTML replaces the text only if it is non-blank, not a single NUL and
                // at least 3 characters long. For example, a tidy result of "ab" (length 2) is
                // discarded and the untidied text is used.
                var cleared_html = HtmlUtils.TidyHtml(sourceText);

                if (string.IsNullOrEmpty(cleared_html))
                {
                    return sourceText;
                }

                if (string.IsNullOrWhiteSpace(cleared_html))
                {
                    return sourceText;
                }

                if (string.IsNullOrEmpty(cleared_html.Trim()))
                {
                    return sourceText;
                }

                if (string.IsNullOrWhiteSpace(cleared_html.Trim()))
                {
                    return sourceText;
                }

                if (cleared_html.Equals("\0"))
                {
                    return sourceText;
                }
                if (cleared_html.Length < 3)
                {
                    return sourceText;
                }

                return cleared_html;
            }
            catch (Exception exception)
            {
                Log.Warning(exception);
            }

            return sourceText;
        }

        /// <summary>
        /// ersetzt Tags
        /// </summary>
        /// <param name="text"></param>
        private List<string> ReplaceTags(ref string text)
        {
            var res = new List<string>();

            try
            {
                var tags = new List<string>();
                var matches = HtmlUtils.TagRegex.Matches(text);

                // No tags, or only ignore markers, means the text is left as it is and an empty
                // list is returned.
                var matchCount = matches.Count;
                if (matchCount == 0)
                {
                    return res;
                }

                for (var j = 0; j < matchCount; j++)
                {
                    var tag = matches[j].ToString();
                    if (tag == StopWordPrefix ||
                        tag == StopWordSuffix)
                    {
                        continue;
                    }

                    tags.Add(tag);
                }

                if (tags.Count == 0)
                {
                    return res;
                }

                res = tags.Distinct().ToList();

                text = ReplaceWithStopword(text, res);
            }
            catch (Exception exception)
            {
                Log.Warning(exception);
            }

            return res;
        }
        /// <summary>
        /// Schätzung für Verbrauch berechnen (in Byte).
        /// </summary>
        /// <param name="wawi"></param>
        /// <param name="unicorn"></param>
        /// <param name="artikel"></param>
        /// <returns></returns>
        public int GetEstimatedConsumption(DatabaseConnector wawi, DatabaseConnector unicorn, Artikel artikel)
        {
            _onlyGetConsumption = true;
            _estimatedConsumption = 0;

            try
            {
                var copyArticle = ClassUtils.DeepCopy(artikel);
                Apply(wawi, unicorn, copyArticle);
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            // The flag is reset after the catch, so later real Apply calls on this instance
            // translate again even when estimation failed.
            _onlyGetConsumption = false;
            return _estimatedConsumption;
        }
        /// <summary>
        /// Adds the UTF-8 byte count of one prepared text. For example, "Größe" counts 7 bytes: G,
        /// r and e take 1 byte each, ö and ß take 2 each. A null text throws inside GetByteCount,
        /// which is logged, and adds nothing.
        /// </summary>
        private void AddToEstimatedConsumption(string text)
        {
            int numBytes = 0;
            try
            {
                numBytes = System.Text.Encoding.UTF8.GetByteCount(text);
            }
            catch (Exception e)
            {
                Log.Warning(e, shop);
            }

            if (numBytes > 0)
            {
                _estimatedConsumption += numBytes;
            }
        }
        /// <summary>
        /// Liste mit Wörtern, welche nur aus Großbuchstaben bestehen.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private List<string> FindWordsOnlyUppercase(string text)
        {
            var result = new List<string>();

            try
            {
                if (!text.HasContent())
                {
                    return result;
                }

                // Splits on single spaces only. A word qualifies when upper-casing leaves it
                // unchanged, which includes digits, punctuation and the empty strings that double
                // spaces produce.
                result = result = text.Split(' ').Where(w => string.Equals(w, w.ToUpper(), StringComparison.Ordinal)).ToList();
            }
            catch (Exception exception)
            {
                Log.Warning(exception);
            }

            return result;
        }

        /// <summary>
        /// Lowercases every substring equal to a qualifying word, anywhere in the text, and the
        /// uppercase form is not restored after translation. For example, "NEU: Tasche" becomes
        /// "neu: Tasche". An empty word makes Replace throw, and DoCatched swallows that throw.
        /// </summary>
        private string LowerCaseWordsThatAreOnlyUppercase(string text)
        {
            string result = text;
            try
            {
                if (!text.HasContent())
                {
                    return text;
                }

                foreach (var uppercaseWord in FindWordsOnlyUppercase(text))
                {
                    ExceptionUtils.DoCatched(() =>
                    {
                        result = result.Replace(uppercaseWord, uppercaseWord.ToLower());
                    });
                }
            }
            catch (Exception exception)
            {
                Log.Warning(exception);
            }

            return result;
        }

        /// <summary>
        /// Returns the translation of one text, or an empty string when the call is blocked or
        /// fails. The order inside is: gates, PrepareText and ReplaceTags, the consumption
        /// shortcut, the cache lookup by hash and target language, the POST, unwrapping of
        /// stopwords, tags and leftover ignore markers, then the cache write. The source language
        /// is not part of the cache key.
        /// </summary>
        public string Translate(DatabaseConnector unicorn, string sourceTextOriginal, Sprache targetLanguage,
            Sprache sourceLanguage = null)
        {
            var sourceText = sourceTextOriginal;
            lock (_johnLock)
            {
                // DeepL haut alle Tags aus und bereitet unnötig parsing probleme, deckt man solche Tags auf, hinterlässt DeepL "<br>" was aber keine falsche Übersetzung ist.
                // Deshalb gibt es diese Sonderregelung, ist aber mMn sicher.
                var translation = string.Empty;
                // A text consisting only of a line break is never sent and yields an empty string.
                if (sourceText.Trim().Equals("<br>"))
                {
                    return string.Empty;
                }

                if (sourceText.Trim().Equals("<br >"))
                {
                    return string.Empty;
                }

                if (sourceText.Trim().Equals("<br />"))
                {
                    return string.Empty;
                }


                if (!shopSettings.DeepLAutomaticActive && SpecificTargetLanguage == null)
                {
                    return translation;
                }

                // Set after a limit error to about 30 minutes ahead. Until then every call returns
                // empty without contacting the service.
                if (shopSettings.DeepLSuppressedUntil > DateTime.Now)
                {
                    return translation;
                }

                if (!sourceText.HasContent())
                {
                    return translation;
                }

                if (targetLanguage == null)
                {
                    return translation;
                }

                if (!SupportedLanguages.Contains(targetLanguage))
                {
                    Log.Verbose($@"DeepL: Die Sprache {targetLanguage.Name} wird aktuell für Übersetzungen nicht unterstützt.");
                    return translation;
                }


                // ReplaceTags must run after PrepareText so that it sees the tidied HTML and skips
                // the stopword markers already added.
                sourceText = PrepareText(sourceText);
                var noNumber = ReplaceTags(ref sourceText);

                if (_onlyGetConsumption)
                {
                    AddToEstimatedConsumption(sourceText);
                    return _consumptionFakeText;
                }

                // The hash is taken from the prepared text. A cached value is returned directly
                // because it was stored after unwrapping below.
                var hash = MediaUploadTask.GetStringHash(sourceText);
                translation = UTranslation.GetTranslation(unicorn, hash, targetLanguage);
                if (translation.HasContent())
                {
                    return translation;
                }

                try
                {
                    // A missing source language is sent as German. The text is escaped into the
                    // query string rather than a body.
                    var translationResponse = CreateRequest(DeepLEndpoint.Translation)
                                              .WithQueryParameter("target_language", targetLanguage.Iso2)
                                              .WithQueryParameter("source_language",
                                                  sourceLanguage?.Iso2 ?? Sprache.Deutsch.Iso2)
                                              .WithQueryParameter("ignore_tags", _ignoreTag);
                    translationResponse.WithQueryParameter("text", Uri.EscapeDataString(sourceText));
                    var result = translationResponse
                                 .Post<DeepLResponse>(debugResult => { Log.Verbose(debugResult); });

                    // Non-2xx responses go through the Handle wrapper, and its error callback here
                    // does nothing. Error answers that still arrive with a 2xx status are mapped
                    // inside this success callback.
                    Handle(result, errors =>
                    {
                        // DeepL bereitet kein UI verbindliches Problem, Problem wurde DeepL bereits gemeldet
                    }, deepLResponse =>
                    {
                        if (deepLResponse?.Details != null)
                        {
                            if (deepLResponse.Type == DeepLType.success)
                            {
                                translation = deepLResponse.Details.Text;
                            }

                            if (deepLResponse.Type == DeepLType.error)
                            {
                                // A missing error code is mapped as -1, so the decision then rests
                                // on the message keywords.
                                var error = MapError(deepLResponse.Details.Code ?? -1, deepLResponse.Details.Text);

                                if (error.Equals(ItemError.Translation.NotActivated))
                                {
                                    // Turns automatic translation off in the shop settings and
                                    // saves it through the given connector. Later calls then stop
                                    // at the gate at the top of this method.
                                    shopSettings.DeepLAutomaticActive = false;
                                    SettingsConnector.SaveSettings(unicorn, "DeepL", shop, shopSettings);
                                }

                                if (error.Equals(ItemError.Translation.LimitExceedet))
                                {
                                    // Suppression ends at the minute 30 minutes from now, with the
                                    // seconds set to 1. For example, a call at 14:47:33 suppresses
                                    // until 15:17:01.
                                    DateTime zeit = DateTime.Now;
                                    shopSettings.DeepLSuppressedUntil = new DateTime(
                                        zeit.AddMinutes(30d).Year, zeit.AddMinutes(30d).Month,
                                        zeit.AddMinutes(30d).Day, zeit.AddMinutes(30d).Hour,
                                        zeit.AddMinutes(30d).Minute, 1);
                                    SettingsConnector.SaveSettings(unicorn, "DeepL", shop, shopSettings);
                                    ApplicationSettings.SetGuiNotification(
                                        "Sie haben das Limit an Übersetzungen / Kosten für diesen Monat erreicht.\r\n Im nächsten Montag können wieder Texte übersetzt werden.\r\n\r\nWenn Sie eine Erhöhung des Limits wünschen,\r\nwenden Sie sich an unseren Kundendienst unter support@vendor.example\r\n\r\nEine Auflistung der bisherigen Kosten sehen Sie in Ihrem unicorn Kundencenter unter \r\nkundencenter.vendor.example");
                                }
                            }
                        }
                    });
                }
                catch (Exception exception)
                {
                    Log.Warning(exception);
                }

                // Unwraps in the order the text was wrapped: internal stopwords, shop stopwords,
                // then the tags collected by ReplaceTags. Empty translations pass through
                // unchanged.
                translation = ReplaceWithOriginal(translation, _internalStopWords);
                if (shopSettings.DeepLStopwords != null)
                    translation = ReplaceWithOriginal(translation, shopSettings.DeepLStopwords);

                // ersetzte tags wieder zurück
                if (noNumber.Count > 0)
                {
                    // mit neuen eigenen Stopworten arbeiten, ersetze diese neue eigene Stopworte wieder durch originale Tags
                    translation = ReplaceWithOriginal(translation, noNumber);
                }

                // Ersetze Ignorierungstags
                translation = translation.Replace(StopWordPrefix, string.Empty);
                // Leftover markers are removed so they never reach the cache or wawi. Only
                // non-empty results are cached.
                translation = translation.Replace(StopWordSuffix, string.Empty);
                if (translation.HasContent())
                {
                    UTranslation.AddTranslation(unicorn, hash, targetLanguage, translation);
                }

                // DeepL haut alle Tags aus und bereitet unnötig parsing probleme, deckt man solche Tags auf, hinterlässt DeepL "<br>" was aber keine falsche Übersetzung ist.
                // Deshalb gibt es diese Sonderregelung, ist aber mMn sicher.
                if (sourceText.Trim().Equals("<br>"))
                {
                    translation = string.Empty;
                }

                if (sourceText.Trim().Equals("<br >"))
                {
                    translation = string.Empty;
                }

                if (sourceText.Trim().Equals("<br />"))
                {
                    translation = string.Empty;
                }

                return translation;
            }
        }

        /// <summary>
        /// Builds the request for either endpoint: host, API version and path, with form-encoded
        /// content type. The licence key goes into the query. The user agent carries the customer
        /// number, or the licence key if the number is null.
        /// </summary>
        private ApiRequest CreateRequest(DeepLEndpoint endpoint)
        {
            return new ApiRequest($"{_host}/v{_apiVersion}/{(endpoint == DeepLEndpoint.Translation ? _endpointTranslate : _endpointStatus)}", "application/x-www-form-urlencoded")
                .WithQueryParameter("licencekey", _licenceKey)
                .WithUserAgent("unicorn 2, User: " + (_kdnr ?? _licenceKey));
        }

        /// <summary>
        /// Calls the general handler with an error callback that disables automatic translation on
        /// NotActivated, or sets the 30-minute suppression and the GUI notice on LimitExceedet.
        /// Both save through their own unicorn connection. The callback always returns false, so
        /// onError still receives each mapped error.
        /// </summary>
        private void Handle<T>(ApiRequest.ApiResponse<T> response, Action<List<ItemError>> onError, Action<T> success)
        {
            Handle(response, onError, success, e =>
            {
                var mustHandle = false;

                if (e.Equals(ItemError.Translation.NotActivated))
                {
                    shopSettings.DeepLAutomaticActive = false;
                    DatabaseConnector.DoWithUnicorn(unicorn =>
                        SettingsConnector.SaveSettings(unicorn, "DeepL", shop, shopSettings));
                }

                if (e.Equals(ItemError.Translation.LimitExceedet))
                {
                    DateTime zeit = DateTime.Now;
                    shopSettings.DeepLSuppressedUntil = new DateTime(zeit.AddMinutes(30d).Year,
                        zeit.AddMinutes(30d).Month, zeit.AddMinutes(30d).Day, zeit.AddMinutes(30d).Hour,
                        zeit.AddMinutes(30d).Minute, 1);
                    DatabaseConnector.DoWithUnicorn(unicorn =>
                    {
                        SettingsConnector.SaveSettings(unicorn, "DeepL", shop, shopSettings);
                        ApplicationSettings.SetGuiNotification(
                            "Sie haben das Limit an Übersetzungen / Kosten für diesen Monat erreicht.\r\n Im nächsten Montag können wieder Texte übersetzt werden.\r\n\r\nWenn Sie eine Erhöhung des Limits wünschen,\r\nwenden Sie sich an unseren Kundendienst unter support@vendor.example\r\n\r\nEine Auflistung der bisherigen Kosten sehen Sie in Ihrem unicorn Kundencenter unter \r\nkundencenter.vendor.example");
                    });
                }

                return mustHandle;
            });
        }

        /// <summary>
        /// Maps a status or error code and message to a translation error. Codes 403, 402 and 999
        /// decide first; otherwise keywords in the lowercased message do. Activation words are
        /// checked before limit words, so "credit used up, not enabled" maps to NotActivated.
        /// Anything else becomes a generic ItemError with the given code and message.
        /// </summary>
        private ItemError MapError(int code, string message)
        {
            if (code == 403)
            {
                return ItemError.Translation.NotActivated;
            }

            if (code == 402)
            {
                return ItemError.Translation.LimitExceedet;
            }

            if (code == 999)
            {
                return ItemError.Translation.ValidationError;
            }

            if (message.HasContent())
            {
                if (message.ToLower().Contains("activ") ||
                    message.ToLower().Contains("aktiv") ||
                    message.ToLower().Contains("freigegeben") ||
                    message.ToLower().Contains("enable"))
                {
                    return ItemError.Translation.NotActivated;
                }


                // "exce" already covers "exceed". For example, status 500 with body "limit
                // exceeded" maps to LimitExceedet.
                if (message.ToLower().Contains("exceed") ||
                    message.ToLower().Contains("exce") ||
                    message.ToLower().Contains("überschritten") ||
                    message.ToLower().Contains("ueberschritt") ||
                    message.ToLower().Contains("verbrauch") ||
                    message.ToLower().Contains("credit") ||
                    message.ToLower().Contains("guthaben") ||
                    message.ToLower().Contains("aufgebraucht"))
                {
                    return ItemError.Translation.LimitExceedet;
                }
            }

            return new ItemError(code, message);
        }

        /// <summary>
        /// A 2xx status passes the entity to success; a missing entity reports a "No entity" error
        /// with the status code and still returns true. For other statuses, the lowercased body,
        /// the status message or "Unknown" is mapped. The error goes to onError and false is
        /// returned, unless handle returns true for it.
        /// </summary>
        private bool Handle<T>(ApiRequest.ApiResponse<T> response, Action<List<ItemError>> onError, Action<T> success,
            Func<ItemError, bool> handle)
        {
            if (response.StatusCode >= 200 && response.StatusCode < 300)
            {
                response.Entity.Apply(success).Handle(() =>
                {
                    onError(new ItemError(response.StatusCode, "No entity").ToList());
                });
            }
            else
            {
                var body = response.Body.TryMap(b => b.ToLower());
                var error = MapError(response.StatusCode, body.GetOrDefault(response.StatusMessage.GetOrDefault("Unknown")));

                if (!handle(error))
                {
                    onError(error.ToList());
                    return false;
                }
            }

            return true;
        }
    }
}
