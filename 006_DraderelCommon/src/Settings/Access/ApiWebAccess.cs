/*
 * Exposes a web API key, kept through the true-flag setting overloads, and an API URL kept as a
 * plain setting.
 */
namespace Draderel.Common.Settings.Access
{
    public class ApiWebAccess : MarketAccess
    {
        public string ApiKey
        {
            get { return GetSetting("apiKey", true); }
            set { SetSetting("apiKey", value, true); }
        }

        public string ApiUrl
        {
          get { return GetSetting( "apiUrl"); }
          set { SetSetting( "apiUrl", value); }
        }
    }
}
