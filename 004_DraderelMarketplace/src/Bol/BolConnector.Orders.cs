/*
 * Reads the open orders from the Bol retailer API that the retailer fulfils itself. It gets a
 * client-credentials token, pages through the order summaries until a page comes back empty, and
 * fetches each order in full before mapping it to a Bestellung. If one order fails to load or
 * convert, it is logged and skipped. If the token or a page request fails, paging stops and the
 * orders collected so far are returned.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Net;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Utils;
using Newtonsoft.Json.Linq;
using RestSharp;
using RestSharp.Authenticators;

namespace Draderel.Marketplace.Bol
{
	/// <summary>
	/// Retailer API: client-credentials token (login = client id, password = secret), open orders of the
	/// retailer's own fulfilment, each read in full.
	/// </summary>
	public partial class BolConnector
	{
		/// <summary>
		/// App settings can override both hosts, and the public Bol hosts are used when no setting
		/// is present.
		/// </summary>
		private static string LoginUrl => ConfigurationManager.AppSettings["BolLoginUrl"] ?? "https://login.bol.com/";
		private static string BaseUrl => ConfigurationManager.AppSettings["BolBaseUrl"] ?? "https://api.bol.com/retailer/";
		/// <summary>
		/// This is sent as the Accept header, which selects version 9 of the retailer API's JSON
		/// format.
		/// </summary>
		private const string MediaType = "application/vnd.retailer.v9+json";

		/// <summary>
		/// Any status other than 200 throws, using the response body when there is one and the
		/// status description otherwise. On success the token is the access_token field of the JSON
		/// answer.
		/// </summary>
		private string GetToken()
		{
			var client = new RestClient(LoginUrl) { Authenticator = new HttpBasicAuthenticator(_access.Login, _access.Password) };
			var request = new RestRequest("token", Method.POST);
			request.AddQueryParameter("grant_type", "client_credentials");
			var response = client.Execute(request);
			if (response.StatusCode != HttpStatusCode.OK)
			{
				throw new Exception($"Bol token: {(response.Content.HasContent() ? response.Content : response.StatusDescription)}");
			}
			return JObject.Parse(response.Content)["access_token"].ToString();
		}

		/// <summary>
		/// A new RestClient is made for each call, and the same bearer token is used for every
		/// request in one GetBestellungen run.
		/// </summary>
		private JObject Get(string token, string resource)
		{
			var request = new RestRequest(resource, Method.GET);
			request.AddHeader("Authorization", "Bearer " + token);
			request.AddHeader("Accept", MediaType);
			var response = new RestClient(BaseUrl).Execute(request);
			if (response.StatusCode != HttpStatusCode.OK)
			{
				throw new Exception($"Bol {resource}: {(response.Content.HasContent() ? response.Content : response.StatusDescription)}");
			}
			return JObject.Parse(response.Content);
		}

		private List<Bestellung> GetBestellungen()
		{
			var result = new List<Bestellung>();
			try
			{
				var token = GetToken();
				// The loop has no bound. It ends when a page has no orders array or an empty one.
				// An exception from Get leaves the loop through the outer catch, which keeps the
				// orders already added.
				for (var page = 1; ; page++)
				{
					var orders = Get(token, $"orders?fulfilment-method=FBR&status=OPEN&page={page}")["orders"] as JArray;
					if (orders == null || orders.Count == 0) break;
					foreach (var summary in orders)
					{
						try
						{
							// Each summary costs one more request, because the list entries are
							// read in full by their orderId.
							result.Add(ToBestellung(Get(token, $"orders/{summary["orderId"]}")));
						}
						catch (Exception e)
						{
							Log.Warning("Could not convert order", Shop);
							Log.Warning(e, Shop);
						}
					}
				}
			}
			catch (Exception e)
			{
				Log.Warning(e, Shop);
			}
			return result;
		}

		/// <summary>
		/// This is null-safe both ways: a null token or a missing field gives null instead of
		/// throwing.
		/// </summary>
		private static string S(JToken token, string name) => token?[name]?.ToString();

		/// <summary>
		/// The house number and its extension are joined with no separator, so "12" and "A" give
		/// "12A". With both missing the result is an empty string, not null.
		/// </summary>
		private static Adresse Adresse(JToken details)
			=> OrderAddress.Adresse(S(details, "streetName"), $"{S(details, "houseNumber")}{S(details, "houseNumberExtension")}".Trim(), S(details, "zipCode"), S(details, "city"), S(details, "countryCode"));

		private Bestellung ToBestellung(JObject order)
		{
			// Paid is true only when the shop setting ZahlungUebernehmen is true. A null zb gives
			// false.
			var best = new Bestellung
			{
				Shop = Shop.Convert(),
				ShopId = S(order, "orderId"),
				BestellStatus = Status.Neu,
				Bestelldatum = order["orderPlacedDateTime"]?.Value<DateTime>(),
				Waehrung = Waehrung.EUR,
				Zahlungsart = Zahlungsart.Andere,
				Paid = zb?.ZahlungUebernehmen == true
			};
			// The billing details fall back to the shipment details, so the customer gets the
			// delivery address when no billing block is present.
			var billing = order["billingDetails"] ?? order["shipmentDetails"];
			var shipment = order["shipmentDetails"];
			best.Kunde = OrderAddress.Kunde(S(billing, "firstName"), S(billing, "surname"), S(billing, "company"), S(billing, "deliveryPhoneNumber"), S(billing, "email"), Adresse(billing));
			best.Lieferanschrift = OrderAddress.Anschrift(S(shipment, "firstName"), S(shipment, "surname"), S(shipment, "company"), S(shipment, "deliveryPhoneNumber"), S(shipment, "email"), Adresse(shipment));

			// The order total is the sum of the line totals only. For example, quantity 2 at 9.95
			// gives 19.90. A missing quantity counts as 1 and a missing unit price as 0.
			decimal total = 0;
			foreach (var item in order["orderItems"] ?? new JArray())
			{
				var artikel = new Common.Artikel
				{
					ArtikelNummer = S(item["offer"], "reference") ?? S(item["product"], "ean"),
					ShopId = S(item, "orderItemId"),
					Ean = S(item["product"], "ean"),
					Name = S(item["product"], "title"),
					Menge = item["quantity"]?.Value<long>() ?? 1,
					Preis = item["unitPrice"]?.Value<decimal>() ?? 0
				};
				artikel.GesamtPreis = artikel.Menge * artikel.Preis;
				total += artikel.GesamtPreis;
				best.Artikel.Add(artikel);
			}
			best.Gesamtkosten = total;
			return best;
		}
	}
}
