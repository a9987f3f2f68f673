/*
 * Pairs a link's name with its URL and prints them as "Name (Url)".
 */
using System;

namespace Draderel.Utils
{
    public class HtmlLink
    {
        public String Url { get; set; }
        public String Name { get; set; }

        public override string ToString()
        {
            return string.Format("{0} ({1})", Name, Url);
        }
    }
}
