/*
 * Reports the component's version and license tier, and loads every shared static setting of
 * BrowserObj from a settings table. BrowserHawkVersion joins the cached assembly version, a
 * looked-up separator text and a license suffix, and builds the string while CacheLock is held.
 * Initialize reads the settings, builds the license from one of several sources and passes its
 * type to RuleSet2. It then creates and cross-links the cache, storage, reporter, tracker and
 * collector objects and copies the remaining options into static fields. Until Initialize has run,
 * License is null, so the version string ends in fallback text instead of a tier name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web;
namespace selraTec.BrowserHawk
{
    [Serializable()]
    public partial class BrowserObj : ICloneable, IEnumerable
    {
        #region Version
        /// <summary>
        /// The version property reports the executing assembly's version, not this constant.
        /// </summary>
        private const string ProductVersion = "17.0.1.111";
        /// <summary>
        /// LicenseFactor and LicenseStamp are passed unchanged to every LicenseInfo constructor
        /// that Initialize calls.
        /// </summary>
        private static double LicenseFactor;
        private static System.DateTime LicenseStamp;
        private static string SettingsFileName;
        private static string RegistryKeyPath;
        private static string FallbackRegistryKeyPath;
        /// <summary>
        /// Holds the assembly version once ReadAssemblyVersion has read it, so later calls skip
        /// reflection.
        /// </summary>
        private static string AssemblyVersion;
        private static Type BrowserObjType;
        internal static NumberFormatInfo NumberFormat;
        private bool IsLoaded;
        private const int BufferSize = 8000;
        /// <summary>
        /// Stays null until Initialize loads it, and every setting Initialize reads comes from
        /// here.
        /// </summary>
        internal static TypedTable SettingsReader;
        /// <summary>
        /// Null until Initialize succeeds; its LicType selects the version suffix and the cache
        /// capacity.
        /// </summary>
        internal static LicenseInfo License;
        private static CacheOptions Cache;
        private static StorageProvider Storage;
        private static ResponseReporter Reporter;
        private static RequestTracker Tracker;
        private static ResultCollector Collector;
        internal static string CachedValue;
        internal static string DefaultProperties;
        internal static string HomeUrl;
        internal static string HostName2;
        internal static string HostPort;
        internal static string ProxyRealm;
        internal static string ProxyScheme;
        internal static string BuildTag;
        internal static long Bootstrapper;
        internal static string ProxyLabel;
        internal static int RetryCount;
        internal static string HostHeader;
        internal static string CustomUserAgent;
        internal static string BrowserName;
        internal static int PollIntervalMs;
        internal static string ExecutablePath;
        internal static int MaxThreads;
        internal static int DelayMs;
        internal static string ReleaseName;
        internal static string FirefoxPath;
        internal static string ChromeProfile;
        internal static string EdgeProfile;
        internal static int ThrottleLevel;
        internal static int ParallelLimit;
        internal static int HeadlessMode;
        internal static int PageTimeoutSec;
        internal static string LogFilePath;
        internal static int MaxRedirects;
        internal static int MaxResponseBytes;
        internal static int MaxCacheBytes;
        internal static int SessionTimeoutSec;
        internal static string ReportPath;
        internal static int ErrorCode;
        /// <summary>
        /// Unlike the other shared objects, this survives repeated Initialize calls and is
        /// re-attached to each new CacheOptions.
        /// </summary>
        private static DashCacheStats CacheStatistics;
        private static string DateFormat;
        private bool IsCacheEnabled;
        private bool IsDebugMode;
        private double ExecutionScope;
        private int RetryLimit;
        private bool IsSecure;
        private bool IsSilent;
        private string UserDataDir;
        private bool IsTracing;
        private int IdentifierBuilder;
        private int Logger;
        private bool IsCompressed;
        private bool IsDirty;
        private bool AllowCookies;
        private bool AllowScripts;
        private string CookieFile;
        private bool AllowImages;
        private bool AllowPlugins;
        private bool IsAuthenticated;
        private string AuthToken;
        private bool UseProxy;
        private bool UseSystemProxy;
        private string ProxyScript;
        private bool IsReady;
        private bool IsRunning;
        private double LoadTimeout;
        private string StartUrl;
        private int ViewportWidth;
        private double ZoomLevel;
        private string Locale;
        private bool IsVerbose;
        private bool IsRecording;
        private string RecordingPath;
        private bool KeepAlive;
        private string CertificatePath;
        private bool IgnoreCertErrors;
        private bool IsClearingCache;
        private bool ClearCookiesOnExit;
        private bool ReuseSession;
        private int MaxSessions;
        private bool IsConnected;
        private bool IsPaused;
        private bool IsCanceled;
        private bool IsCompleted;
        private bool HasFailed;
        private double TotalSeconds;
        private int FailureCount;
        private int SuccessCount;
        private string LastUrl;
        private bool IsStarted;
        private string LastResponse;
        private string ErrorMessage;
        private int StatusCode;
        private string ResponseBody;
        private bool HasTimedOut;
        private bool IsRedirected;
        private bool IsBlocked;
        private bool IsSandboxed;
        private bool IsRetrying;
        private string ProfileName;
        private bool IsDefaultProfile;
        private string DownloadFolder;
        private string OutputFolder;
        private double ElapsedSeconds;
        private string TempFolder;
        private double IdleTime;
        private string HostName;
        private bool IsEncrypted;
        private bool LegacyMode;
        private string Fingerprint;
        private bool IsMobile;
        private string DeviceName2;
        private string PlatformName;
        private string Language2;
        private string TimezoneId;
        private int CacheVersion;
        private string ScreenResolution;
        private string ReferrerUrl;
        private int ConnectionCount;
        private int ThreadCount;
        private int QueueSize;
        private int BatchSize;
        private int WaitCount;
        internal static string DatabaseVersion;
        internal static string DatabaseDate;
        private static Regex IpAddressPattern;
        private static Regex IpHeaderPattern;


        /// <summary>
        /// Returns the BrowserHawk build version followed by the license type.
        /// </summary>
        public static string BrowserHawkVersion
        {
            // RuntimeSetup.Initialize runs before the lock is taken, so the lock only covers
            // building the string from the shared version and license fields.
            get
            {

                string strVersion;
                try
                {
                    RuntimeSetup.Initialize();
                    CacheLock.Enter();
                    // The result is the assembly version, then the text for key 0, then the
                    // license suffix, for example "<version><text> eval" when LicType is 2.
                    strVersion = ReadAssemblyVersion() + RuleEngineResult.GetText("", 0) + BuildLicenseStatus();
                }
                finally
                {
                    // The lock is released in finally, so a failure while building the string does
                    // not leave it held.
                    CacheLock.Exit();
                }

                return strVersion;
            }
        }

        /// <summary>
        /// Maps the current license type to the suffix added to the version string, and each fixed
        /// suffix starts with a space so it can be appended directly.
        /// </summary>
        private static string BuildLicenseStatus()
        {
            // Key 9 supplies the same fallback text for both a missing license and an unrecognised
            // license type.
            int textKey = 9;

            if (BrowserObj.License == null)
            {
                return RuleEngineResult.GetText("", textKey);
            }

            // Only types 1, 2 and 3 have named suffixes, and any other value, including 0, falls
            // to the default branch.
            switch (BrowserObj.License.LicType)
            {
                case 2:
                    return " eval";

                case 3:
                    return " standardPlus";

                case 1:
                    return " professional";

                default:
                    {
                        return RuleEngineResult.GetText("", textKey);
                    }
            }
        }

        /// <summary>
        /// Reads the version by reflection only while no value is cached. A failure returns the
        /// key-8 text without storing it, so the next call tries reflection again.
        /// </summary>
        private static string ReadAssemblyVersion()
        {
            int textKey = 8;

            if (AssemblyVersion == null)
            {
                try
                {
                    Assembly objAssembly = Assembly.GetExecutingAssembly();
                    AssemblyName objAssemblyName = objAssembly.GetName();

                    // Any exception here, including a null Version, is swallowed and
                    // AssemblyVersion stays null.
                    AssemblyVersion = objAssemblyName.Version.ToString();
                }
                catch
                {

                }

                if (AssemblyVersion == null)
                {
                    return RuleEngineResult.GetText("", textKey);
                }
            }

            return AssemblyVersion;
        }

        #endregion
		
        #region enKeys

        /// <summary>
        /// Rebuilds all shared state from the settings source. Any earlier SettingsReader is
        /// dropped first, and a BrowserHawkException from any stage is logged and passed on to the
        /// caller.
        /// </summary>
        internal static void Initialize()
        {
            // Every setting name and comparison text below is looked up through
            // RuleEngineResult.GetText with this key, and the second argument of each Get call is
            // the value used when the setting is absent.
            int textKey = 2;
            int cacheCapacity;
            try
            {
                SettingsReader = null;

                SettingsReader = LoadSettings();

            }
            catch (BrowserHawkException e)
            {
                DiagnosticLog.LogError(e.Message);
                throw e;
            }

            try
            {
                // The first license source is a single setting, and when it is present no other
                // source is tried.
                string licenseFile = SettingsReader.GetString(RuleEngineResult.GetText("", textKey), null);
                if (licenseFile != null)
                {
                    License = new LicenseInfo(licenseFile, LicenseFactor, LicenseStamp);
                }
                else
                {
                    string licenseText1 = SettingsReader.GetString(RuleEngineResult.GetText("", textKey), null);
                    string licenseText2 = SettingsReader.GetString(RuleEngineResult.GetText("", textKey), null);
                    string licenseText3 = SettingsReader.GetString(RuleEngineResult.GetText("", textKey), null);
                    string licenseText4 = SettingsReader.GetString(RuleEngineResult.GetText("", textKey), null);

                    // The second source needs the first three text settings; the fourth may be
                    // null and is passed as is.
                    if (licenseText1 != null && licenseText2 != null && licenseText3 != null)
                    {
                        License = new LicenseInfo(LicenseFactor, LicenseStamp, licenseText1, licenseText2, licenseText3, licenseText4);
                    }
                    else
                    {
                        try
                        {
                            // The third source is a name looked up from the key. If constructing
                            // from it throws, the same name is tried under the system folder.
                            License = new LicenseInfo(RuleEngineResult.GetText("", textKey), LicenseFactor, LicenseStamp);
                        }
                        catch (Exception ex)
                        {
                            try
                            {
                                License = new LicenseInfo(PathHelper.NormalizeFolder(Environment.GetFolderPath(Environment.SpecialFolder.System)) + RuleEngineResult.GetText("", textKey), LicenseFactor, LicenseStamp);
                            }
                            catch
                            {
                                // When the system-folder attempt also fails, the first attempt's
                                // exception is the one rethrown, so the error reports the first
                                // location tried.
                                throw ex;
                            }
                        }
                    }
                }

                // Runs only after some license was built, because License.LicType must be readable
                // here.
                RuleSet2.PopulateGroups(License.LicType);
            }
            catch (RuleEngineException ruleEx)
            {
                DiagnosticLog.LogError(ruleEx.Message);
                // Only RuleEngineException is converted to BrowserHawkException; other failures
                // from the license constructors propagate unchanged.
                throw new BrowserHawkException(ruleEx.Message);
            }

            // Capacity starts at the setting or 1000, and the two checks below can force it to 0.
            cacheCapacity = SettingsReader.GetInt(RuleEngineResult.GetText("", textKey), 1000);
            // License types 1 and lower get capacity 0, so a professional license (type 1) ends up
            // with 0 while eval (2) and standardPlus (3) keep the configured value.
            if (License.LicType <= 1)
            {
                cacheCapacity = 0;
            }
            // Capacity is also forced to 0 when this string setting equals the looked-up
            // comparison text.
            if (SettingsReader.GetString(RuleEngineResult.GetText("", textKey), RuleEngineResult.GetText("", textKey)) == RuleEngineResult.GetText("", textKey))
            {
                cacheCapacity = 0;
            }

            try
            {
                // The two long settings default to 43200000 and 1800000 and are passed to
                // CacheOptions with the capacity.
                Cache = new CacheOptions(cacheCapacity, SettingsReader.GetLong(RuleEngineResult.GetText("", textKey), 43200000L), SettingsReader.GetLong(RuleEngineResult.GetText("", textKey), 1800000L));
                // Re-attaching keeps the existing statistics object across re-initialisation
                // instead of replacing it.
                if (CacheStatistics != null)
                {
                    CacheStatistics.Attach(Cache);
                }
                else
                {
                    CacheStatistics = new DashCacheStats(Cache);
                }

                // Creation order matters: Reporter needs Storage and Collector needs Tracker, and
                // the Attach calls need Cache, Storage and Tracker to exist already.
                Storage = StorageProvider.Create(SettingsReader.GetString(RuleEngineResult.GetText("", textKey), RuleEngineResult.GetText("", textKey)));
                Reporter = new ResponseReporter(Storage);
                Tracker = new RequestTracker(SettingsReader.GetString(RuleEngineResult.GetText("", textKey), RuleEngineResult.GetText("", textKey)));
                Collector = new ResultCollector(Tracker);
                // Cache and Storage are attached to each other in both directions, while Tracker
                // is attached only to Cache.
                Cache.Attach(Storage);
                Storage.Attach(Cache);
                Tracker.Attach(Cache);
            }
            catch (BrowserHawkException e)
            {
                DiagnosticLog.LogError(e.Message);
                throw e;
            }

            CachedValue = SettingsReader.GetString(RuleEngineResult.GetText("", textKey), null);
            // When the value ends with the looked-up suffix text, exactly one trailing character
            // is removed, whatever the suffix length.
            if (CachedValue != null && CachedValue.EndsWith(RuleEngineResult.GetText("", textKey)))
            {
                CachedValue = CachedValue.Substring(0, CachedValue.Length - 1);
            }

            HomeUrl = SettingsReader.GetString(RuleEngineResult.GetText("", textKey), null);
            DefaultProperties = SettingsReader.GetString(RuleEngineResult.GetText("", textKey), null);
            HostName2 = SettingsReader.GetString(RuleEngineResult.GetText("", textKey), null);
            HostPort = SettingsReader.GetString(RuleEngineResult.GetText("", textKey), null);
            ProxyRealm = SettingsReader.GetString(RuleEngineResult.GetText("", textKey), null);
            ProxyScheme = SettingsReader.GetString(RuleEngineResult.GetText("", textKey), null);
            BuildTag = SettingsReader.GetString(RuleEngineResult.GetText("", textKey), null);
            Bootstrapper = SettingsReader.GetLong(RuleEngineResult.GetText("", textKey), 3000L);
            ProxyLabel = SettingsReader.GetString(RuleEngineResult.GetText("", textKey), null);
            // RetryCount defaults to 1, and HostHeader, CustomUserAgent, ReleaseName and
            // FirefoxPath below default to the empty string instead of null.
            RetryCount = SettingsReader.GetInt(RuleEngineResult.GetText("", textKey), 1);
            HostHeader = SettingsReader.GetString(RuleEngineResult.GetText("", textKey), "");
            CustomUserAgent = SettingsReader.GetString(RuleEngineResult.GetText("", textKey), "");
            // BrowserName, ChromeProfile and EdgeProfile fall back to looked-up text instead of
            // null or empty.
            BrowserName = SettingsReader.GetString(RuleEngineResult.GetText("", textKey), RuleEngineResult.GetText("", textKey));
            PollIntervalMs = SettingsReader.GetInt(RuleEngineResult.GetText("", textKey), 2000);
            ExecutablePath = SettingsReader.GetString(RuleEngineResult.GetText("", textKey), null);
            MaxThreads = SettingsReader.GetInt(RuleEngineResult.GetText("", textKey), 2);
            DelayMs = SettingsReader.GetInt(RuleEngineResult.GetText("", textKey), 1500);
            ReleaseName = SettingsReader.GetString(RuleEngineResult.GetText("", textKey), "");
            FirefoxPath = SettingsReader.GetString(RuleEngineResult.GetText("", textKey), "");
            ChromeProfile = SettingsReader.GetString(RuleEngineResult.GetText("", textKey), RuleEngineResult.GetText("", textKey));
            EdgeProfile = SettingsReader.GetString(RuleEngineResult.GetText("", textKey), RuleEngineResult.GetText("", textKey));
            ThrottleLevel = SettingsReader.GetInt(RuleEngineResult.GetText("", textKey), 0);
            ParallelLimit = SettingsReader.GetInt(RuleEngineResult.GetText("", textKey), 2);

            // The setting is lower-cased before the comparison, so it matches regardless of case.
            // A match sets HeadlessMode to 1 and anything else sets it to 0.
            if (SettingsReader.GetString(RuleEngineResult.GetText("", textKey), RuleEngineResult.GetText("", textKey)).ToLower().Equals(RuleEngineResult.GetText("", textKey)))
            {
                HeadlessMode = 1;
            }
            else
            {
                HeadlessMode = 0;
            }

            // The remaining integer limits default to 30, 5, 50000, 2000000, 30 and 0, and the two
            // path settings default to null.
            PageTimeoutSec = SettingsReader.GetInt(RuleEngineResult.GetText("", textKey), 30);
            LogFilePath = SettingsReader.GetString(RuleEngineResult.GetText("", textKey), null);
            MaxRedirects = SettingsReader.GetInt(RuleEngineResult.GetText("", textKey), 5);
            MaxResponseBytes = SettingsReader.GetInt(RuleEngineResult.GetText("", textKey), 50000);
            MaxCacheBytes = SettingsReader.GetInt(RuleEngineResult.GetText("", textKey), 2000000);
            SessionTimeoutSec = SettingsReader.GetInt(RuleEngineResult.GetText("", textKey), 30);
            ReportPath = SettingsReader.GetString(RuleEngineResult.GetText("", textKey), null);
            ErrorCode = SettingsReader.GetInt(RuleEngineResult.GetText("", textKey), 0);
        }

        #endregion



    }
}
