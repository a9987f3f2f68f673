/*
 * Enriches a shop article model with data from the merchandise database (the wawi connection) and
 * the shop-side store (the unicorn connection): links found in the description, cross-selling
 * references, and variation combinations with their properties, stock and prices. AddLinks checks
 * each description link's reachability through a URL cache on the shop-side store before attaching
 * it. AddChildren and UpdateChild first check whether the article has any property rows; they then
 * branch to variation handling or to configurator handling. Variation handling converts the active
 * property values into value lists and turns them into variation entries, whose prices come from
 * the base price plus each value's surcharge.
 */
using System;
using System.Collections.Generic;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Utils;
using Enumerable = System.Linq.Enumerable;

namespace Draderel.Wawi.JTL.NewTable
{
	public partial class TArtikel : WawiTable
	{
        /// <summary>
        /// Adds each reachable link from the article description to artikel.ArtikelLinks. A link is
        /// skipped when an existing entry already has the same name or the same URL. Errors on a
        /// single link are logged as warnings and the remaining links are still processed; errors
        /// outside the loop are also logged, so the method never throws.
        /// </summary>
        public void AddLinks(Common.Artikel artikel, ShopSettings shopSettings)
        {
            try
            {
                if (!shopSettings.FindUrlInDesc)
                    return; //Wenn von der Shop Einstelllung dies nicht gewünscht ist wird die Verarbeitung der Weiterführenden Links beendet
                string description = artikel.Beschreibung;
                if (description.HasContent())
                {
                    List<HtmlLink> htmlLinks = HtmlUtils.ExtractHtmlLinks(description);
                    // Running number used as the name of links without text. It only advances when
                    // such a link is unnamed and online, so two nameless online links become "0"
                    // and "1".
                    int linkName = 0;
                    foreach (HtmlLink link in htmlLinks)
                    {
                        try
                        {   
                            if(link.Url.HasContent())
                            {
                                bool? urlOnline = null;
                                // The cache lookup and the insert share one shop-side connection.
                                // A URL seen before is answered from the cache, so it is never
                                // fetched again.
                                DatabaseConnector.DoWithUnicorn(delegate(DatabaseConnector unicorn) 
                                {
                                    urlOnline = ULinkCache.IsOnline(unicorn, link.Url);
                                    if (urlOnline == null) // noch nicht bekannte Url
                                    {
                                        // Only URLs that are not yet in the cache are checked
                                        // live, and the result is stored right away. A null result
                                        // is stored as offline via GetValueOrDefault.
                                        urlOnline = HtmlUtils.checkURL(link.Url, true);
                                        ULinkCache.AddUrl(unicorn, link.Url, urlOnline.GetValueOrDefault());
                                    }
                                });
                                // Both null (unknown) and false count as offline here, so only a
                                // definite true attaches the link.
                                if(urlOnline.GetValueOrDefault()) // Url ist bekanntermaßen Online
                                {
                                    // The counter is incremented when this object is built. If the
                                    // generated name then collides with an existing link, the
                                    // number is used up anyway, so the next unnamed link gets the
                                    // following number.
                                    ArtikelLink artikelLink = new ArtikelLink
                                    {
                                        Name = link.Name.HasContent() ? link.Name : linkName++.ToString(),
                                        Url = link.Url
                                    };
                                    // The duplicate test compares name and URL separately with
                                    // exact, case-sensitive Equals. A match on either field is
                                    // enough to drop the new link.
                                    bool hasLink = false;
                                    foreach (ArtikelLink al in artikel.ArtikelLinks)
                                    {
                                        if (al.Name.Equals(artikelLink.Name)) //wenn bereits ein Name gleich ist überspringe
                                            hasLink = true;
                                        if (al.Url.Equals(artikelLink.Url)) //wenn bereits ein Url gleich ist überspringe
                                            hasLink = true;
                                        if (hasLink)
                                            break;
                                    }

                                    if (!hasLink)
                                        artikel.ArtikelLinks.Add(artikelLink);
                                }
                            }    
                        }
                        catch (System.Exception ex1)
                        {
                            Log.Warning(ex1);
                        }
                    }
                }
            }
            catch (System.Exception ex2)
            {
                Log.Warning(ex2);
            }
        }

