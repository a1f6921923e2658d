/*
 * Writes a report to Output as a fixed sequence of lines, and every line's text comes from
 * RuleEngineResult.f with one fixed number per method. WriteReport takes a title from Buffer and a
 * query suffix from BuildQuerySuffix, then chooses one of three bodies by OptionsFlags.
 * WriteHeader and WriteDetails write fixed blocks and set Completed, while WriteReport leaves
 * Completed unchanged. Checks on BrowserInfo decide which optional lines appear.
 */
using System;
using System.Web;
using selraTec.BrowserHawk;

internal partial class ReportWriter
{
	public virtual void WriteReport()
	{
		// The title starts as the text from f and is replaced only when Buffer holds more than
		// three characters.
		string title = RuleEngineResult.f(string.Empty, 17);
		if (Buffer.Length > 3)
		{
			// Drops the first three characters of Buffer, so a buffer of "abcHome" gives the title
			// "Home"; the length check keeps the result non-empty and Substring(3) in range.
			title = Buffer.ToString().Substring(3);
		}
		// Computed once and reused by every branch that appends it to ContentPath.
		string suffix = BuildQuerySuffix(ContentPath);
		Output.WriteLine(RuleEngineResult.f(string.Empty, 17));
		Output.WriteLine(RuleEngineResult.f(string.Empty, 17));
		Output.WriteLine(RuleEngineResult.f(string.Empty, 17));
		Output.WriteLine(RuleEngineResult.f(string.Empty, 17));
		Output.WriteLine(RuleEngineResult.f(string.Empty, 17));
		Output.WriteLine(RuleEngineResult.f(string.Empty, 17));
		Output.WriteLine(RuleEngineResult.f(string.Empty, 17));
		// Any OptionsFlags value other than 1, 2 or 3 writes only the opening and closing lines.
		if (OptionsFlags == 1)
		{
			string separator = string.Empty;
			// The separator stays empty unless ContentPath contains neither searched string; the
			// check for several '?' characters below can then override it.
			if (ContentPath.IndexOf(RuleEngineResult.f(string.Empty, 17)) == -1 && ContentPath.IndexOf(RuleEngineResult.f(string.Empty, 17)) == -1)
			{
				separator = RuleEngineResult.f(string.Empty, 17);
			}
			// IndexOf and LastIndexOf differ only when ContentPath has at least two '?'
			// characters, e.g. "p?a=1?b" gives 1 and 5; with no '?' both return -1.
			if (ContentPath.LastIndexOf('?') != ContentPath.IndexOf('?'))
			{
				separator = RuleEngineResult.f(string.Empty, 17);
			}
			string cookieDomain = Options.CookieDomain;
			string domainPart = string.Empty;
			// The domain part is added only for a non-null, non-empty CookieDomain; otherwise the
			// line carries just its fixed text.
			if (cookieDomain != null && !cookieDomain.Equals(string.Empty))
			{
				domainPart = RuleEngineResult.f(string.Empty, 17) + cookieDomain;
			}
			Output.WriteLine(RuleEngineResult.f(string.Empty, 17) + title + RuleEngineResult.f(string.Empty, 17));
			Output.WriteLine(RuleEngineResult.f(string.Empty, 17));
			Output.WriteLine(RuleEngineResult.f(string.Empty, 17));
			Output.WriteLine(RuleEngineResult.f(string.Empty, 17) + domainPart + RuleEngineResult.f(string.Empty, 17));
			Output.WriteLine(RuleEngineResult.f(string.Empty, 17));
			// BuildPageUrl receives ContentPath together with the separator chosen above.
			Output.WriteLine(RuleEngineResult.f(string.Empty, 17) + BuildPageUrl(ContentPath, separator) + RuleEngineResult.f(string.Empty, 17));
			Output.WriteLine(RuleEngineResult.f(string.Empty, 17) + ContentPath + suffix + RuleEngineResult.f(string.Empty, 17));
			Output.WriteLine(RuleEngineResult.f(string.Empty, 17));
			Output.WriteLine(RuleEngineResult.f(string.Empty, 17) + ContentPath + suffix + RuleEngineResult.f(string.Empty, 17));
		}
		else if (OptionsFlags == 2)
		{
			// When title is null, only ContentPath is written, without the suffix.
			if (title == null)
			{
				Output.WriteLine(RuleEngineResult.f(string.Empty, 17) + ContentPath + RuleEngineResult.f(string.Empty, 17));
			}
			else
			{
				Output.WriteLine(RuleEngineResult.f(string.Empty, 17) + title + RuleEngineResult.f(string.Empty, 17));
				Output.WriteLine(RuleEngineResult.f(string.Empty, 17) + ContentPath + suffix + RuleEngineResult.f(string.Empty, 17));
			}
		}
		else if (OptionsFlags == 3)
		{
			Output.WriteLine(RuleEngineResult.f(string.Empty, 17));
			// Checks run in order: a supported browser wins, then a name match with major version
			// 4 or lower, and anything else falls to the last line.
			if (IsSupportedBrowser)
			{
				Output.WriteLine(RuleEngineResult.f(string.Empty, 17));
			}
			else if (RuleEngineResult.f(string.Empty, 17).Equals(BrowserInfo.Browser) && BrowserInfo.Majorver <= 4)
			{
				Output.WriteLine(RuleEngineResult.f(string.Empty, 17));
			}
			else
			{
				Output.WriteLine(RuleEngineResult.f(string.Empty, 17));
			}
		}
		Output.WriteLine(RuleEngineResult.f(string.Empty, 17));
		Output.WriteLine(RuleEngineResult.f(string.Empty, 17));
		Output.WriteLine(RuleEngineResult.f(string.Empty, 17));
	}

