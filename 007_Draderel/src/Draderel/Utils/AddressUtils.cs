/*
 * Splits a one-line address into street and house number and returns both in a dictionary under
 * the keys "Straße" and "Hausnummer". A compiled regex makes the main split at a whitespace before
 * a trailing number token. Later steps use the whole input as the street when a part is missing,
 * strip a repeated number from the street's end, and move a number found inside the street into
 * the house number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Draderel.Utils
{
    public static class AddressUtils
    {
        /// <summary>
        /// Group 1 is the shortest text before a whitespace. Group 2 is the rest up to the end:
        /// either an alphanumeric token with an optional "-" range, such as "12a" or "12-14", or
        /// digit groups such as "12 34". Because group 1 is lazy, it grows only until group 2 can
        /// reach the end, so "Am Markt 3" splits into "Am Markt" and "3".
        /// </summary>
        private static readonly Regex RegexMatchStrHnr = new Regex(@"^(.+?)\s((?:[\da-z]+(?:\s*-\s*[\da-z]+)?|\d{1,2}(?:\s*\d{2})+))$",
            RegexOptions.Compiled | RegexOptions.IgnoreCase);

        public static Dictionary<string, string> trenneStrasseHausnummer(string input)
        {
            if (string.IsNullOrWhiteSpace(input))
                return new Dictionary<string, string> { { "Straße", string.Empty }, { "Hausnummer", string.Empty } };

            var Strasse = string.Empty;
            var Hausnummer = string.Empty;

            // Input without any digit skips the split, so both parts stay empty and the check
            // below returns the whole input as the street.
            if (input.Any(char.IsDigit))
            {
                var matchStrHnr = RegexMatchStrHnr.Match(input);
                if (matchStrHnr.Success)
                {
                    Strasse = matchStrHnr.Groups[1].Value;
                    Hausnummer = matchStrHnr.Groups[2].Value;
                }

                if (!Hausnummer.HasContent())
                {
                    int start = -1, end = -1;
                    for (int i = Strasse.Length - 1; i >= 0; i--)
                    {
                        if (char.IsDigit(Strasse[i]) && end < 0)
                            end = i;
                        if (!char.IsDigit(Strasse[i]) && end >= 0)
                        {
                            start = i + 1;
                            break;
                        }
                    }

                    if (end >= 0 && start < 0 && char.IsDigit(Strasse[0]))
                        start = 0;

                    if (start >= 0 && end >= 0)
                        for (int i = start; i <= (start > 0 ? Strasse.Length - 1 : end); i++)
                            Hausnummer += Strasse[i];
                    if (Hausnummer.HasContent())
                        Strasse = TextUtils.ReplaceLastOccurrence(Strasse, Hausnummer, string.Empty);
                }
            }

            Strasse = Strasse.Trim();
            Hausnummer = Hausnummer.Trim();
            // When either part is empty, the untrimmed input becomes the street. An example is
            // "Hauptstr.12", which the regex cannot split because no whitespace precedes the
            // number.
            if (!Strasse.HasContent() || !Hausnummer.HasContent())
            {
                Strasse = input;
                Hausnummer = string.Empty;
            }

            // Removes a copy of the house number from the end of the street. "Weg 5 5" splits into
            // "Weg 5" and "5", and the street becomes "Weg".
            if (Strasse.HasContent() && Hausnummer.HasContent() && Strasse.Contains(Hausnummer) && Strasse.Length > Hausnummer.Length && Strasse.Substring(Strasse.Length - Hausnummer.Length).Equals(Hausnummer))
                Strasse = Strasse.Remove(Strasse.Length - Hausnummer.Length).Trim();

            // A house number without digits is joined behind the street's numeric tail. "Straße 5
            // Hinterhaus" splits into "Straße 5" and "Hinterhaus"; the first digit is at index 7,
            // giving street "Straße" and number "5 Hinterhaus".
            if (!Hausnummer.HasContent() || !Hausnummer.Any(char.IsDigit))
            {
                var optNumChar = Strasse.FirstOrDefault(char.IsDigit);
                if (optNumChar != default)
                {
                    var numPos = Strasse.IndexOf(optNumChar);
                    Hausnummer = Strasse.Substring(numPos).Trim() + " " + Hausnummer;
                    Strasse = Strasse.Remove(numPos).Trim();

                    // If the digit was at the start, nothing is left for the street, so the joined
                    // text becomes the street. "12 Main" ends with street "12 Main" and an empty
                    // number.
                    if (!Strasse.HasContent() && Hausnummer.HasContent())
                    {
                        Strasse = Hausnummer;
                        Hausnummer = string.Empty;
                    }
                }
            }

            return new Dictionary<string, string> { { "Straße", Strasse }, { "Hausnummer", Hausnummer } };
        }
    }
}
