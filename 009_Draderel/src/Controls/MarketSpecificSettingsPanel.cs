/*
 * Base panel for market-specific shop settings whose members all throw NotImplementedException, so
 * subclasses have to override Market, LoadSettings and SaveSettings.
 */
using System; 
using System.Windows.Forms;
using Draderel.Common.Interface;
using Draderel.Common.Settings;

namespace Draderel.Controls
{
    public class MarketSpecificSettingsPanel : UserControl, IMarketSpecificSettingsPanel
    {
        public virtual Marketplaces Market
        {
            get { throw new NotImplementedException(); }
        }

        public virtual void LoadSettings(ShopSettings settings)
        {
            throw new NotImplementedException();
        }

        public virtual void SaveSettings()
        {
            throw new NotImplementedException();
        }
    }
}
