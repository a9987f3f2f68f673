/*
 * Fetches orders from the Lorvonia merchant API with basic auth and turns each JSON order into a
 * Bestellung. GetBestellungen requests the orders since the start of the import window, and
 * ToBestellung maps the header, the billing and shipping addresses and the items through the small
 * helpers S, D and Adresse. A non-200 answer or an exception is logged instead of thrown, and an
 * order that fails to convert is logged and skipped while the rest are still added.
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

namespace Draderel.Marketplace.Lorvonia
{
	/// <summary>
	/// Merchant API (JSON, basic auth with login and password): orders since the start of the import window.
	/// </summary>
	public partial class LorvoniaConnector
	{
		private static string BaseUrl => ConfigurationManager.AppSettings["LorvoniaBaseUrl"] ?? "https://api.lorvonia.example/v1/";

		private List<Bestellung> GetBestellungen()
		{
			var result = new List<Bestellung>();
			try
			{
				// The import window is 14 days when there are no settings or no window is set, so
				// with 14 the since parameter is the date 14 days before today.
				var days = (int) (zb?.BestellungZeitraum ?? 14);
				var client = new RestClient(BaseUrl) { Authenticator = new HttpBasicAuthenticator(_access.Login, _access.Password) };
				var request = new RestRequest("orders", Method.GET);
				request.AddHeader("Accept", "application/json");
				request.AddQueryParameter("since", DateTime.Today.AddDays(-days).ToString("yyyy-MM-dd"));
				var response = client.Execute(request);
				if (response.StatusCode != HttpStatusCode.OK)
				{
					Log.Warning($"Lorvonia orders: {(response.Content.HasContent() ? response.Content : response.StatusDescription)}", Shop);
					return result;
				}
				// A body that parses but is not a JSON array is treated as no orders.
				foreach (var order in JToken.Parse(response.Content) as JArray ?? new JArray())
				{
					try
					{
						result.Add(ToBestellung(order));
					}
					catch (Exception e)
					{
						Log.Warning("Could not convert order", Shop);
						Log.Warning(e, Shop);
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
		/// The ?. chain gives null for a missing token or field instead of throwing.
		/// </summary>
		private static string S(JToken token, string name) => token?[name]?.ToString();

		/// <summary>
		/// A missing field counts as 0, and the invariant culture reads "12.50" as 12.50 whatever
		/// the server locale; a non-numeric value throws, which the per-order catch turns into a
		/// skipped order.
		/// </summary>
		private static decimal D(JToken token, string name) => decimal.Parse(S(token, name) ?? "0", CultureInfo.InvariantCulture);

		private static Adresse Adresse(JToken a) => OrderAddress.Adresse(S(a, "street"), S(a, "house_number"), S(a, "zip"), S(a, "city"), S(a, "country"));

		private Bestellung ToBestellung(JToken order)
		{
			var billing = order["billing_address"];
			// Orders without a shipping address are delivered to the billing address.
			var shipping = order["shipping_address"] ?? billing;
			var best = new Bestellung
			{
				Shop = Shop.Convert(),
				ShopId = S(order, "id"),
				BestellStatus = S(order, "status") == "cancelled" ? Status.Storniert : Status.Neu,
				Bestelldatum = order["created"]?.Value<DateTime>(),
				Waehrung = Waehrung.EUR,
				Zahlungsart = Zahlungsart.Andere,
				Paid = zb?.ZahlungUebernehmen == true,
				Versandkosten = D(order, "shipping_cost"),
				Gesamtkosten = D(order, "total")
			};
			// S tolerates a null billing token, so a missing billing address gives a customer with
			// null fields rather than an exception here.
			best.Kunde = OrderAddress.Kunde(S(billing, "first_name"), S(billing, "last_name"), S(billing, "company"), S(billing, "phone"), S(billing, "email"), Adresse(billing));
			best.Lieferanschrift = OrderAddress.Anschrift(S(shipping, "first_name"), S(shipping, "last_name"), S(shipping, "company"), S(shipping, "phone"), S(shipping, "email"), Adresse(shipping));
			foreach (var item in order["items"] ?? new JArray())
			{
				var artikel = new Common.Artikel
				{
					ArtikelNummer = S(item, "sku"),
					ShopId = S(item, "sku"),
					Name = S(item, "title"),
					Menge = item["quantity"]?.Value<long>() ?? 1,
					Preis = D(item, "price"),
					MwSt = Steuer.GetSteuer(D(item, "vat"))
				};
				// Menge falls back to 1 when quantity is missing; for example 3 items at 4.50 give
				// a line total of 13.50.
				artikel.GesamtPreis = artikel.Menge * artikel.Preis;
				best.Artikel.Add(artikel);
			}
			return best;
		}
	}
}
