/*
 * Holds a shop's structured policy record. The payments, refunds, shipping, privacy and
 * char_limits members are dynamic, so Newtonsoft fills each with whatever JSON shape arrives as a
 * JToken. Dates come both as int values and as formatted strings.
 */
using Draderel.Marketplace.Etsy.Models.Common;

namespace Draderel.Marketplace.Etsy.Models
{
    public class StructuredPolicies
    {

		public long structured_policies_id { get; set; }
		public dynamic payments { get; set; }
		public dynamic refunds { get; set; }
		public dynamic shipping { get; set; }
		public int create_date { get; set; }
		public int update_date { get; set; }
		public string create_date_formatted { get; set; }
		public string update_date_formatted { get; set; }
		public bool has_unstructured_policies { get; set; }
		public string additional_terms_and_conditions { get; set; }
		public bool shop_in_germany { get; set; }
		public dynamic char_limits { get; set; }
		public bool include_dispute_form_link { get; set; }
		public dynamic privacy { get; set; }
	}
}
