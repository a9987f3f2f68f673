/*
 * Reads settings from the draderel_vEinstellungen view with a 30-second cache and turns a row into
 * a UEinstellungen.
 */
using System;
using Draderel.Common.Database.Unicorn;

namespace Draderel.Common.Database.Views
{
	/// <summary>
	/// View draderel_vEinstellungen: the rows of tEinstellungen that have group and key.
	/// </summary>
	[Serializable]
	public sealed class VEinstellungen : TableObject
	{
		public VEinstellungen() : base(typeof(Columns))
		{
		}

		public override string TableName => "draderel_vEinstellungen";

		public override TimeSpan CacheLifetime => TimeSpan.FromSeconds(30);

		/// <summary>
		/// Casts each value straight to string, so null stays null but a value of any other type
		/// throws InvalidCastException. Only Id, Group, Key and Value are copied.
		/// </summary>
		public UEinstellungen ToUEinstellungen() => new UEinstellungen
		{
			Id = Id,
			Group = (string)this[(int)Columns.Group],
			Key = (string)this[(int)Columns.Key],
			Value = (string)this[(int)Columns.Value]
		};

		protected override void RegisterColumns()
		{
			RegisterColumn((int)Columns.ID, "kId");
			RegisterColumn((int)Columns.Group, "cGroup");
			RegisterColumn((int)Columns.Key, "cKey");
			RegisterColumn((int)Columns.Value, "cValue");
		}

		public enum Columns
		{
			ID,
			Group,
			Key,
			Value
		}
	}
}
