/*
 * Sets up the Shipcloud panel with one unmasked box for the API key.
 */
using Draderel.Common.Interface;
using Draderel.Common.Settings.Access;

namespace Draderel.Controls.MarketAccess
{
	public class ShipcloudAccessPanel : CredentialsAccessPanel<ShipcloudAccess>
	{
		public override Marketplaces Market { get; } = Marketplaces.Shipcloud;

		public ShipcloudAccessPanel()
		{
			AddField("txtApiKey", a => a.ApiKey, (a, v) => a.ApiKey = v);
		}
	}
}
