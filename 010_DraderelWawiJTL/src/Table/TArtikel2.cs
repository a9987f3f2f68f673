/*
 * Reads and writes article rows of an older Wawi schema, where names, texts and the barcode are
 * stored in tArtikel itself. Fill copies a row into an Artikel or VakoArtikel. This covers the
 * article number, texts, barcode, stock, tax from the tax class and the manufacturer.
 * CreateArtikel and the variant loaders build their objects through Fill. The static helpers
 * reload the row by artikel.WawiId for updates, EAN, tax, special price and mapping lookups.
 * Variants are the active rows whose kVaterArtikel points to the parent's Id.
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

namespace Draderel.Wawi.JTL.Table
{
    /// <summary>
    /// Article row of an old-schema Wawi (before JtlConnector.MinVersion): names and texts are in the row itself.
    /// </summary>
    [Serializable]
    public sealed class TArtikel2 : WawiTable
    {
        public enum Columns
        {
            ID,
            ArtNr,
            Name,
            Beschreibung,
            KurzBeschreibung,
            Barcode,
            VKNetto,
            Lagerbestand,
            Aktiv,
            Steuerklasse,
            VaterArtikel,
            Hersteller,
        }

        public TArtikel2() : base(typeof(Columns))
        {
        }

        public override string TableName => "tArtikel";

        public string ArtNr { get => (string)this[(int)Columns.ArtNr]; set => this[(int)Columns.ArtNr] = value; }
        public string Name { get => (string)this[(int)Columns.Name]; set => this[(int)Columns.Name] = value; }
        public string Beschreibung { get => (string)this[(int)Columns.Beschreibung]; set => this[(int)Columns.Beschreibung] = value; }
        public string KurzBeschreibung { get => (string)this[(int)Columns.KurzBeschreibung]; set => this[(int)Columns.KurzBeschreibung] = value; }
        public string Barcode { get => (string)this[(int)Columns.Barcode]; set => this[(int)Columns.Barcode] = value; }
        public decimal VKNetto { get => GetValue<decimal>((int)Columns.VKNetto); set => this[(int)Columns.VKNetto] = value; }
        public decimal Lagerbestand { get => GetValue<decimal>((int)Columns.Lagerbestand); set => this[(int)Columns.Lagerbestand] = value; }
        /// <summary>
        /// cAktiv holds a text flag that DecodeStringBool and EncodeStringBool convert; the queries
        /// in this class match the value "Y" directly.
        /// </summary>
        public bool Aktiv { get => DecodeStringBool((int)Columns.Aktiv); set => EncodeStringBool((int)Columns.Aktiv, value); }
        public long Steuerklasse { get => GetValue<long>((int)Columns.Steuerklasse); set => this[(int)Columns.Steuerklasse] = value; }
        /// <summary>
        /// kVaterArtikel links a variant row to its parent; Kinder selects by this column.
        /// </summary>
        public long VaterArtikel { get => GetValue<long>((int)Columns.VaterArtikel); set => this[(int)Columns.VaterArtikel] = value; }
        public long Hersteller { get => GetValue<long>((int)Columns.Hersteller); set => this[(int)Columns.Hersteller] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kArtikel");
            RegisterColumn((int)Columns.ArtNr, "cArtNr");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Beschreibung, "cBeschreibung");
            RegisterColumn((int)Columns.KurzBeschreibung, "cKurzBeschreibung");
            RegisterColumn((int)Columns.Barcode, "cBarcode");
            RegisterColumn((int)Columns.VKNetto, "fVKNetto");
            RegisterColumn((int)Columns.Lagerbestand, "fLagerbestand");
            RegisterColumn((int)Columns.Aktiv, "cAktiv");
            RegisterColumn((int)Columns.Steuerklasse, "kSteuerklasse");
            RegisterColumn((int)Columns.VaterArtikel, "kVaterArtikel");
            RegisterColumn((int)Columns.Hersteller, "kHersteller");
        }

        /// <summary>
        /// Creates a new Artikel and fills it only from this row and from the lookups Fill
        /// performs.
        /// </summary>
        public Artikel CreateArtikel(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, List<Sprache> supportedLanguages, List<Features> supportedFeatures)
        {
            var artikel = new Artikel();
            Fill(wawi, artikel);
            return artikel;
        }

        /// <summary>
        /// Static form that passes every argument on to the instance method of the given row.
        /// </summary>
        public static Artikel CreateArtikel(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, TArtikel2 tArtikel, List<Sprache> supportedLanguages, List<Features> supportedFeatures)
        {
            return tArtikel.CreateArtikel(wawi, unicorn, shop, supportedLanguages, supportedFeatures);
        }

        /// <summary>
        /// Fill is shared by plain articles and by variants, so every field set here ends up in
        /// both. The manufacturer is assigned only when its row is found, which leaves any value
        /// already on the object unchanged otherwise.
        /// </summary>
        private void Fill(DatabaseConnector wawi, Artikel artikel)
        {
            artikel.WawiId = Id;
            artikel.ArtikelNummer = ArtNr;
            artikel.Name = Name;
            artikel.Beschreibung = Beschreibung;
            artikel.KurzBeschreibung = KurzBeschreibung;
            artikel.Ean = Barcode;
            artikel.LagerbestandWawi = Lagerbestand;
            // Tax is taken from the row's tax class through the helper below.
            artikel.MwSt = Steuer(wawi, Steuerklasse);
            Hersteller hersteller = wawi.Select<THersteller>().Where(THersteller.Columns.ID, Hersteller).ExecuteFirst()?.Convert();
            if (hersteller != null)
                artikel.Hersteller = hersteller;
        }

        private static Steuer Steuer(DatabaseConnector wawi, long steuerklasse)
        {
            // The rate returned by TSteuersatz.GetSteuersatz, called with the arguments 1, the tax
            // class and 19m, is wrapped into a Steuer object by Steuer.GetSteuer.
            return Draderel.Common.Interface.Steuer.GetSteuer(NewTable.TSteuersatz.GetSteuersatz(wawi, 1, steuerklasse, 19m));
        }

        private List<TArtikel2> Kinder(DatabaseConnector wawi)
        {
            // Children are the rows whose kVaterArtikel equals this row's Id and whose cAktiv is
            // "Y", so inactive variants are never loaded.
            return wawi.Select<TArtikel2>().Where(Columns.VaterArtikel, Id).Where(Columns.Aktiv, "Y").Execute();
        }

        private static VakoArtikel CreateVako(DatabaseConnector wawi, Artikel parent, TArtikel2 kind, ShopSettings shopSettings)
        {
            // If shopSettings is null, InheritAttributeToParent counts as false.
            var vako = new VakoArtikel(parent, shopSettings?.InheritAttributeToParent ?? false);
            kind.Fill(wawi, vako);
            return vako;
        }

        /// <summary>
        /// Adds the article's active children as variants, each once (known articles are reused).
        /// </summary>
        public static void AddVakos(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, List<Sprache> supportedLanguages,
            Dictionary<long, Artikel> knownArtikel, Artikel artikel, List<Features> supportedFeatures, ShopSettings shopSettings)
        {
            // Reloads the parent row by the Artikel's WawiId; when it is missing, nothing is
            // added.
            TArtikel2 parent = wawi.Select<TArtikel2>().Where(Columns.ID, artikel.WawiId).ExecuteFirst();
            if (parent == null)
                return;
            foreach (TArtikel2 kind in parent.Kinder(wawi))
            {
                // Children already present in artikel.VakoArtikel are skipped, so repeated calls
                // do not create duplicate variants.
                if (artikel.VakoArtikel.Any(v => v.WawiId == kind.Id))
                    continue;
                VakoArtikel vako = CreateVako(wawi, artikel, kind, shopSettings);
                artikel.VakoArtikel.Add(vako);
                // The new variant is stored under the child's id, replacing any earlier entry for
                // that id.
                if (knownArtikel != null)
                    knownArtikel[kind.Id] = vako;
            }
        }

        /// <summary>
        /// Unlike AddVakos, this neither adds to artikel.VakoArtikel nor checks for existing
        /// variants. Each active child is built fresh and passed to onVako in query order.
        /// </summary>
        public static void LoadVakos(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, Artikel artikel, Action<VakoArtikel> onVako,
            List<Features> supportedFeatures, ShopSettings shopSettings)
        {
            TArtikel2 parent = wawi.Select<TArtikel2>().Where(Columns.ID, artikel.WawiId).ExecuteFirst();
            if (parent == null)
                return;
            foreach (TArtikel2 kind in parent.Kinder(wawi))
                onVako(CreateVako(wawi, artikel, kind, shopSettings));
        }

        /// <summary>
        /// Writes name, texts and barcode of the article back to its row (only values with content).
        /// </summary>
        public static void Update(DatabaseConnector wawi, UShop shop, Artikel artikel)
        {
            // Reloads the row; an article whose WawiId matches no row is left without any write.
            TArtikel2 row = wawi.Select<TArtikel2>().Where(Columns.ID, artikel.WawiId).ExecuteFirst();
            if (row == null)
                return;
            // Each field is written only when the incoming value has content, so an empty name or
            // text never blanks the stored one.
            if (TextUtils.HasContent(artikel.Name)) row.Name = artikel.Name;
            if (TextUtils.HasContent(artikel.Beschreibung)) row.Beschreibung = artikel.Beschreibung;
            if (TextUtils.HasContent(artikel.KurzBeschreibung)) row.KurzBeschreibung = artikel.KurzBeschreibung;
            if (TextUtils.HasContent(artikel.Ean)) row.Barcode = artikel.Ean;
            // The row is written even when none of the four fields changed.
            wawi.Update(row).Execute();
        }

        public static Option<string> GetEan(DatabaseConnector wawi, Artikel artikel, ShopSettings settings)
        {
            // The Option is empty when no row exists; otherwise it maps to the row's Barcode,
            // which itself may be null.
            return Option<TArtikel2>.Create(wawi.Select<TArtikel2>().Where(Columns.ID, artikel.WawiId).ExecuteFirst()).Map(x => x.Barcode);
        }

        public static Steuer GetSteuer(DatabaseConnector wawi, UShop shop, Land lieferNachLand, Artikel artikel)
        {
            TArtikel2 row = wawi.Select<TArtikel2>().Where(Columns.ID, artikel.WawiId).ExecuteFirst();
            // Without a row, tax class 1 is used.
            return Steuer(wawi, row?.Steuerklasse ?? 1);
        }

        /// <summary>
        /// Net special price while the offer runs (active, started, not ended); 0 otherwise.
        /// </summary>
        public static decimal GetNettoSonderpreis(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            // Whether the offer runs is decided by TSonderpreis.Laeuft; a missing offer or one
            // that does not run yields 0.
            TSonderpreis sonderpreis = TSonderpreis.Get(wawi, artikel.WawiId);
            return sonderpreis != null && sonderpreis.Laeuft ? sonderpreis.NettoPreis : 0;
        }

        /// <summary>
        /// The last moment of the special price's end day while it runs; null otherwise.
        /// </summary>
        public static DateTime? GetSonderpreisDatum(DatabaseConnector wawi, Artikel artikel)
        {
            TSonderpreis sonderpreis = TSonderpreis.Get(wawi, artikel.WawiId);
            if (sonderpreis == null || !sonderpreis.Laeuft || sonderpreis.Ende == null)
                return null;
            // Moves to one second before the next midnight: an offer ending on day D at any time
            // of day returns D at 23:59:59, which covers the whole last day.
            return sonderpreis.Ende.Value.Date.AddDays(1).AddSeconds(-1);
        }

        /// <summary>
        /// The variants take the categories of their parent.
        /// </summary>
        public static void InheritCategories(Artikel artikel)
        {
            // Returns without doing anything when either list is null.
            if (artikel.VakoArtikel == null || artikel.Kategorien == null)
                return;
            foreach (VakoArtikel child in artikel.VakoArtikel)
            {
                // A child with a null list gets an empty one before the parent's categories are
                // merged in.
                if (child.Kategorien == null)
                    child.Kategorien = new List<Kategorie>();
                // Adds only the parent categories whose WawiId the child lacks. For example, a
                // parent with categories 3 and 5 and a child with 5 leaves the child with 5 and 3.
                foreach (Kategorie kategorie in artikel.Kategorien.Where(k => child.Kategorien.All(c => c.WawiId != k.WawiId)))
                    child.Kategorien.Add(kategorie);
            }
        }

        /// <summary>
        /// Finds the Wawi article of a marketplace article without one: by barcode, article number, the marketplace id as
        /// article number, then by exact name; takes over its id and name.
        /// </summary>
        public static void LoadMapping(DatabaseConnector wawi, Artikel artikel)
        {
            // Articles that already carry a Wawi id keep it and are not looked up again.
            if (artikel.WawiId > 0)
                return;
            // Each lookup runs only if the previous ones found nothing and its own value has
            // content. The order is barcode, then article number, then the marketplace id taken as
            // article number, then exact name. The first match wins.
            TArtikel2 row = null;
            if (TextUtils.HasContent(artikel.Ean))
                row = wawi.Select<TArtikel2>().Where(Columns.Barcode, artikel.Ean).ExecuteFirst();
            if (row == null && TextUtils.HasContent(artikel.ArtikelNummer))
                row = wawi.Select<TArtikel2>().Where(Columns.ArtNr, artikel.ArtikelNummer).ExecuteFirst();
            if (row == null && TextUtils.HasContent(artikel.ShopId))
                row = wawi.Select<TArtikel2>().Where(Columns.ArtNr, artikel.ShopId).ExecuteFirst();
            if (row == null && TextUtils.HasContent(artikel.Name))
                row = wawi.Select<TArtikel2>().Where(Columns.Name, artikel.Name).ExecuteFirst();
            if (row == null)
                return;
            // Only the id and, when it has content, the Wawi name are taken over; the other fields
            // of the marketplace article stay as they were.
            artikel.WawiId = row.Id;
            if (TextUtils.HasContent(row.Name))
                artikel.Name = row.Name;
        }
    }
}
