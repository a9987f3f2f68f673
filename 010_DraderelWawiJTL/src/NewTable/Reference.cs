/*
 * Enumerations for attribute, document, VAT exemption and description kinds; where explicit values
 * are given, they fix the integers used.
 */
namespace Draderel.Wawi.JTL.NewTable
{
    public enum ArtikelAttributType
    {
        /// <summary>
        /// Unnumbered, so Titel is 0 and Wert is 1 by declaration order.
        /// </summary>
        Titel,
        Wert,
    }

    public enum BestellungDokumentTyp
    {
        Lieferschein = 1,
        Rechnung = 2
    }

    public enum UStFrei
    {
        NichtUstFrei = 0,
        Igl = 10,
        ReverseCharge = 15,
        AusserhalbEu = 20
    }

    public enum ArtikelBeschreibungType
    {
        Name = 1,
        Beschreibung = 2,
        KurzBeschreibung = 3
    }
}
