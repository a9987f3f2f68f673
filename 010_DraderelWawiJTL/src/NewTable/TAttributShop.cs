/*
 * Maps rows of tAttributShop, which pairs an attribute id with a shop id and has no id column of
 * its own. GetOrCreate makes sure such a pair exists. Properties and RegisterColumns use plain
 * indices while queries use the Columns enum, so the enum order must match both.
 */
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.NewTable
{
	[System.Serializable]
	public sealed class TAttributShop : WawiTable
	{

		public enum Columns
		{
			Attribut,
			Shop
		}

		public TAttributShop() : base( typeof( Columns ) )
		{
		}

		public override string TableName => "tAttributShop";

		public override bool HasId => false;

		public int Attribut
		{
			get => GetValue< int >( 0 );
			set => this[ 0 ] = value;
		}

		public int Shop
		{
			get => GetValue< int >( 1 );
			set => this[ 1 ] = value;
		}

		protected override void RegisterColumns()
		{
			RegisterColumn( 0, "kAttribut" );
			RegisterColumn( 1, "kShop" );
		}

		public static TAttributShop GetOrCreate( DatabaseConnector wawi, long attributId, long shopId )
		{
			// Aktuellen Eintrag holen
			var tAttributShop = wawi.Select< TAttributShop >()
			                        .Where( Columns.Attribut, attributId )
			                        .Where( Columns.Shop, shopId )
			                        .ExecuteFirst();
			// Eintrag in Datenbank einfügen, wenn noch nicht vorhanden
			if( tAttributShop == null )
			{
				// Convert.ToInt32 throws OverflowException for an id outside the int range, and
				// then nothing is inserted.
				tAttributShop = new TAttributShop { Attribut = System.Convert.ToInt32( attributId ), Shop = System.Convert.ToInt32( shopId ) };
				wawi.Insert( tAttributShop );
			}

			return tAttributShop;
		}

	}
}
