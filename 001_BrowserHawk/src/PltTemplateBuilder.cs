/*
 * Builds the markup fragments that a page includes for a supported browser, and returns an empty
 * string for any browser that IsSupportedBrowser rejects. BuildPltHead reads the current request
 * and the PLTOptions, then resolves the session ID, user ID, cookie domain, target URL, cookie
 * hashes and optional extra values. It substitutes these into two templates fetched from
 * StringLookup and appends them after a fixed preamble. BuildPltBody returns a stored script
 * template. BuildPltBodySupport returns the opening head template wrapped in fixed text. The
 * lookup keys and the filtering regex are static fields that the static constructor sets once,
 * before any builder runs.
 */
using System;
using System.Runtime;
using System.Web;
using selraTec.BrowserHawk;

using System.Text.RegularExpressions;
using System.Text;

internal class PltTemplateBuilder
{
    private static string headOpenKey;
    private static string headCloseKey;
    private static string bodyScriptKey;
    private static Regex unsafeCharacters;

    internal static string BuildPltHead(PLTOptions options)
    {
        HttpRequest httpRequest = null;
        // A missing HttpContext makes HttpContext.Current throw NullReferenceException, and a null
        // Request throws directly; both cases become the same BrowserHawkException.
        try
        {
            httpRequest = HttpContext.Current.Request;
            if (httpRequest == null)
                throw new BrowserHawkException(RuleEngineResult.f("", 4));
            HttpResponse httpResponse = HttpContext.Current.Response;
        }
        catch (NullReferenceException)
        {
            throw new BrowserHawkException(RuleEngineResult.f("", 4));
        }

        BrowserObj browser = BrowserObj.GetBrowser();
        if (!IsSupportedBrowser(browser))
            return "";

        // An explicit option value wins; a cookie is read only when the option is null and a
        // cookie name is given, so the ID can stay null, which EscapeScript later turns into an
        // empty string.
        string sessionId = options.SessionID;
        if (sessionId == null && options.SessionIDCookieName != null)
            sessionId = PathHelper.GetCookieValue(httpRequest, options.SessionIDCookieName);

        string userId = options.UserID;
        if (userId == null && options.UserIDCookieName != null)
            userId = PathHelper.GetCookieValue(httpRequest, options.UserIDCookieName);

        string cookieDomain = options.CookieDomainOverride;
        if (cookieDomain == null)
            cookieDomain = "";

        // Starts with a default scheme value that an active SSL connection replaces; it becomes
        // the prefix of the rebuilt target URL.
        string protocol = RuleEngineResult.f("", 4);
        if (browser.SSLActive)
            protocol = RuleEngineResult.f("", 4);

        string browseUrl = options.BrwsURL;
        if (browseUrl == null)
            browseUrl = BrowserObj.HomeUrl;

        // A complete URL is used verbatim. Otherwise a browse URL that starts with either prefix,
        // matched case-insensitively through ToLower, has its 7 or 8 leading characters replaced
        // by the protocol; for example, a 20-character URL that matches the first prefix keeps its
        // last 13 characters. The tests run in order, so the second prefix is checked only when
        // the first does not match.
        string completeUrl = options.BrwsURLComplete;
        string targetUrl;
        if (completeUrl != null)
            targetUrl = completeUrl;
        else if (browseUrl != null && browseUrl.ToLower().StartsWith(RuleEngineResult.f("", 4)))
            targetUrl = protocol + browseUrl.Substring(7);
        else if (browseUrl != null && browseUrl.ToLower().StartsWith(RuleEngineResult.f("", 4)))
            targetUrl = protocol + browseUrl.Substring(8);
        else
            targetUrl = browseUrl;

        // Reached only when the options give no URL and BrowserObj.HomeUrl is also null.
        if (targetUrl == null)
            throw new BrowserHawkException(RuleEngineResult.f("", 4));

        string domainHash = PathHelper.GetCookieHash(httpRequest, RuleEngineResult.f("", 4));
        if (domainHash == null)
            domainHash = "";

        // Unlike the domain hash, which falls back to an empty string, a missing server hash gets
        // a fixed fallback value.
        string serverHash = PathHelper.GetCookieHash(httpRequest, RuleEngineResult.f("", 4));
        if (serverHash == null)
            serverHash = RuleEngineResult.f("", 4);

        // int.MinValue and NaN mark unset numbers, and null marks unset strings; only set values
        // are appended, each after its own prefix. Setting only ExtraInt1 to 5 gives that prefix
        // followed by "5". Doubles use StringBuilder's current-culture formatting, and strings are
        // URL-encoded first.
        StringBuilder extras = new StringBuilder();
        if (options.ExtraInt1 != int.MinValue)
            extras.Append(RuleEngineResult.f("", 4)).Append(options.ExtraInt1);
        if (options.ExtraInt2 != int.MinValue)
            extras.Append(RuleEngineResult.f("", 4)).Append(options.ExtraInt2);
        if (options.ExtraInt3 != int.MinValue)
            extras.Append(RuleEngineResult.f("", 4)).Append(options.ExtraInt3);
        if (!double.IsNaN(options.ExtraDouble1))
            extras.Append(RuleEngineResult.f("", 4)).Append(options.ExtraDouble1);
        if (!double.IsNaN(options.ExtraDouble2))
            extras.Append(RuleEngineResult.f("", 4)).Append(options.ExtraDouble2);
        if (!double.IsNaN(options.ExtraDouble3))
            extras.Append(RuleEngineResult.f("", 4)).Append(options.ExtraDouble3);
        if (options.ExtraString1 != null)
            extras.Append(RuleEngineResult.f("", 4)).Append(EncodeValue(options.ExtraString1));
        if (options.ExtraString2 != null)
            extras.Append(RuleEngineResult.f("", 4)).Append(EncodeValue(options.ExtraString2));
        if (options.ExtraString3 != null)
            extras.Append(RuleEngineResult.f("", 4)).Append(EncodeValue(options.ExtraString3));
        if (options.ExtraString4 != null)
            extras.Append(RuleEngineResult.f("", 4)).Append(EncodeValue(options.ExtraString4));
        if (options.ExtraString5 != null)
            extras.Append(RuleEngineResult.f("", 4)).Append(EncodeValue(options.ExtraString5));

        // Nine fixed fragments come first, then the header, the body and one closing fragment, in
        // that order.
        StringBuilder result = new StringBuilder();
        result.Append(RuleEngineResult.f("", 4));
        result.Append(RuleEngineResult.f("", 4));
        result.Append(RuleEngineResult.f("", 4));
        result.Append(RuleEngineResult.f("", 4));
        result.Append(RuleEngineResult.f("", 4));
        result.Append(RuleEngineResult.f("", 4));
        result.Append(RuleEngineResult.f("", 4));
        result.Append(RuleEngineResult.f("", 4));
        result.Append(RuleEngineResult.f("", 4));

        string header = StringLookup.Lookup(headOpenKey);
        header = header.Replace(RuleEngineResult.f("", 4), StripUnsafe(cookieDomain));

        string body = StringLookup.Lookup(headCloseKey);
        // Hash values are passed through the regex filter, while the user ID, session ID, extras
        // and URL are passed through EscapeScript. The extras are therefore both URL-encoded and
        // script-escaped.
        body = body.Replace(RuleEngineResult.f("", 4), StripUnsafe(domainHash));
        body = body.Replace(RuleEngineResult.f("", 4), StripUnsafe(serverHash));
        body = body.Replace(RuleEngineResult.f("", 4), EscapeScript(userId));
        body = body.Replace(RuleEngineResult.f("", 4), EscapeScript(sessionId));
        body = body.Replace(RuleEngineResult.f("", 4), EscapeScript(extras.ToString()));
        body = body.Replace(RuleEngineResult.f("", 4), EscapeScript(targetUrl));

        string debugPlaceholder = RuleEngineResult.f("", 4);
        // string.Concat turns DebugLevel into text before it is filtered and substituted.
        string debugLevel = StripUnsafe(string.Concat(options.DebugLevel));
        body = body.Replace(debugPlaceholder, debugLevel);

        result.Append(header);
        result.Append(body);
        result.Append(RuleEngineResult.f("", 4));
        return result.ToString();
    }

