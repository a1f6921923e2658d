// The version that follows a token in a user-agent string: Fullversion is the text, Version the parts at
// the two given indexes as "major.minor".
using System.Globalization;

internal class BrowserVersion
{
	internal string Fullversion = "";
	internal double Version;
	internal double Minor;

	internal BrowserVersion(string userAgent, int majorIndex, int minorIndex, string token)
	{
		int index = userAgent.IndexOf(token);
		if (index < 0)
			return;
		Fullversion = UserAgentParser.ReadVersionToken(userAgent, index + token.Length);
		string[] parts = Fullversion.Split('.');
		string major = parts.Length > majorIndex && parts[majorIndex].Length > 0 ? parts[majorIndex] : "0";
		string minor = parts.Length > minorIndex && parts[minorIndex].Length > 0 ? parts[minorIndex] : "0";
		double.TryParse(major + "." + minor, NumberStyles.Float, CultureInfo.InvariantCulture, out Version);
		double.TryParse("0." + minor, NumberStyles.Float, CultureInfo.InvariantCulture, out Minor);
	}
}
