/*
 * PARCEL.ONE carrier that only takes part in name matching. It never reports delivery today.
 */
using System.Collections.Generic;
using System.Drawing;
using Draderel.Common.Properties;

namespace Draderel.Common.Exchange.Logistiker
{
    public sealed class ParcelOne : LogistikerBase
    {
        /// <summary>
        /// The regex stops at the dot, so the input "parcel.one" yields "PARCEL". That is not in
        /// NotationScope, but Name reduces to "PARCEL" as well, so the input matches.
        /// </summary>
        public override string Name { get; } = "PARCEL.ONE";
        public override Bitmap Logo { get; } = Resources.parcelOne;
        public override string TrackingUrl { get; } = "https://parcel.one/tracking";
        public override string Between { get; }
        protected override List<string> NotationScope { get; } = new List<string> { "PARCELONE", "PARCEL.ONE" };
        protected override List<string> InZustellung { get; }
        protected override List<string> ZustellungFertig { get; }

        /// <summary>
        /// Always false, without any request.
        /// </summary>
        public override bool IsDeliveredToday(Sending sending)
        {
            return false;
        }
    }
}
