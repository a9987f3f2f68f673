/*
 * Runs the Allegro token step for a shop: LoadSettings must be called before the button is
 * clicked, because the click handler builds an AllegroConnector from the stored shop and checks
 * that shop's settings. A passing check resets the shop's credential failure counter, calls
 * SaveSettings, disables the button and shows the success picture. A failing check leaves the
 * button enabled for another try and shows the error picture.
 */
using System;
using System.Windows.Forms;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings.Access;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Marketplace.Allegro;

namespace Draderel.Controls.MarketAccess
{
    public partial class AllegroAccessPanel : MarketSpecificAccessPanel
    {
        public AllegroAccessPanel()
        {
            try
            {
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception ex)
            {
                // If the designer setup or text loading throws, the error is logged, the user is
                // told through a message box whose own errors are swallowed, and the application
                // is asked to exit.
                Log.Warning(ex);
                ExceptionUtils.DoCatched(() => MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize")));
                Application.Exit();
            }
            btnCreateToken.Enabled = true;
        }

        private void InitializeLanguage()
        {
            btnCreateToken.Text = LanguageModel.GetText("txtGenerateToken");
        }

        public override Marketplaces Market { get; } = Marketplaces.Allegro;

        public bool Success { get; private set; }

        public override void LoadSettings(Shop shop)
        {
            _shop = shop;
            _access = shop.Settings.Access.To<AllegroAccess>();
        }

        private void btnCreateToken_Click(object sender, EventArgs e)
        {
            // Cleared first so a connector failure is never reported with the result of an earlier
            // click.
            Success = false;
            using (var marketConnector = new AllegroConnector(_shop.UnicornShop))
            {
                marketConnector.OnCreate();
                Success = marketConnector.ValidateCredentials(_shop.Settings);
            }

            if (Success)
            {
                _shop.Settings.MarketCredentialFailureCount = 0;
                SaveSettings();
            }

            // The two pictures share one location, so exactly one of them shows after each click.
            btnCreateToken.Enabled = !Success;
            picSuccess.Visible = Success;
            picError.Visible = !Success;
        }

        public override bool SaveSettings()
        {
            return true;
        }

        private AllegroAccess _access;
        private Shop _shop;
    }
}
