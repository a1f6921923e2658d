/*
 * Static helpers that turn browser-detection data and integers into display text, with every
 * literal piece of text supplied by RuleEngineResult.f and a per-method integer key.
 * GetJavaScriptStatus picks one of four results from BrowserObj flags, platform, browser name and
 * version, plus the extended JavaScriptEnabled flag. The other methods wrap, join or shorten
 * values, and FormatCompactNumber relies on FormatWithLeadingZero for its two-digit fraction.
 */
using System;
using System.Text;
using System.Web.SessionState;
using System.Web.UI;
using System.Web;
using System.Management;
using System.Xml.Serialization;
using System.Runtime;
using System.Runtime.CompilerServices;


using selraTec.BrowserHawk;

internal partial class BrowserCapabilityReader
{
	public BrowserCapabilityReader()
	{
	}

	internal static String GetJavaScriptStatus(selraTec.BrowserHawk.ExtendedBrowserObj extended)
	{
		int key = 13;
		selraTec.BrowserHawk.BrowserObj browser = extended.BrowserObj;
		bool firstPlatformMatch = !(browser.Platform.ToLower().IndexOf(RuleEngineResult.f("", key)) == -1);
		bool secondPlatformMatch = !(browser.Platform.ToLower().IndexOf(RuleEngineResult.f("", key)) == -1);
		bool browserMatch = RuleEngineResult.f("", key).Equals(browser.Browser);
		bool scriptEnabled = extended.JavaScriptEnabled;

		// Checks run in order and the first match wins; the version limit applies only together
		// with the JavaScript, browser and first platform matches.
		if ((browser.JavaScript & browserMatch & firstPlatformMatch) && browser.Version < 5)
		{
			return RuleEngineResult.f("", key);
		}
		if ((browser.JavaScript & browserMatch) && !firstPlatformMatch && !secondPlatformMatch)
		{
			return RuleEngineResult.f("", key);
		}
		// Reached when the browser reports JavaScript support but the extended check says
		// scripting is off.
		if (browser.JavaScript && !scriptEnabled)
		{
			return RuleEngineResult.f("", key);
		}
		return RuleEngineResult.f("", key);
	}

	internal static String WrapValue(String value)
	{
		int key = 18;
		// Null and empty input both skip the wrapping and return the fallback text.
		if (value != null && !value.Equals(""))
		{
			return (RuleEngineResult.f("", key) + value + RuleEngineResult.f("", key));
		}
		return RuleEngineResult.f("", key);
	}

	internal static String WrapValueOrDefault(String value)
	{
		int key = 3;
		if (value != null && !value.Equals(""))
		{
			return (RuleEngineResult.f("", key) + value + RuleEngineResult.f("", key));
		}
		return RuleEngineResult.f("", key);
	}

	internal static String JoinCommaSeparated(String list)
	{
		int key = 10;
		System.Text.StringBuilder builder = new System.Text.StringBuilder();
		// An input without commas yields one part and comes back unchanged; a null list throws.
		String[] parts = list.Split(new Char[] {','});

		for (int index = 0; index < parts.Length; index++)
		{
			builder.Append(parts[index]);
			if (index < (parts.Length - 1))
			{
				builder.Append(RuleEngineResult.f("", key));
			}
		}
		return builder.ToString();
	}

	internal static String FormatWithLeadingZero(int value)
	{
		int key = 6;
		// Negative values also get the prefix, since only the upper bound is tested.
		if (value < 10)
		{
			return (RuleEngineResult.f("", key) + value);
		}
		return value.ToString();
	}

	internal static String FormatCompactNumber(int value)
	{
		int key = 18;
		if (value >= 1000000)
		{
			// Adding 5000 rounds to hundredths of a million, and the cap keeps the addition within
			// int range; 1234567 becomes 1239567, giving 1 and a fraction of 23.
			if (value < 2147478647)
			{
				value += 5000;
			}
			return ((value / 1000000) + RuleEngineResult.f("", key) + FormatWithLeadingZero(((value % 1000000) / 10000) % 100) + RuleEngineResult.f("", key));
		}
		if (value < 1000)
		{
			return (value + RuleEngineResult.f("", key));
		}
		// Adding 5 rounds to hundredths of a thousand: 1234 becomes 1239, giving 1 and a fraction
		// of 23.
		value += 5;
		return ((value / 1000) + RuleEngineResult.f("", key) + FormatWithLeadingZero((value % 1000) / 10) + RuleEngineResult.f("", key));
	}
}
