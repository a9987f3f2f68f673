/*
 * Holds Wish shop options and defines the warehouse records stored among them. The warehouse list
 * is loaded once per settings instance from a custom setting and then cached. The other properties
 * read and write their keys directly, with no IsAllowed() checks anywhere in the class.
 */
using System;
using System.Collections.Generic;

using Draderel.Common.Interface;

namespace Draderel.Common.Settings.Shops
{
    public class WishShopSettings : ShopSettings
    {
        private List<WishWarehouse> _warehouses;

        public List<WishWarehouse> Warehouses
        {
            get
            {
                // On the first read the stored list is loaded, and a missing list becomes a new
                // empty one. Later reads return this same instance, so edits made to it in place
                // show up here but reach the store only by assigning it back.
                if (_warehouses == null)
                {
                    _warehouses = GetCustomSetting<List<WishWarehouse>>("WishWarehouses");

                    if (_warehouses == null)
                        _warehouses = new List<WishWarehouse>();
                }

                return _warehouses;
            }
            set
            {
                // Always written, so a cached list edited in place and assigned back is saved too.
                SetCustomSetting("WishWarehouses", value);
                // A null value is still passed on to SetCustomSetting, but the cache holds an
                // empty list, so reads never return null.
                _warehouses = value ?? new List<WishWarehouse>();
            }
        }

        public long PrioVersandart
        {
            get
            {
                return GetIntSetting("PrioVersandart", 0);
            }
            set
            {
                SetSetting("PrioVersandart", value);
            }
        }

        public Boolean SubmitEan
        {
            get
            {
                return GetBoolSetting("SubmitEan", false);
            }
            set
            {
                SetSetting("SubmitEan", value);
            }
        }

        public Sprache ShopLanguage
        {
            get
            {
                return GetCustomSetting<Sprache>("ShopLanguage") ?? Sprache.Deutsch;
            }
            set
            {
                SetCustomSetting<Sprache>("ShopLanguage", value);
            }
        }
    }

    public class WishWarehouse
    {
        public enum WishWarehouseType
        {
            Standard,
            Express,
            EXTENDED
        }

        public bool IsExpress
        {
            get
            {
                // Compares case-sensitively with "STANDARD", so any other name, including the
                // empty default, counts as express. Type is not consulted.
                return !WarehouseName.Equals("STANDARD");
            }
        }

        public WishWarehouseType Type;
        public string Id = String.Empty;
        public string WarehouseName = string.Empty;
        public bool IsActive;
        public int MinWawiBestand;
        public int Percent;
        public List<string> DestinationCountries = new List<string>();
    }
}
