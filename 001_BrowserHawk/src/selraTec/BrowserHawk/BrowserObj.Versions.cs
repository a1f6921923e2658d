/*
 * Part of BrowserObj covering license-level checks, cache statistics access, property lookup by
 * name through reflection, and version-string comparison. CompareVersions lowercases both inputs
 * and splits them on dots and commas. It then compares them segment by segment through
 * CompareVersionSegment, which weighs the leading number first and the trailing text second. ToXML
 * checks the license level before building output with the append helpers.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Text;

#pragma warning disable 1591

namespace selraTec.BrowserHawk {
	public partial class BrowserObj : ICloneable, IEnumerable {

		/// <summary>
		/// Throws a BrowserHawkException when License.LicType is below 2; ToXML calls this before
		/// building any output.
		/// </summary>
		internal static void RequireFullLicense() {
			if( License.LicType < 2 ) {
				throw new BrowserHawkException("" + BrowserHawkVersion + "");
			}
		}

		internal static void RequireExtendedLicense() {
			if( License.LicType < 2 ) {
				throw new BrowserHawkException("" + BrowserHawkVersion + "");
			}
		}

		/// <summary>
		/// Returns silently when LicType is 3 or higher, or when HasNoneOf reports false for
		/// SecondaryPatterns; otherwise it builds a message from CreateFromTable and throws.
		/// </summary>
		private static void BuildOptionsReport(ExtendedOptions options) {
			RuleSet2 props = options.Properties;
			if( License.LicType >= 3 ) {
				return;
			}
			if( !props.HasNoneOf(RuleSet2.SecondaryPatterns) ) {
				return;
			}
			StringBuilder sb = new StringBuilder();
			sb.Append("" + BrowserHawkVersion + "");
			sb.Append(props.CreateFromTable(RuleSet2.SecondaryPatterns));
			if( sb.Length <= 0 ) {
				return;
			}
			sb.Append("");
			if( props.IsGroupMatched() ) {
				sb.Append("");
			}
			sb.Append("");
			throw new BrowserHawkException(sb.ToString());
		}

		public static DashCacheStats GetDashCacheStats() {
			DashCacheStats stats;
			try {
				RuntimeSetup.Initialize();
				// CacheStatistics is read while CacheLock is held, and the finally block releases
				// the lock whether or not the read succeeds.
				CacheLock.Enter();
				stats = CacheStatistics;
			} finally {
				CacheLock.Exit();
			}
			return stats;
		}

		public IEnumerator GetEnumerator() {
			return new BrowserEnumerator();
		}

		public Object this[string key] {
			get {
				if( key != null ) {
					key = key.Trim();
				}
				// Tries an exact-name match first, then scans all public properties with both
				// names upper-cased; if nothing matches, the key itself comes back as a string
				// rather than null.
				PropertyInfo p = BrowserObjType.GetProperty(key);
				if( p != null ) {
					return p.GetValue(this, null);
				}
				PropertyInfo[] pi = BrowserObjType.GetProperties();
				for( int i = 0; i < pi.Length; i++ ) {
					if( pi[i].Name.ToUpper().Equals(key.ToUpper()) ) {
						return pi[i].GetValue(this, null);
					}
				}
				return "" + key;
			}
		}

		/// <summary>
		/// For "12b" this returns "12", and GetTrailingText returns "b".
		/// </summary>
		private static string GetLeadingDigits(string value) {
			int i = 0;
			while( i < value.Length && Char.IsDigit(value[i]) ) {
				i++;
			}
			return value.Substring(0, i);
		}

		/// <summary>
		/// An empty digit run, as from a segment such as "beta", fails to parse and yields 0.
		/// </summary>
		private static int ParseNumberOrZero(string value) {
			int an;
			try {
				an = int.Parse(value);
			} catch( FormatException ) {
				an = 0;
			} catch( OverflowException ) {
				an = 0;
			}
			return an;
		}

		private static String GetTrailingText(string value) {
			int i = 0;
			while( i < value.Length && Char.IsDigit(value[i]) ) {
				i++;
			}
			return value.Substring(i);
		}

		private static string ReplaceSegment(string value) {
			int idx = value.IndexOf("");
			if( idx < 0 ) {
				return value;
			}
			return value.Substring(0, idx) + "" + value.Substring(idx + 2);
		}

		private static bool AllZeroFrom(string[] parts, int start) {
			for( int c = start; c < parts.Length; c++ ) {
				try {
					if( int.Parse(parts[c]) != 0 ) {
						return false;
					}
				} catch( FormatException ) {
					return false;
				} catch( OverflowException ) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// "10" against "9" returns 1 numerically, not by text. With "2" against "2b" the numbers
		/// tie, and the bare "2" sorts first because its trailing text is empty.
		/// </summary>
		private static int CompareVersionSegment(string s1, string s2) {
			int n1 = ParseNumberOrZero(GetLeadingDigits(s1));
			int n2 = ParseNumberOrZero(GetLeadingDigits(s2));
			if( n1 < n2 ) {
				return -1;
			}
			if( n1 > n2 ) {
				return 1;
			}
			string l1 = GetTrailingText(s1);
			string l2 = GetTrailingText(s2);
			if( l1.Equals("") && !l2.Equals("") ) {
				return -1;
			}
			if( !l1.Equals("") && l2.Equals("") ) {
				return 1;
			}
			int cmp = string.Compare(l1, l2);
			if( cmp < 0 ) {
				return -1;
			}
			if( cmp > 0 ) {
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Null is treated as empty, and case is ignored. "1.10" against "1.9" returns 1, because
		/// the second segments compare as 10 and 9.
		/// </summary>
		public static int CompareVersions(string first, string second) {
			if( null == first ) {
				first = "";
			}
			if( null == second ) {
				second = "";
			}
			first = first.ToLower();
			second = second.ToLower();
			if( first.Equals(second) ) {
				return 0;
			}
			first = ReplaceSegment(first);
			second = ReplaceSegment(second);
			string[] fsarr = first.Split(new char[] { '.', ',' });
			string[] ssarr = second.Split(new char[] { '.', ',' });
			// Only the shared segment count is compared in the loop; the extra segments of the
			// longer version decide the result afterwards.
			int len = (fsarr.Length < ssarr.Length) ? fsarr.Length : ssarr.Length;
			for( int i = 0; i < len; i++ ) {
				string fs = fsarr[i].Trim();
				string ss = ssarr[i].Trim();
				int rv = CompareVersionSegment(fs, ss);
				if( rv < 0 ) {
					return -1;
				}
				if( rv > 0 ) {
					return 1;
				}
			}
			if( fsarr.Length > ssarr.Length ) {
				// The longer version is greater unless all of its extra segments are zero.
				return AllZeroFrom(fsarr, len) ? 0 : 1;
			}
			if( ssarr.Length > fsarr.Length ) {
				return AllZeroFrom(ssarr, len) ? 0 : -1;
			}
			return 0;
		}

		public String ToXML() {
			return ToXML(null);
		}

		public String ToXML(System.Collections.Hashtable props) {
			RequireFullLicense();
			StringBuilder sb = new StringBuilder(4096);
			AppendXmlHeader(sb, this, props);
			AppendXmlProperties(sb);
			AppendXmlFooter(sb);
			return sb.ToString();
		}
	}
}
