/*
 * Builds a license-details popup that reads customer, status and feature flags from the license
 * database and shows them. The constructor creates the controls and texts, then opens one
 * DatabaseConnector that every later Lic call uses. Around the license check and validation it
 * shows a wait form, then fills the labels and toggles each feature row's yes/no picture and
 * unlock button. All seven unlock buttons open the same customer-center address built from the
 * customer number and key. The change-key button starts an external changer with elevation, stops
 * the local processes and services, and ends the application.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms.Templates;
using Draderel.Licence;
using Draderel.Properties;
using Draderel.Utils;

namespace Draderel.Forms
{
    public partial class FormLizenz : FormPopupTemplate
    {
        /// <summary>
        /// Built once in the constructor and opened by every unlock button, because the designer
        /// wires all seven to lblFreischalten1_Click.
        /// </summary>
        string kdCenterLink;
        string kdnr;
        string licKey;
        /// <summary>
        /// Shared by every Lic query in the constructor, so it must be created before the customer
        /// number and key are read.
        /// </summary>
        DatabaseConnector licConnector;

        public FormLizenz()
        {
            try
            {
                // Must run before InitializeLanguage, which writes into the controls that
                // InitializeComponent creates.
                InitializeComponent();

                InitializeLanguage();
            }
            catch (Exception e)
            {
                Log.Warning(e);
                // Each step is wrapped on its own, so a failing message box still lets Close be
                // attempted.
                ExceptionUtils.DoCatched(delegate
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize", "Problem beim initialisieren der Form"));
                }, false, Log.LogLevel.Error);
                ExceptionUtils.DoCatched(Close, false, Log.LogLevel.Error);
            }

            licConnector = new DatabaseConnector(new LicenceLogin());

            kdnr = Lic.GetKdNr(licConnector);
            licKey = Lic.GetLicence(licConnector);
            // Both values are escaped, and a null becomes an empty parameter, so a customer number
            // of "12 34" is sent as kdnr=12%2034 and a missing key as licencekey= with nothing
            // after it.
            kdCenterLink = $"http://kundencenter.vendor.example/?kdnr={Uri.EscapeDataString(kdnr ?? string.Empty)}&licencekey={Uri.EscapeDataString(licKey ?? string.Empty)}";

            string waitTitle = LanguageModel.GetText("txtBitteWarten", "Bitte warten");
            string waitDesc = LanguageModel.GetText("txtCheckLizenz", "Prüfe Lizenz");
            // A wait form that cannot be shown is only logged, so the license check below still
            // runs without it.
            try
            {
                SplashScreenManager.ShowForm(null, typeof(FormWait), true, true, true);
                SplashScreenManager.Default.SetWaitFormCaption(waitTitle);
                SplashScreenManager.Default.SetWaitFormDescription(waitDesc);
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }


            // The check and validation run before any label is filled, so the getters below read
            // the state these calls leave behind.
            Lic.CheckFullLicence(licConnector, licKey, false);
            Lic.Validate(licConnector);
            Refresh();
            // Blocks the UI thread for one second, so the wait form stays visible at least that
            // long even when the check returns at once.
            Thread.Sleep(1000);

            ExceptionUtils.DoCatched(() =>
            {
                DevExpress.XtraSplashScreen.SplashScreenManager.CloseForm(false);
            }, false, Log.LogLevel.Error);

            lblLicKdNr.Text = kdnr;
            lblLicFirma.Text = Lic.GetFirma(licConnector);
            lblLicInhaber.Text = Lic.GetInhaber(licConnector);
            lblLicEMail.Text = Lic.GetEMail(licConnector);
            // Startup wins over trial, and trial wins over full version; with the fallback texts
            // an expired trial ends up as "Testversion (abgelaufen!)" in red.
            lblLicStatus.Text = Lic.IsStartup(licConnector) ? LanguageModel.GetText("txtStartup", "Startup") : Lic.IsTrial(licConnector) ? LanguageModel.GetText("txtTestversion", "Testversion") : LanguageModel.GetText("txtVollversion", "Vollversion");
            if (!Lic.IsActive(licConnector))
            {
                lblLicStatus.Text += $" ({LanguageModel.GetText("txtAbgelaufen", "abgelaufen")}!)";
                lblLicStatus.ForeColor = Color.Red;
            }
            // Overwrites the "Alle" placeholder set in InitializeLanguage with the license's own
            // marketplace value.
            lblLicMarketplace.Text = Lic.GetMarketplace(licConnector).ToString();
            lblLicLizenz.Text = licKey;

            // In every feature block below, the Yes and No pictures share one location, so exactly
            // one is shown, and the unlock button is visible only while the feature is missing.
            if (Lic.IsBrandfree(licConnector))
            {
                picBrandfreeYes.Visible = true;
                picBrandfreeNo.Visible = false;
                lblFreischalten1.Visible = false;
            }
            else
            {
                picBrandfreeYes.Visible = false;
                picBrandfreeNo.Visible = true;
                lblFreischalten1.Visible = true;
            }

            if (Lic.IsMultishop(licConnector))
            {
                picMultishopYes.Visible = true;
                picMultishopNo.Visible = false;
                lblFreischalten2.Visible = false;
            }
            else
            {
                picMultishopYes.Visible = false;
                picMultishopNo.Visible = true;
                lblFreischalten2.Visible = true;
            }

            if (Lic.IsKatalogdaten(licConnector))
            {
                picKatalogYes.Visible = true;
                picKatalogNo.Visible = false;
                lblFreischalten3.Visible = false;
            }
            else
            {
                picKatalogYes.Visible = false;
                picKatalogNo.Visible = true;
                lblFreischalten3.Visible = true;
            }

            // The DeepL flag drives the controls named for EAN and the fourth unlock button; the
            // row's label is set to "DeepL".
            if (Lic.IsDeepL(licConnector))
            {
                picEANYes.Visible = true;
                picEANNo.Visible = false;
                lblFreischalten4.Visible = false;
            }
            else
            {
                picEANYes.Visible = false;
                picEANNo.Visible = true;
                lblFreischalten4.Visible = true;
            }

            if (Lic.IsBenachrichtigung(licConnector))
            {
                picBenachrichtigungYes.Visible = true;
                picBenachrichtigungNo.Visible = false;
                lblFreischalten5.Visible = false;
            }
            else
            {
                picBenachrichtigungYes.Visible = false;
                picBenachrichtigungNo.Visible = true;
                lblFreischalten5.Visible = true;
            }

            if (Lic.IsPreisanpassung(licConnector))
            {
                picPreisanpassungYes.Visible = true;
                picPreisanpassungNo.Visible = false;
                lblFreischalten6.Visible = false;
            }
            else
            {
                picPreisanpassungYes.Visible = false;
                picPreisanpassungNo.Visible = true;
                lblFreischalten6.Visible = true;
            }
            // The serial label stays hidden when the feature is off, because the designer creates
            // it with Visible set to false and only this branch shows it.
            if (Lic.IsTextSpinning(licConnector))
            {
                picTextspinningYes.Visible = true;
                picTextspinningNo.Visible = false;
                lblFreischalten7.Visible = false;
                lblKomBASSerial.Visible = true;
                lblKomBASSerial.Text = Lic.GetKomBasSerial(licConnector);
            }
            else
            {
                picTextspinningYes.Visible = false;
                picTextspinningNo.Visible = true;
                lblFreischalten7.Visible = true;
            }
        }

        /// <summary>
        /// Several of these texts are placeholders; the customer data, status, marketplace and key
        /// labels are overwritten later in the constructor.
        /// </summary>
        private void InitializeLanguage()
        {
            Name = LanguageModel.GetText("txtLizenzDetails", "Lizenz Details");
            Text = LanguageModel.GetText("txtLizenzDetails", "Lizenz Details");
            lblLizenzdetails.Text = LanguageModel.GetText("txtLizenzDetails", "Lizenz Details");
            grpLicRegisteredTo.Text = LanguageModel.GetText("txtLizenzInhaber", "Inhaber");
            lblLicEMail.Text = LanguageModel.GetText("txtMusterMail", "Mail");
            lblLicInhaber.Text = LanguageModel.GetText("txtMusterInhaber", "Inhaber");
            lblLicFirma.Text = LanguageModel.GetText("txtMusterFirma", "Firma");
            lblLicKdNrInfo.Text = LanguageModel.GetText("txtKdNrShort", "KdNr") + ":";
            grpLicAllgemein.Text = LanguageModel.GetText("txtGeneral", "Allgemein");
            lblLicMarketplace.Text = LanguageModel.GetText("txtAll", "Alle");
            lblLicMarketplaceInfo.Text = LanguageModel.GetText("txtMarketplace", "Marktplatz") + ":";
            lblLicKeyInfo.Text = LanguageModel.GetText("txtLicencekey", "Lizenzkey") + ":";
            lblLicStatus.Text = LanguageModel.GetText("txtStartup", "Startup");
            lblLicStatusInfo.Text = LanguageModel.GetText("txtState", "Status") + ":";
            groupControl1.Text = LanguageModel.GetText("txtOptions", "Optionen");

            lblFreischalten7.Text = LanguageModel.GetText("txtOrderNow", "freischalten");
            lblFreischalten6.Text = LanguageModel.GetText("txtOrderNow", "freischalten");
            lblFreischalten5.Text = LanguageModel.GetText("txtOrderNow", "freischalten");
            lblFreischalten4.Text = LanguageModel.GetText("txtOrderNow", "freischalten");
            lblFreischalten3.Text = LanguageModel.GetText("txtOrderNow", "freischalten");
            lblFreischalten2.Text = LanguageModel.GetText("txtOrderNow", "freischalten");
            lblFreischalten1.Text = LanguageModel.GetText("txtOrderNow", "freischalten");

            lblTextspinning.Text = LanguageModel.GetText("txtTextspinning", "Textspinning");
            lblEANVerwaltung.Text = "DeepL";
            lblBrandfree.Text = LanguageModel.GetText("txtBrandfree", "Brandfree");
            lblMultishop.Text = LanguageModel.GetText("txtMultishop", "Multishop");
            lblKatalogdaten.Text = LanguageModel.GetText("txtKatalogdaten", "Katalogdaten");
            btnClose.Text = LanguageModel.GetText("txtClose", "Schließen");

            lblBenachrichtigung.Text = LanguageModel.GetText("txtBenachrichtigung", "Benachrichtigung");
            lblPreisanpassung.Text = LanguageModel.GetText("txtPreisanpassung", "Preisanpassung");
        }

        /// <summary>
        /// Shared by all seven unlock buttons, so every missing feature leads to the same
        /// customer-center address.
        /// </summary>
        private void lblFreischalten1_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(kdCenterLink);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Only the OK result of the confirmation continues; any other result leaves the form open
        /// and changes nothing.
        /// </summary>
        private void btnChangeLicenceKey_Click(object sender, EventArgs e)
        {
            if (MessageBoxUnicornWithButtons.Show(true, "Ja", "Nein", "Lizenzkey ändern", "Möchten Sie den Lizenzkey ändern?") == DialogResult.OK)
            {
                MessageBoxUnicorn.Show(true, "Der LicenceChanger wird nun gestartet.\r\nDie unicorn 2 Konfigurationsoberfläche wird geschlossen.");
                try
                {
                    // The runas verb asks Windows for elevation, and a refused prompt or missing
                    // executable ends in the catch below.
                    System.Diagnostics.Process process = new System.Diagnostics.Process
                    {
                        StartInfo = new System.Diagnostics.ProcessStartInfo(
                            Path.Combine(UnicornEnvironment.EnvironmentPath, "LicenceChanger.exe"))
                        { Verb = "runas" }
                    };
                    process.Start();
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                }

                // Shutdown runs whether or not the changer started, so a failed start still closes
                // the application.
                ProcessUtils.KillAllUnicornProcesses(true);
                // Each service stop is wrapped on its own, so one failing proxy does not keep the
                // remaining ones from being stopped.
                ExceptionUtils.DoCatched(CoreServiceProxy.Stop, false, Log.LogLevel.Error);
                ExceptionUtils.DoCatched(DeletionServiceProxy.Stop, false, Log.LogLevel.Error);
                ExceptionUtils.DoCatched(OrderServiceProxy.Stop, false, Log.LogLevel.Error);
                ExceptionUtils.DoCatched(RessourcesServiceProxy.Stop, false, Log.LogLevel.Error);
                ExceptionUtils.DoCatched(StockServiceProxy.Stop, false, Log.LogLevel.Error);
                ExceptionUtils.DoCatched(UpdateServiceProxy.Stop, false, Log.LogLevel.Error);
                ExceptionUtils.DoCatched(WawiServiceProxy.Stop, false, Log.LogLevel.Error);
                // Exits the process with code 0 instead of closing the form, ending the
                // application even while other windows are open.
                Environment.Exit(0);
            }
        }
    }
}
