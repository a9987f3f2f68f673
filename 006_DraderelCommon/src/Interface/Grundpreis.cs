/*
 * Turns free-text unit descriptions and item quantities into base-price records, and prints a
 * price per unit as text. Create lowercases the text and takes the unit part from GetUnit and the
 * first number from GetUnitNumber. It multiplies the quantity by that number and rejects package,
 * time and work units and quantities that are not positive. It then maps the unit text to a Unit
 * through the shared Mapping dictionary, falling back to the best-scoring key. The static
 * constructor fills Mapping once before any use, and MapUnit reads it under a lock.
 * GetCompleteString divides a price by Volume and formats it in the currency's culture.
 */
using System;
using System.Globalization;
using System.Linq;
using Draderel.Common.Enums;
using Draderel.Utils;

namespace Draderel.Common.Interface
{
    /// <summary>
    /// Holds one base price: the measuring unit and the amount of it in the priced item. Create
    /// returns null instead of an instance whenever the text or the amount is rejected, but both
    /// properties are also publicly settable.
    /// </summary>
    [Serializable]
    public class Grundpreis
    {
        /// <summary>
        /// Canonical area and volume forms as GetUnit returns them. Their trailing digit is an
        /// exponent, and both Create and GetUnit use this list to tell such forms apart from a unit
        /// followed by a quantity.
        /// </summary>
        private static readonly string[] UnitsWithMultiplier1 = {
                                                           "mm2", "cm2", "dm2", "m2", "mm3", "cm3", "dm3", "m3"
                                                       };
        /// <summary>
        /// Whole-text spellings for square millimetres that GetUnit turns into "mm2". The arrays
        /// below do the same for the other area and volume units, each compared exactly against the
        /// lowered, trimmed text.
        /// </summary>
        private static readonly string[] UnitsMm2 = {
                                                            "mm2", "mm 2", "mm²", "mm ²", "mm^2", "mm ^2", "mm^ 2",
                                                            "mm ^ 2"
                                                        };
        private static readonly string[] UnitsCm2 = {
                                                            "cm2", "cm 2", "cm²", "cm ²", "cm^2", "cm ^2", "cm^ 2",
                                                            "cm ^ 2"
                                                        };
        private static readonly string[] UnitsDm2 = {
                                                            "dm2",  "dm 2",  "dm²",  "dm ²",  "dm^2",  "dm ^2",  "dm^ 2",
                                                            "dm ^ 2"
                                                        };
        /// <summary>
        /// Because the comparison covers the whole text, "mm2" never lands here. A text like "5 m2"
        /// is not listed and reaches this array only through GetUnit's retry on the text after the
        /// number.
        /// </summary>
        private static readonly string[] UnitsM2 = {
                                                           "m2",  "m 2",  "m²",  "m ²",  "m^2",  "m ^2",  "m^ 2",
                                                           "m ^ 2"
                                                       };
        private static readonly string[] UnitsMm3 = {
                                                            "mm3",  "mm 3",  "mm³",  "mm ³",  "mm^3",  "mm ^3",  "mm^ 3",
                                                            "mm ^ 3"
                                                        };
        private static readonly string[] UnitsCm3 = {
                                                            "cm3",  "cm 3",  "cm³",  "cm ³",  "cm^3",  "cm ^3",  "cm^ 3",
                                                            "cm ^ 3"
                                                        };
        private static readonly string[] UnitsDm3 = {
                                                            "dm3",  "dm 3",  "dm³",  "dm ³",  "dm^3",  "dm ^3",  "dm^ 3",
                                                            "dm ^ 3"
                                                        };
        private static readonly string[] UnitsM3 = {
                                                           "m3",  "m 3",  "m³",  "m ³",  "m^3",  "m ^3",  "m^ 3", "m ^ 3"
                                                       };