        /// <summary>
        /// Copies every cross-selling row of this table record (keyed by this.Id, not by
        /// artikel.WawiId) into artikel.ArtikelQuerverkaufe as a CrossSelling holding only the
        /// referenced article id. Existing entries are not checked, so repeated calls add the rows
        /// again.
        /// </summary>
        public void AddQuerverweise(DatabaseConnector wawi, Common.Artikel artikel)
		{
			Log.Verbose("Add crosssellings to {0}", artikel);
			foreach (TXSell query in wawi.Select<TXSell>().Where(TXSell.Columns.Artikel, this.Id).Execute())
			{
				artikel.ArtikelQuerverkaufe.Add(new CrossSelling
				{
					WawiId = query.XSellArtikel
				});
			}
		}

		/// <summary>
		/// Refreshes one variation entry of an article. The presence of any property row for
		/// this.Id decides the branch: with properties, the vako is either rebuilt from its own
		/// article record or has its property values reloaded; without properties, configurator
		/// data is added instead.
		/// </summary>
		public void UpdateChild(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, List<Sprache> supportedLanguages, Dictionary<long, Common.Artikel> knownArtikel, Common.Artikel artikel, VakoArtikel vako, List<Features> supportedFeatures, ShopSettings shopSettings, int maxPictures, Land steuerRelevantesLand)
		{
			if (wawi.Select<TEigenschaft>().Where(TEigenschaft.Columns.Artikel, this.Id).ExecuteFirst() != null)
			{
				// vako.WawiId identifies a stand-alone child article. If that record exists, the
				// entry is cleared and rebuilt by UpdateVako. Otherwise its stored property values
				// are reloaded and it copies its data from a matching entry in
				// artikel.VakoArtikel.
				TArtikel realArtikel = wawi.Select<TArtikel>().Where(TArtikel.Columns.ID, vako.WawiId).ExecuteFirst();
				if (realArtikel != null)
				{
					// The properties are emptied before UpdateVako so that it starts from an empty
					// list.
					vako.Eigenschaften.Clear();
                    UpdateVako(wawi, unicorn, shop, supportedLanguages, knownArtikel, artikel, vako, realArtikel, supportedFeatures, maxPictures, steuerRelevantesLand);
				}
				else
				{
					AddVariationsEigenschaften(unicorn, wawi, shop, artikel, vako);
				}
				return;
			}
			// Only reached when this article has no property rows at all.
			AddKonfigartikel(wawi, unicorn, shop, artikel, supportedFeatures, shopSettings);
			// Articles without a variation list stop here after the configurator data has been
			// added.
			if (artikel.VakoArtikel == null)
			{
				return;
			}
			foreach (VakoArtikel tVako in artikel.VakoArtikel)
			{
				if (vako.VakoHash.Equals(tVako.VakoHash))
				{
					vako = tVako;
				}
			}
		}

