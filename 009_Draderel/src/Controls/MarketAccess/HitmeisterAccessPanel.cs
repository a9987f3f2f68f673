/*
 * Sets up the HitMeister panel with a client key box and a masked secret key box, mapped to the
 * matching access properties.
 */
using Draderel.Common.Interface;
using Draderel.Common.Settings.Access;

namespace Draderel.Controls.MarketAccess
{
	public class HitmeisterAccessPanel : CredentialsAccessPanel<HitmeisterAccess>
	{
		public override Marketplaces Market { get; } = Marketplaces.HitMeister;

		public HitmeisterAccessPanel()
		{
			AddField("txtClientKey", a => a.ClientKey, (a, v) => a.ClientKey = v);
			AddField("txtSecretKey", a => a.SecretKey, (a, v) => a.SecretKey = v, true);
		}
	}
}
