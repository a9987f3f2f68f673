/*
 * Maps the Wawi queue table tQueue, whose rows hold a table name, record ids (Wert, Option1,
 * Option2), a shop and an action, and manages deletion entries for articles and categories.
 * MarkArtikelForDeletion removes an article's old queue rows, inserts a row with DELETE_ACTION and
 * drops the article's shop link. GetArtikelDeletions and GetKategorieDeletions read such rows back
 * into dictionaries keyed by article or category. The Delete methods and GetArtikelDeletions share
 * one static lock, and each database call runs inside DoCatched or a try/catch that logs.
 */
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using System.Collections.Generic;
using System;

namespace Draderel.Wawi.JTL.NewTable
{
	[System.Serializable]
	public sealed class TQueue : WawiTable
	{

		#region Enums

		public enum Columns
		{
			Shop,
			Plattform,
			Name,
			Wert,
			Action,
			Option1,
			Option2,
			InBearbeitung
		}

		#endregion

		/// <summary>
		/// The nAction value written by MarkArtikelForDeletion and matched by both Get…Deletions
		/// methods. All three must agree, or queued deletions are not found.
		/// </summary>
		private const int DELETE_ACTION = 2;

		public override string TableName { get; } = "tQueue";

		public TQueue() : base( typeof( Columns ) )
		{
		}

		public override bool AllowCaching => false;

		/// <summary>
		/// HasId has no initializer, so it is false; the Columns enum has no ID member either.
		/// </summary>
		public override bool HasId { get; }

		public int Shop
		{
			get => GetValue< int >( 0 );
			set => this[ 0 ] = value;
		}

		public int Plattform
		{
			get => GetValue< int >( 1 );
			set => this[ 1 ] = value;
		}

		public string Name
		{
			get => ( string )this[ 2 ];
			set => this[ 2 ] = value;
		}

		public int Wert
		{
			get => GetValue< int >( 3 );
			set => this[ 3 ] = value;
		}

		public int Action
		{
			get => GetValue< int >( 4 );
			set => this[ 4 ] = value;
		}

		public int Option1
		{
			get => GetValue< int >( 5 );
			set => this[ 5 ] = value;
		}

		public int Option2
		{
			get => GetValue< int >( 6 );
			set => this[ 6 ] = value;
		}

		public byte InBearbeitung
		{
			get => GetValue< byte >( 7 );
			set => this[ 7 ] = value;
		}

		protected override void RegisterColumns()
		{
			RegisterColumn( 0, "kShop" );
			RegisterColumn( 1, "kPlattform" );
			RegisterColumn( 2, "cName" );
			RegisterColumn( 3, "kWert" );
			RegisterColumn( 4, "nAction" );
			RegisterColumn( 5, "kOption1" );
			RegisterColumn( 6, "kOption2" );
			RegisterColumn( 7, "nInBearbeitung" );
		}

		/// <summary>
		/// Static, so one lock is shared by all callers in the process. It covers the four Delete
		/// methods and GetArtikelDeletions, including the DeleteArtikel call made from
		/// MarkArtikelForDeletion.
		/// </summary>
		private static readonly object locker = new object();

		/// <summary>
		/// Removes every queue row of the shop, whatever its Name or action.
		/// </summary>
		public static void DeleteAllArtikel( DatabaseConnector wawi, TShop tShop )
		{
			lock( locker )
			{
				ExceptionUtils.DoCatched( () =>
					                          wawi.Delete< TQueue >()
					                              .Where( Columns.Shop, tShop.Id )
					                              .Execute(), log: Log.LogLevel.Error );
			}
		}

		/// <summary>
		/// An article id can appear in Wert, Option1 or Option2, so three deletes run, each in its
		/// own DoCatched so that one failure does not skip the others. None of them filters by
		/// Name, so matching rows of any table name are removed.
		/// </summary>
		public static void DeleteArtikel( DatabaseConnector wawi, TShop tShop, Artikel artikel )
		{
			lock( locker )
			{
				ExceptionUtils.DoCatched( () =>
					                          wawi.Delete< TQueue >()
					                              .Where( Columns.Shop, tShop.Id )
					                              .Where( Columns.Wert, artikel.WawiId )
					                              .Execute(), log: Log.LogLevel.Error );

				ExceptionUtils.DoCatched( () =>
					                          wawi.Delete< TQueue >()
					                              .Where( Columns.Shop, tShop.Id )
					                              .Where( Columns.Option1, artikel.WawiId )
					                              .Execute(), log: Log.LogLevel.Error );

				ExceptionUtils.DoCatched( () =>
					                          wawi.Delete< TQueue >()
					                              .Where( Columns.Shop, tShop.Id )
					                              .Where( Columns.Option2, artikel.WawiId )
					                              .Execute(), log: Log.LogLevel.Error );
			}
		}

