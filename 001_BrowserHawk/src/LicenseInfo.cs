/*
 * Loads a license record, either from a four-line text file or from strings passed in, and
 * validates it, throwing RuleEngineException on any failure. Validate splits the key with ParseKey
 * and checks a CRC over the key and two registration strings against a hex checksum embedded in
 * the key. It then XOR-decodes the key payload and parses the kind, product, count, expiry,
 * version and platform fields. Evaluation keys also keep a trial day number in an HKLM subkey
 * through CheckRegistryEntry, IsTrialActive and StoreTrialStart. MAC-bound registrations compare a
 * decoded form of the registered name with a WMI adapter address, and static fields keep a
 * recent-item list and one pending key shared by every instance.
 */
using System;
using Microsoft.Win32;
using System.Text;
using System.IO;
using System.Management;
using selraTec.BrowserHawk;
using System.Collections;


internal sealed class LicenseInfo 
{
	/// <summary>
	/// Four hex characters cut from key positions 6 to 9; ValidKey compares them with computedCrc.
	/// </summary>
	private string keyChecksum;
	private short computedCrc;
	/// <summary>
	/// Taken from key positions 15 and 16, or 0 when those are not numeric; DecodeKey XORs every
	/// payload byte with it.
	/// </summary>
	private short xorKey;
	/// <summary>
	/// Taken from key positions 22 and 23; this is the offset into the registration letters where
	/// DecodeKey starts.
	/// </summary>
	private int startIndex;
	private  string crcSource;
	private string encodedData;
	private string productKey;
	private string keyKind;
	private string productCode;
	private int licenseCount;
	private DateTime expiration;
	private string optionCode;
	private string versionCode;
	private string platformCode;
	private const int DefaultRecentLimit=5;
	private string registeredTo;
	private int licenseType;
	private static int recentLimit=DefaultRecentLimit;
	/// <summary>
	/// Static, so the list and its limit are shared by all instances.
	/// </summary>
	private static ArrayList recentItems=new ArrayList(recentLimit);
	private static string pendingKey=null;
	internal int LicType
	{
		get {
			return licenseType;
		}
	}

	/// <summary>
	/// Reads a name, a second value, the key and a product key from the file in that order. A
	/// missing or empty line is replaced by the next line, so one blank line may precede each
	/// value.
	/// </summary>
	internal LicenseInfo(string A_0,double A_1,DateTime A_2)
	{
		StreamReader ha=null;

		A_0=PathHelper.d(A_0);
		try
		{
			// Code page 28591 is ISO-8859-1, which maps each file byte to one character.
			ha=new StreamReader(A_0,Encoding.GetEncoding(28591));
			string n=ha.ReadLine();
			if((n==null)||(n.Length==0))
				n=ha.ReadLine();
			string hb=ha.ReadLine();
			if((hb==null)||(hb.Length==0))
				hb=ha.ReadLine();
			string hc=ha.ReadLine();
			if((hc==null)||(hc.Length==0))
				hc=ha.ReadLine();
			this.productKey=ha.ReadLine();
			if((this.productKey==null)||(this.productKey.Length==0))
				this.productKey=ha.ReadLine();
			n=StripQuotes(n);
			hb=StripQuotes(hb);
			hc=StripQuotes(hc);
			this.productKey=StripQuotes(this.productKey);
			registeredTo=n;
			// Arguments map as key = hc, name = n, second value = hb.
			this.Validate(A_1,A_2,hc,n,hb);
		}
		catch(RuleEngineException ft)
		{
			throw new RuleEngineException(ft.Message);
		}
		catch(IOException io)
		{
			throw new RuleEngineException("Registration file - "+A_0+"Registration file - "+io.Message);
		}
		catch(Exception ex)
		{
			throw new RuleEngineException(String.Format("",ex.Message));
		}
		finally
		{
			if(ha!=null)
			{
				try
				{
					ha.Close();
				}
				catch(IOException)
				{
				}
			}
		}
	}

	/// <summary>
	/// Same checks as the file constructor, with A_2 the key, A_3 the name, A_4 the second value
	/// and A_5 the product key.
	/// </summary>
	internal LicenseInfo(double A_0,DateTime A_1,string A_2,string A_3,string A_4,string A_5)
	{
		try
		{
			registeredTo=A_3;
			this.productKey=A_5;
			this.Validate(A_0,A_1,A_2,A_3,A_4);
		}
		catch(RuleEngineException ft)
		{
			throw new RuleEngineException(ft.Message);
		}
		catch(Exception ex)
		{
			throw new RuleEngineException(""+ex.Message);
		}
	}

