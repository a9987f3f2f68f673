using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Draderel.Marketplace.Etsy.Models
{
    /// <summary>
    /// Listing data bound from JSON by the field names the service uses, plus static wrappers for
    /// the listing endpoints. Every wrapper reports through a tuple whose first item is an error
    /// text, null on success, except DeleteListing, which returns the error text alone.
    /// </summary>
    public class Listing
    {
        public long listing_id { get; set; }

        public string state { get; set; }

        public long user_id { get; set; }

        public long? category_id { get; set; }

        public string title { get; set; }

        public string description { get; set; }

        public double creation_tsz { get; set; }

        public double ending_tsz { get; set; }

        public double original_creation_tsz { get; set; }

        public double last_modified_tsz { get; set; }

        public float price { get; set; }

        public string currency_code { get; set; }

        public int quantity { get; set; }

        public string[] sku { get; set; }

        public string[] tags { get; set; }

        public string[] category_path { get; set; }

        public long[] category_path_ids { get; set; }

        public long? taxonomy_id { get; set; }

        public long suggested_taxonomy_id { get; set; }

        public string[] taxonomy_path { get; set; }

        public string[] materials { get; set; }

        public long? shop_section_id { get; set; }

        public int? featured_rank { get; set; }

        public double state_tsz { get; set; }

        public string url { get; set; }

        public int views { get; set; }

        public int num_favorers { get; set; }

        public long? shipping_template_id { get; set; }

        /// <summary>
        /// Marked obsolete, so any use produces a compiler warning. Deserialization still fills it.
        /// </summary>
        [Obsolete("Deprecated: Do not use")]
        public int shipping_profile_id { get; set; }

        public int? processing_min { get; set; }

        public int? processing_max { get; set; }

        public who_made who_made { get; set; }

        public bool is_supply { get; set; }

        public when_made when_made { get; set; }

        public int? item_weight { get; set; }

        public item_weight_units? item_weight_units { get; set; }

        public int? item_length { get; set; }

        public int? item_width { get; set; }

        public int? item_height { get; set; }

        public item_dimension_unit item_dimension_unit { get; set; }

        public bool is_private { get; set; }

        public recipient? recipient { get; set; }

        public occasion? occasion { get; set; }

        public string[] style { get; set; }

        public bool non_taxable { get; set; }

        public bool is_customizable { get; set; }

        public bool is_digital { get; set; }

        public string file_data { get; set; }

        public bool can_write_inventory { get; set; }

        public bool has_variations { get; set; }

        public bool should_auto_renew { get; set; }

        public language language { get; set; }

        /// <summary>
        /// This association is available on all endpoints that returns a Listing. The Listing returned is the listing parent, not an individual variation.
        /// </summary>
        public User User;

        /// <summary>
        /// This association is available on all endpoints that returns a Listing. The Listing returned is the listing parent, not an individual variation.
        /// </summary>
        public Shop Shop;

        /// <summary>
        /// This association is available on all Listings. If null, then the Listing is not in a section of the seller's shop.
        /// </summary>
        public ShopSection Section;

        /// <summary>
        /// This association is available on all Listings that have at least one image. If null, then the Listing has no images.
        /// </summary>
        public IList<ListingImage> Images;

        /// <summary>
        /// This association is available on all Listings that have at least one image. If null, then the Listing has no images.
        /// </summary>
        public ListingImage MainImage;

        /// <summary>
        /// This association is available on all Listings that may have shipping info for destinations. If null, then the listing is not used to provide anything with the /shipping-info resource.
        /// </summary>
        public IList<ShippingInfo> ShippingInfo;

        /// <summary>
        /// This association is available on all Listings.
        /// </summary>
        public ShippingTemplate ShippingTemplate;

        /// <summary>
        /// This association is available on all Listings that may use upgrades. If null, then the listing is not used to provide anything with the /shipping_upgrades resource.
        /// </summary>
        public IList<ShippingUpgrade> ShippingUpgrades;

        /// <summary>
        /// This association is available on all Listings that may use bill payment profiles to determine the payment the listing will use. If null, then the listing is not used to provide anything with the /payment_template resource
        /// </summary>
        public IList<PaymentTemplate> PaymentInfo;

        /// <summary>
        /// This association is available on all endpoints that returns a Listing. It is  not returned by default but may be requested using associations. 
        /// </summary>
        public IList<ListingTranslation> Translations;

        /// <summary>
        /// This association is available on all endpoints that returns a Listing. It is  not returned by default but may be requested using associations. 
        /// </summary>
        public List<PropertyValue> Attributes;

        /// <summary>
        /// This association is available on all endpoints that returns a Listing. It is  not returned by default but may be requested using associations. 
        /// </summary>
        public ListingInventory Inventory;

        /// <summary>
        /// This association is available on all endpoints that returns a Listing. It is  not returned by default but may be requested using associations. 
        /// </summary>
        public IList<Manufacturer> Manufacturers;


        /// <summary>
        /// This association is available on all endpoints that returns a Listing. It is not returned by default but may be requested using associations. Deprecated: May return inaccurate data. Use the Inventory association instead.
        /// </summary>
        [Obsolete("Deprecated: May return inaccurate data. Use the Inventory association instead.")]
        public IEnumerable<Variations_Property> Variations;

        /// <summary>
        /// Creates a new Listing on a shop, for a given user. This user will be the owner of the created listing.
        /// </summary>
        /// <param name="title">Length must be less than [config limit]</param>
        /// <param name="description">Length must be less than [config limit]</param>
        public static Tuple<string, Listing> CreateListing(EtsyConnector connector,
                                                           int quantity,
                                                           string title,
                                                           string description,
                                                           float price,
                                                           who_made who_made,
                                                           bool is_supply,
                                                           when_made when_made,
                                                           long shipping_template_id,
                                                           language language = Models.language.de,
                                                           IList<string> materials = null,
                                                           long shop_section_id = -1,
                                                           IList<long> image_ids = null,
                                                           bool? is_customizable = null,
                                                           bool? non_taxable = null,
                                                           string image = null,
                                                           state? state = null,
                                                           int processing_min = -1,
                                                           int processing_max = -1,
                                                           long category_id = -1,
                                                           long taxonomy_id = -1,
                                                           IList<string> tags = null,
                                                           recipient? recipient = null,
                                                           occasion? occasion = null,
                                                           IList<string> style = null)
        {
            // This stays null if the callback has not run by the time the method returns. On
            // success Item1 is null, and on failure Item2 is null.
            Tuple<string, Listing> result = null;

            // These eight fields are always sent. Every other option is added only when the caller
            // supplies it.
            var parameters = new Dictionary<string, object>
            {
                { "quantity", quantity },
                { "title", title },
                { "description", description },
                { "price", (int)Math.Ceiling(price) },
                { "who_made", who_made },
                { "is_supply", who_made == Models.who_made.someone_else || is_supply},
                { "when_made", when_made.GetMemberAttrValue() },
                { "language", language },
            };

            if (materials != null)
                parameters["materials"] = string.Join(",", materials.Select(m => m.Replace("\"", "").Replace(".", "").Replace("%", "")));

            // -1 marks "not given" for this and the other long and int options. A value of -1 can
            // therefore never be sent, while 0 always is. This holds even for
            // shipping_template_id, which has no default.
            if (shipping_template_id != -1)
                parameters["shipping_template_id"] = shipping_template_id;

            if (shop_section_id != -1)
                parameters["shop_section_id"] = shop_section_id;

            // A null list leaves the field out, while an empty list is joined to an empty string
            // and still sent. tags and style follow the same rule.
            if (image_ids != null)
                parameters["image_ids"] = string.Join(",", image_ids);

            if (is_customizable != null)
                parameters["is_customizable"] = is_customizable.Value;

            if (non_taxable != null)
                parameters["non_taxable"] = non_taxable.Value;

            if (image != null)
                parameters["image"] = image;

            if (state != null)
                parameters["state"] = state.Value;

            if (processing_min != -1)
                parameters["processing_min"] = processing_min;

            if (processing_max != -1)
                parameters["processing_max"] = processing_max;

            if (category_id != -1)
                parameters["category_id"] = category_id;

            if (taxonomy_id != -1)
                parameters["taxonomy_id"] = taxonomy_id;

            if (tags != null)
                parameters["tags"] = string.Join(",", tags);

            if (recipient != null)
                parameters["recipient"] = recipient.Value;

            if (occasion != null)
                parameters["occasion"] = occasion.Value;

            if (style != null)
                parameters["style"] = string.Join(",", style);

            // Success and failure are both written to result from inside this callback. The method
            // returns whatever result holds once RequestWithAuth returns.
            connector.RequestWithAuth(resource: "listings", method: RestSharp.Method.POST, parameters: parameters, restResponse: (response) =>
            {
                // Only 201 Created counts as success here, and any other status, 200 included,
                // takes the failure branch. Only the first element of results is kept.
                if (response.StatusCode == HttpStatusCode.Created)
                {
                    JObject root = JObject.Parse(response.Content);

                    // Indexing results[0] throws if results is missing or empty, and nothing here
                    // catches the exception.
                    result = new Tuple<string, Listing>(null, JsonConvert.DeserializeObject<Listing>(root["results"][0].ToString()));
                }
                else
                {
                    // The failure text carries the response body when HasContent(false) is true
                    // for it, otherwise the HTTP status description.
                    string failText = "CreateListing failed: " + (response.Content.HasContent(false) ? response.Content : response.StatusDescription);

                    result = new Tuple<string, Listing>(failText, null);
                }
            });
            
            return result;
        }
        
        /// <summary>
        /// Retrieves a collection of Listing objects from all EtsyFeaturedTreasuries. The Listings will have a Shop association.
        /// </summary>
        /// <param name="limit">Max number of items to return (Default : 25, Max : 100)</param>
        /// <param name="offset">Offset within all the results to start returning records</param>
        /// <param name="page">Page number offset to start returning records</param>
        /// <param name="region">Region for which the Listing will be returned</param>
        public static Tuple<string, List<Listing>> FindAllFeaturedListings(EtsyConnector connector, int limit = 25, int offset = 0, int page = 1, string region = "__ALL_REGIONS__")
        {
            // Item1 stays null and Item2 collects every page in request order. A failure returns a
            // different tuple instead of this one.
            Tuple<string, List<Listing>> result = new Tuple<string, List<Listing>>(null, new List<Listing>());

            var parameters = new Dictionary<string, object>();

            // The default region value means no region filter and is never sent.
            if (region != "__ALL_REGIONS__")
                parameters["region"] = region;

            // needsPaging starts false, so the loop runs only once unless a successful callback
            // sets it.
            bool needsPaging = false;

            do
            {
                // Values equal to the defaults (limit 25, offset 0, page 1) are left out of the
                // query. Once page has been set on a later pass it stays in the map and is
                // overwritten on each pass.
                if (limit != 25)
                    parameters["limit"] = limit;

                if (offset != 0)
                    parameters["offset"] = offset;

                if (page != 1)
                    parameters["page"] = page;

                // A fresh block is made for each page. On failure it is replaced by a tuple with a
                // null list, which the check below detects through Item1.
                var block = new Tuple<string, List<Listing>>(null, new List<Listing>());

                // An empty map is passed as null, so a first request using all defaults carries no
                // query parameters.
                connector.RequestWithAuth(resource: "featured_treasuries/listings", method: RestSharp.Method.GET, parameters: parameters.Count > 0 ? parameters : null, restResponse: (response) =>
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        JObject root = JObject.Parse(response.Content);
                        // count must be present and numeric. Otherwise int.Parse throws, and
                        // nothing in this method catches it.
                        var totalCount = int.Parse(root["count"].ToString());
                        // Paging test shared by every list method here: more pages remain while
                        // the total count minus the fixed offset is larger than the records
                        // covered up to this page. Example: count 60, offset 0, limit 25 requests
                        // pages 1, 2 and 3, since 60 > 25 and 60 > 50 but 60 > 75 fails. With
                        // offset 10 the same count stops after page 2, because 50 > 50 fails.
                        needsPaging = totalCount - offset > limit * page;
                        // page is advanced inside the callback, and the next pass writes it into
                        // the map. limit and offset stay the same on every request, so only page
                        // moves.
                        if (needsPaging)
                            page++;

                        block.Item2.AddRange(JsonConvert.DeserializeObject<List<Listing>>(root["results"].ToString()));
                    }
                    else
                    {
                        var failText = "FindAllFeaturedListings failed: " + (response.Content.HasContent(false) ? response.Content : response.StatusDescription);

                        block = new Tuple<string, List<Listing>>(failText, null);
                    }
                });

                // A failed page returns only its own error tuple. Listings gathered from earlier
                // pages are dropped, so a caller gets either the full set or an error with a null
                // list.
                if (block.Item1 != null)
                    return block;
                else
                    result.Item2.AddRange(block.Item2);

            } while (needsPaging);

            return result;
        }

        /// <summary>
        /// Retrieves Listing object
        /// </summary>
        public static Tuple<string, Listing> GetListing(EtsyConnector connector, long listingId)
        {
            Tuple<string, Listing> result = null;

            // Success requires 200 OK, and only the first element of results is returned. An empty
            // or missing results array throws here.
            connector.RequestWithAuth(resource: "listings/" + listingId, method: RestSharp.Method.GET, parameters: null, restResponse: (response) =>
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    JObject root = JObject.Parse(response.Content);

                    result = new Tuple<string, Listing>(null, JsonConvert.DeserializeObject<Listing>(root["results"][0].ToString()));
                }
                else
                {
                    string failText = "GetListing failed: " + (response.Content.HasContent(false) ? response.Content : response.StatusDescription);

                    result = new Tuple<string, Listing>(failText, null);
                }
            });

            return result;
        }
        /// <summary>
        /// Updates a Listing on a shop. If you change the listing from sold-out to having the possibility to sell again, that is quantity > 0, the listing will automatically be renewed.
        /// </summary>
        /// <param name="featured_rank">Rank by which the listing is spotlighted. 0 means it is not spotlighted</param>
        public static Tuple<string, Listing> UpdateListing(EtsyConnector connector,
                                                           long listingId,
                                                           int? quantity = null,
                                                           string title = null,
                                                           string description = null,
                                                           float? price = null,
                                                           float? wholesale_price = null,
                                                           IList<string> materials = null,
                                                           bool? renew = null,
                                                           long shipping_template_id = -1,
                                                           long shop_section_id = -1,
                                                           state? state = null,
                                                           IList<long> image_ids = null,
                                                           bool? is_customizable = null,
                                                           float? item_weight = null,
                                                           float? item_length = null,
                                                           float? item_width = null,
                                                           string item_weight_unit = null,
                                                           string item_dimensions_unit = null,
                                                           bool? non_taxable = null,
                                                           long category_id = -1,
                                                           long taxonomy_id = -1,
                                                           IList<string> tags = null,
                                                           who_made? who_made = null,
                                                           bool? is_supply = null,
                                                           when_made? when_made = null,
                                                           recipient? recipient = null,
                                                           occasion? occasion = null,
                                                           IList<string> style = null,
                                                           int processing_min = -1,
                                                           int processing_max = -1,
                                                           int featured_rank = -1,
                                                           language language = Models.language.de)
        {
            Tuple<string, Listing> result = null;

            // language is always sent, defaulting to de, even when the call changes nothing else.
            var parameters = new Dictionary<string, object>
            {
                { "language", language }
            };

            if (title != null)
                parameters["title"] = title;

            if (description != null)
                parameters["description"] = description;

            if (quantity != null)
                parameters["quantity"] = quantity.Value;

            if (price != null)
                parameters["price"] = price.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);

            if (wholesale_price != null)
                parameters["wholesale_price"] = wholesale_price.Value;

            if (materials != null)
                parameters["materials"] = string.Join(",", materials.Select(m => m.Replace("\"", "").Replace(".", "").Replace("%", "")));

            if (renew != null)
                parameters["renew"] = renew.Value;

            if (shipping_template_id != -1)
                parameters["shipping_template_id"] = shipping_template_id;

            if (shop_section_id != -1)
                parameters["shop_section_id"] = shop_section_id;

            if (state != null)
                parameters["state"] = state.Value;

            if (image_ids != null)
                parameters["image_ids"] = string.Join(",", image_ids);

            if (is_customizable != null)
                parameters["is_customizable"] = is_customizable.Value;

           if (item_weight != null)
                parameters["item_weight"] = item_weight.Value;

            if (item_length != null)
                parameters["item_length"] = item_length.Value;

            if (item_width != null)
                parameters["item_width"] = item_width.Value;

            if (item_weight_unit != null)
                parameters["item_weight_unit"] = item_weight_unit;

            if (item_dimensions_unit != null)
                parameters["item_dimensions_unit"] = item_dimensions_unit;

            if (non_taxable != null)
                parameters["non_taxable"] = non_taxable.Value;
            
            if (category_id != -1)
                parameters["category_id"] = category_id;

            if (taxonomy_id != -1)
                parameters["taxonomy_id"] = taxonomy_id;

            if (tags != null)
                parameters["tags"] = string.Join(",", tags);

            // This is set before the who_made branch so that branch can override it.
            if (is_supply != null)
                parameters["is_supply"] = is_supply.Value;

            if (who_made != null)
            {
                parameters["who_made"] = who_made.Value;
                // This is the same rule as in CreateListing, but it applies only when who_made is
                // passed in this call. Sending is_supply false on its own goes out as false
                // whatever who_made the listing already has.
                if(who_made.Value == Models.who_made.someone_else)
                {
                    parameters["is_supply"] = true;
                }
                else if (is_supply != null)
                {
                    parameters["is_supply"] = is_supply.Value;
                }
            }

            if (when_made != null)
                parameters["when_made"] = when_made.Value.GetMemberAttrValue();

            if (recipient != null)
                parameters["recipient"] = recipient.Value;

            if (occasion != null)
                parameters["occasion"] = occasion.Value;

            if (style != null)
                parameters["style"] = string.Join(",", style);

            if (processing_min != -1)
                parameters["processing_min"] = processing_min;

            if (processing_max != -1)
                parameters["processing_max"] = processing_max;

            // featured_rank 0 is sent and, according to the parameter note, means the listing is
            // not spotlighted. Only -1 leaves the rank out.
            if (featured_rank != -1)
                parameters["featured_rank"] = featured_rank;

            // Only fields present in the map are sent. Fields left null or -1 do not appear in the
            // request.
            connector.RequestWithAuth(resource: "listings/" + listingId, method: RestSharp.Method.PUT, parameters: parameters.Count > 0 ? parameters : null, restResponse: (response) =>
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    JObject root = JObject.Parse(response.Content);

                    // As in GetListing, only the first element of results is returned, and an
                    // empty array throws.
                    result = new Tuple<string, Listing>(null, JsonConvert.DeserializeObject<Listing>(root["results"][0].ToString()));
                }
                else
                {
                    string failText = "UpdateListing failed: " + (response.Content.HasContent(false) ? response.Content : response.StatusDescription);

                    result = new Tuple<string, Listing>(failText, null);
                }
            });

            return result;
        }

        /// <summary>
        /// Deletes a Listing on a shop. Deleted listings go into a "Discarded" state for a period of time and can still be seen through your Seller Tools.
        /// </summary>
        public static string DeleteListing(EtsyConnector connector, long listingId)
        {
            // Null means success. This empty string is returned unchanged if the callback does not
            // assign a result, and it is neither null nor a failure message.
            string result = string.Empty;

            connector.RequestWithAuth(resource: "listings/" + listingId, method: RestSharp.Method.DELETE, parameters: null, restResponse: (response) =>
            {
                // Only 200 OK counts as a successful delete.
                if (response.StatusCode == HttpStatusCode.OK)
                    result = null;
                else if (response.Content == "Cannot delete a listing in state \"removed\".")
                    result = null;
                else
                {
                    var failText = "DeleteListing failed: " + (response.Content.HasContent(false) ? response.Content : response.StatusDescription);
                    result = failText;
                }
            });

            return result;
        }

        /// <summary>
        /// Returns a collection of Listing objects in a ShopReceipt
        /// </summary>
        /// <param name="limit">Max number of items to return (Default : 25, Max : 100)</param>
        /// <param name="offset">Offset within all the results to start returning records</param>
        /// <param name="page">Page number offset to start returning records</param>
        public static Tuple<string, List<Listing>> FindAllReceiptListings(EtsyConnector connector, long receiptId, int limit = 25, int offset = 0, int page = 1)
        {
            Tuple<string, List<Listing>> result = new Tuple<string, List<Listing>>(null, new List<Listing>());

            var parameters = new Dictionary<string, object>();

            bool needsPaging = false;

            do
            {
                if (limit != 25)
                    parameters["limit"] = limit;

                if (offset != 0)
                    parameters["offset"] = offset;

                if (page != 1)
                    parameters["page"] = page;

                var block = new Tuple<string, List<Listing>>(null, new List<Listing>());

                // Same paging and failure rules as FindAllFeaturedListings; only the receipt path
                // differs.
                connector.RequestWithAuth(resource: "receipts/" + receiptId + "/listings", method: RestSharp.Method.GET, parameters: parameters.Count > 0 ? parameters : null, restResponse: (response) =>
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        JObject root = JObject.Parse(response.Content);
                        var totalCount = int.Parse(root["count"].ToString());
                        needsPaging = totalCount - offset > limit * page;
                        if (needsPaging)
                            page++;

                        block.Item2.AddRange(JsonConvert.DeserializeObject<List<Listing>>(root["results"].ToString()));
                    }
                    else
                    {
                        var failText = "FindAllReceiptListings failed: " + (response.Content.HasContent(false) ? response.Content : response.StatusDescription);

                        block = new Tuple<string, List<Listing>>(failText, null);
                    }
                });

                if (block.Item1 != null)
                    return block;
                else
                    result.Item2.AddRange(block.Item2);

            } while (needsPaging);

            return result;
        }

        /// <summary>
        /// Returns a collection of active Listing objects that match the given search filters.
        /// </summary>
        /// <param name="limit">Max number of items to return (Default : 25, Max : 100)</param>
        /// <param name="offset">Offset within all the results to start returning records</param>
        /// <param name="page">Page number offset to start returning records</param>
        /// <param name="keywords">URL encoded words to search for</param>
        /// <param name="translate_keywords">If set to true, use language setting from User authenticated with OAuth</param>
        public static Tuple<string, List<Listing>> FindAllShopListingsActive(EtsyConnector connector,
                                                                             long shopId,
                                                                             int limit = 25,
                                                                             int offset = 0,
                                                                             int page = 1,
                                                                             string keywords = null,
                                                                             sort_on? sort_on = null,
                                                                             sort_order? sort_order = null,
                                                                             float? min_price = null,
                                                                             float? max_price = null,
                                                                             string color = null,
                                                                             int? color_accuracy = null,
                                                                             IList<string> tags = null,
                                                                             string category = null,
                                                                             bool? translate_keywords = null,
                                                                             bool? include_private = null)
        {
            Tuple<string, List<Listing>> result = new Tuple<string, List<Listing>>(null, new List<Listing>());

            var parameters = new Dictionary<string, object>();

            if (keywords != null)
                parameters["keywords"] = keywords;

            if (sort_on != null)
                parameters["sort_on"] = sort_on.Value;

            if (sort_order != null)
                parameters["sort_order"] = sort_order.Value;

            if (min_price != null)
                parameters["min_price"] = min_price.Value;

            if (max_price != null)
                parameters["max_price"] = max_price.Value;

            if (color != null)
                parameters["color"] = color;

            if (color_accuracy != null)
                parameters["color_accuracy"] = color_accuracy.Value;

            if (tags != null)
                parameters["tags"] = string.Join(",", tags);

            if (category != null)
                parameters["category"] = category;

            if (translate_keywords != null)
                parameters["translate_keywords"] = translate_keywords.Value;

            if (include_private != null)
                parameters["include_private"] = include_private.Value;

            bool needsPaging = false;

            do
            {
                if (limit != 25)
                    parameters["limit"] = limit;

                if (offset != 0)
                    parameters["offset"] = offset;

                if (page != 1)
                    parameters["page"] = page;

                var block = new Tuple<string, List<Listing>>(null, new List<Listing>());

                // The search filters go into the map once, before the loop, and are sent with
                // every page. Only the paging values change between passes.
                connector.RequestWithAuth(resource: "shops/" + shopId + "/listings/active", method: RestSharp.Method.GET, parameters: parameters.Count > 0 ? parameters : null, restResponse: (response) =>
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        JObject root = JObject.Parse(response.Content);
                        var totalCount = int.Parse(root["count"].ToString());
                        needsPaging = totalCount - offset > limit * page;
                        if (needsPaging)
                            page++;

                        block.Item2.AddRange(JsonConvert.DeserializeObject<List<Listing>>(root["results"].ToString()));
                    }
                    else
                    {
                        var failText = "FindAllShopListingsActive failed: " + (response.Content.HasContent(false) ? response.Content : response.StatusDescription);

                        block = new Tuple<string, List<Listing>>(failText, null);
                    }
                });

                if (block.Item1 != null)
                    return block;
                else
                    result.Item2.AddRange(block.Item2);

            } while (needsPaging);

            return result;
        }

        /// <summary>
        /// Returns a collection of draft listings from a shop
        /// </summary>
        /// <param name="limit">Max number of items to return (Default : 25, Max : 100)</param>
        /// <param name="offset">Offset within all the results to start returning records</param>
        /// <param name="page">Page number offset to start returning records</param>
        public static Tuple<string, List<Listing>> FindAllShopListingsDraft(EtsyConnector connector, long shopId, int limit = 25, int offset = 0, int page = 1)
        {
            Tuple<string, List<Listing>> result = new Tuple<string, List<Listing>>(null, new List<Listing>());

            var parameters = new Dictionary<string, object>();

            bool needsPaging = false;

            do
            {
                if (limit != 25)
                    parameters["limit"] = limit;

                if (offset != 0)
                    parameters["offset"] = offset;

                if (page != 1)
                    parameters["page"] = page;

                var block = new Tuple<string, List<Listing>>(null, new List<Listing>());

                // Same paging and failure rules as FindAllFeaturedListings, for the shop's draft
                // listings.
                connector.RequestWithAuth(resource: "shops/" + shopId + "/listings/draft", method: RestSharp.Method.GET, parameters: parameters.Count > 0 ? parameters : null, restResponse: (response) =>
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        JObject root = JObject.Parse(response.Content);
                        var totalCount = int.Parse(root["count"].ToString());
                        needsPaging = totalCount - offset > limit * page;
                        if (needsPaging)
                            page++;

                        block.Item2.AddRange(JsonConvert.DeserializeObject<List<Listing>>(root["results"].ToString()));
                    }
                    else
                    {
                        var failText = "FindAllShopListingsDraft failed: " + (response.Content.HasContent(false) ? response.Content : response.StatusDescription);

                        block = new Tuple<string, List<Listing>>(failText, null);
                    }
                });

                if (block.Item1 != null)
                    return block;
                else
                    result.Item2.AddRange(block.Item2);

            } while (needsPaging);

            return result;
        }

        /// <summary>
        /// Returns a collection of expired listings from a shop
        /// </summary>
        /// <param name="limit">Max number of items to return (Default : 25, Max : 100)</param>
        /// <param name="offset">Offset within all the results to start returning records</param>
        /// <param name="page">Page number offset to start returning records</param>
        public static Tuple<string, List<Listing>> FindAllShopListingsExpired(EtsyConnector connector, long shopId, int limit = 25, int offset = 0, int page = 1)
        {
            Tuple<string, List<Listing>> result = new Tuple<string, List<Listing>>(null, new List<Listing>());

            var parameters = new Dictionary<string, object>();

            bool needsPaging = false;

            do
            {
                if (limit != 25)
                    parameters["limit"] = limit;

                if (offset != 0)
                    parameters["offset"] = offset;

                if (page != 1)
                    parameters["page"] = page;

                var block = new Tuple<string, List<Listing>>(null, new List<Listing>());

                // Same paging and failure rules as FindAllFeaturedListings, for the shop's expired
                // listings.
                connector.RequestWithAuth(resource: "shops/" + shopId + "/listings/expired", method: RestSharp.Method.GET, parameters: parameters.Count > 0 ? parameters : null, restResponse: (response) =>
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        JObject root = JObject.Parse(response.Content);
                        var totalCount = int.Parse(root["count"].ToString());
                        needsPaging = totalCount - offset > limit * page;
                        if (needsPaging)
                            page++;

                        block.Item2.AddRange(JsonConvert.DeserializeObject<List<Listing>>(root["results"].ToString()));
                    }
                    else
                    {
                        var failText = "FindAllShopListingsExpired failed: " + (response.Content.HasContent(false) ? response.Content : response.StatusDescription);

                        block = new Tuple<string, List<Listing>>(failText, null);
                    }
                });

                if (block.Item1 != null)
                    return block;
                else
                    result.Item2.AddRange(block.Item2);

            } while (needsPaging);

            return result;
        }

        /// <summary>
        /// Returns an expired listing from a shop
        /// </summary>
        public static Tuple<string, Listing> GetShopListingExpired(EtsyConnector connector, long shopId, long listingId)
        {
            // This stays null if the callback has not run by the time the method returns. Failures
            // put the message in Item1 with a null listing.
            Tuple<string, Listing> result = null;

            connector.RequestWithAuth(resource: "shops/" + shopId + "/listings/expired/" + listingId, method: RestSharp.Method.GET, parameters: null, restResponse: (response) =>
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    JObject root = JObject.Parse(response.Content);

                    result = new Tuple<string, Listing>(null, JsonConvert.DeserializeObject<Listing>(root["results"][0].ToString()));
                }
                else
                {
                    var failText = "GetShopListingExpired failed: " + (response.Content.HasContent(false) ? response.Content : response.StatusDescription);

                    result = new Tuple<string, Listing>(failText, null);
                }
            });

            return result;
        }

        /// <summary>
        /// Returns a collection of inactive listings from a shop
        /// </summary>
        /// <param name="limit">Max number of items to return (Default : 25, Max : 100)</param>
        /// <param name="offset">Offset within all the results to start returning records</param>
        /// <param name="page">Page number offset to start returning records</param>
        public static Tuple<string, List<Listing>> FindAllShopListingsInactive(EtsyConnector connector, long shopId, int limit = 25, int offset = 0, int page = 1)
        {
            Tuple<string, List<Listing>> result = new Tuple<string, List<Listing>>(null, new List<Listing>());

            var parameters = new Dictionary<string, object>();

            bool needsPaging = false;

            do
            {
                if (limit != 25)
                    parameters["limit"] = limit;

                if (offset != 0)
                    parameters["offset"] = offset;

                if (page != 1)
                    parameters["page"] = page;

                var block = new Tuple<string, List<Listing>>(null, new List<Listing>());

                // Same paging and failure rules as FindAllFeaturedListings, for the shop's
                // inactive listings.
                connector.RequestWithAuth(resource: "shops/" + shopId + "/listings/inactive", method: RestSharp.Method.GET, parameters: parameters.Count > 0 ? parameters : null, restResponse: (response) =>
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        JObject root = JObject.Parse(response.Content);
                        var totalCount = int.Parse(root["count"].ToString());
                        needsPaging = totalCount - offset > limit * page;
                        if (needsPaging)
                            page++;

                        block.Item2.AddRange(JsonConvert.DeserializeObject<List<Listing>>(root["results"].ToString()));
                    }
                    else
                    {
                        var failText = "FindAllShopListingsInactive failed: " + (response.Content.HasContent(false) ? response.Content : response.StatusDescription);

                        block = new Tuple<string, List<Listing>>(failText, null);
                    }
                });

                if (block.Item1 != null)
                    return block;
                else
                    result.Item2.AddRange(block.Item2);

            } while (needsPaging);

            return result;
        }

        /// <summary>
        /// Returns an inactive listing from a shop
        /// </summary>
        public static Tuple<string, Listing> GetShopListingInactive(EtsyConnector connector, long shopId, long listingId)
        {
            // This stays null if the callback has not run by the time the method returns. Failures
            // put the message in Item1 with a null listing.
            Tuple<string, Listing> result = null;

            connector.RequestWithAuth(resource: "shops/" + shopId + "/listings/inactive/" + listingId, method: RestSharp.Method.GET, parameters: null, restResponse: (response) =>
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    JObject root = JObject.Parse(response.Content);

                    result = new Tuple<string, Listing>(null, JsonConvert.DeserializeObject<Listing>(root["results"][0].ToString()));
                }
                else
                {
                    var failText = "GetShopListingInactive failed: " + (response.Content.HasContent(false) ? response.Content : response.StatusDescription);

                    result = new Tuple<string, Listing>(failText, null);
                }
            });

            return result;
        }
    }
}
