/*
 * Hermes carrier using the base logic. Its keyword lists decide whether the tracking page means
 * delivery today.
 */
using System.Collections.Generic;
using System.Drawing;
using Draderel.Common.Properties;

namespace Draderel.Common.Exchange.Logistiker
{
    public sealed class Hermes : LogistikerBase
    {
        public override string Name { get; } = "Hermes";
        public override Bitmap Logo { get; } = Resources.hermes;
        public override string TrackingUrl { get; } = "http://tracking.hlg.de/Tracking.jsp?TrackID=#IdentCode#";
        public override string Between { get; }
        protected override List<string> NotationScope { get; } = new List<string> { "HERMES", "HERMESEUROPE", "HERMESEUROPA", "HERMESVERSAND", "HERMESLOGISTIKGRUPPE", "HERMESB2C", "HERMESHSI" };
        /// <summary>
        /// Both words match broadly: "zustellung" also occurs inside "zustellversuch", which is why
        /// that word is listed as finished.
        /// </summary>
        protected override List<string> InZustellung { get; } = new List<string> { "zustellung", "tour" };
        /// <summary>
        /// Any of these words on the page makes the base check return false, even when an
        /// in-delivery word appears.
        /// </summary>
        protected override List<string> ZustellungFertig { get; } = new List<string> { "zugestellt", "angetroffen", "verweigert", "zur abholung", "aufbewahrt", "zurückgeführt", "zustellversuch" };
    }
}
