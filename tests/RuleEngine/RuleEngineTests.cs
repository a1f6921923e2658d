using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Web;
using selraTec.BrowserHawk;
using Xunit;

// The rule engine and its log record, begun behind the licence as LibraryTests sets it up.
// The element names the loader expects are hidden (RuleEngineResult.f hands back ""), so loading refuses
// every file and string; evaluation runs on a RuleSet built from its own classes, its tests named by the
// same hidden names. Values reach the conditions through the client's JavaScript evaluations: the
// browser's own values are skipped by a hidden prefix, as are table rows (hidden marker) and the separator.
public class RuleEngineTests : IDisposable
{
	const string Next = "http://example.test/next";
	readonly LibraryTests library = new LibraryTests();
	readonly BrowserObj browser = BrowserObj.GetBrowser("Mozilla/5.0 (X11; Linux x86_64; rv:115.0) Gecko/20100101 Firefox/115.0");
	readonly ExtendedBrowserObj extended;

	public RuleEngineTests()
	{
		extended = new ExtendedBrowserObj(browser);
		extended.SetJSEvals(new Hashtable { { "screenRatio", "1.5" } });
	}

	public void Dispose()
	{
		library.Dispose();
	}

	static ConditionSet Pattern(string key, string pattern)
	{
		return new ConditionSet(key, new[] { pattern }, new[] { true });
	}

	static ConfigNode Rule(string name, string message, string redirect, params ConditionSet[] conditions)
	{
		return new ConfigNode(name, name + " description", new[] { new ConfigElement(RuleEngineResult.f("", 5), conditions, message, redirect) });
	}

	static RuleEngine Engine(params ConfigNode[] rules)
	{
		BrowserSettings settings = new BrowserSettings();
		settings.hv.PageTitle = "checks";
		return new RuleEngine(new RuleSet(settings, rules));
	}

	// R1 matches with a message, R3 with a redirect.
	static RuleEngine Matching()
	{
		return Engine(
			Rule("R1", "too narrow", null, Pattern("screenRatio", @"^1\.5$")),
			Rule("R3", null, Next, Pattern("screenRatio", "1")));
	}

	[Fact]
	public void LoadingRefusesFileAndStringAtTheHiddenNames()
	{
		BrowserHawkException file = Assert.Throws<BrowserHawkException>(() => RuleEngine.GetFromFile("data/rules.xml"));
		Assert.Contains("ParseDocument", file.Message);
		BrowserHawkException text = Assert.Throws<BrowserHawkException>(() => RuleEngine.GetFromString("<rules/>"));
		Assert.Contains("LoadFromEncodedString", text.Message);
	}

	[Fact]
	public void EvaluatesARuleSetIntoResultDataSetAndOptions()
	{
		RuleEngine engine = Matching();

		RuleEngineResult result = engine.GetResult(browser, extended);
		Assert.Equal(Next, result.Redirect);
		Assert.Equal(new[] { "R1", "R3" }, result.FailIds);
		Assert.Null(result.HtmlTable);

		DataTable rules = engine.GetDataSet(browser, extended).Tables["rules"];
		Assert.Equal(new object[] { "R1", "", "R1 description", "too narrow", DBNull.Value }, rules.Rows[0].ItemArray);
		Assert.Equal(Next, rules.Rows[1]["resulting_property"]);

		ExtendedOptions options = engine.GetExtendedOptions();
		Assert.True(options.RulesExecution);
		Assert.Equal("checks", options.PageTitle);
		Assert.Equal("", options.PropertiesString);
		Assert.Equal("", engine.GetLogOptions().PropertiesToLog);
		// a property named by a condition (matched here as having no value): the hidden separator is "",
		// so cutting the closing separator takes the name's last letter, and the options refuse that name
		RuleEngine named = Engine(Rule("R2", "x", null, new ConditionSet("Browser", new[] { "" }, new[] { false })));
		Assert.Equal("R2", named.GetResult(browser, extended).FailIds[0]);
		Assert.Equal("Browse", named.GetLogOptions().PropertiesToLog);
		Assert.Throws<ArgumentException>(() => named.GetExtendedOptions());

		// the redirect goes through RemoveMarkers, whose hidden marker is "": string.Replace refuses it
		Assert.Throws<ArgumentException>(() => engine.GetHtmlResult(browser, extended));
	}

	[Fact]
	public void Rules_ConditionsMatchOnlyWhenAllDoAndTheTargetWhenNothingFailed()
	{
		RuleEngine engine = Engine(
			Rule("R1", "too narrow", null, Pattern("screenRatio", @"^1\.5$")),
			Rule("R2", "too wide", null, Pattern("screenRatio", @"^1\.5$"), Pattern("screenRatio", "^2")));

		DataTable rules = engine.GetDataSet(browser, extended).Tables["rules"];
		Assert.Equal("too narrow", rules.Rows[0]["rule_description"]);
		Assert.Equal("premature", rules.Rows[1]["rule_result"]);
		// a premature rule writes a table row, which meets the hidden marker
		Assert.Throws<ArgumentException>(() => engine.GetResult(browser, extended));
		// with nothing failed, the settings' target is the redirect
		RuleEngine none = new RuleEngine(new RuleSet(new BrowserSettings { RedirectUrl = Next }, new ConfigNode[0]));
		Assert.Equal(Next, none.GetResult(browser, extended).Redirect);

		BrowserHawkException bad = Assert.Throws<BrowserHawkException>(() => Engine(Rule("R4", "x", null, Pattern("screenRatio", "("))).GetDataSet(browser, extended));
		Assert.Contains("(", bad.Message);
		Assert.Throws<BrowserHawkException>(() => Engine(Rule("R5", "x", null, new ConditionSet("screenRatio", new[] { "1.5" }, new[] { false }))).GetDataSet(browser, extended));
	}

	[Fact]
	public void Rules_MessagesKeepBracesAndExpandExpressions_AndAPatternMissesAnUnsetValue()
	{
		RuleEngine engine = Engine(
			Rule("R1", "ratio [(screenRatio)] {x}", null, Pattern("screenRatio", @"^1\.5$")),
			Rule("R2", "x", null, new ConditionSet("Browser", new[] { "^F" }, new[] { true })));

		DataTable rules = engine.GetDataSet(browser, extended).Tables["rules"];

		Assert.Equal("ratio 1.5 {x}", rules.Rows[0]["rule_description"]);
		Assert.Equal("premature", rules.Rows[1]["rule_result"]);
	}

	[Fact]
	public void LogsTheResultWithThePageUrl()
	{
		RuleEngineResult result = Matching().GetResult(browser, extended);
		HttpContext.Current = new HttpContext(new HttpRequest("page.aspx", "http://example.test/page.aspx", ""), new HttpResponse(TextWriter.Null));

		string entry = RETLogger.Log(browser, extended, result, new LogOptions(), "checkout", "acct", "site1");

		Assert.StartsWith("^http://example.test/default.aspx^checkoutR1%2c+R3", entry);
		Assert.Contains("acctsite1", entry);
		Assert.EndsWith(HttpUtility.UrlEncode(Next) + "^", entry);
		Assert.Throws<ArgumentException>(() => RETLogger.Log(browser, extended, null, new LogOptions(), "checkout", "acct", "site1"));
	}
}
