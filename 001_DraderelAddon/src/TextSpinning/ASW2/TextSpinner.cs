using Draderel.Common.Database.Unicorn;
using Draderel.Common.Settings;

namespace Draderel.Addon.TextSpinning.ASW2
{
	/// <summary>
	/// Text spinning add-on; the sync leaves it out of the per-article add-on pass.
	/// </summary>
	public class TextSpinner : AddonConnector
	{
		public TextSpinner(UShop shop, ShopSettings shopSettings) : base(shop, shopSettings)
		{
		}
	}
}