	private void Validate(double A_0,System.DateTime A_1,string A_2,string A_3,string A_4)
	{
		if(A_2==null)
			throw new RuleEngineException("");
		if(A_3==null)
			throw new RuleEngineException("");
		if(A_4==null)
			throw new RuleEngineException("");

		// Turns the byte values into the registry subkey path, one character per byte.
		byte[] pathBytes=new byte[17] { 83, 121, 115, 116, 101, 109, 32, 100, 97, 116, 97, 92, 80, 114, 111, 103, 50 };
		StringBuilder sb=new StringBuilder();

		for(int iov=0;iov<pathBytes.Length;++iov)
			sb.Append((char)pathBytes[iov]);

		string path=sb.ToString();
		ParseKey(A_2);
		// Seed 1234; the CRC covers the key and both registration strings, so a change to the name
		// or the second value fails ValidKey.
		this.ComputeCrc(1234, crcSource + A_3 + A_4);

		if (this.ValidKey == false)
			throw new RuleEngineException("");

		string pt = DecodeKey(encodedData, A_3 + A_4, startIndex, xorKey);
		ParseLicenseData(pt);
		DetermineLicenseType();

		// An expired evaluation key still updates the stored trial day before failing.
		if ((expiration < DateTime.Now) && (this.EvalKey))
		{
			StoreTrialStart(path, false);
			throw new RuleEngineException("");
		}

		// A_1 may be up to one year after the expiry moment and still pass.
		DateTime date6 = expiration.AddYears(1);
		if (date6.CompareTo(A_1) < 0)
			throw new RuleEngineException("");

		if(this.LicensedForDotNetOrCOM==false)
			throw new RuleEngineException("");

		if((this.IsMacAddressBased)&&(this.MatchesMacAddress()==false))
			throw new RuleEngineException("");

		if (this.EvalKey)
			CheckRegistryEntry(path);
	}

	/// <summary>
	/// Removes one pair of surrounding double quotes. Null, empty and a lone quote character raise
	/// inside the try, so the input is returned unchanged.
	/// </summary>
	private static string StripQuotes(string A_0)
	{
		try
		{
			if((A_0[0]=='"')&&(A_0[A_0.Length-1]=='"'))
				return A_0.Substring(1,A_0.Length-1-1);
		}
		catch(Exception)
		{
		}
		return A_0;
	}

	/// <summary>
	/// Each hex pair is XORed with A_3, reduced by the code of a lowercase registration letter and
	/// raised by 79. The letter index starts at A_2 + 1 and wraps to 1. Example: for letters "ab",
	/// A_2 = 1 and A_3 = 0, the pair "3C" (60) uses 'b' (98) and gives 60 - 98 + 79 = 41, which is
	/// ')'. The next pair uses 'a'.
	/// </summary>
	private string DecodeKey(string A_0,string A_1,int A_2,int A_3)
	{
		short qo=0,qp=0;
		StringBuilder qq=new StringBuilder();
		A_1=LettersOnly(A_1);
		char[] qr=A_1.ToCharArray();
		char qs;
		int k=1;
		while(k<=(A_0.Length/2))
		{
			++A_2;
			if(A_2>A_1.Length)
				A_2=1;
			qo=(short)qr[A_2-1];
			qs=A_0[(k-1)*2];
			int qt=Convert.ToInt32((qs+""+A_0[(k-1)*2+1]),16);
			qp=(short)((int)qt^A_3);
			qp=(short)(((int)qp-qo)+79);
			qq.Append((char)qp);
			k++;
		}
		return qq.ToString();
	}

	/// <summary>
	/// Key layout: char 0 is skipped; data is at 1-5, 10-14, 17-21 and from 24 on; the checksum is
	/// at 6-9, the XOR value at 15-16 and the start index at 22-23. A key shorter than 24
	/// characters throws.
	/// </summary>
	private void ParseKey(string A_0)					
	{
		A_0 = "" + A_0;
		string o1=A_0.Substring(1,5);
		string o2=A_0.Substring(10,5);
		string o3=A_0.Substring(17,5);
		string o4=A_0.Substring(24);
		string o5=A_0.Substring(6,4);
		string o6=A_0.Substring(15,2);
		string o7=A_0.Substring(22,2);
		// The CRC text is the key without char 0 and without the checksum.
		string name=o1+o2+o6+o3+o7+o4;
		encodedData=o1+o2+o3+o4;
		keyChecksum=o5;
		// Unlike xorKey, a non-numeric start index is not defaulted and its FormatException
		// propagates.
		startIndex=Int32.Parse(o7);
		try
		{
			xorKey=(short)(Int32.Parse(o6));
		}
		catch(FormatException)
		{
			xorKey=0;
		}
		crcSource=name;
	}

