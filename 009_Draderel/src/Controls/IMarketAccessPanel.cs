/*
 * Contract for a panel that edits one marketplace's access for a shop.
 */
using Draderel.Common.Interface;
using Draderel.Data;

namespace Draderel.Controls
{
	public interface IMarketAccessPanel
	{
		Marketplaces Market { get; }

		void LoadSettings(Shop shop);

		bool SaveSettings();
	}
}