        /// <summary>
        /// Units for which this class gives no base price: packaging, time spans and work units.
        /// IsValid(string) lets a unit pass only when ContainsNone finds none of these, comparing
        /// ordinally and ignoring case.
        /// </summary>
        private static readonly string[] InvalidUnits = {
			// Paket
			"paar", "paare", "teil", "teile", "rolle", "rollen", "eimer", "löffel", 
			"loeffel", "l&ouml;ffel", "kelle", "kellen", "glas", "gläser", "glaser",
			"glaeser", "gl&auml;ser", "flasche", "flaschen", "blister", "palette",
			"paletten", "karton", "kartons", "kartonagen", "paket", "pakete", "päckchen",
			"packchen", "paeckchen", "p&auml;ckchen", "vpe", "vpe.", "verpackungseinheit",
			"verpackungseinheiten", "packingunit", "packagingunit", "packingunits",
			"packagingunits",

			// Zeit
			"stunde", "stunden", "hour", "h", "hr", "minute", "minuten", "sekunde", "sekunden", 
            "tag", "tage", "day", "days", "woche", "wochen", "week", "weeks",
			"monat", "monate", "month", "months", "jahr", "jahre", "year", "years",

			// Manuelle Einheiten
			"arbeitseinheit", "arbeitseinheiten", "at", "ae", "workunit", "workingunit", "wo",
			"wochentag", "wochentage", "wt", "arbeitstag", "arbeitstage", "viertelstunde", "einheit",
			"einheiten", "unit", "units"
		};

        /// <summary>
        /// Lock object taken around every MapUnit lookup into Mapping.
        /// </summary>
        private static volatile object _mappingLocker = new object();

        /// <summary>
        /// Maps lowercase spellings and abbreviations to Unit values. Only InitMapping writes to
        /// it, and afterwards it is only read.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<string, Unit> Mapping = new System.Collections.Generic.Dictionary<string, Unit>();

        /// <summary>
        /// Runs once, before the type is first used, so Mapping is complete before any Create call
        /// reaches MapUnit.
        /// </summary>
        static Grundpreis()
        {
            InitMapping();
        }

        public Unit Unit { get; set; }
        /// <summary>
        /// Amount of Unit in the priced item, after Create has multiplied in any number found in
        /// the unit text. GetCompleteString divides by it, so it must be positive, and Create only
        /// builds instances with a value above zero.
        /// </summary>
        public double Volume { get; set; }

        /// <summary>
        /// Reference amount the price is shown per: 100 when Volume lies strictly between 100 and
        /// 1000, otherwise 1. For Volume 500 the price is given per 100 units, while for 100, 1000
        /// or 50 it is given per single unit.
        /// </summary>
        public int UnitMultiForBezug
        {
            get
            {
                if (1000 > Volume && Volume > 100)
                {
                    return 100;
                }
                return 1;
            }
        }

        /// <summary>
        /// Shortcut that formats the result in euros.
        /// </summary>
        public string GetCompleteString(decimal preis) => GetCompleteString(preis, Waehrung.EUR);

        /// <summary>
        /// Returns text of the form price/unit, with the price per reference amount formatted as
        /// currency with two decimals in the culture WaehrungsUtil gives for the currency.
        /// </summary>
        public string GetCompleteString(decimal preis, Waehrung waehrung)
        {
            // The division and scaling run in double. Rounding to two places happens only in the
            // format string, so intermediate values keep full precision.
            var value = (double)preis;
            var unit = GetEinheitAbkürzung();
            // Unit values without a listed abbreviation fall back to the enum member name.
            if (!unit.HasContent()) unit = Unit.ToString();
            // Example: price 2.49, Volume 500 and Unit Gramm give 2.49 / 500 = 0.00498, then times
            // 100 = 0.498, which prints as 0.50 per "100g" in the culture's currency format.
            value = value / Volume;
            if (UnitMultiForBezug > 1)
            {
                value *= UnitMultiForBezug;
            }
            // The currency only chooses the culture for formatting, and the amount itself is not
            // converted.
            var cultureInfo = WaehrungsUtil.ToCultureInfo(waehrung);
            // With a multiplier of 1 the number is left out, so the text reads "/kg" rather than
            // "/1kg".
            if (UnitMultiForBezug == 1)
            {
                return String.Format(cultureInfo, "{0:c2}/{1}", value, unit);
            }
            return String.Format(cultureInfo, "{0:c2}/{1}{2}", value, UnitMultiForBezug, unit);
        }

