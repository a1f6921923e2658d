/*
 * A rule whose evaluation writes one RuleEngineResult.f message to Output and always succeeds; its
 * description is another string from the same call.
 */
using selraTec.BrowserHawk;


class MessageRule : BrowserCheckRule
{
    protected internal MessageRule(
                    string LD, string OLD, BrowserObj bObj,
                    ExtendedOptions exOpt, System.IO.TextWriter logStream, string bh_path, string strDownloadPath)
        :
        base(LD, OLD, bObj, exOpt,
                        logStream, bh_path, strDownloadPath )
    { }

    public override bool EvaluateRule()
    {
        // Reports success regardless of the browser data.
        Output.WriteLine(RuleEngineResult.f("", 8));
        return true;
    }

    protected internal override string DescribeRule()
    {
        return RuleEngineResult.f("", 17);
    }
}
