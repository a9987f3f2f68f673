using System;
using System.Collections.Generic;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Marketplace;
using Draderel.Tests.Database;
using Xunit;

namespace Draderel.Tests.Marketplace
{
	/// <summary>
	/// The access check as the configuration program runs it when a shop's access is saved (the access panel's call
	/// after OnCreate; Hitmeister's panel checks nothing, so the start-up check with the shop settings), against the
	/// stand-ins' account "werkzeug" / "pw-werkzeug".
	/// </summary>
	[Collection("SqlServer")]
	public class CredentialTests
	{
		public CredentialTests(SqlServerFixture server)
		{
		}

		private static readonly Dictionary<Marketplaces, Func<MarketplaceConnector, string, string, bool>> Checks = new Dictionary<Marketplaces, Func<MarketplaceConnector, string, string, bool>>
		{
			[Marketplaces.Breuninger] = (c, user, password) => c.ValidateCredentials("4711", "de", user, password),
			[Marketplaces.Hitmeister] = (c, user, password) => c.ValidateCredentials(new ShopSettings { Access = new HitmeisterAccess { ClientKey = user, SecretKey = password } }),
			[Marketplaces.MetroMarkets] = (c, user, password) => c.ValidateCredentials(user, password),
			[Marketplaces.OttoMarket] = (c, user, password) => c.ValidateCredentials(user, password),
			[Marketplaces.InternationalMarketplaceNetwork] = (c, user, password) => c.ValidateCredentials(user, password),
		};

		[Theory]
		[InlineData(Marketplaces.Breuninger)]
		[InlineData(Marketplaces.Hitmeister)]
		[InlineData(Marketplaces.MetroMarkets)]
		[InlineData(Marketplaces.OttoMarket)]
		[InlineData(Marketplaces.InternationalMarketplaceNetwork)]
		public void KnownAccountIsAcceptedAndOthersRefused(Marketplaces market)
		{
			using (var connector = MarketplaceConnectors.Create(new UShop { Id = 91, Marketplace = market, Name = "Zugang" }))
			{
				connector.OnCreate();
				Assert.True(Checks[market](connector, "werkzeug", "pw-werkzeug"));
				Assert.False(Checks[market](connector, "werkzeug", "pw-falsch"));
				Assert.False(Checks[market](connector, "fremd", "pw-werkzeug"));
			}
		}
	}
}
