using System;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;

namespace Draderel.Marketplace.Wayfair
{
	/// <summary>
	/// Drop-ship exchange over the supplier's FTP: orders, shipping notices and inventory each have a folder.
	/// </summary>
	public class WayfairConnector : MarketplaceConnector
	{
		public WayfairConnector(UShop shop) : base(shop, "Wayfair")
		{
		}

		public string OrderPath => "/orders";
		public string ShippingPath => "/shipping";
		public string InventoryPath => "/inventory";

		public override bool ValidateCredentials(ShopSettings shopSettings)
		{
			var access = shopSettings?.Access?.To<WayfairAccess>();
			return access != null && ValidateCredentials(access.Host, access.Port, access.User, access.Password, true, access.SupplierId);
		}

		/// <summary>
		/// (host, port, user, password, ftps, supplier id): the FTP login must succeed.
		/// </summary>
		public override bool ValidateCredentials(object param1, object param2, object param3, object param4, object param5,
			object param6 = null, object param7 = null, object param8 = null, object param9 = null, object param10 = null)
		{
			try
			{
				return FtpCheck.CanLogin(param1?.ToString(), Convert.ToInt32(param2 ?? 21), param3?.ToString(), param4?.ToString(), param5 as bool? ?? false);
			}
			catch (Exception e)
			{
				Log.Warning(e, Shop);
				return false;
			}
		}
	}
}
