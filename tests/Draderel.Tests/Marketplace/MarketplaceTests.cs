/*
 * Creates a connector for every Marketplaces value and checks that each keeps the shop's
 * marketplace; ManoMano must get its own connector type and Dummy the dummy one. A second test
 * expects ManoMano to accept one user and password pair and refuse a wrong or empty password.
 */
using System;
using System.Linq;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Marketplace;
using Draderel.Marketplace.Dummy;
using Draderel.Marketplace.ManoMano;
using Draderel.Tests.Database;
using Xunit;

namespace Draderel.Tests.Marketplace
{
	[Collection("SqlServer")]
	public class MarketplaceTests
	{
		public MarketplaceTests(SqlServerFixture server)
		{
		}

		[Fact]
		public void EveryMarketplaceGetsAConnectorAndMarketsWithoutOneTheDummy()
		{
			// Enum.GetValues covers every enum member, so adding a marketplace without a connector
			// case makes this loop fail.
			foreach (Marketplaces marketplace in Enum.GetValues(typeof(Marketplaces)))
				using (var connector = MarketplaceConnectors.Create(new UShop { Id = 1, Marketplace = marketplace }))
					Assert.Equal(marketplace, connector.Shop.Marketplace);
			Assert.IsType<ManoManoConnector>(MarketplaceConnectors.Create(new UShop { Marketplace = Marketplaces.ManoMano }));
			Assert.IsType<DummyConnector>(MarketplaceConnectors.Create(new UShop { Marketplace = Marketplaces.Dummy }));
		}

		[Fact]
		public void ManoManoRefusesWrongCredentials()
		{
			using (var connector = new ManoManoConnector(new UShop { Id = 5, Marketplace = Marketplaces.ManoMano, Name = "ManoMano" }))
			{
				Assert.True(connector.ValidateCredentials("haendler", "richtig"));
				Assert.False(connector.ValidateCredentials("haendler", "falsch"));
				// An empty password is refused as a separate case from a wrong one.
				Assert.False(connector.ValidateCredentials("haendler", ""));
			}
		}
	}
}