	/// <summary>
	/// Table-driven CRC. For each char, the low byte of char ^ crc picks entries from A by its high
	/// nibble and from B by its low nibble, and those are XORed with crc / 256.
	/// </summary>
	private short ComputeCrc(int A_0,string A_1)
	{
		int[] A={0,0x1081,0x2102,0x3183,
			0x4204,0x5285,0x6306,0x7387,
			0x8408,0x9489,0xA50A,0xB58B,
			0xC60C,0xD68D,0xE70E,0xF78F
		};
		int[] B={0,0x1189,0x2312,0x329B,
			0x4624,0x57AD,0x6536,0x74BF,
			0x8C48,0x9DC1,0xAF5A,0xBED3,
			0xCA6C,0xDBE5,0xE97E,0xF8F7
		};
		short crc=(short)A_0;
		char[] chr=A_1.ToCharArray();
		int i=0;
		while(i<A_1.Length)
		{
			int j=(int)(chr[i]^crc);
			crc=(short)((crc)/256^(A[(j&0x00FF)/16]^B[j&0xf]));
			i++;
		}
		computedCrc=(short)(crc&0xFFFF);
		return(computedCrc);
	}

	/// <summary>
	/// Tests the product code in order; the first match sets 1, 2 or 3, otherwise 0.
	/// </summary>
	internal void DetermineLicenseType()
	{
		if(productCode.Equals(""))
		{
			licenseType=1;
			return;
		}
		if(productCode.Equals(""))
		{
			licenseType=2;
			return;
		}
		if(productCode.Equals(""))
		{
			licenseType=3;
			return;
		}
		licenseType=0;
	}

	internal bool LicensedForDotNetOrCOM
	{
		get{
			if("".Equals(platformCode))
				return true;
			else
				return ""
				.Equals(platformCode);
		}
	}

	internal bool IsMacAddressBased
	{
		get{
			if(registeredTo!=null)
			{
				if(registeredTo.Length>2)
				{
					return registeredTo.StartsWith(""
						);
				}
			}
			return false;
		}
	}

	internal DateTime ExpirationDate
	{
		get{
			return expiration;
		}
	}

	/// <summary>
	/// Keeps only ASCII letters, lowercased, so "Ab-1c" becomes "abc".
	/// </summary>
	private static string LettersOnly(string A_0)
	{
		StringBuilder hb=new StringBuilder();
		char[] hc=A_0.ToCharArray();
		for(int k=0;k<A_0.Length;++k)
		if((hc[k]>='A')&&(hc[k]<='Z')||(hc[k]>='a')&&(hc[k]<='z'))
			hb.Append(hc[k]);
		return hb.ToString().ToLower();
	}

	/// <summary>
	/// Decoded layout: 1 kind, 2-4 product, 5-7 count, 8-9 month, 10-11 day, 12-13 year, 14 option,
	/// 15-16 version, 17 platform. It needs at least 18 characters.
	/// </summary>
	private void ParseLicenseData(string A_0)
	{
		A_0 = "" + A_0;
		this.keyKind = A_0.Substring(1, 1);
		this.productCode = A_0.Substring(2, 3);
		this.licenseCount = Int32.Parse(A_0.Substring(5, 3));
		Int32 month = Int32.Parse(A_0.Substring(8, 2));
		Int32 day = Int32.Parse(A_0.Substring(10, 2));
		Int32 year = Int32.Parse(A_0.Substring(12, 2));
		// Two-digit years of 90 and above go to the 1900s and the rest to the 2000s, so 95 becomes
		// 1995 and 12 becomes 2012.
		if (year >= 90)
			year += 1900;
		else
			year += 2000;
		// Expiry is the last second of that day.
		this.expiration = new DateTime(year, month, day, 23, 59, 59);
		this.optionCode = A_0.Substring(14, 1);
		this.versionCode = A_0.Substring(15, 2);
		this.platformCode = A_0.Substring(17, 1);
	}

