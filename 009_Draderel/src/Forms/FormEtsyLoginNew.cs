/*
 * Runs a three-legged OAuth 1.0a login against Etsy in button steps and stores the resulting token
 * pair in the EtsyAccess passed in. Step one requests a temporary token for the
 * EtsyAccess.Permissions scopes and opens the returned login URL in the browser. Step two
 * exchanges the verifier the user pastes in for an access token, then calls oauth/scopes to check
 * it before copying it to the EtsyAccess. The token, secret and _hasAccessToken flag carry state
 * between the steps, so the buttons must be used in order. Failures are shown in message boxes and
 * returned as false.
 */
using System;
using System.Diagnostics;
using System.Web;
using System.Windows.Forms;
using RestSharp;
using RestSharp.Authenticators;
using RestSharp.Authenticators.OAuth;
using Draderel.Common.Settings.Access;
using Draderel.Utils;

namespace Draderel.Forms
{
    public partial class FormEtsyLoginNew : Form
    {
        private readonly EtsyAccess _access;
        private readonly RestClient _client;
        /// <summary>
        /// Holds the request token after RequestToken succeeds and the access token after
        /// GetPermanentToken succeeds; _oauthTokenSecret follows the same steps.
        /// </summary>
        private string _oauthToken;
        private string _oauthTokenSecret;
        /// <summary>
        /// True only after a successful exchange, which lets step two be retried after a failed
        /// check without exchanging the verifier again.
        /// </summary>
        private bool _hasAccessToken;

        public FormEtsyLoginNew(EtsyAccess access)
        {
            _access = access;
            InitializeComponent();
            textBox1.Enabled = false;
            button2.Enabled = false;
            // One client serves all three calls; each method sets its own Authenticator before
            // executing, and the api_key parameter goes with every request.
            _client = new RestClient(Marketplace.Etsy.EtsyConnector.BASE_URL);
            _client.AddDefaultParameter("api_key", "YOUR_ETSY_API_KEY");
        }

        private bool RequestToken()
        {
            try
            {
                _client.Authenticator = OAuth1Authenticator.ForRequestToken("YOUR_ETSY_API_KEY", "YOUR_ETSY_SHARED_SECRET");
                var request = new RestRequest("oauth/request_token");
                // The permission names are joined with spaces into a single scope value.
                request.AddQueryParameter("scope", string.Join(" ", EtsyAccess.Permissions));
                var response = _client.Execute(request);
                if (response.IsSuccessful)
                {
                    // The body is read as form-encoded pairs, which give the temporary token, its
                    // secret and login_url.
                    var qscoll = HttpUtility.ParseQueryString(response.Content);
                    _oauthToken = qscoll["oauth_token"];
                    _oauthTokenSecret = qscoll["oauth_token_secret"];
                    // A new request token replaces any earlier access token, so step two must run
                    // the exchange again.
                    _hasAccessToken = false;
                    var url = qscoll["login_url"];
                    MessageBox.Show("Bitte im Browser verifizieren und den Code kopieren");
                    UnicornEnvironment.OpenUrl(url);
                    return true;
                }

                MessageBox.Show(response.Content);
                return false;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
                return false;
            }
        }

        private bool GetPermanentToken(string code)
        {
            try
            {
                // Signs the exchange with the temporary token and secret plus the verifier the
                // user typed.
                _client.Authenticator = OAuth1Authenticator.ForAccessToken(
                    "YOUR_ETSY_API_KEY",
                    "YOUR_ETSY_SHARED_SECRET",
                    _oauthToken,
                    _oauthTokenSecret,
                    code);
                var request = new RestRequest("oauth/access_token");
                var response = _client.Execute(request);
                if (response.IsSuccessful)
                {
                    var qscoll = HttpUtility.ParseQueryString(response.Content);
                    _oauthToken = qscoll["oauth_token"];
                    _oauthTokenSecret = qscoll["oauth_token_secret"];
                    _hasAccessToken = true;
                    return true;
                }

                MessageBox.Show(response.Content);
                return false;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
                return false;
            }
        }

        private bool TestAuth()
        {
            try
            {
                // Signs with whatever token pair is held; through button3 before step two, that is
                // the request token or nothing.
                _client.Authenticator = OAuth1Authenticator.ForProtectedResource(
                    "YOUR_ETSY_API_KEY",
                    "YOUR_ETSY_SHARED_SECRET",
                    _oauthToken,
                    _oauthTokenSecret);
                var request = new RestRequest("oauth/scopes");
                var response = _client.Execute(request);
                if (response.IsSuccessful)
                {
                    MessageBox.Show("hat geklappt");
                    return true;
                }

                MessageBox.Show("nat leider nicht geklappt");
                MessageBox.Show(response.Content);
                return false;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
                return false;
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Bitte bei Etsy einloggen, draderel freigeben");
            if (RequestToken())
            {
                // The verifier box and step two are enabled only after a request token has been
                // obtained.
                textBox1.Enabled = true;
                button2.Enabled = true;
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            var code = textBox1.Text;
            if (string.IsNullOrWhiteSpace(code))
            {
                return;
            }

            // Once an access token is held, a retry skips the exchange and only repeats the check,
            // though the box must still be non-empty.
            if (_hasAccessToken || GetPermanentToken(code))
            {
                if (TestAuth())
                {
                    MessageBox.Show("Das war's schon, danke");
                    // The tokens reach the EtsyAccess only after the check succeeds; both step
                    // buttons are then disabled.
                    _access.PermanentToken = _oauthToken;
                    _access.PermanentSecret = _oauthTokenSecret;
                    button1.Enabled = false;
                    button2.Enabled = false;
                }
                else
                {
                    MessageBox.Show("Wir haben einen Token bekommen, aber der ist (noch) nicht gültig. Bitte probieren sie es in wenigen Minuten noch einmal");
                }
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            TestAuth();
        }
    }
}
