/*
 * Collects an administrator user name, password and optional domain, checks them, and keeps them
 * in public fields and in the settings database. The save click first rejects an empty user name
 * or password, then shows a wait form while AdminUtils confirms that the user exists and that the
 * password is valid. Each failed check closes the wait form, shows a message and returns. On
 * success it fills the three fields, clears the domain when AdminUtils.IsDomain rejects it, closes
 * the wait form, writes the values into the loaded settings, shows a confirmation and closes the
 * dialog.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraSplashScreen;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Properties;
using Draderel.Utils;
using System.Collections.Generic;

namespace Draderel.Forms
{
    public partial class FormAdminCredentials : Draderel.Forms.Templates.FormPopupTemplate
    {
        /// <summary>
        /// Assigned only in the save handler after both checks pass, so they stay null if the
        /// dialog is closed any other way.
        /// </summary>
        public string SaUser;
        public string SaPass;
        public string SaDomain;

        public FormAdminCredentials()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();

            // These are grey placeholder hints, not values, so an untouched user box still fails
            // the empty-name check below.
            this.txeUser.Properties.NullValuePrompt = "admin";
            this.txePass.Properties.NullValuePrompt = "pass";
            this.txeDomain.Properties.NullValuePrompt = "ARBEITSGRUPPE";
            // safe method for user domain name
            ExceptionUtils.DoCatched(
                delegate ()
                {
                    // If reading the domain name throws, the wrapper swallows it and the
                    // "ARBEITSGRUPPE" prompt set just above stays.
                    this.txeDomain.Properties.NullValuePrompt = Environment.UserDomainName;
                },
                false);
        }
        
        /* save dialog */

        void btnSave_Click(object sender, EventArgs e)
        {
            if (!txeUser.Text.HasContent())
            {
                MessageBoxUnicorn.Show(true, "Bitte geben Sie den Benutzernamen eines Administrators ein.");
                return;
            }
            if (!txePass.Text.HasContent())
            {
                MessageBoxUnicorn.Show(true, "Leere Kennwörter sind nicht zulässig.\r\nÄndern Sie ggf. das Administratorkonto entsprechend ab.");
                return;
            }
            /* show splash while processing */
            try
            {
                // A wait form that fails to start is only logged verbosely; the checks still run
                // without it.
                SplashScreenManager.ShowForm(null, typeof(FormWait), true, true, true);
                SplashScreenManager.Default.SetWaitFormCaption(LanguageModel.GetText("txtBitteWarten"));
                SplashScreenManager.Default.SetWaitFormDescription(LanguageModel.GetText("txtCheckCredentials"));
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }
            // checking existance of user
            if (!AdminUtils.CheckUserExists(txeUser.Text, txeDomain.Text))
            {
                // safe method hide splash
                ExceptionUtils.DoCatched(
                    delegate ()
                    {
                        // Every early exit closes the wait form before showing its message, so the
                        // message box is not left underneath a still-open wait form.
                        SplashScreenManager.CloseForm(false);
                    },
                    false);

                MessageBoxUnicorn.Show(true, "Der Benutzer existiert (in der ggf. angegebenen Domäne) nicht.");
                return;
            }
            // checking users credentials
            if (!AdminUtils.CheckUserCredentials(txeUser.Text, txePass.Text, txeDomain.Text))
            {
                // safe method hide splash
                ExceptionUtils.DoCatched(
                    delegate ()
                    {
                        SplashScreenManager.CloseForm(false);
                    },
                    false);

                MessageBoxUnicorn.Show(true, "Das eingegebene Kennwort ist ungültig.");
                return;
            }
            // setting given admin credentials
            SaUser = txeUser.Text;
            SaPass = txePass.Text;
            SaDomain = txeDomain.Text;
            
            // preset domain empty when it is not one ...
            if (!AdminUtils.IsDomain(SaUser, SaDomain))
            {
                // For a name that AdminUtils.IsDomain does not accept as a domain, the entered
                // text is dropped, so both the fields and the stored settings carry an empty
                // domain.
                SaDomain = string.Empty;
            }
            
            // safe method hide splash
            ExceptionUtils.DoCatched(
                delegate ()
                {
                    SplashScreenManager.CloseForm(false);
                },
                false);

            /* save the credentials in the settings db too */
            var settings = new ApplicationSettings();
            // Current settings are loaded first so that only the three Sa values change before the
            // whole object is saved back with "GUI".
            try
            {
                DatabaseConnector.DoWith((unicorn) =>
                {
                    settings = SettingsConnector.LoadSettings(unicorn);
                    settings.SaUser = this.SaUser;
                    settings.SaPass = this.SaPass;
                    settings.SaDomain = this.SaDomain;
                    SettingsConnector.SaveSettings(unicorn, "GUI", settings);
                }, new UnicornLogin());
            }
            catch (KeyNotFoundException ke)
            {
                // Every catch only logs, so after a database or registry failure the success
                // message still appears and the dialog closes with the fields set but nothing
                // stored.
                Log.Error("Could not read unicorn login data from registry");
                Log.Error(ke);
            }
            catch (DatabaseException de)
            {
                Log.Error("Could not connect to database");
                Log.Error(de);
            }
            catch (Exception ex)
            {
                Log.Error("Could not get application setting");
                Log.Error(ex);
            }

            /* show info */
            MessageBoxUnicornAutoclose.Show(5, true, "Die Zugangsdaten sind korrekt.\r\nViele Dank.\r\n\r\nDie Konfigurationsoberfläche wird nun neu gestartet.");

            // Closing hands control back to the caller, which can then read SaUser, SaPass and
            // SaDomain.
            this.Close();
        }
    }
}
