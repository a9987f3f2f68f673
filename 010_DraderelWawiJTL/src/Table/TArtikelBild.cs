/*
 * Maps rows of the article picture table, each holding one picture's bytes, its article key and
 * its number, and turns one article's rows into ArtikelBild entries. AddImages reads the rows of a
 * single article ordered by number, hashes each picture's bytes with MD5 and appends an entry per
 * row until the article's picture limit is reached. The bytes themselves are not put into the
 * entries here; only their length and hash are kept.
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
    /// Picture of an article in an old-schema Wawi (bytes in the row).
    /// </summary>
    [Serializable]
    public sealed class TArtikelBild : WawiTable
    {
        /// <summary>
        /// Each member's position is the column index used by RegisterColumns and by the typed
        /// properties, so ID is index 0 and Bild index 3.
        /// </summary>
        public enum Columns
        {
            ID,
            Artikel,
            Nr,
            Bild,
        }

        public TArtikelBild() : base(typeof(Columns))
        {
        }

        public override string TableName => "tArtikelbild";

        public long Artikel { get => GetValue<long>((int)Columns.Artikel); set => this[(int)Columns.Artikel] = value; }
        public int Nr { get => GetValue<int>((int)Columns.Nr); set => this[(int)Columns.Nr] = value; }
        public byte[] Bild { get => GetValue<byte[]>((int)Columns.Bild); set => this[(int)Columns.Bild] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kArtikelbild");
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.Nr, "nNr");
            RegisterColumn((int)Columns.Bild, "bBild");
        }

        /// <summary>
        /// Appends the article's pictures in their order, each identified by the MD5 of its bytes.
        /// </summary>
        public static void AddImages(DatabaseConnector unicorn, DatabaseConnector wawi, ArtikelBase artikel)
        {
            if (wawi == null || artikel == null || artikel.WawiId <= 0)
                return;
            if (artikel.ArtikelBilder == null)
                artikel.ArtikelBilder = new List<ArtikelBild>();
            // Only rows whose kArtikel equals the article's Wawi key are read, ordered by nNr.
            foreach (TArtikelBild bild in wawi.Select<TArtikelBild>().Where(Columns.Artikel, artikel.WawiId).OrderBy(Columns.Nr).Execute())
            {
                // The count includes entries already in the list, so with a limit of 5 and 2
                // existing entries at most 3 rows are added. The first row without bytes ends the
                // loop, and rows after it are not read.
                if (artikel.ArtikelBilder.Count >= artikel.MaxArtikelBilderCount || bild.Bild == null)
                    break;
                string hash;
                // The hash is the 16-byte MD5 digest written as 32 lower-case hex characters
                // without dashes.
                using (var md5 = System.Security.Cryptography.MD5.Create())
                    hash = BitConverter.ToString(md5.ComputeHash(bild.Bild)).Replace("-", string.Empty).ToLowerInvariant();
                // Sort is the list count before the add, so entries get 0, 1, 2 and so on, while
                // Position keeps the row's nNr. Only an entry added to an empty list becomes the
                // default image. Example: rows with nNr 1, 3 and 4 and a limit of 2 give Sort 0
                // and 1, Position 1 and 3, and the default flag on the first entry only.
                artikel.ArtikelBilder.Add(new ArtikelBild
                {
                    ArtikelWawiId = artikel.WawiId,
                    WawiId = bild.Id,
                    TimeStamp = DateTime.Now,
                    DefaultImage = artikel.ArtikelBilder.Count == 0,
                    AutoVisible = true,
                    Size = bild.Bild.LongLength,
                    Source = ArtikelBildSource.Own,
                    Position = bild.Nr,
                    Hash = hash,
                    Sort = artikel.ArtikelBilder.Count
                });
            }
        }
    }
}
