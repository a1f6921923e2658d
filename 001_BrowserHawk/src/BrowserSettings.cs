// The settings part of a rules file. hv holds the extended options the rules file sets.
// The defaults are the ones ParseSettings and PropertiesToTest compare against (hidden like theirs).
using selraTec.BrowserHawk;

internal class BrowserSettings
{
	internal string a, b, c;
	internal string d, e, f, g;
	internal string RedirectMode = RuleEngineResult.f("", 7);
	internal string RedirectUrl;
	internal string j = RuleEngineResult.f("", 7);
	internal ExtendedOptions hv = new ExtendedOptions();
}
