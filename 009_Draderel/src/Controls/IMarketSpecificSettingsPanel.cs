/*
 * Contract for a marketplace's panel that loads and saves shop settings.
 */
using Draderel.Common.Interface;
using Draderel.Common.Settings;

namespace Draderel.Controls
{
	public interface IMarketSpecificSettingsPanel
	{
		Marketplaces Market { get; }

		void LoadSettings(ShopSettings settings);

		void SaveSettings();
	}
}
