/*
 * DPD carrier whose IsDeliveredToday replaces the base keyword check with its own scan of the
 * tracking page. The page is fetched for the sending and lower-cased. If an
 * expected-delivery-today line appears, the time window after it is cut out and stored in Between.
 * Whether delivery happens today is then decided from "ausrollung" and a set of failure markers.
 * InZustellung and ZustellungFertig stay null because the override never reads them.
 */
using System.Collections.Generic;
using System.Drawing;
using Draderel.Common.Logging;
using Draderel.Common.Properties;
using Draderel.Common.Utils;
using Draderel.Utils;
using StringExtensions = System.StringExtensions;

namespace Draderel.Common.Exchange.Logistiker
{
    public sealed class DPD : LogistikerBase
    {
        public override string Name { get; } = "DPD";
        public override Bitmap Logo { get; } = Resources.dpd;
        public override string TrackingUrl { get; } = "http://extranet.dpd.de/cgi-bin/delistrack?typ=1&lang=de&pknr=#IdentCode#";
        /// <summary>
        /// Only written by IsDeliveredToday, and only when a time window was found. A later call
        /// without a window keeps the previous value, because the field is never reset.
        /// </summary>
        private string between;
        public override string Between => between;
        protected override List<string> NotationScope { get; } = new List<string> { "DPD", "DEUTSCHERPAKETDIENST", "DYNAMICPARCELDISTRIBUTION", "DPDCLOUDSERVICE", "DPDCLOUD" };
        protected override List<string> InZustellung { get; }
        protected override List<string> ZustellungFertig { get; }

        /// <summary>
        /// Returns false when the URL or the response is empty, as well as when none of the markers
        /// below match.
        /// </summary>
        public override bool IsDeliveredToday(Sending sending)
        {
            var returnString = HttpUtils.Get(UrlAufbereiten(sending));
            if (StringExtensions.HasContent(returnString, false))
            {
                var homepageSource = returnString;
                // All markers below are lower-case, so the page is lower-cased once to make the
                // ordinal Contains calls ignore case.
                homepageSource = homepageSource.ToLower();
                // The time window is extracted only when this marker is present. The decision
                // further down is made whether or not a window was found.
                if (homepageSource.Contains("erwartete zustellung: heute,"))
                {
                    // Stays empty if the Substring call below does not succeed. The later steps
                    // then work on an empty string, and Between is left untouched.
                    var timeString = string.Empty;
                    ExceptionUtils.DoCatched(() =>
                    {
                        // Takes 80 characters starting at the marker. The marker is 28 characters
                        // long, which leaves 52 characters of the following text. Substring throws
                        // when fewer than 80 characters remain in the page.
                        timeString = homepageSource.Substring(homepageSource.IndexOf("erwartete zustellung: heute,"), 80);
                    }, false, Log.LogLevel.Warning); ;

                    ExceptionUtils.DoCatched(() =>
                     {
                         // Removes the marker, leaving only the text that followed it.
                         timeString = timeString.Replace("erwartete zustellung: heute,", string.Empty);;
                     }, false, Log.LogLevel.Warning);
                    ExceptionUtils.DoCatched(() =>
                    {
                        // This replacement must come before the character filter below. Otherwise
                        // "10:00&nbsp;-&nbsp;12:00" would lose its spaces and end up as
                        // "10:00-12:00".
                        timeString = timeString.Replace("&nbsp;", " ");
                    }, false, Log.LogLevel.Warning); ;
                    ExceptionUtils.DoCatched(() =>
                    {
                        // Lower-case "uhr" because the page was lower-cased above.
                        timeString = timeString.Replace("uhr", string.Empty);

                    }, false, Log.LogLevel.Warning);
                    ExceptionUtils.DoCatched(() =>
                    {
                        timeString = timeString.Replace("</td>", string.Empty);

                    }, false, Log.LogLevel.Warning);
                    ExceptionUtils.DoCatched(() =>
                    {
                        timeString = timeString.Replace("</tr>", string.Empty);

                    }, false, Log.LogLevel.Warning);
                    ExceptionUtils.DoCatched(() =>
                    {
                        timeString = timeString.Replace("</table>", string.Empty);

                    }, false, Log.LogLevel.Warning);
                    ExceptionUtils.DoCatched(() =>
                    {
                        timeString = timeString.Replace("</div>", string.Empty);

                    }, false, Log.LogLevel.Warning);
                    ExceptionUtils.DoCatched(() =>
                    {
                        timeString = timeString.Replace("<br>", string.Empty);

                    }, false, Log.LogLevel.Warning);
                    ExceptionUtils.DoCatched(() =>
                    {
                        timeString = timeString.Replace("<div>", string.Empty);

                    }, false, Log.LogLevel.Warning);
                    ExceptionUtils.DoCatched(() =>
                    {
                        // Keeps only digits, colons, hyphens and spaces, so
                        // "10:00&nbsp;-&nbsp;12:00 uhr</td>" ends up as "10:00 - 12:00".
                        timeString = System.Text.RegularExpressions.Regex.Replace(timeString, @"[^0-9:\- ]", string.Empty);

                    }, false, Log.LogLevel.Warning);
                    // Removes the spaces left where tags and words were stripped.
                    ExceptionUtils.DoCatched(() =>
                    {
                        timeString = timeString.Trim(); ;

                    }, false, Log.LogLevel.Warning);
                    // Only a non-empty window is stored, so a page with the marker but no digits
                    // leaves Between unchanged.
                    if (TextUtils.HasContent(timeString, false))
                    {
                        // For example, "10:00 - 12:00" becomes "10:00 - 12:00 Uhr".
                        timeString += " Uhr";
                        between = timeString;
                    }

                }
                // "ausrollung" must appear, and none of the listed failure markers may appear. If
                // any failure marker is present, the method returns false.
                if (homepageSource.Contains("ausrollung") && !homepageSource.Contains("zustellbenachrichtigung") && !homepageSource.Contains("abstellung") && !homepageSource.Contains("abteilungsbelieferung") && !homepageSource.Contains("verweigert") && !homepageSource.Contains("ausrollretoure") && !homepageSource.Contains("2nd time") && !homepageSource.Contains("nicht erfolgreich") && !homepageSource.Contains("urlaub") && !homepageSource.Contains("zeitmangel"))
                {
                    // If the page mentions "zustellung" at all, the result is true only when both
                    // "erwartete zustellung" and "heute" appear somewhere. The two words need not
                    // be adjacent.
                    if (homepageSource.Contains("zustellung"))
                    {
                        if (homepageSource.Contains("erwartete zustellung") && homepageSource.Contains("heute"))
                            return true;
                        return false;
                    }
                    // "ausrollung" without any mention of "zustellung" counts as delivery today.
                    return true;
                }
            }
            return false;
        }
    }
}
