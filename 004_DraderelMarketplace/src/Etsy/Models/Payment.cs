/*
 * Models an Etsy payment record and loads the payments tied to one shop receipt.
 * FindShopPaymentByReceipt sends a single authorized GET. On a 200 it replaces its empty starting
 * list with the deserialized results. On any other status it logs a warning against the given
 * UShop and returns the empty list, so callers cannot tell a failed request from a receipt with no
 * payments.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net;
using Draderel.Common.Database.Unicorn;
using RestSharp;
using Draderel.Common.Logging;

namespace Draderel.Marketplace.Etsy.Models
{
    public class Payment
    {
        public Int64 payment_id { get; set; }
        public Int64 buyer_user_id { get; set; }
        public Int64 shop_id { get; set; }
        public Int64 receipt_id { get; set; }
        /// <summary>
        /// An integer count of hundredths per the money-scale note, so 1250 stands for 12.50 in the
        /// payment's currency.
        /// </summary>
        public int amount_gross { get; set; } // money-scale=2
        public int amount_fees { get; set; } // money-scale=2
        public int amount_net { get; set; } // money-scale=2
        public int posted_gross { get; set; } // money-scale=2
        public int posted_fees { get; set; } // money-scale=2
        public int posted_net { get; set; } // money-scale=2
        public int? adjusted_gross { get; set; } // money-scale=2 Default=0
        public int? adjusted_fees { get; set; } // money-scale=2 Default=0
        public int? adjusted_net { get; set; } // money-scale=2 Default=0
        public string currency { get; set; } // maxLength=4 pattern=^[A-Z]{3}$ Default:"USD"
        public string shop_currency { get; set; } // maxLength=4 pattern=^[A-Z]{3}$ Default:"USD"
        public string buyer_currency { get; set; } // maxLength=4 pattern=^[A-Z]{3}$ Default:"USD"
        public Int64 shipping_user_id { get; set; }
        public Int64 shipping_address_id { get; set; }
        public Int64 billing_address_id { get; set; }
        public string status { get; set; } // maxLength=32 pattern=^[a-z_]+$ confStr=paymentStatus
        public double? shipped_date { get; set; }
        public double create_date { get; set; }
        public double update_date { get; set; }

        /// <summary>
        /// shopId builds the path; shop is used only to tag the warning log.
        /// </summary>
        public static List<Payment> FindShopPaymentByReceipt(EtsyConnector connector, long shopId, long receiptId, UShop shop)
        {
            List<Payment> payments = new List<Payment>();

            string requestString = string.Format("shops/{0}/receipts/{1}/payments", shopId, receiptId);

            connector.RequestWithAuth(requestString, Method.GET, null, (response) =>
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    JObject data = JObject.Parse(response.Content);
                    // Replaces the list wholesale; no limit, offset or page parameters are sent.
                    payments = JsonConvert.DeserializeObject<List<Payment>>(data["results"].ToString());
                }
                else
                {
                    string error = "FindShopPaymentByReceipt failed: " + (!response.Content.HasContent() ? response.StatusDescription : response.Content);                    
                    Log.Warning(error, shop);
                }
            });

            return payments;
        }
    }
}
