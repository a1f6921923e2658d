internal partial class ReportWriter
{
	/// <summary>
	/// Picks a ReportWriter subclass from the browser name, platform and major version, and passes
	/// all seven arguments unchanged to the chosen constructor. Checks run top to bottom and the
	/// first match returns, so their order decides which writer a browser gets. A browser that
	/// matches no branch gets a plain ReportWriter.
	/// </summary>
	public static ReportWriter CreatePage(string contentPath, string plainValue, selraTec.BrowserHawk.BrowserObj browserInfo, selraTec.BrowserHawk.ExtendedOptions options, System.IO.TextWriter output, string resourceBase, string resultPath)
	{
		// key is the second argument to every RuleEngineResult.f call in this method, while the
		// constructor uses its own key of 2.
		int key = 5;
		// Browser and Platform are used through Equals and IndexOf with no null check, so a null
		// value throws NullReferenceException in the checks below.
		string browser = browserInfo.Browser;
		string platform = browserInfo.Platform;
		int majorVersion = browserInfo.Majorver;
		// Each browser branch compares against a value returned by RuleEngineResult.f, and
		// string.Equals here is ordinal and case-sensitive.
		if (browser.Equals(selraTec.BrowserHawk.RuleEngineResult.f("", key)))
		{
			return new BrowserRule(contentPath, plainValue, browserInfo, options, output, resourceBase, resultPath);
		}
		if (browser.Equals(selraTec.BrowserHawk.RuleEngineResult.f("", key)))
		{
			// When the platform contains the returned substring, major versions 3 to 6 each map to
			// their own writer and 7 and above share one.
			if (platform.IndexOf(selraTec.BrowserHawk.RuleEngineResult.f("", key)) != -1)
			{
				if (majorVersion == 3)
				{
					return new BrowserPage03(contentPath, plainValue, browserInfo, options, output, resourceBase, resultPath);
				}
				if (majorVersion == 4)
				{
					return new BrowserReport(contentPath, plainValue, browserInfo, options, output, resourceBase, resultPath);
				}
				if (majorVersion == 5)
				{
					return new FontCheckReport(contentPath, plainValue, browserInfo, options, output, resourceBase, resultPath);
				}
				if (majorVersion == 6)
				{
					return new DetectionRules(contentPath, plainValue, browserInfo, options, output, resourceBase, resultPath);
				}
				if (majorVersion >= 7)
				{
					return new WindowsVersionRules(contentPath, plainValue, browserInfo, options, output, resourceBase, resultPath);
				}
				// Reached for major versions below 3 on the matching platform, for example 2 or 0.
				return new BrowserRuleReport(contentPath, plainValue, browserInfo, options, output, resourceBase, resultPath);
			}
			// A platform without the substring gets BrowserPage18 whatever the version.
			if (platform.IndexOf(selraTec.BrowserHawk.RuleEngineResult.f("", key)) == -1)
			{
				return new BrowserPage18(contentPath, plainValue, browserInfo, options, output, resourceBase, resultPath);
			}
			if (majorVersion <= 4)
			{
				return new BrowserPage06(contentPath, plainValue, browserInfo, options, output, resourceBase, resultPath);
			}
			return new FontCheckRule(contentPath, plainValue, browserInfo, options, output, resourceBase, resultPath);
		}
		if (browser.Equals(selraTec.BrowserHawk.RuleEngineResult.f("", key)))
		{
			// Because >= 6 is tested first, version 5 fails the 6, 4 and 3 checks and falls
			// through to BrowserCheckRule, as do versions below 3.
			if (majorVersion >= 6)
			{
				return new MessageRule(contentPath, plainValue, browserInfo, options, output, resourceBase, resultPath);
			}
			if (majorVersion == 4)
			{
				return new BrowserPage04(contentPath, plainValue, browserInfo, options, output, resourceBase, resultPath);
			}
			if (majorVersion == 3)
			{
				return new BrowserPage11(contentPath, plainValue, browserInfo, options, output, resourceBase, resultPath);
			}
			return new BrowserCheckRule(contentPath, plainValue, browserInfo, options, output, resourceBase, resultPath);
		}
		if (browser.Equals(selraTec.BrowserHawk.RuleEngineResult.f("", key)))
		{
			// Ranges for this browser: 7 and up go to ExtendedRuleCheck, 4 to 6 to RuleCheck, 3 to
			// BrowserPage02, and below 3 to BrowserPage16.
			if (majorVersion >= 7)
			{
				return new ExtendedRuleCheck(contentPath, plainValue, browserInfo, options, output, resourceBase, resultPath);
			}
			if (majorVersion >= 4)
			{
				return new RuleCheck(contentPath, plainValue, browserInfo, options, output, resourceBase, resultPath);
			}
			if (majorVersion == 3)
			{
				return new BrowserPage02(contentPath, plainValue, browserInfo, options, output, resourceBase, resultPath);
			}
			return new BrowserPage16(contentPath, plainValue, browserInfo, options, output, resourceBase, resultPath);
		}
		// Three browser values share PlatformRule, with no version or platform check.
		if (browser.Equals(selraTec.BrowserHawk.RuleEngineResult.f("", key)) || browser.Equals(selraTec.BrowserHawk.RuleEngineResult.f("", key)) || browser.Equals(selraTec.BrowserHawk.RuleEngineResult.f("", key)))
		{
			return new PlatformRule(contentPath, plainValue, browserInfo, options, output, resourceBase, resultPath);
		}
		if (browser.Equals(selraTec.BrowserHawk.RuleEngineResult.f("", key)))
		{
			return new BrowserPage05(contentPath, plainValue, browserInfo, options, output, resourceBase, resultPath);
		}
		// Fallback for every browser not matched above.
		return new ReportWriter(contentPath, plainValue, browserInfo, options, output, resourceBase, resultPath);
	}
	
	protected internal string ContentPath;
	
	protected internal string PlainValue;
	
	protected internal selraTec.BrowserHawk.BrowserObj BrowserInfo;
	
	protected internal selraTec.BrowserHawk.ExtendedOptions Options;
	
	protected internal string PageTitle;
	
	protected internal string DoctypeTag;
	
	protected internal string HeadData;
	
	protected internal string BodyTag;
	
	protected internal string PageMessage;
	
	protected internal string JvmCodeBase;
	
	/// <summary>
	/// Set once from options.sz() in the constructor and not refreshed later.
	/// </summary>
	protected internal int OptionsFlags;
	
	protected internal RuleSet2 Filter;
	
	protected internal System.IO.TextWriter Output;
	
	/// <summary>
	/// Each instance starts with its own empty StringBuilder.
	/// </summary>
	protected internal System.Text.StringBuilder Buffer;
	
	protected internal string ResourceBase;
	
	protected internal string ResultPath;
	
	protected internal bool Completed;
	
	protected internal bool JavaEnabled;
	
	protected internal bool CookiesEnabled;
	
	protected internal bool ScriptsEnabled;
	
	protected internal bool ActiveXEnabled;
	
	protected internal bool Done;
	
	protected internal bool UploadTestEnabled;
	
	protected internal bool ShowDetailsEnabled;
	
	internal const string ScratchFileName = "bhawk_sp.dat";
	
	/// <summary>
	/// Static, so one value is shared by every ReportWriter instance and subclass.
	/// </summary>
	internal static string SharedPath;
	
	private const string ConnectionSpeedScript = "connectionspeed.js";
	
	private const string UploadSpeedScript = "uploadspeed.js";
	
	/// <summary>
	/// Static, so it is shared by every instance.
	/// </summary>
	private static string CachedText;
	
	private static string SharedTempPath;
	
	protected internal bool IsSupportedBrowser;
	
	protected internal bool IsBrowserKindA;
	
	protected internal bool IsBrowserKindB;
	
	protected internal bool Enabled;
	
	protected internal bool IsBrowserKindC;
	
	protected internal bool IsBrowserKindBOrC;
	
	protected internal bool IsKindBOnPlatformX;
	
	protected internal bool Disabled;
	
	protected internal bool HasPlatform;
	
	protected internal bool IsKindBWithPlatform;
	
	protected internal bool IsBrowserKindE;
	
	protected internal bool IsBrowserKindF;
	
	protected internal bool IsKindDOldMajor;
	
	/// <summary>
	/// Untyped ArrayList, so items must be cast when read back.
	/// </summary>
	protected internal System.Collections.ArrayList Entries;
	
	protected internal ReportWriter(string contentPath, string plainValue, selraTec.BrowserHawk.BrowserObj browserInfo, selraTec.BrowserHawk.ExtendedOptions options, System.IO.TextWriter output, string resourceBase, string resultPath)
	{
		// Initial capacity is 5; the list grows past that as needed.
		Entries = new System.Collections.ArrayList(5);
		string browser;
		double version;
		int key = 2;
		ContentPath = contentPath;
		PlainValue = plainValue;
		BrowserInfo = browserInfo;
		Options = options;
		Output = output;
		// The option strings are read once here, so a later change to options is not seen through
		// these fields.
		PageTitle = options.PageTitle;
		DoctypeTag = options.DoctypeTag;
		HeadData = options.HeadData;
		BodyTag = options.BodyTag;
		PageMessage = options.PageMessage;
		JvmCodeBase = options.JVMCodeBase;
		OptionsFlags = options.sz();
		Filter = options.Properties;
		Buffer = new System.Text.StringBuilder();
		ResourceBase = resourceBase;
		ResultPath = resultPath;
		browser = browserInfo.Browser;
		version = browserInfo.Version;
		// && binds tighter than ||, so this is true if any one of these holds: the first browser
		// with Version >= 5, any of the next four browsers at any version, either of two browsers
		// with Version >= 7, or the last browser. Version is a double, so 6.5 passes the >= 5
		// test.
		IsSupportedBrowser = browser.Equals(selraTec.BrowserHawk.RuleEngineResult.f("", key)) && version >= 5d || (browser.Equals(selraTec.BrowserHawk.RuleEngineResult.f("", key)) || browser.Equals(selraTec.BrowserHawk.RuleEngineResult.f("", key)) || browser.Equals(selraTec.BrowserHawk.RuleEngineResult.f("", key)) || browser.Equals(selraTec.BrowserHawk.RuleEngineResult.f("", key))) || browser.Equals(selraTec.BrowserHawk.RuleEngineResult.f("", key)) && version >= 7d || browser.Equals(selraTec.BrowserHawk.RuleEngineResult.f("", key)) && version >= 7d || browser.Equals(selraTec.BrowserHawk.RuleEngineResult.f("", key));
		IsBrowserKindA = selraTec.BrowserHawk.RuleEngineResult.f("", key).Equals(browser);
		IsBrowserKindB = selraTec.BrowserHawk.RuleEngineResult.f("", key).Equals(browser);
		// Enabled holds only for kind B below version 10; for example 9.5 gives true and 10.0
		// gives false.
		Enabled = IsBrowserKindB && version < 10d;
		IsBrowserKindC = selraTec.BrowserHawk.RuleEngineResult.f("", key).Equals(browser);
		IsBrowserKindBOrC = IsBrowserKindB || IsBrowserKindC;
		// Unlike CreatePage, Platform is null-checked here, so a null platform yields false
		// instead of throwing.
		IsKindBOnPlatformX = IsBrowserKindBOrC && browserInfo.Platform != null && browserInfo.Platform.StartsWith(selraTec.BrowserHawk.RuleEngineResult.f("", key));
		Disabled = selraTec.BrowserHawk.RuleEngineResult.f("", key).Equals(browser);
		// HasPlatform tests a platform prefix on its own, without regard to the browser.
		HasPlatform = browserInfo.Platform != null && browserInfo.Platform.StartsWith(selraTec.BrowserHawk.RuleEngineResult.f("", key));
		IsKindBWithPlatform = IsBrowserKindB && HasPlatform;
		IsBrowserKindE = selraTec.BrowserHawk.RuleEngineResult.f("", key).Equals(browser);
		IsBrowserKindF = selraTec.BrowserHawk.RuleEngineResult.f("", key).Equals(browser);
		// True for the Disabled browser match when Majorver is 6 or less; for example 6 gives true
		// and 7 gives false.
		IsKindDOldMajor = Disabled && !(browserInfo.Majorver > 6);
	}
}
