/*
 * Defines program-wide settings as typed properties over the SettingsBase helpers, plus static
 * helpers that load and save them through a Unicorn database connection. Each property reads and
 * writes one key under the same literal string, and the getter supplies the default used while
 * that key is unset. Changes stay in the object until Save hands the whole object to
 * SettingsConnector.SaveSettings, so the notification helpers do a complete load, change and save
 * round trip. Integer settings are held as long, and the few int properties narrow them with a
 * cast.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;

namespace Draderel.Common.Settings
{
    /// <summary>
    /// The choice stored in ThrottleAction; None is the enum's zero value.
    /// </summary>
    public enum ThrottleType
    {
        None,
        Throttle,
        Interrupt
    }

    /// <summary>
    /// Program-wide settings (table tEinstellungen, group "Settings").
    /// </summary>
    [Serializable]
    public class ApplicationSettings : SettingsBase
    {
        /// <summary>
        /// Interval between automatic backups; the value is the number of hours.
        /// </summary>
        public enum AutoBackupIntervals
        {
            /// <summary>
            /// Each value is the interval in hours: All3Hours is 3, and Weekly is 7 times 24, 168.
            /// </summary>
            All3Hours = 3,
            All12Hours = 12,
            EveryDay = 24,
            All2Days = 48,
            All4Days = 96,
            Weekly = 168
        }

        /// <summary>
        /// Where automatic backups go; the getter below defaults to Lokal.
        /// </summary>
        public enum AutoBackupLocations
        {
            Lokal,
            FTP
        }

        public enum VersionDifference
        {
            Ok,
            SettingsVersionIsHigher,
            SettingsVersionIsOlder
        }

        /// <summary>
        /// Delegates to SettingsConnector with a connection the caller already holds.
        /// </summary>
        public static ApplicationSettings Load(DatabaseConnector unicorn) => SettingsConnector.LoadSettings(unicorn);

        /// <summary>
        /// Opens its own Unicorn connection through DoWithUnicorn; the lambda assigns into the
        /// local, which stays null if the action does not run.
        /// </summary>
        public static ApplicationSettings Load()
        {
            ApplicationSettings settings = null;
            DatabaseConnector.DoWithUnicorn(unicorn => settings = Load(unicorn));
            return settings;
        }

        /// <summary>
        /// user and forceRefresh are passed to SaveSettings unchanged.
        /// </summary>
        public static void Save(ApplicationSettings settings, string user, bool forceRefresh = false)
        {
            DatabaseConnector.DoWithUnicorn(unicorn => SettingsConnector.SaveSettings(unicorn, user, settings, forceRefresh));
        }

        /// <summary>
        /// Stores a message the user interface shows once (see ShowGuiNotification).
        /// </summary>
        public static void SetGuiNotification(string message)
        {
            // Loads a fresh copy so the save writes every other setting back as it is stored now,
            // then records the change under the user name "Notification".
            var settings = Load();
            settings.GuiNotification = message;
            settings.ShowGuiNotification = true;
            Save(settings, "Notification");
        }

        public static void ClearGuiNotification()
        {
            // Resets both the text and the flag in the same round trip SetGuiNotification uses.
            var settings = Load();
            settings.GuiNotification = string.Empty;
            settings.ShowGuiNotification = false;
            Save(settings, "Notification");
        }

        /// <summary>
        /// The proxy from ProxyHost/ProxyPort; null (no proxy) when no host is set.
        /// </summary>
        public IWebProxy Proxy => string.IsNullOrWhiteSpace(ProxyHost) ? null : new WebProxy(ProxyHost, (int)ProxyPort);

        /// <summary>
        /// Boolean settings with a true default stay on until false is stored.
        /// </summary>
        public bool AllowShopInactiveOnWrongCredentials
        {
            get { return GetBoolSetting("AllowShopInactiveOnWrongCredentials", true); }
            set { SetSetting("AllowShopInactiveOnWrongCredentials", value); }
        }

        public bool AllowShopRepair
        {
            get { return GetBoolSetting("AllowShopRepair", true); }
            set { SetSetting("AllowShopRepair", value); }
        }

        /// <summary>
        /// A long, not a bool; OrderSyncActive follows the same pattern.
        /// </summary>
        public long ArticleSyncActive
        {
            get { return GetIntSetting("ArticleSyncActive"); }
            set { SetSetting("ArticleSyncActive", value); }
        }

        public bool AutoBackupAktiv
        {
            get { return GetBoolSetting("AutoBackupAktiv"); }
            set { SetSetting("AutoBackupAktiv", value); }
        }

        /// <summary>
        /// Unset reads as EveryDay, 24 hours.
        /// </summary>
        public AutoBackupIntervals AutoBackupInterval
        {
            get { return GetEnumSetting<AutoBackupIntervals>("AutoBackupInterval", AutoBackupIntervals.EveryDay); }
            set { SetSetting("AutoBackupInterval", value); }
        }

        public AutoBackupLocations AutoBackupLocation
        {
            get { return GetEnumSetting<AutoBackupLocations>("AutoBackupLocation", AutoBackupLocations.Lokal); }
            set { SetSetting("AutoBackupLocation", value); }
        }

        public string AutoBackupPath
        {
            get { return GetSetting("AutoBackupPath"); }
            set { SetSetting("AutoBackupPath", value); }
        }

        public bool AutoCloseGUI
        {
            get { return GetBoolSetting("AutoCloseGUI"); }
            set { SetSetting("AutoCloseGUI", value); }
        }

        public bool BestandsstaffelungActive
        {
            get { return GetBoolSetting("BestandsstaffelungActive"); }
            set { SetSetting("BestandsstaffelungActive", value); }
        }

        /// <summary>
        /// With nothing stored, a new empty list comes back that is not kept, so adding to it
        /// changes nothing until the list is assigned back to this property.
        /// </summary>
        public List<BestandsstaffelungStep> BestandsstaffelungSteps
        {
            get { return GetCustomSetting<List<BestandsstaffelungStep>>("BestandsstaffelungSteps") ?? new List<BestandsstaffelungStep>(); }
            set { SetCustomSetting("BestandsstaffelungSteps", value); }
        }

        public bool CheckArticleReleaseDate
        {
            get { return GetBoolSetting("CheckArticleReleaseDate"); }
            set { SetSetting("CheckArticleReleaseDate", value); }
        }

        public bool CheckForDuplicateApplications
        {
            get { return GetBoolSetting("CheckForDuplicateApplications", true); }
            set { SetSetting("CheckForDuplicateApplications", value); }
        }

        /// <summary>
        /// Unset reads as 15 seconds.
        /// </summary>
        public long CheckProcessIntervallInSeconds
        {
            get { return GetIntSetting("CheckProcessIntervallInSeconds", 15); }
            set { SetSetting("CheckProcessIntervallInSeconds", value); }
        }

        public bool CheckTaskScheduler
        {
            get { return GetBoolSetting("CheckTaskScheduler", true); }
            set { SetSetting("CheckTaskScheduler", value); }
        }

        public long ClrProblemCounter
        {
            get { return GetIntSetting("ClrProblemCounter"); }
            set { SetSetting("ClrProblemCounter", value); }
        }

        /// <summary>
        /// Defaults to true, as OtherServicesAllowedToRun does, so a fresh installation is allowed
        /// to run.
        /// </summary>
        public bool CoreAllowedToRun
        {
            get { return GetBoolSetting("CoreAllowedToRun", true); }
            set { SetSetting("CoreAllowedToRun", value); }
        }

        public bool ExpandMarketNavBarItem
        {
            get { return GetBoolSetting("ExpandMarketNavBarItem", true); }
            set { SetSetting("ExpandMarketNavBarItem", value); }
        }

        public bool Expect100Continue
        {
            get { return GetBoolSetting("Expect100Continue"); }
            set { SetSetting("Expect100Continue", value); }
        }

        /// <summary>
        /// Elements come back as strings, and a null element stays null; the setter stores the list
        /// as objects and passes null through.
        /// </summary>
        public List<string> FinishedVersionQueriesUnicorn
        {
            get { return GetListSetting("FinishedVersionQueriesUnicorn").Select(x => x?.ToString()).ToList(); }
            set { SetListSetting("FinishedVersionQueriesUnicorn", value?.Cast<object>().ToList()); }
        }

        public List<string> FinishedVersionQueriesWawi
        {
            get { return GetListSetting("FinishedVersionQueriesWawi").Select(x => x?.ToString()).ToList(); }
            set { SetListSetting("FinishedVersionQueriesWawi", value?.Cast<object>().ToList()); }
        }

        /// <summary>
        /// The FTP backup password and user pass the true flag on both accessors, like the other
        /// credentials here.
        /// </summary>
        public string FtpBackupPass
        {
            get { return GetSetting("FtpBackupPass", true); }
            set { SetSetting("FtpBackupPass", value, true); }
        }

        /// <summary>
        /// Unset reads as 21.
        /// </summary>
        public long FtpBackupPort
        {
            get { return GetIntSetting("FtpBackupPort", 21); }
            set { SetSetting("FtpBackupPort", value); }
        }

        public string FtpBackupUrl
        {
            get { return GetSetting("FtpBackupUrl"); }
            set { SetSetting("FtpBackupUrl", value); }
        }

        public bool FtpBackupUsePassiv
        {
            get { return GetBoolSetting("FtpBackupUsePassiv", true); }
            set { SetSetting("FtpBackupUsePassiv", value); }
        }

        public string FtpBackupUser
        {
            get { return GetSetting("FtpBackupUser", true); }
            set { SetSetting("FtpBackupUser", value, true); }
        }

        public long GlobalPuffer
        {
            get { return GetIntSetting("GlobalPuffer"); }
            set { SetSetting("GlobalPuffer", value); }
        }

        public string GuiNotification
        {
            get { return GetSetting("GuiNotification"); }
            set { SetSetting("GuiNotification", value); }
        }

        /// <summary>
        /// Held as long and narrowed to int on read.
        /// </summary>
        public int HackUpdateFix
        {
            get { return (int)GetIntSetting("HackUpdateFix"); }
            set { SetSetting("HackUpdateFix", value); }
        }

        public bool IncreaseDeliveryTimeOnLowStock
        {
            get { return GetBoolSetting("IncreaseDeliveryTimeOnLowStock"); }
            set { SetSetting("IncreaseDeliveryTimeOnLowStock", value); }
        }

        public bool InitialConfigDone
        {
            get { return GetBoolSetting("InitialConfigDone"); }
            set { SetSetting("InitialConfigDone", value); }
        }

        public bool InitialUpdateDone
        {
            get { return GetBoolSetting("InitialUpdateDone"); }
            set { SetSetting("InitialUpdateDone", value); }
        }

        public string Language
        {
            get { return GetSetting("Language"); }
            set { SetSetting("Language", value); }
        }

        /// <summary>
        /// Unset DateTime settings read as DateTime.MinValue, earlier than any real timestamp, so
        /// time-since comparisons treat them as long past.
        /// </summary>
        public DateTime LastAutoBackup
        {
            get { return GetDateTimeSettings("LastAutoBackup", DateTime.MinValue); }
            set { SetSetting("LastAutoBackup", value); }
        }

        public DateTime LastRessourcesCheck
        {
            get { return GetDateTimeSettings("LastRessourcesCheck", DateTime.MinValue); }
            set { SetSetting("LastRessourcesCheck", value); }
        }

        public DateTime LastUpdateInstall
        {
            get { return GetDateTimeSettings("LastUpdateInstall", DateTime.MinValue); }
            set { SetSetting("LastUpdateInstall", value); }
        }

        /// <summary>
        /// Read through GetSiMapping and written through SetMapping as a map from string to long.
        /// </summary>
        public Dictionary<string, long> Lieferzeit
        {
            get { return GetSiMapping("Lieferzeit"); }
            set { SetMapping("Lieferzeit", value); }
        }

        public bool LiveLogging
        {
            get { return GetBoolSetting("LiveLogging"); }
            set { SetSetting("LiveLogging", value); }
        }

        /// <summary>
        /// Falls back to the common application data folder while no path is stored.
        /// </summary>
        public string LogPath
        {
            get { return GetSetting("LogPath") ?? Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData); }
            set { SetSetting("LogPath", value); }
        }

        /// <summary>
        /// LoginPass passes the true flag, LoginUser does not.
        /// </summary>
        public string LoginPass
        {
            get { return GetSetting("LoginPass", true); }
            set { SetSetting("LoginPass", value, true); }
        }

        public string LoginUser
        {
            get { return GetSetting("LoginUser"); }
            set { SetSetting("LoginUser", value); }
        }

        public long LowStockIncreaseThreshold
        {
            get { return GetIntSetting("LowStockIncreaseThreshold"); }
            set { SetSetting("LowStockIncreaseThreshold", value); }
        }

        public string MailWarningMail
        {
            get { return GetSetting("MailWarningMail"); }
            set { SetSetting("MailWarningMail", value); }
        }

        public bool MailWarningActive
        {
            get { return GetBoolSetting("MailWarningActive"); }
            set { SetSetting("MailWarningActive", value); }
        }

        public long MailWarningTreshold
        {
            get { return GetIntSetting("MailWarningTreshold"); }
            set { SetSetting("MailWarningTreshold", value); }
        }

        public bool UpdateAvailable
        {
            get { return GetBoolSetting("UpdateAvailable"); }
            set { SetSetting("UpdateAvailable", value); }
        }

        /// <summary>
        /// Unset reads as 3.
        /// </summary>
        public long MaxUpdateRollupPoints
        {
            get { return GetIntSetting("MaxUpdateRollupPoints", 3); }
            set { SetSetting("MaxUpdateRollupPoints", value); }
        }

        /// <summary>
        /// Version texts are parsed on every read; unset or unparsable text gives null, and the
        /// setter stores Version.ToString, so "1.6.0" round-trips.
        /// </summary>
        public Version ExceedingWawiVersion
        {
            get { return Version.TryParse(GetSetting("ExceedingWawiVersion"), out var v) ? v : null; }
            set { SetSetting("ExceedingWawiVersion", value?.ToString()); }
        }

        public Version MaxWawiVersion
        {
            // Reads as 1.6.0 as long as nothing is stored.
            get { return Version.TryParse(GetSetting("MaxWawiVersion", "1.6.0"), out var v) ? v : null; }
            set { SetSetting("MaxWawiVersion", value?.ToString()); }
        }

        public Version MinWawiVersion
        {
            // Defaults to 0.9.9924; because parsing happens on each read, a stored text that does
            // not parse turns the minimum into null.
            get { return Version.TryParse(GetSetting("MinWawiVersion", "0.9.9924"), out var v) ? v : null; }
            set { SetSetting("MinWawiVersion", value?.ToString()); }
        }

        public long OrderSyncActive
        {
            get { return GetIntSetting("OrderSyncActive"); }
            set { SetSetting("OrderSyncActive", value); }
        }

        public bool OtherServicesAllowedToRun
        {
            get { return GetBoolSetting("OtherServicesAllowedToRun", true); }
            set { SetSetting("OtherServicesAllowedToRun", value); }
        }

        /// <summary>
        /// Unset reads as 10.
        /// </summary>
        public long ParallelConnection
        {
            get { return GetIntSetting("ParallelConnection", 10); }
            set { SetSetting("ParallelConnection", value); }
        }

        public string ProxyHost
        {
            get { return GetSetting("ProxyHost"); }
            set { SetSetting("ProxyHost", value); }
        }

        /// <summary>
        /// Unset reads as 80; Proxy narrows it to int for WebProxy, so a host "proxy" with no
        /// stored port gives proxy:80.
        /// </summary>
        public long ProxyPort
        {
            get { return GetIntSetting("ProxyPort", 80); }
            set { SetSetting("ProxyPort", value); }
        }

        public bool ReSheduleOnUpdate
        {
            get { return GetBoolSetting("ReSheduleOnUpdate"); }
            set { SetSetting("ReSheduleOnUpdate", value); }
        }

        public bool RemoveTransparency
        {
            get { return GetBoolSetting("RemoveTransparency"); }
            set { SetSetting("RemoveTransparency", value); }
        }

        /// <summary>
        /// SaDomain, SaPass and SaUser all pass the true flag on both accessors.
        /// </summary>
        public string SaDomain
        {
            get { return GetSetting("SaDomain", true); }
            set { SetSetting("SaDomain", value, true); }
        }

        public string SaPass
        {
            get { return GetSetting("SaPass", true); }
            set { SetSetting("SaPass", value, true); }
        }

        public string SaUser
        {
            get { return GetSetting("SaUser", true); }
            set { SetSetting("SaUser", value, true); }
        }

        /// <summary>
        /// Unset, the activation limit reads as 100 and the deactivation limit as 0.
        /// </summary>
        public long ShopActivationLimit
        {
            get { return GetIntSetting("ShopActivationLimit", 100); }
            set { SetSetting("ShopActivationLimit", value); }
        }

        public long ShopDeactivationLimit
        {
            get { return GetIntSetting("ShopDeactivationLimit", 0); }
            set { SetSetting("ShopDeactivationLimit", value); }
        }

        public bool ShowGuiNotification
        {
            get { return GetBoolSetting("ShowGuiNotification"); }
            set { SetSetting("ShowGuiNotification", value); }
        }

        /// <summary>
        /// Falls back to a fixed skin name when nothing is stored, unlike most string settings
        /// here, which return whatever GetSetting gives.
        /// </summary>
        public string Skin
        {
            get { return GetSetting("Skin") ?? "Visual Studio 2013 Dark"; }
            set { SetSetting("Skin", value); }
        }

        public bool SlowUpstream
        {
            get { return GetBoolSetting("SlowUpstream"); }
            set { SetSetting("SlowUpstream", value); }
        }

        public bool SortImages
        {
            get { return GetBoolSetting("SortImages", true); }
            set { SetSetting("SortImages", value); }
        }

        public bool StartRemoteUpdate
        {
            get { return GetBoolSetting("StartRemoteUpdate"); }
            set { SetSetting("StartRemoteUpdate", value); }
        }

        public DateTime SuppressUpdateUntil
        {
            get { return GetDateTimeSettings("SuppressUpdateUntil", DateTime.MinValue); }
            set { SetSetting("SuppressUpdateUntil", value); }
        }

        /// <summary>
        /// Unset reads as 4.
        /// </summary>
        public long ThreadCount
        {
            get { return GetIntSetting("ThreadCount", 4); }
            set { SetSetting("ThreadCount", value); }
        }

        /// <summary>
        /// No explicit default is passed here, unlike the backup enums.
        /// </summary>
        public ThrottleType ThrottleAction
        {
            get { return GetEnumSetting<ThrottleType>("ThrottleAction"); }
            set { SetSetting("ThrottleAction", value); }
        }

        /// <summary>
        /// Unset reads as 100000.
        /// </summary>
        public long Timeout
        {
            get { return GetIntSetting("Timeout", 100000); }
            set { SetSetting("Timeout", value); }
        }

        /// <summary>
        /// Stored with the true flag on both accessors.
        /// </summary>
        public string Token
        {
            get { return GetSetting("Token", true); }
            set { SetSetting("Token", value, true); }
        }

        public long UpSpeed
        {
            get { return GetIntSetting("UpSpeed"); }
            set { SetSetting("UpSpeed", value); }
        }

        /// <summary>
        /// The major and minor channels default on, nightly builds off.
        /// </summary>
        public bool UpdateChannelMajor
        {
            get { return GetBoolSetting("UpdateChannelMajor", true); }
            set { SetSetting("UpdateChannelMajor", value); }
        }

        public bool UpdateChannelMinor
        {
            get { return GetBoolSetting("UpdateChannelMinor", true); }
            set { SetSetting("UpdateChannelMinor", value); }
        }

        public bool UpdateChannelNightlyBuild
        {
            get { return GetBoolSetting("UpdateChannelNightlyBuild"); }
            set { SetSetting("UpdateChannelNightlyBuild", value); }
        }

        public bool UpdateDatabases
        {
            get { return GetBoolSetting("UpdateDatabases", true); }
            set { SetSetting("UpdateDatabases", value); }
        }

        public bool UseNagleAlgorithm
        {
            get { return GetBoolSetting("UseNagleAlgorithm"); }
            set { SetSetting("UseNagleAlgorithm", value); }
        }

        public bool UseOpenHardwareMonitorInsteadOfWMI
        {
            get { return GetBoolSetting("UseOpenHardwareMonitorInsteadOfWMI"); }
            set { SetSetting("UseOpenHardwareMonitorInsteadOfWMI", value); }
        }

        public bool UseShopBackgroundWorker
        {
            get { return GetBoolSetting("UseShopBackgroundWorker"); }
            set { SetSetting("UseShopBackgroundWorker", value); }
        }

        public bool UseShopInsteadOfTrigger
        {
            get { return GetBoolSetting("UseShopInsteadOfTrigger"); }
            set { SetSetting("UseShopInsteadOfTrigger", value); }
        }

        /// <summary>
        /// The settings' own version, parsed like the Wawi versions; null while unset.
        /// </summary>
        public Version Version
        {
            get { return Version.TryParse(GetSetting("Version"), out var v) ? v : null; }
            set { SetSetting("Version", value?.ToString()); }
        }

        /// <summary>
        /// Falls back to a fixed database name when none is stored.
        /// </summary>
        public string DefaultWawiDatabase
        {
            get { return GetSetting("DefaultWawiDatabase") ?? "eazybusiness"; }
            set { SetSetting("DefaultWawiDatabase", value); }
        }

    }
}
