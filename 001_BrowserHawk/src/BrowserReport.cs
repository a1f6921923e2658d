/// <summary>
/// Writes fixed blocks of text to the base class's Output writer, one WriteLine per string that
/// RuleEngineResult.f returns for a four-character key and a number. Each method uses a single
/// number for all its lines: 0x11 for the status and summary blocks, 0xc for the report, 0x13 for
/// the custom ID line. Only WriteReport and WriteCustomId set Completed to true, so callers that
/// check Completed see the status and summary writes as not completing the report. The three bool
/// methods always return true.
/// </summary>
internal class BrowserReport : BrowserRuleReport {
    /// <summary>
    /// All seven arguments go to the base constructor unchanged, so this class keeps no state of
    /// its own.
    /// </summary>
    protected internal BrowserReport(string A_0, string A_1, selraTec.BrowserHawk.BrowserObj A_2, selraTec.BrowserHawk.ExtendedOptions A_3, System.IO.TextWriter A_4, string A_5, string A_6) : base(A_0, A_1, A_2, A_3, A_4, A_5, A_6) {
    }

    /// <summary>
    /// Writes two lines and returns true but leaves Completed untouched.
    /// </summary>
    public override bool WriteStatus() {
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("DFAC", 0x11));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("7073", 0x11));
        return true;
    }

    /// <summary>
    /// The twenty lines come out in the fixed order of the keys below, so moving a call changes the
    /// report's layout.
    /// </summary>
    public override bool WriteReport() {
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("4400", 0xc));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("6893", 0xc));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("2DBD", 0xc));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("C0B1", 0xc));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("36B9", 0xc));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("B037", 0xc));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("D9F0", 0xc));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("1427", 0xc));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("F7D6", 0xc));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("333C", 0xc));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("0B32", 0xc));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("1268", 0xc));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("E6A5", 0xc));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("A05B", 0xc));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("8D48", 0xc));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("4197", 0xc));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("E129", 0xc));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("FD7A", 0xc));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("D969", 0xc));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("0C94", 0xc));

        // Completed is set only after every line has been written.
        Completed = true;
        return true;
    }

    /// <summary>
    /// The call to ao through the ReportWriter cast runs before any text is written.
    /// </summary>
    public override bool WriteCustomId() {
        ((ReportWriter)this).ao();
        // A null PluginCustomID1 concatenates as an empty string, so the two fixed parts are still
        // written.
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("9280", 0x13) + Options.PluginCustomID1 + selraTec.BrowserHawk.RuleEngineResult.f("834F", 0x13));

        Completed = true;
        return true;
    }

    /// <summary>
    /// Writes fourteen lines and returns nothing, and it never changes Completed.
    /// </summary>
    public override void WriteSummary() {
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("B016", 0x11));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("B934", 0x11));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("275D", 0x11));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("CE3E", 0x11));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("0BFA", 0x11));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("6048", 0x11));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("4BE4", 0x11));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("0E13", 0x11));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("2D8E", 0x11));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("4C52", 0x11));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("208E", 0x11));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("A125", 0x11));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("E4EF", 0x11));
        Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("D25F", 0x11));
    }
}
