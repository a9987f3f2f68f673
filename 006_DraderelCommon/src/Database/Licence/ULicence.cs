/*
 * Maps one row of the tLicence table. The Columns enum gives each field an index, RegisterColumns
 * binds each index to its SQL column name, and every property reads or writes the row value at
 * that index as a string.
 */
using System;

namespace Draderel.Common.Database.Licence
{
	[Serializable]
	public sealed class ULicence : Unicorn.UnicornTable
	{
		/// <summary>
		/// The Columns enum type is handed to UnicornTable; the numeric values of its members are
		/// the indices used by every property and by RegisterColumns.
		/// </summary>
		public ULicence()
			: base(typeof(Columns))
		{ }

		/// <summary>
		/// Member order defines the indices 0 to 21, and they must match the literal numbers in
		/// RegisterColumns. For example, Pruefsumme is 21 and is registered as kPruefsumme.
		/// </summary>
		public enum Columns
		{
			ID, LicenceKey, KdNr, Inhaber, Firma, EMail, Active, Trial,
			Startup, Marktplace, Brandfree, Multishop, TextSpinning, komBASSerial, Katalogdaten, EANVerwaltung, Benachrichtigung, Preisanpassung,
			InactiveReason, LastValidate, SyncFailure, Pruefsumme
		}

		public override string TableName { get { return "tLicence"; } }

		/// <summary>
		/// Each accessor turns the enum member into its int index. The getter's direct string cast
		/// returns null for a null value and throws for a value of any other runtime type.
		/// </summary>
		public string LicenceKey { get { return (string)this[(int)Columns.LicenceKey]; } set { this[(int)Columns.LicenceKey] = value; } }
		public string KdNr { get { return (string)this[(int)Columns.KdNr]; } set { this[(int)Columns.KdNr] = value; } }
		public string Inhaber { get { return (string)this[(int)Columns.Inhaber]; } set { this[(int)Columns.Inhaber] = value; } }
		public string Firma { get { return (string)this[(int)Columns.Firma]; } set { this[(int)Columns.Firma] = value; } }
		public string EMail { get { return (string)this[(int)Columns.EMail]; } set { this[(int)Columns.EMail] = value; } }
		public string Active { get { return (string)this[(int)Columns.Active]; } set { this[(int)Columns.Active] = value; } }
		public string Trial { get { return (string)this[(int)Columns.Trial]; } set { this[(int)Columns.Trial] = value; } }
		public string Startup { get { return (string)this[(int)Columns.Startup]; } set { this[(int)Columns.Startup] = value; } }
		public string Marktplace { get { return (string)this[(int)Columns.Marktplace]; } set { this[(int)Columns.Marktplace] = value; } }
		public string Brandfree { get { return (string)this[(int)Columns.Brandfree]; } set { this[(int)Columns.Brandfree] = value; } }
		public string Multishop { get { return (string)this[(int)Columns.Multishop]; } set { this[(int)Columns.Multishop] = value; } }
		public string TextSpinning { get { return (string)this[(int)Columns.TextSpinning]; } set { this[(int)Columns.TextSpinning] = value; } }
		public string komBASSerial { get { return (string)this[(int)Columns.komBASSerial]; } set { this[(int)Columns.komBASSerial] = value; } }
		public string Katalogdaten { get { return (string)this[(int)Columns.Katalogdaten]; } set { this[(int)Columns.Katalogdaten] = value; } }
		public string EANVerwaltung { get { return (string)this[(int)Columns.EANVerwaltung]; } set { this[(int)Columns.EANVerwaltung] = value; } }
		public string Benachrichtigung { get { return (string)this[(int)Columns.Benachrichtigung]; } set { this[(int)Columns.Benachrichtigung] = value; } }
		public string Preisanpassung { get { return (string)this[(int)Columns.Preisanpassung]; } set { this[(int)Columns.Preisanpassung] = value; } }
		public string InactiveReason { get { return (string)this[(int)Columns.InactiveReason]; } set { this[(int)Columns.InactiveReason] = value; } }
		public string LastValidate { get { return (string)this[(int)Columns.LastValidate]; } set { this[(int)Columns.LastValidate] = value; } }
		public string SyncFailure { get { return (string)this[(int)Columns.SyncFailure]; } set { this[(int)Columns.SyncFailure] = value; } }
		public string Pruefsumme { get { return (string)this[(int)Columns.Pruefsumme]; } set { this[(int)Columns.Pruefsumme] = value; } }

		protected override void RegisterColumns()
		{
			// Indices are written as literals rather than enum casts, so inserting or reordering
			// an enum member means renumbering every later call by hand.
			RegisterColumn(0, "id");
			RegisterColumn(1, "cLicenceKey");
			RegisterColumn(2, "cKdNr");
			RegisterColumn(3, "cInhaber");
			RegisterColumn(4, "cFirma");
			RegisterColumn(5, "cEMail");
			RegisterColumn(6, "bActive");
			RegisterColumn(7, "bTrial");
			RegisterColumn(8, "bStartup");
			// The property is spelled Marktplace while the column is cMarketplace; only index 9
			// links them.
			RegisterColumn(9, "cMarketplace");
			RegisterColumn(10, "bBrandfree");
			RegisterColumn(11, "bMultishop");
			RegisterColumn(12, "bTextSpinning");
			RegisterColumn(13, "ckomBASSerial");
			RegisterColumn(14, "bKatalogdaten");
			RegisterColumn(15, "bEANVerwaltung");
			RegisterColumn(16, "bBenachrichtigung");
			RegisterColumn(17, "bPreisanpassung");
			RegisterColumn(18, "cInactiveReason");
			RegisterColumn(19, "dLastValidate");
			RegisterColumn(20, "kSyncFailure");
			RegisterColumn(21, "kPruefsumme");
		}
	}
}
