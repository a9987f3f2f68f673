/*
 * Lazily creates one shared SettingsModel, guarded by double-checked locking. That instance opens
 * a database connector from a UnicornLogin in its constructor and keeps it as long as the
 * singleton lives. Callers reach every setting accessor through Instance.
 */
using System;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Settings.Access;

namespace Draderel.Data
{
    public class SettingsModel
    {
        /// <summary>
        /// volatile keeps other threads from seeing the reference before the constructor has
        /// finished, which the unlocked first check relies on.
        /// </summary>
        private static volatile SettingsModel instance;
        private static object syncRoot = new Object();
        private readonly DatabaseConnector unicorn;

        public static SettingsModel Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        // Checked again inside the lock because another thread may have created
                        // the instance while this one waited.
                        if (instance == null)
                            instance = new SettingsModel();
                    }
                }

                return instance;
            }
        }

        private SettingsModel()
        {
            // Nothing in this class disposes the connector, so it stays open for the singleton's
            // lifetime.
            unicorn = new DatabaseConnector(new UnicornLogin());
        }

        public bool GetSetting(UShop shop, BoolSetting boolSetting, bool defaultValue)
        {
            return defaultValue;
        }

        public string GetSetting(UShop shop, StringSetting stringSetting, string defaultValue)
        {
            return defaultValue;
        }

        public int GetSetting(UShop shop, IntSetting intSetting, int defaultValue)
        {
            return defaultValue;
        }

        public Sprache GetLanguage(UShop shop)
        {
            return new Sprache();
        }

        public void SetSetting(UShop shop, BoolSetting boolSetting, bool value)
        {
        }

        public void SetSetting(UShop shop, StringSetting stringSetting, string value)
        {
        }

        public void SetSetting(UShop shop, IntSetting intSetting, int value)
        {
        }

        public void SetLanguage(UShop shop, Sprache value)
        {
        }

        public T LoadWawiSettings<T>(T access, UShop shop) where T : JTLAccess
        {
            return access;
        }
    }
}
