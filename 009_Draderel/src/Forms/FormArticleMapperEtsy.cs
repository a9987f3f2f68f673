/*
 * Opens a form that checks three data sources and then gathers article data from them for
 * matching. The constructor reads connection settings from the Unicorn database and decrypts
 * credentials with Foo. It then probes the Unicorn database, the Wawi database and the Etsy API in
 * turn, and throws if any probe fails. button1_Click pages through Etsy listings of four states,
 * loads Unicorn and Wawi articles, groups the listings by SKU count and looks single-SKU listings
 * up in both article lists. The buttons step through Load, Map and Save by switching which one is
 * enabled, and each query opens and closes its database's connection around itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Authenticators;
using RestSharp.Authenticators.OAuth;
using Draderel.Common.Database.Unicorn;
using Draderel.Data;
using Draderel.Marketplace.Etsy;
using Draderel.Marketplace.Etsy.Models;

namespace Draderel.Forms
{
    public class FormArticleMapperEtsy : Form
    {
        /// <summary>
        /// Created once in the constructor and reused by every Unicorn query. Each query opens it
        /// before running and closes it afterwards, so it is closed between queries.
        /// </summary>
        private readonly SqlConnection _unicornDb;
        /// <summary>
        /// Built from settings stored in the Unicorn database rather than from constructor
        /// arguments, and used the same open-run-close way as _unicornDb.
        /// </summary>
        private readonly SqlConnection _wawiDb;

        /// <summary>
        /// Carries OAuth1 signing and a default language parameter, so every request sent through
        /// it is signed and localised without further setup.
        /// </summary>
        private readonly RestClient _etsyApi;

        /// <summary>
        /// Unicorn shop key, used to filter Unicorn articles in button1_Click.
        /// </summary>
        private readonly int _uniShopId;
        /// <summary>
        /// Wawi shop key parsed from the ShopInsteadOfTrigger setting. It selects shop-specific
        /// Wawi descriptions.
        /// </summary>
        private readonly int _wawiShopId;
        /// <summary>
        /// Set only after the Etsy shop lookup in the constructor succeeds; otherwise the
        /// constructor throws before assigning these.
        /// </summary>
        private readonly long _etsyUserId;
        private readonly long _etsyShopId;

        /// <summary>
        /// Envelope that Etsy v2 responses are deserialized into, with the payload in results. The
        /// lowercase property names line up with the JSON keys, and Newtonsoft also matches names
        /// case-insensitively.
        /// </summary>
        public class EtsyResult<T>
        {
            public int count { get; set; }
            public IReadOnlyList<T> results { get; set; }
            /// <summary>
            /// Prefixed with @ because params is a C# keyword; the JSON key stays "params".
            /// </summary>
            public Dictionary<string, object> @params { get; set; }
            public string type { get; set; }
            public Pagination pagination { get; set; }
        }

        /// <summary>
        /// Paging block of an Etsy response. The listing loops don't read it; they page using count
        /// instead.
        /// </summary>
        public class Pagination
        {
            public int Effective_Limit { get; set; }
            public int Effective_Offset { get; set; }
            /// <summary>
            /// Typed as object so that either a number or a JSON null deserializes without error.
            /// </summary>
            public object Next_Offset { get; set; }
            public int Effective_Page { get; set; }
            public object Next_Page { get; set; }
        }

        /// <summary>
        /// Each of the three probes must succeed, or construction throws and the form is never
        /// shown.
        /// </summary>
        public FormArticleMapperEtsy(Draderel.Data.Shop shop, UnicornLogin unicornLogin)
        {
            InitializeComponent();

            // All buttons start disabled; only a successful set of probes turns on Load.
            button1.Enabled = false;
            button2.Enabled = false;
            button3.Enabled = false;


            var unicornLoginBuilder = new SqlConnectionStringBuilder
            {
                DataSource = unicornLogin.Instance,
                InitialCatalog = unicornLogin.Database,
                UserID = unicornLogin.User,
                Password = unicornLogin.Password,
                ConnectTimeout = unicornLogin.ConnectionTimeout
            };

            _unicornDb = new SqlConnection(unicornLoginBuilder.ConnectionString);



            DateTime unicornDateTime;

            // Probe query: a successful GETDATE round trip proves the credentials and instance
            // work, and the returned time also feeds the enable check at the end of the
            // constructor.
            using (var cmd = new SqlCommand("SELECT GETDATE()", _unicornDb))
            {
                cmd.Connection.Open();

                var result = cmd.ExecuteScalar();

                if (result != null && result != DBNull.Value)
                {
                    try
                    {
                        unicornDateTime = (DateTime)result;

                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
                else
                {
                    // A null or DBNull result aborts construction with a bare Exception.
                    throw new Exception();
                }

                cmd.Connection.Close();
            }



            // WAWI LOGIN

            var wawiShopSettingDict = new Dictionary<string, string>();

            // Loads the JtlAccess group plus the ShopInsteadOfTrigger key for this shop. These
            // rows supply the Wawi connection and shop id.
            using (var cmd = new SqlCommand("SELECT cKey, cValue FROM tEinstellungenShop WHERE kShopId = @parShopId AND (cGroup = 'JtlAccess' OR cKey = 'ShopInsteadOfTrigger')", _unicornDb))
            {
                cmd.Parameters.AddWithValue("@parShopId", shop.UnicornShop.Id);

                cmd.Connection.Open();

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Dictionary.Add throws on a duplicate key, so two rows with the same cKey
                        // abort the constructor. A null cKey also throws.
                        wawiShopSettingDict.Add(Get<string>(reader[0]), Get<string>(reader[1]));
                    }
                }

                cmd.Connection.Close();
            }

            // Each key read here must exist, or the indexer throws KeyNotFoundException. User and
            // Password are stored as hex ciphertext and pass through Foo; Instance and Database
            // are used as stored. ConnectionTimeout must parse as an int.
            var wawiLoginBuilder = new SqlConnectionStringBuilder
            {
                DataSource = wawiShopSettingDict["Instance"],
                InitialCatalog = wawiShopSettingDict["Database"],
                UserID = Foo(wawiShopSettingDict["User"]),
                Password = Foo(wawiShopSettingDict["Password"]),
                ConnectTimeout = int.Parse(wawiShopSettingDict["ConnectionTimeout"])
            };

            _wawiDb = new SqlConnection(wawiLoginBuilder.ConnectionString);


            DateTime wawiDateTime;

            // Same probe as for Unicorn, now against the Wawi instance.
            using (var cmd = new SqlCommand("SELECT GETDATE()", _wawiDb))
            {
                cmd.Connection.Open();

                var result = cmd.ExecuteScalar();

                if (result != null && result != DBNull.Value)
                {
                    try
                    {
                        wawiDateTime = (DateTime)result;

                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
                else
                {
                    throw new Exception();
                }

                cmd.Connection.Close();
            }

            _uniShopId = (int)shop.UnicornShop.Id;
            // int.Parse throws if the setting is missing or not numeric, which also aborts
            // construction.
            _wawiShopId = Int32.Parse(wawiShopSettingDict["ShopInsteadOfTrigger"]);


            // ETSY LOGIN

            var etsyShopSettingDict = new Dictionary<string, string>();

            // Second settings read for the Etsy side: the ShopAccess group holds the OAuth token
            // pair, and EtsyUserid and EtsyShopId identify the account and shop.
            using (var cmd = new SqlCommand("SELECT cKey, cValue FROM tEinstellungenShop WHERE kShopId = @parShopId " +
                "AND (cGroup = 'ShopAccess' OR cKey = 'EtsyUserid' OR cKey = 'EtsyShopId')", _unicornDb))
            {
                cmd.Parameters.AddWithValue("@parShopId", shop.UnicornShop.Id);

                cmd.Connection.Open();

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        etsyShopSettingDict.Add(Get<string>(reader[0]), Get<string>(reader[1]));
                    }
                }

                cmd.Connection.Close();
            }

            // The consumer key and secret are fixed literals. The permanent token and secret come
            // from settings and are decrypted with Foo before signing with HMAC-SHA1.
            _etsyApi = new RestClient("https://openapi.etsy.com/v2/")
            {
                Authenticator = OAuth1Authenticator.ForProtectedResource(
                    "YOUR_ETSY_API_KEY",
                    "YOUR_ETSY_SHARED_SECRET",
                    Foo(etsyShopSettingDict["PermanentToken"]),
                    Foo(etsyShopSettingDict["PermanentSecret"]),
                    OAuthSignatureMethod.HmacSha1)

            };
            // A default parameter is appended to every request sent through _etsyApi, including
            // the listing requests in button1_Click.
            _etsyApi.AddDefaultParameter

                ("language",
                "de");

            DateTime etsyDateTime;

            // Acts as the Etsy probe: the user's shops are listed, and the configured shop must be
            // among them.
            var getShopRequest = new RestRequest($"users/{etsyShopSettingDict["EtsyUserid"]}/shops");
            var getShopResponse = _etsyApi.Get(getShopRequest);

            if (getShopResponse.IsSuccessful)
            {
                var result = JsonConvert.DeserializeObject<EtsyResult<Draderel.Marketplace.Etsy.Models.Shop>>(getShopResponse.Content);
                // The shop id is parsed from settings for each comparison; a non-numeric value
                // throws FormatException.
                var etsyShop = result.results.FirstOrDefault(x => x.shop_id == Int64.Parse(etsyShopSettingDict["EtsyShopId"]));

                if (etsyShop != null)
                {
                    // creation_tsz is in Unix seconds, so a value of 86400 becomes one day after
                    // the epoch.
                    etsyDateTime = DateTimeOffset.FromUnixTimeSeconds((long)etsyShop.creation_tsz).DateTime;

                    _etsyUserId = Int64.Parse(etsyShopSettingDict["EtsyUserid"]);
                    _etsyShopId = Int64.Parse(etsyShopSettingDict["EtsyShopId"]);

                }
                else
                {
                    // Thrown when the user has no shop with the configured id, and on a failed
                    // HTTP response below.
                    throw new Exception();
                }
            }
            else
            {
                throw new Exception();
            }

            // Load is enabled only when all three probe times are set. Any failed probe has
            // already thrown, so the time checks are the last gate.
            button1.Enabled = unicornDateTime != default && wawiDateTime != default && etsyDateTime != default;
        }


        private void button1_Click(object sender, EventArgs e)
        {
            #region Etsy
            // One entry per listing. skus is the listing's SKU array, and inventories holds
            // (product id, product SKU, converted price) per inventory product, or null when the
            // listing has no Inventory.
            var etsyList = new List<(long id, string[] skus, string title, string state, float price, string url, IEnumerable<(long productId, string productSku, decimal productPrice)> inventories)>();

            #region Active

            var activeRequest = new RestRequest($"shops/{_etsyShopId}/listings/active");
            activeRequest.AddParameter("offset", 0);
            activeRequest.AddParameter("limit", 100);
            activeRequest.AddParameter("fields", "listing_id,sku,title,state,price,url");
            // Asks Etsy to embed each listing's inventory products, which supply the inventories
            // tuple element.
            activeRequest.AddParameter("includes", $"Inventory/products");

            int offset = 0;
            int count;

            do
            {
                // The same request object is reused for every page, so its offset parameter is
                // found and overwritten rather than added again.
                var offsetParameter = activeRequest.Parameters.Find(x => x.Name == "offset");
                // The post-increment uses the old page number. Pages 0, 1, 2 request offsets 0,
                // 100, 200, and offset then holds the number of pages fetched.
                offsetParameter.Value = offset++ * 100;

                var activeResponse = _etsyApi.Get(activeRequest);

                if (activeResponse.IsSuccessful)
                {
                    var activeResult = JsonConvert.DeserializeObject<EtsyResult<Listing>>(activeResponse.Content);
                    // count is the total number of active listings reported by Etsy, not the size
                    // of this page.
                    count = activeResult.count;

                    etsyList.AddRange(

                        activeResult.results
                        .Select(l =>
                        (l.listing_id,
                        l.sku,
                        l.title,
                        l.state,
                        l.price,
                        l.url,
                        l.Inventory != null ? l.Inventory.products.Select(p => (p.product_id, p.sku, (decimal)EtsyHelpers.ToUnicornPrice(p.offerings.FirstOrDefault()?.price))) : null))
                        );
                }
                else
                {
                    // Any failed page abandons the whole load and returns, discarding listings
                    // already gathered. Load stays enabled, so the user can try again.
                    MessageBox.Show("listings/active did not work");
                    return;
                }

            } while (count > offset * 100);

            #endregion

            #region Draft

            var draftRequest = new RestRequest($"shops/{_etsyShopId}/listings/draft");
            draftRequest.AddParameter("offset", 0);
            draftRequest.AddParameter("limit", 100);
            // Unlike the other three listing requests, no includes parameter is sent here.
            draftRequest.AddParameter("fields", "listing_id,sku,title,state,price,url");

            // The counter is reset because it still holds the page count from the previous state's
            // loop.
            offset = 0;

            do
            {
                var offsetParameter = draftRequest.Parameters.Find(x => x.Name == "offset");
                offsetParameter.Value = offset++ * 100;

                var draftResponse = _etsyApi.Get(draftRequest);

                if (draftResponse.IsSuccessful)
                {
                    var draftResult = JsonConvert.DeserializeObject<EtsyResult<Listing>>(draftResponse.Content);
                    count = draftResult.count;

                    etsyList.AddRange(

                                draftResult.results
                                .Select(l =>
                                (l.listing_id,
                                l.sku,
                                l.title,
                                l.state,
                                l.price,
                                l.url,
                                l.Inventory != null ? l.Inventory.products.Select(p => (p.product_id, p.sku, (decimal)EtsyHelpers.ToUnicornPrice(p.offerings.FirstOrDefault()?.price))) : null))
                                );
                }
                else
                {
                    MessageBox.Show("listings/draft did not work");
                    return;
                }

            } while (count > offset * 100);


            #endregion

            #region Expired

            // Same paging scheme as for active listings, this time for expired listings.
            var expiredRequest = new RestRequest($"shops/{_etsyShopId}/listings/expired");
            expiredRequest.AddParameter("offset", 0);
            expiredRequest.AddParameter("limit", 100);
            expiredRequest.AddParameter("fields", "listing_id,sku,title,state,price,url");
            expiredRequest.AddParameter("includes", $"Inventory/products");

            offset = 0;

            do
            {
                var offsetParameter = expiredRequest.Parameters.Find(x => x.Name == "offset");
                offsetParameter.Value = offset++ * 100;

                var expiredResponse = _etsyApi.Get(expiredRequest);

                if (expiredResponse.IsSuccessful)
                {
                    var expiredResult = JsonConvert.DeserializeObject<EtsyResult<Listing>>(expiredResponse.Content);

                    count = expiredResult.count;

                    etsyList.AddRange(

                        expiredResult.results
                        .Select(l =>
                        (l.listing_id,
                        l.sku,
                        l.title,
                        l.state,
                        l.price,
                        l.url,
                        l.Inventory != null ? l.Inventory.products.Select(p => (p.product_id, p.sku, (decimal)EtsyHelpers.ToUnicornPrice(p.offerings.FirstOrDefault()?.price))) : null))
                        );
                }
                else
                {
                    MessageBox.Show("listings/expired did not work");
                    return;
                }

            } while (count > offset * 100);

            #endregion

            #region Inactive

            // Same paging scheme again, for inactive listings; their results are appended to the
            // same etsyList.
            var inactiveRequest = new RestRequest($"shops/{_etsyShopId}/listings/inactive");
            inactiveRequest.AddParameter("offset", 0);
            inactiveRequest.AddParameter("limit", 100);
            inactiveRequest.AddParameter("fields", "listing_id,sku,title,state,price,url");
            inactiveRequest.AddParameter("includes", $"Inventory/products");

            offset = 0;

            do
            {
                var offsetParameter = inactiveRequest.Parameters.Find(x => x.Name == "offset");
                offsetParameter.Value = offset++ * 100;

                var inactiveResponse = _etsyApi.Get(inactiveRequest);

                if (inactiveResponse.IsSuccessful)
                {
                    var inactiveResult = JsonConvert.DeserializeObject<EtsyResult<Listing>>(inactiveResponse.Content);

                    count = inactiveResult.count;

                    etsyList.AddRange(

                        inactiveResult.results
                        .Select(l =>
                        (l.listing_id,
                        l.sku,
                        l.title,
                        l.state,
                        l.price,
                        l.url,
                        l.Inventory != null ? l.Inventory.products.Select(p => (p.product_id, p.sku, (decimal)EtsyHelpers.ToUnicornPrice(p.offerings.FirstOrDefault()?.price))) : null))
                        );
                }
                else
                {
                    MessageBox.Show("listings/inactive did not work");
                    return;
                }

            } while (count > offset * 100);

            #endregion


            // Listing count after all four states is written to the console only.
            Console.WriteLine(etsyList.Count);

            #endregion

            #region Unicorn
            // 0  int tArtikel.kId
            // 1  int tArtikel.kBestand
            // 2  decimal tArtikel.fFinalPreis
            // 3  int tArtikel.kWawiArtId
            // 4  int tArtikel.kSubWawiArtId
            // 5  string tArtikel.cArtNr
            // 6  string tArtikel.cEan
            // 7  string tArtikel.cShopArtId
            // 8  string tArtikel.cShopSubArtId
            // 9  string tArtikel.cShopArtSku
            // 10 string tArtikel.cShopSubArtSku
            // 11 string tArtikel.cOption1
            // 12 string tArtikel.cOption2
            var unicornList = new List<(int tArtikelId, int tArtikelStock, decimal tArtikelPrice, int tArtikelWawiArtId, int tArtikelWawiSubArtId, string tArtikelArtNr, string tArtikelEan, (string tArtikelShopArtId, string tArtikelShopSubArtId, string tArtikelShopArtSku, string tArtikelShopSubArtSku, string tArtikelOption1, string tArtikelOption2) stuff)>();

            // Column order must match the index list above, because values are read by position.
            using (var cmd = new SqlCommand("SELECT kId, kBestand, fFinalPreis, kWawiArtId, kSubWawiArtId, cArtNr, cEan, cShopArtId, cShopSubArtId, cShopArtSku, cShopSubArtSku, cOption1, cOption2 " +
                "FROM tArtikel WHERE cType = 'Artikel' AND kShopId = @parShopId", _unicornDb))
            {
                cmd.Parameters.AddWithValue("@parShopId", _uniShopId);

                cmd.Connection.Open();

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Get<T> unboxes with a direct cast, so each column's database type must
                        // match T exactly. For example, a non-int column read as int throws
                        // InvalidCastException.
                        unicornList.Add((Get<int>(reader[0]), Get<int>(reader[1]), Get<decimal>(reader[2]), Get<int>(reader[3]), Get<int>(reader[4]), Get<string>(reader[5]), Get<string>(reader[6]),
                            (Get<string>(reader[7]), Get<string>(reader[8]), Get<string>(reader[9]), Get<string>(reader[10]), Get<string>(reader[11]), Get<string>(reader[12]))));
                    }
                }

                cmd.Connection.Close();
            }

            Console.WriteLine(unicornList.Count);
            #endregion

            #region Wawi
            // 0 int tArtikel.kArtikel
            // 1 decimal tArtikel.nLagerbestand
            // 2 decimal tArtikel.fVKNetto
            // 3 string tArtikel.cArtNr
            // 4 string tArtikel.cBarcode
            // 5 int tArtikel.kVaterArtikel
            // 6 string tArtikelBeschreibung.cName
            var wawiList = new List<(int kArtikel, decimal nLagerbestand, decimal fNetto, string cArtNr, string cBarcode, int kVaterArtikel, string cName, (string cBeschreibung, string cKurzBeschreibung) b)>();

            // Only description rows in language 1 are kept: rows with platform 1 and shop 0, plus
            // rows for this Wawi shop. An article with both kinds of rows therefore appears twice.
            using (var cmd = new SqlCommand("SELECT a.kArtikel, a.nLagerbestand, a.fVKNetto, a.cArtNr, a.cBarcode, a.kVaterArtikel, ab.cName, ab.cBeschreibung, ab.cKurzBeschreibung FROM tArtikel a " +
                "LEFT OUTER JOIN tArtikelBeschreibung ab ON a.kArtikel = ab.kArtikel WHERE ab.kSprache = 1 AND((kPlattform = 1 AND kShop = 0) OR kShop = @parShop)", _wawiDb))
            {
                // _wawiShopId comes from the ShopInsteadOfTrigger setting read in the constructor.
                cmd.Parameters.AddWithValue("@parShop", _wawiShopId);

                cmd.Connection.Open();

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        wawiList.Add((Get<int>(reader[0]), Get<decimal>(reader[1]), Get<decimal>(reader[2]), Get<string>(reader[3]), Get<string>(reader[4]), Get<int>(reader[5]), Get<string>(reader[6]),
                            (Get<string>(reader[7]), Get<string>(reader[8]))));
                    }
                }

                cmd.Connection.Close();
            }

            Console.WriteLine(wawiList.Count);
            #endregion

            // GroupBy is deferred, so this grouping is computed only when enumerated.
            var etsyT = etsyList.GroupBy(l => GetSkuCount(l));


            // Lists of listings with more than one SKU and with no SKUs. Both are built eagerly by
            // ToList.
            var etsyNotEmpty = etsyList.Where(l => l.skus.Length > 1).ToList();
            var etsyEmpty = etsyList.Where(l => l.skus.Length == 0).ToList();

            // Key is Zero, One or More from GetSkuCount. A listing with a null skus array throws
            // when the key is computed.
            var etsyGroup = etsyList.GroupBy(l => GetSkuCount(l));


            foreach (IGrouping<SkuCount, (long id, string[] skus, string title, string state, float price, string url, IEnumerable<(long productId, string productSku, decimal productPrice)> inventories)> group in etsyGroup)
            {

                switch (group.Key)
                {
                    case SkuCount.Zero:
                        break;

                    case SkuCount.One:
                        foreach (var l in group)
                        {
                            // Single can't throw here, because the One group holds only listings
                            // with exactly one SKU.
                            var sku = l.skus.Single();

                            // Counts Unicorn articles whose article number equals the SKU exactly.
                            // The comparison is case-sensitive, and a null article number never
                            // matches.
                            var uniCount = unicornList.FindAll(x => x.tArtikelArtNr == sku).Count;

                            // Several rows can match, either from duplicate description rows of
                            // one article or from different articles sharing the number.
                            var wawiA = wawiList.FindAll(x => x.cArtNr == sku);

                            if (wawiA.Count > 0)
                            {
                                // wawi article with that sku found
                                if (wawiA.Select(x => x.kArtikel).Distinct().Count() == 1)
                                {
                                    // True when some Unicorn article is already linked to that
                                    // Wawi article through its Wawi article id.
                                    var x = unicornList.Where(u => u.tArtikelWawiArtId == wawiA[0].kArtikel).Any();
                                }

                            }
                        }
                        break;

                    case SkuCount.More:
                        break;



                }
            }

            // Advances the button sequence: Load is switched off and Map on. Map and Save only
            // move this sequence forward.
            button1.Enabled = false;
            button2.Enabled = true;
            button3.Enabled = false;
        }

        /// <summary>
        /// The tuple is passed as dynamic, and Item2 is its second element, the skus array. The
        /// member is resolved at run time, so a tuple without Item2 fails only when this runs.
        /// </summary>
        private static SkuCount GetSkuCount(dynamic fuck)
        {
            switch (fuck.Item2.Length)
            {
                case 0: return SkuCount.Zero;

                case 1: return SkuCount.One;

                default: return SkuCount.More;
            }
        }

        /// <summary>
        /// Grouping key: Zero and More get no matching work in button1_Click; only One is looked
        /// up.
        /// </summary>
        private enum SkuCount
        {
            Zero,
            One,
            More,
        }





        private void button2_Click(object sender, EventArgs e)
        {
            // Map only hands on to Save.
            button1.Enabled = false;
            button2.Enabled = false;
            button3.Enabled = true;
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // Save ends the sequence with every button disabled, so the form must be reopened to
            // start again.
            button1.Enabled = false;
            button2.Enabled = false;
            button3.Enabled = false;
        }

        /// <summary>
        /// Turns null and DBNull into default(T), e.g. 0 for int and null for string. Any other
        /// value is unboxed directly and must already be of type T.
        /// </summary>
        private static T Get<T>(object o) => (o != null && o != DBNull.Value) ? (T)o : default;

        /// <summary>
        /// Reverses the stored form of a setting: hex text becomes bytes, which are decrypted with
        /// AES-128 in CBC mode and PKCS7 padding, and the plaintext is read as UTF-8.
        /// </summary>
        private static string Foo(string data)
        {
            // Each pair of hex digits becomes one byte, so "0A1B" gives {0x0A, 0x1B}. An odd
            // trailing character is dropped because the length is halved with integer division.
            byte[] bytes = new byte[data.Length / 2];

            for (int i = 0; i < data.Length / 2; i++)
            {
                var startIndex = i * 2;
                // A non-hex pair throws FormatException.
                bytes[i] = byte.Parse(data.Substring(startIndex, 2),
                    System.Globalization.NumberStyles.HexNumber);
            }

            // A 128-bit block size makes Rijndael equal to AES. The key and IV are the ASCII bytes
            // of fixed 16-character strings, so the same input always decrypts the same way.
            using (var algorithm = new RijndaelManaged
            {
                KeySize = 128,
                BlockSize = 128,
                Key = Encoding.ASCII.GetBytes("YOUR_AES_KEY_16B"),
                IV = Encoding.ASCII.GetBytes("YOUR_AES_IV_16BY"),
                Mode = CipherMode.CBC,
                Padding = PaddingMode.PKCS7
            })
            using (var decryptor = algorithm.CreateDecryptor(algorithm.Key, algorithm.IV))
            using (var ms = new System.IO.MemoryStream(bytes))
            using (var cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read))
            using (var sr = new System.IO.StreamReader(cs, Encoding.UTF8))
            {
                // Decryption happens as the reader pulls data. Wrong key material or corrupt input
                // surfaces here as a CryptographicException when the padding check fails.
                return sr.ReadToEnd();
            }
        }

        /// <summary>
        /// Disposes designer components, then defers to the base Form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code


        /// <summary>
        /// Designer layout: three fixed-size buttons stacked in one column, each wired to its click
        /// handler, in a fixed-border window without an icon.
        /// </summary>
        private void InitializeComponent()
        {
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(283, 10);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "Load";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(283, 68);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 1;
            this.button2.Text = "Map";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(283, 126);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(75, 23);
            this.button3.TabIndex = 2;
            this.button3.Text = "Save";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // FormArticleMapperEtsy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(370, 161);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "FormArticleMapperEtsy";
            this.ShowIcon = false;
            this.Text = "🦄 Alex\'s Auto Mapper";
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Designer container; Dispose releases it when it is set.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private Button button1;
        private Button button2;
        private Button button3;
    }
}
