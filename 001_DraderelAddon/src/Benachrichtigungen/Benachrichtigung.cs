using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Licence;
using Draderel.Utils;
using Draderel.Wawi.JTL;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Addon.Benachrichtigungen
{
    /// <summary>
    /// Shipping notifications: the buyer of an order gets the shop's notification e-mail (with the
    /// parcels' tracking) once for every delivery note newer than the last one notified.
    /// </summary>
    public static class Benachrichtigung
    {
        public static void sendNotifications(UShop shop)
        {
            DatabaseConnector.DoWithUnicorn(unicorn =>
            {
                var settings = SettingsConnector.LoadSettings(unicorn, shop);
                if (!settings.BenachrichtigungActive || !settings.BenachrichtigungEMailMailServer.HasContent()
                    || !DatabaseConnector.DoWith(licence => Lic.IsBenachrichtigung(licence), new LicenceLogin()))
                    return;
                DatabaseConnector.DoWith(wawi =>
                {
                    var last = settings.BenachrichtigungLastLieferschein;
                    var land = Land.GetLandFromIso(TFirma.GetLandIso(wawi, (int)settings.JtlAccess.Company, "DE")) ?? Land.DE;
                    foreach (var info in JtlConnector.Create(wawi, shop).GetVersand(wawi, unicorn, true, land))
                    {
                        foreach (var lieferschein in info.LieferscheinVersandInfos.Where(l => l.WawiId > settings.BenachrichtigungLastLieferschein && l.VersandInfos.Count > 0))
                        {
                            var order = wawi.Select<TBestellung>().Where(TBestellung.Columns.ID, info.Bestellung.WawiId).ExecuteFirst();
                            var mail = order == null ? null : wawi.Select<TKunde>().Where(TKunde.Columns.ID, order.Kunde_kKunde).ExecuteFirst()?.EMail;
                            if (mail.HasContent())
                                ExceptionUtils.DoCatched(() => Send(settings, mail, info.Bestellung, lieferschein));
                            last = Math.Max(last, lieferschein.WawiId);
                        }
                    }
                    if (last == settings.BenachrichtigungLastLieferschein)
                        return;
                    settings.BenachrichtigungLastLieferschein = last;
                    SettingsConnector.SaveSettings(unicorn, "Benachrichtigung", shop, settings, true);
                }, settings.JtlAccess);
            });
        }

        private static void Send(ShopSettings settings, string to, Bestellung bestellung, LieferscheinVersandInfo lieferschein)
        {
            var tracking = string.Join(", ", lieferschein.VersandInfos.Select(v => $"{v.Versanddienstleister} {v.TrackingNummer} {v.TrackingUrl}".Trim()));
            Func<string, string> fill = text => (text ?? string.Empty).Replace("#bestellnummer#", bestellung.WawiAuftragsNummer ?? bestellung.ShopId)
                .Replace("#lieferschein#", lieferschein.LieferscheinNr).Replace("#tracking#", tracking);
            var mailer = new Mailer
            {
                from = settings.BenachrichtigungEMailFrom,
                to = new List<string> { to },
                subject = fill(settings.BenachrichtigungEMailMessageSubject),
                textPlain = fill(settings.BenachrichtigungEMailMessagePlain),
                textHtml = settings.BenachrichtigungEMailUseHtml ? fill(settings.BenachrichtigungEMailMessageHtml) : null,
                server = settings.BenachrichtigungEMailMailServer,
                port = (int)settings.BenachrichtigungEMailMailPort,
                login = settings.BenachrichtigungEMailMailLogin,
                pass = settings.BenachrichtigungEMailMailPass
            };
            mailer.Send();
            Log.Info("Shipping notification for order {0} sent to {1}", bestellung.ShopId, to);
        }
    }
}
