/*
 * Models a listing's inventory, which is its products plus the property id lists for price,
 * quantity and SKU, and reads or replaces it through the listing inventory endpoint. Both methods
 * hand their parameters to EtsyConnector.RequestWithAuth. On a 200 they deserialize the single
 * results object and return it in Item2 with a null Item1. Any other status returns the prefixed
 * error text in Item1.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;

namespace Draderel.Marketplace.Etsy.Models
{
    public class ListingInventory
    {
        public List<ListingProduct> products { get; set; }
        /// <summary>
        /// These three arrays come back from GetInventory and are what UpdateInventory sends as
        /// comma-joined lists.
        /// </summary>
        public Int64[] price_on_property { get; set; }
        public Int64[] quantity_on_property { get; set; }
        public Int64[] sku_on_property { get; set; }

        /// <summary>
        /// write_missing_inventory is sent only when it is non-null. Unlike most calls here, the
        /// dictionary is passed even when it is empty.
        /// </summary>
        public static Tuple<string, ListingInventory> GetInventory(EtsyConnector connector, Int64 listingId, bool? write_missing_inventory)
        {
            Tuple<string, ListingInventory> tuple = null;

            string requestString = string.Format("listings/{0}/inventory", listingId);

            Dictionary<string, object> optionalDict = new Dictionary<string, object>();

            if (write_missing_inventory != null)
                optionalDict["write_missing_inventory"] = write_missing_inventory.Value;

            connector.RequestWithAuth(requestString, Method.GET, optionalDict, (response) =>
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    JObject data = JObject.Parse(response.Content);
                    ListingInventory listingInventory = JsonConvert.DeserializeObject<ListingInventory>(data["results"].ToString());

                    tuple = new Tuple<string, ListingInventory>(null, listingInventory);
                }
                else
                {
                    string error = "GetInventory failed: " + (!response.Content.HasContent() ? response.StatusDescription : response.Content);
                    tuple = new Tuple<string, ListingInventory>(error, null);
                }
            });

            return tuple;
        }
        /// <summary>
        /// products must already be a JSON string, such as the ToJson output of a ListingProduct
        /// sequence; it goes out unchanged as the products field of the PUT.
        /// </summary>
        public static Tuple<string, ListingInventory> UpdateInventory(EtsyConnector connector, long listingId, string products,
            IList<long> price_on_property = null, IList<long> quantity_on_property = null, IList<long> sku_on_property = null)
        {
            Tuple<string, ListingInventory> tuple = null;

            string requestString = string.Format("listings/{0}/inventory", listingId);
            Dictionary<string, object> optionalDict = new Dictionary<string, object> {
                { "products", products },
            };

            // A null list leaves the key out, while an empty list sends an empty string; the list
            // [1, 2] becomes "1,2".
            if (price_on_property != null)
                optionalDict["price_on_property"] = string.Join(",", price_on_property);

            if (quantity_on_property != null)
                optionalDict["quantity_on_property"] = string.Join(",", quantity_on_property);

            if (sku_on_property != null)
                optionalDict["sku_on_property"] = string.Join(",", sku_on_property);

            connector.RequestWithAuth(requestString, Method.PUT, optionalDict, (response) =>
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // results here is one inventory object, not an array, so it deserializes
                    // straight into ListingInventory.
                    JObject data = JObject.Parse(response.Content);
                    ListingInventory listingInventory = JsonConvert.DeserializeObject<ListingInventory>(data["results"].ToString());

                    tuple = new Tuple<string, ListingInventory>(null, listingInventory);
                }
                else
                {
                    string error = "UpdateInventory failed: " + (!response.Content.HasContent() ? response.StatusDescription : response.Content);
                    tuple = new Tuple<string, ListingInventory>(error, null);
                }
            });

            return tuple;
        }
    }
}
