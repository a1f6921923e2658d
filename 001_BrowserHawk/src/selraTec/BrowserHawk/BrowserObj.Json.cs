/*
 * Serializes a BrowserObj, an optional ExtendedBrowserObj and optional extra string pairs into one
 * JSON-style text in a single StringBuilder. ToJSON checks the license first, then writes the
 * header, this object's properties, the extended section when present, and the footer, in that
 * order. Properties are written in sorted name order, and a per-property failure either drops that
 * property or writes its error message as the value. The three license-check methods share the
 * same rule: a License.LicType below 3 throws BrowserHawkException.
 */
using System;
using System.Text;
using System.Collections;

namespace selraTec.BrowserHawk
{
	public partial class BrowserObj : ICloneable, IEnumerable
	{
		/// <summary>
		/// Appends "name: value" pairs for every name the enumerator yields, separated by the
		/// indent string, with no surrounding braces; the caller supplies those through the header
		/// and footer.
		/// </summary>
		internal void AppendJsonProperties(StringBuilder builder)
		{
			string key;
			string indent;
			System.Collections.SortedList sorted;
			System.Collections.IEnumerator enumerator;
			string name;
			System.IDisposable disposable;
			bool written;

			indent = RuleEngineResult.f("ގݬމݭ݇݅ݝ܌݃ݨ", 0);
			// Names are first copied into a SortedList so output order is by key, not enumeration
			// order; SortedList.Add throws on a repeated name, and this loop sits outside the
			// catch below.
			sorted = new System.Collections.SortedList();
			enumerator = GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					name = (string)enumerator.Current;
					sorted.Add(name, true);
				}
			}
			finally
			{
				disposable = enumerator as System.IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}

