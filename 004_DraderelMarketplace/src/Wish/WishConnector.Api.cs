/*
 * Sends the connector's product, variant and offer calls to the merchant API and turns each JSON
 * answer into a WishResult. Every call goes through Request, which renews the bearer token once
 * the stored renewal time has passed. The upload methods then pass the result to Handle, or to its
 * inline copy for disabling, which reports success with a shop id, retries once after a token
 * error, or reports the message as an item error. Prices are sent in euros and, through the rate
 * loaded by UpdateKurse, in US dollars.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using Draderel.Common;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Upload;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;
using Newtonsoft.Json.Linq;
using RestSharp;

namespace Draderel.Marketplace.Wish
{
	/// <summary>
	/// HTTP half of the connector: merchant API v2 (form posts, bearer token, JSON {code, message, data}).
	/// Articles are addressed by parent_sku (article number), variants and single products by sku.
	/// </summary>
	public partial class WishConnector
	{
		public static string BaseUrl => ConfigurationManager.AppSettings["WishBaseUrl"] ?? "https://merchant.wish.com/api/";
		private static string RatesUrl => ConfigurationManager.AppSettings["ExchangeRatesUrl"] ?? "https://www.ecb.europa.eu/stats/eurofxref/eurofxref-daily.xml";

		/// <summary>
		/// Result codes treated as token errors: Handle renews the token and retries once when it
		/// sees one.
		/// </summary>
		private static readonly int[] TokenErrorCodes = { 1015, 1016, 4000 };
		private static readonly string[] ColorNames = { "farbe", "color", "colour", "couleur" };
		private static readonly string[] SizeNames = { "größe", "groesse", "size", "taille", "grösse" };

		/// <summary>US dollars per euro; Wish wants the USD price besides the localized one.</summary>
		private decimal _usdPerEur = 1m;

		private class WishResult
		{
			/// <summary>
			/// Code stays -1 when the answer has no code or cannot be parsed, so such answers never
			/// count as success.
			/// </summary>
			public int Code = -1;
			public string Message;
			public JToken Data;
			public bool IsTokenError => TokenErrorCodes.Contains(Code);
		}

		private WishResult Request(string endpoint, Dictionary<string, object> parameters, Method method = Method.POST)
		{
			// Renewal is driven by time: RenewToken sets _tokenRenewalTime to six hours before
			// expiry, or to ten minutes ahead after a failed attempt.
			if (_access != null && DateTime.Now > _tokenRenewalTime)
			{
				RenewToken();
			}
			// The path version comes from APIVERSION: with a value of 2, the base .../api/ becomes
			// .../api/v2/.
			var client = new RestClient(BaseUrl.TrimEnd('/') + "/v" + APIVERSION + "/");
			var request = new RestRequest(endpoint, method);
			request.AddHeader("Authorization", "Bearer " + _access?.AccessToken);
			foreach (var kvp in parameters ?? new Dictionary<string, object>())
			{
				// Null values are left out, so optional fields such as brand or extra_images are
				// not sent at all when they are empty.
				if (kvp.Value != null) request.AddParameter(kvp.Key, kvp.Value);
			}
			var response = client.Execute(request);
			var result = new WishResult();
			try
			{
				var json = JObject.Parse(response.Content);
				result.Code = json["code"]?.Value<int>() ?? -1;
				result.Message = json["message"]?.ToString();
				result.Data = json["data"];
			}
			catch (Exception)
			{
				// A body that is not JSON gives a message containing the raw content, or the
				// status or transport error when the body is empty.
				result.Message = $"{endpoint} failed: {(response.Content.HasContent() ? response.Content : response.StatusDescription ?? response.ErrorMessage)}";
			}
			// Every non-zero code ends up with a message, so the item errors built from it are
			// never blank.
			if (result.Code != 0 && !result.Message.HasContent())
			{
				result.Message = $"{endpoint} failed with code {result.Code}";
			}
			return result;
		}

		/// <summary>
		/// A new token is fetched from the token service by merchant id (the same one the login form uses).
		/// </summary>
		private void RenewToken()
		{
			var entry = WishTokenGetter.GetWishToken(_access.MerchantId);
			// A null entry means the token service could not be reached, and an entry without a
			// token means an unknown merchant id; in both cases the old token is kept.
			if (entry == null || !entry.AccessToken.HasContent())
			{
				Log.Warning("Wish token could not be renewed", Shop);
				// Waiting ten minutes stops every request from calling the token service again
				// while it keeps failing.
				_tokenRenewalTime = DateTime.Now.AddMinutes(10);
				return;
			}
			_access.AccessToken = entry.AccessToken;
			_access.TokenExpirationDate = entry.ExpiryTime;
			_access.MerchantUserId = entry.MerchantUserId;
			// The token is renewed six hours early: a token expiring at 18:00 is replaced by the
			// first request after 12:00.
			_tokenRenewalTime = entry.ExpiryTime.AddHours(-6);
		}

		private void UpdateKurse()
		{
			try
			{
				using (var client = new WebClient())
				{
					var doc = XDocument.Parse(client.DownloadString(RatesUrl));
					// The first element anywhere in the document whose currency attribute is USD
					// supplies the rate; without one, the previous rate stays.
					var usd = doc.Descendants().FirstOrDefault(e => (string) e.Attribute("currency") == "USD");
					if (usd != null)
					{
						_usdPerEur = decimal.Parse((string) usd.Attribute("rate"), CultureInfo.InvariantCulture);
					}
				}
			}
			catch (Exception e)
			{
				// On any failure the last rate is kept. It is 1 until a download succeeds, so
				// until then USD prices equal the euro prices.
				Log.Warning(e, Shop);
			}
		}

		private void UpdateBilder(List<ArtikelBild> bilder)
		{
			if (bilder == null) return;
			// Only images without a URL are handled: their data is loaded when it is missing and
			// then uploaded, and one failing image does not stop the rest.
			foreach (var bild in bilder.Where(b => !b.Url.HasContent()))
			{
				try
				{
					if (bild.Image == null)
					{
						TArtikelBildContent.LoadImageData(wawi, Shop, bild);
					}
					if (bild.Image != null)
					{
						new ArtikelBildUploadTask(bild, licenceKey).OnCreate();
					}
				}
				catch (Exception e)
				{
					Log.Warning(e, Shop);
				}
			}
		}

		private string Text(Dictionary<Sprache, string> texts, string fallback)
		{
			var lang = _wishShopSettings?.ShopLanguage;
			// The text in the shop's language wins only when it is present and not empty;
			// otherwise the article's default field is used.
			return lang != null && texts != null && texts.ContainsKey(lang) && texts[lang].HasContent() ? texts[lang] : fallback;
		}

		/// <summary>
		/// The euro price is multiplied by USD-per-EUR and rounded to two places with Math.Round's
		/// default to-even rule: 19.99 at 1.08 gives 21.5892 and thus "21.59", written with a dot
		/// whatever the culture.
		/// </summary>
		private string Price(decimal eur) => Math.Round(eur * _usdPerEur, 2).ToString(CultureInfo.InvariantCulture);

		private Dictionary<string, object> ProductParameters(Artikel artikel)
		{
			var images = (artikel.ArtikelBilder ?? new List<ArtikelBild>()).Where(b => b.Url.HasContent()).Select(b => b.Url).ToList();
			// Search terms split on comma or semicolon form the tags. Without any, the
			// manufacturer name is used, and without that, up to three words longer than two
			// letters from the name: "Rote Tasse mit Henkel" gives Rote, Tasse, mit.
			var tags = (artikel.Suchbegriffe ?? string.Empty).Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(t => t.Trim()).Where(t => t.Length > 0).ToList();
			if (tags.Count == 0 && artikel.Hersteller?.Name != null) tags.Add(artikel.Hersteller.Name);
			if (tags.Count == 0) tags.AddRange(Text(artikel.Bezeichnungen, artikel.Name).Split(' ').Where(t => t.Length > 2).Take(3));
			// At most ten tags are sent. The first image URL is the main image, and the others are
			// joined by '|' as extra images.
			var parameters = new Dictionary<string, object>
			{
				["name"] = Text(artikel.Bezeichnungen, artikel.Name),
				["description"] = HtmlUtils.ToPlainText(Text(artikel.Beschreibungen, artikel.Beschreibung)),
				["tags"] = string.Join(",", tags.Take(10)),
				["main_image"] = images.FirstOrDefault(),
				["extra_images"] = images.Count > 1 ? string.Join("|", images.Skip(1)) : null,
				["brand"] = artikel.Hersteller?.Name,
			};
			// The EAN goes into the upc field only when the shop settings ask for it.
			if (_wishShopSettings?.SubmitEan == true && artikel.Ean.HasContent())
			{
				parameters["upc"] = artikel.Ean;
			}
			return parameters;
		}

		private void AddOffer(Dictionary<string, object> parameters, Artikel artikel)
		{
			// Negative stock is sent as 0. The price field carries the USD value, and
			// localized_price carries the euro value with EUR as its currency.
			parameters["inventory"] = (long) Math.Max(0, artikel.Lagerbestand);
			parameters["price"] = Price(artikel.FinalPreis);
			parameters["localized_price"] = Math.Round(artikel.FinalPreis, 2).ToString(CultureInfo.InvariantCulture);
			parameters["localized_currency_code"] = "EUR";
		}

		/// <summary>
		/// shopId is a function so that it is read only on success. On a token error with retry
		/// set, the token is renewed and again(false) repeats the call once; a second failure
		/// becomes an item error.
		/// </summary>
		private void Handle<T>(ResultTask<T> task, WishResult result, bool retry, Action<bool> again, Func<string> shopId)
		{
			if (result.Code == 0)
			{
				task.OnSuccess(shopId());
			}
			else if (retry && result.IsTokenError)
			{
				RenewToken();
				again(false);
			}
			else
			{
				task.OnError(new ItemError(result.Message, true).ToList());
			}
		}

		private void CreateNewProduct<T>(ResultTask<T> task, bool retry) where T : Artikel
		{
			var artikel = task.Item;
			var parameters = ProductParameters(artikel);
			// A single product uses its article number as both sku and parent_sku and is sent with
			// shipping 0.
			parameters["sku"] = artikel.ArtikelNummer;
			parameters["parent_sku"] = artikel.ArtikelNummer;
			parameters["shipping"] = "0";
			AddOffer(parameters, artikel);
			var result = Request("product/add", parameters);
			// The shop id is the product id returned under data.Product, falling back to the
			// article number.
			Handle(task, result, retry, r => CreateNewProduct(task, r), () => result.Data?["Product"]?["id"]?.ToString() ?? artikel.ArtikelNummer);
		}

		private void CreateNewVakoProduct(ResultTask<VakoArtikel> task, Artikel parent, bool retry)
		{
			var vako = task.Item;
			var parameters = new Dictionary<string, object>
			{
				["parent_sku"] = parent.ArtikelNummer,
				["sku"] = vako.ArtikelNummer,
				["main_image"] = (vako.ArtikelBilder ?? new List<ArtikelBild>()).Where(b => b.Url.HasContent()).Select(b => b.Url).FirstOrDefault(),
			};
			// parent_sku attaches the variant to its parent product; colour and size are sent only
			// when the variant has them.
			AddVariantOptions(parameters, vako);
			AddOffer(parameters, vako);
			var result = Request("variant/add", parameters);
			Handle(task, result, retry, r => CreateNewVakoProduct(task, parent, r), () => vako.ArtikelNummer);
		}

		/// <summary>
		/// This is the first property whose trimmed, lower-cased name is in the list, e.g. "Farbe "
		/// for colour. Without one it is null, and Request then leaves the field out.
		/// </summary>
		private static string OptionValue(VakoArtikel vako, string[] names)
			=> vako.Eigenschaften?.FirstOrDefault(e => e.Name != null && names.Contains(e.Name.Trim().ToLowerInvariant()))?.Wert?.Wert;

		private static void AddVariantOptions(Dictionary<string, object> parameters, VakoArtikel vako)
		{
			parameters["color"] = OptionValue(vako, ColorNames);
			parameters["size"] = OptionValue(vako, SizeNames);
		}

		/// <summary>
		/// Wish variants only know colour and size: a variant with other properties is listed as a product.
		/// </summary>
		private bool IsWishVako(VakoArtikel vako)
		{
			var eigenschaften = vako.Eigenschaften;
			// A variant qualifies with one or two properties, each a colour or size name: Farbe
			// and Größe qualify, Farbe and Material do not, and neither does a variant without
			// properties.
			return eigenschaften != null && eigenschaften.Count > 0 && eigenschaften.Count <= 2
				&& eigenschaften.All(e => e.Name != null && (ColorNames.Contains(e.Name.Trim().ToLowerInvariant()) || SizeNames.Contains(e.Name.Trim().ToLowerInvariant())));
		}

		private void UpdateProduct<T>(ResultTask<T> task, bool retry) where T : Artikel
		{
			var artikel = task.Item;
			var parameters = ProductParameters(artikel);
			parameters["parent_sku"] = artikel.ArtikelNummer;
			var result = Request("product/update", parameters);
			// The offer is updated only after the product update has succeeded, and Handle judges
			// the last call made. A retry repeats both steps.
			if (result.Code == 0)
			{
				var offer = new Dictionary<string, object> { ["sku"] = artikel.ArtikelNummer };
				AddOffer(offer, artikel);
				result = Request("variant/update", offer);
			}
			Handle(task, result, retry, r => UpdateProduct(task, r), () => artikel.ShopId);
		}

		private void UpdateProductQuick(ResultTask<Artikel> task, bool retry)
		{
			var parameters = new Dictionary<string, object> { ["sku"] = task.Item.ArtikelNummer };
			AddOffer(parameters, task.Item);
			var result = Request("variant/update", parameters);
			Handle(task, result, retry, r => UpdateProductQuick(task, r), () => task.Item.ShopId);
		}

		private void UpdateVakoProduct(ResultTask<VakoArtikel> task, Artikel parent, bool retry)
		{
			var vako = task.Item;
			var parameters = new Dictionary<string, object>
			{
				["sku"] = vako.ArtikelNummer,
				["main_image"] = (vako.ArtikelBilder ?? new List<ArtikelBild>()).Where(b => b.Url.HasContent()).Select(b => b.Url).FirstOrDefault(),
			};
			AddVariantOptions(parameters, vako);
			AddOffer(parameters, vako);
			var result = Request("variant/update", parameters);
			Handle(task, result, retry, r => UpdateVakoProduct(task, parent, r), () => vako.ArtikelNummer);
		}

		private void EnableProduct(Artikel artikel)
		{
			var result = Request("product/enable", new Dictionary<string, object> { ["parent_sku"] = artikel.ArtikelNummer });
			// Enabling is not retried; a failure is only logged.
			if (result.Code != 0) Log.Warning($"Wish product/enable {artikel.ArtikelNummer}: {result.Message}", Shop);
		}

		private void EnableVakoProduct(VakoArtikel vako)
		{
			var result = Request("variant/enable", new Dictionary<string, object> { ["sku"] = vako.ArtikelNummer });
			if (result.Code != 0) Log.Warning($"Wish variant/enable {vako.ArtikelNummer}: {result.Message}", Shop);
		}

		private void SendDisableRequest(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError, bool retry)
		{
			var result = Request("product/disable", new Dictionary<string, object> { ["parent_sku"] = artikel.ArtikelNummer });
			// The outcome rules are the same as in Handle, but the callbacks are called directly,
			// with at most one renewal and retry.
			if (result.Code == 0) onSuccess(artikel.ShopId);
			else if (retry && result.IsTokenError) { RenewToken(); SendDisableRequest(artikel, onSuccess, onError, false); }
			else onError(new ItemError(result.Message, true).ToList());
		}

		private void SendDisableVakoRequest(VakoArtikel vako, Action<string> onSuccess, Action<List<ItemError>> onError, bool retry)
		{
			var result = Request("variant/disable", new Dictionary<string, object> { ["sku"] = vako.ArtikelNummer });
			if (result.Code == 0) onSuccess(vako.ShopId);
			else if (retry && result.IsTokenError) { RenewToken(); SendDisableVakoRequest(vako, onSuccess, onError, false); }
			else onError(new ItemError(result.Message, true).ToList());
		}

		/// <summary>
		/// All products of the merchant, 250 per page, as articles (ShopId = Wish id, number = parent sku).
		/// </summary>
		private List<Artikel> ListAllProducts()
		{
			var list = new List<Artikel>();
			const int limit = 250;
			// Pages of 250 are read from start 0 until a page comes back short. For example, 600
			// products take starts 0, 250 and 500, and the last page holds 100. An exact multiple
			// of 250 costs one more request, which returns an empty page.
			for (var start = 0; ; start += limit)
			{
				var result = Request("product/multi-get", new Dictionary<string, object> { ["start"] = start, ["limit"] = limit }, Method.GET);
				// An error ends the paging and returns the products collected so far.
				if (result.Code != 0)
				{
					Log.Warning("Wish product/multi-get: " + result.Message, Shop);
					break;
				}
				var products = result.Data as JArray ?? new JArray();
				foreach (var product in products.Select(p => p["Product"] ?? p))
				{
					list.Add(new Artikel
					{
						ShopId = product["id"]?.ToString(),
						ArtikelNummer = product["parent_sku"]?.ToString(),
						Name = product["name"]?.ToString(),
						Beschreibung = product["description"]?.ToString(),
					});
				}
				if (products.Count < limit) break;
			}
			return list;
		}
	}
}
