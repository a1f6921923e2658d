/*
 * Builds a fixed name-to-string table once, in the static constructor, and answers lookups from it
 * through get.
 */
using System.Collections;
namespace selraTec.BrowserHawk
{
    public class PLTFiles
    {
        private static Hashtable files;
        static PLTFiles()
        {
            int num9 = 18;
            files = new Hashtable();
            files[RuleEngineResult.f("", num9)] = RuleEngineResult.f("", num9);
            files[RuleEngineResult.f("", num9)] = RuleEngineResult.f("", num9);
            files[RuleEngineResult.f("", num9)] = RuleEngineResult.f("", num9);
        }
        public static string get(string name)
        {
            // The Hashtable indexer returns null for an absent key, so an unknown name yields null
            // instead of throwing.
            return (string) files[name];
        }
    }
}
