/*
 * Carries one item error as a numeric code with a message, and holds the catalogue of predefined
 * errors as static readonly instances in nested classes. Catalogue codes are grouped by thousands
 * per area, while every free-text error gets GenericCode 9999. Equality goes by code, and for
 * GenericCode also by message. Lists of these errors are what UVariant.Error turns into a row's
 * message and ErrorCodes.
 */
using System;
using System.Collections.Generic;

namespace Draderel.Common.Exceptions
{
	/// <summary>
	/// An error of one item (article, category, order) with a numeric code. The nested classes are
	/// the catalogue of known errors; free-text errors get code GenericCode.
	/// </summary>
	[Serializable]
	public class ItemError
	{
		/// <summary>
		/// Shared by every free-text error; Equals then also compares messages.
		/// </summary>
		public const long GenericCode = 9999;

		/// <summary>
		/// Catalogue entries come from this constructor, so their Generic is false.
		/// </summary>
		public ItemError(long code, string message)
		{
			Code = code;
			Message = message;
		}

		/// <summary>
		/// Free-text error, e.g. the message of a marketplace answer; generic marks it as not from
		/// the catalogue.
		/// </summary>
		public ItemError(string message, bool generic) : this(GenericCode, message)
		{
			// The code is GenericCode whether generic is true or false. Only this flag tells the
			// two apart, and Equals ignores it.
			Generic = generic;
		}

		public long Code { get; }
		public string Message { get; }
		public bool Generic { get; }
		/// <summary>
		/// Same value as Code.
		/// </summary>
		public long FaultId => Code;

		public List<ItemError> ToList() => new List<ItemError> { this };

		/// <summary>
		/// Casts this to T, so calling it with a type this object is not throws
		/// InvalidCastException.
		/// </summary>
		public List<T> ToList<T>() where T : ItemError => new List<T> { (T) this };

		/// <summary>
		/// Example: two errors with code 1001 and different texts are equal, while two with 9999
		/// and different texts are not.
		/// </summary>
		public override bool Equals(object obj) => obj is ItemError other && other.Code == Code && (Code != GenericCode || other.Message == Message);

		/// <summary>
		/// Hashes by code alone, which fits Equals: equal errors always share a code, and
		/// GenericCode errors with different texts merely collide.
		/// </summary>
		public override int GetHashCode() => Code.GetHashCode();

		/// <summary>
		/// Example: ArticleNotFound prints as "[1001] Artikel nicht gefunden."
		/// </summary>
		public override string ToString() => $"[{Code}] {Message}";

		/// <summary>
		/// Article errors, in hundreds: 10xx general data, 11xx pictures, 12xx prices, 13xx
		/// variants.
		/// </summary>
		public static class Artikel
		{
			public static class Allgemeines
			{
				/// <summary>
				/// These instances are static readonly with get-only members, so one object is
				/// shared by every caller and compares equal to any error with its code.
				/// </summary>
				public static readonly ItemError ArticleNotFound = new ItemError(1001, "Artikel nicht gefunden.");
				public static readonly ItemError ArticleHasNoName = new ItemError(1002, "Der Artikel hat keinen Namen.");
				public static readonly ItemError ArticleHasNoDescription = new ItemError(1003, "Der Artikel hat keine Beschreibung.");
				public static readonly ItemError ArticleHasNoEan = new ItemError(1004, "Der Artikel hat keine EAN.");
				public static readonly ItemError ArticleHasNoMPN = new ItemError(1005, "Der Artikel hat keine Herstellernummer (MPN).");
				public static readonly ItemError ArticleHasNoManufacturer = new ItemError(1006, "Der Artikel hat keinen Hersteller.");
				public static readonly ItemError ArticleHasNoPrice = new ItemError(1007, "Der Artikel hat keinen Preis.");
				public static readonly ItemError ArticleHasNoStock = new ItemError(1008, "Der Artikel hat keinen Bestand.");
				public static readonly ItemError ArticleHasNoWeight = new ItemError(1009, "Der Artikel hat kein Gewicht.");
				public static readonly ItemError ArticleHasNoPortalKat = new ItemError(1010, "Dem Artikel ist keine Portalkategorie zugeordnet.");
				public static readonly ItemError ArticleHasToManyKats = new ItemError(1011, "Der Artikel hat zu viele Kategorien.");
				public static readonly ItemError AtLeastOneShopCategoryIsNeeded = new ItemError(1012, "Mindestens eine Shopkategorie ist erforderlich.");
				public static readonly ItemError ArticleNotActiveForThisShop = new ItemError(1013, "Der Artikel ist für diesen Shop nicht aktiv.");
				public static readonly ItemError ArticleNotSellable = new ItemError(1014, "Der Artikel ist nicht verkäuflich.");
				public static readonly ItemError PortalCategoryNotFound = new ItemError(1015, "Die Portalkategorie wurde nicht gefunden.");
				public static readonly ItemError ShopIdIsMissing = new ItemError(1016, "Die Shop-ID des Artikels fehlt.");
				public static readonly ItemError ShopIdIsInvalid = new ItemError(1017, "Die Shop-ID des Artikels ist ungültig.");
				public static readonly ItemError ShopIdNotFound = new ItemError(1018, "Die Shop-ID des Artikels wurde auf dem Marktplatz nicht gefunden.");
			}

