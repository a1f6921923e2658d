/*
 * Writes report text to Output. ReportSupportFile emits a fixed block of lines around the
 * configured support-file root and the HTML-encoded file name. ReportBrowserSupport checks
 * BrowserInfo's browser and major version, then writes either a looked-up text or a fixed set of
 * lines. All literal text comes from calls to RuleEngineResult.Decrypt with key 12 or 2. The
 * looked-up text is kept in the static CachedText, which every instance shares and which is filled
 * on the first supported call.
 */
using System;

internal partial class ReportWriter
{
    /// <summary>
    /// Writes the support-file section to Output line by line and returns true when done; it never
    /// returns false, so a caller sees failure only as the BrowserHawkException thrown below.
    /// </summary>
    internal virtual bool ReportSupportFile(string fileName)
    {
        // These ten opening lines are written before SupportFilesRoot is checked, so when the root
        // is null they are already in Output by the time the exception leaves the method.
        this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt("", 12));
        this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt("", 12));
        this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt("", 12));
        this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt("", 12));
        this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt("", 12));
        this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt("", 12));
        this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt("", 12));
        this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt("", 12));
        this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt("", 12));
        this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt("", 12));
        // Only null stops the section here; an empty SupportFilesRoot passes and is written as is
        // on the next line.
        if (this.Options.SupportFilesRoot == null)
        {
            throw new selraTec.BrowserHawk.BrowserHawkException(selraTec.BrowserHawk.RuleEngineResult.Decrypt("OH\u0006", 12));
        }
        this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt("\u0001\u0005\b\t\u0003\u0018\u0002", 12) + this.Options.SupportFilesRoot + selraTec.BrowserHawk.RuleEngineResult.Decrypt("\u0001\u0005\b\t\u0003", 12));
        this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt("\u0011_\bLW3@PWuh", 12));
        this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt("\u0012I\u000eF~Xr\u00189Qg\u001c\u0018$E^aR^f", 12));
        this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt("O\\I_[\u0006bO]\u000fXowy9\u0001vB@_ax\u001c\u0018$E^aR^f", 12));
        // The file name is HTML-encoded before it is written, so characters such as < or & in it
        // come out as entities rather than markup.
        this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt("\u0001\u0005\b\t\u0003", 12) + HtmlEncoder.Encode(fileName) + selraTec.BrowserHawk.RuleEngineResult.Decrypt("\u0001\u0005\b\t\u0003", 12));
        // The ten-line block below is written only when fileName differs from the text Decrypt
        // returns for this first argument; Equals is called on that text, so a null fileName
        // compares unequal and the block is written.
        if (!selraTec.BrowserHawk.RuleEngineResult.Decrypt("", 12).Equals(fileName))
        {
            this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt("\u0001\t^\u001cbTO^XXW", 12));
            this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt("\u0005\b^HbCVf~I\\p]cw_\u0016", 12));
            this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt("\u0004dQ]ixDWqs", 12));
            this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt("(DZRtOJirUA ", 12));
            this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt("(DZRt_@_}SH8", 12));
            this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt("*FQAXXY&", 12));
            this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt("0CQC^_Q}mmUBXxzb ", 12));
            this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt("\u0011ym^Q4fQT`;_x]d~X<", 12));
            this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt("\u0004w\r]Uyz{wIQaS& ", 12));
            this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt(",sXl ", 12));
        }
        // The closing lines are written whether or not the block above was.
        this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt("\u0001\tYA[[\u000f", 12));
        this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt("\u0011_\bLW3O\\[FNFh\u001a\u0010\u0014\u0013", 12));
        this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt("\u0012I\u000eF~Xr\u00199]\u001fFr`w", 12));
        this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt("O\\I_[\u0006b\u0013ILE\u0015E~Y[\u001egBA`+", 12));
        this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt("(FYFM^X\u0018igBA`+", 12));
        this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt("(FYFMS@O`;OQNLZt", 12));
        this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt("(FYFMTYZj8", 12));
        return true;
    }

    /// <summary>
    /// Decides from BrowserInfo.Browser and BrowserInfo.Majorver whether the browser counts as
    /// unsupported, writes the matching text to Output, and returns true when it is supported and
    /// false when it is not.
    /// </summary>
    internal virtual bool ReportBrowserSupport()
    {
        bool unsupported;
        // Each branch compares a fixed browser text with Browser and applies an inclusive version
        // bound; for example, a match here with Majorver 5 is unsupported, while Majorver 6 falls
        // through to the later tests. A null Browser makes every Equals false, so that case counts
        // as supported.
        if (selraTec.BrowserHawk.RuleEngineResult.Decrypt("hf", 2).Equals(this.BrowserInfo.Browser) && this.BrowserInfo.Majorver <= 5)
        {
            unsupported = true;
        }
        else if (selraTec.BrowserHawk.RuleEngineResult.Decrypt("qi", 2).Equals(this.BrowserInfo.Browser) && this.BrowserInfo.Majorver <= 6)
        {
            unsupported = true;
        }
        else if (selraTec.BrowserHawk.RuleEngineResult.Decrypt("qi", 2).Equals(this.BrowserInfo.Browser) && this.BrowserInfo.Majorver <= 4)
        {
            unsupported = true;
        }
        else
        {
            unsupported = false;
        }

        if (!unsupported)
        {
            // CachedText is static, so the lookup runs only while it is still null, and the result
            // is then reused by every ReportWriter instance.
            if (ReportWriter.CachedText == null)
            {
                ReportWriter.CachedText = StringResolver.Lookup(selraTec.BrowserHawk.RuleEngineResult.Decrypt("qi", 2));
            }
            this.Output.WriteLine(ReportWriter.CachedText);
            return true;
        }

        // Unsupported browsers get these eight fixed lines instead of the cached text.
        this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt("\n%&'%$\u001d'(!&l", 2));
        this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt("/+&\u001018(7(2l\u0018", 2));
        this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt("x3(", 2));
        this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt("Q", 2));
        this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt("/", 2));
        this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt("Y(7(8&'<", 2));
        this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt("X ) +", 2));
        this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decrypt("\u0007 ('/% (*(Z&3+ $,/c", 2));
        return false;
    }
}
