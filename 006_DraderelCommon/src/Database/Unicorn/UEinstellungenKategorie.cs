/*
 * Stores key-value settings per category and shop in tEinstellungenKategorie, using the same
 * group-to-key-to-value shape as the article settings. GetMappings reads one shop's rows for one
 * category on every call, with no cache. SetMappings returns at once for a null or empty request.
 * Otherwise it passes the current map and the request to ForEachChangedValue with callbacks that
 * save a new value or delete a group and key. Database errors, whether per row or for the whole
 * pass, are logged rather than thrown.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Utils;

namespace Draderel.Common.Database.Unicorn
{
    [Serializable]
    public sealed class UEinstellungenKategorie : UnicornTable
    {
        #region Static Members
        public static Dictionary<string, Dictionary<string, string>> GetMappings(DatabaseConnector unicorn, UShop shop, Kategorie kategorie)
        {
            var result = new Dictionary<string, Dictionary<string, string>>();
            // Rows are filtered by category id and shop id, and must have a non-null group and
            // key.
            var einstellungen = unicorn.Select<UEinstellungenKategorie>()
                .Where(Columns.WawiKatId, kategorie.WawiId)
                .Where(Columns.ShopId, shop.Id)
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

        public static void SetMappings(DatabaseConnector unicorn, string user, UShop shop, Kategorie kategorie,
            Dictionary<string, Dictionary<string, string>> mappings, bool forceRefresh = false)
        {
            // A null or empty request counts as nothing to do, so it never deletes stored
            // settings. For example, mappings {} leaves every row of the category in place.
            if (mappings == null || mappings.Count == 0) return;
            Dictionary<string, Dictionary<string, string>> currentMappings = null;
            try
            {
                // The read sits inside the try block, so a failing query is logged like any other
                // error and the method simply returns.
                currentMappings = GetMappings(unicorn, shop, kategorie);
                currentMappings.ForEachChangedValue(mappings,
                    (group, key, oldValue, newValue) =>
                    {
                        // All rows matching category, shop, group and key are fetched so
                        // duplicates all get the new value. A null result becomes an empty list.
                        var tEinstellungen = unicorn.Select<UEinstellungenKategorie>()
                            .Where(Columns.WawiKatId, kategorie.WawiId)
                            .Where(Columns.ShopId, shop.Id)
                            .Where(Columns.Group, group)
                            .Where(Columns.Key, key)
                            .Execute() ?? new List<UEinstellungenKategorie>();

                        if (tEinstellungen.Count == 0)
                        {
                            // When no row exists yet, a new entity is added, and the same Save
                            // call below stores it.
                            tEinstellungen.Add(new UEinstellungenKategorie { ShopId = shop.Id, WawiKatId = kategorie.WawiId, Group = group, Key = key });
                        }

                        foreach (var einstellung in tEinstellungen)
                        {
                            einstellung.Value = newValue;
                            // Each row is saved separately, so one failure is logged without
                            // stopping the other rows.
                            try
                            {
                                unicorn.Save(einstellung);
                                Log.Verbose("User {0}, Kategorie {1} {2}({3}): Set {4} from {5} to {6}", user, kategorie.WawiId, shop.Marketplace, shop.Name, key, oldValue, newValue);
                            }
                            catch (Exception e)
                            {
                                Log.Warning(e);
                            }
                        }
                    }, (group, key) =>
                    {
                        // Unlike in the article table, a failing delete is logged here instead of
                        // ending the method.
                        try
                        {
                            unicorn.Delete<UEinstellungenKategorie>()
                                .Where(Columns.WawiKatId, kategorie.WawiId)
                                .Where(Columns.ShopId, shop.Id)
                                .Where(Columns.Group, group)
                                .Where(Columns.Key, key)
                                .Execute();
                            Log.Verbose("User {0}, Kategorie {1} {2}({3}): Delete {4}", user, kategorie.WawiId, shop.Marketplace, shop.Name, key);
                        }
                        catch (Exception e)
                        {
                            Log.Warning(e);
                        }
                    });
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
            if (currentMappings != null)
            {
                ExceptionUtils.DoCatched(() => currentMappings = null, false, Log.LogLevel.Warning);
            }
        }

        /// <summary>
        /// These indexes are shared by the private properties and RegisterColumns.
        /// </summary>
        public enum Columns
        {
            ID = 0,
            WawiKatId = 1,
            ShopId = 2,
            Group = 3,
            Key = 4,
            Value = 5,
        }
        #endregion

        public UEinstellungenKategorie() : base(typeof(Columns))
        {
        }

        public override string TableName => "tEinstellungenKategorie";

        /// <summary>
        /// Assigned only when a new row is created in the save callback.
        /// </summary>
        private long WawiKatId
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
            RegisterColumn(1, "kWawiKatId");
            RegisterColumn(2, "kShopId");
            RegisterColumn(3, "cGroup");
            RegisterColumn(4, "cKey");
            RegisterColumn(5, "cValue");
        }
    }
}
