/*
 * Turns an Etsy receipt into the program's Bestellung order. It first fetches the receipt's
 * transactions and, unless the address ends in "Germany", its country from Etsy, throwing when
 * either call reports an error; these results are stored back on the receipt. It then derives
 * company, first and last name from the receipt's name, maps the payment method, and collects
 * notes, a discount voucher and one Artikel per transaction, matched against the Unicorn database.
 * Etsy payments are added last, and any failure there is only logged.
 */
using System;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Logging;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Database.Unicorn;
using Draderel.Utils;
using Draderel.Common.Interface;

namespace Draderel.Marketplace.Etsy.Models
{

    public static class ReceiptExtensions
	{
		public static Draderel.Common.Interface.Bestellung ToBestellung(this Receipt receipt, EtsyConnector etsy, DatabaseConnector unicorn,
		                                                       UShop shop, EtsyShopSettings etsyShopSettings)
		{
			// A non-null Item1 carries Etsy's error text; conversion stops with an exception
			// rather than returning an order without items.
			var transactionsResult = Transaction.FindAllShop_Receipt2Transactions(etsy, receipt.receipt_id);
			if (transactionsResult.Item1 != null)
			{
				throw new Exception($"ToBestellung Error Loading Transactions from Etsy {transactionsResult.Item1}");
			}
			else
			{
				receipt.Transactions = transactionsResult.Item2;
			}
            Land land;
			// Takes the last non-empty line of the formatted address. For "Max Muster\nMain St
			// 1\n10115 Berlin\nGermany" that is "Germany", so Germany needs no country request.
			if (receipt.formatted_address.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Last()=="Germany")
			{
				land = Land.DE;
			}
			else
			{
				var countryResult = Country.GetCountry(etsy,receipt.country_id);
				if (countryResult.Item1 != null)
				{
					throw new Exception($"ToBestellung Error Loading Country from Etsy {countryResult.Item1}");
				}
				else
				{
					receipt.Country = countryResult.Item2;
				}
                land = Draderel.Common.Interface.Land.GetLandFromIso(receipt.Country.iso_country_code);
			}

			// Shipments are only counted and logged; they add nothing to the order.
			var receiptShipments = receipt.ReceiptShipments;
			if (receiptShipments!=null && receiptShipments.Count>0)
			{
				Console.WriteLine($"receiptShipments.Count was {receiptShipments.Count}");
			}

			// Paid needs both the shop setting and Etsy's was_paid flag. The creation time is in
			// epoch seconds and is shown in local time.
			var bestellung = new Bestellung()
			{
				Shop = shop.Convert(),
				ShopId = receipt.receipt_id.ToString(),
				BestellStatus = Draderel.Common.Enums.Status.OK,
				Paid = etsyShopSettings.ZahlungUebernehmen && receipt.was_paid,
				Bestelldatum = TimeUtils.UnixToDateTime(Convert.ToInt32(receipt.creation_tsz)).ToLocalTime(),
				Gesamtkosten = (decimal)receipt.grandtotal,
				Versandkosten = (decimal)receipt.total_shipping_cost,
				Waehrung = WaehrungsUtil.MapFromIso(receipt.currency_code)
			};
			// add personal data
			var Vorname = String.Empty;
			var Nachname = String.Empty;
			var name = receipt.name;
			var Firma = String.Empty;
			// The check ignores case, but the Split below matches the markers exactly as written.
			// "Muster GmbH, c/o Max Mustermann" splits into "Muster GmbH, " and " Max Mustermann".
			// This gives Firma "Muster GmbH" once the trailing comma is removed, and name "Max
			// Mustermann". Any other number of pieces keeps the whole name.
			if (receipt.name.ToLower().Contains("c/o") || 
				receipt.name.ToLower().Contains("zhd") || 
				receipt.name.ToLower().Contains("z.hd.") || 
				receipt.name.ToLower().Contains("zu händen") || 
				receipt.name.ToLower().Contains("zu haenden"))
			{
				var splits = receipt.name.Split(new string[]{"c/o", "zhd", "z.hd.", "zu händen", "zu haenden"}, StringSplitOptions.RemoveEmptyEntries);
				if (splits.Length==2)
				{
					Firma = splits[0];
					name = splits[1];
					Firma = Firma.Trim();
					name = name.Trim();
					if (Firma.EndsWith(",")||Firma.EndsWith(";")||Firma.EndsWith(":"))
					{
						Firma = TextUtils.RemoveLastChar(Firma);
					}
					Firma = Firma.Trim();
				}
			}
			// One word becomes the last name and two become first and last name. With more words,
			// the last word is the last name, and the first name skips a leading salutation. "Frau
			// Anna Maria Schmidt" gives Vorname "Anna" and Nachname "Schmidt", and middle words
			// are dropped.
			var splits2 = name.Split(new char[]{' '}, StringSplitOptions.RemoveEmptyEntries);
			if (splits2.Length==1)
			{
				Nachname = splits2[0];
			}
			else if (splits2.Length==2)
			{
				Vorname = splits2[0];
				Nachname = splits2[1];
			}
			else if (splits2.Length>2)
			{
				var checksalutation = splits2[0];
				if (new System.Collections.Generic.List<string>(){"Herr","Herrn","Frau","Firma","Familie"}.Contains(checksalutation))
				{
					Vorname = splits2[1];
				}
				else
				{
					Vorname = splits2[0];
				}
				Nachname = splits2[splits2.Length-1];
			}

			// The result is indexed by the keys "Straße" and "Hausnummer" below.
			var strassehausnummer = AddressUtils.trenneStrasseHausnummer(receipt.first_line);
			var kunde = new Kunde()
			{
				Firma = Firma,
				Benutzername = receipt.name,
				MarktplatzKundennummer = receipt.buyer_user_id.ToString(),
				Vorname = Vorname,
				Nachname = Nachname,
				Email = receipt.buyer_email,
				Adresse = new Draderel.Common.Interface.Adresse()
				{
					Straße = strassehausnummer["Straße"],
					Hausnummer = strassehausnummer["Hausnummer"],
					Ort = receipt.city,
					Land = land,
					Anmerkung = receipt.second_line,
					PLZ = receipt.zip
				}
			};
			
			// Email is not calculated as by the definition of Unicorn and we want to set it manually
			bestellung.MailReOriginal = receipt.buyer_email;

			// add all the addresses
			bestellung.Kunde = kunde;
			bestellung.Rechnungsanschrift = new Anschrift()
			{
				Firma = kunde.Firma,
				Adresse = kunde.Adresse,
				Nachname = kunde.Nachname,
				Vorname = kunde.Vorname,
				Email = kunde.Email
			};
			// The delivery address is the same object as the billing address, so changing one
			// changes both.
			bestellung.Lieferanschrift = bestellung.Rechnungsanschrift;

			// pp maps to PayPal, ck to Scheck and mo to Rechnung. cc, other and any unknown or
			// null value all map to Vorkasse.
			switch (receipt.payment_method)
			{
				case "pp":
				{
					bestellung.Zahlungsart = Draderel.Common.Interface.Zahlungsart.PayPal;
					break;
				}
				case "cc":
				{
					// Credit Card
					bestellung.Zahlungsart = Draderel.Common.Interface.Zahlungsart.Vorkasse;
					break;
				}
				case "ck":
				{
					// Check
					bestellung.Zahlungsart = Draderel.Common.Interface.Zahlungsart.Scheck;
					break;
				}
				case "mo":
				{
					// Money Order
					bestellung.Zahlungsart = Draderel.Common.Interface.Zahlungsart.Rechnung;
					break;
				}
				case "other":
				{
					bestellung.Zahlungsart = Draderel.Common.Interface.Zahlungsart.Vorkasse;
					break;
				}
				default:
				{
					bestellung.Zahlungsart = Draderel.Common.Interface.Zahlungsart.Vorkasse;
					break;
				}
			}

			// add Kundenbemerkung if any
			var sb = new System.Text.StringBuilder();
			// The buyer message is followed by a blank line before the gift message. The Trim
			// removes trailing line breaks when only one part is present.
			if (receipt.message_from_buyer.HasContent())
			{
				sb.AppendLine(receipt.message_from_buyer);
				sb.AppendLine();
			}
			if (receipt.gift_message.HasContent())
			{
				sb.AppendLine($"Geschenknachricht: {receipt.gift_message}");
			}
			bestellung.Kundenbemerkung = sb.ToString().Trim();
			sb.Clear();

			// add Händlerbemerkung if any
			if (receipt.message_from_seller.HasContent())
			{
				bestellung.Händlerbemerkung = receipt.message_from_seller;
			}

			// Only a strictly positive discount creates a single Gutschein.
			if (receipt.discount_amt>float.Epsilon)
			{
				var gutschein = new Gutschein();
				gutschein.Rabatt = (decimal)receipt.discount_amt;
				bestellung.Gutscheine.Add(gutschein);
			}

			foreach (var transaction in receipt.Transactions)
			{
				// The first offering's id is the key for the database lookups, so each transaction
				// needs at least one offering.
				var marketplaceIdAsInt = transaction.product_data.offerings[0].offering_id;
				var unicornArtikel = new Draderel.Common.Artikel() {
					ArtikelNummer = transaction.product_data.sku,
					ShopId = transaction.listing_id.ToString(),
					Name = transaction.title,
					Menge = transaction.quantity,
					Preis = (decimal)transaction.price,
					GesamtPreis = (decimal)transaction.price*transaction.quantity
				};
			    // Lookup order: article by marketplace id, then variant, then SKU. A variant match
			    // sets the parent to WawiArtId, the item to SubWawiArtId and ShopId to the
			    // offering id.
			    var unicornArticle = UArtikel.FindByOption(unicorn, shop, UArtikel.OptionNumber.MarketplaceIdAsInt, marketplaceIdAsInt);
			    if (unicornArticle != null) {
			        unicornArtikel.WawiId = unicornArticle.WawiArtId;
			    } else {
				    var variant = UVariant.FindByOption(unicorn, shop, UArtikel.OptionNumber.MarketplaceIdAsInt, marketplaceIdAsInt.ToString());
				    if (variant!=null)
				    {
					    if (unicornArtikel.Parent==null)
					    {
						    unicornArtikel.Parent = new Draderel.Common.Artikel();
					    }
					    unicornArtikel.Parent.WawiId = variant.WawiArtId;
					    unicornArtikel.WawiId = variant.SubWawiArtId;
					    unicornArtikel.ShopId = marketplaceIdAsInt.ToString();
				    }
			    }
			    if (unicornArtikel.WawiId <= 0) {
				    // no article or variant found yet, try by SKU
				    var unicornArticleBySku = UArtikel.GetFromArtNr(unicorn, shop, unicornArtikel);
				    // A SKU match counts only when its final price equals the Etsy price.
				    if (unicornArticleBySku!=null && unicornArticleBySku.FinalPreis == (decimal)transaction.price)
				    {
					    unicornArtikel.WawiId = unicornArticleBySku.WawiArtId;
				    }
			    }
			    // An unmatched item is still added to the order, with only a warning logged.
			    if (unicornArtikel.WawiId <= 0) {
				    Log.Warning($"ToBestellung Artikel aus Etsy in der Wawi nicht gefunden \r\nproduct_data.sku {transaction.product_data.sku} listing_id {unicornArtikel.ShopId}", shop);
			    }
				bestellung.Artikel.Add(unicornArtikel);
			}

			// add Zahlungen if any
			try
			{
				// amount_gross is divided by 100, so 1999 becomes 19.99. Errors in the lookup or
				// in one payment are logged and the order is still returned.
				var etsyZahlungen = Payment.FindShopPaymentByReceipt(etsy, etsyShopSettings.EtsyShopId, receipt.receipt_id, shop);
				if (etsyZahlungen!=null)
				{
					foreach (var etsyzahlung in etsyZahlungen)
					{
						try
						{
							var zahlung = new Draderel.Common.Interface.Zahlung()
							{
								Zahlungsart = bestellung.Zahlungsart,
								ZahlungsTransactionId = etsyzahlung.payment_id.ToString(),
								Betrag = (decimal)etsyzahlung.amount_gross/100
							};
							bestellung.Zahlungen.Add(zahlung);
						}
						catch(Exception e)
						{
							Log.Warning(e, shop);
						}
					}
				}
			}
			catch(Exception ex)
			{
				Log.Warning(ex, shop);
			}

			return bestellung;
		}
	}
}
