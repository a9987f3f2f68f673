/*
 * Holds a shop's translatable texts for one language, keyed by shop id. These cover the
 * announcement, each policy body, the sale messages, the title and the two vacation texts. They
 * mirror the same-named text properties on Shop.
 */
using Draderel.Marketplace.Etsy.Models.Common;

namespace Draderel.Marketplace.Etsy.Models
{
    public class ShopTranslation
    {
        public long shop_id { get; set; }
        public language language { get; set; }
        public string announcement { get; set; }
        public string policy_welcome { get; set; }
        public string policy_payment { get; set; }
        public string policy_shipping { get; set; }
        public string policy_refunds { get; set; }
        public string policy_additional { get; set; }
        public string policy_privacy { get; set; }
        public string policy_seller_info { get; set; }
        public string sale_message { get; set; }
        public string digital_sale_message { get; set; }
        public string title { get; set; } // (150 chars)
        public string vacation_autoreply { get; set; } // (9000 chars)
        public string vacation_message { get; set; } // (9000 chars)
    }
}
