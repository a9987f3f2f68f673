/*
 * Creates child order positions for configured articles and reads paid, shipped and cancelled
 * orders from the Wawi database, matching them against the unicorn database. GetBezahlt and
 * GetVersand walk unicorn orders, skip those dated more than three months back, and find the
 * matching Wawi order, falling back to a renumbered id from TBestellungAlt. GetVersand then
 * follows the chain of split orders and collects delivery notes, their articles with warehouse
 * quantities, and parcels. It marks an order complete only when delivery notes cover every type 1
 * position. GetStorno reports recently cancelled Wawi orders that unicorn has not yet cancelled,
 * and the net/gross helpers convert prices by a tax rate given in percent.
 */
using System;
using System.Collections.Generic;

using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Procedures;
using System.Text;
using Draderel.Common.Logging;

namespace Draderel.Wawi.JTL{
	public partial class JtlConnector {

		/// <summary>
		/// Adds one child order position for the configurator value at index i of
		/// vakoArtikel.Eigenschaften. pos goes into Sort and is then incremented. sum is a running
		/// gross remainder shared across calls: each non-last child subtracts its VKPreis, and the
		/// last child takes what is left, so the children's gross prices add up to the starting
		/// sum. Any missing lookup logs a warning and returns without writing.
		/// </summary>
		private static void CreateKindBestellPos(DatabaseConnector wawi, VakoArtikel vakoArtikel, Int64 bestellId, ref Int32 pos, Int32 i, String unique, Boolean last, UShop shop, Land lieferland, Land versandland, Int32 firma, ref Decimal sum){
            Log.ReleaseVerbose("Creating kind bestell pos");
			WertEigenschaft iteratorEigenschaft = vakoArtikel.Eigenschaften[i];
            if (iteratorEigenschaft == null) {
				Log.Warning("eigenschaft was null!");
				return;
			}
			// The property value's WawiId is read as a configurator item id, and the item's
			// Artikel then leads to the child article.
			TKonfigitem kindKonfigItem = wawi.Select<TKonfigitem>().Where(TKonfigitem.Columns.ID, iteratorEigenschaft.Wert.WawiId).ExecuteFirst();
			if (kindKonfigItem != null) {
				TArtikel tKindArtikel = wawi.Select<TArtikel>().Where(TArtikel.Columns.ID, kindKonfigItem.Artikel).ExecuteFirst();
				if (tKindArtikel != null) {
					Single? satz;
					satz = null;
					// The rate is looked up for the parent vakoArtikel, not the child article; any
					// failure leaves satz null.
					try{
						satz = (Single) TArtikel.GetSteuer(wawi, shop, lieferland, versandland, vakoArtikel, firma).Satz;
					} catch{
					}
					TBestellpos kindBestellpos = null;
					try{
						kindBestellpos = new TBestellpos{
							Artikel_kArtikel = (Int32)tKindArtikel.Id,
							Bestellung_kBestellung = (Int32)bestellId,
							Anzahl = vakoArtikel.Menge,
							Rabatt = Decimal.Zero,
							String = vakoArtikel.Name,
							VKNetto = tKindArtikel.VKNetto,
							ArtNr = tKindArtikel.ArtNr,
							Type = 1,
							Hinweis = vakoArtikel.Hinweis,
							HatUpload = 0,
							Unique = unique,
							Konfigitem = (Int32)kindKonfigItem.Id,
							Dropshipping = 0,
							EKNetto = tKindArtikel.EKNetto,
							OrderItemId = null,
							ItemID = null,
							TransactionID = null,
							AmazonBestellungPos = 0,
							Sort = pos++,
							BestellStueckliste = 0,
							StringStandard = vakoArtikel.Name
						};
					} catch (Exception e){
						Log.Warning("Exception on creating kindBestellpos:");
						Log.Warning(e, shop);
					}
					if (kindBestellpos == null) {return;}
					try{
						try{
							// An explicit MwSt on the article wins. When it is Undefined the
							// looked-up rate is used, and when that is also null, 19. Example:
							// VKNetto 10 at 19 gives VKPreis 11.90 through CalcBrutto.
							kindBestellpos.MwSt = vakoArtikel.MwSt == Steuer.Undefined ? (Decimal?)satz ?? 19m : vakoArtikel.MwSt.Satz;
							kindBestellpos.VKPreis = CalcBrutto(tKindArtikel.VKNetto, Steuer.GetSteuer(kindBestellpos.MwSt));
						} catch (Exception e){
							Log.Warning("Exception on setting tBestellpos.MwSt and/or tBestellpos.VkNetto");
							Log.Warning(e, shop);
							kindBestellpos.VKPreis = CalcBrutto(tKindArtikel.VKNetto, Steuer.GetSteuer(19m));
							kindBestellpos.MwSt = 19m;
						}
					} catch (Exception e){
						Log.Warning("Exception on setting VKPreis and/or MwSt:");
						Log.Warning(e, shop);
					}
					// The last child overwrites both prices from the remainder, so net and gross
					// stay consistent: a remaining sum of 23.80 at 19 gives VKNetto 20 and VKPreis
					// 23.80. Every other child reduces sum by its own VKPreis instead.
					if (last) {
						try{
							try{
								kindBestellpos.VKNetto = CalcNetto(sum, Steuer.GetSteuer(kindBestellpos.MwSt));
							} catch (Exception){
								kindBestellpos.VKNetto = CalcNetto(sum, Steuer.GetSteuer(19m));
							}
						} catch (Exception){
						}
						kindBestellpos.VKPreis = sum;
					}
					else {sum -= kindBestellpos.VKPreis;}
					try{
						// A failed insert is only logged; sum has already been reduced by this
						// position.
						Procedures.Wawi.BestellposAnlegen(wawi, kindBestellpos, false);
					} catch (Exception e){
						Log.Warning("Exception on calling bestellposAnlegen for kindBestellpos:");
						Log.Warning(e, shop);
					}
				} else {
					Log.Warning("tKindArtikel was null!");
					return;
				}
			} else {
				Log.Warning("kindKonfigItem was null!");
				return;
			}
		}

