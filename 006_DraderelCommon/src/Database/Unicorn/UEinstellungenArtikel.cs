/*
 * Stores key-value settings per article and shop in tEinstellungenArtikel, shaped as a
 * group-to-key-to-value map. GetMappings reads the rows of one shop and one article on every call,
 * with no cache. SetMappings passes the current map, the requested map and two callbacks to
 * ForEachChangedValue. The first callback saves a new value for a group and key, and the second
 * deletes the rows for a group and key.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Common.Database.Unicorn
{
    [Serializable]
    public sealed class UEinstellungenArtikel : UnicornTable
    {
        #region Static Members
        public static Dictionary<string, Dictionary<string, string>> GetMappings(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            var result = new Dictionary<string, Dictionary<string, string>>();
            // Rows are filtered by shop id and article id, and must have a non-null group and key.
            // The result is rebuilt from the database on each call.
            var einstellungen = unicorn.Select<UEinstellungenArtikel>()
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.WawiArtId, artikel.WawiId)
                .WhereRaw(Columns.Group, "is not null")
                .WhereRaw(Columns.Key, "is not null")
                .Execute();
            foreach (var einstellung in einstellungen)
            {
                var group = einstellung.Group ?? "Other";
                // The first row per group and key wins, and later duplicates are ignored.
                if (result.ContainsKey(group))
                {
                    if (!result[group].ContainsKey(einstellung.Key))
                    {
                        result.Set(group, einstellung.Key, einstellung.Value);
                    }
                }
                else
                {
                    result.Set(group, einstellung.Key, einstellung.Value);
                }
            }
            return result;
        }

        public static void SetMappings(DatabaseConnector unicorn, string user, UShop shop, Artikel artikel,
            Dictionary<string, Dictionary<string, string>> mappings, bool forceRefresh = false)
        {
            //Get current settings, compare with argument mappings and execute changes to database
            GetMappings(unicorn, shop, artikel).ForEachChangedValue(mappings,
                (group, key, oldValue, newValue) =>
                {
                    // All rows for this exact article, shop, group and key are fetched so every
                    // duplicate receives the new value. A null result is treated as an empty list.
                    var tEinstellungen = unicorn.Select<UEinstellungenArtikel>()
                        .Where(Columns.WawiArtId, artikel.WawiId)
                        .Where(Columns.ShopId, shop.Id)
                        .Where(Columns.Group, group)
                        .Where(Columns.Key, key)
                        .Execute() ?? new List<UEinstellungenArtikel>();

                    if (tEinstellungen.Count == 0)
                    {
                        // When no row exists yet, a new entity with ids, group and key is added to
                        // the list, and the Save call below stores it like the existing rows.
                        tEinstellungen.Add(new UEinstellungenArtikel { ShopId = shop.Id, WawiArtId = artikel.WawiId, Group = group, Key = key });
                    }

                    foreach (var einstellung in tEinstellungen)
                    {
                        einstellung.Value = newValue;
                        // Each row is saved on its own, so a failing row is logged and the
                        // remaining rows are still written.
                        try
                        {
                            unicorn.Save(einstellung);
                            Log.Verbose("User {0}, Artikel {1} {2}({3}): Set {4} from {5} to {6}", user, artikel.WawiId, shop.Marketplace, shop.Name, key, oldValue, newValue);
                        }
                        catch (Exception e)
                        {
                            Log.Warning(e);
                        }
                    }
                },
                (group, key) =>
                {
                    // This delete has no try block, so a database error here leaves SetMappings
                    // through ForEachChangedValue.
                    unicorn.Delete<UEinstellungenArtikel>()
                   .Where(Columns.WawiArtId, artikel.WawiId)
                   .Where(Columns.ShopId, shop.Id)
                   .Where(Columns.Group, group)
                   .Where(Columns.Key, key)
                   .Execute();
                    Log.Verbose("User {0}, Artikel {1} {2}({3}): Delete {4}", user, artikel.WawiId, shop.Marketplace, shop.Name, key);
                });
        }

        /// <summary>
        /// These indexes are shared by the private properties and RegisterColumns.
        /// </summary>
        public enum Columns
        {
            ID = 0,
            WawiArtId = 1,
            ShopId = 2,
            Group = 3,
            Key = 4,
            Value = 5,
        }
        #endregion

        public UEinstellungenArtikel() : base(typeof(Columns))
        {
        }

        public override string TableName => "tEinstellungenArtikel";

        /// <summary>
        /// The ids are write-only because they are assigned only to new rows; queries filter
        /// through the Columns values instead.
        /// </summary>
        private long WawiArtId
        {
            set { this[1] = value; }
        }

        private long ShopId
        {
            set { this[2] = value; }
        }

        private string Group
        {
            get { return (string)this[3]; }
            set { this[3] = value; }
        }

        private string Key
        {
            get { return (string)this[4]; }
            set { this[4] = value; }
        }

        private string Value
        {
            get { return (string)this[5]; }
            set { this[5] = value; }
        }
        protected override void RegisterColumns()
        {
            RegisterColumn(0, "kId");
            RegisterColumn(1, "kWawiArtId");
            RegisterColumn(2, "kShopId");
            RegisterColumn(3, "cGroup");
            RegisterColumn(4, "cKey");
            RegisterColumn(5, "cValue");
        }
    }
}
