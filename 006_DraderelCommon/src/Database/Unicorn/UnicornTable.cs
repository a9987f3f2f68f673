/*
 * Base for the tables here: rows use auto-incremented keys and do nothing before an insert.
 */
using System;

namespace Draderel.Common.Database.Unicorn
{
	[Serializable]
	public abstract class UnicornTable : TableObject
	{
		protected UnicornTable(Type enumType) : base(enumType) { }

		public override bool AutoIncrement => true;

		public override void PreInsert(DatabaseConnector databaseConnector)
		{
		}
	}
}
