// The result of a rule-engine run, and the helpers behind which the code hides its strings.
// The helpers hand back the text they are given.
namespace selraTec.BrowserHawk
{
	/// <summary>
	/// Holds the outcome of a rule run: an optional redirect, an HTML table, and the ids of rules
	/// in each of five outcome groups. Public code can only read it; the internal setters fill it.
	/// </summary>
	public class RuleEngineResult
	{
		/// <summary>
		/// The key plays no part in the result.
		/// </summary>
		internal static string f(string text, int key)
		{
			return text;
		}

		/// <summary>
		/// Forwards to f with the same arguments.
		/// </summary>
		internal static string GetText(string text, int key) { return f(text, key); }

		private string redirect;
		private string htmlTable;
		/// <summary>
		/// Each id array starts empty, so a result that no setter touched reports counts of 0 and
		/// no null arrays.
		/// </summary>
		private string[] passIds = new string[0];
		private string[] failIds = new string[0];
		private string[] warnIds = new string[0];
		private string[] infoIds = new string[0];
		private string[] suppressIds = new string[0];

		public RuleEngineResult()
		{
		}

		public string Redirect { get { return redirect; } }
		public string HtmlTable { get { return htmlTable; } }
		public string[] PassIds { get { return passIds; } }
		public string[] FailIds { get { return failIds; } }
		public string[] WarnIds { get { return warnIds; } }
		public string[] InfoIds { get { return infoIds; } }
		public string[] SuppressIds { get { return suppressIds; } }
		/// <summary>
		/// Each count is the length of the array its setter last stored.
		/// </summary>
		public int PassCount { get { return passIds.Length; } }
		public int FailCount { get { return failIds.Length; } }
		public int WarnCount { get { return warnIds.Length; } }
		public int InfoCount { get { return infoIds.Length; } }
		public int SuppressCount { get { return suppressIds.Length; } }

		/// <summary>
		/// Each setter stores the reference it is given, without copying.
		/// </summary>
		internal void SetRedirect(string value) { redirect = value; }
		internal void SetHtmlTable(string value) { htmlTable = value; }
		internal void SetPassIds(string[] value) { passIds = value; }
		internal void SetFailIds(string[] value) { failIds = value; }
		internal void SetWarnIds(string[] value) { warnIds = value; }
		internal void SetInfoIds(string[] value) { infoIds = value; }
		internal void SetSuppressIds(string[] value) { suppressIds = value; }
	}
}
