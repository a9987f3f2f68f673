/*
 * Holds a shop mode, a shop-limit switch, a last-validation time, an article maximum and five
 * free-shipping thresholds. The mode and the thresholds pass through IsAllowed() before writing
 * and are dropped when it is false. The limit switch, the validation time and the maximum are
 * written unconditionally.
 */
using System;

namespace Draderel.Common.Settings.Shops
{
    public class HoodShopSettings : ShopSettings
    {
        /// <summary>
        /// Underlying values follow declaration order: Silber is 0, Gold is 1 and Platin is 2.
        /// </summary>
        public enum ShopModeEnum
        {
            Silber,
            Gold,
            Platin
        }

        public ShopModeEnum ShopMode
        {
            get
            {
                return GetEnumSetting<ShopModeEnum>("ShopMode");
            }
            set
            {
                if (!IsAllowed())
                    return;
                SetSetting("ShopMode", value);
            }
        }

        /// <summary>
        /// Defaults to false, and its setter has no IsAllowed() check.
        /// </summary>
        public Boolean NoShopLimit
        {
            get
            {
                return GetBoolSetting("NoShopLimit", false);
            }
            set
            {
                SetSetting("NoShopLimit", value);
            }
        }

        /// <summary>
        /// An unset time reads as seven days before the current local time, so code comparing it
        /// with the clock sees the last validation as seven days old.
        /// </summary>
        public DateTime LastValidate
        {
            get
            {
                return GetDateTimeSettings("LastValidate", DateTime.Now.AddDays(-7));
            }
            set
            {
                SetSetting("LastValidate", value);
            }
        }

        /// <summary>
        /// Falls back to 10000000 while unset and is read as a long through GetIntSetting.
        /// </summary>
        public long MaxArticle
        {
            get
            {
                return GetIntSetting("MaxArticle", 10000000);
            }
            set
            {
                SetSetting("MaxArticle", value);
            }
        }


        /// <summary>
        /// The five thresholds share one pattern: GetDoubleSetting with no fallback argument and a
        /// guarded setter, each under its own key.
        /// </summary>
        public double ShippingCostFreeNat
        {
            get
            {
                return GetDoubleSetting("ShippingCostFreeNat");
            }
            set
            {
                if (!IsAllowed())
                    return;
                SetSetting("ShippingCostFreeNat", value);
            }
        }

        public double ShippingCostFreeEu
        {
            get
            {
                return GetDoubleSetting("ShippingCostFreeEu");
            }
            set
            {
                if (!IsAllowed())
                    return;
                SetSetting("ShippingCostFreeEu", value);
            }
        }

        public double ShippingCostFreeAt
        {
            get
            {
                return GetDoubleSetting("ShippingCostFreeAt");
            }
            set
            {
                if (!IsAllowed())
                    return;
                SetSetting("ShippingCostFreeAt", value);
            }
        }

        public double ShippingCostFreeCh
        {
            get
            {
                return GetDoubleSetting("ShippingCostFreeCh");
            }
            set
            {
                if (!IsAllowed())
                    return;
                SetSetting("ShippingCostFreeCh", value);
            }
        }

        public double ShippingCostFreeInt
        {
            get
            {
                return GetDoubleSetting("ShippingCostFreeInt");
            }
            set
            {
                if (!IsAllowed())
                    return;
                SetSetting("ShippingCostFreeInt", value);
            }
        }
    }
}
