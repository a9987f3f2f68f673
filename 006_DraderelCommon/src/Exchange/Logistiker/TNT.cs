/*
 * TNT carrier using the base logic for name matching and for the delivery-today check on its
 * tracking page.
 */
using System.Collections.Generic;
using System.Drawing;
using Draderel.Common.Properties;

namespace Draderel.Common.Exchange.Logistiker
{
    public sealed class TNT : LogistikerBase
    {
        public override string Name { get; } = "TNT";
        public override Bitmap Logo { get; } = Resources.tnt;
        public override string TrackingUrl { get; } = "http://www.tnt.de/servlet/Tracking?respCountry=de&respLang=de&navigation=1&page=1&sourceID=1&sourceCountry=ww&plazaKey=&refs=&requesttype=GEN&genericSiteIdent=&searchType=CON&cons=#IdentCode#";
        public override string Between { get; }
        protected override List<string> NotationScope { get; } = new List<string> { "TNT", "TNTEXPRESS", "TNTEXPRES" };
        /// <summary>
        /// The present tense "wird zugestellt" means the parcel is out today. The past tense "wurde
        /// zugestellt" is listed as finished, so a page containing both yields false.
        /// </summary>
        protected override List<string> InZustellung { get; } = new List<string> { "wird zugestellt" };
        protected override List<string> ZustellungFertig { get; } = new List<string> { "wurde zugestellt", "abholung", "angetroffen" };
    }
}
