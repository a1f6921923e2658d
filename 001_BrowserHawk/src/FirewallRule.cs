/*
 * Writes a page's details to Output and picks its timeout as a BrowserPage18 subclass.
 * WriteDetails prints the value GetTimeout returns next to a resource path built from ContentPath
 * and ResourceBase. A private helper prints a notice block once and then sets ShowDetailsEnabled.
 */
using System;
using System.IO;

internal class FirewallRule : BrowserPage18
{
    protected internal FirewallRule(String name, String url, selraTec.BrowserHawk.BrowserObj browser, selraTec.BrowserHawk.ExtendedOptions options, System.IO.TextWriter output, String contentPath, String resourceBase)
        : base(name, url, browser, options, output, contentPath, resourceBase)
    { }

    public override void WriteDetails()
    {
        int num = 18;
        // The texts alternate with the timeout and a path nested as ContentPath, then a text
        // segment, then ResourceBase, all on one line.
        Output.WriteLine(string.Concat(new object[]
        {
            selraTec.BrowserHawk.RuleEngineResult.GetString("", num),
            GetTimeout(),
            selraTec.BrowserHawk.RuleEngineResult.GetString("", num),
            ReportWriter.CombinePath(ReportWriter.CombinePath(ContentPath, selraTec.BrowserHawk.RuleEngineResult.GetString("", num)), ResourceBase),
            selraTec.BrowserHawk.RuleEngineResult.GetString("", num)
        }));
    }

    protected internal override int GetTimeout()
    {
        int num = 11;
        int timeout = Options.Timeout;
        // Any non-negative configured timeout, zero included, is returned as is; only a negative
        // one falls through to the two defaults.
        if (timeout >= 0)
        {
            return timeout;
        }
        // Example: with Timeout -1, the result is 15 when Options.Properties holds the looked-up
        // name, otherwise 5.
        if (!Options.Properties.Contains(selraTec.BrowserHawk.RuleEngineResult.GetString("", num)))
        {
            return 5;
        }
        return 15;
    }

    private void WriteTimeoutNotice()
    {
        int num = 12;
        // Once ShowDetailsEnabled is set, the notice is skipped, so setting the flag at the end
        // keeps it to one print.
        if (ShowDetailsEnabled)
        {
            return;
        }
        // Needs at least one item in Entries; the first one is printed inside the notice.
        string entry = (string)Entries[0];
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.GetString("", num));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.GetString("", num));
        Output.WriteLine(string.Concat(new object[]
        {
            selraTec.BrowserHawk.RuleEngineResult.GetString("", num),
            entry,
            selraTec.BrowserHawk.RuleEngineResult.GetString("", num),
            Options.FirewallTimeout,
            selraTec.BrowserHawk.RuleEngineResult.GetString("", num)
        }));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.GetString("", num));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.GetString("", num));
        Output.WriteLine();
        ShowDetailsEnabled = true;
    }
}
