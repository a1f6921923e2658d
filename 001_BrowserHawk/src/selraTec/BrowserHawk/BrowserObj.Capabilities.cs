/*
 * Exposes a BrowserObj's detected browser capabilities as read-only public properties, each paired
 * with an internal setter so only code in the same assembly can fill them in. Every getter first
 * calls RequireProperty with a value from RuleEngineResult.f and then returns a member declared in
 * another part of this partial class. Setters assign that member directly and never call
 * RequireProperty, so only reads go through the check. A getter returns whatever its setter last
 * stored, unless other code in the class writes the same member in between.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;



namespace selraTec.BrowserHawk
{
    /// <summary>
    /// Class BrowserObj - This is the structure that stores the Browser Results for the web page you are accessing
    /// </summary>
	public partial class BrowserObj : ICloneable, IEnumerable
	{
        /// <summary>
        /// charWidthAvail - sets the value
        /// </summary>
        internal void SetCharWidthAvail(int val) { Logger = val; }

        /// <summary>
        /// Cookies
        /// </summary>
        public bool Cookies { 
            get 
            { 
                // RequireProperty runs before the return on every read; if it throws, the stored
                // value is never reached.
                RequireProperty(RuleEngineResult.f("", 11));
                // Returns the flag SetCookies stored in IsCompressed.
                return IsCompressed; 
            } 
        }
        /// <summary>
        /// Writes skip RequireProperty, so filling the object in does not depend on that check.
        /// </summary>
        internal void SetCookies(bool val) { IsCompressed = val; }

        /// <summary>
        /// CompressGZip
        /// </summary>
        public bool CompressGZip { 
            get 
            { 
                // Passes the same value (19) as the FontColor getter, so both reads make the same
                // RequireProperty call.
                RequireProperty(RuleEngineResult.f("", 19));
                return IsDirty; 
            }
        }
        /// <summary>
        /// CompressGZip reads back IsDirty, so any other write to IsDirty in the class also changes
        /// what CompressGZip reports.
        /// </summary>
        internal void SetCompressGZip(bool val) { IsDirty = val; }

        /// <summary>
        /// Crawler
        /// </summary>
        public bool Crawler { 
            get 
            { 
                RequireProperty(RuleEngineResult.f("", 4));
                // Crawler returns AllowCookies as SetCrawler stored it.
                return AllowCookies;
            } 
        }
        internal void SetCrawler(bool val) { AllowCookies = val; }

        /// <summary>
        /// DHTML
        /// </summary>
        public bool DHTML { 
            get 
            { 
                RequireProperty(RuleEngineResult.f("", 1));
                // DHTML returns AllowScripts, written only through SetDHTML in this part of the
                // class.
                return AllowScripts; 
            } 
        }
        internal void SetDHTML(bool val) { AllowScripts = val; }

        /// <summary>
        /// FileUpload
        /// </summary>
        public string FileUpload { 
            get 
            { 
                RequireProperty(RuleEngineResult.f("", 2));
                // The string comes back exactly as SetFileUpload stored it, with no null check or
                // trimming here.
                return CookieFile; 
            } 
        }
        internal void SetFileUpload(string val) { CookieFile = val; }

        /// <summary>
        /// FontColor
        /// </summary>
        public bool FontColor
        { 
            get 
            {
                // Shares the value 19 with CompressGZip's getter.
                RequireProperty(RuleEngineResult.f("", 19));
                return AllowImages;
            }
        }
        internal void SetFontColor(bool val) { AllowImages = val; }

        /// <summary>
        /// FontSize
        /// </summary>
        public bool FontSize { 
            get 
            { 
                RequireProperty(RuleEngineResult.f("", 15));
                return AllowPlugins; 
            } 
        }
        internal void SetFontSize(bool val) { AllowPlugins = val; }

        /// <summary>
        /// Frames
        /// </summary>
        public bool Frames { 
            get 
            { 
                RequireProperty(RuleEngineResult.f("", 10));
                // Frames returns IsAuthenticated as SetFrames stored it.
                return IsAuthenticated; 
            } 
        }
        internal void SetFrames(bool val) { IsAuthenticated = val; }
		
        /// <summary>
        /// Fullversion
        /// </summary>
        public string Fullversion { 
            get 
            { 
                // The value 13 is also passed by the HDML and JavaScriptVer getters.
                RequireProperty(RuleEngineResult.f("", 13));
                return AuthToken; 
            } 
        }
        internal void SetFullversion(string val) { AuthToken = val; }

        /// <summary>
        /// Gold
        /// </summary>
        public bool Gold { 
            get 
            { 
                // The value 16 is also passed by the JavaScript, Minorver and MouseOver getters.
                RequireProperty(RuleEngineResult.f("", 16));
                return UseProxy; 
            } 
        }
        internal void SetGold(bool val) { UseProxy = val; }

        /// <summary>
        /// HDML
        /// </summary>
        public bool HDML { 
            get 
            { 
                RequireProperty(RuleEngineResult.f("", 13));
                return UseSystemProxy; 
            } 
        }
        internal void SetHDML(bool val) { UseSystemProxy = val; }

        /// <summary>
        /// IPAddr
        /// </summary>
        public string IPAddr { 
            get 
            { 
                // Shares the value 8 with the Majorver getter.
                RequireProperty(RuleEngineResult.f("", 8));
                return ProxyScript; 
            }
        }
        internal void SetIPAddr(string val) { ProxyScript = val; }

        /// <summary>
        /// JavaApplets
        /// </summary>
        public bool JavaApplets { 
            get 
            { 
                RequireProperty(RuleEngineResult.f("", 0));
                // JavaApplets returns IsReady as SetJavaApplets stored it.
                return IsReady; 
            } 
        }
        internal void SetJavaApplets(bool val) { IsReady = val; }

        /// <summary>
        /// JavaScript
        /// </summary>
        public bool JavaScript { 
            get 
            { 
                RequireProperty(RuleEngineResult.f("", 16));
                return IsRunning; 
            } 
        }
        internal void SetJavaScript(bool val) { IsRunning = val; }

        /// <summary>
        /// JavaScriptVer
        /// </summary>
        public double JavaScriptVer { 
            get 
            { 
                RequireProperty(RuleEngineResult.f("", 13));
                // JavaScriptVer passes its double through LoadTimeout with no rounding or range
                // check, so 1.8 stored is 1.8 returned.
                return LoadTimeout; 
            } 
        }
        internal void SetJavaScriptVer(double val) { LoadTimeout = val; }

        /// <summary>
        /// Language
        /// </summary>
        public string Language { 
            get 
            { 
                RequireProperty(RuleEngineResult.f("", 5));
                return StartUrl; 
            } 
        }

        /// <summary>
        /// SetLanguage writes StartUrl, the member the Language getter returns.
        /// </summary>
        internal void SetLanguage(string val) { StartUrl = val; }
		
        /// <summary>
        /// Majorver
        /// </summary>
        public int Majorver { 
            get 
            { 
                RequireProperty(RuleEngineResult.f("", 8));
                // Majorver is an int held in ViewportWidth; a value such as 11 is stored and
                // returned unchanged.
                return ViewportWidth; 
            }
        }
        internal void SetMajorver(int val) { ViewportWidth = val; }

        /// <summary>
        /// Minorver
        /// </summary>
        public double Minorver { 
            get 
            { 
                RequireProperty(RuleEngineResult.f("", 16));
                // Minorver is a double held in ZoomLevel, so a minor version like 0.5 comes back
                // as 0.5.
                return ZoomLevel; 
            } 
        }
        internal void SetMinorver(double val) { ZoomLevel = val; }

        /// <summary>
        /// Minorverlet
        /// </summary>
        public string Minorverlet { 
            get 
            { 
                RequireProperty(RuleEngineResult.f("", 18));
                // Minorverlet returns the string SetMinorverlet stored in Locale.
                return Locale; 
            } 
        }
        internal void SetMinorverlet(string val) { Locale = val; }

        /// <summary>
        /// MouseOver
        /// </summary>
        public bool MouseOver { 
            get 
            { 
                RequireProperty(RuleEngineResult.f("", 16));
                // MouseOver returns IsVerbose as SetMouseOver stored it.
                return IsVerbose; 
            }
        }
        internal void SetMouseOver(bool val) { IsVerbose = val; }

        /// <summary>
        /// MSN
        /// </summary>
        public bool MSN { 
            get 
            { 
                RequireProperty(RuleEngineResult.f("", 7));
                // MSN returns IsRecording as SetMSN stored it.
                return IsRecording; 
            }
        }
        internal void SetMSN(bool val) { IsRecording = val; }

        /// <summary>
        /// OSName
        /// </summary>
        public string OSName { 
            get
            {
                RequireProperty(RuleEngineResult.f("", 3));
                // OSName returns the string SetOSName stored in TimezoneId.
                return TimezoneId; 
            } 
        }
        /// <summary>
        /// The last setter follows the same pattern: a direct assignment with no check.
        /// </summary>
        internal void SetOSName(string val) { TimezoneId = val; }

	}
}
