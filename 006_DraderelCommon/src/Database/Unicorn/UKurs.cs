using System;
using Draderel.Common.Interface;

namespace Draderel.Common.Database.Unicorn
{
	/// <summary>
	/// Exchange rates set in the program (tKurs); they win over the rates of the Wawi.
	/// </summary>
	[Serializable]
	public sealed class UKurs : UnicornTable
	{
		public enum Columns
		{
			ID, Waehrung, Kurs
		}

		public UKurs() : base(typeof(Columns)) { }

		public override string TableName => "tKurs";

		public string Waehrung { get => GetValue<string>(Columns.Waehrung); set => this[Columns.Waehrung] = value; }
		public decimal Kurs { get => GetValue<decimal>(Columns.Kurs); set => this[Columns.Kurs] = value; }

		protected override void RegisterColumns()
		{
			RegisterColumn((int)Columns.ID, "kId");
			RegisterColumn((int)Columns.Waehrung, "cWaehrung");
			RegisterColumn((int)Columns.Kurs, "fKurs");
		}

		public static UKurs GetUKurs(DatabaseConnector unicorn, Waehrung waehrung) => unicorn.Select<UKurs>().Where(Columns.Waehrung, waehrung.ToString()).ExecuteFirst();

		/// <summary>
		/// The stored rate, 1 when there is none.
		/// </summary>
		public static decimal GetKurs(DatabaseConnector unicorn, Waehrung waehrung) => GetUKurs(unicorn, waehrung)?.Kurs ?? 1m;
	}
}
