using System;
using Draderel.Common.Interface;
using Draderel.Utils;

namespace Draderel.Marketplace
{
	/// <summary>
	/// Address parts of a marketplace order as the order import needs them (street and house number split
	/// when the market sends them together).
	/// </summary>
	public static class OrderAddress
	{
		public static Adresse Adresse(string street, string houseNumber, string zip, string city, string countryIso)
		{
			if (!houseNumber.HasContent() && street.HasContent())
			{
				var split = AddressUtils.trenneStrasseHausnummer(street);
				street = split["Straße"];
				houseNumber = split["Hausnummer"];
			}
			return new Adresse
			{
				Straße = street,
				Hausnummer = houseNumber,
				PLZ = zip,
				Ort = city,
				Land = Land.GetLandFromIso(countryIso)
			};
		}

		public static Anschrift Anschrift(string firstName, string lastName, string company, string phone, string email, Adresse adresse)
			=> new Anschrift { Vorname = firstName, Nachname = lastName, Firma = company, Telefon = phone, Email = email, Adresse = adresse };

		public static Kunde Kunde(string firstName, string lastName, string company, string phone, string email, Adresse adresse)
			=> new Kunde { Vorname = firstName, Nachname = lastName, Firma = company, Telefon = phone, Email = email, Adresse = adresse };
	}
}
