/*
 * Maps tKategorieShop rows that assign a category to a shop by the two ids, with no id column of
 * their own. DeleteAllKategorie removes every assignment of one shop.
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
    /// Link of a category to a shop.
    /// </summary>
    [Serializable]
    public sealed class TKategorieShop : WawiTable
    {
        public enum Columns
        {
            Kategorie,
            Shop,
        }

        public TKategorieShop() : base(typeof(Columns))
        {
        }

        public override string TableName => "tKategorieShop";

        /// <summary>
        /// The pair of category and shop identifies a row, so no id column is registered.
        /// </summary>
        public override bool HasId => false;

        public long Kategorie { get => GetValue<long>((int)Columns.Kategorie); set => this[(int)Columns.Kategorie] = value; }
        public long Shop { get => GetValue<long>((int)Columns.Shop); set => this[(int)Columns.Shop] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Kategorie, "kKategorie");
            RegisterColumn((int)Columns.Shop, "kShop");
        }

        public static void DeleteAllKategorie(DatabaseConnector wawi, TShop tShop)
        {
            // Deletes every row whose kShop equals the shop's Id, whatever the category; a shop
            // without rows deletes nothing.
            wawi.Delete<TKategorieShop>().Where(Columns.Shop, tShop.Id).Execute();
        }
    }
}