		public static void DeleteAllKategorie( DatabaseConnector wawi, TShop tShop )
		{
			lock( locker )
			{
				ExceptionUtils.DoCatched( () =>
					                          wawi.Delete< TQueue >()
					                              .Where( Columns.Shop, tShop.Id )
					                              .Where( Columns.Name, "tkategorie" )
					                              .Execute(), log: Log.LogLevel.Error );
			}
		}

		public static void DeleteKategorie( DatabaseConnector wawi, TShop tShop, Kategorie kategorie )
		{
			lock( locker )
			{
				ExceptionUtils.DoCatched( () =>
					                          wawi.Delete< TQueue >()
					                              .Where( Columns.Shop, tShop.Id )
					                              .Where( Columns.Name, "tkategorie" )
					                              .Where( Columns.Wert, kategorie.WawiId )
					                              .Execute(), log: Log.LogLevel.Error );
			}
		}

		public static Dictionary< Artikel, ActionValue > GetArtikelDeletions( DatabaseConnector wawi, WawiShop wawiShop )
		{
			var result = new Dictionary< Artikel, ActionValue >();
			lock( locker )
			{
				// Lade verweiste Artikel aus der tqueue
				List< TQueue > list = null;
				// Only Wert is selected, so the other properties of these rows are not loaded. If
				// the query fails, list stays null and an empty dictionary is returned.
				ExceptionUtils.DoCatched( () =>
					                          list = wawi.Select< TQueue >()
					                                     .ExplicitColumns( Columns.Wert )
					                                     .Where( Columns.Shop, wawiShop.WawiId )
					                                     .Where( Columns.Name, "tArtikel" )
					                                     .Where( Columns.Action, DELETE_ACTION )
					                                     .Execute(), log: Log.LogLevel.Error );
				if( list == null || list.Count == 0 )
				{
					return new Dictionary< Artikel, ActionValue >();
				}

				// Check, ob der Artikel ein Kind ist (dann das Vaterartikel informieren, damit dieses aktualisiert wird)
				foreach( var queue in list )
				{
					TArtikel parent = null;
					// Looks up the queued id as an article with VaterArtikel > 0. A null result
					// means the article is not a child or its row no longer exists.
					ExceptionUtils.DoCatched( () =>
						                          parent = wawi.Select< TArtikel >()
						                                       .ExplicitColumns( TArtikel.Columns.VaterArtikel )
						                                       .Where( TArtikel.Columns.ID, queue.Wert )
						                                       .Where( TArtikel.Columns.VaterArtikel, ">", 0 )
						                                       .ExecuteFirst(), log: Log.LogLevel.Error );
					if( parent != null )
					{
						ExceptionUtils.DoCatched( () =>
						                          {
							                          // The entry carries the father's id as Parent. This
							                          // loop runs first, so such entries are added before
							                          // the plain ones of the second loop.
							                          var artikel = new Artikel { WawiId = queue.Wert, Parent = new Artikel { WawiId = parent.VaterArtikel } };
							                          if( !result.ContainsKey( artikel ) )
							                          {
								                          result.Add( artikel, ActionValue.Attribut );
							                          }
						                          }, log: Log.LogLevel.Error );
					}
				}
				// Adds every queued id without a parent, and ContainsKey keeps an id queued twice
				// from being added twice. Example: Wert 10 (child of 5) and Wert 11 give 10 with
				// Parent 5 from the first loop, then 11 here. All values are ActionValue.Attribut.
				foreach( var queue in list )
				{
					ExceptionUtils.DoCatched( () =>
					                          {
						                          var artikel = new Artikel { WawiId = queue.Wert };
						                          if( !result.ContainsKey( artikel ) )
						                          {
							                          result.Add( artikel, ActionValue.Attribut );
						                          }
					                          }, log: Log.LogLevel.Error );
				}
			}
			return result;
		}

		public static Dictionary< Kategorie, ActionValue > GetKategorieDeletions( DatabaseConnector wawi, WawiShop wawiShop )
		{
			var result = new Dictionary< Kategorie, ActionValue >();
			// Unlike GetArtikelDeletions, this runs without the lock and has no parent check. A
			// failed query is logged as a warning and an empty dictionary is returned.
			try
			{
				var result2 = wawi.Select< TQueue >()
				                  .ExplicitColumns( Columns.Wert )
				                  .Where( Columns.Shop, wawiShop.WawiId )
				                  .Where( Columns.Name, "tkategorie" )
				                  .Where( Columns.Action, DELETE_ACTION )
				                  .Execute();
				if( result2 != null )
				{
					foreach( var tQueue in result2 )
					{
						// Add throws on a duplicate key. DoCatched logs that at Error level, and
						// the loop continues with the next row.
						ExceptionUtils.DoCatched( () => result.Add( new Kategorie { WawiId = tQueue.Wert }, ActionValue.Attribut ), log: Log.LogLevel.Error );
					}
				}
			}
			catch( Exception exception )
			{
				Log.Warning( exception );
			}
			return result;
		}

