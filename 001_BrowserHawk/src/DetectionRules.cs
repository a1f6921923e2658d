/*
 * Overrides the report's skip check and rule steps two through five so that each only writes fixed
 * RuleEngineResult messages to Output and returns true. The skip check also marks the report
 * completed.
 */
using System.IO;
using selraTec.BrowserHawk;


internal class DetectionRules : FontCheckReport
{
    #region c-tor
    protected internal DetectionRules(
        string LD, string OLD, BrowserObj bObj,
        ExtendedOptions exOpt, TextWriter logStream, string bh_path, string strDownloadPath)
        :
        base(LD, OLD, bObj, exOpt, logStream, bh_path, strDownloadPath)
    { }
    #endregion

    #region Virtual methods
    public override bool ShouldSkipReport()
    {
        Output.WriteLine(RuleEngineResult._m72937);
        // Only the skip check sets Completed; the rule overrides leave it unchanged.
        Completed = true;
        return true;
    }

    public override bool ApplySecondRule()
    {
        Output.WriteLine(RuleEngineResult._m58103);
        // Every rule override writes its own message first, then this same shared trailing
        // message.
        Output.WriteLine(RuleEngineResult._m51810);
        return true;
    }

    public override bool ApplyThirdRule()
    {
        Output.WriteLine(RuleEngineResult._m73258);
        Output.WriteLine(RuleEngineResult._m51810);
        return true;
    }

    public override bool ApplyFourthRule()
    {
        Output.WriteLine(RuleEngineResult._m45824);
        Output.WriteLine(RuleEngineResult._m51810);
        return true;
    }

    public override bool ApplyFifthRule()
    {
        Output.WriteLine(RuleEngineResult._m27393);
        Output.WriteLine(RuleEngineResult._m51810);
        return true;
    }
    #endregion
}
