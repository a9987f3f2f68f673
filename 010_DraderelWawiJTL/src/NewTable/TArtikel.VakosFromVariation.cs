/*
 * Turns one article and its lists of property values into a list of VakoArtikel variations, one
 * for each value combination. The method first checks its input and caps the number of
 * combinations, then loads two things once for all iterations: the article's flags row from the
 * Wawi database and the shop settings from Unicorn. An article with one property takes a per-value
 * path that derives prices and EAN from that value. An article with several properties takes a
 * cartesian-product path that merges the values' stock, EAN and article number, then fills
 * still-empty fields from the article.
 */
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
using Draderel.Common.Utils;
using Draderel.Utils;

namespace Draderel.Wawi.JTL.NewTable
{
  public partial class TArtikel : WawiTable
  {
    /// <summary>
    /// Generiert eine Liste mit Vakos.
    /// </summary>
    /// <param name="unicorn">Datenbankverbindung zu Unicorn</param>
    /// <param name="wawi">Datenbankverbindung zur Wawi</param>
    /// <param name="shop">Shop-Objekt</param>
    /// <param name="artikel">Artikel-Eintrag (als <see cref="Artikel"/>, nicht Vako!)</param>
    /// <param name="eigenschaftWerte">Eigenschaften der Artikel</param>
    private static List<VakoArtikel> GenerateVakosFromVariation(
        DatabaseConnector unicorn, DatabaseConnector wawi, UShop shop, Artikel artikel, List<List<Eigenschaftswert>> eigenschaftWerte, List<Features> supportedFeatures)
    {
      // Names and value lists pair up by index; the multi-property loop reads
      // artikel.EigenschaftenNamen[i] for the i-th value of each combination.
      if (artikel.EigenschaftenNamen.Count != eigenschaftWerte.Count)
        throw new ArgumentException("Eigenschaften count must be equals to EigenschaftWerte count");

      // The combination limit is enforced before any database access, so an oversized article
      // throws without touching Wawi or Unicorn.
      var totalCombinations = ListExtension.Combinations(eigenschaftWerte);
      if (totalCombinations > 10000)
        throw new NotSupportedException("Artikel has to many variations(" + totalCombinations + ")");

      var variations = new List<VakoArtikel>();

      // An article with no properties yields an empty list; this happens after the count checks
      // and before any database call.
      if (artikel.EigenschaftenNamen.Count == 0)
        return variations;

      TArtikel artikelFlags = null;
      // If no row is found, artikelFlags stays null and both StockPolicyWawi assignments below are
      // skipped.
      ExceptionUtils.DoCatched(() =>
      {
        artikelFlags = wawi.Select<TArtikel>().Where(Columns.ID, artikel.WawiId).ExecuteFirst();
      });

      var shopsettings = SettingsConnector.LoadSettings(unicorn, shop);

      // With a single property, each value of eigenschaftWerte[0] becomes one variation.
      if (artikel.EigenschaftenNamen.Count == 1)
      {
        foreach (var attribut in eigenschaftWerte[0])
        {
          var eigenschaftWerteCombination = new List<WertEigenschaft> { new WertEigenschaft(artikel.EigenschaftenNamen[0], attribut) };

          // These assignments change the caller's artikel on the first pass, so every later value
          // and the caller see the same stored base prices.
          if (artikel.OriginalPreis == null)
            artikel.OriginalPreis = artikel.Preis;
          if (artikel.OriginalPreisReduziert == null)
            artikel.OriginalPreisReduziert = artikel.PreisReduziert;

          // Price rule: base = OriginalPreis ?? Preis; the result is base + Aufpreis only when
          // both the base and the sum are positive, otherwise 0. For example, base 20 with
          // Aufpreis -5 gives 15, Aufpreis -25 gives 0, and base 0 gives 0 whatever the surcharge.
          var variation = new VakoArtikel(artikel, eigenschaftWerteCombination, shopsettings.InheritAttributeToParent)
          {
            Name = artikel.Name,
            LastCheck = artikel.LastCheck,
            LastChange = artikel.LastChange,
            ArtikelNummer = attribut.ArtNr ?? artikel.ArtikelNummer,
            Preis = (artikel.OriginalPreis ?? artikel.Preis) > 0 && (artikel.OriginalPreis ?? artikel.Preis) + attribut.Aufpreis > 0 ? (artikel.OriginalPreis ?? artikel.Preis) + attribut.Aufpreis : 0,
            OriginalWaehrung = artikel.OriginalWaehrung,
            Isbn = shopsettings.NoIsbn ? string.Empty : artikel.Isbn,
            Ean = shopsettings.NoEan ? string.Empty : attribut.Ean,
            Mpn = shopsettings.NoHan ? string.Empty : artikel.Mpn,
            Asin = artikel.Asin,
            PreisReduziert = (artikel.OriginalPreisReduziert ?? artikel.PreisReduziert) > 0 && (artikel.OriginalPreisReduziert ?? artikel.PreisReduziert) + attribut.Aufpreis > 0 ? (artikel.OriginalPreisReduziert ?? artikel.PreisReduziert) + attribut.Aufpreis : 0,
            Grundpreis = artikel.Grundpreis,
            LagerbestandWawi = Math.Min(artikel.LagerbestandWawi, attribut.Lagerbestand),
            Lieferzeit = artikel.Lieferzeit,
            VersandKlasse = artikel.VersandKlasse,
            Hersteller = shopsettings.NoHersteller ? new Hersteller() : artikel.Hersteller,
            Shops = artikel.Shops,

            FunktionsAttribute = artikel.FunktionsAttribute,

            OriginalPreis = (artikel.OriginalPreis ?? artikel.Preis) > 0 && (artikel.OriginalPreis ?? artikel.Preis) + attribut.Aufpreis > 0 ? (artikel.OriginalPreis ?? artikel.Preis) + attribut.Aufpreis : 0,
            OriginalPreisReduziert = (artikel.OriginalPreisReduziert ?? artikel.PreisReduziert) > 0 && (artikel.OriginalPreisReduziert ?? artikel.PreisReduziert) + attribut.Aufpreis > 0 ? (artikel.OriginalPreisReduziert ?? artikel.PreisReduziert) + attribut.Aufpreis : 0,
            OriginalStaffelPreise = artikel.OriginalStaffelPreise,
            HatDropshippingLieferant = artikel.HatDropshippingLieferant,
            EkNetto = artikel.EkNetto,
            MwSt = artikel.MwSt,

            Lieferstatus = artikel.Lieferstatus,
            Lager = artikel.Lager,
            Menge = artikel.Menge,
            ArtikelPuffer = artikel.ArtikelPuffer,
            LagerAktiv = artikel.LagerAktiv,
            PreisUvp = artikel.PreisUvp,
            GlobalPuffer = artikel.GlobalPuffer
          };

          if (shopsettings != null && shopsettings.NoUvp)
            variation.PreisUvp = 0;
          if (!shopsettings.NoIsbn)
            variation.Isbn = artikel.Isbn;
          // This overrides the initializer: the value's EAN wins, and the article's EAN is the
          // fallback when the value has none.
          if (!shopsettings.NoEan)
            variation.Ean = attribut.Ean ?? artikel.Ean;
          if (!shopsettings.NoHan)
            variation.Mpn = artikel.Mpn;

          try
          {
            // If both padding features are active, 13 is applied first and then 14. For example,
            // "12345" becomes 13 characters and then 14, with one more leading zero.
            if (variation.Ean.HasContent())
            {
              //ean 13
              if (supportedFeatures.Contains(Features.Vaso_Ean13_Padding) && variation.Ean.Length < 13)
                variation.Ean = variation.Ean.PadLeft(13, '0');

              //ean 14
              if (supportedFeatures.Contains(Features.Vaso_Ean14_Padding) && variation.Ean.Length < 14)
                variation.Ean = variation.Ean.PadLeft(14, '0');
            }
          }
          catch (Exception e)
          {
            Log.Warning(e, shop);
          }

          // Shops is the article's list, shared by reference; the Wawi lookup runs only when the
          // article has none.
          if (variation.Shops == null || variation.Shops.Count == 0)
            variation.Shops = TArtikelShop.GetShops(wawi, variation);

          variation.KundenGruppen.AddRange(artikel.KundenGruppen);
          variation.Kategorien.AddRange(artikel.Kategorien);
          variation.EigenschaftenNamen.AddRange(artikel.EigenschaftenNamen);

          if (variation.EigenschaftenNamen.Count > 1)
          {
            // The sorted list replaces the original only when it has the same count, so a result
            // of a different size leaves the original order in place.
            var sortedAttributes = variation.EigenschaftenNamen.SortByProperty(e => e.Name);

            if (sortedAttributes.Count == variation.EigenschaftenNamen.Count)
            {
              variation.EigenschaftenNamen.Clear();
              variation.EigenschaftenNamen.AddRange(sortedAttributes);
            }
          }

          // Stock policy holds only if the article has one, the flags row does not allow stock
          // below zero, and LagerVariation is set.
          if (artikelFlags != null)
            variation.StockPolicyWawi = artikel.StockPolicy && !artikelFlags.LagerKleinerNull && artikelFlags.LagerVariation;

          variation.MultiAktiv.ValueWawi = artikel.Aktiv;
          // This reads Lagerbestand, not LagerbestandWawi. Floor means 0.7 counts as zero and gets
          // the default stock, while -0.5 floors to -1 and is left alone.
          if (!artikel.StockPolicy && (long)Math.Floor(variation.Lagerbestand) == 0)
            variation.LagerbestandWawi = shopsettings.NoStockPolicyDefaultStock;

          // A "fakebestand" function attribute overrides stock and forces stock policy. If the
          // conversion throws, both assignments are skipped and the earlier values remain.
          if (artikel.FunktionsAttribute != null && artikel.FunktionsAttribute.ContainsKey("fakebestand"))
          {
            try
            {
              variation.LagerbestandWawi = Convert.ToDecimal(artikel.FunktionsAttribute["fakebestand"]);
              variation.StockPolicyWawi = true;
            }
            catch { }
          }

          // This runs after fakebestand, so a positive fake stock keeps the variation active; the
          // AlwaysSaveArticle feature skips deactivation entirely.
          if (artikel.StockPolicy && variation.Lagerbestand <= 0 && !supportedFeatures.Contains(Features.AlwaysSaveArticle))
            variation.MultiAktiv.ValueFinal = false;

          variations.Add(variation);
        }
      }
      else
      {
        // Each product entry holds one value per property, in the order of eigenschaftWerte.
        foreach (var attributes in eigenschaftWerte.CartesianProduct())
        {
          var eigenschaftWerteCombination = new List<WertEigenschaft>();

          string toFillEan = null;
          string toFillArtnr = null;
          // Stock is the minimum of the values' stock, each truncated to int. For example, 5.9 and
          // 3 give 3. Unlike the single-property path, the article's own LagerbestandWawi is not
          // part of the minimum.
          int toFillStock = int.MaxValue;
          // Surcharges are added to the reduced price only when the article has a positive reduced
          // price; otherwise it stays at artikel.PreisReduziert.
          bool usesReductedPrice = artikel.PreisReduziert > 0;
          decimal price = artikel.Preis;
          decimal reductedPrice = artikel.PreisReduziert;

          for (int i = 0; i < attributes.Count; ++i)
          {
            var attribut = attributes[i];
            toFillStock = Math.Min(toFillStock, (int)attributes[i].Lagerbestand);
            price += attribut.Aufpreis;

            if (usesReductedPrice)
            {
              reductedPrice += attribut.Aufpreis;
            }

            // A mismatch resets to null, and the next value then sets the EAN again. So "A","A"
            // gives "A", "A","B" gives null, "A","B","B" gives "B", and a null EAN after "A" gives
            // null.
            if (toFillEan == null)
              toFillEan = attribut.Ean;
            else if (!toFillEan.Equals(attribut.Ean))
              toFillEan = null;

            // Differing article numbers are concatenated. "X","Y" gives "XY", "X","X" gives "X",
            // and "X","Y","Y" gives "XYY" because "XY" differs from "Y".
            if (toFillArtnr == null)
              toFillArtnr = attribut.ArtNr;
            else if (!toFillArtnr.Equals(attribut.ArtNr))
              toFillArtnr += attribut.ArtNr;

            eigenschaftWerteCombination.Add(new WertEigenschaft(artikel.EigenschaftenNamen[i], attribut));
          }

          // Negative totals are clamped to 0, while a zero base still takes surcharges, unlike the
          // single-property rule. For EAN, the article's EAN takes precedence over the merged
          // value EAN.
          var variation = new VakoArtikel(artikel, eigenschaftWerteCombination, shopsettings.InheritAttributeToParent)
          {
            Name = artikel.Name,
            LastCheck = artikel.LastCheck,
            LastChange = artikel.LastChange,

            Isbn = shopsettings.NoIsbn ? string.Empty : artikel.Isbn,
            Mpn = shopsettings.NoHan ? string.Empty : artikel.Mpn,
            Asin = artikel.Asin,
            Grundpreis = artikel.Grundpreis,
            Lieferzeit = artikel.Lieferzeit,
            Preis = price >= 0 ? price : 0,
            OriginalWaehrung = artikel.OriginalWaehrung,
            PreisReduziert = reductedPrice >= 0 ? reductedPrice : 0,
            ArtikelNummer = toFillArtnr ?? artikel.ArtikelNummer,
            Ean = shopsettings.NoEan ? string.Empty : artikel.Ean ?? toFillEan,
            LagerbestandWawi = toFillStock,
            VersandKlasse = artikel.VersandKlasse,

            Menge = artikel.Menge,
            ArtikelPuffer = artikel.ArtikelPuffer,
            LagerAktiv = artikel.LagerAktiv,
            PreisUvp = artikel.PreisUvp,
            GlobalPuffer = artikel.GlobalPuffer
          };

          try
          {
            // Same padding order as in the single-property path: 13 first, then 14.
            if (variation.Ean.HasContent())
            {
              //ean 13
              if (supportedFeatures.Contains(Features.Vaso_Ean13_Padding) && variation.Ean.Length < 13)
                variation.Ean = variation.Ean.PadLeft(13, '0');

              //ean 14
              if (supportedFeatures.Contains(Features.Vaso_Ean14_Padding) && variation.Ean.Length < 14)
                variation.Ean = variation.Ean.PadLeft(14, '0');
            }
          }
          catch (Exception e)
          {
            Log.Warning(e, shop);
          }

          if (shopsettings != null && shopsettings.NoUvp)
            variation.PreisUvp = 0;

          // Customer groups are not appended here; the fallback block below copies them only when
          // the variation has none.
          variation.Kategorien.AddRange(artikel.Kategorien);
          variation.EigenschaftenNamen.AddRange(artikel.EigenschaftenNamen);

          if (variation.EigenschaftenNamen.Count > 1)
          {
            var sortedAttributes = variation.EigenschaftenNamen.SortByProperty(e => e.Name);

            if (sortedAttributes.Count == variation.EigenschaftenNamen.Count)
            {
              variation.EigenschaftenNamen.Clear();
              variation.EigenschaftenNamen.AddRange(sortedAttributes);
            }
          }

          if (artikelFlags != null)
            variation.StockPolicyWawi = artikel.StockPolicy && !artikelFlags.LagerKleinerNull && artikelFlags.LagerVariation;

          variation.MultiAktiv.ValueWawi = artikel.Aktiv;
          if (!artikel.StockPolicy && (long)Math.Floor(variation.Lagerbestand) == 0)
            variation.LagerbestandWawi = shopsettings.NoStockPolicyDefaultStock;

          if (artikel.FunktionsAttribute != null && artikel.FunktionsAttribute.ContainsKey("fakebestand"))
          {
            try
            {
              variation.LagerbestandWawi = Convert.ToDecimal(artikel.FunktionsAttribute["fakebestand"]);
              variation.StockPolicyWawi = true;
            }
            catch { }
          }

          if (artikel.StockPolicy && variation.Lagerbestand <= 0 && !supportedFeatures.Contains(Features.AlwaysSaveArticle))
            variation.MultiAktiv.ValueFinal = false;

          // This block fills only fields that are still empty or non-positive on the variation. An
          // exception is logged and leaves the remaining fields of the block unfilled.
          try
          {
            if (variation.Hersteller == null)
            {
              variation.Hersteller = new Hersteller();
            }

            // Only name, description and homepage are copied, into the variation's own Hersteller
            // object.
            if (!variation.Hersteller.Name.HasContent() && artikel.Hersteller != null)
            {
              variation.Hersteller.Name = artikel.Hersteller.Name;
              variation.Hersteller.Beschreibung = artikel.Hersteller.Beschreibung;
              variation.Hersteller.Homepage = artikel.Hersteller.Homepage;
            }

            // This comes after the copy, so the NoHersteller setting always ends with an empty
            // manufacturer.
            if (shopsettings.NoHersteller)
              variation.Hersteller = new Hersteller();

            if (variation.KundenGruppen == null)
              variation.KundenGruppen = new List<Kundengruppe>();

            if (variation.KundenGruppen.Count == 0 && artikel.KundenGruppen != null && artikel.KundenGruppen.Count > 0)
              variation.KundenGruppen.AddRange(artikel.KundenGruppen);

            if (variation.Shops == null)
              variation.Shops = new List<WawiShop>();

            if (variation.Shops.Count == 0 && artikel.Shops != null && artikel.Shops.Count > 0)
              variation.Shops.AddRange(artikel.Shops);

            // The Wawi lookup runs only when neither the variation nor the article supplied shops.
            if (variation.Shops == null || variation.Shops.Count == 0)
              variation.Shops = TArtikelShop.GetShops(wawi, variation);

            if (artikel.HatDropshippingLieferant)
              variation.HatDropshippingLieferant = true;

            if (variation.EkNetto <= 0 && artikel.EkNetto > 0)
              variation.EkNetto = artikel.EkNetto;

            if (variation.Kategorien == null)
              variation.Kategorien = new List<Kategorie>();

            if (variation.Kategorien.Count == 0 && artikel.Kategorien != null && artikel.Kategorien.Count > 0)
              variation.Kategorien.AddRange(artikel.Kategorien);

            if (!variation.Lieferstatus.HasContent() && artikel.Lieferstatus.HasContent())
              variation.Lieferstatus = artikel.Lieferstatus;

            if (variation.Lager == null)
              variation.Lager = new List<int>();

            if (variation.Lager.Count == 0 && artikel.Lager != null && artikel.Lager.Count > 0)
              variation.Lager.AddRange(artikel.Lager);

            if (variation.VersandKlasse <= 0 && artikel.VersandKlasse > 0)
              variation.VersandKlasse = artikel.VersandKlasse;
          }
          catch (Exception fx)
          {
            Log.Warning(fx);
          }

          variations.Add(variation);
        }
      }

      // Variations keep the order in which values or combinations were produced.
      return variations;
    }
  }
}
