/*
 * Adds two members to the Etsy connector: a bare request helper for the OAuth handshake, and a
 * cleanup that removes Etsy listings no local article refers to. The cleanup collects the
 * ShopArtId values of this shop's articles, then deactivates every unmatched active listing and
 * deletes every unmatched draft. A failing list call only logs a warning; the loops then run over
 * an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Marketplace.Etsy.Models;
using RestSharp;
using RestSharp.Authenticators;

namespace Draderel.Marketplace.Etsy
{
	public partial class EtsyConnector
	{
		/// <summary>
		/// OAuth handshake call (request/access token): signed only with the authenticator given, no
		/// language parameter.
		/// </summary>
		public void RequestAuth(string resource, Method method, Dictionary<string, object> parameters,
			Action<IRestResponse> restResponse, IAuthenticator authenticator = null)
		{
			// A new client for each call; a null authenticator sends the request unsigned.
			var client = new RestClient(BASE_URL) { Authenticator = authenticator };
			var restRequest = new RestRequest(resource, method);
			if (parameters != null)
			{
				foreach (var kvp in parameters)
				{
					restRequest.AddParameter(kvp.Key, kvp.Value);
				}
			}

			// ServicePointManager.SecurityProtocol applies to the whole process, so every other
			// request made during this call uses the widened protocol set until the original value
			// is restored.
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
			var response = client.Execute(restRequest);
			ServicePointManager.SecurityProtocol = _originalSecurityProtocolType;

			// The callback runs synchronously with whatever response came back; RestSharp's
			// Execute records transport failures in the response rather than throwing.
			restResponse(response);
		}

		/// <summary>
		/// Listings on Etsy that no article of this shop is linked to: active ones are set inactive,
		/// drafts are deleted.
		/// </summary>
		public void CleanEtsyNow()
		{
			// Listing ids are compared as strings, so ShopArtId must hold the listing id in its
			// plain ToString form; null ids are dropped before the set is built.
			var known = new HashSet<string>(unicorn.Select<UArtikel>().Where(UArtikel.Columns.ShopId, Shop.Id).Execute()
				.Select(a => a.ShopArtId).Where(id => id != null));
			var shopId = _etsyShopSettings.EtsyShopId;

			var active = Listing.FindAllShopListingsActive(this, shopId);
			if (active.Item1 != null) Log.Warning("CleanEtsyNow: " + active.Item1, Shop);
			foreach (var listing in active.Item2 ?? new List<Listing>())
			{
				if (known.Contains(listing.listing_id.ToString())) continue;
				// Only state.inactive and language.de are set explicitly; every other argument is
				// passed as null or -1.
				var result = Listing.UpdateListing(
					this, listing.listing_id, null, null, null, null, null, null, null, -1, -1, state.inactive,
					null, null, null, null, null, null, null, null, -1, -1, null, null, null, null, null,
					null, null, -1, -1, -1, language.de);
				if (result.Item1 != null) Log.Warning("CleanEtsyNow: " + result.Item1, Shop);
				else Log.Info("CleanEtsyNow: listing {0} set inactive", listing.listing_id);
			}

			// Drafts are deleted outright rather than deactivated; one failed delete is logged and
			// the loop carries on.
			var drafts = Listing.FindAllShopListingsDraft(this, shopId);
			if (drafts.Item1 != null) Log.Warning("CleanEtsyNow: " + drafts.Item1, Shop);
			foreach (var listing in drafts.Item2 ?? new List<Listing>())
			{
				if (known.Contains(listing.listing_id.ToString())) continue;
				var error = Listing.DeleteListing(this, listing.listing_id);
				if (error != null) Log.Warning("CleanEtsyNow: " + error, Shop);
				else Log.Info("CleanEtsyNow: draft {0} deleted", listing.listing_id);
			}
		}
	}
}
