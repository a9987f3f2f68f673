/*
 * Implements the ribbon actions that reset the current shop in the unicorn database and that start
 * the external updater, along with the wait-form helpers they use and the form's Dispose. A reset
 * first asks for confirmation. It may then reflag the shop's articles in Wawi. Next it removes
 * triggers and procedures and purges the shop's articles, categories and request hashes in
 * unicorn. Finally it offers the article mapper. The wait form is shown through ShowWaitForm, its
 * description is updated as the steps progress, and CloseWaitForm closes it at the end.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.XtraBars.Helpers;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGauges.Core.Base;
using DevExpress.XtraGauges.Core.Drawing;
using DevExpress.XtraGauges.Core.Model;
using DevExpress.XtraGauges.Core.Presets;
using DevExpress.XtraGauges.Win.Gauges.Circular;
using DevExpress.XtraGauges.Win.Gauges.Digital;
using DevExpress.XtraSplashScreen;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Marketplace;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel
{
    public partial class FormMain : RibbonForm
    {
        #region private Eventhandler
        /// <summary>
        /// Makes unicorn forget which marketplace items belong to the current shop, so that its
        /// articles and categories are uploaded again. It does nothing when no shop is selected or
        /// when the dialog is not answered with OK.
        /// </summary>
        private void bbiResetShop_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (CurrentShop == null)
                return;

            if (MessageBoxUnicornWithButtons.Show("Shop zurücksetzen", LanguageModel.GetText("txtCancel"),
                "Shop zurücksetzen", "Soll der " + CurrentShop.Market.Name + " Shop: " + CurrentShop.Name + "\r\n" +
                                     "nun in unicorn zurückgesetzt werden?\r\n\r\n" +
                                     "Dabei werden NICHT alle Artikel aus dem Marktplatz-Shop gelöscht,\r\n" +
                                     "es werden lediglich in unicorn die Verweise entfernt,\r\n" +
                                     "sodass unicorn die Artikel (und ggf. Kategorien) nochmal neu hochlädt.\r\n" +
                                     "\r\n" +
                                     "In den meisten Fällen empfehlen wir BEVOR Sie den Shop zurücksetzen,\r\n" +
                                     "erst einmal alle Artikel und Kategorien manuell aus dem Marktplatz Shop zu löschen!") != DialogResult.OK)
                return;

            ShowWaitForm("Artikel in Wawi werden neu geflaged");
            // A positive ShopInsteadOfTrigger value is used as the Wawi shop id whose articles are
            // all rescheduled over the JtlAccess connection. Zero or a negative value skips this
            // step entirely.
            var iShopId = CurrentShop.Settings.ShopInsteadOfTrigger;
            if (iShopId > 0)
            {
                using (var dbCon = new DatabaseConnector(CurrentShop.Settings.JtlAccess))
                    TArtikelShop.ReSheduleShopAllArtikel(dbCon, new Common.Interface.WawiShop(iShopId, ""));
            }

            ShowWaitForm("Shop wird in unicorn zurückgesetzt");
            // All trigger and procedure drops run before the purge calls below. Each helper
            // catches and logs its own failure, so one object that is missing or cannot be dropped
            // does not stop the later steps.
            using (var dbCon = new DatabaseConnector(new UnicornLogin()))
            {
                TryDisableAndDropTriggerIfExists(dbCon, nameof(UnicornDatabaseStructure.tEinstellungen), "trUpdateChangedOnEinstellungen");
                TryDisableAndDropTriggerIfExists(dbCon, nameof(UnicornDatabaseStructure.tEinstellungenArtikel), "trUpdateChangedOnEinstellungenArtikel");
                TryDisableAndDropTriggerIfExists(dbCon, nameof(UnicornDatabaseStructure.tEinstellungenKategorie), "trUpdateChangedOnEinstellungenKategorie");
                TryDisableAndDropTriggerIfExists(dbCon, nameof(UnicornDatabaseStructure.tEinstellungenShop), "trUpdateChangedOnEinstellungenShop");
                TryDisableAndDropTriggerIfExists(dbCon, nameof(UnicornDatabaseStructure.tArtikel), "trDeleteOnArtikel");
                TryDropProcedureIfExists(dbCon, "draderel_spReScheduleArtikel");
                TryDropProcedureIfExists(dbCon, "draderel_spReScheduleVariant");
                TryDropProcedureIfExists(dbCon, "draderel_spReScheduleKategorie");
                TryDropProcedureIfExists(dbCon, "draderel_spSetSearchNewArtikel");
                TryDropProcedureIfExists(dbCon, "draderel_spSetModScheduled");
                TryDropProcedureIfExists(dbCon, "draderel_spSetArtikelMod");
                TryDropProcedureIfExists(dbCon, "draderel_spMonitorActvity");
                TryDropProcedureIfExists(dbCon, "draderel_spDeleteOldLabels");

                // All three purges are limited to CurrentShop.UnicornShop, so data belonging to
                // other shops in the same database is left in place.
                Common.Database.Unicorn.UArtikel.Purge(dbCon, CurrentShop.UnicornShop);
                Common.Database.Unicorn.UKategorie.Purge(dbCon, CurrentShop.UnicornShop);
                URequestHash.DeleteAllForShop(dbCon, CurrentShop.UnicornShop);
            }

            // The final message stays visible for one second on the calling thread before the wait
            // form closes.
            SplashScreenManager.Default.SetWaitFormDescription("Shop wurde zurückgesetzt");
            Thread.Sleep(1000);
            CloseWaitForm();

            AskShowArtikelMapper(CurrentShop);
        }

        /// <summary>
        /// Returns true whenever the statement runs, whether or not the procedure existed, and
        /// false after logging a warning if execution throws. The existence check matches on name
        /// only.
        /// </summary>
        private static bool TryDropProcedureIfExists(DatabaseConnector dbCon, string sProcedure)
        {
            try
            {
                dbCon.Execute("IF EXISTS (SELECT 1 FROM sys.procedures WHERE name = '" + SqlLiteral(sProcedure) + "') BEGIN DROP PROCEDURE " + SqlName(sProcedure) + " END");
                return true;
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                return false;
            }
        }
        /// <summary>
        /// Looks the trigger up by name across sys.triggers, then disables it on the given table
        /// and drops it, all in one batch. Any exception is logged as a warning and yields false.
        /// </summary>
        private static bool TryDisableAndDropTriggerIfExists(DatabaseConnector dbCon, string sTable, string sTrigger)
        {
            try
            {
                dbCon.Execute("IF EXISTS (SELECT 1 FROM sys.triggers WHERE Name = '" + SqlLiteral(sTrigger) + "') " +
                              "BEGIN " +
                              "ALTER TABLE " + SqlName(sTable) + " DISABLE TRIGGER " + SqlName(sTrigger) + " " +
                              "DROP TRIGGER " + SqlName(sTrigger) + " " +
                              "END");
                return true;
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                return false;
            }
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' SQL literal, e.g. "a'b"
        /// becomes "a''b". A null value becomes an empty string.
        /// </summary>
        private static string SqlLiteral(string sValue)
        {
            return (sValue ?? string.Empty).Replace("'", "''");
        }

        /// <summary>
        /// Wraps the name in square brackets and doubles any closing bracket, e.g. "x]y" becomes
        /// "[x]]y]". A null name gives "[]".
        /// </summary>
        private static string SqlName(string sName)
        {
            return "[" + (sName ?? string.Empty).Replace("]", "]]") + "]";
        }

        /// <summary>
        /// When Updaten.exe exists under the environment path, it is started and this process then
        /// kills itself. If Kill throws, Environment.Exit(0) ends the process instead. Otherwise a
        /// message explains the manual update, and a support page is opened with the default
        /// handler.
        /// </summary>
        private void bbiUpdaten_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            string updaterPath = Path.Combine(UnicornEnvironment.EnvironmentPath, "Updaten.exe");
            if(File.Exists(updaterPath))
            {
                Process.Start(updaterPath);
                try
                {
                    Process.GetCurrentProcess().Kill();
                }
                catch
                {
                    Environment.Exit(0);
                }
            }   
            else
            {
                MessageBoxUnicorn.Show(true, "Der automatische Updater ist auf Ihrem System derzeit leider nicht verfügbar.\r\n" +
                    "Bitte führen Sie die manuelle Updatemethode aus:\r\n\r\n" +
                    "http://updates.example/manuellupdaten");

                Process.Start("https://portal.example/support/solutions/articles/26000026593-wie-spiele-ich-ein-update-ein-#manuell");
            }
        }
        #endregion


        #region private Methods

        /// <summary>
        /// A null description becomes empty and a null caption becomes the localized
        /// "txtBitteWarten" text. Any exception while showing the form is only logged at verbose
        /// level, so the caller's work continues without a wait form.
        /// </summary>
        private static void ShowWaitForm(string sDescription = null, string sCaption = null) {
            if (sDescription == null)
                sDescription = string.Empty;
            if (sCaption == null)
                sCaption = LanguageModel.GetText("txtBitteWarten");

            try {
                SplashScreenManager.ShowForm(null, TypeFormWait, true, true, true);
                SplashScreenManager.Default.SetWaitFormCaption(sCaption);
                SplashScreenManager.Default.SetWaitFormDescription(sDescription);
            }
            catch (Exception ex) {
                Log.Verbose(ex);
            }
        }
        /// <summary>
        /// Errors while closing are logged at verbose level and not rethrown, so callers can close
        /// the form unconditionally.
        /// </summary>
        private static void CloseWaitForm()
        {
            try
            {
                SplashScreenManager.CloseForm(false);
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }
        }
        #endregion

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose. The base class is
            // disposed in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