			public static class Bilder
			{
				public static readonly ItemError ArticleMustHaveAtLeastOnePicture = new ItemError(1101, "Der Artikel muss mindestens ein Bild haben.");
				public static readonly ItemError Max10PicturesAllowed = new ItemError(1102, "Es sind höchstens 10 Bilder erlaubt.");
				public static readonly ItemError PictureAlreadyUploaded = new ItemError(1103, "Das Bild wurde bereits hochgeladen.");
				public static readonly ItemError PictureCouldntBeLoadetFromUrl = new ItemError(1104, "Das Bild konnte nicht von der URL geladen werden.");
				public static readonly ItemError PictureCouldntBeStored = new ItemError(1105, "Das Bild konnte nicht gespeichert werden.");
				public static readonly ItemError PictureNotFound = new ItemError(1106, "Das Bild wurde nicht gefunden.");
			}

			public static class Preise
			{
				public static readonly ItemError PriceMustBeGreater0 = new ItemError(1201, "Der Preis muss größer als 0 sein.");
				public static readonly ItemError PriceTooLow = new ItemError(1202, "Der Preis ist zu niedrig.");
				public static readonly ItemError PriceTooHigh = new ItemError(1203, "Der Preis ist zu hoch.");
			}

			public static class Varianten
			{
				public static readonly ItemError VariantNotFound = new ItemError(1301, "Die Variante wurde nicht gefunden.");
				public static readonly ItemError VariantParentNotAllowed = new ItemError(1302, "Ein Vaterartikel ist hier nicht erlaubt.");
				public static readonly ItemError PropertyNotAllowedOnArticleWithVariants = new ItemError(1303, "Diese Eigenschaft ist bei Artikeln mit Varianten nicht erlaubt.");
			}
		}

		/// <summary>
		/// Codes 2001 to 2003; the classes below hold 3xxx orders, 4xxx shipping classes and 5xxx
		/// translation.
		/// </summary>
		public static class Kategorien
		{
			public static readonly ItemError CategoryNotFound = new ItemError(2001, "Die Kategorie wurde nicht gefunden.");
			public static readonly ItemError CategoryTryLaterAgain = new ItemError(2002, "Die Kategorie kann gerade nicht angelegt werden, bitte später erneut versuchen.");
			public static readonly ItemError CategoryHasNoName = new ItemError(2003, "Die Kategorie hat keinen Namen.");
		}

		public static class Bestellungen
		{
			public static readonly ItemError TrackingIsMissing = new ItemError(3001, "Die Sendungsnummer fehlt.");
		}

		public static class Versandklassen
		{
			public static readonly ItemError ShippingClassNotFound = new ItemError(4001, "Die Versandklasse wurde nicht gefunden.");
		}

		public static class Translation
		{
			public static readonly ItemError NotActivated = new ItemError(5001, "Die Übersetzung ist nicht aktiviert.");
			public static readonly ItemError LimitExceedet = new ItemError(5002, "Das Übersetzungskontingent ist aufgebraucht.");
			public static readonly ItemError ValidationError = new ItemError(5003, "Die Übersetzungsanfrage ist ungültig.");
		}

		/// <summary>
		/// 9xxx: 90xx general, 91xx communication, 92xx authentication. All stay below GenericCode
		/// 9999, so their messages never enter Equals.
		/// </summary>
		public static class Sonstiges
		{
			public static readonly ItemError ErrorOnAsserting = new ItemError(9001, "Fehler bei der Prüfung der Daten.");
			public static readonly ItemError OfferNotFound = new ItemError(9002, "Das Angebot wurde nicht gefunden.");

			public static class Kommunikation
			{
				public static readonly ItemError ParameterHasInvalidValue = new ItemError(9101, "Ein Parameter hat einen ungültigen Wert.");
				public static readonly ItemError DailyApiLimitReached = new ItemError(9102, "Das tägliche API-Limit ist erreicht.");
				public static readonly ItemError DailyCSVLimitReached = new ItemError(9103, "Das tägliche CSV-Limit ist erreicht.");
			}

			public static class Authentifizierung
			{
				public static readonly ItemError ApiKeyExhaustedToday = new ItemError(9201, "Der API-Schlüssel ist für heute aufgebraucht.");
			}
		}
	}
}
