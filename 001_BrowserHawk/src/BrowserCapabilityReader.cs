internal partial class BrowserCapabilityReader
{
  /// <summary>
  /// As const values, these texts are compiled into any caller in another assembly, which must be
  /// rebuilt to see a change.
  /// </summary>
  internal const string NotDetectableWithJavaScriptDisabled = "Not detectable with JavaScript disabled";

  internal const string NotDetectableWithThisBrowser = "Not detectable with this browser";

  internal const string NotInstalled = "Not installed";

  internal const string NotTested = "Not tested";

  internal const string RequiresEnterpriseEdition = "Requires Enterprise Edition";
}
