/*
 * Edits Auvito marketplace credentials stored in a shop's settings. LoadSettings copies the shop's
 * AuvitoAccess object into the text boxes, and SaveSettings writes every box back into that
 * object. Only username and password can be edited; the three provider boxes are read-only. The
 * filled flag tracks whether both editable fields hold non-blank text.
 */
using System;
using System.Windows.Forms;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings.Access;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;

namespace Draderel.Controls.MarketAccess
{
    public partial class AuvitoAccessPanel : MarketSpecificAccessPanel
    {
        public override Marketplaces Market => Marketplaces.Auvito;
        AuvitoAccess _access;
        public bool filled = false;

        /// <summary>
        /// If initialization fails, the error is logged, a message is shown with any exception from
        /// showing it swallowed, and the application is asked to exit.
        /// </summary>
        public AuvitoAccessPanel()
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
        }

        private void InitializeLanguage()
        {
            lblUsername.Text = LanguageModel.GetText("txtUser") + ":";
            lblPassword.Text = LanguageModel.GetText("txtPass") + ":";
            lblProvider.Text = LanguageModel.GetText("txtName") + ":";
            lblProviderPassword.Text = LanguageModel.GetText("txtPass") + ":";
            grpMerchant.Text = LanguageModel.GetText("txtMerchant");
        }

        public override void LoadSettings(Shop shop)
        {
            // SaveSettings later writes into the object held in _access.
            _access = shop.Settings.Access.To<AuvitoAccess>();
            txbUsername.Text = _access.Username;
            txbPassword.Text = _access.Password;

            // Null provider values fall back to the designer's default texts, so a save after a
            // load stores these texts rather than null.
            txbProvider.Text = _access.Provider ?? "unicorn";
            txbProviderUserId.Text = _access.ProviderUserId;
            txbProviderPassword.Text = _access.ProviderPassword ?? "<PROVIDER_PASSWORD>";
        }

        /// <returns>true if any changes were saved</returns>
        public override bool SaveSettings()
        {
            // Returns false until LoadSettings has run; otherwise always true, even when nothing
            // changed.
            if (_access == null) return false;

            _access.Username = txbUsername.Text;
            _access.Password = txbPassword.Text;
            _access.Provider = txbProvider.Text;
            _access.ProviderUserId = txbProviderUserId.Text;
            _access.ProviderPassword = txbProviderPassword.Text;

            return true;
        }

        private void txb_TextChanged(object sender, EventArgs e)
        {
            // Whitespace-only input counts as empty, e.g. username "  " with password "x" gives
            // false.
            filled = txbUsername.Text.Trim().Length > 0 && txbPassword.Text.Trim().Length > 0;
        }
    }
}
