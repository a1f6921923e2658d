/*
 * A mutable settings holder whose properties return exactly what was last set, except BrwsURL,
 * whose getter appends "default.aspx" (adding a slash first if needed) to the stored URL. String
 * fields start null, and the three integers start at Int32.MinValue. No setter checks its input.
 */
using System;

namespace selraTec.BrowserHawk
{
	public class LogOptions
	{
		string _stringPropertiesToLog;
		string _stringUserID;
		string _stringUserIDCookieName;
		string _stringSessionID;
		string _stringSessionIDCookieName;
		string _stringExtraString1;
		string _stringExtraString2;
		string _stringExtraString3;
		string _stringExtraString4;
		string _stringExtraString5;
		/// <summary>
		/// Unset integers read as Int32.MinValue rather than 0, so a value explicitly set to
		/// Int32.MinValue looks the same as one never set.
		/// </summary>
		int _intExtraInt1 = Int32.MinValue;
		int _intExtraInt2 = Int32.MinValue;
		int _intExtraInt3 = Int32.MinValue;
		string _stringBrwsURL;
		string _stringBrwsURLComplete;

		public LogOptions() 
		{}
		public string PropertiesToLog {
			get {
				return _stringPropertiesToLog;
			} 
			set {
				_stringPropertiesToLog = value;
			}
		}

		public string UserID {
			get {
				return _stringUserID;
			} 
			set {
				_stringUserID = value;
			}
		}

		public string UserIDCookieName {
			get {
				return _stringUserIDCookieName;
			} 
			set {
				_stringUserIDCookieName = value;
			}
		}

		public string SessionID {
			get {
				return _stringSessionID;
			} 
			set {
				_stringSessionID = value;
			}
		}

		public string SessionIDCookieName {
			get {
				return _stringSessionIDCookieName;
			} 
			set {
				_stringSessionIDCookieName = value;
			}
		}

		public string ExtraString1 {
			get {
				return _stringExtraString1;
			} 
			set {
				_stringExtraString1 = value;
			}
		}

		public string ExtraString2 {
			get {
				return _stringExtraString2;
			} 
			set {
				_stringExtraString2 = value;
			}
		}

		public string ExtraString3 {
			get {
				return _stringExtraString3;
			} 
			set {
				_stringExtraString3 = value;
			}
		}
		public string ExtraString4 {
			get {
				return _stringExtraString4;
			} 
			set {
				_stringExtraString4 = value;
			}
		}

		public string ExtraString5 {
			get {
				return _stringExtraString5;
			} 
			set {
				_stringExtraString5 = value;
			}
		}

		public int ExtraInt1 {
			get {
				return _intExtraInt1;
			} 
			set {
				_intExtraInt1 = value;
			}
		}

		public int ExtraInt2 {
			get {
				return _intExtraInt2;
			} 
			set {
				_intExtraInt2 = value;
			}
		}

		public int ExtraInt3 {
			get {
				return _intExtraInt3;
			} 
			set {
				_intExtraInt3 = value;
			}
		}
		public string BrwsURL {
			get {
				if (_stringBrwsURL != null) {
					string _retVal = _stringBrwsURL;
					// EndsWith here is case-sensitive, so only the exact lowercase "default.aspx"
					// counts as already present.
					if (!_retVal.EndsWith("default.aspx")) {
						if (!_retVal.EndsWith("/")) {
							_retVal += "/";
						}
						_retVal += "default.aspx";
					}
					return _retVal;
				} else {
					return null;
				}
			} 
			set {
				_stringBrwsURL = value;
			}
		}

		/// <summary>
		/// Unlike BrwsURL, this value gets no "default.aspx" handling and is returned as stored.
		/// </summary>
		public string BrwsURLComplete {
			get {
				return _stringBrwsURLComplete;
			} 
			set {
				_stringBrwsURLComplete = value;
			}
		}
	}
}
