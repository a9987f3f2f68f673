/*
 * Carries one shipping upgrade option of a shipping profile: its label value, two prices,
 * currency, and numeric type, order and language codes.
 */
namespace Draderel.Marketplace.Etsy.Models
{
    public class ShippingUpgrade
    {
			public long shipping_profile_id { get; set; }
			public int value_id { get; set; }
			public string value { get; set; }
			public float price { get; set; }
			public float secondary_price { get; set; }
			public string currency_code { get; set; }
			public int type { get; set; }
			public int order { get; set; }
			public int language { get; set; } 
    }
}
