/*
 * Obtains an access token for a marketplace merchant account and writes it into the WishAccess
 * object supplied by the caller. After setup the user picks one of two flows from a dialog. The
 * embedded-browser flow logs out, shows the login page, reads the merchant id from a page's text
 * and opens the authorization page, with DocumentCompleted driving each step by matching text on
 * the loaded page. The alternative flow opens the pages in the system browser and asks the user to
 * paste the merchant id. Both end in GetTokenFromDatabase, which looks the token up by merchant
 * id, fills Access on success and closes the form.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Draderel.Common.Logging;
using Draderel.Common.Settings.Access;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms.Templates;
using Draderel.Marketplace.Wish;
using Draderel.Properties;
using Draderel.Utils;

namespace Draderel.Forms
{
    public class FormWishLogin : FormPopupTemplate
    {
        public string AccessToken = String.Empty;
        /// <summary>
        /// Filled either by parsing the browser page or by user input; GetTokenFromDatabase looks
        /// the token up with it, and DocumentCompleted stops parsing once it is set.
        /// </summary>
        public string MerchantId = String.Empty;
        public string MerchantUserId = String.Empty;
        public DateTime TokenExporationDate;
        /// <summary>
        /// Caller-supplied object that receives the expiry, token, merchant id and merchant user
        /// id; it is written only when the lookup returns a non-empty token.
        /// </summary>
        public readonly WishAccess Access;

        private const string URL_LOGOUT = "https://merchant.wish.com/logout";
        private const string URL_LOGIN = "https://merchant.wish.com/login?next=%2Fsettings";
        private const string URL_AUTH = "https://merchant.wish.com/v3/oauth/authorize?client_id=YOUR_CLIENT_ID";

        private System.ComponentModel.IContainer components;
        private WebBrowser webBrowserWish;
        private PictureBox picWait;
        private Label lblWaitText2;

        public FormWishLogin(WishAccess access)
        {
            // Registers on the static ServicePointManager a callback that accepts a server
            // certificate only when there are no SSL policy errors, so it is not tied to this form
            // instance.
            ServicePointManager.ServerCertificateValidationCallback += (RemoteCertificateValidationCallback)((sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None);
            InitializeComponent();
            // Only the language step is guarded; a failure in InitializeComponent propagates to
            // the caller.
            try {
                InitializeLanguage();
            } catch (Exception ex) {
                Log.Warning(ex);

                ExceptionUtils.DoCatched(() => {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
                }, false, Log.LogLevel.WARNING);

                ExceptionUtils.DoCatched(Close, false, Log.LogLevel.WARNING);
            }
            Access = access;

            // OK selects the embedded-browser flow; any other result runs the manual flow in the
            // system browser.
            DialogResult result = MessageBoxUnicornWithButtons.Show(true, "normale Methode", "alternative Methode", "Wish Token Generierung",
                "Je nach Windows-Version kann die normale Methode zur Wish-Token Generierung ggf. nicht funktionieren.\r\nIn so einem Fall lädt das Loginfenster von Wish nicht weiter nach dem Einloggen. Bitte probieren Sie in\r\njedem Fall immer (!) erst einmal die normale Methode zur Wish Token Generierung aus.\r\nSollte dann in der Tat der beschrieben Fehler auftauchen, schließen Sie das Fenster,\r\nöffnen es erneut und wählen die alternative Methode aus.");
            if (result == DialogResult.OK) {
                // The handler is attached before navigating, so completion of the logout page is
                // caught and advances the sequence.
                webBrowserWish.DocumentCompleted += webBrowserWish_DocumentCompleted;
                CallLogoutPage();
            } else {
                UnicornEnvironment.OpenUrl(URL_LOGIN);
                MessageBoxUnicorn.Show(false, "Bitte loggen Sie sich nun bei merchant.wish.com/login ein und klicken Sie auf \"OK\" wenn Sie eingeloggt sind.");
                MessageBoxUnicorn.Show(false, "Klicken Sie im Händlermenü oben rechts auf \"Account\" -> \"Settings\", bzw. \"Konto\" -> \"Einstellungen\"");
                // When TextUtils.HasContent rejects the input, the form closes without touching
                // Access.
                MerchantId = MessageBoxUnicornWithInput.Show(false, string.Empty, "Wish Token Generierung", "Geben Sie hier die angezeigte Merchant Id (24 stellig) ein,\r\nzur Vermeidung von Tippfehlern kopieren Sie diese am besten und fügen Sie sie hier ein.", false);
                if (!TextUtils.HasContent(MerchantId, false)) {
                    MessageBoxUnicornWithAlert.Show(true, "Sie haben keine gültige Merchant Id eingegeben, das Fenster schließt sich nun,\r\nbitte wiederholen Sie den Vorgang von neuem!");
                    Close();
                } else {
                    UnicornEnvironment.OpenUrl(URL_AUTH);
                    MessageBoxUnicorn.Show(false, "Bitte rufen Sie nun\r\nhttps://merchant.wish.com/v3/oauth/authorize?client_id=YOUR_CLIENT_ID\r\n auf geben Sie nun die Anbindung an unicorn 2 frei und folgen Sie den Anweisungen im Browser.\r\nKlicken Sie danach(!) auf \"OK\"");
                    // Runs only after the user dismisses the dialog, so the lookup waits until
                    // authorization was granted in the external browser.
                    GetTokenFromDatabase();
                }
            }
        }

        /// <summary>
        /// Flips all three controls instead of setting them. Starting from wait shown and browser
        /// hidden, logout shows the browser, login keeps it shown, and the token lookup flips it again.
        /// </summary>
        private void SwitchBrowserVisibility()
        {
            picWait.Visible = !picWait.Visible;
            lblWaitText2.Visible = !lblWaitText2.Visible;
            webBrowserWish.Visible = !webBrowserWish.Visible;
        }

        private void InitializeLanguage()
        {
            Text = "Wish Token Erzeugung";
            // Formats the wait text with 5 as its number argument, replacing the designer text.
            lblWaitText2.Text = string.Format(LanguageModel.GetText("txtWaitUpToXMinutes"), 5);
        }

        private void webBrowserWish_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // DocumentCompleted can fire for frames and partial loads, so the handler proceeds
            // only once the whole browser is Complete and a body exists.
            if (webBrowserWish == null || webBrowserWish.Document == null || webBrowserWish.Document.Body == null || webBrowserWish.ReadyState != WebBrowserReadyState.Complete)
            {
                return;
            }

            // Page text is lowercased before matching, and only one branch runs per page, checked
            // in order: the logout phrase leads to login, a merchant_id key is parsed only while
            // MerchantId is empty, and the confirmation phrase triggers the token lookup.
            if (webBrowserWish.Document.Body.InnerText.ToLower().Contains("sie haben sich gerade abgemeldet"))
            {
                CallLoginPage();
            }
            else if (StringExtensions.IsNullOrEmpty(MerchantId, false) && webBrowserWish.Document.Body.InnerText.ToLower().Contains("\"merchant_id\":\""))
            {
                ParseMerchantId();
            }
            else if (webBrowserWish.Document.Body.InnerText.ToLower().Contains("vielen dank"))
            {
                GetTokenFromDatabase();
            }
        }

        private void CallLogoutPage()
        {
            // Navigate returns before the page loads, so this toggle flips the wait view off and
            // the browser on at once, starting from the designer's initial state.
            webBrowserWish.Navigate(URL_LOGOUT);
            SwitchBrowserVisibility();
        }

        private void CallLoginPage()
        {
            webBrowserWish.Navigate(URL_LOGIN);
            // Sets visibility outright rather than toggling, so the browser stays shown however
            // often the login page is reached.
            picWait.Visible = false;
            lblWaitText2.Visible = false;
            webBrowserWish.Visible = true;
        }

        private void ParseMerchantId()
        {
            try
            {
                string pageContent = webBrowserWish.Document?.Body?.InnerText;

                if (string.IsNullOrWhiteSpace(pageContent))
                {
                    return;
                }

                // Takes the last occurrence and skips past the 15-character key; for example, a
                // key starting at 100 gives index 115, the first character of the id.
                int index = pageContent.LastIndexOf("\"merchant_id\":\"", StringComparison.OrdinalIgnoreCase) + "\"merchant_id\":\"".Length;
                // Copies a fixed 24 characters and strips any quote characters within them;
                // Substring throws if fewer than 24 remain, and the catch below only logs it.
                string tempMerchantId = pageContent.Substring(index, 24); tempMerchantId = tempMerchantId.Replace("\"", string.Empty); 

                if (StringExtensions.HasContent(tempMerchantId, false))
                {
                    MerchantId = tempMerchantId;
                    // Setting MerchantId before navigating makes later pages skip the parse branch
                    // in DocumentCompleted.
                    CallAuthorizationPage();
                }
            }
            catch (Exception parserException)
            {
                Log.Warning(parserException);
            }
        }

        private void CallAuthorizationPage()
        {
            webBrowserWish.Navigate(URL_AUTH);
        }

        private void GetTokenFromDatabase()
        {
            SwitchBrowserVisibility();
            
            // A null entry is treated as a failed database connection, an entry without an access
            // token as an unknown merchant id; both close the form without changing Access.
            WishTokenEntry tokenEntry = WishTokenGetter.GetWishToken(MerchantId);

            if (tokenEntry == null)
            {
                MessageBoxUnicorn.Show(true, "Es konnte keine Verbindung mit der Datenbank hergestellt werden.\r\n\r\nBitte versuchen Sie es zu einem späteren Zeitpunkt erneut.");
                Close();
                return;
            }

            if (!TextUtils.HasContent(tokenEntry.AccessToken, false))
            {
                MessageBoxUnicorn.Show(true, "Die Merchant Id konnte nicht gefunden werden.\r\n\r\nBitte probieren Sie es erneut und kopieren Sie die Merchant Id aus dem\r\nWish Backend, achten Sie auf Fehler beim Tippen bzw. Kopieren.");
                Close();
                return;
            }

            // Access is filled only here, after both checks pass, and the merchant id comes from
            // this form rather than from the entry.
            Access.TokenExpirationDate = tokenEntry.ExpiryTime;
            Access.AccessToken = tokenEntry.AccessToken;
            Access.MerchantId = MerchantId;
            Access.MerchantUserId = tokenEntry.MerchantUserId;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a 1194 by 758 window whose browser fills it and starts hidden, with the wait
        /// image and text visible; these are the starting states SwitchBrowserVisibility toggles
        /// from.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormWishLogin));
            webBrowserWish = new WebBrowser();
            picWait = new PictureBox();
            lblWaitText2 = new Label();
            ((System.ComponentModel.ISupportInitialize)picWait).BeginInit();
            SuspendLayout();
            // 
            // webBrowserWish
            // 
            webBrowserWish.AllowWebBrowserDrop = false;
            webBrowserWish.Dock = DockStyle.Fill;
            webBrowserWish.IsWebBrowserContextMenuEnabled = false;
            webBrowserWish.Location = new System.Drawing.Point(0, 0);
            webBrowserWish.MinimumSize = new System.Drawing.Size(20, 20);
            webBrowserWish.Name = "webBrowserWish";
            webBrowserWish.ScriptErrorsSuppressed = true;
            webBrowserWish.ScrollBarsEnabled = false;
            webBrowserWish.Size = new System.Drawing.Size(1194, 758);
            webBrowserWish.TabIndex = 0;
            webBrowserWish.Visible = false;
            // 
            // picWait
            // 
            picWait.BackColor = System.Drawing.Color.Transparent;
            picWait.Image = Resources.wait;
            picWait.Location = new System.Drawing.Point(577, 301);
            picWait.Name = "picWait";
            picWait.Size = new System.Drawing.Size(51, 57);
            picWait.SizeMode = PictureBoxSizeMode.Zoom;
            picWait.TabIndex = 2;
            picWait.TabStop = false;
            // 
            // lblWaitText2
            // 
            lblWaitText2.AutoSize = true;
            lblWaitText2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lblWaitText2.Location = new System.Drawing.Point(455, 370);
            lblWaitText2.Name = "lblWaitText2";
            lblWaitText2.Size = new System.Drawing.Size(307, 36);
            lblWaitText2.TabIndex = 3;
            lblWaitText2.Text = "Bitte warten,\r\ndieser Vorgang kann bis zu 5 Minuten dauern.";
            lblWaitText2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // FormWishLogin
            // 
            Appearance.BackColor = System.Drawing.SystemColors.Window;
            Appearance.Options.UseBackColor = true;
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1194, 758);
            Controls.Add(lblWaitText2);
            Controls.Add(picWait);
            Controls.Add(webBrowserWish);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            Name = "FormWishLogin";
            ShowIcon = false;
            Text = "!! MISSING TRANSLATION !!";
            ((System.ComponentModel.ISupportInitialize)picWait).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
