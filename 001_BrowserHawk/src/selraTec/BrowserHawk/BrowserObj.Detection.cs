using System;
using System.Collections;
using System.IO;
using System.Web;

namespace selraTec.BrowserHawk
{
    /// <summary>
    /// The main object for client detection.  Provides access to properties
    /// describing client capabilities and other information.
    /// </summary>
    public partial class BrowserObj : ICloneable, IEnumerable
    {

        private static TypedTable LoadSettings()
        {
            TypedTable c;
            try
            {
                c = new ConfigFile(PathHelper.d(SettingsFileName), ConfigFile.ParseMode.Default);
            }
            catch (IOException e0)
            {
                string configDir = null;
                RegistryScanner scanner = null;
                try
                {
                    scanner = new RegistryScanner(RegistryKeyPath);
                    configDir = (string)scanner["ConfigDir"];
                }
                catch (Exception)
                {
                    try
                    {
                        scanner = new RegistryScanner(FallbackRegistryKeyPath);
                        configDir = (string)scanner["ConfigDir"];
                    }
                    catch (Exception ee)
                    {
                        // rethrow e0 with extra message info
                        throw new BrowserHawkException("Unable to find BrowserCaps database: "
                           + "tried: \"" + SettingsFileName + "\":" + e0.Message + "; configuration lookup:" + ee.Message + ".");
                    }
                }

                if (configDir == null)
                {
                    throw new BrowserHawkException("Unable to find BrowserCaps database: "
                       + "tried: \"" + SettingsFileName + "\":" + e0.Message + ".");
                }

                try
                {
                    c = new ConfigFile(PathHelper.CombinePath(configDir, SettingsFileName), ConfigFile.ParseMode.Default);

                    // remember the directory the database was found in
                    c["DBPath"] = configDir;
                }
                catch (Exception)
                {
                    scanner.ReadSettings();
                    c = scanner;
                }
            }

            return c;
        }

        /// <summary>
        /// Required ctor.
        /// </summary>
        internal BrowserObj()
        {
        }

        /// <summary>
        /// Create a client object for the current HTTP context.
        /// </summary>
        /// <returns>Client object for the current request.</returns>
        public static BrowserObj GetBrowser()
        {
            try
            {
                RuntimeSetup.Initialize();
                CacheLock.Enter();
                HttpRequest req = null;

                try
                {
                    req = HttpContext.Current.Request;
                    if (req == null)
                    {
                        throw new BrowserHawkException("No HTTP request is available.");
                    }
                }
                catch (NullReferenceException)
                {
                    throw new BrowserHawkException("No HTTP request is available.");
                }

                return GetBrowser(req.ServerVariables.Get("HTTP_USER_AGENT"));

            }
            finally
            {
                CacheLock.Exit();
            }
        }

        private void RequireProperty(string name)
        {
            if (IsLoaded)
                return;

            if (Tracker.Names().Contains(name))
            {
                Collector.FillRequestProperties(this);
                IsLoaded = true;
            }
        }

        /// <summary>
        /// Create a client object from user agent string information.
        /// </summary>
        /// <param name="userAgent">string containing user agent information.</param>
        /// <returns>Client object from the specified user agent.</returns>
        public static BrowserObj GetBrowser(string userAgent)
        {

            try
            {
                RuntimeSetup.Initialize();
                CacheLock.Enter();

                BrowserObj BHBrowser = null;

                if (userAgent == null)
                    userAgent = "";

                ApplyLicenseKey(userAgent);

                BHBrowser = Cache.Get(userAgent);

                if (BHBrowser == null)
                {
                    BHBrowser = Reporter.Match(userAgent);

                    if (BHBrowser == null)
                    {
                        DiagnosticLog.LogError("Browser detection failed for the user agent.");
                        throw new BrowserHawkException("Browser detection failed for the user agent.");
                    }

                    Collector.CompleteVersion(BHBrowser, userAgent);
                    Cache.Add(userAgent, BHBrowser);
                }

                UserAgentParser.ParseUserAgent(BHBrowser, userAgent);

                return BHBrowser;
            }
            finally
            {
                CacheLock.Exit();
            }
        }

        /// <summary>
        /// Create an extended client object from the user agent analyzed and from
        /// our custom options.
        /// </summary>
        /// <param name="options">Custom options for detection</param>
        /// <returns>Client object with the extended properties according to the supplied options.</returns>
        public static ExtendedBrowserObj GetExtendedBrowser(ExtendedOptions options)
        {
            return GetExtendedBrowser(options, null);
        }

