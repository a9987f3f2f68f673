/*
 * Swiss Post carrier using the base name matching and the base keyword check on its tracking page.
 */
using System.Collections.Generic;
using System.Drawing;
using Draderel.Common.Properties;

namespace Draderel.Common.Exchange.Logistiker
{
    public sealed class SchweizerPost : LogistikerBase
    {
        public override string Name { get; } = "Schweizer Post";
        public override Bitmap Logo { get; } = Resources.schweizerPost;
        /// <summary>
        /// Only #IdentCode# is replaced here. The semicolon after it is sent as part of the query.
        /// </summary>
        public override string TrackingUrl { get; } = "http://www.post.ch/swisspost-tracking?formattedParcelCodes=#IdentCode#;&p_language=de";
        public override string Between { get; }
        /// <summary>
        /// "Schweizer Post" reduces to "SCHWEIZERPOST". Short entries such as "SP" match only
        /// inputs whose leading letters are exactly those.
        /// </summary>
        protected override List<string> NotationScope { get; } = new List<string> { "POSTCH", "POSTSCHWEIZ", "POSTSWISS", "SCHWEIZERPOST", "SCHWEIZERISCHEPOST", "SCHWEIZPOST", "SWISSPOST", "SP", "SPOST" };
        protected override List<string> InZustellung { get; } = new List<string> { "zustellstelle", "die zustellung", "feldpost" };
        /// <summary>
        /// Any of these words on the page makes the base check return false, even when "die
        /// zustellung" appears.
        /// </summary>
        protected override List<string> ZustellungFertig { get; } = new List<string> { "zugestellt", "zustellversuch", "nicht erfolgreich", "abhol", "verweigert", "postfach", "postlagernd" };
    }
}