		/// <summary>
		/// Fügt die Eigenschaften eine Children Artikels dem Parent hinzu
		/// Anwendung z.Z.: UpdateChild
		/// </summary>
		private void AddVariationsEigenschaften(DatabaseConnector unicorn, DatabaseConnector wawi, UShop shop, Common.Artikel artikel, VakoArtikel vako)
		{
			// The loop walks a copy of the property list. Entries whose Wert is null keep it, and
			// entries whose property or value record can no longer be found keep their old value.
			foreach (WertEigenschaft we in new List<WertEigenschaft>(vako.Eigenschaften))
			{
				if (we.Wert != null)
				{
					TEigenschaft tEigenschaft = wawi.Select<TEigenschaft>().Where(TEigenschaft.Columns.ID, we.WawiId).ExecuteFirst();
					if (tEigenschaft != null)
					{
						EigenschaftBase cev = tEigenschaft.Convert(wawi);
						if (cev is WertEigenschaft)
						{
							TEigenschaftwert tEigenschaftwert = wawi.Select<TEigenschaftwert>().Where(TEigenschaftwert.Columns.ID, we.Wert.WawiId).ExecuteFirst();
							if (tEigenschaftwert != null)
							{
								Eigenschaftswert nWert = tEigenschaftwert.ConvertWithImage(unicorn, wawi, shop, cev);
								// Stock comes from the value record only when this article tracks
								// stock per variation and LagerKleinerNull is false. Otherwise
								// every value gets the whole article's stock.
								nWert.Lagerbestand = (LagerVariation && !LagerKleinerNull) ? tEigenschaftwert.Lagerbestand : artikel.Lagerbestand;
								we.Wert = nWert;
							}
						}
					}
				}
			}
			try
			{
				// Finds the first entry in artikel.VakoArtikel whose every name/value pair also
				// appears in vako. The check is one-directional, so an entry with fewer pairs, or
				// with none, also matches.
				VakoArtikel foundedVako = null;
				foreach (VakoArtikel av in artikel.VakoArtikel)
				{
					bool isSame = true;
					foreach (WertEigenschaft we in av.Eigenschaften)
					{
						string name = we.Name;
						string wert = we.Wert.Wert;
						// Names and values are compared with ==, so the match is exact and
						// case-sensitive. An entry with a null Wert throws here; the catch below
						// logs it and the copy step is skipped.
						if (!Enumerable.Any<WertEigenschaft>(vako.Eigenschaften, (WertEigenschaft x) => x.Name == name && x.Wert.Wert == wert))
						{
							isSame = false;
							break;
						}
					}
					if (isSame)
					{
						foundedVako = av;
						break;
					}
				}
				if (foundedVako != null)
				{
					// Prices, stock, buffers, categories and names are taken over from the matched
					// entry. vako keeps its own freshly reloaded property values.
					vako.LagerbestandWawi = foundedVako.LagerbestandWawi;
					vako.Kategorien = foundedVako.Kategorien;
					vako.Preis = foundedVako.Preis;
					vako.OriginalWaehrung = foundedVako.OriginalWaehrung;
					vako.PreisReduziert = foundedVako.PreisReduziert;
					vako.SonderpreisDatum = foundedVako.SonderpreisDatum;
					vako.EigenschaftenNamen = foundedVako.EigenschaftenNamen;
					vako.VakoArtikel = foundedVako.VakoArtikel;
					vako.LagerAktiv = foundedVako.LagerAktiv;
					vako.Name = foundedVako.Name;
					vako.PreisUvp = foundedVako.PreisUvp;
					vako.ArtikelPuffer = foundedVako.ArtikelPuffer;
					vako.GlobalPuffer = foundedVako.GlobalPuffer;
				}
			}
			catch (System.Exception ex)
			{
				// A failure here, such as a null artikel.VakoArtikel, only skips the copy. The
				// activation below still runs.
				Log.Warning(ex);
			}
			// Every remaining value is marked active, whether or not a match was found.
			foreach (WertEigenschaft we in vako.Eigenschaften)
			{
				if (we.Wert != null)
					we.Wert.Aktiv = true;
			}
		}

        /// <summary>
        /// Methode zum hinzufügen von Kind Artikeln an einen vorhanden Parent
        /// </summary>
        /// <param name="wawi"></param>
        /// <param name="unicorn"></param>
        /// <param name="shop"></param>
        /// <param name="supportedLanguages"></param>
        /// <param name="knownArtikel"></param>
        /// <param name="artikel"></param>
        /// <param name="supportedFeatures"></param>
        /// <param name="shopSettings"></param>
        /// <param name="maxPictures"></param>
        /// <param name="steuerRelevantesLand">Land welches fuer die Steuer relevant ist</param>
        public void AddChildren(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, List<Sprache> supportedLanguages, Dictionary<long, Common.Artikel> knownArtikel, Common.Artikel artikel, List<Features> supportedFeatures, ShopSettings shopSettings, int maxPictures, Land steuerRelevantesLand)
        {
            // Adds the variations of a parent article. When property rows exist, the presence of
            // at least one record with VaterArtikel == this.Id selects child-article handling
            // (AddVakos). Otherwise the combinations are generated from the property values.
            // Articles without properties get configurator data instead.
            if (wawi.Select<TEigenschaft>().Where(TEigenschaft.Columns.Artikel, this.Id).ExecuteFirst() != null)
            {
                TArtikel tArtikel = wawi.Select<TArtikel>().Where(TArtikel.Columns.VaterArtikel, this.Id).ExecuteFirst();
                if (tArtikel != null)
                {
                    AddVakos(wawi, unicorn, shop, supportedLanguages, knownArtikel, artikel, supportedFeatures, maxPictures, steuerRelevantesLand, shopSettings);
                }
                else
                    AddVariationsEigenschaften(unicorn, wawi, shop, artikel, supportedFeatures);
            }
            else
            {
                AddKonfigartikel(wawi, unicorn, shop, artikel, supportedFeatures, shopSettings);
            }
        }

