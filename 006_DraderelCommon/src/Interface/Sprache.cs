/*
 * Describes a language by name, three- and two-letter codes and a CultureInfo, and provides a
 * fixed set of shared instances with WawiIds 1 to 26 plus a fallback with WawiId 0. Equality and
 * hashing rest only on the three-letter Iso code, so separately built instances with the same code
 * compare equal. Find resolves free text to one of the shared instances by input length. The
 * private FromIso and FromIso2 map codes with a switch and fall back to Englisch for unknown
 * input.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Draderel.Utils;

namespace Draderel.Common.Interface
{
    [Serializable]
    public class Sprache : WawiObject
    {
        // ReSharper disable once InconsistentNaming
        public static readonly Sprache WawiFallback = new Sprache
        {
            WawiId = 0,
            Name = "WawiDefault",
            Iso = "wwd",
            Iso2 = "wd",
            Cultur = new CultureInfo("de-DE")
        };

        /// <summary>
        /// Each shared instance fixes a WawiId, a display name, Iso and Iso2 codes and a
        /// CultureInfo; the codes are what Find, FromIso and FromIso2 key on.
        /// </summary>
        public static readonly Sprache Daenisch = new Sprache
        {
            WawiId = 1,
            Name = "Dänisch",
            Iso = "dan",
            Iso2 = "da",
            Cultur = new CultureInfo("da-DK")
        };

        public static readonly Sprache Deutsch = new Sprache
        {
            WawiId = 2,
            Name = "Deutsch",
            Iso = "ger",
            Iso2 = "de",
            Cultur = new CultureInfo("de-DE")
        };

        public static readonly Sprache Englisch = new Sprache
        {
            WawiId = 3,
            Name = "Englisch",
            Iso = "eng",
            Iso2 = "en",
            Cultur = new CultureInfo("en-US")
        };

        public static readonly Sprache Finnisch = new Sprache
        {
            WawiId = 4,
            Name = "Finnisch",
            Iso = "fin",
            Iso2 = "fi",
            Cultur = new CultureInfo("fi-FI")
        };

        public static readonly Sprache Franzoesisch = new Sprache
        {
            WawiId = 5,
            Name = "Französisch",
            Iso = "fre",
            Iso2 = "fr",
            Cultur = new CultureInfo("fr-FR")
        };

        public static readonly Sprache Georgisch = new Sprache
        {
            WawiId = 6,
            Name = "Georgisch",
            Iso = "geo",
            Iso2 = "ka",
            Cultur = new CultureInfo("ka-GE")
        };

        public static readonly Sprache Griechisch = new Sprache
        {
            WawiId = 7,
            Name = "Griechisch",
            Iso = "gre",
            Iso2 = "el",
            Cultur = new CultureInfo("el-GR")
        };

        /// <summary>
        /// Pairs the two-letter code "ga" with the en-IE culture.
        /// </summary>
        public static readonly Sprache Irisch = new Sprache
        {
            WawiId = 8,
            Name = "Irisch",
            Iso = "gle",
            Iso2 = "ga",
            Cultur = new CultureInfo("en-IE")
        };

        public static readonly Sprache Islaendisch = new Sprache
        {
            WawiId = 9,
            Name = "Isländisch",
            Iso = "ice",
            Iso2 = "is",
            Cultur = new CultureInfo("is-IS")
        };

        public static readonly Sprache Italienisch = new Sprache
        {
            WawiId = 10,
            Name = "Italienisch",
            Iso = "ita",
            Iso2 = "it",
            Cultur = new CultureInfo("it-IT")
        };

        public static readonly Sprache Kroatisch = new Sprache
        {
            WawiId = 11,
            Name = "Kroatisch",
            Iso = "scr",
            Iso2 = "hr",
            Cultur = new CultureInfo("hr-HR")
        };

        public static readonly Sprache Niederlaendisch = new Sprache
        {
            WawiId = 12,
            Name = "Niederländisch",
            Iso = "dut",
            Iso2 = "nl",
            Cultur = new CultureInfo("nl-NL")
        };

        /// <summary>
        /// Uses the nb-NO culture, while its two-letter code is "no".
        /// </summary>
        public static readonly Sprache Norwegisch = new Sprache
        {
            WawiId = 13,
            Name = "Norwegisch",
            Iso = "nor",
            Iso2 = "no",
            Cultur = new CultureInfo("nb-NO")
        };

        public static readonly Sprache Polnisch = new Sprache
        {
            WawiId = 14,
            Name = "Polnisch",
            Iso = "pol",
            Iso2 = "pl",
            Cultur = new CultureInfo("pl-PL")
        };

        public static readonly Sprache Portugiesisch = new Sprache
        {
            WawiId = 15,
            Name = "Portugiesisch",
            Iso = "por",
            Iso2 = "pt",
            Cultur = new CultureInfo("pt-PT")
        };

        public static readonly Sprache Russisch = new Sprache
        {
            WawiId = 16,
            Name = "Russisch",
            Iso = "rus",
            Iso2 = "ru",
            Cultur = new CultureInfo("ru-RU")
        };

        public static readonly Sprache Schwedisch = new Sprache
        {
            WawiId = 17,
            Name = "Schwedisch",
            Iso = "swe",
            Iso2 = "sv",
            Cultur = new CultureInfo("sv-SE")
        };

        public static readonly Sprache Slowakisch = new Sprache
        {
            WawiId = 18,
            Name = "Slowakisch",
            Iso = "slo",
            Iso2 = "sk",
            Cultur = new CultureInfo("sk-SK")
        };

        public static readonly Sprache Slowenisch = new Sprache
        {
            WawiId = 19,
            Name = "Slowenisch",
            Iso = "slv",
            Iso2 = "sl",
            Cultur = new CultureInfo("sl-SI")
        };

        public static readonly Sprache Spanisch = new Sprache
        {
            WawiId = 20,
            Name = "Spanisch",
            Iso = "spa",
            Iso2 = "es",
            Cultur = new CultureInfo("es-ES")
        };

        public static readonly Sprache Tschechisch = new Sprache
        {
            WawiId = 21,
            Name = "Tschechisch",
            Iso = "cze",
            Iso2 = "cs",
            Cultur = new CultureInfo("cs-CZ")
        };

        public static readonly Sprache Tuerkisch = new Sprache
        {
            WawiId = 22,
            Name = "Türkisch",
            Iso = "tur",
            Iso2 = "tr",
            Cultur = new CultureInfo("tr-TR")
        };

        public static readonly Sprache Ukrainisch = new Sprache
        {
            WawiId = 23,
            Name = "Ukrainisch",
            Iso = "ukr",
            Iso2 = "uk",
            Cultur = new CultureInfo("uk-UA")
        };

        public static readonly Sprache Ungarisch = new Sprache
        {
            WawiId = 24,
            Name = "Ungarisch",
            Iso = "hun",
            Iso2 = "hu",
            Cultur = new CultureInfo("hu-HU")
        };

        public static readonly Sprache Weissrussisch = new Sprache
        {
            WawiId = 25,
            Name = "Weißrussisch",
            Iso = "bel",
            Iso2 = "be",
            Cultur = new CultureInfo("be-BY")
        };

        public static readonly Sprache Rumaenisch = new Sprache
        {
            WawiId = 26,
            Name = "Rumänisch",
            Iso = "rum",
            Iso2 = "ro",
            Cultur = new CultureInfo("ro-RO")
        };

        /// <summary>
        /// Builds a new list on every read and wraps it read-only, so callers cannot change the
        /// set. The order decides which entry FirstOrDefault returns in Find, with the fallback
        /// last among the 27 entries.
        /// </summary>
        public static ReadOnlyCollection<Sprache> AlleSprachen => new List<Sprache>
        {
            Daenisch, Deutsch, Englisch, Finnisch, Franzoesisch, Georgisch, Griechisch, Irisch, Islaendisch,
            Italienisch, Kroatisch, Niederlaendisch, Norwegisch, Polnisch, Portugiesisch, Russisch, Schwedisch,
            Slowakisch, Slowenisch, Spanisch, Tschechisch, Tuerkisch, Ukrainisch, Ungarisch, Weissrussisch, Rumaenisch,
            WawiFallback
        }.AsReadOnly();

        /// <summary>
        /// Display name; Find compares input of four or more characters against it.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Three-letter code that also drives Equals and GetHashCode.
        /// </summary>
        public string Iso { get; set; }

        /// <summary>
        /// Two-letter code that Find looks up for two-character input.
        /// </summary>
        public string Iso2 { get; set; }

        /// <summary>
        /// None of the shared instances set this, so it is false on all of them.
        /// </summary>
        public bool Standard { get; set; }

        public CultureInfo Cultur { get; set; }

        /// <summary>
        /// Excluded from JSON because serializing it would lead straight back to the same object.
        /// </summary>
        [JsonIgnore]
        public Sprache Self => this;

        public override bool Equals(object obj)
        {
            // Any non-Sprache argument becomes null and therefore compares unequal.
            return Equals(obj as Sprache);
        }

        public override int GetHashCode()
        {
            // Hashes the Iso code alone, matching Equals; an instance without Iso hashes to 0.
            return Iso?.GetHashCode() ?? 0;
        }

        /// <summary>
        /// Compares Iso codes case-sensitively and ignores Name, WawiId and culture; an instance
        /// with a null Iso equals nothing, not even itself.
        /// </summary>
        public bool Equals(Sprache obj)
        {
            return Iso != null && obj != null && Iso.Equals(obj.Iso);
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Maps a three-letter code to the shared instance by exact, case-sensitive match; anything
        /// unrecognised, including null and "wwd", returns Englisch instead of null.
        /// </summary>
        private static Sprache FromIso(string iso_639_2B)
        {
            switch (iso_639_2B)
            {
                case "dan": return Daenisch;
                case "ger": return Deutsch;
                case "eng": return Englisch;
                case "fin": return Finnisch;
                case "fre": return Franzoesisch;
                case "geo": return Georgisch;
                case "gre": return Griechisch;
                case "gle": return Irisch;
                case "ice": return Islaendisch;
                case "ita": return Italienisch;
                case "scr": return Kroatisch;
                case "dut": return Niederlaendisch;
                case "nor": return Norwegisch;
                case "pol": return Polnisch;
                case "por": return Portugiesisch;
                case "rus": return Russisch;
                case "swe": return Schwedisch;
                case "slo": return Slowakisch;
                case "slv": return Slowenisch;
                case "spa": return Spanisch;
                case "cze": return Tschechisch;
                case "tur": return Tuerkisch;
                case "ukr": return Ukrainisch;
                case "hun": return Ungarisch;
                case "bel": return Weissrussisch;
                case "rum": return Rumaenisch;
                default: return Englisch;
            }
        }

        /// <summary>
        /// Same scheme for two-letter codes: "wd" is not listed, so the fallback is never returned
        /// and unknown codes give Englisch.
        /// </summary>
        private static Sprache FromIso2(string iso2_639_1)
        {
            switch (iso2_639_1)
            {
                case "da": return Daenisch;
                case "de": return Deutsch;
                case "en": return Englisch;
                case "fi": return Finnisch;
                case "fr": return Franzoesisch;
                case "ka": return Georgisch;
                case "el": return Griechisch;
                case "ga": return Irisch;
                case "is": return Islaendisch;
                case "it": return Italienisch;
                case "hr": return Kroatisch;
                case "nl": return Niederlaendisch;
                case "no": return Norwegisch;
                case "pl": return Polnisch;
                case "pt": return Portugiesisch;
                case "ru": return Russisch;
                case "sv": return Schwedisch;
                case "sk": return Slowakisch;
                case "sl": return Slowenisch;
                case "es": return Spanisch;
                case "cs": return Tschechisch;
                case "tr": return Tuerkisch;
                case "uk": return Ukrainisch;
                case "hu": return Ungarisch;
                case "be": return Weissrussisch;
                case "ro": return Rumaenisch;
                default: return Englisch;
            }
        }

        /// <summary>
        /// Unlike FromIso and FromIso2, an unmatched needle gives null rather than Englisch.
        /// </summary>
        public static Sprache Find(string needle)
        {
            if (needle == null)
            {
                return null;
            }

            // Lower-cases and trims before the length checks, so " DE " becomes "de" and matches
            // Deutsch by Iso2.
            needle = needle.ToLower().Trim();

            // Single characters and blank input, which trims to empty, return null.
            if (needle.Length < 2)
            {
                return null;
            }

            // The length picks the field: two letters match Iso2, three match Iso, and longer text
            // matches Name ignoring case under the current culture, e.g. "englisch" finds Englisch
            // and "wawidefault" finds the fallback.
            switch (needle.Length)
            {
                // All shared Iso2 and Iso values are lower-case, so the lowered needle can match
                // them with plain equality.
                case 2: return AlleSprachen.FirstOrDefault(s => s.Iso2 == needle);
                case 3: return AlleSprachen.FirstOrDefault(s => s.Iso == needle);
                default: return AlleSprachen.FirstOrDefault(s => s.Name.Equals(needle, StringComparison.CurrentCultureIgnoreCase));
            }
        }
    }
}
