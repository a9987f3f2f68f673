/*
 * Sets up the DraderelDemo panel with server, database, user and password boxes in that row order,
 * the password box masking its text.
 */
using Draderel.Common.Interface;
using Draderel.Common.Settings.Access;

namespace Draderel.Controls.MarketAccess
{
	public class DraderelAccessPanel : CredentialsAccessPanel<DraderelAccess>
	{
		public override Marketplaces Market { get; } = Marketplaces.DraderelDemo;

		public DraderelAccessPanel()
		{
			AddField("txtServer", a => a.Server, (a, v) => a.Server = v);
			AddField("txtDatabase", a => a.Database, (a, v) => a.Database = v);
			AddField("txtUser", a => a.Username, (a, v) => a.Username = v);
			AddField("txtPass", a => a.Password, (a, v) => a.Password = v, true);
		}
	}
}
