/*
 * Overrides four hooks of DetectionRules, each writing lines from RuleEngineResult.GetString to
 * the shared Output writer. The two banner-style methods set Completed and then return true. The
 * two version checks read BrowserInfo.Majorver; when the test fails they write nothing here and
 * return whatever the base implementation returns.
 */
using System;
using System.IO;

internal class WindowsVersionRules : DetectionRules
{
    /// <summary>
    /// Passes every argument straight to the base constructor and keeps no state of its own.
    /// </summary>
    protected internal WindowsVersionRules(String name, String url, selraTec.BrowserHawk.BrowserObj browser, selraTec.BrowserHawk.ExtendedOptions options, System.IO.TextWriter output, String contentPath, String resourceBase)
        : base(name, url, browser, options, output, contentPath, resourceBase)
    { }

    public override bool WriteHeaderBanner()
    {
        // The number picks which text GetString returns; the key argument is the same in every
        // call in this class.
        int num = 16;
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.GetString("", num));
        Completed = true;
        return true;
    }

    public override bool WriteSearchEngines()
    {
        int num = 9;
        // Twenty-two lines are written, each from an identical GetString call with index 9.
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
        // Completed is set only after every write has run, so an exception from Output leaves it
        // unset.
        Completed = true;
        return true;
    }

    public override bool IsWindows7()
    {
        int num = 1;
        // This is an exact match. Majorver 7 writes one line and returns true, while 6 or 8 falls
        // through to the base check.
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
        // This is a range check. Majorver 10 or 11 writes one line and returns true, while 9 falls
        // through to the base check.
        if (BrowserInfo.Majorver >= 10)
        {
            Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.GetString("", num));
            return true;
        }
        return base.IsWindows10OrLater();
    }
}
