/*
 * Data holder for Etsy coupon fields. The class and every property carry the same Obsolete
 * attribute, so any code that refers to them is flagged when built.
 */
using System;

namespace Draderel.Marketplace.Etsy.Models
{
    [Obsolete("Deprecated: The Etsy API no longer supports coupons.")]
    public class Coupon
    {
        [Obsolete("Deprecated: The Etsy API no longer supports coupons.")]
        public long   coupon_id { get; set; }
        [Obsolete("Deprecated: The Etsy API no longer supports coupons.")]
        public string coupon_code { get; set; }
        [Obsolete("Deprecated: The Etsy API no longer supports coupons.")]
        public bool   seller_active { get; set; }
        [Obsolete("Deprecated: The Etsy API no longer supports coupons.")]
        public int    pct_discount { get; set; }
        [Obsolete("Deprecated: The Etsy API no longer supports coupons.")]
        public bool   free_shipping { get; set; }
        [Obsolete("Deprecated: The Etsy API no longer supports coupons.")]
        public bool   domestic_only { get; set; }
        [Obsolete("Deprecated: The Etsy API no longer supports coupons.")]
        public string currency_code { get; set; }
        /// <summary>
        /// Discount and minimum-price amounts are kept as strings, unlike pct_discount, which is a
        /// whole-number int.
        /// </summary>
        [Obsolete("Deprecated: The Etsy API no longer supports coupons.")]
        public string fixed_discount { get; set; }
        [Obsolete("Deprecated: The Etsy API no longer supports coupons.")]
        public string minimum_purchase_price { get; set; }
        /// <summary>
        /// Stored as a plain int rather than a DateTime.
        /// </summary>
        [Obsolete("Deprecated: The Etsy API no longer supports coupons.")]
        public int    expiration_date { get; set; }
        [Obsolete("Deprecated: The Etsy API no longer supports coupons.")]
        public string coupon_type { get; set; }
    }
}
