/*
 * Sets up the SumoScout panel with a box for User and a masked box for Password.
 */
using Draderel.Common.Interface;
using Draderel.Common.Settings.Access;

namespace Draderel.Controls.MarketAccess
{
	public class SumoScoutAccessPanel : CredentialsAccessPanel<SumoScoutAccess>
	{
		public override Marketplaces Market { get; } = Marketplaces.SumoScout;

		public SumoScoutAccessPanel()
		{
			AddField("txtUser", a => a.User, (a, v) => a.User = v);
			AddField("txtPass", a => a.Password, (a, v) => a.Password = v, true);
		}
	}
}
