using System;
using System.Collections.Generic;
using Draderel.Addon.Katalogdaten.icecat;
using Draderel.Addon.Translator;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Licence;

namespace Draderel.Addon
{
	/// <summary>
	/// An add-on works on each article of a sync (Apply) between OnCreate and OnDestroy.
	/// </summary>
	public abstract class AddonConnector
	{
		protected UShop shop;
		protected ShopSettings shopSettings;

		protected AddonConnector(UShop shop, ShopSettings shopSettings)
		{
			this.shop = shop;
			this.shopSettings = shopSettings;
			Name = GetType().Name;
		}

		public string Name { get; protected set; }

		/// <summary>
		/// True when the add-on also runs on a quick (stock/price only) update.
		/// </summary>
		public bool Quick { get; protected set; }

		public virtual void OnCreate(DatabaseConnector wawi, DatabaseConnector unicorn) { }

		public virtual void OnDestroy(DatabaseConnector wawi, DatabaseConnector unicorn) { }

		public virtual void Apply(DatabaseConnector wawi, DatabaseConnector unicorn, Artikel artikel) { }

		/// <summary>
		/// The add-ons the shop settings switch on and the licence allows.
		/// </summary>
		public static List<AddonConnector> GetAllAddons(UShop shop, ShopSettings shopSettings)
		{
			var addons = new List<AddonConnector>();
			if (shopSettings == null) return addons;

			if (shopSettings.Katalogdaten && Licensed(Lic.IsKatalogdaten))
			{
				addons.Add(new IcecatConnector(shop, shopSettings));
			}
			if (shopSettings.DeepLAutomaticActive && Licensed(Lic.IsDeepL))
			{
				addons.Add(new DeepL(shop, shopSettings));
			}
			return addons;
		}

		private static bool Licensed(Func<DatabaseConnector, bool> check)
		{
			try
			{
				return DatabaseConnector.DoWith(check, new LicenceLogin());
			}
			catch (Exception e)
			{
				Log.Warning(e);
				return false;
			}
		}
	}
}
