/*
 * Builds one plain-text report over all shops from unicorn, logs it, and mails it when an address
 * can be found. The address is the trimmed warning address from the app settings, and the licence
 * database's address is used when that one has no '@'. DoWork returns 1 when a mail went out and 0
 * when no usable address was found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Licence;
using Draderel.Scheduler.Executor;

namespace Draderel.Scheduler.Tasks
{
    /// <summary>
    /// Daily report to the merchant: per shop the number of articles in each sync state and the
    /// most frequent error messages, sent to the warning address (else the licence address).
    /// </summary>
    public class TaskSendReport : Task
    {
        public TaskSendReport()
        {
            ExceptionUtils.DoCatched(() => { TaskIdentifierName = "TaskSendReport"; }, false);
        }

        protected override int DoWork()
        {
            var report = new StringBuilder();
            string mailTo = null;
            DatabaseConnector.DoWithUnicorn(unicorn =>
            {
                var appSettings = SettingsConnector.LoadSettings(unicorn);
                // `?.` keeps a missing setting null, so the check below treats it like an unusable
                // address.
                mailTo = appSettings.MailWarningMail?.Trim();
                foreach (var shop in UShop.GetShops(unicorn))
                {
                    CheckForInterruptFlag();
                    var rows = new List<UArtikel>();
                    UArtikel.ForAll(unicorn, shop, rows.Add);
                    report.AppendLine($"{shop.Marketplace} - {shop.Name}: {rows.Count} Artikel");
                    // One line per status with its count, in ascending order of the status key.
                    foreach (var status in rows.GroupBy(r => r.Status).OrderBy(g => g.Key))
                        report.AppendLine($"  {status.Key}: {status.Count()}");
                    // Only Invalid rows that carry a message are counted; the ten most frequent
                    // messages are listed, and because OrderByDescending is stable, tied messages
                    // keep the order in which they first appeared.
                    foreach (var error in rows.Where(r => r.Status == StatusValue.Invalid && r.Message != null).GroupBy(r => r.Message).OrderByDescending(g => g.Count()).Take(10))
                        report.AppendLine($"  {error.Count()} x {error.Key}");
                    report.AppendLine();
                }
            });
            // A value without '@' counts as no address.
            if (mailTo == null || !mailTo.Contains("@"))
                mailTo = DatabaseConnector.DoWith(licence => Lic.GetEMail(licence), new LicenceLogin());
            // The report is logged before the address check, so it is kept in the log even when no
            // mail is sent.
            Log.Info("Report:\n{0}", report);
            if (mailTo == null || !mailTo.Contains("@"))
                return 0;

            // The subject carries the local date as dd.MM.yyyy.
            new Mailer
            {
                from = "noreply@mailer.example",
                to = new List<string> { mailTo },
                subject = $"unicorn 2 - Bericht vom {DateTime.Now:dd.MM.yyyy}",
                textPlain = report.ToString(),
                server = "smtp.mailer.example",
                port = 587,
                login = "<SMTP_LOGIN>",
                pass = "<SMTP_PASSWORD>"
            }.Send();
            // Counts mails, not shops: one report covers every shop.
            return 1;
        }
    }
}
