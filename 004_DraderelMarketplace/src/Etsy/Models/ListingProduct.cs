/*
 * Models one product of a listing, with its property values, SKU and offerings, and fetches it by
 * listing and product id. GetProduct returns the error text in Item1 or the product in Item2. The
 * ToJson extension turns a product sequence into the JSON string that UpdateInventory takes as its
 * products argument.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net;
using RestSharp;

/// <summary>
/// For defining product properties see http://developer.etsy.com/#defining_product_properties
/// </summary>
namespace Draderel.Marketplace.Etsy.Models
{
    public class ListingProduct
    {
        public Int64 product_id { get; set; }
        public PropertyValue[] property_values { get; set; }
        public string sku { get; set; }
        public ListingOffering[] offerings { get; set; }
        public bool is_deleted { get; set; }

        public static Tuple<string, ListingProduct> GetProduct(EtsyConnector connector, long listingId, long productId)
        {
            Tuple<string, ListingProduct> tuple = null;
            
            string requestString = $"listings/{listingId}/products/{productId}";

            // Never filled, so an empty dictionary rather than null is handed to the connector.
            Dictionary<string, object> optionalDict = new Dictionary<string, object>();

            connector.RequestWithAuth(requestString, Method.GET, optionalDict, (response) =>
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    JObject data = JObject.Parse(response.Content);
                    ListingProduct existing = JsonConvert.DeserializeObject<ListingProduct>(data["results"].ToString());
                    tuple = new Tuple<string, ListingProduct>(null, existing);
                }
                else
                {
                    string error = "GetProduct failed: " + (!response.Content.HasContent() ? response.StatusDescription : response.Content);
                    tuple = new Tuple<string, ListingProduct>(error, null);
                }
            });

            return tuple;
        }
    }

    public static class ListingProductExtensions
    {
        /// <summary>
        /// Uses Json.NET default settings, so the keys are the snake_case property names as written
        /// and null properties are written out as null.
        /// </summary>
        public static string ToJson(this IEnumerable<ListingProduct> lp)
        {
            return JsonConvert.SerializeObject(lp);
        }
    }
}
