/*
 * Two marketplace credential panels follow one pattern. LoadSettings reads the shop's access
 * settings into the username and password boxes, creates a connector for the shop and at once runs
 * a silent check through SaveSettings(false). SaveSettings asks the connector to validate the
 * typed credentials, shows a wait, success or error image, and only then copies the text back into
 * the access object, so LoadSettings must run first or every save returns false. The Save button
 * runs the same check with a splash wait form and a message box on failure, while both text boxes
 * keep the public filled flag current.
 */
namespace Draderel.Controls.MarketAccess
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Draderel.Common.Logging;
    using Draderel.Marketplace;
    using Draderel.Utils;
    using System.ComponentModel;
    using Draderel.Common.Settings.Access;
    using Draderel.Data;
    using DevExpress.XtraSplashScreen;
    using Draderel.Common.Interface;
    using Draderel.Common.Utils;
    using Draderel.Forms;



#pragma warning disable CS0618
    [DesignerCategory("UserControl")]
    public partial class PriceministerAccessPanel : MarketSpecificAccessPanel
    {
        /// <summary>
        /// Access settings loaded from the shop. It stays null until LoadSettings runs, and
        /// SaveSettings writes the accepted user and password into it.
        /// </summary>
        private MeinPaketAccess _access;
        /// <summary>
        /// Connector created for the shop in LoadSettings. When it is null, SaveSettings skips
        /// validation and stores the text as entered.
        /// </summary>
        private MarketplaceConnector _connector;
        /// <summary>
        /// Set by txb_TextChanged and true only when both boxes hold non-whitespace text, e.g. user
        /// "abc" with password "  " gives false.
        /// </summary>
        public bool filled;


        public override Marketplaces Market => Marketplaces.Priceminister;

        /// <summary>
        /// If initialisation fails, the exception is logged, the user is told and the application
        /// is asked to exit. The status images are then hidden so none shows before the first
        /// check.
        /// </summary>
        public PriceministerAccessPanel()
        {
            try
            {
                this.InitializeComponent();
                this.InitializeLanguage();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                ExceptionUtils.DoCatched(() => MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize")),false, Log.LogLevel.Error);

                Application.Exit();
            }
            picSuccess.Visible = false;
            picError.Visible = false;
            picWait.Visible = false;
        }

        private void InitializeLanguage()
        {
            lblUser.Text = LanguageModel.GetText("txtUser") + ":";
            lblPassword.Text = LanguageModel.GetText("txtPass") + ":";
            grpCredentials.Text = LanguageModel.GetText("txtCredentials");
            btnSafe.Text = LanguageModel.GetText("btnSave");
        }

        /// <summary>
        /// Reads the access settings as MeinPaketAccess, fills the boxes and validates at once
        /// without a wait form, so the status image reflects the stored credentials as soon as the
        /// panel loads. The result of that check is ignored.
        /// </summary>
        public override void LoadSettings(Shop shop)
        {
            this._access = shop.Settings.Access.To<MeinPaketAccess>();

            this.txbUsername.Text = this._access.User;
            this.txbPassword.Text = this._access.Password;
            

            this._connector =
                MarketplaceConnectors.Create(shop.UnicornShop);


            SaveSettings(false);
        }

        /// <summary>
        /// Override called through the base panel type: a quiet save with no splash form or message
        /// box.
        /// </summary>
        public override bool SaveSettings()
        {
            return SaveSettings(false);
        }

        /// <summary>
        /// Returns false when nothing was loaded or the connector rejects the credentials. When
        /// they are rejected, the access object keeps its previous values.
        /// </summary>
        public bool SaveSettings(bool showWaitScreen = false)
        {
            if (this._access == null)
                return false;

             
            this.picSuccess.Visible = false;
            this.picError.Visible = false;
            // The wait image shows only until validation finishes. Each branch below swaps it for
            // the success or error image.
            this.picWait.Visible = true;


            if (this._connector != null)
            {
                if (showWaitScreen)
                {
                    // Splash setup failures are only logged, so validation still runs without the
                    // wait form.
                    try
                    {
                        SplashScreenManager.ShowForm(null, typeof(Draderel.Forms.FormWait), true, true, true);
                        SplashScreenManager.Default.SetWaitFormCaption(LanguageModel.GetText("txtBitteWarten"));
                        SplashScreenManager.Default.SetWaitFormDescription(LanguageModel.GetText("txtCheckCredentials"));
                        SplashScreenManager.Default.SplashFormStartPosition = SplashFormStartPosition.Manual;
                        // The form's location is set to the primary screen's midpoint, e.g. (960,
                        // 540) on a 1920×1080 screen.
                        SplashScreenManager.Default.SplashFormLocation = new System.Drawing.Point(Screen.PrimaryScreen.Bounds.Width / 2, Screen.PrimaryScreen.Bounds.Height / 2);
                    }
                    catch (Exception ex)
                    {
                        Log.Verbose(ex);
                    }
                }

           
                if (!this._connector.ValidateCredentials(this.txbUsername.Text, this.txbPassword.Text))
                {
                    this.picWait.Visible = false;
                    this.picSuccess.Visible = false;
                    this.picError.Visible = true;

                    if (showWaitScreen)
                    {
                        // The splash form is closed before the message box is shown, and a failure
                        // to close it is logged rather than thrown.
                        ExceptionUtils.DoCatched(() => SplashScreenManager.CloseForm(false) , false, Log.LogLevel.Error);
                        MessageBoxUnicorn.Show(LanguageModel.GetText("txtCredentialsInvalid"));
                    }
                        

                    return false;
                }
                else
                {
                    this.picWait.Visible = false;
                    this.picSuccess.Visible = true;
                    this.picError.Visible = false;

                    if (showWaitScreen)
                    {
                        ExceptionUtils.DoCatched(() => SplashScreenManager.CloseForm(false) , false, Log.LogLevel.Error);
                    }
                }
            }
            
         

            // Reached after a successful check or when no connector exists. Only here are the
            // typed values stored.
            this._access.User = this.txbUsername.Text;
            this._access.Password = this.txbPassword.Text;


            return true;
        }


       
        

        /// <summary>
        /// Shared by both text boxes, so an edit in either one recomputes filled.
        /// </summary>
        void txb_TextChanged(object sender, EventArgs e)
        {
            this.filled = this.txbUsername.Text.Trim().Length > 0 && this.txbPassword.Text.Trim().Length > 0;
        }

        /// <summary>
        /// Explicit save from the button: it shows the wait form and reports invalid credentials in
        /// a message box.
        /// </summary>
        private void btnSafe_Click(object sender, EventArgs e)
        {
            SaveSettings(true);
        }
    }
    
    [DesignerCategory("UserControl")]
    public partial class CDiscountAccessPanel : MarketSpecificAccessPanel
    {
        /// <summary>
        /// Same role as in the Priceminister panel, but loaded as CDiscountAccess.
        /// </summary>
        private CDiscountAccess _access;
        private MarketplaceConnector _connector;
        public bool filled;


        public override Marketplaces Market => Marketplaces.CDiscount;

        public CDiscountAccessPanel()
        {
            try
            {
                this.InitializeComponent();
                this.InitializeLanguage();


               
              
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                ExceptionUtils.DoCatched(() => MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize")),false, Log.LogLevel.Error);

                Application.Exit();
            }
            
            picSuccess.Visible = false;
            picError.Visible = false;
            picWait.Visible = false;
        }

        private void InitializeLanguage()
        {
            lblUser.Text = LanguageModel.GetText("txtUser") + ":";
            lblPassword.Text = LanguageModel.GetText("txtPass") + ":";
            grpCredentials.Text = LanguageModel.GetText("txtCredentials");
            btnSafe.Text = LanguageModel.GetText("btnSave");
        }

        /// <summary>
        /// Same load sequence as the Priceminister panel. The silent check here also applies the
        /// empty-field alerts and the username suffix below.
        /// </summary>
        public override void LoadSettings(Shop shop)
        {
            this._access = shop.Settings.Access.To<CDiscountAccess>();

            this.txbUsername.Text = this._access.User;
            this.txbPassword.Text = this._access.Password;
            

            this._connector =
                MarketplaceConnectors.Create(shop.UnicornShop);


            SaveSettings(false);
        }

        public override bool SaveSettings()
        {
            return SaveSettings(false);
        }

        /// <summary>
        /// Empty username or password is rejected with an alert before any status image changes.
        /// The username is then given an -api ending before validation.
        /// </summary>
        public bool SaveSettings(bool showWaitScreen = false)
        {   
            if (this._access == null)
                return false;

            if (!txbUsername.Text.HasContent())
            {
                MessageBoxUnicornWithAlert.Show(true, "Sie müssen einen Benutzernamen eingeben!");
                return false;
            }
            if (!txbPassword.Text.HasContent())
            {
                MessageBoxUnicornWithAlert.Show(true, "Sie müssen ein Passwort eingeben!");
                return false;
            }
            
            // connector needs appending for api
            if (!txbUsername.Text.EndsWith("-api"))
            {
                // Example: "shop" becomes "shop-api", while "shop-api" stays as it is. The change
                // fires txb_TextChanged and, after a successful check, is saved as the user.
                txbUsername.Text += "-api";
            }

            this.picSuccess.Visible = false;
            this.picError.Visible = false;
            this.picWait.Visible = true;


            if (this._connector != null)
            {
                if (showWaitScreen)
                {
                    try
                    {
                        SplashScreenManager.ShowForm(null, typeof(Draderel.Forms.FormWait), true, true, true);
                        SplashScreenManager.Default.SetWaitFormCaption(LanguageModel.GetText("txtBitteWarten"));
                        SplashScreenManager.Default.SetWaitFormDescription(LanguageModel.GetText("txtCheckCredentials"));
                        SplashScreenManager.Default.SplashFormStartPosition = SplashFormStartPosition.Manual;
                        SplashScreenManager.Default.SplashFormLocation = new System.Drawing.Point(Screen.PrimaryScreen.Bounds.Width / 2, Screen.PrimaryScreen.Bounds.Height / 2);
                    }
                    catch (Exception ex)
                    {
                        Log.Verbose(ex);
                    }
                }

                // The connector's OnCreate runs before every validation in this panel, including
                // the silent one started from LoadSettings.
                this._connector.OnCreate();
                if (!this._connector.ValidateCredentials(this.txbUsername.Text, this.txbPassword.Text))
                {
                    this.picWait.Visible = false;
                    this.picSuccess.Visible = false;
                    this.picError.Visible = true;

                    if (showWaitScreen)
                    {
                        ExceptionUtils.DoCatched(() => SplashScreenManager.CloseForm(false), false, Log.LogLevel.Error);
                        MessageBoxUnicorn.Show(LanguageModel.GetText("txtCredentialsInvalid"));
                    }


                    return false;
                }
                else
                {
                    
                    this.picWait.Visible = false;
                    this.picSuccess.Visible = true;
                    this.picError.Visible = false;

                    if (showWaitScreen)
                    {
                        ExceptionUtils.DoCatched(() => SplashScreenManager.CloseForm(false), false, Log.LogLevel.Error);
                    }
                }
            }


            // The stored user includes any -api suffix added above.
            this._access.User = this.txbUsername.Text;
            this._access.Password = this.txbPassword.Text;


            return true;
        }


       
        

        /// <summary>
        /// Either box's edit recomputes filled, using trimmed lengths as in the Priceminister
        /// panel.
        /// </summary>
        void txb_TextChanged(object sender, EventArgs e)
        {
            this.filled = this.txbUsername.Text.Trim().Length > 0 && this.txbPassword.Text.Trim().Length > 0;
        }

        /// <summary>
        /// Runs the check with the wait form shown, so empty fields and invalid credentials are
        /// reported to the user.
        /// </summary>
        private void btnSafe_Click(object sender, EventArgs e)
        {
            SaveSettings(true);
        }
    }
}
