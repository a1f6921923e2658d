/*
 * Builds a text serialization of a BrowserObj by appending a header, the object's own properties,
 * optional ExtendedBrowserObj properties and a footer into one StringBuilder, after a license
 * check. The header carries the assembly version, license status, BDDVersion, BDDDate, the current
 * time and any caller-supplied name/value pairs. Property names come from the object's own
 * enumeration and are sorted, and each value is read through the indexer and escaped character by
 * character. ToJSON follows the same header, properties, footer order under a different license
 * requirement.
 */
using System.Collections;
using System;
using System.Text;
using System.Reflection;

namespace selraTec.BrowserHawk
{
	public partial class BrowserObj : ICloneable, IEnumerable
	{
		/// <summary>
		/// Convert the BrowserObj instance to its XML representation.
		/// </summary>
		/// 
		/// <param name="info">The BrowserObj instance to convert to XML.</param>
		/// <param name="einfo">The ExtendedBrowserObj instance whose properties are added, or <i>null</i>.</param>
		/// 
		/// <returns>Returns a string containing the XML representation of the BrowserObj instance passed in.
		/// </returns>
		/// 
		public static string ToXML(BrowserObj info, ExtendedBrowserObj einfo) {
			// Passing null props means the header gets no extra name/value entries.
			return ToXML(info, einfo, null);
		}
		
		public static string ToXML(BrowserObj info, ExtendedBrowserObj einfo, System.Collections.Hashtable props)
		{
			StringBuilder sb;
			// The license check runs before any text is built.
			RequireFullLicense();
			sb = new StringBuilder(4096);
			AppendXmlHeader(sb, info, props);
			info.AppendXmlProperties(sb);
			// einfo is optional; when null only the BrowserObj's own properties sit between header
			// and footer.
			if(einfo != null)
				einfo.WriteXmlProperties(sb);
			AppendXmlFooter(sb);
			return sb.ToString();
		}
		
		internal static void AppendXmlHeader(StringBuilder xBuf, BrowserObj bo, Hashtable props)
		{
			xBuf.Append(RuleEngineResult.f("", 11));
			xBuf.Append(RuleEngineResult.f("", 11) + ReadAssemblyVersion() + RuleEngineResult.f("", 11) + BuildLicenseStatus() + RuleEngineResult.f("", 11));
			xBuf.Append(RuleEngineResult.f("", 11) + BDDVersion + RuleEngineResult.f("", 11));
			xBuf.Append(RuleEngineResult.f("", 11) + BDDDate + RuleEngineResult.f("", 11));
			xBuf.Append(RuleEngineResult.f("", 11) + DateTime.Now.ToString(DateFormat) + RuleEngineResult.f("", 11));
			// Entries come out in Hashtable enumeration order, not sorted; keys and values are
			// cast to string, so a non-string entry throws InvalidCastException. Only the value is
			// escaped, while the name is appended as is.
			if(props != null)
			{	IEnumerator keyEnum = props.Keys.GetEnumerator();
				while (keyEnum.MoveNext())
				{	string propName = (string)keyEnum.Current;
					string propValue = (string)props[propName];
					xBuf.Append(RuleEngineResult.f("", 11) + propName + RuleEngineResult.f("", 11) + EscapeString(propValue) + RuleEngineResult.f("", 11));
				}
			}
			xBuf.Append(RuleEngineResult.f("", 11));
			xBuf.Append(RuleEngineResult.f("", 11));
		}

		internal static void AppendXmlFooter(StringBuilder xBuf)
		{
			xBuf.Append(RuleEngineResult.f("", 1));
			xBuf.Append(RuleEngineResult.f("", 1));
		}

