/*
 * Maps tKonfiggruppesprache rows, a configuration group's name in one language. GetLanguage reads
 * the shop's language from its settings in the unicorn database. It tries the name in that
 * language first and then in the Wawi standard language.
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
    /// Name of a configuration group in one language.
    /// </summary>
    [Serializable]
    public sealed class TKonfiggruppesprache : WawiTable
    {
        public enum Columns
        {
            Konfiggruppe,
            Sprache,
            Name,
        }

        public TKonfiggruppesprache() : base(typeof(Columns))
        {
        }

        public override string TableName => "tKonfiggruppesprache";

        /// <summary>
        /// Group and language together identify a row; no id column is registered.
        /// </summary>
        public override bool HasId => false;

        public long Konfiggruppe { get => GetValue<long>((int)Columns.Konfiggruppe); set => this[(int)Columns.Konfiggruppe] = value; }
        public long Sprache { get => GetValue<long>((int)Columns.Sprache); set => this[(int)Columns.Sprache] = value; }
        public string Name { get => (string)this[(int)Columns.Name]; set => this[(int)Columns.Name] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Konfiggruppe, "kKonfiggruppe");
            RegisterColumn((int)Columns.Sprache, "kSprache");
            RegisterColumn((int)Columns.Name, "cName");
        }

        /// <summary>
        /// The group's name row in the shop's language, else in the standard language.
        /// </summary>
        public static TKonfiggruppesprache GetLanguage(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, TArtikelkonfiggruppe gruppe)
        {
            // Missing settings or a missing language give 0, which skips the shop-language query
            // entirely.
            long sprache = SettingsConnector.LoadSettings(unicorn, shop)?.Language?.WawiId ?? 0;
            // Both queries key on gruppe.Konfiggruppe. For example, with shop language 2 and no
            // row for it, the standard language is tried next; if there is none, language 1 is
            // used. The result is null when neither query finds a row.
            return (sprache > 0 ? wawi.Select<TKonfiggruppesprache>().Where(Columns.Konfiggruppe, gruppe.Konfiggruppe).Where(Columns.Sprache, sprache).ExecuteFirst() : null)
                ?? wawi.Select<TKonfiggruppesprache>().Where(Columns.Konfiggruppe, gruppe.Konfiggruppe).Where(Columns.Sprache, TSpracheUsed.GetStandard(wawi)?.WawiId ?? 1).ExecuteFirst();
        }
    }
}
