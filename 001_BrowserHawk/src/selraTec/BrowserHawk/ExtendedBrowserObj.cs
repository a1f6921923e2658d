using System;
using System.Reflection;
using System.Text;

namespace selraTec.BrowserHawk
{
	/// <summary>
	/// A collection of BrowserHawk browser detection properties. 
	/// </summary>
	[Serializable]
	public class ExtendedBrowserObj : System.ICloneable, System.Collections.IEnumerable, System.Runtime.Serialization.IObjectReference 
	{
		/// <summary>
		/// BrowserHawk detection flags. 
		/// </summary>
		[Obsolete("Due to 64-bit limitations please use the String-based property names instead")]
		public struct Prop
		{
			/// <summary>
			/// No Plugin Flag (0).
			/// </summary>
			public const long PLUGIN_NONE = 0; 
			/// <summary>
			/// Macromedia Flash Player Plugin Flag (One).
			/// </summary>
			public const long PLUGIN_FLASH = 1; 
			/// <summary>
			/// Macromedia Shockwave Director Plugin Flag (2).
			/// </summary>
			public const long PLUGIN_DIRECTOR = 2; 
			/// <summary>
			/// Microsoft Windows Media Player Plugin detection Flag (4).
			/// </summary>
			public const long PLUGIN_MEDIAPLAYER = 4; 
			/// <summary>
			/// Real Networks RealPlayer Plugin detection Flag (8).
			/// </summary>
			public const long PLUGIN_REALPLAYER = 8; 
			/// <summary>
			/// Apple QuickTime Plugin detection Flag (16).
			/// </summary>
			public const long PLUGIN_QUICKTIME = 16; 
			/// <summary>
			/// Adobe Acrobat Reader Plugin - Flag (32).
			/// </summary>
			public const long PLUGIN_ACROBAT = 32; 
			/// <summary>
			/// Flash Version Extended Properties Flag (64).
			/// </summary>
			public const long PLUGIN_FLASHVEREX = 64; 
			/// <summary>
			/// VBScript Support detection Flag (128).
			/// </summary>
			public const long VBSCRIPTENABLED = 128; 
			/// <summary>
			/// ActiveX Support detection Flag (256).
			/// </summary>
			public const long ACTIVEXENABLED = 256; 
			/// <summary>
			/// VbScript Build/Version detection Flag (512).
			/// </summary>
			public const long VBSCRIPTBUILD = 512; 
			/// <summary>
			/// HTTP Referrer detection Flag (1024).
			/// </summary>
			public const long REFERRER = 1024; 
			/// <summary>
			/// Java Support detection Flag (2048).
			/// </summary>
			public const long JAVAENABLED = 2048; 
			/// <summary>
			/// Session Cookies detection Flag (4096).
			/// </summary>
			public const long COOKIESESS = 4096; 
			/// <summary>
			/// Persistent Cookies detection Flag (8192).
			/// </summary>
			public const long COOKIEPERM = 8192; 
			/// <summary>
			/// Cookie Support detection Flag (16384).
			/// </summary>
			public const long COOKIEBOTH = 16384; 
			/// <summary>
			/// Macromedia Shockwave Director Extended Properties Flag (32768).
			/// </summary>
			public const long PLUGIN_DIRECTORVEREX = 32768; 
			/// <summary>
			/// Microsoft Windows Media Player Extended Properties Flag (65536).
			/// </summary>
			public const long PLUGIN_MEDIAPLAYERVEREX = 65536; 
			/// <summary>
			/// Colour Depth detection Flag (131072).
			/// </summary>
			public const long COLORDEPTH = 131072; 
			/// <summary>
			/// Connection Type detection Flag (262144).
			/// </summary>
			public const long CONNECTIONTYPE = 262144; 
			/// <summary>
			/// Screen Height detection Flag (524288).
			/// </summary>
			public const long HEIGHT = 524288; 
			/// <summary>
			/// Screen Width detection Flag (1048576).
			/// </summary>
			public const long WIDTH = 1048576; 
			/// <summary>
			/// Screen Height (excl taskbar) detection Flag (2097152 ).
			/// </summary>
			public const long HEIGHTAVAIL = 2097152; 
			/// <summary>
			/// Screen Width (excl taskbar) detection Flag (4194304).
			/// </summary>
			public const long WIDTHAVAIL = 4194304; 
			/// <summary>
			/// IPIX Viewer Plugin detection Flag (8388608).
			/// </summary>
			public const long PLUGIN_IPIXVIEWER = 8388608; 
			/// <summary>
			/// JavaScript Support detection Flag (16777216).
			/// </summary>
			public const long JAVASCRIPTENABLED = 16777216; 
			/// <summary>
			/// SVG Viewer Plugin detection Flag (33554432).
			/// </summary>
			public const long PLUGIN_SVGVIEWER = 33554432; 
			/// <summary>
			/// Crystal Reports Plugin detection Flag (67108864).
			/// </summary>
			public const long PLUGIN_CRYSTALREPORTS = 67108864; 
			/// <summary>
			/// Viewpoint Plugin detection Flag (134217728).
			/// </summary>
			public const long PLUGIN_VIEWPOINT = 134217728; 
			/// <summary>
			/// Authorware Plugin detection Flag (268435456).
			/// </summary>
			public const long PLUGIN_AUTHORWARE = 268435456; 
			/// <summary>
			/// MapGuide Viewer Plugin detection Flag (536870912).
			/// </summary>
			public const long PLUGIN_MAPGUIDE = 536870912; 
			/// <summary>
			/// Citrix Plugin detection Flag (1073741824).
			/// </summary>
			public const long PLUGIN_CITRIX = 1073741824; 
			/// <summary>
			/// Java Version detection Flag (2147483648).
			/// </summary>
			public const long JAVAVERSION = 2147483648; 
			/// <summary>
			/// MSXML detection Flag (4294967296).
			/// </summary>
			public const long MSXML = 4294967296; 
			/// <summary>
			/// Text Size detection Flag (8589934592 ).
			/// </summary>
			public const long TEXTSIZE = 8589934592; 
			/// <summary>
			/// JavaScript Build / Version detection Flag (17179869184).
			/// </summary>
			public const long JAVASCRIPTBUILD = 17179869184; 
			/// <summary>
			/// Timezone detection Flag (34359738368).
			/// </summary>
			public const long TIMEZONEDIFF = 34359738368; 
			/// <summary>
			/// Browser Date/Time detection Flag (68719476736).
			/// </summary>
			public const long BROWSERDATETIME = 68719476736; 
			/// <summary>
			/// Browser Build detection Flag (137438953472).
			/// </summary>
			public const long BROWSERBUILD = 137438953472; 
			/// <summary>
			/// ClearType detection Flag (274877906944).
			/// </summary>
			public const long FONTSMOOTHING = 274877906944; 
			/// <summary>
			/// System Language detection Flag (549755813888).
			/// </summary>
			public const long LANGSYSTEM = 549755813888; 
			/// <summary>
			/// User Language detection Flag (1099511627776).
			/// </summary>
			public const long LANGUSER = 1099511627776; 
			/// <summary>
			/// VMBuild detection Flag (2199023255552).
			/// </summary>
			public const long MSJVMBUILD = 2199023255552; 
			/// <summary>
			/// Java Runtime Version detection Flag (4398046511104).
			/// </summary>
			public const long PLUGIN_JAVAVER = 4398046511104; 
			/// <summary>
			/// Java Runtime Vendor detection Flag (8796093022208).
			/// </summary>
			public const long JAVAVENDOR = 8796093022208; 
			/// <summary>
			/// QuickTime Extended Properties Flag (17592186044416).
			/// </summary>
			public const long PLUGIN_QUICKTIMEVEREX = 17592186044416; 
			/// <summary>
			/// RealPlayer Build Detection Flag (35184372088832).
			/// </summary>
			public const long PLUGIN_REALPLAYERBUILD = 35184372088832; 
			/// <summary>
			/// Microsoft NetMeeting Build Detection Flag (70368744177664 ).
			/// </summary>
			public const long NETMEETINGBUILD = 70368744177664; 
			/// <summary>
			/// Adobe Acrobar Reader Extended Properties Flag (140737488355328).
			/// </summary>
			public const long PLUGIN_ACROBATVEREX = 140737488355328; 
			/// <summary>
			/// Browser Date/Time (in milliseconds) detection Flag (281474976710656).
			/// </summary>
			public const long BROWSERDATETIMEMS = 281474976710656; 
			/// <summary>
			/// Browser Connection Speed detection Flag (562949953421312).
			/// </summary>
			public const long CONNECTIONSPEED = 562949953421312; 
			/// <summary>
			/// Operating System Service Pack detection Flag (1125899906842624 ).
			/// </summary>
			public const long SERVICEPACK = 1125899906842624; 
			/// <summary>
			/// Firewall detection Flag (2251799813685248).
			/// </summary>
			public const long FIREWALL = 2251799813685248; 
			/// <summary>
			/// Open Internet Ports detection Flag (4503599627370496).
			/// </summary>
			public const long OPENPORTS = 4503599627370496; 
			/// <summary>
			/// Images Enabled  detection Flag (9007199254740992).
			/// </summary>
			public const long IMAGESENABLED = 9007199254740992; 
			/// <summary>
			/// SSL Enabled  detection Flag  (18014398509481984).
			/// </summary>
			public const long SSLENABLED = 18014398509481984; 
			/// <summary>
			/// SSL Key Size detection Flag (36028797018963968).
			/// </summary>
			public const long SSLKEYSIZE = 36028797018963968; 
			/// <summary>
			/// Custom Plugin detection Flag (72057594037927936).
			/// </summary>
			public const long PLUGIN_CUSTOM = 72057594037927936; 
			/// <summary>
			/// Pop-Ups Blocked detection Flag (144115188075855872).
			/// </summary>
			public const long POPUPSBLOCKED = 144115188075855872; 
			/// <summary>
			/// Installed Fonts detection Flag (288230376151711744 ).
			/// </summary>
			public const long FONTSINSTALLED = 288230376151711744; 
			/// <summary>
			/// Screen Size detection Flag (1572864).
			/// </summary>
			public const long SCREENSIZE = 1572864; 
			/// <summary>
			/// Browser Window Size detection Flag (6291456).
			/// </summary>
			public const long BROWSERSIZE = 6291456; 
			/// <summary>
			/// Every Plugin detection Flag (66986646410625023).
			/// </summary>
			public const long PLUGIN_ALL = 66986646410625023;
			/// <summary>
			/// Every Detection Flag (66986646410625023).
			/// </summary>
			public const long ALL = 66986646410625023;
		}

