/*
 * TVersandart exposes one row of the shipping-method table as typed properties over the indexed
 * column store it inherits from WawiTable. RegisterColumns binds each position of the Columns enum
 * to a database column name, and every property reads and writes through that same position.
 * GetDefaultShipping chooses a shipping method row for an order. For orders with a priority it
 * tries GetPrioShipping first. Both methods pick an id from five settings tiers chosen by
 * destination region, then fall back to the stored setting, then to ever looser table queries, and
 * finally reload the row by id. GetLogistiker resolves a carrier object for the row and caches it
 * on the instance.
 */
using System;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exchange;
using Draderel.Common.Exchange.Logistiker;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Utils;

namespace Draderel.Wawi.JTL.NewTable
{
	/// <summary>
	/// Sealed table class whose rows are also turned into the exchange type Versandart through
	/// Convert.
	/// </summary>
	[Serializable]
	public sealed class TVersandart : WawiTable, ITransformable<Versandart>
	{
		/// <summary>
		/// The ordinal of each member is the column index used by the indexer and by
		/// RegisterColumns. Reordering or inserting members without renumbering RegisterColumns
		/// makes the properties read the wrong columns.
		/// </summary>
		public enum Columns
		{
			/// <summary>
			/// Position 0, bound to kVersandArt. It has no typed property here, but the queries
			/// that reload a row by id filter on it.
			/// </summary>
			ID,
			Name,
			Price,
			Aktiv,
			Inet,
			ZahlungsInfo,
			MwSt,
			DruckText,
			VKFreiAB,
			AuftragsText,
			ZusatzGewicht,
			EigeneVersandart,
			MainVersandart,
			VerwiegePflicht,
			TrackingIDEingabePflicht,
			Express,
			TrackingIDRegex,
			TrackingIDVon,
			TrackingIDBis,
			Prioritaet,
			EtikettenDrucken,
			EtikettenStartRueckfrage,
			EtikettenFormular,
			VersandMailSenden,
			VersandSchnittstelle,
			TrackingUrlTemplate,
			AmazonCarrierCode,
			EbayCarrierCode,
			VersanddatenExportVorlage,
			VersanddatenImportVorlage,
			AmazonPrime,
			Versanddienstleister
		}

		/// <summary>
		/// Carrier resolved by GetLogistiker, kept per instance so later calls skip the lookups.
		/// Nothing in this class clears it when AmazonCarrierCode, EbayCarrierCode or the other
		/// source columns change.
		/// </summary>
		private ILogistiker _logistiker;
		
		public TVersandart() : base(typeof(Columns))
		{
		}

		public override string TableName
		{
			// Table name the Select queries below run against.
			get { return "tversandart"; }
		}

		public string Name
		{
			// Direct cast of the stored value. A null value comes back as null, and any non-string
			// value throws InvalidCastException.
			get { return (string) this[(int)Columns.Name]; }
			set { this[(int)Columns.Name] = value; }
		}

		public decimal Price
		{
			get { return this.GetValue<decimal>((int)Columns.Price); }
			set { this[(int)Columns.Price] = value; }
		}

		public bool Aktiv
		{
			// The flag is stored as text and decoded by DecodeStringBool. The shipping queries
			// below filter this column with the literal "Y".
			get { return DecodeStringBool((int)Columns.Aktiv); }
			set { this[(int)Columns.Aktiv] = value; }
		}

		public string Inet
		{
			get { return (string) this[(int)Columns.Inet]; }
			set { this[(int)Columns.Inet] = value; }
		}

		public string ZahlungsInfo
		{
			get { return (string) this[(int)Columns.ZahlungsInfo]; }
			set { this[(int)Columns.ZahlungsInfo] = value; }
		}

		public decimal MwSt
		{
			get { return this.GetValue<decimal>((int)Columns.MwSt); }
			set { this[(int)Columns.MwSt] = value; }
		}

		public string DruckText
		{
			get { return (string) this[(int)Columns.DruckText]; }
			set { this[(int)Columns.DruckText] = value; }
		}

		public decimal VKFreiAB
		{
			get { return this.GetValue<decimal>((int)Columns.VKFreiAB); }
			set { this[(int)Columns.VKFreiAB] = value; }
		}

		public string AuftragsText
		{
			get { return (string) this[(int)Columns.AuftragsText]; }
			set { this[(int)Columns.AuftragsText] = value; }
		}

		public decimal ZusatzGewicht
		{
			get { return this.GetValue<decimal>((int)Columns.ZusatzGewicht); }
			set { this[(int)Columns.ZusatzGewicht] = value; }
		}

		public bool EigeneVersandart
		{
			// The flag is stored as a number and decoded by DecodeIntBool. The queries filter it
			// with "1".
			get { return DecodeIntBool((int)Columns.EigeneVersandart); }
			set { this[(int)Columns.EigeneVersandart] = value; }
		}

