/*
 * Converts quantities between units of one measurement family (volume, mass, length, area, cubic
 * volume) through a shared table of factors, and declares the Unit enum with its alias spellings.
 * Convert looks up both units in BaseUnits, requires them to share a base unit, and scales through
 * that base unit. Units missing from the table, such as Tonne, Yard or Pfund, cannot be converted
 * and yield 0 after a logged warning.
 */
using System;
using System.Linq;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Common.Enums
{
    public class UnitUtils
    {
        /// <summary>
        /// Every exception inside the try is caught, so callers get 0 instead of an exception
        /// whenever a conversion fails.
        /// </summary>
        public static double Convert(Unit _from, Unit _to, double _value)
        {
            // This runs before any table lookup, so equal units return the value unchanged, even
            // for units not in the table. That includes alias pairs such as Gram and Gramm.
            if (_from == _to)
                return _value;

            // Values strictly between -1e-15 and 1e-15 are returned unchanged without a lookup, so
            // 0 of an unsupported unit gives 0 with no warning.
            if (_value > -1e-15 && _value < 1e-15)
                return _value;

            var returnvalue = 0d;
            try
            {
                // Both units need a row in BaseUnits; otherwise the NotSupportedException is
                // caught below and the result stays 0.
                if (BaseUnits.All(baseUnit => baseUnit.Unit != _from))
                    throw new NotSupportedException($"Die Einheit {_from} hat keine implementierte Umrechnungsfunktion.");
                if (BaseUnits.All(baseUnit => baseUnit.Unit != _to))
                    throw new NotSupportedException($"Die Einheit {_to} hat keine implementierte Umrechnungsfunktion.");

                var from = BaseUnits.First(baseUnit => baseUnit.Unit == _from);
                var to = BaseUnits.First(baseUnit => baseUnit.Unit == _to);
                // Units from different families, such as Liter and Meter, have different base
                // units and end in the same caught exception.
                if (from.BaseUnit != to.BaseUnit)
                    throw new NotSupportedException($"Die Einheiten {_from} und {_to} haben nicht die gleichen Basiseinheiten.");

                // Faktor counts base units per one unit, so the value is scaled up to the base
                // unit and then divided down. For example, 2.5 Liter to Milliliter is 2.5 * 1000 /
                // 1 = 2500, and 500 Gramm to KiloGramm is 500 * 1000 / 1000000 = 0.5.
                returnvalue = _value * from.Faktor / to.Faktor;
            }
            catch (Exception e)
            {
                // The exception is only logged, so the 0 set above is returned.
                Log.Warning(e);
            }
            return returnvalue;
        }

        // Liste Umrechnungsfaktoren => _value * from.Faktor / to.Faktor
        public static System.Collections.Generic.List<UnitHelper> BaseUnits = new System.Collections.Generic.List<UnitHelper>
        {
            // Milliliter
            new UnitHelper{Unit = Unit.Milliliter, BaseUnit = Unit.Milliliter, Faktor = 1, FinalUnit = Unit.Liter},
            new UnitHelper{Unit = Unit.ZentiLiter, BaseUnit = Unit.Milliliter, Faktor = 10, FinalUnit = Unit.Liter},
            new UnitHelper{Unit = Unit.DeziLiter, BaseUnit = Unit.Milliliter, Faktor = 100, FinalUnit = Unit.Liter},
            new UnitHelper{Unit = Unit.Liter, BaseUnit = Unit.Milliliter, Faktor = 1000, FinalUnit = Unit.Liter},
            // Gramm
            new UnitHelper{Unit = Unit.MilliGramm, BaseUnit = Unit.MilliGramm, Faktor = 1, FinalUnit = Unit.KiloGramm},
            new UnitHelper{Unit = Unit.Gramm, BaseUnit = Unit.MilliGramm, Faktor = 1000, FinalUnit = Unit.KiloGramm},
            new UnitHelper{Unit = Unit.KiloGramm, BaseUnit = Unit.MilliGramm, Faktor = 1000*1000, FinalUnit = Unit.KiloGramm},
            // Meter
            new UnitHelper{Unit = Unit.MilliMeter, BaseUnit = Unit.MilliMeter, Faktor = 1, FinalUnit = Unit.Meter},
            new UnitHelper{Unit = Unit.ZentiMeter, BaseUnit = Unit.MilliMeter, Faktor = 10, FinalUnit = Unit.Meter},
            new UnitHelper{Unit = Unit.Dezimeter, BaseUnit = Unit.MilliMeter, Faktor = 100, FinalUnit = Unit.Meter},
            new UnitHelper{Unit = Unit.Meter, BaseUnit = Unit.MilliMeter, Faktor = 1000, FinalUnit = Unit.Meter},
            new UnitHelper{Unit = Unit.KiloMeter, BaseUnit = Unit.MilliMeter, Faktor = 1000*1000, FinalUnit = Unit.Meter},
            // Quadratmeter
            new UnitHelper{Unit = Unit.QuadratMilliMeter, BaseUnit = Unit.QuadratMilliMeter, Faktor = 1, FinalUnit = Unit.QuadratMeter},
            new UnitHelper{Unit = Unit.QuadratZentiMeter, BaseUnit = Unit.QuadratMilliMeter, Faktor = 100, FinalUnit = Unit.QuadratMeter},
            new UnitHelper{Unit = Unit.QuadratDeziMeter, BaseUnit = Unit.QuadratMilliMeter, Faktor = 10000, FinalUnit = Unit.QuadratMeter},
            new UnitHelper{Unit = Unit.QuadratMeter, BaseUnit = Unit.QuadratMilliMeter, Faktor = 1000*1000, FinalUnit = Unit.QuadratMeter},
            // Kubikmeter
            new UnitHelper{Unit = Unit.KubikMilliMeter, BaseUnit = Unit.KubikMilliMeter, Faktor = 1, FinalUnit = Unit.KubikMeter},
            new UnitHelper{Unit = Unit.KubikZentiMeter, BaseUnit = Unit.KubikMilliMeter, Faktor = 1000, FinalUnit = Unit.KubikMeter},
            new UnitHelper{Unit = Unit.KubikDeziMeter, BaseUnit = Unit.KubikMilliMeter, Faktor = 1000*1000, FinalUnit = Unit.KubikMeter},
            new UnitHelper{Unit = Unit.KubikMeter, BaseUnit = Unit.KubikMilliMeter, Faktor = 1000*1000*1000, FinalUnit = Unit.KubikMeter},
        };

    }

    /// <summary>
    /// One row of BaseUnits: Faktor is how many BaseUnit one Unit equals, and FinalUnit names the
    /// largest unit of the same family.
    /// </summary>
    public class UnitHelper
    {
        public Unit Unit;
        public Unit BaseUnit;
        public float Faktor;
        public Unit FinalUnit;
    }
}