        /// <summary>
        /// Create an extended client object from the user agent analyzed and from
        /// our custom options.
        /// </summary>
        /// <param name="options">Custom options for detection</param>
        /// <param name="pltOptions">Optional custom options for page load time detection</param>
        /// <returns>Client object with the extended properties according to the supplied options.</returns>
        public static ExtendedBrowserObj GetExtendedBrowser(
          ExtendedOptions options, PLTOptions pltOptions)
        {
            try
            {
                RuntimeSetup.Initialize();
                CacheLock.Enter();

                EnsureStandardLicense();

                BuildOptionsReport(options);

                if (pltOptions != null)
                {
                    EnsureLicensed();

                    options.BodyTagForPLT = BuildPltBody(pltOptions);
                    options.BodyTagSupportForPLT = BuildPltBodySupport(pltOptions);
                }

                ApplyExtendedOptions(options);

                return ArrayUtil.GetExtendedBrowser(options);
            }
            finally
            {
                CacheLock.Exit();
            }
        }


        /// <summary>
        /// Returns the version number of the loaded database.
        /// </summary>
        public static String BDDVersion
        {
            get
            {
                return DatabaseVersion;
            }
        }

        public static String BDDDate
        {
            get
            {
                return DatabaseDate;
            }
        }

        /// <summary>
        /// Is the client comfortable downloading and executing
        /// ActiveX controls?
        /// </summary>
        public bool ActiveXControls
        {
            get
            {
                RequireProperty("ActiveXControls"); return IsCacheEnabled;
            }
        }
        internal void SetActiveXControls(bool val)
        {
            IsCacheEnabled = val;
        }

        /// <summary>
        /// Is the browser running under the AOL service?
        /// If so, the shape of the content should be changed
        /// because the window is narrower and shorter by default.
        /// </summary>
        public bool AOL
        {
            get
            {
                RequireProperty("AOL"); return IsDebugMode;
            }
        }
        internal void SetAOL(bool val)
        {
            IsDebugMode = val;
        }

        /// <summary>
        /// If the browser is an AOL toolbar, its version number.
        /// Otherwise returns 0.
        /// </summary>
        public double AOLVersion
        {
            get
            {
                RequireProperty("AOLVersion"); return ExecutionScope;
            }
        }
        internal void SetAOLVersion(double val)
        {
            ExecutionScope = val;
        }

        /// <summary>
        /// Checks for update version, varying values
        /// </summary>
        public int AuthenticodeUpdate
        {
            get
            {
                RequireProperty("AuthenticodeUpdate"); return RetryLimit;
            }
        }
        internal void SetAuthenticodeUpdate(int val)
        {
            RetryLimit = val;
        }

        /// <summary>
        /// Does the client support the playback of background
        /// sounds?
        /// </summary>
        public bool BackgroundSounds
        {
            get
            {
                RequireProperty("BackgroundSounds"); return IsSecure;
            }
        }
        internal void SetBackgroundSounds(bool val)
        {
            IsSecure = val;
        }

        /// <summary>
        /// Is the browser a beta version?
        /// </summary>
        public bool Beta
        {
            get
            {
                RequireProperty("Beta"); return IsSilent;
            }
        }
        internal void SetBeta(bool val)
        {
            IsSilent = val;
        }

        /// <summary>
        /// Identifies the browser.
        /// </summary>
        public string Browser
        {
            get
            {
                RequireProperty("Browser"); return UserDataDir;
            }
        }
        internal void SetBrowser(string val)
        {
            UserDataDir = val;
        }

        /// <summary>
        /// Does the client support Channel Definition Format?
        /// </summary>
        public bool CDF
        {
            get
            {
                RequireProperty("CDF"); return IsTracing;
            }
        }
        internal void SetCDF(bool val)
        {
            IsTracing = val;
        }


        /// <summary>
        /// How many character rows high is the browser
        /// content window?
        /// </summary>
        public int CharHeightAvail
        {
            get
            {
                RequireProperty("CharHeightAvail"); return IdentifierBuilder;
            }
        }
        internal void SetCharHeightAvail(int val)
        {
            IdentifierBuilder = val;
        }

        /// <summary>
        /// Approximately how many average characters
        /// across can fit in the browser's content window.
        /// NOTE: This is approximate only and will vary proportionally
        /// depending on the font in use.
        /// </summary>
        public int CharWidthAvail
        {
            get
            {
                RequireProperty("CharWidthAvail"); return Logger;
            }
        }

    }
}
