// The properties a request fills, and their filling. RequestTracker holds the names of the per-request
// properties (a comma-separated list); ResultCollector fills them from the current request when a getter
// first asks for one, and completes a fresh detection with the version that follows its entry's token
// when the entry gives none.
using System;
using System.Collections;
using System.Web;

namespace selraTec.BrowserHawk
{
	internal class RequestTracker
	{
		private ArrayList names = new ArrayList();
		private CacheOptions cache;

		internal RequestTracker(string spec)
		{
			foreach (string name in spec.Split(','))
			{
				if (name.Trim().Length > 0)
					names.Add(name.Trim());
			}
		}

		internal IList Names()
		{
			return names;
		}

		internal void Attach(CacheOptions cache)
		{
			this.cache = cache;
		}
	}

	internal class ResultCollector
	{
		private RequestTracker tracker;

		internal ResultCollector(RequestTracker tracker)
		{
			this.tracker = tracker;
		}

		internal void FillRequestProperties(BrowserObj browser)
		{
			HttpContext context = HttpContext.Current;
			if (context == null)
				return;
			HttpRequest request = context.Request;
			IList names = tracker.Names();
			if (names.Contains("IPAddr"))
				browser.SetIPAddr(BrowserObj.ResolveClientIp());
			if (names.Contains("SSLActive"))
				browser.SetSSLActive(request.IsSecureConnection);
			if (names.Contains("Language") && request.UserLanguages != null && request.UserLanguages.Length > 0)
				browser.SetLanguage(request.UserLanguages[0]);
		}

		internal void CompleteVersion(BrowserObj browser, string userAgent)
		{
			if (browser.Versionposstr == null || (browser.Fullversion != null && browser.Fullversion.Length > 0))
				return;
			BrowserVersion version = new BrowserVersion(userAgent.ToLower(), 0, 1, browser.Versionposstr.ToLower());
			browser.SetFullversion(version.Fullversion);
			browser.SetVersion(version.Version);
			browser.SetMajorver((int)version.Version);
			browser.SetMinorver(version.Minor);
		}
	}
}
