/*
 * Checks a software license, either read from a text file or passed in directly. The key is split
 * into fixed-position fields and hashed with a table-driven checksum over its fields plus holder
 * and company, and that value must equal the hex value in the key. The remaining hex digits are
 * then decoded with an XOR mask and the letters of holder and company into a payload holding
 * edition, status, seat count, expiry date and codes. Later checks compare the expiry with today
 * and with the release date, and may check the machine identity and HKLM registry values. Recent
 * entries and the pending value are static, so all instances share them.
 */
using System;
using System.Collections;
using System.IO;
using System.Management;
using System.Text;
using Microsoft.Win32;
using lorvoTo;

internal sealed class LicenseManager
{
	/// <summary>
	/// Four hex characters cut from the key; IsChecksumValid compares them with computedChecksum.
	/// </summary>
	private string checksumHex;

	private short computedChecksum;

	/// <summary>
	/// Set from the two-digit mask field of the key; zero when that field is not a number.
	/// </summary>
	private short xorKey;

	private int keyOffset;

	/// <summary>
	/// Key text without the checksum field but with the mask and offset digits, so those digits are
	/// covered by the checksum.
	/// </summary>
	private string checksumSource;

	/// <summary>
	/// Key text without the checksum, mask and offset fields; DecodePayload reads it as hex pairs.
	/// </summary>
	private string encodedPayload;

	private string edition;

	private string statusCode;

	private int licenseCount;

	private DateTime expiryDate;

	private string flagCode;

	private string registryCode;

	private string typeCode;

	private string holderName;

	private int currentStatus;

	private static int maxEntries;

	private static ArrayList recentEntries;

	private static string pendingValue;

	static LicenseManager()
	{
		maxEntries = 5;
		recentEntries = new ArrayList(maxEntries);
		pendingValue = null;
	}

	internal int CurrentStatus => currentStatus;

	/// <summary>
	/// The first three non-blank lines are, in order, holder, company and key. If lines are
	/// missing, the null reaches Validate, which rejects it.
	/// </summary>
	internal LicenseManager(string path, double version, DateTime releaseDate)
	{
		StreamReader streamReader = null;
		try
		{
			// Code page 28591 is ISO-8859-1, which maps each byte to exactly one char.
			streamReader = new StreamReader(path, Encoding.GetEncoding(28591));
			string text;
			for (text = streamReader.ReadLine(); text != null && text.Length == 0; text = streamReader.ReadLine())
			{
			}
			string text2;
			for (text2 = streamReader.ReadLine(); text2 != null && text2.Length == 0; text2 = streamReader.ReadLine())
			{
			}
			string text3;
			for (text3 = streamReader.ReadLine(); text3 != null && text3.Length == 0; text3 = streamReader.ReadLine())
			{
			}
			text = Unquote(text);
			text2 = Unquote(text2);
			text3 = Unquote(text3);
			holderName = text;
			Validate(version, releaseDate, text3, text, text2);
		}
		catch (InternalException ex)
		{
			throw new InternalException(ex.Message);
		}
		catch (IOException ex2)
		{
			throw new InternalException(ProjectInstaller.DecodeText(string.Empty, 8) + path + ProjectInstaller.DecodeText(string.Empty, 8) + ex2.Message);
		}
		catch (Exception ex3)
		{
			throw new InternalException(string.Format(ProjectInstaller.DecodeText(string.Empty, 8), ex3.Message));
		}
		finally
		{
			if (streamReader != null)
			{
				try
				{
					// Close errors are ignored so they cannot replace the exception already being
					// thrown.
					streamReader.Close();
				}
				catch (IOException)
				{
				}
			}
		}
	}

	internal LicenseManager(double version, DateTime releaseDate, string licenseKey, string holder, string company)
	{
		try
		{
			holderName = holder;
			Validate(version, releaseDate, licenseKey, holder, company);
		}
		catch (InternalException ex)
		{
			throw new InternalException(ex.Message);
		}
		catch (Exception ex2)
		{
			throw new InternalException(ProjectInstaller.DecodeText(string.Empty, 15) + ex2.Message);
		}
	}

