/*
 * Sets up the Ricardoshops panel with a user name box and a masked password box, each mapped to
 * its access property.
 */
using Draderel.Common.Interface;
using Draderel.Common.Settings.Access;

namespace Draderel.Controls.MarketAccess
{
	public class RicardoshopsAccessPanel : CredentialsAccessPanel<RicardoshopsAccess>
	{
		public override Marketplaces Market { get; } = Marketplaces.Ricardoshops;

		public RicardoshopsAccessPanel()
		{
			AddField("txtUser", a => a.Username, (a, v) => a.Username = v);
			AddField("txtPass", a => a.Password, (a, v) => a.Password = v, true);
		}
	}
}