		public int MainVersandart
		{
			// Filtered with "0" in the queries, so those tiers only pick rows with no main
			// shipping method.
			get { return this.GetValue<int>((int)Columns.MainVersandart); }
			set { this[(int)Columns.MainVersandart] = value; }
		}

		public bool VerwiegePflicht
		{
			get { return DecodeIntBool((int)Columns.VerwiegePflicht); }
			set { this[(int)Columns.VerwiegePflicht] = value; }
		}

		public byte TrackingIDEingabePflicht
		{
			get { return this.GetValue<byte>((int) Columns.TrackingIDEingabePflicht); }
			set { this[(int)Columns.TrackingIDEingabePflicht] = value; }
		}

		public bool Express
		{
			get { return DecodeIntBool((int)Columns.Express); }
			set { this[(int)Columns.Express] = value; }
		}

		public string TrackingIDRegex
		{
			get { return (string) this[(int)Columns.TrackingIDRegex]; }
			set { this[(int)Columns.TrackingIDRegex] = value; }
		}

		public byte TrackingIDVon
		{
			get { return this.GetValue<byte>((int) Columns.TrackingIDVon); }
			set { this[(int)Columns.TrackingIDVon] = value; }
		}

		public byte TrackingIDBis
		{
			get { return this.GetValue<byte>((int) Columns.TrackingIDBis); }
			set { this[(int)Columns.TrackingIDBis] = value; }
		}

		public int Prioritaet
		{
			// Only rows with a value above 0 count in GetPrioShipping, whose queries and final
			// reload all add "> 0" on this column.
			get { return this.GetValue<int>((int) Columns.Prioritaet); }
			set { this[(int)Columns.Prioritaet] = value; }
		}

		public byte EtikettenDrucken
		{
			get { return this.GetValue<byte>((int) Columns.EtikettenDrucken); }
			set { this[(int)Columns.EtikettenDrucken] = value; }
		}

		public byte EtikettenStartRueckfrage
		{
			get { return this.GetValue<byte>((int) Columns.EtikettenStartRueckfrage); }
			set { this[(int)Columns.EtikettenStartRueckfrage] = value; }
		}

		public int EtikettenFormular
		{
			get { return this.GetValue<int>((int) Columns.EtikettenFormular); }
			set { this[(int)Columns.EtikettenFormular] = value; }
		}

		public byte VersandMailSenden
		{
			get { return this.GetValue<byte>((int) Columns.VersandMailSenden); }
			set { this[(int)Columns.VersandMailSenden] = value; }
		}

		public byte VersandSchnittstelle
		{
			get { return this.GetValue<byte>((int) Columns.VersandSchnittstelle); }
			set { this[(int)Columns.VersandSchnittstelle] = value; }
		}

		public string TrackingUrlTemplate
		{
			// Checked for non-null by the strictest query tier and used as one source in
			// GetLogistiker.
			get { return (string) this[(int)Columns.TrackingUrlTemplate]; }
			set { this[(int)Columns.TrackingUrlTemplate] = value; }
		}

		public string AmazonCarrierCode
		{
			// First source tried in GetLogistiker. Together with EbayCarrierCode it also forms the
			// OR condition in the stricter query tiers.
			get { return (string) this[(int)Columns.AmazonCarrierCode]; }
			set { this[(int)Columns.AmazonCarrierCode] = value; }
		}

		public string EbayCarrierCode
		{
			get { return (string) this[(int)Columns.EbayCarrierCode]; }
			set { this[(int)Columns.EbayCarrierCode] = value; }
		}

		public int VersanddatenExportVorlage
		{
			get { return this.GetValue<int>((int) Columns.VersanddatenExportVorlage); }
			set { this[(int)Columns.VersanddatenExportVorlage] = value; }
		}

		public int VersanddatenImportVorlage
		{
			get { return this.GetValue<int>((int) Columns.VersanddatenImportVorlage); }
			set { this[(int)Columns.VersanddatenImportVorlage] = value; }
		}

		public bool AmazonPrime
		{
			get { return DecodeIntBool((int)Columns.AmazonPrime); }
			set { this[(int)Columns.AmazonPrime] = value; }
		}

		public int? Versanddienstleister
		{
			// Nullable, so a missing carrier reads as null. GetLogistiker(int?) maps null and
			// negative values to no carrier.
			get { return (int?) this[(int)Columns.Versanddienstleister]; }
			set { this[(int)Columns.Versanddienstleister] = value; }
		}