    internal static string BuildPltBody(PLTOptions options)
    {
        if (!IsSupportedBrowser(BrowserObj.GetBrowser()))
            return "";
        return StringLookup.Lookup(bodyScriptKey);
    }

    /// <summary>
    /// Uses the same head template and cookie-domain substitution as BuildPltHead, but it does not
    /// read the HTTP request, so it does not throw when there is no HttpContext.
    /// </summary>
    internal static string BuildPltBodySupport(PLTOptions options)
    {
        if (!IsSupportedBrowser(BrowserObj.GetBrowser()))
            return "";

        string cookieDomainOverride = options.CookieDomainOverride;
        if (cookieDomainOverride == null)
            cookieDomainOverride = "";

        string str = StringLookup.Lookup(headOpenKey);
        str = str.Replace(RuleEngineResult.f("", 14), StripUnsafe(cookieDomainOverride));
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append(RuleEngineResult.f("", 14));
        stringBuilder.Append(str);
        stringBuilder.Append(RuleEngineResult.f("", 14));
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Returns true as soon as any check passes: a browser-name match, optionally with a minimum
    /// major version or version, or a Gecko engine whose build date compares at or above a fixed
    /// value.
    /// </summary>
    private static bool IsSupportedBrowser(BrowserObj browser)
    {
        if (RuleEngineResult.f("", 17).Equals(browser.Browser) && browser.Majorver >= 6)
            return true;
        if (RuleEngineResult.f("", 17).Equals(browser.Browser))
            return true;
        if (RuleEngineResult.f("", 17).Equals(browser.Browser) && browser.Version >= 1d)
            return true;
        if (browser.Gecko && BrowserObj.CompareVersions(browser.GeckoBuildDate, RuleEngineResult.f("", 17)) >= 0)
            return true;
        if (RuleEngineResult.f("", 17).Equals(browser.Browser) && browser.Version >= 4d)
            return true;
        if (RuleEngineResult.f("", 17).Equals(browser.Browser) && browser.Version >= 5d)
            return true;
        return false;
    }

    private static string EncodeValue(string value)
    {
        return HttpUtility.UrlEncode(value);
    }

    /// <summary>
    /// A null value gives an empty string; otherwise every match of the compiled pattern is
    /// removed.
    /// </summary>
    private static string StripUnsafe(string value)
    {
        if (value == null)
            return "";
        return unsafeCharacters.Replace(value, "");
    }

    /// <summary>
    /// The first two replacements substitute text and the last two delete it, applied in this
    /// order, so later steps see the output of earlier ones; a null value gives an empty string.
    /// </summary>
    private static string EscapeScript(string value)
    {
        if (value == null)
            return "";
        value = value.Replace(RuleEngineResult.f("", 1), RuleEngineResult.f("", 1));
        value = value.Replace(RuleEngineResult.f("", 1), RuleEngineResult.f("", 1));
        value = value.Replace(RuleEngineResult.f("", 1), "");
        value = value.Replace(RuleEngineResult.f("", 1), "");
        return value;
    }

    /// <summary>
    /// Runs once before the first use of any member, so every builder can rely on the keys and the
    /// regex being set.
    /// </summary>
    static PltTemplateBuilder()
    {
        headOpenKey = RuleEngineResult.f("", 15);
        headCloseKey = RuleEngineResult.f("", 15);
        bodyScriptKey = RuleEngineResult.f("", 15);
        unsafeCharacters = new Regex(RuleEngineResult.f("", 15));
    }
}
