/*
 * FontCheckRule is a FirewallRule whose overrides each write fixed lines to Output, every text
 * piece coming from RuleEngineResult.f called with a literal and an integer, sometimes joined with
 * values from Options. Most of the MarkFlaggedWith overrides, and RunPluginCheck, set Completed to
 * true after writing. WriteCheckHeader, WriteCheckIntro and WriteDetailLine only write and return
 * true. The font methods both read Options.FontsToCheckArray and write per-entry lines keyed by
 * the same 1-based position.
 */
using selraTec.BrowserHawk;
using System.IO;

internal class FontCheckRule : FirewallRule
{
	/// <summary>
	/// All arguments go unchanged to the FirewallRule constructor; the class adds no state of its
	/// own.
	/// </summary>
	protected internal FontCheckRule(string ruleName, string description, BrowserObj browser, ExtendedOptions options, TextWriter writer, string resourcePath, string resultText) : base(ruleName, description, browser, options, writer, resourcePath, resultText)
	{
	}

	public override bool WriteCheckHeader()
	{
		Output.WriteLine(RuleEngineResult.f("\u000f\u001bpNaLq", 15));
		Output.WriteLine(RuleEngineResult.f("\u0018U!G`C:D7S!J;", 15));
		Output.WriteLine(RuleEngineResult.f("\u0017P`S`Ze", 15));
		return true;
	}

	public override bool WriteCheckIntro()
	{
		Output.WriteLine(RuleEngineResult.f("@wEpJq", 14));
		return true;
	}

	public override bool MarkFlaggedWithBanner()
	{
		Output.WriteLine(RuleEngineResult.f("LnKaM", 5));
		Output.WriteLine(RuleEngineResult.f("@rNd:cryy<c", 5));
		Output.WriteLine(RuleEngineResult.f("@rNd:crwgji", 5));
		// Completed is set only after the lines are written, so a throwing WriteLine leaves it
		// unchanged.
		Completed = true;
		return true;
	}

	public override bool WriteDetailLine()
	{
		Output.WriteLine(RuleEngineResult.f("BaEtQ{F,D&\\&S7S!J;F,B!S'S,H6V7", 19));
		return true;
	}

	public override bool MarkFlaggedWithNotice()
	{
		Output.WriteLine(RuleEngineResult.f("CaY|Ku", 4));
		Completed = true;
		return true;
	}

	public override bool MarkFlaggedWithWarning()
	{
		Output.WriteLine(RuleEngineResult.f("\u0018A`H:C!W'Q-D7V!^7Y;F8L-", 14));
		Completed = true;
		return true;
	}

	public override bool MarkFlaggedWithAlert()
	{
		Output.WriteLine(RuleEngineResult.f("\u0017v@t", 1));
		Completed = true;
		return true;
	}

	public override bool MarkFlaggedWithSummary()
	{
		Output.WriteLine(RuleEngineResult.f("rB1A5E,@1F@ uPu\\1@1E", 13));
		Completed = true;
		return true;
	}

	public override bool MarkFlaggedWithResult()
	{
		Output.WriteLine(RuleEngineResult.f("Wq@tL,@{Nh", 14));
		Completed = true;
		return true;
	}

	public override bool MarkFlaggedWithStatus()
	{
		Output.WriteLine(RuleEngineResult.f("IvGmV6Gl", 10));
		Completed = true;
		return true;
	}

	public override bool MarkFlaggedWithDetails()
	{
		Output.WriteLine(RuleEngineResult.f("z~Uqo1Y", 2));
		Output.WriteLine(RuleEngineResult.f("v|ZfZ", 2));
		Completed = true;
		return true;
	}

	public override bool MarkFlaggedWithFindings()
	{
		Output.WriteLine(RuleEngineResult.f("u|ZqR8E{I}]", 11));
		Completed = true;
		return true;
	}

	public override void WriteSeparatorBlock()
	{
		Output.WriteLine(RuleEngineResult.f("x@wQqB~B|U6Az", 8));
		Output.WriteLine(RuleEngineResult.f("wEvUfC|B{\\<@\"", 8));
		Output.WriteLine(RuleEngineResult.f("pDwUwSzYb", 8));
		Output.WriteLine(RuleEngineResult.f("tYx\\rI6B+", 8));
		Output.WriteLine(RuleEngineResult.f("r1m|s0", 8));
		Output.WriteLine(RuleEngineResult.f("sEj\\rN{Slk", 8));
		Output.WriteLine(RuleEngineResult.f("w^w:YrMzU+gz", 8));
		Output.WriteLine(RuleEngineResult.f("k}rGj", 8));
		Output.WriteLine(RuleEngineResult.f("pNjVfA mHUm", 8));
		Output.WriteLine(RuleEngineResult.f("bYt_yY", 8));
		Output.WriteLine(RuleEngineResult.f("w^w:YrMzU;`-", 8));
		Output.WriteLine(RuleEngineResult.f("lLqQfZ&_", 8));
		Output.WriteLine(RuleEngineResult.f("cYjQwq<W)Y'^ OlK!", 8));
		Output.WriteLine(RuleEngineResult.f("tWj\\R~<y", 8));
		Output.WriteLine(RuleEngineResult.f("ryB~C#H\\mQ", 8));
		Output.WriteLine(RuleEngineResult.f("uWgmUQ9B7J", 8));
		Output.WriteLine(RuleEngineResult.f("a@d", 8));
		Output.WriteLine(RuleEngineResult.f("rF0uREpL1[1[1E", 8));
		Output.WriteLine(RuleEngineResult.f("uLNh", 8));
		Output.WriteLine(RuleEngineResult.f("gYjQwq<W)", 8));
		Output.WriteLine(RuleEngineResult.f("qK1WxD,N)dG", 8));
	}

