/*
 * Maps the tArtikelShop table, which links articles to shops through cInet, cDelInet, nAktion and
 * nInBearbeitung flags, and offers static helpers that read, add, delete and reschedule those
 * links. GetQuick and GetFull each fetch up to 500 pending rows for a shop and split them by
 * nAktion. The quick set is marked Update or Quick depending on stock, and the full set is marked
 * Insert. SetFinish then passes the processed ids to a stored procedure in chunks.
 * AddArtikelToShop deletes and re-inserts a link, and the bulk adders call it once per active
 * article while reporting progress through a callback.
 */
namespace Draderel.Wawi.JTL.NewTable
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    using Draderel.Common;
    using Draderel.Common.Database;
    using Draderel.Common.Database.Unicorn;
    using Draderel.Common.Interface;
    using Draderel.Common.Logging;
    using Draderel.Common.Utils;
    using Draderel.Utils;
    using Draderel.Wawi.JTL.Table;

    /// <summary>
    /// Rows have no id column and are never cached, so each query below goes to the database and
    /// addresses rows by shop and article.
    /// </summary>
    [Serializable]
    public sealed class TArtikelShop : WawiTable
    {
        /// <summary>
        /// Size passed to Split in SetFinish, so each FinishArtikel call receives at most this many
        /// ids.
        /// </summary>
        public const int Chunksize = 50;

        /// <summary>
        /// Row cap applied with Top in GetQuick and GetFull; rows beyond it are not returned by
        /// that call.
        /// </summary>
        private const int MaximumSelectSize = 500;

        /// <summary>
        /// nAktion values that count as quick work. GetQuick selects rows holding any of them and
        /// GetFull excludes all of them, so a row matches at most one of the two queries.
        /// </summary>
        private static readonly int[] QuickActions = new[] { (int)ActionValue.Insert, (int)ActionValue.Update, (int)ActionValue.Register };

        /// <summary>
        /// The enum positions serve as column indexes for the property accessors and for
        /// RegisterColumns.
        /// </summary>
        public enum Columns
        {
            Artikel,
            Shop,
            Inet,
            DelInet,
            Aktion,
            InBearbeitung
        }

        #region Constructors

        public TArtikelShop()
            : base(typeof(Columns))
        {
        }

        #endregion Constructors

        #region Data Columns

        #region Properties

        public override bool AllowCaching => false;
        public override string TableName => "tArtikelShop";
        public override bool HasId => false;

        public int Artikel
        {
            get { return this.GetValue<int>((int)Columns.Artikel); }
            set { this[(int)Columns.Artikel] = value; }
        }

        public int Shop
        {
            get { return this.GetValue<int>((int)Columns.Shop); }
            set { this[(int)Columns.Shop] = value; }
        }

        public string Inet
        {
            // A plain cast, so a null column value comes back as null rather than throwing.
            get { return (string)this[(int)Columns.Inet]; }
            set { this[(int)Columns.Inet] = value; }
        }

        public string DelInet
        {
            get { return (string)this[(int)Columns.DelInet]; }
            set { this[(int)Columns.DelInet] = value; }
        }

        public int Aktion
        {
            get { return this.GetValue<int>((int)Columns.Aktion); }
            set { this[(int)Columns.Aktion] = value; }
        }

        public bool InBearbeitung
        {
            // Unboxing cast, so a null or non-bool column value throws instead of defaulting to
            // false.
            get { return (bool)this[(int)Columns.InBearbeitung]; }
            set { this[(int)Columns.InBearbeitung] = value; }
        }

        #endregion Properties

        /// <summary>
        /// Binds each enum index to its database column name; the query helpers below refer to
        /// columns only through these indexes.
        /// </summary>
        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.Shop, "kShop");
            RegisterColumn((int)Columns.Inet, "cInet");
            RegisterColumn((int)Columns.DelInet, "cDelInet");
            RegisterColumn((int)Columns.Aktion, "nAktion");
            RegisterColumn((int)Columns.InBearbeitung, "nInBearbeitung");
        }

        #endregion Data Columns

        #region Functions

        /// <summary>
        /// Builds the shop list from links whose cDelInet is 'N', a single space or empty. The
        /// three WhereRaw pieces open and close a parenthesis so the OR group is ANDed with the
        /// article filter. A NULL cDelInet matches none of the comparisons, so such rows are
        /// skipped.
        /// </summary>
        public static List<WawiShop> GetShops(DatabaseConnector wawi, Artikel artikel)
        {
            var list = new List<WawiShop>();

            var result = wawi
                .Select<TArtikelShop>()
                .ExplicitColumns(Columns.Shop)
                .Where(Columns.Artikel, artikel.WawiId)
                .WhereRaw("AND (", Columns.DelInet, " = 'N'")
                .WhereRaw("OR", Columns.DelInet, " = ' '")
                .WhereRaw("OR", Columns.DelInet, " = '')")
                .Execute();

            foreach (var tArtikelShop in result)
            {
                // Only the shop id is known here, so the name is left empty.
                list.Add(new WawiShop(tArtikelShop.Shop, ""));
            }

            // Fallback for negative article ids that found nothing: the query is repeated with the
            // sign flipped, so WawiId -42 looks up kArtikel 42.
            if (list.Count == 0 && artikel.WawiId < 0)
            {
                result = wawi
                    .Select<TArtikelShop>()
                    .ExplicitColumns(Columns.Shop)
                    .Where(Columns.Artikel, artikel.WawiId * -1)
                    .WhereRaw("AND (", Columns.DelInet, " = 'N'")
                    .WhereRaw("OR", Columns.DelInet, " = ' '")
                    .WhereRaw("OR", Columns.DelInet, " = '')")
                    .Execute();

                foreach (var tArtikelShop in result)
                {
                    list.Add(new WawiShop(tArtikelShop.Shop, ""));
                }
            }

            return list;
        }

        /// <summary>
        /// Returns links of the shop whose nAktion is 0. A negative shop id returns an empty list
        /// without querying, and a query error is logged while whatever was already collected is
        /// returned.
        /// </summary>
        public static List<Artikel> GetUntrackedArtikel(DatabaseConnector wawi, WawiShop wawiShop)
        {
            var result = new List<Artikel>();
            if (wawiShop.WawiId < 0)
            {
                return result;
            }

            try
            {
                var list = wawi
                    .Select<TArtikelShop>()
                    .ExplicitColumns(Columns.Artikel)
                    .Where(Columns.Shop, wawiShop.WawiId)
                    .Where(Columns.Aktion, 0)
                    .Execute();

                list?.ForEach(
                    artikel =>
                        {
                            result.Add(new Artikel() { WawiId = artikel.Artikel });
                        });
            }
            catch (Exception exception)
            {
                Log.Warning(exception);
            }

            return result;
        }

        /// <summary>
        /// Collects quick work for a shop: rows with cInet 'Y' and a quick nAktion, capped at
        /// MaximumSelectSize. A negative shop id or a null result yields an empty dictionary, and
        /// any outer error is logged rather than thrown.
        /// </summary>
        public static Dictionary<Artikel, ActionValue> GetQuick(DatabaseConnector wawi, WawiShop wawiShop)
        {
            var result = new Dictionary<Artikel, ActionValue>();
            if (wawiShop.WawiId < 0)
            {
                return result;
            }

            try
            {
                var artikelList = wawi
                    .Select<TArtikelShop>()
                    .Top(MaximumSelectSize)
                    .ExplicitColumns(Columns.Artikel)
                    .Where(Columns.Shop, wawiShop.WawiId)
                    .Where(Columns.Inet, "Y")
                    .WhereOr(Columns.Aktion, QuickActions)
                    .Execute();

                if (artikelList == null)
                {
                    return result;
                }

                foreach (var article in artikelList)
                {
                    var artikel = new Artikel() { WawiId = article.Artikel };

                    TArtikel parent = null;

                    // Only variant rows have VaterArtikel above 0, so parent stays null for
                    // standalone articles and a failed lookup is swallowed.
                    ExceptionUtils.DoCatched(() => parent = wawi
                            .Select<TArtikel>()
                            .ExplicitColumns(TArtikel.Columns.VaterArtikel)
                            .Where(TArtikel.Columns.ID, artikel.WawiId)
                            .Where(TArtikel.Columns.VaterArtikel, ">", 0)
                            .ExecuteFirst());

                    if (parent != null)
                    {
                        artikel.Parent = new Artikel()
                        {
                            WawiId = parent.VaterArtikel
                        };
                    }

                    // Fallback stock used when the lookup below throws, so a failed lookup
                    // classifies the article by 99 instead of aborting.
                    var bestand = new decimal(99);
                    ExceptionUtils.DoCatched(() => bestand = VLagerbestandEx.GetLagerbestand(wawi, artikel));

                    // Stock at or below QuickPrioLimit yields Update, higher stock yields Quick.
                    // For example, with a limit of 5, stock 3 gives Update and the default 99
                    // gives Quick. A failing Add, such as a duplicate key, is swallowed so the
                    // loop continues.
                    ExceptionUtils.DoCatched(
                        () => result.Add(
                            artikel,
                            bestand <= Common.Artikel.QuickPrioLimit ? ActionValue.Update : ActionValue.Quick));
                }
            }
            catch (Exception exception)
            {
                Log.Warning(exception);
            }

            return result;
        }

        /// <summary>
        /// Returns 1000 for a negative shop id without querying; otherwise counts every link of the
        /// shop regardless of flags. Errors are not caught here.
        /// </summary>
        public static long GetArtikelCount(DatabaseConnector wawi, WawiShop wawiShop)
        {
            var result = 1000L;
            if (wawiShop.WawiId < 0)
            {
                return result;
            }

            result = wawi
                .AggregateFunction<TArtikelShop>(0L)
                .Count()
                .Where(Columns.Shop, wawiShop.WawiId)
                .ExecuteInt64();

            return result;
        }

        /// <summary>
        /// Collects rows with cInet 'Y' whose nAktion is none of the quick actions, capped at
        /// MaximumSelectSize, and marks each one Insert with its parent attached when one exists. A
        /// negative shop id, a null result or an error yields what was gathered so far.
        /// </summary>
        public static Dictionary<Artikel, ActionValue> GetFull(DatabaseConnector wawi, WawiShop wawiShop)
        {
            var result = new Dictionary<Artikel, ActionValue>();
            if (wawiShop.WawiId < 0)
            {
                return result;
            }

            try
            {
                var select = wawi
                    .Select<TArtikelShop>()
                    .ExplicitColumns(Columns.Artikel)
                    .Where(Columns.Shop, wawiShop.WawiId)
                    .Where(Columns.Inet, "Y");
                foreach (var quickAction in QuickActions)
                {
                    // The return value is discarded, so this relies on the builder adding the
                    // condition to itself; the three conditions together exclude 2, 3 and the
                    // Register value alike.
                    select.Where(Columns.Aktion, "!=", quickAction);
                }

                select.Top(MaximumSelectSize);

                var artikelList = select.Execute();
                if (artikelList == null)
                {
                    return result;
                }

                foreach (var tArtikelShop in artikelList)
                {
                    TArtikel parent = null;
                    // Unlike GetQuick, this loads the full TArtikel row, although only
                    // VaterArtikel is used.
                    ExceptionUtils.DoCatched(() => parent = wawi
                            .Select<TArtikel>()
                            .Where(TArtikel.Columns.ID, tArtikelShop.Artikel)
                            .Where(TArtikel.Columns.VaterArtikel, ">", 0)
                            .ExecuteFirst());

                    if (parent != null)
                    {
                        ExceptionUtils.DoCatched(
                            () => result.Add(
                                new Artikel()
                                    {
                                        WawiId = tArtikelShop.Artikel,
                                        Parent = new Artikel() { WawiId = parent.VaterArtikel }
                                    },
                                ActionValue.Insert));
                    }
                    else
                    {
                        ExceptionUtils.DoCatched(() => result.Add(new Artikel { WawiId = tArtikelShop.Artikel }, ActionValue.Insert));
                    }
                }
            }
            catch (Exception exception)
            {
                Log.Warning(exception);
            }

            return result;
        }

        /// <summary>
        /// Reports processed article ids back through Procedures.Wawi.FinishArtikel, one call per
        /// chunk. A null or empty list returns at once, and each chunk is retried on its own.
        /// </summary>
        public static void SetFinish(DatabaseConnector wawi, List<long> idList, WawiShop wawiShop)
        {
            if (idList == null || idList.Count == 0)
            {
                return;
            }

            var first = true;

            var chunks = idList.Split(Chunksize);
            foreach (var chunk in chunks)
            {
                try
                {
                    // Joins the chunk into one comma-separated string, which is the form the
                    // procedure call receives.
                    var chunkIds = chunk.Implode(", ", false);

                    // Up to ten attempts per chunk, stopping at the first success. Only the
                    // failure at i == 4 is logged, so other failed attempts leave no trace.
                    for (var i = 0; i < 10; i++)
                    {
                        try
                        {
                            // first only turns false after the first chunk finishes. Its attempts
                            // therefore run without delay, while every attempt on later chunks,
                            // the initial one included, waits one second.
                            if (!first)
                            {
                                Thread.Sleep(1000);
                            }

                            Procedures.Wawi.FinishArtikel(wawi, chunkIds, wawiShop.WawiId);
                            break;
                        }
                        catch (Exception exception)
                        {
                            if (i == 4)
                            {
                                Log.Warning(exception);
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    Log.Warning(exception);
                }

                first = false;
            }
        }

        /// <summary>
        /// Removes every link of the shop and then its queue entries. Each step swallows its own
        /// errors, so the queue cleanup runs even if the table delete fails.
        /// </summary>
        public static void DeleteAllArtikel(DatabaseConnector wawi, TShop tShop)
        {
            ExceptionUtils.DoCatched(() => wawi
                            .Delete<TArtikelShop>()
                            .Where(Columns.Shop, tShop.Id)
                            .Execute());

            ExceptionUtils.DoCatched(() => TQueue.DeleteAllArtikel(wawi, tShop));
        }

        /// <summary>
        /// Same two-step cleanup as DeleteAllArtikel, limited to one article.
        /// </summary>
        public static void DeleteArtikel(DatabaseConnector wawi, TShop tShop, Artikel artikel)
        {
            ExceptionUtils.DoCatched(() => wawi
                            .Delete<TArtikelShop>()
                            .Where(Columns.Shop, tShop.Id)
                            .Where(Columns.Artikel, artikel.WawiId)
                            .Execute());

            ExceptionUtils.DoCatched(() => TQueue.DeleteArtikel(wawi, tShop, artikel));
        }

        /// <summary>
        /// Replaces the article's link with a fresh one that is visible (cInet 'Y'), not marked
        /// deleted, and scheduled with nAktion 1. It then clears the matching deletion record in
        /// the Unicorn store and writes a change log entry. A non-null bestandsLimit appends a note
        /// that the article was reactivated because stock rose above that limit.
        /// </summary>
        public static void AddArtikelToShop(DatabaseConnector wawi, DatabaseConnector unicorn, WawiShop wawiShop, Artikel artikel, UShop uShop, int? bestandsLimit = null)
        {
            // Deleting first means the following insert never meets an existing row for the same
            // shop and article.
            ExceptionUtils.DoCatched(() => DeleteArtikel(wawi, new TShop() { Id = wawiShop.WawiId }, artikel));

            try
            {
                var tArtikelShop = new TArtikelShop()
                    {
                        Shop = Convert.ToInt32(wawiShop.WawiId),
                        Artikel = Convert.ToInt32(artikel.WawiId),
                        Inet = "Y",
                        DelInet = "N",
                        Aktion = 1,
                        InBearbeitung = false
                    };

                wawi.Insert(tArtikelShop);
                // Runs only after a successful insert; if the insert throws, the deletion record
                // stays and the outer catch logs the error.
                UWawiDeletion.Delete(unicorn, wawiShop, artikel, uShop);

                ExceptionUtils.DoCatched(
                    () => TLog.ArticleChanged(
                        wawi,
                        uShop,
                        artikel,
                        $"Artikel zum Webshop {wawiShop.Name.WithFallback(wawiShop.MarketplaceName)} (kShop = {wawiShop.WawiId}) hinzugefügt"
                        + (bestandsLimit != null ? $"(reaktiviert, weil verfügbarer Bestand wieder > {bestandsLimit})" : string.Empty)));
            }
            catch (Exception exception)
            {
                Log.Warning(exception);
            }
        }

        public static void AddAllArtikelToShop(DatabaseConnector wawi, DatabaseConnector unicorn, WawiShop wawiShop, UShop uShop)
        {
            AddAllArtikelToShop(wawi, unicorn, wawiShop, uShop, log => { });
        }

        /// <summary>
        /// Clears every link of the shop, then links each article with cAktiv 'Y' through
        /// AddArtikelToShop. After each article the callback receives int1 as the total and int2 as
        /// the count done, so 300 articles produce 300 calls with int2 running from 1 to 300.
        /// </summary>
        public static void AddAllArtikelToShop(DatabaseConnector wawi, DatabaseConnector unicorn, WawiShop wawiShop, UShop uShop, Action<ActionInterface> log)
        {
            ExceptionUtils.DoCatched(() => DeleteAllArtikel(wawi, new TShop() { Id = wawiShop.WawiId }));

            var all = wawi
                .Select<TArtikel>()
                .Where(TArtikel.Columns.Aktiv, "Y")
                .Execute();

            if (all != null)
            {
                var actionInterface = new ActionInterface { int1 = all.Count, int2 = 0 };
                foreach (var artikel in all)
                {
                    AddArtikelToShop(wawi, unicorn, wawiShop, new Artikel { WawiId = artikel.Id }, uShop);
                    actionInterface.int2++;
                    log(actionInterface);
                }
            }
        }

        public static void AddAllShopArtikelToAnotherShop(DatabaseConnector wawi, DatabaseConnector unicorn, WawiShop wawiShopSource, WawiShop wawiShopTarget, UShop uShop)
        {
            AddAllShopArtikelToAnotherShop(wawi, unicorn, wawiShopSource, wawiShopTarget, uShop, log => { });
        }

        /// <summary>
        /// Clears the target shop, then links to it each active article that GetShops reports as
        /// present and not deleted in the source shop. Progress is reported for every active
        /// article, whether or not it was copied.
        /// </summary>
        public static void AddAllShopArtikelToAnotherShop(DatabaseConnector wawi, DatabaseConnector unicorn, WawiShop wawiShopSource, WawiShop wawiShopTarget, UShop uShop, Action<ActionInterface> log)
        {
            ExceptionUtils.DoCatched(() => DeleteAllArtikel(wawi, new TShop() { Id = wawiShopTarget.WawiId }));

            var all = wawi
                .Select<TArtikel>()
                .Where(TArtikel.Columns.Aktiv, "Y")
                .Execute();

            if (all != null)
            {
                var actionInterface = new ActionInterface { int1 = all.Count, int2 = 0 };
                foreach (var artikel in all)
                {
                    var art = new Artikel { WawiId = artikel.Id };
                    var shops = GetShops(wawi, art);
                    if (shops != null)
                    {
                        if (shops.Any(s => s.WawiId == wawiShopSource.WawiId))
                        {
                            AddArtikelToShop(wawi, unicorn, wawiShopTarget, art, uShop);
                        }
                    }

                    actionInterface.int2++;
                    log(actionInterface);
                }
            }
        }

        public static void ReSheduleShopAllArtikel(DatabaseConnector wawi, WawiShop wawiShop)
        {
            try
            {
                var check = new TArtikelShop();
                // A char inside an interpolation hole prints as itself, so for shop 7 the
                // statement reads UPDATE tArtikelShop SET cInet = 'Y', nAktion = '1' WHERE kShop =
                // 7, using the registered column names.
                var sql =
                    $"UPDATE {check.TableName} SET {check.GetColumnName(Columns.Inet)} = '{'Y'}',"
                    + $" {check.GetColumnName(Columns.Aktion)} = '{'1'}'"
                    + $" WHERE {check.GetColumnName(Columns.Shop)} = {wawiShop.WawiId}";

                // Schedules every link of the shop again in one statement. Errors are logged, not
                // thrown.
                wawi.Execute(sql);
            }
            catch (Exception exception)
            {
                Log.Warning(exception);
            }
        }

        /// <summary>
        /// Same statement as ReSheduleShopAllArtikel with an extra article filter, e.g. WHERE kShop
        /// = 7 AND kArtikel = 42.
        /// </summary>
        public static void ReSheduleShopSpecificArtikel(DatabaseConnector wawi, WawiShop wawiShop, Artikel artikel)
        {
            try
            {
                var check = new TArtikelShop();
                var sql =
                    $"UPDATE {check.TableName} SET {check.GetColumnName(Columns.Inet)} = '{'Y'}',"
                    + $" {check.GetColumnName(Columns.Aktion)} = '{'1'}'"
                    + $" WHERE {check.GetColumnName(Columns.Shop)} = {wawiShop.WawiId}"
                    + $" AND {check.GetColumnName(Columns.Artikel)} = {artikel.WawiId}";

                wawi.Execute(sql);
            }
            catch (Exception exception)
            {
                Log.Warning(exception);
            }
        }

        /// <summary>
        /// True when any link row exists for the pair and false when none exists, whatever its
        /// flags. Null means the query failed and the error was logged.
        /// </summary>
        public static bool? IsShopActive(DatabaseConnector wawi, WawiShop wawiShop, Artikel artikel)
        {
            try
            {
                return wawi
                    .Select<TArtikelShop>()
                    .Where(Columns.Shop, wawiShop.WawiId)
                    .Where(Columns.Artikel, artikel.WawiId)
                    .ExecuteFirst() != null;
            }
            catch (Exception exception)
            {
                Log.Warning(exception);
            }

            return null;
        }

        /// <summary>
        /// Adds shop product URLs to artikel.ArtikelUrls for every unlocked shop of type 0 that
        /// links the article. Null articles and ids of 0 or below are ignored, and errors are
        /// logged per shop and for the whole run.
        /// </summary>
        public static void FindAllJTLShopsForArticle(DatabaseConnector wawi, Artikel artikel)
        {
            try
            {
                if (artikel == null || artikel.WawiId <= 0)
                {
                    return;
                }

                var shops = wawi
                    .Select<TShop>()
                    .ExplicitColumns(TShop.Columns.ID, TShop.Columns.ServerWeb)
                    .Where(TShop.Columns.Gesperrt, 0)
                    .Where(TShop.Columns.Typ, 0)
                    .Execute();

                // Restricts the link query to the ids of the shops found above. A failure here,
                // including a null shop result, ends in the outer catch.
                foreach (var tArtikelShop in wawi
                    .Select<TArtikelShop>()
                    .Where(Columns.Artikel, artikel.WawiId)
                    .WhereIn(Columns.Shop, shops.Select(j => j.Id))
                    .Execute())
                {
                    try
                    {
                        var shop = shops.FirstOrDefault(j => j.Id == tArtikelShop.Shop);
                        if (shop == null)
                        {
                            continue;
                        }

                        var serverWeb = shop.ServerWeb;
                        if (!serverWeb.HasContent())
                        {
                            continue;
                        }

                        // Drops one trailing slash or backslash so the appended path never doubles
                        // the separator.
                        if (serverWeb[serverWeb.Length - 1] == '/' || serverWeb[serverWeb.Length - 1] == '\\')
                        {
                            serverWeb = serverWeb.Substring(0, serverWeb.Length - 1);
                        }

                        var artikelUrl = $"{serverWeb}/index.php?a={artikel.WawiId}";
                        bool? jtlShop = null;
                        // The link cache is consulted first. Only when it does not report true is
                        // the page checked through HtmlUtils, and the outcome is stored in the
                        // cache for either result.
                        DatabaseConnector.DoWithUnicorn(
                            unicorn =>
                                {
                                    jtlShop = ULinkCache.IsJtlShop(unicorn, artikelUrl);
                                    if (jtlShop == true)
                                    {
                                        artikel.ArtikelUrls.Add(artikelUrl);
                                    }
                                    else if (HtmlUtils.isJtlProductPage(artikelUrl))
                                    {
                                        artikel.ArtikelUrls.Add(artikelUrl);
                                        ULinkCache.AddUrl(unicorn, artikelUrl, true, true);
                                    }
                                    else
                                    {
                                        ULinkCache.AddUrl(unicorn, artikelUrl, true, false);
                                    }
                                });
                    }
                    catch (Exception exception)
                    {
                        Log.Warning(exception);
                    }
                }
            }
            catch (Exception exception)
            {
                Log.Warning(exception);
            }
        }
        #endregion Functions
    }
}
