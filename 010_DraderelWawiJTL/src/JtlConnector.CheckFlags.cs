/*
 * Brings one shop order (bestellung) into line with its Wawi order row and its unicorn tracking
 * record (uBestellung), then fills empty address fields. CheckFlags runs fixed steps in order:
 * statistics, status release, hold or release while the marketplace checks the payment, payment
 * booking or a payment-method update, and customer, billing and delivery addresses. The
 * uBestellung flags Statistic, Locked and Paid choose which steps run, and the UBestellung.Set…
 * calls record them. Most steps catch and log their own errors, so one failure does not stop the
 * rest. GetKundenummer hands out the next customer number, either from a stored procedure or from
 * the running-number table.
 */
using System;
using System.IO;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Procedures;
using Draderel.Wawi.JTL.Table;
using Draderel.Wawi.JTL.Workflow;
using TBenutzer = Draderel.Wawi.JTL.NewTable.TBenutzer;
using TKunde = Draderel.Wawi.JTL.NewTable.TKunde;
using TLaufendeNummern = Draderel.Wawi.JTL.NewTable.TLaufendeNummern;
using TLieferadresse = Draderel.Wawi.JTL.NewTable.TLieferadresse;
using TLieferadressevonLieferanten = Draderel.Wawi.JTL.NewTable.TLieferadressevonLieferanten;
using TRechnungsadresse = Draderel.Wawi.JTL.NewTable.TRechnungsadresse;
using TSpracheUsed = Draderel.Wawi.JTL.NewTable.TSpracheUsed;
using TZahlung = Draderel.Wawi.JTL.NewTable.TZahlung;
using TZahlungsart = Draderel.Wawi.JTL.NewTable.TZahlungsart;

