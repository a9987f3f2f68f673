/*
 * Declares two plain enums whose members get implicit integer values from zero.
 */
namespace Draderel.Marketplace.Enums
{
    public enum OrderBestätigung
    {
        LagerbestandVerfuegbar,
        BeiVersand,
        ManuellDurchHändler,
        Immer
    }

    public enum PurgeOrder
    {
        KategorieArtikel,
        ArtikelKategorie,
    }
}
