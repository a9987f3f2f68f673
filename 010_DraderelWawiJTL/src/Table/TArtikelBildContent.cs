/*
 * Maps the same article picture table as TArtikelBild, but only its key and byte columns, and uses
 * them to fill an ArtikelBild's Image when it is needed. LoadImageData fetches the bytes of one
 * row by its key. When nothing usable comes back, it leaves the image as it was and logs a
 * warning.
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
    /// Picture bytes of an article in an old-schema Wawi.
    /// </summary>
    [Serializable]
    public sealed class TArtikelBildContent : WawiTable
    {
        /// <summary>
        /// Positions give the column indexes: ID is 0 and Bild is 1.
        /// </summary>
        public enum Columns
        {
            ID,
            Bild,
        }

        public TArtikelBildContent() : base(typeof(Columns))
        {
        }

        public override string TableName => "tArtikelbild";

        public byte[] Bild { get => GetValue<byte[]>((int)Columns.Bild); set => this[(int)Columns.Bild] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kArtikelbild");
            RegisterColumn((int)Columns.Bild, "bBild");
        }

        /// <summary>
        /// Loads the picture bytes into the image, unless it is uploaded by URL or already has its bytes.
        /// </summary>
        public static void LoadImageData(DatabaseConnector wawi, ArtikelBild artikelBild, bool marketplaceUseImageUpload, bool removeTransparency)
        {
            if (marketplaceUseImageUpload && TextUtils.HasContent(artikelBild.Url))
                return;
            // && binds tighter than ||, so this returns when the image already has bytes, or when
            // there is no positive Wawi key to look up.
            if (artikelBild.Image != null && artikelBild.Image.Length > 0 || artikelBild.WawiId <= 0)
                return;
            byte[] bytes = wawi.Select<TArtikelBildContent>().Where(Columns.ID, artikelBild.WawiId).ExecuteFirst()?.Bild;
            // A missing row and an empty byte column both end in the warning, and Image keeps its
            // null or empty value.
            if (bytes != null && bytes.Length > 0)
                artikelBild.Image = bytes;
            else
                Log.Warning("Loaded image was empty (Image.WawiId: {0})", artikelBild.WawiId);
        }
    }
}
