/*
 * Plain row classes for the customer and address stored procedures. Each SqlType attribute names
 * the table type that a list of these rows is sent as, and TAdresse fills the address ones. Delete
 * rows carry only a key. Insert rows carry no key of their own. Update rows carry the key plus the
 * fields that can change.
 */
using System;
using SqlType = Draderel.Common.Database.CustomTypeGeneration.SqlType;

namespace Draderel.Wawi.JTL.NewTable
{
    // Rows of the table-valued parameters of the customer and address procedures; the property order is
    // the column order of the Wawi's table types.
    [SqlType("Kunde.TYPE_spKundeDelete")]
    public class SpKundeDelete_Input
    {
        /// <summary>
        /// The customer to delete. Like every key in these types it is an int, so a long id has to
        /// be narrowed with a cast, as TAdresse does for its own Id.
        /// </summary>
        public int kKunde { get; set; }
    }

    [SqlType("Kunde.TYPE_spKundeInsert")]
    public class SpKundeInsert_Input
    {
        /// <summary>
        /// Unlike the update row, the insert row also carries kBenutzer, dErstellt and the address
        /// fields cFirma through cUSTID.
        /// </summary>
        public int kBenutzer { get; set; }
        public int kKundenGruppe { get; set; }
        public int kKundenKategorie { get; set; }
        public int kSprache { get; set; }
        public int kZahlungsart { get; set; }
        public string cKundenNr { get; set; }
        public string cSperre { get; set; }
        public string cNewsletter { get; set; }
        public string cHerkunft { get; set; }
        public string cAktiv { get; set; }
        public string cEbayName { get; set; }
        public int nZahlungsziel { get; set; }
        /// <summary>
        /// nDebitorennr is the only long here; every other number except fRabatt is an int.
        /// </summary>
        public long nDebitorennr { get; set; }
        public decimal fRabatt { get; set; }
        public int nKreditlimit { get; set; }
        public int nMahnstopp { get; set; }
        public int nMahnrhythmus { get; set; }
        public DateTime dErstellt { get; set; }
        public string cFirma { get; set; }
        public string cZusatz { get; set; }
        public string cAnrede { get; set; }
        public string cTitel { get; set; }
        public string cVorname { get; set; }
        public string cName { get; set; }
        public string cStrasse { get; set; }
        public string cPLZ { get; set; }
        public string cOrt { get; set; }
        public string cLand { get; set; }
        public string cISO { get; set; }
        public string cBundesland { get; set; }
        public string cTel { get; set; }
        public string cMobil { get; set; }
        public string cFax { get; set; }
        public string cMail { get; set; }
        public string cAdressZusatz { get; set; }
        public string cPostID { get; set; }
        /// <summary>
        /// Only the customer insert row has cUSTID; neither address row carries one.
        /// </summary>
        public string cUSTID { get; set; }
    }

    /// <summary>
    /// Changes customer data only: it has no address fields, no kBenutzer and no dErstellt, and it
    /// starts with kKunde.
    /// </summary>
    [SqlType("Kunde.TYPE_spKundeUpdate")]
    public class SpKundeUpdate_Input
    {
        public int kKunde { get; set; }
        public int kKundenGruppe { get; set; }
        public int kKundenKategorie { get; set; }
        public int kSprache { get; set; }
        public int kZahlungsart { get; set; }
        public string cKundenNr { get; set; }
        public string cSperre { get; set; }
        public string cNewsletter { get; set; }
        public string cHerkunft { get; set; }
        public string cAktiv { get; set; }
        public string cEbayName { get; set; }
        public int nZahlungsziel { get; set; }
        public long nDebitorennr { get; set; }
        public decimal fRabatt { get; set; }
        public int nKreditlimit { get; set; }
        public int nMahnstopp { get; set; }
        public int nMahnrhythmus { get; set; }
    }

    /// <summary>
    /// Filled by TAdresse.ConvertToSpAdresseDelete_Input, one row per address to remove.
    /// </summary>
    [SqlType("dbo.TYPE_spAdresseDelete")]
    public class SpAdresseDelete_Input
    {
        public int kAdresse { get; set; }
    }

    /// <summary>
    /// Built by TAdresse.ConvertToSpAdresseInsert_Input. It has no kAdresse, so it names no
    /// existing address; kKunde ties it to a customer.
    /// </summary>
    [SqlType("dbo.TYPE_spAdresseInsert")]
    public class SpAdresseInsert_Input
    {
        public int kKunde { get; set; }
        public int kInetAdresse { get; set; }
        public string cFirma { get; set; }
        public string cZusatz { get; set; }
        public string cAnrede { get; set; }
        public string cTitel { get; set; }
        public string cVorname { get; set; }
        public string cName { get; set; }
        public string cStrasse { get; set; }
        public string cPLZ { get; set; }
        public string cOrt { get; set; }
        public string cLand { get; set; }
        public string cISO { get; set; }
        public string cBundesland { get; set; }
        public string cTel { get; set; }
        public string cMobil { get; set; }
        public string cFax { get; set; }
        public string cMail { get; set; }
        public string cAdressZusatz { get; set; }
        public string cPostID { get; set; }
        /// <summary>
        /// Filled from the converter's argument rather than from the address row, so the caller
        /// decides whether the new address becomes the main one (1).
        /// </summary>
        public int nStandard { get; set; }
        public int nTyp { get; set; }
    }

    /// <summary>
    /// Built by TAdresse.ConvertToSpAdresseUpdate_Input. It has the same fields as the insert row,
    /// with kAdresse added in front, and nStandard is copied from the row's own Standard.
    /// </summary>
    [SqlType("dbo.TYPE_spAdresseUpdate")]
    public class SpAdresseUpdate_Input
    {
        /// <summary>
        /// The address to change, narrowed from the row's Id by a cast.
        /// </summary>
        public int kAdresse { get; set; }
        public int kKunde { get; set; }
        public int kInetAdresse { get; set; }
        public string cFirma { get; set; }
        public string cZusatz { get; set; }
        public string cAnrede { get; set; }
        public string cTitel { get; set; }
        public string cVorname { get; set; }
        public string cName { get; set; }
        public string cStrasse { get; set; }
        public string cPLZ { get; set; }
        public string cOrt { get; set; }
        public string cLand { get; set; }
        public string cISO { get; set; }
        public string cBundesland { get; set; }
        public string cTel { get; set; }
        public string cMobil { get; set; }
        public string cFax { get; set; }
        public string cMail { get; set; }
        public string cAdressZusatz { get; set; }
        public string cPostID { get; set; }
        public int nStandard { get; set; }
        public int nTyp { get; set; }
    }
}
