/*
 * DHL carrier for LogistikerBase. It supplies the name, logo, tracking URL and keyword lists, and
 * uses the inherited IsLogistiker and IsDeliveredToday unchanged.
 */
using System.Collections.Generic;
using System.Drawing;
using Draderel.Common.Properties;

namespace Draderel.Common.Exchange.Logistiker
{
    public sealed class DHL : LogistikerBase
    {
        public override string Name { get; } = "DHL";
        public override Bitmap Logo { get; } = Resources.dhl;
        /// <summary>
        /// The base comes from the DhlTrackingUrl app setting, or the default when that is missing.
        /// The query path with #IdentCode# is always appended, so a configured base needs its
        /// trailing slash.
        /// </summary>
        public override string TrackingUrl { get; } = (System.Configuration.ConfigurationManager.AppSettings["DhlTrackingUrl"] ?? "https://nolp.dhl.de/nextt-online-public/") + "set_identcodes.do?idc=#IdentCode#&lang=de";
        /// <summary>
        /// Never assigned, so it stays null.
        /// </summary>
        public override string Between { get; }
        protected override List<string> NotationScope { get; } = new List<string> { "DHL", "DHLINTERNATIONAL", "DHLNATIONAL", "DHLGMBH", "DHLAG", "DHLINTRASHIP", "DHLEXPRESS", "DHLVERSENDEN", "DHLEXPRESSGWS" };
        protected override List<string> InZustellung { get; } = new List<string> { "zustellfahrzeug" };
        protected override List<string> ZustellungFertig { get; } = new List<string> { "zugestellt" };
    }
}
