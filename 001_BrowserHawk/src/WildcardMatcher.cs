/*
 * Matches a text against a wildcard pattern in which '?' takes any character, '#' a digit, '*' any
 * run of characters and '[...]' a set or range (negated by a leading '!'), with an option to
 * ignore case. IsWildcardMatch first tries shortcut checks for a few fixed pattern shapes. If none
 * decides, it walks the text one character at a time through MatchRemainder, which returns the
 * still-unmatched rest of the pattern or null on a mismatch. MatchRemainder hands sets to
 * MatchBracketSet. The last '*' position is shared through ref parameters, so the walk can resume
 * there after a mismatch.
 */
using System;
using selraTec.BrowserHawk;

internal class WildcardMatcher
{
    /// <summary>
    /// The private constructor blocks instances; every member is static.
    /// </summary>
    private WildcardMatcher()
    {
    }

    /// <summary>
    /// Equal characters, '?' against anything, or '#' against a digit '0' to '9' match outright.
    /// Otherwise, only when case is ignored, lowercased forms are compared, so 'A' matches 'a'.
    /// </summary>
    internal static bool CharsMatch(char patternChar, char textChar, bool caseSensitive)
    {
        if (patternChar == textChar || patternChar == '?' || patternChar == '#' && textChar >= '0' && textChar <= '9')
        {
            return true;
        }
        else
        {
            if (caseSensitive)
            {
                return false;
            }
            else
            {
                return Char.ToLower(patternChar) == Char.ToLower(textChar);
            }
        }
    }

    /// <summary>
    /// Receives the pattern just past '[' and tests c against the members up to the closing ']'. It
    /// returns the pattern after ']' when the test succeeds, else null. Example: for "a-c]x" with
    /// c='b', 'a' becomes previous, the '-' reads 'c', 'b' lies above 'a' and not past 'c', and "x"
    /// is returned.
    /// </summary>
    internal static string MatchBracketSet(char c, string pattern, bool caseSensitive)
    {
        bool negated = false;
        bool matched = false;
        int index = 0;

        if (pattern[index] == '!')
        {
            index++;
            negated = true;
        }

        char current = '\0';
        char previous = '\0';
        char rangeEnd = '\0';
        // The loop stops one short of the end, so a ']' in the last position is never read and
        // yields null; something must follow the closing bracket.
        int lastIndex = pattern.Length - 1;

        while (index < lastIndex)
        {
            current = pattern[index++];
            if (current == ']')
            {
                break;
            }

            // A '-' is a range operator only after some member; a following ']' makes it a plain
            // member instead. The lower bound uses '>' because that bound was already tested as a
            // member on the previous pass.
            if (previous != '\0' && current == '-')
            {
                rangeEnd = pattern[index];
                if (rangeEnd != ']')
                {
                    index++;
                    if (c > previous && c <= rangeEnd)
                    {
                        matched = true;
                    }
                    else if (!caseSensitive && Char.ToLower(c) > Char.ToLower(previous) && Char.ToLower(c) <= Char.ToLower(rangeEnd))
                    {
                        matched = true;
                    }
                }
            }

            // '(' followed by '#', '*', '?' or '[' and then ')' adds that character as a literal;
            // after any other character '(' is itself the member. A '\0' there or a missing ')'
            // rejects the pattern with null.
            if (current == '(')
            {
                char escaped = pattern[index];
                if (escaped == '\0')
                {
                    return null;
                }
                if (escaped == '#' || escaped == '*' || escaped == '?' || escaped == '[')
                {
                    if (pattern[index + 1] != ')')
                    {
                        return null;
                    }
                    current = escaped;
                    index += 2;
                }
            }

            if (current == c)
            {
                matched = true;
            }
            else if (!caseSensitive && Char.ToLower(current) == Char.ToLower(c))
            {
                matched = true;
            }

            // After an escape this stores the escaped literal, so it can start a range.
            previous = current;
        }

        if (current != ']')
        {
            return null;
        }
        // This works as exclusive-or: with '!', success means c matched no member.
        if (matched != negated)
        {
            return pattern.Substring(index);
        }
        return null;
    }

