/*
 * Maps the key/value table tOptions and offers GetValue, which looks up one key's value and turns
 * every failure into null.
 */
using System;
using Draderel.Common.Database;
using Draderel.Utils;

namespace Draderel.Wawi.JTL.NewTable
{
	/// <summary>
	/// Modell für die Datenbank-Tabelle "tOptions" der Wawi
	/// </summary>
	[System.Serializable]
	public sealed class TOptions : WawiTable
	{

		#region Enums

		public enum Columns
		{
			Key,
			Value
		}

		#endregion

		public TOptions() : base( typeof( Columns ) )
		{
		}

		public override string TableName => "tOptions";

		public string Key
		{
			get => ( string )this[ 0 ];
			set => this[ 0 ] = value;
		}

		public string Value
		{
			get => ( string )this[ 1 ];
			set => this[ 1 ] = value;
		}

		protected override void RegisterColumns()
		{
			RegisterColumn( 0, "cKey" );
			RegisterColumn( 1, "cValue" );
		}

		public static string GetValue( DatabaseConnector wawi, string key )
		{
			// A null connector or a key without content returns null without querying.
			if( wawi == null || !key.HasContent() )
			{
				return null;
			}
			try
			{
				// A missing row is replaced by an empty TOptions, so the result is its unset Value
				// rather than a NullReferenceException. A query error also yields null, so callers
				// cannot tell a failure from a missing key.
				return ( wawi.Select< TOptions >()
				             .Where( Columns.Key, key )
				             .ExecuteFirst() ?? new TOptions() ).Value;
			}
			catch
			{
				return null;
			}
		}

	}
}
