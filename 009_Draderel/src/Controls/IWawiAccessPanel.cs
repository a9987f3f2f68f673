/*
 * Contract for a panel that edits a shop's Wawi login, as JTLAccessPanel does.
 */
using Draderel.Common.Settings.Access;
using Draderel.Data;

namespace Draderel.Controls
{
	public interface IWawiAccessPanel
	{
		void LoadSettings(JTLAccess access, Shop shop);

		bool SaveSettings();
	}
}
