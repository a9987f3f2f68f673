/*
 * Reads a user's shipping templates from the Etsy API, either one template by id or every template
 * of a user across as many pages as the reported count needs. Both methods use the connector
 * callback pattern and parse the results array of an OK reply. A failed single fetch logs and
 * returns null. The paged fetch stops on failure and returns what it has collected so far.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Interface;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using Draderel.Marketplace.Etsy.Models.Common;

namespace Draderel.Marketplace.Etsy.Models
{
    public class ShippingTemplate
    {
		public static ShippingTemplate GetShippingTemplate(EtsyConnector connector, long shippingTemplateId)
		{
			ShippingTemplate result = null;

			connector.RequestWithAuth($"shipping/templates/{shippingTemplateId}", Method.GET, null, response =>
			{
				if (response.StatusCode == HttpStatusCode.OK)
				{
					JObject json = JObject.Parse(response.Content);
					result = JsonConvert.DeserializeObject<ShippingTemplate>(json["results"][0].ToString());
				}
				else
				{
					Log.Warning("GetShippingTemplate failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription), Marketplaces.Etsy);
				}
			});

			return result;
		}


		/// <summary>
		/// The shop argument is used only as the log target for failures. Paging arguments equal to
		/// their defaults are left out of the request, and the same dictionary is reused on every
		/// pass.
		/// </summary>
		public static List<ShippingTemplate> FindAllUserShippingProfiles(EtsyConnector connector, long userId, UShop shop, int limit = 25, int offset = 0, int page = 1)
		{
			var result = new List<ShippingTemplate>();
			var parameters = new Dictionary<string, object>();

			var needsPaging = false;
			do
			{
				if (limit != 25) parameters["limit"] = limit;
				if (offset != 0) parameters["offset"] = offset;
				if (page != 1) parameters["page"] = page;

				connector.RequestWithAuth($"users/{userId}/shipping/templates", Method.GET, parameters.Count > 0 ? parameters : null, response =>
				{
					if (response.StatusCode == HttpStatusCode.OK)
					{
						JObject json = JObject.Parse(response.Content);
						int count = int.Parse(json["count"].ToString());
						// The loop continues while rows remain beyond the pages fetched so far.
						// For example, count 60, offset 0 and limit 25 give 60 > 25 on page 1 and
						// 60 > 50 on page 2, then 60 > 75 fails, so three requests are made.
						needsPaging = ((count - offset) > (limit * page));
						if (needsPaging) page++;

						result.AddRange(JsonConvert.DeserializeObject<List<ShippingTemplate>>(json["results"].ToString()));
					}
					else
					{
						// Clearing the flag on failure ends the do-while, so an error reply does
						// not repeat the request.
						needsPaging = false;
						Log.Warning(
                            "FindAllUserShippingProfiles failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription), shop);
					}
				});

			} while (needsPaging);

			return result;
		}

		public long shipping_template_id { get; set; }
		public string title { get; set; }
		public long user_id { get; set; }
		public int? min_processing_days { get; set; }
		public int? max_processing_days { get; set; }
		public string processing_days_display_label { get; set; }
		public long origin_country_id { get; set; }

		public List<ShippingTemplateEntry> Entries;
		public List<ShippingUpgrade> Upgrades;
	}
}
