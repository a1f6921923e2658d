/*
 * Builds a report by writing text lines to the Output writer inherited from BrowserRuleReport.
 * Each override of a base report step passes fixed encoded string constants, together with an
 * integer key chosen for that method, to RuleEngineResult.Decode, and writes each decoded result
 * as its own line. Some steps also set the inherited Completed flag after their lines are written.
 * Every bool step returns true except CheckFileAccess, whose result depends on a decoded value.
 * The font steps loop over Options.FontsToCheckArray, and the SSL and plugin steps place Options
 * values between decoded fragments.
 */
using selraTec.BrowserHawk;



using System.Web;



using System.Resources;


using System.IO;




using System.Data.SqlTypes;

using Microsoft.Win32;

using System.Security.Principal;




/// <summary>
/// Report variant that overrides the BrowserRuleReport steps. It adds no fields of its own, so any
/// state it reads or changes (Output, Options, Completed, UploadTestEnabled) belongs to the base
/// class.
/// </summary>
internal class FontCheckReport : BrowserRuleReport
{
  // Protected constructor which calls the base constructor.
  protected internal FontCheckReport(
     string value1,
     string value2,
     selraTec.BrowserHawk.BrowserObj browser,
     selraTec.BrowserHawk.ExtendedOptions options,
     System.IO.TextWriter output,
     string value3,
     string value4
  )
    : base(value1, value2, browser, options, output, value3, value4)
  {

  }
    /// <summary>
    /// Writes one decoded line and leaves Completed unchanged, unlike several of the bool steps
    /// below.
    /// </summary>
    public override void RunPrimaryCheck()
    {
        // Each method declares its own key, and every Decode call in that method uses it, so
        // changing the key affects all lines that method writes.
        int key = 6;
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
    }
    /// <summary>
    /// Writes nine decoded lines, all from the same constant and key, one WriteLine call per line.
    /// It does not set Completed.
    /// </summary>
    public override void WriteBrowserInfo()
    {
        int key = 1;
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
    }
    /// <summary>
    /// Always reports success after writing its single line. The return value does not depend on
    /// the browser or the options.
    /// </summary>
    public override bool CheckEngineStatus()
    {
        int key = 15;
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        return true;
    }
    /// <summary>
    /// Writes one line under key 18 and returns true. Completed is left as it was.
    /// </summary>
    public override bool WriteErrorDetails()
    {
        int key = 18;
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        return true;
    }
    /// <summary>
    /// Writes three lines from the same constant and key, then returns true without marking the
    /// report complete.
    /// </summary>
    public override bool CheckSwitchY()
    {
        int key = 9;
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        return true;
    }
    /// <summary>
    /// Completed is set only after all four lines are written. If a WriteLine call throws, the flag
    /// keeps its previous value.
    /// </summary>
    public override bool WriteSummaryHeader()
    {
        int key = 1;
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        // Setting Completed here marks the report as done. Later steps that also set it leave it
        // true.
        this.Completed = true;
        return true;
    }
    /// <summary>
    /// Writes three lines and returns true. This closing step does not set Completed.
    /// </summary>
    public override bool WriteFooter()
    {
        int key = 1;
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        return true;
    }
    /// <summary>
    /// Writes a single line under key 10, then marks the report complete.
    /// </summary>
    public override bool WriteCheckResult()
    {
        int key = 10;
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Completed = true;
        return true;
    }
    /// <summary>
    /// This override writes four lines. WriteSslCheckInfo bypasses it by calling the base version
    /// directly, so these lines do not appear in the SSL output.
    /// </summary>
    public override bool CheckFlagSequenceA()
    {
        int key = 2;
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        return true;
    }
    /// <summary>
    /// Uses the same key as WriteErrorDetails but writes three lines and sets Completed, which
    /// WriteErrorDetails does not.
    /// </summary>
    public override bool WriteWarningNotice()
    {
        int key = 18;
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Completed = true;
        return true;
    }
    /// <summary>
    /// Writes three lines under key 2, then sets Completed and returns true.
    /// </summary>
    public override bool CheckScreen()
    {
        int key = 2;
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Completed = true;
        return true;
    }
    /// <summary>
    /// Writes four lines under key 15 and then marks the report complete. Completed is set after
    /// the writes, as in the other completing steps.
    /// </summary>
    public override bool WriteRecommendations()
    {
        int key = 15;
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Completed = true;
        return true;
    }
    /// <summary>
    /// Writes one line from a longer encoded constant. WriteSystemSummary uses the same constant,
    /// but with key 8 instead of 14.
    /// </summary>
    public override bool WriteInfoNotice()
    {
        int key = 14;
        this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decode("\x000B\x3388\x3328\x338C흸겁ꄢ뤹뀍ꤍࠠ䴟ᔶ端暧橨龁ᡇ댈촞", key));
        this.Completed = true;
        return true;
    }
    /// <summary>
    /// Writes a single line under key 19 and sets Completed.
    /// </summary>
    public override bool WriteNoticeBlock()
    {
        int key = 19;
        this.Output.WriteLine(RuleEngineResult.Decode("\x001C\x338A\x333A", key));
        this.Completed = true;
        return true;
    }
    /// <summary>
    /// Uses the same key as WriteNoticeBlock but a different constant, then sets Completed.
    /// </summary>
    public override bool WriteSectionBreak()
    {
        int key = 19;
        this.Output.WriteLine(RuleEngineResult.Decode("\x001C\x338B\x330C", key));
        this.Completed = true;
        return true;
    }
    /// <summary>
    /// Writes one line under key 18 and marks the report complete.
    /// </summary>
    public override bool WriteTableRows()
    {
        int key = 18;
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338C\x332D", key));
        this.Completed = true;
        return true;
    }
    /// <summary>
    /// Passes the same constant as WriteSectionBreak, but with key 6 instead of 19, then sets
    /// Completed.
    /// </summary>
    public override bool WritePairedLines()
    {
        int key = 6;
        this.Output.WriteLine(RuleEngineResult.Decode("\x001C\x338B\x330C", key));
        this.Completed = true;
        return true;
    }
    /// <summary>
    /// Uses key 0 with a two-character constant, then sets Completed.
    /// </summary>
    public override bool WriteHeaderBanner()
    {
        int key = 0;
        this.Output.WriteLine(RuleEngineResult.Decode("\x0001\x338C", key));
        this.Completed = true;
        return true;
    }
    /// <summary>
    /// Writes four lines under key 16 and returns true without setting Completed.
    /// </summary>
    public override bool CheckPopups()
    {
        int key = 16;
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338F\x3308", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338B\x332F", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338C\x332E", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338C\x332F", key));
        return true;
    }
    /// <summary>
    /// Void step that writes thirteen lines under key 8 and never sets Completed.
    /// </summary>
    public override void WriteSystemSummary()
    {
        int key = 8;
        this.Output.WriteLine(RuleEngineResult.Decode("\x0001\x3388\x3329", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0002\x338F\x3309", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0001\x338C", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338C\x332E", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338C\x332C", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x3384\x3309", key));
        // Same constant as WriteInfoNotice, here decoded with this method's key 8.
        this.Output.WriteLine(RuleEngineResult.Decode("\x000B\x3388\x3328\x338C흸겁ꄢ뤹뀍ꤍࠠ䴟ᔶ端暧橨龁ᡇ댈촞", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338F\x3309", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338B\x332E", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338A\x331E", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x3384\x331D", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0002\x338B", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0002\x338C", key));
    }
    /// <summary>
    /// Writes seven lines under key 5. Unlike WriteSystemSummary, it sets Completed at the end.
    /// </summary>
    public override void WriteNetworkDetails()
    {
        int key = 5;
        this.Output.WriteLine(RuleEngineResult.Decode("\x000B\x3329", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x000B\x3328\x338C\x3400\x3408\x3404", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338F\x3309", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338E\x3338", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338E\x3330", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0002\x338A", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338F\x3303", key));
        this.Completed = true;
    }
    /// <summary>
    /// Writes a single line and reports success unconditionally.
    /// </summary>
    public override bool CheckUserAgent()
    {
        int key = 18;
        this.Output.WriteLine(RuleEngineResult.Decode("\x001C\x338C\x3339", key));
        return true;
    }
    /// <summary>
    /// Always returns true. The early branch only adds output, because the two lines below are
    /// written whether or not WriteFinalStatus ran.
    /// </summary>
    public override bool RunFontProbe()
    {
        int key = 3;
        // The test reads a decoded constant, not browser or option data, so which branch runs
        // depends only on that constant and key 3. WriteFinalStatus runs first only when
        // StringChecks.IsSet reports the decoded value as not set.
        if (!StringChecks.IsSet(selraTec.BrowserHawk.RuleEngineResult.Decode("\x0003\x338D\x330B", key)))
        {
            this.WriteFinalStatus();
        }
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x338D\x330A", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x3388\x3329", key));
        return true;
    }
    /// <summary>
    /// Writes twenty lines under key 18. The last six come from one constant, and the method then
    /// sets Completed.
    /// </summary>
    public override void WriteSwitchDetails()
    {
        int key = 18;
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338F\x3309", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338E\x3338", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338E\x3330", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338C\x332E", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338C\x332F", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338C\x332C", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x334C\x331A", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x334C\x331B", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x334F\x3369", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x334E\x3346", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x334F\x3302", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x334F\x3303", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338E\x331E", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338B\x332F", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Completed = true;
    }
    /// <summary>
    /// Writes twelve lines under key 9. It leaves Completed unchanged.
    /// </summary>
    public override void WriteVersionInfo2()
    {
        int key = 9;
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x338C\x3303", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0001\x334B", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x334C", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x334D\x331B", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x334E", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x334F\x3308", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x3388\x3329", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0002\x338F", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338E\x3338", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338E\x3330", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0002\x338A", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338F\x3303", key));
    }
    /// <summary>
    /// Writes one line under key 7 and returns true.
    /// </summary>
    public override bool CheckAdBlock()
    {
        int key = 7;
        this.Output.WriteLine(RuleEngineResult.Decode("\x001C\x338E\x331E", key));
        return true;
    }
    /// <summary>
    /// Writes one line under key 3, then marks the report complete.
    /// </summary>
    public override bool WriteVersionInfo()
    {
        int key = 3;
        this.Output.WriteLine(RuleEngineResult.Decode("\x001C\x3369\x332B", key));
        this.Completed = true;
        return true;
    }
    /// <summary>
    /// Writes twenty-one lines, all under key 16, one per WriteLine call, then sets Completed and
    /// returns true.
    /// </summary>
    public override bool WriteSearchEngines()
    {
        int key = 16;
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x3384\x3309", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x3384\x3308", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x334B\x331F", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x334E\x3349", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x334F\x3369", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x3388\x3328", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x3388\x3329", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338A\x331E", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338A\x331F", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338C\x332E", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338C\x332F", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338C\x332C", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338C\x332D", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338C\x3339", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338C\x333A", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338C\x333B", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338F\x3302", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338F\x3303", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x334C\x331A", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x334C\x331B", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x334D\x331F", key));
        this.Completed = true;
        return true;
    }
    /// <summary>
    /// Writes one line and returns true. The result does not depend on the operating system or the
    /// options.
    /// </summary>
    public override bool CheckOsFeatures()
    {
        int key = 3;
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338E\x3338", key));
        return true;
    }
    /// <summary>
    /// Uses a two-character constant with key 15 and always returns true.
    /// </summary>
    public override bool CheckWebGl()
    {
        int key = 15;
        this.Output.WriteLine(RuleEngineResult.Decode("\x001C\x331A", key));
        return true;
    }
    /// <summary>
    /// Writes one line under key 12 and returns true.
    /// </summary>
    public override bool CheckAudio()
    {
        int key = 12;
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338F\x3303", key));
        return true;
    }
    /// <summary>
    /// Writes one line under key 10 and returns true.
    /// </summary>
    public override bool CheckVideo()
    {
        int key = 10;
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338C\x332D", key));
        return true;
    }
    /// <summary>
    /// Writes six lines under key 17 and returns true without setting Completed.
    /// </summary>
    public override bool WriteHardwareInfo()
    {
        int key = 17;
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338C\x3336", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338C\x3337", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338C\x3334", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338C\x3335", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338C\x3332", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338C\x3333", key));
        return true;
    }
    /// <summary>
    /// Writes decoded lines around one empty line, then sets Completed.
    /// </summary>
    public override void WriteSeparatorLines()
    {
        int key = 1;
        this.Output.WriteLine(RuleEngineResult.Decode("\x0002\x3388", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0001\x334D", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x338E\x3330", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338F\x3308", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338E\x3326", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0002\x338F", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x338F\x3303", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0001\x338A", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338E\x3326", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0001\x338B", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x338B\x332E", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0002\x334A\x3350", key));
        // WriteLine with no argument writes only the writer's line terminator, which splits the
        // decoded lines into two groups.
        this.Output.WriteLine();
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338B\x332E", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338C\x3339", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338F\x3303", key));
        this.Completed = true;
    }
    /// <summary>
    /// Writes decoded lines with one blank line in the middle, then marks the report complete.
    /// </summary>
    public override void WriteOptionsSummary()
    {
        int key = 6;
        this.Output.WriteLine(RuleEngineResult.Decode("\x0001\x338B\x332E", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0002\x3884\x331B", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0001\x334F\x330D", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338F\x3308", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338E\x3330", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338E\x3326", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338F\x3303", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338A\x331E", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x334E\x3338", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x334E\x3339", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338E\x331E", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338A\x331F", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338C\x332E", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338C\x332C", key));
        // Writing an empty string with WriteLine outputs just a line terminator, the same as the
        // parameterless call in WriteSeparatorLines.
        this.Output.WriteLine("");
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338C\x3339", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338C\x333A", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338F\x3303", key));
        this.Completed = true;
    }
    /// <summary>
    /// Void step that writes a single line under key 10 and sets no flag.
    /// </summary>
    public override void CheckBattery()
    {
        int key = 10;
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338F\x3200", key));
    }
    /// <summary>
    /// Writes twelve lines under key 16 and leaves Completed unchanged.
    /// </summary>
    public override void WriteLanguageInfo()
    {
        int key = 16;
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x3389\x3200", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x334B\x331F", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x334D\x331B", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x334E\x3338", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x334E\x3339", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x3369\x3346", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x3369\x3347", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338E\x331E", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338A\x331F", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338C\x332E", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338C\x332C", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
    }
    public override void CheckFlash()
    {
    }
    /// <summary>
    /// Writes one line under key 0. It is void, so no result is reported.
    /// </summary>
    public override void CheckSilverlight()
    {
        int key = 0;
        this.Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.Decode("\x0001\x338F\x3309", key));
    }
    /// <summary>
    /// Each of the two lines is built completely before WriteLine runs. Any output from the methods
    /// called inside the expressions therefore appears before that line.
    /// </summary>
    public override void WriteSslCheckInfo()
    {
        int key = 13;
        // Calls the base class's CheckFlagSequenceA, not the override above. Its bool result
        // becomes the text True or False when concatenated with the decoded fragments on each
        // side.
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x338C\x3336", key) + base.CheckFlagSequenceA() + RuleEngineResult.Decode("\x0003\x338C\x3335", key));
        // SSLCheckURL and SSLCheckResource are joined with no separator. A null value contributes
        // no text under C# string concatenation.
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x338C\x3334", key) + this.Options.SSLCheckURL + this.Options.SSLCheckResource + RuleEngineResult.Decode("\x0003\x338C\x3335", key));
    }
    /// <summary>
    /// WriteTableStart runs before the line is written, so its output comes first. The method
    /// always ends by setting Completed and returning true.
    /// </summary>
    public override bool RunPluginCustomCheck()
    {
        int key = 1;
        this.WriteTableStart();
        // PluginCustomID1 is placed between two decoded fragments. A null value adds no text, so
        // only the fragments appear.
        this.Output.WriteLine(RuleEngineResult.Decode("\x0001\x3369\x3346", key) + this.Options.PluginCustomID1 + RuleEngineResult.Decode("\x0001\x3368", key));
        this.Completed = true;
        return true;
    }
    public override bool RunFontsCheck()
    {
        int key = 6;
        // The page header is written before the font list is checked. If the exception below is
        // thrown, the header has already been written and Completed is not set.
        this.WritePageHeader();
        // A local copy of the array reference is taken once, so the checks and the loop below all
        // work on the same array.
        string[] fonts = this.Options.FontsToCheckArray;
        // If ArrayUtil.IsNullOrEmpty reports nothing to check, the outcome depends on the font
        // check mode: either throw or write a fixed block of lines.
        if (ArrayUtil.IsNullOrEmpty(fonts))
        {
            // Any mode other than 3 makes an empty font list an error. Mode 3 is the only one that
            // takes the fallback output.
            if (this.Options.GetFontCheckMode() != 3)
            {
                // Thrown before any font lines are written. Callers of RunFontsCheck must be ready
                // for this exception instead of a false return.
                throw new BrowserHawkException(RuleEngineResult.Decode("", key));
            }

            // Fallback for an empty list in mode 3: a fixed sequence of decoded lines, then true.
            // Completed is not set here either.
            this.Output.WriteLine(RuleEngineResult.Decode("\x0002\x338E\x3338", key));
            this.Output.WriteLine(RuleEngineResult.Decode("\x0002\x338B\x332E", key));
            this.Output.WriteLine(RuleEngineResult.Decode("\x0002\x338F\x3309", key));
            this.Output.WriteLine(RuleEngineResult.Decode("\x0002\x338F\x3308", key));
            this.Output.WriteLine(RuleEngineResult.Decode("\x0002\x3384\x331D", key));
            this.Output.WriteLine(RuleEngineResult.Decode("\x0002\x3388\x3328", key));
            this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338C\x332E", key));
            this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338C\x332F", key));
            this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338C\x332C", key));
            this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338C\x332D", key));
            this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x3389\x3200", key));
            this.Output.WriteLine(RuleEngineResult.Decode("", key));
            return true;
        }

        // Two identical lines from the same constant and key come before the numbered lines.
        this.Output.WriteLine(RuleEngineResult.Decode("\x0001\x338F", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0001\x338F", key));
        // The counter is one-based and runs up to and including fonts.Length. For three fonts it
        // writes lines numbered 1, 2 and 3, and an empty array is already handled above.
        for (int index = 1; index <= fonts.Length; index++)
        {
            // Only the number, written twice, goes between the decoded fragments. string.Concat
            // turns each int into its decimal text, and the font names are not written here.
            this.Output.WriteLine(string.Concat(new object[]
            {
            RuleEngineResult.Decode("\x0002\x338A\x331E", key),
            index,
            RuleEngineResult.Decode("\x0002\x338A\x331F", key),
            index,
            RuleEngineResult.Decode("\x0002\x338A\x331E", key)
            }));
        }

        // Closing line after the loop. This path also returns true without setting Completed.
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338F\x330B", key));
        return true;
    }
    /// <summary>
    /// Writes the header, then two lines per font that carry both its one-based number and its
    /// name. An empty list gets one notice line instead.
    /// </summary>
    public override void WriteFontsReport()
    {
        int key = 16;
        this.WritePageHeader();
        // Unlike RunFontsCheck, an empty list never throws here. It writes one line and returns,
        // whatever the font check mode.
        if (ArrayUtil.IsNullOrEmpty(this.Options.FontsToCheckArray))
        {
            this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x338F\x3202", key));
            return;
        }

        // Two heading lines written once, before the per-font pairs.
        this.Output.WriteLine(RuleEngineResult.Decode("\x0002\x338E\x338E", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0002\x338E\x338F", key));
        string[] fonts = this.Options.FontsToCheckArray;
        // The loop is zero-based and writes index + 1. For {"Arial", "Tahoma"} it writes four
        // lines: two with 1 and Arial, then two with 2 and Tahoma.
        for (int index = 0; index < fonts.Length; index++)
        {
            // First line of the pair for this font. string.Concat renders the number as text, and
            // a null array entry adds no text.
            this.Output.WriteLine(string.Concat(new object[]
            {
            RuleEngineResult.Decode("\x0001\x338A\x331E", key),
            index + 1,
            RuleEngineResult.Decode("\x0001\x338A\x331F", key),
            fonts[index],
            RuleEngineResult.Decode("\x0001\x338A\x331E", key)
            }));
            // Second line of the pair for this font, built the same way from a different set of
            // decoded fragments.
            this.Output.WriteLine(string.Concat(new object[]
            {
            RuleEngineResult.Decode("\x0002\x338D\x330A", key),
            index + 1,
            RuleEngineResult.Decode("\x0002\x338D\x330B", key),
            fonts[index],
            RuleEngineResult.Decode("\x0002\x338D\x330A", key)
            }));
        }
    }
    /// <summary>
    /// Void step that writes a long fixed sequence under key 3. It neither sets Completed nor reads
    /// any options.
    /// </summary>
    public override void WriteStatistics()
    {
        int key = 3;
        this.Output.WriteLine(RuleEngineResult.Decode("\x000B\x338D\x330B", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x3384\x331D", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x3389\x3200", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x338E\x3338", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x338A\x331E", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x338B\x332E", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x338B\x332F", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x338C\x3336", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x338C\x3337", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x338C\x3339", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x338C\x333A", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x338C\x333B", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x338D\x330A", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x338D\x330B", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x338E\x331E", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x338F\x3308", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x334D\x331B", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x338E\x3338", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x338E\x3339", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x338F\x3303", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x338B\x332F", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x338C\x332D", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x334A\x3350", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x3388\x3329", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x338C\x333A", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x334A\x3358", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x338A\x331F", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x3389\x3201", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x338F\x3304", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x338F\x3303", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x338F\x3309", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0003\x3369\x332D", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
    }
    /// <summary>
    /// Writes two lines under key 4 and returns true.
    /// </summary>
    public override bool CheckTouchSupport()
    {
        int key = 4;
        this.Output.WriteLine(RuleEngineResult.Decode("\x0001\x338D\x330A", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0001\x338D\x330B", key));
        return true;
    }
    /// <summary>
    /// Writes five lines under key 19 and returns true unconditionally.
    /// </summary>
    public override bool CheckGeolocation()
    {
        int key = 19;
        this.Output.WriteLine(RuleEngineResult.Decode("\x000B\x338E\x331E", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x334B\x332F", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x000B\x3388\x3329", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x000B\x3389\x3201", key));
        this.Output.WriteLine(RuleEngineResult.Decode("", key));
        return true;
    }
    /// <summary>
    /// Writes two lines under key 1 and returns true.
    /// </summary>
    public override bool CheckNotifications()
    {
        int key = 1;
        this.Output.WriteLine(RuleEngineResult.Decode("\x0002\x3388\x3329", key));
        this.Output.WriteLine(RuleEngineResult.Decode("\x0002\x3389\x3201", key));
        return true;
    }
    /// <summary>
    /// The only bool step here that can return false, and the only one that sets UploadTestEnabled.
    /// </summary>
    public override bool CheckFileAccess()
    {
        int key = 10;
        // The flag is set before the output and the test, so it stays true even when the method
        // returns false.
        this.UploadTestEnabled = true;
        this.Output.WriteLine(RuleEngineResult.Decode("\x0002\x334D\x331B", key));
        // The result depends only on a decoded constant and key 10, not on browser data. It is
        // true when StringChecks.IsSet accepts the decoded value and false otherwise.
        if (StringChecks.IsSet(selraTec.BrowserHawk.RuleEngineResult.Decode("\x0002\x3384", key)))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Writes one line under key 2 and returns true.
    /// </summary>
    public override bool CheckPrinting()
    {
        int key = 2;
        this.Output.WriteLine(RuleEngineResult.Decode("\x0012\x334D\x331F", key));
        return true;
    }
    /// <summary>
    /// Writes one line under key 5 and returns true without setting Completed.
    /// </summary>
    public override bool CheckDownloads()
    {
        int key = 5;
        this.Output.WriteLine(RuleEngineResult.Decode("\x0002\x3884\x331D", key));
        return true;
    }
}
