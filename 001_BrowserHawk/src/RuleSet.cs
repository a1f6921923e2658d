/*
 * Evaluates a fixed array of rule nodes against a browser and extended-browser pair, then turns
 * the results into a redirect target, an HTML report table and lists of ids grouped by result
 * type. EvaluateRules produces the RuleResult array that SelectRedirect, BuildHtmlTable and the
 * Find*Ids helpers consume. PropertiesToTest and PropertiesToLog walk the same Rules tree to build
 * lists of property names. Each list is cached in a field the first time it is read. ResolveValue
 * looks a property up across several sources in a fixed order.
 */
using System;
using System.Collections;
using System.Text;
using System.Web;
using selraTec.BrowserHawk;

internal class RuleSet
{
	internal BrowserSettings Config;

	/// <summary>
	/// Entries are read without a null check, so a null entry throws in EvaluateRules and in both
	/// property getters.
	/// </summary>
	internal ConfigNode[] Rules;

	/// <summary>
	/// Cache for PropertiesToTest, where null means not yet built. Once set, it is never rebuilt,
	/// even if Rules or Config change.
	/// </summary>
	internal string TestProperties;

	/// <summary>
	/// Cache for PropertiesToLog, with the same rules as TestProperties.
	/// </summary>
	internal string LogProperties;

	internal RuleSet(BrowserSettings config, ConfigNode[] rules)
	{
		this.Config = config;
		this.Rules = rules;
	}

	/// <summary>
	/// Returns one RuleResult per node, in Rules order, so results match nodes by index. The
	/// license check runs first, and an empty Rules array yields an empty array.
	/// </summary>
	internal RuleResult[] EvaluateRules(BrowserObj browser, ExtendedBrowserObj extended)
	{
		BrowserObj.ValidateLicense();
		IList results = new ArrayList();
		for (int i = 0; i < this.Rules.Length; i++)
		{
			ConfigNode node = this.Rules[i];
			results.Add(node.Evaluate(browser, extended));
		}
		return (RuleResult[])CollectionUtil.ToArray(results, new RuleResult[0]);
	}

	internal string SelectRedirect(RuleResult[] results, BrowserObj browser, ExtendedBrowserObj extended)
	{
		// A redirect carried by any result wins; the first non-null one in array order is returned
		// and the configured URL is not consulted.
		for (int i = 0; i < results.Length; i++)
		{
			RuleResult result = results[i];
			if (result.Redirect != null)
			{
				return result.Redirect;
			}
		}
		string mode = this.Config.RedirectMode;
		string target = this.Config.RedirectUrl;
		// Tokens are resolved only when a URL exists; a null URL flows through to the returns
		// below unchanged.
		if (target != null)
		{
			target = new ValueResolver(browser, extended, true).ReplaceTokens(target);
		}
		// The three checks get stricter: no fails, then no fails or warns, then no fails, warns or
		// infos, each gated by comparing RedirectMode with a RuleEngineResult.f value. For
		// example, one warn and no fails can pass only the first check. RedirectMode must be
		// non-null here, and a mode that matches none of the checks returns null.
		if (mode.Equals(RuleEngineResult.f("", 11)) && FindFailIds(results).Length == 0)
		{
			return target;
		}
		if (mode.Equals(RuleEngineResult.f("", 11)) && FindFailIds(results).Length + FindWarnIds(results).Length == 0)
		{
			return target;
		}
		if (mode.Equals(RuleEngineResult.f("", 11)) && FindFailIds(results).Length + FindWarnIds(results).Length + FindInfoIds(results).Length == 0)
		{
			return target;
		}
		return null;
	}

	/// <summary>
	/// Compares type against RuleEngineResult.f values in order and returns the matching Config
	/// field, so the first match wins. An unmatched type gives the empty string rather than null,
	/// and type must be non-null.
	/// </summary>
	internal string SelectHostName(string type)
	{
		if (type.Equals(RuleEngineResult.f("", 11)))
		{
			return this.Config.d;
		}
		if (type.Equals(RuleEngineResult.f("", 11)))
		{
			return this.Config.e;
		}
		if (type.Equals(RuleEngineResult.f("", 11)))
		{
			return this.Config.f;
		}
		if (type.Equals(RuleEngineResult.f("", 11)))
		{
			return this.Config.g;
		}
		return "";
	}

