/*
 * Builds a fixed map from encoded string literals once, in the static constructor, and returns its
 * values by key.
 */
namespace selraTec.BrowserHawk
{
	internal class StringLookup
	{
		private static System.Collections.Hashtable table;

		static StringLookup()
		{
			int num = 3;
			StringLookup.table = new System.Collections.Hashtable();
			// The same num is passed to every RuleEngineResult.f call.
			StringLookup.table[RuleEngineResult.f("\u000f\u001b\u0011\001\u0010\002\004\033\003\025", num)] = RuleEngineResult.f("$\"$ '!'\".-", num);
			// Its value literal matches the entry above.
			StringLookup.table[RuleEngineResult.f("\t\f;\001\003\u001e\u001f\u000b\u001f\n\022\u0003", num)] = RuleEngineResult.f("$\"$ '!'\".-", num);
			StringLookup.table[RuleEngineResult.f("\u0010\u001e\004\003\t\u0016\037\035\t\f", num)] = RuleEngineResult.f("\"$!-../&\".", num);
		}

		public static string Lookup(string key)
		{
			// A missing key returns null; a null key throws ArgumentNullException.
			return (string)StringLookup.table[key];
		}
	}
}
