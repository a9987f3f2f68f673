/*
 * Reads the merchant's warehouses from the v3 API with the bearer token of the shop's WishAccess.
 * The token is used as stored and is not renewed here.
 */
using System;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Settings.Shops;
using Draderel.Marketplace.Wish.Models;
using Newtonsoft.Json;
using RestSharp;

namespace Draderel.Marketplace.Wish
{
	/// <summary>
	/// Merchant API v3 (JSON, bearer token) for what v2 lacks: the warehouses.
	/// </summary>
	public class WishApiV3
	{
		private readonly WishAccess _access;

		public WishApiV3(WishShopSettings settings)
		{
			_access = settings.Access.To<WishAccess>();
		}

		public WishWarehouseList ListWarehouses()
		{
			var client = new RestClient(WishConnector.BaseUrl.TrimEnd('/') + "/v3/");
			var request = new RestRequest("warehouses", Method.GET);
			request.AddHeader("Authorization", "Bearer " + _access?.AccessToken);
			var response = client.Execute(request);
			try
			{
				// Failures still return a list object with code -1. An empty body gives the status
				// description as the message; content that cannot be parsed gives the transport
				// error or the exception text.
				return JsonConvert.DeserializeObject<WishWarehouseList>(response.Content) ?? new WishWarehouseList { code = -1, message = response.StatusDescription };
			}
			catch (Exception e)
			{
				return new WishWarehouseList { code = -1, message = response.ErrorMessage ?? e.Message };
			}
		}
	}
}
