/*
 * trans-o-flex carrier that only takes part in name matching and never reports delivery today.
 */
using System.Collections.Generic;
using System.Drawing;
using Draderel.Common.Properties;

namespace Draderel.Common.Exchange.Logistiker
{
    public class TransOFlex : LogistikerBase
    {
        public override string Name { get; } = "trans-o-flex";
        public override Bitmap Logo { get; } = Resources.transOFlex;
        public override string TrackingUrl { get; } = string.Empty;
        public override string Between { get; }
        /// <summary>
        /// The regex stops at the first hyphen, so "trans-o-flex" yields "TRANS", which is listed
        /// here. Entries containing hyphens can never equal a match.
        /// </summary>
        protected override List<string> NotationScope { get; } = new List<string> { "TOF", "TRANS-O-FLEX", "TRANSOFLEX", "TRANSO", "TRANS", "TOFLEX", "FLEX", "TRANSOF", "T-O-F" };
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