		private static Type classType;
		private bool isUnsupported = false;

		#region Variables.Declaration
		internal bool JavaScriptEnabledValue;
		internal bool JavaEnabledValue;

		internal int HeightValue=-1;
		internal int HeightAvailValue=-1;
		internal int WidthValue=-1;
		internal int WidthAvailValue=-1;
		internal int PluginFlashValue=-1;
		internal string PluginFlashVerExValue;
		internal int PluginDirectorValue=-1;
		internal string PluginDirectorVerExValue;
		internal int PluginQuickTimeValue=-1;
		internal int PluginAcrobatValue=-1;
		internal int PluginRealPlayerValue=-1;
		internal int PluginMediaPlayerValue=-1;
		internal string PluginMediaPlayerVerExValue;
		internal string ConnectionTypeValue;
		internal int ColorDepthValue=-1;
		internal bool ActiveXEnabledValue;
		internal bool VBScriptEnabledValue;
		internal int PluginIPIXViewerValue=-1;
		internal int PluginSVGViewerValue=-1;
		internal int PluginCrystalReportsValue=-1;
		internal int PluginCitrixValue=-1;
		internal int PluginViewpointValue=-1;
		internal int PluginAuthorwareValue=-1;
		internal int PluginMapGuideValue=-1;
		internal string JavaVersionValue;
		internal int MSXMLValue=-1;
		internal int TextSizeValue=-1;
		internal string VBScriptBuildValue;
		internal string JavaScriptBuildValue;
		internal double TimeZoneDiffValue=-99d;

		internal string BrowserBuildValue;
		internal bool FontSmoothingValue;
		internal string LangSystemValue;
		internal string LangUserValue;
		internal string MSJVMBuildValue;
		internal string BrowserDateTimeValue;
		internal string PluginJavaVerValue;
		internal string JavaVendorValue;
		internal string PluginQuickTimeVerExValue;
		internal string PluginRealPlayerBuildValue;
		internal string NetMeetingBuildValue;
		internal string PluginAcrobatVerExValue;
		internal long BrowserDateTimeMsValue;
		internal string ReferrerValue;
		internal bool SessionCookiesValue;
		internal bool ErrorLogger;

		internal int ConnectionSpeedValue;
		internal int ConnectionLatencyValue;

		internal string ServicePackValue;
		internal bool FirewallValue;
		internal string OpenPortsValue;
		internal bool ImagesEnabledValue;
		internal bool SSLEnabledValue;
		internal int SSLKeySizeValue;
		internal int PluginCustomValue;
		internal bool PopupsBlockedValue;
		internal string[] FontListValue;
		internal string ExtraInfo;
		internal string ExtraNote;
		internal bool HighSecurityValue;
		internal bool IsFromCacheValue;
		internal string OSNameValue;
		internal string OSVersionValue;
		internal string OSArchValue;
		internal string ContainerBrowserValue;
		internal double ContainerVersionValue=-1;
		internal string ContainerFullversionValue;
		internal int DisplayXDPIActualValue;
		internal int DisplayYDPIActualValue;
		internal int DisplayXDPILogicalValue;
		internal int DisplayYDPILogicalValue;
		internal bool BroadbandValue;
		internal string Flip4MacValue;

		private System.Collections.Hashtable jsEvals;
		private int pluginSilverlightValue;
		private string pluginSilverlightVerExValue;
		private int uploadConnectionSpeedValue;
		private int uploadConnectionLatencyValue;
		private int osBitSizeValue;
		private int pluginFlashBlockedValue;
		private int browserBitSizeValue;
		private string osDetailsValue;

		internal bool IECompatibilityModeValue;
		internal bool WindowsUIValue;
		internal bool WebStorageEnabledValue;
		internal string OpenWebResourcesValue;
		internal bool MicrophoneValue;
		internal bool MicrophonePermissionValue;
		internal bool WebcamValue;
		internal bool WebcamPermissionValue;
		internal bool SpeakersValue;
		internal string IPAddrLocalValue;
		#endregion