		/// <summary>
		/// Draws 10-letter values until no TBestellpos row carries that Unique, running one query
		/// per attempt.
		/// </summary>
		private String CreateUnique(DatabaseConnector wawi) {
			String temp = ShuffleUnique(10);
			while (wawi.Select<TBestellpos>().Where(TBestellpos.Columns.Unique, temp).ExecuteFirst() != null) {
				temp = ShuffleUnique(10);
			}
			return temp;
		}
        
		/// <summary>
		/// rand.Next(26) yields 0 to 25, so adding 65 gives the capital letters A to Z.
		/// </summary>
		private static String ShuffleUnique(Int32 count){
			const Int32 letterAmount = 25;
			var rand = new Random();
			var builder = new StringBuilder();
			for (var i = 0; i < count; i++) {
				builder.Append((Char) (65 + rand.Next(letterAmount + 1)));
			}
			return builder.ToString();
		}

		/// <summary>
		/// steuer is a percentage: brutto 119 at 19 gives a divisor of 1.19 and a result of 100.
		/// </summary>
		public static Decimal CalcNetto(Decimal brutto, Decimal steuer){
			var calc = steuer / 100 + 1;
			return brutto / calc;
		}

		/// <summary>
		/// A zero rate returns brutto unchanged; otherwise the result is the same as the Decimal
		/// overload.
		/// </summary>
		public static Decimal CalcNetto(Decimal brutto, Steuer steuer){
			if (steuer.Satz == 0)
				return brutto;
			var calc = steuer.Satz / 100 + 1;
			return brutto / calc;
		}