		/// <summary>
		/// Runs without the lock and deletes the shop's rows for six table names, whatever their
		/// action. Each delete is separate, so one failure does not stop the rest.
		/// </summary>
		public static void ClearUnusedQueueEntries( DatabaseConnector wawi, WawiShop wawiShop )
		{
			ExceptionUtils.DoCatched( () =>
				                          wawi.Delete< TQueue >()
				                              .Where( Columns.Shop, wawiShop.WawiId )
				                              .Where( Columns.Name, "tkategorie" )
				                              .Execute(), log: Log.LogLevel.Error );
			ExceptionUtils.DoCatched( () =>
				                          wawi.Delete< TQueue >()
				                              .Where( Columns.Shop, wawiShop.WawiId )
				                              .Where( Columns.Name, "tArtikelbildPlattform" )
				                              .Execute(), log: Log.LogLevel.Error );
			ExceptionUtils.DoCatched( () =>
				                          wawi.Delete< TQueue >()
				                              .Where( Columns.Shop, wawiShop.WawiId )
				                              .Where( Columns.Name, "tMerkmal" )
				                              .Execute(), log: Log.LogLevel.Error );
			ExceptionUtils.DoCatched( () =>
				                          wawi.Delete< TQueue >()
				                              .Where( Columns.Shop, wawiShop.WawiId )
				                              .Where( Columns.Name, "tMerkmalwertBildPlattform" )
				                              .Execute(), log: Log.LogLevel.Error );
			ExceptionUtils.DoCatched( () =>
				                          wawi.Delete< TQueue >()
				                              .Where( Columns.Shop, wawiShop.WawiId )
				                              .Where( Columns.Name, "tEigenschaftWertPict" )
				                              .Execute(), log: Log.LogLevel.Error );
			ExceptionUtils.DoCatched( () =>
				                          wawi.Delete< TQueue >()
				                              .Where( Columns.Shop, wawiShop.WawiId )
				                              .Where( Columns.Name, "tXSell" )
				                              .Execute(), log: Log.LogLevel.Error );
		}

		public static void MarkArtikelForDeletion( DatabaseConnector unicorn, DatabaseConnector wawi, WawiShop wawiShop, Artikel artikel,
		                                           UShop uShop, int? bestandsLimit = null )
		{
			// Steps run in order inside one try: clear old queue rows, insert the delete row, drop
			// the TArtikelShop link, record the deletion via the unicorn connector, then log. An
			// exception stops the remaining steps and is logged as a warning, and steps already
			// done are not rolled back.
			try
			{
				// tqueue-Eintrag entfernen
				DeleteArtikel( wawi, new TShop { Id = wawiShop.WawiId }, artikel );

				// tqueue Eintrag zum Löschen erzeugen
				var tQueue = new TQueue
				             {
					             Wert = ( int )artikel.WawiId, Shop = ( int )wawiShop.WawiId, Plattform = JtlConnector.PlatformDraderel,
					             Name = "tArtikel", Action = DELETE_ACTION, InBearbeitung = 0
				             };
				// When DeleteArtikel succeeded, this is the article's only queue row for the shop.
				// It is tagged with JtlConnector.PlatformDraderel and InBearbeitung 0.
				wawi.Insert( tQueue );
				// Verknüpfung löschen
				wawi.Delete< TArtikelShop >()
				    .Where( TArtikelShop.Columns.Shop, wawiShop.WawiId )
				    .Where( TArtikelShop.Columns.Artikel, artikel.WawiId )
				    .Execute();
				// Runs only if the Wawi insert and delete above did not throw.
				UWawiDeletion.Insert( unicorn, wawiShop, artikel, uShop );
				// bestandsLimit only changes the log text: with 3 it appends "(deaktiviert, weil
				// verfügbarer Bestand <= 3)", and with null nothing is appended. Logging has its
				// own DoCatched, so its failure does not reach the outer catch.
				ExceptionUtils.DoCatched( () => Table.TLog.ArticleChanged( wawi, uShop, artikel,
				                                                     $"Artikel aus Webshop {wawiShop.Name .WithFallback( wawiShop.MarketplaceName )} (kShop = {wawiShop.WawiId}) entfernt" +
				                                                     ( bestandsLimit.HasValue
					                                                       ? $"(deaktiviert, weil verfügbarer Bestand <= {bestandsLimit})"
					                                                       : string.Empty ) ), log: Log.LogLevel.Error );
			}
			catch( Exception exception )
			{
				Log.Warning( exception );
			}
		}

	}
}
