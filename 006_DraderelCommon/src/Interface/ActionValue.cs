namespace Draderel.Common.Interface
{
	/// <summary>
	/// Pending action of a mapping row; stored as its name (cAction).
	/// </summary>
	public enum ActionValue
	{
		None = 0, Unknown, Empty, Add, Insert, New, Update, UpdateMod, Delete, DeleteCascading, LazyAdd, LazyRemove,
		Changed, Edit, Clear, Create, FullSync, Full, Quick, Register, RefreshToShop, Success, Off, Inactive, Auto,
		Attribut, BestandActiv, Laden, ST, PreiseOnly, WarenbestandOnly, WarenbestandPreiseOnly, StockPriceAndInfoContent,
		add = Add, UPDATE = Update, Del = Delete, Change = Changed,
	}

	/// <summary>
	/// Sync state of a mapping row; stored as its name (cStatus).
	/// </summary>
	public enum StatusValue
	{
		Invalid = 0, clean, Created, Synced, Changed, HasChanged, MarkedForUpdate, IsMarked, Available, Unavailable, Online,
		ExportOk, ExportToBeDeleted,
	}

	/// <summary>
	/// Where a MultiValue took its value from. Sql is the merchandise-system value, Collector the
	/// filter value, AttributValue the function-attribute value.
	/// </summary>
	public enum ValueSource
	{
		None = 0, Wawi, Attribut, Filter, User, Final,
		Sql = Wawi, AttributValue = Attribut, Collector = Filter,
	}
}
