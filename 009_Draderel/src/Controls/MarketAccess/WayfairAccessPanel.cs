/*
 * Edits and checks the Wayfair FTP credentials of a shop. LoadSettings copies the stored
 * WayfairAccess values into the text boxes and port field and creates the marketplace connector.
 * SaveSettings then validates the entered values through that connector, updates the three status
 * pictures and writes the values back into the access object only when the method returns true.
 * The Save button runs it with a wait screen and message boxes, while the base override runs it
 * silently.
 */
using DevExpress.XtraSplashScreen;
using System;
using System.Drawing;
using System.Windows.Forms;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings.Access;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Marketplace;
using Draderel.Marketplace.Wayfair;
using Draderel.Properties;

namespace Draderel.Controls.MarketAccess
{
    public partial class WayfairAccessPanel : MarketSpecificAccessPanel
    {
        public WayfairAccessPanel()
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
            // The wait, error and success pictures are stacked at one spot, so all start hidden
            // and each result shows at most one.
            picSuccess.Visible = false;
            picError.Visible = false;
            picWait.Visible = false;
        }

        private void InitializeLanguage()
        {
            grpCredentials.Text = LanguageModel.GetText("txtCredentials");
            btnSafe.Text = LanguageModel.GetText("btnSave");
        }

        public override Marketplaces Market { get; } = Marketplaces.Wayfair;

        public override void LoadSettings(Shop shop)
        {
            _access = shop.Settings.Access.To<WayfairAccess>();
            txbHost.Text = _access.Host;
            nudPort.Value = _access.Port;
            txbUsername.Text = _access.User;
            txbPassword.Text = _access.Password;
            txbSupplierId.Text = _access.SupplierId;
            // The connector is built from the shop passed here, so SaveSettings only validates
            // after this call.
            _connector = MarketplaceConnectors.Create(shop.UnicornShop);
        }

        /// <summary>
        /// The base-class path never shows the splash screen or any message box.
        /// </summary>
        public override bool SaveSettings() => SaveSettings(false);

        public bool SaveSettings(bool showWaitScreen = false)
        {
            // Without LoadSettings there is no access object to write into, so nothing is
            // validated or saved.
            if (_access == null)
            {
                return false;
            }

            picSuccess.Visible = false;
            picError.Visible = false;
            picWait.Visible = true;

            // The public success flag is true only after a passing validation; when there is no
            // connector it stays false even though the values are saved and true is returned.
            success = false;
            if (_connector != null)
            {
                _connector.OnCreate();

                if (showWaitScreen)
                {
                    // Splash screen errors are logged at verbose level and ignored, so credential
                    // checking still goes ahead.
                    try
                    {
                        SplashScreenManager.ShowForm(null, typeof(FormWait), true, true, true);
                        SplashScreenManager.Default.SetWaitFormCaption(LanguageModel.GetText("txtBitteWarten"));
                        SplashScreenManager.Default.SetWaitFormDescription(LanguageModel.GetText("txtCheckCredentials"));
                        SplashScreenManager.Default.SplashFormStartPosition = SplashFormStartPosition.Manual;
                        // The splash form's location is set to the midpoint of the primary
                        // screen's bounds; for a 1920x1080 screen that is (960, 540).
                        SplashScreenManager.Default.SplashFormLocation =
                            new Point(Screen.PrimaryScreen.Bounds.Width / 2, Screen.PrimaryScreen.Bounds.Height / 2);
                    }
                    catch (Exception ex)
                    {
                        Log.Verbose(ex);
                    }
                }

                // An empty supplier ID ends the save with false before any connection attempt, and
                // the user is told only when the wait screen is in use.
                if (!txbSupplierId.Text.HasContent())
                {
                    if (showWaitScreen)
                    {
                        ExceptionUtils.DoCatched(() => SplashScreenManager.CloseForm(false));
                        MessageBoxUnicornWithAlert.Show("Die Supplier ID wurde nicht angegeben!\r\nBitte eintragen.");
                    }
                    return false;
                }

                // On failure the error picture replaces the wait picture and false is returned, so
                // the stored access values keep their old contents.
                if (!_connector.ValidateCredentials(txbHost.Text, (int) nudPort.Value, txbUsername.Text, txbPassword.Text,
                    true, txbSupplierId.Text))
                {
                    picWait.Visible = false;
                    picSuccess.Visible = false;
                    picError.Visible = true;

                    if (showWaitScreen)
                    {
                        ExceptionUtils.DoCatched(() => SplashScreenManager.CloseForm(false));
                        MessageBoxUnicorn.Show(LanguageModel.GetText("txtCredentialsInvalid"));
                    }
                    return false;
                }

                success = true;
                picWait.Visible = false;
                picSuccess.Visible = true;
                picError.Visible = false;

                if (showWaitScreen)
                {
                    ExceptionUtils.DoCatched(() => SplashScreenManager.CloseForm(false));

                    // The message listing the order, shipping and inventory paths appears only for
                    // a Wayfair connector and only on the interactive path.
                    var conn = _connector as WayfairConnector;
                    if (conn != null)
                    {
                        var text =
                            "Bitte teilen Sie Ihrem Account Manager von Wayfair mit,\r\n"
                            + "dass draderel die folgenden Ordner für Sie per FTP überwacht:\r\n\r\n"
                            + $"- {conn.OrderPath}\r\n"
                            + $"- {conn.ShippingPath}\r\n"
                            + $"- {conn.InventoryPath}\r\n\r\n"
                            + "Die benötigten FTP Logindaten liegen Wayfair bereits vor und sind nicht öffentlich.";

                        MessageBoxUnicorn.Show(true, text);
                    }
                }
            }


            // Reached on a successful validation or when no connector exists; the port is
            // converted from the decimal field, whose maximum is 65535.
            _access.Host = txbHost.Text;
            _access.Port = (int) nudPort.Value;
            _access.User = txbUsername.Text;
            _access.Password = txbPassword.Text;
            _access.SupplierId = txbSupplierId.Text;

            return true;
        }

        private Draderel.Common.Settings.Access.WayfairAccess _access;
        private Draderel.Marketplace.MarketplaceConnector _connector;
        public bool success;

        /// <summary>
        /// The user-triggered save shows the wait screen and all messages; its return value is not
        /// used here.
        /// </summary>
        private void btnSafe_Click(object sender, EventArgs e)
        {
            SaveSettings(true);
        }
    }
}
