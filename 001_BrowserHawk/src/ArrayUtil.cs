// The extended detection.
using System;
using System.Collections;
using System.Web;
using selraTec.BrowserHawk;

internal class ArrayUtil
{
	/// <summary>
	/// The ExtendedBrowserObj kept in the Session under options.CacheToken (unless CacheForceRefresh),
	/// else a new one for the current request with the values the client posted, kept under the token.
	/// </summary>
	internal static ExtendedBrowserObj GetExtendedBrowser(ExtendedOptions options)
	{
		HttpContext context = HttpContext.Current;
		if (context == null || context.Request == null)
			throw new BrowserHawkException(BrowserHawk_Constants.BH0062);

		ExtendedBrowserObj extended = null;
		if (options.CacheToken != null && !options.CacheForceRefresh)
			extended = ExtendedBrowserObj.GetFromCache(options.CacheToken);
		if (extended != null)
			return extended;

		extended = new ExtendedBrowserObj(BrowserObj.GetBrowser());
		extended.PropertyMask = options.Properties;
		HttpRequest request = context.Request;
		foreach (string name in request.Form.AllKeys)
		{
			if (name == null)
				continue;
			try
			{
				ReflectionHelper.SetMemberFromText(extended, name, request.Form[name]);
			}
			catch (FormatException)
			{
				// a value the client could not measure stays unset
			}
		}
		Hashtable evals = new Hashtable();
		foreach (string name in options.JSEvals.Keys)
		{
			if (request.Form[name] != null)
				evals[name] = request.Form[name];
		}
		extended.SetJSEvals(evals);

		if (options.CacheToken != null && context.Session != null)
			context.Session[options.CacheToken] = extended;
		return extended;
	}
}
