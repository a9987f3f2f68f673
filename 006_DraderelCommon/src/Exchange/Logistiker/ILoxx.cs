/*
 * Iloxx carrier relying on the base matching and the base delivery-today keyword check.
 */
using System.Collections.Generic;
using System.Drawing;
using Draderel.Common.Properties;

namespace Draderel.Common.Exchange.Logistiker
{
    public sealed class ILoxx : LogistikerBase
    {
        public override string Name { get; } = "Iloxx";
        public override Bitmap Logo { get; } = Resources.iloxx;
        public override string TrackingUrl { get; } = "http://www.iloxx.de/net/einzelversand/tracking.aspx?ix=#IdentCode#";
        public override string Between { get; }
        /// <summary>
        /// "iloxx Versand" has its space removed and is upper-cased to "ILOXXVERSAND", which is not
        /// listed here. It is still matched through the comparison with Name.
        /// </summary>
        protected override List<string> NotationScope { get; } = new List<string> { "ILOXX", "ILOX", "DPDILOXX", "DPDILOX", "DPDMYBUSINESS", "MYBUSINESS" };
        protected override List<string> InZustellung { get; } = new List<string> { "in zustellung" };
        protected override List<string> ZustellungFertig { get; } = new List<string> { "zugestellt" };
    }
}
