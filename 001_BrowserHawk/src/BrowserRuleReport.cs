/*
 * Writes a fixed report to ConsoleWriter by overriding section writers of BrowserPage18. Each
 * override emits a set number of lines, and each line is whatever RuleEngineResult.f returns for
 * an empty string and a number that stays constant within that method. No override reads the
 * constructor arguments or any report data, so a section's text depends only on that call and its
 * number. The only state the class changes is two inherited flags: fifteen writers set
 * f3Considered after their last line and WriteFinalStatus sets f6Considered. Every bool-returning
 * writer answers true, ShouldSkipReport answers false, and no method checks which others ran
 * before it.
 */
using System.IO;
using selraTec.BrowserHawk;

/// <summary>
/// The constructor passes all seven arguments unchanged to the base constructor and the class
/// declares no fields of its own, so ERFileName, NSUPrefix, br, aMobile, outchan, VendorIndicator
/// and ReleaseData matter only through BrowserPage18.
/// </summary>
internal class BrowserRuleReport : BrowserPage18
{
    // constructor that forwards to parent:
    protected internal BrowserRuleReport(string ERFileName, string NSUPrefix, BrowserObj br, ExtendedOptions aMobile, TextWriter outchan, string VendorIndicator, string ReleaseData)
        : base(ERFileName, NSUPrefix, br, aMobile, outchan, VendorIndicator, ReleaseData)
    {
    }

