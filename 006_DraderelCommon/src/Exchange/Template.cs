using System;
using System.Text.RegularExpressions;
using Draderel.Utils;

namespace Draderel.Common.Exchange
{
    /// <summary>
    /// A description template of a shop: its name, the template text (Code) and whether it is the
    /// one in use. Placeholders in the text are written #Name#: an article property (#Name#,
    /// #Beschreibung#, #ArtikelNummer#, ...) or #Bild1#, #Bild2#, ... for the picture URLs.
    /// </summary>
    [Serializable]
    public class Template
    {
        private static readonly Regex Placeholder = new Regex("#(\\w+)#", RegexOptions.Compiled);

        public string Name { get; set; }
        public string Code { get; set; }
        public bool Active { get; set; }

        /// <summary>
        /// Whether the marketplace takes HTML; without it the result is plain text.
        /// </summary>
        public bool Allowed { get; set; } = true;

        /// <summary>
        /// The template text with every known placeholder replaced by the article's value;
        /// unknown placeholders stay as they are.
        /// </summary>
        public string GetDescription(Artikel artikel)
        {
            var text = Placeholder.Replace(Code ?? string.Empty, match =>
            {
                var name = match.Groups[1].Value;
                if (name.StartsWith("Bild") && int.TryParse(name.Substring(4), out var index))
                    return index >= 1 && index <= artikel.ArtikelBilder.Count ? artikel.ArtikelBilder[index - 1].Url : string.Empty;
                var property = typeof(Artikel).GetProperty(name);
                return property == null || property.GetIndexParameters().Length > 0 ? match.Value : TextUtils.ToString(property.GetValue(artikel, null));
            });
            return Allowed ? text : HtmlUtils.StripHtml(text);
        }

        public override string ToString() => Name;
    }
}
