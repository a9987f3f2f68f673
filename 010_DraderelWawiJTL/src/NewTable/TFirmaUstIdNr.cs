/*
 * Maps tFirmaUStIdNr, linking a company id (Firma) to the strings LandISO and UstId. Each property
 * index matches its Columns position and its RegisterColumns entry, and index 0 holds the row id
 * with no property of its own.
 */
namespace Draderel.Wawi.JTL.NewTable
{
	/// <summary>
	/// Model für tFirmaUStIdNr
	/// </summary>
	[System.Serializable]
	public sealed class TFirmaUstIdNr : WawiTable
	{

		#region Enums

		public enum Columns
		{
			ID,
			Firma,
			LandISO,
			UstId
		}

		#endregion

		public TFirmaUstIdNr() : base( typeof( Columns ) )
		{
		}

		public override string TableName => "tFirmaUStIdNr";

		public int Firma
		{
			get => GetValue< int >( 1 );
			set => this[ 1 ] = value;
		}

		public string LandISO
		{
			get => ( string )this[ 2 ];
			set => this[ 2 ] = value;
		}

		public string UstId
		{
			get => ( string )this[ 3 ];
			set => this[ 3 ] = value;
		}

		protected override void RegisterColumns()
		{
			RegisterColumn( 0, "kFirmaUStIdNr" );
			RegisterColumn( 1, "kFirma" );
			RegisterColumn( 2, "cLandISO" );
			RegisterColumn( 3, "cUStId" );
		}

	}
}
