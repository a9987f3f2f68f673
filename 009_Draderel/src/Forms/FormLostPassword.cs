/*
 * Lets the user set a new login name and password after proving they know the customer number and
 * licence key stored in the licence database. The constructor reads the expected customer number,
 * key and e-mail once and normalizes them. HandleRequest runs from the save button or from Enter
 * in any input field. It validates the fields in a fixed order, then loads the application
 * settings, replaces the login pair and saves them. The help label only tells the user where to
 * find the customer number and key, naming the stored e-mail address.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms.Templates;
using Draderel.Licence;
using Draderel.Utils;

namespace Draderel.Forms
{
    public partial class FormLostPassword : FormPopupTemplate
    {
        /// <summary>
        /// Licence database connection, used only in the constructor to read the expected values.
        /// </summary>
        private readonly DatabaseConnector licConnector;

        private readonly string kdnr;
        private readonly string licKey;
        private readonly string mail;

        public FormLostPassword()
        {
            InitializeComponent();
            this.licConnector = new DatabaseConnector(new LicenceLogin());
            // Lowercased, trimmed and stripped of every "kd", so " KD 1234 " becomes "1234"; input
            // goes through the same steps before comparison.
            this.kdnr = Lic.GetKdNr(this.licConnector).ToLower().Replace("kd", "").Trim();
            // The key is only lowercased and trimmed, so inner spaces still have to match.
            this.licKey = Lic.GetLicence(this.licConnector).ToLower().Trim();
            this.mail = Lic.GetEMail(this.licConnector).ToLower().Trim();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnSafe_Click(object sender, EventArgs e)
        {
            this.HandleRequest();
        }

        private void HandleRequest()
        {
            // Eingaben ueberpruefen

            if (!this.txeKdNr.Text.HasContent(true))
            {
                MessageBoxUnicorn.Show(true, "Bitte füllen Sie das Feld \"Kundennummer\" aus.");
                return;
            }

            if (!this.txeLicKey.Text.HasContent(true))
            {
                MessageBoxUnicorn.Show(true, "Bitte füllen Sie das Feld \"Lizenzkey\" aus.");
                return;
            }

            if (!this.txeUser.Text.HasContent(true))
            {
                MessageBoxUnicorn.Show(true, "Bitte füllen Sie das Feld \"Benutzername\" aus.");
                return;
            }

            if (!this.txePass.Text.HasContent(true))
            {
                MessageBoxUnicorn.Show(true, "Bitte füllen Sie das Feld \"Passwort\" aus.");
                return;
            }

            if (!this.txePassAgain.Text.HasContent(true))
            {
                MessageBoxUnicorn.Show(true, "Bitte füllen Sie das Feld \"Passwort wiederholen\" aus.");
                return;
            }

            // The two passwords are compared as typed, case-sensitive and untrimmed, while the
            // value saved later is trimmed.
            if (!this.txePass.Text.Equals(this.txePassAgain.Text))
            {
                MessageBoxUnicorn.Show(true, "Das Passwort und das wiederholte Passwort sind nicht identisch!");
                return;
            }

            if (!this.kdnr.Equals(this.txeKdNr.Text.ToLower().Replace("kd", "").Trim()))
            {
                MessageBoxUnicorn.Show(true, "Die Kundennummer ist nicht richtig!");
                return;
            }

            if (!this.licKey.Equals(this.txeLicKey.Text.ToLower().Trim()))
            {
                MessageBoxUnicorn.Show(true, "Der Lizenzkey ist nicht richtig!");
                return;
            }


            // korrekte Login-Einstellungen in die Datenbank schreiben.

            ApplicationSettings settings = null;

            // Any exception from connecting, loading or saving is logged as a warning with a
            // generic message, and the form stays open.
            try
            {
                DatabaseConnector.DoWith(unicorn =>
                {
                    // Loading the full settings first means only the login user and password
                    // change, and everything else is written back as loaded.
                    settings = SettingsConnector.LoadSettings(unicorn);

                    settings.LoginUser = this.txeUser.Text.Trim();
                    settings.LoginPass = this.txePass.Text.Trim();

                    SettingsConnector.SaveSettingsWithoutDelete(unicorn, "GUI", settings, true);

                    MessageBoxUnicorn.Show(true, "Das Login wurde erfolgreich zurückgesetzt,\r\nSie können sich nun mit Ihren neuen Logindaten anmelden.");

                    // The success message and Close run inside the callback, so they happen only
                    // if the save returned without throwing.
                    this.Close();

                }, new UnicornLogin());
            }
            catch (Exception ex)
            {
                MessageBoxUnicorn.Show(true, "Das Login konnte nicht zurückgesetzt werden.");

                Log.Warning(ex);
            }
        }

        private void txeKdNr_KeyDown(object sender, KeyEventArgs e)
        {
            // All five text fields share this handler, so Enter in any of them submits.
            if (e.KeyCode == Keys.Enter)
                this.HandleRequest();
        }

        private void lblLostKdNrKey_Click(object sender, EventArgs e)
        {
            // Shows the e-mail address that was read in the constructor.
            MessageBoxUnicorn.Show(true, $"Ihre Kundennummer, sowie Ihren Lizenzkey finden Sie in unserem Kundencenter\r\nunter http://kundenportal.example/kdcenter auf der Übersichtseite, bzw. unter \"Persönliche Daten\".\r\n\r\nZusätzlich haben Sie diese Daten auch bei der Registrierung per E-Mail an\r\n{this.mail} erhalten, bitte durchsuchen Sie Ihren Posteingang, bzw. E-Mail Archiv\r\n(und ggf. auch den Spam-Ordner) hiernach.");
        }


    }
}
