namespace Draderel.Common.Enums
{
	/// <summary>
	/// Gender of a person; the English names and the salutation are aliases.
	/// </summary>
	public enum Geschlecht
	{
		Neutral = 0, unbekannt = Neutral,
		Männlich = 1, male = Männlich, Herr = Männlich,
		Weiblich = 2, female = Weiblich,
	}
}
