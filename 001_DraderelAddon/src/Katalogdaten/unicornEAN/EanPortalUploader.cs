using System;
using System.Linq;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Upload;
using Draderel.Licence;
using Draderel.Utils;

namespace Draderel.Addon.Katalogdaten.unicornEAN
{
    /// <summary>
    /// Hands the shop's portal categories of its articles (EAN and the category id the marketplace
    /// gave) to the EAN portal, 500 at a time; a row counts as synced once the portal took it.
    /// </summary>
    public class EanPortalUploader
    {
        private readonly UShop shop;

        public EanPortalUploader(UShop shop)
        {
            this.shop = shop;
        }

        public void Handle()
        {
            var licenceKey = DatabaseConnector.DoWith(licence => Lic.GetLicence(licence), new LicenceLogin());
            DatabaseConnector.DoWithUnicorn(unicorn =>
            {
                var rows = unicorn.Select<UArtikel>().Where(UArtikel.Columns.ShopId, shop.Id).Where(UArtikel.Columns.PortalIdSync, false).Execute()
                    .Where(a => a.PortalId.HasContent() && a.Ean.HasContent()).ToList();
                foreach (var chunk in rows.Split(500))
                {
                    var entities = chunk.Select(a => new PortalUploadBatchEntity { ean = a.Ean, marketplace = shop.Marketplace.ToString(), portalkategorie = a.PortalId }).ToList();
                    PortalUploadTask.Sync(entities, licenceKey, ok =>
                    {
                        foreach (var row in chunk)
                        {
                            row.PortalIdSync = true;
                            unicorn.Save(row);
                        }
                    }, e => Log.Warning("EAN portal upload of {0} failed: {1}", shop.Name, e.Message));
                }
            });
        }
    }
}
