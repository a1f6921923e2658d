/*
 * Keeps a set of selected rule names, filled from text split on commas, spaces or tabs or from the
 * bits of a long, and checks every name against fixed static tables of known names. The static
 * constructor fills PrimaryPatterns, Groups and SecondaryPatterns once per process, and each
 * instance holds only its own items table. Every add and remove path ends in AddToken or
 * RemoveToken, which lower-case the name and throw ArgumentException for a name in neither table.
 * The query methods compare items against a caller's table or list or against the shared id3462
 * group. PopulateGroups rewrites the shared id3461 entry for all instances.
 */
using System;
using System.Text;
using System.Collections;

namespace selraTec.BrowserHawk
{
	/// <summary>
	/// Only the instance table items travels with a serialized instance; the static name tables
	/// come from the static constructor in whatever process loads the type.
	/// </summary>
	[System.Serializable()]
	class RuleSet2
	{
		// Names that stand for themselves.
		private static Hashtable PrimaryPatterns;

		// Names that stand for a list of other names.
		private static Hashtable Groups;

		/// <summary>
		/// Holds id3461 to id3463 and 0 to 38; PopulateGroups drops these names from the rebuilt
		/// id3461 group unless it is called with type 3.
		/// </summary>
		internal static Hashtable SecondaryPatterns;

