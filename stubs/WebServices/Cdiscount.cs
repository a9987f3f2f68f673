// Stand-in for the Cdiscount marketplace API (token service and the SOAP MarketplaceAPIService operations the
// program calls), for local runs and tests, not Cdiscount. Accounts ({"accounts": [{"user", "password"}]}), tokens,
// the product catalogue, offers and package reports live in cdiscount.json of the data folder.
//   GET  cdiscount/sts      basic auth -> <string>token</string> (48 hours), 401 for a wrong user or password
//   POST cdiscount/api      SOAP 1.1: SubmitOfferPackage, SubmitProductPackage (the zip is fetched from
//        ZipFileFullPath, e.g. the blob storage, and integrated at once), GetOfferPackageSubmissionResult,
//        GetOfferList, GetOfferListPaginated, GetProductListByIdentifier (EAN).
// An offer is refused when its EAN is in no submitted product or its price is not above 0; a product when its
// EAN is not 8 or 13 digits or its SellerProductId or label is empty. An account's "pages" (optional) is the least
// number of offer pages GetOfferListPaginated reports, as the service does when offers are withdrawn while a client
// pages through them: the pages past the offers are empty.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace WebServicesStandIn
{
	/// <summary>
	/// Answers the marketplace calls from the local store rather than from Cdiscount. Token checks
	/// the basic login against the accounts and records a token that lasts 48 hours. Api reads the
	/// TokenId from the SOAP body, maps it to a user and picks the handler by the operation name.
	/// Each result is built on Base, then renamed to the operation's Result element and wrapped in
	/// its Response. Submit records each offer's log when the package is submitted, and
	/// GetOfferPackageSubmissionResult later returns those logs. Report only finds offer packages,
	/// so a product package is stored but cannot be reported.
	/// </summary>
	public class Cdiscount : IService
	{
		private const int PageSize = 100;
		private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
		private static readonly XNamespace Ns = "http://www.cdiscount.com";
		private static readonly XNamespace I = "http://www.w3.org/2001/XMLSchema-instance";

		private readonly Store _s;

		public Cdiscount(string data)
		{
			_s = new Store(data, "cdiscount.json");
		}

		public string Describe => "Cdiscount: sts (CdiscountStsUrl) and api (SOAP endpoint of CDiscountAPI.IMarketplaceAPIService)";

		public void Handle(Req req)
		{
			var what = req.Path.FirstOrDefault();
			if (what == "sts" && req.Method == "GET") Token(req);
			else if (what == "api" && req.Method == "POST") Api(req);
			else req.Reply(404, "not found");
		}

		private void Token(Req req)
		{
			var login = req.Basic();
			lock (_s)
			{
				if (login == null || !_s.List("accounts").Any(a => a.Value<string>("user") == login.Item1 && a.Value<string>("password") == login.Item2))
				{
					req.Ctx.Response.AddHeader("WWW-Authenticate", "Basic realm=\"sts\"");
					req.Reply(401, "Unauthorized");
					return;
				}
				var token = Util.Token(16);
				_s.Map("tokens")[token] = new JObject { ["user"] = login.Item1, ["expires"] = DateTime.UtcNow.AddHours(48) };
				_s.Save();
				req.Xml(200, new XElement(XNamespace.Get("http://schemas.microsoft.com/2003/10/Serialization/") + "string", token).ToString());
			}
		}

		private void Api(Req req)
		{
			XElement call;
			try
			{
				call = XDocument.Parse(req.Text).Root?.Element(Soap + "Body")?.Elements().FirstOrDefault() ?? throw new Exception("no SOAP body");
			}
			catch (Exception e)
			{
				req.Reply(400, "Bad SOAP request: " + e.Message);
				return;
			}
			var op = call.Name.LocalName;
			var token = Find(call, "TokenId")?.Value;
			XElement result;
			string user;
			lock (_s)
			{
				var entry = token == null ? null : _s.Map("tokens")[token];
				user = entry != null && entry.Value<DateTime>("expires") > DateTime.UtcNow ? entry.Value<string>("user") : null;
			}
			if (user == null) result = Error(op, "Authentication failed: token missing or expired", "Authentication");
			else
			{
				switch (op)
				{
					case "SubmitOfferPackage": result = Submit(op, user, Find(call, "ZipFileFullPath")?.Value, true); break;
					case "SubmitProductPackage": result = Submit(op, user, Find(call, "ZipFileFullPath")?.Value, false); break;
					case "GetOfferPackageSubmissionResult": result = Report(user, Find(call, "PackageID")?.Value); break;
					case "GetOfferList": result = OfferList(user, Find(call, "SellerProductIdList")?.Elements().Select(e => e.Value).ToList()); break;
					case "GetOfferListPaginated": result = OfferPage(user, (int?)Find(call, "PageNumber") ?? 1); break;
					case "GetProductListByIdentifier": result = Products(Find(call, "ValueList")?.Elements().Select(e => e.Value).ToList() ?? new List<string>()); break;
					default:
						req.Reply(500, $"Unknown operation {op}");
						return;
				}
			}
			result.Name = Ns + (op + "Result");
			var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap),
				new XElement(Soap + "Body", new XElement(Ns + (op + "Response"), new XAttribute("xmlns", Ns.NamespaceName), result)));
			result.Add(new XAttribute(XNamespace.Xmlns + "i", I));
			req.Xml(200, envelope.ToString(SaveOptions.DisableFormatting));
		}

		private static XElement Find(XElement root, string name) => root.Descendants().FirstOrDefault(e => e.Name.LocalName == name);

		// DataContractSerializer reads members in order: base class first, each class alphabetically.
		private static XElement Base(bool success, string error, string errorType = "Other") => new XElement("r",
			error == null ? new XElement(Ns + "ErrorList", new XAttribute(I + "nil", true))
				: new XElement(Ns + "ErrorList", new XElement(Ns + "Error", new XElement(Ns + "ErrorMessage", error), new XElement(Ns + "ErrorType", errorType))),
			error == null ? new XElement(Ns + "ErrorMessage", new XAttribute(I + "nil", true)) : new XElement(Ns + "ErrorMessage", error),
			new XElement(Ns + "OperationSuccess", success ? "true" : "false"));

		private static XElement Error(string op, string message, string type) => Base(false, message, type);

		private static string Money(decimal d) => d.ToString("0.00", CultureInfo.InvariantCulture);

		private XElement Submit(string op, string user, string url, bool offers)
		{
			if (string.IsNullOrEmpty(url)) return Error(op, "ZipFileFullPath missing", "Validation");
			XDocument content;
			try
			{
				byte[] zip;
				using (var client = new WebClient()) zip = client.DownloadData(url);
				using (var archive = new ZipArchive(new MemoryStream(zip)))
				{
					var name = offers ? "Offers.xml" : "Products.xml";
					var entry = archive.Entries.FirstOrDefault(e => e.FullName.Replace('\\', '/').EndsWith("Content/" + name, StringComparison.OrdinalIgnoreCase))
						?? throw new Exception($"the package holds no Content/{name}");
					using (var stream = entry.Open()) content = XDocument.Load(stream);
				}
			}
			catch (Exception e)
			{
				return Error(op, "The package could not be read: " + e.Message, "Validation");
			}
			lock (_s)
			{
				var id = _s.NextId();
				var logs = offers ? IntegrateOffers(user, content) : IntegrateProducts(user, content);
				_s.List("packages").Add(new JObject { ["id"] = id, ["user"] = user, ["url"] = url, ["offers"] = offers, ["logs"] = logs });
				_s.Save();
				var report = Base(true, null);
				report.Add(new XElement(Ns + "NumberOfErrors", logs.Count(l => l.Value<string>("status") == "Rejected")));
				if (offers) report.Add(new XElement(Ns + "OfferLogList", new XAttribute(I + "nil", true)));
				report.Add(new XElement(Ns + "PackageId", id), new XElement(Ns + "PackageIntegrationStatus", "Integrated"));
				return report;
			}
		}

		private static JObject Log(string sku, string status, params string[] errors) => new JObject
		{
			["sku"] = sku, ["status"] = status, ["errors"] = new JArray(errors.Select(e => new JObject { ["name"] = e.Split(':')[0], ["message"] = e.Substring(e.IndexOf(':') + 1).Trim() }))
		};

		private JArray IntegrateOffers(string user, XDocument content)
		{
			var logs = new JArray();
			var list = _s.List("offers");
			var root = content.Root;
			var sent = content.Descendants().Where(e => e.Name.LocalName == "Offer").ToList();
			if (string.Equals((string)root?.Attribute("PurgeAndReplace"), "true", StringComparison.OrdinalIgnoreCase))
			{
				var keep = new HashSet<string>(sent.Select(o => (string)o.Attribute("SellerProductId")));
				list.Where(o => o.Value<string>("user") == user && !keep.Contains(o.Value<string>("SellerProductId"))).ToList().ForEach(o => o.Remove());
			}
			var stockAndPrice = string.Equals((string)root?.Attribute("PackageType"), "StockAndPrice", StringComparison.OrdinalIgnoreCase);
			foreach (var offer in sent)
			{
				var sku = (string)offer.Attribute("SellerProductId") ?? string.Empty;
				var ean = (string)offer.Attribute("ProductEan") ?? string.Empty;
				var price = Util.Dec((string)offer.Attribute("Price"));
				var stock = Util.Long((string)offer.Attribute("Stock"));
				var existing = list.FirstOrDefault(o => o.Value<string>("user") == user && o.Value<string>("SellerProductId") == sku) as JObject;
				var product = _s.List("products").FirstOrDefault(p => p.Value<string>("Ean") == ean);
				var errors = new List<string>();
				if (sku.Length == 0) errors.Add("SellerProductId: is required");
				if (product == null && !(stockAndPrice && existing != null)) errors.Add($"ProductEan: no product with EAN '{ean}' in the catalogue");
				if (price == null || price <= 0) errors.Add("Price: must be a number above 0");
				if (stock == null || stock < 0) errors.Add("Stock: must be a whole number of 0 or more");
				if (errors.Count > 0)
				{
					logs.Add(Log(sku, "Rejected", errors.ToArray()));
					continue;
				}
				if (existing == null) list.Add(existing = new JObject { ["user"] = user, ["SellerProductId"] = sku });
				if (product != null)
				{
					existing["ProductEan"] = ean;
					existing["ProductId"] = product["ProductId"];
				}
				existing["Price"] = price;
				existing["Stock"] = stock;
				existing["OfferState"] = "Active";
				logs.Add(Log(sku, "Integrated"));
			}
			return logs;
		}

		private JArray IntegrateProducts(string user, XDocument content)
		{
			var logs = new JArray();
			var list = _s.List("products");
			foreach (var product in content.Descendants().Where(e => e.Name.LocalName == "Product"))
			{
				var sku = (string)product.Attribute("SellerProductId") ?? string.Empty;
				var ean = (string)product.Descendants().FirstOrDefault(e => e.Name.LocalName == "ProductEan")?.Attribute("Ean") ?? string.Empty;
				var errors = new List<string>();
				if (sku.Length == 0) errors.Add("SellerProductId: is required");
				if (!(ean.Length == 8 || ean.Length == 13) || !ean.All(char.IsDigit)) errors.Add($"Ean: '{ean}' is not an EAN-8 or EAN-13");
				if (string.IsNullOrWhiteSpace((string)product.Attribute("ShortLabel"))) errors.Add("ShortLabel: is required");
				if (errors.Count > 0)
				{
					logs.Add(Log(sku, "Rejected", errors.ToArray()));
					continue;
				}
				var existing = list.FirstOrDefault(p => p.Value<string>("Ean") == ean) as JObject;
				if (existing == null) list.Add(existing = new JObject { ["ProductId"] = "SI" + _s.NextId(), ["Ean"] = ean, ["user"] = user });
				existing["SellerProductId"] = sku;
				existing["Name"] = (string)product.Attribute("LongLabel") ?? (string)product.Attribute("ShortLabel");
				existing["BrandName"] = (string)product.Attribute("BrandName");
				existing["ProductType"] = (string)product.Attribute("ProductKind") == "Variant" ? "Variant" : "Standard";
				logs.Add(Log(sku, "Integrated"));
			}
			return logs;
		}

		private XElement Report(string user, string packageId)
		{
			lock (_s)
			{
				var package = _s.List("packages").FirstOrDefault(p => p.Value<string>("id") == packageId && p.Value<string>("user") == user && p.Value<bool>("offers"));
				if (package == null) return Error("GetOfferPackageSubmissionResult", $"Package {packageId} not found", "Validation");
				var logs = (JArray)package["logs"];
				var report = Base(true, null);
				report.Add(new XElement(Ns + "NumberOfErrors", logs.Count(l => l.Value<string>("status") == "Rejected")),
					new XElement(Ns + "OfferLogList", logs.Select(l => new XElement(Ns + "OfferReportLog",
						new XElement(Ns + "OfferIntegrationStatus", l.Value<string>("status")),
						new XElement(Ns + "PropertyList", ((JArray)l["errors"]).Select(e => new XElement(Ns + "OfferReportPropertyLog",
							new XElement(Ns + "LogMessage", e.Value<string>("message")), new XElement(Ns + "Name", e.Value<string>("name")),
							new XElement(Ns + "PropertyCode", e.Value<string>("name")), new XElement(Ns + "PropertyError", "Error")))),
						new XElement(Ns + "SellerProductId", l.Value<string>("sku")), new XElement(Ns + "Sku", l.Value<string>("sku")),
						new XElement(Ns + "Validated", l.Value<string>("status") == "Integrated" ? "true" : "false")))),
					new XElement(Ns + "PackageId", packageId), new XElement(Ns + "PackageIntegrationStatus", "Integrated"));
				return report;
			}
		}

		private static XElement Offer(JToken o) => new XElement(Ns + "Offer",
			new XElement(Ns + "OfferState", o.Value<string>("OfferState") ?? "Active"), new XElement(Ns + "Price", Money(o.Value<decimal>("Price"))),
			new XElement(Ns + "ProductEan", o.Value<string>("ProductEan")), new XElement(Ns + "ProductId", o.Value<string>("ProductId")),
			new XElement(Ns + "SellerProductId", o.Value<string>("SellerProductId")), new XElement(Ns + "Stock", o.Value<long>("Stock")));

		private XElement OfferList(string user, List<string> skus)
		{
			lock (_s)
			{
				var offers = _s.List("offers").Where(o => o.Value<string>("user") == user && (skus == null || skus.Contains(o.Value<string>("SellerProductId")))).ToList();
				var result = Base(true, null);
				result.Add(new XElement(Ns + "OfferList", offers.Select(Offer)));
				return result;
			}
		}

		private XElement OfferPage(string user, int page)
		{
			lock (_s)
			{
				var offers = _s.List("offers").Where(o => o.Value<string>("user") == user).ToList();
				var result = Base(true, null);
				result.Add(new XElement(Ns + "CurrentPageNumber", page), new XElement(Ns + "NumberOfPages", Math.Max((offers.Count + PageSize - 1) / PageSize,
					_s.List("accounts").FirstOrDefault(a => a.Value<string>("user") == user)?.Value<int?>("pages") ?? 0)),
					new XElement(Ns + "OfferList", offers.Skip((Math.Max(1, page) - 1) * PageSize).Take(PageSize).Select(Offer)));
				return result;
			}
		}

		private XElement Products(List<string> eans)
		{
			lock (_s)
			{
				var result = Base(true, null);
				result.Add(new XElement(Ns + "ProductListByIdentifier", _s.List("products").Where(p => eans.Contains(p.Value<string>("Ean"))).Select(p =>
					new XElement(Ns + "ProductByIdentifier", new XElement(Ns + "BrandName", p.Value<string>("BrandName")), new XElement(Ns + "Ean", p.Value<string>("Ean")),
						new XElement(Ns + "FatherProductId", p.Value<string>("FatherProductId")), new XElement(Ns + "Name", p.Value<string>("Name")),
						new XElement(Ns + "ProductType", p.Value<string>("ProductType") ?? "Standard"), new XElement(Ns + "Sku", p.Value<string>("ProductId"))))));
				return result;
			}
		}
	}
}
