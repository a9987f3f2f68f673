/*
 * Computes check digits for EAN-8, UPC-12, EAN-13, EAN-14, ISBN-13 and ISBN-10 from the payload
 * digits, after stripping every non-digit character (ISBN-10 also keeps X). A payload of the wrong
 * length yields 99 from the numeric methods and an empty string from the ISBN methods. Only the
 * payload is expected, never a number that already includes its check digit.
 */
using System;

namespace Draderel.Utils
{
	public class ChecksumUtils
	{
		public static double BuildEan8Checksum(string ean)
		{
			string onlyNumbers = ExtractNumbers(ean);
			if (onlyNumbers.Length != 7)
			{
				return 99;
			}
			int checksum = 0;
			for (int i = 0; i < 7; i++)
			{
				// Weights alternate 3, 1, 3, … from the leftmost digit. For 1234567 the sum is
				// 3+2+9+4+15+6+21 = 60, so the check digit is (10 - 0) % 10 = 0.
				checksum += ((i % 2 == 0 ? 3 : 1) * (int)char.GetNumericValue(onlyNumbers[i]));
			}
			// The outer % 10 turns a sum already divisible by 10 into a check digit of 0 instead
			// of 10.
			checksum = (10 - checksum % 10) % 10;
			return checksum;
		}
		public static int BuildUpc12Checksum(string upc)
		{
			string onlyNumbers = ExtractNumbers(upc);
			if (onlyNumbers.Length != 11)
			{
				return 99;
			}
			int checksum = 0;
			for (int i = 0; i < 11; i++)
			{
				checksum += ((i % 2 == 0 ? 3 : 1) * (int)char.GetNumericValue(onlyNumbers[i]));
			}
			checksum = (10 - checksum % 10) % 10;
			return checksum;
		}
		public static int BuildEan13Checksum(string ean)
		{
			string onlyNumbers = ExtractNumbers(ean);
			if (onlyNumbers.Length != 12)
			{
				return 99;
			}
			int checksum = 0;
			for (int i = 0; i < 12; i++)
			{
				// i % 2 * 2 + 1 gives weights 1, 3, 1, 3, … from the left. This is the reverse of
				// the 7- and 13-digit methods, so the digit next to the check digit still gets
				// weight 3.
				checksum += ((i % 2 * 2 + 1) * (int)char.GetNumericValue(onlyNumbers[i]));
			}
			checksum = (10 - checksum % 10) % 10;
			return checksum;
		}
		public static int BuildEan14Checksum(string ean)
		{
			string onlyNumbers = ExtractNumbers(ean);
			if (onlyNumbers.Length != 13)
			{
				return 99;
			}
			int checksum = 0;
			for (int i = 0; i < 13; i++)
			{
				checksum += ((i % 2 == 0 ? 3 : 1) * (int)char.GetNumericValue(onlyNumbers[i]));
			}
			checksum = (10 - checksum % 10) % 10;

			return checksum;
		}
		public static string BuildIsbn13Checksum(string isbn)
		{
			string onlyNumbers = ExtractNumbers(isbn).ToUpper();
			if (onlyNumbers.Length != 12)
			{
				return string.Empty;
			}

			var checksum = 0;

			for (int i = 0; i < 12; i++)
			{
				checksum += ((i % 2 * 2 + 1) * (int)char.GetNumericValue(onlyNumbers[i]));
			}
			var sum = checksum.ToString();
			// Only the last digit of the sum matters. A sum of 87 gives 10 - 7 = 3, and a sum
			// ending in 0 gives 10, which is returned as "0".
			var lastDigit = (int)char.GetNumericValue(sum[sum.Length - 1]);
			var remainder = 10 - lastDigit;
			if (remainder != 10)
				return remainder.ToString();
			return "0";
		}
		public static string BuildIsbn10Checksum(string isbn)
		{
			string onlyNumbers = ExtractNumbersAndX(isbn).ToUpper();
			if (onlyNumbers.Length != 9)
			{
				return string.Empty;
			}

			int checksum = 0;

			for (int i = 0; i < 9; i++)
			{
				// Weights run 1 to 9 from the left, and the check digit is the sum modulo 11,
				// written as X for 10. For 030640615 the sum is 145, and 145 % 11 = 2.
				checksum += (i + 1) * (int)char.GetNumericValue(onlyNumbers[i]);
			}

			var remainder = checksum % 11;
			if (remainder != 10)
				return remainder.ToString();
			return "X";
		}
		public static string ExtractNumbersAndX(string strValue)
		{
			string pureNumbers = string.Empty;
			if (strValue == null)
			{
				return string.Empty;
			}
			strValue = strValue.ToUpper();
			if (strValue.Length == 0)
			{
				return string.Empty;
			}
			foreach (char c in strValue.ToCharArray())
			{
				// char.IsNumber accepts any Unicode numeric character, not only 0–9.
				if (char.IsNumber(c) || c == 'X')
				{
					pureNumbers += c.ToString();
				}
			}
			if (pureNumbers == string.Empty)
			{
				return string.Empty;
			}
			return pureNumbers;
		}
		public static string ExtractNumbers(string strValue)
		{
			string pureNumbers = string.Empty;
			if (strValue == null)
			{
				return string.Empty;
			}
			if (strValue.Length == 0)
			{
				return string.Empty;
			}
			foreach (char c in strValue.ToCharArray())
			{
				if (char.IsNumber(c))
				{
					pureNumbers += c.ToString();
				}
			}
			if (pureNumbers == string.Empty)
			{
				return string.Empty;
			}
			return pureNumbers;
		}
	}
}
