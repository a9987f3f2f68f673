/*
 * Builds the article mapper form with two database connectors and disposes both when the form
 * closes.
 */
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
            var unicornConnector = new DatabaseConnector(new UnicornLogin());
            // Loads the shop's settings through the Unicorn connector to get the JtlAccess used by
            // the second connector.
            var jtlConnector = new DatabaseConnector(ShopSettings.Load(unicornConnector, shop.UnicornShop).JtlAccess);
            var form = new FormArticleMapper(shop, unicornConnector, jtlConnector);
            // Released when the form closes: shown modally, it is not disposed by closing.
            form.FormClosed += (sender, e) =>
            {
                jtlConnector.Dispose();
                unicornConnector.Dispose();
            };
            return form;
        }
    }
}
