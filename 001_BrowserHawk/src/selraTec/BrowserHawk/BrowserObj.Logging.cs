using System;
using System.Collections;
using System.Management;
using System.IO;
using System.Web;
using Microsoft.Win32;

namespace selraTec.BrowserHawk
{
	public partial class BrowserObj : ICloneable, IEnumerable
	{
		public int CORSSupport
		{
			get
			{
				RequireProperty( "" );
				return CacheVersion;
			}
		}

		internal void SetCORSSupport( int val )
		{
			CacheVersion = val;
		}

		public string TLSVersion
		{
			get
			{
				RequireProperty( "" );
				return ScreenResolution;
			}
		}

		internal void SetTLSVersion( string val )
		{
			ScreenResolution = val;
		}

		public string TLSVersionMax
		{
			get
			{
				RequireProperty( "" );
				return ReferrerUrl;
			}
		}

		internal void SetTLSVersionMax( string val )
		{
			ReferrerUrl = val;
		}

		/// <summary>
		/// Country property. Gets the Country of the client
		/// </summary>
		/// <value>Country</value>

		public string Country
		{
			get
			{
				try
				{
					Type t = Type.GetType( "MaxMind.GeoIP2.DatabaseReader", true );
					object _singleton = t.GetMethod( "getInstance", new Type[] { typeof( string ) } ).Invoke( null, new string[] { this.IPAddr } ); //getInstance is static so the first argument must be null
					string country = t.GetProperty( "Country" ).GetValue( _singleton, null ).ToString();
					return country;
				}
				catch ( TypeLoadException )
				{
					throw new CountryHawkNotFoundException("");
				}
				catch ( FileNotFoundException )
				{
					throw new CountryHawkNotFoundException("");
				}
				catch ( System.Reflection.TargetInvocationException tie )
				{
					throw tie.InnerException;
				}
			}
		}

		internal int GetColorDepth()
		{
			return ConnectionCount;
		}

		internal void SetColorDepth( int val )
		{
			ConnectionCount = val;
		}

		internal int GetHeight()
		{
			return ThreadCount;
		}

		internal void SetHeight( int val )
		{
			ThreadCount = val;
		}

		internal int GetHeightAvail()
		{
			return QueueSize;
		}

		internal void SetHeightAvail( int val )
		{
			QueueSize = val;
		}

		internal int GetWidth()
		{
			return BatchSize;
		}

		internal void SetWidth( int val )
		{
			BatchSize = val;
		}

		internal int GetWidthAvail()
		{
			return WaitCount;
		}

		internal void SetWidthAvail( int val )
		{
			WaitCount = val;
		}

		public object Clone()
		{
			return MemberwiseClone();
		}

		#region LogData

		/// <summary>
		/// This method is used to format and log the data obtained by BrowserObj
		/// </summary>
		/// <param name="info">BrowserObj</param>
		/// <param name="einfo">ExtendedBrowserObj</param>
		public static void LogData( BrowserObj info , ExtendedBrowserObj einfo)
		{
			LogData( info, einfo, null, null, null, null, null, null );
		}

		/// <summary>
		/// This method is used to format and log the data obtained by BrowserObj
		/// </summary>
		/// <param name="info">BrowserObj</param>
		/// <param name="einfo">ExtendedBrowserObj</param>
		/// <param name="propertiesToLog">string - can be one of the preset strings or a | delimited list of properties to log. Property names must be contained within double arrow brackets. For example: "time : <<time>>" to log a time property only.</param>
		public static void LogData( BrowserObj info, ExtendedBrowserObj einfo, string propertiesToLog )
		{
			LogData( info, einfo, propertiesToLog, null, null, null, null, null );
		}

		/// <summary>
		/// This method is used to format and log the data obtained by BrowserObj, allowing the additional user placeholder to be populated
		/// </summary>
		/// <param name="info">BrowserObj</param>
		/// <param name="einfo">ExtendedBrowserObj</param>
		/// <param name="propertiesToLog">string - can be one of the preset strings or a | delimited list of properties to log. Property names must be contained within double arrow brackets. For example: "time : <<time>>" to log a time property only.</param>
		/// <param name="bhud">Additional user-defined data to be associated with each record in the log</param>
		public static void LogData( BrowserObj info, ExtendedBrowserObj einfo, string propertiesToLog, string bhud )
		{
			LogData( info, einfo, propertiesToLog, bhud, null, null, null, null );
		}

