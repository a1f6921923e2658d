/*
 * Produces PLT markup for the current web response. PLTHead takes the Response of the current
 * HttpContext and writes the string from GetPLTHead. GetPLTHead runs RuntimeSetup.Initialize,
 * takes CacheLock, calls EnsureLicensed, then has PltTemplateBuilder build the head. The private
 * builders wrap builder failures in BrowserHawkException. Other helpers check License state before
 * changing options or pausing, match property names by reflection, and pick a client IP from
 * request headers. The static constructor sets the shared fields, including the two regexes used
 * for IP matching.
 */
using System;
using System.Collections;
using System.Threading;
using System.Text.RegularExpressions;
using selraTec.BrowserHawk;
namespace selraTec.BrowserHawk
{
	public partial class BrowserObj : System.ICloneable, System.Collections.IEnumerable
	{
		public static void PLTHead(PLTOptions pltOptions)
		{
			System.Web.HttpResponse br;
			// Reading HttpContext.Current.Response outside a request can throw; that case and a
			// null response both become BrowserHawkException.
			try
			{
				br = System.Web.HttpContext.Current.Response;
			}
			catch (NullReferenceException)
			{
				throw new BrowserHawkException("");
			}
			if (br == null)
			{
				throw new BrowserHawkException("");
			}
			else
			{
				br.Output.WriteLine(GetPLTHead(pltOptions));
			}
		}

		public static string GetPLTHead(PLTOptions pltOptions)
		{
			string result;
			// The finally releases CacheLock whether building succeeds or throws, and the inner
			// catch rewraps any failure so callers see only BrowserHawkException carrying the
			// original message.
			try
			{
				RuntimeSetup.Initialize();
				CacheLock.Enter();
				EnsureLicensed();

				try
				{
					// A null argument falls back to a default PLTOptions instead of failing.
					if (pltOptions == null)
						pltOptions = new PLTOptions();

					result = PltTemplateBuilder.BuildPltHead(pltOptions);
				}
				catch(Exception e)
				{
					throw new BrowserHawkException("" + e.Message);
				}
			}
			finally
			{
				CacheLock.Exit();
			}
			return result;
		}

		private static string BuildPltBody(PLTOptions pltOptions)
		{
			string text;
			try
			{
				text = PltTemplateBuilder.BuildPltBody(pltOptions);
			}
			catch(Exception ex)
			{
				throw new BrowserHawkException("" + ex.Message);
			}
			return text;
		}

		private static string BuildPltBodySupport(PLTOptions pltOptions)
		{
			string text;
			// Only IOException is wrapped here; any other exception propagates unchanged.
			try
			{
				text = PltTemplateBuilder.BuildPltBodySupport(pltOptions);
			}
			catch(System.IO.IOException e)
			{
				throw new BrowserHawkException("" + e.Message);
			}
			return text;
		}

		private static void ApplyLicenseKey(string licenseKey)
		{
			// Does nothing unless License.DeveloperKey is set.
			if (!License.DeveloperKey)
				return;
			if (License.TryAddRecent(licenseKey))
			{
				// The 8000 ms sleep runs while holding the License lock, so other threads locking
				// License also wait; it only happens when TryAddRecent returns true.
				lock (License)
				{
					License.SetPendingKey(licenseKey);
					Thread.Sleep(8000);
				}
			}
		}

		private static void ApplyExtendedOptions(ExtendedOptions options)
		{
			if (!License.DeveloperKey)
				return;
			string text = "";
			System.Web.HttpRequest httpRequest;
			try
			{
				httpRequest = System.Web.HttpContext.Current.Request;
			}
			catch(NullReferenceException)
			{
				throw new BrowserHawkException("");
			}
			if(httpRequest == null)
				throw new BrowserHawkException("");
			text = httpRequest.ServerVariables.Get("");
			// When either check passes, the options get a new PageMessage, a BackDelay of 8000 and
			// a prefix on BodyTag.
			if (License.TryAddRecent(text) || License.MatchesStoredKey(text))
			{
				options.PageMessage = "";
				options.BackDelay = 8000;
				options.BodyTag = "" + options.BodyTag;
			}
		}

		internal static bool HasProperty(string name)
		{
			System.Reflection.PropertyInfo[] properties = BrowserObjType.GetProperties();
			for (int num = 0; num < properties.Length; num++)
			{
				// Both sides are uppercased, so "Browser" matches "BROWSER"; a null name throws.
				if (properties[num].Name.ToUpper().Equals(name.ToUpper()))
					return true;
			}
			return false;
		}

		internal static string ResolveClientIp()
		{
			System.Web.HttpContext httpContext = System.Web.HttpContext.Current;
			if (httpContext == null)
				return null;
			System.Web.HttpRequest request = httpContext.Request;
			string strValue = request.Headers[""];
			// Checks run in order: the whole first header as one IP, then each trimmed
			// comma-separated entry, first match winning, then capture group 1 from a second
			// header, then a server variable.
			if (strValue != null && IpAddressPattern.Match(strValue).Success)
				return strValue;
			if (strValue != null && strValue.IndexOf("") >= 0)
			{
				string[] array = strValue.Split(new char[]{','});
				for (int num = 0; num < array.Length; num++)
				{
					string text2 = array[num].Trim();
					if (IpAddressPattern.Match(text2).Success)
						return text2;
				}
			}
			string text = request.Headers[""];
			if (text != null)
			{
				System.Text.RegularExpressions.Match match = IpHeaderPattern.Match(text);
				if (match.Success)
					return match.Groups[1].Value;
			}
			return request.ServerVariables.Get("");
		}

		static BrowserObj()
		{
			LicenseFactor = 17.01;
			LicenseStamp = new System.DateTime(201,1,25);
			SettingsFileName = "5";
			RegistryKeyPath = "5";
			FallbackRegistryKeyPath = "5";
			// Cached type used by HasProperty for its reflection lookup.
			BrowserObjType = typeof(BrowserObj);
			NumberFormat = new System.Globalization.CultureInfo("", false).NumberFormat;
			CachedValue = null;
			DefaultProperties = null;
			DateFormat = System.Globalization.DateTimeFormatInfo.InvariantInfo.SortableDateTimePattern;
			DatabaseVersion = "";
			DatabaseDate = "";
			IpAddressPattern = new Regex("");
			IpHeaderPattern = new Regex("");
		}
	}
}
