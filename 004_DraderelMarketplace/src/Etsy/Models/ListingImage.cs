/*
 * Wraps the Etsy listing-image endpoints, which list, upload, fetch and delete the images of one
 * listing, and the image record they deserialize into. Each static method builds a path from the
 * listing id and sends it through the EtsyConnector. The response callback fills a local variable,
 * which the method returns once the connector call comes back. The Tuple methods put an error
 * message in Item1 and the result in Item2, with Item1 null on success, while DeleteListingImage
 * returns only the message. Error text is the method name plus the response body, or the status
 * description when HasContent reports no body.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net;
using Draderel.Common.Upload;
using RestSharp;
using Draderel.Common.Logging;

namespace Draderel.Marketplace.Etsy.Models
{
    public class ListingImage
    {
        /// <summary>
        /// A plain field, not a JSON-mapped property: deserialization fills only matching keys, and
        /// no method here assigns Listing, so images loaded here carry null until a caller sets it.
        /// </summary>
        public Listing Listing;
        public long listing_image_id { get; set; }
        public string hex_code { get; set; }
        public int? red { get; set; }
        public int? green { get; set; }
        public int? blue { get; set; }
        public int? hue { get; set; }
        public int? saturation { get; set; }
        public int? brightness { get; set; } // gt=0, lt=100
        public bool? is_black_and_white { get; set; }
        public double creation_tsz { get; set; }
        public long listing_id { get; set; }
        public int rank { get; set; }
        public string url_75x75 { get; set; }
        public string url_170x135 { get; set; }
        public string url_570xN { get; set; }
        public string url_fullxfull { get; set; }
        public int? full_height { get; set; }
        public int? full_width { get; set; }

        /// <summary>
        /// Gets every image of the listing in one request with no paging parameters. A 200 whose
        /// results key is missing or won't deserialize gives an empty list and a null error, not a
        /// failure. A body that is not JSON at all still throws, because JObject.Parse sits outside
        /// the try.
        /// </summary>
        public static Tuple<string, List<ListingImage>> FindAllListingImages(EtsyConnector connector, long listingId)
        {
            Tuple<string, List<ListingImage>> tuple = null;

            string requestString = string.Format("listings/{0}/images", listingId);

            connector.RequestWithAuth(requestString, Method.GET, null, (response) =>
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    JObject data = JObject.Parse(response.Content);
                    try
                    {
                        tuple = new Tuple<string, List<ListingImage>>(null, JsonConvert.DeserializeObject<List<ListingImage>>(data["results"].ToString()));
                    }
                    catch
                    {
                        tuple = new Tuple<string, List<ListingImage>>(null, new List<ListingImage>());
                    }
                }
                else
                {
                    string error = "FindAllListingImages failed: " + (!response.Content.HasContent() ? response.StatusDescription : response.Content);                    
                    tuple = new Tuple<string, List<ListingImage>>(error, null);
                }
            });

            // Read after RequestWithAuth returns, so it is still null if the callback has not
            // assigned it by then.
            return tuple;
        }

        /// <summary>
        /// A listing_image_id of -1 leaves that parameter out of the request, as does a null
        /// overwrite or is_watermarked. rank is always sent, 0 by default, so the dictionary handed
        /// on is never empty.
        /// </summary>
        public static Tuple<string, ListingImage> UploadListingImage
            (EtsyConnector connector, long listingId, byte[] imageData, MediaFileType mediaFileType, long listing_image_id = -1, long rank = 0, bool? overwrite = null, bool? is_watermarked = null)
        {
            Tuple<string, ListingImage> tuple = null;

            string requestString = string.Format("listings/{0}/images", listingId);

            Dictionary<string, object> optionalDict = new Dictionary<string, object>();
            optionalDict["rank"] = rank;

            if (listing_image_id != -1)
                optionalDict["listing_image_id"] = listing_image_id;

            if (overwrite != null)
                optionalDict["overwrite"] = overwrite.Value;

            if (is_watermarked != null)
                optionalDict["is_watermarked"] = is_watermarked.Value;

            // Only 201 Created counts as success here, unlike the 200 checks in the other calls;
            // the new image is the first element of results.
            connector.RequestUploadImage(requestString, Method.POST, optionalDict.Count > 0 ? optionalDict : null, imageData, mediaFileType, (response) =>
            {
                if (response.StatusCode == HttpStatusCode.Created)
                {
                    JObject data = JObject.Parse(response.Content);
                    ListingImage existing = JsonConvert.DeserializeObject<ListingImage>(data["results"][0].ToString());
                    tuple = new Tuple<string, ListingImage>(null, existing);
                }
                else
                {
                    string error = "UploadListingImage failed: " + (!response.Content.HasContent() ? response.StatusDescription : response.Content);
                    tuple = new Tuple<string, ListingImage>(error, null);
                }
            });

            return tuple;
        }

        /// <summary>
        /// The path puts listingId before listingImageId, the reverse of the parameter order. A 404
        /// is not treated as an error: it returns (null, null), so callers must check Item2 for
        /// null even when Item1 is null.
        /// </summary>
        public static Tuple<string, ListingImage> GetImage_Listing(EtsyConnector connector, long listingImageId, long listingId)
        {
            Tuple<string, ListingImage> tuple = null;

            string requestString = string.Format("listings/{0}/images/{1}", listingId, listingImageId);

            connector.RequestWithAuth(requestString, Method.GET, null, (response) =>
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    JObject data = JObject.Parse(response.Content);
                    ListingImage existing = JsonConvert.DeserializeObject<ListingImage>(data["results"][0].ToString());
                    tuple = new Tuple<string, ListingImage>(null, existing);
                }
                else if (response.StatusCode == HttpStatusCode.NotFound)
                {
                    tuple = new Tuple<string, ListingImage>(null, null);
                }
                else
                {
                    string error = "GetImage_Listing failed: " + (!response.Content.HasContent() ? response.StatusDescription : response.Content);
                    tuple = new Tuple<string, ListingImage>(error, null);
                }
            });

            return tuple;
        }
        /// <summary>
        /// Returns null when the delete answers 200 and the prefixed message otherwise. The
        /// string.Empty start value is what comes back if the callback never assigns error.
        /// </summary>
        public static string DeleteListingImage(EtsyConnector connector, long listingImageId, long listingId)
        {
            string error = string.Empty;

            string requestString = string.Format("listings/{0}/images/{1}", listingId, listingImageId);

            connector.RequestWithAuth(requestString, Method.DELETE, null, (response) =>
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    error = null;
                }
                else
                {
                    error = "DeleteListingImage failed: " + (!response.Content.HasContent() ? response.StatusDescription : response.Content);
                }
            });

            return error;
        }
    }
}
