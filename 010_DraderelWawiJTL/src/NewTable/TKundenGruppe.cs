/*
 * Maps tKundenGruppe rows (customer groups) and answers two questions: which group a shop's prices
 * come from, and which groups may see an article. GetStandard finds the group flagged nStandard 1,
 * and GetOrStandard prefers the group named in the shop settings but falls back to the standard
 * group. AddKundenGruppen filters all groups by their hiding entries, and Convert turns a row into
 * the exchange type Kundengruppe.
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
    /// Customer group; nStandard 1 marks the Wawi's standard group.
    /// </summary>
    [Serializable]
    public sealed class TKundenGruppe : WawiTable,ITransformable<Kundengruppe>
    {
        public enum Columns
        {
            ID,
            Name,
            Rabatt,
            Standard,
        }

        public TKundenGruppe() : base(typeof(Columns))
        {
        }

        public override string TableName => "tKundenGruppe";

        public string Name { get => (string)this[(int)Columns.Name]; set => this[(int)Columns.Name] = value; }
        public decimal Rabatt { get => GetValue<decimal>((int)Columns.Rabatt); set => this[(int)Columns.Rabatt] = value; }
        public int Standard { get => GetValue<int>((int)Columns.Standard); set => this[(int)Columns.Standard] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kKundenGruppe");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Rabatt, "fRabatt");
            RegisterColumn((int)Columns.Standard, "nStandard");
        }

        public Kundengruppe Convert()
        {
            // Only Id and Name are carried over; Rabatt and Standard are not.
            return new Kundengruppe { WawiId = Id, Name = Name };
        }

        public static TKundenGruppe GetStandard(DatabaseConnector wawi)
        {
            // Returns the first row with nStandard 1, or null when none is flagged; which of
            // several flagged rows comes first is left to the query.
            return wawi.Select<TKundenGruppe>().Where(Columns.Standard, 1).ExecuteFirst();
        }

        public static long GetIdFromStandard(DatabaseConnector wawi)
        {
            // 0 means no standard group was found.
            return GetStandard(wawi)?.Id ?? 0;
        }

        /// <summary>
        /// The group whose prices the shop uses, else the standard group.
        /// </summary>
        public static TKundenGruppe GetOrStandard(DatabaseConnector wawi, ShopSettings shopSettings)
        {
            TKundenGruppe gruppe = null;
            // A missing settings object, or a PreisAusKundengruppe of 0 or less, skips the lookup.
            // For example, 5 looks up group 5, and if that group does not exist the standard group
            // is returned.
            if (shopSettings != null && shopSettings.PreisAusKundengruppe > 0)
                gruppe = wawi.Select<TKundenGruppe>().Where(Columns.ID, shopSettings.PreisAusKundengruppe).ExecuteFirst();
            return gruppe ?? GetStandard(wawi);
        }

        public static TKundenGruppe GetOrStandard(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop)
        {
            // Settings are loaded through the unicorn connection for this shop; a null result is
            // handled by the other overload.
            return GetOrStandard(wawi, SettingsConnector.LoadSettings(unicorn, shop));
        }

        /// <summary>
        /// Sets the groups the article is visible for: every group without a hiding entry in tArtikelSichtbarkeit.
        /// </summary>
        public static void AddKundenGruppen(DatabaseConnector wawi, Artikel artikel)
        {
            var hidden = new HashSet<long>(wawi.Select<Table.TArtikelSichtbarkeit>().Where(Table.TArtikelSichtbarkeit.Columns.Artikel, artikel.WawiId)
                .Execute().Select(s => (long)s.KundenGruppe));
            artikel.KundenGruppen = wawi.Select<TKundenGruppe>().Execute().Where(g => !hidden.Contains(g.Id)).Select(g => g.Convert()).ToList();
        }
    }
}