    /// <summary>
    /// Consumes c from the front of the pattern and returns what remains, or null on a mismatch; a
    /// leading '\0' means the pattern is used up. At a '*' it records the star and first lets it
    /// match nothing by testing c against what follows. If that fails, the star absorbs c and the
    /// pattern comes back unchanged with the star still at its head.
    /// </summary>
    internal static string MatchRemainder(char c, string pattern, bool caseSensitive, ref string backtrackPattern, ref bool starSeen)
    {
        char first = pattern[0];

        if (first == '\0')
        {
            return null;
        }
        else if (first == '#')
        {
            if (c < '0' || c > '9')
            {
                return null;
            }
            return pattern.Substring(1);
        }
        else if (first == '*')
        {
            // A '*' directly before '\0' returns itself, absorbing all remaining text.
            if (pattern[1] == '\0')
            {
                return pattern;
            }
            starSeen = true;
            backtrackPattern = pattern;
            string rest = MatchRemainder(c, pattern.Substring(1), caseSensitive, ref backtrackPattern, ref starSeen);
            if (rest == null)
            {
                return pattern;
            }
            return rest;
        }
        else if (first == '?')
        {
            return pattern.Substring(1);
        }
        else if (first == '[')
        {
            // The result already has the set and its ']' removed, or is null.
            return MatchBracketSet(c, pattern.Substring(1), caseSensitive);
        }
        else if (c == first)
        {
            return pattern.Substring(1);
        }
        else if (caseSensitive)
        {
            return null;
        }
        else if (Char.ToLower(c) == Char.ToLower(first))
        {
            return pattern.Substring(1);
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Null text or pattern fails, and a pattern equal to the RuleEngineResult.f result returns
    /// true for any text.
    /// </summary>
    internal static bool IsWildcardMatch(string text, string pattern, bool caseSensitive)
    {
        int stringId = 14;
        bool starSeen = false;
        string backtrackPattern = null;

        if (text == null)
        {
            return false;
        }
        if (pattern == null)
        {
            return false;
        }
        if (pattern.Equals(RuleEngineResult.f("", stringId)))
        {
            return true;
        }

        char[] textChars = text.ToCharArray();
        char[] patternChars = pattern.ToCharArray();
        int patternLength = pattern.Length;

        // For three-character patterns ending in '*', text whose first two characters pass
        // CharsMatch matches at once, so "ab*" accepts "abc". If neither leading character is '*',
        // '[' or ']', false is final; otherwise the general walk decides.
        if (patternLength == 3 && patternChars[2] == '*')
        {
            if (textChars.Length >= 2 && CharsMatch(patternChars[0], textChars[0], caseSensitive) && CharsMatch(patternChars[1], textChars[1], caseSensitive))
            {
                return true;
            }
            if (patternChars[0] != '*' && patternChars[0] != '[' && patternChars[0] != ']'
                && patternChars[1] != '*' && patternChars[1] != '[' && patternChars[1] != ']')
            {
                return false;
            }
        }

        // A pattern that starts and ends with '*' and has no '*', '[' or ']' between them becomes
        // a substring search for the middle, so "*cat*" finds "concatenate". The middle is
        // searched literally, so '?' or '#' there are not wildcards.
        if (patternChars[0] == '*' && patternChars[patternLength - 1] == '*')
        {
            bool plainText = true;
            for (int i = 1; i < patternLength - 1; i++)
            {
                char patternChar = patternChars[i];
                if (patternChar == '*' || patternChar == '[' || patternChar == ']')
                {
                    plainText = false;
                    break;
                }
            }
            if (plainText)
            {
                if (text.IndexOf(pattern.Substring(1, patternLength - 2)) != -1)
                {
                    return true;
                }
                if (caseSensitive)
                {
                    return false;
                }
                return text.ToLower().IndexOf(pattern.ToLower().Substring(1, patternLength - 2)) != -1;
            }
        }

        // This eight-character shape searches the text for its two inner characters wrapped in the
        // RuleEngineResult.f result, exactly and then lowercased when case is ignored; a miss
        // falls through to the general walk.
        if (patternLength == 8 && patternChars[0] == '*' && patternChars[1] == '\\' && patternChars[2] == '['
            && patternChars[5] == '\\' && patternChars[6] == ']' && patternChars[7] == '*')
        {
            string token = string.Concat(RuleEngineResult.f("", stringId), patternChars[3].ToString(), patternChars[4].ToString(), RuleEngineResult.f("", stringId));
            if (text.IndexOf(token) != -1)
            {
                return true;
            }
            if (!caseSensitive)
            {
                return text.ToLower().IndexOf(token.ToLower()) != -1;
            }
        }

        // The nine-character shape matches when its two characters, preceded by that same result,
        // occur and the result appears again later in the text.
        if (patternLength == 9 && patternChars[0] == '*' && patternChars[1] == '\\' && patternChars[2] == '['
            && patternChars[5] == '*' && patternChars[6] == '\\' && patternChars[7] == ']' && patternChars[8] == '*')
        {
            int position = text.IndexOf(string.Concat(RuleEngineResult.f("", stringId), patternChars[3].ToString(), patternChars[4].ToString()));
            if (position != -1 && text.LastIndexOf(RuleEngineResult.f("", stringId)) > position)
            {
                return true;
            }
            if (!caseSensitive)
            {
                string lowerText = text.ToLower();
                char firstChar = Char.ToLower(patternChars[3]);
                char secondChar = Char.ToLower(patternChars[4]);
                position = lowerText.IndexOf(string.Concat(RuleEngineResult.f("", stringId), firstChar.ToString(), secondChar.ToString()));
                if (position != -1 && lowerText.LastIndexOf(RuleEngineResult.f("", stringId)) > position)
                {
                    return true;
                }
            }
        }

        // Both strings get the same suffix. The walk ends on reading '\0' from the text, and the
        // checks below look for '\0' at the head of the remaining pattern.
        pattern += RuleEngineResult.f("", stringId);
        text += RuleEngineResult.f("", stringId);
        char current = '\0';
        int textIndex = 0;

        while (pattern != null)
        {
            current = text[textIndex++];
            if (current == '\0')
            {
                break;
            }
            pattern = MatchRemainder(current, pattern, caseSensitive, ref backtrackPattern, ref starSeen);
            // After a mismatch that follows a star, the pattern restarts at the recorded star and
            // textIndex steps back, so the star absorbs the character that failed.
            if (pattern == null && starSeen)
            {
                pattern = backtrackPattern;
                textIndex--;
            }
        }

        // Null means a mismatch with no star to fall back on. Otherwise the text passes when the
        // pattern ran out together with the text, or when only a '*' followed by '\0' is left.
        if (pattern == null)
        {
            return false;
        }
        if (pattern[0] == '\0' && current == '\0')
        {
            return true;
        }
        if (pattern[0] != '*')
        {
            return false;
        }
        return pattern[1] == '\0';
    }

    /// <summary>
    /// Runs one case-insensitive match of two RuleEngineResult.f results and prints True or False.
    /// </summary>
    private static void Main(string[] args)
    {
        int stringId = 12;

        Console.WriteLine(IsWildcardMatch(RuleEngineResult.f("", stringId), RuleEngineResult.f("", stringId), false));
    }
}
