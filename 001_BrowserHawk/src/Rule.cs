/*
 * Picks a browser-specific result string from an ordered rule list. ConfigNode tries its
 * ConfigElements in order and returns the first one whose conditions all match. That element fills
 * its pattern by having ValueResolver replace bracketed tokens with values that RuleSet resolves
 * from the browser objects. The resolved value can be URL-encoded, and it is always passed through
 * RuleSet.EncodeMarkup. If no element matches, the node returns a fixed "premature" result.
 */
using System;
using System.Collections.Generic;
using selraTec.BrowserHawk;
using System.Text.RegularExpressions;

internal class ConfigElement
{
#pragma warning disable 169
    internal string Name;
    internal ConditionSet[] Conditions;

    internal string PlainPattern;
    internal string EncodedPattern;

    internal ConfigElement(string name, ConditionSet[] conditions, string plainPattern, string encodedPattern)
    {
        this.Name = name;
        this.Conditions = conditions;
        this.PlainPattern = plainPattern;
        this.EncodedPattern = encodedPattern;
    }
#pragma warning restore 169


    /// <summary>
    /// Returns null as soon as any condition fails, so ConfigNode moves on to the next rule. An
    /// empty Conditions array matches every browser. The encoded pattern is chosen over the plain
    /// one, and each pattern fills only its own slot of the result.
    /// </summary>
    public ExtendedTestResult Evaluate(BrowserObj browser, ExtendedBrowserObj extendedBrowser)
    {
        {
            for (int index = 0; index < this.Conditions.Length; ++index)
            {
                if (! this.Conditions[index].MatchesBrowser(browser, extendedBrowser))
                {
                    return null;
                }
            }
            
			if (this.EncodedPattern != null)
			{
                return new ExtendedTestResult(this.Name, null, new ValueResolver(browser, extendedBrowser, true).ReplaceTokens(this.EncodedPattern));
			}
			else if (this.PlainPattern != null)
			{
                return new ExtendedTestResult(this.Name, new ValueResolver(browser, extendedBrowser, false).ReplaceTokens(this.PlainPattern), null);
			}
			else
			{
                // With neither pattern set, a matching rule still produces a result, with an empty
                // plain value.
                return new ExtendedTestResult(this.Name, "", (string)null);
			}
        }
    }

    /// <summary>
    /// Unlike Evaluate, this prefers PlainPattern when both patterns are set.
    /// </summary>
    public string[] PropertiesMentionedInStrings
	{
		get
		{
			string pattern;
			if (this.PlainPattern != null)
				pattern = this.PlainPattern;
			else if (this.EncodedPattern != null)
				pattern = this.EncodedPattern;
			else
				return new string[0];

			return SplitValues(pattern);
		}
	}

    /// <summary>
    /// Strips only a matching outer pair, so "{ab}" becomes "ab", while "{ab" and "ab}" come back
    /// unchanged.
    /// </summary>
    internal static string StripDelimiters(string value) {
        if (value.StartsWith("{"))
        {
            if (value.EndsWith("}"))
            {
                return value.Substring(1, value.Length-2);
            }
        }
        return value;
    }

    internal static string[] SplitValues(string pattern)
	{
		System.Collections.IList arrayList = new System.Collections.ArrayList();
		// Inserts a \x0001 marker before each "{" so the regex lookarounds can tell brace-wrapped
		// names from bare ones.
		pattern = pattern.Replace("{", "\x0001{");
		Regex r = new Regex(@"(?<!\u0001[^\u0001\u0002])\u0001\u0002(?!\u0001\u0002)(\{.*\}|[A-Za-z0-9_#]+)(\(\)?\[([0-9]+)\])?\u0002");
		MatchCollection mc = r.Matches(pattern);
		for (int i=0; i<mc.Count; i++)
		{
			// The outer brace pair is removed here, and StripDelimiters may then remove a second,
			// nested pair.
			string val = mc[i].Captures[0].Value;
			if (val.StartsWith("{"))
				if (val.EndsWith("}"))
					val = val.Substring(1, val.Length-2);
			arrayList.Add(StripDelimiters(val));
		}
		return (string[]) CollectionUtil.ToArray(arrayList, new string[0]);
	}
}

internal class ValueResolver
{
    private BrowserObj browser;
    private ExtendedBrowserObj extendedBrowser;
    private bool urlEncode;

    internal ValueResolver(BrowserObj browser, ExtendedBrowserObj extendedBrowser, bool urlEncode)
    {
        this.browser = browser;
        this.extendedBrowser = extendedBrowser;
        this.urlEncode = urlEncode;
    }


	/// <summary>
	/// Matches a bracketed token, either a plain name such as [Version] or a longer bracketed text
	/// that ExpandMatch can treat as an expression.
	/// </summary>
	internal readonly static Regex TokenRegex = new Regex(@"\[([A-Za-z0-9_#]+|(?:.*?(?<!\[([A-Za-z0-9_#]+|(?:.*?(?<!\{).)*\))\])))\]");
    
    /// <summary>
    /// Used as the MatchEvaluator in ReplaceTokens, so it runs once for each token the regex finds.
    /// </summary>
    internal string ExpandMatch(Match match)
    {
        string result;
        {
            bool isExpression;
			string token = match.Captures[0].Value;
			
            if (token.StartsWith("{"))
            {
                if (token.EndsWith("}"))
                {
                    token = token.Substring(1, token.Length-2);
                }
            }
            isExpression = false;
            // For "[(x)]", length 5, Substring(2, 1) yields "x", which is then resolved as an
            // expression rather than as a property name.
            if (token.StartsWith("[("))
            {
                if (token.EndsWith(")]"))
                {
                    isExpression = true;
                    token = token.Substring(2, token.Length-4);
                }
            }
            object value = RuleSet.ResolveValue(token, this.browser, this.extendedBrowser, isExpression);
            // An unresolved token is written back as its own stripped text instead of being
            // dropped.
            result = value == null ? "" + token + "" : value.ToString();
        }

        if (this.urlEncode)
        {
            // URL encoding runs before markup encoding, so the markup pass sees the already
            // percent-encoded text.
            result = System.Web.HttpUtility.UrlEncode(result);
        }
        result = RuleSet.EncodeMarkup(result);

        return result;
    }

    internal string ReplaceTokens(string pattern)
	{
		// The markers added here feed the token regex and are all removed from the output after
		// replacement.
		pattern = pattern.Replace("{", "\x0001{");
		return TokenRegex.Replace(pattern, new System.Text.RegularExpressions.MatchEvaluator(this.ExpandMatch)).Replace("\x0001", "");
	}
}

internal class ConfigNode
{
#pragma warning disable 169
	internal string Name;
	internal string Description;
    internal ConfigElement[] Rules;
#pragma warning restore 169

	public ConfigNode(string name, string description, ConfigElement[] rules)
	{
		this.Name = name;
		this.Description = description;
		this.Rules = rules;
	}


	/// <summary>
	/// Rule order decides which match wins, because only the first non-null result is used.
	/// </summary>
	public RuleResult Evaluate(BrowserObj browser, ExtendedBrowserObj extendedBrowser)
	{
		for (int index = 0; index < this.Rules.Length; ++index)
		{
			ExtendedTestResult testResult = this.Rules[index].Evaluate(browser, extendedBrowser);
	        if (testResult != null)
	        {
	        	return new RuleResult(this.Name, this.Description, testResult);
	        }
		}
		
		return new RuleResult(this.Name, this.Description, "premature", "", (string)null);
	}
}
