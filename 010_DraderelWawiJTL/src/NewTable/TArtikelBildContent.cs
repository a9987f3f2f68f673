/*
 * Maps rows of tArtikelbildPlattform through a column enum and typed properties, and provides
 * static helpers for product images. SortImages splits an ArtikelBild list into two groups and
 * orders the groups by a shop setting. It marks the first image as default, filters the list
 * through RemoveDuplicates and renumbers Sort from 1. LoadImageData fills an ArtikelBild's bytes
 * in two lookups: first the row whose Id is the image's WawiId, then the TBildContent row named by
 * that row's Bild. For database versions below JtlConnector.MinVersion it hands the work to
 * JTL.Table.TArtikelBildContent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Utils;

using Draderel.Common;
using Draderel.Common.Interface;
using Draderel.Common.Enums;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;


namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TArtikelBildContent : WawiTable
    {
        #region Columns

        /// <summary>
        /// Each value is the index under which RegisterColumns binds a column name, and the typed
        /// properties read and write through the same index.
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
        }

        #endregion

        #region Table

        public override string TableName { get { return "tArtikelbildPlattform"; } }

        #endregion

        #region Constructors

        public TArtikelBildContent() : base(typeof(Columns)) { }
       
        #endregion


        #region Additional Columns

        /// <summary>
        /// Inet is read as byte and the other columns as int, each through GetValue with the
        /// matching index.
        /// </summary>
        public int Bild { get { return (int)GetValue<int>((int)Columns.Bild); } set { this[(int)Columns.Bild] = value; } }
        public int Artikel { get { return GetValue<int>((int)Columns.Artikel); } set { this[(int)Columns.Artikel] = value; } }
        public int Plattform { get { return GetValue<int>((int)Columns.Plattform); } set { this[(int)Columns.Plattform] = value; } }
        public int Shop { get { return GetValue<int>((int)Columns.Shop); } set { this[(int)Columns.Shop] = value; } }
        public int Nr { get { return GetValue<int>((int)Columns.Nr); } set { this[(int)Columns.Nr] = value; } }
        public byte Inet { get { return GetValue<byte>((int)Columns.Inet); } set { this[(int)Columns.Inet] = value; } }
        #endregion

        #region Object-mapping methods

        /// <summary>
        /// Returns the input list itself when it is null, has fewer than two entries, or when any
        /// exception occurs. The returned entries are the same ArtikelBild objects, so flag and
        /// Sort changes show on the caller's objects.
        /// </summary>
        public static List<ArtikelBild> SortImages(
            DatabaseConnector wawi, UShop shop, ShopSettings shopSettings, List<ArtikelBild> bilderUnsorted, Artikel artikel )
        {
            if ( bilderUnsorted == null || bilderUnsorted.Count < 2 )
                return bilderUnsorted;

            try
            {
                List<ArtikelBild> bilder = new List<ArtikelBild>();

                List<ArtikelBild> bilderVaterArtikel = new List<ArtikelBild>();
                List<ArtikelBild> bilderVaterArtikelNurArtikelVaterName = new List<ArtikelBild>();

                ArtikelBild bildVaterArtikel = null;
                ArtikelBild bildVaterArtikelNurArtikelVaterName = null;

                // artikelWawiId stays 0 when there is no parent or the parent's WawiId is not
                // positive. In that case the first branch below never matches and images are
                // grouped by Source alone.
                long artikelWawiId = 0;
                if ( artikel.Parent != null && artikel.Parent.WawiId > 0 )
                    artikelWawiId = artikel.Parent.WawiId;

                foreach ( ArtikelBild ab in bilderUnsorted )
                {
                    // For the parent article's images, the first one flagged DefaultImage becomes
                    // the group's lead image. Any later default-flagged image goes into the list
                    // like the rest.
                    if ( artikelWawiId > 0 && ab.ArtikelWawiId == artikelWawiId ) // Bilder des Stamm-Artikels
                    {
                        if ( ab.DefaultImage && bildVaterArtikel == null )
                            bildVaterArtikel = ab;
                        else
                            bilderVaterArtikel.Add( ab );
                        continue;
                    }

                    // Images whose Source is VariationenKombinationen or Parent form the second
                    // group, which has its own lead image.
                    if ( ab.Source == ArtikelBildSource.VariationenKombinationen || ab.Source == ArtikelBildSource.Parent )
                    {
                        if ( ab.DefaultImage && bildVaterArtikelNurArtikelVaterName == null )
                            bildVaterArtikelNurArtikelVaterName = ab;
                        else
                            bilderVaterArtikelNurArtikelVaterName.Add( ab );
                        continue;
                    }

                    // All remaining images join the first group, the same group as the parent
                    // article's images.
                    if ( ab.DefaultImage && bildVaterArtikel == null )
                        bildVaterArtikel = ab;
                    else
                        bilderVaterArtikel.Add( ab );
                }

                // VARKOMBIATTRIBUT puts the first group ahead of the second; every other setting
                // puts the second group first.
                if ( shopSettings.VarkombiBildReihenfolge == ShopSettings.VarkombiBildReihenfolgeEnum.VARKOMBIATTRIBUT )
                {
                    // VATERARTIKEL_BILD + VATERARTIKEL_BILDER + STÜCKLISTE_VATERARTIKEL_BILD + STÜCKLISTE_VATERARTIKEL_BILDER
                    if ( bildVaterArtikel != null )
                        bilder.Add( bildVaterArtikel );

                    // The non-lead images are sorted by Sort and those with WawiId ≤ 0 are
                    // dropped. The lead images are added without this WawiId filter.
                    bilder.AddRange( bilderVaterArtikel.OrderBy( bild => bild.Sort ).Where( bild => bild.WawiId > 0 ).ToList() );

                    if ( bildVaterArtikelNurArtikelVaterName != null )
                        bilder.Add( bildVaterArtikelNurArtikelVaterName );

                    bilder.AddRange( bilderVaterArtikelNurArtikelVaterName.OrderBy( bild => bild.Sort ).Where( bild => bild.WawiId > 0 ).ToList() );
                }
                else
                {
                    // STÜCKLISTE_VATERARTIKEL_BILD + STÜCKLISTE_VATERARTIKEL_BILDER + VATERARTIKEL_BILD + VATERARTIKEL_BILDER

                    if ( bildVaterArtikelNurArtikelVaterName != null )
                        bilder.Add( bildVaterArtikelNurArtikelVaterName );

                    bilder.AddRange( bilderVaterArtikelNurArtikelVaterName.OrderBy( bild => bild.Sort ).Where( bild => bild.WawiId > 0 ).ToList() );


                    if ( bildVaterArtikel != null )
                        bilder.Add( bildVaterArtikel );

                    bilder.AddRange( bilderVaterArtikel.OrderBy( bild => bild.Sort ).Where( bild => bild.WawiId > 0 ).ToList() );
                }

                // Only the first entry of the combined order keeps DefaultImage true, and the flag
                // is cleared on all others whatever the input had.
                bool defaultImageSet = false;
                foreach ( ArtikelBild bild in bilder )
                {
                    if ( !defaultImageSet )
                    {
                        bild.DefaultImage = true;
                        defaultImageSet = true;
                    }
                    else
                        bild.DefaultImage = false;
                }

                // If RemoveDuplicates drops the first entry, no remaining image carries
                // DefaultImage.
                List<ArtikelBild> bilderDistinct =
                    RemoveDuplicates( wawi, shop, artikel, bilder );

                // Sort is rewritten as 1..n in list order; for example, three survivors get 1, 2
                // and 3, so the final OrderBy keeps the current order.
                int i = 1;
                foreach ( ArtikelBild bild in bilderDistinct )
                    bild.Sort = i++;

                return bilderDistinct.OrderBy( bild => bild.Sort ).ToList();
            }
            catch ( InvalidOperationException )
            {
                // InvalidOperationException returns the input without logging, while other
                // exceptions are logged first. DefaultImage or Sort changes made before the
                // failure remain on the objects.
                return bilderUnsorted;
            }

            catch ( Exception exc )
            {
                Log.Warning( exc );
                // Trotzdem Bilder ohne Sort zurückgeben
                return bilderUnsorted;
            }
        }

        /// <summary>
        /// Keeps, in input order, the first image for each WawiId among those that
        /// JtlConnector.HasImage accepts and whose WawiId is not 0. HasImage is called for every
        /// entry before the WawiId test. On InvalidOperationException the images gathered so far
        /// are returned.
        /// </summary>
        public static List<ArtikelBild> RemoveDuplicates
            ( DatabaseConnector wawi, UShop shop, Artikel artikel, List<ArtikelBild> bilder )
        {
            List<ArtikelBild> bilderDistinct = new List<ArtikelBild>();

            try
            {
                foreach ( ArtikelBild bild in bilder )
                {
                    if ( JtlConnector.HasImage( wawi, shop, artikel, bild ) && bild.WawiId != 0 )
                        if ( bilderDistinct.All( b => b.WawiId != bild.WawiId ) )
                            bilderDistinct.Add( bild );
                }
            }
            catch ( InvalidOperationException )
            { }

            return bilderDistinct;
        }

        /// <summary>
        /// Leaves artikelBild unchanged when it already has bytes, when its WawiId is not positive,
        /// or when marketplaceUseImageUpload is set and a Url exists. It also leaves it unchanged
        /// if either row is missing. Only the Bild column of TBildContent is loaded.
        /// </summary>
        public static void LoadImageData( DatabaseConnector wawi, UShop shop, ArtikelBild artikelBild, bool marketplaceUseImageUpload = false, bool removeTransparency = true )
        {
            if ( JTL.Table.TVersion.GetVersion( wawi, shop ) < JTL.JtlConnector.MinVersion )
            {
                // The shop argument is not passed on to the older implementation.
                JTL.Table.TArtikelBildContent.LoadImageData( wawi, artikelBild, marketplaceUseImageUpload, removeTransparency );
                return;
            }

            try
            {
                // With marketplace upload enabled, an image that already has a URL is left without
                // bytes.
                if ( marketplaceUseImageUpload && artikelBild.Url.HasContent() )  // Asynchrones hochladen
                    return;

                if ( artikelBild.Image != null && artikelBild.Image.Length > 0 )
                    return;

                if ( artikelBild.WawiId <= 0 )
                    return;

                TArtikelBildContent imageData =
                    wawi.Select<TArtikelBildContent>()
                    .Where( TArtikelBildContent.Columns.Id, artikelBild.WawiId )
                    .ExecuteFirst();

                if ( imageData != null )
                {
                    TBildContent imageContent =
                        wawi.Select<TBildContent>()
                        .ExplicitColumns( TBildContent.Columns.Bild )
                        .Where( TBildContent.Columns.Id, imageData.Bild )
                        .ExecuteFirst();

                    // The loaded bytes are assigned only when ImageUtils.IsValidImage accepts
                    // them; otherwise a warning is logged and Image keeps its previous value.
                    if ( imageContent != null && ImageUtils.IsValidImage( imageContent.Bild ) )
                    {
                        artikelBild.Image = imageContent.Bild;

                        // Converts the bytes to an Image, removes transparency and converts back.
                        // The new bytes replace the loaded ones only if they pass validation, so
                        // on any failure the unmodified bytes remain.
                        if ( removeTransparency && artikelBild.Image != null && artikelBild.Image.Length > 0 )
                        {
                            try
                            {
                                Image oldBild = ImageUtils.ByteArrayToImage( artikelBild.Image );
                                Image newBild = ImageUtils.RemoveTransparency( oldBild );
                                if ( newBild != null )
                                {
                                    byte[] newImageBytes = ImageUtils.ImageToByteArray( newBild );
                                    if ( ImageUtils.IsValidImage( newImageBytes ) )
                                    {
                                        artikelBild.Image = newImageBytes;
                                    }
                                    else
                                        Log.Warning( "Image was corrupt after removing transparency (Image.WawiId: {0})", artikelBild.WawiId );

                                    ExceptionUtils.DoCatched( () => newImageBytes = null );
                                }

                                // Both Image objects are disposed once their bytes have been
                                // copied out.
                                ExceptionUtils.DoCatched( () => oldBild.Dispose() );
                                ExceptionUtils.DoCatched( () => oldBild = null );
                                if ( newBild != null )
                                {
                                    ExceptionUtils.DoCatched( () => newBild.Dispose() );
                                    ExceptionUtils.DoCatched( () => newBild = null );
                                }
                            }
                            catch ( Exception exc )
                            {
                                Log.Warning( exc );
                            }
                        }
                    }
                    else
                        Log.Warning( "Loaded image was corrupt (Image.WawiId: {0})", artikelBild.WawiId );

                }
            }
            catch ( InvalidOperationException )
            { }
        }

        #endregion
    }
}
