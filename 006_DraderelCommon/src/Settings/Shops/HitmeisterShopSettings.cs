/*
 * Holds listing and mail switches plus the last product upload time. The boolean setters return
 * without writing unless IsAllowed() is true. LastProductDataUpload is written unconditionally.
 */
using System;

namespace Draderel.Common.Settings.Shops
{
    public class HitmeisterShopSettings : ShopSettings
    {
        public Boolean NoCsvListing
        {
            get
            {
                return GetBoolSetting("NoCsvListing", false);
            }
            set
            {
                if (!IsAllowed())
                    return;
                SetSetting("NoCsvListing", value);
            }
        }

        /// <summary>
        /// HideMails and HideHitmeisterReMail are independent keys, and both are false while unset.
        /// </summary>
        public Boolean HideMails
        {
            get
            {
                return GetBoolSetting("HideMails", false);
            }
            set
            {
                if (!IsAllowed())
                    return;
                SetSetting("HideMails", value);
            }
        }

        /// <summary>
        /// Unlike the other switches in this class, this one reads as true while unset.
        /// </summary>
        public Boolean UseHitmeisterAsInvoiceAddress
        {
            get { return GetBoolSetting("UseHitmeisterAsInvoiceAddress", true); }
            set
            {
                if (!IsAllowed())
                    return;
                SetSetting("UseHitmeisterAsInvoiceAddress", value);
            }
        }

        public Boolean HideHitmeisterReMail
        {
            get { return GetBoolSetting("HideHitmeisterReMail", false); }
            set
            {
                if (!IsAllowed())
                    return;
                SetSetting("HideHitmeisterReMail", value);
            }
        }

        /// <summary>
        /// NoCsvUpdate and NoCsvListing are separate keys, so setting one does not affect the
        /// other.
        /// </summary>
        public Boolean NoCsvUpdate
        {
            get { return GetBoolSetting("NoCsvUpdate", false); }
            set
            {
                if (!IsAllowed())
                    return;
                SetSetting("NoCsvUpdate", value);
            }
        }

        /// <summary>
        /// An unset time reads as one month before the current local time. The setter does not
        /// check IsAllowed(), so the value is written in every case.
        /// </summary>
        public DateTime LastProductDataUpload
        {
            get { return GetDateTimeSettings("LastProductDataUpload", DateTime.Now.AddMonths(-1)); }
            set { SetSetting("LastProductDataUpload", value); }
        }

        public Boolean UseInventoryFeed
        {
            get { return GetBoolSetting("UseInventoryFeed", false); }
            set
            {
                if (!IsAllowed())
                    return;
                SetSetting("UseInventoryFeed", value);
            }
        }
    }
}
