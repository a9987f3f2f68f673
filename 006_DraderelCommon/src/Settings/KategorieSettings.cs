/*
 * Gives typed access to one category's per-shop settings, all stored as plain strings in the
 * default group of SettingsBase. Load goes through SettingsConnector, Set records the user's
 * Multi* values from a Kategorie, and Apply puts them back.
 */
using System;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;

namespace Draderel.Common.Settings
{
    /// <summary>
    /// Settings of one category in one shop (table tEinstellungenKategorie).
    /// </summary>
    [Serializable]
    public class KategorieSettings : SettingsBase
    {
        public static KategorieSettings Load(DatabaseConnector unicorn, UShop shop, Kategorie kategorie) => SettingsConnector.LoadSettings(unicorn, shop, kategorie);

        /// <summary>
        /// Takes over the values the user set on the category (portal category, name, active, ...).
        /// </summary>
        public void Set(Kategorie kategorie) => SetUserValues(kategorie);

        /// <summary>
        /// Only keys with stored text are applied. Strings are set as they are and other ValueUser
        /// types are JSON-deserialized, so an unset key leaves the category's current user value
        /// untouched.
        /// </summary>
        public void Apply(Kategorie kategorie) => ApplyUserValues(kategorie);

        public string PortalId
        {
            get { return GetSetting("PortalId"); }
            set { SetSetting("PortalId", value); }
        }

        public string PortalName
        {
            get { return GetSetting("PortalName"); }
            set { SetSetting("PortalName", value); }
        }

        public string MappingShopkategorieName
        {
            get { return GetSetting("MappingShopkategorieName"); }
            set { SetSetting("MappingShopkategorieName", value); }
        }

        public string RakutenLayout
        {
            get { return GetSetting("RakutenLayout"); }
            set { SetSetting("RakutenLayout", value); }
        }

        /// <summary>
        /// Kept as raw text, not parsed as a bool; a missing key reads as null.
        /// </summary>
        public string RakutenSichtbar
        {
            get { return GetSetting("RakutenSichtbar"); }
            set { SetSetting("RakutenSichtbar", value); }
        }

        public string RakutenSortierenNach
        {
            get { return GetSetting("RakutenSortierenNach"); }
            set { SetSetting("RakutenSortierenNach", value); }
        }

    }
}
