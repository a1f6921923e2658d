using System;
using System.Text;
using System.Web;
using selraTec.BrowserHawk;

/// <summary>
/// This static class is used when encoding the variant name/value
/// pairs.  It takes the relevant data from a RuleEngineResult,
/// LogOptions and receipt ID and encodes it in 'x-www-form-urlencoded'
/// format.
/// </summary>
internal partial class NumberFormatCache
{
    private static System.Globalization.NumberFormatInfo numberFormat =
        new System.Globalization.CultureInfo("en-GB").NumberFormat;

    /// <summary>
    /// Creates the variant name/value pair string.
    /// </summary>
    /// <param name="result">
    /// The RuleEngineResult object which this method extracts results
    /// from.</param>
    /// <param name="options">The logging options that this method
    /// uses.</param>
    /// <param name="testName">The name of the test.</param>
    /// <param name="account">The account.</param>
    /// <param name="siteId">The site ID.</param>
    /// <param name="ipAddress">The client's IP address.</param>
    /// <returns>A string containing all of the variant name/value
    /// pairs.</returns>
    public static string BuildReport(RuleEngineResult result, LogOptions options,
        string testName, string account, string siteId, string ipAddress)
    {
        StringBuilder o;
        HttpRequest request;

        try
        {
            request = HttpContext.Current.Request;
            if (request == null)
                throw new BrowserHawkException(BrowserHawk_Constants.BH0062);
        }
        catch (NullReferenceException)
        {
            throw new BrowserHawkException(BrowserHawk_Constants.BH0062);
        }

        string before = "";

        o = new StringBuilder();
        o.Append(before + UrlEncodeValue(testName));
        // Pass.
        o.Append(before + UrlEncodeValue(JoinValues(result.PassIds)));
        o.Append(before + UrlEncodeValue(JoinValues(result.FailIds)));
        o.Append(before + UrlEncodeValue(JoinValues(result.WarnIds)));
        o.Append(before + UrlEncodeValue(JoinValues(result.InfoIds)));
        // Suppressed
        o.Append(before + UrlEncodeValue(JoinValues(result.SuppressIds)));
        // Counters
        o.Append(before + FormatInt(result.PassCount));
        o.Append(before + FormatInt(result.FailCount));
        o.Append(before + FormatInt(result.WarnCount));
        o.Append(before + FormatInt(result.InfoCount));
        o.Append(before + FormatInt(result.SuppressCount));
        o.Append(before + UrlEncodeValue(account));
        // Version
        o.Append(before + UrlEncodeValue(siteId));

        o.Append(before + UrlEncodeValue(ipAddress));

        string htmlTable = result.HtmlTable;
        if (htmlTable != null)
            o.Append(before + UrlEncodeValue(htmlTable));

        string redirect = result.Redirect;
        if (redirect != null)
            o.Append(before + UrlEncodeValue(redirect));

        string extra1;
        string extra2;
        string extra3;
        string extra4;
        string extra5;

        extra1 = options.ExtraString1;
        extra2 = options.ExtraString2;
        extra3 = options.ExtraString3;
        extra4 = options.ExtraString4;
        extra5 = options.ExtraString5;

        if (extra1 != null)
            o.Append(before + UrlEncodeValue(extra1));
        if (extra2 != null)
            o.Append(before + UrlEncodeValue(extra2));
        if (extra3 != null)
            o.Append(before + UrlEncodeValue(extra3));
        if (extra4 != null)
            o.Append(before + UrlEncodeValue(extra4));
        if (extra5 != null)
            o.Append(before + UrlEncodeValue(extra5));

        string sessionId = options.SessionID;
        if ((sessionId == null) && (options.SessionIDCookieName != null))
            sessionId = PathHelper.GetCookieValue(request, options.SessionIDCookieName);
        if (sessionId != null)
            o.Append(before + UrlEncodeValue(sessionId));

        string userId = options.UserID;
        if ((userId == null) && (options.UserIDCookieName != null))
            userId = PathHelper.GetCookieValue(request, options.UserIDCookieName);
        if (userId != null)
            o.Append(before + UrlEncodeValue(userId));

        return o.ToString();
    }

    /// <summary>
    /// Creates the name/value pair string of the requested properties
    /// (names separated by commas, bars or spaces), each pair led by '&amp;'.
    /// </summary>
    /// <param name="browser">The browser the values come from.</param>
    /// <param name="extended">The extended browser the values that
    /// browser lacks come from, or null.</param>
    /// <param name="properties">The names of the properties.</param>
    /// <param name="options">The logging options.</param>
    /// <returns>A string containing the name/value pairs.</returns>
    public static string BuildPropertyList(BrowserObj browser, ExtendedBrowserObj extended,
        string properties, LogOptions options)
    {
        StringBuilder o = new StringBuilder();
        string before = "&";

        foreach (string item in properties.Split(',', '|', ' '))
        {
            string name = item.Trim();
            if (name.Length == 0)
                continue;
            object value = (extended == null || BrowserObj.HasProperty(name)) ? browser[name] : extended[name];
            string text;
            if (value is bool)
                text = FormatBool((bool)value);
            else if (value is double)
                text = FormatDouble((double)value);
            else if (value is int)
                text = FormatInt((int)value);
            else if (value is long)
                text = FormatLong((long)value);
            else
                text = value == null ? null : value.ToString();
            o.Append(before + UrlEncodeValue(name) + "=" + UrlEncodeValue(text));
        }

        return o.ToString();
    }

    /// <summary>Converts a string to its encoded representation.</summary>
    /// <param name="value">The string to encode.</param>
    /// <returns>The encoded string.</returns>
    private static string UrlEncodeValue(string value)
    {
        if (value != null)
        {
            return HttpUtility.UrlEncode(value);
        }

        return "";
    }

    private static string FormatLong(long value)
    {
        return "" + value;
    }

    private static string FormatInt(int value)
    {
        return "" + value;
    }

    private static string FormatBool(bool value)
    {
        if (value == true)
        {
            return "TRUE";
        }
        else
        {
            return "FALSE";
        }
    }

    private static string FormatDouble(double value)
    {
        return value.ToString(numberFormat);
    }

    private static string JoinValues(string[] values)
    {
        StringBuilder o = new StringBuilder();

        for (int i = 0; i < values.Length; i++)
        {
            o.Append(NormalizeDecimalSeparator(values[i]));

            if (i < values.Length - 1)
            {
                o.Append(", ");
            }
        }

        return o.ToString();
    }

    /// <summary>
    /// Replaces any comma decimal separator with a full stop.
    /// </summary>
    /// <param name="value">Unformatted id string.</param>
    /// <returns>Formatted id string.</returns>
    private static string NormalizeDecimalSeparator(string value)
    {
        return value.Replace(',', '.');
    }
}