        /// <summary>
        /// Builds a base price from unit text such as "500 g" or "m2" plus the item quantity. It
        /// returns null when the text has no content, when the unit is rejected, or when the
        /// resulting volume is not above zero. A null unit throws at ToLower.
        /// </summary>
        public static Grundpreis Create(string unit, double volume)
        {
            // From here on GetUnit, GetUnitNumber and the exact Mapping lookup all see lowercase,
            // trimmed text.
            unit = unit.ToLower().Trim();
            if (!unit.HasContent()) return null;
            // GetUnit can return text with spaces around it, such as " ml" for "100 ml", hence the
            // trim.
            var finalUnit = GetUnit(unit).Trim();
            // First number in the text, for example 100 for "100 ml". It is null when there is
            // none or it fails to parse, and then the volume stays as passed in.
            var multiNumber = GetUnitNumber(unit);
            // A number can only be found in non-empty text, so the unit[0] checks inside cannot go
            // out of range.
            if (multiNumber.HasValue)
            {
                // In "cm2" or "m3" the digit is the exponent and not a quantity, so the multiplier
                // is forced back to 1 for these forms when the text starts with the unit. Without
                // this, "m2" with volume 5 would become 10.
                if (UnitsWithMultiplier1.Contains(finalUnit)
                    && !(char.IsDigit(unit[0]) || unit[0] == ',' || unit[0] == '.'))
                    multiNumber = 1;
                // Example: "100 ml" with volume 2 gives 200. Rounding to four places keeps
                // products like 0.1 * 3 from carrying floating-point noise into Volume.
                volume = Math.Round(volume * multiNumber.Value, 4, MidpointRounding.AwayFromZero);
            }

            // Both checks must pass: a unit text such as "paar", or a volume of zero or below,
            // yields null.
            if (IsValid(finalUnit) && IsValid(volume))
            {
                return new Grundpreis
                {
                    Unit = MapUnit(finalUnit),
                    Volume = volume
                };
            }
            return null;
        }

        /// <summary>
        /// Extracts the unit part of the text. Exact area and volume spellings become their
        /// canonical form. Otherwise the result is the run that starts at the first character that
        /// is neither a digit, comma nor dot and ends before the next digit. It is empty when no
        /// such character exists.
        /// </summary>
        private static string GetUnit(string unit)
        {
            // lowerUnit serves only the exact-list checks. The scan below works on unit as passed,
            // which Create has already lowered.
            var lowerUnit = unit.ToLower().Trim();
            //ground price, multiplier 1
            if (UnitsMm2.Contains(lowerUnit)) return "mm2";
            if (UnitsCm2.Contains(lowerUnit)) return "cm2";
            if (UnitsDm2.Contains(lowerUnit)) return "dm2";
            if (UnitsM2.Contains(lowerUnit)) return "m2";
            if (UnitsMm3.Contains(lowerUnit)) return "mm3";
            if (UnitsCm3.Contains(lowerUnit)) return "cm3";
            if (UnitsDm3.Contains(lowerUnit)) return "dm3";
            if (UnitsM3.Contains(lowerUnit)) return "m3";

            // Example "100 ml": start becomes 3 (the space) and no digit follows, so end stays 6
            // and " ml" is cut out. For "500g" the result is "g".
            var charAry = unit.ToCharArray();
            var start = -1;
            var end = charAry.Length;

            //find start and end of the unit text
            for (var i = 0; i < charAry.Length; ++i)
            {
                var ch = charAry[i];
                if (!char.IsDigit(ch))
                {
                    // Separators before the unit count as part of the number. Once the unit has
                    // started, separators and every other non-digit stay in it, and only a digit
                    // ends it.
                    if (start < 0 && ch != ',' && ch != '.')
                        start = i;
                }
                else if (start >= 0)
                {
                    end = i;
                    break;
                }
            }

            // start < end <= length always holds once start is set, so this only fails when no
            // unit character was found, as for "500", which gives an empty string.
            if (0 <= start && start < end && end <= charAry.Length)
            {
                // When a number comes before the unit, the rest of the text is retried as a whole.
                // That way "5 m2" becomes "m2" through the exact lists instead of being cut at the
                // exponent into " m". The retried text starts with a non-digit, so it recurses no
                // further.
                if (start > 0)
                {
                    var tail = GetUnit(unit.Substring(start));
                    // A tail that is not an exponent form is dropped, and the run cut from this
                    // call is returned instead.
                    if (UnitsWithMultiplier1.Contains(tail.Trim())) return tail;
                }
                // Example "2x500g": the run is "x" because the digit 5 ends it.
                var number = unit.Substring(start, end - start);
                return number;
            }
            return String.Empty;
        }

