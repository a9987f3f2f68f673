/*
 * Models the line items of one payment adjustment and gathers them across pages with the same
 * count-based paging as FindPaymentAdjustments. Unlike that method it returns a plain list and
 * never reports errors to the caller. A failed page is logged as a warning tagged with the Etsy
 * marketplace, and the items read from earlier pages are returned.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net;
using RestSharp;
using Draderel.Common.Logging;
using Draderel.Common.Interface;

namespace Draderel.Marketplace.Etsy.Models
{
    public class PaymentAdjustmentItem
    {
        public Int64 payment_adjustment_item_id { get; set; }
        public Int64 payment_adjustment_id { get; set; }
        public string adjustment_type { get; set; } // maxLength=32 pattern=^[a-z_]+$
        public int amount { get; set; } // money-scale=2
        public Int64? transaction_id { get; set; }
        public double create_date { get; set; }
        

        public static IList<PaymentAdjustmentItem> FindPaymentAdjustmentItem(EtsyConnector connector, long paymentId, long paymentAdjustmentId, int limit = 25, int offset = 0, int page = 1)
        {
            List<PaymentAdjustmentItem> paymentAdjustmentItems = new List<PaymentAdjustmentItem>();

            string requestString = $"payments/{paymentId}/adjustments/{paymentAdjustmentId}/items";

            bool needsPaging = false;
            Dictionary<string, object> optionalDict = new Dictionary<string, object>();

            do
            {
                if (limit != 25) optionalDict["limit"] = limit;
                if (offset != 0) optionalDict["offset"] = offset;
                if (page != 1) optionalDict["page"] = page;

                connector.RequestWithAuth(requestString, Method.GET, optionalDict.Count > 0 ? optionalDict : null, (response) =>
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        JObject data = JObject.Parse(response.Content);

                        int count = int.Parse(data["count"].ToString());
                        // With count 30, limit 25 and offset 0, page 1 gives 30 > 25 and page 2
                        // gives 30 > 50, which is false, so two requests are made.
                        needsPaging = (count - offset > limit * page);
                        if (needsPaging) page++;

                        // Json.NET builds a List behind the requested IList, and its items are
                        // appended to the running list.
                        paymentAdjustmentItems.AddRange(JsonConvert.DeserializeObject<IList<PaymentAdjustmentItem>>(data["results"].ToString()));
                    }
                    else
                    {
                        // Must be cleared here, because a true value left over from the previous
                        // page would repeat the failing request in an endless loop.
                        needsPaging = false;
                        string error = "FindPaymentAdjustmentItem failed: " + (!response.Content.HasContent() ? response.StatusDescription : response.Content);                        
                        Log.Warning(error, new object[] { Marketplaces.Etsy });
                    }
                });
            } while (needsPaging);

            return paymentAdjustmentItems;
        }
    }
}