		/// <summary>
		/// Each index passed here must equal the ordinal of the matching Columns member, for all 32
		/// columns from 0 to 31.
		/// </summary>
		protected override void RegisterColumns()
		{
			RegisterColumn(0, "kVersandArt");
			RegisterColumn(1, "cName");
			RegisterColumn(2, "fPrice");
			RegisterColumn(3, "cAktiv");
			RegisterColumn(4, "cInet");
			RegisterColumn(5, "cZahlungsInfo");
			RegisterColumn(6, "fMwSt");
			RegisterColumn(7, "cDruckText");
			RegisterColumn(8, "fVKFreiAB");
			RegisterColumn(9, "cAuftragsText");
			RegisterColumn(10, "fZusatzGewicht");
			RegisterColumn(11, "nEigeneVersandart");
			RegisterColumn(12, "kMainVersandart");
			RegisterColumn(13, "nVerwiegePflicht");
			RegisterColumn(14, "nTrackingIDEingabePflicht");
			RegisterColumn(15, "nExpress");
			RegisterColumn(16, "cTrackingIDRegex");
			RegisterColumn(17, "nTrackingIDVon");
			RegisterColumn(18, "nTrackingIDBis");
			RegisterColumn(19, "nPrioritaet");
			RegisterColumn(20, "nEtikettenDrucken");
			RegisterColumn(21, "nEtikettenStartRueckfrage");
			RegisterColumn(22, "kEtikettenFormular");
			RegisterColumn(23, "nVersandMailSenden");
			RegisterColumn(24, "nVersandSchnittstelle");
			RegisterColumn(25, "cTrackingUrlTemplate");
			RegisterColumn(26, "cAmazonCarrierCode");
			RegisterColumn(27, "cEbayCarrierCode");
			RegisterColumn(28, "kVersanddatenExportVorlage");
			RegisterColumn(29, "kVersanddatenImportVorlage");
			RegisterColumn(30, "nAmazonPrime");
			RegisterColumn(31, "nVersanddienstleister");
		}

		/// <summary>
		/// Copies only the id, name, own-method flag, main method, active flag and priority. Every
		/// other column is left at the Versandart defaults.
		/// </summary>
		public Versandart Convert()
		{
			var versandart = new Versandart();
			versandart.WawiId = Id;
			versandart.Name = Name;
			versandart.EigeneVersandart = EigeneVersandart;
			versandart.MainVersandart = MainVersandart;
			versandart.Aktiv = Aktiv;
			versandart.Priorität = Prioritaet;
			return versandart;
		}

