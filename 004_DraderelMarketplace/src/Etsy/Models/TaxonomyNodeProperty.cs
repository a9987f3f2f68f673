/*
 * Models an Etsy seller-taxonomy property with its scales and values, and fetches the property
 * list for one taxonomy node. The fetch runs through the connector's authenticated request and
 * fills a local variable from inside the callback. It returns null on any non-OK status after
 * logging a warning.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;

namespace Draderel.Marketplace.Etsy.Models
{
	/// <summary>
	/// A property a seller taxonomy node offers (attribute and/or variation), with its scales and values.
	/// </summary>
	public class TaxonomyNodeProperty
	{
		public long property_id { get; set; }
		public string name { get; set; }
		public string display_name { get; set; }
		/// <summary>
		/// The initializers leave the lists empty when the JSON omits these fields.
		/// </summary>
		public List<TaxonomyPropertyScale> scales { get; set; } = new List<TaxonomyPropertyScale>();
		public bool is_required { get; set; }
		public bool supports_attributes { get; set; }
		public bool supports_variations { get; set; }
		public bool is_multivalued { get; set; }
		public List<TaxonomyPropertyValue> possible_values { get; set; } = new List<TaxonomyPropertyValue>();
		public List<TaxonomyPropertyValue> selected_values { get; set; } = new List<TaxonomyPropertyValue>();

		/// <summary>
		/// Properties of a seller taxonomy node; null when the call fails.
		/// </summary>
		public static List<TaxonomyNodeProperty> GetTaxonomyNodeProperties(EtsyConnector connector, long taxonomyId, UShop shop)
		{
			List<TaxonomyNodeProperty> result = null;
			// The result is read right after RequestWithAuth returns, so this code needs the
			// callback to have run by then.
			connector.RequestWithAuth($"taxonomy/seller/{taxonomyId}/properties", Method.GET, null, response =>
			{
				if (response.StatusCode == HttpStatusCode.OK)
				{
					var json = JObject.Parse(response.Content);
					// Requires a "results" array in the body; without it, the ToString call throws
					// a NullReferenceException.
					result = JsonConvert.DeserializeObject<List<TaxonomyNodeProperty>>(json["results"].ToString());
				}
				else
				{
					// Logs the response body when there is one, otherwise the HTTP status
					// description.
					Log.Warning("GetTaxonomyNodeProperties failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription), shop);
				}
			});
			return result;
		}
	}

	public class TaxonomyPropertyScale
	{
		public long scale_id { get; set; }
		public string display_name { get; set; }
		public string description { get; set; }
	}

	public class TaxonomyPropertyValue
	{
		public long value_id { get; set; }
		public string name { get; set; }
		public long? scale_id { get; set; }
		public List<long> equal_to { get; set; }
	}
}
