/*
 * Fetches the buyer and seller category trees and the seller tree version, and is also the node
 * type they deserialize into. Each call reads only results[0] of an OK reply; otherwise it logs a
 * warning and returns null. A node nests its subtree through children, itself a list of Taxonomy,
 * so one object can hold a whole tree. The children_ids and full_path_taxonomy_ids arrays carry
 * ids alongside that nesting.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Logging;
using Draderel.Common.Interface;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System.Net;
using Newtonsoft.Json.Serialization;

namespace Draderel.Marketplace.Etsy.Models
{
    public class Taxonomy
    {
		public static Taxonomy GetBuyerTaxonomy(EtsyConnector connector)
		{
			Taxonomy result = null;

			connector.RequestWithAuth("taxonomy/buyer/get", Method.GET, null, response =>
			{
				if (response.StatusCode == HttpStatusCode.OK)
				{
					JObject json = JObject.Parse(response.Content);
					// Only the first element of results becomes the returned node; any further
					// elements are ignored.
					result = JsonConvert.DeserializeObject<Taxonomy>(json["results"][0].ToString());
				}
				else
				{
					Log.Warning("GetBuyerTaxonomy failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription), Marketplaces.Etsy);
				}
			});

			return result;
		}

		public static Taxonomy GetSellerTaxonomy(EtsyConnector connector)
		{
			Taxonomy result = null;

			connector.RequestWithAuth("taxonomy/seller/get", Method.GET, null, response =>
			{
				if (response.StatusCode == HttpStatusCode.OK)
				{
					JObject json = JObject.Parse(response.Content);
					// Same handling as the buyer fetch, against the seller path.
					result = JsonConvert.DeserializeObject<Taxonomy>(json["results"][0].ToString());
				}
				else
				{
					Log.Warning("GetSellerTaxonomy failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription), Marketplaces.Etsy);
				}
			});
			return result;
		}

		public static Taxonomy GetSellerTaxonomyVersion(EtsyConnector connector)
		{
			Taxonomy result = null;

			connector.RequestWithAuth("taxonomy/seller/version", Method.GET, null, response =>
			{
				if (response.StatusCode == HttpStatusCode.OK)
				{
					JObject json = JObject.Parse(response.Content);
					// The version reply is deserialized into the same node type and checked the
					// same way as the tree fetches.
					result = JsonConvert.DeserializeObject<Taxonomy>(json["results"][0].ToString());
				}
				else
				{
					Log.Warning("GetSellerTaxonomyVersion failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription), Marketplaces.Etsy);
				}
			});
			return result;
		}

		public long id { get; set; }
        public int level { get; set; }
        public string name { get; set; }
        public string parent { get; set; }
        /// <summary>
        /// Null when the JSON gives no parent id.
        /// </summary>
        public long? parent_id { get; set; }
        public string path { get; set; }
        public long? category_id { get; set; }
        /// <summary>
        /// Recursive: each child is a Taxonomy with its own children, so walking the whole tree
        /// means descending through this list at every level.
        /// </summary>
        public IList<Taxonomy> children { get; set; }
        public long[] children_ids { get; set; }
        public int[] full_path_taxonomy_ids { get; set; }
        /// <summary>
        /// Filled only by the seller taxonomy version request.
        /// </summary>
        public long? version { get; set; }
	}
}