		static RuleSet2()
		{
			PrimaryPatterns = new Hashtable();
			Groups = new Hashtable();
			SecondaryPatterns = new Hashtable();
			PrimaryPatterns.Add("id3461", true);
			PrimaryPatterns.Add("id3462", true);
			PrimaryPatterns.Add("id3463", true);
			PrimaryPatterns.Add("0", true);
			PrimaryPatterns.Add("1", true);
			PrimaryPatterns.Add("2", true);
			PrimaryPatterns.Add("3", true);
			PrimaryPatterns.Add("4", true);
			PrimaryPatterns.Add("5", true);
			PrimaryPatterns.Add("6", true);
			PrimaryPatterns.Add("7", true);
			PrimaryPatterns.Add("8", true);
			PrimaryPatterns.Add("9", true);
			PrimaryPatterns.Add("10", true);
			PrimaryPatterns.Add("11", true);
			PrimaryPatterns.Add("12", true);
			PrimaryPatterns.Add("13", true);
			PrimaryPatterns.Add("14", true);
			PrimaryPatterns.Add("15", true);
			PrimaryPatterns.Add("16", true);
			PrimaryPatterns.Add("17", true);
			PrimaryPatterns.Add("18", true);
			PrimaryPatterns.Add("19", true);
			PrimaryPatterns.Add("20", true);
			PrimaryPatterns.Add("21", true);
			PrimaryPatterns.Add("22", true);
			PrimaryPatterns.Add("23", true);
			PrimaryPatterns.Add("24", true);
			PrimaryPatterns.Add("25", true);
			PrimaryPatterns.Add("26", true);
			PrimaryPatterns.Add("27", true);
			PrimaryPatterns.Add("28", true);
			PrimaryPatterns.Add("29", true);
			PrimaryPatterns.Add("30", true);
			PrimaryPatterns.Add("31", true);
			PrimaryPatterns.Add("32", true);
			PrimaryPatterns.Add("33", true);
			PrimaryPatterns.Add("34", true);
			PrimaryPatterns.Add("35", true);
			PrimaryPatterns.Add("36", true);
			PrimaryPatterns.Add("37", true);
			PrimaryPatterns.Add("38", true);
			PrimaryPatterns.Add("39", true);
			PrimaryPatterns.Add("40", true);
			PrimaryPatterns.Add("41", true);
			PrimaryPatterns.Add("42", true);
			PrimaryPatterns.Add("43", true);
			PrimaryPatterns.Add("44", true);
			PrimaryPatterns.Add("45", true);
			PrimaryPatterns.Add("46", true);
			PrimaryPatterns.Add("47", true);
			PrimaryPatterns.Add("48", true);
			PrimaryPatterns.Add("49", true);
			PrimaryPatterns.Add("50", true);
			PrimaryPatterns.Add("51", true);
			PrimaryPatterns.Add("52", true);
			PrimaryPatterns.Add("53", true);
			PrimaryPatterns.Add("54", true);
			PrimaryPatterns.Add("55", true);
			PrimaryPatterns.Add("56", true);
			PrimaryPatterns.Add("57", true);
			PrimaryPatterns.Add("58", true);
			PrimaryPatterns.Add("59", true);
			PrimaryPatterns.Add("60", true);
			PrimaryPatterns.Add("61", true);
			PrimaryPatterns.Add("62", true);
			PrimaryPatterns.Add("an", true);
			PrimaryPatterns.Add("zone", true);
			PrimaryPatterns.Add("html5video", true);
			PrimaryPatterns.Add("webgl", true);
			PrimaryPatterns.Add("browser", true);
			PrimaryPatterns.Add("box", true);
			PrimaryPatterns.Add("device", true);
			PrimaryPatterns.Add("os", true);
			PrimaryPatterns.Add("hardwarevendor", true);
			PrimaryPatterns.Add("hardwaremodel", true);
			PrimaryPatterns.Add("video", true);
			PrimaryPatterns.Add("football", true);
			PrimaryPatterns.Add("currency", true);
			PrimaryPatterns.Add("calvirel_bb", true);
			PrimaryPatterns.Add("calvirel_bb2", true);
			PrimaryPatterns.Add("calvirel_bb3", true);
			PrimaryPatterns.Add("lanrazo_html5video", true);
			// Hashtable key order is unspecified, so the order of names in this list is arbitrary;
			// of the default-excluded names only id3461 is a primary name, so every other primary
			// name is added.
			ArrayList values = new ArrayList();
			foreach (string key in PrimaryPatterns.Keys)
			{
				if (!IsDefaultExcluded(key))
					values.Add(key);
			}
			// At this point id3461 and id3462 share one list object; PopulateGroups later replaces
			// only the id3461 entry, so id3462 keeps this list.
			Groups.Add("id3461", values);
			Groups.Add("id3462", values);
			Groups.Add("id3463", new ArrayList(new string[] {"8", "ser"}));
			Groups.Add("0", new ArrayList(new string[] {"8", "ser"}));
			Groups.Add("1", new ArrayList(new string[] {"8", "ser"}));
			Groups.Add("3", new ArrayList(new string[] {"8"}));
			Groups.Add("4", new ArrayList(new string[] {"8"}));
			Groups.Add("5", new ArrayList(new string[] {"8"}));
			Groups.Add("6", new ArrayList(new string[] {"8", "ser"}));
			Groups.Add("7", new ArrayList(new string[] {"8", "ser"}));
			Groups.Add("8", new ArrayList(new string[] {"8"}));
			Groups.Add("9", new ArrayList(new string[] {"8"}));
			SecondaryPatterns.Add("id3461", true);
			SecondaryPatterns.Add("id3462", true);
			SecondaryPatterns.Add("id3463", true);
			SecondaryPatterns.Add("0", true);
			SecondaryPatterns.Add("1", true);
			SecondaryPatterns.Add("2", true);
			SecondaryPatterns.Add("3", true);
			SecondaryPatterns.Add("4", true);
			SecondaryPatterns.Add("5", true);
			SecondaryPatterns.Add("6", true);
			SecondaryPatterns.Add("7", true);
			SecondaryPatterns.Add("8", true);
			SecondaryPatterns.Add("9", true);
			SecondaryPatterns.Add("10", true);
			SecondaryPatterns.Add("11", true);
			SecondaryPatterns.Add("12", true);
			SecondaryPatterns.Add("13", true);
			SecondaryPatterns.Add("14", true);
			SecondaryPatterns.Add("15", true);
			SecondaryPatterns.Add("16", true);
			SecondaryPatterns.Add("17", true);
			SecondaryPatterns.Add("18", true);
			SecondaryPatterns.Add("19", true);
			SecondaryPatterns.Add("20", true);
			SecondaryPatterns.Add("21", true);
			SecondaryPatterns.Add("22", true);
			SecondaryPatterns.Add("23", true);
			SecondaryPatterns.Add("24", true);
			SecondaryPatterns.Add("25", true);
			SecondaryPatterns.Add("26", true);
			SecondaryPatterns.Add("27", true);
			SecondaryPatterns.Add("28", true);
			SecondaryPatterns.Add("29", true);
			SecondaryPatterns.Add("30", true);
			SecondaryPatterns.Add("31", true);
			SecondaryPatterns.Add("32", true);
			SecondaryPatterns.Add("33", true);
			SecondaryPatterns.Add("34", true);
			SecondaryPatterns.Add("35", true);
			SecondaryPatterns.Add("36", true);
			SecondaryPatterns.Add("37", true);
			SecondaryPatterns.Add("38", true);
		}

