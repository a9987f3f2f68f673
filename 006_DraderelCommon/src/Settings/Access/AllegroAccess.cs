using System;
using System.Collections.Generic;
using System.Linq;

namespace Draderel.Common.Settings.Access
{
    /// <summary>
    /// Credentials for Allegro.
    /// </summary>
    public class AllegroAccess : MarketAccess
    {

    }
}