		/// <summary>
		/// Mirrors the standard selection but reads the Premium settings, always uses weight and
		/// never cost, and requires Prioritaet &gt; 0 in every query and in the final reload. Any
		/// exception that escapes the inner handlers is logged, and null is returned so the caller
		/// falls back to standard shipping.
		/// </summary>
		private static TVersandart GetPrioShipping(DatabaseConnector wawi, Bestellung bestellung, ShopSettings shopSettings, DatabaseConnector unicorn, UShop shop)//e.g. PremiumShipping
		{
			try
			{
				TVersandart selected = null;
				// A value of 0 means "not chosen yet". Each later step runs only while shipping is
				// still 0, so the first step that finds an id wins.
				long shipping = 0;
				double weight = 0;
				var land = Land.DE;
				try
				{
					foreach (var artikel in bestellung.Artikel)
					{
						// Adds quantity times shipping weight, or the article weight when the
						// shipping weight is not positive. Example: 2 × 1.5 plus 1 × 0.4 gives
						// 3.4. If an item throws, the partial sum so far is kept.
						weight = weight + (System.Convert.ToDouble(artikel.Menge) * (artikel.VersandGewicht > 0 ? artikel.VersandGewicht : artikel.ArtikelGewicht));//Get package weight
					}
				}
				catch (Exception e)
				{
					Log.Warning(e);
				}

				try
				{
					// Prefers the country of the delivery address. Otherwise it uses the
					// customer's country, and it keeps DE only if this block throws.
					if (bestellung.Lieferanschrift != null && bestellung.Lieferanschrift.Adresse != null && bestellung.Lieferanschrift.Adresse.Land != null)
					{
						land = bestellung.Lieferanschrift.Adresse.Land;
					}
					else
					{
						// Unlike the standard path there is no ?? here. A null customer country
						// makes land null, the Iso2 access below throws, and the outer catch
						// returns null.
						land = bestellung.Kunde.Adresse.Land;
					}
				}
				catch (Exception e)
				{
					Log.Warning(e);
				}

				// The names say De, but these hold the thresholds and ids of whichever region is
				// selected below.
				double weightDe1UpTo = 0, weightDe2UpTo = 0, weightDe3UpTo = 0, weightDe4UpTo = 0, weightDe5UpTo = 0;
				long shippingDe1 = 0, shippingDe2 = 0, shippingDe3 = 0, shippingDe4 = 0, shippingDe5 = 0;

				// Marks that a region was chosen, and regions are tested in the order DE, AU, CH,
				// EU, then rest of world. The EU and non-EU tests together cover every country, so
				// the flag is always true once land is non-null.
				var de = false;
				if (!de && land.Iso2.Equals(Land.DE.Iso2))
				{
					weightDe1UpTo = shopSettings.PremiumShippingDe1UpTo;
					weightDe2UpTo = shopSettings.PremiumShippingDe2UpTo;
					weightDe3UpTo = shopSettings.PremiumShippingDe3UpTo;
					weightDe4UpTo = shopSettings.PremiumShippingDe4UpTo;
					weightDe5UpTo = shopSettings.PremiumShippingDe5UpTo;

					shippingDe1 = shopSettings.PremiumShippingDe1;
					shippingDe2 = shopSettings.PremiumShippingDe2;
					shippingDe3 = shopSettings.PremiumShippingDe3;
					shippingDe4 = shopSettings.PremiumShippingDe4;
					shippingDe5 = shopSettings.PremiumShippingDe5;
					de = true;
				}

				if (!de && land.Iso2.Equals(Land.AU.Iso2))
				{
					weightDe1UpTo = shopSettings.PremiumShippingAu1UpTo;
					weightDe2UpTo = shopSettings.PremiumShippingAu2UpTo;
					weightDe3UpTo = shopSettings.PremiumShippingAu3UpTo;
					weightDe4UpTo = shopSettings.PremiumShippingAu4UpTo;
					weightDe5UpTo = shopSettings.PremiumShippingAu5UpTo;
					shippingDe1 = shopSettings.PremiumShippingAu1;
					shippingDe2 = shopSettings.PremiumShippingAu2;
					shippingDe3 = shopSettings.PremiumShippingAu3;
					shippingDe4 = shopSettings.PremiumShippingAu4;
					shippingDe5 = shopSettings.PremiumShippingAu5;
					de = true;
				}

				if (!de && land.Iso2.Equals(Land.CH.Iso2))
				{
					weightDe1UpTo = shopSettings.PremiumShippingCh1UpTo;
					weightDe2UpTo = shopSettings.PremiumShippingCh2UpTo;
					weightDe3UpTo = shopSettings.PremiumShippingCh3UpTo;
					weightDe4UpTo = shopSettings.PremiumShippingCh4UpTo;
					weightDe5UpTo = shopSettings.PremiumShippingCh5UpTo;
					shippingDe1 = shopSettings.PremiumShippingCh1;
					shippingDe2 = shopSettings.PremiumShippingCh2;
					shippingDe3 = shopSettings.PremiumShippingCh3;
					shippingDe4 = shopSettings.PremiumShippingCh4;
					shippingDe5 = shopSettings.PremiumShippingCh5;
					de = true;
				}

				if (!de && (land.Eu))
				{
					weightDe1UpTo = shopSettings.PremiumShippingEu1UpTo;
					weightDe2UpTo = shopSettings.PremiumShippingEu2UpTo;
					weightDe3UpTo = shopSettings.PremiumShippingEu3UpTo;
					weightDe4UpTo = shopSettings.PremiumShippingEu4UpTo;
					weightDe5UpTo = shopSettings.PremiumShippingEu5UpTo;
					shippingDe1 = shopSettings.PremiumShippingEu1;
					shippingDe2 = shopSettings.PremiumShippingEu2;
					shippingDe3 = shopSettings.PremiumShippingEu3;
					shippingDe4 = shopSettings.PremiumShippingEu4;
					shippingDe5 = shopSettings.PremiumShippingEu5;
					de = true;
				}

				if (!de && (!land.Eu))
				{
					weightDe1UpTo = shopSettings.PremiumShippingWo1UpTo;
					weightDe2UpTo = shopSettings.PremiumShippingWo2UpTo;
					weightDe3UpTo = shopSettings.PremiumShippingWo3UpTo;
					weightDe4UpTo = shopSettings.PremiumShippingWo4UpTo;
					weightDe5UpTo = shopSettings.PremiumShippingWo5UpTo;
					shippingDe1 = shopSettings.PremiumShippingWo1;
					shippingDe2 = shopSettings.PremiumShippingWo2;
					shippingDe3 = shopSettings.PremiumShippingWo3;
					shippingDe4 = shopSettings.PremiumShippingWo4;
					shippingDe5 = shopSettings.PremiumShippingWo5;
					de = true;
				}

				if (de)
				{
					// Tiers are tried from 1 to 5, and the first one with a positive id whose
					// upper bound is at least the weight wins. Example: bounds 1, 5, 10 with ids
					// 11, 12, 13 and a weight of 3.4 give 12. Tiers are not sorted, and a weight
					// above every bound leaves shipping at 0.
					if (shipping == 0 && shippingDe1 > 0 && weight <= weightDe1UpTo)
					{
						shipping = shippingDe1;
					}

					if (shipping == 0 && shippingDe2 > 0 && weight <= weightDe2UpTo)
					{
						shipping = shippingDe2;
					}

					if (shipping == 0 && shippingDe3 > 0 && weight <= weightDe3UpTo)
					{
						shipping = shippingDe3;
					}

					if (shipping == 0 && shippingDe4 > 0 && weight <= weightDe4UpTo)
					{
						shipping = shippingDe4;
					}

					if (shipping == 0 && shippingDe5 > 0 && weight <= weightDe5UpTo)
					{
						shipping = shippingDe5;
					}
				}

				// When no tier matched, the stored premium id from the settings is used.
				if (shipping == 0)
				{
					shipping = shopSettings.PremiumShipping;
				}

				// Set only when both the tiers and the stored setting gave 0. A query result is
				// then written back to the settings, so later calls take it from there.
				var needUpdate = false;
				if (shipping == 0)
				{
					needUpdate = true;
					try
					{
						// This is the strictest tier. The "AND (" and "is not null)" fragments of
						// WhereRaw put parentheses around the Amazon/eBay OR so that it binds
						// correctly. ExecuteFirst takes whichever matching row comes first.
						selected = wawi.Select<TVersandart>()
									   .Where(Columns.Aktiv, "Y")
									   .Where(Columns.EigeneVersandart, "1")
									   .Where(Columns.MainVersandart, "0")
									   .WhereRaw("AND", Columns.Prioritaet, "> 0")
									   .WhereRaw("AND", Columns.TrackingUrlTemplate, "is not null")
									   .WhereRaw("AND (", Columns.AmazonCarrierCode, "is not null")
									   .WhereRaw("OR", Columns.EbayCarrierCode, "is not null)")
									   .ExecuteFirst();
					}
					catch (Exception e)
					{
						Log.Warning(e);
					}

					if (selected != null)
					{
						shipping = selected.Id;
					}
				}

				if (shipping == 0)
				{
					try
					{
						// Same query as above without the tracking URL requirement.
						selected = wawi.Select<TVersandart>()
									   .Where(Columns.Aktiv, "Y")
									   .Where(Columns.EigeneVersandart, "1")
									   .Where(Columns.MainVersandart, "0")
									   .WhereRaw("AND", Columns.Prioritaet, "> 0")
									   .WhereRaw("AND (", Columns.AmazonCarrierCode, "is not null")
									   .WhereRaw("OR", Columns.EbayCarrierCode, "is not null)")
									   .ExecuteFirst();
					}
					catch (Exception e)
					{
						Log.Warning(e);
					}

					if (selected != null)
					{
						shipping = selected.Id;
					}
				}

				if (shipping == 0)
				{
					try
					{
						// Also drops the Amazon/eBay carrier-code condition.
						selected = wawi.Select<TVersandart>()
									   .Where(Columns.Aktiv, "Y")
									   .Where(Columns.EigeneVersandart, "1")
									   .Where(Columns.MainVersandart, "0")
									   .WhereRaw("AND", Columns.Prioritaet, "> 0")
									   .ExecuteFirst();
					}
					catch (Exception e)
					{
						Log.Warning(e);
					}

					if (selected != null)
					{
						shipping = selected.Id;
					}
				}

				if (shipping == 0)
				{
					try
					{
						// Also drops the main-method condition.
						selected = wawi.Select<TVersandart>()
									   .Where(Columns.Aktiv, "Y")
									   .Where(Columns.EigeneVersandart, "1")
									   .WhereRaw("AND", Columns.Prioritaet, "> 0")
									   .ExecuteFirst();
					}
					catch (Exception e)
					{
						Log.Warning(e);
					}

					if (selected != null)
					{
						shipping = selected.Id;
					}
				}

				if (shipping == 0)
				{
					try
					{
						// Also drops the own-method condition, keeping only active rows with a
						// priority.
						selected = wawi.Select<TVersandart>()
									   .Where(Columns.Aktiv, "Y")
									   .WhereRaw("AND", Columns.Prioritaet, "> 0")
									   .ExecuteFirst();
					}
					catch (Exception e)
					{
						Log.Warning(e);
					}

					if (selected != null)
					{
						shipping = selected.Id;
					}
				}

				if (shipping == 0)
				{
					try
					{
						// Last resort: any row with a positive priority, active or not. A query
						// that throws is only logged, and shipping stays 0.
						selected = wawi.Select<TVersandart>()
									   .WhereRaw("AND", Columns.Prioritaet, "> 0")
									   .ExecuteFirst();
					}
					catch (Exception e)
					{
						Log.Warning(e);
					}

					if (selected != null)
					{
						shipping = selected.Id;
					}
				}

				// Saves only when a query found an id that differs from the stored one, through
				// SettingsConnector under "Core" for this shop.
				if (needUpdate && shipping != shopSettings.PremiumShipping)
				{
					shopSettings.PremiumShipping = shipping;
					SettingsConnector.SaveSettings(unicorn, "Core", shop, shopSettings, true);
				}

				// Reloads the chosen id and again requires a positive priority. A configured id
				// whose row has priority 0, or no row at all, yields null here.
				return wawi.Select<TVersandart>()
						   .Where(Columns.ID, shipping)
						   .WhereRaw("AND", Columns.Prioritaet, "> 0")
						   .ExecuteFirst();
			}
			catch (Exception e)
			{
				Log.Warning(e);
				return null;
			}
		}

