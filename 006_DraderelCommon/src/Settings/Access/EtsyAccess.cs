using System;

namespace Draderel.Common.Settings.Access
{
    /// <summary>
    /// Both values go through the encrypted path.
    /// </summary>
    public class EtsyAccess : MarketAccess
    {
      public String PermanentToken
      {
        get { return GetSetting("PermanentToken", true); }
        set { SetSetting("PermanentToken", value, true); }
      }

      public String PermanentSecret
      {
        get { return GetSetting("PermanentSecret", true); }
        set { SetSetting("PermanentSecret", value, true); }
      }

    }
}
