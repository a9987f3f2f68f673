/*
 * Fetches Etsy shops and is also the type their JSON deserializes into. Both fetches report
 * through a Tuple whose first item is an error message and whose second is the data. On success
 * the message is null, and on failure the data is null. GetShop reads one shop. FindAllUserShops
 * walks the pages of a user's shops, collecting each page in its own tuple before merging it into
 * a running list.
 */
using System;
using System.Collections.Generic;
using Draderel.Marketplace.Etsy.Models.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System.Net;

namespace Draderel.Marketplace.Etsy.Models
{
    public class Shop
    {
		/**
         * Fetches a shop for the given id
         */
		public static Tuple<string, Shop> GetShop(EtsyConnector connector, long shopId)
		{
			Tuple<string, Shop> result = null;

			connector.RequestWithAuth($"shops/{shopId}", Method.GET, null, response =>
			{
				JObject json;
				if (response.StatusCode == HttpStatusCode.OK)
				{
					json = JObject.Parse(response.Content);
					// Only results[0] is read, and the null first item tells the caller the fetch
					// worked.
					result = new Tuple<string, Shop>(null, JsonConvert.DeserializeObject<Shop>(json["results"][0].ToString()));
				}
				else
				{
					var error = "GetShop failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription);
					result = new Tuple<string, Shop>(error, null);
				}
			});

			return result;
		}

		/**
         * Fetches shops for the given user
         */
		public static Tuple<string, List<Shop>> FindAllUserShops(EtsyConnector connector, long userId = -1, int limit = 25, int offset = 0, int page = 1)
		{
			// Any userId of zero or below, including the default -1, is replaced by __SELF__, so
			// the path becomes users/__SELF__/shops.
			var user = userId > 0 ? userId.ToString() : "__SELF__";
			// Starts as a success tuple with an empty list, so a user with no shops gets a null
			// message and zero shops.
			var result = new Tuple<string, List<Shop>>(null, new List<Shop>());
			var parameters = new Dictionary<string, object>();

			var needsPaging = false;
			do
			{
				if (limit != 25) parameters["limit"] = limit;
				if (offset != 0) parameters["offset"] = offset;
				if (page != 1) parameters["page"] = page;

				// A fresh tuple for each page keeps that page's outcome separate. On failure the
				// callback replaces it with an error tuple.
				var block = new Tuple<string, List<Shop>>(null, new List<Shop>());
				connector.RequestWithAuth($"users/{user}/shops", Method.GET, parameters.Count > 0 ? parameters : null, response =>
				{
					JObject json;
					if (response.StatusCode == HttpStatusCode.OK)
					{
						json = JObject.Parse(response.Content);
						int count = int.Parse(json["count"].ToString());
						// The offset shifts the comparison. For example, count 30, offset 10 and
						// limit 25 give 20 > 25 on page 1, which is false, so only one request is
						// made.
						needsPaging = ((count - offset) > (limit * page));
						if (needsPaging) page++;

						block.Item2.AddRange(JsonConvert.DeserializeObject<List<Shop>>(json["results"].ToString()));
					}
					else
					{
						var error = "FindAllUserShops failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription);
						block = new Tuple<string, List<Shop>>(error, null);
					}
				});
				// An error on any page returns that page's error tuple at once, with a null list,
				// so shops gathered from earlier pages are not returned.
				if (block.Item1 != null) return block;
				result.Item2.AddRange(block.Item2);

			} while (needsPaging);

			return result;
		}

		public long shop_id { get; set; }
		public string shop_name { get; set; }

		/// <summary>
		/// The Obsolete attribute does not stop these properties from being filled during
		/// deserialization; it only marks their use in code.
		/// </summary>
		[Obsolete("Deprecated: use UserAddress.first_line instead.")]
		public string first_line { get; set; }

		[Obsolete("Deprecated: use UserAddress.second_line instead.")]
		public string second_line { get; set; }

		[Obsolete("Deprecated: use UserAddress.city instead.")]
		public string city { get; set; }

		[Obsolete("Deprecated: use UserAddress.state instead.")]
		public string state { get; set; }

		[Obsolete("Deprecated: use UserAddress.zip instead.")]
		public string zip { get; set; }

		[Obsolete("Deprecated: use UserAddress.country_id  instead.")]
		public long? country_id { get; set; }

		public long user_id { get; set; }
		/// <summary>
		/// Timestamps are held as double, which keeps every digit of epoch-second values.
		/// </summary>
		public double creation_tsz { get; set; }
		public string title { get; set; }
		public string announcement { get; set; }
		public string currency_code { get; set; }
		public bool is_vacation { get; set; }
		public string vacation_message { get; set; }
		public string sale_message { get; set; }
		public string digital_sale_message { get; set; }
		public double last_updated_tsz { get; set; }
		public int listing_active_count { get; set; }
		public int digital_listin_count { get; set; }
		public string login_name { get; set; }
		public float lat { get; set; }
		public float lon { get; set; }
		public bool accepts_custom_requests { get; set; }
		public string policy_welcome { get; set; }
		public string policy_payment { get; set; }
		public string policy_shipping { get; set; }
		public string policy_refunds { get; set; }
		public string policy_additional { get; set; }
		public string policy_seller_info { get; set; }
		/// <summary>
		/// Unlike the other two timestamps, this one is nullable, so a missing policy update time
		/// gives null instead of 0.
		/// </summary>
		public double? policy_updated_tsz { get; set; }
		public bool policy_has_private_receipt_info { get; set; }
		public string vacation_autoreply { get; set; }
		public string ga_code { get; set; }

		[Obsolete("Deprecated: use UserAddress.name instead.")]
		public string name { get; set; }

		public string url { get; set; }
		public string image_url_760x100 { get; set; }
		public int num_favorers { get; set; }
		public string[] languages { get; set; }

		public long? upcoming_local_event_id { get; set; }

		public string icon_ul_fullxfull { get; set; }
		public bool is_using_structured_policies { get; set; }
		public bool has_onboarded_structured_policies { get; set; }
		public bool has_unstructured_policies { get; set; }
		public string policy_privacy { get; set; }
		public bool use_new_inventory_endpoints { get; set; }
		public bool include_dispute_form_link { get; set; }

		/// <summary>
		/// Related objects are held in plain public fields alongside the JSON properties.
		/// </summary>
		public User User;
        public ShopAbout About;

		public IList<ShopSection> Sections;
        public IList<Listing> Listings;
        public IList<Receipt> Receipts;
        public IList<Transaction> Transactions;

        public IList<ShopTranslation> Translations;

        public StructuredPolicies StructuredPolicies;

        public SellerDetails SellerDetails;

        public IList<FrequentlyAskedQuestion> FAQ;
	}
}
