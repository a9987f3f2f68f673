/*
 * Maps the full order head of tBestellung to typed properties and finds the Wawi order that
 * belongs to a marketplace order. Columns fixes an index for each field, and RegisterColumns binds
 * each index to its SQL column. Each property reads or writes the base indexer through its index,
 * converting by type: strings by cast, numbers and dates through GetValue, integer flags through
 * DecodeIntBool and EncodeIntBool, and UStFrei through an enum cast. GetByShopId only searches
 * orders whose Platform equals JtlConnector.PlatformDraderel, first by exact order number and then
 * by prefix.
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
    /// Order head in tBestellung; it is written through spBestellungAnlegen/spBestellungAendern.
    /// </summary>
    [Serializable]
    public sealed class TBestellung : WawiTable
    {
        /// <summary>
        /// The enum order gives the indexes used below. A new column needs a member here, a
        /// property and a RegisterColumn call with the same index, because the properties and the
        /// mapping only meet through these values.
        /// </summary>
        public enum Columns
        {
            /// <summary>
            /// ID has no property; the key column kBestellung is read through the base Id.
            /// </summary>
            ID,
            /// <summary>
            /// Members with a table prefix keep it in their name: Rechnung_kRechnung maps to the
            /// column tRechnung_kRechnung, whereas Shop maps to kShop.
            /// </summary>
            Rechnung_kRechnung,
            Benutzer_kBenutzer,
            Adresse_kAdresse,
            Text_kText,
            Kunde_kKunde,
            /// <summary>
            /// BestellNr and InetBestellNr are separate columns, and GetByShopId matches only
            /// InetBestellNr.
            /// </summary>
            BestellNr,
            Type,
            Anmerkung,
            /// <summary>
            /// Erstellt and the other date members are read as nullable DateTime, so a row may
            /// carry no date.
            /// </summary>
            Erstellt,
            Zahlungsziel,
            VersandArt_kVersandArt,
            VersandBruttoPreis,
            Rabatt,
            InetBestellung,
            VersandInfo,
            Versandt,
            IdentCode,
            Beschreibung,
            Inet,
            Lieferdatum,
            BestellHinweis,
            Erloeskonto,
            Waehrung,
            Faktor,
            Shop,
            Firma,
            Logistik,
            Platform,
            Sprache,
            Gutschein,
            Gedruckt,
            MailVersandt,
            InetBestellNr,
            ZahlungsArt,
            LieferAdresse,
            RechnungsAdresse,
            IGL,
            UStFrei,
            Status,
            VersandMail,
            ZahlungsMail,
            UserName,
            Verwendungszweck,
            Skonto,
            Color,
            Storno,
            ModulID,
            ZahlungsTyp,
            HatUpload,
            ZusatzGewicht,
            KomplettAusgeliefert,
            Bezahlt,
            SplitBestellung,
            PUIZahlungsdaten,
            Prio,
            VersandlandISO,
            UstId,
            Premium,
            RueckhalteGrund,
            Jfoid,
            FulfillmentLieferant,
            Kundenauftragsnummer,
            AmazonServiceLevel,
            IstReadOnly,
            IstExterneRechnung,
            Kampagne,
            KampagneParam,
            KampagneName,
            UserAgent,
            Referrer,
            MaxLiefertage,
        }

        /// <summary>
        /// Passes the Columns type to the WawiTable base, as the other table classes in this code
        /// do.
        /// </summary>
        public TBestellung() : base(typeof(Columns))
        {
        }

        /// <summary>
        /// Carries no schema prefix, unlike Verkauf.tAuftrag.
        /// </summary>
        public override string TableName => "tBestellung";

        /// <summary>
        /// Keys of other tables are typed int here, so they hold values up to Int32.MaxValue.
        /// SplitBestellung and Jfoid are the only long members.
        /// </summary>
        public int Rechnung_kRechnung { get => GetValue<int>((int)Columns.Rechnung_kRechnung); set => this[(int)Columns.Rechnung_kRechnung] = value; }
        public int Benutzer_kBenutzer { get => GetValue<int>((int)Columns.Benutzer_kBenutzer); set => this[(int)Columns.Benutzer_kBenutzer] = value; }
        public int Adresse_kAdresse { get => GetValue<int>((int)Columns.Adresse_kAdresse); set => this[(int)Columns.Adresse_kAdresse] = value; }
        public int Text_kText { get => GetValue<int>((int)Columns.Text_kText); set => this[(int)Columns.Text_kText] = value; }
        public int Kunde_kKunde { get => GetValue<int>((int)Columns.Kunde_kKunde); set => this[(int)Columns.Kunde_kKunde] = value; }
        /// <summary>
        /// String columns cast the indexer's value with (string), while value columns go through
        /// GetValue&lt;T&gt;.
        /// </summary>
        public string BestellNr { get => (string)this[(int)Columns.BestellNr]; set => this[(int)Columns.BestellNr] = value; }
        public string Type { get => (string)this[(int)Columns.Type]; set => this[(int)Columns.Type] = value; }
        public string Anmerkung { get => (string)this[(int)Columns.Anmerkung]; set => this[(int)Columns.Anmerkung] = value; }
        public DateTime? Erstellt { get => GetValue<DateTime?>((int)Columns.Erstellt); set => this[(int)Columns.Erstellt] = value; }
        /// <summary>
        /// Zahlungsziel is the plain int column nZahlungsziel. Like every int here it is read
        /// through GetValue&lt;int&gt;, so converting the stored value is left to the base class.
        /// </summary>
        public int Zahlungsziel { get => GetValue<int>((int)Columns.Zahlungsziel); set => this[(int)Columns.Zahlungsziel] = value; }
        public int VersandArt_kVersandArt { get => GetValue<int>((int)Columns.VersandArt_kVersandArt); set => this[(int)Columns.VersandArt_kVersandArt] = value; }
        /// <summary>
        /// Amounts, Faktor and ZusatzGewicht are typed decimal.
        /// </summary>
        public decimal VersandBruttoPreis { get => GetValue<decimal>((int)Columns.VersandBruttoPreis); set => this[(int)Columns.VersandBruttoPreis] = value; }
        public decimal Rabatt { get => GetValue<decimal>((int)Columns.Rabatt); set => this[(int)Columns.Rabatt] = value; }
        /// <summary>
        /// InetBestellung is the int key kInetBestellung, separate from the text InetBestellNr that
        /// GetByShopId searches.
        /// </summary>
        public int InetBestellung { get => GetValue<int>((int)Columns.InetBestellung); set => this[(int)Columns.InetBestellung] = value; }
        public string VersandInfo { get => (string)this[(int)Columns.VersandInfo]; set => this[(int)Columns.VersandInfo] = value; }
        public DateTime? Versandt { get => GetValue<DateTime?>((int)Columns.Versandt); set => this[(int)Columns.Versandt] = value; }
        public string IdentCode { get => (string)this[(int)Columns.IdentCode]; set => this[(int)Columns.IdentCode] = value; }
        public string Beschreibung { get => (string)this[(int)Columns.Beschreibung]; set => this[(int)Columns.Beschreibung] = value; }
        public string Inet { get => (string)this[(int)Columns.Inet]; set => this[(int)Columns.Inet] = value; }
        public DateTime? Lieferdatum { get => GetValue<DateTime?>((int)Columns.Lieferdatum); set => this[(int)Columns.Lieferdatum] = value; }
        /// <summary>
        /// Bound to kBestellHinweis, the same column name as the key of TBestellHinweis.
        /// CreateNewBestellHinweis returns that key as long, while this property is an int.
        /// </summary>
        public int BestellHinweis { get => GetValue<int>((int)Columns.BestellHinweis); set => this[(int)Columns.BestellHinweis] = value; }
        public string Erloeskonto { get => (string)this[(int)Columns.Erloeskonto]; set => this[(int)Columns.Erloeskonto] = value; }
        public string Waehrung { get => (string)this[(int)Columns.Waehrung]; set => this[(int)Columns.Waehrung] = value; }
        /// <summary>
        /// Faktor, from fFaktor, is decimal like the amounts, so its value does not pass through
        /// double.
        /// </summary>
        public decimal Faktor { get => GetValue<decimal>((int)Columns.Faktor); set => this[(int)Columns.Faktor] = value; }
        /// <summary>
        /// An int here, while TAuftrag.Shop is a long for the kShop column of Verkauf.tAuftrag.
        /// </summary>
        public int Shop { get => GetValue<int>((int)Columns.Shop); set => this[(int)Columns.Shop] = value; }
        public int Firma { get => GetValue<int>((int)Columns.Firma); set => this[(int)Columns.Firma] = value; }
        public int Logistik { get => GetValue<int>((int)Columns.Logistik); set => this[(int)Columns.Logistik] = value; }
        /// <summary>
        /// Compared with JtlConnector.PlatformDraderel in GetByShopId, so orders with any other
        /// Platform are not found there.
        /// </summary>
        public int Platform { get => GetValue<int>((int)Columns.Platform); set => this[(int)Columns.Platform] = value; }
        /// <summary>
        /// Sprache is the int column kSprache, whereas TArtikelMerkmal.AddMerkmale works with long
        /// language ids.
        /// </summary>
        public int Sprache { get => GetValue<int>((int)Columns.Sprache); set => this[(int)Columns.Sprache] = value; }
        public decimal Gutschein { get => GetValue<decimal>((int)Columns.Gutschein); set => this[(int)Columns.Gutschein] = value; }
        public DateTime? Gedruckt { get => GetValue<DateTime?>((int)Columns.Gedruckt); set => this[(int)Columns.Gedruckt] = value; }
        public DateTime? MailVersandt { get => GetValue<DateTime?>((int)Columns.MailVersandt); set => this[(int)Columns.MailVersandt] = value; }
        /// <summary>
        /// The marketplace order number that GetByShopId searches, either exactly or as a prefix
        /// followed by a space.
        /// </summary>
        public string InetBestellNr { get => (string)this[(int)Columns.InetBestellNr]; set => this[(int)Columns.InetBestellNr] = value; }
        public int ZahlungsArt { get => GetValue<int>((int)Columns.ZahlungsArt); set => this[(int)Columns.ZahlungsArt] = value; }
        /// <summary>
        /// LieferAdresse and RechnungsAdresse are keys separate from Adresse_kAdresse, each with
        /// its own column.
        /// </summary>
        public int LieferAdresse { get => GetValue<int>((int)Columns.LieferAdresse); set => this[(int)Columns.LieferAdresse] = value; }
        public int RechnungsAdresse { get => GetValue<int>((int)Columns.RechnungsAdresse); set => this[(int)Columns.RechnungsAdresse] = value; }
        public int IGL { get => GetValue<int>((int)Columns.IGL); set => this[(int)Columns.IGL] = value; }
        /// <summary>
        /// Stored as an int in nUStFrei and cast to and from the UStFrei enum. An int with no
        /// matching member still casts and keeps its number.
        /// </summary>
        public UStFrei UStFrei { get => (UStFrei)GetValue<int>((int)Columns.UStFrei); set => this[(int)Columns.UStFrei] = (int)value; }
        public string Status { get => (string)this[(int)Columns.Status]; set => this[(int)Columns.Status] = value; }
        public DateTime? VersandMail { get => GetValue<DateTime?>((int)Columns.VersandMail); set => this[(int)Columns.VersandMail] = value; }
        public DateTime? ZahlungsMail { get => GetValue<DateTime?>((int)Columns.ZahlungsMail); set => this[(int)Columns.ZahlungsMail] = value; }
        public string UserName { get => (string)this[(int)Columns.UserName]; set => this[(int)Columns.UserName] = value; }
        public string Verwendungszweck { get => (string)this[(int)Columns.Verwendungszweck]; set => this[(int)Columns.Verwendungszweck] = value; }
        public decimal Skonto { get => GetValue<decimal>((int)Columns.Skonto); set => this[(int)Columns.Skonto] = value; }
        public int Color { get => GetValue<int>((int)Columns.Color); set => this[(int)Columns.Color] = value; }
        /// <summary>
        /// Storno stays an int from nStorno instead of going through DecodeIntBool, so values other
        /// than 0 and 1 are kept as they are. IGL and HatUpload are handled the same way.
        /// </summary>
        public int Storno { get => GetValue<int>((int)Columns.Storno); set => this[(int)Columns.Storno] = value; }
        public string ModulID { get => (string)this[(int)Columns.ModulID]; set => this[(int)Columns.ModulID] = value; }
        public int ZahlungsTyp { get => GetValue<int>((int)Columns.ZahlungsTyp); set => this[(int)Columns.ZahlungsTyp] = value; }
        public int HatUpload { get => GetValue<int>((int)Columns.HatUpload); set => this[(int)Columns.HatUpload] = value; }
        public decimal ZusatzGewicht { get => GetValue<decimal>((int)Columns.ZusatzGewicht); set => this[(int)Columns.ZusatzGewicht] = value; }
        /// <summary>
        /// Flag columns such as nKomplettAusgeliefert go through DecodeIntBool and EncodeIntBool,
        /// so callers only see true or false.
        /// </summary>
        public bool KomplettAusgeliefert { get => DecodeIntBool((int)Columns.KomplettAusgeliefert); set => EncodeIntBool((int)Columns.KomplettAusgeliefert, value); }
        /// <summary>
        /// Bezahlt is a date from dBezahlt, not a flag; a null value means the row carries no date.
        /// </summary>
        public DateTime? Bezahlt { get => GetValue<DateTime?>((int)Columns.Bezahlt); set => this[(int)Columns.Bezahlt] = value; }
        public long SplitBestellung { get => GetValue<long>((int)Columns.SplitBestellung); set => this[(int)Columns.SplitBestellung] = value; }
        public string PUIZahlungsdaten { get => (string)this[(int)Columns.PUIZahlungsdaten]; set => this[(int)Columns.PUIZahlungsdaten] = value; }
        public int Prio { get => GetValue<int>((int)Columns.Prio); set => this[(int)Columns.Prio] = value; }
        public string VersandlandISO { get => (string)this[(int)Columns.VersandlandISO]; set => this[(int)Columns.VersandlandISO] = value; }
        public string UstId { get => (string)this[(int)Columns.UstId]; set => this[(int)Columns.UstId] = value; }
        public bool Premium { get => DecodeIntBool((int)Columns.Premium); set => EncodeIntBool((int)Columns.Premium, value); }
        public int RueckhalteGrund { get => GetValue<int>((int)Columns.RueckhalteGrund); set => this[(int)Columns.RueckhalteGrund] = value; }
        /// <summary>
        /// Declared long? so the property can hold null; it is bound to the column cJfoid.
        /// </summary>
        public long? Jfoid { get => GetValue<long?>((int)Columns.Jfoid); set => this[(int)Columns.Jfoid] = value; }
        public int FulfillmentLieferant { get => GetValue<int>((int)Columns.FulfillmentLieferant); set => this[(int)Columns.FulfillmentLieferant] = value; }
        public string Kundenauftragsnummer { get => (string)this[(int)Columns.Kundenauftragsnummer]; set => this[(int)Columns.Kundenauftragsnummer] = value; }
        public string AmazonServiceLevel { get => (string)this[(int)Columns.AmazonServiceLevel]; set => this[(int)Columns.AmazonServiceLevel] = value; }
        /// <summary>
        /// IstReadOnly and IstExterneRechnung are integer flags decoded to bool, like Premium.
        /// </summary>
        public bool IstReadOnly { get => DecodeIntBool((int)Columns.IstReadOnly); set => EncodeIntBool((int)Columns.IstReadOnly, value); }
        public bool IstExterneRechnung { get => DecodeIntBool((int)Columns.IstExterneRechnung); set => EncodeIntBool((int)Columns.IstExterneRechnung, value); }
        public string Kampagne { get => (string)this[(int)Columns.Kampagne]; set => this[(int)Columns.Kampagne] = value; }
        public string KampagneParam { get => (string)this[(int)Columns.KampagneParam]; set => this[(int)Columns.KampagneParam] = value; }
        public string KampagneName { get => (string)this[(int)Columns.KampagneName]; set => this[(int)Columns.KampagneName] = value; }
        public string UserAgent { get => (string)this[(int)Columns.UserAgent]; set => this[(int)Columns.UserAgent] = value; }
        public string Referrer { get => (string)this[(int)Columns.Referrer]; set => this[(int)Columns.Referrer] = value; }
        /// <summary>
        /// Nullable like Jfoid and the dates; the other int members are not.
        /// </summary>
        public int? MaxLiefertage { get => GetValue<int?>((int)Columns.MaxLiefertage); set => this[(int)Columns.MaxLiefertage] = value; }

        /// <summary>
        /// Each call binds one enum index to its column. A wrong name or index here sends that
        /// property's value to another column, so this list has to stay in step with Columns.
        /// </summary>
        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kBestellung");
            // The prefixed foreign keys map to columns named table_key, such as tKunde_kKunde for
            // Kunde_kKunde.
            RegisterColumn((int)Columns.Rechnung_kRechnung, "tRechnung_kRechnung");
            RegisterColumn((int)Columns.Benutzer_kBenutzer, "tBenutzer_kBenutzer");
            RegisterColumn((int)Columns.Adresse_kAdresse, "tAdresse_kAdresse");
            RegisterColumn((int)Columns.Text_kText, "tText_kText");
            RegisterColumn((int)Columns.Kunde_kKunde, "tKunde_kKunde");
            RegisterColumn((int)Columns.BestellNr, "cBestellNr");
            RegisterColumn((int)Columns.Type, "cType");
            RegisterColumn((int)Columns.Anmerkung, "cAnmerkung");
            RegisterColumn((int)Columns.Erstellt, "dErstellt");
            RegisterColumn((int)Columns.Zahlungsziel, "nZahlungsziel");
            RegisterColumn((int)Columns.VersandArt_kVersandArt, "tVersandArt_kVersandArt");
            RegisterColumn((int)Columns.VersandBruttoPreis, "fVersandBruttoPreis");
            RegisterColumn((int)Columns.Rabatt, "fRabatt");
            RegisterColumn((int)Columns.InetBestellung, "kInetBestellung");
            RegisterColumn((int)Columns.VersandInfo, "cVersandInfo");
            RegisterColumn((int)Columns.Versandt, "dVersandt");
            RegisterColumn((int)Columns.IdentCode, "cIdentCode");
            RegisterColumn((int)Columns.Beschreibung, "cBeschreibung");
            RegisterColumn((int)Columns.Inet, "cInet");
            RegisterColumn((int)Columns.Lieferdatum, "dLieferdatum");
            RegisterColumn((int)Columns.BestellHinweis, "kBestellHinweis");
            RegisterColumn((int)Columns.Erloeskonto, "cErloeskonto");
            RegisterColumn((int)Columns.Waehrung, "cWaehrung");
            RegisterColumn((int)Columns.Faktor, "fFaktor");
            RegisterColumn((int)Columns.Shop, "kShop");
            RegisterColumn((int)Columns.Firma, "kFirma");
            RegisterColumn((int)Columns.Logistik, "kLogistik");
            // nPlatform backs Platform, the filter used by GetByShopId.
            RegisterColumn((int)Columns.Platform, "nPlatform");
            RegisterColumn((int)Columns.Sprache, "kSprache");
            RegisterColumn((int)Columns.Gutschein, "fGutschein");
            RegisterColumn((int)Columns.Gedruckt, "dGedruckt");
            RegisterColumn((int)Columns.MailVersandt, "dMailVersandt");
            // cInetBestellNr backs InetBestellNr, which GetByShopId matches.
            RegisterColumn((int)Columns.InetBestellNr, "cInetBestellNr");
            RegisterColumn((int)Columns.ZahlungsArt, "kZahlungsArt");
            RegisterColumn((int)Columns.LieferAdresse, "kLieferAdresse");
            RegisterColumn((int)Columns.RechnungsAdresse, "kRechnungsAdresse");
            RegisterColumn((int)Columns.IGL, "nIGL");
            // nUStFrei backs the UStFrei enum property as a plain integer.
            RegisterColumn((int)Columns.UStFrei, "nUStFrei");
            RegisterColumn((int)Columns.Status, "cStatus");
            RegisterColumn((int)Columns.VersandMail, "dVersandMail");
            RegisterColumn((int)Columns.ZahlungsMail, "dZahlungsMail");
            RegisterColumn((int)Columns.UserName, "cUserName");
            RegisterColumn((int)Columns.Verwendungszweck, "cVerwendungszweck");
            RegisterColumn((int)Columns.Skonto, "fSkonto");
            RegisterColumn((int)Columns.Color, "kColor");
            RegisterColumn((int)Columns.Storno, "nStorno");
            RegisterColumn((int)Columns.ModulID, "cModulID");
            RegisterColumn((int)Columns.ZahlungsTyp, "nZahlungsTyp");
            RegisterColumn((int)Columns.HatUpload, "nHatUpload");
            RegisterColumn((int)Columns.ZusatzGewicht, "fZusatzGewicht");
            RegisterColumn((int)Columns.KomplettAusgeliefert, "nKomplettAusgeliefert");
            RegisterColumn((int)Columns.Bezahlt, "dBezahlt");
            RegisterColumn((int)Columns.SplitBestellung, "kSplitBestellung");
            RegisterColumn((int)Columns.PUIZahlungsdaten, "cPUIZahlungsdaten");
            RegisterColumn((int)Columns.Prio, "nPrio");
            RegisterColumn((int)Columns.VersandlandISO, "cVersandlandISO");
            RegisterColumn((int)Columns.UstId, "cUstId");
            RegisterColumn((int)Columns.Premium, "nPremium");
            RegisterColumn((int)Columns.RueckhalteGrund, "kRueckhalteGrund");
            RegisterColumn((int)Columns.Jfoid, "cJfoid");
            RegisterColumn((int)Columns.FulfillmentLieferant, "kFulfillmentLieferant");
            RegisterColumn((int)Columns.Kundenauftragsnummer, "cKundenauftragsnummer");
            RegisterColumn((int)Columns.AmazonServiceLevel, "cAmazonServiceLevel");
            RegisterColumn((int)Columns.IstReadOnly, "nIstReadOnly");
            RegisterColumn((int)Columns.IstExterneRechnung, "nIstExterneRechnung");
            RegisterColumn((int)Columns.Kampagne, "cKampagne");
            RegisterColumn((int)Columns.KampagneParam, "cKampagneParam");
            RegisterColumn((int)Columns.KampagneName, "cKampagneName");
            RegisterColumn((int)Columns.UserAgent, "cUserAgent");
            RegisterColumn((int)Columns.Referrer, "cReferrer");
            // nMaxLiefertage is the last column mapped; its nullable int property lets the row
            // carry no value.
            RegisterColumn((int)Columns.MaxLiefertage, "nMaxLiefertage");
        }

        /// <summary>
        /// The Wawi order of a marketplace order that has no unicorn entry: matched by the marketplace order
        /// number, alone or followed by the carrier name.
        /// </summary>
        public static TBestellung GetByShopId(DatabaseConnector wawi, DatabaseConnector unicorn, Draderel.Common.Database.Unicorn.UShop shop, Bestellung bestellung)
        {
            // A null order, or one without a ShopId, returns null before any query.
            if (bestellung == null || !TextUtils.HasContent(bestellung.ShopId))
                return null;
            // The exact match is tried first, and LIKE ShopId + " %" runs only when it finds
            // nothing. With ShopId "12345", "12345 DHL" matches the second query, but "123456"
            // does not, because a space must follow the number. When several rows match,
            // ExecuteFirst returns one of them.
            return wawi.Select<TBestellung>().Where(Columns.Platform, JtlConnector.PlatformDraderel).Where(Columns.InetBestellNr, bestellung.ShopId).ExecuteFirst()
                ?? wawi.Select<TBestellung>().Where(Columns.Platform, JtlConnector.PlatformDraderel).Where(Columns.InetBestellNr, "LIKE", bestellung.ShopId + " %").ExecuteFirst();
        }
    }
}
