/*
 * Lists, creates and fetches the sections of an Etsy shop, and is also the type their results
 * deserialize into. Listing returns an error-or-data Tuple, with the message as the first item and
 * the sections as the second. Creating and fetching return a single section, or null after logging
 * a warning. Each call hands the connector a callback that parses the results array of the reply.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Draderel.Common.Logging;
using Draderel.Common.Interface;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using Draderel.Marketplace.Etsy.Models.Common;

namespace Draderel.Marketplace.Etsy.Models
{
    public class ShopSection
    {
		public static Tuple<string, List<ShopSection>> FindAllShopSections(EtsyConnector connector, long shopId)
		{
			Tuple<string, List<ShopSection>> result = null;

			connector.RequestWithAuth($"shops/{shopId}/sections", Method.GET, null, response =>
			{
				JObject json;
				if (response.StatusCode == HttpStatusCode.OK)
				{
					json = JObject.Parse(response.Content);
					// The full results array becomes the list. On failure the list is null and the
					// message holds the body or the status description.
					result = new Tuple<string, List<ShopSection>>(null, JsonConvert.DeserializeObject<List<ShopSection>>(json["results"].ToString()));
				}
				else
				{
					var error = "FindAllShopSections failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription);
					result = new Tuple<string, List<ShopSection>>(error, null);
				}
			});
			return result;
		}

		/**
         * Creates a shop section for the given shopId. Allowed for authorized users only.
         */
		public static ShopSection CreateShopSection(EtsyConnector connector, long shopId, string title, long? userId = null)
		{
			ShopSection result = null;
			// Title is the only value placed in the POST parameters.
			var parameters = new Dictionary<string, object>
			{
				{ "title", title }
			};

			connector.RequestWithAuth($"shops/{shopId}/sections", Method.POST, parameters, response =>
			{
				// Success here means Created rather than OK, so a 200 reply takes the warning
				// branch and the method returns null.
				if (response.StatusCode == HttpStatusCode.Created)
				{
					JObject json = JObject.Parse(response.Content);
					// The new section is read from the first element of results.
					result = JsonConvert.DeserializeObject<ShopSection>(json["results"][0].ToString());
				}
				else
				{
					Log.Warning("CreateShopSection failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription), Marketplaces.Etsy);
				}
			});
			return result;
		}

		/**
         * Fetches a shop section for the given params. Auth is required only if you want a private section.
         */
		public static ShopSection GetShopSection(EtsyConnector connector, long shopId, long shopSectionId)
		{
			ShopSection result = null;

			// The path nests the section id under the shop id, so both must match for the fetch to
			// succeed.
			connector.RequestWithAuth($"shops/{shopId}/sections/{shopSectionId}", Method.GET, null, response =>
			{
				if (response.StatusCode == HttpStatusCode.OK)
				{
					JObject json = JObject.Parse(response.Content);
					result = JsonConvert.DeserializeObject<ShopSection>(json["results"][0].ToString());
				}
				else
				{
					Log.Warning("GetShopSection failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription), Marketplaces.Etsy);
				}
			});
			return result;
		}

		public long shop_section_id { get; set; }
		public string title { get; set; }
		public int rank { get; set; }
		public long user_id { get; set; }
		public int active_listing_count { get; set; }

		/// <summary>
		/// Shop, Listings and Translations are plain public fields for related objects, sitting
		/// beside the JSON properties.
		/// </summary>
		public Shop Shop;

		public IList<Listing> Listings;

		public IList<ShopSectionTranslation> Translations;
    }
}
