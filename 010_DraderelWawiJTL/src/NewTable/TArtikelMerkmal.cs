/*
 * Maps tArtikelMerkmal, which links an article to a feature and one of that feature's values. Its
 * method adds these features to an Artikel as ArtikelAttribut entries, with names and values read
 * in a single language.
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
    /// Feature value of an article.
    /// </summary>
    [Serializable]
    public sealed class TArtikelMerkmal : WawiTable
    {
        public enum Columns
        {
            Artikel,
            Merkmal,
            MerkmalWert,
        }

        public TArtikelMerkmal() : base(typeof(Columns))
        {
        }

        public override string TableName => "tArtikelMerkmal";

        /// <summary>
        /// No ID column is registered, and HasId reports this to the base class.
        /// </summary>
        public override bool HasId => false;

        public long Artikel { get => GetValue<long>((int)Columns.Artikel); set => this[(int)Columns.Artikel] = value; }
        public long Merkmal { get => GetValue<long>((int)Columns.Merkmal); set => this[(int)Columns.Merkmal] = value; }
        public long MerkmalWert { get => GetValue<long>((int)Columns.MerkmalWert); set => this[(int)Columns.MerkmalWert] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.Merkmal, "kMerkmal");
            RegisterColumn((int)Columns.MerkmalWert, "kMerkmalWert");
        }

        /// <summary>
        /// Adds the article's features (name and value in the shop's language, else the standard language).
        /// </summary>
        public static void AddMerkmale(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, Artikel artikel, ShopSettings shopSettings)
        {
            // The shop language wins when its WawiId is above 0; otherwise the standard language
            // is used, and if there is none, 1. A null shopSettings or Language makes the lifted
            // comparison false, so a WawiId of 0 falls back exactly as null does.
            long sprache = shopSettings?.Language?.WawiId > 0 ? shopSettings.Language.WawiId : TSpracheUsed.GetStandard(wawi)?.WawiId ?? 1;
            // Entries already in the list stay. Features are appended, not merged, so a second
            // call adds them again.
            if (artikel.ArtikelMerkmale == null)
                artikel.ArtikelMerkmale = new List<ArtikelAttribut>();
            foreach (TArtikelMerkmal merkmal in wawi.Select<TArtikelMerkmal>().Where(Columns.Artikel, artikel.WawiId).Execute())
            {
                // Each feature costs two lookups, one for its name and one for its value, both in
                // the chosen language. A missing translation gives null.
                string titel = wawi.Select<TMerkmalSprache>().Where(TMerkmalSprache.Columns.Merkmal, merkmal.Merkmal).Where(TMerkmalSprache.Columns.Sprache, sprache).ExecuteFirst()?.Name;
                string wert = wawi.Select<TMerkmalWertSprache>().Where(TMerkmalWertSprache.Columns.MerkmalWert, merkmal.MerkmalWert).Where(TMerkmalWertSprache.Columns.Sprache, sprache).ExecuteFirst()?.Wert;
                // A feature with no name in that language is skipped, while a missing value is
                // still added with Wert null.
                if (titel != null)
                    artikel.ArtikelMerkmale.Add(new ArtikelAttribut { WawiId = merkmal.Merkmal, Titel = titel, Wert = wert });
            }
        }
    }
}