		/// <summary>
		/// Returns true if the name is left out of the default groups.
		/// </summary>
		private static bool IsDefaultExcluded(string str)
		{
			// Matching is exact and case-sensitive, and the array is rebuilt on each call.
			string[] strArr = new string[] {"id3461", "exclude01", "exclude02", "exclude03", "exclude04", "exclude05", "exclude06", "exclude07", "exclude08", "exclude09", "exclude10", "exclude11", "exclude12", "exclude13", "exclude14", "exclude15"};
			foreach (string tmp in strArr) if (str.Equals(tmp)) return true;
			return false;
		}

		/// <summary>
		/// Returns true if the name is left out of a rebuilt group.
		/// </summary>
		private static bool IsGroupExcluded(string str)
		{
			// Exact, case-sensitive matching; 0 to 7 are left out of the rebuilt group whatever
			// the type.
			string[] strArr = new string[] {"CalvirelB2", "0", "1", "2", "3", "4", "5", "6", "7", "exclude16"};
			foreach (string tmp in strArr) if (str.Equals(tmp)) return true;
			return false;
		}

		/// <summary>
		/// Rebuilds the group of all primary names.
		/// </summary>
		internal static void PopulateGroups(int type)
		{
			ArrayList values = new ArrayList();
			// With type 3 the result is id3461 to id3463 and 8 to 62 plus the word names; with any
			// other type the secondary names also drop out, leaving 39 to 62 plus the word names.
			bool isOn = type == 3;
			foreach (string temp in PrimaryPatterns.Keys)
			{
				if (IsGroupExcluded(temp))
					continue;
				if (isOn || !SecondaryPatterns.ContainsKey(temp))
					values.Add(temp);
			}
			try
			{
				// Assigning through the indexer replaces the entry, or adds it if absent; sets
				// filled earlier keep the names they already hold.
				Groups["id3461"] = values;
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Keys are the selected names and every value is true, so only key presence matters.
		/// </summary>
		private Hashtable items = new Hashtable();

		internal RuleSet2()
		{
		}

		/// <summary>
		/// An unknown name in the list makes this constructor throw the ArgumentException from
		/// AddToken.
		/// </summary>
		internal RuleSet2(string list)
		{
			ParseList(list);
		}

		/// <summary>
		/// Returns true as soon as any key of table is in this set; it returns false when no key is
		/// present or table is empty.
		/// </summary>
		internal bool HasNoneOf(Hashtable table)
		{
			foreach (object key in table.Keys)
			{
				if (items.ContainsKey(key))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Returns false at the first key missing from this set, so true means every key is
		/// present; an empty table gives true.
		/// </summary>
		internal bool ContainsAnyKey(Hashtable table)
		{
			foreach (object key in table.Keys)
			{
				if (!items.ContainsKey(key))
					return false;
			}
			return true;
		}

		/// <summary>
		/// The same all-present test over list items; an empty list gives true.
		/// </summary>
		internal bool ContainsAnyItem(ArrayList list)
		{
			foreach (object item in list)
			{
				if (!items.ContainsKey(item))
					return false;
			}
			return true;
		}

		internal bool IsGroupMatched()
		{
			// The id3462 list holds every primary name except id3461, so this is true only when
			// all of those are selected.
			return ContainsAnyItem((ArrayList)Groups["id3462"]);
		}

		public void AddPattern(string name)
		{
			AddToken(name);
		}

		public bool ParseList(string list)
		{
			// Neighbouring separators yield empty strings, which are skipped: "0, 2" splits into
			// "0", "" and "2". A null list throws NullReferenceException here.
			string[] parts = list.Split(new char[] { ',', ' ', '\t' });
			for (int i = 0; i < parts.Length; i++)
			{
				string part = parts[i];
				if (part == null || part.Equals(""))
					continue;
				// An unknown name throws here and names before it stay added; when nothing throws
				// the result is always true.
				AddToken(part);
			}
			return true;
		}

		public bool ResetFromList(string list)
		{
			// The set is cleared first, so if parsing throws, only the names before the unknown
			// one remain.
			items.Clear();
			ParseList(list);
			return true;
		}

		public void RemovePattern(string name)
		{
			RemoveToken(name);
		}

		public bool ParseAndRemove(string list)
		{
			// Splits exactly like ParseList; an unknown name throws from RemoveToken after earlier
			// names were already removed.
			string[] parts = list.Split(new char[] { ',', ' ', '\t' });
			for (int i = 0; i < parts.Length; i++)
			{
				string part = parts[i];
				if (part == null || part.Equals(""))
					continue;
				RemovePattern(part);
			}
			return true;
		}

		public bool AddByFlags(long flags)
		{
			// Flags 5 (bits 0 and 2) give "0,2", so names 0 and 2 are added; flags 0 give "",
			// which adds nothing.
			return ParseList(FlagsToList(flags));
		}

		public bool ReplaceByFlags(long flags)
		{
			// ReplaceByFlags(0) leaves the set empty.
			return ResetFromList(FlagsToList(flags));
		}

		public bool RemoveByFlags(long flags)
		{
			return ParseAndRemove(FlagsToList(flags));
		}

		public void AddToken(object token)
		{
			// A non-string token throws InvalidCastException, and ToLower follows the current
			// culture.
			string name = (string)token;
			string key = name.ToLower();
			// A name found here is always taken as itself, so a name that is also a group key
			// never expands to that group's list.
			if (PrimaryPatterns.ContainsKey(key))
			{
				items[key] = true;
				return;
			}
			ArrayList group = (ArrayList)Groups[key];
			// The message lists every known name so the caller can see valid spellings.
			if (group == null)
				throw new ArgumentException(UnknownNameMessage(name));
			// Group members are stored as they appear in the list, without lower-casing or
			// checking them against PrimaryPatterns.
			foreach (object item in group)
				items[item] = true;
		}

		public void RemoveToken(object token)
		{
			string name = (string)token;
			string key = name.ToLower();
			// Mirrors AddToken; Hashtable.Remove ignores missing keys, so removing a name that is
			// not selected does nothing.
			if (PrimaryPatterns.ContainsKey(key))
			{
				items.Remove(key);
				return;
			}
			ArrayList group = (ArrayList)Groups[key];
			if (group == null)
				throw new ArgumentException(UnknownNameMessage(name));
			foreach (object item in group)
				items.Remove(item);
		}

		/// <summary>
		/// Error text for an unknown name, listing all known names.
		/// </summary>
		private static string UnknownNameMessage(string name)
		{
			StringBuilder sb = new StringBuilder(1024);
			sb.Append("Unknown rule '");
			sb.Append(name);
			sb.Append("'. Valid rules: ");
			ArrayList keys = new ArrayList(PrimaryPatterns.Keys);
			keys.AddRange(Groups.Keys);
			// The default comparer orders these as strings, so "10" comes before "2".
			keys.Sort();
			foreach (string key in keys)
			{
				sb.Append(key);
				sb.Append(", ");
			}
			// PrimaryPatterns is filled by the static constructor, so at least one name was
			// appended and a trailing ", " is there to cut.
			sb.Length = sb.Length - 2;
			return sb.ToString();
		}

		/// <summary>
		/// Comma separated list of the names whose bits are set.
		/// </summary>
		private static string FlagsToList(long flags)
		{
			StringBuilder sb = new StringBuilder(1024);
			// Bit n adds the name "n", for n from 0 to 58; bits 59 to 63 add nothing.
			if ((flags & (1L << 0)) != 0L) sb.Append("0,");
			if ((flags & (1L << 1)) != 0L) sb.Append("1,");
			if ((flags & (1L << 2)) != 0L) sb.Append("2,");
			if ((flags & (1L << 3)) != 0L) sb.Append("3,");
			if ((flags & (1L << 4)) != 0L) sb.Append("4,");
			if ((flags & (1L << 5)) != 0L) sb.Append("5,");
			if ((flags & (1L << 6)) != 0L) sb.Append("6,");
			if ((flags & (1L << 7)) != 0L) sb.Append("7,");
			if ((flags & (1L << 8)) != 0L) sb.Append("8,");
			if ((flags & (1L << 9)) != 0L) sb.Append("9,");
			if ((flags & (1L << 10)) != 0L) sb.Append("10,");
			if ((flags & (1L << 11)) != 0L) sb.Append("11,");
			// Bit 14 is tested before 12 and 13, so it comes earlier in the text; the order does
			// not change which names end up in the set.
			if ((flags & (1L << 14)) != 0L) sb.Append("14,");
			if ((flags & (1L << 12)) != 0L) sb.Append("12,");
			if ((flags & (1L << 13)) != 0L) sb.Append("13,");
			if ((flags & (1L << 15)) != 0L) sb.Append("15,");
			if ((flags & (1L << 16)) != 0L) sb.Append("16,");
			if ((flags & (1L << 17)) != 0L) sb.Append("17,");
			if ((flags & (1L << 18)) != 0L) sb.Append("18,");
			if ((flags & (1L << 19)) != 0L) sb.Append("19,");
			if ((flags & (1L << 20)) != 0L) sb.Append("20,");
			if ((flags & (1L << 21)) != 0L) sb.Append("21,");
			if ((flags & (1L << 22)) != 0L) sb.Append("22,");
			if ((flags & (1L << 23)) != 0L) sb.Append("23,");
			if ((flags & (1L << 24)) != 0L) sb.Append("24,");
			if ((flags & (1L << 25)) != 0L) sb.Append("25,");
			if ((flags & (1L << 26)) != 0L) sb.Append("26,");
			if ((flags & (1L << 27)) != 0L) sb.Append("27,");
			if ((flags & (1L << 28)) != 0L) sb.Append("28,");
			if ((flags & (1L << 29)) != 0L) sb.Append("29,");
			if ((flags & (1L << 30)) != 0L) sb.Append("30,");
			if ((flags & (1L << 31)) != 0L) sb.Append("31,");
			if ((flags & (1L << 32)) != 0L) sb.Append("32,");
			if ((flags & (1L << 33)) != 0L) sb.Append("33,");
			if ((flags & (1L << 34)) != 0L) sb.Append("34,");
			if ((flags & (1L << 35)) != 0L) sb.Append("35,");
			if ((flags & (1L << 36)) != 0L) sb.Append("36,");
			if ((flags & (1L << 37)) != 0L) sb.Append("37,");
			if ((flags & (1L << 38)) != 0L) sb.Append("38,");
			if ((flags & (1L << 39)) != 0L) sb.Append("39,");
			if ((flags & (1L << 40)) != 0L) sb.Append("40,");
			if ((flags & (1L << 41)) != 0L) sb.Append("41,");
			if ((flags & (1L << 42)) != 0L) sb.Append("42,");
			if ((flags & (1L << 43)) != 0L) sb.Append("43,");
			if ((flags & (1L << 44)) != 0L) sb.Append("44,");
			if ((flags & (1L << 45)) != 0L) sb.Append("45,");
			if ((flags & (1L << 46)) != 0L) sb.Append("46,");
			if ((flags & (1L << 47)) != 0L) sb.Append("47,");
			if ((flags & (1L << 48)) != 0L) sb.Append("48,");
			if ((flags & (1L << 49)) != 0L) sb.Append("49,");
			if ((flags & (1L << 50)) != 0L) sb.Append("50,");
			if ((flags & (1L << 51)) != 0L) sb.Append("51,");
			if ((flags & (1L << 52)) != 0L) sb.Append("52,");
			if ((flags & (1L << 53)) != 0L) sb.Append("53,");
			if ((flags & (1L << 54)) != 0L) sb.Append("54,");
			if ((flags & (1L << 55)) != 0L) sb.Append("55,");
			if ((flags & (1L << 56)) != 0L) sb.Append("56,");
			if ((flags & (1L << 57)) != 0L) sb.Append("57,");
			if ((flags & (1L << 58)) != 0L) sb.Append("58,");
			// Drops the trailing comma; when no mapped bit is set the string stays empty.
			if (sb.Length > 0)
				sb.Length = sb.Length - 1;
			return sb.ToString();
		}

		public bool IsListed(object token)
		{
			// The token is looked up as given, not lower-cased: after AddToken("Browser") stores
			// "browser", IsListed("Browser") finds it in no table and throws.
			if (items.ContainsKey(token))
				return true;
			// A known name that is not selected gives false rather than an exception.
			if (PrimaryPatterns.ContainsKey(token))
				return false;
			if (Groups.ContainsKey(token))
				return false;
			throw new ArgumentException("Unknown rule '" + token + "'.");
		}

		public RuleSet2 CreateFromTable(Hashtable table)
		{
			// The result holds the keys of table that are also in this set, each passed through
			// AddToken, so a non-string key throws; neither this set nor table is changed.
			RuleSet2 result = new RuleSet2();
			foreach (object key in table.Keys)
			{
				if (items.ContainsKey(key))
					result.AddToken(key);
			}
			return result;
		}

		public static bool IsPrimary(string name)
		{
			// Lower-cases the name like AddToken; a null name throws NullReferenceException.
			return PrimaryPatterns.Contains(name.ToLower());
		}

		/// <summary>
		/// Counts distinct selected names, so adding the same name twice counts once.
		/// </summary>
		public int Count { get { return items.Count; } }

		/// <summary>
		/// String representation of the rule set
		/// </summary>
		public override string ToString() {
		StringBuilder cy=new StringBuilder(1024);
		ArrayList ay=new ArrayList(items.Keys);
		// Sorting makes the text independent of hash order: {"browser", "0"} gives "0, browser".
		ay.Sort();	
		foreach (string key in ay) 
		{
			cy.Append(key + ", ");
		} 
		// An empty set leaves an empty string, so nothing is cut.
		if (cy.Length>2) 
			cy.Length=cy.Length-2;
		return cy.ToString ();	
		}
	}
}