			try
			{
				// Set only after an entry is fully written, so the separator goes before every
				// entry but the first.
				written = false;
				enumerator = sorted.Keys.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						key = (string)enumerator.Current;
						// Below license type 3, this one property name is left out of the output.
						if (License.LicType < 3 && key.Equals(RuleEngineResult.f("އށވއއރއހއއއއއވއ", 0)))
						{
							continue;
						}
						if (written)
						{
							builder.Append(RuleEngineResult.f("", 0));
							builder.Append(indent);
						}
						builder.Append(ToJsonValue(key));
						builder.Append(RuleEngineResult.f("", 0));
						// The indexer can throw TargetInvocationException; that is handled per
						// property so one failing getter does not end the loop.
						try
						{
							builder.Append(ToJsonValue(this[key]));
						}
						catch (System.Reflection.TargetInvocationException exc)
						{
							// Whether the property is skipped or its message becomes the value is
							// chosen by the full type name of the inner exception.
							if (exc.InnerException.GetType().FullName == RuleEngineResult.f("އއމތއއއއއއއއއއއ", 0))
							{
								continue;
							}
							String ex = exc.InnerException.Message;
							builder.Append(ToJsonValue(ex));
						}
						written = true;
					}
				}
				finally
				{
					disposable = enumerator as System.IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
			}
			catch (System.Exception exception)
			{
				DiagnosticLog.LogError(RuleEngineResult.f("އއއއއއއއއއއ", 0) + exception.Message);
			}
		}

		public static string ToJSON(BrowserObj info, ExtendedBrowserObj einfo)
		{
			return ToJSON(info, einfo, null);
		}

		public static string ToJSON(BrowserObj info, ExtendedBrowserObj einfo, System.Collections.Hashtable props)
		{
			System.Text.StringBuilder builder;

			RequireExtendedLicense();

			// 4096 is only the starting capacity; the builder grows as needed.
			builder = new System.Text.StringBuilder(4096);
			AppendJsonHeader(builder, info, props);
			info.AppendJsonProperties(builder);

			if (einfo != null)
			{
				builder.Append(RuleEngineResult.f("އއއއއއއއއއމލނއއއފޔމއއއެݡށޘހݫއމއއއވމއއއް", 3));
				builder.Append(RuleEngineResult.f("އއއއއއއއއއމއއއއއއއއއއއއއއ", 3));
				einfo.WriteJsonProperties(builder);
			}

			AppendJsonFooter(builder);

			return builder.ToString();
		}

		internal static void AppendJsonHeader(System.Text.StringBuilder builder, BrowserObj info, System.Collections.Hashtable props)
		{
			System.DateTime now;

			builder.Append(RuleEngineResult.f("؍،߰ޏޒލ؎ؑ؏ؐ؇ފެت޹", 1));
			builder.Append(RuleEngineResult.f("؍،߰ބݕ՛ݒބލش؎؎", 1));
			builder.Append(RuleEngineResult.f("؍߮Ԍއօމ؎", 1));

			builder.Append(RuleEngineResult.f("؏ؐݙޜޔސߵޞޘޞ֜؎ؒݝޜޛއލ٭ߎߥۿܹމޔސֈܷ؎ؒۥܹۿ܆ެ߷༗݇ߵܹއߚﰜއƼļð൛ག༆Ǡؿތހ԰ބ؁ތ؏ؐހܶމņ؀ߺތހݭۥމ܅м؎ؒހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހހ؎", 1) + ReadAssemblyVersion() + RuleEngineResult.f("", 1) + BuildLicenseStatus() + RuleEngineResult.f("", 1));
			builder.Append(RuleEngineResult.f("؏ؐހހހހހހހހހހހބއマހވދމ , ޘވޘވކލދޑ܏ч؎ؒހހހހހހހހހހހބއマހވދމ , މއވݶކލދት шހވ؎", 1) + BDDVersion + RuleEngineResult.f("", 1));
			builder.Append(RuleEngineResult.f("؏ؐހހހހހހހހހހހބއマހވދމ , ޘވޘވކލދޑ܏я؎ؒހހހހހހހހހހހބއマހވދމ , މއވݶކލދඍ м ހވ؎", 1) + BDDDate + RuleEngineResult.f("", 1));
			// Local time, formatted with DateFormat, is stamped into the header on every call.
			now = System.DateTime.Now;
			builder.Append(RuleEngineResult.f("؏ؐހހހހހހހހހހހބމސމއބއ؟؟؟؟؟؟؟؟؟؎ؒހހހހހހހހހހހބއމސމއބއ؟؟؟؟؟؟؟؟؟؟؟؟؟؟؟؟؟", 1) + now.ToString(DateFormat) + RuleEngineResult.f("؏ؐހހހހހހހހހހހބވ؎", 1));
			builder.Append(RuleEngineResult.f("؏ؐހހހހހހހހހހހބވؐހހހހހހހހހހހބއމݒ܌߿܆ހމ؎ؒހހހހހހހހހހހބވؑހހހހހހހހހހހބއމނݨήؒހހހހހހހހހހޛ՚؎", 1));
			builder.Append(RuleEngineResult.f("؏ؐހހހހހހހހހހހބމؗހހހހހހހހހހހބމݒܧْހހހހހހހހހހހބދސޞޛހހމޞހވ؎", 1));

			// Hashtable key order is not defined, so these pairs can appear in any order; each
			// value is cast to string, so a non-string value throws InvalidCastException.
			if (props != null)
			{
				builder.Append(RuleEngineResult.f("", 1));
				System.Collections.IEnumerator enumerator = props.Keys.GetEnumerator();
				bool written = false;
				while (enumerator.MoveNext())
				{
					if (written)
					{
						builder.Append(RuleEngineResult.f("", 1));
					}
					string key = (string)enumerator.Current;
					string value = (string)props[key];
					builder.Append(RuleEngineResult.f("؏ؐހހހހހހހހހހހބއމ؎", 1) + EscapeJson(key) + RuleEngineResult.f("؎ؗހހހހހހހހހހހބމ؎", 1) + EscapeJson(value) + RuleEngineResult.f("؎ؐހހހހހހހހހހހބވ؎", 1));
					written = true;
				}
				builder.Append(RuleEngineResult.f("", 1));
				builder.Append(RuleEngineResult.f("", 1));
			}
		}

		internal static void AppendJsonFooter(System.Text.StringBuilder builder)
		{
			builder.Append(RuleEngineResult.f("؏ؐހހހހހހހހހހހބވؒހއބވؑހކވ؎", 9));
			builder.Append(RuleEngineResult.f("؏ؐހހހހހހހހހހހބވֶހވހވؒހއބވؑހކވ؎", 9));
		}

		/// <summary>
		/// Null gets a fixed string instead of an escaped value.
		/// </summary>
		internal static string EscapeJson(string value)
		{
			System.Text.StringBuilder builder;
			int length, index;
			char current;

			if (value == null)
			{
				return RuleEngineResult.f("، , ", 0);
			}
			builder = new System.Text.StringBuilder();
			length = value.Length;
			index = 0;
			while (index < length)
			{
				current = value[index];
				switch (current)
				{
					case '"':
						builder.Append(RuleEngineResult.f("؍܀߰ݍދ،", 0));
						break;
					case '\'':
						builder.Append(RuleEngineResult.f("؍܀߰ۿܹހކދ،", 0));
						break;
					case '\\':
						builder.Append(RuleEngineResult.f("؍܀߰ؠџލ،", 0));
						break;
					case '\b':
						builder.Append(RuleEngineResult.f("؍܀߰ݸމ،", 0));
						break;
					case '\f':
						builder.Append(RuleEngineResult.f("؍܀߰ۿތݭމ،", 0));
						break;
					case '\n':
						builder.Append(RuleEngineResult.f("؍܀߰ݒދܷ؎", 0));
						break;
					case '\t':
						builder.Append(RuleEngineResult.f("؍܀߰ݭކދ،", 0));
						break;
					default:
						if (current < ' ')
							builder.Append("\\u").Append(((int)current).ToString("x4"));
						else
							builder.Append(current);
						break;
				}
				index++;
			}
			return builder.ToString();
		}

		/// <summary>
		/// Only null, string, bool, long, int and double are handled; a float or decimal, for
		/// example, reaches the throw with its type and value in the message.
		/// </summary>
		internal static string ToJsonValue(object value)
		{
			if (value == null)
			{
				return RuleEngineResult.f("، ؏ތһݬދ؎", 5);
			}
			else if (value is string)
			{
				return RuleEngineResult.f("، ؏܌߰ދ؎", 5) + EscapeJson(value.ToString()) + RuleEngineResult.f("، ؏ۿĒࠇ।؎", 5);
			}
			if (value is bool)
			{
				if ((bool)value)
				{
					return RuleEngineResult.f("، ؏ʊܷ।؎", 5);
				}
				else
				{
					return RuleEngineResult.f("، ؏ʊ߿ݨމ߯це।؎", 5);
				}
			}
			else if (value is long || value is int || value is double)
			{
				// NumberFormat fixes the number format, so output does not follow the current
				// culture.
				return Convert.ToString(value, NumberFormat);
			}
			else
			{
				throw new BrowserHawkException(RuleEngineResult.f("", 5) + value.GetType() + RuleEngineResult.f("", 5) + value);
			}
		}

		/// <summary>
		/// Same license rule as CheckLicense and ValidateLicense; only the message text differs.
		/// </summary>
		static internal void EnsureLicensed()
		{
			if (License.LicType < 3)
			{
				throw new BrowserHawkException(RuleEngineResult.f("؎ޚݬݡތ߿ܰމރޔހ؎", 5) + BrowserHawkVersion + RuleEngineResult.f("؎ޚݬރތƍގނ؎", 5));
			}
		}

		static internal void CheckLicense()
		{
			if (License.LicType < 3)
			{
				throw new BrowserHawkException(RuleEngineResult.f("؎ލމ؋ࡑۿޗ޹߿޷߿ވކ؋؎", 3) + BrowserHawkVersion + RuleEngineResult.f("؎ލމ؋ࡑށߺމ߲߿ݍ؎", 3));
			}
		}

		static internal void ValidateLicense()
		{
			if (License.LicType < 3)
			{
				throw new BrowserHawkException(RuleEngineResult.f("؍ׅݶݸހހވ׊ߋؔݩޜލ؏", 0) + BrowserHawkVersion + RuleEngineResult.f("؎ހݩއߨމޟ׊ߋܱߵޔ׍ݔމ؏", 0));
			}
		}
	}
}
