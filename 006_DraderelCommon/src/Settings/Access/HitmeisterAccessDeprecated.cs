/*
 * Exposes an ident and an access key through the true-flag setting overloads. The access key is
 * stored under the key "key".
 */
namespace Draderel.Common.Settings.Access
{
    public class HitmeisterAccessDeprecated : MarketAccess
    {
        public string Ident
        {
            get { return GetSetting("ident", true); }
            set { SetSetting("ident", value , true); }
        }

        public string AccessKey
        {
            get { return GetSetting("key", true); }
            set { SetSetting("key" , value , true); }
        }
    }
}
