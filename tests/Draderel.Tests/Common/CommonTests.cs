/*
 * Checks parts of Draderel.Common that need no database server: the SQL text and parameter values
 * the query builder produces, how settings are stored and read back, unit conversion and base
 * prices, age ratings read from article attributes, and carrier detection by name. Each test
 * builds its objects itself, so the classes share no state.
 */
using System.Collections.Generic;
using System.Globalization;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exchange.Logistiker;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Xunit;

namespace Draderel.Tests.Common
{
	public class QueryBuilderTests
	{
		private readonly DatabaseConnector connector = new DatabaseConnector();

		[Fact]
		public void SelectPassesEveryValueAsParameter()
		{
			// Parameters are numbered in the order the Where calls are made, so the name goes to
			// p0 and the marketplace comparison with its explicit operator goes to p1.
			var select = connector.Select<UShop>().Where(UShop.Columns.Name, "Shop 1").Where(UShop.Columns.Marketplace, ">", 3)
				.Top(5).OrderByDesc(UShop.Columns.ID);
			// CreateSql(true) adds the WITH (NOLOCK) hint after the table, and CreateSql(false) at
			// 199 leaves it out; the keys in Values carry no @ sign.
			Assert.Equal("SELECT TOP 5 * FROM tShop WITH (NOLOCK) WHERE [cName] = @p0 AND [kMarketplaceId] > @p1 ORDER BY [kId] DESC",
				select.CreateSql(true));
			Assert.Equal("Shop 1", select.Values["p0"]);
			Assert.Equal(3, select.Values["p1"]);
		}

		[Fact]
		public void NullComparesWithIsNullAndAnEmptyInListMatchesNothing()
		{
			// The cast to object picks the value overload, whose null becomes IS NULL; the empty
			// IN list becomes the always-false (0 = 1), so the query matches no rows instead of
			// producing the invalid IN ().
			var select = connector.Select<UShop>().Where(UShop.Columns.Name, (object)null).WhereIn(UShop.Columns.ID, new long[0]);
			Assert.Equal("SELECT * FROM tShop WHERE [cName] IS NULL AND (0 = 1)", select.CreateSql(false));
		}

		[Fact]
		public void WhereInKeepsStringsAsParameters()
		{
			// The apostrophe in "a'b" does not reach the SQL text; each list item becomes a
			// parameter of its own.
			var select = connector.Select<UShop>().WhereIn(UShop.Columns.Name, new[] { "a'b", "c" });
			Assert.Equal("SELECT * FROM tShop WHERE [cName] IN (@p0, @p1)", select.CreateSql(false));
			Assert.Equal("a'b", select.Values["p0"]);
		}

		[Fact]
		public void InsertUpdateAndDeleteOfARow()
		{
			var shop = new UShop { Id = 7, Marketplace = Marketplaces.Etsy, Name = "Etsy" };
			// In the SET part each column is bound to a parameter named @c plus the column name,
			// while the key in WHERE uses the numbered @p0.
			Assert.StartsWith("UPDATE tShop SET [kMarketplaceId] = @ckMarketplaceId, [cName] = @ccName", connector.Update(shop).CreateSql(false));
			Assert.EndsWith("WHERE [kId] = @p0", connector.Update(shop).CreateSql(false));
			Assert.Equal("DELETE FROM tShop WHERE [kId] = @p0", connector.Delete(shop).CreateSql(false));
		}
	}

	public class SettingsTests
	{
		[Fact]
		public void EncryptedSettingIsStoredEncryptedAndReadBack()
		{
			var settings = new SettingsBase();
			// The third argument asks for encryption, so the raw value GetData returns for the
			// default group differs from the plain text and only GetSetting with true turns it
			// back.
			settings.SetSetting("Password", "geheim", true);
			var stored = settings.GetData()[SettingsBase.DefaultGroup]["Password"];
			Assert.NotEqual("geheim", stored);
			Assert.Equal("geheim", settings.GetSetting("Password", true));
			Assert.Equal("geheim", Crypter.Decrypt(Crypter.Encrypt("geheim")));
		}

