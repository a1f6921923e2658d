/// <summary>
/// Builds on BrowserPage16 and overrides two members that write text to ConsoleWriter: Check writes
/// one line produced by RuleEngineResult.f with key 7 and then reports success, while
/// WriteAllResults writes twenty-one lines, each produced by its own call to RuleEngineResult.f
/// with key 9.
/// </summary>
internal class RuleCheck : BrowserPage16
{
	/// <summary>
	/// Passes all seven arguments to the base constructor unchanged and in the same order, and
	/// keeps no state of its own.
	/// </summary>
	protected internal RuleCheck(string A_0, string A_1, selraTec.BrowserHawk.BrowserObj A_2, selraTec.BrowserHawk.ExtendedOptions A_3, global::System.IO.TextWriter A_4, string A_5, string A_6)
		: base(A_0, A_1, A_2, A_3, A_4, A_5, A_6)
	{
	}

	/// <summary>
	/// Tests nothing against its inputs; its only work is writing one message line.
	/// </summary>
	public override bool Check()
	{
		int key = 7;
		string message = selraTec.BrowserHawk.RuleEngineResult.f("", key);
		ConsoleWriter.WriteLine(message);
		// Always true, so a caller that branches on this result takes the success path.
		return true;
	}

	public override void WriteAllResults()
	{
		// One key is shared by all twenty-one calls below, so changing it changes the argument of
		// each one.
		int key = 9;
		ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", key));
		ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", key));
		ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", key));
		ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", key));
		ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", key));
		ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", key));
		ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", key));
		ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", key));
		ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", key));
		ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", key));
		ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", key));
		ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", key));
		ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", key));
		ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", key));
		ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", key));
		ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", key));
		ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", key));
		ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", key));
		ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", key));
		ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", key));
		ConsoleWriter.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", key));
	}
}