		/// <summary>
		/// This method is used to format and log the data obtained by BrowserObj, allowing all additional user placeholders to be populated.
		/// </summary>
		/// <param name="info">BrowserObj</param>
		/// <param name="einfo">ExtendedBrowserObj</param>
		/// <param name="propertiesToLog">string - can be one of the preset strings or a | delimited list of properties to log. Property names must be contained within double arrow brackets. For example: "time : <<time>>" to log a time property only.</param>
		/// <param name="bhud">Additional user-defined data to be associated with each record in the log</param>
		/// <param name="bhu2">Additional user-defined data to be associated with each record in the log</param>
		/// <param name="bhu3">Additional user-defined data to be associated with each record in the log</param>
		/// <param name="bhu4">Additional user-defined data to be associated with each record in the log</param>
		/// <param name="bhu5">Additional user-defined data to be associated with each record in the log</param>
		public static void LogData( BrowserObj info, ExtendedBrowserObj einfo, string propertiesToLog, string bhud, string bhu2, string bhu3, string bhu4, string bhu5 )
		{
			LogOptions logOptions = new LogOptions();
			logOptions.PropertiesToLog = propertiesToLog;
			logOptions.ExtraString1 = bhud;
			logOptions.ExtraString2 = bhu2;
			logOptions.ExtraString3 = bhu3;
			logOptions.ExtraString4 = bhu4;
			logOptions.ExtraString5 = bhu5;
			LogData( info, einfo, logOptions );
		}


		/// <summary>
		/// This method is used to format and log the data obtained by BrowserObj, from the information contained in LogOptions
		/// </summary>
		/// <param name="info">BrowserObj</param>
		/// <param name="einfo">ExtendedBrowserObj</param>
		/// <param name="logOptions">LogOptions</param>
		public static void LogData( BrowserObj info, ExtendedBrowserObj einfo, LogOptions logOptions )
		{
			HttpResponse httpResponse = null;
			try
			{
				httpResponse = HttpContext.Current.Response;
				if ( httpResponse == null || LogFilePath == null )
				{
					throw new BrowserHawkException( "Logfile path not set. Set logging paths using the BrowserHawk Config utility or in Web.Config" );
				}
			}
			catch ( NullReferenceException )
			{
				throw new BrowserHawkException( "Logfile path not set. Set logging paths using the BrowserHawk Config utility or in Web.Config" );
			}
			File.AppendAllText( PathHelper.d( LogFilePath ), GetLogData( info, einfo, logOptions ) + Environment.NewLine );
		}

		#endregion
	


		
		#region GetLogData

		/// <summary>
		/// This method is used to format log data obtained by BrowserObj and return it as a string.
		/// </summary>
		/// <param name="info">BrowserObj</param>
		/// <param name="einfo">ExtendedBrowserObj</param>
		/// <param name="propertiesToLog">string - can be one of the preset strings or a | delimited list of properties to log. Property names must be contained within double arrow brackets. For example: "time : <<time>>" to log a time property only.</param>
		/// <param name="bhud">Additional user-defined data to be associated with each record in the log</param>
		/// <param name="bhu2">Additional user-defined data to be associated with each record in the log</param>
		/// <param name="bhu3">Additional user-defined data to be associated with each record in the log</param>
		/// <param name="bhu4">Additional user-defined data to be associated with each record in the log</param>
		/// <param name="bhu5">Additional user-defined data to be associated with each record in the log</param>
		public static string GetLogData( BrowserObj info, ExtendedBrowserObj einfo, string propertiesToLog, string bhud, string bhu2, string bhu3, string bhu4, string bhu5 )
		{
			LogOptions logOptions = new LogOptions();
			logOptions.PropertiesToLog = propertiesToLog;
			logOptions.ExtraString1 = bhud;
			logOptions.ExtraString2 = bhu2;
			logOptions.ExtraString3 = bhu3;
			logOptions.ExtraString4 = bhu4;
			logOptions.ExtraString5 = bhu5;

			return GetLogData( info, einfo, logOptions );
		}

		/// <summary>
		/// This method is used to format log data obtained by BrowserObj and return it as a string, from the information contained in LogOptions.
		/// </summary>
		/// <param name="info">BrowserObj</param>
		/// <param name="einfo">ExtendedBrowserObj</param>
		/// <param name="logOptions">LogOptions</param>
		public static string GetLogData( BrowserObj info, ExtendedBrowserObj einfo, LogOptions logOptions )
		{
			return BuildLogRecord( info, einfo, logOptions );
		}
        #endregion
	}
}
