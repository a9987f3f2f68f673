/*
 * Gives the GUI one entry point to the shop database for settings, shops, orders, filters,
 * templates, template variables and stored binaries, covering reads, writes and deletes. Each
 * member passes a lambda that takes the database connector to Execute or BeginExecute, both from
 * the Model base, which the constructor sets up with a UnicornLogin. Readers go through Execute
 * and hand its result back. Most writers go through BeginExecute and return nothing. Every
 * settings save first looks up the login user from ApplicationSettings and passes it on to
 * SettingsConnector.
 */
using System;
using System.Collections.Generic;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Settings;

namespace Draderel.Data
{
    using Draderel.Common.Exchange;
    using Draderel.Common.Enums;

    using BinariesShop = Draderel.Common.Database.Unicorn.UBinariesShop;
    using TemplateVars = Draderel.Common.Database.Unicorn.UTemplateVars;

    public class UnicornModel : Model
    {
        /// <summary>
        /// The base Model receives a new UnicornLogin here, and the class keeps no other state of
        /// its own.
        /// </summary>
        public UnicornModel()
            : base(new UnicornLogin())
        {
        }

        public ApplicationSettings ApplicationSettings
        {
            get
            {
                // Nothing is cached, so each get runs a fresh ApplicationSettings.Load; callers
                // that read several values should keep the returned object.
                return Execute(unicorn => ApplicationSettings.Load(unicorn));
            }
        }

        public List<UShop> AllShops
        {
            get
            {
                // This differs from Shops only in passing true instead of false to UShop.GetShops.
                return Execute(unicorn => UShop.GetShops(unicorn, true));
            }
        }

        public List<UShop> Shops
        {
            get
            {
                return Execute(unicorn => UShop.GetShops(unicorn, false));
            }
        }

        public MarketplaceSettings LoadSettings(Marketplaces marketplace)
        {
            return Execute(unicorn => MarketplaceSettings.Load(unicorn, marketplace));
        }

        public ShopSettings LoadSettings(UShop shop)
        {
            // Only the settings loaders check their arguments; the other members pass shops, lists
            // and keys on to the database helpers unchecked.
            if (shop == null)
                throw new ArgumentNullException("shop");

            return Execute(unicorn => ShopSettings.Load(unicorn, shop));
        }

        public ArtikelSettings LoadSettings(UShop shop, Artikel artikel)
        {
            if (shop == null)
                throw new ArgumentNullException("shop");
            if (artikel == null)
                throw new ArgumentNullException("artikel");

            return Execute(unicorn => ArtikelSettings.Load(unicorn, shop, artikel));
        }

        public KategorieSettings LoadSettings(UShop shop, Kategorie kategorie)
        {
            if (shop == null)
                throw new ArgumentNullException("shop");
            if (kategorie == null)
                throw new ArgumentNullException("kategorie");

            return Execute(unicorn => KategorieSettings.Load(unicorn, shop, kategorie));
        }

        public List<Filter> GetFilter(UShop shop)
        {
            // UFilterArtikel.Get returns its own element type, and ConvertAll with an identity
            // lambda builds a new list in which each element is converted to Filter.
            return Execute(unicorn => UFilterArtikel.Get(unicorn, shop).ConvertAll<Filter>(x => x));
        }

        public List<Bestellung> GetBestellungen(UShop shop)
        {
            return Execute(unicorn => UBestellung.GetBestellungen(unicorn, shop));
        }

        public Template GetTemplate(UShop shop)
        {
            return Execute(unicorn => UTemplate.GetTemplate(unicorn, shop));
        }

        public List<Template> GetTemplates(UShop shop)
        {
            return Execute(unicorn => UTemplate.GetTemplates(unicorn, shop));
        }

        public List<TemplateVar> GetTemplateVars(UShop shop)
        {
            return Execute(unicorn => TemplateVars.Load(unicorn, shop));
        }

        public Draderel.Common.Interface.Binary GetBinary(UShop shop, string binaryKey)
        {
            return Execute(unicorn => BinariesShop.LoadBinary(unicorn, shop, binaryKey));
        }

