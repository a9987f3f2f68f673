/*
 * Liefery carrier that has no tracking page and never reports delivery today.
 */
using System.Collections.Generic;
using System.Drawing;
using Draderel.Common.Properties;

namespace Draderel.Common.Exchange.Logistiker
{
    public sealed class Liefery : LogistikerBase
    {
        public override string Name { get; } = "Liefery";
        public override Bitmap Logo { get; } = Resources.liefery;
        /// <summary>
        /// Empty, so UrlAufbereiten returns an empty string. IsLogistiker then compares only
        /// NotationScope and Name.
        /// </summary>
        public override string TrackingUrl { get; } = string.Empty;
        public override string Between { get; }
        protected override List<string> NotationScope { get; } = new List<string> { "LIEFERY", "LIEFERFACTORY", "LIEFERFACTORYGMBH" };
        protected override List<string> InZustellung { get; }
        protected override List<string> ZustellungFertig { get; }

        /// <summary>
        /// No page is fetched, so the result is false for every sending.
        /// </summary>
        public override bool IsDeliveredToday(Sending sending)
        {
            return false;
        }
    }
}
