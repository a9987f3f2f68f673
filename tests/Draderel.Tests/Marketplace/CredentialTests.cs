/*
 * Builds one connector per marketplace through the factory, calls OnCreate, then runs a check with
 * one known pair and two wrong pairs, expecting true only for the known one. Checks maps each
 * InlineData key to a lambda that fits user and password into that marketplace's
 * ValidateCredentials overload. Breuninger has two keys, one for each of its overloads.
 */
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

		/// <summary>
		/// Keys must match the InlineData strings exactly; an unknown key throws
		/// KeyNotFoundException.
		/// </summary>
		private static readonly Dictionary<string, Func<MarketplaceConnector, string, string, bool>> Checks = new Dictionary<string, Func<MarketplaceConnector, string, string, bool>>
		{
			["Breuninger"] = (c, user, password) => c.ValidateCredentials("4711", "de", user, password),
			["BreuningerFtp"] = (c, user, password) => c.ValidateCredentials("4711", "de", null, null, user, password, null),
			["Hitmeister"] = (c, user, password) => c.ValidateCredentials(new ShopSettings { Access = new HitmeisterAccess { ClientKey = user, SecretKey = password } }),
			["MetroMarkets"] = (c, user, password) => c.ValidateCredentials(user, password),
			["OttoMarket"] = (c, user, password) => c.ValidateCredentials(user, password),
			["InternationalMarketplaceNetwork"] = (c, user, password) => c.ValidateCredentials(user, password),
			["Wayfair"] = (c, user, password) => c.ValidateCredentials("localhost", 2121, user, password, true, "S-4711"),
		};

		[Theory]
		[InlineData(Marketplaces.Breuninger, "Breuninger")]
		[InlineData(Marketplaces.Breuninger, "BreuningerFtp")]
		[InlineData(Marketplaces.Hitmeister, "Hitmeister")]
		[InlineData(Marketplaces.MetroMarkets, "MetroMarkets")]
		[InlineData(Marketplaces.OttoMarket, "OttoMarket")]
		[InlineData(Marketplaces.InternationalMarketplaceNetwork, "InternationalMarketplaceNetwork")]
		[InlineData(Marketplaces.Wayfair, "Wayfair")]
		public void KnownAccountIsAcceptedAndOthersRefused(Marketplaces market, string check)
		{
			// Every case uses the same shop Id and name; only the marketplace changes.
			using (var connector = MarketplaceConnectors.Create(new UShop { Id = 91, Marketplace = market, Name = "Zugang" }))
			{
				connector.OnCreate();
				Assert.True(Checks[check](connector, "werkzeug", "pw-werkzeug"));
				// A wrong password for the known user must be refused.
				Assert.False(Checks[check](connector, "werkzeug", "pw-falsch"));
				// An unknown user with the right password must be refused too.
				Assert.False(Checks[check](connector, "fremd", "pw-werkzeug"));
			}
		}
	}
}