	/// <summary>
	/// The header, built with Config.a, b and c, is written before any row, so hasEntries alone
	/// decides whether the markup or null is returned.
	/// </summary>
	internal string BuildHtmlTable(RuleResult[] results)
	{
		bool hasEntries = false;
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append(RuleEngineResult.f("", 3));
		stringBuilder.Append(RuleEngineResult.f("", 3));
		stringBuilder.Append(RuleEngineResult.f("", 3));
		stringBuilder.Append(RuleEngineResult.f("", 3) + this.Config.a + RuleEngineResult.f("", 3));
		stringBuilder.Append(RuleEngineResult.f("", 3) + this.Config.b + RuleEngineResult.f("", 3));
		stringBuilder.Append(RuleEngineResult.f("", 3) + this.Config.c + RuleEngineResult.f("", 3));
		stringBuilder.Append(RuleEngineResult.f("", 3));
		stringBuilder.Append(RuleEngineResult.f("", 3));
		stringBuilder.Append(RuleEngineResult.f("", 3));
		int rowCount = 0;
		for (int i = 0; i < results.Length; i++)
		{
			RuleResult value = results[i];
			// Skipped results do not advance rowCount.
			if (value.Message == null || value.Type.Equals(RuleEngineResult.f("", 3)))
			{
				continue;
			}
			hasEntries = true;
			rowCount++;
			// Append returns the same builder, so row and stringBuilder are one instance and cells
			// are written in sequence.
			StringBuilder row = stringBuilder.Append(RuleEngineResult.f("", 3)).Append(value.Type);
			string rowStyle;
			// Parity follows emitted rows only: the first visible row is odd and the second even,
			// whatever results were skipped.
			if ((rowCount & 1) == 1)
			{
				rowStyle = RuleEngineResult.f("", 3);
			}
			else
			{
				rowStyle = RuleEngineResult.f("", 3);
			}
			// Id and Name are encoded; the host name and Message on the following lines are
			// appended as they are.
			row.Append(rowStyle).Append(RuleEngineResult.f("", 3)).Append(EncodeMarkup(RemoveMarkers(value.Id))).Append(RuleEngineResult.f("", 3));
			stringBuilder.Append(RuleEngineResult.f("", 3)).Append(EncodeMarkup(value.Name)).Append(RuleEngineResult.f("", 3));
			stringBuilder.Append(RuleEngineResult.f("", 3)).Append(this.SelectHostName(value.Type)).Append(RuleEngineResult.f("", 3));
			stringBuilder.Append(RuleEngineResult.f("", 3)).Append(value.Message).Append(RuleEngineResult.f("", 3));
			stringBuilder.Append(RuleEngineResult.f("", 3));
		}
		stringBuilder.Append(RuleEngineResult.f("", 3));
		stringBuilder.Append(RuleEngineResult.f("", 3));
		if (hasEntries)
		{
			return stringBuilder.ToString();
		}
		return null;
	}

	internal static string[] FindPassIds(RuleResult[] results)
	{
		return FilterByType(RuleEngineResult.f("", 9), results);
	}

	internal static string[] FindFailIds(RuleResult[] results)
	{
		return FilterByType(RuleEngineResult.f("", 5), results);
	}

	internal static string[] FindWarnIds(RuleResult[] results)
	{
		return FilterByType(RuleEngineResult.f("", 8), results);
	}

	internal static string[] FindInfoIds(RuleResult[] results)
	{
		return FilterByType(RuleEngineResult.f("", 17), results);
	}

	internal static string[] FindSuppressIds(RuleResult[] results)
	{
		return FilterByType(RuleEngineResult.f("", 1), results);
	}

	/// <summary>
	/// Collects the Id of each result whose Type equals type exactly, keeping input order and
	/// duplicates; no match yields an empty array. A null Type throws. The Find*Ids wrappers differ
	/// only in the type value they pass.
	/// </summary>
	internal static string[] FilterByType(string type, RuleResult[] results)
	{
		IList ids = new ArrayList();
		for (int i = 0; i < results.Length; i++)
		{
			RuleResult result = results[i];
			if (result.Type.Equals(type))
			{
				ids.Add(result.Id);
			}
		}
		return (string[])CollectionUtil.ToArray(ids, new string[0]);
	}

	/// <summary>
	/// Returns false for any other OS name without reading osVersion; otherwise, a version of up to
	/// five characters counts as legacy.
	/// </summary>
	private bool IsLegacyOS(string osName, string osVersion)
	{
		if (RuleEngineResult.f("", 18).Equals(osName))
		{
			return osVersion.Length <= 5;
		}
		return false;
	}