		internal BrowserObj Browser;

		internal RuleSet2 FlagSet = new RuleSet2();
		
		/// <summary>
		/// Creates the extended properties for a browser object
		/// </summary>
		public ExtendedBrowserObj(BrowserObj browObj)
		{
			Browser=browObj;
		}

		internal BrowserObj BrowserObj
		{
			get {return Browser;}
		}

		internal RuleSet2 PropertyMask
		{
			get {return FlagSet;}
			set {FlagSet = value;}
		}

		/// <summary>
		/// Translate browser capability string names to more user friendly descriptions
		/// </summary>
		/// <param name="key">The string to translate</param>
		/// <returns>The display-safe (and translated) description</returns>
		public string Translate(string key)
		{
			#region Localisation
			return BrowserCapabilityReader.DescribeProperty(key, this);
			#endregion
		}


		/// <summary>
		/// <para>Gets whether the client has JavaScript support enabled.</para>
		/// </summary>
		public bool JavaScriptEnabled 
		{
			get {return JavaScriptEnabledValue;}
		}
		internal void SetJavaScriptEnabled(bool value){JavaScriptEnabledValue=value;}
		
		/// <summary>
		/// <para>Gets whether Java is enabled</para>
		/// </summary>
		public bool JavaEnabled 
		{
			get {return JavaEnabledValue;}
		}
		internal void SetJavaEnabled(bool value){JavaEnabledValue=value;}

		/// <summary>
		/// Height of user's browser window 
		/// </summary>
		public int Height 
		{
			get {return HeightValue;}
		}
		internal void SetHeight(int value){HeightValue=value;}

		/// <summary>
		/// Height of user's screen
		/// </summary>
		public int HeightAvail 
		{
			get {return HeightAvailValue;}
		}
		internal void SetHeightAvail(int value){HeightAvailValue=value;}

		/// <summary>
		/// Width of user's browser window
		/// </summary>
		public int Width 
		{
			get {return WidthValue;}
		}
		internal void SetWidth(int value){WidthValue=value;}

		/// <summary>
		/// Width of user's screen
		/// </summary>
		public int WidthAvail 
		{
			get {return WidthAvailValue;}
		}
		internal void SetWidthAvail(int value){WidthAvailValue=value;}

		/// <summary>
		/// Flash Plugin installation and version
		/// </summary>
		/// <remarks><p>The Plugin Version is returned by the Plugin_FlashVerEx property.</p></remarks>
		public int Plugin_Flash
		{
			get{return PluginFlashValue;}
		}
		internal void SetPluginFlash(int value){PluginFlashValue=value;}

		/// <summary>
		/// The extended version of the plugin if installed and if detected.
		/// </summary>
		public string Plugin_FlashVerEx
		{
			get{return PluginFlashVerExValue;}
		}
		internal void SetPluginFlashVerEx(string value){PluginFlashVerExValue=value;}

		/// <summary>
		/// Macromedia Shockwave Director Plugin installation and version
		/// </summary>
		/// <remarks>
		/// <p>The plugin version is returned by the Plugin_DirectorVerEx property.</p></remarks>
		public int Plugin_Director
		{
			get{return PluginDirectorValue;}
		}
		internal void SetPluginDirector(int value){PluginDirectorValue=value;}

		/// <summary>
		/// The extended version of the plugin if installed and if detected.
		/// </summary>
		public string Plugin_DirectorVerEx
		{
			get{return PluginDirectorVerExValue;}
		}
		internal void SetPluginDirectorVerEx(string value){PluginDirectorVerExValue=value;}

		/// <summary>
		/// QuickTime Plugin installation and version
		/// </summary>
		public int Plugin_QuickTime
		{
			get{return PluginQuickTimeValue;}
		}
		internal void SetPluginQuickTime(int value){PluginQuickTimeValue=value;}

		/// <summary>
		/// Adobe Acrobat Reader Plugin installation and version
		/// </summary>
		public int Plugin_Acrobat
		{
			get{return PluginAcrobatValue;}
		}
		internal void SetPluginAcrobat(int value){PluginAcrobatValue=value;}

		/// <summary>
		/// RealNetworks RealPlayer Plugin installation and version
		/// </summary>
		public int Plugin_RealPlayer
		{
			get{return PluginRealPlayerValue;}
		}
		internal void SetPluginRealPlayer(int value){PluginRealPlayerValue=value;}

		/// <summary>
		/// Microsoft Windows Media Player Plugin installation and version
		/// </summary>
		public int Plugin_MediaPlayer 
		{
			get {return PluginMediaPlayerValue;}
		} 
		internal void SetPluginMediaPlayer(int value){PluginMediaPlayerValue=value;}

		/// <summary>
		/// The extended version of the Plugin -> if installed and if detected
		/// </summary>
		public string Plugin_MediaPlayerVerEx
		{
			get{return PluginMediaPlayerVerExValue;}
		}
		internal void SetPluginMediaPlayerVerEx(string value){PluginMediaPlayerVerExValue=value;}

		/// <summary>
		/// Browser's connection type
		/// </summary>
		public string ConnectionType
		{
			get{return ConnectionTypeValue;}
		}
		internal void SetConnectionType(string value){ConnectionTypeValue=value;}

		/// <summary>
		/// <p>
		/// Number of bits available in a pixel of an image
		/// </p>
		/// </summary>
		public int ColorDepth
		{
			get {return ColorDepthValue;}
		}
		internal void SetColorDepth(int value){ColorDepthValue=value;}

		/// <summary>
		/// <p>
		/// Specifies whether ActiveX is enabled in client browsers
		/// </p>
		/// </summary>
		public bool ActiveXEnabled
		{
			get{return ActiveXEnabledValue;}
		}
		internal void SetActiveXEnabled(bool value){ActiveXEnabledValue=value;}

		/// <summary>
		/// <p>
		/// Gets whether the client browser has Visual Basic (R) Scripting support
		/// </p>
		/// </summary>
		public bool VBScriptEnabled
		{
			get{return VBScriptEnabledValue;}
		}
		internal void SetVBScriptEnabled(bool value){VBScriptEnabledValue=value;}

		/// <summary>
		/// IPIX Viewer Plugin installation and version
		/// </summary>
		public int Plugin_IPIXViewer 
		{ 
			get { return PluginIPIXViewerValue; }
		}
		internal void SetPluginIPIXViewer(int value){PluginIPIXViewerValue=value;}

		/// <summary>
		/// SVG Viewer Plugin installation and version
		/// </summary>
		public int Plugin_SVGViewer 
		{
			get {return PluginSVGViewerValue;}
		}
		internal void SetPluginSVGViewer(int value){PluginSVGViewerValue=value;}

		/// <summary>
		/// Crystal Reports Viewer Plugin installation and version
		/// </summary>
		public int Plugin_CrystalReports 
		{
			get {return PluginCrystalReportsValue;}
		}
		internal void SetPluginCrystalReports(int value){PluginCrystalReportsValue=value;}

		/// <summary>
		/// Citrix Web Client Plugin installation and version
		/// </summary>
		public int Plugin_Citrix 
		{
			get {return PluginCitrixValue;}
		}
		internal void SetPluginCitrix(int value){PluginCitrixValue=value;}

