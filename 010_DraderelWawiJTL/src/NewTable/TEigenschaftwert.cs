/*
 * Maps rows of tEigenschaftWert, the values of a variation property with surcharge, article
 * number, stock, weight difference, sort and active flag. Convert reads the value's name for one
 * language from TEigenschaftWertSprache and combines it with this row's columns into an
 * Eigenschaftswert exchange object. ConvertWithImage returns exactly what Convert returns for the
 * same wawi connection and language.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Utils;

namespace Draderel.Wawi.JTL.NewTable
{
    /// <summary>
    /// Value of a variation property, with surcharge, own article number and stock.
    /// </summary>
    [Serializable]
    public sealed class TEigenschaftwert : WawiTable
    {
        public enum Columns
        {
            ID,
            Eigenschaft,
            Aufpreis,
            ArtNr,
            Lagerbestand,
            Gewicht,
            Sort,
            Aktiv,
        }

        public TEigenschaftwert() : base(typeof(Columns))
        {
        }

        public override string TableName => "tEigenschaftWert";

        public long Eigenschaft { get => GetValue<long>((int)Columns.Eigenschaft); set => this[(int)Columns.Eigenschaft] = value; }
        public decimal Aufpreis { get => GetValue<decimal>((int)Columns.Aufpreis); set => this[(int)Columns.Aufpreis] = value; }
        public string ArtNr { get => (string)this[(int)Columns.ArtNr]; set => this[(int)Columns.ArtNr] = value; }
        public decimal Lagerbestand { get => GetValue<decimal>((int)Columns.Lagerbestand); set => this[(int)Columns.Lagerbestand] = value; }
        /// <summary>
        /// Gewicht is read from fGewichtDiff, a difference column, not an absolute weight.
        /// </summary>
        public decimal Gewicht { get => GetValue<decimal>((int)Columns.Gewicht); set => this[(int)Columns.Gewicht] = value; }
        public int Sort { get => GetValue<int>((int)Columns.Sort); set => this[(int)Columns.Sort] = value; }
        /// <summary>
        /// cAktiv is a string column; DecodeStringBool and EncodeStringBool translate it to and
        /// from bool.
        /// </summary>
        public bool Aktiv { get => DecodeStringBool((int)Columns.Aktiv); set => EncodeStringBool((int)Columns.Aktiv, value); }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kEigenschaftWert");
            RegisterColumn((int)Columns.Eigenschaft, "kEigenschaft");
            RegisterColumn((int)Columns.Aufpreis, "fAufpreis");
            RegisterColumn((int)Columns.ArtNr, "cArtNr");
            RegisterColumn((int)Columns.Lagerbestand, "fLagerbestand");
            RegisterColumn((int)Columns.Gewicht, "fGewichtDiff");
            RegisterColumn((int)Columns.Sort, "nSort");
            RegisterColumn((int)Columns.Aktiv, "cAktiv");
        }

        /// <summary>
        /// The value with its name in the given language (standard language if none).
        /// </summary>
        public Eigenschaftswert Convert(DatabaseConnector wawi, Sprache sprache)
        {
            // The language id is chosen in order: the given language's WawiId when above zero,
            // then the standard language from TSpracheUsed, and finally 1. For example, a null
            // sprache with no standard language found gives 1.
            long spracheId = sprache?.WawiId > 0 ? sprache.WawiId : TSpracheUsed.GetStandard(wawi)?.WawiId ?? 1;
            // The name is looked up by this value's Id and the chosen language; ExecuteFirst
            // yields null when no row exists.
            TEigenschaftWertSprache name = wawi.Select<TEigenschaftWertSprache>().Where(TEigenschaftWertSprache.Columns.EigenschaftWert, Id)
                .Where(TEigenschaftWertSprache.Columns.Sprache, spracheId).ExecuteFirst();
            // When no name row exists, Wert stays null. Gewicht and Sort are not copied into the
            // result.
            return new Eigenschaftswert
            {
                WawiId = Id, Wert = name?.Name, Aufpreis = Aufpreis, ArtNr = ArtNr, Lagerbestand = Lagerbestand, Aktiv = Aktiv
            };
        }

        /// <summary>
        /// As Convert; the value's picture is linked in tEigenschaftWertPict and read by the image upload.
        /// </summary>
        public Eigenschaftswert ConvertWithImage(DatabaseConnector unicorn, DatabaseConnector wawi, Draderel.Common.Database.Unicorn.UShop shop,
            EigenschaftBase eigenschaft, Sprache sprache = null)
        {
            // The result is identical to Convert(wawi, sprache).
            return Convert(wawi, sprache);
        }
    }
}
