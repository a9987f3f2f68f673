/*
 * GLS carrier using the base matching and the base keyword check for delivery today.
 */
using System.Collections.Generic;
using System.Drawing;
using Draderel.Common.Properties;

namespace Draderel.Common.Exchange.Logistiker
{
    public sealed class GLS : LogistikerBase
    {
        public override string Name { get; } = "GLS";
        public override Bitmap Logo { get; } = Resources.gls;
        public override string TrackingUrl { get; } = "https://gls-group.eu/DE/de/paketverfolgung?match=#IdentCode#&txtAction=71000";
        public override string Between { get; }
        protected override List<string> NotationScope { get; } = new List<string> { "GLS", "GENERALLOGISTICSSYSTEMS", "GENERALLOGISTICSYSTEM" };
        protected override List<string> InZustellung { get; } = new List<string> { "in zustellung auf" };
        /// <summary>
        /// "nicht in zustellung" also contains the in-delivery phrase "in zustellung". Listing it
        /// here makes such a page yield false instead of true. The other entries mark finished or
        /// failed deliveries.
        /// </summary>
        protected override List<string> ZustellungFertig { get; } = new List<string> { "nicht in zustellung", "zugestellt", "verweigert", "aufbewahrung", "urlaub", "benachrichtigungskarte", "fehlleitung", "zeitmangel", "retourniert" };
    }
}
