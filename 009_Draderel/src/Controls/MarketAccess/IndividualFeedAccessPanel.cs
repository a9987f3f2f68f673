/*
 * Shows the feed URL that a shop's market connector produces, in a read-only text box styled like
 * a label. LoadSettings creates the connector and keeps it in _connector. SaveSettings reuses that
 * connector to rerun OnCreate and read the URL again, so it only refreshes the display after
 * LoadSettings has run. The caption appears only once GetFeedUrl returns a value that passes
 * HasContent.
 */
using System;
using System.Windows.Forms;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Marketplace;

namespace Draderel.Controls.MarketAccess
{
    public partial class IndividualFeedAccessPanel : MarketSpecificAccessPanel
    {
        private MarketplaceConnector _connector;
        public override Marketplaces Market { get; } = Marketplaces.Individual_Feed;

        public bool success;

        public IndividualFeedAccessPanel()
        {
            try
            {
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception e)
            {
                Log.Warning(e);
                ExceptionUtils.DoCatched(() => { MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize")); }, false, Log.LogLevel.Warning);
                Application.Exit();
            }

            // The borderless, read-only box with the panel's background looks like a label, but
            // its text can still be selected and copied; TabStop false keeps keyboard focus off
            // it.
            lblFeedUrl.ReadOnly = true;
            lblFeedUrl.BorderStyle = BorderStyle.None;
            lblFeedUrl.BackColor = BackColor;
            lblFeedUrl.TabStop = false;

            lblFeed.Visible = false;
        }

        private void InitializeLanguage()
        {
            grpCredentials.Text = LanguageModel.GetText("txtCredentials");
        }

        public override void LoadSettings(Shop shop)
        {
            // Create runs outside the try, so an exception from it reaches the caller; only
            // failures in OnCreate and GetFeedUrl are logged with the shop.
            _connector = MarketplaceConnectors.Create(shop.UnicornShop);
            try
            {
                if (_connector != null)
                {
                    _connector.OnCreate();
                    var feedUrl = _connector.GetFeedUrl();

                    if (feedUrl.HasContent())
                    {
                        lblFeedUrl.Visible = true;
                        lblFeedUrl.Text = feedUrl;
                        lblFeed.Visible = true;
                    }
                }
            }
            catch (Exception e)
            {
                Log.Warning(e, shop.UnicornShop);
            }
        }

        public override bool SaveSettings()
        {
            return SaveSettings(false);
        }

        public bool SaveSettings(bool showWaitScreen = false)
        {
            if (_connector != null)
            {
                _connector.OnCreate();
                var feedUrl = _connector.GetFeedUrl();

                if (feedUrl.HasContent())
                {
                    lblFeedUrl.Visible = true;
                    lblFeedUrl.Text = feedUrl;
                    lblFeed.Visible = true;
                }
            }

            // success is set and true is returned whether or not a connector exists or a URL was
            // found.
            success = true;
            return true;
        }
    }
}
