/*
 * Maps one row of the "tArtikel" table onto typed properties and offers static helpers that query
 * or enrich articles through a DatabaseConnector. Each property reads and writes a slot of the
 * WawiTable indexer at the position given by its Columns member, and RegisterColumns binds that
 * same position to a database column name, so the enum member, the property and the registration
 * line must stay in step. Update and GetEan first compare the database version with
 * JtlConnector.MinVersion and pass work below it to Table.TArtikel2. CreateChangeArtikel and the
 * static CreateMinimumArtikel build a Common.Artikel from this row through instance members of the
 * partial class.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Database;
using Draderel.Common.Enums;
using Draderel.Utils;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;

namespace Draderel.Wawi.JTL.NewTable
{
	[Serializable()]
	public partial class TArtikel : WawiTable
	{
		/// <summary>
		/// Hands the Columns enum type to WawiTable; its member values are the slot indexes that
		/// every property accessor and RegisterColumns cast to int.
		/// </summary>
		public TArtikel() : base(typeof(Columns))
		{
		}

		/// <summary>
		/// The article row; with onlyActive only an active article.
		/// </summary>
		public static TArtikel GetById(DatabaseConnector wawi, long id, bool onlyActive)
		{
			// The filter on Columns.ID is always applied. The Aktiv filter is chained onto it only
			// when requested, so both conditions must hold together.
			var select = wawi.Select<TArtikel>().Where(Columns.ID, id);
			// With onlyActive false the row comes back whatever its Aktiv column holds. With true,
			// only a row whose Aktiv column equals "Y" matches, and ExecuteFirst returns the first
			// such row.
			return (onlyActive ? select.Where(Columns.Aktiv, "Y") : select).ExecuteFirst();
		}

		/// <summary>
		/// Number of articles that are not variants of a parent; with fromId only those after the given id.
		/// </summary>
		public static long GetArtikelCountOhneVater(DatabaseConnector wawi, bool fromId = false, long abArtikelWawiId = 0)
		{
			// Counts article ids whose VaterArtikel column is 0, which this query uses to mean an
			// article with no parent. The 0L seed makes the aggregate a long, read back by
			// ExecuteInt64.
			var count = wawi.AggregateFunction<TArtikel>(0L).Count(Columns.ID).Where(Columns.VaterArtikel, 0);
			// With fromId set, the extra condition is a strict greater-than. For example,
			// abArtikelWawiId 500 counts ids 501 upward and leaves 500 itself out. Without fromId,
			// abArtikelWawiId is ignored.
			return (fromId ? count.Where(Columns.ID, ">", abArtikelWawiId) : count).ExecuteInt64();
		}

		/// <summary>
		/// The name of the table this row type maps to, next to the column names registered in
		/// RegisterColumns.
		/// </summary>
		public override string TableName
		{
			get { return "tArtikel"; }
		}

		/// <summary>
		/// String properties cast the raw slot directly, so a null slot comes back as null. Numeric
		/// properties read through GetValue&lt;T&gt; with the type their column is declared with
		/// here.
		/// </summary>
		public string ArtNr
		{
			get { return (string) this[(int) Columns.ArtNr]; }
			set { this[(int) Columns.ArtNr] = value; }
		}

		/// <summary>
		/// Price, stock and measure fields use decimal. The setter stores the value as given, with
		/// no rounding or range check.
		/// </summary>
		public decimal VKNetto
		{
			get { return GetValue<decimal>((int) Columns.VKNetto); }
			set { this[(int) Columns.VKNetto] = value; }
		}

		public decimal UVP
		{
			get { return GetValue<decimal>((int) Columns.UVP); }
			set { this[(int) Columns.UVP] = value; }
		}

		public string Anmerkung
		{
			get { return (string) this[(int) Columns.Anmerkung]; }
			set { this[(int) Columns.Anmerkung] = value; }
		}

		public string Preisliste
		{
			get { return (string) this[(int) Columns.Preisliste]; }
			set { this[(int) Columns.Preisliste] = value; }
		}

		public bool Aktiv
		{
			// Reads the string-coded flag through DecodeStringBool; this is the same column that
			// GetById compares with "Y".
			get { return DecodeStringBool((int) Columns.Aktiv); }
			set { this[(int) Columns.Aktiv] = value; }
		}

		public decimal Lagerbestand
		{
			get { return GetValue<decimal>((int) Columns.Lagerbestand); }
			set { this[(int) Columns.Lagerbestand] = value; }
		}

		public decimal Mindestbestellmaenge
		{
			get { return GetValue<decimal>((int) Columns.Mindestbestellmaenge); }
			set { this[(int) Columns.Mindestbestellmaenge] = value; }
		}

		/// <summary>
		/// The getter and setter of this barcode both pass the value through CheckEan, so a code
		/// that fails the check is never stored and never returned.
		/// </summary>
		public string Barcode
		{
			get
			{
				string ean = (string) this[(int) Columns.Barcode];

				// A failing code yields null rather than the raw text. GetEan and the UPC fallback
				// below therefore see either a checked code or null.
				if (!CheckEan(ean))
					return null;

				return ean;
			}
			// On write, a value that fails CheckEan is replaced by null before it reaches the
			// slot, so assigning a bad code clears the column.
			set { this[(int) Columns.Barcode] = CheckEan(value) ? value : null; }
		}

		public string Erloeskonto
		{
			get { return (string) this[(int) Columns.Erloeskonto]; }
			set { this[(int) Columns.Erloeskonto] = value; }
		}

		public bool TopArtikel
		{
			// TopArtikel, LagerAktiv, LagerKleinerNull and LagerVariation use the
			// DecodeStringBool/EncodeStringBool pair, so the bool round-trips through a
			// string-coded column.
			get { return DecodeStringBool((int) Columns.TopArtikel); }
			set { EncodeStringBool((int) Columns.TopArtikel, value); }
		}

		public string Inet
		{
			get { return (string) this[(int) Columns.Inet]; }
			set { this[(int) Columns.Inet] = value; }
		}

		public string DelInet
		{
			get { return (string) this[(int) Columns.DelInet]; }
			set { this[(int) Columns.DelInet] = value; }
		}

		public decimal Gewicht
		{
			get { return GetValue<decimal>((int) Columns.Gewicht); }
			set { this[(int) Columns.Gewicht] = value; }
		}

		public string Neu
		{
			get { return (string) this[(int) Columns.Neu]; }
			set { this[(int) Columns.Neu] = value; }
		}

		public string LagerArtikel
		{
			get { return (string) this[(int) Columns.LagerArtikel]; }
			set { this[(int) Columns.LagerArtikel] = value; }
		}

		public string Teilbar
		{
			get { return (string) this[(int) Columns.Teilbar]; }
			set { this[(int) Columns.Teilbar] = value; }
		}

		public bool LagerAktiv
		{
			get { return DecodeStringBool((int) Columns.LagerAktiv); }
			set { EncodeStringBool((int) Columns.LagerAktiv, value); }
		}

		public bool LagerKleinerNull
		{
			get { return DecodeStringBool((int) Columns.LagerKleinerNull); }
			set { EncodeStringBool((int) Columns.LagerKleinerNull, value); }
		}

		/// <summary>
		/// The spelling follows the registered column "nMidestbestand"; renaming it means changing
		/// the Columns member and RegisterColumns as well.
		/// </summary>
		public decimal Midestbestand
		{
			get { return GetValue<decimal>((int) Columns.Midestbestand); }
			set { this[(int) Columns.Midestbestand] = value; }
		}

		public decimal EKNetto
		{
			get { return GetValue<decimal>((int) Columns.EKNetto); }
			set { this[(int) Columns.EKNetto] = value; }
		}

		public decimal EbayPreis
		{
			get { return GetValue<decimal>((int) Columns.EbayPreis); }
			set { this[(int) Columns.EbayPreis] = value; }
		}

		public bool LagerVariation
		{
			get { return DecodeStringBool((int) Columns.LagerVariation); }
			set { EncodeStringBool((int) Columns.LagerVariation, value); }
		}

		/// <summary>
		/// Byte-typed fields such as this one are read through GetValue&lt;byte&gt; and written as
		/// the byte assigned; no bool decoding is applied to them.
		/// </summary>
		public byte Delete
		{
			get { return GetValue<byte>((int) Columns.Delete); }
			set { this[(int) Columns.Delete] = value; }
		}

		/// <summary>
		/// Date properties cast the slot to DateTime?, so a missing date stays null instead of
		/// becoming a default date.
		/// </summary>
		public DateTime? Mod
		{
			get { return (DateTime?) this[(int) Columns.Mod]; }
			set { this[(int) Columns.Mod] = value; }
		}

		public decimal Packeinheit
		{
			get { return GetValue<decimal>((int) Columns.Packeinheit); }
			set { this[(int) Columns.Packeinheit] = value; }
		}

		public bool VPE
		{
			// Unlike the string-coded flags, this bool uses the DecodeIntBool/EncodeIntBool pair
			// for its integer column "nVPE".
			get { return DecodeIntBool((int) Columns.VPE); }
			set { EncodeIntBool((int) Columns.VPE, value); }
		}

		public decimal VPEWert
		{
			get { return GetValue<decimal>((int) Columns.VPEWert); }
			set { this[(int) Columns.VPEWert] = value; }
		}

		public string Suchbegriffe
		{
			get { return (string) this[(int) Columns.Suchbegriffe]; }
			set { this[(int) Columns.Suchbegriffe] = value; }
		}

		public string Taric
		{
			get { return (string) this[(int) Columns.Taric]; }
			set { this[(int) Columns.Taric] = value; }
		}

		public string Herkunftsland
		{
			get { return (string) this[(int) Columns.Herkunftsland]; }
			set { this[(int) Columns.Herkunftsland] = value; }
		}

		/// <summary>
		/// Integer properties whose registered column begins with "k" hold keys of other rows; they
		/// are read as plain ints here with no lookup.
		/// </summary>
		public int Steuerklasse
		{
			get { return GetValue<int>((int) Columns.Steuerklasse); }
			set { this[(int) Columns.Steuerklasse] = value; }
		}

		public DateTime? Erstelldatum
		{
			get { return (DateTime?) this[(int) Columns.Erstelldatum]; }
			set { this[(int) Columns.Erstelldatum] = value; }
		}

		public DateTime? Erscheinungsdatum
		{
			get { return (DateTime?) this[(int) Columns.Erscheinungsdatum]; }
			set { this[(int) Columns.Erscheinungsdatum] = value; }
		}

		public int Sort
		{
			get { return GetValue<int>((int) Columns.Sort); }
			set { this[(int) Columns.Sort] = value; }
		}

		public int Versandklasse
		{
			get { return GetValue<int>((int) Columns.Versandklasse); }
			set { this[(int) Columns.Versandklasse] = value; }
		}

		public decimal ArtGewicht
		{
			get { return GetValue<decimal>((int) Columns.ArtGewicht); }
			set { this[(int) Columns.ArtGewicht] = value; }
		}

		public string HAN
		{
			get { return (string) this[(int) Columns.HAN]; }
			set { this[(int) Columns.HAN] = value; }
		}

		public string Serie
		{
			get { return (string) this[(int) Columns.Serie]; }
			set { this[(int) Columns.Serie] = value; }
		}

		public string ISBN
		{
			get { return (string) this[(int) Columns.ISBN]; }
			set { this[(int) Columns.ISBN] = value; }
		}

		public string UNNummer
		{
			get { return (string) this[(int) Columns.UNNummer]; }
			set { this[(int) Columns.UNNummer] = value; }
		}

		public string Gefahrnr
		{
			get { return (string) this[(int) Columns.Gefahrnr]; }
			set { this[(int) Columns.Gefahrnr] = value; }
		}

		public string ASIN
		{
			get { return (string) this[(int) Columns.ASIN]; }
			set { this[(int) Columns.ASIN] = value; }
		}

		public int EigenschaftKombi
		{
			get { return GetValue<int>((int) Columns.EigenschaftKombi); }
			set { this[(int) Columns.EigenschaftKombi] = value; }
		}

		public int VaterArtikel
		{
			// GetArtikelCountOhneVater treats 0 in this column as an article without a parent, so
			// writing 0 moves a row into that count.
			get { return GetValue<int>((int) Columns.VaterArtikel); }
			set { this[(int) Columns.VaterArtikel] = value; }
		}

		public byte IstVater
		{
			get { return GetValue<byte>((int) Columns.IstVater); }
			set { this[(int) Columns.IstVater] = value; }
		}

		public byte IstMindestbestand
		{
			get { return GetValue<byte>((int) Columns.IstMindestbestand); }
			set { this[(int) Columns.IstMindestbestand] = value; }
		}

		public decimal Abnahmeintervall
		{
			get { return GetValue<decimal>((int) Columns.Abnahmeintervall); }
			set { this[(int) Columns.Abnahmeintervall] = value; }
		}

		public int Stueckliste
		{
			get { return GetValue<int>((int) Columns.Stueckliste); }
			set { this[(int) Columns.Stueckliste] = value; }
		}

		/// <summary>
		/// The getter prefers the UPC column but falls back to Barcode when UPC fails CheckEan. For
		/// example, with an invalid UPC and a valid barcode, it returns the barcode. If both fail,
		/// the result is null, because Barcode already filters.
		/// </summary>
		public string UPC
		{
			get
			{
				string ean = (string) this[(int) Columns.UPC];

				// The fallback goes through the Barcode property, not the raw slot, so the
				// barcode's own CheckEan filter applies to the value returned.
				if (!CheckEan(ean))
					return Barcode;

				return ean;
			}
			// The setter writes the value as given; only the getter checks it and falls back.
			set { this[(int) Columns.UPC] = value; }
		}

		public int Warengruppe
		{
			get { return GetValue<int>((int) Columns.Warengruppe); }
			set { this[(int) Columns.Warengruppe] = value; }
		}

		public string EPID
		{
			get { return (string) this[(int) Columns.EPID]; }
			set { this[(int) Columns.EPID] = value; }
		}

		public byte MHD
		{
			get { return GetValue<byte>((int) Columns.MHD); }
			set { this[(int) Columns.MHD] = value; }
		}

		public byte Charge
		{
			get { return GetValue<byte>((int) Columns.Charge); }
			set { this[(int) Columns.Charge] = value; }
		}

		public byte NichtBestellbar
		{
			get { return GetValue<byte>((int) Columns.NichtBestellbar); }
			set { this[(int) Columns.NichtBestellbar] = value; }
		}

		public decimal AmazonVK
		{
			get { return GetValue<decimal>((int) Columns.AmazonVK); }
			set { this[(int) Columns.AmazonVK] = value; }
		}

		public byte PufferTyp
		{
			get { return GetValue<byte>((int) Columns.PufferTyp); }
			set { this[(int) Columns.PufferTyp] = value; }
		}

		public int Puffer
		{
			get { return GetValue<int>((int) Columns.Puffer); }
			set { this[(int) Columns.Puffer] = value; }
		}

		public byte ProzentualePreisStaffelAktiv
		{
			get { return GetValue<byte>((int) Columns.ProzentualePreisStaffelAktiv); }
			set { this[(int) Columns.ProzentualePreisStaffelAktiv] = value; }
		}

		public byte SeriennummernVerfolgung
		{
			get { return GetValue<byte>((int) Columns.SeriennummernVerfolgung); }
			set { this[(int) Columns.SeriennummernVerfolgung] = value; }
		}

		public int Hersteller
		{
			get { return GetValue<int>((int) Columns.Hersteller); }
			set { this[(int) Columns.Hersteller] = value; }
		}

		public int LieferStatus
		{
			get { return GetValue<int>((int) Columns.LieferStatus); }
			set { this[(int) Columns.LieferStatus] = value; }
		}

		public int MassEinheit
		{
			get { return GetValue<int>((int) Columns.MassEinheit); }
			set { this[(int) Columns.MassEinheit] = value; }
		}

		public decimal MassMenge
		{
			get { return GetValue<decimal>((int) Columns.MassMenge); }
			set { this[(int) Columns.MassMenge] = value; }
		}

		public int GrundPreisEinheit
		{
			get { return GetValue<int>((int) Columns.GrundPreisEinheit); }
			set { this[(int) Columns.GrundPreisEinheit] = value; }
		}

		public decimal GrundpreisMenge
		{
			get { return GetValue<decimal>((int) Columns.GrundpreisMenge); }
			set { this[(int) Columns.GrundpreisMenge] = value; }
		}

		public decimal Breite
		{
			get { return GetValue<decimal>((int) Columns.Breite); }
			set { this[(int) Columns.Breite] = value; }
		}

		public decimal Hoehe
		{
			get { return GetValue<decimal>((int) Columns.Hoehe); }
			set { this[(int) Columns.Hoehe] = value; }
		}

		public decimal Laenge
		{
			get { return GetValue<decimal>((int) Columns.Laenge); }
			set { this[(int) Columns.Laenge] = value; }
		}

		public int VPEEinheit
		{
			get { return GetValue<int>((int) Columns.VPEEinheit); }
			set { this[(int) Columns.VPEEinheit] = value; }
		}

		public int LiefertageWennAusverkauft
		{
			get { return GetValue<int>((int) Columns.LiefertageWennAusverkauft); }
			set { this[(int) Columns.LiefertageWennAusverkauft] = value; }
		}

		public int VerkaufsEinheit
		{
			get { return GetValue<int>((int) Columns.VerkaufsEinheit); }
			set { this[(int) Columns.VerkaufsEinheit] = value; }
		}

		public int Bearbeitungszeit
		{
			get { return GetValue<int>((int) Columns.Bearbeitungszeit); }
			set { this[(int) Columns.Bearbeitungszeit] = value; }
		}

		/// <summary>
		/// The Zulauf date and quantity pair are kept as separate columns: one nullable date and
		/// one decimal amount.
		/// </summary>
		public DateTime? ZulaufVerfuegbarAm
		{
			get { return (DateTime?) this[(int) Columns.ZulaufVerfuegbarAm]; }
			set { this[(int) Columns.ZulaufVerfuegbarAm] = value; }
		}

		public byte AutomatischeLiefertageberechnung
		{
			get { return GetValue<byte>((int) Columns.AutomatischeLiefertageberechnung); }
			set { this[(int) Columns.AutomatischeLiefertageberechnung] = value; }
		}

		public decimal LetzterEK
		{
			get { return GetValue<decimal>((int) Columns.LetzterEK); }
			set { this[(int) Columns.LetzterEK] = value; }
		}

		public DateTime? DLetzterEK
		{
			get { return (DateTime?) this[(int) Columns.DLetzterEK]; }
			set { this[(int) Columns.DLetzterEK] = value; }
		}

		public int BenutzerLetzteAenderung
		{
			get { return GetValue<int>((int) Columns.BenutzerLetzteAenderung); }
			set { this[(int) Columns.BenutzerLetzteAenderung] = value; }
		}

		public decimal ZulaufVerfuegbarMenge
		{
			get { return GetValue<decimal>((int) Columns.ZulaufVerfuegbarMenge); }
			set { this[(int) Columns.ZulaufVerfuegbarMenge] = value; }
		}

		public DateTime? NeuImSortiment
		{
			get { return (DateTime?) this[(int) Columns.NeuImSortiment]; }
			set { this[(int) Columns.NeuImSortiment] = value; }
		}

		public byte EbayAbgleich
		{
			get { return GetValue<byte>((int) Columns.EbayAbgleich); }
			set { this[(int) Columns.EbayAbgleich] = value; }
		}

		public string AmazonFNSKU
		{
			get { return (string) this[(int) Columns.AmazonFNSKU]; }
			set { this[(int) Columns.AmazonFNSKU] = value; }
		}

		public int Zustand
		{
			get { return GetValue<int>((int) Columns.Zustand); }
			set { this[(int) Columns.Zustand] = value; }
		}

		public string Jfpid
		{
			get { return (string) this[(int) Columns.Jfpid]; }
			set { this[(int) Columns.Jfpid] = value; }
		}

		public int PaketlaufzeitMin
		{
			get { return GetValue<int>((int) Columns.PaketlaufzeitMin); }
			set { this[(int) Columns.PaketlaufzeitMin] = value; }
		}

		public int PaketlaufzeitMax
		{
			get { return GetValue<int>((int) Columns.PaketlaufzeitMax); }
			set { this[(int) Columns.PaketlaufzeitMax] = value; }
		}

		/// <summary>
		/// Binds each Columns index to its database column name. A property reads a given column
		/// only because its index is registered here with that name.
		/// </summary>
		protected override void RegisterColumns()
		{
			// The ID index maps to "kArtikel", the key that GetById and GetEan filter on.
			RegisterColumn((int) Columns.ID, "kArtikel");
			RegisterColumn((int) Columns.ArtNr, "cArtNr");
			RegisterColumn((int) Columns.VKNetto, "fVKNetto");
			RegisterColumn((int) Columns.UVP, "fUVP");
			RegisterColumn((int) Columns.Anmerkung, "cAnmerkung");
			RegisterColumn((int) Columns.Preisliste, "cPreisliste");
			RegisterColumn((int) Columns.Aktiv, "cAktiv");
			RegisterColumn((int) Columns.Lagerbestand, "nLagerbestand");
			RegisterColumn((int) Columns.Mindestbestellmaenge, "nMindestbestellmaenge");
			RegisterColumn((int) Columns.Barcode, "cBarcode");
			RegisterColumn((int) Columns.Erloeskonto, "cErloeskonto");
			RegisterColumn((int) Columns.TopArtikel, "cTopArtikel");
			RegisterColumn((int) Columns.Inet, "cInet");
			RegisterColumn((int) Columns.DelInet, "cDelInet");
			RegisterColumn((int) Columns.Gewicht, "fGewicht");
			RegisterColumn((int) Columns.Neu, "cNeu");
			RegisterColumn((int) Columns.LagerArtikel, "cLagerArtikel");
			RegisterColumn((int) Columns.Teilbar, "cTeilbar");
			RegisterColumn((int) Columns.LagerAktiv, "cLagerAktiv");
			RegisterColumn((int) Columns.LagerKleinerNull, "cLagerKleinerNull");
			RegisterColumn((int) Columns.Midestbestand, "nMidestbestand");
			RegisterColumn((int) Columns.EKNetto, "fEKNetto");
			RegisterColumn((int) Columns.EbayPreis, "fEbayPreis");
			RegisterColumn((int) Columns.LagerVariation, "cLagerVariation");
			RegisterColumn((int) Columns.Delete, "nDelete");
			RegisterColumn((int) Columns.Mod, "dMod");
			RegisterColumn((int) Columns.Packeinheit, "fPackeinheit");
			RegisterColumn((int) Columns.VPE, "nVPE");
			RegisterColumn((int) Columns.VPEWert, "fVPEWert");
			RegisterColumn((int) Columns.Suchbegriffe, "cSuchbegriffe");
			RegisterColumn((int) Columns.Taric, "cTaric");
			RegisterColumn((int) Columns.Herkunftsland, "cHerkunftsland");
			RegisterColumn((int) Columns.Steuerklasse, "kSteuerklasse");
			RegisterColumn((int) Columns.Erstelldatum, "dErstelldatum");
			RegisterColumn((int) Columns.Erscheinungsdatum, "dErscheinungsdatum");
			RegisterColumn((int) Columns.Sort, "nSort");
			RegisterColumn((int) Columns.Versandklasse, "kVersandklasse");
			RegisterColumn((int) Columns.ArtGewicht, "fArtGewicht");
			RegisterColumn((int) Columns.HAN, "cHAN");
			RegisterColumn((int) Columns.Serie, "cSerie");
			RegisterColumn((int) Columns.ISBN, "cISBN");
			RegisterColumn((int) Columns.UNNummer, "cUNNummer");
			RegisterColumn((int) Columns.Gefahrnr, "cGefahrnr");
			RegisterColumn((int) Columns.ASIN, "cASIN");
			RegisterColumn((int) Columns.EigenschaftKombi, "kEigenschaftKombi");
			// "kVaterArtikel" is the column that GetArtikelCountOhneVater compares with 0.
			RegisterColumn((int) Columns.VaterArtikel, "kVaterArtikel");
			RegisterColumn((int) Columns.IstVater, "nIstVater");
			RegisterColumn((int) Columns.IstMindestbestand, "nIstMindestbestand");
			RegisterColumn((int) Columns.Abnahmeintervall, "fAbnahmeintervall");
			RegisterColumn((int) Columns.Stueckliste, "kStueckliste");
			RegisterColumn((int) Columns.UPC, "cUPC");
			RegisterColumn((int) Columns.Warengruppe, "kWarengruppe");
			RegisterColumn((int) Columns.EPID, "cEPID");
			RegisterColumn((int) Columns.MHD, "nMHD");
			RegisterColumn((int) Columns.Charge, "nCharge");
			RegisterColumn((int) Columns.NichtBestellbar, "nNichtBestellbar");
			RegisterColumn((int) Columns.AmazonVK, "fAmazonVK");
			RegisterColumn((int) Columns.PufferTyp, "nPufferTyp");
			RegisterColumn((int) Columns.Puffer, "nPuffer");
			RegisterColumn((int) Columns.ProzentualePreisStaffelAktiv, "nProzentualePreisStaffelAktiv");
			RegisterColumn((int) Columns.SeriennummernVerfolgung, "nSeriennummernVerfolgung");
			RegisterColumn((int) Columns.Hersteller, "kHersteller");
			RegisterColumn((int) Columns.LieferStatus, "kLieferStatus");
			RegisterColumn((int) Columns.MassEinheit, "kMassEinheit");
			RegisterColumn((int) Columns.MassMenge, "fMassMenge");
			RegisterColumn((int) Columns.GrundPreisEinheit, "kGrundPreisEinheit");
			RegisterColumn((int) Columns.GrundpreisMenge, "fGrundpreisMenge");
			RegisterColumn((int) Columns.Breite, "fBreite");
			RegisterColumn((int) Columns.Hoehe, "fHoehe");
			RegisterColumn((int) Columns.Laenge, "fLaenge");
			RegisterColumn((int) Columns.VPEEinheit, "kVPEEinheit");
			RegisterColumn((int) Columns.LiefertageWennAusverkauft, "nLiefertageWennAusverkauft");
			RegisterColumn((int) Columns.VerkaufsEinheit, "kVerkaufsEinheit");
			RegisterColumn((int) Columns.Bearbeitungszeit, "nBearbeitungszeit");
			RegisterColumn((int) Columns.ZulaufVerfuegbarAm, "dZulaufVerfuegbarAm");
			RegisterColumn((int) Columns.AutomatischeLiefertageberechnung, "nAutomatischeLiefertageberechnung");
			RegisterColumn((int) Columns.LetzterEK, "fLetzterEK");
			RegisterColumn((int) Columns.DLetzterEK, "dLetzterEK");
			RegisterColumn((int) Columns.BenutzerLetzteAenderung, "kBenutzerLetzteAenderung");
			RegisterColumn((int) Columns.ZulaufVerfuegbarMenge, "nZulaufVerfuegbarMenge");
			RegisterColumn((int) Columns.NeuImSortiment, "dNeuImSortiment");
			RegisterColumn((int) Columns.EbayAbgleich, "nEbayAbgleich");
			RegisterColumn((int) Columns.AmazonFNSKU, "cAmazonFNSKU");
			RegisterColumn((int) Columns.Zustand, "kZustand");
			RegisterColumn((int) Columns.Jfpid, "cJfpid");
			RegisterColumn((int) Columns.PaketlaufzeitMin, "nPaketlaufzeitMin");
			RegisterColumn((int) Columns.PaketlaufzeitMax, "nPaketlaufzeitMax");
		}

		/// <summary>
		/// Copies property names and value texts from the database into the properties of each
		/// variant article of artikel. Each property's text is resolved first in the standard
		/// language and then in each language of its multi-language map.
		/// </summary>
		public static void Update(DatabaseConnector wawi, UShop shop, Common.Artikel artikel)
		{
			// Below MinVersion the older schema is handled by TArtikel2.Update, and the early
			// return keeps the queries below from running against it.
			if (Table.TVersion.GetVersion(wawi, shop) < JtlConnector.MinVersion)
			{
				Table.TArtikel2.Update(wawi, shop, artikel);
				return;
			}

			// The standard language may be null. In that case the language-specific lookup in the
			// first loop is skipped and only the any-language fallback is used.
			var standard = Table.TSpracheUsed.GetStandard(wawi);
			foreach (var artikelItem in artikel.VakoArtikel)
			{
				foreach (var eigenschaft in artikelItem.Eigenschaften)
				{
					// Each property has its own try, so a failed query or a missing row only logs
					// a warning and skips that property; the rest of the loop keeps going.
					try
					{
						// Looks up the property row by the WawiId carried on the incoming
						// property.
						var ueigenschaft = wawi.Select<TEigenschaft>()
							.Where(TEigenschaft.Columns.ID, eigenschaft.WawiId)
							.ExecuteFirst();

						TEigenschaftSprache ueigenschaftSprache = null;
						if (standard != null)
						{
							// Both conditions apply: the language row must belong to this property
							// and to the standard language's WawiId.
							ueigenschaftSprache = wawi.Select<TEigenschaftSprache>()
								.Where(TEigenschaftSprache.Columns.Eigenschaft, ueigenschaft.Id)
								.Where(TEigenschaftSprache.Columns.Sprache, standard.WawiId)
								.ExecuteFirst();
						}


						if (ueigenschaftSprache == null)
						{
							// Fallback: the first language row of this property in any language,
							// used when the standard language is unset or has no row.
							ueigenschaftSprache = wawi.Select<TEigenschaftSprache>()
								.Where(TEigenschaftSprache.Columns.Eigenschaft, ueigenschaft.Id)
								.ExecuteFirst();
						}

						if (ueigenschaft != null)
							eigenschaft.Name = ueigenschaftSprache.Name;

						// The value row is looked up by the value's own WawiId. Only when it
						// exists are the value text and its language overwritten.
						var ueigenschaftwert = wawi.Select<TEigenschaftwert>()
							.Where(TEigenschaftwert.Columns.ID, eigenschaft.Wert.WawiId)
							.ExecuteFirst();
						if (ueigenschaftwert != null)
						{
							eigenschaft.Wert.Wert = ueigenschaftSprache.Name;
							// The value is tagged with the standard language, even when the text
							// came from the any-language fallback.
							eigenschaft.Wert.Sprache = standard;
						}
					}
					catch (Exception e)
					{
						// The exception is logged as a warning and swallowed; the caller sees no
						// error, and that property keeps whatever it held before.
						Log.Warning(e);
					}
				}

				// Second pass: EigenschaftenMultiLanguage maps a language to its list of
				// properties, and each list is resolved in its key language.
				foreach (var kvp in artikelItem.EigenschaftenMultiLanguage)
				{
					// The outer try guards one language entry as a whole, while the inner try
					// guards each property in it. A failure therefore drops at most one property,
					// or the rest of one language's list.
					try
					{
						var lang = kvp.Key;
						foreach (var eigenschaft in kvp.Value)
						{
							try
							{
								var ueigenschaft = wawi
									.Select<TEigenschaft>()
									.Where(TEigenschaft.Columns.ID, eigenschaft.WawiId)
									.ExecuteFirst();

								TEigenschaftSprache ueigenschaftSprache = null;

								// Filters by the dictionary key's WawiId in place of the standard
								// language, then falls back to any language row, as in the first
								// pass.
								ueigenschaftSprache = wawi.Select<TEigenschaftSprache>()
									.Where(TEigenschaftSprache.Columns.Eigenschaft, ueigenschaft.Id)
									.Where(TEigenschaftSprache.Columns.Sprache, lang.WawiId)
									.ExecuteFirst();

								if (ueigenschaftSprache == null)
								{
									ueigenschaftSprache = wawi.Select<TEigenschaftSprache>()
										.Where(TEigenschaftSprache.Columns.Eigenschaft, ueigenschaft.Id)
										.ExecuteFirst();
								}

								if (ueigenschaft != null)
									eigenschaft.Name = ueigenschaftSprache.Name;

								var ueigenschaftwert = wawi
									.Select<TEigenschaftwert>()
									.Where(TEigenschaftwert.Columns.ID, eigenschaft.Wert.WawiId)
									.ExecuteFirst();
								if (ueigenschaftwert != null)
								{
									eigenschaft.Wert.Wert = ueigenschaftSprache.Name;
									// The value is tagged with the key language of this entry, not
									// with the standard language.
									eigenschaft.Wert.Sprache = lang;
								}
							}
							catch (Exception e)
							{
								Log.Warning(e);
							}
						}
					}
					catch (Exception e)
					{
						Log.Warning(e);
					}
				}
			}
		}

		/// <summary>
		/// Returns the article's code as an Option: either the checked barcode or the UPC with
		/// barcode fallback, depending on the shop settings.
		/// </summary>
		public static Option<string> GetEan(DatabaseConnector wawi, UShop shop, Common.Artikel artikel, ShopSettings settings)
		{
			// Below MinVersion, TArtikel2.GetEan answers instead. Its call takes no shop, since
			// the version check has already used it.
			if (Table.TVersion.GetVersion(wawi, shop) < JtlConnector.MinVersion)
			{
				return Table.TArtikel2.GetEan(wawi, artikel, settings);
			}

			// Loads the row by the incoming article's WawiId and wraps the ExecuteFirst result
			// with Option.Create.
			var oartikel = Option<TArtikel>.Create(
				wawi.Select<TArtikel>()
					.Where(TArtikel.Columns.ID, artikel.WawiId)
					.ExecuteFirst());

			// When UseUpcInsteadEan is off, only Barcode is read, so an invalid barcode maps to
			// null and the UPC column is never consulted.
			if (!settings.UseUpcInsteadEan)
				return oartikel.Map(x => x.Barcode);
			
			// With UseUpcInsteadEan on, the UPC getter applies, which itself falls back to Barcode
			// when the UPC fails CheckEan.
			return oartikel.Map(x => x.UPC);
		}

		/// <summary>
		/// Builds a fresh Common.Artikel from this row for a change. The filling is done entirely
		/// by AddBasicProperties, and the new object is returned.
		/// </summary>
		public Common.Artikel CreateChangeArtikel(
			DatabaseConnector wawi,
			DatabaseConnector unicorn,
			UShop shop,
			List<Sprache> supportedLanguages,
			List<Features> supportedFeatures,
			int maxPictures,
			Land steuerRelevantesLand
		)
		{
			var artikel = new Common.Artikel();

			// Passes null and false for the two arguments after steuerRelevantesLand's neighbours
			// as shown, along with the caller's language, feature and picture limits.
			AddBasicProperties(
				wawi, unicorn,
				shop, artikel, supportedLanguages, supportedFeatures,
				maxPictures, null, steuerRelevantesLand, false
			);

			return artikel;
		}


		/// <summary>
		/// A static entry point that forwards every argument to the instance CreateMinimumArtikel
		/// of the given row. Because the call is made on artikel, a null artikel throws
		/// NullReferenceException.
		/// </summary>
		public static Common.Artikel CreateMinimumArtikel(
			DatabaseConnector wawi,
			DatabaseConnector unicorn,
			UShop shop,
			TArtikel artikel,
			List<Sprache> supportedLanguages,
			List<Features> supportedFeatures,
			int maxPictures,
			Land steuerRelevantesLand,
			bool calledFromGui
		)
		{
			return artikel.CreateMinimumArtikel(
				wawi, unicorn,
				shop, supportedLanguages, supportedFeatures,
				maxPictures, steuerRelevantesLand, calledFromGui
			);
		}
	}
}
