/*
 * Maps the Wawi settings table teinstellungen onto typed properties. Each property reads and
 * writes the column at a fixed index, and RegisterColumns binds those indices to database column
 * names. Strings are cast directly, numbers go through GetValue, and flags are converted by the
 * base class's bool helpers. The ID column at index 0 has no property here.
 */
namespace Draderel.Wawi.JTL.NewTable
{
	/// <summary>
	/// Modell für die Datenbank-Tabelle "teinstellungen" der Wawi
	/// </summary>
	[System.Serializable]
	public sealed class TEinstellungen : WawiTable
	{

		#region Enums

		/// <summary>
		/// Member order defines the indices used below. Inserting a member shifts every later index
		/// and needs matching edits to the properties and to RegisterColumns.
		/// </summary>
		public enum Columns
		{
			ID,
			KopfPic,
			Drucker,
			MwSt,
			Zahlungsziel,
			Fax,
			Lagerbestand,
			LootSize,
			LagerKleinerNull,
			FaxParam,
			Rechnung2x,
			RechnungsDrucker,
			USt,
			EtikettDrucker,
			Runden,
			Log,
			LogPfad,
			Lieferschein2x,
			LagerAnzahl,
			Beschreibung,
			AuftragÄndern,
			SNAbfragen
		}

		#endregion

		public TEinstellungen() : base( typeof( Columns ) )
		{
		}

		public override string TableName => "teinstellungen";

		public string KopfPic
		{
			// The direct cast throws InvalidCastException if the stored value is neither null nor
			// a string. The same holds for every string property in this class.
			get => ( string )this[ 1 ];
			set => this[ 1 ] = value;
		}

		public string Drucker
		{
			get => ( string )this[ 2 ];
			set => this[ 2 ] = value;
		}

		public decimal MwSt
		{
			get => GetValue< decimal >( 3 );
			set => this[ 3 ] = value;
		}

		public int Zahlungsziel
		{
			get => GetValue< int >( 4 );
			set => this[ 4 ] = value;
		}

		public string Fax
		{
			get => ( string )this[ 5 ];
			set => this[ 5 ] = value;
		}

		public bool Lagerbestand
		{
			get => DecodeStringBool( 6 );
			set => EncodeIntBool( 6, value );
		}

		public bool LootSize
		{
			get => DecodeStringBool( 7 );
			set => EncodeIntBool( 7, value );
		}

		public bool LagerKleinerNull
		{
			get => DecodeStringBool( 8 );
			set => EncodeIntBool( 8, value );
		}

		public string FaxParam
		{
			get => ( string )this[ 9 ];
			set => this[ 9 ] = value;
		}

		public bool Rechnung2x
		{
			get => DecodeStringBool( 10 );
			set => EncodeIntBool( 10, value );
		}

		public string RechnungsDrucker
		{
			get => ( string )this[ 11 ];
			set => this[ 11 ] = value;
		}

		public string USt
		{
			get => ( string )this[ 12 ];
			set => this[ 12 ] = value;
		}

		public string EtikettDrucker
		{
			get => ( string )this[ 13 ];
			set => this[ 13 ] = value;
		}

		public bool Runden
		{
			get => DecodeIntBool( 14 );
			set => EncodeIntBool( 14, value );
		}

		public int Log
		{
			get => GetValue< int >( 15 );
			set => this[ 15 ] = value;
		}

		public string LogPfad
		{
			get => ( string )this[ 16 ];
			set => this[ 16 ] = value;
		}

		public bool Lieferschein2x
		{
			get => DecodeStringBool( 17 );
			set => EncodeIntBool( 17, value );
		}

		/// <summary>
		/// Backed by index 18, which RegisterColumns binds to nLagerAnzahl and the enum calls
		/// LagerAnzahl.
		/// </summary>
		public int ZahlLagerAnzahlungsziel
		{
			get => GetValue< int >( 18 );
			set => this[ 18 ] = value;
		}

		public bool Beschreibung
		{
			get => DecodeStringBool( 19 );
			set => EncodeIntBool( 19, value );
		}

		/// <summary>
		/// Exposed as an int rather than a bool. The column is registered as nAuftragAendern,
		/// spelled without the umlaut used in the enum member.
		/// </summary>
		public int AuftragÄndern
		{
			get => GetValue< int >( 20 );
			set => this[ 20 ] = value;
		}

		public int SNAbfragen
		{
			get => GetValue< int >( 21 );
			set => this[ 21 ] = value;
		}

		/// <summary>
		/// Each index here must equal the position of the matching Columns member. The database
		/// names carry the prefixes k, c, n and f.
		/// </summary>
		protected override void RegisterColumns()
		{
			RegisterColumn( 0, "kEinstellungen" );
			RegisterColumn( 1, "cKopfPic" );
			RegisterColumn( 2, "cDrucker" );
			RegisterColumn( 3, "fMwSt" );
			RegisterColumn( 4, "nZahlungsziel" );
			RegisterColumn( 5, "cFax" );
			RegisterColumn( 6, "cLagerbestand" );
			RegisterColumn( 7, "cLootSize" );
			RegisterColumn( 8, "cLagerKleinerNull" );
			RegisterColumn( 9, "cFaxParam" );
			RegisterColumn( 10, "cRechnung2x" );
			RegisterColumn( 11, "cRechnungsDrucker" );
			RegisterColumn( 12, "cUSt" );
			RegisterColumn( 13, "cEtikettDrucker" );
			RegisterColumn( 14, "nRunden" );
			RegisterColumn( 15, "nLog" );
			RegisterColumn( 16, "cLogPfad" );
			RegisterColumn( 17, "cLieferschein2x" );
			RegisterColumn( 18, "nLagerAnzahl" );
			RegisterColumn( 19, "cBeschreibung" );
			RegisterColumn( 20, "nAuftragAendern" );
			RegisterColumn( 21, "nSNAbfragen" );
		}

	}
}
