/*
 * Static helpers that run the database's stored procedures for orders, order items, customers,
 * addresses, attributes, number ranges and key generation, each taking a DatabaseConnector as its
 * first argument. Most methods copy an entity's properties into a list of named, typed Parameter
 * objects and call ExecuteProcedure. Create calls then read the generated key back from an output
 * parameter or out value onto the entity's Id. The single-entity customer and address overloads
 * wrap the entity in a one-element list and delegate to the list overload, and KundeUpdate chains
 * into AdresseUpdate when contact fields are filled. AddOrUpdateAttribut keeps a stored attribute
 * value list in step with an incoming list, marking values that vanished with a suffix instead of
 * removing them. The class holds no state of its own; all state lives in the database and in the
 * entities passed in, several of which are modified by these calls.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;
using System;

namespace Draderel.Wawi.JTL.Procedures
{
    public static class Wawi
    {
        /// <summary>
        /// Uses the dictionary overload of ExecuteProcedure, so no output list or trailing numeric
        /// argument is given; the order key is passed on its own with xBestellungen as null.
        /// </summary>
        public static void BestellungEckdatenAktualisieren(DatabaseConnector wawi, long bestellungId)
        {
            // nKomplettAusgeliefertNichtBerechnen is always sent as 0 here; callers cannot change
            // it through this method.
            wawi.ExecuteProcedure("spBestellungEckdatenAktualisieren", new Dictionary<string, object>
            {
                { "xBestellungen", null },
                { "kBestellung", bestellungId },
                { "nKomplettAusgeliefertNichtBerechnen", 0 }
            });
        }

        /// <summary>
        /// Gibt einen Primary Key für eine bestimmte JTL Tabelle zurück. Die benötigte Prozedur unterstützt nur diese
        /// spezielle Tabellenstruktur, die bei JTL üblich ist.
        /// </summary>
        /// <param name="wawi"></param>
        /// <param name="tablename"></param>
        /// <returns></returns>
        public static long GetAndUpdatePk(DatabaseConnector wawi, string tablename)
        {
            // retval starts at 0 and seeds the output parameter, so 0 is returned unchanged when
            // the procedure leaves kId null.
            long retval = 0;
            // The table name goes in as cName; the procedure decides from it which counter to read
            // and advance.
            var inParams = new List<Parameter>
                               {
                                   new Parameter {Name = "cName", Value = tablename, Type = SqlDbType.VarChar}
                               };
            // The output entry is declared as Int while the method returns long, so the value is
            // widened through Convert.ToInt64 below.
            var outParams = new List<Parameter>
                                {
                                    new Parameter {Name = "kId", Value = retval, Type = SqlDbType.Int}
                                };

            // The code afterwards reads Value from the kId entry of outParams, so this call is
            // expected to write the procedure's output back into that same list object.
            wawi.ExecuteProcedure("spGetAndUpdatePK", inParams, outParams, 30);

            // Hole Ergebniss des OUT Parameters
            object kIdStr = outParams
                .Where(o => o.Name.Equals("kId"))
                .Select(o => o.Value)
                .First();

            // Only InvalidCastException is caught. Convert.ToInt64 throws it for DBNull.Value, so
            // a database null from the procedure leads to the GetNextPk fallback, while a plain
            // null skips conversion and returns 0. Other failures, such as FormatException for a
            // non-numeric string, are not caught and reach the caller.
            try
            {
                if (kIdStr != null)
                {
                    retval = Convert.ToInt64(kIdStr);
                }
            }
            catch (InvalidCastException)
            {
                // The fallback reads the table's current maximum key instead of the counter, so
                // its result is not stored back anywhere by this method.
                retval = GetNextPk(wawi, tablename);
            }

            return retval;
        }

        /// <summary>
        /// Finds the table's primary key column through INFORMATION_SCHEMA and returns one more
        /// than that column's current maximum. Example: a key column whose largest value is 41
        /// gives 42. It returns -1 when no primary key column is found.
        /// </summary>
        private static long GetNextPk(DatabaseConnector wawi, string tablename)
        {
            // A null table name becomes empty so the Replace calls below cannot throw; an empty
            // name matches no row in the metadata query, which leads to the -1 result.
            string safeTablename = tablename ?? string.Empty;
            // Single quotes in the name are doubled so the value stays inside the T-SQL string
            // literal; string.Empty is passed as the default the call may fall back to.
            var primaryKeyColumn = wawi.Execute<string>(
                @"SELECT COLUMN_NAME
            FROM INFORMATION_SCHEMA.KEY_COLUMN_USAGE
                WHERE OBJECTPROPERTY(OBJECT_ID(CONSTRAINT_SCHEMA + '.' + QUOTENAME(CONSTRAINT_NAME)), 'IsPrimaryKey') = 1
            AND TABLE_NAME = '" + safeTablename.Replace("'", "''") + "'", string.Empty);

            // Without a key column there is nothing to take a maximum of, so the method stops
            // before building the second query.
            if (!primaryKeyColumn.HasContent())
            {
                return -1;
            }

            // Closing brackets are doubled so column and table names stay inside their [ ]
            // identifier quotes. -1 is passed as the default, so if that value comes back the
            // result is -1 + 1 = 0.
            return wawi.Execute(
                "SELECT MAX([" + primaryKeyColumn.Replace("]", "]]") + "]) FROM [" + safeTablename.Replace("]", "]]") + "]", -1) + 1;
        }

        #region Bestelllung

        /// <summary>
        /// Creates an order through spBestellungAnlegen and writes the new key back to
        /// tBestellung.Id. Premium is set to false on the caller's object first, so nPremium is
        /// always sent as false and the object keeps that value afterwards.
        /// </summary>
        public static void BestellungAnlegen(DatabaseConnector wawi, TBestellung tBestellung)
        {
            tBestellung.Premium = false;
            // Null strings get defaults before Cut is applied: Type becomes "B", Beschreibung and
            // Inet become "N", Waehrung becomes "EUR", and most other text fields become empty.
            // Erstellt falls back to DateTime.Now, and a Firma of 0 or less is sent as 1 (0 gives
            // 1, 3 stays 3). cJfoid is always null, bool flags are sent as 1 or 0, and UStFrei is
            // cast to int. Fields such as Kampagne, UserAgent or UstId have neither default nor
            // Cut, so null reaches the call as is.
            var inParams = new List<Parameter>
				{
					new Parameter {Name = "kRechnung", Value = tBestellung.Rechnung_kRechnung, Type = SqlDbType.Int},
					new Parameter {Name = "kBenutzer", Value = tBestellung.Benutzer_kBenutzer, Type = SqlDbType.Int},
					new Parameter {Name = "kAdresse", Value = tBestellung.Adresse_kAdresse, Type = SqlDbType.Int},
					new Parameter {Name = "kText", Value = tBestellung.Text_kText, Type = SqlDbType.Int},
					new Parameter {Name = "kKunde", Value = tBestellung.Kunde_kKunde, Type = SqlDbType.Int},
					new Parameter{Name = "cBestellNr", Value = (tBestellung.BestellNr ?? string.Empty).Cut(40, trim: true), Type = SqlDbType.VarChar},
					new Parameter{Name ="cType", Value = (tBestellung.Type ?? "B").Cut(1, trim: true), Type = SqlDbType.Char},
					new Parameter{Name = "cAnmerkung", Value = (tBestellung.Anmerkung ?? string.Empty).Cut(4500, points: Points.Dot, trim: true), Type = SqlDbType.VarChar},
					new Parameter{Name = "dErstellt", Value = tBestellung.Erstellt ?? DateTime.Now, Type = SqlDbType.DateTime},
					new Parameter{Name = "nZahlungsziel", Value = tBestellung.Zahlungsziel, Type = SqlDbType.TinyInt},
					new Parameter{Name = "kVersandArt", Value = tBestellung.VersandArt_kVersandArt, Type = SqlDbType.Int},
					new Parameter{Name = "fVersandBruttoPreis", Value = tBestellung.VersandBruttoPreis, Type = SqlDbType.Decimal},
					new Parameter{Name = "fRabatt", Value = tBestellung.Rabatt, Type = SqlDbType.Decimal},
					new Parameter{Name = "kInetBestellung", Value = tBestellung.InetBestellung, Type = SqlDbType.Int},
					new Parameter{Name = "cVersandInfo", Value = (tBestellung.VersandInfo ?? string.Empty).Cut(255, points: Points.Dot, trim: true), Type = SqlDbType.VarChar},
					new Parameter{Name = "dVersandt", Value = tBestellung.Versandt, Type = SqlDbType.DateTime},
					new Parameter{Name = "cIdentCode", Value = (tBestellung.IdentCode ?? string.Empty).Cut(255, points: Points.Dot, trim: true), Type = SqlDbType.VarChar},
					new Parameter{Name = "cBeschreibung", Value = (tBestellung.Beschreibung ?? "N").Cut(1, trim: true), Type = SqlDbType.Char},
					new Parameter{Name = "cInet", Value = (tBestellung.Inet ?? "N").Cut(1, trim: true), Type = SqlDbType.Char},
					new Parameter{Name = "dLieferdatum", Value = tBestellung.Lieferdatum, Type = SqlDbType.DateTime},
					new Parameter{Name = "kBestellHinweis", Value = tBestellung.BestellHinweis, Type = SqlDbType.Int},
					new Parameter{Name = "cErloeskonto", Value = (tBestellung.Erloeskonto ?? string.Empty).Cut(64, points: Points.Dot, trim: true), Type = SqlDbType.VarChar},
					new Parameter{Name = "cWaehrung", Value = (tBestellung.Waehrung ?? "EUR").Cut(20, points: Points.Dot, trim: true), Type = SqlDbType.VarChar},
					new Parameter{Name = "fFaktor", Value = tBestellung.Faktor, Type = SqlDbType.Decimal},
					new Parameter{Name = "kShop", Value = tBestellung.Shop, Type = SqlDbType.Int},
					new Parameter{Name = "kFirma", Value = tBestellung.Firma > 0 ? tBestellung.Firma : 1, Type = SqlDbType.Int},
					new Parameter{Name = "kLogistik", Value = tBestellung.Logistik, Type = SqlDbType.Int},
					new Parameter{Name = "nPlatform", Value = tBestellung.Platform, Type = SqlDbType.TinyInt},
					new Parameter{Name = "kSprache", Value = tBestellung.Sprache, Type = SqlDbType.Int},
					new Parameter{Name = "fGutschein", Value = tBestellung.Gutschein, Type = SqlDbType.Decimal},
					new Parameter{Name = "dGedruckt", Value = tBestellung.Gedruckt, Type = SqlDbType.DateTime},
					new Parameter{Name = "dMailVersandt", Value = tBestellung.MailVersandt, Type = SqlDbType.DateTime},
					new Parameter{Name = "cInetBestellnr", Value = (tBestellung.InetBestellNr ?? string.Empty).Cut(50, trim: true), Type = SqlDbType.VarChar},
					new Parameter{Name = "kZahlungsArt", Value = tBestellung.ZahlungsArt, Type = SqlDbType.Int},
					new Parameter{Name = "kLieferAdresse", Value = tBestellung.LieferAdresse, Type = SqlDbType.Int},
					new Parameter{Name = "kRechnungsAdresse", Value = tBestellung.RechnungsAdresse, Type = SqlDbType.Int},
					new Parameter{Name = "nIGL", Value = tBestellung.IGL, Type = SqlDbType.TinyInt},
					new Parameter{Name = "nUStFrei", Value = (int) tBestellung.UStFrei, Type = SqlDbType.TinyInt},
					new Parameter{Name = "cStatus", Value = (tBestellung.Status ?? string.Empty).Cut(255, points: Points.Dot, trim: true), Type = SqlDbType.VarChar},
					new Parameter{Name = "dVersandMail", Value = tBestellung.VersandMail, Type = SqlDbType.DateTime},
					new Parameter{Name = "dZahlungsMail", Value = tBestellung.ZahlungsMail, Type = SqlDbType.DateTime},
					new Parameter{Name =  "cUserName", Value = (tBestellung.UserName ?? string.Empty).Cut(255, points: Points.Dot, trim: true), Type = SqlDbType.VarChar},
					new Parameter{Name = "cVerwendungszweck", Value = (tBestellung.Verwendungszweck ?? string.Empty).Cut(255, points: Points.Dot, trim: true), Type = SqlDbType.VarChar},
					new Parameter{Name = "fSkonto", Value = tBestellung.Skonto, Type = SqlDbType.Decimal},
					new Parameter{Name = "kColor", Value = tBestellung.Color, Type = SqlDbType.Int},
					new Parameter{Name ="nStorno", Value = tBestellung.Storno, Type = SqlDbType.TinyInt},
					new Parameter{Name = "cModulID", Value = (tBestellung.ModulID ?? string.Empty).Cut(255, points: Points.Dot, trim: true), Type = SqlDbType.VarChar},
					new Parameter{Name = "nZahlungsTyp", Value = tBestellung.ZahlungsTyp, Type = SqlDbType.Int},
					new Parameter{Name = "nHatUpload", Value = tBestellung.HatUpload, Type = SqlDbType.Int},
					new Parameter{Name = "fZusatzGewicht", Value = tBestellung.ZusatzGewicht, Type = SqlDbType.Decimal},
					new Parameter{Name = "nKomplettAusgeliefert", Value = tBestellung.KomplettAusgeliefert, Type = SqlDbType.TinyInt},
					new Parameter{Name = "dBezahlt", Value = tBestellung.Bezahlt, Type = SqlDbType.DateTime},
					new Parameter{Name = "kSplitBestellung", Value = tBestellung.SplitBestellung, Type = SqlDbType.Int},
					new Parameter{Name = "cPUIZahlungsdaten", Value = (tBestellung.PUIZahlungsdaten ?? string.Empty), Type = SqlDbType.VarChar},
					new Parameter{Name = "nPrio", Value = tBestellung.Prio, Type = SqlDbType.TinyInt},
					new Parameter{Name = "cVersandlandISO", Value = tBestellung.VersandlandISO, Type = SqlDbType.VarChar},
					new Parameter{Name = "cUstId", Value = tBestellung.UstId, Type = SqlDbType.VarChar},
					new Parameter{Name = "nPremium", Value = tBestellung.Premium, Type = SqlDbType.TinyInt},
					new Parameter{Name = "kRueckhalteGrund", Value = tBestellung.RueckhalteGrund, Type = SqlDbType.Int},
					new Parameter{Name = "cJfoid", Value = null, Type = SqlDbType.VarChar},
					new Parameter{Name = "kFulfillmentLieferant", Value = tBestellung.FulfillmentLieferant, Type = SqlDbType.Int},
					new Parameter{Name = "cKundenauftragsnummer", Value = tBestellung.Kundenauftragsnummer, Type = SqlDbType.VarChar},
					new Parameter{Name = "cAmazonServiceLevel", Value = tBestellung.AmazonServiceLevel, Type = SqlDbType.VarChar},
					new Parameter{Name = "nIstReadOnly", Value = tBestellung.IstReadOnly ? 1 : 0, Type = SqlDbType.Bit},
					new Parameter{Name = "nIstExterneRechnung", Value = tBestellung.IstExterneRechnung ? 1 : 0, Type = SqlDbType.Bit},
					new Parameter{Name = "cKampagne", Value = tBestellung.Kampagne, Type = SqlDbType.VarChar},
					new Parameter{Name = "cKampagneParam", Value = tBestellung.KampagneParam, Type = SqlDbType.VarChar},
					new Parameter{Name = "cKampagneName", Value = tBestellung.KampagneName, Type = SqlDbType.VarChar},
					new Parameter{Name = "cUserAgent", Value = tBestellung.UserAgent, Type = SqlDbType.VarChar},
					new Parameter{Name = "cReferrer", Value = tBestellung.Referrer, Type = SqlDbType.VarChar},
					new Parameter{Name = "nMaxLiefertage", Value = tBestellung.MaxLiefertage, Type = SqlDbType.Int}
				};

            // The output parameter is seeded with the current Id; its Value is read back after the
            // call.
            var outparams = new List<Parameter>
				{
					new Parameter{Name = "kBestellung", Value = tBestellung.Id, Type = SqlDbType.Int}
				};

            // The same list object is passed in, so the key written by the procedure is found in
            // outparams afterwards.
            wawi.ExecuteProcedure("spBestellungAnlegen", inParams, outparams, 30);

            // Hole Ergebniss des OUT Parameters
            object kBestellung = outparams
                .Where(o => o.Name.Equals("kBestellung"))
                .Select(o => o.Value)
                .First();

            // A null output leaves Id unchanged. There is no catch here, so a DBNull.Value output
            // makes Convert.ToInt64 throw InvalidCastException to the caller, unlike
            // GetAndUpdatePk.
            if (kBestellung != null)
            {
                tBestellung.Id = Convert.ToInt64(kBestellung);
            }
        }

        /// <summary>
        /// Updates an existing order through spBestellungAendern, keyed by tBestellung.Id, with
        /// nothing read back. Premium is forced to false on the caller's object as in
        /// BestellungAnlegen. The field mapping is a separate copy of the one in BestellungAnlegen,
        /// so a change in one list does not reach the other.
        /// </summary>
        public static void BestellungAendern(DatabaseConnector wawi, TBestellung tBestellung,
            ShopSettings shopSettings, DatabaseConnector unicorn, UShop shop, Bestellung bestellung)
        {
            tBestellung.Premium = false;
            // Differs from the create list by leading with xBestellung as null XML and kBestellung
            // as the key. nIstReadOnly and nIstExterneRechnung are not in this initializer; they
            // are appended below.
            var inParams = new List<Parameter>
				{
					new Parameter {Name = "xBestellung", Value = null, Type = SqlDbType.Xml},
					new Parameter {Name = "kBestellung", Value = tBestellung.Id, Type = SqlDbType.Int},
					new Parameter {Name = "kRechnung", Value = tBestellung.Rechnung_kRechnung, Type = SqlDbType.Int},
					new Parameter {Name = "kBenutzer", Value = tBestellung.Benutzer_kBenutzer, Type = SqlDbType.Int},
					new Parameter {Name = "kAdresse", Value = tBestellung.Adresse_kAdresse, Type = SqlDbType.Int},
					new Parameter {Name = "kText", Value = tBestellung.Text_kText, Type = SqlDbType.Int},
					new Parameter {Name = "kKunde", Value = tBestellung.Kunde_kKunde, Type = SqlDbType.Int},
					new Parameter{Name = "cBestellNr", Value = (tBestellung.BestellNr ?? string.Empty).Cut(40, trim: true), Type = SqlDbType.VarChar},
					new Parameter{Name ="cType", Value = (tBestellung.Type ?? "B").Cut(1, trim: true), Type = SqlDbType.Char},
					new Parameter{Name = "cAnmerkung", Value = (tBestellung.Anmerkung ?? string.Empty).Cut(4500, points: Points.Dot, trim: true), Type = SqlDbType.VarChar},
					new Parameter{Name = "dErstellt", Value = tBestellung.Erstellt ?? DateTime.Now, Type = SqlDbType.DateTime},
					new Parameter{Name = "nZahlungsziel", Value = tBestellung.Zahlungsziel, Type = SqlDbType.TinyInt},
					new Parameter{Name = "kVersandArt", Value = tBestellung.VersandArt_kVersandArt, Type = SqlDbType.Int},
					new Parameter{Name = "fVersandBruttoPreis", Value = tBestellung.VersandBruttoPreis, Type = SqlDbType.Decimal},
					new Parameter{Name = "fRabatt", Value = tBestellung.Rabatt, Type = SqlDbType.Decimal},
					new Parameter{Name = "kInetBestellung", Value = tBestellung.InetBestellung, Type = SqlDbType.Int},
					new Parameter{Name = "cVersandInfo", Value = (tBestellung.VersandInfo ?? string.Empty).Cut(255, points: Points.Dot, trim: true), Type = SqlDbType.VarChar},
					new Parameter{Name = "dVersandt", Value = tBestellung.Versandt, Type = SqlDbType.DateTime},
					new Parameter{Name = "cIdentCode", Value = (tBestellung.IdentCode ?? string.Empty).Cut(255, points: Points.Dot, trim: true), Type = SqlDbType.VarChar},
					new Parameter{Name = "cBeschreibung", Value = (tBestellung.Beschreibung ?? "N").Cut(1, trim: true), Type = SqlDbType.Char},
					new Parameter{Name = "cInet", Value = (tBestellung.Inet ?? "N").Cut(1, trim: true), Type = SqlDbType.Char},
					new Parameter{Name = "dLieferdatum", Value = tBestellung.Lieferdatum, Type = SqlDbType.DateTime},
					new Parameter{Name = "kBestellHinweis", Value = tBestellung.BestellHinweis, Type = SqlDbType.Int},
					new Parameter{Name = "cErloeskonto", Value = (tBestellung.Erloeskonto ?? string.Empty).Cut(64, points: Points.Dot, trim: true), Type = SqlDbType.VarChar},
					new Parameter{Name = "cWaehrung", Value = (tBestellung.Waehrung ?? "EUR").Cut(20, points: Points.Dot, trim: true), Type = SqlDbType.VarChar},
					new Parameter{Name = "fFaktor", Value = tBestellung.Faktor, Type = SqlDbType.Decimal},
					new Parameter{Name = "kShop", Value = tBestellung.Shop, Type = SqlDbType.Int},
					new Parameter{Name = "kFirma", Value = tBestellung.Firma > 0 ? tBestellung.Firma : 1, Type = SqlDbType.Int},
					new Parameter{Name = "kLogistik", Value = tBestellung.Logistik, Type = SqlDbType.Int},
					new Parameter{Name = "nPlatform", Value = tBestellung.Platform, Type = SqlDbType.TinyInt},
					new Parameter{Name = "kSprache", Value = tBestellung.Sprache, Type = SqlDbType.Int},
					new Parameter{Name = "fGutschein", Value = tBestellung.Gutschein, Type = SqlDbType.Decimal},
					new Parameter{Name = "dGedruckt", Value = tBestellung.Gedruckt, Type = SqlDbType.DateTime},
					new Parameter{Name = "dMailVersandt", Value = tBestellung.MailVersandt, Type = SqlDbType.DateTime},
					new Parameter{Name = "cInetBestellnr", Value = (tBestellung.InetBestellNr ?? string.Empty).Cut(50, trim: true), Type = SqlDbType.VarChar},
					new Parameter{Name = "kZahlungsArt", Value = tBestellung.ZahlungsArt, Type = SqlDbType.Int},
					new Parameter{Name = "kLieferAdresse", Value = tBestellung.LieferAdresse, Type = SqlDbType.Int},
					new Parameter{Name = "kRechnungsAdresse", Value = tBestellung.RechnungsAdresse, Type = SqlDbType.Int},
					new Parameter{Name = "nIGL", Value = tBestellung.IGL, Type = SqlDbType.TinyInt},
					new Parameter{Name = "nUStFrei", Value = (int) tBestellung.UStFrei, Type = SqlDbType.TinyInt},
					new Parameter{Name = "cStatus", Value = (tBestellung.Status ?? string.Empty).Cut(255, points: Points.Dot, trim: true), Type = SqlDbType.VarChar},
					new Parameter{Name = "dVersandMail", Value = tBestellung.VersandMail, Type = SqlDbType.DateTime},
					new Parameter{Name = "dZahlungsMail", Value = tBestellung.ZahlungsMail, Type = SqlDbType.DateTime},
					new Parameter{Name =  "cUserName", Value = (tBestellung.UserName ?? string.Empty).Cut(255, points: Points.Dot, trim: true), Type = SqlDbType.VarChar},
					new Parameter{Name = "cVerwendungszweck", Value = (tBestellung.Verwendungszweck ?? string.Empty).Cut(255, points: Points.Dot, trim: true), Type = SqlDbType.VarChar},
					new Parameter{Name = "fSkonto", Value = tBestellung.Skonto, Type = SqlDbType.Decimal},
					new Parameter{Name = "kColor", Value = tBestellung.Color, Type = SqlDbType.Int},
					new Parameter{Name ="nStorno", Value = tBestellung.Storno, Type = SqlDbType.TinyInt},
					new Parameter{Name = "cModulID", Value = (tBestellung.ModulID ?? string.Empty).Cut(255, points: Points.Dot, trim: true), Type = SqlDbType.VarChar},
					new Parameter{Name = "nZahlungsTyp", Value = tBestellung.ZahlungsTyp, Type = SqlDbType.Int},
					new Parameter{Name = "nHatUpload", Value = tBestellung.HatUpload, Type = SqlDbType.Int},
					new Parameter{Name = "fZusatzGewicht", Value = tBestellung.ZusatzGewicht, Type = SqlDbType.Decimal},
					new Parameter{Name = "nKomplettAusgeliefert", Value = tBestellung.KomplettAusgeliefert, Type = SqlDbType.TinyInt},
					new Parameter{Name = "dBezahlt", Value = tBestellung.Bezahlt, Type = SqlDbType.DateTime},
					new Parameter{Name = "kSplitBestellung", Value = tBestellung.SplitBestellung, Type = SqlDbType.Int},
					new Parameter{Name = "cPUIZahlungsdaten", Value = (tBestellung.PUIZahlungsdaten ?? string.Empty), Type = SqlDbType.VarChar},
					new Parameter{Name = "nPrio", Value = tBestellung.Prio, Type = SqlDbType.TinyInt},
					new Parameter{Name = "cVersandlandISO", Value = tBestellung.VersandlandISO, Type = SqlDbType.VarChar},
					new Parameter{Name = "cUstId", Value = tBestellung.UstId, Type = SqlDbType.VarChar},
					new Parameter{Name = "nPremium", Value = tBestellung.Premium, Type = SqlDbType.TinyInt},
					new Parameter{Name = "kRueckhalteGrund", Value = tBestellung.RueckhalteGrund, Type = SqlDbType.Int},
					new Parameter{Name = "cJfoid", Value = null, Type = SqlDbType.VarChar},
					new Parameter{Name = "kFulfillmentLieferant", Value = tBestellung.FulfillmentLieferant, Type = SqlDbType.Int},
					new Parameter{Name = "cKundenauftragsnummer", Value = tBestellung.Kundenauftragsnummer, Type = SqlDbType.VarChar},
					new Parameter{Name = "cAmazonServiceLevel", Value = tBestellung.AmazonServiceLevel, Type = SqlDbType.VarChar},
					new Parameter{Name = "cKampagne", Value = tBestellung.Kampagne, Type = SqlDbType.VarChar},
					new Parameter{Name = "cKampagneParam", Value = tBestellung.KampagneParam, Type = SqlDbType.VarChar},
					new Parameter{Name = "cKampagneName", Value = tBestellung.KampagneName, Type = SqlDbType.VarChar},
					new Parameter{Name = "cUserAgent", Value = tBestellung.UserAgent, Type = SqlDbType.VarChar},
					new Parameter{Name = "cReferrer", Value = tBestellung.Referrer, Type = SqlDbType.VarChar},
                    new Parameter{Name = "nMaxLiefertage", Value = tBestellung.MaxLiefertage, Type = SqlDbType.Int}
				};

            // Each flag is added in its own try, so an exception while building it is logged as a
            // warning and only that parameter is left out; the procedure is still called. Both end
            // up after nMaxLiefertage in the list.
            try
            {
                inParams.Add(new Parameter { Name = "nIstReadOnly", Value = tBestellung.IstReadOnly ? 1 : 0, Type = SqlDbType.Bit });
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            try
            {
                inParams.Add(new Parameter { Name = "nIstExterneRechnung", Value = tBestellung.IstExterneRechnung ? 1 : 0, Type = SqlDbType.Bit });
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }


            // An empty output list is passed because the update returns nothing that this method
            // uses.
            var outparams = new List<Parameter>();

            wawi.ExecuteProcedure("spBestellungAendern", inParams, outparams, 30);
        }

        /// <summary>
        /// Deletes one order by key through the dictionary overload, with xBestellung passed as
        /// null.
        /// </summary>
        public static void BestellungLoeschen(DatabaseConnector wawi, long id)
        {
            wawi.ExecuteProcedure("spBestellungLoeschen", new Dictionary<string, object>
			{
				{ "xBestellung", null },
				{ "kBestellung", id }
			});
        }

        /// <summary>
        /// Deletes a sales order through Verkauf.spAuftragLoeschen, noting who deleted it and why.
        /// </summary>
        public static void AuftragLoeschen(DatabaseConnector wawi, long auftragId, int benutzer, int grund, string kommentar)
        {
            // The procedure name is schema-qualified. The four inputs are passed as typed
            // parameters, and an empty output list is given because nothing is read back.
            wawi.ExecuteProcedure("Verkauf.spAuftragLoeschen", new List<Parameter>
            {
                new Parameter { Name = "kAuftrag", Value = auftragId, Type = SqlDbType.Int },
                new Parameter { Name = "kBenutzer", Value = benutzer, Type = SqlDbType.Int },
                new Parameter { Name = "kLoeschGrund", Value = grund, Type = SqlDbType.Int },
                new Parameter { Name = "cKommentar", Value = kommentar, Type = SqlDbType.VarChar }
            }, new List<Parameter>(), 30);
        }

        #endregion

        #region Bestelllungspos

        /// <summary>
        /// Creates one order item through spBestellposAnlegen and writes the new key back to
        /// tBestellpos.Id. isStuecklistenKinde defaults to false and only changes the
        /// nEckDatenNichtAktualisieren value sent with the call.
        /// </summary>
        public static void BestellposAnlegen(DatabaseConnector wawi, TBestellpos tBestellpos, bool isStuecklistenKinde = false)
        {
            // Bestellung_kBestellung links the item to its order, so the order needs a key first,
            // for example from BestellungAnlegen. The flag is sent as 1 when isStuecklistenKinde
            // is true and as 0 otherwise.
            var inParams = new List<Parameter>
				{
					new Parameter{Name = "kArtikel", Value = tBestellpos.Artikel_kArtikel, Type = SqlDbType.Int},
					new Parameter{Name = "kBestellung", Value = tBestellpos.Bestellung_kBestellung, Type = SqlDbType.Int},
					new Parameter{Name = "fVKPreis", Value = tBestellpos.VKPreis, Type = SqlDbType.Decimal},
					new Parameter{Name = "fMwSt", Value = tBestellpos.MwSt, Type = SqlDbType.Decimal},
					new Parameter{Name = "nAnzahl", Value = tBestellpos.Anzahl, Type = SqlDbType.Decimal},
					new Parameter{Name = "fRabatt", Value = tBestellpos.Rabatt, Type = SqlDbType.Decimal},
					new Parameter{Name = "cString", Value = (tBestellpos.String ?? string.Empty).Cut(255, trim: true), Type = SqlDbType.VarChar},
					new Parameter{Name = "fVKNetto", Value = tBestellpos.VKNetto, Type = SqlDbType.Decimal},
					new Parameter{Name = "cArtNr", Value = (tBestellpos.ArtNr ?? string.Empty).Cut(100, trim: true), Type = SqlDbType.VarChar},
					new Parameter{Name = "nType", Value = tBestellpos.Type, Type = SqlDbType.TinyInt},
					new Parameter{Name = "cHinweis", Value = tBestellpos.Hinweis.Cut(2000, points: Points.Dot, trim: true), Type = SqlDbType.VarChar},
					new Parameter{Name = "nHatUpload", Value = tBestellpos.HatUpload, Type = SqlDbType.Int},
					new Parameter{Name = "cUnique", Value = tBestellpos.Unique.Cut(30, trim: true), Type = SqlDbType.VarChar},
					new Parameter{Name = "kKonfigitem", Value = tBestellpos.Konfigitem, Type = SqlDbType.Int},
					new Parameter{Name = "nDropshipping", Value = tBestellpos.Dropshipping, Type = SqlDbType.TinyInt},
					new Parameter{Name = "fEkNetto", Value = tBestellpos.EKNetto, Type = SqlDbType.Decimal},
					new Parameter{Name = "cOrderItemId", Value = (tBestellpos.OrderItemId ?? string.Empty).Cut(255, points: Points.Dot, trim: true), Type = SqlDbType.VarChar},
					new Parameter{Name = "cItemId", Value = (tBestellpos.ItemID ?? string.Empty).Cut(255, points: Points.Dot, trim: true), Type = SqlDbType.VarChar},
					new Parameter{Name = "cTransactionID", Value = (tBestellpos.TransactionID ?? string.Empty).Cut(255, trim: true), Type = SqlDbType.VarChar},
					new Parameter{Name = "kAmazonBestellungPos", Value = tBestellpos.AmazonBestellungPos, Type = SqlDbType.Int},
					new Parameter{Name = "nSort", Value = tBestellpos.Sort, Type = SqlDbType.Int},
					new Parameter{Name = "kBestellStueckliste", Value = tBestellpos.BestellStueckliste, Type = SqlDbType.Int},
					new Parameter{Name = "nEckDatenNichtAktualisieren", Value = isStuecklistenKinde ? 1 : 0, Type = SqlDbType.Int}
				};
            // Seeded with the item's current Id; the procedure's value replaces it only if it
            // comes back non-null.
            var outparams = new List<Parameter>
				{
					new Parameter{Name = "kBestellpos", Value = tBestellpos.Id, Type = SqlDbType.Int}
				};

            // outparams is read by name after the call, so the procedure must write its output
            // into this list.
            wawi.ExecuteProcedure("spBestellposAnlegen", inParams, outparams, 30);

            // Hole Ergebniss des OUT Parameters
            object kBestellpos = outparams
                .Where(o => o.Name.Equals("kBestellpos"))
                .Select(o => o.Value)
                .First();

            // As in BestellungAnlegen, a null output keeps the old Id and a DBNull.Value output is
            // not caught.
            if (kBestellpos != null)
            {
                tBestellpos.Id = Convert.ToInt64(kBestellpos);
            }
        }

        /// <summary>
        /// Updates an existing order item by its Id through spBestellposAendern, with nothing read
        /// back.
        /// </summary>
        public static void BestellposAendern(DatabaseConnector wawi, TBestellpos tBestellpos)
        {
            // Compared with the create list, this adds xBestellpos as null XML, kBestellpos as the
            // key and cEinheit, and always sends nEckDatenNichtAktualisieren as 0.
            var inParams = new List<Parameter>
				{
					new Parameter {Name = "xBestellpos", Value = null, Type = SqlDbType.Xml},
					new Parameter{Name = "kBestellpos", Value = tBestellpos.Id, Type = SqlDbType.Int},
					new Parameter{Name = "kArtikel", Value = tBestellpos.Artikel_kArtikel, Type = SqlDbType.Int},
					new Parameter{Name = "kBestellung", Value = tBestellpos.Bestellung_kBestellung, Type = SqlDbType.Int},
					new Parameter{Name = "fVKPreis", Value = tBestellpos.VKPreis, Type = SqlDbType.Decimal},
					new Parameter{Name = "fMwSt", Value = tBestellpos.MwSt, Type = SqlDbType.Decimal},
					new Parameter{Name = "nAnzahl", Value = tBestellpos.Anzahl, Type = SqlDbType.Decimal},
					new Parameter{Name = "fRabatt", Value = tBestellpos.Rabatt, Type = SqlDbType.Decimal},
					new Parameter{Name = "cString", Value = (tBestellpos.String ?? string.Empty).Cut(255, trim: true), Type = SqlDbType.VarChar},
					new Parameter{Name = "fVKNetto", Value = tBestellpos.VKNetto, Type = SqlDbType.Decimal},
					new Parameter{Name = "cArtNr", Value = (tBestellpos.ArtNr ?? string.Empty).Cut(100, trim: true), Type = SqlDbType.VarChar},
					new Parameter{Name = "nType", Value = tBestellpos.Type, Type = SqlDbType.TinyInt},
					new Parameter{Name = "cHinweis", Value = tBestellpos.Hinweis.Cut(2000, points: Points.Dot, trim: true), Type = SqlDbType.VarChar},
					new Parameter{Name = "nHatUpload", Value = tBestellpos.HatUpload, Type = SqlDbType.Int},
					new Parameter{Name = "cUnique", Value = tBestellpos.Unique.Cut(30, trim: true), Type = SqlDbType.VarChar},
					new Parameter{Name = "kKonfigitem", Value = tBestellpos.Konfigitem, Type = SqlDbType.Int},
					new Parameter{Name = "nDropshipping", Value = tBestellpos.Dropshipping, Type = SqlDbType.TinyInt},
					new Parameter{Name = "fEkNetto", Value = tBestellpos.EKNetto, Type = SqlDbType.Decimal},
					new Parameter{Name = "cOrderItemId", Value = (tBestellpos.OrderItemId ?? string.Empty).Cut(255, points: Points.Dot, trim: true), Type = SqlDbType.VarChar},
					new Parameter{Name = "cItemId", Value = (tBestellpos.ItemID ?? string.Empty).Cut(255, points: Points.Dot, trim: true), Type = SqlDbType.VarChar},
					new Parameter{Name = "cTransactionID", Value = (tBestellpos.TransactionID ?? string.Empty).Cut(255, trim: true), Type = SqlDbType.VarChar},
					new Parameter{Name = "kAmazonBestellungPos", Value = tBestellpos.AmazonBestellungPos, Type = SqlDbType.Int},
					new Parameter{Name = "nSort", Value = tBestellpos.Sort, Type = SqlDbType.Int},
					new Parameter{Name = "kBestellStueckliste", Value = tBestellpos.BestellStueckliste, Type = SqlDbType.Int},
					new Parameter{Name = "nEckDatenNichtAktualisieren", Value = 0, Type = SqlDbType.Int},
					new Parameter{Name = "cEinheit", Value = tBestellpos.Einheit, Type = SqlDbType.VarChar},
				};
            // No outputs are expected from the update.
            var outparams = new List<Parameter>();

            wawi.ExecuteProcedure("spBestellposAendern", inParams, outparams, 30);
        }

        /// <summary>
        /// Deletes one order item by key, with xBestellpos passed as null.
        /// </summary>
        public static void BestellposLoeschen(DatabaseConnector wawi, long id)
        {
            wawi.ExecuteProcedure("spBestellposLoeschen", new Dictionary<string, object>
			{
				{ "xBestellpos", null },
				{ "kBestellpos", id }
			});
        }

        #endregion

        #region Wawi Hooks

        /// <summary>
        /// Passes the caller's id list string and shop id unchanged to the procedure; the list's
        /// format is whatever the caller and the procedure agree on, since nothing here parses it.
        /// </summary>
        public static void FinishArtikel(DatabaseConnector wawi, string wawiIdList, long shopId)
        {
            wawi.ExecuteProcedure("draderel_spFinishMultiWithRetry", new Dictionary<string, object>
			{
				{ "kWawiIdList", wawiIdList },
				{ "kShopId", shopId }
			});
        }

        /// <summary>
        /// Same call shape as FinishArtikel, but it runs the category procedure.
        /// </summary>
        public static void FinishKategorie(DatabaseConnector wawi, string wawiIdList, long shopId)
        {
            wawi.ExecuteProcedure("draderel_spFinishMultiKatWithRetry", new Dictionary<string, object>
			{
				{ "kWawiIdList", wawiIdList },
				{ "kShopId", shopId }
			});
        }

        #endregion

        /// <summary>
        /// Asks spGetNextNummer for the next number of a named range for a company, returned as a
        /// string. noUpdate is passed to the procedure as 1 or 0 in nNoUpdate.
        /// </summary>
        public static string GetNextNummer(DatabaseConnector wawi, string tablename, long firma, bool noUpdate = false)
        {
            string value = string.Empty;
            // kFirma is typed BigInt here, while the order methods send Firma as Int.
            var inParams = new List<Parameter>
                               {
                                   new Parameter
                                       {
                                           Name = "cName",
                                           Value = tablename,
                                           Type = SqlDbType.VarChar
                                       },
                                   new Parameter
                                       {
                                           Name = "kFirma",
                                           Value = firma,
                                           Type = SqlDbType.BigInt
                                       },
                                   new Parameter
                                       {
                                           Name = "nNoUpdate",
                                           Value = noUpdate ? 1 : 0,
                                           Type = SqlDbType.TinyInt
                                       },
                               };
            // Seeded with the empty value, which is also the result when the procedure leaves the
            // output null.
            var outParams = new List<Parameter>
                                {
                                    new Parameter
                                        {
                                            Name = "cNeueNummer",
                                            Value = value,
                                            Type = SqlDbType.VarChar
                                        }
                                };
            // 5 is passed as the last argument here, where most other procedure calls in this
            // class pass 30.
            wawi.ExecuteProcedure("spGetNextNummer", inParams, outParams, 5);
            // Hole Ergebniss des OUT Parameters
            object returnValue = outParams
                .Where(o => o.Name.Equals("cNeueNummer"))
                .Select(o => o.Value)
                .First();

            // A plain null keeps the empty string, and Convert.ToString turns DBNull.Value into an
            // empty string as well, so callers get "" rather than null in both cases.
            if (returnValue != null)
            {
                value = Convert.ToString(returnValue);
            }

            return value;
        }

        /// <summary>
        /// Attribut hinzufügen
        /// </summary>
        /// <param name="wawi">Wawiverbindung</param>
        /// <param name="gruppe">Gruppenname</param>
        /// <param name="name">Name</param>
        /// <param name="beschreibung">Beschreibungstext</param>
        /// <param name="werteListe">Liste der möglichen Attributswerte</param>
        /// <param name="sprache">Sprache</param>
        public static void AddOrUpdateAttribut(DatabaseConnector wawi, string gruppe, string name, string beschreibung, List<string> werteListe, Sprache sprache = null)
        {
            // A null werteListe leaves an empty list, which makes this method treat the attribute
            // as having no value list.
            List<string> werteListeClean = new List<string>();
            if (werteListe != null)
            {
                // Values pass the HasContent filter, lose duplicates and are sorted, so ["b", "a",
                // "b"] becomes ["a", "b"]. The sort makes the later comparisons with the stored
                // list independent of input order.
                werteListeClean = werteListe
                    .Where(x => x.HasContent())
                    .Distinct()
                    .OrderBy(x => x)
                    .ToList();
            }

            // The field type sent to spAddAttribut depends only on whether any value survived
            // cleaning.
            int feldTyp = (werteListeClean.Count > 0) ? 5 : 3;

            // ["a", "b"] joins to "a|b"; an empty list joins to an empty string.
            string wertListe = string.Join("|", werteListeClean);

            // Language 1 is used when no sprache is given or its ISO lookup has no Id.
            int kSprache = 1;
            if (sprache != null)
            {
                kSprache = Convert.ToInt32(TSpracheUsed.GetFromIso(wawi, sprache)?.Id ?? 1);
            }
            // The lookup by group and name decides between creating the attribute and merging into
            // its existing value list.
            TAttribut jtlAttribut = TAttribut.GetAttribut(wawi, gruppe, name);
            if (jtlAttribut == null)
            {
                #region Merkmal Liste anlegen

                #region TAttributSprache anlegen. Wenn Sprache vorhanden wird eine neue Sprache angelegt

                // procedureSuccess records whether spAddAttribut returned without throwing;
                // failures are swallowed, so a failed create ends the method silently.
                bool procedureSuccess;
                try
                {
                    // The attribute is created as multilingual with the cleaned list as
                    // cWertListe, in the requested language.
                    List<Parameter> inParams = new List<Parameter>
                    {
                        new Parameter {Name = "cWertVarChar", Value =null, Type = SqlDbType.NVarChar},
                        new Parameter {Name = "cName", Value = name, Type = SqlDbType.VarChar},
                        new Parameter {Name = "cGruppeName", Value = gruppe, Type = SqlDbType.NVarChar},
                        new Parameter {Name = "cBeschreibung", Value = beschreibung, Type = SqlDbType.NVarChar},
                        new Parameter {Name = "kSprache", Value = kSprache, Type = SqlDbType.Int},
                        new Parameter {Name = "kFeldTyp", Value = feldTyp, Type = SqlDbType.Int},
                        new Parameter {Name = "nIstStandard", Value = 0, Type = SqlDbType.Int},
                        new Parameter {Name = "nIstMehrsprachig", Value = 1, Type = SqlDbType.Int},
                        new Parameter {Name = "cWertListe", Value = wertListe, Type = SqlDbType.NVarChar},
                        new Parameter {Name = "nBezugstyp", Value = 0, Type = SqlDbType.Int},
                    };
                    wawi.ExecuteProcedure("spAddAttribut", inParams, null, 30);
                    procedureSuccess = true;
                }
                catch
                {
                    procedureSuccess = false;
                }

                // After creating the attribute in a language other than 1, the new row is found by
                // language and name, and a row for language 1 with the same name and an empty
                // value list is inserted. The lookup does not filter by group, so it takes the
                // first row with that language and name.
                if (procedureSuccess && kSprache != 1)
                {
                    var defaultAttributSprache = wawi.Select<TAttributSprache>()
                        .ExplicitColumns(TAttributSprache.Columns.Attribut)
                        .Where(TAttributSprache.Columns.Sprache, kSprache)
                        .Where(TAttributSprache.Columns.Name, name)
                        .ExecuteFirst();
                    if (defaultAttributSprache != null)
                    {
                        defaultAttributSprache = new TAttributSprache
                                 {
                                     Attribut = defaultAttributSprache.Attribut,
                                     Sprache = 1,
                                     Name = name,
                                     WertListe = string.Empty
                                 };
                        wawi.Insert(defaultAttributSprache);
                    }

                }

                #endregion
                #endregion
            }
            else
            {
                #region Vorhandene Liste holen
                // Loads the stored values for this attribute, language and name; if no such row
                // exists, the method ends without changes.
                var attributSprache = wawi.Select<TAttributSprache>()
                        .Where(TAttributSprache.Columns.Attribut, jtlAttribut.Id)
                        .Where(TAttributSprache.Columns.Sprache, kSprache)
                        .Where(TAttributSprache.Columns.Name, name)
                        .ExecuteFirst();
                #endregion
                if (attributSprache != null)
                {
                    #region Hole StandardmerkmalListe aus Wawi
                    // The stored list is parsed into the same sorted, distinct shape as the
                    // incoming list so SequenceEqual compares like with like.
                    List<string> oldWerteListe = attributSprache.WertListe
                        .Split(new[] { "|" }, StringSplitOptions.RemoveEmptyEntries)
                        .Distinct()
                        .OrderBy(x => x)
                        .ToList();
                    // Stored "a|b" and incoming ["b", "a"] both become [a, b], so nothing is
                    // written.
                    if (oldWerteListe.SequenceEqual(werteListeClean))
                    //Hier dann abbrechen wenn die Liste der aus der Datei epmfangenen Merkmale
                    //mit der der Liste aus der Wawi identisch ist
                    {
                        return;
                    }
                    #endregion
                    #region Bisher verstezte Merkmale ggf. verschieben
                    // The suffix depends on the language passed in, which may be null.
                    string suffix = Constants.Deprecated(sprache);

                    // Values stored but no longer incoming. Stored [a, b, c+suffix] with incoming
                    // [a] gives [b, c+suffix].
                    List<string> deprecatedWerteListe = oldWerteListe.Except(werteListeClean).ToList();
                    // Values already carrying the suffix, here [c+suffix], are kept as they are in
                    // the list.
                    var toReDeprecated = deprecatedWerteListe.Where(x => x.EndsWith(suffix)).ToList();
                    // Values without the suffix, here [b], get the suffix added to the list and,
                    // below, to matching article values.
                    List<string> toDeprecated = deprecatedWerteListe.Where(x => !x.EndsWith(suffix)).ToList();

                    // Hidden values stay in the stored list with the suffix instead of being
                    // dropped, so article values that use them still match an entry. In the
                    // example the list becomes [a, b#, c#].
                    foreach (var de in toDeprecated)
                    {
                        werteListeClean.Add(de + suffix);
                    }
                    // Values already carrying the suffix are added back unchanged, so they stay in
                    // the stored list.
                    werteListeClean.AddRange(toReDeprecated);
                    #endregion
                    #region Neue, nicht in WaWi vorhandene Merkmale in Prüfung

                    // Sorting then Distinct removes duplicates, for example when an incoming value
                    // already equals a suffixed old one.
                    List<string> newWerteListe = werteListeClean
                        .OrderBy(x => x)
                        .Distinct()
                        .ToList();

                    // Stored [a, b+suffix] with incoming [a] gives [a, b+suffix] again, so the
                    // method stops here and no article values are touched.
                    if (oldWerteListe.SequenceEqual(newWerteListe))
                    //Hier dann abbrechen wenn die Liste der aus der Datei empfangenen Merkmale plus die der
                    //versteckten Merkmale mit der der Liste aus der Wawi identisch ist
                    {
                        return;
                    }
                    #endregion
                    #region Neue unbekannte Atticbute speichern und bestehende Pflege umbenennen
                    // The merged list is joined with "|" and stored on the loaded row before it is
                    // written.
                    attributSprache.WertListe = string.Join("|", newWerteListe);

                    // Writes the merged list for the row's attribute, language and name.
                    TAttributSprache.InsertOrUpdate(wawi, attributSprache.Attribut, attributSprache.Sprache, attributSprache.Name, attributSprache.WertListe, true);

                    // Collects every article assignment of this attribute; each one is checked for
                    // values to rename.
                    var artikelAttributIds = wawi.Select<TArtikelAttribut>()
                        .ExplicitColumns(TArtikelAttribut.Columns.Id)
                        .Where(TArtikelAttribut.Columns.Attribut, attributSprache.Attribut).Execute();
                    // With no assignments there are no article values to rename.
                    if (artikelAttributIds == null)
                    {
                        return;
                    }
                    foreach (var id in artikelAttributIds)
                    {
                        // Article values that match a newly hidden value get the suffix appended
                        // and are saved one by one, so they keep matching the suffixed entry in
                        // the stored list.
                        var artikelWerte = wawi.Select<TArtikelAttributSprache>()
                        .Where(TArtikelAttributSprache.Columns.ArtikelAttribut, id.Id)
                        .WhereIn(TArtikelAttributSprache.Columns.WertVarchar, toDeprecated)
                        .Execute();

                        foreach (var artikelWert in artikelWerte)
                        {
                            artikelWert.WertVarchar += suffix;
                            ((ExecuteDatabaseAction)wawi.Update(artikelWert)).Execute();
                        }

                        // Article values that match an entry already carrying the suffix are
                        // loaded next.
                        artikelWerte = wawi.Select<TArtikelAttributSprache>()
                        .Where(TArtikelAttributSprache.Columns.ArtikelAttribut, id.Id)
                        .WhereIn(TArtikelAttributSprache.Columns.WertVarchar, toReDeprecated)
                        .Execute();

                        foreach (var artikelWert in artikelWerte)
                        {
                            // Substring cuts the suffix off the end; these values come from
                            // toReDeprecated, so they end with it. A six-character value with a
                            // one-character suffix keeps its first five characters.
                            artikelWert.WertVarchar = artikelWert.WertVarchar.Substring(0, artikelWert.WertVarchar.Length - suffix.Length);
                            ((ExecuteDatabaseAction)wawi.Update(artikelWert)).Execute();
                        }
                    }

                    #endregion
                }
            }
        }
        /// <summary>
        /// Neues Attribut in der Funktionsattribut-Tabelle anlegen
        /// </summary>
        /// <param name="wawi">DB-Verbindung</param>
        /// <param name="gruppe">Funktionsattributgruppe</param>
        /// <param name="name">Name</param>
        /// <param name="beschreibung">Beschreibung</param>
        public static void AddFunktionsAttribut(DatabaseConnector wawi, string gruppe, string name, string beschreibung)
        {
            // Creates a function attribute in language 1 with field type 3, not multilingual and
            // with no value list. Every exception is swallowed without logging, so callers cannot
            // tell whether it was created, already existed or failed.
            try
            {
                var inParams = new List<Parameter>
                                   {
                                       new Parameter {Name = "cWertVarChar", Value = null, Type = SqlDbType.NVarChar},
                                       new Parameter {Name = "cName", Value = name, Type = SqlDbType.VarChar},
                                       new Parameter {Name = "cGruppeName", Value = gruppe, Type = SqlDbType.NVarChar},
                                       new Parameter {Name = "cBeschreibung", Value = beschreibung, Type = SqlDbType.NVarChar},
                                       new Parameter {Name = "kSprache", Value = 1, Type = SqlDbType.Int},
                                       new Parameter {Name = "kFeldTyp", Value = 3, Type = SqlDbType.Int},
                                       new Parameter {Name = "nIstStandard", Value = 0, Type = SqlDbType.Int},
                                       new Parameter {Name = "nIstMehrsprachig", Value = 0, Type = SqlDbType.Int},
                                       new Parameter {Name = "cWertListe", Value = null, Type = SqlDbType.NVarChar},
                                       new Parameter {Name = "nBezugstyp", Value = 0, Type = SqlDbType.Int},
                                   };
                wawi.ExecuteProcedure("spAddAttribut", inParams, null, 30);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Kunden löschen
        /// </summary>
        /// <param name="wawi"></param>
        /// <param name="tKunde"></param>
        public static void KundeDelete(DatabaseConnector wawi, TKunde tKunde)
        {
            // Wraps the single customer so the list overload handles the empty check and the call.
            KundeDelete(wawi, new List<TKunde> { tKunde });
        }

        /// <summary>
        /// Kunden löschen
        /// </summary>
        /// <param name="wawi"></param>
        /// <param name="tKundeList"></param>
        public static void KundeDelete(DatabaseConnector wawi, List<TKunde> tKundeList)
        {
            // Null or empty input returns before any database call.
            if (tKundeList == null || tKundeList.Count == 0)
            {
                return;
            }

            // All customers go into one generated table parameter, so a single procedure call
            // deletes the whole list.
            var inParams = new List<Parameter>
			{
				Common.Database.CustomTypeGeneration.GenerateParameter(
					TKunde.ConvertToSpKundeDelete_Input(tKundeList))
			};

            // 5 is passed as the last argument here, against 30 in the insert and update calls.
            wawi.ExecuteProcedure("Kunde.spKundeDelete", inParams, new List<Parameter>(), 5);
        }

        /// <summary>
        /// Kunden einfuegen
        /// </summary>
        /// <param name="wawi"></param>
        /// <param name="tKunde"></param>
        public static void KundeInsert(DatabaseConnector wawi, TKunde tKunde)
        {
            // Delegates to the list overload, which sets tKunde.Id.
            KundeInsert(wawi, new List<TKunde> { tKunde });
        }

        /// <summary>
        /// Kunden einfuegen
        /// </summary>
        /// <param name="wawi"></param>
        /// <param name="tKundeList"></param>
        public static void KundeInsert(DatabaseConnector wawi, List<TKunde> tKundeList)
        {
            // Null or empty input returns without a database call.
            if (tKundeList == null || tKundeList.Count == 0)
            {
                return;
            }

            // Unlike the delete, customers are inserted one call at a time so each new key can be
            // assigned to its own entity.
            foreach (TKunde tKunde in tKundeList)
            {
                var inParams = new List<Parameter>
                    {
                        Common.Database.CustomTypeGeneration.GenerateParameter(tKunde.ConvertToSpKundeInsert_Input(1))
                    };
                int fKundeInserted;
                // The generated key comes back through the int out argument and is copied to
                // tKunde.Id.
                wawi.ExecuteProcedure("Kunde.spKundeInsert", inParams, out fKundeInserted, 30);
                tKunde.Id = fKundeInserted;
            }
        }

        /// <summary>
        /// Kunden Update
        /// </summary>
        /// <param name="wawi">wawi</param>
        /// <param name="tKunde">Kunde</param>
        /// <param name="benutzer">Benutzer des Users der den Prozess anstösst</param>
        public static void KundeUpdate(DatabaseConnector wawi, TKunde tKunde, int benutzer)
        {
            // Delegates to the list overload with the same benutzer for the single customer.
            KundeUpdate(wawi, new List<TKunde> { tKunde }, benutzer);
        }

        /// <summary>
        /// Kunden Update
        /// </summary>
        /// <param name="wawi">wawi</param>
        /// <param name="tKundeList">Kunden Update</param>
        /// <param name="benutzer">Benutzer des Users der den Prozess anstösst</param>
        public static void KundeUpdate(DatabaseConnector wawi, List<TKunde> tKundeList, int benutzer)
        {
            // Null or empty input returns before any update.
            if (tKundeList == null || tKundeList.Count == 0)
            {
                return;
            }

            foreach (TKunde tKunde in tKundeList)
            {
                // Each customer is updated in its own call, with kBenutzer sent next to the
                // generated table parameter.
                List<Parameter> inParams = new List<Parameter>
                {
                    Common.Database.CustomTypeGeneration.GenerateParameter(tKunde.ConvertToSpKundeUpdate_Input()),
                    new Parameter { Name = "kBenutzer", Value = benutzer, Type = SqlDbType.Int },
                };
                wawi.ExecuteProcedure("Kunde.spKundeUpdate", inParams, new List<Parameter>(), 30);

                // changeData becomes true when any of the 18 contact fields below has content;
                // only then are the customer's addresses loaded and compared.
                bool changeData = false;
                if (tKunde.Firma.HasContent()) { changeData = true; }
                if (tKunde.Anrede.HasContent()) { changeData = true; }
                if (tKunde.Titel.HasContent()) { changeData = true; }
                if (tKunde.Vorname.HasContent()) { changeData = true; }
                if (tKunde.Name.HasContent()) { changeData = true; }
                if (tKunde.Strasse.HasContent()) { changeData = true; }
                if (tKunde.PLZ.HasContent()) { changeData = true; }
                if (tKunde.Ort.HasContent()) { changeData = true; }
                if (tKunde.Land.HasContent()) { changeData = true; }
                if (tKunde.Tel.HasContent()) { changeData = true; }
                if (tKunde.Zusatz.HasContent()) { changeData = true; }
                if (tKunde.AdressZusatz.HasContent()) { changeData = true; }
                if (tKunde.PostID.HasContent()) { changeData = true; }
                if (tKunde.Mobil.HasContent()) { changeData = true; }
                if (tKunde.EMail.HasContent()) { changeData = true; }
                if (tKunde.Fax.HasContent()) { changeData = true; }
                if (tKunde.Bundesland.HasContent()) { changeData = true; }
                if (tKunde.ISO.HasContent()) { changeData = true; }


                if (changeData)
                {
                    // Standard addresses are loaded first; if that query returns null, all of the
                    // customer's addresses are loaded instead.
                    List<TAdresse> rowAdresseList = wawi.Select<TAdresse>()
                                                        .Where(TAdresse.Columns.Kunde, tKunde.Id)
                                                        .Where(TAdresse.Columns.Standard, 1)
                                                        .OrderByDesc(TAdresse.Columns.Kunde)
                                                        .Execute() ??
                                                    wawi.Select<TAdresse>()
                                                        .Where(TAdresse.Columns.Kunde, tKunde.Id)
                                                        .OrderByDesc(TAdresse.Columns.Kunde)
                                                        .Execute();
                    // changeData is reset so it now tracks whether any loaded address actually
                    // differs.
                    changeData = false;
                    // Every non-empty customer field that differs from the address is copied over;
                    // empty customer fields never clear an address value. With only Ort set and
                    // two addresses, one already matching, the other is changed and changeData
                    // becomes true.
                    foreach (TAdresse rowAdresse in rowAdresseList)
                    {
                        if (tKunde.Firma.HasContent() && tKunde.Firma != rowAdresse.Firma) { changeData = true; rowAdresse.Firma = tKunde.Firma; }
                        if (tKunde.Anrede.HasContent() && tKunde.Anrede != rowAdresse.Anrede) { changeData = true; rowAdresse.Anrede = tKunde.Anrede; }
                        if (tKunde.Titel.HasContent() && tKunde.Titel != rowAdresse.Titel) { changeData = true; rowAdresse.Titel = tKunde.Titel; }
                        if (tKunde.Vorname.HasContent() && tKunde.Vorname != rowAdresse.Vorname) { changeData = true; rowAdresse.Vorname = tKunde.Vorname; }
                        if (tKunde.Name.HasContent() && tKunde.Name != rowAdresse.Name) { changeData = true; rowAdresse.Name = tKunde.Name; }
                        if (tKunde.Strasse.HasContent() && tKunde.Strasse != rowAdresse.Strasse) { changeData = true; rowAdresse.Strasse = tKunde.Strasse; }
                        if (tKunde.PLZ.HasContent() && tKunde.PLZ != rowAdresse.PLZ) { changeData = true; rowAdresse.PLZ = tKunde.PLZ; }
                        if (tKunde.Ort.HasContent() && tKunde.Ort != rowAdresse.Ort) { changeData = true; rowAdresse.Ort = tKunde.Ort; }
                        if (tKunde.Land.HasContent() && tKunde.Land != rowAdresse.Land) { changeData = true; rowAdresse.Land = tKunde.Land; }
                        if (tKunde.Tel.HasContent() && tKunde.Tel != rowAdresse.Tel) { changeData = true; rowAdresse.Tel = tKunde.Tel; }
                        if (tKunde.Zusatz.HasContent() && tKunde.Zusatz != rowAdresse.Zusatz) { changeData = true; rowAdresse.Zusatz = tKunde.Zusatz; }
                        if (tKunde.AdressZusatz.HasContent() && tKunde.AdressZusatz != rowAdresse.AdressZusatz) { changeData = true; rowAdresse.AdressZusatz = tKunde.AdressZusatz; }
                        if (tKunde.PostID.HasContent() && tKunde.PostID != rowAdresse.PostID) { changeData = true; rowAdresse.PostID = tKunde.PostID; }
                        if (tKunde.Mobil.HasContent() && tKunde.Mobil != rowAdresse.Mobil) { changeData = true; rowAdresse.Mobil = tKunde.Mobil; }
                        // The customer's EMail is compared with and copied into the address's Mail
                        // field.
                        if (tKunde.EMail.HasContent() && tKunde.EMail != rowAdresse.Mail) { changeData = true; rowAdresse.Mail = tKunde.EMail; }
                        if (tKunde.Fax.HasContent() && tKunde.Fax != rowAdresse.Fax) { changeData = true; rowAdresse.Fax = tKunde.Fax; }
                        if (tKunde.Bundesland.HasContent() && tKunde.Bundesland != rowAdresse.Bundesland) { changeData = true; rowAdresse.Bundesland = tKunde.Bundesland; }
                        if (tKunde.ISO.HasContent() && tKunde.ISO != rowAdresse.ISO) { changeData = true; rowAdresse.ISO = tKunde.ISO; }
                    }
                    // When any address changed, every loaded address is sent to AdresseUpdate,
                    // including ones that already matched.
                    if (changeData)
                    {
                        AdresseUpdate(wawi, rowAdresseList);
                    }
                }
            }
        }

        /// <summary>
        /// Untergeordnete Adresse des Kunden löschen
        /// </summary>
        /// <param name="wawi">wawi</param>
        /// <param name="tAdresse">Kunde geordnete Adresse</param>
        public static void AdresseDelete(DatabaseConnector wawi, TAdresse tAdresse)
        {
            // Delegates to the list overload.
            AdresseDelete(wawi, new List<TAdresse> { tAdresse });
        }

        /// <summary>
        /// Untergeordnete Adresse des Kunden löschen
        /// </summary>
        /// <param name="wawi">wawi</param>
        /// <param name="tAdresseList">Kunde geordnete Adresse</param>
        public static void AdresseDelete(DatabaseConnector wawi, List<TAdresse> tAdresseList)
        {
            // Null or empty input returns without a database call.
            if (tAdresseList == null || tAdresseList.Count == 0)
            {
                return;
            }

            // All addresses go into one generated table parameter, so one call deletes the whole
            // list.
            var inParams = new List<Parameter>
			{
				Common.Database.CustomTypeGeneration.GenerateParameter(
					TAdresse.ConvertToSpAdresseDelete_Input(tAdresseList))
			};
            wawi.ExecuteProcedure("spAdresseDelete", inParams, new List<Parameter>(), 30);
        }

        /// <summary>
        /// Untergeordnete Adresse des Kunden einfuegen
        /// </summary>
        /// <param name="wawi">wawi</param>
        /// <param name="tAdresse">Kunde geordnete Adresse</param>
        public static void AdresseInsert(DatabaseConnector wawi, TAdresse tAdresse)
        {
            // Delegates to the list overload, which sets tAdresse.Id.
            AdresseInsert(wawi, new List<TAdresse> { tAdresse });
        }

        /// <summary>
        /// Untergeordnete Adresse des Kunden einfuegen
        /// </summary>
        /// <param name="wawi">wawi</param>
        /// <param name="tAdresseList">Kunde geordnete Adresse</param>
        public static void AdresseInsert(DatabaseConnector wawi, List<TAdresse> tAdresseList)
        {
            // Null or empty input returns without a database call.
            if (tAdresseList == null || tAdresseList.Count == 0)
            {
                return;
            }

            // Addresses are inserted one per call so each generated key can be assigned to its
            // entity.
            foreach (TAdresse tAdresse in tAdresseList)
            {
                List<Parameter> inParams = new List<Parameter>
                {
                    Common.Database.CustomTypeGeneration.GenerateParameter(tAdresse.ConvertToSpAdresseInsert_Input(1))
                };
                int fAdresseInserted;
                // The generated key is returned through the int out argument and copied to
                // tAdresse.Id.
                wawi.ExecuteProcedure("spAdresseInsert", inParams, out fAdresseInserted, 30);
                tAdresse.Id = fAdresseInserted;
            }
        }

        /// <summary>
        /// Untergeordnete Adresse des Kunden ändern
        /// </summary>
        /// <param name="wawi">wawi</param>
        /// <param name="tAdresse">Kunde geordnete Adresse</param>
        public static void AdresseUpdate(DatabaseConnector wawi, TAdresse tAdresse)
        {
            // Delegates to the list overload.
            AdresseUpdate(wawi, new List<TAdresse> { tAdresse });
        }

        /// <summary>
        /// Untergeordnete Adresse des Kunden ändern
        /// </summary>
        /// <param name="wawi">wawi</param>
        /// <param name="tAdresseList">Kunde geordnete Adresse</param>
        public static void AdresseUpdate(DatabaseConnector wawi, List<TAdresse> tAdresseList)
        {
            // Null or empty input returns without a database call; KundeUpdate also relies on this
            // overload.
            if (tAdresseList == null || tAdresseList.Count == 0)
            {
                return;
            }

            // Each address gets its own update call with a table parameter built from that address
            // alone.
            foreach (TAdresse tAdresse in tAdresseList)
            {
                var inParams = new List<Parameter>
				{
					Common.Database.CustomTypeGeneration.GenerateParameter(tAdresse.ConvertToSpAdresseUpdate_Input())
				};
                wawi.ExecuteProcedure("spAdresseUpdate", inParams, new List<Parameter>(), 30);
            }
        }

        #region Artikelreservierung

        /// <summary>
        /// Sets Premium to false on the caller's object, although no parameter here reads it. The
        /// reservation procedure gets the order key and a null article, and no output list.
        /// </summary>
        public static void ReservierungInitialisieren(DatabaseConnector wawi, TBestellung tBestellung)
        {
            tBestellung.Premium = false;
            // kArtikel is always null, so the procedure is called for the order as a whole rather
            // than for one article.
            var inParams = new List<Parameter>
				{
					new Parameter {Name = "kBestellung", Value = tBestellung.Id, Type = SqlDbType.Int},
					new Parameter {Name = "kArtikel", Value = null, Type = SqlDbType.Int},
				};

            wawi.ExecuteProcedure("spReservierungenInitialisieren", inParams, null, 30);
        }

        #endregion
    }
}
