using System.Collections.Generic;
using System;
using RestSharp;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Net;

// See https://www.etsy.com/developers/documentation/getting_started/api_basics#section_authentication

namespace Draderel.Marketplace.Etsy.Models
{
    /// <summary>
    /// Receipt Model
    /// The receipt resource represents any order paid through the Etsy platform, containing data on items bought, shipping, coupons used, shipping, etc. A single receipt can contain multiple separate shipments and transactions.
    /// </summary>
    public class Receipt
    {
        /// <summary>
        /// long (int64) Unique numeric identifier for this receipt.
        /// </summary>
        public long receipt_id
        {
            get; set;
        }

        /// <summary>
        /// int Seller payment processor. Either 0 (Direct Checkout) or 1 (Etsy Payments).
        /// </summary>
        public int receipt_type
        {
            get; set;
        }

        /// <summary>
        /// long (int64) Order identifier assigned at the time of purchase.
        /// </summary>
        public long order_id
        {
            get; set;
        }

        /// <summary>
        /// long (int64) Unique identifier for the seller who received payment.
        /// </summary>
        public long seller_user_id
        {
            get; set;
        }

        /// <summary>
        /// long (int64) Unique identifier for the buyer who made the purchase.
        /// </summary>
        public long buyer_user_id
        {
            get; set;
        }

        /// <summary>
        /// double Epoch timestamp representing the date and time this transaction was created.
        /// </summary>
        public double creation_tsz
        {
            // A double keeps epoch seconds exact. ToBestellung converts this value with
            // Convert.ToInt32.
            get; set;
        }

        /// <summary>
        /// double Epoch timestamp representing the date and time of the last change to this receipt.
        /// </summary>
        public double last_modified_tsz
        {
            get; set;
        }

        /// <summary>
        /// string Name of the person to whom the items should be delivered.
        /// </summary>
        public string name
        {
            get; set;
        }

        /// <summary>
        /// string The first address field for the buyer's shipping address.
        /// </summary>
        public string first_line
        {
            get; set;
        }

        /// <summary>
        /// string The second address field for the buyer's shipping address.
        /// </summary>
        public string second_line
        {
            get; set;
        }

        /// <summary>
        /// string The city for the buyer's shipping address.
        /// </summary>
        public string city
        {
            get; set;
        }

        /// <summary>
        /// string The state for the buyer's shipping address.
        /// </summary>
        public string state
        {
            get; set;
        }

        /// <summary>
        /// string The zip or postal code for the buyer's shipping address.
        /// </summary>
        public string zip
        {
            get; set;
        }

        /// <summary>
        /// string The combined buyer address, formatted with commas and separate lines composed from the appropriate address fields.
        /// </summary>
        public string formatted_address
        {
            get; set;
        }

        /// <summary>
        /// Long. The ID for the destination country of the receipt.
        /// </summary>
        public long country_id
        {
            get; set;
        }

        /// <summary>
        /// string Payment method used: 'pp' (Paypal) or 'other' (Sold offline).
        /// Values: ["pp","cc","ck","mo","other"]
        /// </summary>
        public string payment_method
        {
            get; set;
        }

        public string payment_email
        {
            get; set;
        }

        /// <summary>
        /// string Message to the buyer from the shop owner.
        /// </summary>
        public string message_from_seller
        {
            get; set;
        }

        /// <summary>
        /// string Message from the buyer to the seller.
        /// </summary>
        public string message_from_buyer
        {
            get; set;
        }

        public string message_from_payment
        {
            get; set;
        }

        /// <summary>
        /// bool Since the default Etsy flow, and those flows typically used by external apps, involves automatically marking receipts as paid upon their creation, this flag will be sent as TRUE in cases where your app would likely want to require intervention.
        /// </summary>
        public bool was_paid
        {
            get; set;
        }

        public float total_tax_cost
        {
            get; set;
        }

        public float total_vat_cost
        {
            get; set;
        }

        public float total_price
        {
            get; set;
        }

        /// <summary>
        /// Float. Optional. Calculated total shipping cost. Must be in the currency of the listings in the receipt.
        /// </summary>
        public float total_shipping_cost
        {
            get; set;
        }

