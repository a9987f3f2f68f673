using System;
using System.Collections.Generic;
using RestSharp;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Net;

namespace Draderel.Marketplace.Etsy.Models
{
    /// <summary>
    /// Attribute of a listing, read and written through the listings/{id}/attributes endpoints.
    /// Each static method returns a tuple whose Item1 is null on success or holds the error text,
    /// and whose Item2 holds the result only on success.
    /// </summary>
    public class PropertyValue
    {
        /// <summary>
        /// Int. The property ID of the attribute. Required to update or create an attribute.
        /// </summary>
        public long property_id
        {
            get; set;
        }

        /// <summary>
        /// String. The name of the attribute set by the seller. Used for custom properties.
        /// </summary>
        public string property_name
        {
            get; set;
        }

        /// <summary>
        /// Int. Optional. The scale ID of the attribute.
        /// </summary>
        public long? scale_id
        {
            get; set;
        }

        /// <summary>
        /// Int. Optional. The scale name of the attribute value, if scale_id was not used.
        /// </summary>
        public string scale_name
        {
            get; set;
        }

        /// <summary>
        /// Array of ints. Required. A list of value IDs associated with the property_id. Use [0] for custom properties.
        /// </summary>
        public long[] value_ids
        {
            get; set;
        }

        /// <summary>
        /// Array of strings. Optional. A list of human-readable valu names associated with the property_id, unless is a custom property. In the case of a custom property, this provides the values set.
        /// </summary>
        public string[] values
        {
            get; set;
        }

        /// <summary>
        /// GET /listings/{listing_id}/attributes
        /// Request attributes from a listing.
        /// </summary>
        public static Tuple<string,List<Models.PropertyValue>> GetAttributes(EtsyConnector connector, long listingId)
        {
            // The callback is the only place that assigns result. If RequestWithAuth returns
            // without invoking it, the method returns null instead of a tuple.
            Tuple<string,List<Models.PropertyValue>> result = null;
            Dictionary<string, object> parameter = new Dictionary<string, object>();
            connector.RequestWithAuth(String.Format("listings/{0}/attributes", listingId),
                Method.GET, parameter,
                (response) =>
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        JObject jsonResult = JObject.Parse(response.Content);
                        // Only the "results" array of the response envelope is deserialized. If
                        // that key is missing, ToString is called on null and throws.
                        result = new Tuple<string,List<Models.PropertyValue>>(null,JsonConvert.DeserializeObject<List<Models.PropertyValue>>(jsonResult["results"].ToString()));
                    }
                    else
                    {
                        // The error text uses the response body when there is one, otherwise the
                        // HTTP status description.
                        string message = $"GetAttributes failed: {(response.Content.HasContent() ? response.Content : response.StatusDescription)}";
                        result = new Tuple<string,List<Models.PropertyValue>>(message, null);
                    }
                }
            );
            return result;
        }

        /// <summary>
        /// GET /listings/{listing_id}/attributes/{property_id}
        /// Request an attribute from a listing.
        /// </summary>
        public static Tuple<string,Models.PropertyValue> GetAttribute(EtsyConnector connector, long listingId, long propertyId)
        {
            Tuple<string,Models.PropertyValue> result = null;
            Dictionary<string, object> parameter = new Dictionary<string, object>();
            connector.RequestWithAuth(String.Format("listings/{0}/attributes/{1}", listingId, propertyId),
                Method.GET, parameter,
                (response) =>
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        JObject jsonResult = JObject.Parse(response.Content);
                        // Only the first element of "results" is used. An empty array throws
                        // instead of returning an error tuple.
                        result = new Tuple<string,Models.PropertyValue>(null,JsonConvert.DeserializeObject<Models.PropertyValue>(jsonResult["results"][0].ToString()));
                    }
                    else
                    {
                        string message = $"GetAttribute failed: {(response.Content.HasContent() ? response.Content : response.StatusDescription)}";
                        result = new Tuple<string,Models.PropertyValue>(message, null);
                    }
                }
            );
            return result;
        }

        /// <summary>
        /// PUT /listings/{listing_id}/attributes/{property_id}
        /// Update an attribute for a listing. Note that an increase in the attribute cost may mean an increase in the listing fees.
        /// </summary>
        public static Tuple<string,Models.PropertyValue> UpdateAttribute(EtsyConnector connector, long listingId, long propertyId, IList<long> value_ids = null, IList<string> values = null, long? scale_id = null)
        {
            Tuple<string,Models.PropertyValue> result = null;
            Dictionary<string, object> parameter = new Dictionary<string, object>();
            // A null argument is left out of the request. An empty list is still sent, because
            // String.Join returns an empty string for it.
            if (value_ids != null)
            {
                // Lists go out as one comma-separated string, e.g. { 12, 34 } becomes "12,34".
                parameter["value_ids"] = String.Join(",", value_ids);
            }
            if (values != null)
            {
                parameter["values"] = String.Join(",", values);
            }
            if (scale_id != null)
            {
                parameter["scale_id"] = scale_id;
            }
            connector.RequestWithAuth(String.Format("listings/{0}/attributes/{1}", listingId, propertyId),
                Method.PUT, parameter,
                (response) =>
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        JObject jsonResult = JObject.Parse(response.Content);
                        result = new Tuple<string,Models.PropertyValue>(null,JsonConvert.DeserializeObject<Models.PropertyValue>(jsonResult["results"][0].ToString()));
                    }
                    else
                    {
                        string message = $"UpdateAttribute failed: {(response.Content.HasContent() ? response.Content : response.StatusDescription)}";
                        result = new Tuple<string,Models.PropertyValue>(message, null);
                    }
                }
            );
            return result;
        }

        /// <summary>
        /// DELETE /listings/{listing_id}/attributes/{property_id}
        /// Delete an attribute for a listing.
        /// </summary>
        public static string DeleteAttribute(EtsyConnector connector, long listingId, long propertyId)
        {
            string result = null;
            // No parameters are sent. The method returns null on success and also when the
            // callback never runs, so null alone does not prove the delete happened.
            connector.RequestWithAuth(String.Format("listings/{0}/attributes/{1}", listingId, propertyId),
                Method.DELETE, null,
                (response) =>
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        result = null;
                    }
                    else
                    {
                        string message = $"DeleteAttribute failed: {(response.Content.HasContent() ? response.Content : response.StatusDescription)}";
                        result = message;
                    }
                }
            );
            return result;
        }
    }
}
