using System.Windows.Forms;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Settings;
using Draderel.Data;

namespace Draderel.Forms
{
    public static class FormFactoryArtikelMapper
    {
        public static Form GetForm(Shop shop, UnicornLogin unicornLogin)
        {
            // The JTL connection settings are read through the first connector, so it has to be
            // created before the second one.
            using (var unicornConnector = new DatabaseConnector(new UnicornLogin()))
            using (var jtlConnector = new DatabaseConnector(ShopSettings.Load(unicornConnector, shop.UnicornShop).JtlAccess))
            {
                return new FormArticleMapper(shop, unicornConnector, jtlConnector);
            }
        }
    }
}
