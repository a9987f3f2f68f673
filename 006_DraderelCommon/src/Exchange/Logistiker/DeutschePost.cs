/*
 * Deutsche Post carrier that uses the base matching and keyword check. Its tracking URL also needs
 * the posting date.
 */
using System.Collections.Generic;
using System.Drawing;
using Draderel.Common.Properties;

namespace Draderel.Common.Exchange.Logistiker
{
    public sealed class DeutschePost : LogistikerBase
    {
        public override string Name { get; } = "Deutsche Post";
        public override Bitmap Logo { get; } = Resources.deutschePost;
        /// <summary>
        /// #Tag#, #Monat# and #Jahr# are filled from SendDate as dd, MM and yyyy. Without a
        /// SendDate these placeholders stay in the URL.
        /// </summary>
        public override string TrackingUrl { get; } = "https://www.deutschepost.de/sendung/simpleQueryResult.html?form.sendungsnummer=#IdentCode#&form.einlieferungsdatum_tag=#Tag#&form.einlieferungsdatum_monat=#Monat#&form.einlieferungsdatum_jahr=#Jahr#";
        public override string Between { get; }
        protected override List<string> NotationScope { get; } = new List<string> { "POST", "POSTDE", "POSTDEUTSCHLAND", "DEUTSCHEPOST", "DP", "DPOST", "INTERNETMARKE" };
        /// <summary>
        /// The base check returns true only if this phrase appears and "zugestellt" does not.
        /// </summary>
        protected override List<string> InZustellung { get; } = new List<string> { "in der zustellung" };
        protected override List<string> ZustellungFertig { get; } = new List<string> { "zugestellt" };
    }
}
