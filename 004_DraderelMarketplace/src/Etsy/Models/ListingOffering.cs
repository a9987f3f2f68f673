/*
 * Models one offering of a listing product and fetches it by listing, product and offering id,
 * returning the error text in Item1 or the deserialized offering in Item2.
 */
using System;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;


namespace Draderel.Marketplace.Etsy.Models
{
    public class ListingOffering
    {
        public Int64 offering_id { get; set; }
        /// <summary>
        /// Typed as Object, so Json.NET fills it with whatever JSON token arrives, such as a
        /// JObject or JValue, and callers must inspect it before use.
        /// </summary>
        public Object price { get; set; }
        public int quantity { get; set; } // gt=0
        public bool is_enabled { get; set; }
        public bool is_deleted { get; set; }

        public static Tuple<string, ListingOffering> GetOffering(EtsyConnector connector, long listingId, long productId, long offeringId)
        {
            Tuple<string, ListingOffering> tuple = null;

            string requestString = $"listings/{listingId}/products/{productId}/offerings/{offeringId}";

            connector.RequestWithAuth(requestString, Method.GET, null, (response) =>
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    JObject data = JObject.Parse(response.Content);
                    // results is read as a single object here, not as the first element of an
                    // array.
                    ListingOffering listingOffering = JsonConvert.DeserializeObject<ListingOffering>(data["results"].ToString());
                    tuple = new Tuple<string, ListingOffering>(null, listingOffering);
                }
                else
                {
                    string error = "GetOffering failed: " + (!response.Content.HasContent() ? response.StatusDescription : response.Content);
                    tuple = new Tuple<string, ListingOffering>(error, null);
                }
            });

            return tuple;
        }
    }          
}
