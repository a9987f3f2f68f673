/*
 * Typed accessors over one shop's settings, which are held as named entries in the data inherited
 * from SettingsBase. Each property reads its key through one of the inherited getters, sometimes
 * with a fallback value as the second argument, and writes it back through SetSetting, SetMapping,
 * SetListSetting or SetCustomSetting. The property bodies call only these inherited helpers.
 * Loading and saving go through the static Load and Save methods, which hand the whole object to
 * SettingsConnector. Two nested groups, the Wawi connection and the marketplace credentials, are
 * kept under their own group names in the same data, and the Wawi group is filled with defaults
 * the first time it is read. The nested enums give the allowed values of the option properties,
 * and a lazy, process-wide check tells whether the running program contains a Windows service
 * type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Settings.Access;

namespace Draderel.Common.Settings
{
    /// <summary>
    /// Settings of one shop (table tEinstellungenShop): group "Settings" for the options, "JtlAccess"
    /// for the Wawi connection and "ShopAccess" for the marketplace credentials.
    /// </summary>
    [Serializable]
    public class ShopSettings : SettingsBase
    {
        /// <summary>
        /// Values for CompleteUpdateIntervall. The members take the numbers 0 to 3 in declaration
        /// order, so inserting a member before Quarterly would shift the number of every member
        /// after it.
        /// </summary>
        public enum CompleteUpdateIntervallEnum
        {
            None,
            Weekly,
            Monthly,
            Quarterly
        }

        /// <summary>
        /// Values for KonfigartikelMode, numbered 0 (Off) to 4 (ART_MIN) by position. The mixed
        /// naming styles are the member names as they stand, and any code matching on those names
        /// has to use them exactly.
        /// </summary>
        public enum KonfigartikelModeEnum
        {
            Off,
            Ignore,
            Export,
            ART_SIMPLE,
            ART_MIN
        }

        /// <summary>
        /// Values for LogisticanPickup, numbered 0 (None) to 5 (DisabledPickup) by position. The
        /// per-weekday pickup flags further down are separate bool keys and are not members of this
        /// enum.
        /// </summary>
        public enum LogisticanPickupEnum
        {
            None,
            Today,
            NextDay,
            NextButOneDay,
            Specific,
            DisabledPickup
        }

        /// <summary>
        /// Values for UseMarketplaceOrderIdStrategy, numbered 0 (FromShop) to 6 (One2Many). This
        /// enum is stored under its own key, separate from the bool UseMarketplaceOrderId, and
        /// nothing in this class ties the two together.
        /// </summary>
        public enum UseMarketplaceOrderIdStrategyEnum
        {
            FromShop,
            FromMarketplace,
            Use_MarketplaceOrderId,
            MarketplaceOrderIdOnly,
            MakeUnique,
            One2One,
            One2Many
        }

        /// <summary>
        /// Values for VarkombiBildReihenfolge. ErstVaterDannKind is 0 and ErstKindDannVater is 1,
        /// and the two aliases below share those numbers. Because of this, Enum.ToString or
        /// Enum.GetName on 0 or 1 may return either name of the pair, so any code that compares
        /// names instead of values can see either one.
        /// </summary>
        public enum VarkombiBildReihenfolgeEnum
        {
            ErstVaterDannKind,
            ErstKindDannVater,
            // The names the picture check sorts by (ascending picture source: own pictures before the variants').
            AscendingByStatus = ErstVaterDannKind,
            DescendingByStatus = ErstKindDannVater,
            /// <summary>
            /// This member follows the explicit DescendingByStatus = ErstKindDannVater (1), so it
            /// takes 1 + 1 = 2. The aliases add no new numbers.
            /// </summary>
            VARKOMBIATTRIBUT
        }

        /// <summary>
        /// Values for BestellungArt, numbered 0 (normal) to 5 (AllOrders) in declaration order.
        /// </summary>
        public enum BestellungArtEnum
        {
            normal,
            beideStattEnd,
            editableOrders,
            WartendUndFreigegebene,
            KeinePruefung,
            AllOrders
        }

        /// <summary>
        /// Group name under which the Wawi connection is stored in GetData(). The JtlAccess getter
        /// tests for this same string before reading, so both places must use the same value.
        /// </summary>
        private const string JtlAccessGroup = "JtlAccess";

        /// <summary>
        /// Group name for the marketplace credentials that Access reads and writes.
        /// </summary>
        private const string ShopAccessGroup = "ShopAccess";

        /// <summary>
        /// True unless the program is a Windows service: options guarded by it are changed only from
        /// the user interface.
        /// </summary>
        private static readonly Lazy<bool> isUserInterface = new Lazy<bool>(() =>
        {
            // The factory runs once per process, on the first call to IsAllowed. Lazy<T>'s default
            // thread-safe mode lets only one thread run it. If an exception is not caught here,
            // Lazy<T> caches it and throws it again on every later access.
            try
            {
                // GetEntryAssembly returns null when the process was started from unmanaged code.
                // The check below counts that case as a user interface.
                var entry = Assembly.GetEntryAssembly();
                // If any type in the entry assembly derives from ServiceBase, the result is false.
                // For example, an assembly with one ServiceBase subclass among fifty other types
                // gives false.
                return entry == null || !entry.GetTypes().Any(t => typeof(ServiceBase).IsAssignableFrom(t));
            }
            catch (ReflectionTypeLoadException e)
            {
                // If some types fail to load, GetTypes throws instead. e.Types then holds the
                // types that did load, with null in place of each failed one. The nulls are
                // skipped and only the loaded types are checked, so a service type that itself
                // failed to load is not counted.
                return !e.Types.Any(t => t != null && typeof(ServiceBase).IsAssignableFrom(t));
            }
        });

        /// <summary>
        /// An instance method that reads only the static lazy value, so every ShopSettings object
        /// in the process gets the same answer.
        /// </summary>
        public bool IsAllowed() => isUserInterface.Value;

        /// <summary>
        /// This is the common pattern for a bool option: GetBoolSetting with no fallback, so a
        /// missing key reads as that helper's own default. The flags further down that pass true as
        /// a second argument read as true when their key is missing.
        /// </summary>
        public bool AlwaysSetAsCompleteVersendet
        {
            get { return GetBoolSetting("AlwaysSetAsCompleteVersendet"); }
            set { SetSetting("AlwaysSetAsCompleteVersendet", value); }
        }

        public bool AppendEmulatedVakoNames
        {
            get { return GetBoolSetting("AppendEmulatedVakoNames"); }
            set { SetSetting("AppendEmulatedVakoNames", value); }
        }

        /// <summary>
        /// Stored independently of DontSendStorno and of the stock options. Nothing in this class
        /// checks these flags against each other.
        /// </summary>
        public bool AutoStornoOnStockout
        {
            get { return GetBoolSetting("AutoStornoOnStockout"); }
            set { SetSetting("AutoStornoOnStockout", value); }
        }

        public bool ConsiderStockPolicy
        {
            get { return GetBoolSetting("ConsiderStockPolicy"); }
            set { SetSetting("ConsiderStockPolicy", value); }
        }

        /// <summary>
        /// A plain bool key. It is stored separately from ShopAktiv and from
        /// MarketCredentialFailureCount, and this class does not update any of them when another
        /// one changes.
        /// </summary>
        public bool CredentialFailureShopWasActiveBefore
        {
            get { return GetBoolSetting("CredentialFailureShopWasActiveBefore"); }
            set { SetSetting("CredentialFailureShopWasActiveBefore", value); }
        }

        public bool DontSendStorno
        {
            get { return GetBoolSetting("DontSendStorno"); }
            set { SetSetting("DontSendStorno", value); }
        }

        /// <summary>
        /// Passes true as the fallback, so a shop that never saved this key reads it as enabled,
        /// unlike most flags around it.
        /// </summary>
        public bool EnableRequestHash
        {
            get { return GetBoolSetting("EnableRequestHash", true); }
            set { SetSetting("EnableRequestHash", value); }
        }

        /// <summary>
        /// String options read through GetSetting with no fallback. HeaderHash and the nullable
        /// date properties in this class check this result against null, which they use as the sign
        /// of a missing key.
        /// </summary>
        public string ExternalMarketplaceOrderIdSuffix
        {
            get { return GetSetting("ExternalMarketplaceOrderIdSuffix"); }
            set { SetSetting("ExternalMarketplaceOrderIdSuffix", value); }
        }

        public string FileWatcherPatch
        {
            get { return GetSetting("FileWatcherPatch"); }
            set { SetSetting("FileWatcherPatch", value); }
        }

        public bool InvoiceUpload
        {
            get { return GetBoolSetting("InvoiceUpload"); }
            set { SetSetting("InvoiceUpload", value); }
        }

        public bool LoadCrossSellings
        {
            get { return GetBoolSetting("LoadCrossSellings"); }
            set { SetSetting("LoadCrossSellings", value); }
        }

        /// <summary>
        /// A long stored through GetIntSetting with no fallback, so a missing key reads as that
        /// helper's default.
        /// </summary>
        public long MaximumStock
        {
            get { return GetIntSetting("MaximumStock"); }
            set { SetSetting("MaximumStock", value); }
        }

        public bool NurElternBilder
        {
            get { return GetBoolSetting("NurElternBilder"); }
            set { SetSetting("NurElternBilder", value); }
        }

        public bool OnlySetCompleteVersendetOrders
        {
            get { return GetBoolSetting("OnlySetCompleteVersendetOrders"); }
            set { SetSetting("OnlySetCompleteVersendetOrders", value); }
        }

        public bool PushErrorToWawi
        {
            get { return GetBoolSetting("PushErrorToWawi"); }
            set { SetSetting("PushErrorToWawi", value); }
        }

        public bool RechnungInWawiErzeugen
        {
            get { return GetBoolSetting("RechnungInWawiErzeugen"); }
            set { SetSetting("RechnungInWawiErzeugen", value); }
        }

        public string RechnungsDateiLokalPathToStore
        {
            get { return GetSetting("RechnungsDateiLokalPathToStore"); }
            set { SetSetting("RechnungsDateiLokalPathToStore", value); }
        }

        public bool RechnungsFileHerunterladen
        {
            get { return GetBoolSetting("RechnungsFileHerunterladen"); }
            set { SetSetting("RechnungsFileHerunterladen", value); }
        }

        public bool RefundUpload
        {
            get { return GetBoolSetting("RefundUpload"); }
            set { SetSetting("RefundUpload", value); }
        }

        public bool RemoveShopFromFather
        {
            get { return GetBoolSetting("RemoveShopFromFather"); }
            set { SetSetting("RemoveShopFromFather", value); }
        }

        public bool RetourenAnMPUebertragen
        {
            get { return GetBoolSetting("RetourenAnMPUebertragen"); }
            set { SetSetting("RetourenAnMPUebertragen", value); }
        }

        /// <summary>
        /// A missing key reads as 100.
        /// </summary>
        public long ShopActivationLimit
        {
            get { return GetIntSetting("ShopActivationLimit", 100); }
            set { SetSetting("ShopActivationLimit", value); }
        }

        /// <summary>
        /// The fallback of 0 is passed explicitly here. The activation limit above falls back to
        /// 100 instead.
        /// </summary>
        public long ShopDeactivationLimit
        {
            get { return GetIntSetting("ShopDeactivationLimit", 0); }
            set { SetSetting("ShopDeactivationLimit", value); }
        }

        public bool UseKategorieSort
        {
            get { return GetBoolSetting("UseKategorieSort"); }
            set { SetSetting("UseKategorieSort", value); }
        }

        public bool UsePlayground
        {
            get { return GetBoolSetting("UsePlayground"); }
            set { SetSetting("UsePlayground", value); }
        }

        public bool UseShopBackgroundWorker
        {
            get { return GetBoolSetting("UseShopBackgroundWorker"); }
            set { SetSetting("UseShopBackgroundWorker", value); }
        }

        /// <summary>
        /// First of five tiers. Each tier pairs a long from GetIntSetting with a double "UpTo"
        /// value from GetDoubleSetting. All ten keys are independent, so nothing here makes the
        /// UpTo bounds rise from tier 1 to tier 5.
        /// </summary>
        public long DefaultShippingFul1
        {
            get { return GetIntSetting("DefaultShippingFul1"); }
            set { SetSetting("DefaultShippingFul1", value); }
        }

        /// <summary>
        /// The bound for tier 1 is read as a double, so fractional values keep their fraction. This
        /// differs from the long values of the tier itself.
        /// </summary>
        public double DefaultShippingFul1UpTo
        {
            get { return GetDoubleSetting("DefaultShippingFul1UpTo"); }
            set { SetSetting("DefaultShippingFul1UpTo", value); }
        }

        public long DefaultShippingFul2
        {
            get { return GetIntSetting("DefaultShippingFul2"); }
            set { SetSetting("DefaultShippingFul2", value); }
        }

        public double DefaultShippingFul2UpTo
        {
            get { return GetDoubleSetting("DefaultShippingFul2UpTo"); }
            set { SetSetting("DefaultShippingFul2UpTo", value); }
        }

        public long DefaultShippingFul3
        {
            get { return GetIntSetting("DefaultShippingFul3"); }
            set { SetSetting("DefaultShippingFul3", value); }
        }

        public double DefaultShippingFul3UpTo
        {
            get { return GetDoubleSetting("DefaultShippingFul3UpTo"); }
            set { SetSetting("DefaultShippingFul3UpTo", value); }
        }

        public long DefaultShippingFul4
        {
            get { return GetIntSetting("DefaultShippingFul4"); }
            set { SetSetting("DefaultShippingFul4", value); }
        }

        public double DefaultShippingFul4UpTo
        {
            get { return GetDoubleSetting("DefaultShippingFul4UpTo"); }
            set { SetSetting("DefaultShippingFul4UpTo", value); }
        }

        /// <summary>
        /// The last of the five tiers. There is no sixth key, so code that loops over tiers stops
        /// at 5.
        /// </summary>
        public long DefaultShippingFul5
        {
            get { return GetIntSetting("DefaultShippingFul5"); }
            set { SetSetting("DefaultShippingFul5", value); }
        }

        public double DefaultShippingFul5UpTo
        {
            get { return GetDoubleSetting("DefaultShippingFul5UpTo"); }
            set { SetSetting("DefaultShippingFul5UpTo", value); }
        }

        /// <summary>
        /// A nullable date whose absence is stored as a missing key rather than as a stored null.
        /// </summary>
        public DateTime? RetourenStartdate
        {
            // Reads the key twice: first the raw string is checked for null, then it is parsed
            // through GetDateTimeSettings. A missing key gives null, and a stored date comes back
            // as that DateTime.
            get { return GetSetting("RetourenStartdate") == null ? (DateTime?)null : GetDateTimeSettings("RetourenStartdate"); }
            set
            {
                // Clearing removes the key, so the next read takes the null branch above.
                // ShopDeactivationDateTime follows the same pattern, while NextCompleteUpdate
                // passes the nullable value on unchanged.
                if (value.HasValue)
                    SetSetting("RetourenStartdate", value.Value);
                else
                    RemoveSetting("RetourenStartdate");
            }
        }

        /// <summary>
        /// Builds the settings for one shop from an open connection by delegating to
        /// SettingsConnector.LoadSettings.
        /// </summary>
        public static ShopSettings Load(DatabaseConnector unicorn, UShop shop) => SettingsConnector.LoadSettings(unicorn, shop);

        /// <summary>
        /// Passes the arguments on in the order SettingsConnector.SaveSettings expects, with user
        /// moved before shop. forceRefresh defaults to false.
        /// </summary>
        public static void Save(DatabaseConnector unicorn, UShop shop, ShopSettings settings, string user, bool forceRefresh = false)
        {
            SettingsConnector.SaveSettings(unicorn, user, shop, settings, forceRefresh);
        }

        /// <summary>
        /// For callers without a connection. It opens one through DatabaseConnector.DoWithUnicorn
        /// and runs the other overload inside it, so the save happens within that call.
        /// </summary>
        public static void Save(UShop shop, ShopSettings settings, string user, bool forceRefresh = false)
        {
            DatabaseConnector.DoWithUnicorn(unicorn => Save(unicorn, shop, settings, user, forceRefresh));
        }

        /// <summary>
        /// The Wawi connection of the shop, sharing this object's data; a shop without one gets the
        /// JTLAccess defaults stored first.
        /// </summary>
        public JTLAccess JtlAccess
        {
            get
            {
                // Testing the key before reading means a shop with no stored connection still gets
                // an object back. The test uses presence only, so a group that is present is never
                // replaced here, whatever it holds.
                if (!GetData().ContainsKey(JtlAccessGroup))
                {
                    // Reading writes: after the first read of a shop without this group, a default
                    // JTLAccess is part of the data that a later Save hands on.
                    SetGroup(JtlAccessGroup, new JTLAccess());
                }

                return GetGroup<JTLAccess>(JtlAccessGroup);
            }
            // Replaces the whole group under the same name. Holders of an object returned by an
            // earlier read are not given the new one.
            set { SetGroup(JtlAccessGroup, value); }
        }

        /// <summary>
        /// The marketplace credentials; callers view them as their type with To&lt;T&gt;().
        /// </summary>
        public MarketAccess Access
        {
            // No default is stored here, unlike JtlAccess. What a shop without credentials gets
            // back is decided by GetGroup.
            get { return GetGroup<MarketAccess>(ShopAccessGroup); }
            set { SetGroup(ShopAccessGroup, value); }
        }

        /// <summary>
        /// Texts of the feedback manager (group "FeedbackSettings"); viewed as FeedbackSettings.
        /// </summary>
        public SettingsBase FeedbackSettings => GetGroup<SettingsBase>("FeedbackSettings");

        public long ArticleDetailsFromShop
        {
            get { return GetIntSetting("ArticleDetailsFromShop"); }
            set { SetSetting("ArticleDetailsFromShop", value); }
        }

        public long BenachrichtigungLastLieferschein
        {
            get { return GetIntSetting("BenachrichtigungLastLieferschein"); }
            set { SetSetting("BenachrichtigungLastLieferschein", value); }
        }

        public string BenachrichtigungEMailFrom
        {
            get { return GetSetting("BenachrichtigungEMailFrom"); }
            set { SetSetting("BenachrichtigungEMailFrom", value); }
        }

        /// <summary>
        /// Getter and setter both pass true as the extra argument, as do the mail password, the
        /// Icecat password and the two API keys below. Plain string options pass nothing.
        /// </summary>
        public string BenachrichtigungEMailMailLogin
        {
            get { return GetSetting("BenachrichtigungEMailMailLogin", true); }
            set { SetSetting("BenachrichtigungEMailMailLogin", value, true); }
        }

        public string BenachrichtigungEMailMailPass
        {
            get { return GetSetting("BenachrichtigungEMailMailPass", true); }
            set { SetSetting("BenachrichtigungEMailMailPass", value, true); }
        }

        /// <summary>
        /// A missing key reads as 25, the standard SMTP port.
        /// </summary>
        public long BenachrichtigungEMailMailPort
        {
            get { return GetIntSetting("BenachrichtigungEMailMailPort", 25); }
            set { SetSetting("BenachrichtigungEMailMailPort", value); }
        }

        public string BenachrichtigungEMailMailServer
        {
            get { return GetSetting("BenachrichtigungEMailMailServer"); }
            set { SetSetting("BenachrichtigungEMailMailServer", value); }
        }

        public string BenachrichtigungEMailMessageHtml
        {
            get { return GetSetting("BenachrichtigungEMailMessageHtml"); }
            set { SetSetting("BenachrichtigungEMailMessageHtml", value); }
        }

        public string BenachrichtigungEMailMessagePlain
        {
            get { return GetSetting("BenachrichtigungEMailMessagePlain"); }
            set { SetSetting("BenachrichtigungEMailMessagePlain", value); }
        }

        public string BenachrichtigungEMailMessageSubject
        {
            get { return GetSetting("BenachrichtigungEMailMessageSubject"); }
            set { SetSetting("BenachrichtigungEMailMessageSubject", value); }
        }

        /// <summary>
        /// Stored apart from the HTML and plain message texts. This class does not check that the
        /// text matching the flag is filled in.
        /// </summary>
        public bool BenachrichtigungEMailUseHtml
        {
            get { return GetBoolSetting("BenachrichtigungEMailUseHtml"); }
            set { SetSetting("BenachrichtigungEMailUseHtml", value); }
        }

        /// <summary>
        /// A missing key reads as true, so the check is on unless it was turned off and saved.
        /// </summary>
        public bool CheckBestellungen
        {
            get { return GetBoolSetting("CheckBestellungen", true); }
            set { SetSetting("CheckBestellungen", value); }
        }

        public bool CheckExpiredListingsEveryDay
        {
            get { return GetBoolSetting("CheckExpiredListingsEveryDay"); }
            set { SetSetting("CheckExpiredListingsEveryDay", value); }
        }

        /// <summary>
        /// Read through GetEnumSetting with CompleteUpdateIntervallEnum. The date of the next run
        /// is kept separately in NextCompleteUpdate, and this class does not derive one from the
        /// other.
        /// </summary>
        public CompleteUpdateIntervallEnum CompleteUpdateIntervall
        {
            get { return GetEnumSetting<CompleteUpdateIntervallEnum>("CompleteUpdateIntervall"); }
            set { SetSetting("CompleteUpdateIntervall", value); }
        }

        public bool DebitorActive
        {
            get { return GetBoolSetting("DebitorActive"); }
            set { SetSetting("DebitorActive", value); }
        }

        public string DebitorFestesSammelkonto
        {
            get { return GetSetting("DebitorFestesSammelkonto"); }
            set { SetSetting("DebitorFestesSammelkonto", value); }
        }

        /// <summary>
        /// Numeric method choices kept as long. Their meaning is not decided in this class.
        /// </summary>
        public long DebitorMethod
        {
            get { return GetIntSetting("DebitorMethod"); }
            set { SetSetting("DebitorMethod", value); }
        }

        public long DebitorSammelkontenMethod
        {
            get { return GetIntSetting("DebitorSammelkontenMethod"); }
            set { SetSetting("DebitorSammelkontenMethod", value); }
        }

        /// <summary>
        /// A string-to-string map read through GetSsMapping and written whole through SetMapping.
        /// Replacing the property replaces every entry at once.
        /// </summary>
        public Dictionary<string, string> DebitorSammelkontenZahlungsarten
        {
            get { return GetSsMapping("DebitorSammelkontenZahlungsarten"); }
            set { SetMapping("DebitorSammelkontenZahlungsarten", value); }
        }

        public bool DeepLAutomaticActive
        {
            get { return GetBoolSetting("DeepLAutomaticActive"); }
            set { SetSetting("DeepLAutomaticActive", value); }
        }

        public List<string> DeepLStopwords
        {
            // Each stored element is turned into a string with ToString. Null elements stay null
            // because of the ?. operator. For example, stored elements "und", null give the list
            // ["und", null].
            get { return GetListSetting("DeepLStopwords").Select(x => x?.ToString()).ToList(); }
            // The strings are passed as objects for SetListSetting. Assigning null passes null on
            // instead of an empty list.
            set { SetListSetting("DeepLStopwords", value?.Cast<object>().ToList()); }
        }

        /// <summary>
        /// Falls back to DateTime.MinValue, which is earlier than any real time, when the key is
        /// missing.
        /// </summary>
        public DateTime DeepLSuppressedUntil
        {
            get { return GetDateTimeSettings("DeepLSuppressedUntil", DateTime.MinValue); }
            set { SetSetting("DeepLSuppressedUntil", value); }
        }

        public long DefaultShipping
        {
            get { return GetIntSetting("DefaultShipping"); }
            set { SetSetting("DefaultShipping", value); }
        }

        public bool DeleteNotUnicornPictures
        {
            get { return GetBoolSetting("DeleteNotUnicornPictures"); }
            set { SetSetting("DeleteNotUnicornPictures", value); }
        }

        public long DeliveryTimeShopAddition
        {
            get { return GetIntSetting("DeliveryTimeShopAddition"); }
            set { SetSetting("DeliveryTimeShopAddition", value); }
        }

        public bool DisallowWawiInvoiceCreation
        {
            get { return GetBoolSetting("DisallowWawiInvoiceCreation"); }
            set { SetSetting("DisallowWawiInvoiceCreation", value); }
        }

        public List<Sprache> DisallowedLanguages
        {
            // When nothing is stored, a fresh empty list is returned but not kept. Items added to
            // it are lost unless the list is assigned back through the setter.
            get { return GetCustomSetting<List<Sprache>>("DisallowedLanguages") ?? new List<Sprache>(); }
            set { SetCustomSetting("DisallowedLanguages", value); }
        }

        public bool DontUpdateWhoMadeIsSupply
        {
            get { return GetBoolSetting("DontUpdateWhoMadeIsSupply"); }
            set { SetSetting("DontUpdateWhoMadeIsSupply", value); }
        }

        public bool FindUrlInDesc
        {
            get { return GetBoolSetting("FindUrlInDesc"); }
            set { SetSetting("FindUrlInDesc", value); }
        }

        public bool FirstImageIsClean
        {
            get { return GetBoolSetting("FirstImageIsClean"); }
            set { SetSetting("FirstImageIsClean", value); }
        }

        public bool ForceEmulatedVakos
        {
            get { return GetBoolSetting("ForceEmulatedVakos"); }
            set { SetSetting("ForceEmulatedVakos", value); }
        }

        /// <summary>
        /// A plain bool key, stored independently of the other vako and child-listing flags.
        /// </summary>
        public bool ForceSerial
        {
            get { return GetBoolSetting("ForceSerial"); }
            set { SetSetting("ForceSerial", value); }
        }

        public bool ForwardPriorityOrders
        {
            get { return GetBoolSetting("ForwardPriorityOrders"); }
            set { SetSetting("ForwardPriorityOrders", value); }
        }

        /// <summary>
        /// The first of four grid carrier strings, numbered 1 to 4. UseGrid is stored under its own
        /// key, and this class does not check the two against each other.
        /// </summary>
        public string GridCarrier1
        {
            get { return GetSetting("GridCarrier1"); }
            set { SetSetting("GridCarrier1", value); }
        }

        public string GridCarrier2
        {
            get { return GetSetting("GridCarrier2"); }
            set { SetSetting("GridCarrier2", value); }
        }

        public string GridCarrier3
        {
            get { return GetSetting("GridCarrier3"); }
            set { SetSetting("GridCarrier3", value); }
        }

        public string GridCarrier4
        {
            get { return GetSetting("GridCarrier4"); }
            set { SetSetting("GridCarrier4", value); }
        }

        public string IcecatFullPassword
        {
            // Read and written with the extra true argument, like the other credential-like
            // strings. The matching user name is a plain string without that argument.
            get { return GetSetting("IcecatFullPassword", true); }
            set { SetSetting("IcecatFullPassword", value, true); }
        }

        public string IcecatFullUsername
        {
            get { return GetSetting("IcecatFullUsername"); }
            set { SetSetting("IcecatFullUsername", value); }
        }

        public string IcecatLastCheck
        {
            get { return GetSetting("IcecatLastCheck"); }
            set { SetSetting("IcecatLastCheck", value); }
        }

        public string IcecatPreferedLanguage
        {
            get { return GetSetting("IcecatPreferedLanguage"); }
            set { SetSetting("IcecatPreferedLanguage", value); }
        }

        /// <summary>
        /// Reads and writes the key "KatalogdatenUpdateIntervall", the same key as the
        /// KatalogdatenUpdateIntervall property. Setting either property therefore changes what the
        /// other one returns.
        /// </summary>
        public string IcecatUpdateIntervall
        {
            get { return GetSetting("KatalogdatenUpdateIntervall"); }
            set { SetSetting("KatalogdatenUpdateIntervall", value); }
        }

        public bool InheritAttributeToParent
        {
            get { return GetBoolSetting("InheritAttributeToParent"); }
            set { SetSetting("InheritAttributeToParent", value); }
        }

        public string JTLWorkflowAssemblyPath
        {
            get { return GetSetting("JTLWorkflowAssemblyPath"); }
            set { SetSetting("JTLWorkflowAssemblyPath", value); }
        }

        public bool Katalogdaten
        {
            get { return GetBoolSetting("Katalogdaten"); }
            set { SetSetting("Katalogdaten", value); }
        }

        /// <summary>
        /// Read through GetEnumSetting with KonfigartikelModeEnum.
        /// </summary>
        public KonfigartikelModeEnum KonfigartikelMode
        {
            get { return GetEnumSetting<KonfigartikelModeEnum>("KonfigartikelMode"); }
            set { SetSetting("KonfigartikelMode", value); }
        }

        public Sprache Language
        {
            // Has no fallback, unlike the list-valued custom settings, so a missing key gives
            // whatever GetCustomSetting returns.
            get { return GetCustomSetting<Sprache>("Language"); }
            set { SetCustomSetting("Language", value); }
        }

        public DateTime LastSearchNewArtikel
        {
            // Falls back to DateTime.MinValue, so a comparison against the current time treats a
            // shop that never searched as overdue.
            get { return GetDateTimeSettings("LastSearchNewArtikel", DateTime.MinValue); }
            set { SetSetting("LastSearchNewArtikel", value); }
        }

        public List<List<TimeSpan[]>> LazyTimeSpans
        {
            // Each of these schedules is a list of lists of TimeSpan arrays. When nothing is
            // stored, a new empty outer list is returned and not kept. Callers must assign the
            // changed structure back for it to be saved. OrderTimeSpans, AddOnlyTimeSpans and
            // ErrorTimeSpans follow the same shape.
            get { return GetCustomSetting<List<List<TimeSpan[]>>>("LazyTimeSpans") ?? new List<List<TimeSpan[]>>(); }
            set { SetCustomSetting("LazyTimeSpans", value); }
        }

        public List<List<TimeSpan[]>> QuickTimeSpans
        {
            get { return GetCustomSetting<List<List<TimeSpan[]>>>("QuickTimeSpans") ?? new List<List<TimeSpan[]>>(); }
            set { SetCustomSetting("QuickTimeSpans", value); }
        }

        public List<List<TimeSpan[]>> OrderTimeSpans
        {
            get { return GetCustomSetting<List<List<TimeSpan[]>>>("OrderTimeSpans") ?? new List<List<TimeSpan[]>>(); }
            set { SetCustomSetting("OrderTimeSpans", value); }
        }

        public List<List<TimeSpan[]>> AddOnlyTimeSpans
        {
            get { return GetCustomSetting<List<List<TimeSpan[]>>>("AddOnlyTimeSpans") ?? new List<List<TimeSpan[]>>(); }
            set { SetCustomSetting("AddOnlyTimeSpans", value); }
        }

        public bool LoadMerkmale
        {
            get { return GetBoolSetting("LoadMerkmale"); }
            set { SetSetting("LoadMerkmale", value); }
        }

        public List<string> LogisticanAllowedLogistiker
        {
            // The same element conversion as DeepLStopwords: each stored element goes through
            // ToString, nulls stay null, and a null assignment passes null on.
            get { return GetListSetting("LogisticanAllowedLogistiker").Select(x => x?.ToString()).ToList(); }
            set { SetListSetting("LogisticanAllowedLogistiker", value?.Cast<object>().ToList()); }
        }

        public bool LogisticanClearWeight
        {
            get { return GetBoolSetting("LogisticanClearWeight"); }
            set { SetSetting("LogisticanClearWeight", value); }
        }

        public bool LogisticanConsiderWorkstation
        {
            get { return GetBoolSetting("LogisticanConsiderWorkstation"); }
            set { SetSetting("LogisticanConsiderWorkstation", value); }
        }

        public LogisticanPickupEnum LogisticanPickup
        {
            // Read through GetEnumSetting with LogisticanPickupEnum. The weekday flags below are
            // separate keys, and this property does not select among them.
            get { return GetEnumSetting<LogisticanPickupEnum>("LogisticanPickup"); }
            set { SetSetting("LogisticanPickup", value); }
        }

        public bool LogisticanPickupNextMonday
        {
            // Monday to Friday fall back to true, so a missing key counts as a pickup day.
            get { return GetBoolSetting("LogisticanPickupNextMonday", true); }
            set { SetSetting("LogisticanPickupNextMonday", value); }
        }

        public bool LogisticanPickupNextTuesday
        {
            get { return GetBoolSetting("LogisticanPickupNextTuesday", true); }
            set { SetSetting("LogisticanPickupNextTuesday", value); }
        }

        public bool LogisticanPickupNextWednesday
        {
            get { return GetBoolSetting("LogisticanPickupNextWednesday", true); }
            set { SetSetting("LogisticanPickupNextWednesday", value); }
        }

        public bool LogisticanPickupNextThursday
        {
            get { return GetBoolSetting("LogisticanPickupNextThursday", true); }
            set { SetSetting("LogisticanPickupNextThursday", value); }
        }

        public bool LogisticanPickupNextFriday
        {
            get { return GetBoolSetting("LogisticanPickupNextFriday", true); }
            set { SetSetting("LogisticanPickupNextFriday", value); }
        }

        public bool LogisticanPickupNextSaturday
        {
            // Saturday passes no fallback, unlike Monday to Friday, so it reads as
            // GetBoolSetting's own default. There is no Sunday key.
            get { return GetBoolSetting("LogisticanPickupNextSaturday"); }
            set { SetSetting("LogisticanPickupNextSaturday", value); }
        }

        public bool LogisticanSetWeightMinimum100Gramm
        {
            get { return GetBoolSetting("LogisticanSetWeightMinimum100Gramm"); }
            set { SetSetting("LogisticanSetWeightMinimum100Gramm", value); }
        }

        public bool LogisticanShowWeight
        {
            // Falls back to true, like the weekday flags, so weight display is on until it is
            // turned off.
            get { return GetBoolSetting("LogisticanShowWeight", true); }
            set { SetSetting("LogisticanShowWeight", value); }
        }

        public List<long> AllowedVersandarten
        {
            // Each stored element is converted to long with Convert.ChangeType. For example, "7"
            // becomes 7, 7.5 rounds to 8 and 6.5 rounds to 6, using round-half-to-even. A null
            // element throws InvalidCastException, and a non-numeric string throws
            // FormatException, which fails the whole read.
            get { return GetListSetting("AllowedVersandarten").Select(x => (long)Convert.ChangeType(x, typeof(long))).ToList(); }
            // Each long is boxed to object for SetListSetting. A null list is passed on as null.
            set { SetListSetting("AllowedVersandarten", value?.Cast<object>().ToList()); }
        }

        public long MarketCredentialFailureCount
        {
            get { return GetIntSetting("MarketCredentialFailureCount"); }
            set { SetSetting("MarketCredentialFailureCount", value); }
        }

        public int MinDurationBetweenAllCals
        {
            // GetIntSetting's result is narrowed to int. Outside a checked context, a stored value
            // beyond int's range wraps around instead of failing.
            get { return (int)GetIntSetting("MinDurationBetweenAllCals"); }
            set { SetSetting("MinDurationBetweenAllCals", value); }
        }

        public long NeukundenKundengruppe
        {
            get { return GetIntSetting("NeukundenKundengruppe"); }
            set { SetSetting("NeukundenKundengruppe", value); }
        }

        public long PreisAusKundengruppe
        {
            get { return GetIntSetting("PreisAusKundengruppe"); }
            set { SetSetting("PreisAusKundengruppe", value); }
        }

        public DateTime? NextCompleteUpdate
        {
            get { return GetSetting("NextCompleteUpdate") == null ? (DateTime?)null : GetDateTimeSettings("NextCompleteUpdate"); }
            // The nullable value is passed to SetSetting unchanged, so what clearing does depends
            // on how SetSetting stores null. RetourenStartdate removes its key instead. The getter
            // treats a missing raw value as null.
            set { SetSetting("NextCompleteUpdate", value); }
        }

        /// <summary>
        /// The No-prefixed flags from here to NoVakoChildListingDescAdd are each their own key.
        /// None of them reads or changes another.
        /// </summary>
        public bool NoAbnahmeintervall
        {
            get { return GetBoolSetting("NoAbnahmeintervall"); }
            set { SetSetting("NoAbnahmeintervall", value); }
        }

        public bool NoEan
        {
            get { return GetBoolSetting("NoEan"); }
            set { SetSetting("NoEan", value); }
        }

        public bool NoErscheinungsdatum
        {
            get { return GetBoolSetting("NoErscheinungsdatum"); }
            set { SetSetting("NoErscheinungsdatum", value); }
        }

        public bool NoGrundpreisImTitel
        {
            get { return GetBoolSetting("NoGrundpreisImTitel"); }
            set { SetSetting("NoGrundpreisImTitel", value); }
        }

        public bool NoHan
        {
            get { return GetBoolSetting("NoHan"); }
            set { SetSetting("NoHan", value); }
        }

        public bool NoHerkunftsland
        {
            get { return GetBoolSetting("NoHerkunftsland"); }
            set { SetSetting("NoHerkunftsland", value); }
        }

        public bool NoHersteller
        {
            get { return GetBoolSetting("NoHersteller"); }
            set { SetSetting("NoHersteller", value); }
        }

        public bool NoHtml
        {
            get { return GetBoolSetting("NoHtml"); }
            set { SetSetting("NoHtml", value); }
        }

        public bool NoIsbn
        {
            get { return GetBoolSetting("NoIsbn"); }
            set { SetSetting("NoIsbn", value); }
        }

        public bool NoMeta
        {
            get { return GetBoolSetting("NoMeta"); }
            set { SetSetting("NoMeta", value); }
        }

        public bool NoMindestbestellmenge
        {
            get { return GetBoolSetting("NoMindestbestellmenge"); }
            set { SetSetting("NoMindestbestellmenge", value); }
        }

        public bool NoPictureChanges
        {
            get { return GetBoolSetting("NoPictureChanges"); }
            set { SetSetting("NoPictureChanges", value); }
        }

        public long NoStockPolicyDefaultStock
        {
            get { return GetIntSetting("NoStockPolicyDefaultStock"); }
            set { SetSetting("NoStockPolicyDefaultStock", value); }
        }

        public bool NoTaric
        {
            get { return GetBoolSetting("NoTaric"); }
            set { SetSetting("NoTaric", value); }
        }

        public bool NoUpc
        {
            get { return GetBoolSetting("NoUpc"); }
            set { SetSetting("NoUpc", value); }
        }

        public bool NoUvp
        {
            get { return GetBoolSetting("NoUvp"); }
            set { SetSetting("NoUvp", value); }
        }

        public bool NoVakoChildListing
        {
            get { return GetBoolSetting("NoVakoChildListing"); }
            set { SetSetting("NoVakoChildListing", value); }
        }

        public bool NoVakoChildListingDescAdd
        {
            get { return GetBoolSetting("NoVakoChildListingDescAdd"); }
            set { SetSetting("NoVakoChildListingDescAdd", value); }
        }

        /// <summary>
        /// A numeric key kept as long with no fallback.
        /// </summary>
        public long OrderAsShop
        {
            get { return GetIntSetting("OrderAsShop"); }
            set { SetSetting("OrderAsShop", value); }
        }

        public long OrderColor
        {
            // A missing key reads as 16777215, which is 0xFFFFFF, all 24 low bits set.
            get { return GetIntSetting("OrderColor", 16777215); }
            set { SetSetting("OrderColor", value); }
        }

        public long PremiumShipping
        {
            get { return GetIntSetting("PremiumShipping"); }
            set { SetSetting("PremiumShipping", value); }
        }

        public bool RemoveTransparency
        {
            get { return GetBoolSetting("RemoveTransparency"); }
            set { SetSetting("RemoveTransparency", value); }
        }

        public long RootKategorie
        {
            get { return GetIntSetting("RootKategorie"); }
            set { SetSetting("RootKategorie", value); }
        }

        public bool RunSetDeleteOnce
        {
            get { return GetBoolSetting("RunSetDeleteOnce"); }
            set { SetSetting("RunSetDeleteOnce", value); }
        }

        public bool SearchNewArtikel
        {
            get { return GetBoolSetting("SearchNewArtikel"); }
            set { SetSetting("SearchNewArtikel", value); }
        }

        /// <summary>
        /// Falls back to true, so a shop whose key was never saved counts as active.
        /// </summary>
        public bool ShopAktiv
        {
            get { return GetBoolSetting("ShopAktiv", true); }
            set { SetSetting("ShopAktiv", value); }
        }

        public long ShopInsteadOfTrigger
        {
            get { return GetIntSetting("ShopInsteadOfTrigger"); }
            set { SetSetting("ShopInsteadOfTrigger", value); }
        }

        public DateTime ShopSuppressUntil
        {
            // Falls back to DateTime.MinValue, so an unset key reads as a time that has already
            // passed.
            get { return GetDateTimeSettings("ShopSuppressUntil", DateTime.MinValue); }
            set { SetSetting("ShopSuppressUntil", value); }
        }

        public bool ShowMigrateNotificationV2
        {
            get { return GetBoolSetting("ShowMigrateNotificationV2"); }
            set { SetSetting("ShowMigrateNotificationV2", value); }
        }

        public string Storefront
        {
            get { return GetSetting("Storefront"); }
            set { SetSetting("Storefront", value); }
        }

        public bool SwitchKurzBeschreibungToBeschreibung
        {
            get { return GetBoolSetting("SwitchKurzBeschreibungToBeschreibung"); }
            set { SetSetting("SwitchKurzBeschreibungToBeschreibung", value); }
        }

        public bool SyncArtikel
        {
            // Falls back to true. SyncKategorien and SyncBestellungen do the same, and
            // CheckBestellungen is also on by default.
            get { return GetBoolSetting("SyncArtikel", true); }
            set { SetSetting("SyncArtikel", value); }
        }

        public bool SyncKategorien
        {
            get { return GetBoolSetting("SyncKategorien", true); }
            set { SetSetting("SyncKategorien", value); }
        }

        public bool UseBestellHinweisInsteadOfAnmerkung
        {
            get { return GetBoolSetting("UseBestellHinweisInsteadOfAnmerkung"); }
            set { SetSetting("UseBestellHinweisInsteadOfAnmerkung", value); }
        }

        public bool UseEurInsteadUsd
        {
            get { return GetBoolSetting("UseEurInsteadUsd"); }
            set { SetSetting("UseEurInsteadUsd", value); }
        }

        public bool UseGrid
        {
            get { return GetBoolSetting("UseGrid"); }
            set { SetSetting("UseGrid", value); }
        }

        public bool UseIdealoV2Api
        {
            get { return GetBoolSetting("UseIdealoV2Api"); }
            set { SetSetting("UseIdealoV2Api", value); }
        }

        public bool UseJTLWorkflow
        {
            get { return GetBoolSetting("UseJTLWorkflow"); }
            set { SetSetting("UseJTLWorkflow", value); }
        }

        public bool UseKostenInsteadOfWeightForShipping
        {
            get { return GetBoolSetting("UseKostenInsteadOfWeightForShipping"); }
            set { SetSetting("UseKostenInsteadOfWeightForShipping", value); }
        }

        public bool UseMarketplaceCustomerId
        {
            get { return GetBoolSetting("UseMarketplaceCustomerId"); }
            set { SetSetting("UseMarketplaceCustomerId", value); }
        }

        /// <summary>
        /// The bool switch and the strategy enum below are separate keys. This class does not set
        /// one when the other changes.
        /// </summary>
        public bool UseMarketplaceOrderId
        {
            get { return GetBoolSetting("UseMarketplaceOrderId"); }
            set { SetSetting("UseMarketplaceOrderId", value); }
        }

        /// <summary>
        /// Read through GetEnumSetting with UseMarketplaceOrderIdStrategyEnum.
        /// </summary>
        public UseMarketplaceOrderIdStrategyEnum UseMarketplaceOrderIdStrategy
        {
            get { return GetEnumSetting<UseMarketplaceOrderIdStrategyEnum>("UseMarketplaceOrderIdStrategy"); }
            set { SetSetting("UseMarketplaceOrderIdStrategy", value); }
        }

        public bool UseMultiQuantity
        {
            get { return GetBoolSetting("UseMultiQuantity"); }
            set { SetSetting("UseMultiQuantity", value); }
        }

        public bool UseRealDe
        {
            get { return GetBoolSetting("UseRealDe"); }
            set { SetSetting("UseRealDe", value); }
        }

        public bool UseUpcInsteadEan
        {
            get { return GetBoolSetting("UseUpcInsteadEan"); }
            set { SetSetting("UseUpcInsteadEan", value); }
        }

        public bool UseZahlungsartFromMarketplace
        {
            get { return GetBoolSetting("UseZahlungsartFromMarketplace"); }
            set { SetSetting("UseZahlungsartFromMarketplace", value); }
        }

        /// <summary>
        /// Because two names share each of the values 0 and 1, a switch over this property can list
        /// only one name per value. Writing both case AscendingByStatus and case ErstVaterDannKind
        /// would not compile.
        /// </summary>
        public VarkombiBildReihenfolgeEnum VarkombiBildReihenfolge
        {
            get { return GetEnumSetting<VarkombiBildReihenfolgeEnum>("VarkombiBildReihenfolge"); }
            set { SetSetting("VarkombiBildReihenfolge", value); }
        }

        public Dictionary<long, string> VersandKlassenMapping
        {
            // A map from long to string, read through GetIsMapping. The two maps below that hold
            // long values use GetIiMapping instead.
            get { return GetIsMapping("VersandKlassenMapping"); }
            set { SetMapping("VersandKlassenMapping", value); }
        }

        public Dictionary<long, string> VersandKlassenVersandkostenMapping
        {
            get { return GetIsMapping("VersandKlassenVersandkostenMapping"); }
            set { SetMapping("VersandKlassenVersandkostenMapping", value); }
        }

        public Dictionary<long, long> VersandKlassenLieferzeitAddMapping
        {
            // A map from long to long. Assigning a dictionary replaces the whole stored map
            // through SetMapping.
            get { return GetIiMapping("VersandKlassenLieferzeitAddMapping"); }
            set { SetMapping("VersandKlassenLieferzeitAddMapping", value); }
        }

        public Dictionary<long, long> VersandklassenLieferzeitBisAdditionMapping
        {
            get { return GetIiMapping("VersandklassenLieferzeitBisAdditionMapping"); }
            set { SetMapping("VersandklassenLieferzeitBisAdditionMapping", value); }
        }

        public Dictionary<long, bool> VersandklassenSpeditionMapping
        {
            // A long-to-bool map kept as a custom setting rather than through the mapping helpers.
            // When nothing is stored, the empty dictionary returned is not kept.
            get { return GetCustomSetting<Dictionary<long, bool>>("VersandklassenSpeditionMapping") ?? new Dictionary<long, bool>(); }
            set { SetCustomSetting("VersandklassenSpeditionMapping", value); }
        }

        public string WhenMadeFallback
        {
            get { return GetSetting("WhenMadeFallback"); }
            set { SetSetting("WhenMadeFallback", value); }
        }

        public string WhoMadeFallback
        {
            get { return GetSetting("WhoMadeFallback"); }
            set { SetSetting("WhoMadeFallback", value); }
        }

        public bool ZahlungUebernehmen
        {
            get { return GetBoolSetting("ZahlungUebernehmen"); }
            set { SetSetting("ZahlungUebernehmen", value); }
        }

        /// <summary>
        /// Days back the order import looks (default 14).
        /// </summary>
        public long BestellungZeitraum
        {
            get { return GetIntSetting("BestellungZeitraum", 14); }
            set { SetSetting("BestellungZeitraum", value); }
        }

        /// <summary>
        /// A feed market's feed file is registered on the feed host.
        /// </summary>
        public bool FeedNameUploaded
        {
            // A plain bool key with no fallback. It is stored independently of HeaderHash.
            get { return GetBoolSetting("FeedNameUploaded"); }
            set { SetSetting("FeedNameUploaded", value); }
        }

        /// <summary>
        /// Hash of the feed header last set on the feed host; a different one means the columns changed.
        /// </summary>
        public string HeaderHash
        {
            // Never returns null. A missing hash reads as an empty string, so comparing it with
            // any non-empty computed hash reports a difference.
            get { return GetSetting("HeaderHash") ?? string.Empty; }
            set { SetSetting("HeaderHash", value); }
        }

        public long Zahlungsart
        {
            get { return GetIntSetting("Zahlungsart"); }
            set { SetSetting("Zahlungsart", value); }
        }

        public List<ZahlungsartEinstellung> ZahlungsartEinstellungen
        {
            // When nothing is stored, the empty list returned is not kept. Changes to it must be
            // assigned back through the setter to reach the stored data.
            get { return GetCustomSetting<List<ZahlungsartEinstellung>>("ZahlungsartEinstellungen") ?? new List<ZahlungsartEinstellung>(); }
            set { SetCustomSetting("ZahlungsartEinstellungen", value); }
        }

        /// <summary>
        /// Stored apart from Zahlungsart and ZahlungsartEinstellungen. This class does not use it
        /// to guard their setters.
        /// </summary>
        public bool ZahlungsartNichtAendern
        {
            get { return GetBoolSetting("ZahlungsartNichtAendern"); }
            set { SetSetting("ZahlungsartNichtAendern", value); }
        }

        public bool BestandZero
        {
            get { return GetBoolSetting("BestandZero"); }
            set { SetSetting("BestandZero", value); }
        }

        public string CrosssellingTitle
        {
            get { return GetSetting("CrosssellingTitle"); }
            set { SetSetting("CrosssellingTitle", value); }
        }

        /// <summary>
        /// First of the regional shipping blocks: De, Au, Ch, Eu and Wo. Each has tiers 1 to 5, and
        /// each tier holds four keys: a default and a premium long, each with its own double UpTo.
        /// That gives 5 × 5 × 4 = 100 independent keys.
        /// </summary>
        public long DefaultShippingDe1
        {
            get { return GetIntSetting("DefaultShippingDe1"); }
            set { SetSetting("DefaultShippingDe1", value); }
        }

        public double DefaultShippingDe1UpTo
        {
            get { return GetDoubleSetting("DefaultShippingDe1UpTo"); }
            set { SetSetting("DefaultShippingDe1UpTo", value); }
        }

        /// <summary>
        /// The premium value of a tier has its own UpTo bound and does not reuse the bound of the
        /// default value.
        /// </summary>
        public long PremiumShippingDe1
        {
            get { return GetIntSetting("PremiumShippingDe1"); }
            set { SetSetting("PremiumShippingDe1", value); }
        }

        public double PremiumShippingDe1UpTo
        {
            get { return GetDoubleSetting("PremiumShippingDe1UpTo"); }
            set { SetSetting("PremiumShippingDe1UpTo", value); }
        }

        public long DefaultShippingDe2
        {
            get { return GetIntSetting("DefaultShippingDe2"); }
            set { SetSetting("DefaultShippingDe2", value); }
        }

        public double DefaultShippingDe2UpTo
        {
            get { return GetDoubleSetting("DefaultShippingDe2UpTo"); }
            set { SetSetting("DefaultShippingDe2UpTo", value); }
        }

        public long PremiumShippingDe2
        {
            get { return GetIntSetting("PremiumShippingDe2"); }
            set { SetSetting("PremiumShippingDe2", value); }
        }

        public double PremiumShippingDe2UpTo
        {
            get { return GetDoubleSetting("PremiumShippingDe2UpTo"); }
            set { SetSetting("PremiumShippingDe2UpTo", value); }
        }

        public long DefaultShippingDe3
        {
            get { return GetIntSetting("DefaultShippingDe3"); }
            set { SetSetting("DefaultShippingDe3", value); }
        }

        public double DefaultShippingDe3UpTo
        {
            get { return GetDoubleSetting("DefaultShippingDe3UpTo"); }
            set { SetSetting("DefaultShippingDe3UpTo", value); }
        }

        public long PremiumShippingDe3
        {
            get { return GetIntSetting("PremiumShippingDe3"); }
            set { SetSetting("PremiumShippingDe3", value); }
        }

        public double PremiumShippingDe3UpTo
        {
            get { return GetDoubleSetting("PremiumShippingDe3UpTo"); }
            set { SetSetting("PremiumShippingDe3UpTo", value); }
        }

        public long DefaultShippingDe4
        {
            get { return GetIntSetting("DefaultShippingDe4"); }
            set { SetSetting("DefaultShippingDe4", value); }
        }

        public double DefaultShippingDe4UpTo
        {
            get { return GetDoubleSetting("DefaultShippingDe4UpTo"); }
            set { SetSetting("DefaultShippingDe4UpTo", value); }
        }

        public long PremiumShippingDe4
        {
            get { return GetIntSetting("PremiumShippingDe4"); }
            set { SetSetting("PremiumShippingDe4", value); }
        }

        public double PremiumShippingDe4UpTo
        {
            get { return GetDoubleSetting("PremiumShippingDe4UpTo"); }
            set { SetSetting("PremiumShippingDe4UpTo", value); }
        }

        /// <summary>
        /// Tier 5 closes the De block. The Au block that follows repeats the same four-key layout
        /// under its own names.
        /// </summary>
        public long DefaultShippingDe5
        {
            get { return GetIntSetting("DefaultShippingDe5"); }
            set { SetSetting("DefaultShippingDe5", value); }
        }

        public double DefaultShippingDe5UpTo
        {
            get { return GetDoubleSetting("DefaultShippingDe5UpTo"); }
            set { SetSetting("DefaultShippingDe5UpTo", value); }
        }

        public long PremiumShippingDe5
        {
            get { return GetIntSetting("PremiumShippingDe5"); }
            set { SetSetting("PremiumShippingDe5", value); }
        }

        public double PremiumShippingDe5UpTo
        {
            get { return GetDoubleSetting("PremiumShippingDe5UpTo"); }
            set { SetSetting("PremiumShippingDe5UpTo", value); }
        }

        /// <summary>
        /// The Au block, with the same tier layout as De. Each key is read and written on its own.
        /// </summary>
        public long DefaultShippingAu1
        {
            get { return GetIntSetting("DefaultShippingAu1"); }
            set { SetSetting("DefaultShippingAu1", value); }
        }

        public double DefaultShippingAu1UpTo
        {
            get { return GetDoubleSetting("DefaultShippingAu1UpTo"); }
            set { SetSetting("DefaultShippingAu1UpTo", value); }
        }

        public long PremiumShippingAu1
        {
            get { return GetIntSetting("PremiumShippingAu1"); }
            set { SetSetting("PremiumShippingAu1", value); }
        }

        public double PremiumShippingAu1UpTo
        {
            get { return GetDoubleSetting("PremiumShippingAu1UpTo"); }
            set { SetSetting("PremiumShippingAu1UpTo", value); }
        }

        public long DefaultShippingAu2
        {
            get { return GetIntSetting("DefaultShippingAu2"); }
            set { SetSetting("DefaultShippingAu2", value); }
        }

        public double DefaultShippingAu2UpTo
        {
            get { return GetDoubleSetting("DefaultShippingAu2UpTo"); }
            set { SetSetting("DefaultShippingAu2UpTo", value); }
        }

        public long PremiumShippingAu2
        {
            get { return GetIntSetting("PremiumShippingAu2"); }
            set { SetSetting("PremiumShippingAu2", value); }
        }

        public double PremiumShippingAu2UpTo
        {
            get { return GetDoubleSetting("PremiumShippingAu2UpTo"); }
            set { SetSetting("PremiumShippingAu2UpTo", value); }
        }

        public long DefaultShippingAu3
        {
            get { return GetIntSetting("DefaultShippingAu3"); }
            set { SetSetting("DefaultShippingAu3", value); }
        }

        public double DefaultShippingAu3UpTo
        {
            get { return GetDoubleSetting("DefaultShippingAu3UpTo"); }
            set { SetSetting("DefaultShippingAu3UpTo", value); }
        }

        public long PremiumShippingAu3
        {
            get { return GetIntSetting("PremiumShippingAu3"); }
            set { SetSetting("PremiumShippingAu3", value); }
        }

        public double PremiumShippingAu3UpTo
        {
            get { return GetDoubleSetting("PremiumShippingAu3UpTo"); }
            set { SetSetting("PremiumShippingAu3UpTo", value); }
        }

        public long DefaultShippingAu4
        {
            get { return GetIntSetting("DefaultShippingAu4"); }
            set { SetSetting("DefaultShippingAu4", value); }
        }

        public double DefaultShippingAu4UpTo
        {
            get { return GetDoubleSetting("DefaultShippingAu4UpTo"); }
            set { SetSetting("DefaultShippingAu4UpTo", value); }
        }

        public long PremiumShippingAu4
        {
            get { return GetIntSetting("PremiumShippingAu4"); }
            set { SetSetting("PremiumShippingAu4", value); }
        }

        public double PremiumShippingAu4UpTo
        {
            get { return GetDoubleSetting("PremiumShippingAu4UpTo"); }
            set { SetSetting("PremiumShippingAu4UpTo", value); }
        }

        public long DefaultShippingAu5
        {
            get { return GetIntSetting("DefaultShippingAu5"); }
            set { SetSetting("DefaultShippingAu5", value); }
        }

        public double DefaultShippingAu5UpTo
        {
            get { return GetDoubleSetting("DefaultShippingAu5UpTo"); }
            set { SetSetting("DefaultShippingAu5UpTo", value); }
        }

        public long PremiumShippingAu5
        {
            get { return GetIntSetting("PremiumShippingAu5"); }
            set { SetSetting("PremiumShippingAu5", value); }
        }

        public double PremiumShippingAu5UpTo
        {
            get { return GetDoubleSetting("PremiumShippingAu5UpTo"); }
            set { SetSetting("PremiumShippingAu5UpTo", value); }
        }

        /// <summary>
        /// The Ch block, with the same four keys per tier.
        /// </summary>
        public long DefaultShippingCh1
        {
            get { return GetIntSetting("DefaultShippingCh1"); }
            set { SetSetting("DefaultShippingCh1", value); }
        }

        public double DefaultShippingCh1UpTo
        {
            get { return GetDoubleSetting("DefaultShippingCh1UpTo"); }
            set { SetSetting("DefaultShippingCh1UpTo", value); }
        }

        public long PremiumShippingCh1
        {
            get { return GetIntSetting("PremiumShippingCh1"); }
            set { SetSetting("PremiumShippingCh1", value); }
        }

        public double PremiumShippingCh1UpTo
        {
            get { return GetDoubleSetting("PremiumShippingCh1UpTo"); }
            set { SetSetting("PremiumShippingCh1UpTo", value); }
        }

        public long DefaultShippingCh2
        {
            get { return GetIntSetting("DefaultShippingCh2"); }
            set { SetSetting("DefaultShippingCh2", value); }
        }

        public double DefaultShippingCh2UpTo
        {
            get { return GetDoubleSetting("DefaultShippingCh2UpTo"); }
            set { SetSetting("DefaultShippingCh2UpTo", value); }
        }

        public long PremiumShippingCh2
        {
            get { return GetIntSetting("PremiumShippingCh2"); }
            set { SetSetting("PremiumShippingCh2", value); }
        }

        public double PremiumShippingCh2UpTo
        {
            get { return GetDoubleSetting("PremiumShippingCh2UpTo"); }
            set { SetSetting("PremiumShippingCh2UpTo", value); }
        }

        public long DefaultShippingCh3
        {
            get { return GetIntSetting("DefaultShippingCh3"); }
            set { SetSetting("DefaultShippingCh3", value); }
        }

        public double DefaultShippingCh3UpTo
        {
            get { return GetDoubleSetting("DefaultShippingCh3UpTo"); }
            set { SetSetting("DefaultShippingCh3UpTo", value); }
        }

        public long PremiumShippingCh3
        {
            get { return GetIntSetting("PremiumShippingCh3"); }
            set { SetSetting("PremiumShippingCh3", value); }
        }

        public double PremiumShippingCh3UpTo
        {
            get { return GetDoubleSetting("PremiumShippingCh3UpTo"); }
            set { SetSetting("PremiumShippingCh3UpTo", value); }
        }

        public long DefaultShippingCh4
        {
            get { return GetIntSetting("DefaultShippingCh4"); }
            set { SetSetting("DefaultShippingCh4", value); }
        }

        public double DefaultShippingCh4UpTo
        {
            get { return GetDoubleSetting("DefaultShippingCh4UpTo"); }
            set { SetSetting("DefaultShippingCh4UpTo", value); }
        }

        public long PremiumShippingCh4
        {
            get { return GetIntSetting("PremiumShippingCh4"); }
            set { SetSetting("PremiumShippingCh4", value); }
        }

        public double PremiumShippingCh4UpTo
        {
            get { return GetDoubleSetting("PremiumShippingCh4UpTo"); }
            set { SetSetting("PremiumShippingCh4UpTo", value); }
        }

        public long DefaultShippingCh5
        {
            get { return GetIntSetting("DefaultShippingCh5"); }
            set { SetSetting("DefaultShippingCh5", value); }
        }

        public double DefaultShippingCh5UpTo
        {
            get { return GetDoubleSetting("DefaultShippingCh5UpTo"); }
            set { SetSetting("DefaultShippingCh5UpTo", value); }
        }

        public long PremiumShippingCh5
        {
            get { return GetIntSetting("PremiumShippingCh5"); }
            set { SetSetting("PremiumShippingCh5", value); }
        }

        public double PremiumShippingCh5UpTo
        {
            get { return GetDoubleSetting("PremiumShippingCh5UpTo"); }
            set { SetSetting("PremiumShippingCh5UpTo", value); }
        }

        /// <summary>
        /// The Eu block, with the same four keys per tier.
        /// </summary>
        public long DefaultShippingEu1
        {
            get { return GetIntSetting("DefaultShippingEu1"); }
            set { SetSetting("DefaultShippingEu1", value); }
        }

        public double DefaultShippingEu1UpTo
        {
            get { return GetDoubleSetting("DefaultShippingEu1UpTo"); }
            set { SetSetting("DefaultShippingEu1UpTo", value); }
        }

        public long PremiumShippingEu1
        {
            get { return GetIntSetting("PremiumShippingEu1"); }
            set { SetSetting("PremiumShippingEu1", value); }
        }

        public double PremiumShippingEu1UpTo
        {
            get { return GetDoubleSetting("PremiumShippingEu1UpTo"); }
            set { SetSetting("PremiumShippingEu1UpTo", value); }
        }

        public long DefaultShippingEu2
        {
            get { return GetIntSetting("DefaultShippingEu2"); }
            set { SetSetting("DefaultShippingEu2", value); }
        }

        public double DefaultShippingEu2UpTo
        {
            get { return GetDoubleSetting("DefaultShippingEu2UpTo"); }
            set { SetSetting("DefaultShippingEu2UpTo", value); }
        }

        public long PremiumShippingEu2
        {
            get { return GetIntSetting("PremiumShippingEu2"); }
            set { SetSetting("PremiumShippingEu2", value); }
        }

        public double PremiumShippingEu2UpTo
        {
            get { return GetDoubleSetting("PremiumShippingEu2UpTo"); }
            set { SetSetting("PremiumShippingEu2UpTo", value); }
        }

        public long DefaultShippingEu3
        {
            get { return GetIntSetting("DefaultShippingEu3"); }
            set { SetSetting("DefaultShippingEu3", value); }
        }

        public double DefaultShippingEu3UpTo
        {
            get { return GetDoubleSetting("DefaultShippingEu3UpTo"); }
            set { SetSetting("DefaultShippingEu3UpTo", value); }
        }

        public long PremiumShippingEu3
        {
            get { return GetIntSetting("PremiumShippingEu3"); }
            set { SetSetting("PremiumShippingEu3", value); }
        }

        public double PremiumShippingEu3UpTo
        {
            get { return GetDoubleSetting("PremiumShippingEu3UpTo"); }
            set { SetSetting("PremiumShippingEu3UpTo", value); }
        }

        public long DefaultShippingEu4
        {
            get { return GetIntSetting("DefaultShippingEu4"); }
            set { SetSetting("DefaultShippingEu4", value); }
        }

        public double DefaultShippingEu4UpTo
        {
            get { return GetDoubleSetting("DefaultShippingEu4UpTo"); }
            set { SetSetting("DefaultShippingEu4UpTo", value); }
        }

        public long PremiumShippingEu4
        {
            get { return GetIntSetting("PremiumShippingEu4"); }
            set { SetSetting("PremiumShippingEu4", value); }
        }

        public double PremiumShippingEu4UpTo
        {
            get { return GetDoubleSetting("PremiumShippingEu4UpTo"); }
            set { SetSetting("PremiumShippingEu4UpTo", value); }
        }

        public long DefaultShippingEu5
        {
            get { return GetIntSetting("DefaultShippingEu5"); }
            set { SetSetting("DefaultShippingEu5", value); }
        }

        public double DefaultShippingEu5UpTo
        {
            get { return GetDoubleSetting("DefaultShippingEu5UpTo"); }
            set { SetSetting("DefaultShippingEu5UpTo", value); }
        }

        public long PremiumShippingEu5
        {
            get { return GetIntSetting("PremiumShippingEu5"); }
            set { SetSetting("PremiumShippingEu5", value); }
        }

        public double PremiumShippingEu5UpTo
        {
            get { return GetDoubleSetting("PremiumShippingEu5UpTo"); }
            set { SetSetting("PremiumShippingEu5UpTo", value); }
        }

        /// <summary>
        /// The Wo block, the last of the regional blocks, with the same four keys per tier.
        /// </summary>
        public long DefaultShippingWo1
        {
            get { return GetIntSetting("DefaultShippingWo1"); }
            set { SetSetting("DefaultShippingWo1", value); }
        }

        public double DefaultShippingWo1UpTo
        {
            get { return GetDoubleSetting("DefaultShippingWo1UpTo"); }
            set { SetSetting("DefaultShippingWo1UpTo", value); }
        }

        public long PremiumShippingWo1
        {
            get { return GetIntSetting("PremiumShippingWo1"); }
            set { SetSetting("PremiumShippingWo1", value); }
        }

        public double PremiumShippingWo1UpTo
        {
            get { return GetDoubleSetting("PremiumShippingWo1UpTo"); }
            set { SetSetting("PremiumShippingWo1UpTo", value); }
        }

        public long DefaultShippingWo2
        {
            get { return GetIntSetting("DefaultShippingWo2"); }
            set { SetSetting("DefaultShippingWo2", value); }
        }

        public double DefaultShippingWo2UpTo
        {
            get { return GetDoubleSetting("DefaultShippingWo2UpTo"); }
            set { SetSetting("DefaultShippingWo2UpTo", value); }
        }

        public long PremiumShippingWo2
        {
            get { return GetIntSetting("PremiumShippingWo2"); }
            set { SetSetting("PremiumShippingWo2", value); }
        }

        public double PremiumShippingWo2UpTo
        {
            get { return GetDoubleSetting("PremiumShippingWo2UpTo"); }
            set { SetSetting("PremiumShippingWo2UpTo", value); }
        }

        public long DefaultShippingWo3
        {
            get { return GetIntSetting("DefaultShippingWo3"); }
            set { SetSetting("DefaultShippingWo3", value); }
        }

        public double DefaultShippingWo3UpTo
        {
            get { return GetDoubleSetting("DefaultShippingWo3UpTo"); }
            set { SetSetting("DefaultShippingWo3UpTo", value); }
        }

        public long PremiumShippingWo3
        {
            get { return GetIntSetting("PremiumShippingWo3"); }
            set { SetSetting("PremiumShippingWo3", value); }
        }

        public double PremiumShippingWo3UpTo
        {
            get { return GetDoubleSetting("PremiumShippingWo3UpTo"); }
            set { SetSetting("PremiumShippingWo3UpTo", value); }
        }

        public long DefaultShippingWo4
        {
            get { return GetIntSetting("DefaultShippingWo4"); }
            set { SetSetting("DefaultShippingWo4", value); }
        }

        public double DefaultShippingWo4UpTo
        {
            get { return GetDoubleSetting("DefaultShippingWo4UpTo"); }
            set { SetSetting("DefaultShippingWo4UpTo", value); }
        }

        public long PremiumShippingWo4
        {
            get { return GetIntSetting("PremiumShippingWo4"); }
            set { SetSetting("PremiumShippingWo4", value); }
        }

        public double PremiumShippingWo4UpTo
        {
            get { return GetDoubleSetting("PremiumShippingWo4UpTo"); }
            set { SetSetting("PremiumShippingWo4UpTo", value); }
        }

        public long DefaultShippingWo5
        {
            get { return GetIntSetting("DefaultShippingWo5"); }
            set { SetSetting("DefaultShippingWo5", value); }
        }

        public double DefaultShippingWo5UpTo
        {
            get { return GetDoubleSetting("DefaultShippingWo5UpTo"); }
            set { SetSetting("DefaultShippingWo5UpTo", value); }
        }

        public long PremiumShippingWo5
        {
            get { return GetIntSetting("PremiumShippingWo5"); }
            set { SetSetting("PremiumShippingWo5", value); }
        }

        /// <summary>
        /// Tier 5 of the Wo block is the last of the 100 regional shipping keys.
        /// </summary>
        public double PremiumShippingWo5UpTo
        {
            get { return GetDoubleSetting("PremiumShippingWo5UpTo"); }
            set { SetSetting("PremiumShippingWo5UpTo", value); }
        }

        /// <summary>
        /// One string per initial letter, A to Z, plus Other below, making 27 keys in all. Each is
        /// a plain string read with no fallback, and nothing here checks that the letters are
        /// filled in.
        /// </summary>
        public string DebitorSammelkontenNachname_A
        {
            get { return GetSetting("DebitorSammelkontenNachname_A"); }
            set { SetSetting("DebitorSammelkontenNachname_A", value); }
        }

        public string DebitorSammelkontenNachname_B
        {
            get { return GetSetting("DebitorSammelkontenNachname_B"); }
            set { SetSetting("DebitorSammelkontenNachname_B", value); }
        }

        public string DebitorSammelkontenNachname_C
        {
            get { return GetSetting("DebitorSammelkontenNachname_C"); }
            set { SetSetting("DebitorSammelkontenNachname_C", value); }
        }

        public string DebitorSammelkontenNachname_D
        {
            get { return GetSetting("DebitorSammelkontenNachname_D"); }
            set { SetSetting("DebitorSammelkontenNachname_D", value); }
        }

        public string DebitorSammelkontenNachname_E
        {
            get { return GetSetting("DebitorSammelkontenNachname_E"); }
            set { SetSetting("DebitorSammelkontenNachname_E", value); }
        }

        public string DebitorSammelkontenNachname_F
        {
            get { return GetSetting("DebitorSammelkontenNachname_F"); }
            set { SetSetting("DebitorSammelkontenNachname_F", value); }
        }

        public string DebitorSammelkontenNachname_G
        {
            get { return GetSetting("DebitorSammelkontenNachname_G"); }
            set { SetSetting("DebitorSammelkontenNachname_G", value); }
        }

        public string DebitorSammelkontenNachname_H
        {
            get { return GetSetting("DebitorSammelkontenNachname_H"); }
            set { SetSetting("DebitorSammelkontenNachname_H", value); }
        }

        public string DebitorSammelkontenNachname_I
        {
            get { return GetSetting("DebitorSammelkontenNachname_I"); }
            set { SetSetting("DebitorSammelkontenNachname_I", value); }
        }

        public string DebitorSammelkontenNachname_J
        {
            get { return GetSetting("DebitorSammelkontenNachname_J"); }
            set { SetSetting("DebitorSammelkontenNachname_J", value); }
        }

        public string DebitorSammelkontenNachname_K
        {
            get { return GetSetting("DebitorSammelkontenNachname_K"); }
            set { SetSetting("DebitorSammelkontenNachname_K", value); }
        }

        public string DebitorSammelkontenNachname_L
        {
            get { return GetSetting("DebitorSammelkontenNachname_L"); }
            set { SetSetting("DebitorSammelkontenNachname_L", value); }
        }

        public string DebitorSammelkontenNachname_M
        {
            get { return GetSetting("DebitorSammelkontenNachname_M"); }
            set { SetSetting("DebitorSammelkontenNachname_M", value); }
        }

        public string DebitorSammelkontenNachname_N
        {
            get { return GetSetting("DebitorSammelkontenNachname_N"); }
            set { SetSetting("DebitorSammelkontenNachname_N", value); }
        }

        public string DebitorSammelkontenNachname_O
        {
            get { return GetSetting("DebitorSammelkontenNachname_O"); }
            set { SetSetting("DebitorSammelkontenNachname_O", value); }
        }

        public string DebitorSammelkontenNachname_P
        {
            get { return GetSetting("DebitorSammelkontenNachname_P"); }
            set { SetSetting("DebitorSammelkontenNachname_P", value); }
        }

        public string DebitorSammelkontenNachname_Q
        {
            get { return GetSetting("DebitorSammelkontenNachname_Q"); }
            set { SetSetting("DebitorSammelkontenNachname_Q", value); }
        }

        public string DebitorSammelkontenNachname_R
        {
            get { return GetSetting("DebitorSammelkontenNachname_R"); }
            set { SetSetting("DebitorSammelkontenNachname_R", value); }
        }

        public string DebitorSammelkontenNachname_S
        {
            get { return GetSetting("DebitorSammelkontenNachname_S"); }
            set { SetSetting("DebitorSammelkontenNachname_S", value); }
        }

        public string DebitorSammelkontenNachname_T
        {
            get { return GetSetting("DebitorSammelkontenNachname_T"); }
            set { SetSetting("DebitorSammelkontenNachname_T", value); }
        }

        public string DebitorSammelkontenNachname_U
        {
            get { return GetSetting("DebitorSammelkontenNachname_U"); }
            set { SetSetting("DebitorSammelkontenNachname_U", value); }
        }

        public string DebitorSammelkontenNachname_V
        {
            get { return GetSetting("DebitorSammelkontenNachname_V"); }
            set { SetSetting("DebitorSammelkontenNachname_V", value); }
        }

        public string DebitorSammelkontenNachname_W
        {
            get { return GetSetting("DebitorSammelkontenNachname_W"); }
            set { SetSetting("DebitorSammelkontenNachname_W", value); }
        }

        public string DebitorSammelkontenNachname_X
        {
            get { return GetSetting("DebitorSammelkontenNachname_X"); }
            set { SetSetting("DebitorSammelkontenNachname_X", value); }
        }

        public string DebitorSammelkontenNachname_Y
        {
            get { return GetSetting("DebitorSammelkontenNachname_Y"); }
            set { SetSetting("DebitorSammelkontenNachname_Y", value); }
        }

        public string DebitorSammelkontenNachname_Z
        {
            get { return GetSetting("DebitorSammelkontenNachname_Z"); }
            set { SetSetting("DebitorSammelkontenNachname_Z", value); }
        }

        /// <summary>
        /// The catch-all entry next to the 26 lettered keys. The choice of which key applies to a
        /// given name is made outside this class.
        /// </summary>
        public string DebitorSammelkontenNachname_Other
        {
            get { return GetSetting("DebitorSammelkontenNachname_Other"); }
            set { SetSetting("DebitorSammelkontenNachname_Other", value); }
        }

        /// <summary>
        /// Read through GetEnumSetting with BestellungArtEnum.
        /// </summary>
        public BestellungArtEnum BestellungArt
        {
            get { return GetEnumSetting<BestellungArtEnum>("BestellungArt"); }
            set { SetSetting("BestellungArt", value); }
        }

        public bool AdressvalidiererActive
        {
            get { return GetBoolSetting("AdressvalidiererActive"); }
            set { SetSetting("AdressvalidiererActive", value); }
        }

        public long ArtikelSyncCooldown
        {
            // A missing key reads as 1.
            get { return GetIntSetting("ArtikelSyncCooldown", 1); }
            set { SetSetting("ArtikelSyncCooldown", value); }
        }

        public Dictionary<string, string> AttributMapping
        {
            // A string-to-string map read through GetSsMapping. Assignment replaces the whole map.
            get { return GetSsMapping("AttributMapping"); }
            set { SetMapping("AttributMapping", value); }
        }

        public bool BenachrichtigungActive
        {
            get { return GetBoolSetting("BenachrichtigungActive"); }
            set { SetSetting("BenachrichtigungActive", value); }
        }

        public string BenachrichtigungSmsAbsender
        {
            get { return GetSetting("BenachrichtigungSmsAbsender"); }
            set { SetSetting("BenachrichtigungSmsAbsender", value); }
        }

        public bool BenachrichtigungUseEMail
        {
            get { return GetBoolSetting("BenachrichtigungUseEMail"); }
            set { SetSetting("BenachrichtigungUseEMail", value); }
        }

        /// <summary>
        /// The SMS and e-mail channels are separate flags, and BenachrichtigungActive is a third.
        /// This class does not make any one of them depend on another.
        /// </summary>
        public bool BenachrichtigungUseSms
        {
            get { return GetBoolSetting("BenachrichtigungUseSms"); }
            set { SetSetting("BenachrichtigungUseSms", value); }
        }

        public bool CurrencyConverterActive
        {
            get { return GetBoolSetting("CurrencyConverterActive"); }
            set { SetSetting("CurrencyConverterActive", value); }
        }

        public double DifferenceLimit
        {
            // A double read with no fallback, so a missing key gives GetDoubleSetting's default.
            get { return GetDoubleSetting("DifferenceLimit"); }
            set { SetSetting("DifferenceLimit", value); }
        }

        public bool EanVerwaltungActive
        {
            get { return GetBoolSetting("EanVerwaltungActive"); }
            set { SetSetting("EanVerwaltungActive", value); }
        }

        public List<List<TimeSpan[]>> ErrorTimeSpans
        {
            // The same nested schedule shape and the same unkept empty fallback as the other
            // time-span properties.
            get { return GetCustomSetting<List<List<TimeSpan[]>>>("ErrorTimeSpans") ?? new List<List<TimeSpan[]>>(); }
            set { SetCustomSetting("ErrorTimeSpans", value); }
        }

        public string FallbackPortalId
        {
            get { return GetSetting("FallbackPortalId"); }
            set { SetSetting("FallbackPortalId", value); }
        }

        public bool FeedbackEnabled
        {
            get { return GetBoolSetting("FeedbackEnabled"); }
            set { SetSetting("FeedbackEnabled", value); }
        }

        public bool GoogelTranslatorActive
        {
            get { return GetBoolSetting("GoogelTranslatorActive"); }
            set { SetSetting("GoogelTranslatorActive", value); }
        }

        public string GoogelTranslatorKey
        {
            // Read and written with the extra true argument, like the other credential-like
            // strings.
            get { return GetSetting("GoogelTranslatorKey", true); }
            set { SetSetting("GoogelTranslatorKey", value, true); }
        }

        public string KatalogdatenUpdateIntervall
        {
            // Shares its key with IcecatUpdateIntervall, so a value written through either
            // property is read back through both.
            get { return GetSetting("KatalogdatenUpdateIntervall"); }
            set { SetSetting("KatalogdatenUpdateIntervall", value); }
        }

        public List<Paket> LogisticanParcel
        {
            // When nothing is stored, the empty list returned is not kept. Added items must be
            // assigned back through the setter.
            get { return GetCustomSetting<List<Paket>>("LogisticanParcel") ?? new List<Paket>(); }
            set { SetCustomSetting("LogisticanParcel", value); }
        }

        public bool PortalWizard
        {
            get { return GetBoolSetting("PortalWizard"); }
            set { SetSetting("PortalWizard", value); }
        }

        public string SMSTradeApiKey
        {
            // Read and written with the extra true argument, like the translator key and the mail
            // credentials.
            get { return GetSetting("SMSTradeApiKey", true); }
            set { SetSetting("SMSTradeApiKey", value, true); }
        }

        /// <summary>
        /// Follows the RetourenStartdate pattern: a null check on the raw string, then a parse. It
        /// is stored separately from ShopDeactivationLimit.
        /// </summary>
        public DateTime? ShopDeactivationDateTime
        {
            get { return GetSetting("ShopDeactivationDateTime") == null ? (DateTime?)null : GetDateTimeSettings("ShopDeactivationDateTime"); }
            set
            {
                // Clearing removes the key rather than storing null, so the next read returns null
                // through the raw-string check.
                if (value.HasValue)
                    SetSetting("ShopDeactivationDateTime", value.Value);
                else
                    RemoveSetting("ShopDeactivationDateTime");
            }
        }

        public string ShopName
        {
            get { return GetSetting("ShopName"); }
            set { SetSetting("ShopName", value); }
        }

        public bool SyncBestellungen
        {
            // Falls back to true, so orders are synced unless the key was saved as false.
            get { return GetBoolSetting("SyncBestellungen", true); }
            set { SetSetting("SyncBestellungen", value); }
        }

        public bool TextSpinning
        {
            get { return GetBoolSetting("TextSpinning"); }
            set { SetSetting("TextSpinning", value); }
        }

        public Dictionary<string, string> VakoNameMapping
        {
            // A string-to-string map read through GetSsMapping, the same as AttributMapping and
            // DebitorSammelkontenZahlungsarten. Assignment replaces every entry at once.
            get { return GetSsMapping("VakoNameMapping"); }
            set { SetMapping("VakoNameMapping", value); }
        }
    }
}
