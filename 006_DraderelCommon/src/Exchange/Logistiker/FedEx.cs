/*
 * FedEx carrier built entirely on the base logic for name matching and the delivery-today check.
 */
using System.Collections.Generic;
using System.Drawing;
using Draderel.Common.Properties;

namespace Draderel.Common.Exchange.Logistiker
{
    public sealed class FedEx : LogistikerBase
    {
        public override string Name { get; } = "FedEx";
        public override Bitmap Logo { get; } = Resources.fedEx;
        public override string TrackingUrl { get; } = "https://www.fedex.com/fedextrack/?tracknumbers=#IdentCode#&locale=de_DE&cntry_code=de";
        public override string Between { get; }
        /// <summary>
        /// "Federal Express" loses its space and is upper-cased to "FEDERALEXPRESS", which matches
        /// an entry here.
        /// </summary>
        protected override List<string> NotationScope { get; } = new List<string> { "FEDEX", "FEDERALEXPRESS", "FEDEXCORPORATION", "FED", "FDX" };
        /// <summary>
        /// A page containing "zugestellt" is rejected by the base check even when "zustellung"
        /// appears.
        /// </summary>
        protected override List<string> InZustellung { get; } = new List<string> { "zustellung" };
        protected override List<string> ZustellungFertig { get; } = new List<string> { "zugestellt" };
    }
}
