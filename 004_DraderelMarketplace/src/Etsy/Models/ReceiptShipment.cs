using System;
using RestSharp;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace Draderel.Marketplace.Etsy.Models
{
    /// <summary>
    /// One shipment of a receipt; a receipt can have several. notification_date is an int, so it
    /// holds epoch values only up to 2147483647.
    /// </summary>
    public class ReceiptShipment
    {
        /// <summary>
        /// String. Optional. Carrier used to deliver this shipment.
        /// </summary>
        public string carrier_name {
        	get; set;
        }

        /// <summary>
        /// Long. Required. Numeric ID for this shipment.
        /// </summary>
        public long receipt_shipping_id
        {
        	get; set;
        }

        /// <summary>
        /// String. Required. Tracking Code for this shipment.
        /// </summary>
        public string tracking_code {
        	get; set;
        }

        /// <summary>
        /// String. Optional. Tracking URL for this shipment.
        /// </summary>
        public string tracking_url {
        	get; set;
        }

        /// <summary>
        /// String. Optional. Note of appreciation to the payer that may include links for handling possible exchanges.
        /// </summary>
        public string buyer_note {
        	get; set;
        }

        /// <summary>
        /// Int. Required. Epoch timestamp for the date/time the buyer was notified about this shipment's tracking information.
        /// </summary>
        public int notification_date {
        	get; set;
        }
    }
}
