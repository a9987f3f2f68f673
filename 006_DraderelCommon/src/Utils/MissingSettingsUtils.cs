using System;
using System.Linq;
using System.Reflection;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Settings;

namespace Draderel.Common.Utils
{
    /// <summary>
    /// Writes the default value of every program and shop option that has no stored value yet, so
    /// the tables show the values in force.
    /// </summary>
    public static class MissingSettingsUtils
    {
        public static void Check()
        {
            DatabaseConnector.DoWithUnicorn(unicorn =>
            {
                var appSettings = SettingsConnector.LoadSettings(unicorn);
                if (Fill(appSettings, typeof(ApplicationSettings)) > 0)
                {
                    SettingsConnector.SaveSettingsWithoutDelete(unicorn, "MissingSettings", appSettings);
                }

                foreach (var shop in UShop.GetShops(unicorn))
                {
                    ExceptionUtils.DoCatched(() =>
                    {
                        var shopSettings = SettingsConnector.LoadSettings(unicorn, shop);
                        if (Fill(shopSettings, typeof(ShopSettings)) > 0)
                        {
                            SettingsConnector.SaveSettingsWithoutDelete(unicorn, "MissingSettings", shop, shopSettings);
                        }
                    });
                }
            });
        }

        /// <summary>
        /// Stores the getter value of the simple options (bool, number, enum, text) declared on
        /// type whose key is not set; returns how many were added.
        /// </summary>
        private static int Fill(SettingsBase settings, Type type)
        {
            int added = 0;
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(p => p.CanRead && p.CanWrite))
            {
                var t = property.PropertyType;
                if (!(t.IsPrimitive || t.IsEnum || t == typeof(string)) || settings.GetSettings().ContainsKey(property.Name))
                {
                    continue;
                }

                var value = property.GetValue(settings);
                if (value != null)
                {
                    property.SetValue(settings, value);
                    added++;
                }
            }

            Log.Verbose("{0} missing settings of {1} added", added, type.Name);
            return added;
        }
    }
}
