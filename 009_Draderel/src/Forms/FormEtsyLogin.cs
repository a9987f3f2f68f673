/*
 * Runs an OAuth 1.0 login against Etsy inside an embedded browser and stores the resulting
 * permanent token pair on the given EtsyAccess. The constructor requests a temporary token through
 * GetConfirmUrl, keeps its token and secret in readonly fields and sends the browser to the
 * returned login URL. Each finished page load is checked for an oauth_verifier in the browser URL.
 * Once one is found, ObtainTokenCredentials trades the temporary pair and the verifier for
 * permanent credentials. These are written to the access object and the form closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Web;
using System.Windows.Forms;
using RestSharp;
using RestSharp.Authenticators;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Settings.Access;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms.Templates;
using Draderel.Marketplace.Etsy;

namespace Draderel.Forms
{
    public class FormEtsyLogin : FormPopupTemplate
    {
        /// <summary>
        /// Temporary request token and secret from the first OAuth step. They are set once in the
        /// constructor and read by every DocumentCompleted call.
        /// </summary>
        private readonly string _oauthTokenTemp;
        private readonly string _oauthTokenSecretTemp;

        /// <summary>
        /// Receives the permanent token and secret. It is the caller's object, so the caller sees
        /// the result after the form closes.
        /// </summary>
        private readonly EtsyAccess _access;
        private readonly EtsyConnector _etsyConnector;

        private IContainer components;
        private WebBrowser webBrowserEtsy;
        private Label lblWaitText2;
        private PictureBox picWait;

        public FormEtsyLogin(EtsyAccess access, UShop uShop)
        {
            InitializeComponent();

            try
            {
                InitializeLanguage();
            }
            catch (Exception exception)
            {
                Log.Warning(exception);
                ExceptionUtils.DoCatched(() => MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize")));
                ExceptionUtils.DoCatched(Close);
            }

            _access = access;
            _etsyConnector = new EtsyConnector(uShop);

            _oauthTokenTemp = string.Empty;
            // This runs before the browser handler is attached, so the temporary pair is already
            // stored when the first page can complete.
            string url = GetConfirmUrl(out _oauthTokenTemp, out _oauthTokenSecretTemp);

            webBrowserEtsy.DocumentCompleted += webBrowserEtsy_DocumentCompleted;
            webBrowserEtsy.Navigate(url);

            // The wait indicator stays visible until the first fully loaded page hides it.
            SwitchWaitTextVisibility(true);
        }

        private void SwitchWaitTextVisibility(bool visible)
        {
            picWait.Visible = visible;
            lblWaitText2.Visible = visible;
        }

        private void webBrowserEtsy_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // DocumentCompleted can also fire for frames. Only a completed top-level document with
            // a body is processed.
            if (webBrowserEtsy == null || webBrowserEtsy.Document == null || webBrowserEtsy.Document.Body == null ||
                webBrowserEtsy.ReadyState != WebBrowserReadyState.Complete)
                return;

            SwitchWaitTextVisibility(false);

            int index = webBrowserEtsy.Url.ToString().IndexOf("oauth_verifier=", StringComparison.Ordinal);
            if (index == -1)
                return;

            // Adding 15 skips the length of "oauth_verifier=". For example,
            // "...&oauth_verifier=abc#_=_" gives "abc#_=_" here, and the suffix check below
            // reduces it to "abc".
            string oauthVerifier = webBrowserEtsy.Url.ToString().Substring(index + 15);
            if (oauthVerifier.IsNullOrEmpty() || _oauthTokenTemp.IsNullOrEmpty() || _oauthTokenSecretTemp.IsNullOrEmpty())
                return;

            // This removes a trailing "#_=_" fragment so that it is not sent as part of the
            // verifier.
            if (oauthVerifier.EndsWith("#_=_"))
                oauthVerifier = oauthVerifier.Remove(oauthVerifier.Length - "#_=_".Length);

            string permanentOauthToken;
            string permanentOauthTokenSecret;
            ObtainTokenCredentials(_oauthTokenTemp, _oauthTokenSecretTemp, oauthVerifier, out permanentOauthToken,
                out permanentOauthTokenSecret);

            // If the exchange fails, the form stays open and the access object is left unchanged.
            if (permanentOauthToken.IsNullOrEmpty() || permanentOauthTokenSecret.IsNullOrEmpty())
                return;

            _access.PermanentToken = permanentOauthToken;
            _access.PermanentSecret = permanentOauthTokenSecret;

            Close();
        }

        private void InitializeLanguage()
        {
            Text = "Etsy Token Erzeugung";
            lblWaitText2.Text = string.Format(LanguageModel.GetText("txtWaitUpToXMinutes"), 5);
        }

        /// <summary>
        /// Returns the login URL or null, and reports the temporary token pair through the out
        /// parameters. These stay null unless the response status is OK.
        /// </summary>
        private string GetConfirmUrl(out string oauthToken, out string oauthTokenSecret)
        {
            IRestResponse response = null;
            oauthToken = null;
            oauthTokenSecret = null;

            //die bereitgestellten Rechte werden als Parameter scope runtergereicht.
            Dictionary<string, object> parameters = new Dictionary<string, object> { { "scope", EtsyAccess.Permissions } };

            // The response is read only after RequestAuth returns, so it counts only if the
            // callback has set it by then.
            _etsyConnector.RequestAuth("oauth/request_token", Method.POST, parameters, restResponse => { response = restResponse; },
                OAuth1Authenticator.ForRequestToken("YOUR_ETSY_API_KEY", "YOUR_ETSY_SHARED_SECRET", "https://www.shop-connect.example/index.php?id=269"));

            if (response != null && response.StatusCode == HttpStatusCode.OK)
            {
                // The body is form-encoded, so it is parsed like a query string. A missing key
                // yields null for that value.
                NameValueCollection responseValues = HttpUtility.ParseQueryString(response.Content);
                oauthToken = responseValues["oauth_token"];
                oauthTokenSecret = responseValues["oauth_token_secret"];
                return responseValues["login_url"];
            }

            return null;
        }

        /// <summary>
        /// Exchanges the temporary pair and the verifier for the permanent token and secret. Both
        /// outputs stay null on a missing response or a status other than OK.
        /// </summary>
        private void ObtainTokenCredentials(string oauthTokenTemp, string oauthTokenSecretTemp, string oauthVerifier, out string permanentOauthToken,
            out string permanentOauthTokenSecret)
        {
            IRestResponse response = null;
            permanentOauthToken = null;
            permanentOauthTokenSecret = null;
            _etsyConnector.RequestAuth("oauth/access_token", Method.GET, null, restResponse => { response = restResponse; },
                OAuth1Authenticator.ForAccessToken("YOUR_ETSY_API_KEY", "YOUR_ETSY_SHARED_SECRET", oauthTokenTemp, oauthTokenSecretTemp, oauthVerifier));


            if (response != null && response.StatusCode == HttpStatusCode.OK)
            {
                NameValueCollection response2 = HttpUtility.ParseQueryString(response.Content);
                permanentOauthToken = response2["oauth_token"];
                permanentOauthTokenSecret = response2["oauth_token_secret"];
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit dispose, not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(FormEtsyLogin));
            webBrowserEtsy = new global::System.Windows.Forms.WebBrowser();
            lblWaitText2 = new global::System.Windows.Forms.Label();
            picWait = new global::System.Windows.Forms.PictureBox();
            ((global::System.ComponentModel.ISupportInitialize)picWait).BeginInit();
            SuspendLayout();
            // 
            // webBrowserEtsy
            // 
            webBrowserEtsy.AllowWebBrowserDrop = false;
            webBrowserEtsy.Anchor = ((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom)
                        | global::System.Windows.Forms.AnchorStyles.Left)
                        | global::System.Windows.Forms.AnchorStyles.Right));
            webBrowserEtsy.IsWebBrowserContextMenuEnabled = false;
            webBrowserEtsy.Location = new global::System.Drawing.Point(0, 0);
            webBrowserEtsy.MinimumSize = new global::System.Drawing.Size(20, 20);
            webBrowserEtsy.Name = "webBrowserEtsy";
            webBrowserEtsy.ScriptErrorsSuppressed = true;
            webBrowserEtsy.Size = new global::System.Drawing.Size(1194, 758);
            webBrowserEtsy.TabIndex = 0;
            // 
            // lblWaitText2
            // 
            lblWaitText2.AutoSize = true;
            lblWaitText2.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 11.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblWaitText2.Location = new global::System.Drawing.Point(448, 396);
            lblWaitText2.Name = "lblWaitText2";
            lblWaitText2.Size = new global::System.Drawing.Size(299, 36);
            lblWaitText2.TabIndex = 5;
            lblWaitText2.Text = "Bitte warten,\r\ndieser Vorgang kann bis zu 5 Minute dauern.";
            lblWaitText2.TextAlign = global::System.Drawing.ContentAlignment.TopCenter;
            // 
            // picWait
            // 
            picWait.BackColor = global::System.Drawing.Color.Transparent;
            picWait.Image = global::Draderel.Properties.Resources.wait;
            picWait.Location = new global::System.Drawing.Point(570, 327);
            picWait.Name = "picWait";
            picWait.Size = new global::System.Drawing.Size(51, 57);
            picWait.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.Zoom;
            picWait.TabIndex = 4;
            picWait.TabStop = false;
            // 
            // FormEtsyLogin
            // 
            Appearance.BackColor = global::System.Drawing.SystemColors.Window;
            Appearance.Options.UseBackColor = true;
            AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new global::System.Drawing.Size(1194, 758);
            Controls.Add(lblWaitText2);
            Controls.Add(picWait);
            Controls.Add(webBrowserEtsy);
            Icon = ((global::System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            LookAndFeel.Style = global::DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            Name = "FormEtsyLogin";
            ShowIcon = false;
            Text = "!! MISSING TRANSLATION !!";
            ((global::System.ComponentModel.ISupportInitialize)picWait).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
