using System;
using System.Text;
using System.Web;


namespace selraTec.BrowserHawk
{
    /// <summary>
    /// This class builds the HTML and JavaScript that passes values from the server to the client,
    /// such as the Session ID, the User ID, the URL of the page and optional extra variables.
    /// Nothing is generated for browsers that do not support the client script.
    /// </summary>
    public class PLT
    {
        static String headOpen;
        static String headClose;

        static System.Text.RegularExpressions.Regex jsVarCharsToRemove;

        internal String data;

        /// <summary>
        /// Returns the HTML to be printed in the header section of the web page that performs
        /// the browser detection. It contains the values passed to the client.
        /// This method contains most of the logic needed to pass the variables to the client. 
        /// </summary>
        /// <param name="pltOptions">Options whose values are passed to the client.</param>
        /// <returns>String containing the JavaScript variables, or an empty string if the browser is not supported.</returns>
        public static String GenerateHead(PLTOptions pltOptions)
        {
            BrowserObj browser = null;
            HttpRequest req = null;

            try
            {
                req = HttpContext.Current.Request;
                if (req == null)
                {
                    throw new BrowserHawkException("Current Request is NULL");
                }
                if (HttpContext.Current.Response == null)
                {
                    throw new BrowserHawkException("Current Response is NULL");
                }
            }
            catch (NullReferenceException)
            {
                throw new BrowserHawkException("Current Context is NULL");
            }

            browser = BrowserObj.GetBrowser();
            if (!IsSupportedBrowser(browser)) return "";

            String strUserID;
            String strSessionID;
            String brwsURL;
            String baseUrl;
            String scheme;
            String pageUrl;
            String strDomainHash;
            String strServerHash;
            const String varTerminator = ";";
            const String varSeparator = ":";
            StringBuilder sb;

            // resolve strSessionID either from supplied pltOptions or from HTTP request passed cookie
            strSessionID = pltOptions.SessionID;
            if (strSessionID == null && pltOptions.SessionIDCookieName != null)
            {
                strSessionID = PathHelper.GetCookieValue(req, pltOptions.SessionIDCookieName);
            }

            // resolve userID either from supplied pltOptions or from HTTP request passed cookie
            strUserID = pltOptions.UserID;
            if (strUserID == null && pltOptions.UserIDCookieName != null)
            {
                strUserID = PathHelper.GetCookieValue(req, pltOptions.UserIDCookieName);
            }

            if (pltOptions.CookieDomainOverride == null)
            {
                baseUrl = "";
            }
            else
            {
                baseUrl = pltOptions.CookieDomainOverride;
            }

            scheme = "http://";
            if (browser.SSLActive)
            {
                scheme = "https://";
            }

            pageUrl = pltOptions.BrwsURL;
            if (pageUrl == null)
            {
                pageUrl = BrowserObj.HomeUrl;
            }

            // if the complete url is supplied use it, otherwise match the scheme of the current request
            if (pltOptions.BrwsURLComplete != null)
            {
                brwsURL = pltOptions.BrwsURLComplete;
            }
            else if (pageUrl != null && pageUrl.ToLower().StartsWith("http://"))
            {
                brwsURL = scheme + pageUrl.Substring(7);
            }
            else if (pageUrl != null && pageUrl.ToLower().StartsWith("https://"))
            {
                brwsURL = scheme + pageUrl.Substring(8);
            }
            else
            {
                brwsURL = pageUrl;
            }

            if (brwsURL == null)
            {
                throw new BrowserHawkException("BRWS URL is NULL");
            }

            strDomainHash = PathHelper.GetCookieHash(req, "bhai_cookiedomain");
            if (null == strDomainHash)
            {
                strDomainHash = "";
            }

            strServerHash = PathHelper.GetCookieHash(req, "bhai_serverid");
            if (null == strServerHash)
            {
                strServerHash = "";
            }

            sb = new StringBuilder();

            // set optional extra variables
            if (pltOptions.ExtraInt1 != int.MinValue)
                sb.Append(varTerminator + "pltbhai5" + varSeparator).Append(pltOptions.ExtraInt1);

            if (pltOptions.ExtraInt2 != int.MinValue)
                sb.Append(varTerminator + "pltbhai6" + varSeparator).Append(pltOptions.ExtraInt2);

            if (pltOptions.ExtraInt3 != int.MinValue)
                sb.Append(varTerminator + "pltbhai7" + varSeparator).Append(pltOptions.ExtraInt3);

            if (!double.IsNaN(pltOptions.ExtraDouble1))
                sb.Append(varTerminator + "pltbhai8" + varSeparator).Append(pltOptions.ExtraDouble1);

            if (!double.IsNaN(pltOptions.ExtraDouble2))
                sb.Append(varTerminator + "pltbhai9" + varSeparator).Append(pltOptions.ExtraDouble2);

            if (!double.IsNaN(pltOptions.ExtraDouble3))
                sb.Append(varTerminator + "pltbhai10" + varSeparator).Append(pltOptions.ExtraDouble3);

            if (pltOptions.ExtraString1 != null)
                sb.Append(varTerminator + "pltbhai11" + varSeparator).Append(encode(pltOptions.ExtraString1));

            if (pltOptions.ExtraString2 != null)
                sb.Append(varTerminator + "pltbhai12" + varSeparator).Append(encode(pltOptions.ExtraString2));

            if (pltOptions.ExtraString3 != null)
                sb.Append(varTerminator + "pltbhai13" + varSeparator).Append(encode(pltOptions.ExtraString3));

            if (pltOptions.ExtraString4 != null)
                sb.Append(varTerminator + "pltbhai14" + varSeparator).Append(encode(pltOptions.ExtraString4));

            if (pltOptions.ExtraString5 != null)
                sb.Append(varTerminator + "pltbhai15" + varSeparator).Append(encode(pltOptions.ExtraString5));

            StringBuilder siteFields = new StringBuilder ();
            siteFields.Append(RuleEngineResult.f("", 4));
            siteFields.Append(RuleEngineResult.f("", 4));
            siteFields.Append(RuleEngineResult.f("", 4));
            siteFields.Append(RuleEngineResult.f("", 4));
            siteFields.Append(RuleEngineResult.f("", 4));
            siteFields.Append(RuleEngineResult.f("", 4));
            siteFields.Append(RuleEngineResult.f("", 4));
            siteFields.Append(RuleEngineResult.f("", 4));
            siteFields.Append(RuleEngineResult.f("", 4));

            // insert the hidden fields 
            String part1 = StringLookup.Lookup(headOpen).Replace(RuleEngineResult.f("", 4), stripJsChars(baseUrl));
            String part2 = StringLookup.Lookup(headClose).Replace(RuleEngineResult.f("", 4), stripJsChars(strDomainHash)).Replace(RuleEngineResult.f("", 4), stripJsChars(strServerHash)).Replace(RuleEngineResult.f("", 4), escapeForJs(strUserID)).Replace(RuleEngineResult.f("", 4), escapeForJs(strSessionID)).Replace(RuleEngineResult.f("", 4), escapeForJs(sb.ToString())).Replace(RuleEngineResult.f("", 4), escapeForJs(brwsURL)).Replace(RuleEngineResult.f("", 4), stripJsChars("" + pltOptions.DebugLevel));

            siteFields.Append(part1);
            siteFields.Append(part2);
            siteFields.Append(RuleEngineResult.f("", 4));

            return siteFields.ToString();

        }

