/*
 * Gets a Ricardo token for one shop through a login dialog. LoadSettings stores the shop and its
 * RicardoAccess. The button opens FormRicardoLogin, and on success writes the token, expiry dates
 * and login straight into _access and resets the failure counter. SaveSettings then has nothing
 * left to write and only returns true.
 */
using System;
using System.Windows.Forms;

using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings.Access;
using Draderel.Common.Utils;
using Draderel.Data;
using DevExpress.XtraEditors;
using Draderel.Forms;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;

namespace Draderel.Controls.MarketAccess
{
    public partial class RicardoAccessPanel : MarketSpecificAccessPanel
    {
        private RicardoAccess _access;
        private Shop _shop;
        /// <summary>
        /// Result of the last login dialog; false until the button has been used.
        /// </summary>
        public bool success;

        public override Marketplaces Market { get; } = Marketplaces.Ricardo;

        public RicardoAccessPanel() : base()
        {
            try
            {
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                ExceptionUtils.DoCatched(() => MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize")));
                Application.Exit();
            }
            
            btnCreateToken.Enabled = true;
            picSuccess.Visible = false;
            picError.Visible = false;
        }

        private void InitializeLanguage()
        {
            btnCreateToken.Text = LanguageModel.GetText("txtGenerateToken");
        }

        public override void LoadSettings(Shop shop)
        {
            _shop = shop;
            _access = shop.Settings.Access.To<RicardoAccess>();
        }

        public override bool SaveSettings()
        {
            return true;
        }

        private void btnCreateToken_Click_1(object sender, EventArgs e)
        {
            // _shop must already be set by LoadSettings, because the dialog needs its UnicornShop.
            DatabaseConnector connector = new DatabaseConnector(new UnicornLogin());

            FormRicardoLogin form = new FormRicardoLogin(connector, _shop.UnicornShop);
            try
            {
                form.ShowDialog();

                success = form.success;
                // On failure _access is left unchanged.
                if (success)
                {
                    _access.TokenKeyForce = form.token.TokenCredentialKey;
                    _access.TokenExpirationDate = form.tokenExporationDate;
                    _access.Username = form.user;
                    _access.Password = form.passwort;
                    // Session expiry is local time plus 30 minutes, e.g. 10:00 gives 10:30.
                    _access.SessionExpirationDate = DateTime.Now.AddMinutes(30);

                    _shop.Settings.MarketCredentialFailureCount = 0;
                }
            }
            catch (Exception ex)
            {
                // After an exception, success keeps its previous value, and the icons below
                // reflect that value.
                MessageBoxUnicorn.Show(ex.Message);
            }

            // After success the button is disabled and the success icon shown; otherwise the
            // button stays enabled and the error icon is shown.
            btnCreateToken.Enabled = !success;
            picSuccess.Visible = success;
            picError.Visible = !success;
        }
    }
}
