/*
 * Writes fixed and data-driven pieces of a report to Output, and WriteField also adds text to
 * Buffer. Each method sets a local integer key and passes it with every literal to
 * RuleEngineResult.f, and Output or Buffer receives whatever that call returns. Caller data enters
 * only in a few places: the caption, field and value in WriteField, the version and license
 * values, BroadbandMaxWait, and the link built from ContentPath, PlainValue and ResourceBase.
 */
using System;
using System.Web;
using selraTec.BrowserHawk;

internal partial class ReportWriter {

	/// <summary>
	/// When OptionsFlags is exactly 3, caption and value go to Output as one line, caption is also
	/// appended to Buffer, and field is ignored. For any other flag value nothing reaches Output
	/// and only field and value are appended to Buffer, so caption is ignored.
	/// </summary>
	private void WriteField(string caption, string field, string value) {
		int key = 17;
		if (OptionsFlags == 3) {
			Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("꽟鲑\uef4b妡뼬쓆욦㎨閪㐬",key) + caption + selraTec.BrowserHawk.RuleEngineResult.f("Ϋ͸",key) + value + selraTec.BrowserHawk.RuleEngineResult.f("ꨲ쿌",key));
			Buffer.Append(selraTec.BrowserHawk.RuleEngineResult.f("",key));
			Buffer.Append(caption);
			Buffer.Append(selraTec.BrowserHawk.RuleEngineResult.f("꯮쿌",key));
			return;
		}
		Buffer.Append(selraTec.BrowserHawk.RuleEngineResult.f("ˈ*̣Ҷ",key) + field + selraTec.BrowserHawk.RuleEngineResult.f("Ϋ͸",key) + value);
	}

	/// <summary>
	/// Only stores value in PageTitle and writes nothing.
	/// </summary>
	public virtual void ReportSupportFile(string value) {
		PageTitle = value;
	}

	/// <summary>
	/// A null or zero-length DoctypeTag produces no output at all, not even a blank line.
	/// </summary>
	public virtual void WriteMessage() {
		if (DoctypeTag != null && DoctypeTag.Length > 0) {
			Output.WriteLine(DoctypeTag);
		}
	}

	public virtual void WriteBlankLine() {
		int key = 11;
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
	}

	public virtual void WriteVersionInfo() {
		int key = 18;
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("釈㎘ꩮ冲ᶴ揮뎏䶏⛶ؽ궔⏜訍㏋⡻揥驞∤澯傿",key));
		// BrowserHawkVersion, BDDVersion and the result of License.rw() are joined into one line,
		// each between literals passed through f.
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("锗⮳노㜷",key) + BrowserObj.BrowserHawkVersion + selraTec.BrowserHawk.RuleEngineResult.f("呼᪸۪",key) + BrowserObj.BDDVersion + selraTec.BrowserHawk.RuleEngineResult.f("廽",key) + BrowserObj.License.rw() + selraTec.BrowserHawk.RuleEngineResult.f("锗⮳",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("呓ᩙۯ",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("纐⮛Ỹ䮻榷稯rwɺļ",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("⺽뒩㓲",key));
	}

	public virtual void WriteLink() {
		string target;
		string query = "";
		int key = 5;
		// query stays empty unless Filter.IsListed returns true and PlainValue is not null.
		// PlainValue is URL-encoded first, so a value such as "a b" becomes "a+b" in the address.
		if (Filter.IsListed((object)selraTec.BrowserHawk.RuleEngineResult.f("",key)) && PlainValue != null) {
			query = string.Concat(selraTec.BrowserHawk.RuleEngineResult.f("",key),HttpUtility.UrlEncode(PlainValue));
		}
		Output.Write(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		// The address is built by nesting a() three times: ContentPath with a literal, then query,
		// then ResourceBase. An empty query still passes through the middle call.
		Output.Write(selraTec.BrowserHawk.RuleEngineResult.f("㚴",key) + this.b() + selraTec.BrowserHawk.RuleEngineResult.f("젂䋲",key) + a(a(a(ContentPath,selraTec.BrowserHawk.RuleEngineResult.f("㒙",key)),query),ResourceBase) + selraTec.BrowserHawk.RuleEngineResult.f("젂䋲",key));
		// Options.w picks the target. Null or "" means no target. A value equal to one particular
		// literal rebuilds the address from ContentPath, query and ResourceBase. Any other value
		// is used verbatim.
		if (Options.w == null || Options.w.Equals("")) {
			target = null;
		} else if (selraTec.BrowserHawk.RuleEngineResult.f("༚",key).Equals(Options.w)) {
			target = a(a(a(ContentPath,selraTec.BrowserHawk.RuleEngineResult.f("",key)),query),ResourceBase);
		} else {
			target = Options.w;
		}
		// The writes here and at the second target check wrap Options.v only when a target exists.
		// Both checks test the same variable, so the opening and closing pieces are always written
		// together or not at all.
		if (target != null) {
			Output.Write(string.Concat(selraTec.BrowserHawk.RuleEngineResult.f("",key),target,selraTec.BrowserHawk.RuleEngineResult.f("϶",key)));
		}
		// Options.v is written whether or not a target was chosen.
		Output.Write(Options.v);
		if (target != null) {
			Output.Write(selraTec.BrowserHawk.RuleEngineResult.f("༓",key));
		}
		Output.Write(selraTec.BrowserHawk.RuleEngineResult.f("",key));
	}

	/// <summary>
	/// Writes six lines with key 11 and reads no fields of the writer.
	/// </summary>
	public void WriteHeaderBlock() {
		int key = 11;
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
	}

	/// <summary>
	/// Writes five lines with key 10 and takes no input.
	/// </summary>
	public void WriteFooterBlock() {
		int key = 10;
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
	}

	/// <summary>
	/// Writes nine lines with key 11 and reads no state.
	/// </summary>
	public void WriteExtendedBlock() {
		int key = 11;
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
	}

	/// <summary>
	/// Writes five lines with key 16 and takes no input.
	/// </summary>
	public void WriteShortBlock() {
		int key = 16;
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
	}

	public virtual void WriteBroadbandSettings() {
		int key = 4;
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		// BroadbandMaxWait is the only value from the writer's state in this block. String
		// concatenation formats it with its ToString between two literals.
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key) + Options.BroadbandMaxWait + selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
	}

	/// <summary>
	/// Writes five lines with key 6 and no data from the writer.
	/// </summary>
	public virtual void WriteSummaryBlock() {
		int key = 6;
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
	}

	/// <summary>
	/// Writes five lines with key 6, the same key as WriteSummaryBlock, and reads no state.
	/// </summary>
	public void WriteTrailer() {
		int key = 6;
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
	}

	/// <summary>
	/// Writes eight lines with key 11 and takes no input.
	/// </summary>
	public void WriteDetailBlock() {
		int key = 11;
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
		Output.WriteLine(selraTec.BrowserHawk.RuleEngineResult.f("",key));
	}

}