        public void SetChanged(UShop shop, Artikel artikel, string caller = "")
        {
            // The caller argument defaults to empty; it goes through WithFallback together with a
            // fixed label for this method, and the result is passed to both CheckAction calls.
            var sCaller = caller.WithFallback("GUI.UnicornModel.SetChanged");

            // Only the changed flag is set: price and stock updates and the upload table are
            // switched off, with an empty feature set and no omit value.
            BeginExecute(unicorn => UArtikel.CheckAction(unicorn, shop, artikel, setChanged: ActionValue.Changed, updatePrice: false, updateStock: false, changedFeatures: new HashSet<Features>(), insertIntoUploadTable: false, omit: null, caller: sCaller));

            var parent = artikel.Parent;
            // A child article also marks its direct parent, one level up only, while an article
            // without a parent stops after the first call.
            if (parent == null)
                return;

            // The parent gets its own BeginExecute call and is not part of the first one.
            BeginExecute(unicorn => UArtikel.CheckAction(unicorn, shop, parent, setChanged: ActionValue.Changed, updatePrice: false, updateStock: false, changedFeatures: new HashSet<Features>(), insertIntoUploadTable: false, omit: null, caller: sCaller));
        }

        static string GetLoginUser(Draderel.Common.Database.DatabaseConnector unicorn)
        {
            // A missing LoginUser becomes "GUI (unknown)", so the settings saves receive a
            // non-null user name.
            return ApplicationSettings.Load(unicorn).LoginUser ?? "GUI (unknown)";
        }

        public void Save(UShop shop, Artikel artikel)
        {
            BeginExecute(unicorn =>
            {
                var login = GetLoginUser(unicorn);
                // The save starts from the stored settings for this article and lays the article's
                // values over them with Set, so it works on that merged object rather than on a
                // blank one as the Kategorie saves do.
                var s = ArtikelSettings.Load(unicorn, shop, artikel);
                s.Set(artikel);
                SettingsConnector.SaveSettings(unicorn, login, shop, artikel, s, true);
            });
        }

        public void Save(UShop shop, List<Artikel> artikelList)
        {
            BeginExecute(unicorn =>
            {
                artikelList.ForEach(artikel =>
                {
                    // The login is looked up inside the loop, so a list of n articles loads
                    // ApplicationSettings n times within one BeginExecute call.
                    var login = GetLoginUser(unicorn);
                    // This loads through SettingsConnector.LoadSettings, where the single-article
                    // Save uses ArtikelSettings.Load.
                    var s = SettingsConnector.LoadSettings(unicorn, shop, artikel);
                    s.Set(artikel);
                    SettingsConnector.SaveSettings(unicorn, login, shop, artikel, s, true);
                });
            });
        }

        public void Save(UShop shop, Kategorie kategorie)
        {
            BeginExecute(unicorn =>
            {
                var login = GetLoginUser(unicorn);
                // Kategorie saves build fresh KategorieSettings from the object alone, and nothing
                // stored is read first.
                var s = new KategorieSettings();
                s.Set(kategorie);
                SettingsConnector.SaveSettings(unicorn, login, shop, kategorie, s, true);
            });
        }

        public void Save(UShop shop, List<Kategorie> kategorieList)
        {
            BeginExecute(u =>
            {
                // All categories are saved inside one BeginExecute call, and the login is read
                // again for each one.
                kategorieList.ForEach(kategorie =>
                {
                    var login = GetLoginUser(u);
                    var s = new KategorieSettings();
                    s.Set(kategorie);
                    SettingsConnector.SaveSettings(u, login, shop, kategorie, s, true);
                });
            });
        }

        public void Save(ApplicationSettings original)
        {
            BeginExecute(unicorn =>
            {
                var login = GetLoginUser(unicorn);
                SettingsConnector.SaveSettings(unicorn, login, original, true);
            });
        }

        public void SaveWithoutDelete(ApplicationSettings original)
        {
            BeginExecute(unicorn =>
            {
                var login = GetLoginUser(unicorn);
                // This matches Save(ApplicationSettings) but calls SaveSettingsWithoutDelete;
                // which stored entries each one keeps is decided in SettingsConnector.
                SettingsConnector.SaveSettingsWithoutDelete(unicorn, login, original, true);
            });
        }