namespace Draderel.Wawi.JTL
{
    public partial class JtlConnector
    {
        private void CheckFlags(DatabaseConnector wawi, DatabaseConnector unicorn, Bestellung bestellung, UBestellung uBestellung, TZahlungsart tZahlungsart, string licence, string haendlerPlz, Land haendlerLand, UShop uShop, ShopSettings settings)
        {
            // The returned user is not used here. The same call is made again further down, when
            // the payment row needs its user id.
            TBenutzer.GetOrCreateUnicornBenutzer(unicorn, uShop);

            // Statistik
            if (!uBestellung.Statistic)
            {
                if (!uBestellung.Canceled)
                {
                    // The original total is saved here and restored after the statistic is sent.
                    // Later steps, the payment booking above all, must see the unconverted amount.
                    var gesamtkosten = bestellung.Gesamtkosten;
                    if (bestellung.Waehrung != Waehrung.None)
                    {
                        try
                        {
                            var uWaehrung = UKurs.GetUKurs(unicorn, bestellung.Waehrung);
                            var kurs = 1m;
                            // Whenever a unicorn rate exists (uWaehrung not null), both branches
                            // use UKurs.GetKurs. The Wawi version only decides which TWaehrung
                            // table is read when the unicorn has no rate.
                            if (TVersion.GetVersion(wawi, uShop) < MinVersion)
                                kurs = uWaehrung == null ? Convert.ToDecimal(Table.TWaehrung.GetKurs(wawi, bestellung.Waehrung)) : UKurs.GetKurs(unicorn, bestellung.Waehrung);
                            else
                                kurs = uWaehrung == null ? Convert.ToDecimal(NewTable.TWaehrung.GetKurs(wawi, bestellung.Waehrung)) : UKurs.GetKurs(unicorn, bestellung.Waehrung);
                            // Division converts to the base currency. With kurs 1.25 a total of
                            // 125 becomes 100. A rate of zero or below is treated as 1, so the
                            // total is never divided by zero or made negative. The converted value
                            // replaces Gesamtkosten only while the statistic is sent. The payment
                            // stage books the original total.
                            bestellung.Gesamtkosten = bestellung.Gesamtkosten / (kurs > 0 ? kurs : 1);
                        }
                        catch (Exception ex)
                        {
                            // If the rate lookup fails, the total stays unconverted and the
                            // statistic is sent in the order currency.
                            Log.Warning(ex.Message, Shop);
                        }
                    }
                    // The try wraps the whole loop, so an exception on one article skips mapping
                    // for every article after it. The statistic is still sent.
                    try
                    {
                        foreach (var artikel in bestellung.Artikel)
                        {
                            TArtikel.LoadMapping(wawi, uShop, artikel, settings, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, Shop);
                    }

                    // The statistic flag is recorded only when Send reports success. Otherwise
                    // Statistic stays unset and this branch runs again on a later call.
                    if (Statistic.Send(bestellung, licence, haendlerLand, haendlerPlz, unicorn, uShop))
                    {
                        Log.ReleaseVerbose("Bestellung set statistics, {0}", ((MappingObject)bestellung).ShopId);
                        UBestellung.SetStatistic(unicorn, Shop, bestellung);
                    }
                    // The total is restored whether or not Send succeeded.
                    bestellung.Gesamtkosten = gesamtkosten;
                }
                else
                {
                    // Cancelled orders send a cancellation record instead. They need no currency
                    // conversion or article mapping.
                    if (Statistic.SendCancelled(bestellung, licence))
                    {
                        Log.ReleaseVerbose("Bestellung set statistics, {0}", ((MappingObject)bestellung).ShopId);
                        UBestellung.SetStatistic(unicorn, Shop, bestellung);
                    }
                }
            }

            // BestellStatus
            if (bestellung.BestellStatus != Status.None || bestellung.Bezahlt || bestellung.Paid)
            {
                // The order is first looked up by the stored Wawi id. If no row is found,
                // TBestellungAlt may return a replacement id. A result of 0 or below, or any
                // exception, leaves tbestellung null, and the step does nothing. The same lookup
                // is repeated for the payment and payment-method steps.
                var tbestellung = wawi.Select<TBestellung>()
                    .Where(TBestellung.Columns.ID, uBestellung.WawiOrderId)
                    .ExecuteFirst();
                if (tbestellung == null)
                {
                    try
                    {
                        var wawiOrderId = TBestellungAlt.GetNewWawiOrderId(wawi, uBestellung.WawiOrderId);
                        if (wawiOrderId > 0)
                        {
                            tbestellung = wawi.Select<TBestellung>()
                                .Where(TBestellung.Columns.ID, wawiOrderId)
                                .ExecuteFirst();
                        }
                    }
                    catch
                    {
                        // ignore
                    }
                }
                if (tbestellung != null)
                {
                    // A null status becomes empty, so the Replace below cannot throw on it.
                    if (tbestellung.Status == null)
                        tbestellung.Status = string.Empty;
                    var lastTStatus = tbestellung.Status;

                    // Only New and Changed orders are released, by removing the NichtFreigegeben
                    // text from the status. For example, a status holding only that marker becomes
                    // empty. Other text in the status is kept. The payment method is overwritten
                    // only when ZahlungsartNichtAendern is off.
                    if (bestellung.BestellStatus == Status.Changed || bestellung.BestellStatus == Status.New)
                    {
                        tbestellung.Status = lastTStatus.Replace(NichtFreigegeben, string.Empty);
                        if (!settings.ZahlungsartNichtAendern)
                        {
                            tbestellung.ZahlungsArt = (int) tZahlungsart.Id;
                        }
                    }

                    Log.ReleaseVerbose("Bestellung freigeben, {0}", ((MappingObject)bestellung).ShopId);

                    try
                    {
                        // This runs for any order that reached this block, including ones that are
                        // only paid and have no status change. It writes back whatever was changed
                        // on tbestellung.
                        Procedures.Wawi.BestellungAendern(wawi, tbestellung, settings, unicorn, Shop, bestellung);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, Shop);
                    }
                }
            }

            // Rueckhalten
            try
            {
                // This lookup uses only the stored id, with no TBestellungAlt fallback. An order
                // found only under a replacement id is neither held nor released.
                var tbestellung = wawi.Select<TBestellung>()
                    .Where(TBestellung.Columns.ID, uBestellung.WawiOrderId)
                    .ExecuteFirst();
                if (tbestellung != null)
                {
                    // A hold is placed only once. The order must be unlocked in the unicorn, its
                    // status must be TransactionPending, and it must have no hold reason yet. The
                    // hold reason is looked up or created by its fixed text.
                    if (!uBestellung.Locked && bestellung.BestellStatus == Status.TransactionPending && tbestellung.RueckhalteGrund <= 0)
                    {
                        // Rueckhalten
                        var tRueckhalteGrund = TRueckhalteGrund.GetOrCreate(wawi, "In Prüfung durch Marktplatz");
                        // A hold reason without a positive id is not used, so no lock flag is
                        // recorded.
                        if (tRueckhalteGrund != null && tRueckhalteGrund.Id > 0)
                        {
                            tbestellung.RueckhalteGrund = (int) tRueckhalteGrund.Id;
                            Procedures.Wawi.BestellungAendern(wawi, tbestellung, settings, unicorn, Shop, bestellung);
                            UBestellung.SetLocked(unicorn, Shop, bestellung);
                            Log.ReleaseVerbose("Bestellung gesperrt, {0}", ((MappingObject)bestellung).ShopId);
                            TLog.OrderChanged(wawi, Shop, bestellung, string.Format("[{0}] Bestellung gesperrt, wird vom Marktplatz aktuell geprüft", ((WawiObject)bestellung).WawiId));
                        }
                    }
                    // This is the reverse of the hold. It runs when the order is locked, the
                    // status has moved on from TransactionPending, and a hold reason is still set.
                    // The two conditions exclude each other on status, so only one can fire per
                    // call.
                    if (uBestellung.Locked && bestellung.BestellStatus != Status.TransactionPending && tbestellung.RueckhalteGrund > 0)
                    {
                        // Entsperren
                        tbestellung.RueckhalteGrund = 0;
                        Procedures.Wawi.BestellungAendern(wawi, tbestellung, settings, unicorn, Shop, bestellung);
                        UBestellung.SetLocked(unicorn, Shop, bestellung, false);
                        Log.ReleaseVerbose("Bestellung entsperrt, {0}", ((MappingObject)bestellung).ShopId);
                        TLog.OrderChanged(wawi, Shop, bestellung, string.Format("[{0}] Bestellung entsperrt, wurde vom Marktplatz zuerst geprüft", ((WawiObject)bestellung).WawiId));
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }

            // Bezahlt
            var bezahltBestellung = uBestellung.Paid;
            // An order counts as paid when any of three signals holds: status Payed, Bezahlt or
            // Paid. The block below runs only on the first call where this is true while the
            // unicorn record is still unpaid.
            var bezahltWawi = bestellung.BestellStatus == Status.Payed || bestellung.Bezahlt || bestellung.Paid;
            if (!bezahltBestellung && bezahltWawi)
            {
                Log.ReleaseVerbose("Bestellung bezahlt setzen, {0}", ((MappingObject)bestellung).ShopId);
                // The paid flag is recorded before any Wawi lookup. It is stored even when the
                // order row is missing, ZahlungUebernehmen is off or the total is not positive,
                // and in those cases no payment is booked.
                UBestellung.SetPaid(unicorn, Shop, bestellung);

                var tbestellung = wawi.Select<TBestellung>()
                    .Where(TBestellung.Columns.ID, uBestellung.WawiOrderId)
                    .ExecuteFirst();
                if (tbestellung == null)
                {
                    try
                    {
                        var wawiOrderId = TBestellungAlt.GetNewWawiOrderId(wawi, uBestellung.WawiOrderId);
                        if (wawiOrderId > 0)
                        {
                            tbestellung = wawi.Select<TBestellung>()
                                .Where(TBestellung.Columns.ID, wawiOrderId)
                                .ExecuteFirst();
                        }
                    }
                    catch
                    {
                        // ignore
                    }
                }
                // A payment row is written only when the setting allows it, the order row exists
                // and the restored total is above zero.
                if (settings.ZahlungUebernehmen && tbestellung != null && bestellung.Gesamtkosten > 0)
                {
                    tbestellung.Bezahlt = DateTime.Now;

                    // The payment takes the full order total. Its date falls back to now when the
                    // order carries none.
                    var zahlung = new TZahlung
                                      {
                                          Datum = bestellung.ZahlungsDatum ?? DateTime.Now,
                                          Betrag = bestellung.Gesamtkosten,
                                          Bestellung = (int)tbestellung.Id,
                                          Anzahlung = 0,
                                          Hinweis = null,
                                          KeinExport = 0,
                                          SKRManuell = null,
                                          Name = tZahlungsart.Name,
                                          Zahlungsart = (int)tZahlungsart.Id,
                                          Benutzer = (int)TBenutzer.GetOrCreateUnicornBenutzer(unicorn, uShop).Id,
                                          Zahlungstyp = 0
                                      };
                    // The method name is normalised before the check, so "Pay Pal", "PAY-PAL" and
                    // "paypal" all match. For PayPal, a payment already booked with the same
                    // order, name, user, amount and method counts as done.
                    if (bestellung.Zahlungsart.ToString().ToLower().Trim().Replace(" ", string.Empty).Replace("-", string.Empty).Equals("paypal"))
                    {
                        var lz = wawi.Select<TZahlung>()
                            .Where(TZahlung.Columns.Bestellung, zahlung.Bestellung)
                            .Where(TZahlung.Columns.Name, zahlung.Name)
                            .Where(TZahlung.Columns.Benutzer, zahlung.Benutzer)
                            .Where(TZahlung.Columns.Betrag, zahlung.Betrag)
                            .Where(TZahlung.Columns.Zahlungsart, zahlung.Zahlungsart)
                            .ExecuteFirst();
                        if (lz != null)
                        {
                            ExceptionUtils.DoCatched(
                                () => { UBestellung.SetPaid(unicorn, Shop, bestellung); }, false);
                            // Returning here ends CheckFlags completely. Logging, the order
                            // update, Eckdaten, the workflow and the address steps further down
                            // are skipped on this call.
                            return;
                        }
                    }
                    // A payment is inserted only if none exists for the same order, amount and
                    // method. Calling twice with the same total books it once. The log entry and
                    // order update still run when nothing was inserted.
                    if (wawi.Select<TZahlung>()
                        .Where(TZahlung.Columns.Bestellung, zahlung.Bestellung)
                        .Where(TZahlung.Columns.Betrag, zahlung.Betrag)
                        .Where(TZahlung.Columns.Zahlungsart, zahlung.Zahlungsart)
                        .ExecuteFirst() == null)
                        wawi.Insert(zahlung);

                    TLog.OrderSetPaid(wawi, Shop, bestellung, "[2]");

                    Procedures.Wawi.BestellungAendern(wawi, tbestellung, settings, unicorn, Shop, bestellung);
                    try
                    {
                        // The Eckdaten row shares the order id. Value and payment are both set to
                        // the order total.
                        var eckPosition = wawi.Select<TBestellungEckDaten>()
                           .Where(TBestellungEckDaten.Columns.ID, tbestellung.Id)
                           .ExecuteFirst();
                        if (eckPosition != null)
                        {
                            Log.Info("Update Bestellung Eckdaten");
                            eckPosition.Wert = bestellung.Gesamtkosten;
                            eckPosition.Zahlung = bestellung.Gesamtkosten;

                            // The Eckdaten row is read before this procedure runs and written
                            // after it. The update then carries the Wert and Zahlung values set
                            // above.
                            Procedures.Wawi.BestellungEckdatenAktualisieren(wawi, tbestellung.Id);
                            ExceptionUtils.DoCatched(
                                () => { wawi.Update(eckPosition).Execute(); }, false);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Eckdaten errors are logged only at verbose level and do not stop the
                        // workflow step.
                        Log.Verbose(ex);
                    }

                    if (settings.UseJTLWorkflow)
                    {
                        try
                        {
                            // When the workflow assembly path does not exist, the "fully paid"
                            // event is skipped without any log entry.
                            if (File.Exists(settings.JTLWorkflowAssemblyPath))
                            {
                                var jtlWorkflow = new JTLWorkflow(wawi, unicorn, Shop, settings);
                                jtlWorkflow.Auftrag(bestellung, JTLWorkflow.AuftragEvent.AuftragKomplettBezahlt);
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(ex, Shop);
                        }
                    }
                }
            }
            else
            {
                // Zahlungsart updaten
                try
                {
                    // This branch runs when the order was already paid in the unicorn, or is not
                    // paid now. It only syncs the payment method, and not at all when
                    // ZahlungsartNichtAendern is set.
                    if (!settings.ZahlungsartNichtAendern)
                    {
                        var tbestellung = wawi.Select<TBestellung>()
                            .Where(TBestellung.Columns.ID, uBestellung.WawiOrderId)
                            .ExecuteFirst();
                        if (tbestellung == null)
                        {
                            try
                            {
                                var wawiOrderId = TBestellungAlt.GetNewWawiOrderId(wawi, uBestellung.WawiOrderId);
                                if (wawiOrderId > 0)
                                {
                                    tbestellung = wawi.Select<TBestellung>()
                                        .Where(TBestellung.Columns.ID, wawiOrderId)
                                        .ExecuteFirst();
                                }
                            }
                            catch
                            {
                                // ignore
                            }
                        }
                        if (tbestellung != null)
                        {
                            // The Wawi method is looked up by id first, then by name. A method
                            // whose name equals Zahlungsart.Unknown is never written, so an
                            // unknown method cannot replace a known one.
                            if (tbestellung.ZahlungsArt != tZahlungsart.Id)
                            {
                                var tzahlungsart = wawi.Select<TZahlungsart>().Where(TZahlungsart.Columns.ID, tZahlungsart.Id).ExecuteFirst() ?? wawi.Select<TZahlungsart>().Where(TZahlungsart.Columns.Name, tZahlungsart.Name).ExecuteFirst();
                                if (tzahlungsart != null)
                                {
                                    if (!tzahlungsart.Name.Equals(Zahlungsart.Unknown.ToString()))
                                    {
                                        tbestellung.ZahlungsArt = (int) tzahlungsart.Id;

                                        Log.ReleaseVerbose("Bestellung Zahlungsart setzen, {0}",
                                                           ((MappingObject) bestellung).ShopId);

                                        Procedures.Wawi.BestellungAendern(wawi, tbestellung, settings, unicorn, Shop,
                                                                          bestellung);
                                        TLog.OrderChanged(wawi, Shop, bestellung,
                                                          string.Format("Zahlungsart gesetzt: {0}({1})",
                                                                        tzahlungsart.Name, tzahlungsart.Id));
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, Shop);
                }
            }

            // Kundenadresse ergänzen
            try
            {
                // The customer is matched by e-mail. Kunde is dereferenced here without a null
                // check, so a missing Kunde throws, and the catch below logs it.
                var tKunde = wawi.Select<TKunde>().Where(TKunde.Columns.EMail, bestellung.Kunde.Email).ExecuteFirst();
                if (tKunde != null)
                {
                    // The address is copied only when the Wawi street is empty and the order has
                    // one, and then every address field is replaced together. For example, street
                    // "Hauptstr." with number "5" becomes "Hauptstr. 5". Semicolons in the note
                    // become commas. Drittland is 0 for EU countries and 1 otherwise.
                    if (bestellung.Kunde?.Adresse != null && !tKunde.Strasse.HasContent() && bestellung.Kunde.Adresse.Straße.HasContent())
                    {
                        tKunde.Strasse = bestellung.Kunde.Adresse.Straße + (bestellung.Kunde.Adresse.Hausnummer.HasContent() ? " " + bestellung.Kunde.Adresse.Hausnummer : string.Empty);
                        tKunde.PLZ = bestellung.Kunde.Adresse.PLZ;
                        tKunde.Ort = bestellung.Kunde.Adresse.Ort;
                        tKunde.Bundesland = bestellung.Kunde.Adresse.Bundesland;
                        tKunde.Land = bestellung.Kunde.Adresse.Land.Deutsch;
                        tKunde.ISO = bestellung.Kunde.Adresse.Land.Iso2;
                        tKunde.AdressZusatz = bestellung.Kunde.Adresse.Anmerkung?.Replace(";", ",");
                        tKunde.Drittland = bestellung.Kunde.Adresse.Land.Eu ? (byte)0 : (byte)1;
                        var sprache = -1;
                        try
                        {
                            // The language is taken from the TSpracheUsed row matching the
                            // lower-case ISO3 code, or else the row with Standard = 1. If neither
                            // exists, or the lookup fails, sprache stays -1 and the stored
                            // language is left unchanged.
                            sprache = Convert.ToInt32(((wawi.Select<TSpracheUsed>().Where(TSpracheUsed.Columns.ISO, bestellung.Kunde.Adresse.Land.Iso3.ToLower()).ExecuteFirst()) ?? wawi.Select<TSpracheUsed>().Where(TSpracheUsed.Columns.Standard, 1).ExecuteFirst()).Id);
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(ex, Shop);
                        }
                        if (sprache >= 0)
                        {
                            tKunde.Sprache = sprache;
                        }
                        wawi.Update(tKunde).Execute();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }

            // Rechnungsadresse, Lieferadresse
            try
            {
                // As in the hold step, only the stored id is used here. Billing and delivery are
                // not updated for orders found only through TBestellungAlt.
                var tbestellung = wawi.Select<TBestellung>()
                    .Where(TBestellung.Columns.ID, uBestellung.WawiOrderId)
                    .ExecuteFirst();
                if (tbestellung != null)
                {
                    try
                    {
                        // Billing and delivery each have their own try, so a failure in one still
                        // lets the other update. Billing fields come from the customer address,
                        // since the order has no separate billing block.
                        var tRechnungsadresse = wawi.Select<TRechnungsadresse>()
                            .Where(TRechnungsadresse.Columns.ID, tbestellung.RechnungsAdresse)
                            .ExecuteFirst();
                        if (tRechnungsadresse != null)
                        {
                            if (bestellung.Kunde?.Adresse != null && !tRechnungsadresse.Strasse.HasContent() && bestellung.Kunde.Adresse.Straße.HasContent())
                            {
                                tRechnungsadresse.Strasse = bestellung.Kunde.Adresse.Straße + (bestellung.Kunde.Adresse.Hausnummer.HasContent() ? " " + bestellung.Kunde.Adresse.Hausnummer : string.Empty);
                                tRechnungsadresse.PLZ = bestellung.Kunde.Adresse.PLZ;
                                tRechnungsadresse.Bundesland = bestellung.Kunde.Adresse.Bundesland;
                                tRechnungsadresse.Ort = bestellung.Kunde.Adresse.Ort;
                                tRechnungsadresse.Land = bestellung.Kunde.Adresse.Land.Deutsch;
                                tRechnungsadresse.ISO = bestellung.Kunde.Adresse.Land.Iso2;
                                tRechnungsadresse.AdressZusatz = bestellung.Kunde.Adresse.Anmerkung?.Replace(";", ",");

                                wawi.Update(tRechnungsadresse).Execute();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, Shop);
                    }
                    try
                    {
                        var tLieferadresse = wawi.Select<TLieferadresse>().Where(TLieferadresse.Columns.ID, tbestellung.LieferAdresse).ExecuteFirst();
                        if (tLieferadresse != null)
                        {
                            if (bestellung.Lieferanschrift?.Adresse != null && !tLieferadresse.Strasse.HasContent() && bestellung.Lieferanschrift.Adresse.Straße.HasContent())
                            {
                                tLieferadresse.Strasse = bestellung.Lieferanschrift.Adresse.Straße + (bestellung.Lieferanschrift.Adresse.Hausnummer.HasContent() ? " " + bestellung.Lieferanschrift.Adresse.Hausnummer : string.Empty);
                                tLieferadresse.PLZ = bestellung.Lieferanschrift.Adresse.PLZ;
                                tLieferadresse.Ort = bestellung.Lieferanschrift.Adresse.Ort;
                                tLieferadresse.Bundesland = bestellung.Lieferanschrift.Adresse.Bundesland;
                                // When the delivery address has no country, the customer's country
                                // is used. Kunde must then be present.
                                tLieferadresse.Land = bestellung.Lieferanschrift.Adresse.Land != null ? bestellung.Lieferanschrift.Adresse.Land.Deutsch : bestellung.Kunde.Adresse.Land.Deutsch;
                                tLieferadresse.ISO = bestellung.Lieferanschrift.Adresse.Land != null ? bestellung.Lieferanschrift.Adresse.Land.Iso2 : bestellung.Kunde.Adresse.Land.Iso2;
                                // A Zhd value takes priority over the note. It is written as is,
                                // without the semicolon-to-comma replacement.
                                tLieferadresse.AdressZusatz = bestellung.Lieferanschrift.Zhd.HasContent() ? bestellung.Lieferanschrift.Zhd : bestellung.Lieferanschrift.Adresse.Anmerkung?.Replace(";", ",");
                                wawi.Update(tLieferadresse).Execute();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, Shop);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }
        }


        /// <summary>
        /// The stored procedure is asked first, and any non-empty result is returned as is.
        /// Otherwise the number comes from the running-number row "Kunde" for the user's company,
        /// falling back to the company-0 row. Either way the current value is returned, and the
        /// incremented value is saved. For example, prefix "K", Nummer 1000 and no suffix return
        /// "K1000" and store 1001.
        /// </summary>
        private string GetKundenummer(DatabaseConnector wawi, TBenutzer tBenutzer)
        {
            var nr = Procedures.Wawi.GetNextNummer(wawi, "Kunde", tBenutzer.Firma);
            if (nr.HasContent())
                return nr;
            var tlNr = wawi.Select<TLaufendeNummern>()
                .Where(TLaufendeNummern.Columns.Firma, tBenutzer.Firma)
                .Where(TLaufendeNummern.Columns.Name, "Kunde")
                .ExecuteFirst() ?? wawi.Select<TLaufendeNummern>()
                .Where(TLaufendeNummern.Columns.Firma, 0)
                .Where(TLaufendeNummern.Columns.Name, "Kunde")
                .ExecuteFirst();
            if (tlNr != null)
            {
                nr = tlNr.Prefix + tlNr.Nummer + tlNr.Suffix;
                tlNr.Nummer++;
                wawi.Update(tlNr).Execute();
            }
            else
            {
                // With no counter row at all, one is created for the user's company. The number 1
                // is returned, formatted with the new row's prefix and suffix, and the row is
                // stored with 2.
                tlNr = new TLaufendeNummern
                           {
                               Name = "Kunde",
                               Nummer = 1,
                               Firma = tBenutzer.Firma,
                               Table = "tkunde",
                               Column = "cKundenNr"
                           };
                nr = tlNr.Prefix + tlNr.Nummer + tlNr.Suffix;
                tlNr.Nummer++;
                wawi.Insert(tlNr);
            }
            return nr;
        }
    }
}