	public string PropertiesToTest
	{
		get
		{
			if (this.TestProperties != null)
			{
				return this.TestProperties;
			}
			// Names come from each element's condition keys, then from names found in its strings,
			// filtered by RuleSet2.IsPrimary.
			BlockList properties = new PropertyCollection();
			for (int i = 0; i < this.Rules.Length; i++)
			{
				ConfigNode node = this.Rules[i];
				for (int j = 0; j < node.Rules.Length; j++)
				{
					ConfigElement element = node.Rules[j];
					for (int k = 0; k < element.Conditions.Length; k++)
					{
						string name = element.Conditions[k].Key;
						if (RuleSet2.IsPrimary(name))
						{
							properties.Add(name);
						}
					}
					string[] mentioned = element.PropertiesMentionedInStrings;
					for (int k = 0; k < mentioned.Length; k++)
					{
						if (RuleSet2.IsPrimary(mentioned[k]))
						{
							properties.Add(mentioned[k]);
						}
					}
				}
			}
			// Names inside the redirect URL are added too, so the tokens that SelectRedirect
			// resolves are also tested.
			if (this.Config.RedirectUrl != null)
			{
				string[] targetProperties = ConfigElement.SplitValues(this.Config.RedirectUrl);
				for (int i = 0; i < targetProperties.Length; i++)
				{
					if (RuleSet2.IsPrimary(targetProperties[i]))
					{
						properties.Add(targetProperties[i]);
					}
				}
			}
			// Config.j selects the pruning: one value removes three names and one keeps them all.
			// Two other values prune by OS details, and any other value throws with j in the
			// message.
			if (RuleEngineResult.f("", 7).Equals(this.Config.j))
			{
				properties.Remove(RuleEngineResult.f("", 7));
				properties.Remove(RuleEngineResult.f("", 7));
				properties.Remove(RuleEngineResult.f("", 7));
			}
			else if (RuleEngineResult.f("", 7).Equals(this.Config.j))
			{
			}
			else if (RuleEngineResult.f("", 7).Equals(this.Config.j) || RuleEngineResult.f("", 7).Equals(this.Config.j))
			{
				// OS details come from BrowserObj.GetBrowser(), not from a parameter. A name is
				// removed only when the matching value is already known and non-empty.
				BrowserObj browser = BrowserObj.GetBrowser();
				string osName = browser.OSName;
				string osVersion = browser.OSVersion;
				if (osName != null && osName.Length > 0 && !osName.Equals(RuleEngineResult.f("", 7)))
				{
					properties.Remove(RuleEngineResult.f("", 7));
				}
				if (osVersion != null && osVersion.Length > 0)
				{
					// When j equals the first value tested here, the removal always happens;
					// otherwise it is skipped when IsLegacyOS returns true.
					if (RuleEngineResult.f("", 7).Equals(this.Config.j) || !this.IsLegacyOS(osName, osVersion))
					{
						properties.Remove(RuleEngineResult.f("", 7));
						properties.Remove(RuleEngineResult.f("", 7));
					}
				}
			}
			else
			{
				throw new BrowserHawkException(string.Concat(RuleEngineResult.f("", 7), this.Config.j));
			}
			// Each name is followed by a separator, and the last character is cut afterwards, so
			// an empty set yields an empty string rather than null.
			StringBuilder stringBuilder = new StringBuilder();
			IEnumerator enumerator = properties.GetEnumerator();
			while (enumerator.MoveNext())
			{
				string property = (string)enumerator.Current;
				stringBuilder.Append(property);
				stringBuilder.Append(RuleEngineResult.f("", 7));
			}
			this.TestProperties = stringBuilder.ToString();
			if (this.TestProperties.Length > 0)
			{
				this.TestProperties = this.TestProperties.Substring(0, this.TestProperties.Length - 1);
			}
			return this.TestProperties;
		}
	}