		/// <summary>
		/// A null value yields a fixed piece of text, and anything else goes through ToString. Tab,
		/// newline, carriage return, double quote, ampersand, apostrophe, less-than and
		/// greater-than are each replaced by appended text, and every other character is copied
		/// unchanged.
		/// </summary>
		internal static string EscapeObject(object value)
		{
			if (value == null)
			{	return RuleEngineResult.f("", 0);
			}
			string text = value.ToString();
			StringBuilder sb = new StringBuilder();
			int length = text.Length;
			for (int i = 0; i < length; i++)
			{	char ch = text[i];
				switch (ch)
				{	case '\t':
						sb.Append(RuleEngineResult.f("", 0));
						break;
					case '\n':
						sb.Append(RuleEngineResult.f("", 0));
						break;
					case '\r':
						sb.Append(RuleEngineResult.f("", 0));
						break;
					case '"':
						sb.Append(RuleEngineResult.f("", 0));
						break;
					case '&':
						sb.Append(RuleEngineResult.f("", 0));
						break;
					case '\'':
						sb.Append(RuleEngineResult.f("", 0));
						break;
					case '<':
						sb.Append(RuleEngineResult.f("", 0));
						break;
					case '>':
						sb.Append(RuleEngineResult.f("", 0));
						break;
					default:
						sb.Append(ch);
						break;
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Unlike EscapeObject, this handles only quote, ampersand, apostrophe, less-than and
		/// greater-than, so tabs and line breaks pass through; header values and error messages use
		/// it.
		/// </summary>
		internal static string EscapeString(string value)
		{
			if (value == null)
			{	return RuleEngineResult.f("", 0);
			}
			StringBuilder sb = new StringBuilder();
			int length = value.Length;
			for (int i = 0; i < length; i++)
			{	char ch = value[i];
				switch (ch)
				{	case '"':
						sb.Append(RuleEngineResult.f("", 0));
						break;
					case '&':
						sb.Append(RuleEngineResult.f("", 0));
						break;
					case '\'':
						sb.Append(RuleEngineResult.f("", 0));
						break;
					case '<':
						sb.Append(RuleEngineResult.f("", 0));
						break;
					case '>':
						sb.Append(RuleEngineResult.f("", 0));
						break;
					default:
						sb.Append(ch);
						break;
				}
			}
			return sb.ToString();
		}

		public string ToJSON()
		{
			// Same as ToJSON(props) with no extra header entries.
			return this.ToJSON(null);
		}

		public string ToJSON(Hashtable props)
		{
			StringBuilder sb;
			// JSON output needs the extended license rather than the full one required by ToXML.
			RequireExtendedLicense();
			sb = new StringBuilder(4096);
			AppendJsonHeader(sb, this, props);
			this.AppendJsonProperties(sb);
			AppendJsonFooter(sb);
			return sb.ToString();
		}

		internal void AppendXmlProperties(StringBuilder xBuf)
		{
			// The SortedList keyed by name puts properties in order under the default comparer
			// before anything is written.
			SortedList attlist = new SortedList();
			string value;
			string error;
	
			string quot = RuleEngineResult.f("", 15);
			foreach (string propName in this)
			{	attlist.Add(propName, true);
			}
			try
			{	foreach (string attName in attlist.Keys)
				{	if (License.LicType < 3 && attName.Equals(RuleEngineResult.f("", 15)))
					{	continue;
					}
					value = null;
					error = null;
					// A NeedForCustomDescriptionException inside TargetInvocationException drops
					// the property entirely; any other inner exception keeps the element but
					// writes its message instead of a value.
					try
					{	value = EscapeObject(this[attName]);
					}
					catch (TargetInvocationException iie)
					{	if (iie.InnerException.GetType().FullName == "selraTec.BrowserHawk.BrowserObj+NeedForCustomDescriptionException")
						{	continue;
						}
						error = iie.InnerException.Message;
					}
					if (RuleEngineResult.f("", 15).Equals(value))
					{	value = RuleEngineResult.f("", 15);
					}
					if (RuleEngineResult.f("", 15).Equals(value))
					{	value = RuleEngineResult.f("", 15);
					}

					// Each element is written as fixed text, the name, an optional escaped error,
					// more fixed text, the value only when no error occurred, then the name again
					// and quot.
					xBuf.Append(RuleEngineResult.f("", 15));
					xBuf.Append(attName);
					if (error != null)
					{	xBuf.Append(RuleEngineResult.f("", 15));
						xBuf.Append(EscapeString(error));
						xBuf.Append(RuleEngineResult.f("", 15));
					}
					xBuf.Append(RuleEngineResult.f("", 15));
					if (error == null)
					{	xBuf.Append(value);
					}
						
					xBuf.Append(RuleEngineResult.f("", 15));
					xBuf.Append(attName);
					xBuf.Append(RuleEngineResult.f("", 15));
					xBuf.Append(quot);
				}
			}
			catch (Exception e)
			{	DiagnosticLog.LogError("cyBrowserObj.DumpAttributes: " + e.Message);
			}
			return;
		}
	}
}
