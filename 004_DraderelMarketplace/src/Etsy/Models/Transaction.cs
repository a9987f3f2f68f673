/*
 * Models one Etsy receipt transaction and fetches all transactions of a receipt by offset paging.
 * Each page's callback appends its results, advances the offset and decides whether another
 * request follows. The method returns either the error text with a null list, or null with the
 * complete list.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;

namespace Draderel.Marketplace.Etsy.Models
{
	/// <summary>
	/// One bought listing of a receipt.
	/// </summary>
	public class Transaction
	{
		public long transaction_id { get; set; }
		public string title { get; set; }
		public string description { get; set; }
		public long seller_user_id { get; set; }
		public long buyer_user_id { get; set; }
		public double? creation_tsz { get; set; }
		public double? paid_tsz { get; set; }
		public double? shipped_tsz { get; set; }
		public double price { get; set; }
		public string currency_code { get; set; }
		public int quantity { get; set; }
		public List<string> tags { get; set; }
		public List<string> materials { get; set; }
		public long? image_listing_id { get; set; }
		public long receipt_id { get; set; }
		public double? shipping_cost { get; set; }
		public bool? is_digital { get; set; }
		public string file_data { get; set; }
		public long listing_id { get; set; }
		public bool? is_quick_sale { get; set; }
		public long? seller_feedback_id { get; set; }
		public long? buyer_feedback_id { get; set; }
		public string transaction_type { get; set; }
		public string url { get; set; }
		public List<Variations_Property> variations { get; set; }
		public ListingProduct product_data { get; set; }

		/// <summary>
		/// All transactions of a receipt, page by page; Item1 holds the error text, null on success.
		/// </summary>
		public static Tuple<string, List<Transaction>> FindAllShop_Receipt2Transactions(EtsyConnector connector, long receiptId, int limit = 25)
		{
			var all = new List<Transaction>();
			var offset = 0;
			string error = null;
			var more = true;
			// Stops on the first error, or when the callback clears more.
			while (more && error == null)
			{
				var parameters = new Dictionary<string, object> { ["limit"] = limit, ["offset"] = offset };
				connector.RequestWithAuth($"receipts/{receiptId}/transactions", Method.GET, parameters, response =>
				{
					if (response.StatusCode == HttpStatusCode.OK)
					{
						var json = JObject.Parse(response.Content);
						var block = JsonConvert.DeserializeObject<List<Transaction>>(json["results"].ToString());
						all.AddRange(block);
						offset += block.Count;
						// Example: count 60, limit 25; the offset goes 25, 50, 60, and after the
						// third page 60 < 60 is false, so three requests are made. A missing count
						// is read as 0, so only the first page is fetched; an empty page also ends
						// the loop.
						more = block.Count > 0 && offset < (json["count"]?.Value<int>() ?? 0);
					}
					else
					{
						error = "FindAllShop_Receipt2Transactions failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription);
					}
				});
			}
			// On an error, all pages gathered so far are discarded.
			return error != null ? new Tuple<string, List<Transaction>>(error, null) : new Tuple<string, List<Transaction>>(null, all);
		}
	}
}