		/// <summary>
		/// Viewpoint Media Player Plugin installation and version
		/// </summary>
		public int Plugin_Viewpoint
		{
			get {return PluginViewpointValue;}
		}
		internal void SetPluginViewpoint(int value){PluginViewpointValue=value;}

		/// <summary>
		/// Authorware Web Player Plugin installation and version
		/// </summary>
		public int Plugin_Authorware 
		{
			get{return PluginAuthorwareValue;}
		}
		internal void SetPluginAuthorware(int value){PluginAuthorwareValue=value;}

		/// <summary>
		/// <p>
		/// MapGuide Viewer Plugin installation and version
		/// </p>
		/// </summary>
		public int Plugin_MapGuide
		{
			get {return PluginMapGuideValue;}
		}
		internal void SetPluginMapGuide(int value){PluginMapGuideValue=value;}

		/// <summary>
		/// <p>
		/// Gets the version of the Java Runtime Environment or Java Development Kit.
		/// </p>
		/// </summary>
		public string JavaVersion
		{
			get{return JavaVersionValue;}
		}
		internal void SetJavaVersion(string value){JavaVersionValue=value;}

		/// <summary>
		/// <p>
		/// Microsoft XML Parser version, if installed
		/// </p>
		/// </summary>
		public int MSXML
		{
			get{return MSXMLValue;}
		}
		internal void SetMSXML(int value){MSXMLValue=value;}

		/// <summary>
		/// <p>
		/// The user's text size setting
		/// </p>
		/// </summary>
		public int TextSize
		{
			get{return TextSizeValue;}
		}
		internal void SetTextSize(int value){TextSizeValue=value;}

		/// <summary>
		/// <p>
		/// Gets the build of the VBScript installed in the browser.
		/// </p>
		/// </summary>
		public string VBScriptBuild
		{
			get{return VBScriptBuildValue;}
		}
		internal void SetVBScriptBuild(string value){VBScriptBuildValue = value;}

		/// <summary>
		/// <p>
		/// Gets the build of the JavaScript installed in the browser.
		/// </p>
		/// </summary>
		public string JavaScriptBuild
		{
			get{return JavaScriptBuildValue;}
		}
		internal void SetJavaScriptBuild(string value){JavaScriptBuildValue = value;}

		/// <summary>
		/// Difference between client time and Coordinated Universal Time (UTC). 
		/// </summary>
		public double TimeZoneDiff 
		{
			get { return TimeZoneDiffValue;}
		} 
		internal void SetTimeZoneDiff(double value){TimeZoneDiffValue=value;}

		/// <summary>
		/// <p>
		/// Gets the build of the browser, if availble.
		/// </p>
		/// </summary>
		public string BrowserBuild 
		{
			get {return BrowserBuildValue;}
		}
		internal void SetBrowserBuild(string value){BrowserBuildValue=value;}

		/// <summary>
		/// <p>
		/// Indicates whether Microsoft's ClearType technology is enabled
		/// </p>
		/// </summary>
		public bool FontSmoothing
		{
			get { return FontSmoothingValue; }
		}
		internal void SetFontSmoothing(bool value) { FontSmoothingValue = value; }

		/// <summary>
		/// <p>
		/// Gets the the primary language defined in the operating system
		/// </p>
		/// </summary>
		public string LangSystem 
		{
			get {return LangSystemValue;}
		}
		internal void SetLangSystem(string value){LangSystemValue=value;}

		/// <summary>
		/// <p>
		/// Gets the first language defined in the User's browser settings
		/// </p>
		/// </summary>
		public string LangUser
		{
			get {return LangUserValue;}
		}
		internal void SetLangUser(string value){LangUserValue=value;}

		/// <summary>
		/// <p>
		/// Gets the Microsoft JVM build in the browser if available
		/// </p>
		/// </summary>
		public string MSJVMBuild
		{
			get {return MSJVMBuildValue;}
		}
		internal void SetMSJVMBuild(string value){MSJVMBuildValue=value;}

		/// <summary>
		/// <p>
		/// Gets the current browser date and time
		/// </p>
		/// </summary>
		public string BrowserDateTime
		{
			get {return BrowserDateTimeValue;}
		}
		internal void SetBrowserDateTime(string value){BrowserDateTimeValue=value;}

		/// <summary>
		/// <p>
		/// Gets the version of the Java plugin installed in the user's browser, if detected
		/// </p>
		/// </summary>
		public string Plugin_JavaVer 
		{
			get {return PluginJavaVerValue;}
		}
		internal void SetPluginJavaVer(string value){PluginJavaVerValue = value;}

		/// <summary>
		/// <p>
		/// Gets the name of the vendor of the Java Runtime Environment or Java Development Kit.
		/// </p>
		/// </summary>
		public string JavaVendor
		{
			get{return JavaVendorValue;}
		}
		internal void SetJavaVendor(string value){JavaVendorValue = value;}

		/// <summary>
		/// <p>
		/// The extended version of the installed QuickTime player
		/// </p>
		/// </summary>
		public string Plugin_QuickTimeVerEx
		{
			get{return PluginQuickTimeVerExValue;}
		}
		internal void SetPluginQuickTimeVerEx(string value){PluginQuickTimeVerExValue=value;}

		/// <summary>
		/// <p>
		/// The extended version of the installed RealPlayer application.
		/// </p>
		/// </summary>
		public string Plugin_RealPlayerBuild
		{
			get {return PluginRealPlayerBuildValue;}
		}
		internal void SetPluginRealPlayerBuild(string value){PluginRealPlayerBuildValue=value;}

		/// <summary>
		/// <p>
		/// The extended version of the installed NetMeeting application.
		/// </p>
		/// </summary>
		public string NetMeetingBuild 
		{
			get {return NetMeetingBuildValue;}
		}
		internal void SetNetMeetingBuild(string value){NetMeetingBuildValue=value;}

		/// <summary>
		/// <p>
		/// Gets the extended version of the Acrobat Reader Plugin, if installed.
		/// </p>
		/// </summary>
		public string Plugin_AcrobatVerEx
		{
			get{return PluginAcrobatVerExValue;}
		}
		internal void SetPluginAcrobatVerEx(string value){PluginAcrobatVerExValue=value;}

		/// <summary>
		/// <p>
		/// The browser date and time in milliseconds
		/// </p>
		/// </summary>
		public long BrowserDateTimeMs
		{
			get {return BrowserDateTimeMsValue;}
		}
		internal void SetBrowserDateTimeMs(long value){BrowserDateTimeMsValue=value;}

		/// <summary>
		/// <p>
		/// Gets the URL of the page that referred the client request
		/// </p>
		/// </summary>
		public string Referrer
		{
			get {return ReferrerValue;}
		}
		internal void SetReferrer(string value){ReferrerValue=value;}

		/// <summary>
		/// <p>
		/// Gets a value indicating whether the browser allows session cookies to be saved on the client.
		/// </p>
		/// </summary>
		public bool SessionCookies
		{
			get {return SessionCookiesValue;}
		}
		internal void SetSessionCookies(bool value){SessionCookiesValue=value;}

		/// <summary>
		/// <p>
		/// Gets a value indicating whether the browser allows persistent cookies to be saved on the client.
		/// </p>
		/// </summary>
		public bool PersistentCookies
		{
			get {return ErrorLogger;}
		}
		internal void SetPersistentCookies(bool value){ErrorLogger=value;}