        /// <summary>
        /// Returns the HTML to be printed in the body section of the web page that performs
        /// the browser detection.
        /// </summary>
        /// <param name="pltOptions">Passed on to the client in the header section, but not used here.</param>
        /// <returns>String containing the JavaScript for the body, or an empty string if the browser is not supported.</returns>
        public static String GenerateBody(PLTOptions pltOptions)
        {
            BrowserObj browser = BrowserObj.GetBrowser();
            if (!IsSupportedBrowser(browser)) return "";

            return StringLookup.Lookup(bodyScript);
        }

        /// <summary>
        /// Returns the supporting HTML for the body section of the web page, built from the
        /// header template and the cookie domain.
        /// </summary>
        /// <param name="pltOptions">Options supplying the cookie domain override.</param>
        /// <returns>String containing the HTML, or an empty string if the browser is not supported.</returns>
        public static String GenerateBodySupport(PLTOptions pltOptions)
        {
            BrowserObj browser = BrowserObj.GetBrowser();
            if (!IsSupportedBrowser(browser)) return "";

            String baseUrl = pltOptions.CookieDomainOverride;
            if (baseUrl == null)
            {
                baseUrl = "";
            }

            String part1 = StringLookup.Lookup(headOpen).Replace(RuleEngineResult.f("", 14), stripJsChars(baseUrl));

            StringBuilder support = new StringBuilder();
            support.Append(RuleEngineResult.f("", 14));
            support.Append(part1);
            support.Append(RuleEngineResult.f("", 14));
            return support.ToString();
        }

        private static bool IsSupportedBrowser(BrowserObj browser)
        {
            string gecko = "Gecko";

            if (RuleEngineResult.f("", 17).Equals(browser.Browser) && browser.Majorver >= 6)
                return true;

            if (RuleEngineResult.f("", 17).Equals(browser.Browser))
                return true;

            if (gecko.Equals(browser.Browser) && browser.Version >= 1)
                return true;

            if (browser.Gecko && BrowserObj.CompareVersions(browser.GeckoBuildDate, gecko) >= 0)
                return true;

            if (RuleEngineResult.f("", 17).Equals(browser.Browser) && browser.Version >= 4)
                return true;

            if (RuleEngineResult.f("", 17).Equals(browser.Browser) && browser.Version >= 5)
                return true;

            return false;
        }


        /// <summary>
        /// Encodes the passed in string into a format that is passed to the client. This uses
        /// URL encoding.
        /// </summary>
        /// <param name="str">String to encode.</param>
        /// <returns>The encoded String.</returns>
        private static String encode(String str)
        {
            return HttpUtility.UrlEncode(str);
        }

        private static String stripJsChars(String str)
        {
            if (str == null)
            {
                return "";
            }


            return jsVarCharsToRemove.Replace(str, "");
        }

        private static String escapeForJs(String str)
        {
            if (str == null)
            {
                return "";
            }
            // string manip for javascript parsing
            // backslash
            str = str.Replace("\\", "\\\\");
            str = str.Replace("/", "/");
            // single quote
            str = str.Replace("%27", "%27");
            // double quotes
            str = str.Replace("\"", "");
            str = str.Replace("\'", "");
            // line breaks
            str = str.Replace("\r", "\\r");
            str = str.Replace("\n", "\\n");
            str = str.Replace("\u2028", "\\u2028");
            str = str.Replace("\u2029", "\\u2029");
            // markup delimiters
            str = str.Replace("<", "\\u003c");
            str = str.Replace(">", "\\u003e");

            return str;

        }


        // javascript in body
        static string bodyScript;

        static PLT()
        {
            headOpen = RuleEngineResult.f("", 15);
            headClose = RuleEngineResult.f("", 15);
            bodyScript = RuleEngineResult.f("", 15);

            jsVarCharsToRemove = new System.Text.RegularExpressions.Regex(RuleEngineResult.f("", 15));
        }
    }
}
