/*
 * Builds report lines for a ReportWriter from its Java and browser state and writes them to
 * Output. WriteJavaCheck picks an entry from Entries, optionally adds JvmCodeBase, and for check
 * type 1 adds the text chosen by ComputeSuffix. WriteSummary writes five lines and sets completion
 * flags.
 */
using System;

internal partial class ReportWriter
{
	/// <summary>
	/// Picks the suffix for the report line from the browser kind and Java state.
	/// </summary>
	private string ComputeSuffix()
	{
		int id = 18;
		// Checks run in order, so Enabled wins even when IsBrowserKindB is also true; only a
		// non-enabled kind-B or disabled state yields an empty suffix.
		if (Enabled)
		{
			return selraTec.BrowserHawk.RuleEngineResult.f("", id);
		}
		if (IsBrowserKindB)
		{
			return "";
		}
		if (Disabled)
		{
			return "";
		}
		return selraTec.BrowserHawk.RuleEngineResult.f("", id);
	}

	/// <summary>
	/// Writes the report line with the plugin entry, code base and Java settings.
	/// </summary>
	public void WriteJavaCheck()
	{
		int on = 10;
		// Takes the element right after the one matching the key-10 string, so Entries must hold a
		// string value at that next position.
		string entry = (string)Entries[Entries.IndexOf(selraTec.BrowserHawk.RuleEngineResult.f("", on)) + 1];
		string codeBasePart = "";
		// A null or empty JvmCodeBase leaves codeBasePart empty, so the long form simply omits it.
		if (JvmCodeBase != null && JvmCodeBase.Length > 0)
		{
			codeBasePart = selraTec.BrowserHawk.RuleEngineResult.f("", on) + JvmCodeBase + selraTec.BrowserHawk.RuleEngineResult.f("", on);
		}
		// Set before any output, whichever form is written.
		ScriptsEnabled = true;

		string line;
		// Any check type other than 1 writes the short form with no suffix, code base or Java
		// part.
		if (Options.JavaCheckType != 1)
		{
			line = selraTec.BrowserHawk.RuleEngineResult.f("", on) + entry + selraTec.BrowserHawk.RuleEngineResult.f("", on);
		}
		else
		{
			string javaPart;
			if (Disabled)
			{
				javaPart = selraTec.BrowserHawk.RuleEngineResult.f("", on);
			}
			else
			{
				javaPart = selraTec.BrowserHawk.RuleEngineResult.f("", on);
			}
			string suffix = ComputeSuffix();
			line = selraTec.BrowserHawk.RuleEngineResult.f("", on) + suffix + selraTec.BrowserHawk.RuleEngineResult.f("", on) + codeBasePart + selraTec.BrowserHawk.RuleEngineResult.f("", on) + javaPart + selraTec.BrowserHawk.RuleEngineResult.f("", on) + entry + selraTec.BrowserHawk.RuleEngineResult.f("", on);
		}

		// The entry appears twice here, plus once more inside the line.
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", on) + line + selraTec.BrowserHawk.RuleEngineResult.f("", on) + entry + selraTec.BrowserHawk.RuleEngineResult.f("", on) + entry + selraTec.BrowserHawk.RuleEngineResult.f("", on));
	}

	/// <summary>
	/// Writes the summary block for the detected browser kind.
	/// </summary>
	public void WriteSummary()
	{
		int id = 12;
		// Completed is set on both paths, but Done only when the browser is not kind B, because
		// that branch returns early.
		Completed = true;
		if (IsBrowserKindB)
		{
			Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", id));
			Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", id));
			Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", id));
			Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", id));
			Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", id));
			return;
		}
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", id));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", id));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", id));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", id));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("", id));
		Done = true;
	}
}