		/// <summary>
		/// <p>
		/// Connection Speed in bits per second.  Note: could be 0
		/// </p>
		/// </summary>
		public int ConnectionSpeed
		{
			get {return ConnectionSpeedValue;}
		}
		internal void SetConnectionSpeed(int value){ConnectionSpeedValue=value;}

		/// <summary>
		/// <p>
		/// ConnectionLatency in ms.
		/// </p>
		/// </summary>
		public int ConnectionLatency 
		{
			get {return ConnectionLatencyValue;}
		} 
		internal void SetConnectionLatency(int value){ConnectionLatencyValue=value;}

		/// <summary>
		/// <p>
		/// ServicePack of Windows operating system
		/// </p>
		/// </summary>
		public string ServicePack
		{
			get{return ServicePackValue;}
		}
		internal void SetServicePack(string value){ServicePackValue=value;}

		/// <summary>
		/// <p>
		/// Gets whether a firewall was detected
		/// </p>
		/// </summary>
		public bool Firewall
		{
			get {return FirewallValue;}
		}
		internal void SetFirewall(bool value){FirewallValue=value;}

		/// <summary>
		/// <p>
		/// Gets the list of open ports
		/// </p>
		/// </summary>
		public string OpenPorts
		{
			get {return OpenPortsValue;}
		}
		internal void SetOpenPorts(string value){OpenPortsValue=value;}

		/// <summary>
		/// <p>
		/// Gets a value indicating whether images are enabled in the browser
		/// </p>
		/// </summary>
		public bool ImagesEnabled
		{
			get {return ImagesEnabledValue;}
		}
		internal void SetImagesEnabled(bool value){ImagesEnabledValue=value;}

		/// <summary>
		/// <p>
		/// Gets a value indicating whether a client's browser has Secure Sockets Layer encryption support
		/// </p>
		/// </summary>
		public bool SSLEnabled
		{
			get {return SSLEnabledValue;}
		}
		internal void SetSSLEnabled(bool value){SSLEnabledValue=value;}

		/// <summary>
		/// <p>
		/// Gets the width (or size) of encryption keys supported by the client's browser
		/// </p>
		/// </summary>
		public int SSLKeySize 
		{
			get {return SSLKeySizeValue;}
		}
		internal void SetSSLKeySize(int value){SSLKeySizeValue=value;}

		/// <summary>
		/// Indicate whether the user has Pop Ups blocked
		/// </summary>
		public bool PopupsBlocked 
		{
			get {return PopupsBlockedValue;}
		}
		internal void SetPopupsBlocked(bool value){PopupsBlockedValue=value;}

		/// <summary>
		/// <p>
		/// Custom plugin types added to BrowserHawk
		/// </p>
		/// </summary>
		public int Plugin_Custom
		{
			get {return PluginCustomValue;}
		}
		internal void SetPluginCustom(int value){PluginCustomValue=value;}

		/// <summary>
		/// <p>
		/// Gets the installed fonts as a string separated by commas.
		/// </p>
		/// </summary>
		public string FontsInstalled
		{
			get
            {
                if (this.FontListValue == null)
                {
                    return "";
                } 
                else 
                {
                    StringBuilder builder = new StringBuilder();
                    int i = 0;
                    while (i < (this.FontListValue.Length - 1))
                    {
                        builder.Append(this.FontListValue[i]);
                        builder.Append(',');
                        i++;
                    }
                    if (i < this.FontListValue.Length)
                    {
                        builder.Append(this.FontListValue[i]);
                    }
                    return builder.ToString();
                }
			}
		}
		internal void SetFontList(string[] value){FontListValue=value;}

		/// <summary>
		/// <p>
		/// Gets a value indicating whether the client has a certain font installed
		/// </p>
		/// </summary>
		public bool GetFontInstalled(string font)
		{
			int i;

            if (font != null)
            {
                font = font.Trim();
            }
            if (font == null || font.Equals(""))
            {
                throw new BrowserHawkException("The Font Family must be supplied");
            }
            if (font.IndexOf(',') != -1)
            {
                throw new BrowserHawkException("The GetFontInstalled function only accepts single fonts, please call it once for each font");
            }
            if (this.FontListValue == null)
            {
                return false;
            }
 			for (i = 0; i < this.FontListValue.Length; i++)
			{				
				if (font.ToLower().Equals(this.FontListValue[i].ToLower()))
					return true;				
			}
			return false;
		}

		/// <summary>
		/// <p>
		/// Gets a value that indicates whether the client is in High Security mode
		/// </p>
		/// </summary>
		public bool HighSecurity 
		{
			get {return HighSecurityValue;}
		}
		internal void SetHighSecurity(bool value){HighSecurityValue=value;}

		/// <summary>
		/// <p>
		/// Gets whether the current page is from the page cache
		/// </p>
		/// </summary>
		public bool IsFromCache 
		{
			get {return IsFromCacheValue;}
		}
		internal void SetIsFromCache(bool value){IsFromCacheValue=value;}