	public virtual void WriteHeader()
	{
		Output.WriteLine(RuleEngineResult.f(string.Empty, 12));
		Output.WriteLine(RuleEngineResult.f(string.Empty, 12));
		Output.WriteLine(RuleEngineResult.f(string.Empty, 12));
		Output.WriteLine(RuleEngineResult.f(string.Empty, 12));
		Output.WriteLine(RuleEngineResult.f(string.Empty, 12));
		Output.WriteLine(RuleEngineResult.f(string.Empty, 12));
		Output.WriteLine(RuleEngineResult.f(string.Empty, 12));
		Output.WriteLine(RuleEngineResult.f(string.Empty, 12));
		// Marks output as done; WriteDetails sets the same flag.
		Completed = true;
	}

	public virtual void WriteDetails()
	{
		Output.WriteLine(RuleEngineResult.f(string.Empty, 3));
		Output.WriteLine(RuleEngineResult.f(string.Empty, 3));
		Output.WriteLine(RuleEngineResult.f(string.Empty, 3));
		Output.WriteLine(RuleEngineResult.f(string.Empty, 3));
		Output.WriteLine(RuleEngineResult.f(string.Empty, 3));
		Output.WriteLine(RuleEngineResult.f(string.Empty, 3));
		Output.WriteLine(RuleEngineResult.f(string.Empty, 3));
		Output.WriteLine(RuleEngineResult.f(string.Empty, 3));
		Output.WriteLine(RuleEngineResult.f(string.Empty, 3));
		Output.WriteLine(RuleEngineResult.f(string.Empty, 3));
		Output.WriteLine(RuleEngineResult.f(string.Empty, 3));
		Output.WriteLine(RuleEngineResult.f(string.Empty, 3));
		Output.WriteLine(RuleEngineResult.f(string.Empty, 3));
		Output.WriteLine(RuleEngineResult.f(string.Empty, 3));
		Output.WriteLine(RuleEngineResult.f(string.Empty, 3));
		Output.WriteLine(RuleEngineResult.f(string.Empty, 3));
		Output.WriteLine(RuleEngineResult.f(string.Empty, 3));
		Output.WriteLine(RuleEngineResult.f(string.Empty, 3));
		Output.WriteLine(RuleEngineResult.f(string.Empty, 3));
		// The four extra lines are written for any browser whose name differs from the compared
		// value, or for that browser only when Version exceeds 6.0, so version 6.0 itself is
		// excluded.
		if (!BrowserInfo.Browser.Equals(RuleEngineResult.f(string.Empty, 3)) || BrowserInfo.Version > 6.0)
		{
			Output.WriteLine(RuleEngineResult.f(string.Empty, 3));
			Output.WriteLine(RuleEngineResult.f(string.Empty, 3));
			Output.WriteLine(RuleEngineResult.f(string.Empty, 3));
			Output.WriteLine(RuleEngineResult.f(string.Empty, 3));
		}
		Output.WriteLine(RuleEngineResult.f(string.Empty, 3));
		Output.WriteLine(RuleEngineResult.f(string.Empty, 3));
		Output.WriteLine(RuleEngineResult.f(string.Empty, 3));
		Output.WriteLine(RuleEngineResult.f(string.Empty, 3));
		Completed = true;
	}
}
