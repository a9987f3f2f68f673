/*
 * Maps rows of tArtikelbildPlattform, including kEbayUser and cBildname, and provides static
 * helpers for one product's image rows. SetUploadCompleted clears the nInet flag on all rows of
 * one shop. GetImageCount and AddImages select rows with nNr > 0 for the article under the given
 * shop id, falling back to platform 1 when that finds none. AddImages joins the selected rows with
 * their TBild records and appends one ArtikelBild per row to artikel.ArtikelBilder, setting
 * position and the default image. Below JtlConnector.MinVersion both methods use the older code
 * path.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;


namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TArtikelbildPlattform : WawiTable
    {
        #region Columns

        /// <summary>
        /// Each value is the column index bound by RegisterColumns and used by the typed properties
        /// and queries below.
        /// </summary>
        public enum Columns
        {
          
            Id = 0,
            Bild = 1,
            Artikel = 2,
            Plattform = 3,
            Shop = 4,
            Nr = 5,
            Inet = 6,
            EbayUser = 7,
            Bildname = 8,
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Id, "kArtikelbildPlattform");
            RegisterColumn((int)Columns.Bild, "kBild");
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.Plattform, "kPlattform");
            RegisterColumn((int)Columns.Shop, "kShop");
            RegisterColumn((int)Columns.Nr, "nNr");
            RegisterColumn((int)Columns.Inet, "nInet");
            RegisterColumn((int)Columns.EbayUser, "kEbayUser");
            RegisterColumn((int)Columns.Bildname, "cBildname");
        }

        #endregion

        #region Table

        public override string TableName { get { return "tArtikelbildPlattform"; } }

        #endregion

        #region Constructors

        public TArtikelbildPlattform() : base(typeof(Columns)) { }


        /// <summary>
        /// The instance exists only to supply the table and column names for the SQL text, and
        /// shopId is formatted into the statement as a number. For shopId 3 this gives UPDATE
        /// &lt;table&gt; SET &lt;nInet&gt; = 0 WHERE &lt;kShop&gt; = 3 AND &lt;nInet&gt; = 1, using
        /// the names from GetColumnName. Failures are logged and not rethrown.
        /// </summary>
        public static void SetUploadCompleted( DatabaseConnector wawi, int shopId )
        {
            try
            {
                TArtikelbildPlattform tArtikelbildPlattform = new TArtikelbildPlattform();
                wawi.Execute( string.Format(
                    "UPDATE {0} SET {1} = 0 WHERE {2} = {3} AND {4} = 1",
                    tArtikelbildPlattform.TableName, tArtikelbildPlattform.GetColumnName( Columns.Inet),
                    tArtikelbildPlattform.GetColumnName( Columns.Shop ), shopId,
                    tArtikelbildPlattform.GetColumnName( Columns.Inet )
                ) );
            }
            catch ( Exception exc )
            {
                Log.Warning( exc );
            }
        }
        #endregion

        #region Additional Columns

        /// <summary>
        /// Bildname reads the raw value through a string cast rather than GetValue.
        /// </summary>
        public int Bild { get { return (int)GetValue<int>((int)Columns.Bild); } set { this[(int)Columns.Bild] = value; } }
        public int Artikel { get { return GetValue<int>((int)Columns.Artikel); } set { this[(int)Columns.Artikel] = value; } }
        public int Plattform { get { return GetValue<int>((int)Columns.Plattform); } set { this[(int)Columns.Plattform] = value; } }
        public int Shop { get { return GetValue<int>((int)Columns.Shop); } set { this[(int)Columns.Shop] = value; } }
        public int Nr { get { return GetValue<int>((int)Columns.Nr); } set { this[(int)Columns.Nr] = value; } }
        public byte Inet { get { return GetValue<byte>((int)Columns.Inet); } set { this[(int)Columns.Inet] = value; } }
        public int EbayUser { get { return GetValue<int>((int)Columns.EbayUser); } set { this[(int)Columns.EbayUser] = value; } }
        public string Bildname { get { return (string)this[(int)Columns.Bildname]; } set { this[(int)Columns.Bildname] = value; } }
        #endregion

        #region Object-mapping methods

        /// <summary>
        /// Returns 0 when wawi, shop or artikel is null.
        /// </summary>
        public static long GetImageCount( DatabaseConnector unicorn, DatabaseConnector wawi, UShop shop, ArtikelBase artikel, int wawiShopId )
        {
            long count = 0;
            if ( wawi == null || shop == null || artikel == null )
                return count;

            // On older versions, every row for the article is counted, without the nNr, shop or
            // platform conditions.
            if ( JTL.Table.TVersion.GetVersion( wawi, shop ) < JTL.JtlConnector.MinVersion )
                return wawi.AggregateFunction<TArtikelbildPlattform>()
                    .Count( Columns.Id )
                    .Where( Columns.Artikel, "=", artikel.WawiId )
                    .ExecuteInt64();

            // First counts the article's rows with nNr > 0 stored under wawiShopId.
            count =
                wawi.AggregateFunction<TArtikelbildPlattform>()
                    .Count( Columns.Id )
                    .Where( Columns.Artikel, "=", artikel.WawiId )
                    .Where( Columns.Nr, ">", "0" )
                    .Where( Columns.Shop, wawiShopId )
                    .ExecuteInt64();

            // When the shop has no rows, the count falls back to rows of platform 1 instead.
            if ( count <= 0 )
                count =
                    wawi.AggregateFunction<TArtikelbildPlattform>()
                        .Count( Columns.Id )
                        .Where( Columns.Artikel, "=", artikel.WawiId )
                        .Where( Columns.Nr, ">", "0" )
                        .Where( Columns.Plattform, 1 ) // 1 = JTL-Shop
                        .ExecuteInt64();

            return count;
        }

        /// <summary>
        /// Appends to artikel.ArtikelBilder, creating the list if needed, and keeps any images
        /// already in it. Returns without change when wawi, shop or artikel is null or the
        /// article's WawiId is not positive.
        /// </summary>
        public static void AddImages( DatabaseConnector unicorn, DatabaseConnector wawi, UShop shop, ArtikelBase artikel, int shopId )
        {
            if ( wawi == null || shop == null || artikel == null )
                return;

            if ( JTL.Table.TVersion.GetVersion( wawi, shop ) < JTL.JtlConnector.MinVersion )
            {
                JTL.Table.TArtikelBild.AddImages( unicorn, wawi, artikel );
                return;
            }
                

            try
            {
                if ( artikel.WawiId <= 0 )
                    return;

                DateTime nowTime = DateTime.Now;
                // Only a VakoArtikel passes its Name on as the image description; other articles
                // get null.
                string description = artikel is VakoArtikel ? artikel.Name : null;

                List<TArtikelbildPlattform> mappings = new List<TArtikelbildPlattform>();

                // Loads only Id and Bild, capped at MaxArtikelBilderCount rows. The second OrderBy
                // argument carries the further sort keys after nInet DESC: len(nInet) DESC, nNr
                // and kArtikelbildPlattform.
                mappings = wawi.Select<TArtikelbildPlattform>()
                                .ExplicitColumns( Columns.Id, Columns.Bild )
                                .Top( artikel.MaxArtikelBilderCount )
                                .Where( Columns.Artikel, "=", artikel.WawiId )
                                .Where( Columns.Nr, ">", "0" )
                                .Where( Columns.Shop, shopId ) // kWawiPlattform vom Shop
                                .OrderBy( Columns.Inet, " DESC, len(nInet) DESC " + ", nNr, kArtikelbildPlattform" ) // leere Felder am Ende (kein mehr Sortiert) //kArtikelbildPlattform letztes zur zusätzlichen Sortierung
                                .Execute();


                // Wenn Artikelbildposition im Shop fehlt, Artikelbildpositionen von JTL-Shop-Plattform (1) abfragen
                if ( mappings == null || mappings.Count == 0 )
                {
                    // Runs the same query keyed by platform 1 instead of the shop.
                    mappings = wawi.Select<TArtikelbildPlattform>()
                                .ExplicitColumns( Columns.Id, Columns.Bild )
                                .Top( artikel.MaxArtikelBilderCount )
                                .Where( Columns.Artikel, "=", artikel.WawiId )
                                .Where( Columns.Nr, ">", "0" )
                                .Where( Columns.Plattform, 1 ) // JTL-Shop
                                .OrderBy( Columns.Inet, " DESC, len(nInet) DESC " + ", nNr, kArtikelbildPlattform" ) // leere Felder am Ende (kein mehr Sortiert)
                                .Execute();
                }

                if ( mappings == null || mappings.Count == 0 )
                    return;

                // Loads the id, file size, hash and change time of every TBild row referenced by
                // the selected mappings.
                List<TBild> images =
                    wawi.Select<TBild>()
                    .ExplicitColumns( TBild.Columns.Id, TBild.Columns.Dateigroesse, TBild.Columns.Hash, TBild.Columns.Aenderung )
                    .WhereIn( TBild.Columns.Id, mappings.Select( tArtikelBild => tArtikelBild.Bild ) )
                    .Execute();

                if ( images == null || images.Count == 0 )
                    return;

                // Rows of the same images with kShop 0 and platform 1; where one exists, its nNr
                // becomes the image's Position.
                List<TArtikelbildPlattform> mappingsShop =
                    wawi.Select<TArtikelbildPlattform>()
                        .ExplicitColumns( Columns.Bild, Columns.Nr )
                        .Where( Columns.Artikel, artikel.WawiId )
                        .Where( Columns.Nr, ">", "0" )
                        .Where( Columns.Shop, 0 )
                        .Where( Columns.Plattform, 1 ) // 1 = JTL-Shop
                        .WhereIn( Columns.Bild, mappings.Select( tArtikelBild => tArtikelBild.Bild ) )
                        .Execute();

                // Stays true until the first image with Source Own is added; that image gets
                // DefaultImage and clears the flag.
                bool defaultImageSet = true;
                // j grows only when an image takes its Position from this counter, so the limit
                // check counts only those images.
                int j = 0;
                foreach ( TArtikelbildPlattform tArtikelBild in mappings )
                {
                    if ( tArtikelBild.Id <= 0 )
                        continue;

                    if ( j >= artikel.MaxArtikelBilderCount )
                        break;

                    try
                    {
                        TBild tBild = images.FirstOrDefault( b => b.Id == tArtikelBild.Bild );
                        if ( tBild == null )
                            continue;

                        // The exact type test means only VakoArtikel itself, not a subclass of it,
                        // yields VariationenKombinationen.
                        ArtikelBildSource source =
                            artikel.GetType() == typeof( VakoArtikel ) ? ArtikelBildSource.VariationenKombinationen : ArtikelBildSource.Own;

                        TArtikelbildPlattform tArtikelbildPlattformShop =
                            mappingsShop.FirstOrDefault( b => b.Bild == tArtikelBild.Bild );

                        // Position comes from the shop mapping's nNr when one exists, otherwise
                        // from j. For example, a mapping with nNr 4 gives 4, and images without
                        // one get 0, 1, 2 in loop order.
                        ArtikelBild artikelBild = new ArtikelBild
                        {
                            ArtikelWawiId = artikel.WawiId,
                            WawiId = tArtikelBild.Id,

                            Beschreibung = description,

                            TimeStamp = nowTime,
                            DefaultImage = defaultImageSet && source == ArtikelBildSource.Own,
                            AutoVisible = true,
                            LastCheck = tArtikelBild.TimeStamp,
                            Size = tBild.Dateigroesse,
                            Source = source,
                            Position = tArtikelbildPlattformShop == null ? j++ : tArtikelbildPlattformShop.Nr,

                            Hash = tBild.Hash,
                        };

                        // If the URL lookup fails, the failure is logged and the image is still
                        // added without a Url.
                        try
                        {
                            artikelBild.Url = UStorage.GetUrl( unicorn, tBild.Hash );
                        }
                        catch ( Exception exc2 )
                        {
                            Log.Warning( exc2 );
                        }

                        if ( tBild.Aenderung != null )
                        {
                            try
                            {
                                artikelBild.LastChange = tBild.Aenderung;
                            }
                            catch ( Exception exc2 )
                            {
                                Log.Verbose( exc2 );
                                artikelBild.LastChange = new DateTime( 1970, 1, 1, 0, 0, 0, DateTimeKind.Utc );
                            }
                        }

                        if ( artikel.ArtikelBilder == null )
                            artikel.ArtikelBilder = new List<ArtikelBild>();

                        // Sort is the list length before the add, so numbering continues after
                        // existing images; with two already present, the new image gets Sort 2.
                        artikelBild.Sort = artikel.ArtikelBilder.Count;
                        artikel.ArtikelBilder.Add( artikelBild );
                        if ( source == ArtikelBildSource.Own )
                            defaultImageSet = false;
                    }
                    catch ( Exception exc )
                    {
                        Log.Warning( exc );
                    }

                }

                // This runs when no Own image was added, for example when every image came from a
                // VakoArtikel. The list is then reordered by Position and its first entry is made
                // the default.
                if ( defaultImageSet && artikel.ArtikelBilder.Count > 0 )
                {
                    try
                    {
                        List<ArtikelBild> bilderSortedPosition = new List<ArtikelBild>();
                        foreach ( ArtikelBild bild in artikel.ArtikelBilder.OrderBy( bild => bild.Position ) )
                            bilderSortedPosition.Add( bild );

                        // The reordered list replaces the original only if it holds the same
                        // number of entries.
                        if ( bilderSortedPosition.Count == artikel.ArtikelBilder.Count )
                            artikel.ArtikelBilder = bilderSortedPosition;
                    }
                    catch ( Exception exc )
                    {
                        Log.Warning( exc );
                    }
                    artikel.ArtikelBilder[0].DefaultImage = true;
                }
            }
            catch ( Exception exc )
            {
                // Images appended before a failure stay in artikel.ArtikelBilder, and the failure
                // is logged.
                Log.Warning( exc );
            }
        }
        #endregion
    }
}