		/// <summary>
		/// Public entry point for choosing a shipping row. It returns null only if an exception
		/// escapes or the final reload finds nothing.
		/// </summary>
		public static TVersandart GetDefaultShipping(DatabaseConnector wawi, Bestellung bestellung, ShopSettings shopSettings, DatabaseConnector unicorn, UShop shop)
		{
			try
			{
				TVersandart selected = null;
				// Only orders with a priority try premium shipping. A null result or an exception
				// falls through to the standard selection below.
				if (bestellung.Priorität > 0)
				{
					try
					{
						selected = GetPrioShipping(wawi, bestellung, shopSettings, unicorn, shop);
						if (selected != null)
						{
							return selected;
						}
					}
					catch (Exception e)
					{
						Log.Warning(e);
					}
				}

				decimal orderValue = 0;
				long shipping = 0;
				double weight = 0;
				var land = Land.DE;
				// In cost mode the order's shipping cost replaces the weight, and the *UpTo
				// settings act as cost limits. The weight then stays 0.
				if (shopSettings.UseKostenInsteadOfWeightForShipping)
				{
					orderValue = bestellung.Versandkosten;
				}
				else
				{
					try
					{
						foreach (var artikel in bestellung.Artikel)
						{
							weight = weight + (System.Convert.ToDouble(artikel.Menge) * (artikel.VersandGewicht > 0 ? artikel.VersandGewicht : artikel.ArtikelGewicht));//Get package weight
						}
					}
					catch (Exception e)
					{
						Log.Warning(e);
					}
				}

				try
				{
					if (bestellung.Lieferanschrift != null && bestellung.Lieferanschrift.Adresse != null && bestellung.Lieferanschrift.Adresse.Land != null)
					{
						land = bestellung.Lieferanschrift.Adresse.Land;
					}
					else
					{
						// The ?? keeps the previous value, DE, when the customer has no country,
						// so land stays non-null here.
						land = bestellung.Kunde.Adresse.Land ?? land;
					}
				}
				catch (Exception e)
				{
					Log.Warning(e);
				}

				double weightDe1UpTo = 0, weightDe2UpTo = 0, weightDe3UpTo = 0, weightDe4UpTo = 0, weightDe5UpTo = 0;
				long shippingDe1 = 0, shippingDe2 = 0, shippingDe3 = 0, shippingDe4 = 0, shippingDe5 = 0;

				var de = false;
				if (!de && land.Iso2.Equals(Land.DE.Iso2))
				{
					weightDe1UpTo = shopSettings.DefaultShippingDe1UpTo;
					weightDe2UpTo = shopSettings.DefaultShippingDe2UpTo;
					weightDe3UpTo = shopSettings.DefaultShippingDe3UpTo;
					weightDe4UpTo = shopSettings.DefaultShippingDe4UpTo;
					weightDe5UpTo = shopSettings.DefaultShippingDe5UpTo;

					shippingDe1 = shopSettings.DefaultShippingDe1;
					shippingDe2 = shopSettings.DefaultShippingDe2;
					shippingDe3 = shopSettings.DefaultShippingDe3;
					shippingDe4 = shopSettings.DefaultShippingDe4;
					shippingDe5 = shopSettings.DefaultShippingDe5;
					de = true;
				}

				if (!de && land.Iso2.Equals(Land.AU.Iso2))
				{
					weightDe1UpTo = shopSettings.DefaultShippingAu1UpTo;
					weightDe2UpTo = shopSettings.DefaultShippingAu2UpTo;
					weightDe3UpTo = shopSettings.DefaultShippingAu3UpTo;
					weightDe4UpTo = shopSettings.DefaultShippingAu4UpTo;
					weightDe5UpTo = shopSettings.DefaultShippingAu5UpTo;
					shippingDe1 = shopSettings.DefaultShippingAu1;
					shippingDe2 = shopSettings.DefaultShippingAu2;
					shippingDe3 = shopSettings.DefaultShippingAu3;
					shippingDe4 = shopSettings.DefaultShippingAu4;
					shippingDe5 = shopSettings.DefaultShippingAu5;
					de = true;
				}

				if (!de && land.Iso2.Equals(Land.CH.Iso2))
				{
					weightDe1UpTo = shopSettings.DefaultShippingCh1UpTo;
					weightDe2UpTo = shopSettings.DefaultShippingCh2UpTo;
					weightDe3UpTo = shopSettings.DefaultShippingCh3UpTo;
					weightDe4UpTo = shopSettings.DefaultShippingCh4UpTo;
					weightDe5UpTo = shopSettings.DefaultShippingCh5UpTo;
					shippingDe1 = shopSettings.DefaultShippingCh1;
					shippingDe2 = shopSettings.DefaultShippingCh2;
					shippingDe3 = shopSettings.DefaultShippingCh3;
					shippingDe4 = shopSettings.DefaultShippingCh4;
					shippingDe5 = shopSettings.DefaultShippingCh5;
					de = true;
				}

				if (!de && (land.Eu))
				{
					weightDe1UpTo = shopSettings.DefaultShippingEu1UpTo;
					weightDe2UpTo = shopSettings.DefaultShippingEu2UpTo;
					weightDe3UpTo = shopSettings.DefaultShippingEu3UpTo;
					weightDe4UpTo = shopSettings.DefaultShippingEu4UpTo;
					weightDe5UpTo = shopSettings.DefaultShippingEu5UpTo;
					shippingDe1 = shopSettings.DefaultShippingEu1;
					shippingDe2 = shopSettings.DefaultShippingEu2;
					shippingDe3 = shopSettings.DefaultShippingEu3;
					shippingDe4 = shopSettings.DefaultShippingEu4;
					shippingDe5 = shopSettings.DefaultShippingEu5;
					de = true;
				}

				if (!de && (!land.Eu))
				{
					weightDe1UpTo = shopSettings.DefaultShippingWo1UpTo;
					weightDe2UpTo = shopSettings.DefaultShippingWo2UpTo;
					weightDe3UpTo = shopSettings.DefaultShippingWo3UpTo;
					weightDe4UpTo = shopSettings.DefaultShippingWo4UpTo;
					weightDe5UpTo = shopSettings.DefaultShippingWo5UpTo;
					shippingDe1 = shopSettings.DefaultShippingWo1;
					shippingDe2 = shopSettings.DefaultShippingWo2;
					shippingDe3 = shopSettings.DefaultShippingWo3;
					shippingDe4 = shopSettings.DefaultShippingWo4;
					shippingDe5 = shopSettings.DefaultShippingWo5;
					de = true;
				}

				if (de)
				{
					// Cost mode compares against the double thresholds cast to decimal. Example:
					// costs of 4.90 with bounds 3.0 and 6.0 and both ids positive pick tier 2.
					if (shopSettings.UseKostenInsteadOfWeightForShipping)
					{
						if (shipping == 0 && shippingDe1 > 0 && orderValue <= (decimal)weightDe1UpTo)
						{
							shipping = shippingDe1;
						}

						if (shipping == 0 && shippingDe2 > 0 && orderValue <= (decimal)weightDe2UpTo)
						{
							shipping = shippingDe2;
						}

						if (shipping == 0 && shippingDe3 > 0 && orderValue <= (decimal)weightDe3UpTo)
						{
							shipping = shippingDe3;
						}

						if (shipping == 0 && shippingDe4 > 0 && orderValue <= (decimal)weightDe4UpTo)
						{
							shipping = shippingDe4;
						}

						if (shipping == 0 && shippingDe5 > 0 && orderValue <= (decimal)weightDe5UpTo)
						{
							shipping = shippingDe5;
						}
					}
					else
					{
						// Weight mode works like the premium path: the first positive-id tier
						// whose bound covers the weight wins.
						if (shipping == 0 && shippingDe1 > 0 && weight <= weightDe1UpTo)
						{
							shipping = shippingDe1;
						}

						if (shipping == 0 && shippingDe2 > 0 && weight <= weightDe2UpTo)
						{
							shipping = shippingDe2;
						}

						if (shipping == 0 && shippingDe3 > 0 && weight <= weightDe3UpTo)
						{
							shipping = shippingDe3;
						}

						if (shipping == 0 && shippingDe4 > 0 && weight <= weightDe4UpTo)
						{
							shipping = shippingDe4;
						}

						if (shipping == 0 && shippingDe5 > 0 && weight <= weightDe5UpTo)
						{
							shipping = shippingDe5;
						}
					}

				}

				// When no tier matched, the stored default id from the settings is used.
				if (shipping == 0)
				{
					shipping = shopSettings.DefaultShipping;
				}

				var needUpdate = false;
				if (shipping == 0)
				{
					needUpdate = true;
					try
					{
						// The same ladder of ever looser queries as the premium path, but without
						// any priority condition.
						selected = wawi.Select<TVersandart>()
									   .Where(Columns.Aktiv, "Y")
									   .Where(Columns.EigeneVersandart, "1")
									   .Where(Columns.MainVersandart, "0")
									   .WhereRaw("AND", Columns.TrackingUrlTemplate, "is not null")
									   .WhereRaw("AND (", Columns.AmazonCarrierCode, "is not null")
									   .WhereRaw("OR", Columns.EbayCarrierCode, "is not null)")
									   .ExecuteFirst();
					}
					catch (Exception e)
					{
						Log.Warning(e);
					}

					if (selected != null)
					{
						shipping = selected.Id;
					}
				}

				if (shipping == 0)
				{
					try
					{
						selected = wawi.Select<TVersandart>()
									   .Where(Columns.Aktiv, "Y")
									   .Where(Columns.EigeneVersandart, "1")
									   .Where(Columns.MainVersandart, "0")
									   .WhereRaw("AND (", Columns.AmazonCarrierCode, "is not null")
									   .WhereRaw("OR", Columns.EbayCarrierCode, "is not null)")
									   .ExecuteFirst();
					}
					catch (Exception e)
					{
						Log.Warning(e);
					}

					if (selected != null)
					{
						shipping = selected.Id;
					}
				}

				if (shipping == 0)
				{
					try
					{
						// Drops both the tracking URL and the carrier-code conditions, keeping
						// active, own and non-main rows.
						selected = wawi.Select<TVersandart>()
									   .Where(Columns.Aktiv, "Y")
									   .Where(Columns.EigeneVersandart, "1")
									   .Where(Columns.MainVersandart, "0")
									   .ExecuteFirst();
					}
					catch (Exception e)
					{
						Log.Warning(e);
					}

					if (selected != null)
					{
						shipping = selected.Id;
					}
				}

				if (shipping == 0)
				{
					try
					{
						selected = wawi.Select<TVersandart>()
									   .Where(Columns.Aktiv, "Y")
									   .Where(Columns.EigeneVersandart, "1")
									   .ExecuteFirst();
					}
					catch (Exception e)
					{
						Log.Warning(e);
					}

					if (selected != null)
					{
						shipping = selected.Id;
					}
				}

				if (shipping == 0)
				{
					try
					{
						// Only active rows, regardless of any other column.
						selected = wawi.Select<TVersandart>()
									   .Where(Columns.Aktiv, "Y")
									   .ExecuteFirst();
					}
					catch (Exception e)
					{
						Log.Warning(e);
					}

					if (selected != null)
					{
						shipping = selected.Id;
					}
				}

				if (shipping == 0)
				{
					try
					{
						// Last resort: the first row of the table with no conditions.
						selected = wawi.Select<TVersandart>()
									   .ExecuteFirst();
					}
					catch (Exception e)
					{
						Log.Warning(e);
					}

					if (selected != null)
					{
						shipping = selected.Id;
					}
				}

				// Writes the discovered id back as DefaultShipping, and only when the stored value
				// was 0 and a query found a different id.
				if (needUpdate && shipping != shopSettings.DefaultShipping)
				{
					shopSettings.DefaultShipping = shipping;
					SettingsConnector.SaveSettings(unicorn, "Core", shop, shopSettings, true);
				}

				// Reloads the full row for the chosen id without a priority filter.
				return wawi.Select<TVersandart>()
						   .Where(Columns.ID, shipping)
						   .ExecuteFirst();
			}
			catch (Exception e)
			{
				Log.Warning(e);
				return null;
			}
		}

