/*
 * Declares three carriers on top of LogistikerBase. Each supplies only its name, logo, tracking
 * link pattern and the notations it is known by, and leaves the delivery-status word lists unset.
 */
using System.Collections.Generic;
using System.Drawing;
using Draderel.Common.Properties;

namespace Draderel.Common.Exchange.Logistiker
{
    /// <summary>
    /// Carriers recognised by name only: their tracking pages give no delivery keywords, so
    /// IsDeliveredToday is always false.
    /// </summary>
    public sealed class DHLExpress : LogistikerBase
    {
        public override string Name { get; } = "DHL Express";
        public override Bitmap Logo { get; } = Resources.dhl;
        /// <summary>
        /// The link keeps an #IdentCode# placeholder for the shipment code, the same name as the
        /// Sending property that holds it.
        /// </summary>
        public override string TrackingUrl { get; } = "https://www.dhl.com/de-de/home/tracking.html?tracking-id=#IdentCode#";
        /// <summary>
        /// Between, InZustellung and ZustellungFertig are get-only with no initialiser in all three
        /// classes, so they stay null.
        /// </summary>
        public override string Between { get; }
        /// <summary>
        /// Several notations map to one carrier: the GWS and worldwide services count as DHL
        /// Express too.
        /// </summary>
        protected override List<string> NotationScope { get; } = new List<string> { "DHLEXPRESS", "DHLEXPRESSGWS", "DHLEXPRESSWORLDWIDE" };
        protected override List<string> InZustellung { get; }
        protected override List<string> ZustellungFertig { get; }

        public override bool IsDeliveredToday(Sending sending) => false;
    }

    public sealed class Packeta : LogistikerBase
    {
        public override string Name { get; } = "Packeta";
        /// <summary>
        /// Packeta and CargoInternational share the generic parcel logo.
        /// </summary>
        public override Bitmap Logo { get; } = Resources.paket1;
        public override string TrackingUrl { get; } = "https://tracking.packeta.com/de/?id=#IdentCode#";
        public override string Between { get; }
        /// <summary>
        /// The ZASILKOVNA notations are listed so that texts using the carrier's other name are
        /// recognised as well.
        /// </summary>
        protected override List<string> NotationScope { get; } = new List<string> { "PACKETA", "ZASILKOVNA", "ZASILKOVNA.CZ" };
        protected override List<string> InZustellung { get; }
        protected override List<string> ZustellungFertig { get; }

        public override bool IsDeliveredToday(Sending sending) => false;
    }

    public sealed class CargoInternational : LogistikerBase
    {
        public override string Name { get; } = "Cargo International";
        public override Bitmap Logo { get; } = Resources.paket1;
        public override string TrackingUrl { get; } = string.Empty;
        public override string Between { get; }
        /// <summary>
        /// Both the full notation and the short one name this carrier.
        /// </summary>
        protected override List<string> NotationScope { get; } = new List<string> { "CARGOINTERNATIONAL", "CARGOINT" };
        protected override List<string> InZustellung { get; }
        protected override List<string> ZustellungFertig { get; }

        public override bool IsDeliveredToday(Sending sending) => false;
    }
}
