/*
 * Fetches the list of suggested listing styles and holds each style's id and name. A non-OK reply
 * logs a warning and returns null.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Logging;
using Draderel.Common.Interface;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System.Net;

namespace Draderel.Marketplace.Etsy.Models
{
    public class Style
    {
		public static List<Style> FindSuggestedStyles(EtsyConnector connector)
		{
			List<Style> result = null;

			connector.RequestWithAuth("taxonomy/styles", Method.GET, null, response =>
			{
				if (response.StatusCode == HttpStatusCode.OK)
				{
					JObject json = JObject.Parse(response.Content);
					// The whole results array becomes the list, so an OK reply with no styles
					// gives an empty list rather than null.
					result = JsonConvert.DeserializeObject<List<Style>>(json["results"].ToString());
				}
				else
				{
					Log.Warning("FindSuggestedStyles failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription), Marketplaces.Etsy);
				}
			});

			return result;
		}

			public long style_id { get; set; }
		public string style { get; set; }
    }
}