	public override void WriteNetworkSettings()
	{
		// The timeout value sits between two f results, so the line is prefix, timeout, suffix.
		Output.WriteLine(string.Concat(new object[]
		{
			RuleEngineResult.f("vHmHyIh", 5),
			Options.FirewallTimeout,
			RuleEngineResult.f("gYjQwq<HUG", 5)
		}));
		// SSLCheckURL and SSLCheckResource are joined with nothing between them, so any separator
		// must already be part of one of the two values.
		Output.WriteLine(RuleEngineResult.f("vHmHyIh", 5) + Options.SSLCheckURL + Options.SSLCheckResource + RuleEngineResult.f("v", 5));
	}

	public override bool RunPluginCheck()
	{
		// ao is called before anything is written, so whatever it does comes first in the flow.
		this.ao();
		Output.WriteLine(RuleEngineResult.f("vHpHy\\h", 3) + Options.PluginCustomID2 + RuleEngineResult.f("v", 3));
		Completed = true;
		return true;
	}

	public override bool CheckFontsInstalled()
	{
		// a2 runs before the array check, so it runs even when the method then returns false.
		this.a2();
		string[] fontsToCheckArray = Options.FontsToCheckArray;
		// When ArrayUtil.a is true for the array, nothing is written and false is returned, so
		// callers can tell this case from the normal true result.
		if (ArrayUtil.a(fontsToCheckArray))
		{
			return false;
		}
		Output.WriteLine(RuleEngineResult.f("", 8));
		Output.WriteLine(RuleEngineResult.f("", 8));
		// The loop counts from 1 to Length inclusive and writes only positions, not font names;
		// with two fonts it writes one line for 1 and one for 2, each number appearing twice in
		// its line.
		for (int num = 1; num <= fontsToCheckArray.Length; num++)
		{
			Output.WriteLine(string.Concat(new object[]
			{
				RuleEngineResult.f("v", 8),
				num,
				RuleEngineResult.f("gr", 8),
				num,
				RuleEngineResult.f("v&", 8)
			}));
		}
		// One closing line follows the loop, so the output is always two opening lines, Length
		// numbered lines, then this line.
		Output.WriteLine(RuleEngineResult.f("~JiF!BxGzA{Z6NqFmP~", 8));
		return true;
	}

	public override void ListMissingFonts()
	{
		this.a2();
		// Unlike CheckFontsInstalled, this early exit still writes one line before returning.
		if (ArrayUtil.a(Options.FontsToCheckArray))
		{
			Output.WriteLine(RuleEngineResult.f("", 0));
			return;
		}
		Output.WriteLine(RuleEngineResult.f("\u0001x\u0014<\u00188\u001bfJ4\u001e4\u0019lETG2\u00028N8\u0019\u0011V", 0));
		Output.WriteLine(RuleEngineResult.f("\u001e1N:\u001b7\u0018j;N7ElE!G&E'P#F\u00046N8\u0019\u0011\u0015", 0));
		string[] fontsToCheckArray = Options.FontsToCheckArray;
		// The index is 0-based but each line writes num + 1, so with three fonts the positions are
		// 1, 2, 3, matching the numbering used in CheckFontsInstalled.
		for (int num = 0; num < fontsToCheckArray.Length; num++)
		{
			Output.WriteLine(string.Concat(new object[]
			{
				RuleEngineResult.f("v", 0),
				num + 1,
				RuleEngineResult.f("gr", 0),
				fontsToCheckArray[num],
				RuleEngineResult.f("v", 0)
			}));
			// Each font gets two lines, both holding its position and name, so three fonts produce
			// six lines after the two opening ones.
			Output.WriteLine(string.Concat(new object[]
			{
				RuleEngineResult.f("", 0),
				num + 1,
				RuleEngineResult.f("", 0),
				fontsToCheckArray[num],
				RuleEngineResult.f("", 0)
			}));
		}
	}
}
