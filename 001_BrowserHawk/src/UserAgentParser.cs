/*
 * Fills a BrowserObj with details derived from a user-agent string: .NET CLR version, Gecko build
 * date, Windows Installer minimum version, container browser, XMLHttpRequest and CORS support,
 * mobile and device type, WebKit version, operating system and TLS versions. ParseUserAgent is the
 * entry point; it lowercases the string, resets the derived fields, then runs the detectors in a
 * fixed order. Later steps read what earlier ones wrote, such as MobileDevice, OSName and Browser.
 * The regexes and the TLS table are static and built once by the static constructor, so every call
 * shares them.
 */
using System;
using System.Text.RegularExpressions;
using selraTec.BrowserHawk;

internal class UserAgentParser {
	/// <summary>
	/// Regexes used when matching operating systems; each is only read after a marker check on the
	/// lowercased agent succeeds.
	/// </summary>
	private static Regex osPattern;
	private static Regex altOsPattern;
	private static Regex versionedOsPattern;
	private static Regex mobileOsPattern;
	private static Regex otherOsPattern;
	/// <summary>
	/// Rows of the form condition=result, where both halves are '|'-separated; DetectTlsVersion
	/// scans them in order and stops at the first row that qualifies.
	/// </summary>
	private static string[] tlsTable;

	public UserAgentParser() {
	}

	/// <summary>
	/// Runs once per type, before first use, so each parse reuses the same compiled Regex objects
	/// and table.
	/// </summary>
	static UserAgentParser() {
		int key = 9;
		osPattern = new Regex(RuleEngineResult.f("", key));
		altOsPattern = new Regex(RuleEngineResult.f("", key));
		versionedOsPattern = new Regex(RuleEngineResult.f("", key));
		mobileOsPattern = new Regex(RuleEngineResult.f("", key));
		otherOsPattern = new Regex(RuleEngineResult.f("", key));
		tlsTable = new string[] {
			RuleEngineResult.f("", key), RuleEngineResult.f("", key), RuleEngineResult.f("", key),
			RuleEngineResult.f("", key), RuleEngineResult.f("", key), RuleEngineResult.f("", key),
			RuleEngineResult.f("", key), RuleEngineResult.f("", key), RuleEngineResult.f("", key),
			RuleEngineResult.f("", key), RuleEngineResult.f("", key), RuleEngineResult.f("", key),
			RuleEngineResult.f("", key), RuleEngineResult.f("", key), RuleEngineResult.f("", key),
			RuleEngineResult.f("", key), RuleEngineResult.f("", key), RuleEngineResult.f("", key),
			RuleEngineResult.f("", key), RuleEngineResult.f("", key), RuleEngineResult.f("", key),
			RuleEngineResult.f("", key), RuleEngineResult.f("", key), RuleEngineResult.f("", key),
			RuleEngineResult.f("", key), RuleEngineResult.f("", key), RuleEngineResult.f("", key),
			RuleEngineResult.f("", key), RuleEngineResult.f("", key), RuleEngineResult.f("", key),
			RuleEngineResult.f("", key), RuleEngineResult.f("", key), RuleEngineResult.f("", key)
		};
	}

	/// <summary>
	/// Returns the run of digits, '.' and '+' that begins at start, stopping at the first other
	/// character or at the end of text; e.g. text "x 2.0.50727;" with start 2 gives "2.0.50727",
	/// and a start on a non-digit gives "".
	/// </summary>
	internal static string ReadVersionToken(string text, int start) {
		int index = start;
		int length = text.Length;
		while (index < length)
		{
			char c = text[index];
			if (c != '.' && c != '+')
			{
				if (c < '0' || c > '9')
				{
					break;
				}
			}
			index++;
		}
		// start must lie within 0..text.Length, or Substring throws.
		return text.Substring(start, index - start);
	}

	/// <summary>
	/// A null text counts as no match, so callers can pass unset properties without checking them
	/// first.
	/// </summary>
	private static bool Contains(string text, string value) {
		if (text == null)
		{
			return false;
		}
		return text.IndexOf(value) >= 0;
	}

