namespace Draderel.Data
{
	// What was being loaded when loading stopped.
	public enum ItemType
	{
		Shops,
		Kategorie,
		Versandklasse
	}

	// What a stop of the Wawi loading covers.
	public enum AbortTyp
	{
		All,
		Articles,
		Categories
	}

	// Why the Wawi loading of a shop was stopped; decides what happens after the stop.
	public enum AbortReason
	{
		NotSecified,
		Update,
		Delete
	}

	// The sync runs whose time ranges the time-range picker edits; the singular names are the runtime buttons' names for the same runs.
	public enum TaskType
	{
		Orders,
		Stocks,
		New,
		Old,
		Errors,
		Order = Orders,
		Quick = Stocks,
		AddOnly = New,
		Lazy = Old,
		ErrorPushToWawi = Errors
	}

	// Keys of per-shop settings that SettingsModel reads and writes by type.
	public enum BoolSetting
	{
	}

	public enum StringSetting
	{
	}

	public enum IntSetting
	{
	}
}
