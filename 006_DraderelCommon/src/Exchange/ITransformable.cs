namespace Draderel.Common.Exchange
{
	/// <summary>
	/// A row that can be turned into the program's own object (Wawi table rows into WawiShop, Sprache, ...).
	/// </summary>
	public interface ITransformable<out T>
	{
		T Convert();
	}
}