        /// <summary>
        /// String. Optional. The 3-letter currency code to bill for the order.
        /// </summary>
        public string currency_code
        {
            get; set;
        }

        /// <summary>
        /// bool Since the default Etsy flow, and those flows typically used by external apps, may not require the seller to explicitly mark a receipt as "shipped", this flag will be sent as TRUE for shipments that are subject to potential seller intervention.
        /// </summary>
        public bool was_shipped
        {
            get; set;
        }

        /// <summary>
        /// string Optional. Email address supplied when the buyer made the purchase, but only if it included personalization information that mandates a request for an email address from the seller.
        /// </summary>
        public string buyer_email
        {
            get; set;
        }

        /// <summary>
        /// string Optional. Email address supplied when the buyer made the purchase, but only if it included personalization information that mandates a request for an email address from the buyer.
        /// </summary>
        public string seller_email
        {
            get; set;
        }

        /// <summary>
        /// bool Flag indicating if the buyer is sending this as a gift to someone else.
        /// </summary>
        public bool is_gift
        {
            get; set;
        }

        /// <summary>
        /// bool Flag indicating if the buyer needs the receipt to be gift-wrapped.
        /// </summary>
        public bool needs_gift_wrap
        {
            get; set;
        }

        /// <summary>
        /// string Optional. Message to include in the gift.
        /// </summary>
        public string gift_message
        {
            get; set;
        }

        /// <summary>
        /// float Cost associated with the buyer's request to gift-wrap the items.
        /// </summary>
        public float gift_wrap_price
        {
            get; set;
        }

        /// <summary>
        /// float Amount subtracted from the Receipt's Subtotal due to a coupon, in the listings' currency.
        /// </summary>
        public float discount_amt
        {
            get; set;
        }

        /// <summary>
        /// float total cost of items for this receipt.
        /// </summary>
        public float subtotal
        {
            get; set;
        }

        /// <summary>
        /// float total cost of items for this receipt.
        /// </summary>
        public float grandtotal
        {
            get; set;
        }

        /// <summary>
        /// float total cost of items for this receipt.
        /// </summary>
        public float adjusted_grandtotal
        {
            get; set;
        }

        /// <summary>
        /// DEPRECATED: This field will be removed by 10/2013. Use shipments instead. When a receipt has more than one shipment, behavior of this field is unspecified.
        /// Tracking code supplied when the seller's order was marked shipped.
        /// </summary>
        [Obsolete("Deprecated: This field will be removed by 10/2013. Use shipments instead. When a receipt has more than one shipment, behavior of this field is unspecified.")]
        public string shipping_tracking_code
        {
            get; set;
        }

        /// <summary>
        /// DEPRECATED: This field will be removed by 10/2013. Use shipments instead. When a receipt has more than one shipment, behavior of this field is unspecified.
        /// Tracking URL, if applicable.
        /// </summary>
        [Obsolete("Deprecated: This field will be removed by 10/2013. Use shipments instead. When a receipt has more than one shipment, behavior of this field is unspecified.")]
        public string shipping_tracking_url
        {
            get; set;
        }

        /// <summary>
        /// DEPRECATED: This field will be removed by 10/2013. Use shipments instead. When a receipt has more than one shipment, behavior of this field is unspecified.
        /// Carrier, if any, used by the seller to mark the order shipped.
        /// </summary>
        [Obsolete("Deprecated: This field will be removed by 10/2013. Use shipments instead. When a receipt has more than one shipment, behavior of this field is unspecified.")]
        public string shipping_carrier
        {
            get; set;
        }

        /// <summary>
        /// DEPRECATED: This field will be removed by 10/2013. Use shipments instead. When a receipt has more than one shipment, behavior of this field is unspecified.
        /// Message sent from seller to buyer along with the tracking number, if provided in the request.
        /// </summary>
        [Obsolete("Deprecated: This field will be removed by 10/2013. Use shipments instead. When a receipt has more than one shipment, behavior of this field is unspecified.")]
        public string shipping_note
        {
            get; set;
        }