	/// <summary>
	/// Differs from PropertiesToTest: it also admits names that BrowserObj.HasProperty accepts,
	/// skips redirect URL names and Config.j pruning, and caches in LogProperties.
	/// </summary>
	public string PropertiesToLog
	{
		get
		{
			if (this.LogProperties != null)
			{
				return this.LogProperties;
			}
			BlockList properties = new PropertyCollection();
			for (int i = 0; i < this.Rules.Length; i++)
			{
				ConfigNode node = this.Rules[i];
				for (int j = 0; j < node.Rules.Length; j++)
				{
					ConfigElement element = node.Rules[j];
					for (int k = 0; k < element.Conditions.Length; k++)
					{
						string name = element.Conditions[k].Key;
						if (RuleSet2.IsPrimary(name) || BrowserObj.HasProperty(name))
						{
							properties.Add(name);
						}
					}
					string[] mentioned = element.PropertiesMentionedInStrings;
					for (int k = 0; k < mentioned.Length; k++)
					{
						if (RuleSet2.IsPrimary(mentioned[k]) || BrowserObj.HasProperty(mentioned[k]))
						{
							properties.Add(mentioned[k]);
						}
					}
				}
			}
			StringBuilder stringBuilder = new StringBuilder();
			IEnumerator enumerator = properties.GetEnumerator();
			while (enumerator.MoveNext())
			{
				string property = (string)enumerator.Current;
				stringBuilder.Append(property);
				stringBuilder.Append(RuleEngineResult.f("", 11));
			}
			this.LogProperties = stringBuilder.ToString();
			if (this.LogProperties.Length > 0)
			{
				this.LogProperties = this.LogProperties.Substring(0, this.LogProperties.Length - 1);
			}
			return this.LogProperties;
		}
	}

	/// <summary>
	/// Tries the extended object, then the browser object, then GetJSEval, then request parameters
	/// and cookies, and returns null when all fail. Each step swallows its exceptions, so a failing
	/// source falls through to the next.
	/// </summary>
	public static object ResolveValue(string name, BrowserObj browser, ExtendedBrowserObj extended, bool translate)
	{
		try
		{
			object value = extended[name];
			if (value == null)
			{
				value = "";
			}
			// Example: the extended value is empty and the browser value is non-empty and lacks
			// the prefix. preferBrowser is then true, so the browser step returns that value.
			bool preferBrowser = value.ToString().Equals("") && browser[name] != null && browser[name].ToString().Length > 0 && !browser[name].ToString().StartsWith(RuleEngineResult.f("", 18));
			if (!preferBrowser && !value.ToString().StartsWith(RuleEngineResult.f("", 18)))
			{
				if (translate)
				{
					return extended.Translate(name);
				}
				return value;
			}
		}
		catch (Exception)
		{
		}
		try
		{
			object browserValue = browser[name];
			if (browserValue != null && !browserValue.ToString().StartsWith(RuleEngineResult.f("", 18)))
			{
				return browserValue;
			}
		}
		catch (Exception)
		{
		}
		try
		{
			object scriptValue = extended.GetJSEval(name);
			if (scriptValue != null && scriptValue.ToString().Length > 0)
			{
				return scriptValue;
			}
		}
		catch (Exception)
		{
		}
		try
		{
			// HttpContext.Current is null outside a request, and a missing cookie makes .Value
			// fail; both raise NullReferenceException and end the lookup with null.
			HttpRequest request = HttpContext.Current.Request;
			if (request != null)
			{
				string requestValue = request.Params[name];
				if (requestValue != null)
				{
					return requestValue;
				}
				requestValue = request.Cookies[name].Value;
				if (requestValue != null)
				{
					return requestValue;
				}
			}
		}
		catch (NullReferenceException)
		{
		}
		return null;
	}

	/// <summary>
	/// Removes every occurrence of the RuleEngineResult.f value; a null text throws.
	/// </summary>
	internal static string RemoveMarkers(string text)
	{
		return text.Replace(RuleEngineResult.f("", 16), "");
	}

	/// <summary>
	/// A builder is created only at the first replaced character, after copying the prefix. Text
	/// with neither angle bracket comes back as the same instance, and null becomes the empty
	/// string.
	/// </summary>
	internal static string EncodeMarkup(string text)
	{
		if (text == null)
		{
			return "";
		}
		StringBuilder stringBuilder = null;
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			string replacement;
			if (c == '<')
			{
				replacement = RuleEngineResult.f("", 17);
			}
			else if (c == '>')
			{
				replacement = RuleEngineResult.f("", 17);
			}
			else
			{
				replacement = null;
			}
			if (stringBuilder == null)
			{
				if (replacement != null)
				{
					stringBuilder = new StringBuilder(text.Length + 20);
					stringBuilder.Append(text.Substring(0, i));
					stringBuilder.Append(replacement);
				}
			}
			else if (replacement != null)
			{
				stringBuilder.Append(replacement);
			}
			else
			{
				stringBuilder.Append(c);
			}
		}
		if (stringBuilder == null)
		{
			return text;
		}
		return stringBuilder.ToString();
	}
}
