/*
 * Integration tests against the SQL Server that SqlServerFixture prepares, shared by all classes
 * of the "SqlServer" collection. Most tests work on the program's own database through
 * DoWithUnicorn and empty the table they use first, since every run shares one server; others open
 * the Wawi database eazybusiness through a MasterLogin. One test needs no server and checks that
 * the query cache does not keep a failure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Xunit;

namespace Draderel.Tests.Database
{
	[Collection("SqlServer")]
	public class DatabaseConnectorTests
	{
		private readonly SqlServerFixture server;

		public DatabaseConnectorTests(SqlServerFixture server)
		{
			this.server = server;
		}

		[Fact]
		public void TableObjectIsSavedSelectedUpdatedAndDeleted()
		{
			DatabaseConnector.DoWithUnicorn(unicorn =>
			{
				unicorn.Truncate<UShop>().Execute();
				// Two Etsy shops and one Dummy shop, named Shop0, Shop1 and Shop2 by their
				// position in the array.
				var shops = new[] { Marketplaces.Etsy, Marketplaces.Etsy, Marketplaces.Dummy }.Select((m, i) => new UShop { Marketplace = m, Name = "Shop" + i }).ToList();
				shops.ForEach(unicorn.Save);
				// Saving a new row gives it an id, so the three shops end up with three distinct
				// positive ids.
				Assert.Equal(3, shops.Select(s => s.Id).Distinct().Count(id => id > 0));

				// Highest id first and only one row: of the two Etsy shops the test expects the
				// later saved, shops[1].
				var found = unicorn.Select<UShop>().Where(UShop.Columns.Marketplace, (int)Marketplaces.Etsy).OrderByDesc(UShop.Columns.ID).Top(1).Execute();
				Assert.Equal(new[] { shops[1].Id }, found.Select(s => s.Id));

				found[0].Name = "Umbenannt";
				unicorn.Save(found[0]);
				// Read without the cache, so the result comes from the table after the rename.
				Assert.Equal("Umbenannt", unicorn.Select<UShop>().WithoutCache().Where(UShop.Columns.ID, shops[1].Id).ExecuteFirst().Name);
				// The count stays 3: saving a row that already has an id updates it instead of
				// adding a row.
				Assert.Equal(3, unicorn.AggregateFunction<UShop>(0L).Count().ExecuteInt64());

				unicorn.Delete(found[0]).Execute();
				Assert.Null(unicorn.Select<UShop>().WithoutCache().Where(UShop.Columns.ID, shops[1].Id).ExecuteFirst());
				// The delete removed only the one row; Shop2 is still there with its marketplace.
				Assert.Equal(Marketplaces.Dummy, unicorn.Select<UShop>().WithoutCache().Where(UShop.Columns.Name, "Shop2").ExecuteFirst().Marketplace);
			});
		}

		[Fact]
		public void StoredProcedureAnswersThroughItsOutputParameter()
		{
			var wawiLogin = new MasterLogin { Instance = server.Instance, Password = SqlServerFixture.Password, Database = "eazybusiness" };
			DatabaseConnector.DoWith(wawi =>
			{
				string Next()
				{
					// The procedure writes the new number into this output parameter, read back
					// after the call.
					var output = new List<Parameter> { new Parameter { Name = "cNeueNummer", Value = string.Empty, Type = SqlDbType.VarChar } };
					wawi.ExecuteProcedure("spGetNextNummer", new List<Parameter>
					{
						new Parameter { Name = "cName", Value = "TestNummer" + server.GetHashCode(), Type = SqlDbType.VarChar },
						new Parameter { Name = "kFirma", Value = 0L, Type = SqlDbType.BigInt },
						new Parameter { Name = "nNoUpdate", Value = 0, Type = SqlDbType.TinyInt },
					}, output, 5);
					return Convert.ToString(output[0].Value);
				}
				// Two calls in a row hand out consecutive numbers, for example 41 and then 42.
				Assert.Equal(int.Parse(Next()) + 1, int.Parse(Next()));

				// A failing procedure rolls its transaction back; the connection stays usable.
				Assert.Throws<ReadException>(() => wawi.ExecuteProcedureWithReturnValue("spGibtEsNicht"));
				Assert.Single(wawi.ExecuteProcedureWithReturnValue("spReservierungenInitialisieren"));
			}, wawiLogin);
		}

		[Fact]
		public void UniqueIdsAreHandedOutOnce()
		{
			DatabaseConnector.DoWithUnicorn(unicorn =>
			{
				unicorn.Truncate<UEinstellungen>().Execute();
				// On an emptied table the first id handed out is 2 and the next one 3.
				Assert.Equal(2, UEinstellungen.CreateUniqueId(unicorn));
				Assert.Equal(3, UEinstellungen.CreateUniqueId(unicorn));
			});
		}

		[Fact]
		public void AMappingForACutNumberAlreadyTakenKeepsToTheLimit()
		{
			DatabaseConnector.DoWithUnicorn(unicorn =>
			{
				unicorn.Truncate<UMapping>().Execute();
				var shop = new UShop { Id = 7 };
				// Both 300-character numbers are cut to the same 232 characters; the second
				// article gets the suffix _2, so its mapping is 234 characters long.
				var cut = new string('A', 232);
				Assert.Equal(cut, UMapping.GetOrCreateMapping(unicorn, shop, new Artikel { WawiId = 1, ArtikelNummer = new string('A', 300) }));
				Assert.Equal(cut + "_2", UMapping.GetOrCreateMapping(unicorn, shop, new Artikel { WawiId = 2, ArtikelNummer = new string('A', 300) }));
			});
		}

		[Fact]
		public void ACachedSelectThatFailedOnceIsRunAgain()
		{
			var connector = new DatabaseConnector();
			var select = connector.Select<UShop>().Where(UShop.Columns.Name, "Transient");
			var calls = 0;
			// Only the first call throws; the second DoWithCache on the same select must run the
			// query again and returns its empty list instead of the earlier failure.
			Func<List<UShop>> query = () => ++calls == 1 ? throw new InvalidOperationException("transient") : new List<UShop>();
			Assert.Throws<InvalidOperationException>(() => DatabaseCache.DoWithCache(connector, select, query));
			Assert.Empty(DatabaseCache.DoWithCache(connector, select, query));
		}

		[Fact]
		public void AProcedureStartedWithoutWaitingRunsToItsEnd()
		{
			var wawiLogin = new MasterLogin { Instance = server.Instance, Password = SqlServerFixture.Password, Database = "eazybusiness" };
			// A new number for each run, so the count at the end sees only the order this test
			// created.
			var nummer = "Async" + Guid.NewGuid().ToString("N");
			DatabaseConnector.DoWith(wawi =>
			{
				using (var done = new System.Threading.ManualResetEventSlim())
				{
					var status = TaskStatus.Created;
					// The callback receives the finished Task, records its status and releases the
					// wait, which gives up after 10 seconds.
					wawi.ExecuteProcedureWithoutWaiting("spBestellungAnlegen", new Dictionary<string, object> { { "cBestellNr", nummer } }, result =>
					{
						status = ((Task)result).Status;
						done.Set();
					}, null);
					Assert.True(done.Wait(10000));
					Assert.Equal(TaskStatus.RanToCompletion, status);
				}
				Assert.Equal(1L, wawi.Execute("SELECT COUNT(*) FROM tBestellung WHERE cBestellNr = '" + nummer + "'", 0L));
			}, wawiLogin);
		}

		[Fact]
		public void WrongPasswordIsRefused()
		{
			var login = new MasterLogin { Instance = server.Instance, Password = "falsch", Database = "DRADEREL" };
			// Any exception type is accepted, since only the refusal of the login is checked.
			Assert.ThrowsAny<Exception>(() => DatabaseConnector.DoWith(db => db.Execute("SELECT 1"), login));
		}
	}
}
