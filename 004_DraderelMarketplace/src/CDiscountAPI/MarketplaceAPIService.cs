/*
 * Defines the WCF contract and the serializable message types for a SOAP marketplace service, plus
 * a thin client that forwards each operation to the WCF channel. Every call sends a HeaderMessage
 * (catalog and site context, localization, security token, version) alongside one request object.
 * Every reply type derives from ServiceBaseAPIMessage, so success flags and errors come back next
 * to the payload. Each contract, each Action string and each data namespace is built from the
 * single constant in Ns, so the XML element names and SOAP actions stay consistent with one
 * another. SubmitOfferPackage and GetOfferPackageSubmissionResult return the same report type,
 * which carries a PackageId of the kind PackageFilter takes.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Draderel.Marketplace.CDiscountAPI
{
	/// <summary>
	/// The SOAP service the offer and product packages go to (document/wrapped, data contracts in
	/// http://www.cdiscount.com). The client's endpoint comes from the program's configuration
	/// (system.serviceModel/client, contract CDiscountAPI.IMarketplaceAPIService).
	/// </summary>
	[ServiceContract(Namespace = Ns.Cdiscount, ConfigurationName = "CDiscountAPI.IMarketplaceAPIService")]
	public interface IMarketplaceAPIService
	{
		/// <summary>
		/// Each Action is the namespace, then "/IMarketplaceAPIService/", then the operation name,
		/// and the ReplyAction adds "Response"; WCF dispatches on these exact strings, so a typo
		/// here makes the call fail at runtime, not at compile time.
		/// </summary>
		[OperationContract(Action = Ns.Cdiscount + "/IMarketplaceAPIService/SubmitOfferPackage", ReplyAction = Ns.Cdiscount + "/IMarketplaceAPIService/SubmitOfferPackageResponse")]
		OfferIntegrationReportMessage SubmitOfferPackage(HeaderMessage headerMessage, OfferPackageRequest offerPackageRequest);

		[OperationContract(Action = Ns.Cdiscount + "/IMarketplaceAPIService/SubmitProductPackage", ReplyAction = Ns.Cdiscount + "/IMarketplaceAPIService/SubmitProductPackageResponse")]
		ProductIntegrationReportMessage SubmitProductPackage(HeaderMessage headerMessage, ProductPackageRequest productPackageRequest);

		[OperationContract(Action = Ns.Cdiscount + "/IMarketplaceAPIService/GetOfferList", ReplyAction = Ns.Cdiscount + "/IMarketplaceAPIService/GetOfferListResponse")]
		OfferListMessage GetOfferList(HeaderMessage headerMessage, OfferFilter offerFilter);

		/// <summary>
		/// Takes OfferFilterPaginated, which carries only a page number; the reply reports
		/// CurrentPageNumber and NumberOfPages, which a caller can use to request the remaining
		/// pages one at a time.
		/// </summary>
		[OperationContract(Action = Ns.Cdiscount + "/IMarketplaceAPIService/GetOfferListPaginated", ReplyAction = Ns.Cdiscount + "/IMarketplaceAPIService/GetOfferListPaginatedResponse")]
		OfferListPaginatedMessage GetOfferListPaginated(HeaderMessage headerMessage, OfferFilterPaginated offerFilter);

		[OperationContract(Action = Ns.Cdiscount + "/IMarketplaceAPIService/GetProductListByIdentifier", ReplyAction = Ns.Cdiscount + "/IMarketplaceAPIService/GetProductListByIdentifierResponse")]
		ProductListByIdentifierMessage GetProductListByIdentifier(HeaderMessage headerMessage, IdentifierRequest identifierRequest);

		/// <summary>
		/// Reuses OfferIntegrationReportMessage, the reply type of SubmitOfferPackage, and selects
		/// the report through the PackageID in the filter.
		/// </summary>
		[OperationContract(Action = Ns.Cdiscount + "/IMarketplaceAPIService/GetOfferPackageSubmissionResult", ReplyAction = Ns.Cdiscount + "/IMarketplaceAPIService/GetOfferPackageSubmissionResultResponse")]
		OfferIntegrationReportMessage GetOfferPackageSubmissionResult(HeaderMessage headerMessage, PackageFilter offerPackageFilter);
	}

	/// <summary>
	/// Uses ClientBase's default constructor, which looks up the endpoint under the contract's
	/// ConfigurationName in the application configuration; without a matching client entry,
	/// constructing the client throws.
	/// </summary>
	public class MarketplaceAPIServiceClient : ClientBase<IMarketplaceAPIService>, IMarketplaceAPIService
	{
		public MarketplaceAPIServiceClient() { }

		/// <summary>
		/// Each method only forwards to Channel, which ClientBase creates; SOAP faults and
		/// transport errors therefore surface as exceptions from these calls rather than as values.
		/// </summary>
		public OfferIntegrationReportMessage SubmitOfferPackage(HeaderMessage headerMessage, OfferPackageRequest offerPackageRequest) => Channel.SubmitOfferPackage(headerMessage, offerPackageRequest);
		public ProductIntegrationReportMessage SubmitProductPackage(HeaderMessage headerMessage, ProductPackageRequest productPackageRequest) => Channel.SubmitProductPackage(headerMessage, productPackageRequest);
		public OfferListMessage GetOfferList(HeaderMessage headerMessage, OfferFilter offerFilter) => Channel.GetOfferList(headerMessage, offerFilter);
		public OfferListPaginatedMessage GetOfferListPaginated(HeaderMessage headerMessage, OfferFilterPaginated offerFilter) => Channel.GetOfferListPaginated(headerMessage, offerFilter);
		public ProductListByIdentifierMessage GetProductListByIdentifier(HeaderMessage headerMessage, IdentifierRequest identifierRequest) => Channel.GetProductListByIdentifier(headerMessage, identifierRequest);
		public OfferIntegrationReportMessage GetOfferPackageSubmissionResult(HeaderMessage headerMessage, PackageFilter offerPackageFilter) => Channel.GetOfferPackageSubmissionResult(headerMessage, offerPackageFilter);
	}

	/// <summary>
	/// The value must be a const, because attribute arguments such as ServiceContract(Namespace =
	/// ...) accept only compile-time constants.
	/// </summary>
	internal static class Ns
	{
		public const string Cdiscount = "http://www.cdiscount.com";
	}

	/// <summary>
	/// Sent as the first argument of every operation; its four members make up the whole request
	/// context.
	/// </summary>
	[DataContract(Namespace = Ns.Cdiscount)]
	public class HeaderMessage
	{
		[DataMember] public ContextMessage Context { get; set; }
		[DataMember] public LocalizationMessage Localization { get; set; }
		[DataMember] public SecurityContext Security { get; set; }
		[DataMember] public string Version { get; set; }
	}

	[DataContract(Namespace = Ns.Cdiscount)]
	public class ContextMessage
	{
		[DataMember] public long CatalogID { get; set; }
		[DataMember] public int SiteID { get; set; }
	}

	[DataContract(Namespace = Ns.Cdiscount)]
	public class LocalizationMessage
	{
		[DataMember] public string Country { get; set; }
		[DataMember] public string Currency { get; set; }
		/// <summary>
		/// The number of decimal places for amounts in the given currency.
		/// </summary>
		[DataMember] public int DecimalPosition { get; set; }
		[DataMember] public Language Language { get; set; }
	}

	[DataContract(Namespace = Ns.Cdiscount)]
	public class SecurityContext
	{
		/// <summary>
		/// Credentials travel inside the message body here, not as a transport or SOAP security
		/// header.
		/// </summary>
		[DataMember] public string TokenId { get; set; }
		[DataMember] public string UserName { get; set; }
	}

	/// <summary>
	/// The names of the EnumMember values are what appear on the wire; the numbers only matter
	/// inside .NET, so renaming a member changes the contract.
	/// </summary>
	[DataContract(Namespace = Ns.Cdiscount)]
	public enum ErrorTypeEnum
	{
		[EnumMember] Other = 0,
		[EnumMember] Quota = 1,
		[EnumMember] Authentication = 2,
		[EnumMember] Validation = 3
	}

	[DataContract(Namespace = Ns.Cdiscount)]
	public class Error
	{
		[DataMember] public string ErrorMessage { get; set; }
		[DataMember] public ErrorTypeEnum ErrorType { get; set; }
	}

	/// <summary>
	/// Base of every reply type; ErrorMessage and the typed ErrorList are deserialized together
	/// with OperationSuccess, so one reply can carry both a failure flag and detailed entries.
	/// </summary>
	[DataContract(Namespace = Ns.Cdiscount)]
	public class ServiceBaseAPIMessage
	{
		[DataMember] public Error[] ErrorList { get; set; }
		[DataMember] public string ErrorMessage { get; set; }
		[DataMember] public bool OperationSuccess { get; set; }
	}

	[DataContract(Namespace = Ns.Cdiscount)]
	public class OfferPackageRequest
	{
		/// <summary>
		/// Only this path string is sent; the zip package itself is not part of the message.
		/// </summary>
		[DataMember] public string ZipFileFullPath { get; set; }
	}

	[DataContract(Namespace = Ns.Cdiscount)]
	public class ProductPackageRequest
	{
		[DataMember] public string ZipFileFullPath { get; set; }
	}

	[DataContract(Namespace = Ns.Cdiscount)]
	public class PackageFilter
	{
		[DataMember] public long PackageID { get; set; }
	}

	[DataContract(Namespace = Ns.Cdiscount)]
	public class OfferReportPropertyLog
	{
		[DataMember] public string Name { get; set; }
		[DataMember] public string PropertyCode { get; set; }
		[DataMember] public string PropertyError { get; set; }
		[DataMember] public string LogMessage { get; set; }
	}

	[DataContract(Namespace = Ns.Cdiscount)]
	public class OfferReportLog
	{
		[DataMember] public string Sku { get; set; }
		[DataMember] public string SellerProductId { get; set; }
		[DataMember] public string OfferIntegrationStatus { get; set; }
		[DataMember] public bool Validated { get; set; }
		[DataMember] public OfferReportPropertyLog[] PropertyList { get; set; }
	}

	[DataContract(Namespace = Ns.Cdiscount)]
	public class OfferIntegrationReportMessage : ServiceBaseAPIMessage
	{
		/// <summary>
		/// The identifier that PackageFilter.PackageID takes when the report is fetched again
		/// later.
		/// </summary>
		[DataMember] public long PackageId { get; set; }
		[DataMember] public string PackageIntegrationStatus { get; set; }
		[DataMember] public int NumberOfErrors { get; set; }
		[DataMember] public OfferReportLog[] OfferLogList { get; set; }
	}

	[DataContract(Namespace = Ns.Cdiscount)]
	public class ProductIntegrationReportMessage : ServiceBaseAPIMessage
	{
		[DataMember] public long PackageId { get; set; }
		[DataMember] public string PackageIntegrationStatus { get; set; }
		[DataMember] public int NumberOfErrors { get; set; }
	}

	[DataContract(Namespace = Ns.Cdiscount)]
	public class Offer
	{
		[DataMember] public string ProductId { get; set; }
		[DataMember] public string ProductEan { get; set; }
		[DataMember] public string SellerProductId { get; set; }
		[DataMember] public decimal Price { get; set; }
		[DataMember] public int Stock { get; set; }
		[DataMember] public OfferStateEnum OfferState { get; set; }
	}

	[DataContract(Namespace = Ns.Cdiscount)]
	public class OfferFilter
	{
		[DataMember] public string[] SellerProductIdList { get; set; }
	}

	[DataContract(Namespace = Ns.Cdiscount)]
	public class OfferFilterPaginated
	{
		/// <summary>
		/// The initializer runs only when the object is built locally; DataContractSerializer
		/// creates objects without running constructors or initializers, so a received object with
		/// no PageNumber element holds 0.
		/// </summary>
		[DataMember] public int PageNumber { get; set; } = 1;
	}

	[DataContract(Namespace = Ns.Cdiscount)]
	public class OfferListMessage : ServiceBaseAPIMessage
	{
		/// <summary>
		/// The empty array likewise exists only on locally built objects; a deserialized reply
		/// without an OfferList element leaves the property null.
		/// </summary>
		[DataMember] public Offer[] OfferList { get; set; } = new Offer[0];
	}

	[DataContract(Namespace = Ns.Cdiscount)]
	public class OfferListPaginatedMessage : ServiceBaseAPIMessage
	{
		[DataMember] public Offer[] OfferList { get; set; } = new Offer[0];
		[DataMember] public int CurrentPageNumber { get; set; }
		[DataMember] public int NumberOfPages { get; set; }
	}

	[DataContract(Namespace = Ns.Cdiscount)]
	public class OfferProductFilterPaginated
	{
		[DataMember] public int PageNumber { get; set; } = 1;
		[DataMember] public string[] SellerProductIdList { get; set; }
	}

	[DataContract(Namespace = Ns.Cdiscount)]
	public class OfferProductListPaginatedMessage : ServiceBaseAPIMessage
	{
		[DataMember] public Offer[] OfferList { get; set; } = new Offer[0];
		[DataMember] public int CurrentPageNumber { get; set; }
		[DataMember] public int NumberOfPages { get; set; }
	}

	[DataContract(Namespace = Ns.Cdiscount)]
	public enum IdentifierTypeEnum
	{
		/// <summary>
		/// Selects how the service reads every string in IdentifierRequest.ValueList; a single
		/// request carries exactly one identifier type.
		/// </summary>
		[EnumMember] EAN = 0,
		[EnumMember] ISBN = 1,
		[EnumMember] Sku = 2
	}

	[DataContract(Namespace = Ns.Cdiscount)]
	public class IdentifierRequest
	{
		[DataMember] public IdentifierTypeEnum IdentifierType { get; set; }
		[DataMember] public string[] ValueList { get; set; }
	}

	[DataContract(Namespace = Ns.Cdiscount)]
	public enum ProductTypeEnum
	{
		[EnumMember] Standard = 0,
		[EnumMember] Variant = 1
	}

	[DataContract(Namespace = Ns.Cdiscount)]
	public class ProductByIdentifier
	{
		[DataMember] public string BrandName { get; set; }
		[DataMember] public string Ean { get; set; }
		[DataMember] public string FatherProductId { get; set; }
		[DataMember] public string Name { get; set; }
		[DataMember] public string Sku { get; set; }
		[DataMember] public ProductTypeEnum ProductType { get; set; }
	}

	[DataContract(Namespace = Ns.Cdiscount)]
	public class ProductListByIdentifierMessage : ServiceBaseAPIMessage
	{
		/// <summary>
		/// As with the offer lists, the empty default is not present on deserialized replies.
		/// </summary>
		[DataMember] public ProductByIdentifier[] ProductListByIdentifier { get; set; } = new ProductByIdentifier[0];
	}
}
