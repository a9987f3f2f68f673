/*
 * Shapes of the v3 warehouse answer, {code, message, data}. ToWishWarehouse turns each entry into
 * the settings' WishWarehouse, replacing a null id, name or country list with an empty value.
 */
using System.Collections.Generic;
using Draderel.Common.Settings.Shops;

namespace Draderel.Marketplace.Wish.Models
{
	public class WishWarehouseList
	{
		public int code { get; set; }
		public string message { get; set; }
		/// <summary>
		/// A response without a data field keeps this empty list.
		/// </summary>
		public List<WishWarehouseData> data { get; set; } = new List<WishWarehouseData>();
	}

	public class WishWarehouseData
	{
		public string id { get; set; }
		public string name { get; set; }
		public string type { get; set; }
		public List<string> destination_countries { get; set; } = new List<string>();

		public WishWarehouse ToWishWarehouse() => new WishWarehouse
		{
			Id = id ?? string.Empty,
			WarehouseName = name ?? string.Empty,
			Type = (name ?? string.Empty).Equals("STANDARD") ? WishWarehouse.WishWarehouseType.Standard : WishWarehouse.WishWarehouseType.Express,
			DestinationCountries = destination_countries ?? new List<string>()
		};
	}
}
