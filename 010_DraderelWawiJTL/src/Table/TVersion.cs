/*
 * Reads the version text from the single tVersion row and parses it into a Version. GetVersion
 * caches the parsed version per shop in a static dictionary shared across threads. IsOld compares
 * that cached value with JtlConnector.MinVersion. CheckWawiVersion reads the row again on every
 * call and tests it against the allowed version or range from the application settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Utils;
using System.Collections.Concurrent;

namespace Draderel.Wawi.JTL.Table
{
    /// <summary>
    /// The Wawi database version (one row).
    /// </summary>
    [Serializable]
    public sealed class TVersion : WawiTable
    {
        public enum Columns
        {
            VersionText,
        }

        public TVersion() : base(typeof(Columns))
        {
        }

        public override string TableName => "tVersion";

        public string VersionText { get => (string)this[(int)Columns.VersionText]; set => this[(int)Columns.VersionText] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.VersionText, "cVersion");
        }

        public Version Version
        {
            get
            {
                Version version;
                // A null text is treated as empty and padding is trimmed before parsing. For
                // example, "1.5.3 " parses to 1.5.3, while empty or non-numeric text gives null.
                return Version.TryParse((VersionText ?? string.Empty).Trim(), out version) ? version : null;
            }
        }

        /// <summary>
        /// The table has no id column, so rows are handled without one.
        /// </summary>
        public override bool HasId => false;

        /// <summary>
        /// The key is a shop id. Every call without a shop uses key 0 and so shares one entry.
        /// </summary>
        private static readonly ConcurrentDictionary<long, Version> versions = new ConcurrentDictionary<long, Version>();

        /// <summary>
        /// The version of the shop's Wawi, read once per shop; 0.0 when it cannot be read.
        /// </summary>
        public static Version GetVersion(DatabaseConnector wawi, UShop shop)
        {
            return GetVersion(wawi, shop?.Id ?? 0);
        }

        private static Version GetVersion(DatabaseConnector wawi, long shopId)
        {
            Version version;
            if (versions.TryGetValue(shopId, out version))
                return version;
            version = wawi.Select<TVersion>().ExecuteFirst()?.Version;
            // The 0.0 fallback is not cached, so the next call reads the database again. Meanwhile
            // IsOld compares 0.0 against the minimum.
            if (version == null)
                return new Version(0, 0);
            // Two threads can both miss the cache and both read the database; the indexer keeps
            // whichever value is written last.
            return versions[shopId] = version;
        }

        public static bool IsOld(DatabaseConnector wawi, long shopId)
        {
            return GetVersion(wawi, shopId) < JtlConnector.MinVersion;
        }

        /// <summary>
        /// The Wawi version is accepted when it is the explicitly allowed one or lies in the allowed range.
        /// </summary>
        public static bool CheckWawiVersion(DatabaseConnector unicorn, DatabaseConnector wawi)
        {
            // Unlike GetVersion, this ignores the cache and reads the current row each time.
            Version version = wawi.Select<TVersion>().ExecuteFirst()?.Version;
            ApplicationSettings settings = SettingsConnector.LoadSettings(unicorn);
            if (version == null || settings == null)
                return false;
            // The exception version is accepted even outside the range, and the range is inclusive
            // at both ends. With min 1.0, max 1.5 and exception 2.0: 1.5 passes, 1.6 fails, and
            // 2.0 passes.
            return version == settings.ExceedingWawiVersion || (version >= settings.MinWawiVersion && version <= settings.MaxWawiVersion);
        }
    }
}
