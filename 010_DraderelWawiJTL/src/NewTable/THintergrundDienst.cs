/*
 * Reads the Wawi background-service table tHintergrundDienst as read-only settings and tells
 * callers whether the service is active. IsEnabled first checks the Wawi version and hands older
 * databases to the Table.THintergrundDienst model. For newer ones it reads the first row and
 * returns its Aktiv flag. Every property except Sek decodes an integer column as a bool.
 */
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;

namespace Draderel.Wawi.JTL.NewTable
{
	/// <summary>
	/// Modell für die Datenbank-Tabelle "tHintergrundDienst" der Wawi
	/// </summary>
	[System.Serializable]
	public sealed class THintergrundDienst : WawiTable
	{

		#region Enums

		public enum Columns
		{
			Sek,
			KeinShop,
			KundenUpdate,
			Aktiv,
			ReDrucken,
			WebshopAuftrag,
			KeinEbay,
			EbaySmall,
			EbayAuftrag,
			KeinAmazon,
			AmazonAuftrag,
			EbayBestand,
			Waehrung,
			Repricer,
			RetourenErstellen,
			UpdateBilderBeschreibung,
			KeinFulfillment,
			KeinZahlungsabgleich
		}

		#endregion

		public THintergrundDienst() : base( typeof( Columns ) )
		{
		}

		public override string TableName => "tHintergrundDienst";

		/// <summary>
		/// The Columns enum has no ID member, so index 0 is nSek.
		/// </summary>
		public override bool HasId => false;

		/// <summary>
		/// All properties are get-only, so this model offers no way to change these settings.
		/// </summary>
		public int Sek => GetValue< int >( 0 );

		public bool KeinShop => DecodeIntBool( 1 );

		public bool KundenUpdate => DecodeIntBool( 2 );

		public bool Aktiv => DecodeIntBool( 3 );

		public bool ReDrucken => DecodeIntBool( 4 );

		public bool WebshopAuftrag => DecodeIntBool( 5 );

		public bool KeinEbay => DecodeIntBool( 6 );

		public bool EbaySmall => DecodeIntBool( 7 );

		public bool EbayAuftrag => DecodeIntBool( 8 );

		public bool KeinAmazon => DecodeIntBool( 9 );

		public bool AmazonAuftrag => DecodeIntBool( 10 );

		public bool EbayBestand => DecodeIntBool( 11 );

		public bool Waehrung => DecodeIntBool( 12 );

		public bool Repricer => DecodeIntBool( 13 );

		public bool RetourenErstellen => DecodeIntBool( 14 );

		public bool UpdateBilderBeschreibung => DecodeIntBool( 15 );

		public bool KeinFulfillment => DecodeIntBool( 16 );

		public bool KeinZahlungsabgleich => DecodeIntBool( 17 );

		protected override void RegisterColumns()
		{
			RegisterColumn( 0, "nSek" );
			RegisterColumn( 1, "nKeinShop" );
			RegisterColumn( 2, "nKundenupdate" );
			RegisterColumn( 3, "nAktiv" );
			RegisterColumn( 4, "nReDrucken" );
			RegisterColumn( 5, "nWebshopAuftrag" );
			RegisterColumn( 6, "nKeinEbay" );
			RegisterColumn( 7, "nEbaySmall" );
			RegisterColumn( 8, "nEbayAuftrag" );
			RegisterColumn( 9, "nKeinAmazon" );
			RegisterColumn( 10, "nAmazonAuftrag" );
			RegisterColumn( 11, "nEbayBestand" );
			RegisterColumn( 12, "nWaehrung" );
			RegisterColumn( 13, "nRepricer" );
			RegisterColumn( 14, "nRetourenErstellen" );
			RegisterColumn( 15, "nUpdateBilderBeschreibung" );
			RegisterColumn( 16, "nKeinFulfillment" );
			RegisterColumn( 17, "nKeinZahlungsabgleich" );
		}

		/// <summary>
		/// Prüft, ob der Hintergrunddienst der Wawi aktiviert ist
		/// </summary>
		/// <param name="wawi">Wawi-Connector</param>
		/// <param name="shop">Shop-Datenbank</param>
		/// <returns><c>true</c> wenn der Hintergrunddienst in der WaWi aktiviert ist</returns>
		public static bool IsEnabled( DatabaseConnector wawi, UShop shop )
		{
			// Databases older than JtlConnector.MinVersion are answered by the
			// Table.THintergrundDienst model. The query below therefore only runs against versions
			// at or above that minimum.
			if( Table.TVersion.GetVersion( wawi, shop ) < JtlConnector.MinVersion )
			{
				return Table.THintergrundDienst.IsEnabled( wawi );
			}
			// Only the first row counts, and any further rows are ignored.
			var hg = wawi.Select< THintergrundDienst >()
			             .ExecuteFirst();
			// An empty table means the service is treated as disabled.
			if( hg == null )
			{
				return false;
			}
			// A row whose nAktiv decodes to true returns true, whatever the other flags such as
			// KeinShop hold.
			return hg.Aktiv;
		}

	}
}
