/*
 * Exposes a BrowserObj's detected browser and device capabilities as read-only properties, and
 * adds reverse-DNS helpers. Each public getter first calls RequireProperty with a value from
 * RuleEngineResult.f, then returns a backing member. The matching internal Set method writes the
 * same member that getter reads. The backing members have names unrelated to the properties, so
 * any change must keep each getter and its setter on the same member. ResolveIP turns an address,
 * or the stored ProxyScript, into a host name, and returns an empty string when no usable name is
 * found.
 */
namespace selraTec.BrowserHawk
{
	using System;
	using System.Net;
	using System.Collections;

	public partial class BrowserObj : ICloneable, IEnumerable
	{
		internal void SetWAP_SubscriberID(string val)
		{
			this.ResponseBody = val;
		}

		public double WinInstallerMinVer
		{
			get
			{
				// EnsureFullLicense runs before RequireProperty, which makes this the one getter
				// here with an extra check ahead of the property requirement.
				EnsureFullLicense();
				this.RequireProperty(RuleEngineResult.f("", 9));
				return this.ElapsedSeconds;
			}
		}

		internal void SetWinInstallerMinVer(double val)
		{
			this.ElapsedSeconds = val;
		}

		public string ContainerBrowser
		{
			get
			{
				this.RequireProperty(RuleEngineResult.f("", 9));
				return this.TempFolder;
			}
		}

		internal void SetContainerBrowser(string val)
		{
			this.TempFolder = val;
		}

		public double ContainerVersion
		{
			get
			{
				this.RequireProperty(RuleEngineResult.f("", 11));
				return this.IdleTime;
			}
		}

		internal void SetContainerVersion(double val)
		{
			this.IdleTime = val;
		}

		public string ContainerFullversion
		{
			get
			{
				this.RequireProperty(RuleEngineResult.f("", 13));
				return this.HostName;
			}
		}

		internal void SetContainerFullversion(string val)
		{
			this.HostName = val;
		}

		public bool XMLHttpRequest
		{
			get
			{
				this.RequireProperty(RuleEngineResult.f("", 6));
				return this.IsEncrypted;
			}
		}

		internal void SetXMLHttpRequest(bool val)
		{
			this.IsEncrypted = val;
		}

		public bool MobileDevice
		{
			get
			{
				this.RequireProperty(RuleEngineResult.f("", 0));
				return this.LegacyMode;
			}
		}

		internal void SetMobileDevice(bool val)
		{
			this.LegacyMode = val;
		}

		public string DeviceName
		{
			get
			{
				this.RequireProperty(RuleEngineResult.f("", 15));
				return this.Fingerprint;
			}
		}

		internal void SetDeviceName(string val)
		{
			this.Fingerprint = val;
		}

		public bool WebKit
		{
			get
			{
				this.RequireProperty(RuleEngineResult.f("", 18));
				return this.IsMobile;
			}
		}

		internal void SetWebKit(bool val)
		{
			this.IsMobile = val;
		}

		public string WebKitVersion
		{
			get
			{
				this.RequireProperty(RuleEngineResult.f("", 6));
				return this.DeviceName2;
			}
		}

		internal void SetWebKitVersion(string val)
		{
			this.DeviceName2 = val;
		}

		public string DeviceType
		{
			get
			{
				this.RequireProperty(RuleEngineResult.f("", 0));
				return this.PlatformName;
			}
		}

		internal void SetDeviceType(string val)
		{
			this.PlatformName = val;
		}

		public bool NETCLRInstalled
		{
			get
			{
				this.RequireProperty(RuleEngineResult.f("", 9));
				return this.IsRetrying;
			}
		}

		internal void SetNETCLRInstalled(bool val)
		{
			this.IsRetrying = val;
		}

		public string NETCLRVersion
		{
			get
			{
				this.RequireProperty(RuleEngineResult.f("", 9));
				return this.ProfileName;
			}
		}

		internal void SetNETCLRVersion(string val)
		{
			this.ProfileName = val;
		}

		public bool Gecko
		{
			get
			{
				this.RequireProperty(RuleEngineResult.f("", 7));
				return this.IsDefaultProfile;
			}
		}

		internal void SetGecko(bool val)
		{
			this.IsDefaultProfile = val;
		}

		public string GeckoBuildDate
		{
			get
			{
				this.RequireProperty(RuleEngineResult.f("", 7));
				return this.DownloadFolder;
			}
		}

		internal void SetGeckoBuildDate(string val)
		{
			this.DownloadFolder = val;
		}

		public string ProxyString
		{
			get
			{
				this.RequireProperty(RuleEngineResult.f("", 4));
				return this.OutputFolder;
			}
		}

		internal void SetProxyString(string val)
		{
			this.OutputFolder = val;
		}

		public string ResolveIP()
		{
			// Without a stored ProxyScript there is nothing to look up, so this overload throws a
			// BrowserHawkException instead of returning the empty string that the static overload
			// gives on failure.
			if (this.ProxyScript == null)
			{
				throw new BrowserHawkException(RuleEngineResult.f("", 7));
			}
			return BrowserObj.ResolveIP(this.ProxyScript);
		}

		public static string ResolveIP(string ip)
		{
			string result;
			// Any exception from the lookup, such as an unresolvable address or a null or
			// malformed argument, is caught here and turned into an empty string.
			try
			{
				string host = Dns.GetHostEntry(ip).HostName;
				if (host.Length > 0 && char.IsDigit(host[host.Length - 1]))
				{
					host = "";
				}
				result = host;
			}
			catch
			{
				result = "";
			}
			return result;
		}

		public static string ResolveIP(IPAddress ip)
		{
			// ip.ToString() runs before the string overload's try block, so a null IPAddress
			// throws here instead of producing an empty string.
			return BrowserObj.ResolveIP(ip.ToString());
		}

		public bool Win16
		{
			get
			{
				this.RequireProperty(RuleEngineResult.f("", 15));
				return this.HasTimedOut;
			}
		}

		internal void SetWin16(bool val)
		{
			this.HasTimedOut = val;
		}

		public bool IFrames
		{
			get
			{
				this.RequireProperty(RuleEngineResult.f("", 18));
				return this.IsSandboxed;
			}
		}

		internal void SetIFrames(bool val)
		{
			this.IsSandboxed = val;
		}

		public bool EmailCrawler
		{
			get
			{
				this.RequireProperty(RuleEngineResult.f("", 0));
				return this.IsBlocked;
			}
		}

		internal void SetEmailCrawler(bool val)
		{
			this.IsBlocked = val;
		}

		public bool XML
		{
			get
			{
				this.RequireProperty(RuleEngineResult.f("", 0));
				return this.IsRedirected;
			}
		}

		internal void SetXML(bool val)
		{
			this.IsRedirected = val;
		}
	}
}