		[Fact]
		public void TypedSettingsFallBackToTheirDefault()
		{
			var settings = new SettingsBase();
			settings.SetSetting("Count", 12);
			Assert.Equal(12, settings.GetIntSetting("Count"));
			// A key that was never set returns the default passed in, here true.
			Assert.True(settings.GetBoolSetting("Missing", true));
			settings.SetMapping("Map", new Dictionary<long, string> { { 3, "drei" } });
			Assert.Equal("drei", settings.GetIsMapping("Map")[3]);
		}

		[Fact]
		public void WishWarehousesEditedInPlaceAreSaved()
		{
			var settings = new WishShopSettings();
			var warehouses = settings.Warehouses;
			// The list is changed in place, and the setting is written only when it is assigned
			// back through the setter.
			warehouses.Add(new WishWarehouse { Id = "W1" });
			settings.Warehouses = warehouses;
			Assert.Contains("W1", settings.GetSetting("WishWarehouses"));
		}
	}

	public class UnitsAndPricesTests
	{
		[Fact]
		public void ConvertsWithinOneKindOnly()
		{
			// 2.5 l is 25 dl, compared to 6 decimal places; liter to meter crosses kinds and gives
			// 0.
			Assert.Equal(25, UnitUtils.Convert(Unit.Liter, Unit.DeziLiter, 2.5), 6);
			Assert.Equal(0, UnitUtils.Convert(Unit.Liter, Unit.Meter, 2.5));
		}

		[Fact]
		public void BasePriceIsQuotedPerHundredBetweenHundredAndThousand()
		{
			// 2.50 € for 250 g is 1.00 € per 100 g (2.50 / 250 × 100), so weights between 100 and
			// 1000 g are quoted per 100 g; 0.5 l for 2 € gives 4.00 €/l.
			var grundpreis = Grundpreis.Create("250 g", 1);
			Assert.Equal(Unit.Gramm, grundpreis.Unit);
			// Replacing the non-breaking space lets the expected text use an ordinary space before
			// the currency sign.
			Assert.Equal("1,00 €/100g", grundpreis.GetCompleteString(2.50m, Waehrung.EUR).Replace('\u00a0', ' '));
			Assert.Equal("4,00 €/l", Grundpreis.Create("l", 0.5).GetCompleteString(2m, Waehrung.EUR).Replace('\u00a0', ' '));
			// A piece unit with quantity 0 gives no base price at all.
			Assert.Null(Grundpreis.Create("Stück", 0));
		}

		[Fact]
		public void AQuantityBeforeAnAreaUnitAndADecimalQuantityAreRead()
		{
			var flaeche = Grundpreis.Create("5 m2", 2);
			Assert.Equal(Unit.QuadratMeter, flaeche.Unit);
			// The quantity before the unit is multiplied by the given count: 5 m² × 2 = 10.
			Assert.Equal(10, flaeche.Volume);
			var culture = CultureInfo.CurrentCulture;
			// Under en-US the comma would not be a decimal separator; the test checks that "1,5"
			// is still read as 1.5, and finally restores the culture for the other tests.
			CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
			try
			{
				Assert.Equal(1.5, Grundpreis.Create("1,5 l", 1).Volume);
			}
			finally
			{
				CultureInfo.CurrentCulture = culture;
			}
		}
	}

	public class AgeRatingTests
	{
		[Theory]
		[InlineData("FSK", "nicht erforderlich")]
		[InlineData("USK", "Lehrprogramm")]
		public void ARatingTextWithoutDigitsReadsAsNoRestriction(string titel, string wert)
		{
			var artikel = new Artikel { ArtikelAttribute = new List<ArtikelAttribut> { new ArtikelAttribut { Titel = titel, Wert = wert } } };
			// Texts without digits, such as "nicht erforderlich", read as rating 0.
			Assert.Equal(0, titel == "FSK" ? artikel.Fsk : artikel.Usk);
		}
	}

	public class LogistikerTests
	{
		[Theory]
		[InlineData("DHL Express", true)]
		[InlineData("dhl-paket", true)]
		[InlineData("UPS", false)]
		[InlineData("", false)]
		public void DetectsTheCarrierByItsNotation(string name, bool isDhl)
		{
			// Upper or lower case and a dash instead of a space still match, while an empty name
			// does not.
			Assert.Equal(isDhl, new DHL().IsLogistiker(name));
		}
	}
}
