/*
 * Holds two shipping cost figures, a free-return switch and a shop language. The two cost values
 * are read with GetDoubleSetting and are written only when IsAllowed() is true. The switch and the
 * language are written unconditionally.
 */
using System;

using Draderel.Common.Interface;

namespace Draderel.Common.Settings.Shops
{
    public class ManoManoShopSettings : ShopSettings
    {
        public double ShippingCostLimit
        {
            get
            {
                return GetDoubleSetting("ShippingCostLimit");
            }
            set
            {
                if (!IsAllowed())
                    return;

                SetSetting("ShippingCostLimit", value);
            }
        }

        public double AdditionalShippingCostPerArticle
        {
            get
            {
                return GetDoubleSetting("AdditionalShippingCostPerArticle");
            }
            set
            {
                if (!IsAllowed())
                    return;

                SetSetting("AdditionalShippingCostPerArticle", value);
            }
        }

        public Boolean ShippingCostFreeRetour
        {
            get
            {
                return GetBoolSetting("ShippingCostFreeRetour", false);
            }
            set
            {
                SetSetting("ShippingCostFreeRetour", value);
            }
        }

        public Sprache ShopLanguage
        {
            get
            {
                // When the custom setting comes back null, Sprache.Deutsch is returned instead.
                // This fallback is not written back, so the key stays unset until the setter runs.
                return GetCustomSetting<Sprache>("ShopLanguage") ?? Sprache.Deutsch;
            }
            set
            {
                SetCustomSetting<Sprache>("ShopLanguage", value);
            }
        }
    }
}
