/*
 * Builds one caret-delimited log line from a rule-engine result: a head field, the page URL, the
 * report from NumberFormatCache.BuildReport, and a trailing path field. The URL comes from the log
 * options, then from the extended browser info, then from BrowserObj.HomeUrl.
 */
using System;
using System.Xml.XPath;
using System.Management;

namespace selraTec.BrowserHawk
{
	// A class to log results of the rule engine
	[Serializable()]
	public class RETLogger
	{
		// Generate a delimited string representing the most significant of the data gathered in this page visit
		public static string Log(BrowserObj info, ExtendedBrowserObj einfo, RuleEngineResult ruleEngineResult, LogOptions logOptions, String testname, String account, String siteid)
		{
			string surl, effurl, effurlPath, entry, report, scheme, head, logUrl;
			if (ruleEngineResult == null)
			{
				throw new ArgumentException("7");
			}

			surl = logOptions.BrwsURL;
			effurl = logOptions.BrwsURLComplete;
			if (surl == null && einfo != null && einfo.ExtraInfo != null)
			{
				surl = einfo.ExtraInfo;
			}
			if (effurl == null && einfo != null && einfo.ExtraNote != null)
			{
				effurl = einfo.ExtraNote;
			}
			if (surl == null)
			{
				surl = BrowserObj.HomeUrl;
			}
			if (surl == null && effurl == null)
			{
				throw new BrowserHawkException("7");
			}

			string ipaddr;
			ipaddr = info.IPAddr;
			// An empty report makes the whole entry empty.
			report = NumberFormatCache.BuildReport(ruleEngineResult, logOptions, testname, account, siteid, ipaddr);
			if (report.Equals(""))
			{
				return "";
			}

			scheme = "http://";
			if (info.SSLActive)
			{
				scheme = "https://";
			}

			head = "";
			effurlPath = "";
			// The browser name is matched case-insensitively, from major version 4 up; both head
			// and effurlPath then get the same label.
			if (info.Majorver >= 4 && "Unknown".ToLower().Equals(info.Browser.ToLower()))
			{
				String Rulename= "L64";
				head = Rulename;
				effurlPath = Rulename;
			}

			if (effurl != null)
			{
				logUrl = effurl;
			}
			else if (surl != null && surl.StartsWith("http://"))
			{
				logUrl = scheme + surl.Substring(7);
			}
			else if (surl != null && surl.StartsWith("https://"))
			{
				logUrl = scheme + surl.Substring(8);
			}
			else
			{
				logUrl = surl;
			}

			// With an empty head, URL "u" and report "r", the entry is "^u^r^".
			entry= 	head +
					"^" +
					logUrl +
					"^" +
					report+
					"^" +
					effurlPath;
			return entry;
		}
	}
}
