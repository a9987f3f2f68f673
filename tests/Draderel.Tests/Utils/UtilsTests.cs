/*
 * Pins the checksum, colour, address, hash and IBAN helpers to known results, including their
 * answers to input of the wrong length and to empty input.
 */
using System.Collections.Generic;
using Draderel.Utils;
using Xunit;

namespace Draderel.Tests.Utils
{
	public class ChecksumUtilsTests
	{
		[Fact]
		public void CheckDigitsOfEanAndIsbn()
		{
			// Under the usual EAN-13 weights 1,3,1,3…, the digits sum to 89, and 10 − 9 gives 1.
			Assert.Equal(1, ChecksumUtils.BuildEan13Checksum("400638133393"));
			// With weights 10 down to 2, the nine digits sum to 130; 130 mod 11 is 9, and 11 − 9
			// gives 2.
			Assert.Equal("2", ChecksumUtils.BuildIsbn10Checksum("0-306-40615"));
			Assert.Equal("7", ChecksumUtils.BuildIsbn13Checksum("978030640615"));
		}

		[Fact]
		public void WrongLengthGivesNoCheckDigit()
		{
			// Eleven digits give 99 instead of a check digit; a short ISBN-10 gives an empty
			// string.
			Assert.Equal(99, ChecksumUtils.BuildEan13Checksum("40063813339"));
			Assert.Equal(string.Empty, ChecksumUtils.BuildIsbn10Checksum("03064061"));
		}
	}

	public class ColorUtilsTests
	{
		[Fact]
		public void ColourValuesOfAnyLengthKeepTheirChannels()
		{
			// 0xRRGGBB comes back with red, green and blue as the low, middle and high byte.
			Assert.Equal(0x563412L, ColorUtils.ToLong(0x123456));
			// 0xABC is read as 0x000ABC, so the bytes 00, 0A, BC come back reversed as BC0A00.
			Assert.Equal(0xBC0A00L, ColorUtils.ToLong(0xABC));
			Assert.Equal(0xFF0000L, ColorUtils.ToLong(0xFF));
		}
	}

	public class AddressUtilsTests
	{
		[Theory]
		[InlineData("Hauptstraße 12a", "Hauptstraße", "12a")]
		[InlineData("Am Markt 3 - 5", "Am Markt", "3 - 5")]
		[InlineData("Lindenweg", "Lindenweg", "")]
		public void SplitsStreetAndHouseNumber(string input, string street, string number)
		{
			var result = AddressUtils.trenneStrasseHausnummer(input);
			Assert.Equal(street, result["Straße"]);
			Assert.Equal(number, result["Hausnummer"]);
		}
	}

	public class HashAndBankTests
	{
		[Fact]
		public void Md5HashIsLowercaseHexAndEmptyInputGivesNull()
		{
			Assert.Equal("900150983cd24fb0d6963f7d28e17f72", HashUtils.CalculateMd5Hash("abc"));
			// Empty input yields the text "null", not a null reference.
			Assert.Equal("null", HashUtils.CalculateMd5Hash(""));
		}

		[Fact]
		public void IbanIsCheckedByModulo97()
		{
			Assert.True(BankUtils.ValidateIban("DE89 3704 0044 0532 0130 00"));
			// Only the check digits differ, 89 becoming 88, so the mod-97 check fails.
			Assert.False(BankUtils.ValidateIban("DE88 3704 0044 0532 0130 00"));
		}
	}
}
