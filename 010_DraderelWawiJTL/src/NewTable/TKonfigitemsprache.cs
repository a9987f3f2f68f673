/*
 * Maps tKonfigitemsprache rows, the name of a configuration item in one language, and finds which
 * name row to show for a shop. GetLanguage first tries the language from the shop's settings and
 * then falls back to the Wawi's standard language.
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

namespace Draderel.Wawi.JTL.NewTable
{
    /// <summary>
    /// Name of a configuration component in one language.
    /// </summary>
    [Serializable]
    public sealed class TKonfigitemsprache : WawiTable
    {
        public enum Columns
        {
            Konfigitem,
            Sprache,
            Name,
        }

        public TKonfigitemsprache() : base(typeof(Columns))
        {
        }

        public override string TableName => "tKonfigitemsprache";

        public override bool HasId => false;

        public long Konfigitem { get => GetValue<long>((int)Columns.Konfigitem); set => this[(int)Columns.Konfigitem] = value; }
        public long Sprache { get => GetValue<long>((int)Columns.Sprache); set => this[(int)Columns.Sprache] = value; }
        public string Name { get => (string)this[(int)Columns.Name]; set => this[(int)Columns.Name] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Konfigitem, "kKonfigitem");
            RegisterColumn((int)Columns.Sprache, "kSprache");
            RegisterColumn((int)Columns.Name, "cName");
        }

        /// <summary>
        /// Returns null only when neither query finds a row. Example: the settings give language 3
        /// but item 7 has no row for 3, so the second query looks up item 7 in the standard
        /// language; if no standard language is found it uses 1.
        /// </summary>
        public static TKonfigitemsprache GetLanguage(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, TKonfigitem item)
        {
            // A missing settings object or a missing language gives 0, which skips the first query
            // entirely.
            long sprache = SettingsConnector.LoadSettings(unicorn, shop)?.Language?.WawiId ?? 0;
            return (sprache > 0 ? wawi.Select<TKonfigitemsprache>().Where(Columns.Konfigitem, item.Id).Where(Columns.Sprache, sprache).ExecuteFirst() : null)
                ?? wawi.Select<TKonfigitemsprache>().Where(Columns.Konfigitem, item.Id).Where(Columns.Sprache, TSpracheUsed.GetStandard(wawi)?.WawiId ?? 1).ExecuteFirst();
        }
    }
}
