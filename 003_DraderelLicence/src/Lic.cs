/*
 * Gives the rest of the program its licence state from the single tLicence row. The Read and Flag
 * helpers fetch that row anew on each call and decrypt one field, and the feature flags also
 * require the Active field. CheckFullLicence writes the server's answer back into the row, and
 * Validate later turns an active licence off when that last confirmation is too old.
 * CheckFullLicence must therefore succeed regularly for Validate to keep a licence active.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Utils;
using Log = Draderel.Common.Logging.Log;

namespace Draderel.Licence
{
    /// <summary>
    /// Reads the licence row (tLicence, every value Crypter-encrypted) and checks it online through
    /// Gateway. Without a row, or after the licence server refused, every flag is false.
    /// </summary>
    public static class Lic
    {
        /// <summary>
        /// Stored flags are compared after decryption against these literals, case-sensitive, so
        /// any other text counts as not set.
        /// </summary>
        private const string Yes = "Y";
        private const string No = "N";
        /// <summary>
        /// Longest time since the last successful online check before Validate marks the licence
        /// inactive.
        /// </summary>
        private static readonly TimeSpan MaxOffline = TimeSpan.FromDays(7);

        /// <summary>
        /// Each helper call runs this query again, so a method that checks several fields fetches
        /// the row once per field.
        /// </summary>
        private static ULicence Row(DatabaseConnector licence) => licence.Select<ULicence>().WithoutCache().ExecuteFirst();

        /// <summary>
        /// Null or empty fields give an empty string without calling Crypter, so a missing value
        /// reads as not "Y".
        /// </summary>
        private static string Decode(string value) => TextUtils.HasContent(value) ? Crypter.Decrypt(value) : string.Empty;

        /// <summary>
        /// Null is stored as an encrypted empty string.
        /// </summary>
        private static string Encode(string value) => Crypter.Encrypt(value ?? string.Empty);

        private static string Read(DatabaseConnector licence, Func<ULicence, string> field)
        {
            ULicence row = Row(licence);
            // Without a row every getter returns an empty string and every Is check gives false.
            return row == null ? string.Empty : Decode(field(row));
        }

        private static bool Flag(DatabaseConnector licence, Func<ULicence, string> field)
        {
            ULicence row = Row(licence);
            // A feature flag needs both the feature and Active to decrypt to "Y"; Katalogdaten "Y"
            // with Active "N" gives false.
            return row != null && Decode(row.Active) == Yes && Decode(field(row)) == Yes;
        }

        public static string GetLicence(DatabaseConnector licence) => Read(licence, l => l.LicenceKey);
        public static string GetKdNr(DatabaseConnector licence) => Read(licence, l => l.KdNr);
        public static string GetEMail(DatabaseConnector licence) => Read(licence, l => l.EMail);
        public static string GetFirma(DatabaseConnector licence) => Read(licence, l => l.Firma);
        public static string GetInhaber(DatabaseConnector licence) => Read(licence, l => l.Inhaber);
        public static string GetKomBasSerial(DatabaseConnector licence) => Read(licence, l => l.komBASSerial);
        public static string GetInactiveReason(DatabaseConnector licence) => Read(licence, l => l.InactiveReason);

        /// <summary>
        /// These three read their own field only and do not check Active, unlike the flags below.
        /// </summary>
        public static bool IsActive(DatabaseConnector licence) => Read(licence, l => l.Active) == Yes;
        public static bool IsTrial(DatabaseConnector licence) => Read(licence, l => l.Trial) == Yes;
        public static bool IsStartup(DatabaseConnector licence) => Read(licence, l => l.Startup) == Yes;
        public static bool IsMultishop(DatabaseConnector licence) => Flag(licence, l => l.Multishop);
        public static bool IsBrandfree(DatabaseConnector licence) => Flag(licence, l => l.Brandfree);
        public static bool IsKatalogdaten(DatabaseConnector licence) => Flag(licence, l => l.Katalogdaten);
        // tLicence has no own DeepL column; the translation comes with the catalogue-data option.
        public static bool IsDeepL(DatabaseConnector licence) => Flag(licence, l => l.Katalogdaten);
        public static bool IsBenachrichtigung(DatabaseConnector licence) => Flag(licence, l => l.Benachrichtigung);
        public static bool IsPreisanpassung(DatabaseConnector licence) => Flag(licence, l => l.Preisanpassung);
        public static bool IsTextSpinning(DatabaseConnector licence) => Flag(licence, l => l.TextSpinning);

        /// <summary>
        /// The licensed marketplace: Undefined (every marketplace) when an active licence names none, None without an
        /// active licence or with a name that is no marketplace.
        /// </summary>
        public static Marketplaces GetMarketplace(DatabaseConnector licence)
        {
            // Inactive wins before the marketplace field is read.
            if (!IsActive(licence))
                return Marketplaces.None;
            string name = Read(licence, l => l.Marktplace);
            if (!TextUtils.HasContent(name))
                return Marketplaces.Undefined;
            Marketplaces marketplace;
            // The name is matched to the enum ignoring case.
            return Enum.TryParse(name, true, out marketplace) ? marketplace : Marketplaces.None;
        }

        /// <summary>
        /// Marketplaces still in beta that this key may not use. No marketplace is in beta in this build.
        /// </summary>
        public static HashSet<Marketplaces> SuppressedBetaMarketplaces(string key) => new HashSet<Marketplaces>();

        /// <summary>
        /// Asks the licence server about the key and stores its answer in the licence row. A refused or
        /// unanswered request marks the licence inactive. Returns whether the licence is active.
        /// </summary>
        public static bool CheckFullLicence(DatabaseConnector licence, string key, bool logResult = true)
        {
            ULicence row = Row(licence);
            // Without a row there is nothing to store the answer in, so the server is not asked.
            if (row == null || !TextUtils.HasContent(key))
            {
                if (logResult)
                    Log.Warning("No licence key found.");
                return false;
            }

            // The key and the stored customer number go out decrypted; the stored mail address is
            // passed along as well.
            Dictionary<string, string> answer = Gateway.send(new Dictionary<string, string>
            {
                { "action", "validate" },
                { "cLicenceKey", key },
                { "cKdNr", Decode(row.KdNr) }
            }, Decode(row.EMail));

            string value;
            // Only success "Y" together with a bActive key counts as an answer, and bActive may
            // still be "N": success "Y" with bActive "N" stores an inactive licence yet resets the
            // failure count and the last check time.
            if (answer.TryGetValue("success", out value) && value == Yes && answer.TryGetValue("bActive", out value))
            {
                row.LicenceKey = Encode(key);
                row.Active = Encode(value);
                // Fields the answer leaves out keep their stored value.
                Take(answer, "cKdNr", v => row.KdNr = v);
                Take(answer, "cInhaber", v => row.Inhaber = v);
                Take(answer, "cFirma", v => row.Firma = v);
                Take(answer, "cEMail", v => row.EMail = v);
                Take(answer, "bTrial", v => row.Trial = v);
                Take(answer, "bStartup", v => row.Startup = v);
                Take(answer, "cMarketplace", v => row.Marktplace = v);
                Take(answer, "bBrandfree", v => row.Brandfree = v);
                Take(answer, "bMultishop", v => row.Multishop = v);
                Take(answer, "bTextSpinning", v => row.TextSpinning = v);
                Take(answer, "ckomBASSerial", v => row.komBASSerial = v);
                Take(answer, "bKatalogdaten", v => row.Katalogdaten = v);
                Take(answer, "bEANVerwaltung", v => row.EANVerwaltung = v);
                Take(answer, "bBenachrichtigung", v => row.Benachrichtigung = v);
                Take(answer, "bPreisanpassung", v => row.Preisanpassung = v);
                // InactiveReason is always replaced, by an empty string when the server gives
                // none.
                row.InactiveReason = Encode(answer.TryGetValue("cInactiveReason", out value) ? value : string.Empty);
                // Round-trip format, read back by Validate with RoundtripKind.
                row.LastValidate = Encode(DateTime.Now.ToString("o", CultureInfo.InvariantCulture));
                row.SyncFailure = Encode("0");
            }
            else
            {
                int failures;
                // An unreadable or empty counter counts as 0, so the first failure stores 1.
                int.TryParse(Decode(row.SyncFailure), out failures);
                row.Active = Encode(No);
                row.InactiveReason = Encode(answer.TryGetValue("cInactiveReason", out value) ? value : "The licence server did not confirm the licence.");
                row.SyncFailure = Encode((failures + 1).ToString(CultureInfo.InvariantCulture));
            }
            // The row is saved on both paths, so a failed check turns the licence off at once.
            licence.Update(row).Execute();

            // The result comes from the stored row, not straight from the answer.
            bool active = Decode(row.Active) == Yes;
            if (!active && logResult)
                Log.Warning("Licence not active: {0}", Decode(row.InactiveReason));
            return active;
        }

        private static void Take(Dictionary<string, string> answer, string key, Action<string> set)
        {
            string value;
            if (answer.TryGetValue(key, out value))
                set(Encode(value));
        }

        /// <summary>
        /// Checks the stored state: an active licence that was not confirmed online for too long is
        /// marked inactive. Database errors are passed on to the caller.
        /// </summary>
        public static void Validate(DatabaseConnector licence)
        {
            ULicence row = Row(licence);
            if (row == null || Decode(row.Active) != Yes)
                return;

            DateTime last;
            // An unreadable LastValidate, e.g. for a licence never confirmed online, counts as too
            // old; a last check 8 days back exceeds the 7 days and turns the licence off, while 6
            // days keeps it.
            if (DateTime.TryParse(Decode(row.LastValidate), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out last)
                && DateTime.Now - last <= MaxOffline)
                return;

            row.Active = Encode(No);
            // TotalDays prints 7 here, so the reason ends with "for 7 days.".
            row.InactiveReason = Encode("The licence was not confirmed online for " + MaxOffline.TotalDays + " days.");
            licence.Update(row).Execute();
        }

        /// <summary>
        /// Without the brand-free option a short note is added under the description.
        /// </summary>
        public static string PrepareCommentHtml(DatabaseConnector licence, string text, Sprache sprache)
        {
            if (IsBrandfree(licence))
                return text;
            // Each call reads the row again; the note is German only for Sprache.Deutsch and
            // English for every other language.
            return text + "<br /><br /><p style=\"font-size:8pt\">" + Note(sprache) + "</p>";
        }

        public static string PrepareCommentPlain(DatabaseConnector licence, string text, Sprache sprache)
        {
            if (IsBrandfree(licence))
                return text;
            return text + "\r\n\r\n" + Note(sprache);
        }

        private static string Note(Sprache sprache) => sprache == Sprache.Deutsch
            ? "Artikeldaten übertragen mit Draderel"
            : "Article data transferred with Draderel";
    }
}
