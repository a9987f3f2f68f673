/*
 * Holds one section's title in one language, keyed by section id, with a field pointing back to
 * the section.
 */
using Draderel.Marketplace.Etsy.Models.Common;

namespace Draderel.Marketplace.Etsy.Models
{
    public class ShopSectionTranslation
    {
        public long shop_section_id { get; set; }
        public language language { get; set; }
        public string title { get; set; }

        public ShopSection ShopSection;
    }
}
