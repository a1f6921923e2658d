namespace selraTec.BrowserHawk
{
    using System;

    /// <summary>
    /// View-only properties of the browser and computer
    /// </summary>
    public partial class BrowserObj : ICloneable, System.Collections.IEnumerable
    {
        /// <summary>
        /// Gets the operating system version.
        /// </summary>
        /// <value>The operating system version.</value>
        public string OSVersion
        {
            get
            {
                RequireProperty(RuleEngineResult.f("", 7));
                return Language2;
            }
        }

        internal void SetOSVersion(string val) => Language2 = val;

        /// <summary>
        /// Gets the operating system details.
        /// </summary>
        /// <value>The operating system details.</value>
        public string OSDetails {
			get
			{
				RequireProperty(RuleEngineResult.f("", 5));
				return RecordingPath;
			}
        }

        internal void SetOSDetails(string val) => RecordingPath = val;

        /// <summary>
        /// Gets a value indicating whether the visitor is using a device that would have low display resolution, is limited battery power, or does not have a reliable Internet connection.
        /// </summary>
        /// <value><c>true</c> if PDA; otherwise, <c>false</c>.</value>
        public bool PDA
        {
            get
            {
                RequireProperty(RuleEngineResult.f("", 2));
                return KeepAlive;
            }
        }

        internal void SetPDA(bool val) => KeepAlive = val;

        /// <summary>
        /// Gets the n ame of the OS and make/brand of the browser. Excludes version numbers and certain redundant information.
        /// </summary>
        /// <value>The platform.</value>
        [Obsolete("Use OSName, OSVersion, and OSDetails instead")]
        public string Platform
        {
            get
            {
                RequireProperty(RuleEngineResult.f("", 0));
                return CertificatePath;
            }
        }

        internal void SetPlatform(string val) => CertificatePath = val;

        /// <summary>
        /// Gets a value indicating whether the browser supports capture and display of graphics in the .png format used by some new browsers of 2000 on.
        /// </summary>
        /// <value><c>true</c> if PNG; otherwise, <c>false</c>.</value>
        public bool PNG
        {
            get
            {
                RequireProperty(RuleEngineResult.f("", 17));
                return IgnoreCertErrors;
            }
        }

        internal void SetPNG(bool val) => IgnoreCertErrors = val;

        /// <summary>
        /// Gets a value indicating whether a proxy, remote access server or some other network access method is detected. This will also occur for some privacy modes and in some cases where cookies are disabled.
        /// </summary>
        /// <value><c>true</c> if Proxy; otherwise, <c>false</c>.</value>
        public bool Proxy
        {
            get
            {
                RequireProperty(RuleEngineResult.f("", 8));
                return IsClearingCache;
            }
        }

        internal void SetProxy(bool val) => IsClearingCache = val;

        /// <summary>
        /// Gets a value indicating whether SSL is available and would be the default protocol to get secure pages.
        /// </summary>
        /// <value><c>true</c> if SSL; otherwise, <c>false</c>.</value>
        public bool SSL
        {
            get
            {
                RequireProperty(RuleEngineResult.f("", 1));
                return ClearCookiesOnExit;
            }
        }

        internal void SetSSL(bool val) => ClearCookiesOnExit = val;

        /// <summary>
        /// Gets a value indicating whether the user is using a secured connection.
        /// </summary>
        /// <value><c>true</c> if SSL active; otherwise, <c>false</c>.</value>
        public bool SSLActive
        {
            get
            {
                RequireProperty(RuleEngineResult.f("", 0));
                return ReuseSession;
            }
        }

        internal void SetSSLActive(bool val) => ReuseSession = val;

        /// <summary>
        /// Gets the bit length of the encryption.
        /// </summary>
        /// <value>The SSL key size.</value>
        public int SSLKeySize
        {
            get
            {
                RequireProperty(RuleEngineResult.f("", 6));
                return MaxSessions;
            }
        }

        internal void SetSSLKeySize(int val) => MaxSessions = val;

        /// <summary>
        /// Gets a value indicating whether stylesheets are supported and enabled.
        /// </summary>
        /// <value><c>true</c> if style sheets; otherwise, <c>false</c>.</value>
        public bool StyleSheets
        {
            get
            {
                RequireProperty(RuleEngineResult.f("", 11));
                return IsConnected;
            }
        }

        internal void SetStyleSheets(bool val) => IsConnected = val;

        /// <summary>
        /// Gets a value indicating whether the browser shows table cells with a background color assigned to them.
        /// </summary>
        /// <value><c>true</c> if table BG color; otherwise, <c>false</c>.</value>
        public bool TableBGColor
        {
            get
            {
                RequireProperty(RuleEngineResult.f("", 9));
                return IsPaused;
            }
        }

        internal void SetTableBGColor(bool val) => IsPaused = val;

        /// <summary>
        /// Gets a value indicating whether the browser shows background images in tables.
        /// </summary>
        /// <value><c>true</c> if table background image; otherwise, <c>false</c>.</value>
        public bool TableBGImage
        {
            get
            {
                RequireProperty(RuleEngineResult.f("", 8));
                return IsCanceled;
            }
        }

        internal void SetTableBGImage(bool val) => IsCanceled = val;

        /// <summary>
        /// Gets a value indicating whether tables are supported and enabled.
        /// </summary>
        /// <value><c>true</c> if tables; otherwise, <c>false</c>.</value>
        public bool Tables
        {
            get
            {
                RequireProperty(RuleEngineResult.f("", 18));
                return IsCompleted;
            }
        }

        internal void SetTables(bool val) => IsCompleted = val;

        /// <summary>
        /// Gets a value indicating whether the browser will execute Visual Basic Scripting.
        /// </summary>
        /// <value><c>true</c> if VBS; otherwise, <c>false</c>.</value>
        public bool VBScript
        {
            get
            {
                RequireProperty(RuleEngineResult.f("", 19));
                return HasFailed;
            }
        }

        internal void SetVBScript(bool val) => HasFailed = val;

        /// <summary>
        /// Gets the version number.
        /// </summary>
        /// <value>The version.</value>
        public double Version
        {
            get
            {
                RequireProperty(RuleEngineResult.f("", 0));
                return TotalSeconds;
            }
        }

        internal void SetVersion(double val) => TotalSeconds = val;

        internal int Versionpos
        {
            get
            {
                RequireProperty(RuleEngineResult.f("", 15));
                return FailureCount;
            }
        }

        internal void SetVersionpos(int val) => FailureCount = val;

        internal int Versionposx
        {
            get
            {
                RequireProperty(RuleEngineResult.f("", 14));
                return SuccessCount;
            }
        }

        internal void SetVersionposx(int val) => SuccessCount = val;

        internal string Versionposstr
        {
            get
            {
                RequireProperty(RuleEngineResult.f("", 13));
                return LastUrl;
            }
        }

        internal void SetVersionposstr(string val) => LastUrl = val;

        /// <summary>
        /// Gets a value indicating whether the visitor is using a WAP device.
        /// </summary>
        /// <value><c>true</c> if WAP; otherwise, <c>false</c>.</value>
        public bool WAP
        {
            get
            {
                RequireProperty(RuleEngineResult.f("", 15));
                return IsStarted;
            }
        }

        internal void SetWAP(bool val) => IsStarted = val;

        /// <summary>
        /// Gets the WAP device model.
        /// </summary>
        /// <value>The WAP device model.</value>
        public string WAP_DeviceModel
        {
            get
            {
                RequireProperty(RuleEngineResult.f("", 7));
                return LastResponse;
            }
        }

        internal void SetWAP_DeviceModel(string val) => LastResponse = val;

        /// <summary>
        /// Gets the WAP gateway.
        /// </summary>
        /// <value>The WAP gateway.</value>
        public string WAP_Gateway
        {
            get
            {
                RequireProperty(RuleEngineResult.f("", 4));
                return ErrorMessage;
            }
        }

        internal void SetWAP_Gateway(string val) => ErrorMessage = val;

        /// <summary>
        /// Gets the maximum size of a WAP deck.
        /// </summary>
        /// <value>The maximum WAP deck size.</value>
        public int WAP_MaxDeckSize
        {
            get
            {
                RequireProperty(RuleEngineResult.f("", 11));
                return StatusCode;
            }
        }

        internal void SetWAP_MaxDeckSize(int val) => StatusCode = val;

        /// <summary>
        /// Gets the WAP subscriber ID.
        /// </summary>
        /// <value>The WAP subscriber ID.</value>
        public string WAP_SubscriberID
        {
            get
            {
                RequireProperty(RuleEngineResult.f("", 11));
                return ResponseBody;
            }
        }
    }
}
