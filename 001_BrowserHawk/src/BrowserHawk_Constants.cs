// Message constants (the text is the one BrowserObj.GetBrowser uses for the same case).
internal class BrowserHawk_Constants
{
	internal const string BH0062 = "No HTTP request is available.";
}
