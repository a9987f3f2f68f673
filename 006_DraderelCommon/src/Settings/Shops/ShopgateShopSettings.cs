/*
 * Holds one switch that reads true while unset. The setter writes only when IsAllowed() is true
 * and otherwise ignores the assignment.
 */
using System;

namespace Draderel.Common.Settings.Shops
{
    public class ShopgateShopSettings : ShopSettings
    {
        public Boolean UsePaypalAdress
        { 
            get
            { 
                return GetBoolSetting( "UsePaypalAdress", true ); 
            } 
            set
            {
                if (!IsAllowed())
                    return;
                
                SetSetting( "UsePaypalAdress", value );
            }
        }
    }
}
