using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Drawing;
using Draderel.Common.Utils;
using Draderel.Utils;

namespace Draderel.Common.Exchange.Logistiker
{
    public abstract class LogistikerBase : ILogistiker
    {
        /// <summary>
        /// Takes only the leading run of letters, so "DHL Express" with spaces removed gives
        /// "DHLEXPRESS", and "GLS-Paket" gives "GLS".
        /// </summary>
        private static readonly Regex LogistikerRegex = new Regex("(?i)^[a-z]+", RegexOptions.Compiled);

        /// <summary>
        /// Überprüft, ob der übergebene String dem Logistiker entspricht.
        /// </summary>
        public bool IsLogistiker(string name)
        {
            // Any exception is written to the console and the method falls through to return
            // false.
            try
            {
                var Notation = String.Empty;
                if (String.IsNullOrWhiteSpace(name) == false)
                {
                    // Spaces are removed before matching, so the notation is the letter prefix of
                    // the name in capitals; a name starting with a digit gives an empty notation.
                    Notation = LogistikerRegex.Match(name.Replace(" ", String.Empty).Trim()).ToString().ToUpper();
                    if (NotationScope.Contains(Notation))
                        return true;
                }
                // An empty notation would be contained in every string, so it has to return false
                // here before the fallback checks.
                if (String.IsNullOrEmpty(Notation))
                    return false;
                if (String.IsNullOrWhiteSpace(TrackingUrl) == false)
                {
                    // Fallback: the letter prefix of the tracking URL is usually "HTTP", so this
                    // only matches notations that are part of that prefix.
                    if (LogistikerRegex.Match(TrackingUrl.Replace(" ", String.Empty).Trim()).ToString().ToUpper().Contains(Notation))
                        return true;
                }
                // This checks TrackingUrl but then compares against Name, so carriers with an
                // empty TrackingUrl never reach the Name comparison.
                if (String.IsNullOrWhiteSpace(Name) == false)
                {
                    if (LogistikerRegex.Match(Name.Replace(" ", String.Empty).Trim()).ToString().ToUpper().Contains(Notation))
                        return true;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("I thought I fexed it, but " + e + " Sad face.");
            }
            return false;
        }

        /// <summary>
        /// baue die Tracking URL mit Werten von der Sending auf falls vorhanden
        /// </summary>
        protected string UrlAufbereiten(Sending sending)
        {
            // Fills in the #IdentCode#, #PLZ#, #Tag#, #Monat# and #Jahr# placeholders; any
            // placeholder whose value is missing stays in the URL as it is.
            var url = TrackingUrl;
            if (String.IsNullOrEmpty(url))
            {
                return String.Empty;
            }
            if (sending is null)
            {
                return String.Empty;
            }
            if (sending.IdentCode.HasContent())
            {
                url = url.Replace("#IdentCode#", sending.IdentCode);
            }
            if (sending.Kunde?.Adresse != null && sending.Kunde.Adresse.PLZ.HasContent())
            {
                url = url.Replace("#PLZ#", sending.Kunde.Adresse.PLZ);
            }
            if (sending.SendDate.HasValue)
            {
                var d = sending.SendDate.Value;
                // Two-digit day and month, four-digit year, e.g. 5 March 2024 gives 05, 03 and
                // 2024.
                url = url.Replace("#Tag#", d.ToString("dd"));
                url = url.Replace("#Monat#", d.ToString("MM"));
                url = url.Replace("#Jahr#", d.ToString("yyyy"));
            }
            return url;
        }

        /// <summary>
        /// clever Check ob das Paket heute ausgeliefert wird
        /// </summary>
        /// <param name="sending">die Sending aus der DB</param>
        public virtual bool IsDeliveredToday(Sending sending)
        {
            // An empty URL, from a missing TrackingUrl or a null sending, is still passed to
            // HttpUtils.Get.
            var returnString = HttpUtils.Get(UrlAufbereiten(sending));
            // True only if the page contains an in-delivery keyword and none of the finished
            // keywords; subclasses that leave these lists null have to override this method.
            if (returnString.HasContent() && returnString.ContainsAny(InZustellung, StringComparison.OrdinalIgnoreCase) && returnString.ContainsNone(ZustellungFertig, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Der Name des Logistikers wie er der API übergeben wird. Meist identisch mit NotationScope.First()
        /// </summary>
        public abstract string Name
        {
            get;
        }
        /// <summary>
        /// Das Logo des Logistikers
        /// </summary>
        public abstract Bitmap Logo
        {
            get;
        }
        /// <summary>
        /// Die Tracking URL des Logistikers mit IdentCode, Tag, Monat, Jahr (siehe DeutschePost.cs),
        /// falls eine andere Logistiker-Präsenz zuständig ist, leerlassen.
        /// </summary>
        public abstract string TrackingUrl
        {
            get;
        }
        /// <summary>
        /// Der String der zwischen 00:00 und 23:59 einzuordnen ist, falls der Logistiker einen solchen zu bieten hat.
        /// Für Deutsche Post z.B. "10:00 bis 12:00 Uhr", für DPD z.B. "10:00 Uhr"
        /// </summary>
        public abstract string Between
        {
            get;
        }
        /// <summary>
        /// Die Menge an Schlüsselwörtern, die auf diesen Logistiker hinweisen.
        /// Der String wird von LogistikerRegex formatiert.
        /// Bzw. so formatiert: (?i)^[a-z]+
        /// </summary>
        protected abstract List<string> NotationScope
        {
            get;
        }
        /// <summary>
        /// Die Keywords die auf eine Zustellung heute hinweisen
        /// </summary>
        protected abstract List<string> InZustellung
        {
            get;
        }
        /// <summary>
        /// Die Keywords die auf eine abgeschlossene Zustellung hinweisen,
        /// sowie die Keywords die andeuten, dass das Paket nicht zugestellt wird zu dem Tag
        /// </summary>
        protected abstract List<string> ZustellungFertig
        {
            get;
        }
    }
}
