/*
 * Imports one marketplace order into the wawi database and records it in the unicorn database. It
 * finds the customer by e-mail or creates one, then writes bank or card data, billing and delivery
 * addresses, an order number, the order header, order attributes, one position per article, coupon
 * and shipping positions, and payments. Each inserted row id is stored in rollupDic under a fixed
 * key. When a mandatory step fails, RollUp receives that dictionary and the order, onError is
 * called and the method returns; optional steps only log a warning. On success the order is saved
 * to unicorn, workflows and statistics run, and onSucces receives the order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Procedures;
using Draderel.Wawi.JTL.Table;
using Draderel.Wawi.JTL.Workflow;

namespace Draderel.Wawi.JTL
{
    public partial class JtlConnector
    {
        /// <summary>
        /// Creates the customer, addresses, order, positions and payments for one Bestellung in
        /// wawi, reading most options from settings loaded from unicorn and a few (payment
        /// takeover, workflow for new customers, payment terms) from the settings parameter. Every
        /// path that calls onError returns or skips the onSucces call, so at most one callback
        /// runs. The method also changes the passed Bestellung: it masks card data, fills missing
        /// delivery fields, may add billing and delivery addresses, and sets WawiId,
        /// WawiAuftragsNummer, ZahlungszielTage and Gesamtkosten.
        /// </summary>
        private void CreateBestellung(
          DatabaseConnector wawi,
          DatabaseConnector unicorn,
          Bestellung bestellung,
          NewTable.TZahlungsart tZahlungsart,
          string licence,
          string haendlerPlz,
          Land haendlerLand,
          UShop shop,
          string zahlungsartOriginal,
          ShopSettings settings,
          Sprache sprache,
          Action<Bestellung> onSucces,
          Action<List<ItemError>> onError)
        {
            // Maps a fixed key per inserted table to the new row id, for RollUp to undo. Steps
            // that can repeat (coupons, payments from the payment list) use the indexer, so only
            // the latest id stays under their key. Single steps use Add.
            Dictionary<string, long> rollupDic = new Dictionary<string, long>();
            // True only when the payment-takeover setting is on and the order counts as paid
            // through any of three flags. For example, ZahlungUebernehmen on and BestellStatus
            // Bezahlt gives true even when Bezahlt and Paid are false. It later sets the order's
            // Bezahlt date and decides whether a full payment row is written.
            bool dZahlungUebernehmen = settings.ZahlungUebernehmen && (bestellung.BestellStatus == Status.Bezahlt || bestellung.Bezahlt || bestellung.Paid);
            NewTable.TKunde tKunde1 = (NewTable.TKunde)null;
            // The customer is matched only by e-mail, and the first matching row is taken. A null
            // result leads to a new customer below.
            tKunde1 = wawi.Select<NewTable.TKunde>().Where((System.Enum)NewTable.TKunde.Columns.EMail, (object)((Anschrift)bestellung.Kunde).Email).ExecuteFirst();
            // These settings come from unicorn for this connector's Shop and are separate from the
            // settings parameter. Most later decisions (numbering, debitor, color, workflows after
            // the order, currency) read from this object.
            ShopSettings unicornSettings = Draderel.Common.Database.Unicorn.SettingsConnector.LoadSettings(unicorn, this.Shop);
            bool useMarketplaceOrderId = unicornSettings.UseMarketplaceOrderId;
            // When the strategy value is 0, the order number is built from the marketplace order
            // id followed by a space and the marketplace name.
            bool maketplaceIdIsPrefix = unicornSettings.UseMarketplaceOrderIdStrategy == 0;
            int company = 0;
            try
            {
                // If the company value cannot be converted, company stays 0. The company lookup
                // for the VAT id is then skipped, and 0 is written to the order's Firma.
                company = Convert.ToInt32(unicornSettings.JtlAccess.Company);
            }
            catch
            {
            }
            // This user is used to generate new customer numbers, as the order's Benutzer, and as
            // a fallback company when the number-range lookup fails.
            NewTable.TBenutzer jtlUser = NewTable.TBenutzer.GetOrCreateUnicornBenutzer(unicorn, shop);
            // The order attribute keys are created up front because the order attributes written
            // after the order insert refer to these names.
            TBestellungAttributeKey.CreateBestellattributKey(wawi, MarktplatzAttribut);
            TBestellungAttributeKey.CreateBestellattributKey(wawi, LieferadresseOriginalAttribut);
            TBestellungAttributeKey.CreateBestellattributKey(wawi, LieferadresseChangesAttribut);
            TBestellungAttributeKey.CreateBestellattributKey(wawi, MailReOriginalAttribut);
            TBestellungAttributeKey.CreateBestellattributKey(wawi, MailLiOriginalAttribut);
            TBestellungAttributeKey.CreateBestellattributKey(wawi, OriginalWaehrungAttribut);
            TBestellungAttributeKey.CreateBestellattributKey(wawi, OriginalGesamtkostenAttribut);
            // The marketplace name is used as the customer's Herkunft, as the Marktplatz attribute
            // value, in the customer-number attribute name, and can be appended to the order
            // number.
            string spedition = bestellung.Shop.Marketplace.ToString();

            // Three marketplace enum names are replaced by other labels before any of these uses.
            // All other names pass through unchanged.
            if (spedition.Equals("MeinPaket"))
            {
                spedition = "Allyouneed";
            }
            if (spedition.Equals("Tradoria"))
            {
                spedition = "Rakuten";
            }
            if (spedition.Equals("Hitmeister"))
            {
                spedition = "Real";
            }
            // No customer has this e-mail, so a new one is built and inserted. This is the first
            // row written, so a failure here rolls back an empty rollupDic.
            if (tKunde1 == null)
            {
                // The group flagged as standard is the default. It is replaced by the configured
                // new-customer group only if that setting is positive and the group id exists. A
                // failing lookup only logs and keeps the standard group.
                NewTable.TKundenGruppe defaultGroup = wawi.Select<NewTable.TKundenGruppe>().Where((System.Enum)NewTable.TKundenGruppe.Columns.Standard, (object)1).ExecuteFirst();
                long defaultKundengruppe = unicornSettings.NeukundenKundengruppe;
                
                if (defaultKundengruppe > 0L)
                {
                    try
                    {
                        NewTable.TKundenGruppe kundenGruppe = wawi.Select<NewTable.TKundenGruppe>().Where((System.Enum)NewTable.TKundenGruppe.Columns.ID, (object)defaultKundengruppe).ExecuteFirst();
                        if (kundenGruppe != null)
                            defaultGroup = kundenGruppe;
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, this.Shop);
                    }
                }


                // The language is the used-language row whose ISO equals the customer's country
                // Iso3 in lower case. If there is none, the row flagged as standard is used.
                int language = System.Convert.ToInt32((wawi.Select<NewTable.TSpracheUsed>().Where((System.Enum)NewTable.TSpracheUsed.Columns.ISO, (object)((Anschrift)bestellung.Kunde).Adresse.Land.Iso3.ToLower()).ExecuteFirst() ?? wawi.Select<NewTable.TSpracheUsed>().Where((System.Enum)NewTable.TSpracheUsed.Columns.Standard, (object)1).ExecuteFirst()).Id);
                // The marketplace's own customer number is used only when present and the setting
                // allows it. Otherwise a new number comes from GetKundenummer.
                string kundenummer = bestellung.Kunde.Kundennummer != null && unicornSettings.UseMarketplaceCustomerId ? bestellung.Kunde.Kundennummer : this.GetKundenummer(wawi, jtlUser);
                // The number is limited to 30 characters with TextUtils.Cut before it is stored in
                // KundenNr.
                string str1 = TextUtils.Cut(kundenummer, 30, Draderel.Utils.Points.Ende, true);
                int debitorId = 0;

                // A debitor number is set only when debitors are active. Otherwise Debitorennr
                // stays 0.
                if (unicornSettings.DebitorActive)
                {
                    long newDebitor;

                    // A debitor number supplied with the order takes priority over every generated
                    // or collective-account number.
                    if (bestellung.Kunde.Debitorennummer > 0)
                    {
                        debitorId = bestellung.Kunde.Debitorennummer;
                    }
                    else if (unicornSettings.DebitorMethod == 0)
                    {
                        // Method 0 numbers customers sequentially: the highest existing
                        // Debitorennr plus one, raised to 1 if the result is 0 and capped at
                        // 999999999. For example, a maximum of 41 gives 42.
                        newDebitor = wawi.AggregateFunction<NewTable.TKunde>(0L).Max((System.Enum)NewTable.TKunde.Columns.Debitorennr).ExecuteInt64() + 1L;
                        if (newDebitor == 0L)
                            newDebitor = 1L;
                        if (newDebitor > 999999999L)
                            newDebitor = 999999999L;
                        debitorId = Convert.ToInt32(newDebitor);
                    }
                    else
                    {
                        // Collective-account methods: 0 uses one fixed account from the settings,
                        // 1 looks the account up by the original payment method name, and 2 picks
                        // it by surname initial. Text that does not parse as int yields 0 through
                        // CatchParseErrors.
                        if (unicornSettings.DebitorSammelkontenMethod == 0 && TextUtils.HasContent(unicornSettings.DebitorFestesSammelkonto, false))
                            debitorId = TextUtils.CatchParseErrors<int>((object)unicornSettings.DebitorFestesSammelkonto, new Func<string, int>(int.Parse), 0);
                        
                        // The account is taken from the map only when the original payment method
                        // name is non-empty, is a key in the map, and its value has content.
                        // Otherwise debitorId keeps its earlier value.
                        if (unicornSettings.DebitorSammelkontenMethod == 1 && TextUtils.HasContent(zahlungsartOriginal, false) && unicornSettings.DebitorSammelkontenZahlungsarten.ContainsKey(zahlungsartOriginal) && TextUtils.HasContent(unicornSettings.DebitorSammelkontenZahlungsarten[zahlungsartOriginal], false))
                            debitorId = TextUtils.CatchParseErrors<int>((object)unicornSettings.DebitorSammelkontenZahlungsarten[zahlungsartOriginal], new Func<string, int>(int.Parse), 0);
                        
                        if (unicornSettings.DebitorSammelkontenMethod == 2 && TextUtils.HasContent(((Anschrift)bestellung.Kunde).Nachname, false))
                        {
                            // The first character of the trimmed, upper-cased surname selects the
                            // account. For example, "  müller" selects the M setting. Letters
                            // outside A to Z, digits and symbols go to the Other setting. An empty
                            // setting falls back to the text "000000000", which parses to 0.
                            switch (((Anschrift)bestellung.Kunde).Nachname.Trim().ToUpper()[0])
                            {
                                case 'A':
                                    debitorId = TextUtils.CatchParseErrors<int>((object)(TextUtils.HasContent(unicornSettings.DebitorSammelkontenNachname_A, false) ? unicornSettings.DebitorSammelkontenNachname_A : "000000000"), new Func<string, int>(int.Parse), 0);
                                    break;
                                case 'B':
                                    debitorId = TextUtils.CatchParseErrors<int>((object)(TextUtils.HasContent(unicornSettings.DebitorSammelkontenNachname_B, false) ? unicornSettings.DebitorSammelkontenNachname_B : "000000000"), new Func<string, int>(int.Parse), 0);
                                    break;
                                case 'C':
                                    debitorId = TextUtils.CatchParseErrors<int>((object)(TextUtils.HasContent(unicornSettings.DebitorSammelkontenNachname_C, false) ? unicornSettings.DebitorSammelkontenNachname_C : "000000000"), new Func<string, int>(int.Parse), 0);
                                    break;
                                case 'D':
                                    debitorId = TextUtils.CatchParseErrors<int>((object)(TextUtils.HasContent(unicornSettings.DebitorSammelkontenNachname_D, false) ? unicornSettings.DebitorSammelkontenNachname_D : "000000000"), new Func<string, int>(int.Parse), 0);
                                    break;
                                case 'E':
                                    debitorId = TextUtils.CatchParseErrors<int>((object)(TextUtils.HasContent(unicornSettings.DebitorSammelkontenNachname_E, false) ? unicornSettings.DebitorSammelkontenNachname_E : "000000000"), new Func<string, int>(int.Parse), 0);
                                    break;
                                case 'F':
                                    debitorId = TextUtils.CatchParseErrors<int>((object)(TextUtils.HasContent(unicornSettings.DebitorSammelkontenNachname_F, false) ? unicornSettings.DebitorSammelkontenNachname_F : "000000000"), new Func<string, int>(int.Parse), 0);
                                    break;
                                case 'G':
                                    debitorId = TextUtils.CatchParseErrors<int>((object)(TextUtils.HasContent(unicornSettings.DebitorSammelkontenNachname_G, false) ? unicornSettings.DebitorSammelkontenNachname_G : "000000000"), new Func<string, int>(int.Parse), 0);
                                    break;
                                case 'H':
                                    debitorId = TextUtils.CatchParseErrors<int>((object)(TextUtils.HasContent(unicornSettings.DebitorSammelkontenNachname_H, false) ? unicornSettings.DebitorSammelkontenNachname_H : "000000000"), new Func<string, int>(int.Parse), 0);
                                    break;
                                case 'I':
                                    debitorId = TextUtils.CatchParseErrors<int>((object)(TextUtils.HasContent(unicornSettings.DebitorSammelkontenNachname_I, false) ? unicornSettings.DebitorSammelkontenNachname_I : "000000000"), new Func<string, int>(int.Parse), 0);
                                    break;
                                case 'J':
                                    debitorId = TextUtils.CatchParseErrors<int>((object)(TextUtils.HasContent(unicornSettings.DebitorSammelkontenNachname_J, false) ? unicornSettings.DebitorSammelkontenNachname_J : "000000000"), new Func<string, int>(int.Parse), 0);
                                    break;
                                case 'K':
                                    debitorId = TextUtils.CatchParseErrors<int>((object)(TextUtils.HasContent(unicornSettings.DebitorSammelkontenNachname_K, false) ? unicornSettings.DebitorSammelkontenNachname_K : "000000000"), new Func<string, int>(int.Parse), 0);
                                    break;
                                case 'L':
                                    debitorId = TextUtils.CatchParseErrors<int>((object)(TextUtils.HasContent(unicornSettings.DebitorSammelkontenNachname_L, false) ? unicornSettings.DebitorSammelkontenNachname_L : "000000000"), new Func<string, int>(int.Parse), 0);
                                    break;
                                case 'M':
                                    debitorId = TextUtils.CatchParseErrors<int>((object)(TextUtils.HasContent(unicornSettings.DebitorSammelkontenNachname_M, false) ? unicornSettings.DebitorSammelkontenNachname_M : "000000000"), new Func<string, int>(int.Parse), 0);
                                    break;
                                case 'N':
                                    debitorId = TextUtils.CatchParseErrors<int>((object)(TextUtils.HasContent(unicornSettings.DebitorSammelkontenNachname_N, false) ? unicornSettings.DebitorSammelkontenNachname_N : "000000000"), new Func<string, int>(int.Parse), 0);
                                    break;
                                case 'O':
                                    debitorId = TextUtils.CatchParseErrors<int>((object)(TextUtils.HasContent(unicornSettings.DebitorSammelkontenNachname_O, false) ? unicornSettings.DebitorSammelkontenNachname_O : "000000000"), new Func<string, int>(int.Parse), 0);
                                    break;
                                case 'P':
                                    debitorId = TextUtils.CatchParseErrors<int>((object)(TextUtils.HasContent(unicornSettings.DebitorSammelkontenNachname_P, false) ? unicornSettings.DebitorSammelkontenNachname_P : "000000000"), new Func<string, int>(int.Parse), 0);
                                    break;
                                case 'Q':
                                    debitorId = TextUtils.CatchParseErrors<int>((object)(TextUtils.HasContent(unicornSettings.DebitorSammelkontenNachname_Q, false) ? unicornSettings.DebitorSammelkontenNachname_Q : "000000000"), new Func<string, int>(int.Parse), 0);
                                    break;
                                case 'R':
                                    debitorId = TextUtils.CatchParseErrors<int>((object)(TextUtils.HasContent(unicornSettings.DebitorSammelkontenNachname_R, false) ? unicornSettings.DebitorSammelkontenNachname_R : "000000000"), new Func<string, int>(int.Parse), 0);
                                    break;
                                case 'S':
                                    debitorId = TextUtils.CatchParseErrors<int>((object)(TextUtils.HasContent(unicornSettings.DebitorSammelkontenNachname_S, false) ? unicornSettings.DebitorSammelkontenNachname_S : "000000000"), new Func<string, int>(int.Parse), 0);
                                    break;
                                case 'T':
                                    debitorId = TextUtils.CatchParseErrors<int>((object)(TextUtils.HasContent(unicornSettings.DebitorSammelkontenNachname_T, false) ? unicornSettings.DebitorSammelkontenNachname_T : "000000000"), new Func<string, int>(int.Parse), 0);
                                    break;
                                case 'U':
                                    debitorId = TextUtils.CatchParseErrors<int>((object)(TextUtils.HasContent(unicornSettings.DebitorSammelkontenNachname_U, false) ? unicornSettings.DebitorSammelkontenNachname_U : "000000000"), new Func<string, int>(int.Parse), 0);
                                    break;
                                case 'V':
                                    debitorId = TextUtils.CatchParseErrors<int>((object)(TextUtils.HasContent(unicornSettings.DebitorSammelkontenNachname_V, false) ? unicornSettings.DebitorSammelkontenNachname_V : "000000000"), new Func<string, int>(int.Parse), 0);
                                    break;
                                case 'W':
                                    debitorId = TextUtils.CatchParseErrors<int>((object)(TextUtils.HasContent(unicornSettings.DebitorSammelkontenNachname_W, false) ? unicornSettings.DebitorSammelkontenNachname_W : "000000000"), new Func<string, int>(int.Parse), 0);
                                    break;
                                case 'X':
                                    debitorId = TextUtils.CatchParseErrors<int>((object)(TextUtils.HasContent(unicornSettings.DebitorSammelkontenNachname_X, false) ? unicornSettings.DebitorSammelkontenNachname_X : "000000000"), new Func<string, int>(int.Parse), 0);
                                    break;
                                case 'Y':
                                    debitorId = TextUtils.CatchParseErrors<int>((object)(TextUtils.HasContent(unicornSettings.DebitorSammelkontenNachname_Y, false) ? unicornSettings.DebitorSammelkontenNachname_Y : "000000000"), new Func<string, int>(int.Parse), 0);
                                    break;
                                case 'Z':
                                    debitorId = TextUtils.CatchParseErrors<int>((object)(TextUtils.HasContent(unicornSettings.DebitorSammelkontenNachname_Z, false) ? unicornSettings.DebitorSammelkontenNachname_Z : "000000000"), new Func<string, int>(int.Parse), 0);
                                    break;
                                default:
                                    debitorId = TextUtils.CatchParseErrors<int>((object)(TextUtils.HasContent(unicornSettings.DebitorSammelkontenNachname_Other, false) ? unicornSettings.DebitorSammelkontenNachname_Other : "000000000"), new Func<string, int>(int.Parse), 0);
                                    break;
                            }
                        }
                    }
                }
                // Builds the new customer from the order's customer address. The street is street
                // plus a space and house number when the number has content. Semicolons in the
                // address note become commas. A missing birthday becomes "00.00.0000". Drittland
                // is 0 for EU countries and 1 otherwise. The marketplace user name falls back to
                // the customer number, then to an empty string.
                NewTable.TKunde neuKunde = new NewTable.TKunde()
                {
                    KundenNr = str1,
                    InetKunde = 0,
                    KundenKategorie = 0,
                    Firma = ((Anschrift)bestellung.Kunde).Firma,
                    Zusatz = ((Anschrift)bestellung.Kunde).FirmenZusatz,
                    Titel = ((Anschrift)bestellung.Kunde).Titel,
                    USTID = bestellung.Kunde.UStId,
                    Anrede = TextUtils.HasContent(((Anschrift)bestellung.Kunde).Anrede, false) ? ((Anschrift)bestellung.Kunde).Anrede : string.Empty,
                    Vorname = ((Anschrift)bestellung.Kunde).Vorname,
                    Name = ((Anschrift)bestellung.Kunde).Nachname,
                    ZHaenden = ((Anschrift)bestellung.Kunde).Zhd,
                    Tel = ((Anschrift)bestellung.Kunde).Telefon,
                    Mobil = ((Anschrift)bestellung.Kunde).Mobil,
                    Fax = ((Anschrift)bestellung.Kunde).Fax,
                    EMail = ((Anschrift)bestellung.Kunde).Email,
                    Strasse = ((Anschrift)bestellung.Kunde).Adresse.Straße + (TextUtils.HasContent(((Anschrift)bestellung.Kunde).Adresse.Hausnummer, false) ? " " + ((Anschrift)bestellung.Kunde).Adresse.Hausnummer : string.Empty),
                    PLZ = ((Anschrift)bestellung.Kunde).Adresse.PLZ,
                    Ort = ((Anschrift)bestellung.Kunde).Adresse.Ort,
                    Bundesland = ((Anschrift)bestellung.Kunde).Adresse.Bundesland,
                    Land = ((Anschrift)bestellung.Kunde).Adresse.Land.Deutsch,
                    ISO = ((Anschrift)bestellung.Kunde).Adresse.Land.Iso2,
                    AdressZusatz = ((Anschrift)bestellung.Kunde).Adresse.Anmerkung?.Replace(";", ","),
                    Sperre = "N",
                    Geburtstag = TextUtils.HasContent(bestellung.Kunde.Geburtstag, false) ? bestellung.Kunde.Geburtstag : "00.00.0000",
                    Buyer = 0,
                    Kreditlimit = 0,
                    Debitorennr = debitorId,
                    Zahlungsart = 0,
                    Newsletter = "N",
                    Rabatt = Decimal.Zero,
                    Erstellt = new DateTime?(DateTime.Now),
                    Zahlungsziel = 0,
                    KundenGruppe = defaultGroup != null ? Convert.ToInt32(defaultGroup.Id) : 0,
                    Drittland = ((Anschrift)bestellung.Kunde).Adresse.Land.Eu ? (byte)0 : (byte)1,
                    Sprache = language,
                    Aktiv = "Y",
                    Mahnstopp = 0,
                    Mahnrhytmus = 0,
                    Herkunft = spedition,
                    EbayName = (((bestellung.Kunde != null ? bestellung.Kunde.Benutzername : (string)null) ?? bestellung.Kunde?.Kundennummer) ?? string.Empty)
                };


                tKunde1 = neuKunde;
                try
                {
                    // The Id read right after Insert is what goes into rollupDic and onto the
                    // customer's WawiId, so later rows can refer to this customer.
                    wawi.Insert((TableObject)tKunde1);
                    rollupDic.Add("TKunde", tKunde1.Id);
                    bestellung.Kunde.WawiId = tKunde1.Id;
                }
                catch (Exception ex)
                {
                    // Nothing has been recorded yet at this point, but RollUp is still called with
                    // the order before the error callback.
                    Log.Warning("Error occured, rollup order, try again on next order sync", new object[0]);
                    Log.Warning(ex, this.Shop);
                    this.RollUp(wawi, rollupDic, bestellung);
                    onError(new ItemError("Error occured on TKunde", true).ToList<ItemError>());
                    return;
                }
                // The customer-created workflow runs only when enabled and the workflow assembly
                // file exists. Any error is logged and the import continues.
                if (settings.UseJTLWorkflow)
                {
                    try
                    {
                        if (File.Exists(settings.JTLWorkflowAssemblyPath))
                        {
                            new JTLWorkflow(wawi, unicorn, this.Shop, settings).Kunde(bestellung.Kunde, JTLWorkflow.KundeEvent.KundeErstellt);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, this.Shop);
                    }
                }
                // Writes a customer-added entry to the wawi log, keyed by the new customer number.
                TLog.CustomerAdded(wawi, this.Shop, new Draderel.Common.Interface.Kunde()
                {
                    Kundennummer = tKunde1.KundenNr
                });
            }
            else if (TextUtils.HasContent(bestellung.Kunde.UStId, false))
            {
                tKunde1.USTID = bestellung.Kunde.UStId;
                try
                {
                    wawi.Update((TableObject)tKunde1).Execute();
                }
                catch (Exception ex)
                {
                    Log.Warning("Warning occured, no rollup needet", new object[0]);
                    Log.Warning(ex, this.Shop);
                }
            }
            try
            {
                // Stores the marketplace customer number as a customer attribute named "KdNr "
                // plus the marketplace name. The lookup matches customer, name and value, so a
                // different number under the same name adds another attribute instead of replacing
                // the existing one.
                if (bestellung.Kunde.Kundennummer != null)
                {
                    string kdAttName = string.Format("KdNr {0}", (object)spedition);
                    TKundenAttribut kdNrAttribut = wawi.Select<TKundenAttribut>().Where((System.Enum)TKundenAttribut.Columns.Kunde, (object)tKunde1.Id).Where((System.Enum)TKundenAttribut.Columns.Name, (object)kdAttName).Where((System.Enum)TKundenAttribut.Columns.Value, (object)bestellung.Kunde.Kundennummer).ExecuteFirst();
                    if (kdNrAttribut == null)
                    {
                        TKundenAttribut tKundenAttribut = new TKundenAttribut()
                        {
                            Kunde = tKunde1.Id,
                            Name = kdAttName,
                            Value = bestellung.Kunde.Kundennummer
                        };
                        try
                        {
                            // This attribute is optional: an insert failure is logged, the
                            // change-log entry below is still written, and no rollup happens.
                            wawi.Insert((TableObject)tKundenAttribut);
                            rollupDic.Add("TKundenAttribut", tKundenAttribut.Id);
                        }
                        catch (Exception ex)
                        {
                            Log.Warning("Error occured, do not rollup order because TKundenAttribut is not mandatory!", new object[0]);
                            Log.Warning(ex, this.Shop);
                        }
                        TLog.CustomerChanged(wawi, this.Shop, new Draderel.Common.Interface.Kunde()
                        {
                            Kundennummer = tKunde1.KundenNr
                        }, string.Format("Attribut KdNr {0}: {1} hinzugefügt", (object)spedition, (object)bestellung.Kunde.Kundennummer));
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, this.Shop);
            }
            try
            {
                // Keeps a running list of the marketplaces a customer has ordered from. If the
                // attribute exists and its text does not contain the current name, ", name" is
                // appended. For example, "A" becomes "A, B". If the attribute does not exist, a
                // new one holding just the name is created.
                TKundenAttribut customerOriginMarketplace = wawi.Select<TKundenAttribut>().Where((System.Enum)TKundenAttribut.Columns.Kunde, (object)tKunde1.Id).Where((System.Enum)TKundenAttribut.Columns.Name, (object)MarktplatzAttribut).ExecuteFirst();
                if (customerOriginMarketplace != null)
                {
                    if (!TextUtils.HasContent((string)customerOriginMarketplace.Value, false) || !customerOriginMarketplace.Value.Contains(spedition))
                    {
                        if (TextUtils.HasContent((string)customerOriginMarketplace.Value, false))
                        {
                            TKundenAttribut kundenAttribut = customerOriginMarketplace;
                            string str2 = customerOriginMarketplace.Value;
                            string str3 = string.Format(", {0}", (object)spedition);
                            string str4 = str2 + str3;
                            kundenAttribut.Value = str4;
                        }
                        else
                            customerOriginMarketplace.Value = spedition;
                        wawi.Update((TableObject)customerOriginMarketplace).Execute();
                        TLog.CustomerChanged(wawi, this.Shop, new Draderel.Common.Interface.Kunde()
                        {
                            Kundennummer = tKunde1.KundenNr
                        }, string.Format("Attribut Marktplatz {0} geupdatet", (object)spedition));
                    }
                }
                else
                {
                    customerOriginMarketplace = new TKundenAttribut()
                    {
                        Kunde = tKunde1.Id,
                        Name = MarktplatzAttribut,
                        Value = spedition
                    };
                    try
                    {
                        wawi.Insert((TableObject)customerOriginMarketplace);
                        rollupDic.Add("TKundenAttributMarktplatz", customerOriginMarketplace.Id);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning("Error occured, do not rollup order because TKundenAttributMarktplatz is not mandatory!", new object[0]);
                        Log.Warning(ex, this.Shop);
                    }
                    TLog.CustomerChanged(wawi, this.Shop, new Draderel.Common.Interface.Kunde()
                    {
                        Kundennummer = tKunde1.KundenNr
                    }, string.Format("Attribut Marktplatz {0} hinzugefügt", (object)spedition));
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, this.Shop);
            }
            // Card data is masked before anything is stored or saved back. For a 16-character card
            // number, 11 asterisks and the last 5 characters remain. A number shorter than 8
            // characters becomes "****", and any CVV becomes "***".
            if (bestellung.ZahlungsartIstLastschrift || bestellung.ZahlungsartIstKreditkarte)
            {
                if (bestellung.ZahlungDaten != null)
                {
                    if (TextUtils.HasContent(bestellung.ZahlungDaten.Kartennummer, false))
                    {
                        int numLength = bestellung.ZahlungDaten.Kartennummer.Length;
                        if (numLength >= 8)
                        {
                            string str2 = string.Empty;
                            for (int index = 0; index < numLength - 5; ++index)
                                str2+="*";
                            bestellung.ZahlungDaten.Kartennummer = str2 + bestellung.ZahlungDaten.Kartennummer.Substring(numLength - 5);
                        }
                        else
                            bestellung.ZahlungDaten.Kartennummer = "****";
                    }
                    if (TextUtils.HasContent((string)bestellung.ZahlungDaten.CVV, false))
                        bestellung.ZahlungDaten.CVV = "***";
                }
            }
            if (bestellung.ZahlungsartIstLastschrift || bestellung.ZahlungsartIstKreditkarte)
            {
                if (bestellung.ZahlungDaten != null)
                {
                    // An account row is reused only when all eleven columns (customer plus ten
                    // payment fields, with the already masked card values) match exactly. Any
                    // difference inserts a new row.
                    NewTable.TKontodaten wawiAccount = wawi.Select<NewTable.TKontodaten>().Where((System.Enum)NewTable.TKontodaten.Columns.Kunde, (object)tKunde1.Id).Where((System.Enum)NewTable.TKontodaten.Columns.BankName, (object)bestellung.ZahlungDaten.Bank).Where((System.Enum)NewTable.TKontodaten.Columns.BLZ, (object)bestellung.ZahlungDaten.Blz).Where((System.Enum)NewTable.TKontodaten.Columns.KontoNr, (object)bestellung.ZahlungDaten.KontoNummer).Where((System.Enum)NewTable.TKontodaten.Columns.Inhaber, (object)bestellung.ZahlungDaten.Inhaber).Where((System.Enum)NewTable.TKontodaten.Columns.KartenNr, (object)bestellung.ZahlungDaten.Kartennummer).Where((System.Enum)NewTable.TKontodaten.Columns.Gueltigkeit, (object)bestellung.ZahlungDaten.Gueltigkeit).Where((System.Enum)NewTable.TKontodaten.Columns.CVV, (object)bestellung.ZahlungDaten.CVV).Where((System.Enum)NewTable.TKontodaten.Columns.KartenTyp, (object)bestellung.ZahlungDaten.KartenTyp).Where((System.Enum)NewTable.TKontodaten.Columns.IBAN, (object)bestellung.ZahlungDaten.IBAN).Where((System.Enum)NewTable.TKontodaten.Columns.BIC, (object)bestellung.ZahlungDaten.BIC).ExecuteFirst();
                    if (wawiAccount == null)
                    {
                        NewTable.TKontodaten tKontodaten = new NewTable.TKontodaten()
                        {
                            Kunde = (int)tKunde1.Id,
                            BankName = bestellung.ZahlungDaten.Bank,
                            BLZ = bestellung.ZahlungDaten.Blz,
                            KontoNr = bestellung.ZahlungDaten.KontoNummer,
                            Inhaber = bestellung.ZahlungDaten.Inhaber,
                            KartenNr = bestellung.ZahlungDaten.Kartennummer,
                            Gueltigkeit = bestellung.ZahlungDaten.Gueltigkeit,
                            CVV = bestellung.ZahlungDaten.CVV,
                            KartenTyp = bestellung.ZahlungDaten.KartenTyp,
                            IBAN = bestellung.ZahlungDaten.IBAN,
                            BIC = bestellung.ZahlungDaten.BIC
                        };
                        wawiAccount = tKontodaten;
                        try
                        {
                            // A failure storing the account data is treated as fatal: the rows
                            // recorded so far are rolled back and the order is reported as failed.
                            wawi.Insert((TableObject)wawiAccount);
                            rollupDic.Add("TKontodaten", wawiAccount.Id);
                        }
                        catch (Exception ex)
                        {
                            Log.Warning("Error occured, rollup order, try again on next order sync", new object[0]);
                            Log.Warning(ex, this.Shop);
                            this.RollUp(wawi, rollupDic, bestellung);
                            onError(new ItemError("Error occured on TKontodaten", true).ToList<ItemError>());
                            return;
                        }
                    }
                }
            }
            // Each billing field is taken from the order's billing address when that field has
            // content, and otherwise from the customer address. Fields can therefore mix both
            // sources: a billing address with a name but no phone gets the customer's phone.
            // Address fields also check that the billing Adresse and Land objects are not null.
            NewTable.TRechnungsadresse rechnungsadresse = new NewTable.TRechnungsadresse()
            {
                Kunde = (int)tKunde1.Id,
                KundenNr = tKunde1.KundenNr,
                Firma = bestellung.Rechnungsanschrift != null && TextUtils.HasContent(bestellung.Rechnungsanschrift.Firma, false) ? bestellung.Rechnungsanschrift.Firma : ((Anschrift)bestellung.Kunde).Firma,
                Zusatz = bestellung.Rechnungsanschrift != null && TextUtils.HasContent(bestellung.Rechnungsanschrift.FirmenZusatz, false) ? bestellung.Rechnungsanschrift.FirmenZusatz : ((Anschrift)bestellung.Kunde).FirmenZusatz,
                Titel = bestellung.Rechnungsanschrift != null && TextUtils.HasContent(bestellung.Rechnungsanschrift.Titel, false) ? bestellung.Rechnungsanschrift.Titel : ((Anschrift)bestellung.Kunde).Titel,
                Anrede = bestellung.Rechnungsanschrift != null && TextUtils.HasContent(bestellung.Rechnungsanschrift.Anrede, false) ? bestellung.Rechnungsanschrift.Anrede : (TextUtils.HasContent(((Anschrift)bestellung.Kunde).Anrede, false) ? ((Anschrift)bestellung.Kunde).Anrede : string.Empty),
                Vorname = bestellung.Rechnungsanschrift != null && TextUtils.HasContent(bestellung.Rechnungsanschrift.Vorname, false) ? bestellung.Rechnungsanschrift.Vorname : ((Anschrift)bestellung.Kunde).Vorname,
                Name = bestellung.Rechnungsanschrift != null && TextUtils.HasContent(bestellung.Rechnungsanschrift.Nachname, false) ? bestellung.Rechnungsanschrift.Nachname : ((Anschrift)bestellung.Kunde).Nachname,
                ZHaenden = bestellung.Rechnungsanschrift != null && TextUtils.HasContent(bestellung.Rechnungsanschrift.Zhd, false) ? bestellung.Rechnungsanschrift.Zhd : ((Anschrift)bestellung.Kunde).Zhd,
                Tel = bestellung.Rechnungsanschrift != null && TextUtils.HasContent(bestellung.Rechnungsanschrift.Telefon, false) ? bestellung.Rechnungsanschrift.Telefon : ((Anschrift)bestellung.Kunde).Telefon,
                Mobil = bestellung.Rechnungsanschrift != null && TextUtils.HasContent(bestellung.Rechnungsanschrift.Mobil, false) ? bestellung.Rechnungsanschrift.Mobil : ((Anschrift)bestellung.Kunde).Mobil,
                Fax = bestellung.Rechnungsanschrift != null && TextUtils.HasContent(bestellung.Rechnungsanschrift.Fax, false) ? bestellung.Rechnungsanschrift.Fax : ((Anschrift)bestellung.Kunde).Fax,
                Mail = bestellung.Rechnungsanschrift != null && TextUtils.HasContent(bestellung.Rechnungsanschrift.Email, false) ? bestellung.Rechnungsanschrift.Email : ((Anschrift)bestellung.Kunde).Email,
                Strasse = bestellung.Rechnungsanschrift != null && bestellung.Rechnungsanschrift.Adresse != null && TextUtils.HasContent(bestellung.Rechnungsanschrift.Adresse.Straße, false) ? bestellung.Rechnungsanschrift.Adresse.Straße + (TextUtils.HasContent(bestellung.Rechnungsanschrift.Adresse.Hausnummer, false) ? " " + bestellung.Rechnungsanschrift.Adresse.Hausnummer : string.Empty) : ((Anschrift)bestellung.Kunde).Adresse.Straße + (TextUtils.HasContent(((Anschrift)bestellung.Kunde).Adresse.Hausnummer, false) ? " " + ((Anschrift)bestellung.Kunde).Adresse.Hausnummer : string.Empty),
                PLZ = bestellung.Rechnungsanschrift != null && bestellung.Rechnungsanschrift.Adresse != null && TextUtils.HasContent(bestellung.Rechnungsanschrift.Adresse.PLZ, false) ? bestellung.Rechnungsanschrift.Adresse.PLZ : ((Anschrift)bestellung.Kunde).Adresse.PLZ,
                Bundesland = bestellung.Rechnungsanschrift != null && bestellung.Rechnungsanschrift.Adresse != null && TextUtils.HasContent(bestellung.Rechnungsanschrift.Adresse.Bundesland, false) ? bestellung.Rechnungsanschrift.Adresse.Bundesland : ((Anschrift)bestellung.Kunde).Adresse.Bundesland,
                Ort = bestellung.Rechnungsanschrift != null && bestellung.Rechnungsanschrift.Adresse != null && TextUtils.HasContent(bestellung.Rechnungsanschrift.Adresse.Ort, false) ? bestellung.Rechnungsanschrift.Adresse.Ort : ((Anschrift)bestellung.Kunde).Adresse.Ort,
                Land = bestellung.Rechnungsanschrift != null && bestellung.Rechnungsanschrift.Adresse != null && bestellung.Rechnungsanschrift.Adresse.Land != null && TextUtils.HasContent(bestellung.Rechnungsanschrift.Adresse.Land.Deutsch, false) ? bestellung.Rechnungsanschrift.Adresse.Land.Deutsch : ((Anschrift)bestellung.Kunde).Adresse.Land.Deutsch,
                ISO = bestellung.Rechnungsanschrift != null && bestellung.Rechnungsanschrift.Adresse != null && bestellung.Rechnungsanschrift.Adresse.Land != null && TextUtils.HasContent(bestellung.Rechnungsanschrift.Adresse.Land.Iso2, false) ? bestellung.Rechnungsanschrift.Adresse.Land.Iso2 : ((Anschrift)bestellung.Kunde).Adresse.Land.Iso2,
                AdressZusatz = bestellung.Rechnungsanschrift != null && bestellung.Rechnungsanschrift.Adresse != null && TextUtils.HasContent(bestellung.Rechnungsanschrift.Adresse.Anmerkung, false) ? bestellung.Rechnungsanschrift.Adresse.Anmerkung?.Replace(";", ",") : ((Anschrift)bestellung.Kunde).Adresse.Anmerkung?.Replace(";", ",")
            };
            try
            {
                // One billing address row is inserted for each imported order. Failure rolls back
                // the customer and account rows recorded so far.
                wawi.Insert((TableObject)rechnungsadresse);
                rollupDic.Add("TRechnungsadresse", rechnungsadresse.Id);
            }
            catch (Exception ex)
            {
                Log.Warning("Error occured, rollup order, try again on next order sync", new object[0]);
                Log.Warning(ex, this.Shop);
                this.RollUp(wawi, rollupDic, bestellung);
                onError(new ItemError("Error occured on TRechnungsadresse", true).ToList<ItemError>());
                return;
            }
            Log.Info(string.Format("Created {0} ({1})", (object)"Rechnungsadresse", (object)bestellung.Kunde), new object[0]);
            if (bestellung.Lieferanschrift != null)
            {
                // Missing parts of the delivery address (the whole Adresse object, first name,
                // surname) are copied from the customer onto the order object. The Adresse object
                // is then shared by reference with the customer.
                if (bestellung.Lieferanschrift.Adresse == null && bestellung.Kunde != null && ((Anschrift)bestellung.Kunde).Adresse != null)
                    bestellung.Lieferanschrift.Adresse = ((Anschrift)bestellung.Kunde).Adresse;
                if (!TextUtils.HasContent(bestellung.Lieferanschrift.Vorname, false) && TextUtils.HasContent(((Anschrift)bestellung.Kunde).Vorname, false))
                    bestellung.Lieferanschrift.Vorname = ((Anschrift)bestellung.Kunde).Vorname;
                if (!TextUtils.HasContent(bestellung.Lieferanschrift.Nachname, false) && TextUtils.HasContent(((Anschrift)bestellung.Kunde).Nachname, false))
                    bestellung.Lieferanschrift.Nachname = ((Anschrift)bestellung.Kunde).Nachname;
                NewTable.TAdresse adresse = (NewTable.TAdresse)null;
                try
                {
                    // Looks for a stored customer address with exactly these delivery values, with
                    // nulls replaced by empty strings and PostID empty, so that a repeat delivery
                    // address is reused rather than duplicated. A failing query is logged and
                    // treated as no match.
                    adresse = wawi.Select<NewTable.TAdresse>().Where((System.Enum)NewTable.TAdresse.Columns.Kunde, (object)tKunde1.Id).Where((System.Enum)NewTable.TAdresse.Columns.Firma, (object)(bestellung.Lieferanschrift.Firma ?? string.Empty)).Where((System.Enum)NewTable.TAdresse.Columns.Zusatz, (object)(bestellung.Lieferanschrift.FirmenZusatz ?? string.Empty)).Where((System.Enum)NewTable.TAdresse.Columns.Anrede, (object)(bestellung.Lieferanschrift.Anrede ?? string.Empty)).Where((System.Enum)NewTable.TAdresse.Columns.Titel, (object)(bestellung.Lieferanschrift.Titel ?? string.Empty)).Where((System.Enum)NewTable.TAdresse.Columns.Vorname, (object)(bestellung.Lieferanschrift.Vorname ?? string.Empty)).Where((System.Enum)NewTable.TAdresse.Columns.Name, (object)(bestellung.Lieferanschrift.Nachname ?? string.Empty)).Where((System.Enum)NewTable.TAdresse.Columns.Strasse, (object)(bestellung.Lieferanschrift.Adresse != null ? (bestellung.Lieferanschrift.Adresse.Straße ?? string.Empty) + (bestellung.Lieferanschrift.Adresse.Hausnummer != null ? " " + bestellung.Lieferanschrift.Adresse.Hausnummer : string.Empty) : string.Empty)).Where((System.Enum)NewTable.TAdresse.Columns.PLZ, (object)(bestellung.Lieferanschrift.Adresse != null ? bestellung.Lieferanschrift.Adresse.PLZ ?? string.Empty : string.Empty)).Where((System.Enum)NewTable.TAdresse.Columns.Ort, (object)(bestellung.Lieferanschrift.Adresse != null ? bestellung.Lieferanschrift.Adresse.Ort ?? string.Empty : string.Empty)).Where((System.Enum)NewTable.TAdresse.Columns.Bundesland, (object)(bestellung.Lieferanschrift.Adresse != null ? bestellung.Lieferanschrift.Adresse.Bundesland ?? string.Empty : string.Empty)).Where((System.Enum)NewTable.TAdresse.Columns.Land, (object)(bestellung.Lieferanschrift.Adresse != null ? bestellung.Lieferanschrift.Adresse.Land != null ? bestellung.Lieferanschrift.Adresse.Land.Deutsch : ((Anschrift)bestellung.Kunde).Adresse.Land.Deutsch : string.Empty)).Where((System.Enum)NewTable.TAdresse.Columns.ISO, (object)(bestellung.Lieferanschrift.Adresse != null ? bestellung.Lieferanschrift.Adresse.Land != null ? bestellung.Lieferanschrift.Adresse.Land.Iso2 : ((Anschrift)bestellung.Kunde).Adresse.Land.Iso2 : string.Empty)).Where((System.Enum)NewTable.TAdresse.Columns.Tel, (object)(bestellung.Lieferanschrift.Telefon ?? string.Empty)).Where((System.Enum)NewTable.TAdresse.Columns.Mobil, (object)(bestellung.Lieferanschrift.Mobil ?? string.Empty)).Where((System.Enum)NewTable.TAdresse.Columns.Fax, (object)(bestellung.Lieferanschrift.Fax ?? string.Empty)).Where((System.Enum)NewTable.TAdresse.Columns.AdressZusatz, (object)(bestellung.Lieferanschrift.Adresse != null ? bestellung.Lieferanschrift.Adresse.Anmerkung?.Replace(";", ",") ?? string.Empty : string.Empty)).Where((System.Enum)NewTable.TAdresse.Columns.PostID, (object)string.Empty).Where((System.Enum)NewTable.TAdresse.Columns.Mail, (object)(bestellung.Lieferanschrift.Email ?? ((Anschrift)bestellung.Kunde).Email ?? string.Empty)).ExecuteFirst();
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, this.Shop);
                }
                if (adresse == null)
                {
                    // A new customer address is built from the same normalised values the lookup
                    // used, except that a missing country gives empty Land and ISO fields.
                    adresse = new NewTable.TAdresse()
                    {
                        Kunde = (int)tKunde1.Id,
                        InetAdresse = 0,
                        Firma = bestellung.Lieferanschrift.Firma ?? string.Empty,
                        Zusatz = bestellung.Lieferanschrift.FirmenZusatz,
                        Titel = bestellung.Lieferanschrift.Titel,
                        Anrede = bestellung.Lieferanschrift.Anrede ?? string.Empty,
                        Vorname = bestellung.Lieferanschrift.Vorname ?? string.Empty,
                        Name = bestellung.Lieferanschrift.Nachname ?? string.Empty,
                        Tel = bestellung.Lieferanschrift.Telefon,
                        Mobil = bestellung.Lieferanschrift.Mobil,
                        Fax = bestellung.Lieferanschrift.Fax,
                        Strasse = bestellung.Lieferanschrift.Adresse != null ? (bestellung.Lieferanschrift.Adresse.Straße ?? string.Empty) + (bestellung.Lieferanschrift.Adresse.Hausnummer != null ? " " + bestellung.Lieferanschrift.Adresse.Hausnummer : string.Empty) : string.Empty,
                        PLZ = bestellung.Lieferanschrift.Adresse != null ? bestellung.Lieferanschrift.Adresse.PLZ ?? string.Empty : string.Empty,
                        Ort = bestellung.Lieferanschrift.Adresse != null ? bestellung.Lieferanschrift.Adresse.Ort ?? string.Empty : string.Empty,
                        Bundesland = bestellung.Lieferanschrift.Adresse != null ? bestellung.Lieferanschrift.Adresse.Bundesland ?? string.Empty : string.Empty,
                        Land = bestellung.Lieferanschrift.Adresse != null ? bestellung.Lieferanschrift.Adresse.Land != null ? bestellung.Lieferanschrift.Adresse.Land.Deutsch : string.Empty : string.Empty,
                        ISO = bestellung.Lieferanschrift.Adresse != null ? bestellung.Lieferanschrift.Adresse.Land != null ? bestellung.Lieferanschrift.Adresse.Land.Iso2 : string.Empty : string.Empty,
                        AdressZusatz = bestellung.Lieferanschrift.Adresse != null ? bestellung.Lieferanschrift.Adresse.Anmerkung?.Replace(";", ",") ?? string.Empty : string.Empty,
                        PostID = string.Empty,
                        Mail = bestellung.Lieferanschrift.Email ?? ((Anschrift)bestellung.Kunde).Email
                    };
                    try
                    {
                        wawi.Insert((TableObject)adresse);
                        // An insert that returns no positive key counts as a failure and goes
                        // through the same rollup path.
                        if (adresse.Id <= 0L)
                            throw new Exception("invalid primary key");
                        rollupDic.Add("TAdresse.Lieferadresse", adresse.Id);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning("Error occured, rollup order, try again on next order sync", new object[0]);
                        Log.Warning(ex, this.Shop);
                        this.RollUp(wawi, rollupDic, bestellung);
                        onError(new ItemError("Error occured on TAdresse", true).ToList<ItemError>());
                        return;
                    }
                    Log.Info(string.Format("Created {0} ({1})", (object)"Kundendetails Lieferadresse", (object)bestellung.Lieferanschrift), new object[0]);
                }
            }

            // The order's own delivery address row is inserted for every order that reaches this
            // point, whether or not a customer address was reused. It comes from the delivery
            // address if one exists, otherwise from the customer.
            NewTable.TLieferadresse lieferadresse = (NewTable.TLieferadresse)null;
            if (bestellung.Lieferanschrift != null)
                lieferadresse = new NewTable.TLieferadresse()
                {
                    Kunde = (int)tKunde1.Id,
                    Firma = bestellung.Lieferanschrift.Firma,
                    Zusatz = bestellung.Lieferanschrift.FirmenZusatz,
                    Titel = bestellung.Lieferanschrift.Titel,
                    Anrede = TextUtils.HasContent(bestellung.Lieferanschrift.Anrede, false) ? bestellung.Lieferanschrift.Anrede : string.Empty,
                    Vorname = bestellung.Lieferanschrift.Vorname,
                    Name = bestellung.Lieferanschrift.Nachname,
                    Tel = bestellung.Lieferanschrift.Telefon,
                    Mobil = bestellung.Lieferanschrift.Mobil,
                    Fax = bestellung.Lieferanschrift.Fax,
                    Mail = bestellung.Lieferanschrift.Email ?? ((Anschrift)bestellung.Kunde).Email,
                    Strasse = bestellung.Lieferanschrift.Adresse.Straße + (TextUtils.HasContent(bestellung.Lieferanschrift.Adresse.Hausnummer, false) ? " " + bestellung.Lieferanschrift.Adresse.Hausnummer : string.Empty),
                    PLZ = bestellung.Lieferanschrift.Adresse.PLZ,
                    Ort = bestellung.Lieferanschrift.Adresse.Ort,
                    Bundesland = bestellung.Lieferanschrift.Adresse.Bundesland,
                    Land = bestellung.Lieferanschrift.Adresse.Land != null ? bestellung.Lieferanschrift.Adresse.Land.Deutsch : ((Anschrift)bestellung.Kunde).Adresse.Land.Deutsch,
                    ISO = bestellung.Lieferanschrift.Adresse.Land != null ? bestellung.Lieferanschrift.Adresse.Land.Iso2 : ((Anschrift)bestellung.Kunde).Adresse.Land.Iso2,
                    AdressZusatz = TextUtils.HasContent(bestellung.Lieferanschrift.Zhd, false) ? bestellung.Lieferanschrift.Zhd?.Replace(";", ",") : bestellung.Lieferanschrift.Adresse.Anmerkung?.Replace(";", ",")
                };
            else
                lieferadresse = new NewTable.TLieferadresse()
                {
                    Kunde = (int)tKunde1.Id,
                    Firma = ((Anschrift)bestellung.Kunde).Firma,
                    Zusatz = ((Anschrift)bestellung.Kunde).FirmenZusatz,
                    Titel = ((Anschrift)bestellung.Kunde).Titel,
                    Anrede = TextUtils.HasContent(((Anschrift)bestellung.Kunde).Anrede, false) ? ((Anschrift)bestellung.Kunde).Anrede : string.Empty,
                    Vorname = ((Anschrift)bestellung.Kunde).Vorname,
                    Name = ((Anschrift)bestellung.Kunde).Nachname,
                    Tel = ((Anschrift)bestellung.Kunde).Telefon,
                    Mobil = ((Anschrift)bestellung.Kunde).Mobil,
                    Fax = ((Anschrift)bestellung.Kunde).Fax,
                    Mail = ((Anschrift)bestellung.Kunde).Email,
                    Strasse = ((Anschrift)bestellung.Kunde).Adresse.Straße + (TextUtils.HasContent(((Anschrift)bestellung.Kunde).Adresse.Hausnummer, false) ? " " + ((Anschrift)bestellung.Kunde).Adresse.Hausnummer : string.Empty),
                    PLZ = ((Anschrift)bestellung.Kunde).Adresse.PLZ,
                    Ort = ((Anschrift)bestellung.Kunde).Adresse.Ort,
                    Bundesland = ((Anschrift)bestellung.Kunde).Adresse.Bundesland,
                    Land = ((Anschrift)bestellung.Kunde).Adresse.Land.Deutsch,
                    ISO = ((Anschrift)bestellung.Kunde).Adresse.Land.Iso2,
                    AdressZusatz = ((Anschrift)bestellung.Kunde).Adresse.Anmerkung?.Replace(";", ",")
                };
            try
            {
                wawi.Insert((TableObject)lieferadresse);
                rollupDic.Add("TLieferadresse", lieferadresse.Id);
            }
            catch (Exception ex)
            {
                Log.Warning("Error occured, rollup order, try again on next order sync", new object[0]);
                Log.Warning(ex, this.Shop);
                this.RollUp(wawi, rollupDic, bestellung);
                onError(new ItemError("Error occured on TLieferadresse", true).ToList<ItemError>());
                return;
            }
            Log.Info(string.Format("Created {0} ({1})", (object)"Bestellung Lieferadresse", (object)bestellung.Lieferanschrift), new object[0]);
            // Language resolution order: the passed language, then the language of the delivery
            // country, then the customer's country. After that come the unicorn setting and
            // finally the wawi standard language, which also replaces a setting whose WawiId is 0.
            if (sprache == null)
                sprache = bestellung.Lieferanschrift?.Adresse?.Land != null ? bestellung.Lieferanschrift.Adresse.Land.Sprache : ((Anschrift)bestellung.Kunde).Adresse.Land.Sprache;
            if (sprache == null)
            {
                sprache = unicornSettings.Language ?? NewTable.TSpracheUsed.GetStandard(wawi);
                if (sprache.WawiId == 0L)
                    sprache = NewTable.TSpracheUsed.GetStandard(wawi);
            }
            // Picks the text template by trying six queries in a fixed order: type "B", then " ",
            // then "A", each first with Aktiv "Y" and then "N". The first hit wins. If none is
            // found, the order later gets text id 1.
            TText tText = wawi.Select<TText>().Where((System.Enum)TText.Columns.Type, (object)"B").Where((System.Enum)TText.Columns.Aktiv, (object)"Y").ExecuteFirst() ?? wawi.Select<TText>().Where((System.Enum)TText.Columns.Type, (object)"B").Where((System.Enum)TText.Columns.Aktiv, (object)"N").ExecuteFirst() ?? wawi.Select<TText>().Where((System.Enum)TText.Columns.Type, (object)" ").Where((System.Enum)TText.Columns.Aktiv, (object)"Y").ExecuteFirst() ?? wawi.Select<TText>().Where((System.Enum)TText.Columns.Type, (object)" ").Where((System.Enum)TText.Columns.Aktiv, (object)"N").ExecuteFirst() ?? wawi.Select<TText>().Where((System.Enum)TText.Columns.Type, (object)"A").Where((System.Enum)TText.Columns.Aktiv, (object)"Y").ExecuteFirst() ?? wawi.Select<TText>().Where((System.Enum)TText.Columns.Type, (object)"A").Where((System.Enum)TText.Columns.Aktiv, (object)"N").ExecuteFirst();
            string number;
            string inetBestellNr;
            // With marketplace ids, for ShopId "123" and marketplace name "M" under strategy 0,
            // the internet number is "123" and the order number is "123 M". Under any other
            // strategy both are "123". Without marketplace ids, the internet number is formed the
            // same way and the order number comes from wawi numbering.
            if (useMarketplaceOrderId)
            {
                inetBestellNr = bestellung.ShopId;
                if (maketplaceIdIsPrefix)
                    number = bestellung.ShopId + " " + spedition;
                else
                    number = bestellung.ShopId;
            }
            else
            {
                if (maketplaceIdIsPrefix)
                    inetBestellNr = bestellung.ShopId + " " + spedition;
                else
                    inetBestellNr = bestellung.ShopId;
                // The next order number is requested from the wawi procedure for the configured
                // company. Only when that returns no text does the code read the number-range
                // table itself.
                number = Procedures.Wawi.GetNextNummer(wawi, "Auftrag", unicornSettings.JtlAccess.Company, false);
                if (!TextUtils.HasContent(number, false))
                {
                    NewTable.TLaufendeNummern laufendeNummer;
                    try
                    {
                        // Prefers the number range for the configured company, then the one for
                        // company 0. If this query throws, the same lookup is repeated with the
                        // benutzer's company instead.
                        laufendeNummer = wawi.Select<NewTable.TLaufendeNummern>().Where((System.Enum)NewTable.TLaufendeNummern.Columns.Name, (object)"Auftrag").Where((System.Enum)NewTable.TLaufendeNummern.Columns.Firma, (object)unicornSettings.JtlAccess.Company).ExecuteFirst() ?? wawi.Select<NewTable.TLaufendeNummern>().Where((System.Enum)NewTable.TLaufendeNummern.Columns.Name, (object)"Auftrag").Where((System.Enum)NewTable.TLaufendeNummern.Columns.Firma, (object)0).ExecuteFirst();
                    }
                    catch
                    {
                        laufendeNummer = wawi.Select<NewTable.TLaufendeNummern>().Where((System.Enum)NewTable.TLaufendeNummern.Columns.Name, (object)"Auftrag").Where((System.Enum)NewTable.TLaufendeNummern.Columns.Firma, (object)jtlUser.Firma).ExecuteFirst() ?? wawi.Select<NewTable.TLaufendeNummern>().Where((System.Enum)NewTable.TLaufendeNummern.Columns.Name, (object)"Auftrag").Where((System.Enum)NewTable.TLaufendeNummern.Columns.Firma, (object)0).ExecuteFirst();
                    }
                    if (laufendeNummer != null)
                    {
                        // Builds the number from prefix, counter and suffix, then increments and
                        // saves the counter. For example, prefix "AU" and counter 100 give
                        // "AU100", and the row becomes 101. With no row found, number stays empty.
                        number = string.Concat((object)laufendeNummer.Prefix, (object)laufendeNummer.Nummer, (object)laufendeNummer.Suffix);
                        ++laufendeNummer.Nummer;
                        wawi.Update((TableObject)laufendeNummer).Execute();
                    }
                }
            }
            // Article weights are loaded before the shipping method is chosen and before the
            // positions are processed.
            foreach (Artikel artikel in bestellung.Artikel)
                this.LoadArtikelWeights(wawi, this.Shop, artikel, unicornSettings);
            NewTable.TVersandart defaultShipping = NewTable.TVersandart.GetDefaultShipping(wawi, bestellung, unicornSettings, unicorn, shop);
            int defaultShop = 0;
            try
            {
                // The configured shop id is used only if it exists in wawi. Otherwise the setting
                // is reset to 0 and saved back to unicorn, so later orders skip the invalid id.
                // Save errors are caught by DoCatched.
                if (wawi.Select<NewTable.TShop>().Where((System.Enum)NewTable.TShop.Columns.ID, (object)unicornSettings.OrderAsShop).ExecuteFirst() != null)
                {
                    defaultShop = Convert.ToInt32(unicornSettings.OrderAsShop);
                }
                else
                {
                    unicornSettings.OrderAsShop = 0L;
                    ExceptionUtils.DoCatched((Action)(() => Draderel.Common.Database.Unicorn.SettingsConnector.SaveSettings(unicorn, "JTLConnector", shop, unicornSettings, true)), false, Draderel.Common.Logging.Log.LogLevel.Release);
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, this.Shop);
            }
            NewTable.TFirmaUstIdNr tFirmaUstIdNr = (NewTable.TFirmaUstIdNr)null;
            NewTable.TFirma firma = (NewTable.TFirma)null;
            try
            {
                // Finds the company's VAT id for the destination country. The country is the
                // delivery ISO, then the billing ISO, then "DE". Single quotes are doubled because
                // the ISO is placed inside SQL string literals in a raw query that joins the tax
                // zone tables.
                if (company > 0)
                {
                    firma = wawi.Select<NewTable.TFirma>().Where((System.Enum)NewTable.TFirma.Columns.ID, (object)company).ExecuteFirst();
                    if (firma != null)
                    {
                        try
                        {
                            string landISO = bestellung.Lieferanschrift?.Adresse?.Land?.Iso2 ?? bestellung.Rechnungsanschrift?.Adresse?.Land?.Iso2 ?? "DE";
                            landISO = landISO.Replace("'", "''");
                            tFirmaUstIdNr = wawi.Select<NewTable.TFirmaUstIdNr>().Raw(string.Format("SELECT tFirmaUStIdNr.cUStId FROM tFirmaUStIdNr JOIN tSteuerzone ON tsteuerzone.kfirma =tFirmaUStIdNr.kFirma JOIN tsteuerzoneland ON tsteuerzone.kSteuerzone = tsteuerzoneland.kSteuerzone WHERE tSteuerzoneLand.cISO = '{0}' AND tFirmaUStIdNr.cLandISO = '{1}' AND tFirmaUStIdNr.kFirma = {2}", (object)landISO, (object)landISO, (object)company)).ExecuteFirst();
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(ex, this.Shop);
                        }
                        // If no destination-specific VAT id was found, the company's own country
                        // is used instead. That is its ISO field, or the ISO of its country name,
                        // or "DE", and the VAT id row is looked up for that country.
                        if (!TextUtils.HasContent((object)tFirmaUstIdNr))
                        {
                            string landISO = "DE";
                            if (TextUtils.HasContent(firma.LandISO, false))
                            {
                                landISO = firma.LandISO;
                            }
                            else
                            {
                                Land land = Land.GetLand(firma.Land);
                                if (land != null)
                                    landISO = land.Iso2;
                            }
                            tFirmaUstIdNr = wawi.Select<NewTable.TFirmaUstIdNr>().Where((System.Enum)NewTable.TFirmaUstIdNr.Columns.Firma, (object)firma.Id).Where((System.Enum)NewTable.TFirmaUstIdNr.Columns.LandISO, (object)landISO).ExecuteFirst();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, this.Shop);
            }
            decimal weightAdditional = new Decimal();
            // An extra weight option is read from wawi. Text that cannot be converted to decimal
            // is swallowed by DoCatched and leaves the extra weight at 0.
            string str6 = NewTable.TOptions.GetValue(wawi, "Zusatzgewicht");
            if (TextUtils.HasContent(str6, false))
                ExceptionUtils.DoCatched((Action)(() => weightAdditional = Convert.ToDecimal(str6)), false, Draderel.Common.Logging.Log.LogLevel.Release);
            // The configured color is converted with ColorUtils. If conversion fails, the raw
            // setting value is kept. A color row with an empty name is created when none exists
            // for that value.
            long jtlColor = unicornSettings.OrderColor;
            try
            {
                jtlColor = ColorUtils.ToLong(Convert.ToInt32(unicornSettings.OrderColor));
            }
            catch
            {
            }
            try
            {
                TBestellungColor bestellungColor = (TBestellungColor)null;
                bestellungColor = wawi.Select<TBestellungColor>().Where((System.Enum)TBestellungColor.Columns.Color, (object)jtlColor).ExecuteFirst();
                if (bestellungColor == null)
                {
                    try
                    {
                        bestellungColor = new TBestellungColor()
                        {
                            Color = jtlColor,
                            Name = ""
                        };
                        wawi.Insert((TableObject)bestellungColor);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, this.Shop);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, this.Shop);
            }
            int bestellungHinweis = 0;
            string str7 = bestellung.Anmerkung;
            try
            {
                // When configured, the order note becomes a separate order hint. Once a hint id
                // above 0 is returned, the note text is cleared so it is not stored in both
                // places.
                if (unicornSettings.UseBestellHinweisInsteadOfAnmerkung && TextUtils.HasContent(str7, false))
                {
                    ExceptionUtils.DoCatched((Action)(() => bestellungHinweis = Convert.ToInt32(NewTable.TBestellHinweis.CreateNewBestellHinweis(wawi, str7))), false, Draderel.Common.Logging.Log.LogLevel.Release);
                    if (bestellungHinweis > 0)
                        str7 = string.Empty;
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, this.Shop);
            }
            // Semicolons in the remaining note are turned into commas before it is stored. A null
            // note stays null.
            string str8 = str7?.Replace(";", ",");
            if (sprache != null)
            {
                try
                {
                    // Replaces the language with the wawi entry found by its ISO, if any, so that
                    // WawiId matches the wawi language table.
                    Sprache sprache2 = NewTable.TSpracheUsed.FindByIso(wawi, sprache);
                    if (sprache2 != null)
                        sprache = sprache2;
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, this.Shop);
                }
            }
            
            // When the order has no payment term and a payment method is set, the first configured
            // entry for that payment method supplies the term. A failing entry is logged and the
            // loop continues.
            if (bestellung.ZahlungszielTage <= 0 && bestellung.Zahlungsart != Draderel.Common.Interface.Zahlungsart.Ohne)
            {
                foreach (Draderel.Common.Interface.ZahlungsartEinstellung zahlungsartEinstellung in (settings.ZahlungsartEinstellungen ?? new List<Draderel.Common.Interface.ZahlungsartEinstellung>()))
                {
                    try
                    {
                        if (zahlungsartEinstellung.Zahlungsart == bestellung.Zahlungsart)
                        {
                            bestellung.ZahlungszielTage = (int)zahlungsartEinstellung.Zahlungsziel;
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, this.Shop);
                    }
                }
            }
            
            // The ISO written to the order starts as "DE". It is replaced by the company's country
            // when present, and then by the country of the VAT id row when that has one.
            string lIso2 = "DE";
            try
            {
                if (firma != null && TextUtils.HasContent(firma.LandISO, false))
                    lIso2 = firma.LandISO;
                if (tFirmaUstIdNr != null && TextUtils.HasContent(tFirmaUstIdNr.LandISO, false))
                    lIso2 = tFirmaUstIdNr.LandISO;
            }
            catch (Exception ex)
            {
                Log.Warning(ex, this.Shop);
            }
            // The order header. The payment term is the customer's when above 0, otherwise the
            // order's. Priority is clamped to the range -5 to 5, so 7 becomes 5 and -9 becomes -5.
            // Bezahlt gets the current time only when payment is taken over. Status is set only
            // for orders that are not released.
            NewTable.TBestellung neueBestellung = new NewTable.TBestellung()
            {
                Status = bestellung.BestellStatus == Status.NichtFreigegeben ? NichtFreigegeben : (string)null,
                InetBestellNr = inetBestellNr,
                BestellNr = number,
                Rechnung_kRechnung = 0,
                Adresse_kAdresse = 0,
                Type = "B",
                Zahlungsziel = tKunde1.Zahlungsziel > 0L ? tKunde1.Zahlungsziel : (bestellung.ZahlungszielTage > 0 ? bestellung.ZahlungszielTage : 0),
                VersandArt_kVersandArt = (int)(defaultShipping != null ? defaultShipping.Id : 0L),
                Rabatt = Decimal.Zero,
                InetBestellung = 0,
                Beschreibung = "N",
                Inet = "N",
                BestellHinweis = bestellungHinweis,
                Shop = defaultShop,
                Logistik = 0,
                Gutschein = Decimal.Zero,
                IGL = 0,
                UStFrei = UStFrei.NichtUstFrei,
                Skonto = Decimal.Zero,
                Color = Convert.ToInt32(jtlColor),
                Storno = 0,
                ZahlungsTyp = 0,
                HatUpload = 0,
                ZusatzGewicht = weightAdditional,
                Waehrung = MapWaehrung(bestellung.Waehrung),
                ZahlungsArt = (int)tZahlungsart.Id,
                VersandBruttoPreis = bestellung.Versandkosten,
                Erstellt = bestellung.Bestelldatum,
                RechnungsAdresse = (int)rechnungsadresse.Id,
                LieferAdresse = (int)lieferadresse.Id,
                Anmerkung = str8,
                Platform = PlatformDraderel,
                Firma = company,
                Benutzer_kBenutzer = (int)jtlUser.Id,
                Kunde_kKunde = (int)tKunde1.Id,
                Sprache = sprache != null ? (int)sprache.WawiId : 0,
                Text_kText = (int)(tText != null ? tText.Id : 1L),
                Faktor = Decimal.One,
                KomplettAusgeliefert = false,
                Bezahlt = dZahlungUebernehmen ? new DateTime?(DateTime.Now) : new DateTime?(),
                UserName = (((bestellung.Kunde != null ? bestellung.Kunde.Benutzername : (string)null) ?? bestellung.Kunde?.Kundennummer) ?? string.Empty),
                VersandlandISO = lIso2,
                UstId = tFirmaUstIdNr != null ? TextUtils.HasContent(tFirmaUstIdNr.UstId, false) ? tFirmaUstIdNr.UstId : string.Empty : string.Empty,
                Premium = false,
                Jfoid = (long?)null,
                FulfillmentLieferant = 0,
                Kundenauftragsnummer = string.Empty,
                IstExterneRechnung = false,
                Prio = ((int)bestellung.Priorität > -5 ? ((int)bestellung.Priorität <= 5 ? (int)bestellung.Priorität : 5) : -5),
                IstReadOnly = false,
                MaxLiefertage = bestellung.MaxLiefertage
            };

            
            NewTable.TBestellung bestellung1 = neueBestellung;

            // The exchange factor stays 1 unless the wawi default currency differs from the order
            // currency. The unicorn rate is preferred when one exists. Otherwise the wawi rate is
            // read from the older or newer currency table, depending on whether the wawi version
            // is below MinVersion. Errors keep factor 1.
            decimal kurs = Decimal.One;
            try
            {
                NewTable.TWaehrung defaultCurrency = NewTable.TWaehrung.GetDefault(wawi);
                if (defaultCurrency != null && WaehrungsUtil.MapFromIso(defaultCurrency.EAMapping) != bestellung.Waehrung)
                {
                    try
                    {
                        UKurs uKurs = UKurs.GetUKurs(unicorn, bestellung.Waehrung);
                        if (Draderel.Wawi.JTL.Table.TVersion.GetVersion(wawi, this.Shop) < MinVersion)
                            kurs = uKurs != null ? UKurs.GetKurs(unicorn, bestellung.Waehrung) : Convert.ToDecimal(Draderel.Wawi.JTL.Table.TWaehrung.GetKurs(wawi, bestellung.Waehrung));
                        else
                            kurs = uKurs != null ? UKurs.GetKurs(unicorn, bestellung.Waehrung) : Convert.ToDecimal(NewTable.TWaehrung.GetKurs(wawi, bestellung.Waehrung));
                        
                        bestellung1.Faktor = kurs;
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex.Message, new object[0]);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, this.Shop);
            }
            // A note is added to the status when the delivery address was corrected. A null status
            // becomes just the note, and an existing status gets it appended after a space.
            if (bestellung.LieferanschriftOriginal != null && TextUtils.HasContent(bestellung.LieferanschriftChanges, false))
                bestellung1.Status = bestellung1.Status != null ? bestellung1.Status + " Adresse durch unicorn 2 korrigiert." : "Adresse durch unicorn 2 korrigiert.";
            try
            {
                // The order is created through the wawi procedure. Its Id afterwards is recorded
                // for rollup and then copied to the Bestellung together with the order number.
                Procedures.Wawi.BestellungAnlegen(wawi, bestellung1);
                rollupDic.Add("TBestellung", bestellung1.Id);
            }
            catch (Exception ex)
            {
                Log.Warning("Error occured, rollup order, try again on next order sync", new object[0]);
                Log.Warning(ex, this.Shop);
                this.RollUp(wawi, rollupDic, bestellung);
                onError(new ItemError("Error occured on TBestellung", true).ToList<ItemError>());
                return;
            }
            bestellung.WawiId = bestellung1.Id;
            bestellung.WawiAuftragsNummer = number;
            // The Marktplatz attribute is mandatory: a failed insert rolls back the whole order.
            TBestellungAttribute bestellungAttribut = new TBestellungAttribute()
            {
                Bestellung = bestellung.WawiId,
                Name = MarktplatzAttribut,
                Value = spedition
            };
            try
            {
                wawi.Insert((TableObject)bestellungAttribut);
                rollupDic.Add("TBestellungAttribute", bestellungAttribut.Id);
            }
            catch (Exception ex)
            {
                Log.Warning("Error occured, rollup order, try again on next order sync", new object[0]);
                Log.Warning(ex, this.Shop);
                this.RollUp(wawi, rollupDic, bestellung);
                onError(new ItemError("Error occured on TBestellungAttribute", true).ToList<ItemError>());
                return;
            }
            // The original billing e-mail is stored cut to 4000 characters. Adding its id to
            // rollupDic goes through DoCatched, so an error there does not trigger the rollup, but
            // a failed insert does.
            if (bestellung.MailReOriginal != null && TextUtils.HasContent(bestellung.MailReOriginal, false))
            {
                TBestellungAttribute bestellungAttributOriginalReMail = new TBestellungAttribute()
                {
                    Bestellung = bestellung.WawiId,
                    Name = MailReOriginalAttribut,
                    Value = TextUtils.Cut(bestellung.MailReOriginal, 4000, Draderel.Utils.Points.Mitte, true)
                };
                try
                {
                    wawi.Insert((TableObject)bestellungAttributOriginalReMail);
                    ExceptionUtils.DoCatched((Action)(() => rollupDic.Add("TBestellungAttributeOriginalReMail", bestellungAttributOriginalReMail.Id)), false, Draderel.Common.Logging.Log.LogLevel.Release);
                }
                catch (Exception ex)
                {
                    Log.Warning("Error occured, rollup order, try again on next order sync", new object[0]);
                    Log.Warning(ex, this.Shop);
                    this.RollUp(wawi, rollupDic, bestellung);
                    onError(new ItemError("Error occured on TBestellungAttributeOriginalReMail", true).ToList<ItemError>());
                    return;
                }
            }
            if (bestellung.MailLiOriginal != null && TextUtils.HasContent(bestellung.MailLiOriginal, false))
            {
                TBestellungAttribute bestellungAttributOriginalLiMail = new TBestellungAttribute()
                {
                    Bestellung = bestellung.WawiId,
                    Name = MailLiOriginalAttribut,
                    Value = TextUtils.Cut(bestellung.MailLiOriginal, 4000, Draderel.Utils.Points.Mitte, true)
                };
                try
                {
                    wawi.Insert((TableObject)bestellungAttributOriginalLiMail);
                    ExceptionUtils.DoCatched((Action)(() => rollupDic.Add("TBestellungAttributeOriginalLiMail", bestellungAttributOriginalLiMail.Id)), false, Draderel.Common.Logging.Log.LogLevel.Release);
                }
                catch (Exception ex)
                {
                    Log.Warning("Error occured, rollup order, try again on next order sync", new object[0]);
                    Log.Warning(ex, this.Shop);
                    this.RollUp(wawi, rollupDic, bestellung);
                    onError(new ItemError("Error occured on TBestellungAttributeOriginalLiMail", true).ToList<ItemError>());
                    return;
                }
            }
            // The original delivery address and the list of changes are stored only when both
            // exist. Each is cut to 4000 characters, and a failure of either one rolls back the
            // order.
            if (bestellung.LieferanschriftOriginal != null && TextUtils.HasContent(bestellung.LieferanschriftChanges, false))
            {
                TBestellungAttribute bestellungAttributOriginalAdresse = new TBestellungAttribute()
                {
                    Bestellung = bestellung.WawiId,
                    Name = LieferadresseOriginalAttribut,
                    Value = TextUtils.Cut(bestellung.LieferanschriftOriginal.ToString(), 4000, Draderel.Utils.Points.Mitte, true)
                };
                try
                {
                    wawi.Insert((TableObject)bestellungAttributOriginalAdresse);
                    rollupDic.Add("TBestellungAttributeOriginalAdresse", bestellungAttributOriginalAdresse.Id);
                }
                catch (Exception ex)
                {
                    Log.Warning("Error occured, rollup order, try again on next order sync", new object[0]);
                    Log.Warning(ex, this.Shop);
                    this.RollUp(wawi, rollupDic, bestellung);
                    onError(new ItemError("Error occured on TBestellungAttributeOriginalAdresse", true).ToList<ItemError>());
                    return;
                }
                TBestellungAttribute bestellungAttributAddressChanges = new TBestellungAttribute()
                {
                    Bestellung = bestellung.WawiId,
                    Name = LieferadresseChangesAttribut,
                    Value = TextUtils.Cut(bestellung.LieferanschriftChanges, 4000, Draderel.Utils.Points.Mitte, true)
                };
                try
                {
                    wawi.Insert((TableObject)bestellungAttributAddressChanges);
                    rollupDic.Add("TBestellungAttributAddressChanges", bestellungAttributAddressChanges.Id);
                }
                catch (Exception ex)
                {
                    Log.Warning("Error occured, rollup order, try again on next order sync", new object[0]);
                    Log.Warning(ex, this.Shop);
                    this.RollUp(wawi, rollupDic, bestellung);
                    onError(new ItemError("Error occured on TBestellungAttributAddressChanges", true).ToList<ItemError>());
                    return;
                }
            }
            // Original currency and total are stored when the currency was converted and the
            // original total exceeds 0.01. Failures are only logged. The total is formatted with
            // two decimals, so 12.5 becomes "12.50", with the current culture's decimal separator.
            if (bestellung.OriginalWaehrung != bestellung.Waehrung && (bestellung.OriginalGesamtkosten > 0.01M))
            {
                TBestellungAttribute bestellungAttributOriginalWaehrung = new TBestellungAttribute()
                {
                    Bestellung = bestellung.WawiId,
                    Name = OriginalWaehrungAttribut,
                    Value = WaehrungsUtil.ToIso(bestellung.OriginalWaehrung)
                };
                try
                {
                    wawi.Insert((TableObject)bestellungAttributOriginalWaehrung);
                    ExceptionUtils.DoCatched((Action)(() => rollupDic.Add("TBestellungAttributOriginalWaehrung", bestellungAttributOriginalWaehrung.Id)), false, Draderel.Common.Logging.Log.LogLevel.Release);
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, this.Shop);
                }
                TBestellungAttribute bestellungAttributOriginalGesamtkosten = new TBestellungAttribute()
                {
                    Bestellung = bestellung.WawiId,
                    Name = OriginalGesamtkostenAttribut,
                    Value = string.Format("{0:0.00}", (object)bestellung.OriginalGesamtkosten)
                };
                try
                {
                    wawi.Insert((TableObject)bestellungAttributOriginalGesamtkosten);
                    ExceptionUtils.DoCatched((Action)(() => rollupDic.Add("TBestellungAttributOriginalGesamtkosten", bestellungAttributOriginalGesamtkosten.Id)), false, Draderel.Common.Logging.Log.LogLevel.Release);
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, this.Shop);
                }
            }


            // Counts processed articles per tax rate to choose the rate for coupon and shipping
            // positions. num is the running sort position that ProcessArtikel advances by
            // reference.
            Dictionary<Steuer, int> dictionary = new Dictionary<Steuer, int>();
            int num = 1;
            // The destination country for article processing is the delivery country when one is
            // set, otherwise the customer's. A second country is derived from the ISO stored on
            // the order header.
            Land land1 = bestellung.Kunde.Adresse.Land;
            if (bestellung.Lieferanschrift != null && bestellung.Lieferanschrift.Adresse != null && bestellung.Lieferanschrift.Adresse.Land != null)
                land1 = bestellung.Lieferanschrift.Adresse.Land;
            Land landFromIso = Land.GetLandFromIso(bestellung1?.VersandlandISO ?? "DE");
            string logAnnotation = "mit";
            Log.Info("Now process {0} articles", new object[1]{ bestellung.Artikel.Count });
            foreach (Artikel artikel in bestellung.Artikel)
            {
                try
                {
                    this.ProcessArtikel(wawi, this.Shop, artikel, bestellung1, land1, landFromIso, ref num, unicornSettings, bestellung, company);
                    // Appends " Name(ArtNr-ShopId) (Preis €)," per article to the log text.
                    // Formatting errors are swallowed, so they cannot fail the import.
                    ExceptionUtils.DoCatched((Action)(() => logAnnotation = logAnnotation + string.Format(" {0}({1}{2}) ({3} €),", (object)(artikel.Name ?? ""), TextUtils.HasContent(artikel.ArtikelNummer, false) ? (object)(artikel.ArtikelNummer + "-") : (object)"", (object)(((MappingObject)artikel).ShopId ?? ""), (object)artikel.Preis.ToString("F"))), false, Draderel.Common.Logging.Log.LogLevel.Release);
                }
                catch (Exception ex)
                {
                    Log.Warning("Error occured, rollup order, try again on next order sync", new object[0]);
                    Log.Warning(ex, this.Shop);
                    this.RollUp(wawi, rollupDic, bestellung);
                    onError(new ItemError("Error occured on processing article", true).ToList<ItemError>());
                    return;
                }
                // For every shop in unicorn, the action check runs for the article and for its
                // parent if it has one. Each call is wrapped separately, and errors are ignored.
                foreach (UShop uShop in unicorn.Select<UShop>().Execute())
                {
                    try
                    {
                        UArtikel.CheckAction(unicorn, uShop, artikel, false, ActionValue.Off, false, false, true, (UArtikel)null, "JtlConnector.CreateBestellung", true, false);
                    }
                    catch
                    {
                    }
                    try
                    {
                        if (((MappingObject)artikel).Parent != null)
                            UArtikel.CheckAction(unicorn, uShop, ((MappingObject)artikel).Parent, false, ActionValue.Off, false, false, true, (UArtikel)null, "JtlConnector.CreateBestellung", true, false);
                    }
                    catch
                    {
                    }
                }
                // An article is counted under its tax rate only after it was processed without
                // error.
                int num1 = dictionary.ContainsKey(artikel.MwSt) ? dictionary[artikel.MwSt] : 0;
                dictionary[artikel.MwSt] = num1 + 1;
            }
            // If the order ended up without any position rows, it is rolled back and reported as
            // failed. The else branch keeps the rest of the import from running.
            if (wawi.AggregateFunction<NewTable.TBestellpos>(0L).Where((System.Enum)NewTable.TBestellpos.Columns.Bestellung_kBestellung, (object)bestellung.WawiId).Count((System.Enum)NewTable.TBestellpos.Columns.ID).ExecuteInt64() == 0L)
            {
                Log.Warning("Order got no active positions, rollup order, try again on next order sync", new object[0]);
                this.RollUp(wawi, rollupDic, bestellung);
                onError(new ItemError("Order got no active positions", true).ToList<ItemError>());
            }
            else
            {

                // The first loop finds the highest rate. The second keeps it unless another rate
                // has a strictly higher article count. For example, counts {7%: 1, 19%: 1} give
                // 19%, and {7%: 3, 19%: 1} give 7%.
                Steuer steuer = null;
                foreach (Steuer key in dictionary.Keys)
                {
                    if (steuer == null)
                    {
                        steuer = key;
                    }
                    else if (key.Satz > steuer.Satz)
                    {
                        steuer = key;
                    }
                }
                foreach (Steuer key in dictionary.Keys)
                {
                    if (steuer == null)
                        steuer = key;
                    else if (dictionary[key] > dictionary[steuer])
                        steuer = key;
                }
                try
                {
                    // When the chosen rate is tax-free, the order is reloaded to set its
                    // exemption. A missing billing address is built from the customer, and a
                    // missing delivery address takes the billing one. Outside the EU the order
                    // becomes AusserhalbEu. Inside the EU it becomes Igl only if a VAT id is
                    // present on the delivery address, the billing address or the customer.
                    if (steuer != null && steuer == Steuer.NoMwSt)
                    {
                        NewTable.TBestellung tBestellung = wawi.Select<NewTable.TBestellung>().Where((System.Enum)NewTable.TBestellung.Columns.ID, (object)bestellung1.Id).ExecuteFirst();
                        if (tBestellung != null)
                        {
                            if (bestellung.Rechnungsanschrift == null)
                            {
                                bestellung.Rechnungsanschrift = new Anschrift()
                                {
                                    Adresse = ((Anschrift)bestellung.Kunde).Adresse,
                                    Anrede = ((Anschrift)bestellung.Kunde).Anrede,
                                    Email = ((Anschrift)bestellung.Kunde).Email,
                                    Fax = ((Anschrift)bestellung.Kunde).Fax,
                                    Firma = ((Anschrift)bestellung.Kunde).Firma,
                                    FirmenZusatz = ((Anschrift)bestellung.Kunde).FirmenZusatz,
                                    Geschlecht = ((Anschrift)bestellung.Kunde).Geschlecht,
                                    Mobil = ((Anschrift)bestellung.Kunde).Mobil,
                                    Nachname = ((Anschrift)bestellung.Kunde).Nachname,
                                    Telefon = ((Anschrift)bestellung.Kunde).Telefon,
                                    Zhd = ((Anschrift)bestellung.Kunde).Zhd,
                                    UStId = bestellung.Kunde.UStId,
                                    Vorname = ((Anschrift)bestellung.Kunde).Vorname,
                                    Titel = ((Anschrift)bestellung.Kunde).Titel
                                };
                            }
                            if (bestellung.Lieferanschrift == null)
                                bestellung.Lieferanschrift = bestellung.Rechnungsanschrift;
                            if (!(bestellung.Lieferanschrift?.Adresse?.Land?.Eu ?? false))
                            {
                                tBestellung.UStFrei = UStFrei.AusserhalbEu;
                            }
                            else if (bestellung.Lieferanschrift?.Adresse?.Land?.Eu ?? false)
                            {
                                if (TextUtils.HasContent(bestellung.Lieferanschrift.UStId, false) || TextUtils.HasContent(bestellung.Rechnungsanschrift.UStId, false) || TextUtils.HasContent(bestellung.Kunde.UStId, false))
                                    tBestellung.UStFrei = UStFrei.Igl;
                            }
                            Procedures.Wawi.BestellungAendern(wawi, tBestellung, settings, unicorn, this.Shop, bestellung);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, this.Shop);
                }
                foreach (Gutschein gutschein in bestellung.Gutscheine)
                {
                    // A coupon code equal to "Rabatt" keeps that name, other codes become "Coupon
                    // - Code: " plus the code, and a null code gives "Coupon".
                    string couponName = gutschein.Code != null ? (gutschein.Code.Equals("Rabatt") ? "Rabatt" : "Coupon - Code: " + gutschein.Code) : "Coupon";
                    // The coupon is a position with a negative price and the chosen tax rate,
                    // defaulting to MwSt19. The net price uses the rate 19 when no rate was
                    // chosen. Each coupon takes the next sort number.
                    NewTable.TBestellpos coupon = new NewTable.TBestellpos()
                    {
                        Artikel_kArtikel = 0,
                        Bestellung_kBestellung = (int)bestellung1.Id,
                        VKPreis = (Decimal)(-(float)gutschein.Rabatt),
                        MwSt = (steuer ?? Steuer.MwSt19).Satz,
                        Anzahl = Decimal.One,
                        String = couponName,
                        Rabatt = Decimal.Zero,
                        VKNetto = CalcNetto(-gutschein.Rabatt, steuer != null ? steuer.Satz : 19.0M),
                        ArtNr = (string)null,
                        Type = 4,
                        Hinweis = gutschein.Bemerkung,
                        HatUpload = 0,
                        Unique = (string)null,
                        Konfigitem = 0,
                        Dropshipping = 0,
                        EKNetto = Decimal.Zero,
                        OrderItemId = (string)null,
                        ItemID = (string)null,
                        TransactionID = (string)null,
                        AmazonBestellungPos = 0,
                        Sort = num++,
                        BestellStueckliste = 0,
                        StringStandard = couponName
                    };
                    try
                    {
                        Procedures.Wawi.BestellposAnlegen(wawi, coupon, false);
                        rollupDic["TBestellposCoupon"] = coupon.Id;
                        ExceptionUtils.DoCatched((Action)(() => logAnnotation = logAnnotation + string.Format(" {0} ({1} €),", (object)coupon.String, (object)coupon.VKPreis.ToString("F"))), false, Draderel.Common.Logging.Log.LogLevel.Release);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning("Error occured, rollup order, try again on next order sync", new object[0]);
                        Log.Warning(ex, this.Shop);
                        this.RollUp(wawi, rollupDic, bestellung);
                        onError(new ItemError("Error occured on tBestellposCoupon", true).ToList<ItemError>());
                        return;
                    }
                }
                // The shipping line is named "Versand", or "Versand (provider)" when a provider is
                // given. A non-empty name of the default shipping method replaces both.
                string str10 = !TextUtils.HasContent(bestellung.VersandDienstleister, false) ? "Versand" : "Versand (" + bestellung.VersandDienstleister + ")";
                try
                {
                    if (defaultShipping != null && TextUtils.HasContent(defaultShipping.Name, false))
                        str10 = defaultShipping.Name;
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, this.Shop);
                }
                // Download orders get no shipping position. Otherwise the shipping cost is added
                // with the chosen tax rate and the current sort number.
                if (!bestellung.IsDownload)
                {
                    NewTable.TBestellpos versand = new NewTable.TBestellpos()
                    {
                        Artikel_kArtikel = 0,
                        Bestellung_kBestellung = (int)bestellung1.Id,
                        VKPreis = bestellung.Versandkosten,
                        MwSt = (steuer ?? Steuer.MwSt19).Satz,
                        Anzahl = Decimal.One,
                        String = str10,
                        Rabatt = Decimal.Zero,
                        VKNetto = CalcNetto(bestellung.Versandkosten, steuer != null ? steuer.Satz : 19.0M),
                        ArtNr = (string)null,
                        Type = 2,
                        Hinweis = (string)null,
                        HatUpload = 0,
                        Unique = (string)null,
                        Konfigitem = 0,
                        Dropshipping = 0,
                        EKNetto = Decimal.Zero,
                        OrderItemId = (string)null,
                        ItemID = (string)null,
                        TransactionID = (string)null,
                        AmazonBestellungPos = 0,
                        Sort = num,
                        BestellStueckliste = 0,
                        StringStandard = str10
                    };
                    try
                    {
                        Procedures.Wawi.BestellposAnlegen(wawi, versand, false);
                        rollupDic.Add("TBestellposVersand", versand.Id);
                        ExceptionUtils.DoCatched((Action)(() => logAnnotation = logAnnotation + string.Format(" {0} ({1} €)", (object)versand.String, (object)versand.VKPreis.ToString("F"))), false, Draderel.Common.Logging.Log.LogLevel.Release);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning("Error occured, rollup order, try again on next order sync", new object[0]);
                        Log.Warning(ex, this.Shop);
                        this.RollUp(wawi, rollupDic, bestellung);
                        onError(new ItemError("Error occured on TBestellposVersand", true).ToList<ItemError>());
                        return;
                    }
                }
                // Writes the order-added log entry with the collected text of articles, coupons
                // and shipping.
                TLog.OrderAdded(wawi, this.Shop, bestellung, logAnnotation);

                // Payments are written only when takeover is enabled and the order total is
                // positive. Without any usable payment (amount above 0 and a wawi payment method),
                // one row is written: for the full total when the order counts as paid, or for the
                // partial amount when partly paid.
                if (settings.ZahlungUebernehmen && bestellung.Gesamtkosten > 0M)
                {
                    if (bestellung.Zahlungen == null || bestellung.Zahlungen.Count == 0 || !bestellung.Zahlungen.Any(zahlung => zahlung.Betrag > 0M && zahlung.WawiZahlungsartId > 0L))
                    {
                        if (dZahlungUebernehmen)
                        {
                            NewTable.TZahlung zahlung1 = new NewTable.TZahlung();
                            DateTime? nullable = bestellung.ZahlungsDatum;
                            // The payment date is the payment date, then the order date, then the
                            // current time.
                            DateTime? dateTime1 = new DateTime?(nullable ?? bestellung.Bestelldatum ?? DateTime.Now);
                            zahlung1.Datum = dateTime1;
                            zahlung1.Betrag = bestellung.Gesamtkosten;
                            zahlung1.Bestellung = Convert.ToInt32(bestellung1.Id);
                            zahlung1.Anzahlung = 0;
                            zahlung1.Hinweis = (string)null;
                            zahlung1.KeinExport = 0;
                            zahlung1.SKRManuell = (string)null;
                            zahlung1.Name = tZahlungsart.Name;
                            zahlung1.Zahlungsart = (int)tZahlungsart.Id;
                            long id = NewTable.TBenutzer.GetOrCreateUnicornBenutzer(unicorn, shop).Id;
                            zahlung1.Benutzer = (int)id;
                            zahlung1.ZahlungsabgleichUmsatz = 0;
                            zahlung1.Zuweisungstyp = 0;
                            zahlung1.Zahlungstyp = 0;
                            NewTable.TZahlung zahlung2 = zahlung1;
                            if (TextUtils.HasContent(bestellung.ZahlungsTransactionId, false))
                                zahlung2.ExternalTransactionId = bestellung.ZahlungsTransactionId;
                            try
                            {
                                // A payment row is skipped when one with the same order, amount
                                // and method already exists.
                                if (wawi.Select<NewTable.TZahlung>().Where((System.Enum)NewTable.TZahlung.Columns.Bestellung, (object)zahlung2.Bestellung).Where((System.Enum)NewTable.TZahlung.Columns.Betrag, (object)zahlung2.Betrag).Where((System.Enum)NewTable.TZahlung.Columns.Zahlungsart, (object)zahlung2.Zahlungsart).ExecuteFirst() == null)
                                {
                                    wawi.Insert((TableObject)zahlung2);
                                    rollupDic.Add("TZahlung", zahlung2.Id);
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.Warning("Error occured, rollup order, try again on next order sync", new object[0]);
                                Log.Warning(ex, this.Shop);
                                this.RollUp(wawi, rollupDic, bestellung);
                                onError(new ItemError("Error occured on TZahlung", true).ToList<ItemError>());
                                return;
                            }
                        }
                        else if (bestellung.TeilPaid && bestellung.TeilPaidWert > 0M)
                        {
                            NewTable.TZahlung zahlung1 = new NewTable.TZahlung();
                            DateTime? nullable = bestellung.ZahlungsDatum;
                            DateTime? dateTime1 = new DateTime?(nullable ?? bestellung.Bestelldatum ?? DateTime.Now);
                            zahlung1.Datum = dateTime1;
                            zahlung1.Betrag = bestellung.TeilPaidWert;
                            zahlung1.Bestellung = Convert.ToInt32(bestellung1.Id);
                            zahlung1.Anzahlung = 0;
                            zahlung1.Hinweis = (string)null;
                            zahlung1.KeinExport = 0;
                            zahlung1.SKRManuell = (string)null;
                            zahlung1.Name = tZahlungsart.Name;
                            zahlung1.Zahlungsart = (int)tZahlungsart.Id;
                            long id = NewTable.TBenutzer.GetOrCreateUnicornBenutzer(unicorn, shop).Id;
                            zahlung1.Benutzer = (int)id;
                            zahlung1.ZahlungsabgleichUmsatz = 0;
                            zahlung1.Zuweisungstyp = 0;
                            zahlung1.Zahlungstyp = 0;
                            NewTable.TZahlung zahlung2 = zahlung1;
                            if (TextUtils.HasContent(bestellung.ZahlungsTransactionId, false))
                                zahlung2.ExternalTransactionId = bestellung.ZahlungsTransactionId;
                            try
                            {
                                if (wawi.Select<NewTable.TZahlung>().Where((System.Enum)NewTable.TZahlung.Columns.Bestellung, (object)zahlung2.Bestellung).Where((System.Enum)NewTable.TZahlung.Columns.Betrag, (object)zahlung2.Betrag).Where((System.Enum)NewTable.TZahlung.Columns.Zahlungsart, (object)zahlung2.Zahlungsart).ExecuteFirst() == null)
                                {
                                    wawi.Insert((TableObject)zahlung2);
                                    rollupDic.Add("TZahlung", zahlung2.Id);
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.Warning("Error occured, rollup order, try again on next order sync", new object[0]);
                                Log.Warning(ex, this.Shop);
                                this.RollUp(wawi, rollupDic, bestellung);
                                onError(new ItemError("Error occured on TZahlung", true).ToList<ItemError>());
                                return;
                            }
                        }
                    }
                    else
                    {
                        // With a payment list, the first payment is raised by any shortfall unless
                        // the order is only partly paid. For example, a total of 100 with payments
                        // 60 and 30 makes the first payment 70.
                        decimal num1 = bestellung.Gesamtkosten;
                        try
                        {
                            if (dZahlungUebernehmen || !bestellung.TeilPaid || bestellung.TeilPaidWert <= 0M)
                            {
                                decimal num2 = bestellung.Zahlungen.Sum(zahlung => zahlung.Betrag);
                                if (num1 > num2)
                                    bestellung.Zahlungen[0].Betrag += (num1 - num2);
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(ex, this.Shop);
                        }
                        foreach (Draderel.Common.Interface.Zahlung zahlung in bestellung.Zahlungen)
                        {
                            // Each usable payment is capped at the remaining total, which shrinks
                            // after every insert. For example, with 100 and payments 70 and 30, 70
                            // leaves 30 and the next row is 30. A capped amount of 0 or less ends
                            // the loop.
                            if (zahlung.WawiZahlungsartId > 0L && !(zahlung.Betrag <= 0M))
                            {
                                NewTable.TZahlung zahlung1 = new NewTable.TZahlung();
                                DateTime? nullable = zahlung.ZahlungsDatum;
                                DateTime? dateTime1 = new DateTime?(nullable ?? bestellung.Bestelldatum ?? DateTime.Now);
                                zahlung1.Datum = dateTime1;
                                zahlung1.Betrag = num1 - zahlung.Betrag <= 0M ? num1 : zahlung.Betrag;
                                zahlung1.Bestellung = Convert.ToInt32(bestellung1.Id);
                                zahlung1.Anzahlung = 0;
                                zahlung1.Hinweis = zahlung.Hinweis;
                                zahlung1.KeinExport = 0;
                                zahlung1.SKRManuell = (string)null;
                                zahlung1.Name = zahlung.WawiZahlungsartName;
                                zahlung1.Zahlungsart = (int)zahlung.WawiZahlungsartId;
                                long id = NewTable.TBenutzer.GetOrCreateUnicornBenutzer(unicorn, shop).Id;
                                zahlung1.Benutzer = (int)id;
                                zahlung1.ZahlungsabgleichUmsatz = 0;
                                zahlung1.Zuweisungstyp = 0;
                                zahlung1.Zahlungstyp = 0;
                                NewTable.TZahlung zahlung2 = zahlung1;
                                if (TextUtils.HasContent(zahlung.ZahlungsTransactionId, false))
                                    zahlung2.ExternalTransactionId = zahlung.ZahlungsTransactionId;
                                if (zahlung2.Betrag <= 0M)
                                    break;
                                try
                                {
                                    if (wawi.Select<NewTable.TZahlung>().Where((System.Enum)NewTable.TZahlung.Columns.Bestellung, (object)zahlung2.Bestellung).Where((System.Enum)NewTable.TZahlung.Columns.Betrag, (object)zahlung2.Betrag).Where((System.Enum)NewTable.TZahlung.Columns.Zahlungsart, (object)zahlung2.Zahlungsart).ExecuteFirst() == null)
                                    {
                                        wawi.Insert((TableObject)zahlung2);
                                        rollupDic["TZahlung"] = zahlung2.Id;
                                        num1 -= zahlung2.Betrag;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Log.Warning("Error occured, rollup order, try again on next order sync", new object[0]);
                                    Log.Warning(ex, this.Shop);
                                    this.RollUp(wawi, rollupDic, bestellung);
                                    onError(new ItemError("Error occured on TZahlung", true).ToList<ItemError>());
                                    return;
                                }
                            }
                        }
                    }
                    // The paid entry is written to the wawi log once this block finishes, with the
                    // marker "[1]".
                    TLog.OrderSetPaid(wawi, this.Shop, bestellung, "[1]");
                }
                if (bestellung.ZahlungsartIstLastschrift || bestellung.ZahlungsartIstKreditkarte)
                {
                    if (bestellung.ZahlungDaten != null)
                    {
                        // Keeps the masked card or bank details on the order for payment
                        // information. A failed insert rolls back the order.
                        NewTable.TInetzahlungsinfo inetzahlungsinfo = new NewTable.TInetzahlungsinfo()
                        {
                            Id = 99999L,
                            InetBestellung = 0,
                            BankName = bestellung.ZahlungDaten.Bank,
                            BLZ = bestellung.ZahlungDaten.Blz,
                            KontoNr = bestellung.ZahlungDaten.KontoNummer,
                            KartenNr = bestellung.ZahlungDaten.Kartennummer,
                            Gueltigkeit = bestellung.ZahlungDaten.Gueltigkeit,
                            CVV = bestellung.ZahlungDaten.CVV,
                            KartenTyp = bestellung.ZahlungDaten.KartenTyp,
                            Inhaber = bestellung.ZahlungDaten.Inhaber,
                            Bestellung = Convert.ToInt32(bestellung1.Id),
                            Shop = Convert.ToInt32(((MappingObject)bestellung).Shop.Id),
                            IBAN = bestellung.ZahlungDaten.IBAN,
                            BIC = bestellung.ZahlungDaten.BIC
                        };
                        try
                        {
                            wawi.Insert((TableObject)inetzahlungsinfo);
                            rollupDic.Add("TInetzahlungsinfo", inetzahlungsinfo.Id);
                        }
                        catch (Exception ex)
                        {
                            Log.Warning("Error occured, rollup order, try again on next order sync", new object[0]);
                            Log.Warning(ex, this.Shop);
                            this.RollUp(wawi, rollupDic, bestellung);
                            onError(new ItemError("Error occured on TInetzahlungsinfo", true).ToList<ItemError>());
                            return;
                        }
                    }
                }
                try
                {
                    // Reloads the order and clears the completely-delivered flag if it is set
                    // after the positions were written, saving it through the procedure.
                    NewTable.TBestellung tBestellung = wawi.Select<NewTable.TBestellung>().Where((System.Enum)NewTable.TBestellung.Columns.ID, (object)bestellung1.Id).ExecuteFirst();
                    if (tBestellung != null && tBestellung.KomplettAusgeliefert)
                    {
                        Log.Info("Fix Komplett ausgeliefert", new object[0]);
                        tBestellung.KomplettAusgeliefert = false;
                        Procedures.Wawi.BestellungAendern(wawi, tBestellung, settings, unicorn, this.Shop, bestellung);
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, this.Shop);
                }
                try
                {
                    // Copies each position's text into its standard text. Errors on a single
                    // position are ignored.
                    List<NewTable.TBestellpos> tBestellungPositions = wawi.Select<NewTable.TBestellpos>().Where((System.Enum)NewTable.TBestellpos.Columns.Bestellung_kBestellung, (object)bestellung1.Id).Execute();
                    if (tBestellungPositions != null)
                    {
                        foreach (NewTable.TBestellpos tBestellungPosition in tBestellungPositions)
                        {
                            try
                            {
                                tBestellungPosition.StringStandard = tBestellungPosition.String;
                                Procedures.Wawi.BestellposAendern(wawi, tBestellungPosition);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, this.Shop);
                }
                try
                {
                    // When the order language differs from the standard language, each article
                    // position's text is replaced with the article name in the order language.
                    // Positions without an article and empty names keep their text.
                    if (sprache != null && sprache.WawiId > 0L)
                    {
                        Sprache sprache3 = NewTable.TSpracheUsed.FindByIso(wawi, NewTable.TSpracheUsed.GetStandard(wawi));
                        if (sprache3 != null && sprache3.WawiId > 0L && (long)sprache.WawiId != (long)sprache3.WawiId)
                        {
                            List<NewTable.TBestellpos> tBestellungPositions = wawi.Select<NewTable.TBestellpos>().Where((System.Enum)NewTable.TBestellpos.Columns.Bestellung_kBestellung, (object)bestellung1.Id).Execute();
                            if (tBestellungPositions != null)
                            {
                                foreach (NewTable.TBestellpos tBestellungPosition in tBestellungPositions)
                                {
                                    try
                                    {
                                        if (tBestellungPosition.Artikel_kArtikel > 0)
                                        {
                                            DatabaseConnector wawi1 = wawi;
                                            Artikel artikel = new Artikel();
                                            artikel.WawiId = tBestellungPosition.Artikel_kArtikel;
                                            int shopId = Convert.ToInt32(bestellung.Shop.Id);
                                            Sprache language = sprache;
                                            string artikelName = NewTable.TArtikelBeschreibung.GetArtikelName(wawi1, artikel, shopId, language);
                                            if (artikelName.HasContent())
                                            {
                                                tBestellungPosition.String = artikelName;
                                                Procedures.Wawi.BestellposAendern(wawi, tBestellungPosition);
                                            }
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, this.Shop);
                }
                // The order is saved to unicorn only after all wawi rows exist. The order-created
                // workflow then runs when enabled in the unicorn settings and the assembly file
                // exists.
                Draderel.Common.Database.Unicorn.UBestellung.Save(unicorn, this.Shop, bestellung);
                if (unicornSettings.UseJTLWorkflow)
                {
                    try
                    {
                        if (File.Exists(unicornSettings.JTLWorkflowAssemblyPath))
                            new JTLWorkflow(wawi, unicorn, this.Shop, unicornSettings).Auftrag(bestellung, JTLWorkflow.AuftragEvent.AuftragErstellt);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, this.Shop);
                    }
                }
                // Marks the order paid in unicorn and runs the completely-paid workflow only when
                // payment takeover applied to this order.
                if (settings.ZahlungUebernehmen && dZahlungUebernehmen)
                {
                    Draderel.Common.Database.Unicorn.UBestellung.SetPaid(unicorn, this.Shop, bestellung, true);
                    
                    if (unicornSettings.UseJTLWorkflow)
                    {
                        try
                        {
                            if (File.Exists(unicornSettings.JTLWorkflowAssemblyPath))
                                new JTLWorkflow(wawi, unicorn, this.Shop, unicornSettings).Auftrag(bestellung, JTLWorkflow.AuftragEvent.AuftragKomplettBezahlt);
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(ex, this.Shop);
                        }
                    }
                }
                
                // When the factor differs from 1 by more than 0.0001, the order total is converted
                // back by dividing by the factor (or by 1 if the factor is not positive). For
                // example, 110 at factor 1.1 gives 100. This happens after the payments were
                // written.
                if (!MathUtils.IsApproximatelyEqual(kurs, Decimal.One, new Decimal(1, 0, 0, false, (byte) 4)))
                {
                    try
                    {
                        bestellung.Gesamtkosten = bestellung.Gesamtkosten / (kurs > Decimal.Zero ? kurs : Decimal.One);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex.Message, new object[0]);
                    }
                }
                try
                {
                    // Reloads the mapping of each article to its wawi article. Errors are logged
                    // and do not stop the import.
                    foreach (Artikel artikel1 in bestellung.Artikel)
                        NewTable.TArtikel.LoadMapping(wawi, shop, artikel1, settings, true);
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, this.Shop);
                }
                // The statistic flag is set in unicorn only when sending the statistic reports
                // success.
                if (Draderel.Common.Statistic.Send(bestellung, licence, haendlerLand, haendlerPlz, unicorn, shop))
                    Draderel.Common.Database.Unicorn.UBestellung.SetStatistic(unicorn, this.Shop, bestellung, true);
                try
                {
                    // Raw SQL copies the text of every position of this order into its standard
                    // text. It runs after the language step, so translated names are copied too.
                    // Errors are ignored.
                    wawi.Execute(string.Format("UPDATE tBestellpos SET cStringStandard = cString WHERE tBestellung_kBestellung = {0}", (object)bestellung1.Id));
                }
                catch
                {
                }
                try
                {
                    // Orders under marketplace review that have no hold reason get the reason "In
                    // Prüfung durch Marktplatz". The order is then updated, locked in unicorn, and
                    // the lock is logged.
                    if (bestellung.BestellStatus == Status.InPruefung)
                    {
                        NewTable.TBestellung tBestellung = wawi.Select<NewTable.TBestellung>().Where((System.Enum)NewTable.TBestellung.Columns.ID, (object)bestellung1.Id).ExecuteFirst();
                        if (tBestellung != null && tBestellung.RueckhalteGrund <= 0)
                        {
                            NewTable.TRueckhalteGrund rueckhalteGrund = NewTable.TRueckhalteGrund.GetOrCreate(wawi, "In Prüfung durch Marktplatz");
                            if (rueckhalteGrund != null && rueckhalteGrund.Id > 0L)
                            {
                                tBestellung.RueckhalteGrund = (int)rueckhalteGrund.Id;
                                Procedures.Wawi.BestellungAendern(wawi, tBestellung, settings, unicorn, this.Shop, bestellung);
                                Draderel.Common.Database.Unicorn.UBestellung.SetLocked(unicorn, this.Shop, bestellung, true);
                                Log.ReleaseVerbose("Bestellung gesperrt, {0}", new object[1]
                                {
                  (object) bestellung.ShopId
                                });
                                TLog.OrderChanged(wawi, this.Shop, bestellung, string.Format("[{0}] Bestellung gesperrt, wird vom Marktplatz aktuell geprüft", (object)bestellung1.Id));
                            }
                        }
                    }
                }
    
                catch (Exception ex)
                {
                    Log.Warning(ex, this.Shop);
                }
                // Reached only when no step took the rollup path, and it receives the order with
                // its wawi id, order number and adjusted values.
                onSucces(bestellung);
            }
        }
    }
}
