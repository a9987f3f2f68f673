/*
 * Part of the article table logic that reads the Wawi database into shop-side Artikel objects.
 * AddKonfigartikel turns each configuration group of a Wawi article into a property with priced
 * values, then merges the variant combinations built from them into the article's VakoArtikel
 * list. CheckEan reduces a code to its digits, picks a check-digit routine by length and finally
 * checks the leading three-digit prefix; the checksum helpers return 99 or an empty string for a
 * wrong digit count, so they cannot match a real digit. Both special-price methods hand off to
 * TArtikel2 when the Wawi version is below JtlConnector.MinVersion. CheckHinweis picks one child
 * article from a hint text and reloads its data through LoadMapping.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Utils;
using Draderel.Wawi.JTL.Table;

#endregion

namespace Draderel.Wawi.JTL.NewTable
{
    public partial class TArtikel : WawiTable
    {
        /// <summary>
        /// Builds one property per configuration group, with one value per active item, and adds
        /// the resulting variant combinations to the article. It returns without changes if the
        /// Wawi article is missing, if the article has no configuration groups, or if the mode is
        /// Ignore. It throws ArgumentException if the mode is Export. Groups without a language
        /// entry and items whose article is not active are skipped.
        /// </summary>
        private static void AddKonfigartikel(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, Artikel artikel, List<Features> supportedFeatures, ShopSettings shopSettings)
        {
            // The article is looked up again by its Wawi id, because the Wawi row supplies the Id
            // used for the group query and the Steuerklasse used for every item's surcharge.
            var wawiArtikel = wawi.Select<TArtikel>().Where(Columns.ID, artikel.WawiId).ExecuteFirst();
            if (wawiArtikel == null)
            {
                return;
            }

            var eigenschaftsliste = new List<List<Eigenschaftswert>>();
            var konfigGruppen = wawi.Select<TArtikelkonfiggruppe>().Where(TArtikelkonfiggruppe.Columns.Artikel, wawiArtikel.Id).Execute();
            // An article without configuration groups is left completely untouched, whatever
            // KonfigartikelMode is set to.
            if (konfigGruppen != null && konfigGruppen.Count > 0)
            {
                if (artikel != null && shopSettings.KonfigartikelMode == ShopSettings.KonfigartikelModeEnum.Export)
                {
                    throw new ArgumentException("Konfigartikel not supported");
                }

                if (artikel != null && shopSettings.KonfigartikelMode == ShopSettings.KonfigartikelModeEnum.Ignore)
                {
                    return;
                }

                // The flag is set before any group is read, so it stays true even if every group
                // is later skipped for lack of a language entry or active items.
                artikel.IsKonfiguratorartikel = true;

                foreach (var konfigGruppe in konfigGruppen)
                {
                    // A group with no language entry for this shop produces no property at all,
                    // and none of its items are read.
                    var konfigGruppenSprache = TKonfiggruppesprache.GetLanguage(wawi, unicorn, shop, konfigGruppe);
                    if (konfigGruppenSprache == null)
                    {
                        continue;
                    }

                    // The property carries the group row's Id and the localized group name; later
                    // it is added to EigenschaftenNamen only when no property with the same name
                    // is already there.
                    var eigenschaftsname = new WertEigenschaft
                    {
                        WawiId = konfigGruppe.Id,
                        Name = konfigGruppenSprache.Name
                    };

                    var eigenschaftswerte = new List<Eigenschaftswert>();

                    // Items are read by the group's Konfiggruppe key in Sort order. This order
                    // becomes the order of the values in the property.
                    var konfigItems = wawi.Select<TKonfigitem>().Where(TKonfigitem.Columns.Konfiggruppe, konfigGruppe.Konfiggruppe).OrderBy(TKonfigitem.Columns.Sort).Execute();
                    foreach (var konfigItem in konfigItems)
                    {
                        // Only items whose article row has Aktiv "Y" become values, so the Aktiv
                        // copied into the value below always comes from an active row.
                        var konfigArtikel = wawi.Select<TArtikel>().Where(TArtikel.Columns.ID, konfigItem.Artikel).Where(TArtikel.Columns.Aktiv, "Y").ExecuteFirst();
                        if (konfigArtikel == null)
                        {
                            continue;
                        }

                        // The description supplies the default value name. Its Name is replaced
                        // below when the item's Name flag is false and the item's own language
                        // entry has a name.
                        var beschreibung = TArtikelBeschreibung.GetComplete(wawi, new Artikel
                        {
                            WawiId = konfigArtikel.Id
                        }, Convert.ToInt32(shopSettings.ArticleDetailsFromShop), null, true, null);

                        // The tax rate comes from the main article's Steuerklasse, not the item
                        // article's, and the first matching row is taken regardless of zone. For
                        // example, VKNetto 10 at 19 % gives a base surcharge of 11.90.
                        var steuersatz = wawi.Select<TSteuersatz>().Where(TSteuersatz.Columns.Steuerklasse, wawiArtikel.Steuerklasse).ExecuteFirst();
                        var aufpreis = JtlConnector.CalcBrutto(konfigArtikel.VKNetto, Steuer.GetSteuer(steuersatz.Steuersatz));

                        // Name überschreiben
                        var konfigItemSprache = TKonfigitemsprache.GetLanguage(wawi, unicorn, shop, konfigItem);
                        if (!konfigItem.Name && konfigItemSprache != null && konfigItemSprache.Name.HasContent())
                        {
                            beschreibung.Name = konfigItemSprache.Name;
                        }

                        // wurde der Preisaufschlag gesetzt?
                        if (konfigItem.Preis)
                        {
                            // The extra price is only looked up for the shop's customer group, or
                            // the standard one. If there is no group, no price row or no tax row
                            // for zone 1, the surcharge stays at the item article's gross price.
                            var kundengruppe = TKundenGruppe.GetOrStandard(wawi, shopSettings);
                            if (kundengruppe != null)
                            {
                                var konfigItemPreis = wawi.Select<TKonfigitempreis>()
                                    .Where(TKonfigitempreis.Columns.Konfigitem, konfigItem.Id)
                                    .Where(TKonfigitempreis.Columns.Kundengruppe, kundengruppe.Id)
                                    .ExecuteFirst();
                                if (konfigItemPreis != null)
                                {
                                    var preisSteuersatz = wawi.Select<TSteuersatz>()
                                        .Where(TSteuersatz.Columns.Steuerzone, 1)
                                        .Where(TSteuersatz.Columns.Steuerklasse, konfigItemPreis.Steuerklasse)
                                        .ExecuteFirst();
                                    if (preisSteuersatz != null)
                                    {
                                       // The extra price is made gross with its own tax class. For
                                       // example, Preis 5 at 7 % adds 5.35, so a base of 11.90
                                       // becomes 17.25.
                                       decimal aufpreisVolleStuer = konfigItemPreis.Preis *  (1m + preisSteuersatz.Steuersatz / 100);
                                        aufpreis += aufpreisVolleStuer;
                                    }
                                }
                            }
                        }

                        // ArtNr is the main article number joined directly to the item article
                        // number, so "A100" and "K7" give "A100K7".
                        eigenschaftswerte.Add(new Eigenschaftswert
                        {
                            WawiId = konfigItem.Id,
                            Wert = beschreibung.Name,
                            Aktiv = konfigArtikel.Aktiv,
                            Aufpreis = aufpreis,
                            ArtNr = artikel.ArtikelNummer + konfigArtikel.ArtNr
                        });
                    }

                    // A group whose items were all skipped adds neither a value list nor a
                    // property name, so variant generation only sees groups that have values.
                    if (eigenschaftswerte.Count > 0)
                    {
                        eigenschaftsliste.Add(eigenschaftswerte);

                        // Names are compared exactly (case-sensitive). A second group with an
                        // identical name still adds its value list, but not a second property
                        // name.
                        if (!artikel.EigenschaftenNamen.Any(x => x.Name.Equals(eigenschaftsname.Name)))
                        {
                            artikel.EigenschaftenNamen.Add(eigenschaftsname);
                        }
                    }
                }

                // The sorted list replaces the current one only when it has the same number of
                // entries, so the property names are never reduced by the sort.
                if (artikel.EigenschaftenNamen.Count > 1)
                {
                    var loseigenschaften = artikel.EigenschaftenNamen.SortByProperty(e => e.Name, true);

                    if (loseigenschaften.Count == artikel.EigenschaftenNamen.Count)
                    {
                        artikel.EigenschaftenNamen.Clear();
                        artikel.EigenschaftenNamen.AddRange(loseigenschaften);
                    }
                }

                // Artikel wird trotz deaktivierter Eigenschaft nicht gelöscht/inaktiv, weshalb die Vakos hinzugefügt werden müssen
                var vakos = GenerateVakosFromVariation(unicorn, wawi, shop, artikel, eigenschaftsliste, supportedFeatures);

                // Each generated combination has all its values forced active. It then either
                // replaces the existing combination with the same VakoHash in place, keeping its
                // position, or is appended at the end.
                if (vakos != null)
                {
                    foreach (var vakoArtikel in vakos)
                    {
                        foreach (var w in vakoArtikel.Eigenschaften)
                        {
                            w.Wert.Aktiv = true;
                        }

                        if (artikel.VakoArtikel.Any(vako => vako.VakoHash.Equals(vakoArtikel.VakoHash)))
                        {
                            var replaceVako = artikel.VakoArtikel.First(vako => vako.VakoHash.Equals(vakoArtikel.VakoHash));
                            var index = artikel.VakoArtikel.IndexOf(replaceVako);
                            if (index != -1)
                            {
                                artikel.VakoArtikel[index] = vakoArtikel;
                            }

                            continue;
                        }

                        artikel.VakoArtikel.Add(vakoArtikel);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps only characters for which char.IsNumber is true, in their original order. For
        /// example, "40-0638 1333" becomes "4006381333". Null, empty and digit-free input all give
        /// an empty string.
        /// </summary>
        private static string ExtractNumbers(string strValue)
        {
            string strAux = string.Empty;

            if (strValue == null)
            {
                return string.Empty;
            }

            if (strValue.Length == 0)
            {
                return string.Empty;
            }

            foreach (char car in strValue.ToCharArray())
            {
                if (char.IsNumber(car))
                {
                    strAux += car.ToString();
                }
            }

            if (strAux == string.Empty)
            {
                return string.Empty;
            }

            return strAux;
        }

        /// <summary>
        /// Like ExtractNumbers, but also keeps X. The input is upper-cased first, so a lower-case x
        /// survives as well; for example, "3-49-x" becomes "349X".
        /// </summary>
        private static string ExtractNumbersAndX(string strValue)
        {
            string strAux = string.Empty;

            if (strValue == null)
            {
                return string.Empty;
            }

            strValue = strValue.ToUpper();

            if (strValue.Length == 0)
            {
                return string.Empty;
            }

            foreach (char car in strValue.ToCharArray())
            {
                if (char.IsNumber(car) || car == 'X')
                {
                    strAux += car.ToString();
                }
            }

            if (strAux == string.Empty)
            {
                return string.Empty;
            }

            return strAux;
        }

        /// <summary>
        /// Expects exactly seven digits after extraction; any other count returns 99, which can
        /// never equal a single check digit in CheckEan.
        /// </summary>
        private static int BuildEan8Checksum(string ean)
        {
            var nrs = ExtractNumbers(ean);
            if (nrs.Length != 7)
            {
                return 99;
            }

            var sum = 0;
            for (var i = 0; i < 7; i++)
            {
                // Weights alternate 3,1,3,… starting at the first digit. For example, 1234567
                // gives 3+2+9+4+15+6+21 = 60, and (10 − 0) % 10 = 0.
                sum += ((i % 2 == 0) ? 3 : 1) * (int)char.GetNumericValue(nrs[i]);
            }

            // The outer modulo turns a remainder of 0 into check digit 0 rather than 10.
            sum = (10 - (sum % 10)) % 10;

            return sum;
        }

        /// <summary>
        /// Expects eleven digits and weights them 3,1,… from the first, like the EAN-8 routine; any
        /// other count gives 99.
        /// </summary>
        private static int BuildUpc12Checksum(string upc)
        {
            var nrs = ExtractNumbers(upc);
            if (nrs.Length != 11)
            {
                return 99;
            }

            var sum = 0;
            for (var i = 0; i < 11; i++)
            {
                sum += ((i % 2 == 0) ? 3 : 1) * (int)char.GetNumericValue(nrs[i]);
            }

            sum = (10 - (sum % 10)) % 10;

            return sum;
        }

        /// <summary>
        /// Expects twelve digits and weights them 1,3,1,… from the first. For example, 123456789012
        /// sums to 92, so the check digit is (10 − 2) % 10 = 8.
        /// </summary>
        private static int BuildEan13Checksum(string ean)
        {
            var nrs = ExtractNumbers(ean);
            if (nrs.Length != 12)
            {
                return 99;
            }

            var sum = 0;
            for (var i = 0; i < 12; i++)
            {
                sum += ((i % 2) * 2 + 1) * (int)char.GetNumericValue(nrs[i]);
            }

            sum = (10 - (sum % 10)) % 10;

            return sum;
        }

        /// <summary>
        /// Expects thirteen digits and weights them 3,1,… from the first; any other count gives 99.
        /// </summary>
        private static int BuildEan14Checksum(string ean)
        {
            var nrs = ExtractNumbers(ean);
            if (nrs.Length != 13)
            {
                return 99;
            }

            var sum = 0;
            for (var i = 0; i < 13; i++)
            {
                sum += ((i % 2 == 0) ? 3 : 1) * (int)char.GetNumericValue(nrs[i]);
            }

            sum = (10 - (sum % 10)) % 10;

            return sum;
        }

        /// <summary>
        /// Accepts 8, 12, 13 or 14 digits after stripping separators, compares the last digit with
        /// the computed one, and only then checks the country prefix. Empty input and any other
        /// digit count return false.
        /// </summary>
        private static bool CheckEan(string ean)
        {
            if (ean.HasContent() == false)
            {
                return false;
            }

            var nrs = ExtractNumbers(ean);

            var checksum = 99;
            // Each case passes the digits without the last one, so the helper's length check
            // always holds here, and the stripped last digit is compared against its result.
            switch (nrs.Length)
            {
                case 8:
                    checksum = BuildEan8Checksum(nrs.Substring(0, 7));
                    if (checksum != (int)char.GetNumericValue(nrs[7]))
                    {
                        return false;
                    }

                    break;
                case 12:
                    checksum = BuildUpc12Checksum(nrs.Substring(0, 11));
                    if (checksum != (int)char.GetNumericValue(nrs[11]))
                    {
                        return false;
                    }

                    break;
                case 13:
                    checksum = BuildEan13Checksum(nrs.Substring(0, 12));
                    if (checksum != (int)char.GetNumericValue(nrs[12]))
                    {
                        return false;
                    }

                    break;
                case 14:
                    checksum = BuildEan14Checksum(nrs.Substring(0, 13));
                    if (checksum != (int)char.GetNumericValue(nrs[13]))
                    {
                        return false;
                    }

                    break;
                default:
                    return false;
            }

            // The prefix check gets the original string rather than the stripped digits, so
            // separators in the first characters affect it.
            return CheckCountryPrefix(ean);
        }

        /// <summary>
        /// Returns true for codes that are shorter than eight characters once leading zeros are
        /// removed. Otherwise the first three characters must parse as an integer found in any list
        /// of validEanCountryPrefixList. For example, "4006381333931" is checked with prefix 400.
        /// </summary>
        private static bool CheckCountryPrefix(string ean)
        {
            var prefix = ean.TrimStart('0');
            // Short codes skip the prefix lookup entirely, so an EAN-8 with no leading zeros and 8
            // characters is still checked, but "00123457" is not.
            if (prefix.Length < 8)
            {
                return true;
            }

            var prefSum = 0;

            // If the first three characters include a separator such as "-", TryParse fails and
            // the whole code is rejected.
            if (int.TryParse(prefix.Substring(0, 3), out prefSum) == false)
            {
                return false;
            }

            var prefixCheck = false;
            foreach (var list in validEanCountryPrefixList)
            {
                if (list.Contains(prefSum))
                {
                    prefixCheck = true;
                    break;
                }
            }

            return prefixCheck;
        }

        /// <summary>
        /// Algorythmus siehe: http://de.wikipedia.org/wiki/Europ%C3%A4ische_Artikelnummer
        /// </summary>
        private static string BuildIsbn13Checksum(string isbn)
        {
            // Returns an empty string unless exactly twelve digits remain; the weighting is the
            // same as in BuildEan13Checksum.
            var nrs = ExtractNumbers(isbn).ToUpper();
            if (nrs.Length != 12)
            {
                return string.Empty;
            }

            var sum = 0;
            for (var i = 0; i < 12; i++)
            {
                sum += ((i % 2) * 2 + 1) * (int)char.GetNumericValue(nrs[i]);
            }

            var sumStr = sum.ToString();
            // Only the last decimal digit of the sum is used. A sum of 92 gives 10 − 2 = "8", and
            // a sum ending in 0 gives 10, which is returned as "0".
            var x = (int)char.GetNumericValue(sumStr[sumStr.Length - 1]);
            var z = 10 - x;
            if (z != 10)
            {
                return z.ToString();
            }

            return "0";
        }

        /// <summary>
        /// Algorythmus siehe: http://de.wikipedia.org/wiki/Internationale_Standardbuchnummer
        /// </summary>
        private static string BuildIsbn10Checksum(string isbn)
        {
            // Up to nine characters of digits or X are weighted by their position, 1 to 9; any
            // other count returns an empty string.
            var nrs = ExtractNumbersAndX(isbn).ToUpper();
            if (nrs.Length != 9)
            {
                return string.Empty;
            }

            var sum = 0;
            for (var i = 0; i < 9; i++)
            {
                sum += (i + 1) * (int)char.GetNumericValue(nrs[i]);
            }

            // A remainder of 10 is written as "X". For example, 123456789 sums to 285, and 285 %
            // 11 = 10 gives "X".
            var x = sum % 11;

            if (x != 10)
            {
                return x.ToString();
            }

            return "X";
        }

        /// <summary>
        /// Returns the last moment of the special price's end day, but only for an active special
        /// price that has already started, is date-limited and has an end date. Every other case
        /// returns null.
        /// </summary>
        public static DateTime? GetSonderpreisDatum(DatabaseConnector wawi, UShop shop, Artikel artikel)
        {
            // Older Wawi versions are answered completely by TArtikel2, and the newer table below
            // is not read.
            var version = TVersion.GetVersion(wawi, shop);
            if (version < JtlConnector.MinVersion)
            {
                return TArtikel2.GetSonderpreisDatum(wawi, artikel);
            }

            var artikelSonderpreis = wawi.Select<TArtikelSonderpreis>().Where(TArtikelSonderpreis.Columns.Artikel, artikel.WawiId).ExecuteFirst();

            if (artikelSonderpreis == null)
            {
                return null;
            }

            if (artikelSonderpreis.Aktiv == false)
            {
                return null;
            }

            if (artikelSonderpreis.Start.HasValue == false)
            {
                return null;
            }

            if (artikelSonderpreis.Start > DateTime.Now)
            {
                return null;
            }

            if (artikelSonderpreis.IstDatum == false)
            {
                return null;
            }

            if (artikelSonderpreis.Ende.HasValue == false)
            {
                return null;
            }

            // One day is added and one second taken away, so an end stored at midnight becomes
            // 23:59:59 of that same day.
            var result = artikelSonderpreis.Ende.Value;
            result = result.AddDays(1);
            return result.AddSeconds(-1);
        }

        /// <summary>
        /// Returns the net special price for the shop's customer group, or 0 when no special price
        /// applies. Callers therefore cannot tell a price of 0 from no special price.
        /// </summary>
        public static decimal GetNettoSonderpreis(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, Artikel artikel, int shopId)
        {
            var version = TVersion.GetVersion(wawi, shop);
            if (version < JtlConnector.MinVersion)
            {
                return TArtikel2.GetNettoSonderpreis(wawi, unicorn, shop, artikel);
            }

            // The price is assumed to run, and each failed condition below switches it off. An
            // inactive entry, a missing start or a future start always does.
            var sonderpreisLaeuft = true;

            var artikelSonderpreis = wawi.Select<TArtikelSonderpreis>().Where(TArtikelSonderpreis.Columns.Artikel, artikel.WawiId).ExecuteFirst();

            if (artikelSonderpreis == null)
            {
                return 0;
            }

            if (artikelSonderpreis.Aktiv)
            {
                // Start prüfen
                if (artikelSonderpreis.Start != null && !(artikelSonderpreis.Start > DateTime.Now))
                {
                    // A date-limited entry without an end date keeps running; only an end already
                    // in the past stops it.
                    if (artikelSonderpreis.IstDatum)
                    {
                        if (artikelSonderpreis.Ende != null && artikelSonderpreis.Ende < DateTime.Now)
                        {
                            sonderpreisLaeuft = false;
                        }
                    }

                    // For a quantity-limited entry, the price runs only while LagerbestandWawi is
                    // at least Anzahl. For example, stock 3 with Anzahl 5 turns it off.
                    if (artikelSonderpreis.IstAnzahl)
                    {
                        var anzahl = artikelSonderpreis.Anzahl;

                        if (artikel.LagerbestandWawi < anzahl)
                        {
                            sonderpreisLaeuft = false;
                        }
                    }
                }
                else
                {
                    sonderpreisLaeuft = false;
                }
            }
            else
            {
                sonderpreisLaeuft = false;
            }

            if (sonderpreisLaeuft)
            {
                var kGruppe = TKundenGruppe.GetOrStandard(wawi, unicorn, shop);
                if (kGruppe == null)
                {
                    return 0;
                }

                // The price row is keyed by the special-price entry's Id together with the given
                // shop and customer group; a missing row also yields 0.
                var sonderpreis = wawi.Select<TSonderpreise>().Where(TSonderpreise.Columns.ID, artikelSonderpreis.Id).Where(TSonderpreise.Columns.Shop, shopId)
                    .Where(TSonderpreise.Columns.KundenGruppe, kGruppe.Id).ExecuteFirst();
                if (sonderpreis == null)
                {
                    return 0;
                }

                return sonderpreis.NettoPreis;
            }
            return 0;
        }

        /// <summary>
        /// Multiplies by 1 + rate/100. For example, net 10 at 19 % gives 11.90.
        /// </summary>
        private static decimal CalcBrutto(decimal netto, Steuer steuer)
        {
            var factor = steuer.Satz / 100 + 1;
            return netto * factor;
        }

        /// <summary>
        /// Tries to pick one Wawi child article whose property value names match the article's
        /// Hinweis text. On success it stores that id in WawiId, calls LoadMapping with
        /// checkHinweis false and returns true. Any exception is logged as a warning and gives
        /// false.
        /// </summary>
        private static bool CheckHinweis(DatabaseConnector wawi, UShop shop, Artikel artikel, ShopSettings shopSettings)
        {
            try
            {
                // Uses the article's own id if it is positive, otherwise the parent's positive id.
                // If neither is positive the result stays non-positive and the hint is ignored.
                var artId = artikel.WawiId > 0 ? artikel.WawiId : (artikel.Parent != null && artikel.Parent.WawiId > 0 ? artikel.Parent.WawiId : artikel.WawiId);

                // Hinweis prüfen
                if (artikel.Hinweis.HasContent() && artId > 0)
                {
                    // The id is first treated as a parent. If it has no children, it is treated as
                    // a child, and its siblings under the same VaterArtikel become the candidates.
                    var jtlArtikel = wawi.Select<TArtikel>().Where(TArtikel.Columns.VaterArtikel, artId).Execute();
                    if (jtlArtikel == null || jtlArtikel.Count == 0)
                    {
                        // + falls oben nicht gefunden
                        var artikelInJtl = wawi.Select<TArtikel>().Where(TArtikel.Columns.ID, artId).ExecuteFirst();
                        if (artikelInJtl != null && artikelInJtl.VaterArtikel > 0)
                        {
                            jtlArtikel = wawi.Select<TArtikel>().Where(TArtikel.Columns.VaterArtikel, artikelInJtl.VaterArtikel).Execute();
                        }
                    }

                    if (jtlArtikel != null && jtlArtikel.Count > 0)
                    {
                        // A single candidate is taken without looking at the hint at all.
                        if (jtlArtikel.Count == 1)
                        {
                            // Update artid
                            artikel.WawiId = jtlArtikel[0].Id;

                            // Load missing mapping article information
                            LoadMapping(wawi, shop, artikel, shopSettings, false);
                            return true;
                        }

                        // The hint is split into words on these separators; for example, "Rot, XL"
                        // gives "Rot" and "XL".
                        var separators = new[] { ',', ';', '-', ' ', ':', '=' };
                        var hinweise = artikel.Hinweis.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                        // Hinweis leer
                        if (hinweise.Length == 0)
                        {
                            return false;
                        }

                        var artikelWithScore = new Dictionary<TArtikel, float>();

                        foreach (var jArtikel in jtlArtikel)
                        {
                            // Eigenschaften holen nach Hinweis
                            var score = 0f;
                            // Each candidate is scored by comparing every hint word with the name
                            // of every property value in language id 1, adding all the comparison
                            // results.
                            var wawiEigenschaftsWerte = wawi.Select<TEigenschaftKombiWert>().Where(TEigenschaftKombiWert.Columns.EigenschaftKombi, jArtikel.EigenschaftKombi).Execute();
                            if (wawiEigenschaftsWerte != null)
                            {
                                var exactHints = 0;
                                foreach (var wawiEigenschaftsWert in wawiEigenschaftsWerte)
                                {
                                    var wawiEWSprache =
                                        wawi.Select<TEigenschaftWertSprache>().Where(TEigenschaftWertSprache.Columns.EigenschaftWert, wawiEigenschaftsWert.EigenschaftWert)
                                            .Where(TEigenschaftWertSprache.Columns.Sprache, 1).ExecuteFirst();
                                    if (wawiEWSprache != null && wawiEWSprache.Name.HasContent())
                                    {
                                        foreach (var hinweisItem in hinweise)
                                        {
                                            // A result within 0.0001 of 1 counts as an exact hit
                                            // for that word.
                                            var tmpscore = new MyStringComparer { IgnoreCase = true }.IsEqual(hinweisItem, wawiEWSprache.Name);

                                            score += tmpscore;
                                            if (MathUtils.IsApproximatelyEqual(tmpscore, 1, 0.0001))
                                            {
                                                exactHints++;
                                            }
                                        }
                                    }
                                }

                                // When the number of exact hits equals the number of hint words,
                                // this candidate is taken at once, and later candidates are not
                                // scored.
                                if (exactHints == hinweise.Length)
                                {
                                    artikel.WawiId = jArtikel.Id;

                                    // Load missing mapping article information
                                    LoadMapping(wawi, shop, artikel, shopSettings, false);
                                    return true;
                                }
                            }

                            // Candidates without an exact match are collected with their summed
                            // score. Because it is a sum, the score can exceed 1.
                            artikelWithScore.Add(jArtikel, score);
                        }

                        if (artikelWithScore.Count > 0)
                        {
                            if (artikelWithScore.Count == 1)
                            {
                                artikel.WawiId = artikelWithScore.First().Key.Id;

                                // Load missing mapping article information
                                LoadMapping(wawi, shop, artikel, shopSettings, false);
                                return true;
                            }

                            // Sort by score
                            var scoreList = from item in artikelWithScore orderby item.Value descending select item;

                            // score result between 0 and 1
                            if (scoreList.First().Value >= 0.7)
                            {
                                // The best-scoring candidate is only taken if its score reaches
                                // 0.7. For example, scores 0.9 and 0.4 pick the first; a best
                                // score of 0.5 returns false and leaves WawiId unchanged.
                                artikel.WawiId = scoreList.First().Key.Id;

                                // Load missing mapping article information
                                LoadMapping(wawi, shop, artikel, shopSettings, false);
                                return true;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure during lookup or matching ends in false, just as when no candidate
                // is found.
                Log.Warning(e);
            }

            return false;
        }

        /// <summary>
        /// Runs the mapping and, if it leaves no positive Wawi id, undoes changes to number, EAN
        /// and name when either number or name now contains Artikel.RawPrefix.
        /// </summary>
        public static void LoadMapping(DatabaseConnector wawi, UShop shop, Artikel artikel, ShopSettings shopSettings, bool checkHinweis = true)
        {
            // The values are captured before the mapping, because the mapping may overwrite them
            // and they are needed for the restore below.
            var oldArtnr = artikel.ArtikelNummer;
            var oldEan = artikel.Ean;
            var oldName = artikel.Name;

            LoadMappingWithoutFallback(wawi, shop, artikel, shopSettings, checkHinweis);

            if (artikel.WawiId <= 0)
            {
                // Artikelrohdaten neu schreiben
                if (artikel.ArtikelNummer.Contains(Artikel.RawPrefix) || artikel.Name.Contains(Artikel.RawPrefix))
                {
                    // The type is reset to Standard along with the three saved values. The restore
                    // only happens when no Wawi article was found.
                    artikel.ArtikelType = ArtikelType.Standard;
                    artikel.ArtikelNummer = oldArtnr;
                    artikel.Ean = oldEan;
                    artikel.Name = oldName;
                }
            }
        }
    }
}
