/*
 * Models adjustments made to a payment and collects all of them across pages.
 * FindPaymentAdjustments loops and sends limit, offset and page only when they differ from 25, 0
 * and 1. It reads the total count from each 200 response to decide whether to fetch another page,
 * and appends each page to one accumulated list. An error on any page ends the loop and returns
 * that error with a null list, dropping the pages already read.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;

namespace Draderel.Marketplace.Etsy.Models
{
    public class PaymentAdjustment
    {
        public Int64 payment_adjustment_id { get; set; }
        public Int64 payment_id { get; set; }
        public string status { get; set; } // maxLength=32 pattern=^[a-z_]+$ confStr=paymentStatus
        public Int64 is_success { get; set; }
        public Int64 user_id { get; set; }
        public string reason_code { get; set; }
        public int total_adjustment_amount { get; set; }
        public int shop_total_adjustment_amount { get; set; }
        public int buyer_total_adjustment_amount { get; set; }
        public int total_fee_adjustment_amount { get; set; } //money-scale=2
        public double create_date { get; set; }
        public double update_date { get; set; }
        

        public static Tuple<string, List<PaymentAdjustment>> FindPaymentAdjustments(EtsyConnector connector, long paymentId, int limit = 25, int offset = 0, int page = 1)
        {
            Tuple<string, List<PaymentAdjustment>> superTuple = new Tuple<string, List<PaymentAdjustment>>(null, new List<PaymentAdjustment>());

            string requestString = $"payments/{paymentId}/adjustments";

            bool needsPaging = false;
            Dictionary<string, object> optionalDict = new Dictionary<string, object>();

            do
            {
                // optionalDict lives outside the loop, so once page moves past 1 its key stays and
                // is overwritten on each pass.
                if (limit != 25) optionalDict["limit"] = limit;
                if (offset != 0) optionalDict["offset"] = offset;
                if (page != 1) optionalDict["page"] = page;
                Tuple<string, List<PaymentAdjustment>> tuple = new Tuple<string, List<PaymentAdjustment>>(null, new List<PaymentAdjustment>());

                connector.RequestWithAuth(requestString, Method.GET, optionalDict.Count > 0 ? optionalDict : null, (response) =>
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        JObject data = JObject.Parse(response.Content);

                        int count = int.Parse(data["count"].ToString());
                        // More pages remain while count minus offset exceeds the rows covered so
                        // far. With count 60, limit 25 and offset 0: page 1 gives 60 > 25, page 2
                        // gives 60 > 50, and page 3 gives 60 > 75, which is false, so three
                        // requests are made.
                        needsPaging = (count - offset > limit * page);
                        if (needsPaging) page++;

                        tuple.Item2.AddRange(JsonConvert.DeserializeObject<List<PaymentAdjustment>>(data["results"].ToString()));
                    }
                    else
                    {
                        string error = "FindPaymentAdjustments failed: " + (!response.Content.HasContent() ? response.StatusDescription : response.Content);
                        tuple = new Tuple<string, List<PaymentAdjustment>>(error, null);
                    }
                });

                // A failed page returns at once, before its null list could reach AddRange.
                if (tuple.Item1 != null) return tuple;

                superTuple.Item2.AddRange(tuple.Item2);

            } while (needsPaging);

            return superTuple;
        }
    }
}
