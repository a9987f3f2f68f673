/*
 * Shared base for the market access classes; it adds nothing to SettingsBase.
 */
namespace Draderel.Common.Settings.Access
{
    public class MarketAccess : SettingsBase
    {
        
    }
}
