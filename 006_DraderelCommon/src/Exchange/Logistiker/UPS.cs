/*
 * UPS carrier with its own delivery-today check. That check looks only for in-delivery phrases and
 * ignores the finished list.
 */
using System.Collections.Generic;
using System.Drawing;
using Draderel.Common.Properties;
using Draderel.Utils;
using StringExtensions = System.StringExtensions;

namespace Draderel.Common.Exchange.Logistiker
{
    public sealed class UPS : LogistikerBase
    {
        public override string Name { get; } = "UPS";
        public override Bitmap Logo { get; } = Resources.ups;
        public override string TrackingUrl { get; } = "http://wwwapps.ups.com/WebTracking/track?loc=de_DE&track.x=Track&trackNums=#IdentCode#";
        public override string Between { get; }
        protected override List<string> NotationScope { get; } = new List<string> { "UPS", "UNITEDPARCELSERVICE", "UNITEDPARCELSERVICEOFAMERICA" };
        protected override List<string> InZustellung { get; } = new List<string> { "out for delivery", "vehicle for delivery", "wird zugestellt" };
        /// <summary>
        /// Null, since the override below never reads it.
        /// </summary>
        protected override List<string> ZustellungFertig { get; }

        /// <summary>
        /// True as soon as the lower-cased page contains any one of three phrases. No finished or
        /// failed phrase can turn the result back to false.
        /// </summary>
        public override bool IsDeliveredToday(Sending sending)
        {
            var returnString = HttpUtils.Get(UrlAufbereiten(sending));
            if (StringExtensions.HasContent(returnString, false))
            {
                // Lower-cased so that the case-sensitive Contains calls below match regardless of
                // how the page spells the phrases.
                returnString = returnString.ToLower();
                if (returnString.Contains("out for delivery") || returnString.Contains("vehicle for delivery") || returnString.Contains("wird zugestellt"))
                    return true;
            }
            return false;
        }
    }
}
