/*
 * Exposes a client key and a secret key, both kept through the true-flag setting overloads under
 * keys equal to the property names.
 */
namespace Draderel.Common.Settings.Access
{
    public class HitmeisterAccess : MarketAccess
    {
        public string ClientKey
        {
            get { return GetSetting("ClientKey", true); }
            set { SetSetting("ClientKey", value, true); }
        }

        public string SecretKey
        {
            get { return GetSetting("SecretKey", true); }
            set { SetSetting("SecretKey", value, true); }
        }
    }
}
