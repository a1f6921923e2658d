/*
 * Writes fixed text blocks for a browser report. Each override of a ReportWriter step builds its
 * lines by passing a literal and an integer key to RuleEngineResult.f and writes them to Output.
 * Most overrides also set Completed and return true. Two of them write only for one browser name
 * at version 7.1 or above.
 */
using System;

using System.Xml.Serialization;
using System.IO;
using System.Xml.Xsl;
using System.Security.Cryptography;
using selraTec.BrowserHawk;



	 class BrowserCheckRule : ReportWriter {
    /// <summary>
    /// Passes every argument to the ReportWriter base unchanged and keeps no state of its own.
    /// </summary>
    protected internal BrowserCheckRule(String name, String title, BrowserObj browser, ExtendedOptions options, TextWriter writer, String prefix, String suffix)
        : base(name, title, browser, options, writer, prefix, suffix)
    {
    }



    public override bool WriteSummaryBlock()
    {
			int key = 6;

			// The first and third lines use the same literal and key, so this block is written
			// between two identical lines.
			this.Output.WriteLine(RuleEngineResult.f("G@J`C\\>:>:>:\n\t\b\u007f}|\u007f}@J", key));
				
			this.Output.WriteLine(RuleEngineResult.f("G@J`C\\>\t{9~=|<~9\\}?\\z~h}3|\n|>|>}?\\}?|z>} |>@J", key));
				
			this.Output.WriteLine(RuleEngineResult.f("G@J`C\\>:>:>:\n\t\b\u007f}|\u007f}@J", key));
			this.Completed = true;
			return true;
	}
    /// <summary>
    /// Unlike most of the other steps, this one leaves Completed unchanged while still returning
    /// true.
    /// </summary>
    public override bool ReportVersionMismatch()
    {
			int key = 11;

			this.Output.WriteLine(RuleEngineResult.f("G@J`C\\>\n:?3\t|>~ |h{\u008b|~:z|?\u007f{@J", key));
			return true;
	}
    public override bool ReportLayoutStatus()
    {
			int key = 18;

			this.Output.WriteLine(RuleEngineResult.f("G@J`C\\>\n:?3\t|>}?\\|z|?\\}?\u0081~:?<J}?>@J", key));
			this.Completed = true;
			return true;
	}
    public override bool ReportScriptStatus()
    {
			int key = 13;

			this.Output.WriteLine(RuleEngineResult.f("G@J`C\\>\n=|z9?;y}z|:=~? =Y~Z\\8 5Z}3|@J", key));
			this.Completed = true;
			return true;
	}
    public override bool ReportCookieStatus()
    {
			int key = 12;

			// Uses the same literal as ReportScriptStatus but key 12 instead of 13, so the two
			// outputs can differ.
			this.Output.WriteLine(RuleEngineResult.f("G@J`C\\>\n=|z9?;y}z|:=~? =Y~Z\\8 5Z}3|@J", key));
			this.Completed = true;
			return true;
	}
    public override bool ReportFrameStatus()
    {
			int key = 8;

			this.Output.WriteLine(RuleEngineResult.f("G@J`C\\>\n#~h?} a ~ |??z@J", key));
			this.Completed = true;
			return true;
			
	}
    public override bool ReportPopupStatus()
    {
			int key = 1;

			this.Output.WriteLine(RuleEngineResult.f("G\t\t\u007fG\\{001\\. {].\n[@J", key));
			this.Completed = true;
			return true;
		}
    public override bool WriteReport()
    {
			int key = 18;

			this.Output.WriteLine(RuleEngineResult.f("G@J`C\\>\n8 ~? =~Z\\8 -a}99{~<\n?|?@J}?<@J", key));
			this.Completed = true;
			return true;
	}
    public override bool ReportBrowserVersion()
    {
			// Both lines pass an empty literal, so each written line is whatever f returns for ""
			// with key 0.
			int key = 0;

			this.Output.WriteLine(RuleEngineResult.f("", key));
			this.Output.WriteLine(RuleEngineResult.f("", key));
			this.Completed = true;
			return true;
	}
    public override bool ReportCapabilityStatus()
    {
			int key = 2;

			this.Output.WriteLine(RuleEngineResult.f("", key));
			this.Completed = true;
			return true;
	}
    protected internal override string DescribeRule()
    {
			int key = 7;

			return RuleEngineResult.f("", key);
	}
    public override bool ReportPluginIdentity()
    {
			int key = 1;

			// ao runs before anything is written; PluginCustomID2 from Options is placed between
			// two strings produced by f with key 1.
			this.ao();
			this.Output.WriteLine(string.Concat(RuleEngineResult.f("", key), this.Options.PluginCustomID2, RuleEngineResult.f("", key)));
			this.Completed = true;
			return true;
	}
    public override bool WriteBroadbandReport()
    {
			int key = 19;

			// The step goes on only when Browser matches the decoded name and Version is at least
			// 7.1. For example, version 7.0 returns false and writes nothing.
			if (!this.BrowserInfo.Browser.Equals(RuleEngineResult.f("", key)) || !(this.BrowserInfo.Version >= 7.1))
			{
				return false;
			}

			this.Output.WriteLine(RuleEngineResult.f("", key));
			this.Output.WriteLine(RuleEngineResult.f("", key));
			// Returns true without setting Completed.
			return true;
	}
        public override void ReportBrowserDetails()
    {
			int key = 14;

			// Uses the same gate as WriteBroadbandReport, but with key 14, and returns silently
			// when the gate fails. Version 7.1 of the matching browser passes.
			if (!this.BrowserInfo.Browser.Equals(RuleEngineResult.f("{3|", key)) || !(this.BrowserInfo.Version >= 7.1))
			{
				return;
			}

			// When the gate passes, thirteen lines are written in a fixed order, and Completed is
			// left untouched.
			this.Output.WriteLine(RuleEngineResult.f("\u007f@J{{9:{007 . w].\n[@J", key));
			this.Output.WriteLine(RuleEngineResult.f("\u007f@J{{9:{007 .ZkZ.Zw@J", key));
			this.Output.WriteLine(RuleEngineResult.f("\u007f@J{{9:{007 . `].\n[@J", key));
			this.Output.WriteLine(RuleEngineResult.f("\u007f@J{{9:{007 .ZkZ.Z`@J", key));
			this.Output.WriteLine(RuleEngineResult.f("5G@J`C\\> v! a .\n\u007f@J", key));
			this.Output.WriteLine(RuleEngineResult.f("5G@J`C\\> ui] .~e\\|z|?9!. a .\n\u007f@J", key));
			this.Output.WriteLine(RuleEngineResult.f("5G@J`C\\> abZ .\n\u007f@J", key));
			this.Output.WriteLine(RuleEngineResult.f("5G@J`C\\> w]] .\n\u007f@J", key));
			this.Output.WriteLine(RuleEngineResult.f("5G@J`C\\> R{%¡} .\n\u007f@J", key));
			this.Output.WriteLine(RuleEngineResult.f("5G@J`C\\> r]\\2771  .\n\u007f@J", key));
			this.Output.WriteLine(RuleEngineResult.f("5G@J`C\\> [ 8 u¡ .\n\u007f@J", key));
			this.Output.WriteLine(RuleEngineResult.f("5G@J`C\\> 3 ª  .\n\u007f@J", key));
			this.Output.WriteLine(RuleEngineResult.f("5G@J`C\\> 3« .\n\u007f@J", key));
	}
	
}
