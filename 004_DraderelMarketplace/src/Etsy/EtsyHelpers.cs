using System;
using System.Globalization;
using Draderel.Marketplace.Etsy.Models;
using Newtonsoft.Json.Linq;

namespace Draderel.Marketplace.Etsy
{
	public static class EtsyHelpers
	{
		/// <summary>
		/// An offering's price as a plain amount: a Money object (amount / divisor, as JSON or typed) or a number; none is 0.
		/// </summary>
		public static decimal ToUnicornPrice(object price)
		{
			switch (price)
			{
				case null: return 0m;
				case Money money: return money.divisor == 0 ? money.amount : (decimal)money.amount / money.divisor;
				case JObject json: return ToUnicornPrice(json.ToObject<Money>());
				case JValue value: return ToUnicornPrice(value.Value);
				case string text: return decimal.Parse(text, CultureInfo.InvariantCulture);
				default: return Convert.ToDecimal(price, CultureInfo.InvariantCulture);
			}
		}
	}
}
