/*
 * Keeps a fixed string-to-string table, filled once by the static constructor and read through
 * Lookup.
 */
using System.Collections;
using selraTec.BrowserHawk;

class StringTable
{
    static Hashtable table;
    static StringTable()
    {
        table = new Hashtable();
        table[RuleEngineResult.f("7nhG8//k78Pm+K/k", 13)] = RuleEngineResult.f("7+jM5OTu8O/s5K/k", 13);
        table[RuleEngineResult.f("7urm8K/k", 13)] = RuleEngineResult.f("7urm8OXg5K/k", 13);
    }

    internal static string Lookup(string s)
    {
        // A key that was never added yields null, because the Hashtable indexer returns null on a
        // miss.
        return (string)table[s];
    }

}
