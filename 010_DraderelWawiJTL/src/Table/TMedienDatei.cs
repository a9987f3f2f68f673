/*
 * Maps tMedienDatei rows, the media files attached to an article, and adds the reachable ones as
 * links to an ArtikelBase. AddMedienDateien loads the article's files in Sort order, then fetches
 * the shop assignments, shop records and language names in bulk queries and matches them to each
 * file in memory. A file with a Pfad gets a URL under the shop's mediafiles folder, while a file
 * without one uses its own URL. In both cases the link must be reported online and must not clash
 * with an existing link by name or URL. A failure on one file is logged and that file is skipped.
 */
using System;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
    public sealed class TMedienDatei : WawiTable
    {
        public override string TableName {
            get { return "tMedienDatei"; }
        }

        public enum Columns : int
        {
            ID,
            Artikel,
            Pfad,
            URL,
            Kategorie,
            Typ,
            Sort
        }

        public TMedienDatei() : base(typeof (Columns)) {}

        #region property

        public int Artikel
        {
            get { return GetValue<int>((int) Columns.Artikel); }
            set { this[(int) Columns.Artikel] = value; }
        }

        public string Pfad
        {
            get { return (string) this[(int) Columns.Pfad]; }
            set { this[(int) Columns.Pfad] = value; }
        }

        public string URL
        {
            get { return (string) this[(int) Columns.URL]; }
            set { this[(int) Columns.URL] = value; }
        }

        public string Kategorie
        {
            get { return (string) this[(int) Columns.Kategorie]; }
            set { this[(int) Columns.Kategorie] = value; }
        }

        public string Typ
        {
            get { return (string) this[(int) Columns.Typ]; }
            set { this[(int) Columns.Typ] = value; }
        }

        /// <summary>
        /// Sort sets the order in which files are loaded, and so the order in which links are
        /// appended.
        /// </summary>
        public short Sort
        {
            get { return GetValue<short>((int) Columns.Sort); }
            set { this[(int) Columns.Sort] = value; }
        }

        #endregion

        protected override void RegisterColumns()
        {
            RegisterColumn((int) Columns.ID, "kMedienDatei");
            RegisterColumn((int) Columns.Artikel, "kArtikel");
            RegisterColumn((int) Columns.Pfad, "cPfad");
            RegisterColumn((int) Columns.URL, "cURL");
            RegisterColumn((int) Columns.Kategorie, "cKategorie");
            RegisterColumn((int) Columns.Typ, "cTyp");
            RegisterColumn((int) Columns.Sort, "nSort");
        }

        public static void AddMedienDateien(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, ArtikelBase artikel)
        {
            // Returning here when the article has no media files also skips the settings lookup
            // and the WhereIn queries with an empty id list.
            var medienDateien = wawi.Select<TMedienDatei>().Where(Columns.Artikel, artikel.WawiId).OrderBy(Columns.Sort).Execute();
            if (medienDateien.Count == 0) return;
            // The language comes from the shop's stored settings when set, otherwise from the Wawi
            // standard language; its WawiId filters the name rows below.
            var sprache = SettingsConnector.LoadSettings(unicorn, shop).Language ?? TSpracheUsed.GetStandard(wawi);
            // Only assignments for this shop with Inet equal to "y" are kept, so a Pfad file not
            // released to the shop gets no link.
            var medienDateienShops = wawi.Select<TMedienDateiShop>().Where(TMedienDateiShop.Columns.Shop, shop.Id).Where(TMedienDateiShop.Columns.Inet, "y").WhereIn(TMedienDateiShop.Columns.MedienDatei, medienDateien.Select(medienDatei => medienDatei.Id)).Execute();
            var shops = wawi.Select<TShop>().WhereIn(TShop.Columns.ID, medienDateienShops.Select(tMedienDateiShop => tMedienDateiShop.Shop)).Execute();
            var medienDateienSprachen = wawi.Select<TMedienDateiSprache>().Where(TMedienDateiSprache.Columns.Sprache, sprache.WawiId).WhereIn(TMedienDateiSprache.Columns.MedienDatei, medienDateien.Select(medienDatei => medienDatei.Id)).Execute();
            foreach (var tMedienDatei in medienDateien)
            {
                try
                {
                    if (tMedienDatei.Pfad != null)
                    {
                        // Each lookup takes the first match and skips the file when there is none:
                        // no assignment, no shop record, or no name in the chosen language.
                        var tMedienDateiShop = medienDateienShops.FirstOrDefault(ms => ms.MedienDatei == tMedienDatei.Id); if (tMedienDateiShop == null) continue;
                        var tShop = shops.FirstOrDefault(s => s.Id == tMedienDateiShop.Shop); if (tShop == null) continue;
                        var tMedienDateiSprache = medienDateienSprachen.FirstOrDefault(tmds => tmds.MedienDatei == tMedienDatei.Id); if (tMedienDateiSprache == null) continue;
                        var urlBuilder = new System.Text.StringBuilder();
                        // Example: ServerWeb " host " with Pfad "docs/a.pdf" becomes
                        // "host/mediafiles/docs/a.pdf". Pfad "/docs/a.pdf" gives the same result,
                        // because no slash is inserted before a path that already starts with one.
                        urlBuilder.Append(tShop.ServerWeb.Trim());
                        if (!urlBuilder.ToString().EndsWith("/")) urlBuilder.Append("/");
                        urlBuilder.Append("mediafiles");
                        if (!urlBuilder.ToString().EndsWith("/") && !tMedienDatei.Pfad.StartsWith("/")) urlBuilder.Append("/");
                        urlBuilder.Append(tMedienDatei.Pfad);
                        var url = urlBuilder.ToString();
                        // A null answer from ULinkCache.IsOnline leads to a live check with
                        // HtmlUtils.checkURL, and its result is written to the cache with AddUrl
                        // before being used.
                        var checkUrl = ULinkCache.IsOnline(unicorn, url);
                        if (checkUrl == null)
                        {
                            checkUrl = HtmlUtils.checkURL(url, true);
                            ULinkCache.AddUrl(unicorn, url, (bool) checkUrl, false);
                        }
                        if (!(bool) checkUrl) continue;
                        var artikelLink = new ArtikelLink {
                            Name = tMedienDateiSprache.Name,
                            Url = url,
                            WawiId = tMedienDatei.Id
                        };
                        // The link is dropped if any existing link has the same Name or the same
                        // Url, so of two files sharing a language name only the first, in Sort
                        // order, is added.
                        var isInArtikel = false;
                        foreach (var checkLink in artikel.ArtikelLinks)
                        {
                            if (checkLink.Name.Equals(artikelLink.Name)) isInArtikel = true;
                            if (checkLink.Url.Equals(artikelLink.Url)) isInArtikel = true;
                            if (isInArtikel) break;
                        }
                        if (!isInArtikel) artikel.ArtikelLinks.Add(artikelLink);
                    }
                    else
                    {
                        // Files without a Pfad use the stored URL as is. No shop assignment or
                        // shop record is required here, only a name row in the chosen language and
                        // a URL that TextUtils.HasContent accepts.
                        if (tMedienDatei.URL == null) continue;
                        var tMedienDateiSprache = medienDateienSprachen.FirstOrDefault(tmds => tmds.MedienDatei == tMedienDatei.Id); if (tMedienDateiSprache == null) continue;
                        if (!TextUtils.HasContent(tMedienDatei.URL, false)) continue;
                        var url = tMedienDatei.URL;
                        var checkUrl = ULinkCache.IsOnline(unicorn, url);
                        if (checkUrl == null)
                        {
                            checkUrl = HtmlUtils.checkURL(url, true);
                            ULinkCache.AddUrl(unicorn, url, (bool) checkUrl, false);
                        }
                        if (!(bool) checkUrl) continue;
                        var artikelLink = new ArtikelLink {
                            Name = tMedienDateiSprache.Name,
                            Url = tMedienDatei.URL,
                            WawiId = tMedienDatei.Id
                        };
                        var isInArtikel = false;
                        foreach (var checkLink in artikel.ArtikelLinks)
                        {
                            if (checkLink.Name.Equals(artikelLink.Name)) isInArtikel = true;
                            if (checkLink.Url.Equals(artikelLink.Url)) isInArtikel = true;
                            if (isInArtikel) break;
                        }
                        if (!isInArtikel) artikel.ArtikelLinks.Add(artikelLink);
                    }
                }
                catch (Exception e)
                {
                    Log.Warning(e, shop);
                }
            }
        }
    }
}