	/// <summary>
	/// Order matters here: OS detection reads the lowercased agent, CORS detection reads OSName set
	/// above it, and TLS detection reads MobileDevice set above it. A null agent returns at once
	/// and leaves the browser untouched.
	/// </summary>
	internal static void ParseUserAgent(BrowserObj browser, string userAgent) {
		int key = 8;
		if (userAgent == null)
		{
			return;
		}
		// Every marker search below runs on this lowercased copy, so the matching ignores case.
		userAgent = userAgent.ToLowerInvariant();
		// Clears values from any earlier parse, so a field whose marker is absent ends up empty
		// rather than stale.
		browser.SetNETCLRVersion("");
		browser.SetGeckoBuildDate("");
		browser.SetContainerBrowser("");
		browser.SetContainerFullversion("");
		browser.SetWebKitVersion("");

		if (browser.DeviceType == null)
		{
			browser.SetDeviceType("");
		}

		// Scans every occurrence of the CLR marker and keeps the token that CompareVersions ranks
		// highest, reading from 9 characters past each hit; if there is no hit, the version stays
		// "".
		if (browser.NETCLRInstalled)
		{
			string clrVersion = "";
			int index = 0;
			// Each search resumes one character past the last hit, so repeated markers are all
			// visited and the loop ends once IndexOf returns -1.
			while ((index = userAgent.IndexOf(RuleEngineResult.f("", key), index + 1)) > 0)
			{
				string found = ReadVersionToken(userAgent, index + 9);
				if (BrowserObj.CompareVersions(clrVersion, found) < 0)
				{
					clrVersion = found;
				}
			}
			browser.SetNETCLRVersion(clrVersion);
		}

		if (browser.Gecko)
		{
			int geckoIndex = userAgent.IndexOf(RuleEngineResult.f("", key));
			if (geckoIndex >= 0)
			{
				// Reads digits and dots from 6 characters past the marker; unlike
				// ReadVersionToken, '+' ends the run.
				int start = geckoIndex + 6;
				int index = start;
				int length = userAgent.Length;
				while (index < length)
				{
					char c = userAgent[index];
					if (c != '.' && (c < '0' || c > '9'))
					{
						break;
					}
					index++;
				}
				browser.SetGeckoBuildDate(userAgent.Substring(start, index - start));
			}
		}

		// An if/else chain where the first match wins, so a .NET CLR install lifts the value to 2
		// only when none of the platforms tested above it matched; an unknown platform gives 0.
		string platform = browser.Platform;
		if (RuleEngineResult.f("", key).Equals(platform) || RuleEngineResult.f("", key).Equals(platform)
			|| RuleEngineResult.f("", key).Equals(platform) || RuleEngineResult.f("", key).Equals(platform))
		{
			browser.SetWinInstallerMinVer(5d);
		}
		else if (platform != null && platform.IndexOf(RuleEngineResult.f("", key)) >= 0)
		{
			browser.SetWinInstallerMinVer(4d);
		}
		else if (RuleEngineResult.f("", key).Equals(platform) || RuleEngineResult.f("", key).Equals(platform)
			|| browser.NETCLRInstalled)
		{
			browser.SetWinInstallerMinVer(2d);
		}
		else if (RuleEngineResult.f("", key).Equals(platform))
		{
			browser.SetWinInstallerMinVer(1.2);
		}
		else if (RuleEngineResult.f("", key).Equals(platform))
		{
			browser.SetWinInstallerMinVer(1.1);
		}
		else
		{
			browser.SetWinInstallerMinVer(0d);
		}

		// Each container branch needs its marker in the agent, and the first two also need the
		// first browser name; only one container is ever recorded.
		bool isFirstBrowser = browser.Browser.Equals(RuleEngineResult.f("", key));
		bool isSecondBrowser = browser.Browser.Equals(RuleEngineResult.f("", key));
		if (isFirstBrowser && userAgent.IndexOf(RuleEngineResult.f("", key)) != -1)
		{
			BrowserVersion container = new BrowserVersion(userAgent, 0, 1, RuleEngineResult.f("", key));
			browser.SetContainerBrowser(RuleEngineResult.f("", key));
			browser.SetContainerVersion(container.Version);
			browser.SetContainerFullversion(container.Fullversion);
		}
		else if (isFirstBrowser && userAgent.IndexOf(RuleEngineResult.f("", key)) != -1)
		{
			BrowserVersion container = new BrowserVersion(userAgent, 0, 1, RuleEngineResult.f("", key));
			browser.SetContainerBrowser(RuleEngineResult.f("", key));
			browser.SetContainerVersion(container.Version);
			browser.SetContainerFullversion(container.Fullversion);
		}
		else if (userAgent.IndexOf(RuleEngineResult.f("", key)) != -1)
		{
			BrowserVersion container = new BrowserVersion(userAgent, 0, 1, RuleEngineResult.f("", key));
			browser.SetContainerBrowser(RuleEngineResult.f("", key));
			browser.SetContainerVersion(container.Version);
			browser.SetContainerFullversion(container.Fullversion);
		}

		// Must run before the mobile test below and after Browser, Version and Platform are known.
		DetectXmlHttpRequest(browser);
		string deviceName = browser.DeviceName;
		// This only ever sets MobileDevice to true; it never clears a value set earlier.
		if (browser.WAP || browser.PDA || RuleEngineResult.f("", key).Equals(browser.Platform)
			|| (deviceName != null && deviceName.Length > 0))
		{
			browser.SetMobileDevice(true);
		}

		// A device type that is already set is kept; an empty one is only filled in for mobile
		// devices.
		if (browser.DeviceType == null || browser.DeviceType.Equals(""))
		{
			if (browser.MobileDevice)
			{
				browser.SetDeviceType(RuleEngineResult.f("", key));
			}
		}

		// WebKit is skipped entirely for the second browser name; otherwise the version token
		// starts 7 characters past the marker.
		if (!isSecondBrowser)
		{
			int webKitIndex = userAgent.IndexOf(RuleEngineResult.f("", key));
			if (webKitIndex >= 0)
			{
				browser.SetWebKitVersion(ReadVersionToken(userAgent, webKitIndex + 7));
				browser.SetWebKit(true);
			}
		}

		// The specific detector runs first, then the mobile one; the generic regexes below run
		// only when both return false.
		if (!DetectOperatingSystem(userAgent, browser) && !DetectMobileOperatingSystem(userAgent, browser))
		{
			if (Contains(userAgent, RuleEngineResult.f("", key)) || Contains(userAgent, RuleEngineResult.f("", key))
				|| Contains(userAgent, RuleEngineResult.f("", key)))
			{
				Match match = osPattern.Match(userAgent);
				if (match.Success)
				{
					string osVersion = match.Groups[3].Value;
					// Underscore-separated versions are turned into dotted form, e.g. "10_15_7"
					// becomes "10.15.7".
					osVersion = osVersion.Replace('_', '.');
					browser.SetOSName(RuleEngineResult.f("", key));
					browser.SetOSVersion(osVersion);
					browser.SetOSDetails(string.Concat(RuleEngineResult.f("", key), osVersion));
				}
				else
				{
					browser.SetOSName(RuleEngineResult.f("", key));
					browser.SetOSDetails(RuleEngineResult.f("", key));
				}
			}
			else if (Contains(userAgent, RuleEngineResult.f("", key)))
			{
				Match match = altOsPattern.Match(userAgent);
				if (match.Success)
				{
					string osVersion = match.Groups[1].Value;
					osVersion = osVersion.Replace('_', '.');
					browser.SetOSName(RuleEngineResult.f("", key));
					browser.SetOSVersion(osVersion);
					browser.SetOSDetails(string.Concat(RuleEngineResult.f("", key), osVersion));
				}
				else
				{
					browser.SetOSName(RuleEngineResult.f("", key));
					browser.SetOSDetails(RuleEngineResult.f("", key));
				}
			}
			else if (Contains(userAgent, RuleEngineResult.f("", key)))
			{
				Match match = versionedOsPattern.Match(userAgent);
				if (match.Success)
				{
					string osVersion = match.Groups[1].Value;
					osVersion = osVersion.Replace('_', '.');
					browser.SetOSName(RuleEngineResult.f("", key));
					browser.SetOSVersion(osVersion);
					// A version with no known release prefix falls back to a fixed details string.
					string releaseName = GetOsReleaseName(osVersion);
					if (releaseName == null)
					{
						browser.SetOSDetails(RuleEngineResult.f("", key));
					}
					else
					{
						browser.SetOSDetails(string.Concat(RuleEngineResult.f("", key), releaseName));
					}
				}
				else
				{
					browser.SetOSName(RuleEngineResult.f("", key));
					browser.SetOSDetails(RuleEngineResult.f("", key));
				}
			}
			else
			{
				// No OS marker matched, so OSName is copied from whatever OSDetails already holds.
				browser.SetOSName(browser.OSDetails);
			}
		}

		// Runs after the mobile device-type step, so a match here overrides the type set there.
		if (Contains(userAgent, RuleEngineResult.f("", key)))
		{
			browser.SetDeviceType(RuleEngineResult.f("", key));
		}
		// CORS reads the browser name, OSName and version; TLS reads MobileDevice and Fullversion,
		// all set above.
		DetectCorsSupport(browser);
		DetectTlsVersion(browser);
	}

