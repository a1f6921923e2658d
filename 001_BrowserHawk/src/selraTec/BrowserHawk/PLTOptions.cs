using System;
using System.Diagnostics;

namespace selraTec.BrowserHawk
{
    public class PLTOptions
    {
        private String brwsUrl;
        private String brwsUrlComplete;

        public PLTOptions()
        {
            ExtraInt1 = int.MinValue;
            ExtraInt2 = int.MinValue;
            ExtraInt3 = int.MinValue;
            ExtraDouble1 = double.NaN;
            ExtraDouble2 = double.NaN;
            ExtraDouble3 = double.NaN;
        }

        /// <summary>
        /// Your unique User ID for Page Load Tracker 
        /// </summary>
        public String UserID
        {
            get;
            set;
        }

        /// <summary>
        /// Your Cookie name for the Page Load Tracker User ID.
        /// </summary>
        public String UserIDCookieName
        {
            get;
            set;
        }

        /// <summary>
        /// A way for you to override your session ID.
        /// </summary>
        public String SessionID
        {
            get;
            set;
        }

        /// <summary>
        /// Your Cookie name for the session ID.
        /// </summary>
        public String SessionIDCookieName
        {
            get;
            set;
        }

        /// <summary>
        /// If you are using the same domain for multiple Page Load Tracker accounts, your clients will have unexpected cookie values.
        /// This value will override the cookie domain that we automatically retrieve.
        /// </summary>
        public String CookieDomainOverride
        {
            get;
            set;
        }

        /// <summary>
        /// The configured URL of the browser script. Returns null if it has not been set.
        /// If you want to specify which configuration/browser.js file to use with a full URL. Enter it here eg 'http://www.yoursite.example/Tools/PageLoadTracker/Site_PLT/configuration/47898/browser.js'
        /// </summary>
        public String BrwsURL
        {
            get
            {
                String BrwsURL;
                BrwsURL = brwsUrl;
                if (BrwsURL != null)
                {
                    if (BrwsURL.EndsWith("~") == true)
                    {
                        BrwsURL = BrwsURL + "";
                    }
                    else
                    {
                        if (BrwsURL.EndsWith("/") == false)
                        {
                            BrwsURL = BrwsURL + "";
                        }
                        BrwsURL = BrwsURL + "~";
                    };
                }
                else
                {
                    return null;
                };

                return BrwsURL;
            }
            set
            {
                brwsUrl = value;
            }
        }      

        /// <summary>
        /// The complete url to the browser.js/js.js.  
        /// The value must include the page name at the end eg 'http://www.google.org/index.php'
        /// </summary>
        public String BrwsURLComplete
        {
            get
            {
                return brwsUrlComplete;
            }
            set
            {
                brwsUrlComplete = value;
            }
        }     

        /// <summary>
        /// Use for customisation
        /// </summary>
        public int ExtraInt1
        {
            get;
            set;
        }
      
        /// <summary>
        /// Use for customisation
        /// </summary>
        public int ExtraInt2
        {
            get;
            set;
        }
      
        /// <summary>
        /// Use for customisation
        /// </summary>
        public int ExtraInt3
        {
            get;
            set;
        }

        /// <summary>
        /// Use for customisation
        /// </summary>
        public double ExtraDouble1
        {
            get;
            set;
        }

        /// <summary>
        /// Use for customisation
        /// </summary>
        public double ExtraDouble2
        {
            get;
            set;
        }

        /// <summary>
        /// Use for customisation
        /// </summary>
        public double ExtraDouble3
        {
            get;
            set;
        }

        /// <summary>
        /// Use for customisation
        /// </summary>
        public String ExtraString1
        {
            get;
            set;
        }

        /// <summary>
        /// Use for customisation
        /// </summary>
        public String ExtraString2
        {
            get;
            set;
        }

        /// <summary>
        /// Use for customisation
        /// </summary>
        public String ExtraString3
        {
            get;
            set;
        }
       
        /// <summary>
        /// Use for customisation
        /// </summary>
        public String ExtraString4
        {
            get;
            set;
        }
       
        /// <summary>
        /// Use for customisation
        /// </summary>
        public String ExtraString5
        {
            get;
            set;
        }

        /// <summary>
        /// Debug Level
        /// </summary>
        public int DebugLevel
        {
            get;
            set;
        }
    }
}
