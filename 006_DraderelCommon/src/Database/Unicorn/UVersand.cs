/*
 * Records parcels already reported for an order, keyed by shop, marketplace order id and tracking
 * number. Contains checks whether such a row exists.
 */
using System;
using Draderel.Common.Interface;

namespace Draderel.Common.Database.Unicorn
{
	/// <summary>
	/// Parcels already reported to the marketplace (tVersand), per order and tracking number.
	/// </summary>
	[Serializable]
	public sealed class UVersand : UnicornTable
	{
		public enum Columns
		{
			/// <summary>
			/// Member values are the indexes given to RegisterColumn, so their order must match the
			/// registrations.
			/// </summary>
			ID, ShopId, MarketplaceOrderId, TrackingNummer, Versanddienstleister, Sent
		}

		public UVersand() : base(typeof(Columns)) { }

		public override string TableName => "tVersand";

		public long ShopId { get => GetValue<long>(Columns.ShopId); set => this[Columns.ShopId] = value; }
		public string MarketplaceOrderId { get => GetValue<string>(Columns.MarketplaceOrderId); set => this[Columns.MarketplaceOrderId] = value; }
		public string TrackingNummer { get => GetValue<string>(Columns.TrackingNummer); set => this[Columns.TrackingNummer] = value; }
		public string Versanddienstleister { get => GetValue<string>(Columns.Versanddienstleister); set => this[Columns.Versanddienstleister] = value; }
		public DateTime? Sent { get => GetValue<DateTime?>(Columns.Sent); set => this[Columns.Sent] = value; }

		protected override void RegisterColumns()
		{
			RegisterColumn((int)Columns.ID, "kId");
			RegisterColumn((int)Columns.ShopId, "kShopId");
			RegisterColumn((int)Columns.MarketplaceOrderId, "cMarketplaceOrderId");
			RegisterColumn((int)Columns.TrackingNummer, "cTrackingNummer");
			RegisterColumn((int)Columns.Versanddienstleister, "cVersanddienstleister");
			RegisterColumn((int)Columns.Sent, "dSent");
		}

		/// <summary>
		/// Reads without the cache, so a just-saved row counts. The order's ShopId is compared with
		/// MarketplaceOrderId. Versanddienstleister and Sent play no part, so the same tracking
		/// number under another carrier still counts as reported.
		/// </summary>
		public static bool Contains(DatabaseConnector unicorn, UShop shop, Bestellung bestellung, VersandInfo versandInfo) =>
			unicorn.Select<UVersand>().WithoutCache()
				.Where(Columns.ShopId, shop.Id)
				.Where(Columns.MarketplaceOrderId, bestellung.ShopId)
				.Where(Columns.TrackingNummer, versandInfo.TrackingNummer)
				.ExecuteFirst() != null;
	}
}
