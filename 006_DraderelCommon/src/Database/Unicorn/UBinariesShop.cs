/*
 * Stores and reads one binary blob with a version for each shop and key in the tBinariesShop
 * table, finding the first row that matches both.
 */
using Draderel.Common.Utils;
using Draderel.Utils;
using System;
using System.Linq;
using System.Web;

namespace Draderel.Common.Database.Unicorn
{
    [Serializable]
    public sealed class UBinariesShop : UnicornTable
    {
        /// <summary>
        /// The ordinals index this row's values and are bound to column names in RegisterColumns,
        /// so the two must stay in step.
        /// </summary>
        public enum Columns
        {
            ID = 0,
            ShopId = 1,
            Key = 2,
            Binary = 3,
            Version = 4
        }

        public UBinariesShop() : base(typeof(Columns)) { }

        public override string TableName { get => "tBinariesShop"; }

        int ShopId { set => this[(int)Columns.ShopId] = value; }

        string Key { get => (string)this[(int)Columns.Key]; set => this[(int)Columns.Key] = value; }

        byte[] Binary { get => (byte[])this[(int)Columns.Binary]; set => this[(int)Columns.Binary] = value; }

        string Version { get => (string)this[(int)Columns.Version]; set => this[(int)Columns.Version] = value; }


        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kId");
            RegisterColumn((int)Columns.ShopId, "kShopId");
            RegisterColumn((int)Columns.Key, "cKey");
            RegisterColumn((int)Columns.Binary, "xBinary");
            RegisterColumn((int)Columns.Version, "cVersion");
        }


        /// <summary>
        /// Updates the matching row, or creates one with the shop id and key when none exists, then
        /// overwrites the version and bytes and saves the row.
        /// </summary>
        public static void SaveBinary(DatabaseConnector unicorn, UShop shop, Interface.Binary binary)
        {
            // shop.Id is cast to int because the ShopId setter takes an int.
            var d = unicorn.Select<UBinariesShop>().Where(Columns.ShopId, shop.Id).Where(Columns.Key, binary.Key).ExecuteFirst() ?? new UBinariesShop { ShopId = (int)shop.Id, Key = binary.Key };
            d.Version = binary.Version;
            d.Binary = binary.BinaryBytes;
            unicorn.Save(d);
        }

        public static Interface.Binary LoadBinary(DatabaseConnector unicorn, UShop shop, string binarykey)
        {
            // When no row matches, nothing is saved, and the result carries the requested key with
            // version and bytes taken from a new unsaved row.
            var d = unicorn.Select<UBinariesShop>().Where(Columns.ShopId, shop.Id).Where(Columns.Key, binarykey).ExecuteFirst() ?? new UBinariesShop { ShopId = (int)shop.Id, Key = binarykey };
            return new Interface.Binary { ShopId = shop.Id.ToString(), Key = d.Key, Shop = shop.Convert(), Version = d.Version, BinaryBytes = d.Binary };
        }
    }
}
