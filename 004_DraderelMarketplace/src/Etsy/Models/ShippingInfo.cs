/*
 * Wraps the listing shipping-entry endpoints of the Etsy API and is also the type their JSON
 * results deserialize into. Each static method builds a path and an optional parameter dictionary,
 * then passes both to EtsyConnector.RequestWithAuth with a callback. The method returns whatever
 * that callback assigned to its local result. On an OK status the callback parses the body and
 * deserializes the results array. On any other status it logs a warning with the body, or with the
 * status description when the body is empty, and the result stays null.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Logging;
using Draderel.Common.Interface;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System.Net;
using Draderel.Marketplace.Etsy.Models.Common;

namespace Draderel.Marketplace.Etsy.Models
{
    public class ShippingInfo
    {
        /**
         * Fetches all domestic and international shipping entries for a listing. 
         */
		public static IList<ShippingInfo> FindAllListingShippingProfileEntries(EtsyConnector connector, long listingId)
		{
			// Stays null unless the callback sees an OK status, so callers must treat null as
			// failure. An OK reply with an empty results array gives an empty list instead.
			IList<ShippingInfo> result = null;

			connector.RequestWithAuth($"listings/{listingId}/shipping/info", Method.GET, null, response =>
			{
				if (response.StatusCode == HttpStatusCode.OK)
				{
					JObject json = JObject.Parse(response.Content);
					// The whole results array is read here, unlike the single-entry methods below,
					// which take only element 0.
					result = JsonConvert.DeserializeObject<IList<ShippingInfo>>(json["results"].ToString());
				}
				else
				{
					Log.Warning("FindAllListingShippingProfileEntries failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription), Marketplaces.Etsy);
				}
			});

			return result;
		}

		/**
         * Adds a shipping profile entry to a listing. Once added, requests from that shipping entry's country to the listing's shipping origin country 
         * will be filled at the shipping rates in the request.
         */
		public static ShippingInfo CreateShippingInfo(EtsyConnector connector, long listingId,
			float primary_cost,
			float secondary_cost,
			long destination_country_id = -1,
			long region_id = -1)
		{
			ShippingInfo result = null;

			// The two costs are sent on every call, while the two ids are added only when the
			// caller passed something other than -1.
			var parameters = new Dictionary<string, object>
			{
				{"primary_cost", primary_cost},
				{"secondary_cost", secondary_cost},
			};

			// -1 is the "not given" marker, so a real id of -1 can never be sent. With both ids
			// left at -1, the request carries only the two costs.
			if (destination_country_id != -1) parameters["destination_country_id"] = destination_country_id;
			if (region_id != -1) parameters["region_id"] = region_id;

			connector.RequestWithAuth($"listings/{listingId}/shipping/info", Method.POST, parameters, response =>
			{
				if (response.StatusCode == HttpStatusCode.OK)
				{
					JObject json = JObject.Parse(response.Content);
					// Only the first element of results is read, so the created entry comes back
					// as a single object.
					result = JsonConvert.DeserializeObject<ShippingInfo>(json["results"][0].ToString());
				}
				else
				{
					Log.Warning("CreateShippingInfo failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription), Marketplaces.Etsy);
				}
			});

			return result;
		}

		/**
         * Fetches a shipping profile entry
         */
		public static ShippingInfo GetShippingInfo(EtsyConnector connector, long shippingInfoId)
		{
			ShippingInfo result = null;

			connector.RequestWithAuth($"/shipping/info/{shippingInfoId}", Method.GET, null, response =>
			{
				if (response.StatusCode == HttpStatusCode.OK)
				{
					JObject json = JObject.Parse(response.Content);
					result = JsonConvert.DeserializeObject<ShippingInfo>(json["results"][0].ToString());
				}
				else
				{
					Log.Warning("GetShippingInfo failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription), Marketplaces.Etsy);
				}
			});

			return result;
		}

		/**
         * Updates a shipping profile entry
         */
		public static ShippingInfo UpdateShippingInfo(EtsyConnector connector, long shippingInfoId,
			long destination_country_id = -1,
			float? primary_cost = null,
			float? secondary_cost = null,
			long region_id = -1,
			long listing_id = -1)
		{
			ShippingInfo result = null;

			// Every argument is optional: the nullable costs are sent only when non-null, and the
			// ids only when not -1. For example, passing just primary_cost 4.5 sends a single
			// primary_cost parameter.
			var parameters = new Dictionary<string, object>();
			if (primary_cost != null) parameters["primary_cost"] = primary_cost;
			if (secondary_cost != null) parameters["secondary_cost"] = secondary_cost;
			if (destination_country_id != -1) parameters["destination_country_id"] = destination_country_id;
			if (region_id != -1) parameters["region_id"] = region_id;
			if (listing_id != -1) parameters["listing_id"] = listing_id;

			// When nothing was set, the dictionary is empty and null goes to the connector
			// instead, so the PUT carries no parameters.
			connector.RequestWithAuth($"/shipping/info/{shippingInfoId}", Method.PUT, parameters.Count > 0 ? parameters : null, response =>
			{
				if (response.StatusCode == HttpStatusCode.OK)
				{
					JObject json = JObject.Parse(response.Content);
					result = JsonConvert.DeserializeObject<ShippingInfo>(json["results"][0].ToString());
				}
				else
				{
					Log.Warning("UpdateShippingInfo failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription), Marketplaces.Etsy);
				}
			});
			return result;
		}

		/**
         * Deletes a shipping profile entry
         */
		public static ShippingInfo DeleteShippingInfo(EtsyConnector connector, long shippingInfoId)
		{
			ShippingInfo result = null;

			connector.RequestWithAuth($"/shipping/info/{shippingInfoId}", Method.DELETE, null, response =>
			{
				if (response.StatusCode == HttpStatusCode.OK)
				{
					JObject json = JObject.Parse(response.Content);
					// The entry is read from the first element of results in the OK reply. A
					// non-OK status returns null, as in the other calls.
					result = JsonConvert.DeserializeObject<ShippingInfo>(json["results"][0].ToString());
				}
				else
				{
					Log.Warning("DeleteShippingInfo failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription), Marketplaces.Etsy);
				}
			});
			return result;
		}

		/// <summary>
		/// These property names equal the snake_case keys of the result objects, which is how
		/// JsonConvert matches them without attributes.
		/// </summary>
		public long shipping_info_id { get; set; }
        public long origin_country_id { get; set; }
        /// <summary>
        /// Nullable, so an entry whose JSON has no destination or region gets null here, rather
        /// than the -1 marker the request methods use.
        /// </summary>
        public long? destination_country_id { get; set; }
        public string currency_code { get; set; }
        public float primary_cost { get; set; }

        public float secondary_cost { get; set; }

        public long listing_id { get; set; }

        public long? region_id { get; set; }

        /// <summary>
        /// Related objects are held in plain public fields, not properties.
        /// </summary>
        public Country DestinationCountry;
        public Country OriginCountry;
        public Region Region;

        public string origin_country_name { get; set; }
        public string destination_country_name { get; set; }
	}
}
