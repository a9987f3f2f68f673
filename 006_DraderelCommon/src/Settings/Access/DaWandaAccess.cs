/*
 * Exposes one API key, kept through the true-flag setting overloads.
 */
namespace Draderel.Common.Settings.Access
{
    public class DaWandaAccess : MarketAccess
    {
        public string ApiKey
        {
            get { return GetSetting("apiKey", true); }
            set { SetSetting("apiKey", value, true); }
        }
    }
}