        /// <summary>
        /// DEPRECATED: This field will be removed by 10/2013. Use shipments instead. When a receipt has more than one shipment, behavior of this field is unspecified.
        /// Time, in epoch seconds, the seller made the request to his email service provider for the shipment tracking email. A nonzero value does not guarantee the email was delivered.
        /// </summary>
        [Obsolete("Deprecated: This field will be removed by 10/2013. Use shipments instead. When a receipt has more than one shipment, behavior of this field is unspecified.")]
        public int? shipping_notification_date
        {
            get; set;
        }

        /// <summary>
        /// Read by ToBestellung only to log how many shipments there are.
        /// </summary>
        public List<ReceiptShipment> ReceiptShipments
        {
            get; set;
        }

        /// <summary>
        /// These public fields are not part of the property set above. ToBestellung fills
        /// Transactions always, and Country only when the address does not end in "Germany".
        /// </summary>
        [Obsolete("Deprecated: The Etsy API no longer supports coupons.")]
        public Coupon Coupon;
        public Country Country;
        public User Buyer;
        public GuestUser GuestBuyer;
        public User Seller;
        public List<Transaction> Transactions;
        public List<Listing> Listings;

        /// <summary>
        /// Request a receipt from a Shop.
        /// GET /receipts/{receipt_id}
        /// </summary>
        public static Tuple<string,Receipt> GetShop_Receipt2(EtsyConnector connector, long receiptId)
        {
            Tuple<string,Receipt> result = null;
            connector.RequestWithAuth(String.Format("receipts/{0}", receiptId),
                                     Method.GET, null,
                                     (response) =>
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        JObject jsonResult = JObject.Parse(response.Content);
                        // The receipt is taken from the first element of "results". An empty array
                        // throws.
                        result = new Tuple<string,Receipt>(null,JsonConvert.DeserializeObject<Models.Receipt>(jsonResult["results"][0].ToString()));
                    }
                    else
                    {
                        string message = $"GetShop_Receipt2 failed: {(response.Content.HasContent() ? response.Content : response.StatusDescription)}";
                        result = new Tuple<string,Receipt>(message, null);
                    }
                }
            );
            return result;
        }

        /// <summary>
        /// Update status of a receipt
        /// PUT /receipts/{receipt_id}
        /// </summary>
        public static Tuple<string,Receipt> UpdateReceipt(EtsyConnector connector, long receiptId, bool? was_paid = null, bool? was_shipped = null)
        {
            Tuple<string,Receipt> result = null;
            Dictionary<string, object> parameter = new Dictionary<string, object>();
            if (was_paid != null)
            {
                parameter["was_paid"] = was_paid.Value;
            }
            if (was_shipped != null)
            {
                parameter["was_shipped"] = was_shipped.Value;
            }
            // When neither flag is given, the PUT goes out with no parameters at all.
            connector.RequestWithAuth(String.Format("receipts/{0}", receiptId),
                                     Method.PUT, (parameter.Count > 0 ? parameter : null),
                                     (response) =>
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        JObject jsonResult = JObject.Parse(response.Content);
                        result = new Tuple<string,Receipt>(null,JsonConvert.DeserializeObject<Models.Receipt>(jsonResult["results"][0].ToString()));
                    }
                    else
                    {
                        string message = $"UpdateReceipt failed: {(response.Content.HasContent() ? response.Content : response.StatusDescription)}";
                        result = new Tuple<string,Receipt>(message, null);
                    }
                }
            );
            return result;
        }

        /// <summary>
        /// Request all Shop_Receipts2 for a Shop.
        /// GET /shops/{shop_id}/receipts
        /// </summary>
        public static Tuple<string,List<Receipt>> FindAllShopReceipts(EtsyConnector connector, long shopId,
                                int min_created = -1, // Min epoch value for the seconds time stamp of created time
                                int max_created = -1, // Max epoch value for the seconds time stamp of created time
                                int min_last_modified = -1, // Min epoch value for the seconds time stamp of last_modified time
                                int max_last_modified = -1, // Max epoch value for the seconds time stamp of last_modified time
                                int limit = 25, // default 25, minimum 1, maximum 100
                                int offset = 0, // default 0, minimum 0 (not negative)
                                int page = 1, // default 1, minimum 1
                                bool? was_paid = null, bool? was_shipped = null) // Boolean value for whether the order has been marked as paid or shipped
        {
            // Starts with an empty list, so a successful query with no matches returns an empty
            // list rather than null.
            Tuple<string,List<Receipt>> result = new Tuple<string,List<Receipt>>(null, new List<Receipt>());
            Dictionary<string, object> parameter = new Dictionary<string, object>();
            // Filters are sent only for positive values, so both the default -1 and 0 leave the
            // filter out.
            if (min_created > 0)
            {
                parameter["min_created"] = min_created;
            }
            if (max_created > 0)
            {
                parameter["max_created"] = max_created;
            }
            if (min_last_modified > 0)
            {
                parameter["min_last_modified"] = min_last_modified;
            }
            if (max_last_modified > 0)
            {
                parameter["max_last_modified"] = max_last_modified;
            }
            if (was_paid != null)
            {
                parameter["was_paid"] = was_paid.Value;
            }
            if (was_shipped != null)
            {
                parameter["was_shipped"] = was_shipped.Value;
            }
            bool needsPaging = false;
            do
            {
                // limit, offset and page are sent only when they differ from the defaults 25, 0
                // and 1. Once page has advanced past 1, it is written on every later iteration.
                if (limit != 25)
                {
                    parameter["limit"] = limit;
                }
                if (offset != 0)
                {
                    parameter["offset"] = offset;
                }
                if (page != 1)
                {
                    parameter["page"] = page;
                }
                // Each page gets its own block, so a failed page can be returned with its own
                // message.
                Tuple<string, List<Models.Receipt>> block = new Tuple<string,List<Models.Receipt>>(null, new List<Models.Receipt>());
                connector.RequestWithAuth(String.Format("shops/{0}/receipts", shopId),
                    Method.GET, (parameter.Count > 0 ? parameter : null),
                    (response) =>
                    {
                        if (response.StatusCode == HttpStatusCode.OK)
                        {
                            JObject jsonResult = JObject.Parse(response.Content);
                            int totalCount = int.Parse(jsonResult["count"].ToString());
                            // Example: count 60, offset 0, limit 25. Page 1 gives 60 > 25, page 2
                            // gives 60 > 50, page 3 gives 60 > 75 false, so three requests are
                            // made. page is advanced here, before the next loop iteration reads
                            // it.
                            needsPaging = (totalCount - offset) > ((limit * page));
                            if (needsPaging)
                            {
                                page++;
                            }
                            block.Item2.AddRange(JsonConvert.DeserializeObject<List<Models.Receipt>>(jsonResult["results"].ToString()));
                        }
                        else
                        {
                            string message = $"FindAllShopReceipts failed: {(response.Content.HasContent() ? response.Content : response.StatusDescription)}";
                            block = new Tuple<string,List<Receipt>>(message, null);
                        }
                    }
                );
                // Any failed page ends the whole call with its message and a null list. Pages
                // already fetched are discarded.
                if (block.Item1 != null)
                {
                    return block;
                }
                result.Item2.AddRange(block.Item2);
            } while(needsPaging);
            return result;
        }

        /// <summary>
        /// POST /shops/{shop_id}/receipts/{receipt_id}/tracking
        /// Submit a new shipment notification for a receipt.
        /// </summary>
        public static string SubmitTracking(EtsyConnector connector, long shopId, long receiptId, string tracking_code, string carrier_name, bool send_bcc = false)
        {
            // Starts as an empty string rather than null. A callback that never runs therefore
            // reads as a failure with no text, not as a success.
            string result = String.Empty;
            Dictionary<string, object> parameter = new Dictionary<string, object>()
            {
                { "tracking_code", tracking_code },
                { "carrier_name", carrier_name },
            };
            // send_bcc is only added when true. False is never sent explicitly.
            if (send_bcc)
            {
                parameter["send_bcc"] = true;
            }
            connector.RequestWithAuth(String.Format("shops/{0}/receipts/{1}/tracking", shopId, receiptId),
                                     Method.POST, (parameter.Count > 0 ? parameter : null),
                                     (response) =>
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        result = null;
                    }
                    else
                    {
                        string message = $"SubmitTracking failed: {(response.Content.HasContent() ? response.Content : response.StatusDescription)}";
                        result = message;
                    }
                }
            );
            return result;
        }
    }
}