		/// <summary>
		/// Resolution order: the cached carrier, but only if its Name has content, then the Amazon
		/// code, the eBay code, the Versanddienstleister number, the tracking URL template and
		/// finally the row name. The first hit is cached. A cached carrier with an empty name is
		/// resolved again.
		/// </summary>
		public ILogistiker GetLogistiker(UShop uShop)
		{
			if (_logistiker != null && _logistiker.Name.HasContent())
			{
				return _logistiker;
			}

			var logistiker = LogistikerUtils.GetLogistiker(uShop, AmazonCarrierCode) ?? LogistikerUtils.GetLogistiker(uShop, EbayCarrierCode);
			if (logistiker != null)
			{
				_logistiker = logistiker;
				return _logistiker;
			}

			if (Versanddienstleister != null)
			{
				// Calls the static overload below, which maps the numeric carrier value to a new
				// carrier instance.
				logistiker = GetLogistiker(Versanddienstleister);
			}

			if (logistiker != null)
			{
				_logistiker = logistiker;
				return _logistiker;
			}

			// Last text-based attempts. When both fail, null is returned and nothing is cached, so
			// the next call tries every source again.
			logistiker = LogistikerUtils.GetLogistiker(uShop, TrackingUrlTemplate) ?? LogistikerUtils.GetLogistiker(uShop, Name);
			if (logistiker == null)
			{
				return null;
			}

			_logistiker = logistiker;
			return _logistiker;
		}

		/// <summary>
		/// Null and negative values return null, as do values with no case below. DHL and DHL2 both
		/// produce a DHL instance, and every call creates a new object.
		/// </summary>
		public static ILogistiker GetLogistiker(int? versanddienstleister)
		{
			if (versanddienstleister == null || versanddienstleister < 0)
			{
				return null;
			}
			switch (versanddienstleister)
			{
				case (int)Common.Exchange.Versanddienstleister.DHL: return new DHL();
				case (int)Common.Exchange.Versanddienstleister.DHL2: return new DHL();
				case (int)Common.Exchange.Versanddienstleister.DPD: return new DPD();
				case (int)Common.Exchange.Versanddienstleister.Hermes: return new Hermes();
				case (int)Common.Exchange.Versanddienstleister.DeutschePost: return new DeutschePost();
			}

			return null;
		}
	}
}
