using System;
using System.IO;

internal class WindowsVersionRules : DetectionRules
{
    protected internal WindowsVersionRules(String name, String url, selraTec.BrowserHawk.BrowserObj browser, selraTec.BrowserHawk.ExtendedOptions options, System.IO.TextWriter output, String contentPath, String resourceBase)
        : base(name, url, browser, options, output, contentPath, resourceBase)
    { }

    public override bool WriteHeaderBanner()
    {
        int num = 16;
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.GetString("", num));
        Completed = true;
        return true;
    }

    public override bool WriteSearchEngines()
    {
        int num = 9;
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.GetString("", num));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.GetString("", num));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.GetString("", num));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.GetString("", num));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.GetString("", num));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.GetString("", num));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.GetString("", num));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.GetString("", num));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.GetString("", num));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.GetString("", num));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.GetString("", num));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.GetString("", num));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.GetString("", num));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.GetString("", num));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.GetString("", num));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.GetString("", num));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.GetString("", num));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.GetString("", num));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.GetString("", num));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.GetString("", num));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.GetString("", num));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.GetString("", num));
        Completed = true;
        return true;
    }

    public override bool IsWindows7()
    {
        int num = 1;
        if (BrowserInfo.Majorver == 7)
        {
            Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.GetString("", num));
            return true;
        }
        return base.IsWindows7();
    }

    public override bool IsWindows10OrLater()
    {
        int num = 18;
        if (BrowserInfo.Majorver >= 10)
        {
            Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.GetString("", num));
            return true;
        }
        return base.IsWindows10OrLater();
    }
}

internal class FirewallRule : BrowserPage18
{
    protected internal FirewallRule(String name, String url, selraTec.BrowserHawk.BrowserObj browser, selraTec.BrowserHawk.ExtendedOptions options, System.IO.TextWriter output, String contentPath, String resourceBase)
        : base(name, url, browser, options, output, contentPath, resourceBase)
    { }

    public override void WriteDetails()
    {
        int num = 18;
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
        if (timeout >= 0)
        {
            return timeout;
        }
        if (!Options.Properties.Contains(selraTec.BrowserHawk.RuleEngineResult.GetString("", num)))
        {
            return 5;
        }
        return 15;
    }

    private void WriteTimeoutNotice()
    {
        int num = 12;
        if (ShowDetailsEnabled)
        {
            return;
        }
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