	/// <summary>
	/// The order of steps matters. ParseKey fills the fields that the checksum and DecodePayload
	/// read, and only ParsePayload sets edition, expiryDate and typeCode for the checks that
	/// follow. Any failed check throws InternalException.
	/// </summary>
	private void Validate(double version, DateTime releaseDate, string licenseKey, string holder, string company)
	{
		if (licenseKey == null || holder == null || company == null)
		{
			throw new InternalException(ProjectInstaller.DecodeText(string.Empty, 3));
		}
		// Each byte becomes one char of the HKLM subkey path used for the registry checks.
		byte[] pathBytes = new byte[17]
		{
			83, 121, 115, 116, 101, 109, 32, 100, 97, 116,
			97, 92, 80, 114, 111, 103, 50
		};
		StringBuilder pathBuilder = new StringBuilder();
		for (int i = 0; i < pathBytes.Length; i++)
		{
			pathBuilder.Append((char)pathBytes[i]);
		}
		string registryPath = pathBuilder.ToString();
		ParseKey(licenseKey);
		// Holder and company are hashed together with the key, so changing either name makes an
		// otherwise valid key fail.
		ComputeChecksum(1234, checksumSource + holder + company);
		if (!IsChecksumValid)
		{
			throw new InternalException(ProjectInstaller.DecodeText(string.Empty, 3));
		}
		string payload = DecodePayload(encodedPayload, holder + company, keyOffset, xorKey);
		ParsePayload(payload);
		EvaluateStatus();
		DateTime now = DateTime.Now;
		// The expiry check applies only to the professional edition; other editions pass this step
		// even after expiryDate.
		if (expiryDate < now && IsProfessional)
		{
			WriteTrialDate(registryPath, false);
			throw new InternalException(ProjectInstaller.DecodeText(string.Empty, 3));
		}
		// The expiry plus one year must not be earlier than releaseDate. For example, an expiry on
		// a given day accepts builds released up to the same day one year later.
		DateTime supportEnd = expiryDate.AddYears(1);
		if (supportEnd.CompareTo(releaseDate) < 0)
		{
			throw new InternalException(ProjectInstaller.DecodeText(string.Empty, 3));
		}
		if (!IsStandard)
		{
			throw new InternalException(ProjectInstaller.DecodeText(string.Empty, 3));
		}
		if (IsPrefixed && !MatchesMachine())
		{
			throw new InternalException(ProjectInstaller.DecodeText(string.Empty, 3));
		}
		if (IsProfessional)
		{
			CheckRegistry(registryPath);
		}
	}

	/// <summary>
	/// A value such as a single quote character makes Substring throw, and that value, null or
	/// empty input is returned unchanged.
	/// </summary>
	private static string Unquote(string value)
	{
		try
		{
			if (value[0] == '"' && value[value.Length - 1] == '"')
			{
				return value.Substring(1, value.Length - 1 - 1);
			}
		}
		catch (Exception)
		{
		}
		return value;
	}

