using System.Collections;
namespace selraTec.BrowserHawk
{
    public class PLTFiles
    {
        private static Hashtable PLT;
        static PLTFiles()
        {
            int num9 = 18;
            PLT = new Hashtable();
            PLT[RuleEngineResult.f("", num9)] = RuleEngineResult.f("", num9);
            PLT[RuleEngineResult.f("", num9)] = RuleEngineResult.f("", num9);
            PLT[RuleEngineResult.f("", num9)] = RuleEngineResult.f("", num9);
        }
        public static string get(string name)
        {
            return (string) PLT[name];
        }
    }
}