namespace Draderel.Common.Enums
{
	/// <summary>
	/// Units of base prices and measures. The other spellings callers use are aliases listed after
	/// the main members.
	/// </summary>
	public enum Unit
	{
		/// <summary>
		/// Main members get consecutive values starting at 0 with Stück. The aliases below reuse
		/// those values, so an alias and its main member compare equal everywhere, including the
		/// BaseUnits lookups.
		/// </summary>
		Stück, Milliliter, ZentiLiter, DeziLiter, Liter, MilliGramm, Gramm, KiloGramm, Tonne, MilliMeter, ZentiMeter, Dezimeter,
		Meter, KiloMeter, QuadratMilliMeter, QuadratZentiMeter, QuadratDeziMeter, QuadratMeter, KubikMilliMeter, KubikZentiMeter,
		KubikDeziMeter, KubikMeter, Zoll, Yard, Pfund, Lbs, Oz, Floz, Gal, Cups,
		Stueck = Stück, Piece = Stück, Centiliter = ZentiLiter, Deziliter = DeziLiter, Deciliter = DeziLiter,
		Milligramm = MilliGramm, Milligram = MilliGramm, Gram = Gramm, Kilogramm = KiloGramm, Kilogram = KiloGramm,
		Millimeter = MilliMeter, Zentimeter = ZentiMeter, Centimeter = ZentiMeter, Kilometer = KiloMeter,
		QuadratMillimeter = QuadratMilliMeter, QuadratZentimeter = QuadratZentiMeter, QuadratDezimeter = QuadratDeziMeter,
		Square_Millimeter = QuadratMilliMeter, Square_Centimeter = QuadratZentiMeter, Square_Decimeter = QuadratDeziMeter, Square_Meter = QuadratMeter,
		Kubikmillimeter = KubikMilliMeter, Kubikzentimeter = KubikZentiMeter, Kubikdezimeter = KubikDeziMeter, Kubikmeter = KubikMeter,
		Cubic_Millimeter = KubikMilliMeter, Cubic_Centimeter = KubikZentiMeter, Cubic_Decimeter = KubikDeziMeter, Cubic_Meter = KubikMeter,
		Yards = Yard, Pounds = Pfund, Ounces = Oz, Gallon = Gal,
	}
}