		/// <summary>
		/// netto 100 at 7 percent gives 100 × 1.07 = 107; a zero rate returns netto unchanged.
		/// </summary>
		public static Decimal CalcBrutto(Decimal netto, Steuer steuer){
			if (steuer.Satz == 0)
				return netto;
			var calc = steuer.Satz / 100 + 1;
			return netto * calc;
		}

		/// <summary>
		/// Values within 0.0001 of each other mean no tax, and netto above brutto gives Undefined.
		/// Otherwise the rate comes from the ratio: netto 100 and brutto 119 give (1.19 − 1) × 100
		/// = 19. A netto of 0 with a positive brutto makes the ratio infinite, and the cast to
		/// Decimal throws an OverflowException.
		/// </summary>
		public static Steuer CalcSteuer(Double netto, Double brutto){
			if (MathUtils.IsApproximatelyEqual(netto, brutto, 0.0001))
				return Steuer.NoMwSt;
			if (netto > brutto)
				return Steuer.Undefined;
			return Steuer.GetSteuer((Decimal) ((brutto / netto - 1) * 100));
		}

        private static String MapWaehrung(Waehrung waehrung) {
            return WaehrungsUtil.ToIso(waehrung);
        }
		/// <summary>
		/// Returns a BestellungsInfo holding only the marketplace id for each order from
		/// UBestellung.GetBezahlt whose Wawi order has Bezahlt set. Orders without an OrderDate are
		/// kept.
		/// </summary>
		public virtual List<BestellungsInfo> GetBezahlt(DatabaseConnector wawi, DatabaseConnector unicorn){
			var unsentOrders = new List<BestellungsInfo>();
			foreach (UBestellung order in UBestellung.GetBezahlt(unicorn, Shop)) {
				if (order.OrderDate != null && order.OrderDate < DateTime.Now.AddMonths(-3))
					continue;

				var info = new BestellungsInfo(new Bestellung{ShopId = order.MarketplaceOrderId});
				TBestellung wawiOrder = wawi.Select<TBestellung>().Where(TBestellung.Columns.ID, order.WawiOrderId).ExecuteFirst();
				// When the stored Wawi id no longer exists, TBestellungAlt maps it to a newer id,
				// and only positive ids are looked up. An exception or no mapping leaves the order
				// unmatched, so it is not returned.
				if (wawiOrder == null) {
					try{
						int newId = TBestellungAlt.GetNewWawiOrderId(wawi, (int) order.WawiOrderId);
						if (newId > 0){
							wawiOrder = wawi.Select<TBestellung>().Where(TBestellung.Columns.ID, newId).ExecuteFirst();
						}
					}catch{}
				}
				if (wawiOrder != null) {
					if (wawiOrder.Bezahlt != null)
						unsentOrders.Add(info);
				}
			}
			return unsentOrders;
		}

		public virtual List<BestellVersandInfo> GetLogistikerVersand(DatabaseConnector wawi, DatabaseConnector unicorn, Land steuerRelevantesLand){
			return TVersand.GetNonTrackingIdBestellVersandInfos(wawi, unicorn, Shop, steuerRelevantesLand);
		}