    /// <summary>
    /// Writes four lines, each from RuleEngineResult.f with 12, then sets f3Considered. The flag is
    /// assigned only after every write, so an exception from ConsoleWriter.WriteLine leaves it
    /// unchanged. The result is true with no condition, so a caller cannot learn of a problem from
    /// the return value.
    /// </summary>
    public override bool WriteSummaryHeader()
    {
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 12));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 12));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 12));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 12));
        f3Considered = true;
        return true;
    }
    /// <summary>
    /// Writes one line with 14 and, unlike the other one-line bool writers here, does not assign
    /// f3Considered. The flag therefore reflects only the other writers, and a run that calls just
    /// this one leaves it as it was.
    /// </summary>
    public override bool WriteFooter()
    {
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 14));
        return true;
    }
    /// <summary>
    /// The only method that sets f6Considered. It does not touch f3Considered, so the two flags
    /// move independently and calling this writer alone never raises f3Considered.
    /// </summary>
    public override bool WriteFinalStatus()
    {
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 19));
        f6Considered = true;
        return true;
    }
    /// <summary>
    /// Eighteen identical calls with 18, followed by f3Considered. Because every argument is the
    /// same, any difference between these lines can come only from RuleEngineResult.f or
    /// ConsoleWriter. Adding or removing one call changes the section's length by exactly one line.
    /// </summary>
    public override void WriteDetailSection()
    {
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 18));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 18));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 18));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 18));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 18));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 18));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 18));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 18));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 18));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 18));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 18));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 18));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 18));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 18));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 18));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 18));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 18));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 18));
        // Set after the eighteenth line, so the flag is raised only once the whole section has
        // been written without an exception.
        f3Considered = true;
    }
    /// <summary>
    /// Writes a single line with 16, the only use of 16. It follows the pattern shared by the
    /// one-line writers: write, set f3Considered, return true.
    /// </summary>
    public override bool WriteCheckResult()
    {
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 16));
        f3Considered = true;
        return true;
    }
    /// <summary>
    /// Uses 3, the same argument as WriteErrorDetails and WriteRecommendations, so those three
    /// sections draw their lines from the same call. Here only one such line is written before the
    /// flag is set.
    /// </summary>
    public override bool WriteWarningNotice()
    {
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 3));
        f3Considered = true;
        return true;
    }
    /// <summary>
    /// Writes one line with 13, the only use of 13, then sets f3Considered and returns true
    /// whatever was written.
    /// </summary>
    public override bool WriteErrorNotice()
    {
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 13));
        f3Considered = true;
        return true;
    }
    /// <summary>
    /// Writes three lines with 9, the only use of 9 in this class. It then sets f3Considered and
    /// returns true.
    /// </summary>
    public override bool WriteStatusLines()
    {
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 9));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 9));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 9));
        f3Considered = true;
        return true;
    }
    /// <summary>
    /// Writes one line with 18, the same argument that WriteDetailSection repeats eighteen times. A
    /// change to what that call yields therefore shows up in both sections.
    /// </summary>
    public override bool WriteInfoNotice()
    {
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 18));
        f3Considered = true;
        return true;
    }
    /// <summary>
    /// Argument 11 is shared with WriteSectionBreak, WriteVersionInfo and WriteSeparatorLines, so
    /// these four writers all emit lines from the same call.
    /// </summary>
    public override bool WriteNoticeBlock()
    {
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 11));
        f3Considered = true;
        return true;
    }
    /// <summary>
    /// Its body is identical to WriteNoticeBlock's: one line with 11, then f3Considered, then true.
    /// The two writers' output can differ only if RuleEngineResult.f gives different results on
    /// repeated calls.
    /// </summary>
    public override bool WriteSectionBreak()
    {
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 11));
        f3Considered = true;
        return true;
    }
    /// <summary>
    /// Writes exactly one line with 10 and no more. The method reads no data, so the number of rows
    /// is fixed at one.
    /// </summary>
    public override bool WriteTableRows()
    {
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 10));
        f3Considered = true;
        return true;
    }
    /// <summary>
    /// Writes two lines with 12, the same argument used by WriteSummaryHeader and WriteWarnings. It
    /// then sets f3Considered and returns true.
    /// </summary>
    public override bool WritePairedLines()
    {
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 12));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 12));
        f3Considered = true;
        return true;
    }
    /// <summary>
    /// Writes one line with 10, matching WriteTableRows, so those two writers emit lines from the
    /// same call.
    /// </summary>
    public override bool WriteHeaderBanner()
    {
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 10));
        f3Considered = true;
        return true;
    }
    /// <summary>
    /// Writes one line with 11 and reads no version value from the instance. It then sets
    /// f3Considered and returns true.
    /// </summary>
    public override bool WriteVersionInfo()
    {
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 11));
        f3Considered = true;
        return true;
    }
    /// <summary>
    /// Writes eleven lines in all: seven with 11, one empty line, then three more with 11, and sets
    /// f3Considered last. Example: 7 + 1 + 3 = 11 lines, of which 10 come from RuleEngineResult.f.
    /// </summary>
    public override void WriteSeparatorLines()
    {
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 11));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 11));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 11));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 11));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 11));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 11));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 11));
        // The parameterless WriteLine passes no text, splitting the section into a block of seven
        // and a block of three.
        ConsoleWriter.WriteLine();
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 11));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 11));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 11));
        f3Considered = true;
    }
    /// <summary>
    /// Writes fifteen lines: eleven with 2, one line from an empty string, then three more with 2,
    /// with f3Considered set last. It is the only method that uses 2. Example: 11 + 1 + 3 = 15.
    /// </summary>
    public override void WriteOptionsSummary()
    {
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 2));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 2));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 2));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 2));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 2));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 2));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 2));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 2));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 2));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 2));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 2));
        // Passes an empty string instead of a RuleEngineResult.f result, separating the first
        // eleven lines from the last three in the same way the parameterless WriteLine does in
        // WriteSeparatorLines.
        ConsoleWriter.WriteLine("");
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 2));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 2));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 2));
        f3Considered = true;
    }
    /// <summary>
    /// Writes fifteen lines with 17 and assigns no flag. This writer and the five void writers
    /// after it only write, so calling any of them leaves f3Considered and f6Considered untouched.
    /// </summary>
    public override void WriteDetailTable()
    {
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 17));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 17));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 17));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 17));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 17));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 17));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 17));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 17));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 17));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 17));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 17));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 17));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 17));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 17));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 17));
    }
    /// <summary>
    /// Writes nine lines with 6, the only use of 6. It neither loops nor reads a list, so the line
    /// count stays nine whatever the results are.
    /// </summary>
    public override void WriteResultsList()
    {
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 6));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 6));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 6));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 6));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 6));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 6));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 6));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 6));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 6));
    }
    /// <summary>
    /// The longest section, 48 lines all made with 5. Nothing loops or reads data here, so the
    /// output length changes only when calls are added to or removed from this body.
    /// </summary>
    public override void WriteStatistics()
    {
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 5));
    }
    /// <summary>
    /// Writes thirty-one lines with 3, sharing that argument with WriteWarningNotice and
    /// WriteRecommendations, and sets no flag.
    /// </summary>
    public override void WriteErrorDetails()
    {
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 3));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 3));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 3));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 3));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 3));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 3));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 3));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 3));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 3));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 3));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 3));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 3));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 3));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 3));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 3));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 3));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 3));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 3));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 3));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 3));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 3));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 3));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 3));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 3));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 3));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 3));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 3));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 3));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 3));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 3));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 3));
    }
    /// <summary>
    /// Writes five lines with 3, a shorter run of the same call that WriteErrorDetails repeats
    /// thirty-one times. No flag is set.
    /// </summary>
    public override void WriteRecommendations()
    {
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 3));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 3));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 3));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 3));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 3));
    }
    /// <summary>
    /// Writes five lines with 12, the same call used by WriteSummaryHeader and WritePairedLines.
    /// Unlike those two, it sets no flag.
    /// </summary>
    public override void WriteWarnings()
    {
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 12));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 12));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 12));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 12));
        ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", 12));
    }
    /// <summary>
    /// Returns false with no condition, whatever arguments the instance was built with, because it
    /// reads none of them.
    /// </summary>
    public override bool ShouldSkipReport()
    {
        return false;
    }
};
