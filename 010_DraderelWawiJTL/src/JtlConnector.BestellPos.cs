/*
 * Turns one order article into order lines in the JTL database, with a weight-only lookup beside
 * it. ProcessArtikel finds the article row by its first variant id or its own id, settles the tax
 * rate, and then takes one of three paths. Configurable articles go through AddKonfigArtikel;
 * other known articles and unmatched free positions go through CreateBestellPos. CreateBestellPos
 * inserts the line through stored procedures, reserves stock, and expands bill-of-material
 * children. The shared ref counter pos gives every inserted line, children included, the next Sort
 * value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Procedures;
using Draderel.Wawi.JTL.Table;
using Artikel = Draderel.Common.Artikel;
using Eigenschaftswert = Draderel.Common.Interface.Eigenschaftswert;
using EigenschaftBase = Draderel.Common.Interface.EigenschaftBase;
using Land = Draderel.Common.Interface.Land;
using Marketplaces = Draderel.Common.Interface.Marketplaces;
using Steuer = Draderel.Common.Interface.Steuer;
using VakoArtikel = Draderel.Common.Interface.VakoArtikel;
using WertEigenschaft = Draderel.Common.Interface.WertEigenschaft;
using HashUtils = Draderel.Utils.HashUtils;
using TextUtils = Draderel.Utils.TextUtils;

namespace Draderel.Wawi.JTL
{
    public partial class JtlConnector
    {
	    /// <summary>
	    /// Resolves the article the same way ProcessArtikel does and copies its two weights onto
	    /// artikel; if neither lookup finds a row, both weights keep their previous values.
	    /// </summary>
	    private void LoadArtikelWeights(DatabaseConnector wawi, UShop shop, Artikel artikel, ShopSettings shopSettings)
	    {
		    TArtikel.LoadMapping(wawi, shop, artikel, shopSettings, true);

		    TArtikel jtlArtikel = null;

		    // The first VakoArtikel's WawiId is tried first, and a failed query there is only
		    // logged. The fallback by artikel.WawiId below is not caught, so its exceptions reach
		    // the caller.
		    if (artikel.VakoArtikel != null && artikel.VakoArtikel.Count > 0)
            {
                try
                {
                    jtlArtikel = wawi.Select<TArtikel>().Where(TArtikel.Columns.ID, artikel.VakoArtikel[0].WawiId).ExecuteFirst();
                }
                catch (Exception ex)
                {
                    Log.Verbose(ex);
                }
            }

		    if (jtlArtikel == null)
		    {
			    jtlArtikel = wawi.Select<TArtikel>().Where(TArtikel.Columns.ID, artikel.WawiId).ExecuteFirst();
            }
			if (jtlArtikel != null)
			{
				artikel.ArtikelGewicht = (float)jtlArtikel.ArtGewicht;
				artikel.VersandGewicht = (float)jtlArtikel.Gewicht;
			}
		}

		/// <summary>
		/// Dispatches the article to the matching line builder: normal, configurable, variant, or
		/// free position. pos is shared by ref so later articles continue the Sort numbering.
		/// </summary>
		private void ProcessArtikel(DatabaseConnector wawi, UShop shop, Artikel artikel, TBestellung tBestellung, Land lieferland, Land versandland, ref int pos, ShopSettings shopSettings, Draderel.Common.Interface.Bestellung bestellung, int firma)
		{
			TArtikel.LoadMapping(wawi, shop, artikel, shopSettings, true);

		    Log.ReleaseVerbose("processing article");

			TArtikel tArtikel = null;

			// The lookup order matches LoadArtikelWeights: first variant id, then the article's
			// own id.
			if (artikel.VakoArtikel != null && artikel.VakoArtikel.Count > 0)
		    {
			    try
			    {
				    tArtikel = wawi.Select<TArtikel>().Where(TArtikel.Columns.ID, artikel.VakoArtikel[0].WawiId).ExecuteFirst();
			    }
			    catch (Exception ex)
			    {
				    Log.Verbose(ex);
			    }
		    }

			if (tArtikel == null)
				tArtikel = wawi.Select<TArtikel>().Where(TArtikel.Columns.ID, artikel.WawiId).ExecuteFirst();
            if (tArtikel != null)
		    {
			    Log.ReleaseVerbose("found article by kArtikel");

			    // The previous rate is kept so that a failed lookup, an Undefined result, or a
			    // Bringmeister order leaves the incoming tax unchanged.
			    Steuer steuervorher = artikel.MwSt;

				try
			    {
				    artikel.MwSt = TArtikel.GetSteuer(wawi, shop, lieferland, versandland, artikel, firma);
			    }
			    catch (Exception ex)
			    {
					Log.Warning("Exception on getting steuer");
					Log.Warning(ex, Shop);
					artikel.MwSt = steuervorher;
				}

			    if (artikel.MwSt == Steuer.Undefined || bestellung.Shop.Marketplace == Marketplaces.Bringmeister)
				    artikel.MwSt = steuervorher;

				// The EAN is filled from the stored barcode only when the order brought none;
				// errors while copying are swallowed.
				if (!TextUtils.HasContent(artikel.Ean, true))
					ExceptionUtils.DoCatched(() => artikel.Ean = tArtikel.Barcode);

				// A VaterArtikel of 0 marks a top-level article, which is then split by whether
				// any config group references it.
				if (tArtikel.VaterArtikel == 0)
				{
					if (wawi.Select<TArtikelkonfiggruppe>().Where(TArtikelkonfiggruppe.Columns.Artikel, tArtikel.Id).ExecuteFirst() == null)
					{
						Log.ReleaseVerbose("article is normal article");
						artikel.ArtikelType = 1;
						TBestellpos tBestellpos = this.CreateBestellPos(wawi, artikel, tArtikel, tBestellung, shop, lieferland, versandland, firma, ref pos);

						if (artikel is VakoArtikel && tBestellpos != null)
						{
							// Property rows need the stored line's Id, so they are added only
							// after CreateBestellPos. A null return adds no property rows.
							this.AddBestellEigenschaften(wawi, (VakoArtikel) artikel, tBestellpos.Id);
						}
					}
					else
					{
						Log.ReleaseVerbose("article is konfigartikel");
						// The as-cast never throws; for a non-VakoArtikel it yields null, and the
						// line is then built as a normal line instead.
						VakoArtikel v = null;

						try
						{
							v = artikel as VakoArtikel;
						}
						catch (Exception ex)
						{
							Log.Warning("Exception on converting konfigartikel into vakoartikel:");
							Log.Warning(ex, Shop);
						}

						if (v != null)
						{
							artikel.ArtikelType = 1;

							this.AddKonfigArtikel(wawi, tArtikel, v, tBestellung.Id, artikel, shop, lieferland, versandland, firma, ref pos);
						}
						else
						{
							Log.Warning("Article is configarticle, but cant converted into VakoArtikel, try as normal article");
							artikel.ArtikelType = 1;
							this.CreateBestellPos(wawi, artikel, tArtikel, tBestellung, shop, lieferland, versandland, firma, ref pos);
						}
					}
				}
				else
				{
					Log.ReleaseVerbose("article is variant / variantcombination");
					artikel.ArtikelType = 1;
					this.CreateBestellPos(wawi, artikel, tArtikel, tBestellung, shop, lieferland, versandland, firma, ref pos);
				}
		    }

			// This branch and the one above are exclusive, because the found-article branch never
			// resets tArtikel to null.
			if (tArtikel == null)
			{
				Log.ReleaseVerbose("no kArtikel found, create freiposition");

				Steuer steuervorher = artikel.MwSt;

				try
			    {
				    artikel.MwSt = TArtikel.GetSteuer(wawi, shop, lieferland, versandland, artikel, firma);
			    }
			    catch (Exception ex)
			    {
					Log.Warning("Exception on getting steuer");
					Log.Warning(ex, Shop);
					artikel.MwSt = steuervorher;
				}

			    if (artikel.MwSt == Steuer.Undefined)
				    artikel.MwSt = steuervorher;

				// A transient row with Id 0 stands for the free position, so the line stores
				// kArtikel 0 and ArtNr falls back to "unknown". Type 1 becomes 0; any other type
				// is kept.
				tArtikel = new TArtikel {ArtNr = artikel.ArtikelNummer ?? "unknown"};
				tArtikel.Id = 0;
				if (artikel.ArtikelType == 1)
					artikel.ArtikelType = 0;
				this.CreateBestellPos(wawi, artikel, tArtikel, tBestellung, shop, lieferland, versandland, firma, ref pos);
			}
		}

		/// <summary>
		/// Builds, inserts and completes one order line. It returns null only when the object can't
		/// be built or BestellposAnlegen throws; all later steps swallow their own errors, so a
		/// returned line may lack a reservation or children.
		/// </summary>
		private TBestellpos CreateBestellPos(DatabaseConnector wawi, Artikel artikel, TArtikel tArtikel, TBestellung tBestellung, UShop shop, Land lieferland, Land versandland, int firma, ref int pos)
		{
			Log.ReleaseVerbose("Create bestellpos: {0} (ArtNr: {1}, kArtikel: {2})", artikel.Name ?? "unknown", tArtikel != null ? tArtikel.ArtNr : "empty tArtikel", tArtikel != null ? tArtikel.Id : 0);

			TBestellpos tBestellpos = null;

			// The line text prefers the name from the VStandardArtikel view. An empty or failed
			// lookup falls back to artikel.Name.
			string name = string.Empty;
			try
			{
				if (tArtikel != null)
				{
					VStandardArtikel tss = wawi.Select<JTL.NewTable.VStandardArtikel>().Where(VStandardArtikel.Columns.Artikel, tArtikel.Id).ExecuteFirst();
					if (tss != null)
					{
						name = tss.Name;
					}
				}
			}
			catch
			{
			}

			try
			{
				// Sort takes the current pos and advances the caller's counter, even if a later
				// step fails.
				tBestellpos = new TBestellpos
				{
					Artikel_kArtikel = (int?) tArtikel?.Id ?? 0,
					Bestellung_kBestellung = (int) tBestellung.Id,
					VKPreis = artikel.Preis,
					Anzahl = artikel.Menge,
					Rabatt = artikel.Rabatt,
					String = TextUtils.HasContent(name, false) ? name : artikel.Name,
					ArtNr = tArtikel != null ? tArtikel.ArtNr : string.Empty,
					Type = artikel.ArtikelType,
					Hinweis = artikel.Hinweis ?? string.Empty,
					HatUpload = 0,
					Unique = string.Empty,
					Konfigitem = 0,
					Dropshipping = 0,
					EKNetto = tArtikel != null ? tArtikel.EKNetto : 0,
					OrderItemId = null,
					ItemID = null,
					TransactionID = null,
					AmazonBestellungPos = 0,
					Sort = pos++,
					BestellStueckliste = 0,
					StringStandard = TextUtils.HasContent(name, false) ? name : artikel.Name
				};
			}
			catch (Exception ex)
			{
				Log.Warning("Exception on creating tbestellpos-object");
				Log.Warning(ex, Shop);
			}
			if (tBestellpos == null)
				return null;

			float? tssatz = null;

			try
			{
				// Only stored articles (Id > 0) get their modification time saved, and a tax
				// lookup is made only when a tax class is set.
				if (tArtikel != null)
				{
					if (tArtikel.Id > 0)
					{
						tArtikel.Mod = DateTime.Now;
						ExceptionUtils.DoCatched(() => wawi.Save(tArtikel));

						if (tArtikel.Steuerklasse > 0)
							tssatz = (float) TArtikel.GetSteuer(wawi, shop, lieferland, versandland, artikel, firma).Satz;
					}
				}
			}
			catch (Exception ex)
			{
				Log.Warning("Exception on setting artikel mod and/or getting tSteuersatz:");
				Log.Warning(ex, Shop);
			}

			try
			{
				// The order's rate wins unless it is Undefined. Then the article's looked-up rate
				// is used, or 19 when there is none, e.g. a free position with Id 0 and Undefined
				// tax gets 19.
				tBestellpos.MwSt = (decimal) (artikel.MwSt == Steuer.Undefined ? tssatz ?? 19 : (float) artikel.MwSt.Satz);
				tBestellpos.VKNetto = CalcNetto(artikel.Preis, tBestellpos.MwSt);
			}
			catch (Exception ex)
			{
				Log.Warning("Exception on setting tBestellpos.MwSt and/or tBestellpos.VkNetto");
				Log.Warning(ex, Shop);
			}

			try
			{
				// The false flag is passed for the main line, while bill-of-material children
				// below pass true.
				Procedures.Wawi.BestellposAnlegen(wawi, tBestellpos, false);
				Log.ReleaseVerbose("Successfully called procedure BestellposAnlegen");
			}
			catch (Exception ex)
			{
				Log.Warning("Exception on creating bestellpos (on calling procedure BestellposAnlegen):");
				Log.Warning(ex, Shop);
				return null;
			}

			// Stock is reserved against the line only after it has been inserted, since the
			// reservation takes the stored tBestellpos.
			ExceptionUtils.DoCatched(() => TReserviert.AddReserviert(wawi, artikel, tBestellpos, (int)tBestellung.Id));

			try
			{
				if (tArtikel != null && tArtikel.Id > 0)
				{
					// For a bill of materials, the parent line first points BestellStueckliste at
					// its own Id and is updated. Children then reference the same Id.
					if (tArtikel.Stueckliste > 0)
					{
						Log.Info("{0} is a Stückliste. Id: {1}", tArtikel.Id, tArtikel.Stueckliste);
						tBestellpos.BestellStueckliste = (int) tBestellpos.Id;
						Procedures.Wawi.BestellposAendern(wawi, tBestellpos);

						List<TStueckliste> tsll = wawi.Select<TStueckliste>().Where(TStueckliste.Columns.ID, tArtikel.Stueckliste).Execute();

						if (tsll != null)
						{
							foreach (var tsl in tsll)
							{
								TArtikel art2 = wawi.Select<TArtikel>().Where(TArtikel.Columns.ID, tsl.Artikel).ExecuteFirst();
								TArtikelBeschreibung artbesch = wawi.Select<TArtikelBeschreibung>().Where(TArtikelBeschreibung.Columns.Artikel, tsl.Artikel).ExecuteFirst();
								// Each child is priced at zero, and its quantity is the per-set
								// amount times the ordered amount, e.g. 2 per set with Menge 3
								// gives 6. Missing article or description rows give the name
								// "unknown".
								TBestellpos bp2 = new TBestellpos
								{
									Artikel_kArtikel = tsl.Artikel,
									Bestellung_kBestellung = (int) tBestellung.Id,
									VKPreis = 0,
									VKNetto = 0,
									Anzahl = tsl.Anzahl * (decimal) artikel.Menge,
									Rabatt = 0,
									MwSt = 0,
									String = (artbesch ?? new TArtikelBeschreibung {Name = "unknown"}).Name,
									ArtNr = (art2 ?? new TArtikel {ArtNr = "unknown"}).ArtNr,
									Type = 1,
									HatUpload = 0,
									Konfigitem = 0,
									Dropshipping = 0,
									EKNetto = 0,
									AmazonBestellungPos = 0,
									Sort = pos++,
									BestellStueckliste = (int) tBestellpos.Id,
									StringStandard = (artbesch ?? new TArtikelBeschreibung {Name = "unknown"}).Name
								};
								Log.Info("Insert BestellStücklistenPos with BestellPos: {0}, Stückliste: {1}, Artikel: {2}, Anzahl {3}", bp2.Artikel_kArtikel, bp2.BestellStueckliste, bp2.String, bp2.Anzahl);
								try
								{
									Procedures.Wawi.BestellposAnlegen(wawi, bp2, true);
									try
									{
										TReserviert.AddReserviert(wawi, new Artikel {WawiId = bp2.Artikel_kArtikel, Menge = (long) bp2.Anzahl}, bp2, (int)tBestellung.Id);
									}
									catch (Exception ex)
									{
										Log.Warning(ex, Shop);
									}
								}
								catch (Exception ex)
								{
									Log.Warning(ex, Shop);
								}
							}
						}

						try
						{
							// Reservations for the whole order are initialised once after all
							// children are inserted. This runs only on the bill-of-material path.
							Procedures.Wawi.ReservierungInitialisieren(wawi, tBestellung);
						}
						catch (Exception ex)
						{
							Log.Warning(ex, Shop);
						}
					}
				}
			}
			catch (Exception ex)
			{
				Log.Warning("Exception on create Stueckliste:");
				Log.Warning(ex, Shop);
			}

			// KomplettAusgeliefert is cleared only on the object in memory; then the line is
			// updated and the order's summary data refreshed, each step with errors swallowed.
			tBestellung.KomplettAusgeliefert = false;

			ExceptionUtils.DoCatched(() => Procedures.Wawi.BestellposAendern(wawi, tBestellpos));

			ExceptionUtils.DoCatched(() => Procedures.Wawi.BestellungEckdatenAktualisieren(wawi, tBestellung.Id));

			Log.Info("Created Bestellpos " + artikel.Name + "(" + artikel.Menge + ")");

			return tBestellpos;
		}

		/// <summary>
		/// Stores one property row per entry of vako.Eigenschaften under the given line Id. No
		/// exception is caught here, so a failed insert stops the loop and reaches the caller.
		/// </summary>
		private void AddBestellEigenschaften(DatabaseConnector wawi, VakoArtikel vako, long bestellposId)
		{
			foreach (WertEigenschaft eigenschaft in vako.Eigenschaften)
			{
				TEigenschaft e = wawi.Select<TEigenschaft>().Where(TEigenschaft.Columns.ID, eigenschaft.WawiId).ExecuteFirst();
				TEigenschaftwert ew = wawi.Select<TEigenschaftwert>().Where(TEigenschaftwert.Columns.ID, eigenschaft.Wert.WawiId).ExecuteFirst();

				NewTable.TBestelleigenschaft z;

				// When both the property and its value exist in the database, their converted
				// names are stored. Otherwise the names sent with the order are used, and the ids
				// and surcharge are copied either way.
				if (e != null && ew != null)
				{
					EigenschaftBase e2 = e.Convert(wawi);
					Eigenschaftswert ew2 = ew.Convert(wawi, null);
					z = new NewTable.TBestelleigenschaft
					{
						Eigenschaft = (int) eigenschaft.WawiId,
						EigenschaftWert = (int) eigenschaft.Wert.WawiId,
						Name = e2.Name,
						Wert = ew2.Wert,
						BestellPos = (int) bestellposId,
						Artikel = (int) vako.WawiId,
						NettoPreis = eigenschaft.Wert.Aufpreis
					};
				}
				else
				{
					z = new NewTable.TBestelleigenschaft
					{
						Eigenschaft = (int) eigenschaft.WawiId,
						EigenschaftWert = (int) eigenschaft.Wert.WawiId,
						Name = eigenschaft.Name,
						Wert = eigenschaft.Wert.Wert,
						BestellPos = (int) bestellposId,
						Artikel = (int) vako.WawiId,
						NettoPreis = eigenschaft.Wert.Aufpreis
					};
				}

				wawi.Insert(z);
			}
		}

		/// <summary>
		/// Inserts the parent line of a configurable article with a unique key, then one child line
		/// per property. The last child is flagged differently from the others.
		/// </summary>
		private void AddKonfigArtikel(DatabaseConnector wawi, TArtikel vaterArtikel, VakoArtikel vakoArtikel, long bestellId, Artikel artikel, UShop shop, Land lieferland, Land versandland, int firma, ref int pos)
		{
			Log.ReleaseVerbose("creating unique id for adding konfigartikel");
			// A timestamp hash cut to 10 characters is the fallback key, used only when
			// CreateUnique throws.
			string unique = HashUtils.CalculateMd5Hash(DateTime.Now.ToString()).Substring(0, 10);

			ExceptionUtils.DoCatched(() => unique = CreateUnique(wawi));
			Log.ReleaseVerbose("unique id is: " + unique);

			float? tssatz = null;

			try
			{
				tssatz = (float) TArtikel.GetSteuer(wawi, shop, lieferland, versandland, artikel, firma).Satz;
			}
			catch {}

			TBestellpos tBestellpos = null;
			try
			{
				tBestellpos = new TBestellpos
				{
					Artikel_kArtikel = (int) vaterArtikel.Id,
					Bestellung_kBestellung = (int) bestellId,
					Anzahl = vakoArtikel.Menge,
					Rabatt = 0,
					String = vakoArtikel.Name,
					VKNetto = vaterArtikel.VKNetto,
					ArtNr = vaterArtikel.ArtNr,
					Type = 1,
					Hinweis = vakoArtikel.Hinweis,
					HatUpload = 0,
					Unique = unique,
					Konfigitem = 0,
					Dropshipping = 0,
					EKNetto = 0,
					OrderItemId = null,
					ItemID = null,
					TransactionID = null,
					AmazonBestellungPos = 0,
					Sort = pos++,
					BestellStueckliste = 0,
					StringStandard = vakoArtikel.Name
				};
			}
			catch (Exception ex)
			{
				Log.Warning("Exception on creating vaterBestellpos:");
				Log.Warning(ex, Shop);
			}
			if (tBestellpos == null)
				return;

			try
			{
				try
				{
					tBestellpos.MwSt = vakoArtikel.MwSt == Steuer.Undefined ? (decimal?) tssatz ?? 19 : vakoArtikel.MwSt.Satz;
					// The parent's gross price is derived from the stored net price and the chosen
					// rate, not from the order price.
					tBestellpos.VKPreis = CalcBrutto(vaterArtikel.VKNetto, Steuer.GetSteuer(tBestellpos.MwSt));
				}
				catch (Exception ex)
				{
					Log.Warning("Exception on setting tBestellpos.MwSt and/or tBestellpos.VkNetto");
					Log.Warning(ex, Shop);
					// If setting the rate fails, the price is recomputed with rate 19. The outer
					// catch covers a failure of this fallback as well.
					tBestellpos.VKPreis = CalcBrutto(vaterArtikel.VKNetto, Steuer.GetSteuer(19));
					tBestellpos.MwSt = 19;
				}                
			}
			catch (Exception ex)
			{
				Log.Warning("Exception on setting VKPreis and/or MwSt:");
				Log.Warning(ex, Shop);
			}

			try
			{
				Procedures.Wawi.BestellposAnlegen(wawi, tBestellpos, false);
			}
			catch (Exception ex)
			{
				Log.Warning("Exception on calling bestellposAnlegen for vaterBestellpos:");
				Log.Warning(ex, Shop);
			}

			decimal aufpreisrabatt = 0;
			try
			{
				// The difference between the order price and the parent's gross price is left for
				// the children, e.g. 50 ordered against 40 leaves 10. It is shared by ref, so each
				// child call sees what the previous one left.
				aufpreisrabatt = (decimal) vakoArtikel.Preis - tBestellpos.VKPreis;
			}
			catch (Exception ex)
			{
				Log.Warning("Exception on getting aufpreis / rabatt from konfigarticle");
				Log.Warning(ex, Shop);
			}

			if (vakoArtikel.Eigenschaften != null)
			{
				// Every property but the last gets a false flag; the last is handled separately
				// with true, e.g. three properties give indices 0 and 1 as false and 2 as true. An
				// empty list adds no children.
				for (int i = 0; i+1 < vakoArtikel.Eigenschaften.Count; i++)
				{
					CreateKindBestellPos(wawi, vakoArtikel, bestellId, ref pos, i, unique, false, shop, lieferland, versandland, firma, ref aufpreisrabatt);
				}

				if (vakoArtikel.Eigenschaften.Count > 0)
					CreateKindBestellPos(wawi, vakoArtikel, bestellId, ref pos, vakoArtikel.Eigenschaften.Count - 1, unique, true, shop, lieferland, versandland, firma, ref aufpreisrabatt);
			}
		}
    }
}
