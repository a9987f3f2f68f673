namespace Draderel.Common.Interface
{
	/// <summary>
	/// Item condition. no_condition (0) is the unset value the Zustand fields start with; the
	/// English names of the marketplace codes are aliases of the German conditions.
	/// </summary>
	public enum Condition
	{
		no_condition = 0,
		neu = 1, New = neu,
		wieNeu = 2, UsedLike = wieNeu,
		sehrGut = 3, UsedVery = sehrGut, VeryGood = sehrGut,
		gut = 4, UsedGood = gut,
		akzeptabel = 5, UsedAcceptable = akzeptabel,
		antik = 6,
		defekt = 7, Defect = defekt, Damaged = defekt,
		überholt = 8, Refurbished = überholt, ReConditioned = überholt,
		bWare = 9,
		verpackungschaden = 10,
		demoWare = 11,
		gemäßBeschreibung = 12,
		Existing = 13,
	}
}
