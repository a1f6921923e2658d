// The options of an extended detection:
// which properties to test (a RuleSet2), where the result is kept in the Session, the page texts
// and the check settings the rules file sets, and the JavaScript expressions the client evaluates.
using System;
using System.Collections;

namespace selraTec.BrowserHawk
{
	public class ExtendedOptions : ICloneable
	{
		private RuleSet2 properties = new RuleSet2();
		internal Hashtable JSEvals = new Hashtable();
		internal Hashtable WebResources = new Hashtable();

		public ExtendedOptions()
		{
		}

		/// <summary>The properties to test.</summary>
		internal RuleSet2 Properties
		{
			get { return properties; }
			set { properties = value; }
		}

		/// <summary>The properties to test as a comma-separated list.</summary>
		public string PropertiesString
		{
			get { return properties.ToString(); }
			set { properties = new RuleSet2(value); }
		}

		/// <summary>The Session key under which the detected object is kept.</summary>
		public string CacheToken { get; set; }
		/// <summary>Detect again even when the Session holds a result.</summary>
		public bool CacheForceRefresh { get; set; }
		public bool RulesExecution { get; set; }

		public string BodyTag { get; set; }
		public string BodyTagForPLT { get; set; }
		public string BodyTagSupportForPLT { get; set; }
		public string DoctypeTag { get; set; }
		public string PageMessage { get; set; }
		public string PageTitle { get; set; }
		public string HeadData { get; set; }
		public int BackDelay { get; set; }
		public string PluginCustomID { get; set; }
		public string FontsToCheck { get; set; }
		public string PortsToCheck { get; set; }
		public string PortCheckURL { get; set; }
		public string HighSecurityMessage { get; set; }
		public string HighSecurityLink { get; set; }
		public string CookieDomain { get; set; }
		public int RequestType { get; set; }
		public string ServerURL { get; set; }
		public string SupportFilesRoot { get; set; }
		public int BroadbandMaxWait { get; set; }
		public int JavaCheckType { get; set; }
		public int SpeedCheckType { get; set; }
		public int SpeedCheckMaxWait { get; set; }
		public int SpeedCheckTestSeconds { get; set; }
		public int SpeedCheckMaxBpsCutoff { get; set; }
		public int UploadSpeedCheckTestSeconds { get; set; }
		public int UploadSpeedCheckFirstDataSize { get; set; }
		public int UploadSpeedCheckMaxDataSize { get; set; }
		public int UploadSpeedCheckMaxWait { get; set; }

		/// <summary>Adds a JavaScript expression whose value the client posts under the given name.</summary>
		public void SetJSEval(string name, string expression)
		{
			JSEvals[name] = expression;
		}

		public void SetWebResourceToCheck(string name, string url)
		{
			WebResources[name] = url;
		}

		public object Clone()
		{
			ExtendedOptions copy = (ExtendedOptions)MemberwiseClone();
			copy.properties = new RuleSet2(properties.ToString());
			copy.JSEvals = (Hashtable)JSEvals.Clone();
			copy.WebResources = (Hashtable)WebResources.Clone();
			return copy;
		}
	}
}