		/// <summary>
		/// <p>
		/// Gets the instance stored in the current session under the given token
		/// </p>
		/// </summary>
		public static ExtendedBrowserObj GetFromCache(string token)
		{
			System.Web.SessionState.HttpSessionState session = System.Web.HttpContext.Current.Session;
			if (session == null)
			{
				return null;
			}
			object cached = session[token];
			if (cached is ExtendedBrowserObj)
			{
				return (ExtendedBrowserObj)cached;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// <p>
		/// Operating System name
		/// </p>
		/// </summary>
		public string OSName
		{
			get {return OSNameValue;}
		}
		internal void SetOSName(string value)
		{
			if (value != null)
			{
				if (value.StartsWith(RuleEngineResult.f("", 7)))
				{
					if (value.Equals(RuleEngineResult.f("", 7)))
						this.SetOSDetails(RuleEngineResult.f("", 7));
					else if (value.Equals(RuleEngineResult.f("", 7)))
						this.SetOSDetails(RuleEngineResult.f("", 7));
					else if (value.Equals(RuleEngineResult.f("", 7)))
						this.SetOSDetails(RuleEngineResult.f("", 7));
					else if (value.Equals(RuleEngineResult.f("", 7)))
						this.SetOSDetails(RuleEngineResult.f("", 7));
					else if (value.Equals(RuleEngineResult.f("", 7)))
						this.SetOSDetails(RuleEngineResult.f("", 7));
					else if (value.Equals(RuleEngineResult.f("", 7)))
						this.SetOSDetails(RuleEngineResult.f("", 7));
					else if (value.Equals(RuleEngineResult.f("", 7)))
						this.SetOSDetails(RuleEngineResult.f("", 7));
					else
						this.SetOSDetails(value);
					value = RuleEngineResult.f("", 7);
				}
				else if (value.StartsWith(RuleEngineResult.f("", 7)))
				{
					value = RuleEngineResult.f("", 7);
				}
			}
			OSNameValue=value;
		}

		/// <summary>
		/// <p>
		/// Gets the version of the operating system. Use OSDetails for labels. 
		/// </p>
		/// </summary>
		public string OSVersion 
		{
			get {return OSVersionValue;}
		}
		internal void SetOSVersion(string value){OSVersionValue=value;}

		/// <summary>
		/// <p>
		/// Gets a descriptive label of the operating system
		/// </p>
		/// </summary>
		public string OSDetails 
		{
			get 
			{
				if (osDetailsValue != null)
					return osDetailsValue;
				if (RuleEngineResult.f("", 8).Equals(OSNameValue))
				{
					string device = UserAgentParser.GetOsReleaseName(OSVersionValue);
					if (device != null)
						return RuleEngineResult.f("", 8) + device;
				}
				if (OSNameValue != null && OSNameValue.Length > 0 && !OSNameValue.StartsWith(RuleEngineResult.f("", 8))
					&& OSVersionValue != null && OSVersionValue.Length > 0 && !OSVersionValue.StartsWith(RuleEngineResult.f("", 8)))
					return OSNameValue + RuleEngineResult.f("", 8) + OSVersionValue;
				return OSNameValue;
			}
		}
		internal void SetOSDetails(string value){osDetailsValue=value;}

		/// <summary>
		/// <p>
		/// Gets the Operating system architecture
		/// </p>
		/// </summary>
		public string OSArch 
		{
			get {return OSArchValue;}
		}
		internal void SetOSArch(string value){OSArchValue=value;}

		/// <summary>
		/// The current container browser (if any, may be Null)
		/// </summary>
		public string ContainerBrowser 
		{
			get
			{
				if (ContainerBrowserValue != null && !ContainerBrowserValue.Equals(""))
				{
					return ContainerBrowserValue;
				}

				if (Browser != null)
				{
					return Browser.ContainerBrowser;
				}

				return null;
			}
		}
		internal void SetContainerBrowser(string value){ContainerBrowserValue=value;}

		/// <summary>
		/// The current container version (if any)
		/// </summary>
		public double ContainerVersion 
		{
			get
			{
				if (ContainerVersionValue != -1)
					return ContainerVersionValue;

				if (Browser != null)
					return Browser.ContainerVersion;

                return 0;
			}
		}
		internal void SetContainerVersion(double value){ContainerVersionValue=value;}

		/// <summary>
		/// The full version string for the current container browser
		/// </summary>
		public string ContainerFullversion 
		{
			get
			{
				if (ContainerFullversionValue != null && !ContainerFullversionValue.Equals(""))
				{
					return ContainerFullversionValue;
				}

				if (Browser != null)
					return Browser.ContainerFullversion;

				return null;
			}
		}
		internal void SetContainerFullversion(string value){ContainerFullversionValue=value;}

		/// <summary>
		/// Actual horizontal DPI of the display
		/// </summary>
		public int DisplayXDPIActual 
		{
			get {return DisplayXDPIActualValue;}
		}
		internal void SetDisplayXDPIActual(int value){DisplayXDPIActualValue=value;}

		/// <summary>
		/// Actual vertical DPI of the display
		/// </summary>
		public int DisplayYDPIActual 
		{
			get {return DisplayYDPIActualValue;}
		} 
		internal void SetDisplayYDPIActual(int value){DisplayYDPIActualValue=value;}

		/// <summary>
		/// Logical horizontal DPI of the display
		/// </summary>
		public int DisplayXDPILogical 
		{
			get {return DisplayXDPILogicalValue;}
		}
		internal void SetDisplayXDPILogical(int value){DisplayXDPILogicalValue=value;}

		/// <summary>
		/// Logical vertical DPI of the display
		/// </summary>
		public int DisplayYDPILogical 
		{
			get {return DisplayYDPILogicalValue;}
		}
		internal void SetDisplayYDPILogical(int value){DisplayYDPILogicalValue=value;}

		/// <summary>
		/// <p>
		/// Gets a value indicating whether the client's machine is connected to a broadband network
		/// </p>
		/// </summary>
		public bool Broadband 
		{
			get {return BroadbandValue;}
		}
		internal void SetBroadband(bool value){BroadbandValue=value;}	

		/// <summary>
		/// <p>
		/// Gets the value of the Flip4Mac Plugin if installed
		/// </p>
		/// </summary>
		public string Plugin_Flip4Mac
		{
			get{return Flip4MacValue;}
		}
	
		internal void SetPluginFlip4Mac(string value){Flip4MacValue=value;}
	
		/// <summary>
		/// <p>
		/// Gets the value of the FlipMac Plugin if installed
		/// </p>
		/// </summary>
		[Obsolete("Use Plugin_Flip4Mac instead")]
		public string PluginFlip4Mac
		{
			get{return Flip4MacValue;}
		}
		
		#region JavaScript
		/// <summary>
		/// <p>
		/// Gets an eval result from the browser
		/// </p>
		/// </summary>
		/// <param name="name">The symbol name to evaluate</param>
		public object GetJSEval(string name)
		{
			if (jsEvals == null)
				return null;
		
			string typeDef = (string)jsEvals[name];

			if (typeDef == null)
				return null;

			int separator = typeDef.IndexOf(':');
			if (separator < 0)
				return typeDef;

			string type = typeDef.Substring(0, separator);
            string data = typeDef.Substring(separator + 1);

			if (type.Equals(RuleEngineResult.f("",13)))
				return data;

			if (type.Equals(RuleEngineResult.f("",13)))
			{
				try
				{
					return double.Parse(data);
				}
				catch (Exception)
				{
					return data;
				}
			}

			if (type.Equals(RuleEngineResult.f("",13)))
			{
				try
				{
					return bool.Parse(data);
				}
				catch (System.FormatException)
				{
					return false;
				}
			}

			if (typeDef.Equals(RuleEngineResult.f("",13)))
				return null;

			return data;
		}

		/// <summary>
		/// Get JavaScript Evaluated property names
		/// </summary>
		public System.Collections.ICollection GetJSEvalNames()
		{
			if (jsEvals == null)
				return new string[0];

			return jsEvals.Keys;
		}

		internal void SetJSEvals(System.Collections.Hashtable props)
		{
			jsEvals = props;
		}
		#endregion
	
		/// <summary>
		/// <p>
		/// Microsoft Silverlight plugin installation and version
		/// </p>
		/// </summary>
		public int Plugin_Silverlight
		{
			get {return pluginSilverlightValue;}
		}
		internal void SetPluginSilverlight(int value){pluginSilverlightValue=value;}
	
		/// <summary>
		/// Microsoft Silverlight extended version
		/// </summary>
		public string Plugin_SilverlightVerEx 
		{
			get {return pluginSilverlightVerExValue;}
		}
		internal void SetPluginSilverlightVerEx(string value){pluginSilverlightVerExValue=value;}
	
		/// <summary>
		/// Gets the connection upload speed
		/// </summary>
		public int UploadConnectionSpeed
		{
			get {return uploadConnectionSpeedValue;}
		}
		internal void SetUploadConnectionSpeed(int value){uploadConnectionSpeedValue=value;}
	
		/// <summary>
		/// Gets the connection upload latency
		/// </summary>
		public int UploadConnectionLatency
		{
			get {return uploadConnectionLatencyValue;}
		}
		internal void SetUploadConnectionLatency(int value){uploadConnectionLatencyValue=value;}
	
		/// <summary>
		/// <p>
		/// Flash Player blocked
		/// </p>
		/// </summary>
		public int Plugin_FlashBlocked
		{
			get {return pluginFlashBlockedValue;}
		}
		internal void SetPluginFlashBlocked(int value){pluginFlashBlockedValue=value;}
	
		/// <summary>
		/// Gets the number of bits of the browser
		/// </summary>
		public int BrowserBitSize
		{
			get {return browserBitSizeValue;}
		}
		internal void SetBrowserBitSize(int value){browserBitSizeValue=value;}
	
		/// <summary>
		/// Gets value indicating the client is in an IE compatibility mode
		/// </summary>
		public bool IECompatibilityMode
		{
			get {return IECompatibilityModeValue;}
		}
		internal void SetIECompatibilityMode(bool value){IECompatibilityModeValue=value;}
	
		/// <summary>
		/// Gets value indicating whether the Windows UI is in use
		/// </summary>
		public bool WindowsUI
		{
			get {return WindowsUIValue;}
		}
		internal void SetWindowsUI(bool value){WindowsUIValue=value;}
	
		/// <summary>
		/// Gets value indicating HTML5 WebStorage is enabled
		/// </summary>
		public bool WebStorageEnabled
		{
			get {return WebStorageEnabledValue;}
		}
		internal void SetWebStorageEnabled(bool value){WebStorageEnabledValue=value;}
	
		/// <summary>
		/// Gets a comma-separated list of open web resources
		/// </summary>
		public string OpenWebResources
		{
			get {return OpenWebResourcesValue;}
		}
		internal void SetOpenWebResources(string value){OpenWebResourcesValue=value;}
	
		/// <summary>
		/// Gets whether the given name is in the list of open web resources
		/// </summary>
		public bool IsOpenWebResource(string name)
		{
			if (OpenWebResourcesValue != null)
			{
				char[] charArray = new char[] { ',' };
				string[] strArray = this.OpenWebResourcesValue.Split(charArray);
				for (int i = 0; i < strArray.Length; i++)
				{
					if (strArray[i].Equals(name))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Gets value indicating if a microphone capability is available
		/// </summary>
		public bool Microphone
		{
			get {return MicrophoneValue;}
		}
		internal void SetMicrophone(bool value){MicrophoneValue=value;}
	
		/// <summary>
		/// Gets whether microphone access is permitted
		/// </summary>
		public bool MicrophonePermission
		{
			get {return MicrophonePermissionValue;}
		}
		internal void SetMicrophonePermission(bool value){MicrophonePermissionValue=value;}
	
		/// <summary>
		/// Gets value indicating if a Webcam capability is available
		/// </summary>
		public bool Webcam
		{
			get {return WebcamValue;}
		}
		internal void SetWebcam(bool value){WebcamValue=value;}
	
		/// <summary>
		/// Gets whether Webcam access is permitted
		/// </summary>
		public bool WebcamPermission
		{
			get {return WebcamPermissionValue;}
		}
		internal void SetWebcamPermission(bool value){WebcamPermissionValue=value;}
	
		/// <summary>
		/// Gets value indicating if speakers are available
		/// </summary>
		public bool Speakers
		{
			get {return SpeakersValue;}
		}
		internal void SetSpeakers(bool value){SpeakersValue=value;}
	
		/// <summary>
		/// Gets the local IP Address on a private network
		/// </summary>
		public string IPAddrLocal
		{
			get {return IPAddrLocalValue;}
		}
		internal void SetIPAddrLocal(string value){IPAddrLocalValue=value;}
	
		/// <summary>
		/// Gets the bitsize of the OS
		/// </summary>
		public int OSBitSize
		{
			get {return osBitSizeValue;}
		}
		internal void SetOSBitSize(int value){osBitSizeValue=value;}

		/// <summary>
		/// This routine defines whether the property name is a known property
		/// </summary>
		/// <param name="propertyName"></param>
		public bool IsExtendedProperty(string propertyName)
		{
			if (propertyName != null)
				propertyName = propertyName.Trim();
			if (classType.GetProperty(propertyName) != null)
						return true;
			else
				return false;
		}

		/// <summary>
		/// Creates a shallow-copy clone of the ExtendedBrowserObj
		/// </summary>
		/// <returns></returns>
		public object Clone()
		{
			try
			{
				return this.MemberwiseClone();
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Returns the UNSUPPORTED instance when the deserialized object was marked unsupported
		/// </summary>
		public object GetRealObject(System.Runtime.Serialization.StreamingContext context) 
		{
			if (isUnsupported)
				return UNSUPPORTED;
			return this;
		} 
	
		/// <summary>
		/// This is the unsupported marker instance
		/// </summary>
		public static ExtendedBrowserObj UNSUPPORTED;
		static ExtendedBrowserObj()
		{
			classType = typeof(ExtendedBrowserObj);
			UNSUPPORTED = new ExtendedBrowserObj(null);
			UNSUPPORTED.isUnsupported=true;
		}

		/// <summary>
		/// Returns the plural suffix for a count
		/// </summary>
		/// <param name="count"></param>
		/// <returns></returns>
		private static string PluralSuffix(int count) 
		{
			if (count == 1)
				return "";
			return RuleEngineResult.f("",19);
		}
	
		/// <summary>
		/// Get the approx time is required to download a file of a known size. For accuracy, we measure in seconds
		/// </summary>
		/// <param name="filesize">The size (in bytes)</param>
		/// <returns>The estimated download period (in seconds)</returns>
		public int GetDownloadTimeSec(long filesize)
		{
			EnsureLicensed();
			if (FlagSet != null && !FlagSet.IsListed(RuleEngineResult.f("",16)))
			{
				throw new BrowserHawkException(RuleEngineResult.f("",16));
			}
			int connspeed = this.ConnectionSpeed;
			if (connspeed <= 0)
				return 0;
			double estimate = filesize * 8d / connspeed;
			if (estimate < 1)
				estimate = 1d;
			return (int)(estimate+0.5);			
		}

		/// <summary>
		/// Get the approx time is required to download a file. For accuracy, we measure in seconds
		/// </summary>
		/// <param name="filename">The path of the file</param>
		/// <returns>The estimated download period (in seconds)</returns>
		public int GetDownloadTimeSec(string filename)
		{
			System.IO.FileInfo fi = new System.IO.FileInfo(filename);
			return GetDownloadTimeSec(fi.Length);
		}

		/// <summary>
		/// Get an approximate time required to download a file of a known size. For accuracy, we measure in seconds
		/// </summary>
		/// <param name="filesize">The size (in bytes)</param>
		/// <returns>The estimated download period</returns>
		public string GetDownloadTimeDesc(long filesize)
		{
			EnsureLicensed();
			int downloadtimesec = GetDownloadTimeSec(filesize);
			if (downloadtimesec > 86400)
				return RuleEngineResult.f("",5);

			if (downloadtimesec > 3600)
			{
				int hr = downloadtimesec/3600;
				int min = (int)((((double)(downloadtimesec%3600))/60)+0.5);
				if (min == 60)
				{
					hr++;
					min = 0;
				}
				return hr+RuleEngineResult.f("",5)+PluralSuffix(hr)+RuleEngineResult.f("",5)+min+RuleEngineResult.f("",5)+PluralSuffix(min);
			}

			if (downloadtimesec >= 60)
			{
				int mins = (int)(((double)downloadtimesec/60)+0.5);
				return mins+RuleEngineResult.f("",5)+PluralSuffix(mins);
			}
			
			if (downloadtimesec < 1)
				return RuleEngineResult.f("",5);
			
			return RuleEngineResult.f("",5);
		}

		/// <summary>
		/// Get the approx time is required to download a file. For accuracy, we measure in seconds
		/// </summary>
		/// <param name="filename">The path of the file</param>
		/// <returns>The estimated download period</returns>
		public string GetDownloadTimeDesc(string filename)
		{
			System.IO.FileInfo fi = new System.IO.FileInfo(filename);
			return GetDownloadTimeDesc(fi.Length);
		}

		#region Conversions
		/// <summary>
		/// Creates an XML array from this instance of the ExtendedBrowserObj
		/// </summary>
		/// <returns>An XML string</returns>
		public string ToXML()
		{
			return ToXML(null);
		}

		/// <summary>
		/// Creates an XML array from this instance of the ExtendedBrowserObj
		/// </summary>
		/// <param name="props">An indexed list of CLR tags to output</param>
		/// <returns>An array as a string</returns>
		public string ToXML(System.Collections.Hashtable props)
		{
			selraTec.BrowserHawk.BrowserObj.RequireFullLicense();
			StringBuilder sb=new StringBuilder(4096);
			BrowserObj.AppendXmlHeader(sb, Browser, props);
			this.WriteXmlProperties(sb);
			BrowserObj.AppendXmlFooter(sb);
			return sb.ToString();
		}

		private void AppendEmptyXml(StringBuilder output)
		{
			output.Append(RuleEngineResult.f("",8));
			output.Append(RuleEngineResult.f("",8));
		}

		internal void WriteXmlProperties(StringBuilder output)
		{
			if (this == UNSUPPORTED)
			{
				AppendEmptyXml(output);
			} else {
				String strategy=RuleEngineResult.f("",8);
				System.Collections.SortedList sl = new System.Collections.SortedList();
				foreach (String name in this)
				{
					sl.Add(name, true);
				}
				try 
				{
					foreach(String key in sl.Keys)
					{
						if (!FlagSet.IsListed(key.ToLower()) && !key.Equals(RuleEngineResult.f("",8)))
							continue;

						string value = BrowserObj.EscapeObject(this[key]);
						string translated = BrowserObj.EscapeObject(Translate(key));
						bool differs = !(value.ToLower()).Equals(translated.ToLower());
						if (RuleEngineResult.f("",8).Equals(value))
							value=RuleEngineResult.f("",8);
						if (RuleEngineResult.f("",8).Equals(value))
							value=RuleEngineResult.f("",8);

						output.Append(RuleEngineResult.f("",8));
						output.Append(key);

						if (differs)
						{
							//Localisation part
							output.Append(RuleEngineResult.f("",8));
							output.Append(translated);
							output.Append(RuleEngineResult.f("",8));
						}

						output.Append(RuleEngineResult.f("",8));
						output.Append(value);
						output.Append(RuleEngineResult.f("",8));
						output.Append(key);
						output.Append(RuleEngineResult.f("",8));
						output.Append(strategy);
					}
				} 
				catch (Exception exc)
				{
					output.Append(RuleEngineResult.f("",8)+exc.Message);
					DiagnosticLog.LogError(RuleEngineResult.f("",8)+exc.Message);
				}
			}
		}
	
		/// <summary>
		/// Creates a JSON array from this instance of the ExtendedBrowserObj
		/// </summary>
		/// <returns>A JSON string</returns>
		public string ToJSON()
		{
			return this.ToJSON(null);
		}

		/// <summary>
		/// Returns the ExtendedBrowserObj as a JSON object with properties determined in the input
		/// </summary>
		/// <param name="props">An indexed list of CLR tags to output</param>
		/// <returns>A JSON array as a string</returns>
		public string ToJSON(System.Collections.Hashtable props)
		{
			selraTec.BrowserHawk.BrowserObj.RequireExtendedLicense();
			StringBuilder sb=new StringBuilder(4096);
			BrowserObj.AppendJsonHeader(sb, Browser, props);
			this.WriteJsonProperties(sb);
			BrowserObj.AppendJsonFooter(sb);
			return sb.ToString();
		}

		/// <summary>
		/// Write an empty array to the output
		/// </summary>
		private void AppendEmptyJson(StringBuilder output)
		{
			output.Append(RuleEngineResult.f("",2));
			output.Append(RuleEngineResult.f("",2));
		}

		internal void WriteJsonProperties(StringBuilder output)
		{
			if (this == UNSUPPORTED)
			{
				AppendEmptyJson(output);
			} 
			else 
			{
				string strategy=RuleEngineResult.f("",17);
				System.Collections.SortedList sl = new System.Collections.SortedList();
				foreach (String name in this)
				{
					sl.Add(name, true);
				}
				try 
				{
					bool appended = false;
					foreach(String key in sl.Keys)
					{
						if (!FlagSet.IsListed(key.ToLower()) && !key.Equals(RuleEngineResult.f("",17)))
							continue;

						if (appended)
						{
							output.Append(RuleEngineResult.f("",17));
							output.Append(strategy);
						}

						object value = this[key];
						output.Append(RuleEngineResult.f("",17));
						output.Append(BrowserObj.EscapeJson(key));
						output.Append(RuleEngineResult.f("",17));
						output.Append(BrowserObj.ToJsonValue(value));
						appended = true;
					}
				} 
				catch (Exception exc)
				{
					output.Append(RuleEngineResult.f("",17)+exc.Message);
					DiagnosticLog.LogError(RuleEngineResult.f("",17)+exc.Message);
				}
			}
		}
		#endregion

		#region Overrides

		/// <summary>
		/// <p>
		/// Returns the name/value pairs of the selected browser properties.
		/// </p>
		/// </summary>
		/// <returns>A serialisation string</returns>
		public override System.String ToString()
		{
			if (this == UNSUPPORTED)
				return RuleEngineResult.f("",15);
			StringBuilder res = new StringBuilder();
			foreach (String key in this)
			{
				if (!FlagSet.IsListed(key.ToLower()) && !key.Equals(RuleEngineResult.f("",15)))
					continue;

				res.Append(RuleEngineResult.f("",15)+key+RuleEngineResult.f("",15)+this[key]+RuleEngineResult.f("",15)); 
			}
			return res.ToString();
		}	
		#endregion

		private static void EnsureLicensed()
		{
			if (selraTec.BrowserHawk.BrowserObj.License.LicType < 3)
			{
				throw new BrowserHawkException(RuleEngineResult.f("",8)+selraTec.BrowserHawk.BrowserObj.BrowserHawkVersion+
						RuleEngineResult.f("",8));
			}
		}

		#region Enumerator

		/// <summary>
		/// Enumerates the property names of this object
		/// </summary>
		/// <returns>An enumerator of property names</returns>
		public System.Collections.IEnumerator GetEnumerator()
		{
			return new PropertyEnumerator();
		}


		/// <summary>
		/// <p>
		/// Gets the value of a property by its name. 
		/// </p>
		/// </summary>
		public object this[string key]
		{
			get
			{
				if (key != null)
					key = key.Trim();

				// Start with the extended object library
				PropertyInfo pi = classType.GetProperty(key);
				if (pi != null)
					return pi.GetValue(this, null);

				// Then we try a case-insensitive match
				PropertyInfo[] props = classType.GetProperties();
				for (int n=0;n<props.Length;n++)
					if (props[n].Name.ToUpper().Equals(key.ToUpper()))
						return props[n].GetValue(this, null);

				return RuleEngineResult.f("",6)+key;			
			}
		}
		#endregion
	}
}
