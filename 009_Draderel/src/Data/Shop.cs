/*
 * Holds one shop of a market in memory: its UShop record, a WawiModel for article queries, its
 * settings, its loaded categories, articles and orders, and flags that report loading state and
 * access problems. The constructor validates its inputs, builds the Wawi model, loads or defaults
 * the settings, creates the collections and finally runs the JTL access check. Articles live in a
 * ConcurrentBag, so the counts and the lowest and highest WawiId are recomputed by scanning the
 * bag on every read. FindArtikel refills the bag from a Wawi search and keeps one article per
 * WawiId.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Utils;

namespace Draderel.Data
{
    public class Shop
    {
        private List<Filter> _articleFilter = new List<Filter>();
        public bool EssentialSettingChanged = false;

        public Shop(Market market, UShop unicornShop, bool newShop = false)
        {
            if (market == null)
                throw new ArgumentNullException("market");

            if (unicornShop == null)
                throw new ArgumentNullException("unicornShop");

            this.Market = market;
            UnicornShop = unicornShop;

            // This call is outside the try below, so a failure while creating the Wawi model
            // aborts construction.
            Wawi = new WawiModel(UnicornShop, newShop);
            // Any failure while loading settings is swallowed, and the shop falls back to default
            // settings instead of failing construction. A new shop (no id yet) starts from its own
            // defaults: the settings cache keeps one object per id, which every new shop would share.
            try
            {
                Settings = newShop ? new Common.Settings.ShopSettings() : DataModel.UnicornModel.LoadSettings(UnicornShop);
            }
            catch
            {
                Settings = new Common.Settings.ShopSettings();
            }
            Categories = new List<Kategorie>();
            Articles = new ConcurrentBag<Artikel>();

            // Runs last, after every other property is assigned, because the check receives the
            // whole shop. A new shop gets its Wawi access (checked there) in the wizard.
            WawiDbWrong = !newShop && !DataModel.CheckJtlAccess(this);
        }

        public Market Market { get; }
        public UShop UnicornShop { get; }
        public long Id
        {
            get { return UnicornShop.Id; }
        }
        public string Name
        {
            get { return UnicornShop.Name; }
        }
        internal WawiModel Wawi { get; }
        public ShopSettings Settings { get; }
        public string ArticelGridFilter { get; set; } = string.Empty;
        public List<Kategorie> Categories { get; }
        public ConcurrentBag<Artikel> Articles { get; }
        public long ArtikelAktiv
        {
            // Each count walks the bag afresh, so the value can change between reads while other
            // threads add or take articles.
            get { return Articles.Count(x => x.Aktiv); }
        }
        public long ArtikelInaktiv
        {
            get { return Articles.Count(x => !x.Aktiv); }
        }
        public long ArtikelOnline
        {
            get { return Articles.Count(x => x.IsUploaded); }
        }
        public long HighestArtikelWawiId { get { return Articles.Select(x => x.WawiId).DefaultIfEmpty(0).Max(); } }
        /// <summary>
        /// An empty bag gives Highest 0 and Lowest long.MaxValue, so Lowest greater than Highest
        /// means there are no articles. With WawiIds 4 and 9, the results are 9 and 4.
        /// </summary>
        public long LowestArtikelWawiId { get { return Articles.Select(x => x.WawiId).DefaultIfEmpty(long.MaxValue).Min(); } }
        public List<Bestellung> Bestellungen { get; set; } = new List<Bestellung>();
        public AbortReason AbortReason { get; set; } = AbortReason.NotSecified;

        public void CheckConnector(DatabaseConnector wawi)
        {
        }

        public override string ToString()
        {
            return string.Format("{0} ({1},{2})", Name, Id, Market);
        }

        public void ArticlesClear()
        {
            // Takes items one by one until the bag is seen empty, so items added during the loop
            // are removed as well.
            while (!Articles.IsEmpty)
            {
                Artikel _;
                Articles.TryTake(out _);
            }
        }

        public void ArticlesDistinctAdd(Artikel artikelToAdd)
        {
            // Scans the bag by WawiId: the first article with a given WawiId stays, and later ones
            // are ignored.
            if (Articles.Any(x => x.WawiId == artikelToAdd.WawiId))
                return;

            Articles.Add(artikelToAdd);
        }

        public void FindArtikel(string sSearch, HashSet<Features> supportedFeatures, Land steuerRelevantesLand, List<Sprache> allowedLanguages)
        {
            // The search runs before the bag is cleared, so if it throws, the previously loaded
            // articles remain.
            List<Artikel> artikelList = Wawi.FindArtikelKopfsByNameArtNr(Id, Settings, sSearch, supportedFeatures, steuerRelevantesLand, allowedLanguages);
            ArticlesClear();
            foreach (var item in artikelList.DistinctBy(x => x.WawiId))
            {
                ArticlesDistinctAdd(item);
            }
        }
        public long ArtikelMax { get; set; }
        public long CategoriesMax { get; set; }
        public bool CategoriesLoaded { get; set; }
        public List<Filter> ArticleFilter
        {
            get
            {
                // Every read sorts the stored list in place by Position. The caller gets the same
                // list object the field holds, not a copy. List.Sort may reorder entries with
                // equal positions.
                _articleFilter.Sort((x, y) => x.Position.CompareTo(y.Position));
                return _articleFilter;
            }
            set
            {
                // The given list is stored as is, so later changes made through the caller's
                // reference show up here.
                _articleFilter = value;
            }
        }
        public bool AbortLoading { get; set; }
        public bool IsLoading { get; set; }
        public AbortTyp AbortTyp { get; set; }
        public bool WawiDbWrong { get; set; }
        public bool WawiVersionWrong { get; set; }
        public bool ShopCredentialsWrong { get; set; }
        public bool ShopInsteadOfTriggerMissing { get; set; }
    }
}