	internal bool ValidKey
	{
		get{
			// Masking treats the short as unsigned, so a computedCrc of -1 matches "FFFF" (65535).
			int crc=computedCrc&0xFFFF;
			return Convert.ToInt32(keyChecksum,16)==crc;
		}
	}

	internal bool EvalKey
	{
		get{
			if(keyKind.Equals(""))
				return true;
			else
				return keyKind
				.Equals("");
		}
	}

	internal bool DeveloperKey
	{
		get{
			if(keyKind.Equals(""))
				return true;
			else
				return keyKind
				.Equals("");
		}
	}

	/// <summary>
	/// If the stored version equals versionCode but the stored checksum differs, the name is tested
	/// for a marker. If the marker is absent, the new values are written and the trial day is
	/// forced to today. A missing key, missing values or a different version just writes the
	/// current values. Other errors trigger a silent write attempt.
	/// </summary>
	internal void CheckRegistryEntry(string A_0)
	{
		RegistryKey c4=null;
		try
		{
			c4=Registry.LocalMachine.OpenSubKey(A_0);
			if(c4!=null)
			{
				string ps=(string)c4.GetValue("");
				if(ps!=null)
				{
					string pt=(string)c4.GetValue("");
					string pu=registeredTo.ToUpper();
					if(ps==versionCode)
					{
						if(pt!=keyChecksum)
						{
							if(pu.IndexOf("")>-1)
								throw new RuleEngineException("");
							this.WriteRegistryValues(A_0);
							StoreTrialStart(A_0,true);
						}
					}
					else
						this.WriteRegistryValues(A_0);
				}
				else
					this.WriteRegistryValues(A_0);
			}
			else
				this.WriteRegistryValues(A_0);
		}
		catch(RuleEngineException ft)
		{
			throw ft;
		}
		catch
		{
			try
			{
				this.WriteRegistryValues(A_0);
			}
			catch
			{
			}
		}
		finally
		{
			if(c4!=null)
			{
				try
				{
					c4.Close();
				}
				catch{}
			}
		}

		// Runs after all branches: if the trial is active, the trial day is refreshed; otherwise
		// the check fails.
		if(IsTrialActive(A_0))
			StoreTrialStart(A_0,false);
		else
			throw new RuleEngineException("");
	}

	/// <summary>
	/// Returns true when the key or value is absent or unreadable. Otherwise it returns whether
	/// today's whole OLE Automation day number is at least the stored one.
	/// </summary>
	internal static bool IsTrialActive(string A_0)
	{
		RegistryKey pv=null;
		try
		{
			pv=Registry.LocalMachine.OpenSubKey(A_0);
			if(pv!=null)
			{
				int pw=0;
				try
				{
					pw=(int)pv.GetValue("");
				}
				catch{}

				if(pw!=0)
				{
					DateTime px=DateTime.Now;
					return (int)px.ToOADate()>=pw;
				}
				return true;
			}
			return true;
		}
		finally
		{
			if(pv!=null)
			{
				try
				{
					pv.Close();
				}
				catch{}
			}
		}
	}

	internal static void StoreTrialStart(string A_0,bool A_1)
	{
		DateTime dt=DateTime.Now;
		RegistryKey it=null;
		
		try
		{
			it=Registry.LocalMachine.OpenSubKey(A_0,true);
			if(it!=null)
			{
				int u=0;

				try
				{
					u=(int)it.GetValue("");
				}
				catch{}

				int pz=(int)dt.ToOADate();
				// The stored day only moves forward unless A_1 forces an overwrite. All registry
				// errors are swallowed.
				if((u<pz)||(A_1))
				{
					try
					{
						it.SetValue("",pz);
					}
					catch{}
				}
			}
		}
		catch
		{
		}
		finally
		{
			if(it!=null)
			{
				try
				{
					it.Close();
				}
				catch{}
			}
		}
	}

	/// <summary>
	/// CreateSubKey opens or creates the key. The version and checksum written here are what
	/// CheckRegistryEntry compares on the next run.
	/// </summary>
	internal void WriteRegistryValues(string A_0)
	{
		RegistryKey nt=null;
		try
		{
			nt=Registry.LocalMachine.CreateSubKey(A_0);
			if(nt!=null)
			{
				try
				{
					nt.SetValue("",versionCode);
					nt.SetValue("",keyChecksum);
				}
				catch{}
			}
		}
		finally
		{
			if(nt!=null)
			{
				try
				{
					nt.Close();
				}
				catch{}
			}
		}
	}

