/*
 * Builds a log-record string for a browser, renders a browser object's properties as text, and
 * holds license checks that throw when License.LicType is below a threshold. BuildLogRecord calls
 * RuntimeSetup.Initialize, takes CacheLock and checks the license. It then resolves a URL and a
 * property list from the options, the extended object and class defaults, and assembles the
 * record. The lock is released in a finally block. ToString walks the object's own enumerator of
 * property names and reads each value through the indexer.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Web;

using System.Text;

namespace selraTec.BrowserHawk
{
    /// <summary>
    /// 
    /// <h2>BrowserObj class</h2>
    ///
    /// <p>The BrowserObj class contains the results of the checks for capabilities made by BrowserHawk.</p>
    /// </summary>
    //********************************************************************************
    #region BrowserObj
    //********************************************************************************
    public partial class BrowserObj : ICloneable, IEnumerable
    {
        // internal
        //********************************************************************************
        #region BuildLogRecord
        //********************************************************************************
        private static String BuildLogRecord(BrowserObj browser, ExtendedBrowserObj extended, LogOptions options)
        {
            String url, completeUrl, properties, identifier, schemePrefix, leadingTag, trailingTag, displayUrl;
            // The lock is entered inside the try, so CacheLock.Exit runs even when the license
            // check or an argument check throws after it.
            try
            {
                RuntimeSetup.Initialize();
                CacheLock.Enter();
                EnsureTrialLicense();

                if (browser == null) throw new System.ArgumentException(RuleEngineResult.f("-", 5));

                if (options == null) throw new System.ArgumentException(RuleEngineResult.f("-", 5));

                // The plain URL falls back from options.BrwsURL to extended.ExtraInfo to HomeUrl.
                // The complete URL falls back from options.BrwsURLComplete to extended.ExtraNote
                // only.
                url = options.BrwsURL; completeUrl = options.BrwsURLComplete;

                if (url == null && extended != null && extended.ExtraInfo != null)
                    url = extended.ExtraInfo;

                if (completeUrl == null && extended != null && extended.ExtraNote != null)
                    completeUrl = extended.ExtraNote;

                if (url == null)
                    url = HomeUrl;

                // At least one URL must survive the fallbacks; with both null there is nothing to
                // display, so the call fails instead of returning a record.
                if (url == null && completeUrl == null)
                    throw new BrowserHawkException(RuleEngineResult.f("-", 5));

                // An empty or null PropertiesToLog counts as unset and uses DefaultProperties. If
                // that is also empty, the method logs and returns an empty string rather than
                // throwing.
                properties = options.PropertiesToLog;
                if (properties == null || properties.Equals(""))
                    properties = DefaultProperties;

                if (properties == null || properties.Equals(""))
                {
                    DiagnosticLog.LogInfo(RuleEngineResult.f("-", 5));
                    return "";
                }

                // An empty property list from BuildPropertyList also yields an empty record.
                identifier = NumberFormatCache.BuildPropertyList(browser, extended, properties, options);
                if (identifier.Equals("")) return "";
                // Drops the first character of the built list, so a 12-character result becomes 11
                // characters.
                identifier = identifier.Substring(1);

                // The scheme prefix has a default and is replaced only when the connection is
                // flagged as SSL.
                schemePrefix = RuleEngineResult.f("-", 5);
                if (browser.SSLActive)
                {
                    schemePrefix = RuleEngineResult.f("-", 5);
                }

                leadingTag = "";
                trailingTag = "";
                // The wrapping tags stay empty unless the major version is at least 4 and the
                // lowercased browser name equals the fixed string.
                if (browser.Majorver >= 4 && RuleEngineResult.f("-", 5).Equals(browser.Browser.ToLower()))
                {
                    leadingTag = RuleEngineResult.f("-", 5);
                    trailingTag = RuleEngineResult.f("-", 5);
                }

                // A complete URL is used verbatim and takes priority. Otherwise a URL that starts
                // with one of the two tested prefixes loses its first 7 or 8 characters and gets
                // the scheme prefix instead.
                if (completeUrl != null)
                {
                    displayUrl = completeUrl;
                }
                else if (url != null && url.StartsWith(RuleEngineResult.f("-", 5)))
                {
                    // For a 20-character URL matching the first prefix, the last 13 characters are
                    // kept after schemePrefix.
                    displayUrl = schemePrefix + url.Substring(7);
                }
                else if (url != null && url.StartsWith(RuleEngineResult.f("-", 5)))
                {
                    displayUrl = schemePrefix + url.Substring(8);
                }
                else
                {
                    displayUrl = url;
                }

                // Fixed separators sit between the display URL and the property list, inside the
                // optional tags.
                return leadingTag + RuleEngineResult.f("-", 5) + displayUrl + RuleEngineResult.f("-", 5) + identifier + RuleEngineResult.f("-", 5) + trailingTag;
            }
            finally
            {
                CacheLock.Exit();
            }
        }

        //********************************************************************************
        #endregion
        //********************************************************************************

        //********************************************************************************
        #region Methods
        //********************************************************************************

        // private subs
        /// <summary>
        /// 
        /// <p>Returns a string describing the browser capabilities, this can be used for debugging.</p>
        /// 
        /// </summary>
        /// <returns> String - The browser properties and their values. </returns>
        //********************************************************************************
        #region ToString
        //********************************************************************************
        public override String ToString()
        {
            String name;
            StringBuilder builder = new StringBuilder();
            IEnumerator enumerator = this.GetEnumerator();
            try
            {
                // Each enumerated item is treated as a property name and read through this[name].
                while (enumerator.MoveNext())
                {
                    name = (String)enumerator.Current;
                    try
                    {
                        // Below license level 3, one specific property name is replaced by a fixed
                        // text instead of its value.
                        if (License.LicType < 3 && name.Equals(RuleEngineResult.f("-", 6)))
                            builder.Append(RuleEngineResult.f("-", 6));
                        else
                            builder.Append(RuleEngineResult.f("-", 6) + name + RuleEngineResult.f("-", 6) + this[name] + RuleEngineResult.f("-", 6));
                    }
                    catch (System.Reflection.TargetInvocationException ex)
                    {
                        // A property whose getter fails is listed with a marker only when the
                        // inner exception's full type name matches. Any other failure leaves that
                        // property out of the output.
                        if (ex.InnerException.GetType().FullName == RuleEngineResult.f("-", 6))
                            builder.Append(RuleEngineResult.f("-", 6) + name + RuleEngineResult.f("-", 6));
                    }
                }
            }
            finally
            {
                // Disposes the enumerator when it supports IDisposable, matching what foreach
                // would do.
                IDisposable disposable = enumerator as IDisposable;
                if (disposable != null) disposable.Dispose();
            }
            return builder.ToString();
        }


        /// <summary>
        /// Throws unless the license level is at least 3.
        /// </summary>
        private static void EnsureFullLicense()
        {
            if (License.LicType < 3)
                throw new BrowserHawkException(RuleEngineResult.f("-", 17) + BrowserHawkVersion + RuleEngineResult.f("-", 17));
        }
		
        /// <summary>
        /// Throws unless the license level is at least 2.
        /// </summary>
        private static void EnsureStandardLicense()
        {
            if (License.LicType < 2)
                throw new BrowserHawkException(RuleEngineResult.f("-", 11) + BrowserHawkVersion + RuleEngineResult.f("-", 11));
        }
        //********************************************************************************
        #endregion
        //********************************************************************************

        //********************************************************************************
        #endregion
        //********************************************************************************


        private static void EnsureTrialLicense()
        {
            // Uses the same level-3 threshold as EnsureFullLicense, with a different message;
            // BuildLogRecord calls it before any work.
            if (License.LicType < 3)
                throw new BrowserHawkException(RuleEngineResult.f("Not licensed to run: ", 16) + BrowserHawkVersion + RuleEngineResult.f(" selraTec.BrowserHawk.BrowserObj.", 16));
        }
    }
    //********************************************************************************
    #endregion
    //********************************************************************************
}