        /// <summary>
        /// Builds variation entries for artikel from its active properties and their active values,
        /// loaded through artikel.WawiId. Nothing happens if that record or any active property is
        /// missing.
        /// </summary>
        private static void AddVariationsEigenschaften(DatabaseConnector unicorn, DatabaseConnector wawi, UShop shop, Common.Artikel artikel, List<Features> supportedFeatures)
        {
            TArtikel tArtikel = wawi.Select<TArtikel>().Where(TArtikel.Columns.ID, artikel.WawiId).ExecuteFirst();
            if (tArtikel != null)
            {
                List<List<Eigenschaftswert>> eigenschaftWerte = new List<List<Eigenschaftswert>>();
                // Both filters use the flag value "Y", so inactive properties and values never
                // reach the combinations.
                List<TEigenschaft> tEigenschaften = wawi.Select<TEigenschaft>().Where(TEigenschaft.Columns.Artikel, tArtikel.Id).Where(TEigenschaft.Columns.Aktiv, "Y").Execute();
                if (tEigenschaften.Count > 0)
                {
                    foreach (TEigenschaft tEigenschaft in tEigenschaften)
                    {
                        EigenschaftBase cev = tEigenschaft.Convert(wawi);
                        WertEigenschaft cevw = cev as WertEigenschaft;
                        FreitextEigenschaft cevf = cev as FreitextEigenschaft;
                        if (cevw != null)
                        {
                            List<Eigenschaftswert> eigenschaftsWerte = new List<Eigenschaftswert>();
                            List<TEigenschaftwert> tEigenschaftWerte = wawi.Select<TEigenschaftwert>().Where(TEigenschaftwert.Columns.Eigenschaft, cevw.WawiId).Where(TEigenschaftwert.Columns.Aktiv, "Y").Execute();
                            if (tEigenschaftWerte.Count > 0)
                            {
                                foreach (TEigenschaftwert tEigenschaftWert in tEigenschaftWerte)
                                {
                                    Eigenschaftswert nWert = tEigenschaftWert.ConvertWithImage(unicorn, wawi, shop, cev);
                                    // The stock rule uses the loaded record's flags, not this
                                    // instance's. For example, with LagerVariation true and
                                    // LagerKleinerNull false, a value holding 3 pieces gets 3;
                                    // otherwise it gets artikel.Lagerbestand.
                                    nWert.Lagerbestand = (tArtikel.LagerVariation && !tArtikel.LagerKleinerNull) ? tEigenschaftWert.Lagerbestand : artikel.Lagerbestand;
                                    eigenschaftsWerte.Add(nWert);
                                }
                                eigenschaftWerte.Add(eigenschaftsWerte);
                                // A property name is added to EigenschaftenNamen only once,
                                // compared by exact name. The value list is appended on every
                                // pass, even when the name was already present.
                                if (!Enumerable.Any(artikel.EigenschaftenNamen, x => x.Name.Equals(cev.Name)))
                                    artikel.EigenschaftenNamen.Add(cev);
                                // A value property with active values skips the free-text check.
                                // One without active values falls through to it instead.
                                continue;
                            }
                        }
                        // Free-text properties contribute no values to the combinations; they are
                        // kept separately on the article.
                        if (cevf != null)
                        {
                            artikel.FreitextEigenschaften.Add(cevf);
                        }
                    }

                    // Each inner list holds the values of one property, in the same order in which
                    // the names were added.
                    List<VakoArtikel> vakoArtikels = GenerateVakosFromVariation(unicorn, wawi, shop, artikel, eigenschaftWerte, supportedFeatures);

                    // neue Vako`s nur dazufügen wenn Sie noch nicht vorkommen !!
                    if (vakoArtikels != null)
                    {
                        foreach (VakoArtikel vakoArtikel in vakoArtikels)
                        {
                            // Merging is by VakoHash: a new hash is appended, and a known hash
                            // replaces the existing entry in place, so its position in the list is
                            // kept.
                            if (!Enumerable.Any(artikel.VakoArtikel, vako => vako.VakoHash.Equals(vakoArtikel.VakoHash)))
                            {
                                artikel.VakoArtikel.Add(vakoArtikel);
                            }
                            else
                            {
                                VakoArtikel foundVako = Enumerable.First(artikel.VakoArtikel, vako => vako.VakoHash.Equals(vakoArtikel.VakoHash));
                                int foundVakoIndex = artikel.VakoArtikel.IndexOf(foundVako);
                                if (foundVakoIndex != -1)
                                    artikel.VakoArtikel[foundVakoIndex] = vakoArtikel;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same value collection as the static overload, but keyed by this.Id and using this
        /// instance's stock flags. It handles no free-text properties and appends the result
        /// without checking for duplicate hashes.
        /// </summary>
        private void AddMinimumVariationsEigenschaften(DatabaseConnector unicorn, DatabaseConnector wawi, UShop shop, Common.Artikel artikel)
        {
            List<List<Eigenschaftswert>> eigenschaftWerte = new List<List<Eigenschaftswert>>();
            List<TEigenschaft> tEigenschaften = wawi.Select<TEigenschaft>().Where(TEigenschaft.Columns.Artikel, this.Id).Where(TEigenschaft.Columns.Aktiv, "Y").Execute();
            if (tEigenschaften.Count > 0)
            {
                foreach (TEigenschaft tEigenschaft in tEigenschaften)
                {
                    EigenschaftBase cev = tEigenschaft.Convert(wawi);
                    WertEigenschaft cevw = cev as WertEigenschaft;
                    if (cevw != null)
                    {
                        List<Eigenschaftswert> eigenschaftsWerte = new List<Eigenschaftswert>();
                        List<TEigenschaftwert> tEigenschaftWerte = wawi.Select<TEigenschaftwert>().Where(TEigenschaftwert.Columns.Eigenschaft, cevw.WawiId).Where(TEigenschaftwert.Columns.Aktiv, "Y").Execute();
                        if (tEigenschaftWerte.Count > 0)
                        {
                            foreach (TEigenschaftwert tEigenschaftWert in tEigenschaftWerte)
                            {
                                Eigenschaftswert nWert = tEigenschaftWert.ConvertWithImage(unicorn, wawi, shop, cev);
                                nWert.Lagerbestand = (LagerVariation && !LagerKleinerNull) ? tEigenschaftWert.Lagerbestand : artikel.Lagerbestand;
                                eigenschaftsWerte.Add(nWert);
                            }
                            eigenschaftWerte.Add(eigenschaftsWerte);
                            if (!Enumerable.Any(artikel.EigenschaftenNamen, x => x.Name.Equals(cev.Name)))
                                artikel.EigenschaftenNamen.Add(cev);
                        }
                    }
                }
                // Runs only when at least one active property exists. The generator still throws
                // if the name and value-list counts differ.
                artikel.VakoArtikel.AddRange(GenerateMinimumVakosFromVariation(wawi, unicorn, shop, artikel, eigenschaftWerte));
            }
        }

        /// <summary>
        /// Turns per-property value lists into variation entries with derived prices. The names in
        /// artikel.EigenschaftenNamen are matched to the value lists by position. One property
        /// gives one entry per value; several properties give one entry per element of the
        /// cartesian product.
        /// </summary>
        private static List<VakoArtikel> GenerateMinimumVakosFromVariation(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, Common.Artikel artikel, List<List<Eigenschaftswert>> eigenschaftWerte)
        {
            // The positional pairing of names and value lists is only valid when both have the
            // same length.
            if (artikel.EigenschaftenNamen.Count != eigenschaftWerte.Count)
                throw new System.ArgumentException("Eigenschaften count must be equals to EigenschaftWerte count");
            // The combination count is capped at 10000; larger sets raise NotSupportedException
            // before any entry is built.
            long size = eigenschaftWerte.Combinations();
            if (size > 10000)
                throw new System.NotSupportedException("Artikel has to many variations(" + size + ")");
            List<VakoArtikel> erg = new List<VakoArtikel>();
            TArtikel tArtikel = null;
            ExceptionUtils.DoCatched(delegate
                {
                    tArtikel = wawi.Select<TArtikel>().Where(TArtikel.Columns.ID, artikel.WawiId).ExecuteFirst();
                }, false);
            // shopSettings is read for every entry's InheritAttributeToParent flag, and for NoUvp
            // in the single-property case.
            ShopSettings shopSettings = SettingsConnector.LoadSettings(unicorn, shop);
            // The condition amounts to exactly one property.
            if (artikel.EigenschaftenNamen.Count > 0 && artikel.EigenschaftenNamen.Count == 1)
            {
                foreach (Eigenschaftswert ew in eigenschaftWerte[0])
                {
                    // The first value stores the article's current prices as originals on the
                    // article itself. Later values and later calls reuse them, so surcharges are
                    // never stacked on an already adjusted price.
                    if (artikel.OriginalPreis == null)
                        artikel.OriginalPreis = artikel.Preis;
                    if (artikel.OriginalPreisReduziert == null)
                        artikel.OriginalPreisReduziert = artikel.PreisReduziert;
                    VakoArtikel va = new VakoArtikel(artikel, new List<WertEigenschaft> { new WertEigenschaft(artikel.EigenschaftenNamen[0], ew) }, shopSettings.InheritAttributeToParent)
                    {
                        // Each price is base plus surcharge, but only when the base and the sum
                        // are both above zero; otherwise it is 0. Base 20 with surcharge -5 gives
                        // 15, base 20 with -25 gives 0, and base 0 with +5 gives 0.
                        Preis = ((artikel.OriginalPreis ?? artikel.Preis) > 0 && ((artikel.OriginalPreis ?? artikel.Preis) + ew.Aufpreis) > 0) ? (artikel.OriginalPreis ?? artikel.Preis) + ew.Aufpreis : 0,
                        PreisReduziert = ((artikel.OriginalPreisReduziert ?? artikel.PreisReduziert) > 0 && ((artikel.OriginalPreisReduziert ?? artikel.PreisReduziert) + ew.Aufpreis) > 0) ? (artikel.OriginalPreisReduziert ?? artikel.PreisReduziert) + ew.Aufpreis : 0,
                        OriginalPreis = ((artikel.OriginalPreis ?? artikel.Preis) > 0 && ((artikel.OriginalPreis ?? artikel.Preis) + ew.Aufpreis) > 0) ? (artikel.OriginalPreis ?? artikel.Preis) + ew.Aufpreis : 0,
                        OriginalPreisReduziert = ((artikel.OriginalPreisReduziert ?? artikel.PreisReduziert) > 0 && ((artikel.OriginalPreisReduziert ?? artikel.PreisReduziert) + ew.Aufpreis) > 0) ? (artikel.OriginalPreisReduziert ?? artikel.PreisReduziert) + ew.Aufpreis : 0,
                        OriginalStaffelPreise = artikel.OriginalStaffelPreise,
                        MwSt = artikel.MwSt,
                        PreisUvp = artikel.PreisUvp,
                        OriginalWaehrung = artikel.OriginalWaehrung
                    };
                    // With NoUvp set, the recommended retail price is cleared on each
                    // single-property variation.
                    if (shopSettings != null && shopSettings.NoUvp)
                    {
                        va.PreisUvp = 0;
                    }
                    erg.Add(va);
                }
            }
            else if (artikel.EigenschaftenNamen.Count > 0)
            {
                // Each combination holds one value per property, in the same order as
                // EigenschaftenNamen.
                foreach (List<Eigenschaftswert> combination in eigenschaftWerte.CartesianProduct())
                {
                    List<WertEigenschaft> vakoEigenschaften = new List<WertEigenschaft>();
                    // The reduced price only receives surcharges when the article already has a
                    // reduced price above zero. A reduced price of 0 stays 0.
                    bool preisReduziert = artikel.PreisReduziert > 0;
                    decimal preis = artikel.Preis;
                    decimal preisR = artikel.PreisReduziert;
                    // All surcharges of the combination are summed onto the base. Preis 10 with
                    // surcharges 2 and -3 gives 9; unlike the single-property case, a base of 0
                    // still yields a positive price when the surcharges are positive.
                    for (int i = 0; i < combination.Count; i++)
                    {
                        Eigenschaftswert eigenschaftswert = combination[i];
                        preis += eigenschaftswert.Aufpreis;
                        if (preisReduziert)
                            preisR += eigenschaftswert.Aufpreis;
                        vakoEigenschaften.Add(new WertEigenschaft(artikel.EigenschaftenNamen[i], eigenschaftswert));
                    }
                    // Negative totals are clamped to 0, and a total of exactly 0 is kept. No
                    // OriginalPreis or UVP is set for multi-property entries.
                    var vako = new VakoArtikel(artikel, vakoEigenschaften, shopSettings.InheritAttributeToParent)
                    {
                        Preis = (preis >= 0) ? preis : 0,
                        PreisReduziert = (preisR >= 0) ? preisR : 0,
                        OriginalWaehrung = artikel.OriginalWaehrung
                    };
                    erg.Add(vako);
                }
            }
            return erg;
        }
    
    }
}
