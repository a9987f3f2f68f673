/*
 * Holds one destination row of a shipping template: its primary and secondary costs, currency, and
 * origin, destination and region ids. Plain public fields for the related country, region and
 * template objects sit beside these properties.
 */
using Draderel.Marketplace.Etsy.Models.Common;

namespace Draderel.Marketplace.Etsy.Models
{
    public class ShippingTemplateEntry
    {
        public long shipping_template_entry_id { get; set; }
        public long shipping_template_id { get; set; }
        public string currency_code { get; set; }
        public long origin_country_id { get; set; }
        public long destination_country_id { get; set; }
        public long destination_region_id { get; set; }
        public float primary_cost { get; set; }
        public float secondary_cost { get; set; }

        public Country OriginCountry;
        public Country DestinationCountry;
        public Region DestinationRegion;
        public ShippingTemplate Template;
    }
}
