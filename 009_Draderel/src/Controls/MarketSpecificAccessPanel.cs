/*
 * Base panel for market-specific access settings: each member throws NotImplementedException, so
 * any subclass in use must override Market, LoadSettings and SaveSettings.
 */
using System;

namespace Draderel.Controls
{
    public class MarketSpecificAccessPanel : System.Windows.Forms.UserControl, IMarketAccessPanel
    {
        public virtual Draderel.Common.Interface.Marketplaces Market
        {
            get
            {
                throw new System.NotImplementedException();
            }
        }

        public virtual void LoadSettings(Draderel.Data.Shop shop)
        {
            throw new System.NotImplementedException(); 
        }

        public virtual bool SaveSettings()
        {
            throw new System.NotImplementedException();
        }

    }
}
