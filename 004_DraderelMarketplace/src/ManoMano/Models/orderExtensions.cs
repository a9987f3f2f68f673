/*
 * Converts a deserialized marketplace order into the shared Bestellung model. It maps the order
 * status, parses the money and date strings and splits street lines into street and house number.
 * It builds the customer from the billing data and the delivery address from the shipping data,
 * then lets any relay data override that delivery address. Vouchers and products are added last.
 * Parse failures outside the relay block are not caught, so they abort the conversion.
 */
using System;
using RestSharp;
using Draderel.Marketplace.ManoMano.Models;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using DateTime = System.DateTime;
using Tuple = System.Tuple;

namespace Draderel.Marketplace.ManoMano.Models
{
    public static class orderExtensions
    {
        public static Bestellung ToBestellung(this order o, ManoManoConnector mano,DatabaseConnector unicorn, UShop shop, ShopSettings shopSettings)
        {
            var best = new Bestellung();
            best.Shop = shop.Convert();
            best.ShopId = o.OrderRef;
                
            // Pending, NotSet and Preperation all become Neu, Shipped becomes Versendet, and the
            // remaining three become Storniert. Any other number throws
            // ArgumentOutOfRangeException.
            switch (o.StatusEnum)
            {
                case ManuManuOrderStatus.NotSet:
                case ManuManuOrderStatus.Pending:
                    best.BestellStatus = Status.Neu;
                    break;
                case ManuManuOrderStatus.Rejected:
                    best.BestellStatus = Status.Storniert;
                    break;
                case ManuManuOrderStatus.Preperation:
                    best.BestellStatus = Status.Neu;
                    break;
                case ManuManuOrderStatus.Shipped:
                    best.BestellStatus = Status.Versendet;
                    break;
                case ManuManuOrderStatus.Refunded:
                    best.BestellStatus = Status.Storniert;
                    break;
                case ManuManuOrderStatus.Refunding:
                    best.BestellStatus = Status.Storniert;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Paid is set only when the settings ask for payments to be taken over; otherwise it
            // keeps its default.
            if (shopSettings.ZahlungUebernehmen)
            {
                best.Paid = true;
            }

            // DateTime.Parse and Decimal.Parse use the current culture. Swapping '.' for ',' turns
            // "12.50" into "12,50", which reads as 12.50 only where the decimal separator is a
            // comma.
            best.Bestelldatum = DateTime.Parse(o.OrderTime);
            best.Gesamtkosten = Decimal.Parse(o.TotalPrice.Replace('.', ','));
            best.Versandkosten = Decimal.Parse(o.ShippingPrice.Replace('.', ','));
            // The currency is always EUR, whatever the order holds.
            best.Waehrung = Waehrung.EUR;

            // If Address1 gives no house number, it is retried joined with Address2, and then, if
            // still empty, with Address3. For example, "Rue X" plus Address2 "12" is split again
            // as "Rue X 12".
            var billStreet = Utils.AddressUtils.trenneStrasseHausnummer(o.BillingAddress.Address1);
            if (!billStreet["Hausnummer"].HasContent() && o.BillingAddress.Address2.HasContent())
            {
                billStreet = Utils.AddressUtils.trenneStrasseHausnummer($"{o.BillingAddress.Address1} {o.BillingAddress.Address2}");
            }
            if (!billStreet["Hausnummer"].HasContent() && o.BillingAddress.Address3.HasContent())
            {
                billStreet = Utils.AddressUtils.trenneStrasseHausnummer($"{o.BillingAddress.Address1} {o.BillingAddress.Address3}");
            }
            
            // The names and tax id come from the order itself; email, company, phone and address
            // come from the billing address.
            best.Kunde = new Kunde
            {
                Vorname = o.Firstname,
                Nachname = o.Lastname,
                UStId = o.Fiscalnb,
                Email = o.BillingAddress.Email,
                Firma = o.BillingAddress.Company,
                Telefon = o.BillingAddress.Phone,
                Adresse = new Adresse
                {
                    Straße = billStreet["Straße"],
                    Hausnummer = billStreet["Hausnummer"],
                    PLZ = o.BillingAddress.Zipcode,
                    Ort = o.BillingAddress.City,
                    Land = Land.GetLandFromIso(o.BillingAddress.CountryIso)
                }
            };

            // Uses the same fallback as for billing, applied to the shipping address lines.
            var liefStreet = Utils.AddressUtils.trenneStrasseHausnummer(o.ShippingAddress.Address1);
            if (!liefStreet["Hausnummer"].HasContent() && o.ShippingAddress.Address2.HasContent())
            {
                liefStreet = Utils.AddressUtils.trenneStrasseHausnummer($"{o.ShippingAddress.Address1} {o.ShippingAddress.Address2}");
            }
            if (!liefStreet["Hausnummer"].HasContent() && o.ShippingAddress.Address3.HasContent())
            {
                liefStreet = Utils.AddressUtils.trenneStrasseHausnummer($"{o.ShippingAddress.Address1} {o.ShippingAddress.Address3}");
            }

            best.Lieferanschrift = new Anschrift
            {
                Vorname = o.ShippingAddress.Firstname,
                Nachname = o.ShippingAddress.Lastname,
                Firma = o.ShippingAddress.Company,
                Telefon = o.ShippingAddress.Phone,
                Email = o.ShippingAddress.Email,
                Adresse = new Adresse
                {
                    Straße = liefStreet["Straße"],
                    Hausnummer = liefStreet["Hausnummer"],
                    PLZ = o.ShippingAddress.Zipcode,
                    Ort = o.ShippingAddress.City,
                    Land = Land.GetLandFromIso(o.ShippingAddress.CountryIso)
                }
            };

            // The relay overrides only the fields that have content: the name goes to Zhd and the
            // id to Anmerkung. An exception is logged and the overrides already applied are kept.
            try
            {
                if (o.Relay != null)
                {
                    if (o.Relay.Name.HasContent())
                    {
                        best.Lieferanschrift.Zhd = o.Relay.Name;
                    }

                    if (o.Relay.Id.HasContent())
                    {
                        best.Lieferanschrift.Adresse.Anmerkung = o.Relay.Id;
                    }

                    if (o.Relay.Address.HasContent())
                    {
                        var relayStreet = Utils.AddressUtils.trenneStrasseHausnummer(o.Relay.Address);
                        // The parsed relay street replaces street and house number only when a
                        // street was found, so a failed split keeps the shipping street.
                        if (relayStreet["Straße"].HasContent())
                        {
                            best.Lieferanschrift.Adresse.Straße = relayStreet["Straße"];
                            best.Lieferanschrift.Adresse.Hausnummer = relayStreet["Hausnummer"];
                        }
                    }

                    if (o.Relay.Zipcode.HasContent())
                    {
                        best.Lieferanschrift.Adresse.PLZ = o.Relay.Zipcode;
                    }

                    if (o.Relay.City.HasContent())
                    {
                        best.Lieferanschrift.Adresse.Ort = o.Relay.City;
                    }

                    if (o.Relay.CountryIso.HasContent())
                    {
                        best.Lieferanschrift.Adresse.Land = Land.GetLandFromIso(o.Relay.CountryIso);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Warning(e, shop);
            }

            // One Gutschein carries the whole voucher total, and only when it is above zero.
            decimal totalVouchers = Decimal.Parse(o.TotalVoucher.Replace('.', ','));
            if (totalVouchers > decimal.Zero)
            {
                best.Gutscheine.Add( new Gutschein
                {
                    Rabatt = totalVouchers,
                });
            }

            // The payment type is always Andere; PaymentSolution is not read.
            best.Zahlungsart = Zahlungsart.Andere;

            // The carrier of the first product that has one wins; later carriers are ignored. If
            // no product has one, it stays empty.
            var carrier = string.Empty;
            foreach (var product in o.Products)
            {
                var item = new Draderel.Common.Artikel();
                item.ArtikelNummer = product.Sku;
                item.ShopId = product.Sku;
                item.Name = product.Title;
                item.Menge = Int64.Parse(product.Quantity);
                item.Preis = Decimal.Parse(product.Price.Replace('.', ','));
                // The line total is quantity times unit price, for example 2 × 9.95 = 19.90.
                item.GesamtPreis = item.Menge * item.Preis;
                // The rate string is parsed like the prices and then mapped to a tax value by
                // Steuer.GetSteuer.
                item.MwSt = Steuer.GetSteuer(Decimal.Parse(product.VatRate.Replace('.', ',')));
                if (product.Carrier.HasContent() && !carrier.HasContent())
                {
                    carrier = product.Carrier;
                }
                best.Artikel.Add(item);
            }
            best.VersandDienstleister = carrier;
                
            return best;
        }
    }
}
