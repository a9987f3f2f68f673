/*
 * Names the capabilities a connector can report. The enum has no [Flags] attribute, and only
 * NoCategoryList and NoProductList are single bits. Their combination has the value 3145728 and,
 * since no member has that value, ToString prints it as that number.
 */
namespace Draderel.Common.Enums
{
	/// <summary>
	/// Features a marketplace connector supports (ISupportFeatures.SupportedFeatures).
	/// </summary>
	public enum Features
	{
		/// <summary>
		/// Members without an explicit value count up from 0 in declaration order: AddArtikelBild
		/// 0, AddVako 1, Advanced 2, Aggregate 3. Inserting or reordering a member shifts every
		/// later value, and OR-ing two members can give a third, as 1 | 2 equals Aggregate.
		/// </summary>
		AddArtikelBild, AddVako, Advanced, Aggregate, AlwaysSaveArticle, ArikelDescHtml, ArticleAggregation,
		ArticleDelete, ArticleLink, Articles_Mapper, ArtikelRawData, Bestellungen, Bestellungen_Bezahlt, BuyInvoice,
		CanGetListOfVersandarten, CanGetListOfVersandkosten, CanGetListOfZahlungsarten,
		CanUpdateProductsWithoutPrice, Can_Fetch_OrderDataForInvoiceCreation, Can_Fetch_OrderInvoiceFiles,
		Can_Submit_Order_Invoice, Can_Submit_Order_InvoiceRefund, CancelIfBackOrder, CancelPosIfBackOrder,
		Categories, CategoriesList, CategoriesRequired, Category, CategoryMapping, CategoryPaths,
		CategorySuggestions, ChangeVako, CheckArticleIsOnline, CreateOrders, CreateProduct, Currency_Europe,
		DeaktivateAutoCreateBilder, Deaktivieren, DeleteProduct, DeletedKategorien, DisableArtikelHashCheck,
		DownloadInvoiceFile, Editable, EmulateVakos, EmulatedVako, EmulatedVakoFlag, EmulatedVakos,
		EmulatedVariationsIfNotSupported, ExecuteSingleArtikelBild, ExistingArticleMapping, ExportArtikelHash,
		ExportHashUnicornCalculation, Feedback, FeedbackManager, Flush, ForceSerialSync, ForcesOwnMapper,
		FulfillmentByMarketplace, FutureErscheinungsDatum, GetFeedbackList, HasExtraVersandkostenMapping,
		HideInvalidVako, ImageUpload, ImportCategory, Kategorie, Kategorien, LimitedMultiVariants, LinkToShop,
		LinkingByHash, MarketplaceCreate, MarketplaceGenericBrand, MarketplaceInventory, MarketplaceName,
		MarketplaceNativeKonfigArtikel, MarketplacePriceAttribute, MarketplaceShipping, MarketplaceTokenExchange,
		/// <summary>
		/// NoCategories and the later NoCategoryList are separate members with separate values.
		/// </summary>
		MarketplaceVako, MultiVariants, MultiarticlePolicies, NoCategories, NoPdf,
		OrdersOnly, PaymentMapping, Playground, PortalCategoryForArticle, Portalcategories, Portalcategory,
		ProductCombinationData, ProductCombinationIds, ProductContentAsTemplate, ProductData, ProductImages,
		ProductVariations, ProductsByMapping, ProductsRelated, ProductsUploadEan, ProduktDescHtml,
		ProduktKommentarPlain, Purge, RefuseOrder, ReplaceShopId, ReturnTrackingIds, ReturnsUpload, SellCreditNotes,
		SellInvoice, SetShipped, ShippingCost, ShippingItemLieferzeitBisOption, ShippingMapping,
		ShippingShippingClassSpedition, ShippingStandardGroup, ShopkatMapping, SimpleProducts, Stornos,
		SupportsCalculatedShippingCosts, SupportsCategories, SupportsPaymentOptions, SupportsShippingOptions,
		SuppressDeactivateCategoryOption, SyncArticles, Tags, Templates, UpcLength13, UpcLength14, UpdatePrice,
		UpdateProduct, UpdateQuick, UpdateQuickVaKo, UpdateStock, Vako, VakoHash, VakoSupport, ValidEANEbay,
		ValidEANGoogle, VariationNames, VariationSigleArticle, VariationValueNames, Variations, VariationsMapping,
		Vaso_Ean13_Padding, Vaso_Ean14_Padding, Versanddienstleister, Versandkosten, Zahlungsarten, magicProductGTIN,
		/// <summary>
		/// The implicit members stay far below 1 &lt;&lt; 20 (1048576), so none shares a value with
		/// the two bit members.
		/// </summary>
		magicProductGTIN14, magicSyncDeactivationPoints,
		// Own bits, so a combination of the two (DataModel asks for both at once) is no other member.
		NoCategoryList = 1 << 20, NoProductList = 1 << 21,
	}
}
