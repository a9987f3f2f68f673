using Draderel.Common.Interface;
using Draderel.Common.Settings;

namespace Draderel.Controls.MarketSettings
{
	// Allegro has no settings of its own; the panel keeps the shop settings it was given.
	public class AllegroSettingsPanel : MarketSpecificSettingsPanel
	{
		private ShopSettings _settings;

		public override Marketplaces Market { get; } = Marketplaces.Allegro;

		public override void LoadSettings(ShopSettings settings)
		{
			_settings = settings;
		}

		public override void SaveSettings()
		{
		}
	}
}
