/*
 * A MessageRule subclass that adds a private check of whether the browser is AOL and its platform
 * string contains a given RuleEngineResult value.
 */
using System;
using selraTec.BrowserHawk;


class PlatformRule : MessageRule
{
    protected internal PlatformRule(
            string LD, string OLD, BrowserObj bObj,
            ExtendedOptions exOpt, System.IO.TextWriter logStream, string bh_path, string strDownloadPath)
        :
        base(LD, OLD, bObj, exOpt,
            logStream, bh_path, strDownloadPath )
    { }

    #region Private methods
    bool GetAolOsVersion(BrowserObj bObj)
    {
        // Both conditions must hold; IndexOf returns -1 when the substring is absent, so a non-AOL
        // browser or a missing substring yields false.
        if (
            (bObj.AOL &&
             (bObj.Platform.IndexOf(RuleEngineResult._m54667) != -1)
            )
          )
            return true;

        return false;

    }
    #endregion
}
