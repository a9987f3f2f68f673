/*
 * Maps the vStandardArtikel view and turns a row into the shared Artikel model. The text flag
 * columns are read through DecodeStringBool. UseLagerbestand fetches only the two stock flags for
 * one article and combines them. ToArtikel copies the mapped columns into a new Artikel and can
 * link a parent by id.
 */
using System;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Interface;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public class VStandardArtikel : WawiTable
    {
        public VStandardArtikel() : base(typeof(Columns))
        {
        }

        public override string TableName => "vStandardArtikel";

        public long Artikel { get => GetValue<long>((int)Columns.Artikel); set => this[(int)Columns.Artikel] = value;}
        public string ArtNr { get => (string)this[(int)Columns.ArtNr]; set => this[(int)Columns.ArtNr] = value;}
        public string Name { get => (string)this[(int)Columns.Name]; set => this[(int)Columns.Name] = value;}
        public bool Aktiv { get => DecodeStringBool((int)Columns.Aktiv); set => this[(int)Columns.Aktiv] = value;}
        public string Barcode { get => (string)this[(int)Columns.Barcode]; set => this[(int)Columns.Barcode] = value;}
        public decimal EKNetto { get => GetValue<decimal>((int)Columns.EKNetto); set => this[(int)Columns.EKNetto] = value;}
        public string Hersteller { get => (string)this[(int)Columns.Hersteller]; set => this[(int)Columns.Hersteller] = value;}
        public DateTime? Erscheinungsdatum { get => (DateTime?)this[(int)Columns.Erscheinungsdatum]; set => this[(int)Columns.Erscheinungsdatum] = value;}
        /// <summary>
        /// Read as int; ToArtikel widens it into the long WawiId of the parent.
        /// </summary>
        public int VaterArtikel { get => GetValue<int>((int)Columns.VaterArtikel); set => this[(int)Columns.VaterArtikel] = value;}
        public bool LagerAktiv { get => DecodeStringBool((int)Columns.LagerAktiv); set => EncodeStringBool((int)Columns.LagerAktiv, value);}
        public bool LagerKleinerNull { get => DecodeStringBool((int)Columns.LagerKleinerNull); set => EncodeStringBool((int)Columns.LagerKleinerNull, value);}
        public string HAN { get => (string)this[(int)Columns.HAN]; set => this[(int)Columns.HAN] = value;}

        protected override void RegisterColumns()
        {
            RegisterColumn(Columns.Artikel, "kArtikel");
            RegisterColumn(Columns.ArtNr, "cArtNr");
            RegisterColumn(Columns.Name, "cName");
            RegisterColumn(Columns.Aktiv, "cAktiv");
            RegisterColumn(Columns.Barcode, "cBarcode");
            RegisterColumn(Columns.EKNetto, "fEKNetto");
            RegisterColumn(Columns.Hersteller, "cHersteller");
            RegisterColumn(Columns.Erscheinungsdatum, "dErscheinungsdatum");
            RegisterColumn(Columns.VaterArtikel, "kVaterArtikel");
            RegisterColumn(Columns.LagerAktiv, "cLagerAktiv");
            RegisterColumn(Columns.LagerKleinerNull, "cLagerKleinerNull");
            RegisterColumn(Columns.HAN, "cHAN");
        }

        public enum Columns
        {
            Artikel,
            ArtNr,
            Name,
            Aktiv,
            Barcode,
            EKNetto,
            Hersteller,
            Erscheinungsdatum,
            VaterArtikel,
            LagerAktiv,
            LagerKleinerNull,
            HAN
        }

        public static bool UseLagerbestand(DatabaseConnector wawi, Artikel artikel)
        {
            // Only the two flag columns are fetched, filtered by the article's WawiId.
            var entry = wawi.Select<VStandardArtikel>().ExplicitColumns(Columns.LagerAktiv, Columns.LagerKleinerNull)
                .Where(Columns.Artikel, artikel.WawiId).ExecuteFirst();
            // True only when a row exists, LagerAktiv is true and LagerKleinerNull is false; e.g.
            // both flags true yields false, and no row yields false.
            return entry != null && entry.LagerAktiv && !entry.LagerKleinerNull;
        }

        /// <summary>
        /// With addParent false, Parent stays unset even when VaterArtikel is positive.
        /// </summary>
        public Artikel ToArtikel(bool addParent = true)
        {
            // UserAktiv is set to true whatever the Aktiv column holds, and a null manufacturer
            // becomes a Hersteller named "unknown".
            var result = new Artikel
            {
                WawiId = Artikel,
                ArtikelNummer = ArtNr,
                Name = Name,
                UserAktiv = true,
                Ean = Barcode,
                EkNetto = EKNetto,
                Hersteller = new Hersteller(Hersteller ?? "unknown"),
                ErscheinungsDatum = Erscheinungsdatum
            };
            // Only a positive parent id gets a parent object.
            if (addParent && VaterArtikel > 0)
                result.Parent = new Artikel {WawiId = VaterArtikel};
            // The parent object carries only its WawiId; its other fields keep their defaults.
            return result;
        }
    }
}
