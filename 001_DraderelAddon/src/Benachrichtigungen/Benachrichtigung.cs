/*
 * Sends delivery notice mails for one shop. sendNotifications reads the shop settings from the
 * unicorn database, opens the Wawi database with their access data and hands each shipment of the
 * last 14 days to Notify. Notify walks from the shipment to its delivery note, order and address,
 * asks the carrier whether the parcel arrives today and only then mails the buyer. The MailVersand
 * stamp written on the delivery note after a mail keeps later calls from mailing that note again.
 */
using System;
using System.Collections.Generic;
using Draderel.Addon.Benachrichtigungen.Carrier;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exchange.Logistiker;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Wawi.JTL.NewTable;
using TFirma = Draderel.Wawi.JTL.Table.TFirma;
using TLieferschein = Draderel.Wawi.JTL.Table.TLieferschein;

namespace Draderel.Addon.Benachrichtigungen
{
	/// <summary>
	/// Delivery notices: the buyer of a parcel the carrier reports as out for delivery today gets one mail
	/// per delivery note (marked with its mail date).
	/// </summary>
	public static class Benachrichtigung
	{
		public static void sendNotifications(UShop shop)
		{
			DatabaseConnector.DoWithUnicorn(unicorn =>
			{
				var settings = SettingsConnector.LoadSettings(unicorn, shop);
				// A missing settings row counts as switched off.
				if (settings == null || !settings.BenachrichtigungActive || !settings.BenachrichtigungUseEMail) return;

				DatabaseConnector.DoWith(wawi =>
				{
					var firma = wawi.Select<TFirma>().ExecuteFirst();
					// Older shipments get no notice even if they were never mailed.
					foreach (var versand in wawi.Select<TVersand>().Where(TVersand.Columns.Versendet, ">=", DateTime.Today.AddDays(-14)).Execute())
					{
						// A failing shipment, a failed Send included, is only logged and the loop
						// goes on; its note stays unstamped and is tried again on the next call.
						try
						{
							Notify(wawi, shop, settings, firma, versand);
						}
						catch (Exception e)
						{
							Log.Warning(e, shop);
						}
					}
				}, settings.JtlAccess);
			});
		}

		private static void Notify(DatabaseConnector wawi, UShop shop, Common.Settings.ShopSettings settings, TFirma firma, TVersand versand)
		{
			if (!versand.IdentCode.HasContent()) return;
			var lieferschein = wawi.Select<TLieferschein>().Where(TLieferschein.Columns.ID, versand.Lieferschein).ExecuteFirst();
			// A set MailVersand means this note was already mailed.
			if (lieferschein == null || lieferschein.MailVersand != null) return;
			var bestellung = wawi.Select<TBestellung>().Where(TBestellung.Columns.ID, lieferschein.Bestellung).ExecuteFirst();
			// A ShopInsteadOfTrigger above 0 limits notices to orders of that shop; otherwise
			// every order passes.
			if (bestellung == null || (settings.ShopInsteadOfTrigger > 0 && bestellung.Shop != settings.ShopInsteadOfTrigger)) return;
			var adresse = wawi.Select<TLieferadresse>().Where(TLieferadresse.Columns.ID, bestellung.LieferAdresse).ExecuteFirst();
			if (adresse == null || !adresse.Mail.HasContent()) return;

			var versandart = wawi.Select<TVersandart>().Where(TVersandart.Columns.ID, versand.VersandArt).ExecuteFirst();
			// The carrier comes from the shipping method's name, or from the tracking code when
			// that method row is missing.
			var logistiker = LogistikerUtils.GetLogistiker(shop, versandart?.Name ?? versand.IdentCode);
			var sending = new Sending
			{
				IdentCode = versand.IdentCode,
				SendDate = versand.Versendet,
				OrderDate = bestellung.Erstellt ?? DateTime.Today,
				Marketplace = shop.Marketplace.ToString(),
				MarketplaceOrderId = bestellung.InetBestellNr.HasContent() ? bestellung.InetBestellNr : bestellung.BestellNr,
				Kunde = new Kunde
				{
					Vorname = adresse.Vorname,
					Nachname = adresse.Name,
					Firma = adresse.Firma,
					Email = adresse.Mail,
					Adresse = new Adresse { Straße = adresse.Strasse, PLZ = adresse.PLZ, Ort = adresse.Ort, Land = Land.GetLandFromIso(adresse.ISO) }
				}
			};
			if (logistiker == null || !logistiker.IsDeliveredToday(sending)) return;

			// Only outer blanks go: with Anrede empty the leading blank is cut, but with Vorname
			// empty the double blank between Anrede and Name stays.
			var salutation = $"{adresse.Anrede} {adresse.Vorname} {adresse.Name}".Trim();
			// The subject has no fallback, so a missing subject template gives a null subject,
			// while the plain body, and the HTML body when used, fall back to the defaults.
			string Text(string template) => EMail.generateText(template, sending, firma?.Name, firma?.WWW, adresse.Firma, salutation,
				adresse.Strasse, adresse.PLZ, adresse.Ort, adresse.Land);
			new Mailer
			{
				from = settings.BenachrichtigungEMailFrom,
				to = new List<string> { adresse.Mail },
				subject = Text(settings.BenachrichtigungEMailMessageSubject),
				textPlain = Text(settings.BenachrichtigungEMailMessagePlain.WithFallback(EMail.defaultMessagePlain)),
				textHtml = settings.BenachrichtigungEMailUseHtml ? Text(settings.BenachrichtigungEMailMessageHtml.WithFallback(EMail.defaultMessageHTML)) : null,
				server = settings.BenachrichtigungEMailMailServer,
				port = (int) settings.BenachrichtigungEMailMailPort,
				login = settings.BenachrichtigungEMailMailLogin,
				pass = settings.BenachrichtigungEMailMailPass
			}.Send();

			lieferschein.MailVersand = DateTime.Now;
			wawi.Save(lieferschein);
			Log.Info("Delivery notice for {0} sent to {1}", sending.MarketplaceOrderId, adresse.Mail);
		}
	}
}
