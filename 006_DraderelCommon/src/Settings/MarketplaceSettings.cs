/*
 * Gives typed access to marketplace-wide settings over the SettingsBase string store. The
 * overloads without a DatabaseConnector open one through DatabaseConnector.DoWithUnicorn and run
 * the load or save inside it. The mapping properties read as empty when nothing is stored.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;

namespace Draderel.Common.Settings
{
    /// <summary>
    /// Settings shared by all shops of one marketplace (table tEinstellungenMarketplace).
    /// </summary>
    [Serializable]
    public class MarketplaceSettings : SettingsBase
    {
        public static MarketplaceSettings Load(DatabaseConnector unicorn, Marketplaces marketplace) => SettingsConnector.LoadSettings(unicorn, marketplace);

        /// <summary>
        /// settings is assigned only inside the callback, so the result stays null if DoWithUnicorn
        /// does not invoke it.
        /// </summary>
        public static MarketplaceSettings Load(Marketplaces marketplace)
        {
            MarketplaceSettings settings = null;
            DatabaseConnector.DoWithUnicorn(unicorn => settings = Load(unicorn, marketplace));
            return settings;
        }

        /// <summary>
        /// user defaults to "GUI" and is passed to SaveSettings together with the settings object
        /// as given.
        /// </summary>
        public static void Save(Marketplaces marketplace, MarketplaceSettings settings, string user = "GUI")
        {
            DatabaseConnector.DoWithUnicorn(unicorn => SettingsConnector.SaveSettings(unicorn, user, marketplace, settings));
        }

        /// <summary>
        /// Each get deserializes a new dictionary; to change a mapping, edit the returned copy and
        /// assign it back.
        /// </summary>
        public Dictionary<long, string> VersandKlassenMapping
        {
            get { return GetIsMapping("VersandKlassenMapping"); }
            set { SetMapping("VersandKlassenMapping", value); }
        }

        public Dictionary<long, string> VersandKlassenVersandkostenMapping
        {
            get { return GetIsMapping("VersandKlassenVersandkostenMapping"); }
            set { SetMapping("VersandKlassenVersandkostenMapping", value); }
        }

        public Dictionary<long, long> VersandKlassenLieferzeitAddMapping
        {
            get { return GetIiMapping("VersandKlassenLieferzeitAddMapping"); }
            set { SetMapping("VersandKlassenLieferzeitAddMapping", value); }
        }

    }
}
