using System;
using Draderel.Utils;

namespace Draderel.Common.Exceptions
{
    public class Link
    {
        /// <param name="url">Url im Format: https://example.com</param>
        public Link(string url) : this(url, string.Empty) { }

        /// <param name="url">Url im Format: https://example.com</param>
        /// <param name="text">Zeigt den Text (z.B. Buttontext für den angegebenen Link)</param>
        public Link(string url, string text)
        {
            Url = url;
            Text = text;
        }

        /// <summary>
        /// The raw values are kept, and the public properties add defaults each time they are read.
        /// </summary>
        private string url { get; set; }
        private string text { get; set; }

        public string Url
        {
            get
            {
                var res = this.url;
                if (!res.StartsWith("http"))
                    res = "http://" + res;
                return res;
            }
            set => this.url = value;
        }

        /// <summary>
        /// Zeigt den Text (z.B. Buttontext für den angegebenen Link)
        /// </summary>
        public string Text
        {
            get
            {
                var res = this.text;
                if (!res.HasContent())
                    res = (this.url ?? string.Empty).Replace("http://", string.Empty).Replace("https://", string.Empty);
                return res;
            }
            set => this.text = value;
        }
    }
}
