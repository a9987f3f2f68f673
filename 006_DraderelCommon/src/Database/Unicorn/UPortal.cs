/*
 * Keeps per-marketplace portal data for articles in tPortal, keyed by EAN and marketplace. Save
 * updates the portal id and name of an existing row, or else calls Insert, which copies article
 * data into a new row already marked as synced. SyncAll takes every row with Sync false, hands its
 * fields as a string dictionary to a caller-supplied callback, and stores the callback's result as
 * the new Sync flag. The column properties are private, so rows are read and changed only through
 * these static methods.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Interface;
using Draderel.Utils;

namespace Draderel.Common.Database.Unicorn
{
	[Serializable]
	public sealed class UPortal : UnicornTable 
	{
		public static void SyncAll(DatabaseConnector unicorn, Func<Dictionary<string, string>, bool> sync)
		{
			// The cache is bypassed so rows marked synced by earlier runs are not seen again.
			foreach (var art in unicorn.Select<UPortal>().WithoutCache().Where(Columns.Sync, false).Execute())
			{
				// The keys are fixed strings that the callback reads; renaming one changes what
				// the callback receives.
				var data = new Dictionary<string, string>
				{
					{"ean", art.EAN},
					{"marketplace", art.Marketplace},
					{"PortalID", art.PortalID},
					{"PortalName", art.PortalName},
					{"mpn", art.MPN},
					{"hersteller", art.Hersteller},
					{"artnr", art.ArtNr},
					{"artikelname", art.Artikelname},
					{"kategorie", art.Kategorie},
					{"suchbegriffe", art.Suchbegriffe}
				};

				// A false result or any exception leaves the row unsynced, so it is tried again on
				// the next run; the row is saved in every case.
				try
				{
					art.Sync = sync.Invoke(data);
				}
				catch
				{
					art.Sync = false;
				}
				unicorn.Save(art);
			}
		}

		public static void Save(DatabaseConnector unicorn, string marketplace, Artikel artikel, string portal, string portalName)
		{
			// Only EAN and marketplace identify a row; an existing row keeps its other columns and
			// gets only the new portal id and name.
			var entry = unicorn.Select<UPortal>().Where(Columns.EAN, artikel.Ean).Where(Columns.Marketplace, marketplace).ExecuteFirst();
			if (entry == null)
			{
				Insert(unicorn, marketplace, artikel, portal, portalName);
				return;
			}

			entry.PortalID = portal;
			entry.PortalName = portalName;
			unicorn.Save(entry);
		}

		public static void Insert(DatabaseConnector unicorn, string marketplace, Artikel artikel, string portal, string portalName)
		{
			var suchbegriffe = new List<string>();
			var kategorien = new List<string>();

			// Search terms are split on spaces, commas and semicolons, and pieces without content
			// are skipped, so "red, shoe" yields "red" and "shoe" rather than an empty middle
			// piece.
			foreach (var suchbegriff in artikel.Suchbegriffe.Split(new[] {' ', ',', ';'}))
				if (suchbegriff.HasContent())
					suchbegriffe.Add(suchbegriff.Trim());

			foreach (var kategorie in artikel.Kategorien)
				if (kategorie != null && kategorie.Name.HasContent())
					kategorien.Add(kategorie.Name.Trim());

			// Sync starts as true, so rows created here are not handed to SyncAll until something
			// sets the flag to false.
			var entry = new UPortal
			{
				EAN = artikel.Ean,
				Sync = true,
				Marketplace = marketplace,
				PortalID = portal,
				PortalName = portalName,
				MPN = artikel.Mpn,
				Hersteller = artikel.Hersteller != null ? artikel.Hersteller.Name : null,
				ArtNr = artikel.ArtikelNummer,
				Artikelname = artikel.Name,
				Kategorie = kategorien.Count <= 0 ? null : kategorien.Implode(", "),
				Suchbegriffe = suchbegriffe.Count <= 0 ? null : suchbegriffe.Implode(", ")
			};

			unicorn.Save(entry);
		}

		public UPortal() : base(typeof(Columns))
		{
		}

		public override string TableName => "tPortal";

		private string EAN
		{
			get => (string) this[(int) Columns.EAN];
			set => this[(int) Columns.EAN] = value;
		}

		/// <summary>
		/// Setter only: the flag is written here but read only through the query in SyncAll.
		/// </summary>
		private bool Sync
		{
			set => this[(int) Columns.Sync] = value;
		}

		private string Marketplace
		{
			get => (string) this[(int) Columns.Marketplace];
			set => this[(int) Columns.Marketplace] = value;
		}

		private string PortalID
		{
			get => (string) this[(int) Columns.PortalID];
			set => this[(int) Columns.PortalID] = value;
		}

		private string PortalName
		{
			get => (string) this[(int) Columns.PortalName];
			set => this[(int) Columns.PortalName] = value;
		}

		private string MPN
		{
			get => (string) this[(int) Columns.MPN];
			set => this[(int) Columns.MPN] = value;
		}

		private string Hersteller
		{
			get => (string) this[(int) Columns.Hersteller];
			set => this[(int) Columns.Hersteller] = value;
		}

		private string ArtNr
		{
			get => (string) this[(int) Columns.ArtNr];
			set => this[(int) Columns.ArtNr] = value;
		}

		private string Artikelname
		{
			get => (string) this[(int) Columns.Artikelname];
			set => this[(int) Columns.Artikelname] = value;
		}

		private string Kategorie
		{
			get => (string) this[(int) Columns.Kategorie];
			set => this[(int) Columns.Kategorie] = value;
		}

		private string Suchbegriffe
		{
			get => (string) this[(int) Columns.Suchbegriffe];
			set => this[(int) Columns.Suchbegriffe] = value;
		}

		protected override void RegisterColumns()
		{
			RegisterColumn((int) Columns.ID, "kId");
			RegisterColumn((int) Columns.EAN, "kEAN");
			RegisterColumn((int) Columns.Sync, "bSync");
			RegisterColumn((int) Columns.Marketplace, "cMarketplace");
			RegisterColumn((int) Columns.PortalID, "cPortalID");
			RegisterColumn((int) Columns.PortalName, "cPortalName");
			RegisterColumn((int) Columns.MPN, "cMPN");
			RegisterColumn((int) Columns.Hersteller, "cHersteller");
			RegisterColumn((int) Columns.ArtNr, "cArtNr");
			RegisterColumn((int) Columns.Artikelname, "cArtikelname");
			RegisterColumn((int) Columns.Kategorie, "cKategorie");
			RegisterColumn((int) Columns.Suchbegriffe, "cSuchbegriffe");
		}

		public enum Columns
		{
			ID,
			EAN,
			Sync,
			Marketplace,
			PortalID,
			PortalName,
			MPN,
			Hersteller,
			ArtNr,
			Artikelname,
			Kategorie,
			Suchbegriffe
		}
	}
}