	/// <summary>
	/// One OR of per-browser rules: each clause needs a browser name and usually a minimum Version,
	/// e.g. Version 7.5 fails the 7.6 clause. Two clauses accept a name at any version. The first
	/// clause also needs a Platform prefix.
	/// </summary>
	private static void DetectXmlHttpRequest(BrowserObj browser) {
		int key = 8;
		string name = browser.Browser;
		double version = browser.Version;
		string fullVersion = browser.Fullversion;
		bool platformMatches = browser.Platform.StartsWith(RuleEngineResult.f("", key));
		browser.SetXMLHttpRequest(
			(name.Equals(RuleEngineResult.f("", key)) && version >= 5d && platformMatches)
			|| (name.Equals(RuleEngineResult.f("", key)) && version >= 1d)
			|| (name.Equals(RuleEngineResult.f("", key)) && version >= 7d)
			|| (name.Equals(RuleEngineResult.f("", key)) && version >= 0.8)
			|| name.Equals(RuleEngineResult.f("", key))
			|| (name.Equals(RuleEngineResult.f("", key)) && version >= 7.6)
			|| (name.Equals(RuleEngineResult.f("", key)) && version >= 1.2)
			|| (name.Equals(RuleEngineResult.f("", key)) && version >= 5.1)
			|| (name.Equals(RuleEngineResult.f("", key)) && version >= 0.7)
			|| (name.Equals(RuleEngineResult.f("", key)) && version >= 3.4)
			|| (name.Equals(RuleEngineResult.f("", key)) && version >= 1.2)
			|| (name.Equals(RuleEngineResult.f("", key))
				&& (version >= 1.1 || BrowserObj.CompareVersions(fullVersion, RuleEngineResult.f("", key)) > 0))
			|| name.Equals(RuleEngineResult.f("", key)));
	}

