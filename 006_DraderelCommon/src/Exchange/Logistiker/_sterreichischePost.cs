/*
 * Austrian Post carrier using the base name matching and the base keyword check on its tracking
 * page.
 */
using System.Collections.Generic;
using System.Drawing;
using Draderel.Common.Properties;

namespace Draderel.Common.Exchange.Logistiker
{
    public sealed class ÖsterreichischePost : LogistikerBase
    {
        public override string Name { get; } = "Österreichische Post";
        public override Bitmap Logo { get; } = Resources.oesterreichischePost;
        public override string TrackingUrl { get; } = "http://www.post.at/tnt_result.php?pnum0=#IdentCode#&x=9&y=7";
        public override string Between { get; }
        /// <summary>
        /// Matching uses the leading letters a to z after spaces are removed. "Oesterreichische
        /// Post" therefore gives "OESTERREICHISCHEPOST", which is listed. Spelling variants with
        /// one or two r's are each listed.
        /// </summary>
        protected override List<string> NotationScope { get; } = new List<string> { "POSTAT", "POSTÖSTERREICH", "POSTÖSTEREICH", "POSTOESTERREICH", "POSTOESTEREICH", "ÖSTERREICHERPOST", "ÖSTERREICHISCHEPOST", "OESTERREICHERPOST", "OESTERREICHISCHEPOST", "ÖSTERREICHPOST", "OESTERREICHPOST", "ÖSTEREICHERPOST", "ÖSTEREICHISCHEPOST", "OESTEREICHERPOST", "OESTEREICHISCHEPOST", "ÖSTEREICHPOST", "OESTEREICHPOST", "ÖP", "ÖPOST", "OEPOST" };
        protected override List<string> InZustellung { get; } = new List<string> { "in zustellung" };
        /// <summary>
        /// Both spellings of "übergeben" are listed, so either form on the page counts as a
        /// completed delivery and makes the base check return false.
        /// </summary>
        protected override List<string> ZustellungFertig { get; } = new List<string> { "zugestellt", "uebergeben", "übergeben" };
    }
}
