/*
 * Tests one rule condition against a browser: Key names the property, and Values and Flags are
 * parallel lists of condition strings and regular-expression flags. MatchesBrowser gets the
 * property value through RuleSet.ResolveValue and tries each condition in order, returning true at
 * the first match. Pattern conditions go to MatchesPattern, and the rest go to MatchesValue, which
 * compares according to the value's runtime type: bool, string, int or double. Malformed
 * conditions are reported as BrowserHawkException.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;

using selraTec.BrowserHawk;

internal class ConditionSet {
    internal string Key;
    /// <summary>
    /// Conditions are checked in array order, and any one match is enough. Flags must be at least
    /// as long as Values, because MatchesBrowser reads Flags[i] for every index of Values.
    /// </summary>
    internal string[] Values;
    internal bool[] Flags;

    internal ConditionSet (string key, string[] values, bool[] flags) {
        this.Key = key;
        this.Values = values;
        this.Flags = flags;
    }


    /// <summary>
    /// Copies each array into an ArrayList, appends, and converts back, so Values[i] and Flags[i]
    /// stay paired. Each call costs time proportional to the current number of conditions.
    /// </summary>
    internal void AddCondition (string condition, bool isPattern) {
        ArrayList values = new ArrayList(this.Values);
        values.Add(condition);
        this.Values = (string[])CollectionUtil.ToArray(values, new string[0]);
        ArrayList flags = new ArrayList(this.Flags);
        flags.Add(isPattern);
        this.Flags = (bool[])CollectionUtil.ToBoolArray(flags);
    }

    private bool MatchesValue (string condition, object value) {
        // A leading negation marker inverts the test; its first character is removed before any
        // comparison.
        bool negate = false;
        if (condition.StartsWith("")) {
            negate = true;
            condition = condition.Substring(1);
        }

        // A boolean value only matches a recognised keyword. Keyword, value and negation
        // combinations listed first return true, the next two keywords return false, and any other
        // text throws with the key in the message.
        if (value is bool) {
            bool flag = (bool)value;
            if (flag && condition.ToUpper().Equals("".ToUpper()) && !negate) {
                return true;
            }
            if (!flag && condition.ToUpper().Equals("".ToUpper()) && !negate) {
                return true;
            }
            if (flag && condition.ToUpper().Equals("".ToUpper()) && negate) {
                return true;
            }
            if (!flag && condition.ToUpper().Equals("".ToUpper()) && negate) {
                return true;
            }
            if (condition.ToUpper().Equals("".ToUpper())) {
                return false;
            }
            if (condition.ToUpper().Equals("".ToUpper())) {
                return false;
            }
            throw new BrowserHawkException("" + this.Key + "" + condition);
        }

        if (value is string) {
            string text = value.ToString();
            // A string carrying the unknown marker throws instead of being compared.
            if (text == null || text.StartsWith("")) {
                throw new BrowserHawkException("String comparison against a Comparison BHE_UNKNOWN" + text);
            }
            // For these keys, both strings are lower-cased, split on commas and compared with
            // CollectionUtil.ContainsAll. When that check fails, the result is false even if the
            // condition is negated.
            if (this.Key.ToUpper().Equals("".ToUpper())
                || this.Key.ToUpper().Equals("".ToUpper())
                || this.Key.ToUpper().Equals("".ToUpper())) {
                string[] actual = text.ToLower().Split(new char[] { ',' });
                string[] expected = condition.ToLower().Split(new char[] { ',' });
                if (!CollectionUtil.ContainsAll(new ArrayList(actual), new ArrayList(expected))) {
                    return false;
                }
                return !negate;
            }
            // A trailing marker makes this a prefix test: the condition without its last character
            // must start the value.
            if (condition.EndsWith("")) {
                bool startsWith = text.StartsWith(condition.Substring(0, condition.Length - 1));
                if (startsWith && !negate) {
                    return true;
                }
                return !startsWith && negate;
            }
            // A trailing minimum marker fails, or passes when negated, if CompareVersions(minimum,
            // text) is positive. The maximum branch below mirrors this for a negative result.
            if (condition.EndsWith("")) {
                string minimum = condition.Substring(0, condition.Length - 1);
                if (BrowserObj.CompareVersions(minimum, text) > 0) {
                    return negate;
                }
                return !negate;
            }
            if (condition.EndsWith("")) {
                string maximum = condition.Substring(0, condition.Length - 1);
                if (BrowserObj.CompareVersions(maximum, text) < 0) {
                    return negate;
                }
                return !negate;
            }
            // Otherwise the strings must be equal exactly, with case counting.
            if (text.Equals(condition)) {
                return !negate;
            }
            return negate;
        }

        // Trailing markers give inclusive bounds; otherwise the value must be equal. For example,
        // value 5 with condition "3" and the minimum marker gives 5 >= 3, so it matches unless
        // negated. Only a FormatException is turned into BrowserHawkException, so an
        // OverflowException from int.Parse propagates unchanged.
        if (value is int) {
            try {
                int number = (int)value;
                if (condition.EndsWith("")) {
                    int minimum = int.Parse(condition.Substring(0, condition.Length - 1));
                    if (number >= minimum && !negate) {
                        return true;
                    }
                    return number < minimum && negate;
                }
                if (condition.EndsWith("")) {
                    int maximum = int.Parse(condition.Substring(0, condition.Length - 1));
                    if (number <= maximum && !negate) {
                        return true;
                    }
                    return number > maximum && negate;
                }
                int exact = int.Parse(condition);
                if (number == exact && !negate) {
                    return true;
                }
                return number != exact && negate;
            } catch (FormatException e) {
                throw new BrowserHawkException("Format exception in Rule : " + this.Key + "Exception " + e.Message);
            }
        }

        // Works like the int branch but parses with double.Parse, which follows the current
        // culture. The exact test uses ==, so a computed value such as 0.1+0.2 does not equal a
        // condition of "0.3".
        if (value is double) {
            try {
                double number = (double)value;
                if (condition.EndsWith("")) {
                    double minimum = double.Parse(condition.Substring(0, condition.Length - 1));
                    if (number >= minimum && !negate) {
                        return true;
                    }
                    return number < minimum && negate;
                }
                if (condition.EndsWith("")) {
                    double maximum = double.Parse(condition.Substring(0, condition.Length - 1));
                    if (number <= maximum && !negate) {
                        return true;
                    }
                    return number > maximum && negate;
                }
                double exact = double.Parse(condition);
                if (number == exact && !negate) {
                    return true;
                }
                return !(number == exact) && negate;
            } catch (FormatException e) {
                throw new BrowserHawkException("Format exception in Rule : " + this.Key + "Exception " + e.Message);
            }
        }

        // Any other type, including a null value, never matches.
        return false;
    }

    private bool MatchesPattern (string pattern, object value) {
        bool success;
        try {
            // A new Regex is built on every call, with the pattern wrapped in fixed text before
            // and after. The match runs against the value's ToString().
            Regex regex = new Regex(("") + pattern + (""));
            success = regex.Match(value.ToString()).Success;
        } catch (ArgumentException e) {
            throw new BrowserHawkException(("") + pattern + ("") + e.Message);
        }
        return success;
    }

    /// <summary>
    /// Null values match only a condition equal to the null marker. Pattern conditions are skipped
    /// for null, and value conditions reach MatchesValue, which returns false for null.
    /// </summary>
    internal bool MatchesBrowser (BrowserObj browser, ExtendedBrowserObj extendedBrowser) {
        object value = RuleSet.ResolveValue(this.Key, browser, extendedBrowser, false);
        for (int i = 0; i < this.Values.Length; i++) {
            string condition = this.Values[i];
            bool isPattern = this.Flags[i];
            if (value == null && condition.Equals("")) {
                return true;
            }
            if (isPattern) {
                if (value != null && this.MatchesPattern(condition, value)) {
                    return true;
                }
            } else {
                if (this.MatchesValue(condition, value)) {
                    return true;
                }
            }
        }
        // No condition matched; this is also the result when Values is empty.
        return false;
    }
}
