/*
 * Applies a marketplace cancellation to an order already imported into the JTL Wawi. It looks up
 * the order in the unicorn database and finds the matching Wawi order, following a replacement
 * order ID if the original is gone. It then either sets the Wawi cancel flag or, when the order is
 * already on a pick list, only logs and emails a warning. Afterwards it marks the unicorn order as
 * cancelled, may fire the JTL workflow for a cancelled order, and reports the cancellation to the
 * statistics service. Failures are caught and logged as warnings, so no exception reaches the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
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
        /// The unicorn Canceled flag makes repeated calls harmless: once SetCanceled has run, a
        /// second call for the same order returns early. If an exception occurs before that step,
        /// the flag stays unset and a later call tries the whole cancellation again.
        /// </summary>
        public virtual void SetStorno(DatabaseConnector wawi, DatabaseConnector unicorn, Storno storno, string licence, ShopSettings shopSettings, string licenceMail)
        {
            UBestellung ubestellung = Draderel.Common.Database.Unicorn.UBestellung.GetByShopId(unicorn, Shop, storno.Bestellung);
            if (ubestellung == null)
            {
                // Orders that were never imported into unicorn are ignored.
                return;
            }
            bool flag = ubestellung.Canceled;
            bool flag2 = storno.Bestellung.BestellStatus == Draderel.Common.Enums.Status.Storno;
            // Work continues only for an order not yet marked cancelled whose incoming status is
            // Storno; every other combination returns without changes.
            if (flag || !flag2)
            {
                return;
            }
            try
            {
                Draderel.Wawi.JTL.NewTable.TBestellung tbestellung = wawi.Select<Draderel.Wawi.JTL.NewTable.TBestellung>().Where(Draderel.Wawi.JTL.NewTable.TBestellung.Columns.ID, ubestellung.WawiOrderId).ExecuteFirst();
                if (tbestellung == null)
                {
                    // The Wawi order may have been replaced by one with a new ID. Errors during
                    // this lookup are swallowed and leave tbestellung null.
                    try
                    {
                        int newWawiOrderId = Draderel.Wawi.JTL.NewTable.TBestellungAlt.GetNewWawiOrderId(wawi, ubestellung.WawiOrderId);
                        // A result of zero or less means no replacement order was found.
                        if (newWawiOrderId > 0)
                        {
                            tbestellung = wawi.Select<Draderel.Wawi.JTL.NewTable.TBestellung>().Where(Draderel.Wawi.JTL.NewTable.TBestellung.Columns.ID, newWawiOrderId).ExecuteFirst();
                        }
                    }
                    catch
                    {
                    }
                }
                // With no Wawi order found, the Wawi is left untouched, but the unicorn order is
                // still marked cancelled further down.
                if (tbestellung != null)
                {
                    // For an order that is already on a pick list, the Wawi cancel flag is not
                    // set; the user is warned by log entry and mail instead.
                    if (!Draderel.Wawi.JTL.NewTable.TPicklistePos.BestellungAufPickliste(wawi, storno.Bestellung))
                    {
                        tbestellung.Storno = 1;
                        // The reason is appended to the existing note on a new line rather than
                        // replacing it.
                        tbestellung.Anmerkung = Draderel.Utils.TextUtils.Append(tbestellung.Anmerkung, "Stornierungsgrund: " + storno.ReasonAsString, Environment.NewLine);
                        global::Draderel.Wawi.JTL.Procedures.Wawi.BestellungAendern(wawi, tbestellung, shopSettings, unicorn, Shop, storno.Bestellung);
                        // Reason BestellungGeandert is logged with a fixed customer-cancel
                        // message; any other reason is logged with its text.
                        global::Draderel.Wawi.JTL.Table.TLog.OrderChanged(wawi, Shop, storno.Bestellung, (storno.Reason != StornoReason.BestellungGeandert) ? ("Stornierungsgrund: " + storno.ReasonAsString) : "Bestellung vom Kunden storniert");
                    }
                    else
                    {
                        global::Draderel.Wawi.JTL.Table.TLog.OrderChanged(wawi, Shop, storno.Bestellung, "Bestellung vom Kunden storniert, ACHTUNG: Bestellung war bereits auf Pickliste, ein Storno in der Wawi konnte daher nicht gesetzt werden!");
                        try
                        {
                            // Two bodies are built: a full plain-text mail with greeting and
                            // signature, and an HTML fragment without greeting, which is passed to
                            // the template separately.
                            string value = string.Empty;
                            StringBuilder stringBuilder = new StringBuilder();
                            stringBuilder.AppendLine("Sehr geehrter Anwender, sehr geehrte Anwenderin,");
                            stringBuilder.AppendLine(string.Empty);
                            stringBuilder.AppendLine(string.Format("die Bestellung {0} vom {1} (Marktplatz: {2})", ubestellung.MarketplaceOrderId, ubestellung.OrderDate, ubestellung.Marketplace));
                            stringBuilder.AppendLine("wurde storniert.");
                            stringBuilder.AppendLine("In der Wawi existiert jedoch bereits eine Pickliste, auf der diese Bestellung aufgeführt ist,");
                            stringBuilder.AppendLine("weshalb ein Storno daher nicht automatisch in der Wawi gesetzt werden kann.");
                            stringBuilder.AppendLine("Bitte achten Sie daher darauf, die stornierte Bestellung nicht auszuliefern.");
                            stringBuilder.AppendLine(string.Empty);
                            stringBuilder.AppendLine("Mit freundlichen Grüßen");
                            stringBuilder.AppendLine("und den besten Wünschen,");
                            stringBuilder.AppendLine(string.Empty);
                            stringBuilder.AppendLine("Beispielfirma GmbH");
                            value = stringBuilder.ToString();
                            string value2 = string.Empty;
                            StringBuilder stringBuilder2 = new StringBuilder();
                            stringBuilder2.AppendLine(string.Format("die Bestellung {0} vom {1} (Marktplatz: {2})<br>", ubestellung.MarketplaceOrderId, ubestellung.OrderDate, ubestellung.Marketplace));
                            stringBuilder2.AppendLine("wurde storniert.<br>");
                            stringBuilder2.AppendLine("In der Wawi existiert jedoch bereits eine Pickliste, auf der diese Bestellung aufgeführt ist, weshalb ein Storno daher nicht automatisch in der Wawi gesetzt werden kann.<br>");
                            stringBuilder2.AppendLine("<b>Bitte achten Sie daher darauf, die stornierte Bestellung nicht auszuliefern.</b><br>");
                            value2 = stringBuilder2.ToString();
                            try
                            {
                                // The only recipient is the licenceMail passed in. A sending
                                // failure is logged here and does not reach the outer handlers.
                                Mailer mailer = new Mailer
                                {
                                    from = "noreply@vendor.example",
                                    to = new List<string>
                                    {
                                        licenceMail
                                    },
                                    subject = "unicorn 2 - Bestellung storniert die bereits auf Pickliste war!",
                                    textPlain = value,
                                    server = "mailout.vendor.example",
                                    port = 587,
                                    login = "<SMTP_LOGIN>",
                                    pass = "<SMTP_PASSWORD>"
                                };
                                // The greeting and the HTML fragment fill the HTML template, while
                                // textPlain carries the complete plain-text version.
                                mailer.GenerateHtmlFromTemplate("Sehr geehrter Anwender, sehr geehrte Anwenderin,", value2);
                                mailer.Send();
                            }
                            catch (Exception exception)
                            {
                                Log.Warning(exception);
                            }
                        }
                        catch (Exception exception2)
                        {
                            Log.Warning(exception2, Shop);
                        }
                    }
                }
                // A Bestellung rebuilt from the unicorn record, not the incoming
                // storno.Bestellung, is used for the cancel flag, the workflow and the statistics
                // call.
                Bestellung bestellung = ubestellung.ToBestellung(unicorn, false);
                Draderel.Common.Database.Unicorn.UBestellung.SetCanceled(unicorn, Shop, bestellung, true);
                // The pick-list check is repeated here, so the workflow also runs when no Wawi
                // order was found, as long as the order is not on a pick list. It also needs
                // UseJTLWorkflow on and the workflow assembly file present on disk.
                if (!Draderel.Wawi.JTL.NewTable.TPicklistePos.BestellungAufPickliste(wawi, storno.Bestellung) && shopSettings.UseJTLWorkflow)
                {
                    try
                    {
                        if (System.IO.File.Exists(shopSettings.JTLWorkflowAssemblyPath))
                        {
                            JTLWorkflow jtlworkflow = new JTLWorkflow(wawi, unicorn, Shop, shopSettings);
                            jtlworkflow.Auftrag(bestellung, Draderel.Wawi.JTL.Workflow.JTLWorkflow.AuftragEvent.AuftragStorniert);
                        }
                    }
                    catch (Exception exception3)
                    {
                        Log.Warning(exception3, Shop);
                    }
                }
                // The statistic flag is written only when sending reports success; on false it is
                // left as it was.
                if (Statistic.SendCancelled(bestellung, licence))
                {
                    Draderel.Common.Database.Unicorn.UBestellung.SetStatistic(unicorn, Shop, bestellung, true);
                }
            }
            catch (Exception exception4)
            {
                Log.Warning(exception4, Shop);
            }
        }

        public static Version MinVersion = new Version("0.9.9924");
    }
}