	/// <summary>
	/// Writes the OS name, version and details together, so a match never leaves the three fields
	/// out of step.
	/// </summary>
	private static void SetOperatingSystem(BrowserObj browser, int key) {
		browser.SetOSName(RuleEngineResult.f("", key));
		browser.SetOSVersion(RuleEngineResult.f("", key));
		browser.SetOSDetails(RuleEngineResult.f("", key));
	}

	/// <summary>
	/// The markers are checked in order and the first hit wins, so a more general marker placed
	/// earlier would hide a later one. The result is true as soon as any marker is found.
	/// </summary>
	private static bool DetectMobileOperatingSystem(string userAgent, BrowserObj browser) {
		int key = 8;
		// Only this branch parses a version, from group 2; if the regex fails, only name and
		// details are set, yet it still returns true.
		if (Contains(userAgent, RuleEngineResult.f("", key)))
		{
			Match match = mobileOsPattern.Match(userAgent);
			if (match.Success)
			{
				string osVersion = match.Groups[2].Value;
				browser.SetOSName(RuleEngineResult.f("", key));
				browser.SetOSVersion(osVersion);
				browser.SetOSDetails(RuleEngineResult.f("", key) + osVersion);
			}
			else
			{
				browser.SetOSName(RuleEngineResult.f("", key));
				browser.SetOSDetails(RuleEngineResult.f("", key));
			}
			return true;
		}
		if (Contains(userAgent, RuleEngineResult.f("", key)))
		{
			SetOperatingSystem(browser, key);
			return true;
		}
		if (Contains(userAgent, RuleEngineResult.f("", key)))
		{
			SetOperatingSystem(browser, key);
			return true;
		}
		if (Contains(userAgent, RuleEngineResult.f("", key)))
		{
			SetOperatingSystem(browser, key);
			return true;
		}
		if (Contains(userAgent, RuleEngineResult.f("", key)))
		{
			SetOperatingSystem(browser, key);
			return true;
		}
		if (Contains(userAgent, RuleEngineResult.f("", key)))
		{
			SetOperatingSystem(browser, key);
			return true;
		}
		if (Contains(userAgent, RuleEngineResult.f("", key)))
		{
			SetOperatingSystem(browser, key);
			return true;
		}
		if (Contains(userAgent, RuleEngineResult.f("", key)))
		{
			SetOperatingSystem(browser, key);
			return true;
		}
		if (Contains(userAgent, RuleEngineResult.f("", key)))
		{
			SetOperatingSystem(browser, key);
			return true;
		}
		if (Contains(userAgent, RuleEngineResult.f("", key)) || Contains(userAgent, RuleEngineResult.f("", key))
			|| Contains(userAgent, RuleEngineResult.f("", key)))
		{
			SetOperatingSystem(browser, key);
			return true;
		}
		if (Contains(userAgent, RuleEngineResult.f("", key)) || Contains(userAgent, RuleEngineResult.f("", key)))
		{
			SetOperatingSystem(browser, key);
			return true;
		}
		if (Contains(userAgent, RuleEngineResult.f("", key)) || Contains(userAgent, RuleEngineResult.f("", key)))
		{
			SetOperatingSystem(browser, key);
			return true;
		}
		if (Contains(userAgent, RuleEngineResult.f("", key)) || Contains(userAgent, RuleEngineResult.f("", key))
			|| Contains(userAgent, RuleEngineResult.f("", key)))
		{
			SetOperatingSystem(browser, key);
			return true;
		}
		if (Contains(userAgent, RuleEngineResult.f("", key)) || Contains(userAgent, RuleEngineResult.f("", key)))
		{
			SetOperatingSystem(browser, key);
			return true;
		}
		if (Contains(userAgent, RuleEngineResult.f("", key)))
		{
			SetOperatingSystem(browser, key);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns true only when both the marker is present and otherOsPattern matches; either failure
	/// leaves the browser's OS fields unchanged.
	/// </summary>
	private static bool DetectOperatingSystem(string userAgent, BrowserObj browser) {
		int key = 16;
		if (!Contains(userAgent, RuleEngineResult.f("", key)))
		{
			return false;
		}
		Match match = otherOsPattern.Match(userAgent);
		if (!match.Success)
		{
			return false;
		}
		string osVersion = match.Groups[2].Value;
		browser.SetOSName(RuleEngineResult.f("", key));
		browser.SetOSVersion(osVersion);
		browser.SetOSDetails(RuleEngineResult.f("", key) + osVersion);
		return true;
	}

	/// <summary>
	/// Stores 0, 1 or 2; a browser missing from the chain, or one below every threshold, keeps 0.
	/// </summary>
	private static void DetectCorsSupport(BrowserObj browser) {
		int key = 0;
		int corsSupport = 0;
		string name = browser.Browser;
		string osName = browser.OSName;
		int majorVersion = browser.Majorver;
		double version = browser.Version;
		if (RuleEngineResult.f("", key).Equals(name))
		{
			corsSupport = 2;
		}
		else if (RuleEngineResult.f("", key).Equals(name))
		{
			// Major versions 8 and 9 give 1 and 10 or more gives 2, so 7 stays 0.
			if (majorVersion == 8 || majorVersion == 9)
			{
				corsSupport = 1;
			}
			else if (majorVersion >= 10)
			{
				corsSupport = 2;
			}
		}
		else if (RuleEngineResult.f("", key).Equals(name))
		{
			if ((majorVersion >= 25 && RuleEngineResult.f("", key).Equals(osName)) || version >= 4d)
			{
				corsSupport = 2;
			}
		}
		else if (RuleEngineResult.f("", key).Equals(name))
		{
			if ((majorVersion >= 19 && RuleEngineResult.f("", key).Equals(osName)) || version >= 3.5)
			{
				corsSupport = 2;
			}
		}
		else if (RuleEngineResult.f("", key).Equals(name))
		{
			if (version >= 3.2 && RuleEngineResult.f("", key).Equals(osName))
			{
				corsSupport = 2;
			}
			// This check is separate from the one above, so either condition alone gives 2.
			if ((version >= 2.1 && RuleEngineResult.f("", key).Equals(osName)) || majorVersion >= 4)
			{
				corsSupport = 2;
			}
		}
		else if (RuleEngineResult.f("", key).Equals(name))
		{
			if (majorVersion >= 12)
			{
				corsSupport = 2;
			}
		}
		browser.SetCORSSupport(corsSupport);
	}

	/// <summary>
	/// Maps a dotted version to a release name by prefix; the first matching prefix wins, so a
	/// shorter prefix placed above a longer one would hide it. Null, empty or unmatched input
	/// returns null.
	/// </summary>
	internal static string GetOsReleaseName(string version) {
		int key = 7;
		if (version == null || version.Equals(""))
		{
			return null;
		}
		if (version.StartsWith(RuleEngineResult.f("", key)))
		{
			return RuleEngineResult.f("", key);
		}
		if (version.StartsWith(RuleEngineResult.f("", key)))
		{
			return RuleEngineResult.f("", key);
		}
		if (version.StartsWith(RuleEngineResult.f("", key)))
		{
			return RuleEngineResult.f("", key);
		}
		if (version.StartsWith(RuleEngineResult.f("", key)))
		{
			return RuleEngineResult.f("", key);
		}
		if (version.StartsWith(RuleEngineResult.f("", key)))
		{
			return RuleEngineResult.f("", key);
		}
		if (version.StartsWith(RuleEngineResult.f("", key)))
		{
			return RuleEngineResult.f("", key);
		}
		if (version.StartsWith(RuleEngineResult.f("", key)))
		{
			return RuleEngineResult.f("", key);
		}
		if (version.StartsWith(RuleEngineResult.f("", key)))
		{
			return RuleEngineResult.f("", key);
		}
		if (version.StartsWith(RuleEngineResult.f("", key)))
		{
			return RuleEngineResult.f("", key);
		}
		if (version.StartsWith(RuleEngineResult.f("", key)))
		{
			return RuleEngineResult.f("", key);
		}
		if (version.StartsWith(RuleEngineResult.f("", key)))
		{
			return RuleEngineResult.f("", key);
		}
		if (version.StartsWith(RuleEngineResult.f("", key)))
		{
			return RuleEngineResult.f("", key);
		}
		if (version.StartsWith(RuleEngineResult.f("", key)))
		{
			return RuleEngineResult.f("", key);
		}
		if (version.StartsWith(RuleEngineResult.f("", key)))
		{
			return RuleEngineResult.f("", key);
		}
		return null;
	}

	/// <summary>
	/// Both TLS fields start empty and stay empty when no table row qualifies.
	/// </summary>
	private static void DetectTlsVersion(BrowserObj browser) {
		int key = 9;
		browser.SetTLSVersion("");
		browser.SetTLSVersionMax("");
		string prefix;
		if (browser.MobileDevice)
		{
			prefix = RuleEngineResult.f("", key);
		}
		else
		{
			prefix = RuleEngineResult.f("", key);
		}
		string name = browser.Browser;
		string fullVersion = browser.Fullversion;
		for (int i = 0; i < tlsTable.Length; i++)
		{
			string entry = tlsTable[i];
			// A row must begin with the device-specific prefix or the second constant.
			if (!entry.StartsWith(prefix) && !entry.StartsWith(RuleEngineResult.f("", key)))
			{
				continue;
			}
			// The browser name must occur at index 2 or later; a row where it is absent or sits at
			// index 0 or 1 is skipped.
			if (entry.IndexOf(name) <= 1)
			{
				continue;
			}
			// Only the text before the first '=' and the text between the first and second '=' are
			// used; a row with no '=' is skipped.
			string[] pair = entry.Split(new char[] { '=' });
			if (pair.Length < 2)
			{
				continue;
			}
			string condition = pair[0];
			string result = pair[1];
			string[] conditionParts = condition.Split(new char[] { '|' });
			if (conditionParts.Length < 3)
			{
				continue;
			}
			// The third '|' field of the condition is the minimum version; a Fullversion that
			// CompareVersions ranks below it moves on to the next row.
			string minVersion = conditionParts[2];
			if (BrowserObj.CompareVersions(fullVersion, minVersion) < 0)
			{
				continue;
			}
			string[] versions = result.Split(new char[] { '|' });
			// A single result value sets both minimum and maximum; otherwise the first two values
			// are used, e.g. "1.0|1.2" gives TLSVersion "1.0" and TLSVersionMax "1.2".
			if (versions.Length == 1)
			{
				browser.SetTLSVersion(versions[0]);
				browser.SetTLSVersionMax(versions[0]);
				return;
			}
			browser.SetTLSVersion(versions[0]);
			browser.SetTLSVersionMax(versions[1]);
			return;
		}
	}
}