	/// <summary>
	/// Works only for developer keys and ignores duplicates. It returns true only when the list is
	/// full and the new item evicts the oldest. With the limit of 5, the sixth distinct item
	/// returns true and drops the first.
	/// </summary>
	internal bool TryAddRecent(string A_0)
	{
		bool bm=false;
		lock(this)
		{
			if(DeveloperKey==false)
				return false;
			else
			{
				if(recentItems.Contains(A_0))
					return false;
				else
				{
					if(recentItems.Count<recentLimit)
					{
						recentItems.Add(A_0);
						return false;
					}
					bm=true;
					recentItems.RemoveAt(0);
					recentItems.Add(A_0);
				}
			}
		}
		return bm;
	}

	internal void SetPendingKey(string A_0)
	{
		pendingKey=A_0;
	}

	/// <summary>
	/// One-shot match: a hit clears pendingKey, so repeating the same value returns false.
	/// </summary>
	internal bool MatchesStoredKey(string A_0)
	{
		if(A_0!=null)
		{
			if(A_0.Equals(pendingKey))
			{
				pendingKey=null;
				return true;
			}
		}
		return false;
	}

	private string GetMacAddress()
	{
		string it=string.Empty;
		ManagementClass mc=new ManagementClass("");
		ManagementObjectCollection moc=mc.GetInstances();
		foreach(ManagementObject omm in moc)
		{
			// Takes the address string from the first instance whose boolean property is true, and
			// disposes every instance.
			if((it==string.Empty)&&((bool)omm[""]))
				it=omm[""].ToString();
			omm.Dispose();
		}
		return(it);
	}

	internal string RemoveDelimiters(string A_0)
	{
		return A_0.Replace("","").Replace("","");
	}

	/// <summary>
	/// Each input char found in R_1 becomes the char at the same index in R_2, and each found in
	/// R_2 becomes its R_1 counterpart. Whichever match comes first in scan order wins, and chars
	/// in neither array stay unchanged.
	/// </summary>
	internal string PermuteChars(string A_0)
	{
		char[] R_1=string.Format("",15).ToCharArray();
		char[] R_2=string.Format("",15).ToCharArray();
		char[] R_3=A_0.ToCharArray();
		int i=0;
		while(i<R_3.Length)
		{
			int j=0;
			while(j<R_1.Length)
			{
				if(R_1[j]==R_3[i])
				{
					R_3[i]=R_2[j];
					break;
				}
				if(R_2[j]==R_3[i])
				{
					R_3[i]=R_1[j];
					break;
				}
				j++;
			}
			i++;
		}
		return(new string(R_3));
	}

	/// <summary>
	/// Swaps the halves of even-length strings ("abcd" becomes "cdab"); odd-length and empty
	/// strings are returned as they are.
	/// </summary>
	private string SwapHalves(string A_0)
	{
		if((A_0==null)||(A_0==""))
			return A_0;
		else
		{
			int length=A_0.Length;
			if(length%2==0)
			{
				string bq=A_0.Substring(0,length/2);
				return A_0.Substring(length/2)+bq;
			}
			return A_0;
		}
	}

	/// <summary>
	/// Keeps indices 0, 3, 6 and so on, so "abcdefg" becomes "adg".
	/// </summary>
	private string TakeEveryThird(string A_0)
	{
		StringBuilder sb=new StringBuilder((A_0.Length)/3);
		for(int i=0;i<A_0.Length;i+=3)
		{
			sb.Append(A_0[i]);
		}
		return sb.ToString();
	}

	private string RemovePrefix(string A_0)
	{
		return A_0.Substring(2);
	}

	/// <summary>
	/// Steps run in this order: drop two chars, take every third, swap halves, then permute.
	/// </summary>
	private string DecodeMacKey(string A_0)
	{
		return this.PermuteChars(this.SwapHalves(this.TakeEveryThird(RemovePrefix(A_0))));
	}

	private bool MatchesMacAddress()
	{
		// IsMacAddressBased has already required a name longer than two characters, so
		// RemovePrefix cannot fail here.
		return DecodeMacKey(registeredTo)==this.RemoveDelimiters(GetMacAddress());
	}

	internal string GetProductKey()
	{
		return this.productKey;
	}

}//End of class
