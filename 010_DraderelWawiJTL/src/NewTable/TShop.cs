/*
 * Maps rows of the tShop table and manages shop entries that this code tags with a fixed API key,
 * server and password plus a BenutzerWeb value made of a fixed prefix and the caller's shop id.
 * CreateShop inserts a placeholder row when the table is empty. It then inserts or updates the
 * tagged row and attaches customer groups, languages and, when requested, currencies, categories
 * and articles. GetUnicornShopId reverses the tagging by stripping the prefix from BenutzerWeb,
 * and FindAllUnicornShops selects rows by the fixed key and server. DeleteShop removes a shop's
 * category, article and customer-group links before the row itself.
 */
using Draderel.Common.Enums;
using System.Linq;
using System;
using System.Collections.Generic;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Utils;
using Draderel.Wawi.JTL.Procedures;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TShop : WawiTable, ITransformable<WawiShop>
    {
        // ReSharper disable once MemberCanBePrivate.Global
        public enum Columns : int
        {
            ID,
            APIKey,
            Name,
            ServerWeb,
            BenutzerWeb,
            PasswortWeb,
            HttpPut,
            ShopAuftragsNr,
            Gesperrt,
            Firma,
            Angebot,
            Kategorie,
            Typ,
            AlterShop
        }

        public TShop()
            : base(typeof(Columns))
        { }

        public static TShop GetById(DatabaseConnector wawi, long id)
        {
            return wawi.Select<TShop>().Where(Columns.ID, id).ExecuteFirst();
        }

        public static TShop GetByApiKeyBenutzerWeb(DatabaseConnector wawi, string apiKey, string benutzerWeb)
        {
            return wawi.Select<TShop>().Where(Columns.APIKey, apiKey).Where(Columns.BenutzerWeb, benutzerWeb).ExecuteFirst();
        }

        /// <summary>
        /// The shops with the API key that carry a BenutzerWeb value.
        /// </summary>
        public static List<TShop> GetBenutzerWebsByApiKey(DatabaseConnector wawi, string apiKey)
        {
            // The BenutzerWeb check runs in memory after every row with the key has been loaded,
            // not as part of the query.
            return wawi.Select<TShop>().Where(Columns.APIKey, apiKey).Execute().Where(s => TextUtils.HasContent(s.BenutzerWeb)).ToList();
        }

        public static List<TShop> FindAllShops(DatabaseConnector wawi)
        {
            return wawi.Select<TShop>().Execute();
        }

        public override string TableName => "tShop";

        public string APIKey
        {
            get { return (string)this[(int)Columns.APIKey]; }
            set { this[(int)Columns.APIKey] = value; }
        }

        /// <summary>
        /// The setter passes values through TextUtils.Cut with a limit of 255 before storing them,
        /// so names from CreateShop and Rename are shortened the same way.
        /// </summary>
        public string Name
        {
            get { return (string)this[(int)Columns.Name]; }
            // ReSharper disable once AssignNullToNotNullAttribute
            set { this[(int)Columns.Name] = TextUtils.Cut(value, 255, Draderel.Utils.Points.Three, true); }
        }

        public string ServerWeb
        {
            get { return (string)this[(int)Columns.ServerWeb]; }
            set { this[(int)Columns.ServerWeb] = value; }
        }

        public string BenutzerWeb
        {
            get { return (string)this[(int)Columns.BenutzerWeb]; }
            set { this[(int)Columns.BenutzerWeb] = value; }
        }

        public string PasswortWeb
        {
            get { return (string)this[(int)Columns.PasswortWeb]; }
            set { this[(int)Columns.PasswortWeb] = value; }
        }

        /// <summary>
        /// The byte-typed flag and type columns are read through GetValue&lt;byte&gt;. CreateShop
        /// writes fixed values into all of them.
        /// </summary>
        public byte HttpPut
        {
            get { return GetValue<byte>((int)Columns.HttpPut); }
            set { this[(int)Columns.HttpPut] = value; }
        }

        public byte ShopAuftragsNr
        {
            get { return GetValue<byte>((int)Columns.ShopAuftragsNr); }
            set { this[(int)Columns.ShopAuftragsNr] = value; }
        }

        public byte Gesperrt
        {
            get { return GetValue<byte>((int)Columns.Gesperrt); }
            set { this[(int)Columns.Gesperrt] = value; }
        }

        public int Firma
        {
            get { return GetValue<int>((int)Columns.Firma); }
            set { this[(int)Columns.Firma] = value; }
        }

        public byte Angebot
        {
            get { return GetValue<byte>((int)Columns.Angebot); }
            set { this[(int)Columns.Angebot] = value; }
        }

        public int Kategorie
        {
            get { return GetValue<int>((int)Columns.Kategorie); }
            set { this[(int)Columns.Kategorie] = value; }
        }

        public byte Typ
        {
            get { return GetValue<byte>((int)Columns.Typ); }
            set { this[(int)Columns.Typ] = value; }
        }

        public int AlterShop
        {
            get { return GetValue<int>((int)Columns.AlterShop); }
            set { this[(int)Columns.AlterShop] = value; }
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kShop");
            RegisterColumn((int)Columns.APIKey, "cAPIKey");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.ServerWeb, "cServerWeb");
            RegisterColumn((int)Columns.BenutzerWeb, "cBenutzerWeb");
            RegisterColumn((int)Columns.PasswortWeb, "cPasswortWeb");
            RegisterColumn((int)Columns.HttpPut, "nHttpPut");
            RegisterColumn((int)Columns.ShopAuftragsNr, "nShopAuftragsNr");
            RegisterColumn((int)Columns.Gesperrt, "nGesperrt");
            RegisterColumn((int)Columns.Firma, "kFirma");
            RegisterColumn((int)Columns.Angebot, "nAngebot");
            RegisterColumn((int)Columns.Kategorie, "kKategorie");
            RegisterColumn((int)Columns.Typ, "nTyp");
            RegisterColumn((int)Columns.AlterShop, "kAlterShop");
        }

        /// <summary>
        /// These values mark rows as owned by this code. CreateShop writes them, and
        /// FindAllUnicornShops and GetUnicornShopId match on them, so changing any of them stops
        /// existing rows from being recognised.
        /// </summary>
        public static string draderelShopApiKey => "draderel";

        public static string draderelShopServerWeb => "draderel";

        public static string draderelShopBenutzerWebPrefix => "DO_NOT_CHANGE_";

        public static string draderelShopPasswortWeb => "draderel";

        /// <summary>
        /// The WawiShop is constructed with -1 and receives only this row's Id and Name; no other
        /// column is carried over.
        /// </summary>
        public WawiShop Convert()
        {
            WawiShop shop = new WawiShop(-1);
            shop.WawiId = Id;
            shop.Name = Name;
            return shop;
        }

        /// <summary>
        /// A shop id with no row is ignored. Any exception from the load or the update is logged as
        /// a warning instead of being thrown to the caller.
        /// </summary>
        public static void Rename(DatabaseConnector wawi, long shopId, string newName)
        {
            try
            {
                TShop shop = wawi.Select<TShop>().Where(Columns.ID, shopId).ExecuteFirst();
                if (shop == null)
                {
                    return;
                }

                shop.Name = newName;
                wawi.Update(shop).Execute();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Probes ids 1 through 199 with one query each and returns the first id that exists. For
        /// example, if ids 1 and 2 are absent and 3 exists, it returns 3 after three queries. A
        /// result of 0 means no shop exists in that range.
        /// </summary>
        public static long GetStandard(DatabaseConnector wawi)
        {
            for (int i = 1; i < 200; i++)
            {
                var shop = wawi.Select<TShop>().Where(Columns.ID, i).ExecuteFirst();
                if (shop != null)
                {
                    return shop.Id;
                }
            }

            return 0;
        }

        /// <summary>
        /// Kundengruppe wird immer hinzugefügt!
        /// </summary>
        public static WawiShop CreateShop(DatabaseConnector wawi, string name, ShopSettings shopSettings,
            UShop shop, bool addAllArtikelToShop = false, List<Sprache> supportedLanguages = null, List<Waehrung> supportedWaehrungen = null)
        {
            try
            {
                // When tShop has no rows at all, a locked placeholder with "unknown" credentials
                // is inserted first. It is then given customer groups and languages, with a null
                // language list. Any failure in this block is only logged, so creation of the real
                // shop still proceeds.
                if (wawi.AggregateFunction<TShop>().Count(Columns.ID).ExecuteInt64() == 0)
                {
                    TShop tDummyShop = new TShop
                    {
                        APIKey = "unknown",
                        Name = "Dummyshop",
                        ServerWeb = "unknown",
                        BenutzerWeb = "unknown",
                        PasswortWeb = "unknown",
                        HttpPut = 1,
                        ShopAuftragsNr = 0,
                        Gesperrt = 1,
                        Firma = System.Convert.ToInt32(shopSettings.JtlAccess.Company),
                        Angebot = 0,
                        Kategorie = 0,
                        Typ = 0
                    };
                    wawi.Insert(tDummyShop);

                    ExceptionUtils.DoCatched(delegate
                    {
                        TShopKundenGruppe.SetGroupsToShop(wawi, tDummyShop);
                    });

                    ExceptionUtils.DoCatched(delegate
                    {
                        TShopSprache.SetSprachenToShop(wawi, tDummyShop, null);
                    });
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            try
            {
                // Finds the row by the fixed API key and the prefix plus shop.Id; for example,
                // shop.Id 42 gives BenutzerWeb "DO_NOT_CHANGE_42". A matching row is updated in
                // place, so repeated calls for the same id do not add a second row.
                TShop tShop = wawi.Select<TShop>().Where(Columns.APIKey, draderelShopApiKey)
                    .Where(Columns.BenutzerWeb, draderelShopBenutzerWebPrefix + shop.Id).ExecuteFirst();
                bool isNew = false;
                if (tShop == null)
                {
                    tShop = new TShop();
                    isNew = true;
                }

                // Every field is overwritten on both insert and update. The row is locked
                // (Gesperrt 1), gets Typ 3, and takes its Firma from the settings' company value,
                // so earlier manual edits to these columns are replaced.
                tShop.APIKey = draderelShopApiKey;
                tShop.Name = name;
                tShop.ServerWeb = draderelShopServerWeb;
                tShop.BenutzerWeb = draderelShopBenutzerWebPrefix + shop.Id;
                tShop.PasswortWeb = draderelShopPasswortWeb;
                tShop.HttpPut = 1;
                tShop.ShopAuftragsNr = 0;
                tShop.Gesperrt = 1;
                tShop.Firma = System.Convert.ToInt32(shopSettings.JtlAccess.Company);
                tShop.Angebot = 0;
                tShop.Kategorie = 0;
                tShop.Typ = 3;
                if (isNew)
                {
                    wawi.Insert(tShop);
                }
                else
                {
                    wawi.Update(tShop).Execute();
                }

                // Each follow-up step is wrapped separately in ExceptionUtils.DoCatched. Languages
                // are always set, currencies only when a list is given, and categories and
                // articles only when addAllArtikelToShop is true.
                ExceptionUtils.DoCatched(delegate
                {
                    TShopKundenGruppe.SetGroupsToShop(wawi, tShop);
                });

                ExceptionUtils.DoCatched(delegate
                {
                    TShopSprache.SetSprachenToShop(wawi, tShop, supportedLanguages);
                });

                if (supportedWaehrungen != null)
                {
                    ExceptionUtils.DoCatched(delegate
                    {
                        TShopWaehrung.SetWaehrungenToShop(wawi, tShop, supportedWaehrungen);
                    });
                }

                if (addAllArtikelToShop)
                {
                    ExceptionUtils.DoCatched(delegate
                    {
                        Unicorn.AddKategorieShop(wawi, tShop.Id);
                    });

                    ExceptionUtils.DoCatched(delegate
                    {
                        Unicorn.AddArtikelShop(wawi, tShop.Id);
                    });
                }

                // The catch below turns any exception thrown outside the DoCatched wrappers, such
                // as from the lookup, insert or update, into a logged warning and a null result.
                return tShop.Convert();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                return null;
            }
        }

        /// <summary>
        /// Removes category links, article links and customer-group links first, then deletes the
        /// tShop row by this instance's Id last. Each step is wrapped separately in
        /// ExceptionUtils.DoCatched.
        /// </summary>
        public void DeleteShop(DatabaseConnector wawi)
        {
            ExceptionUtils.DoCatched(delegate
            {
                TKategorieShop.DeleteAllKategorie(wawi, this);
            });

            ExceptionUtils.DoCatched(delegate
            {
                TArtikelShop.DeleteAllArtikel(wawi, this);
            });

            ExceptionUtils.DoCatched(delegate
            {
                TShopKundenGruppe.DeleteAllKundengruppen(wawi, this);
            });

            ExceptionUtils.DoCatched(delegate
            {
                wawi.Delete<TShop>().Where(Columns.ID, Id).Execute();
            });
        }

        /// <summary>
        /// Matches on the fixed API key and server value only; the BenutzerWeb prefix is not
        /// checked here.
        /// </summary>
        public static List<TShop> FindAllUnicornShops(DatabaseConnector wawi)
        {
            return wawi.Select<TShop>().Where(Columns.APIKey, draderelShopApiKey)
                .Where(Columns.ServerWeb, draderelShopServerWeb).Execute();
        }

        /// <summary>
        /// Returns 0 in each of these cases: null input, empty BenutzerWeb, a BenutzerWeb that does
        /// not start with the prefix (compared in lower case), an empty remainder, or any
        /// exception.
        /// </summary>
        public static int GetUnicornShopId(TShop tShop)
        {
            try
            {
                if (tShop == null)
                {
                    return 0;
                }

                if (!TextUtils.HasContent(tShop.BenutzerWeb))
                {
                    return 0;
                }

                if (!tShop.BenutzerWeb.ToLower().StartsWith(draderelShopBenutzerWebPrefix.ToLower()))
                {
                    return 0;
                }

                // Replace removes every occurrence of the lower-cased prefix, not only the leading
                // one. For "DO_NOT_CHANGE_42" the remainder is "42", which is passed to
                // TextUtils.ExtractDigitsToInt and then converted to int.
                var rawId = tShop.BenutzerWeb.ToLower().Replace(draderelShopBenutzerWebPrefix.ToLower(),
                    String.Empty);
                if (!TextUtils.HasContent(rawId))
                {
                    return 0;
                }

                return System.Convert.ToInt32(TextUtils.ExtractDigitsToInt(rawId));
            }
            catch
            {
                return 0;
            }
        }
    }
}
