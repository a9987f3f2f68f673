using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database.Unicorn;
using Draderel.Utils;

namespace Draderel.Common.Exchange.Logistiker
{
    /// <summary>
    /// Finds the carrier a free-text name (carrier code, shipping method name, tracking URL) stands
    /// for.
    /// </summary>
    public static class LogistikerUtils
    {
        public static List<ILogistiker> AlleLogistiker => new List<ILogistiker>
        {
            new DHL(), new DPD(), new Hermes(), new GLS(), new UPS(), new DeutschePost(), new FedEx(), new ILoxx(), new Liefery(),
            new ParcelOne(), new SchweizerPost(), new TNT(), new TransOFlex(), new ÖsterreichischePost()
        };

        /// <summary>
        /// The first carrier that recognises the name, or null for an empty or unknown name.
        /// </summary>
        public static ILogistiker GetLogistiker(UShop shop, string name)
        {
            return name.HasContent() ? AlleLogistiker.FirstOrDefault(l => l.IsLogistiker(name)) : null;
        }
    }
}
