using Draderel.Common.Database.Unicorn;

namespace Draderel.Marketplace.Dummy
{
	/// <summary>
	/// Stands for a marketplace that has no connector: supports nothing, every item call reports so.
	/// </summary>
	public class DummyConnector : MarketplaceConnector
	{
		public DummyConnector(UShop shop) : base(shop, "Dummy")
		{
		}
	}
}