	/// <summary>
	/// Each pair of hex digits becomes one char, computed as (byte XOR mask) minus the key letter
	/// plus 79. For example, "A5" with mask 0 and letter 'a' gives 165 − 97 + 79 = 147. Position is
	/// raised before use and wraps to 1, so with key "abc" and position 3 the first letter used is
	/// 'a'. An odd trailing digit is ignored. A key with no letters throws when keyChars is
	/// indexed.
	/// </summary>
	private string DecodePayload(string data, string key, int position, int mask)
	{
		StringBuilder stringBuilder = new StringBuilder();
		key = LettersOnly(key);
		char[] keyChars = key.ToCharArray();
		for (int i = 1; i <= data.Length / 2; i++)
		{
			position++;
			if (position > key.Length)
			{
				position = 1;
			}
			short keyChar = (short)keyChars[position - 1];
			string hex = data[(i - 1) * 2].ToString() + data[(i - 1) * 2 + 1].ToString();
			short value = (short)(Convert.ToInt32(hex, 16) ^ mask);
			value = (short)(value - keyChar + 79);
			stringBuilder.Append((char)value);
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Offsets count in the prefixed string and index 0 is never read. The layout is 1–5 part1, 6–9
	/// checksum, 10–14 part2, 15–16 mask, 17–21 part3, 22–23 offset and 24 onward part4. A key that
	/// is too short throws. A non-numeric offset throws FormatException here, while a non-numeric
	/// mask falls back to 0.
	/// </summary>
	private void ParseKey(string key)
	{
		key = ProjectInstaller.DecodeText(string.Empty, 4) + key;
		string part1 = key.Substring(1, 5);
		string part2 = key.Substring(10, 5);
		string part3 = key.Substring(17, 5);
		string part4 = key.Substring(24);
		string checksum = key.Substring(6, 4);
		string maskText = key.Substring(15, 2);
		string offsetText = key.Substring(22, 2);
		string source = part1 + part2 + maskText + part3 + offsetText + part4;
		encodedPayload = part1 + part2 + part3 + part4;
		checksumHex = checksum;
		keyOffset = int.Parse(offsetText);
		try
		{
			xorKey = (short)int.Parse(maskText);
		}
		catch (FormatException)
		{
			xorKey = 0;
		}
		checksumSource = source;
	}

	/// <summary>
	/// For each char, the low byte of char XOR crc is split into nibbles. Each nibble picks an
	/// entry from one table, and the two entries are XORed with crc divided by 256. Because crc is
	/// a signed short, that division rounds toward zero, and the cast truncates the result to 16
	/// bits.
	/// </summary>
	private short ComputeChecksum(int seed, string text)
	{
		int[] high = new int[16]
		{
			0, 4225, 8450, 12675, 16900, 21125, 25350, 29575, 33800, 38025,
			42250, 46475, 50700, 54925, 59150, 63375
		};
		int[] low = new int[16]
		{
			0, 4489, 8978, 12955, 17956, 22445, 25910, 29887, 35912, 40385,
			44890, 48851, 51820, 56293, 59774, 63735
		};
		short crc = (short)seed;
		char[] chars = text.ToCharArray();
		for (int i = 0; i < text.Length; i++)
		{
			int index = chars[i] ^ crc;
			crc = (short)(crc / 256 ^ (high[(index & 255) / 16] ^ low[index & 15]));
		}
		// Masking keeps the same 16 bits. IsChecksumValid masks again so that it compares unsigned
		// values.
		computedChecksum = (short)(crc & 65535);
		return computedChecksum;
	}

	/// <summary>
	/// Maps the three-character status code to 1, 2 or 3; any other code gives 0.
	/// </summary>
	internal void EvaluateStatus()
	{
		if (statusCode.Equals(ProjectInstaller.DecodeText(string.Empty, 15)))
		{
			currentStatus = 1;
		}
		else if (statusCode.Equals(ProjectInstaller.DecodeText(string.Empty, 15)))
		{
			currentStatus = 2;
		}
		else if (statusCode.Equals(ProjectInstaller.DecodeText(string.Empty, 15)))
		{
			currentStatus = 3;
		}
		else
		{
			currentStatus = 0;
		}
	}

	internal bool IsStandard => ProjectInstaller.DecodeText(string.Empty, 10).Equals(typeCode);

	/// <summary>
	/// Holder names of two characters or fewer never count as prefixed.
	/// </summary>
	internal bool IsPrefixed
	{
		get
		{
			if (holderName == null || holderName.Length <= 2)
			{
				return false;
			}
			return holderName.StartsWith(ProjectInstaller.DecodeText(string.Empty, 5));
		}
	}

	internal DateTime ExpiryDate => expiryDate;

	/// <summary>
	/// Keeps only ASCII letters and lowercases them, so "Ann Lee, Co." becomes "annleeco"; digits,
	/// spaces and accented letters are dropped.
	/// </summary>
	private static string LettersOnly(string text)
	{
		StringBuilder stringBuilder = new StringBuilder();
		char[] array = text.ToCharArray();
		for (int i = 0; i < text.Length; i++)
		{
			char c = array[i];
			if ((c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z'))
			{
				stringBuilder.Append(c);
			}
		}
		return stringBuilder.ToString().ToLower();
	}

	/// <summary>
	/// After the prefix, the fields are edition (1), status (3), seat count (3 digits), expiry as
	/// MMDDYY, flag (1), registry code (2) and type (1). The prefixed string must reach index 17.
	/// An invalid month or day throws.
	/// </summary>
	private void ParsePayload(string payload)
	{
		payload = ProjectInstaller.DecodeText(string.Empty, 8) + payload;
		edition = payload.Substring(1, 1);
		statusCode = payload.Substring(2, 3);
		licenseCount = int.Parse(payload.Substring(5, 3));
		int month = int.Parse(payload.Substring(8, 2));
		int day = int.Parse(payload.Substring(10, 2));
		int year = int.Parse(payload.Substring(12, 2));
		// Two-digit years 90–99 map to the 1900s and 00–89 to the 2000s, so "95" gives 1995 and
		// "07" gives 2007.
		if (year >= 90)
		{
			year += 1900;
		}
		else
		{
			year += 2000;
		}
		// The time is set to 23:59:59 so the license stays valid for the whole expiry day.
		expiryDate = new DateTime(year, month, day, 23, 59, 59);
		flagCode = payload.Substring(14, 1);
		registryCode = payload.Substring(15, 2);
		typeCode = payload.Substring(17, 1);
	}

	/// <summary>
	/// A checksum field that is not hex throws FormatException.
	/// </summary>
	internal bool IsChecksumValid => Convert.ToInt32(checksumHex, 16) == (computedChecksum & 65535);

	internal bool IsProfessional => edition.Equals(ProjectInstaller.DecodeText(string.Empty, 6));

	internal bool IsEnterprise => edition.Equals(ProjectInstaller.DecodeText(string.Empty, 17));

	/// <summary>
	/// Stores or rewrites the registry code and checksum under the subkey whenever they are missing
	/// or the stored code differs. If the code matches but the checksum differs, a holder
	/// containing the marker text is rejected; otherwise the values are rewritten and the trial
	/// date is forced. Errors other than InternalException fall through to a best-effort write.
	/// </summary>
	internal void CheckRegistry(string path)
	{
		RegistryKey registryKey = null;
		try
		{
			registryKey = Registry.LocalMachine.OpenSubKey(path);
			if (registryKey == null)
			{
				WriteRegistryValues(path);
			}
			else
			{
				string storedCode = (string)registryKey.GetValue(ProjectInstaller.DecodeText(string.Empty, 7));
				if (storedCode == null)
				{
					WriteRegistryValues(path);
				}
				else
				{
					string storedChecksum = (string)registryKey.GetValue(ProjectInstaller.DecodeText(string.Empty, 7));
					string upperHolder = holderName.ToUpper();
					if (storedCode == registryCode && storedChecksum != checksumHex)
					{
						if (upperHolder.IndexOf(ProjectInstaller.DecodeText(string.Empty, 7)) > -1)
						{
							throw new InternalException(ProjectInstaller.DecodeText(string.Empty, 7));
						}
						WriteRegistryValues(path);
						WriteTrialDate(path, true);
					}
					else if (storedCode != registryCode)
					{
						WriteRegistryValues(path);
					}
				}
			}
		}
		catch (InternalException)
		{
			throw;
		}
		catch
		{
			try
			{
				WriteRegistryValues(path);
			}
			catch
			{
			}
		}
		finally
		{
			try
			{
				if (registryKey != null)
				{
					registryKey.Close();
				}
			}
			catch
			{
			}
		}
		// Rejection happens only when the stored day number is later than today.
		if (!IsRegistryExpired(path))
		{
			throw new InternalException(ProjectInstaller.DecodeText(string.Empty, 7));
		}
		WriteTrialDate(path, false);
	}

	/// <summary>
	/// Day numbers are whole OLE Automation dates. A missing key, a missing value or a value that
	/// is not an int counts as expired.
	/// </summary>
	internal static bool IsRegistryExpired(string path)
	{
		RegistryKey registryKey = null;
		try
		{
			registryKey = Registry.LocalMachine.OpenSubKey(path);
			if (registryKey == null)
			{
				return true;
			}
			int stored = 0;
			try
			{
				stored = (int)registryKey.GetValue(ProjectInstaller.DecodeText(string.Empty, 11));
			}
			catch
			{
			}
			if (stored == 0)
			{
				return true;
			}
			DateTime now = DateTime.Now;
			return (int)now.ToOADate() >= stored;
		}
		finally
		{
			if (registryKey != null)
			{
				try
				{
					registryKey.Close();
				}
				catch
				{
				}
			}
		}
	}

	/// <summary>
	/// Does nothing if the subkey does not exist, because it is opened but never created here.
	/// Without force, the stored day only moves forward. All errors are swallowed.
	/// </summary>
	internal static void WriteTrialDate(string path, bool force)
	{
		DateTime now = DateTime.Now;
		RegistryKey registryKey = null;
		try
		{
			registryKey = Registry.LocalMachine.OpenSubKey(path, true);
			if (registryKey == null)
			{
				return;
			}
			int stored = 0;
			try
			{
				stored = (int)registryKey.GetValue(ProjectInstaller.DecodeText(string.Empty, 5));
			}
			catch
			{
			}
			int today = (int)now.ToOADate();
			if (stored < today || force)
			{
				try
				{
					registryKey.SetValue(ProjectInstaller.DecodeText(string.Empty, 5), today);
				}
				catch
				{
				}
			}
		}
		catch
		{
		}
		finally
		{
			if (registryKey != null)
			{
				try
				{
					registryKey.Close();
				}
				catch
				{
				}
			}
		}
	}

	internal void WriteRegistryValues(string path)
	{
		RegistryKey registryKey = null;
		try
		{
			// CreateSubKey opens the key if it exists or creates it. Errors while writing are
			// swallowed.
			registryKey = Registry.LocalMachine.CreateSubKey(path);
			if (registryKey == null)
			{
				return;
			}
			try
			{
				registryKey.SetValue(ProjectInstaller.DecodeText(string.Empty, 11), registryCode);
				registryKey.SetValue(ProjectInstaller.DecodeText(string.Empty, 11), checksumHex);
			}
			catch
			{
			}
		}
		finally
		{
			if (registryKey != null)
			{
				try
				{
					registryKey.Close();
				}
				catch
				{
				}
			}
		}
	}

	/// <summary>
	/// Only the enterprise edition records entries, keeping up to maxEntries in insertion order. A
	/// duplicate returns false. Once the list is full, each new entry evicts the oldest and returns
	/// true; for example, the sixth distinct entry removes the first. Before that, new entries are
	/// added and return false.
	/// </summary>
	internal bool TryRegister(string entry)
	{
		if (!IsEnterprise)
		{
			return false;
		}
		bool result;
		lock (this)
		{
			if (recentEntries.Contains(entry))
			{
				result = false;
			}
			else if (recentEntries.Count >= maxEntries)
			{
				recentEntries.RemoveAt(0);
				recentEntries.Add(entry);
				result = true;
			}
			else
			{
				recentEntries.Add(entry);
				result = false;
			}
		}
		return result;
	}

	internal void SetPending(string value)
	{
		pendingValue = value;
	}

	/// <summary>
	/// One slot shared by all instances. A matching value is accepted only once because it is
	/// cleared, and null never matches.
	/// </summary>
	internal bool TryConsumePending(string value)
	{
		if (value == null || !value.Equals(pendingValue))
		{
			return false;
		}
		pendingValue = null;
		return true;
	}

	/// <summary>
	/// Returns a property of the first WMI instance whose flag property is true, or an empty string
	/// if none is found. Every enumerated object is disposed.
	/// </summary>
	private string GetMachineId()
	{
		string text = string.Empty;
		using (ManagementClass managementClass = new ManagementClass(ProjectInstaller.DecodeText(string.Empty, 3)))
		{
			using (ManagementObjectCollection.ManagementObjectEnumerator managementObjectEnumerator = managementClass.GetInstances().GetEnumerator())
			{
				while (managementObjectEnumerator.MoveNext())
				{
					ManagementObject managementObject = (ManagementObject)managementObjectEnumerator.Current;
					if (text == string.Empty && (bool)managementObject[ProjectInstaller.DecodeText(string.Empty, 3)])
					{
						text = managementObject[ProjectInstaller.DecodeText(string.Empty, 3)].ToString();
					}
					managementObject.Dispose();
				}
			}
		}
		return text;
	}

	internal string StripMarkers(string text)
	{
		return text.Replace(ProjectInstaller.DecodeText(string.Empty, 3), "").Replace(ProjectInstaller.DecodeText(string.Empty, 3), "");
	}

	/// <summary>
	/// Swaps each char with the char at the same index in the other sequence, using the first index
	/// that matches.
	/// </summary>
	internal string ReorderChars(string text)
	{
		char[] first = ProjectInstaller.DecodeText(string.Empty, 4).ToCharArray();
		char[] second = ProjectInstaller.DecodeText(string.Empty, 4).ToCharArray();
		char[] chars = text.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			for (int j = 0; j < first.Length; j++)
			{
				if (first[j] == chars[i])
				{
					chars[i] = second[j];
					break;
				}
				if (second[j] == chars[i])
				{
					chars[i] = first[j];
					break;
				}
			}
		}
		return new string(chars);
	}

	/// <summary>
	/// Rotates even-length text by half, so "abcd" becomes "cdab". Odd-length and empty text is
	/// returned unchanged.
	/// </summary>
	private string SwapHalves(string text)
	{
		if (text != null && text != "")
		{
			if (text.Length % 2 == 0)
			{
				int num = text.Length / 2;
				string str = text.Substring(0, num);
				return text.Substring(num) + str;
			}
			return text;
		}
		return text;
	}

	/// <summary>
	/// Keeps the chars at indexes 0, 3, 6 and so on, so "abcdefg" becomes "adg".
	/// </summary>
	private string TakeEveryThird(string text)
	{
		StringBuilder stringBuilder = new StringBuilder(text.Length / 3);
		for (int i = 0; i < text.Length; i += 3)
		{
			stringBuilder.Append(text[i]);
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Throws if text is shorter than two chars.
	/// </summary>
	private string SkipPrefix(string text)
	{
		return text.Substring(2);
	}

	private string DecodeMachineCode(string text)
	{
		// For example, "xxabcdefghijkl" becomes "abcdefghijkl", then "adgj", then "gjad", and is
		// then substituted.
		return ReorderChars(SwapHalves(TakeEveryThird(SkipPrefix(text))));
	}

	private bool MatchesMachine()
	{
		// The decoded holder name must equal the machine id exactly, with the marker texts
		// removed; the comparison is ordinal and case-sensitive.
		return DecodeMachineCode(holderName) == StripMarkers(GetMachineId());
	}
}