        /// <summary>
        /// getOnlyWaitingTracking switches the source to orders without tracking. It is also passed
        /// on as alsoAlreadySetVersand, so parcels already recorded in unicorn are included as
        /// well. getOnlyWithParcel drops orders whose delivery notes carry no parcels.
        /// </summary>
        public virtual List<BestellVersandInfo> GetVersand(DatabaseConnector wawi, DatabaseConnector unicorn, Boolean getOnlyWithParcel, Land steuerRelevantesLand,
		                                                   Boolean getOnlyWaitingTracking = false){
			var sentOrders = new List<BestellVersandInfo>();
			var notSendOrders = !getOnlyWaitingTracking ? UBestellung.GetVersand(unicorn, Shop) : UBestellung.GetWithoutTracking(unicorn, Shop);
			Log.ReleaseVerbose("Got {0} not send orders for {1}", notSendOrders.Count, Shop);
			foreach (UBestellung order in notSendOrders) {
				if (order.OrderDate != null && order.OrderDate < DateTime.Now.AddMonths(-3))
					continue;

				// The Wawi lookup adds the order number and delivery address. Any exception inside
				// this block is swallowed, and the order still goes on with only its unicorn data.
				Bestellung tempOrder = order.ToBestellung(unicorn);
				try {
					TBestellung wawiOrder = wawi.Select<TBestellung>().Where(TBestellung.Columns.ID, tempOrder.WawiId).ExecuteFirst();
					if (wawiOrder == null) {
						try{
							int newId = TBestellungAlt.GetNewWawiOrderId(wawi, (int) tempOrder.WawiId);
							if (newId > 0){
								wawiOrder = wawi.Select<TBestellung>().Where(TBestellung.Columns.ID, newId).ExecuteFirst();
							}
						}catch{}
					}
					
					if (wawiOrder != null) {
						if (TextUtils.HasContent(wawiOrder.BestellNr, false)){
							tempOrder.WawiAuftragsNummer = wawiOrder.BestellNr;
						}
						TLieferadresse lieferArdresse =
							wawi.Select<TLieferadresse>().Where(TLieferadresse.Columns.ID, wawiOrder.LieferAdresse).ExecuteFirst();
						if (lieferArdresse != null) {
							tempOrder.Lieferanschrift = new Anschrift {
								Firma = lieferArdresse.Firma,
								Anrede = lieferArdresse.Anrede,
								Titel = lieferArdresse.Titel,
								Vorname = lieferArdresse.Vorname,
								Nachname = lieferArdresse.Name,
								Zhd = lieferArdresse.Zusatz,
								Email = lieferArdresse.Mail,
								Telefon = lieferArdresse.Tel,
								Fax = lieferArdresse.Fax,
                                Mobil = lieferArdresse.Mobil,
								Adresse = new Common.Interface.Adresse {
									Anmerkung = lieferArdresse.AdressZusatz,
									PLZ = lieferArdresse.PLZ,
									Ort = lieferArdresse.Ort,
									Bundesland = lieferArdresse.Bundesland,
                                    Land = Land.GetLand(lieferArdresse.Land)
								}
							};
							try{
								// When splitting the street and house number throws, the whole
								// street text goes into Straße and Hausnummer is not set.
								var adresse = AddressUtils.trenneStrasseHausnummer(lieferArdresse.Strasse);
								tempOrder.Lieferanschrift.Adresse.Hausnummer = adresse["Hausnummer"];
								tempOrder.Lieferanschrift.Adresse.Straße = adresse["Straße"];
							} catch {
								tempOrder.Lieferanschrift.Adresse.Straße = lieferArdresse.Strasse;
							}
						}
					}
				} catch {
				}

				var info = new BestellVersandInfo(tempOrder);
				// Delivery notes are gathered from this Wawi id and from every split order chained
				// from it.
				List<TBestellung> tBestellungsn = GetSplitBestellungen(wawi, tempOrder.WawiId);
				AddLieferscheinVersandInfos(wawi, unicorn, tBestellungsn, tempOrder, info, steuerRelevantesLand, getOnlyWaitingTracking);
				var hasParcels = false;
				if (info.LieferscheinVersandInfos != null) {
					Log.ReleaseVerbose("{0} Got {1} delivery notes", tempOrder, info.LieferscheinVersandInfos.Count);
					foreach (LieferscheinVersandInfo lieferscheinVersandInfo in info.LieferscheinVersandInfos) {
						// The order is added once: with getOnlyWithParcel at the first delivery
						// note that has parcels, otherwise at the first delivery note. An order
						// with no delivery notes is not shipped yet and is not returned.
						if (getOnlyWithParcel) {
							if (lieferscheinVersandInfo.VersandInfos == null || lieferscheinVersandInfo.VersandInfos.Count <= 0)
								continue;
							sentOrders.Add(info);
							hasParcels = true;
							break;
						}
						sentOrders.Add(info);
						break;
					}
				}
				if(getOnlyWithParcel && !hasParcels){
					Log.ReleaseVerbose("{0} has no parcels", tempOrder);
				}
			}
			return sentOrders;
		}

