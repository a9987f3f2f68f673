/*
 * Reads, creates, updates and deletes one language's translation of a listing, and holds the
 * translated title, description and tags. Every method targets the same path, built from the
 * listing id and the language value's string form, and differs only in HTTP method and body. On a
 * 200 each one deserializes the first element of results and returns it in Item2 with a null
 * Item1. Any other status returns the prefixed error text. Create converts break tags and strips
 * HTML from the title and description before sending, while update sends them unchanged.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using Draderel.Utils;

namespace Draderel.Marketplace.Etsy.Models
{
    public class ListingTranslation
    {
        public long listing_id { get; set; }
        /// <summary>
        /// Interpolated into the request path through its ToString, so that text must match what
        /// the endpoint accepts.
        /// </summary>
        public language language { get; set; }
        public string title { get; set; }
        public string description { get; set; }
        public string[] tags { get; set; }

        public static Tuple<string, ListingTranslation> GetListingTranslation(EtsyConnector connector, long listingId, language language)
        {
            Tuple<string, ListingTranslation> tuple = null;

            // A missing translation comes back as an error here, not as a (null, null) result the
            // way GetImage_Listing handles a 404.
            string requestString = $"listings/{listingId}/translations/{language}";

            connector.RequestWithAuth(requestString, Method.GET, null, (response) =>
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    JObject data = JObject.Parse(response.Content);
                    ListingTranslation existing = JsonConvert.DeserializeObject<ListingTranslation>(data["results"][0].ToString());
                    tuple = new Tuple<string, ListingTranslation>(null, existing);
                }
                else
                {
                    string error = "GetListingTranslation failed: " + (!response.Content.HasContent() ? response.StatusDescription : response.Content);
                    tuple = new Tuple<string, ListingTranslation>(error, null);
                }
            });

            return tuple;
        }

        public static Tuple<string, ListingTranslation> CreateListingTranslation
            (EtsyConnector connector, long listingId, language language, string title = null, string description = null, string[] tags = null )
        {
            Tuple<string, ListingTranslation> tuple = null;

            string requestString = $"listings/{listingId}/translations/{language}";

            Dictionary<string, object> optionalDict = new Dictionary<string, object>();

            // The four exact spellings of the break tag become CRLF before StripHtml runs, so
            // "a<br/>b" reaches it as "a\r\nb". Replace is case-sensitive, so "<BR>" or "<br >"
            // are left for StripHtml to deal with.
            if (title != null)
                optionalDict["title"] = HtmlUtils.StripHtml(title.Replace("<br>", "\r\n").Replace("<br/>", "\r\n").Replace("<br />", "\r\n").Replace("<br/ >", "\r\n"));

            if (description != null)
                optionalDict["description"] = HtmlUtils.StripHtml(description.Replace("<br>", "\r\n").Replace("<br/>", "\r\n").Replace("<br />", "\r\n").Replace("<br/ >", "\r\n"));

            // Tags go out as one comma-joined field, so ["red", "wool"] becomes "red,wool".
            if (tags != null)
                optionalDict["tags"] = string.Join(",", tags);

            // With no title, description or tags, the body parameters are passed as null rather
            // than as an empty dictionary.
            connector.RequestWithAuth(requestString, Method.POST, optionalDict.Count > 0 ? optionalDict : null, (response) =>
            {
                // Only 200 counts as success for this POST; a 201 would take the error branch.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    JObject data = JObject.Parse(response.Content);
                    ListingTranslation existing = JsonConvert.DeserializeObject<ListingTranslation>(data["results"][0].ToString());
                    tuple = new Tuple<string, ListingTranslation>(null, existing);
                }
                else
                {
                    string error = "CreateListingTranslation failed: " + (!response.Content.HasContent() ? response.StatusDescription : response.Content);
                    tuple = new Tuple<string, ListingTranslation>(error, null);
                }
            });

            return tuple;
        }
        /// <summary>
        /// Takes the same parameters as create, but the title and description go out as given, with
        /// no break conversion or HTML stripping, so callers wanting cleaned text must prepare it
        /// themselves.
        /// </summary>
        public static Tuple<string, ListingTranslation> UpdateListingTranslation
            (EtsyConnector connector, long listingId, language language, string title = null, string description = null, string[] tags = null)
        {
            Tuple<string, ListingTranslation> tuple = null;

            string requestString = $"listings/{listingId}/translations/{language}";
            Dictionary<string, object> optionalDict = new Dictionary<string, object>();

            if (title != null)
                optionalDict["title"] = title;

            if (description != null)
                optionalDict["description"] = description;

            if (tags != null)
                optionalDict["tags"] = string.Join(",", tags);

            connector.RequestWithAuth(requestString, Method.PUT, optionalDict.Count > 0 ? optionalDict : null, (response) =>
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    JObject data = JObject.Parse(response.Content);
                    ListingTranslation existing = JsonConvert.DeserializeObject<ListingTranslation>(data["results"][0].ToString());
                    tuple = new Tuple<string, ListingTranslation>(null, existing);
                }
                else
                {
                    string error = "UpdateListingTranslation failed: " + (!response.Content.HasContent() ? response.StatusDescription : response.Content);
                    tuple = new Tuple<string, ListingTranslation>(error, null);
                }
            });

            return tuple;
        }
        /// <summary>
        /// On success Item2 holds the translation that was removed, so callers can keep what was
        /// deleted.
        /// </summary>
        public static Tuple<string, ListingTranslation> DeleteListingTranslation(EtsyConnector connector, long listingId, language language)
        {
            Tuple<string, ListingTranslation> tuple = null;

            string requestString = $"listings/{listingId}/translations/{language}";

            connector.RequestWithAuth(requestString, Method.DELETE, null, (response) =>
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    JObject data = JObject.Parse(response.Content);
                    // The deleted translation is the first entry of results, as in the other
                    // calls.
                    ListingTranslation existing = JsonConvert.DeserializeObject<ListingTranslation>(data["results"][0].ToString());
                    tuple = new Tuple<string, ListingTranslation>(null, existing);
                }
                else
                {
                    string error = "DeleteListingTranslation failed: " + (!response.Content.HasContent() ? response.StatusDescription : response.Content);
                    tuple = new Tuple<string, ListingTranslation>(error, null);
                }
            });

            return tuple;
        }
    }
}
