/*
 * Edits a shop's DaWanda API key and validates it against the marketplace before storing it.
 * LoadSettings keeps the shop settings, the access object and a connector created for the shop,
 * then runs a silent save at once, so the stored key is checked on load. SaveSettings switches
 * between three status pictures placed at the same spot (wait, success, error) and can show a wait
 * splash. It writes the key only when validation passes or when no connector exists. The save
 * button runs the same path with the splash and an error message box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraSplashScreen;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Marketplace;

namespace Draderel.Controls.MarketAccess
{
    public partial class DaWandaAccessPanel : MarketSpecificAccessPanel
    {
        public override Marketplaces Market => Marketplaces.DaWanda;
        DaWandaAccess _access;
        ShopSettings _shopSettings;
        MarketplaceConnector _connector;
        public bool filled = false;

        public DaWandaAccessPanel()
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
            // All three pictures overlap, so hiding them here leaves none shown until a save runs.
            picSuccess.Visible = false;
            picError.Visible = false;
            picWait.Visible = false;
        }

        private void InitializeLanguage()
        {
            grpCredentials.Text = LanguageModel.GetText("txtCredentials");
            btnSafe.Text = LanguageModel.GetText("btnSave");
        }

        public override void LoadSettings(Shop shop)
        {
            _shopSettings = shop.Settings;
            _access = shop.Settings.Access.To<DaWandaAccess>();
            txbApiKey.Text = _access.ApiKey;
            // If creating the connector fails, the exception is swallowed and _connector stays
            // null, and SaveSettings then stores the key without validation.
            ExceptionUtils.DoCatched(() => _connector = MarketplaceConnectors.Create(shop.UnicornShop));
            // Checks the loaded key immediately; a failure only shows the error picture, because
            // no wait screen is requested.
            SaveSettings();
        }

        /// <returns>true if any changes were saved</returns>
        public override bool SaveSettings()
        {
            // The base-class entry point never shows the splash or the message box.
            return SaveSettings(showWaitScreen: false);
        }

        /// <returns>true if any changes were saved</returns>
        public bool SaveSettings(bool showWaitScreen = false)
        {
            if (_access == null) return false;

            picSuccess.Visible = false;
            picError.Visible = false;

            // If _connector is null, picWait stays visible, because only the validation branches
            // hide it.
            picWait.Visible = true;

            if (_connector != null)
            {
                if (showWaitScreen)
                {
                    try
                    {
                        SplashScreenManager.ShowForm(null, typeof(FormWait), true, true, true);
                        SplashScreenManager.Default.SetWaitFormCaption(LanguageModel.GetText("txtBitteWarten")); //Bitte warten
                        SplashScreenManager.Default.SetWaitFormDescription(LanguageModel.GetText("txtCheckCredentials")); //Überprüfe Zugangsdaten
                        SplashScreenManager.Default.SplashFormStartPosition = SplashFormStartPosition.Manual;
                        // This sets the splash's top-left corner to the screen centre, e.g. (960,
                        // 540) on a 1920×1080 screen. Splash errors are only logged, so validation
                        // still runs.
                        SplashScreenManager.Default.SplashFormLocation = new Point(Screen.PrimaryScreen.Bounds.Width / 2, Screen.PrimaryScreen.Bounds.Height / 2);
                    }
                    catch (Exception ex)
                    {
                        Log.Verbose(ex);
                    }
                }

                // Validation runs synchronously with the current box text.
                if (!_connector.ValidateCredentials(txbApiKey.Text))
                {
                    picWait.Visible = false;
                    picSuccess.Visible = false;
                    picError.Visible = true;

                    if (showWaitScreen)
                    {
                        ExceptionUtils.DoCatched(() => SplashScreenManager.CloseForm(false));
                        MessageBoxUnicorn.Show(LanguageModel.GetText("txtApiKeyInvalid")); //Der Api Key ist nicht korrekt bzw. gültig
                    }

                    // For an invalid key, _access.ApiKey keeps its previous value.
                    return false; // invalid! -> do not save
                }

                // A successful check resets the shop's credential failure count.
                _shopSettings.MarketCredentialFailureCount = 0;
                picWait.Visible = false;
                picSuccess.Visible = true;
                picError.Visible = false;
                if (showWaitScreen) ExceptionUtils.DoCatched(() => SplashScreenManager.CloseForm(false));
            }

            // Reached after a successful check, or directly when there is no connector.
            _access.ApiKey = txbApiKey.Text;

            return true;
        }

        private void txbApiKey_TextChanged(object sender, EventArgs e)
        {
            // Whitespace-only text counts as not filled.
            filled = txbApiKey.Text.Trim().Length > 0;
        }

        private void btnSafe_Click(object sender, EventArgs e)
        {
            // The return value is ignored; the user sees the result through the pictures and the
            // message box.
            SaveSettings(showWaitScreen: true);
        }
    }
}