		/// <summary>
		/// For each order in the chain that has a delivery address, builds one
		/// LieferscheinVersandInfo per delivery note. Each info holds one article per note position
		/// and the parcels that pass the UVersand check, and is appended to bestellVersandInfo. It
		/// then sets Complete from the ordered and delivered quantities.
		/// </summary>
		private void AddLieferscheinVersandInfos(DatabaseConnector wawi, DatabaseConnector unicorn,
                                                 List<TBestellung> tBestellungen, Bestellung bestellung, BestellVersandInfo bestellVersandInfo,
		                                         Land steuerRelevantesLand, Boolean alsoAlreadySetVersand = false) {
			foreach (TBestellung current in tBestellungen) {
				TLieferadresse lieferAdresse =
					wawi.Select<TLieferadresse>().Where(TLieferadresse.Columns.ID, current.LieferAdresse).ExecuteFirst();
				// An order without a delivery address contributes no delivery notes, but its
				// positions still count in the completeness check below.
				if (lieferAdresse == null) {continue;}
				foreach (Table.TLieferschein lieferschein in wawi.Select<Table.TLieferschein>().Where(Table.TLieferschein.Columns.Bestellung, current.Id).Execute()) {
					LieferscheinVersandInfo lvi = lieferschein.ToLieferscheinVersandInfo();
					List<TLieferscheinPos> lieferscheinPose = wawi.Select<TLieferscheinPos>().Where(TLieferscheinPos.Columns.Lieferschein, lieferschein.Id).Execute();
					Log.ReleaseVerbose("{0} {1} Got {2} delivery pos", bestellung, lvi, lieferscheinPose.Count);
					foreach (TLieferscheinPos lieferscheinPos in lieferscheinPose) {
						TBestellpos orderPos = wawi.Select<TBestellpos>().Where(TBestellpos.Columns.ID, lieferscheinPos.BestellPos).ExecuteFirst();
						if (orderPos != null) {
							TArtikel artikel = wawi.Select<TArtikel>().Where(TArtikel.Columns.ID, orderPos.Artikel_kArtikel).ExecuteFirst();
							if (artikel != null) {
								// A minimal article with German text and no features is built, and
								// its Menge is set to the delivered quantity, with any fraction
								// cut off by the cast.
								Artikel mappingArtikel = artikel.CreateMinimumArtikel(wawi, unicorn, Shop, new List<Sprache> {Sprache.Deutsch}, new List<Common.Enums.Features>(), 1,
								                                                      steuerRelevantesLand);
								if (mappingArtikel != null) {
									mappingArtikel.Menge = (Int64) lieferscheinPos.Anzahl;
                                    try {
                                        List<VLieferscheinPosDetail> lieferscheinPosDetails = wawi.Select<VLieferscheinPosDetail>().Where(VLieferscheinPosDetail.Columns.LieferscheinPos, lieferscheinPos.Id).Execute();
                                        if (lieferscheinPosDetails != null) {
                                            foreach (VLieferscheinPosDetail posDetail in lieferscheinPosDetails) {
                                                try {
                                                    var vArtikelWarenLager = wawi.Select<TWarenLager>().Where(TWarenLager.Columns.ID, posDetail.Warenlager).ExecuteFirst();
                                                    // A missing warehouse row becomes a placeholder
                                                    // warehouse named "unbekannt" with id 0 in DE.
                                                    // Quantities of several details in the same
                                                    // warehouse are summed under one key, matched by
                                                    // WarenLager's own equality.
                                                    var warenLager = vArtikelWarenLager != null ? vArtikelWarenLager.Convert() : new WarenLager {Name = "unbekannt", WawiId = 0, Land = Land.DE};
                                                    if (warenLager != null) {
                                                        if (mappingArtikel.WarenLaeger == null)
                                                            mappingArtikel.WarenLaeger = new Dictionary<WarenLager, Decimal>();
                                                        if (!mappingArtikel.WarenLaeger.ContainsKey(warenLager))
                                                            mappingArtikel.WarenLaeger.Add(warenLager, posDetail.Anzahl);
                                                        else
                                                            mappingArtikel.WarenLaeger[warenLager] += posDetail.Anzahl;
                                                    }
                                                } catch (Exception e){
                                                    Log.Warning(e, Shop);
                                                }
                                            }
                                        }
                                    } catch (Exception e){
                                        Log.Warning(e, Shop);
                                    }
									// The article is added even when reading its warehouse details
									// failed.
									lvi.Artikel.Add(mappingArtikel);
								}
							}
						}
					}
					Log.ReleaseVerbose("{0} {1} Got {2} found artikel", bestellung, lvi, lvi.Artikel.Count);
					var versands = wawi.Select<TVersand>().Where(TVersand.Columns.Lieferschein, lieferschein.Id).Execute();
					Log.ReleaseVerbose("{0} {1} Got {2} parcels", bestellung, lvi, versands.Count);
					foreach (TVersand versand in versands) {
						VersandInfo versandInfo = versand.ToVersandInfo(wawi, lieferAdresse.PLZ, current.Id, Shop);
						// A parcel already recorded in unicorn for this order is skipped unless
						// alsoAlreadySetVersand is set.
						if (alsoAlreadySetVersand || !UVersand.Contains(unicorn, Shop, bestellung, versandInfo)) {
							lvi.VersandInfos.Add(versandInfo);
							Log.ReleaseVerbose("{0} {1} {2} unsent", bestellung, lvi, versandInfo);
						} else {
							Log.ReleaseVerbose("{0} {1} {2} sent", bestellung, lvi, versandInfo);
						}
					}
					bestellVersandInfo.LieferscheinVersandInfos.Add(lvi);
				}
			}
			// Complete starts true and becomes false at the first type 1 position whose delivered
			// quantity is below the ordered one. Types 0 and 11 are fetched but not checked.
			// Example: 3 ordered with 2 on delivery notes makes the order incomplete.
			bestellVersandInfo.Complete = true;
			foreach (TBestellung current in tBestellungen) {
				List<TBestellpos> bestellposn =
					wawi.Select<TBestellpos>().Where(TBestellpos.Columns.Bestellung_kBestellung, current.Id).WhereOr(TBestellpos.Columns.Type, 0, 1, 11).Execute
						();

				Log.ReleaseVerbose("{0} Bestellposn #{1} [{2}]", bestellung, bestellposn.Count, bestellposn.Map(pos => pos.Id).Implode());
				foreach (TBestellpos pos in bestellposn) {
					if (pos.Type == 1) {
						// Sums the delivered quantity of this position, counting only delivery
						// notes of the same order, with 0 when there are none.
						Int64 lieferScheinCount =
							wawi.AggregateFunction<TLieferscheinPos>(0L)
								.Sum(TLieferscheinPos.Columns.Anzahl)
								.Where(TLieferscheinPos.Columns.BestellPos, "=", pos.Id, String.Format(" AND kLieferschein IN (SELECT kLieferschein FROM tLieferschein WHERE kBestellung = {0})", pos.Bestellung_kBestellung))
								.
								ExecuteInt64();

						// This list is used only for the log line below.
						List<TLieferscheinPos> lieferScheinPose =
							wawi.Select<TLieferscheinPos>().Where(TLieferscheinPos.Columns.BestellPos, "=", pos.Id, String.Format(" AND kLieferschein IN (SELECT kLieferschein FROM tLieferschein WHERE kBestellung = {0})", pos.Bestellung_kBestellung))
								.Execute();

						Log.ReleaseVerbose("{0} Bestellpos {1} Lieferscheine #{2}", bestellung, pos.Artikel_kArtikel, lieferScheinCount);
						Log.ReleaseVerbose("{0} Bestellpos {1} Lieferscheine [{2}]", bestellung, pos.Artikel_kArtikel, lieferScheinPose.Map(scheinPos => scheinPos.BestellPos).Implode());

						if (pos.Anzahl > lieferScheinCount) {
							bestellVersandInfo.Complete = false;
							// break leaves only the position loop; the remaining orders are still
							// queried, but Complete stays false.
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Follows SplitBestellung links from parentId until a lookup finds no row, so the list
		/// starts with the parent. A missing parent gives an empty list.
		/// </summary>
		private static List<TBestellung> GetSplitBestellungen(DatabaseConnector wawi, Int64 parentId){
			var temp = new List<TBestellung>();
			TBestellung iteratorBestellung = wawi.Select<TBestellung>().Where(TBestellung.Columns.ID, parentId).ExecuteFirst();
			while (iteratorBestellung != null) {
				temp.Add(iteratorBestellung);
				iteratorBestellung = wawi.Select<TBestellung>().Where(TBestellung.Columns.ID, iteratorBestellung.SplitBestellung).ExecuteFirst();
			}
			return temp;
		}

		/// <summary>
		/// Selects cancelled Wawi orders of PlatformDraderel created within the last days days,
		/// skipping those unknown to unicorn or already Canceled there. Each remaining order
		/// becomes a Storno with REASON_INCOMPLETE_ITEMS that lists all of its positions.
		/// </summary>
		public virtual List<Storno> GetStorno(DatabaseConnector wawi, DatabaseConnector unicorn, Int32 days){
			var storno = new List<Storno>();
			foreach (TBestellung tBestellung in wawi.Select<TBestellung>().Where(TBestellung.Columns.Storno, 1).Where(TBestellung.Columns.Platform, PlatformDraderel)
			                                               .
				                                               Where(TBestellung.Columns.Erstellt, ">=", DateTime.Now.AddDays(-days)).
			                                               Execute()) {
				UBestellung unicornOrder = UBestellung.GetByWawiId(unicorn, Shop, new Bestellung {WawiId = tBestellung.Id});
				if (unicornOrder == null || unicornOrder.Canceled)
					continue;
				var bestellung = new Bestellung {ShopId = unicornOrder.MarketplaceOrderId};
				try{
					if (TextUtils.HasContent(tBestellung.BestellNr, false)){
						bestellung.WawiAuftragsNummer = tBestellung.BestellNr;
					}
				} catch {
				}
				foreach (TBestellpos posn in wawi.Select<TBestellpos>().Where(TBestellpos.Columns.Bestellung_kBestellung, tBestellung.Id).Execute()) {
					TArtikel tArtikel = wawi.Select<TArtikel>().Where(TArtikel.Columns.ID, posn.Artikel_kArtikel).ExecuteFirst();
					if (tArtikel != null) {
						// Full articles are built with Land.DE, and their ShopId is set only when
						// unicorn knows the article; Menge takes the position quantity with any
						// fraction cut off.
						Artikel artikel = tArtikel.CreateArtikel(wawi, unicorn, Shop, new List<Sprache> {Sprache.Deutsch}, new List<Common.Enums.Features>(), 1,
						                                         Land.DE);
						if (artikel != null) {
							var shopArtikel = UArtikel.GetFromWawiId(unicorn, Shop, artikel);
							if (shopArtikel != null) {
								artikel.ShopId = shopArtikel.ShopArtId;
							}
							artikel.Menge = (Int64) posn.Anzahl;
							bestellung.Artikel.Add(artikel);
						}
					}
				}
				storno.Add(new Storno(bestellung, StornoReason.REASON_INCOMPLETE_ITEMS));
			}
			return storno;
		}
	}
}
