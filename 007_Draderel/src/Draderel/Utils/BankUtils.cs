using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Draderel.Utils
{
	public static class BankUtils
	{
		public static bool ValidateIban(string iban)
		{
			if (!TextUtils.HasContent(iban, false)) return false;

			// Normalize input (remove spaces and make upcase)
			iban = iban.ToUpper().Replace(" ", String.Empty).Replace("-", String.Empty);

			// Two country letters followed by 3 to 32 characters. Only the structure is checked,
			// not each country's length.
			if (!Regex.IsMatch(iban, @"^[A-Z]{2}[A-Z0-9]{3,32}$"))
				return false; // invalid country code - only 3 chars needed for some countries, but structure of iban will verify this

			iban = iban.Replace(" ", string.Empty); // remove any whitespace

			// move the four initial characters to the end of the string
			String rearranged = iban.Substring(4, iban.Length - 4) + iban.Substring(0, 4);

			// convert the letters to numbers where A=10, B=11, ..., Z=35
			StringBuilder newIban = new StringBuilder();

			foreach (char c in rearranged)
			{
				// A letter becomes two digits, for example D = 13, E = 14.
				newIban.Append(Char.IsLetter(c) ? (c - 'A') + 10 : c - '0');
			}

			string iban2 = newIban.ToString();

			// Calculate modulo 97 using module calculation on partitions
			var provisionalModulo = int.Parse(iban2.Substring(0, 1));
			// Digit-by-digit remainders keep the value below 970 + 9, so an int never overflows
			// however long the IBAN is. A valid IBAN leaves 1.
			for (var i = 1; i < iban2.Length; i++)
			{
				var remaining = int.Parse(iban2.Substring(i, 1));
				provisionalModulo *= 10;
				provisionalModulo += remaining;
				provisionalModulo %= 97;
			}
			return provisionalModulo == 1;
		}
	}
}
