using System;
using System.Xml.Serialization;
namespace Draderel.Marketplace.Etsy.Models
{         
    /// <summary>
    /// The Money object includes the amount, divisor, and currency_code fields to
    /// represent an amount of currency. A divisor is used to allow two decimal 
    /// places of precision(or as many decimal places as you need) while using 
    /// integer money values. As an example, the following object would represent 
    /// one dollar and thirty-five cents: 
    /// 
    /// { "amount": 135, "divisor": 100, "currency_code": "USD"} 
    /// </summary>
    public class Money
    {
        /// <summary>
        /// The value is amount divided by divisor: 2599 over 100 is 25.99. Both are int, so cast to
        /// decimal before dividing or the fraction is lost.
        /// </summary>
        public int amount { get; set; }
        public int divisor { get; set; }
        public string currency_code { get; set; }
        public string formatted_raw { get; set; }
        public string formatted_short { get; set; }
        public string formatted_long { get; set; }
        [Obsolete("Deprecated: Replaced by \"before_conversion\" (to be removed 15 February 2017).")]
        public string original_currency_code { get; set; }
        /// <summary>
        /// The amount before currency conversion, in the same shape.
        /// </summary>
        public Money before_conversion { get; set; }
    }
}