        /// <summary>
        /// Returns the first run of digits and separators in the text as a number, or null when
        /// there is no run or it fails to parse.
        /// </summary>
        private static double? GetUnitNumber(string unit)
        {
            // Dots become commas before scanning. The run is parsed with the comma as the decimal
            // separator whatever the current culture, so "1.5" is read as 1.5.
            unit = unit.Replace('.', ',');
            var charAry = unit.ToCharArray();
            var start = -1;
            var end = charAry.Length;

            //find start
            int i;
            // The run begins at the first digit or comma and ends at the next other character. For
            // "m2" the run is "2", which is why Create resets the multiplier for exponent forms. A
            // superscript such as "²" is not a decimal digit, so "m²" gives null.
            for (i = 0; i < charAry.Length; ++i)
            {
                if (char.IsDigit(charAry[i]) || charAry[i] == ',')
                {
                    if (start < 0)
                        start = i;
                }
                else if (start >= 0)
                {
                    end = i;
                    break;
                }
            }
           
            double value;
            // A run with more than one separator fails to parse and gives null: "1,000.5" becomes
            // "1,000,5" and then "1.000.5".
            if (0 <= start && start < end && end <= charAry.Length
                && Double.TryParse(unit.Substring(start, end - start).Replace(',', '.'),
                    NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            return null;
        }

        /// <summary>
        /// Rejects zero, negative and NaN volumes, since NaN &gt; 0 is false.
        /// </summary>
        private static bool IsValid(double volume)
        {
            return volume > 0;
        }

        /// <summary>
        /// Together with the volume check, this decides whether Create returns an instance.
        /// </summary>
        private static bool IsValid(string unit)
        {
            return unit.ContainsNone(InvalidUnits, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns the Unit for an exact key. Otherwise it scores every key against the text with
        /// MyStringComparer.IsEqual and takes the key with the highest score. On a tie the earlier
        /// key seen wins, because only a strictly higher score replaces it. As a result, any text,
        /// even an unknown one, maps to some unit.
        /// </summary>
        private static Unit MapUnit(string unitName)
        {
            lock (_mappingLocker)
            {
                // Exact keys, such as the canonical forms GetUnit returns, skip the scoring loop
                // entirely.
                if (Mapping.ContainsKey(unitName)) return Mapping[unitName];
                var stringComparer = new MyStringComparer();
                string unit = null;
                float length = 0;
                foreach (string mapping in Mapping.Keys)
                {
                    // The first key seeds the best match, so later keys only have to beat its
                    // score.
                    if (unit == null)
                    {
                        unit = mapping;
                        length = stringComparer.IsEqual(mapping, unitName);
                    }
                    else
                    {
                        var currentLength = stringComparer.IsEqual(mapping, unitName);
                        if (currentLength > length)
                        {
                            unit = mapping;
                            length = currentLength;
                        }
                    }
                }
                // Mapping is filled by the static constructor and never emptied, so unit is set by
                // the time this line runs.
                return Mapping[unit];
            }
        }

        /// <summary>
        /// Short display text for the unit, used by GetCompleteString. Unit values not listed
        /// return null, which makes GetCompleteString fall back to the enum name.
        /// </summary>
        public string GetEinheitAbkürzung()
        {
            switch (Unit)
            {
                case Unit.Milliliter:
                    return "ml";
                case Unit.ZentiLiter:
                    return "cl";
                case Unit.DeziLiter:
                    return "dl";
                case Unit.Liter:
                    return "l";
                case Unit.MilliGramm:
                    return "mg";
                case Unit.Gramm:
                    return "g";
                case Unit.KiloGramm:
                    return "kg";
                case Unit.MilliMeter:
                    return "mm";
                case Unit.ZentiMeter:
                    return "cm";
                case Unit.Dezimeter:
                    return "dm";
                case Unit.Meter:
                    return "m";
                case Unit.KiloMeter:
                    return "km";
                case Unit.QuadratMilliMeter:
                    return "mm2";
                case Unit.QuadratZentiMeter:
                    return "cm2";
                case Unit.QuadratDeziMeter:
                    return "dm2";
                case Unit.QuadratMeter:
                    return "m2";
                case Unit.KubikMilliMeter:
                    return "mm3";
                case Unit.KubikZentiMeter:
                    return "cm3";
                case Unit.KubikDeziMeter:
                    return "dm3";
                case Unit.KubikMeter:
                    return "m3";
                case Unit.Stück:
                    return "Stk.";
                case Unit.Yard:
                    return "yrd";
                case Unit.Oz:
                    return "oz";
                case Unit.Lbs:
                    return "lbs";
                case Unit.Floz:
                    return "floz";
                case Unit.Gal:
                    return "gal";
                case Unit.Zoll:
                    return "in";
                case Unit.Pfund:
                    return "lb";
                case Unit.Tonne:
                    return "t";

                default:
                    return null;
            }
        }

        /// <summary>
        /// Registers spellings for each unit: German and English names, misspellings, abbreviations
        /// with and without a trailing dot, and the exponent forms. Indexer assignment overwrites
        /// instead of throwing, so a key listed twice, as some cubic spellings are, simply keeps
        /// its last value.
        /// </summary>
        private static void InitMapping()
        {
            Mapping["milliliter"] = Unit.Milliliter;
            Mapping["mililiter"] = Unit.Milliliter;
            Mapping["ml"] = Unit.Milliliter;
            Mapping["mli"] = Unit.Milliliter;

            Mapping["zentiliter"] = Unit.ZentiLiter;
            Mapping["zentilitre"] = Unit.ZentiLiter;
            Mapping["centiliter"] = Unit.ZentiLiter;
            Mapping["centilitre"] = Unit.ZentiLiter;
            Mapping["cl"] = Unit.ZentiLiter;
            // The trailing dot matters: "zl" maps to centilitre, while "zl." further down maps to
            // inch.
            Mapping["zl"] = Unit.ZentiLiter;

            Mapping["deziliter"] = Unit.DeziLiter;
            Mapping["dezilitre"] = Unit.DeziLiter;
            Mapping["deciliter"] = Unit.DeziLiter;
            Mapping["decilitre"] = Unit.DeziLiter;
            Mapping["dl"] = Unit.DeziLiter;

            Mapping["liter"] = Unit.Liter;
            Mapping["litre"] = Unit.Liter;
            Mapping["l"] = Unit.Liter;
            Mapping["li"] = Unit.Liter;

            Mapping["milligramm"] = Unit.MilliGramm;
            Mapping["miligramm"] = Unit.MilliGramm;
            Mapping["milligram"] = Unit.MilliGramm;
            Mapping["miligram"] = Unit.MilliGramm;
            Mapping["mg"] = Unit.MilliGramm;
            Mapping["mgr"] = Unit.MilliGramm;
            Mapping["mgrm"] = Unit.MilliGramm;
            Mapping["mgra"] = Unit.MilliGramm;

            Mapping["gramm"] = Unit.Gramm;
            Mapping["gram"] = Unit.Gramm;
            Mapping["g"] = Unit.Gramm;
            Mapping["gr"] = Unit.Gramm;
            Mapping["grm"] = Unit.Gramm;
            Mapping["gra"] = Unit.Gramm;

            Mapping["kilogramm"] = Unit.KiloGramm;
            Mapping["kilogram"] = Unit.KiloGramm;
            Mapping["kg"] = Unit.KiloGramm;
            Mapping["kgramm"] = Unit.KiloGramm;
            Mapping["kgram"] = Unit.KiloGramm;

            Mapping["millimeter"] = Unit.MilliMeter;
            Mapping["milimeter"] = Unit.MilliMeter;
            Mapping["millimetre"] = Unit.MilliMeter;
            Mapping["milimetre"] = Unit.MilliMeter;
            Mapping["mm"] = Unit.MilliMeter;

            Mapping["zentimeter"] = Unit.ZentiMeter;
            Mapping["zentimetre"] = Unit.ZentiMeter;
            Mapping["centimeter"] = Unit.ZentiMeter;
            Mapping["centimetre"] = Unit.ZentiMeter;
            Mapping["cm"] = Unit.ZentiMeter;

            Mapping["dezimeter"] = Unit.Dezimeter;
            Mapping["dezimetre"] = Unit.Dezimeter;
            Mapping["decimeter"] = Unit.Dezimeter;
            Mapping["decimetre"] = Unit.Dezimeter;
            Mapping["dm"] = Unit.Dezimeter;

            Mapping["meter"] = Unit.Meter;
            Mapping["metre"] = Unit.Meter;
            Mapping["m"] = Unit.Meter;


            Mapping["quadratmillimeter"] = Unit.QuadratMilliMeter;
            Mapping["quadratmilimeter"] = Unit.QuadratMilliMeter;
            Mapping["milimeterimquadrat"] = Unit.QuadratMilliMeter;
            Mapping["milimeterquadrat"] = Unit.QuadratMilliMeter;
            Mapping["qmm"] = Unit.QuadratMilliMeter;
            // Each canonical form GetUnit returns from the exponent lists has an exact key like
            // this one, so those units never go through fuzzy matching.
            Mapping["mm2"] = Unit.QuadratMilliMeter;
            Mapping["mmzwei"] = Unit.QuadratMilliMeter;
            Mapping["mm^2"] = Unit.QuadratMilliMeter;
            Mapping["mm²"] = Unit.QuadratMilliMeter;

            Mapping["quadratzentimeter"] = Unit.QuadratZentiMeter;
            Mapping["quadratcentimeter"] = Unit.QuadratZentiMeter;
            Mapping["zentimeterimquadrat"] = Unit.QuadratZentiMeter;
            Mapping["centimeterquadrat"] = Unit.QuadratZentiMeter;
            Mapping["qcm"] = Unit.QuadratZentiMeter;
            Mapping["cm2"] = Unit.QuadratZentiMeter;
            Mapping["cmzwei"] = Unit.QuadratZentiMeter;
            Mapping["cm^2"] = Unit.QuadratZentiMeter;
            Mapping["cm²"] = Unit.QuadratZentiMeter;

            Mapping["quadratdezimeter"] = Unit.QuadratDeziMeter;
            Mapping["quadratdecimeter"] = Unit.QuadratDeziMeter;
            Mapping["dezimeterimquadrat"] = Unit.QuadratDeziMeter;
            Mapping["decimeterquadrat"] = Unit.QuadratDeziMeter;
            Mapping["qdm"] = Unit.QuadratDeziMeter;
            Mapping["dm2"] = Unit.QuadratDeziMeter;
            Mapping["dmzwei"] = Unit.QuadratDeziMeter;
            Mapping["dm^2"] = Unit.QuadratDeziMeter;
            Mapping["dm²"] = Unit.QuadratDeziMeter;

            Mapping["quadratmeter"] = Unit.QuadratMeter;
            Mapping["meterimquadrat"] = Unit.QuadratMeter;
            Mapping["meterquadrat"] = Unit.QuadratMeter;
            Mapping["geviertmeter"] = Unit.QuadratMeter;
            Mapping["geviermeter"] = Unit.QuadratMeter;
            Mapping["squaremeter"] = Unit.QuadratMeter;
            Mapping["squaremetre"] = Unit.QuadratMeter;
            Mapping["qm"] = Unit.QuadratMeter;
            Mapping["m2"] = Unit.QuadratMeter;
            Mapping["mzwei"] = Unit.QuadratMeter;
            Mapping["m^2"] = Unit.QuadratMeter;
            Mapping["m²"] = Unit.QuadratMeter;

            Mapping["kubikmillimeter"] = Unit.KubikMilliMeter;
            Mapping["kubikmilimeter"] = Unit.KubikMilliMeter;
            Mapping["kubikmillimetre"] = Unit.KubikMilliMeter;
            Mapping["kubikmilimetre"] = Unit.KubikMilliMeter;
            Mapping["cubikmillimeter"] = Unit.KubikMilliMeter;
            Mapping["cubikmilimeter"] = Unit.KubikMilliMeter;
            Mapping["cubikmillimetre"] = Unit.KubikMilliMeter;
            Mapping["cubikmilimetre"] = Unit.KubikMilliMeter;
            Mapping["kubicmillimeter"] = Unit.KubikMilliMeter;
            Mapping["kubicmilimeter"] = Unit.KubikMilliMeter;
            Mapping["kubicmilimetre"] = Unit.KubikMilliMeter;
            Mapping["kubicmillimetre"] = Unit.KubikMilliMeter;
            Mapping["cubicmillimeter"] = Unit.KubikMilliMeter;
            Mapping["cubicmilimeter"] = Unit.KubikMilliMeter;
            Mapping["cubikmillimetre"] = Unit.KubikMilliMeter;
            Mapping["cubikmilimetre"] = Unit.KubikMilliMeter;
            Mapping["cbmm"] = Unit.KubikMilliMeter;
            Mapping["kbnm"] = Unit.KubikMilliMeter;
            Mapping["mnhochdrei"] = Unit.KubikMilliMeter;
            Mapping["mndrei"] = Unit.KubikMilliMeter;
            Mapping["mm3"] = Unit.KubikMilliMeter;
            Mapping["mm^3"] = Unit.KubikMilliMeter;
            Mapping["mm³"] = Unit.KubikMilliMeter;

            Mapping["kubikzentimeter"] = Unit.KubikZentiMeter;
            Mapping["kubikcentimeter"] = Unit.KubikZentiMeter;
            Mapping["kubikzentimetre"] = Unit.KubikZentiMeter;
            Mapping["kubikcentimetre"] = Unit.KubikZentiMeter;
            Mapping["cubikzentimeter"] = Unit.KubikZentiMeter;
            Mapping["cubikcentimeter"] = Unit.KubikZentiMeter;
            Mapping["cubikzentimetre"] = Unit.KubikZentiMeter;
            Mapping["cubikcentimetre"] = Unit.KubikZentiMeter;
            Mapping["kubiczentimeter"] = Unit.KubikZentiMeter;
            Mapping["kubiccentimeter"] = Unit.KubikZentiMeter;
            Mapping["kubiccentimetre"] = Unit.KubikZentiMeter;
            Mapping["kubiczentimetre"] = Unit.KubikZentiMeter;
            Mapping["cubiczentimeter"] = Unit.KubikZentiMeter;
            Mapping["cubiccentimeter"] = Unit.KubikZentiMeter;
            Mapping["cubikzentimetre"] = Unit.KubikZentiMeter;
            Mapping["cubikcentimetre"] = Unit.KubikZentiMeter;
            Mapping["cbcm"] = Unit.KubikZentiMeter;
            Mapping["kbcm"] = Unit.KubikZentiMeter;
            Mapping["cmhochdrei"] = Unit.KubikZentiMeter;
            Mapping["cmdrei"] = Unit.KubikZentiMeter;
            Mapping["cm3"] = Unit.KubikZentiMeter;
            Mapping["cm^3"] = Unit.KubikZentiMeter;
            Mapping["cm³"] = Unit.KubikZentiMeter;

            Mapping["kubikdezimeter"] = Unit.KubikDeziMeter;
            Mapping["kubikdecimeter"] = Unit.KubikDeziMeter;
            Mapping["kubikdezimetre"] = Unit.KubikDeziMeter;
            Mapping["kubikdecimetre"] = Unit.KubikDeziMeter;
            Mapping["cubikdezimeter"] = Unit.KubikDeziMeter;
            Mapping["cubikdecimeter"] = Unit.KubikDeziMeter;
            Mapping["cubikdezimetre"] = Unit.KubikDeziMeter;
            Mapping["cubikdecimetre"] = Unit.KubikDeziMeter;
            Mapping["kubicdezimeter"] = Unit.KubikDeziMeter;
            Mapping["kubicdecimeter"] = Unit.KubikDeziMeter;
            Mapping["kubicdecimetre"] = Unit.KubikDeziMeter;
            Mapping["kubicdezimetre"] = Unit.KubikDeziMeter;
            Mapping["cubicdezimeter"] = Unit.KubikDeziMeter;
            Mapping["cubicdecimeter"] = Unit.KubikDeziMeter;
            Mapping["cubikdezimetre"] = Unit.KubikDeziMeter;
            Mapping["cubikdecimetre"] = Unit.KubikDeziMeter;
            Mapping["cbdm"] = Unit.KubikDeziMeter;
            Mapping["kbdm"] = Unit.KubikDeziMeter;
            Mapping["dmhochdrei"] = Unit.KubikDeziMeter;
            Mapping["dmdrei"] = Unit.KubikDeziMeter;
            Mapping["dm3"] = Unit.KubikDeziMeter;
            Mapping["dm^3"] = Unit.KubikDeziMeter;
            Mapping["dm³"] = Unit.KubikDeziMeter;

            Mapping["kubikmeter"] = Unit.KubikMeter;
            Mapping["kubikmetre"] = Unit.KubikMeter;
            Mapping["cubikmeter"] = Unit.KubikMeter;
            Mapping["cubikmetre"] = Unit.KubikMeter;
            Mapping["kubicmeter"] = Unit.KubikMeter;
            Mapping["kubicmetre"] = Unit.KubikMeter;
            Mapping["cubicmeter"] = Unit.KubikMeter;
            Mapping["cubikmetre"] = Unit.KubikMeter;
            Mapping["cbm"] = Unit.KubikMeter;
            Mapping["kbm"] = Unit.KubikMeter;
            Mapping["mhochdrei"] = Unit.KubikMeter;
            Mapping["mdrei"] = Unit.KubikMeter;
            Mapping["m3"] = Unit.KubikMeter;
            Mapping["m^3"] = Unit.KubikMeter;
            Mapping["m³"] = Unit.KubikMeter;

            Mapping["stuck"] = Unit.Stück;
            Mapping["stück"] = Unit.Stück;
            Mapping["stueck"] = Unit.Stück;
            Mapping["st&uuml;ck"] = Unit.Stück;
            Mapping["stucke"] = Unit.Stück;
            Mapping["stücke"] = Unit.Stück;
            Mapping["stuecke"] = Unit.Stück;
            Mapping["st&uuml;cke"] = Unit.Stück;
            Mapping["Stck"] = Unit.Stück;
            Mapping["stck"] = Unit.Stück;
            Mapping["Stck."] = Unit.Stück;
            Mapping["stck."] = Unit.Stück;
            Mapping["st."] = Unit.Stück;
            Mapping["stk."] = Unit.Stück;
            Mapping["stk"] = Unit.Stück;
            Mapping["st"] = Unit.Stück;

            Mapping["yard"] = Unit.Yard;
            Mapping["yd"] = Unit.Yard;
            Mapping["yd."] = Unit.Yard;
            // Single letters such as "y", "l", "g", "m" and "t" are exact keys, so a bare letter
            // after a number, as in "5 t", maps directly once GetUnit has trimmed it.
            Mapping["y"] = Unit.Yard;
            Mapping["y."] = Unit.Yard;
            Mapping["yrd"] = Unit.Yard;
            Mapping["yrd."] = Unit.Yard;
            
            Mapping["oz"] = Unit.Oz;
            Mapping["oz."] = Unit.Oz;

            Mapping["floz"] = Unit.Floz;
            Mapping["floz."] = Unit.Floz;
            Mapping["flo"] = Unit.Floz;
            Mapping["flo."] = Unit.Floz;
            Mapping["flz"] = Unit.Floz;
            Mapping["flz."] = Unit.Floz;
            Mapping["fl"] = Unit.Floz;
            Mapping["fl."] = Unit.Floz;

            Mapping["gal"] = Unit.Gal;
            Mapping["gal."] = Unit.Gal;
            Mapping["gl"] = Unit.Gal;
            Mapping["gl."] = Unit.Gal;
            Mapping["ga"] = Unit.Gal;
            Mapping["ga."] = Unit.Gal;

            Mapping["in"] = Unit.Zoll;
            Mapping["in."] = Unit.Zoll;
            Mapping["inch"] = Unit.Zoll;
            Mapping["inch."] = Unit.Zoll;
            Mapping["zoll"] = Unit.Zoll;
            Mapping["zl."] = Unit.Zoll;
            // This key is one double-quote character used as the inch sign, and the next key is
            // two apostrophes.
            Mapping[@""""] = Unit.Zoll;
            Mapping["''"] = Unit.Zoll;

            Mapping["lb"] = Unit.Pfund;
            Mapping["lb."] = Unit.Pfund;
            Mapping["pound"] = Unit.Pfund;
            Mapping["pound."] = Unit.Pfund;
            Mapping["pfund"] = Unit.Pfund;
            Mapping["pfund."] = Unit.Pfund;
            Mapping["lbs"] = Unit.Pfund;
            Mapping["lbs."] = Unit.Pfund;

            Mapping["t"] = Unit.Tonne;
            Mapping["t."] = Unit.Tonne;
            Mapping["to"] = Unit.Tonne;
            Mapping["to."] = Unit.Tonne;
            Mapping["tonne"] = Unit.Tonne;
            Mapping["ton."] = Unit.Tonne;
        }
    }
}
