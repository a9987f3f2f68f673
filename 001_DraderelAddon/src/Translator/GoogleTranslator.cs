using Draderel.Common.Database.Unicorn;
using Draderel.Common.Settings;

namespace Draderel.Addon.Translator
{
	/// <summary>
	/// Former translation add-on (replaced by DeepL); the sync leaves it out of the add-on pass.
	/// </summary>
	public class GoogleTranslator : AddonConnector
	{
		public GoogleTranslator(UShop shop, ShopSettings shopSettings) : base(shop, shopSettings)
		{
		}
	}
}