        public void Save(Marketplaces marketplace, MarketplaceSettings original)
        {
            BeginExecute(unicorn =>
            {
                var login = GetLoginUser(unicorn);
                SettingsConnector.SaveSettings(unicorn, login, marketplace, original, true);
            });
        }

        public void Save(UShop shop, ShopSettings original)
        {
            BeginExecute(unicorn =>
            {
                var login = GetLoginUser(unicorn);
                SettingsConnector.SaveSettings(unicorn, login ?? "GUI (unknown)", shop, original, true);
            });
        }

        public void Save(UShop shop, Artikel artikel, ArtikelSettings original)
        {
            BeginExecute(unicorn =>
            {
                var login = GetLoginUser(unicorn);
                SettingsConnector.SaveSettings(unicorn, login, shop, artikel, original, true);
            });
        }

        public void Save(UShop shop, Kategorie kategorie, KategorieSettings original)
        {
            BeginExecute(unicorn =>
            {
                var login = GetLoginUser(unicorn);
                SettingsConnector.SaveSettings(unicorn, login, shop, kategorie, original, true);
            });
        }

        public void Save(UShop shop, FilterArtikel filter)
        {
            BeginExecute(unicorn => unicorn.Save(new UFilterArtikel(filter)));
        }

        public void Save(UShop shop, Template template)
        {
            BeginExecute(unicorn => UTemplate.Save(unicorn, shop, template));
        }

        public void Save(UShop shop, List<Template> templateList)
        {
            // Template and template-variable lists are saved or deleted one item at a time inside
            // a single BeginExecute call.
            BeginExecute(unicorn => templateList.ForEach(template => UTemplate.Save(unicorn, shop, template)));
        }

        public void Save(UShop shop, TemplateVar templateVar)
        {
            BeginExecute(unicorn => TemplateVars.Save(unicorn, shop, templateVar));
        }

        public void Save(UShop shop, List<TemplateVar> templateVarList)
        {
            BeginExecute(unicorn => templateVarList.ForEach(templateVar => TemplateVars.Save(unicorn, shop, templateVar)));
        }

        public void Save(UShop shop)
        {
            // Unlike the other writers, this one goes through Execute, the same path the reads
            // use.
            Execute(unicorn => unicorn.Save(shop));
        }

        public void Save(UShop shop, Draderel.Common.Interface.Binary binary)
        {
            BeginExecute(unicorn => BinariesShop.SaveBinary(unicorn, shop, binary));
        }

        public void Delete(UShop shop)
        {
            // unicorn.Delete(shop) returns an object, and its Execute call is what this lambda
            // runs.
            BeginExecute(unicorn => unicorn.Delete(shop).Execute());
        }

        public void Delete(UShop shop, FilterArtikel filter)
        {
            BeginExecute(unicorn => UFilterArtikel.Delete(unicorn, shop, filter));
        }

        public void Delete(UShop shop, Template template)
        {
            BeginExecute(unicorn => UTemplate.Delete(unicorn, shop, template));
        }

        public void Delete(UShop shop, List<Template> templateList)
        {
            BeginExecute(unicorn => templateList.ForEach(template => UTemplate.Delete(unicorn, shop, template)));
        }

        public void Delete(UShop shop, TemplateVar templateVar)
        {
            BeginExecute(unicorn => TemplateVars.Delete(unicorn, shop, templateVar));
        }

        public void Delete(UShop shop, List<TemplateVar> templateVarList)
        {
            BeginExecute(unicorn => templateVarList.ForEach(templateVar => TemplateVars.Delete(unicorn, shop, templateVar)));
        }

        public TemplateVar Find(UShop shop, string like)
        {
            // Looks up one template variable for the shop by the given like text.
            return Execute(unicorn => TemplateVars.Find(unicorn, shop, like));
        }

        public bool Create(UShop shop, string var, string val)
        {
            // The bool from TemplateVars.Create is returned unchanged.
            return Execute(unicorn => TemplateVars.Create(unicorn, shop, var, val));
        }
    }
}
