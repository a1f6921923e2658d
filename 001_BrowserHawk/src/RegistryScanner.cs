/*
 * Reads settings from registry keys under HKEY_LOCAL_MACHINE into the inherited key-value table,
 * keyed by path supplied at construction. The constructor stores the path and immediately runs
 * ReadConfigDir, so a missing key or value makes construction fail with IOException. ReadSettings
 * is called separately and opens the base key plus two subkeys named by appending suffixes to it.
 * Every opened key is closed in a finally block, and errors from closing are swallowed so they
 * cannot hide the original exception.
 */
using System.IO;
using System.Security;
using selraTec.BrowserHawk;

internal class RegistryScanner : TypedTable
{
  private string registryPath;

  internal RegistryScanner(string keyPath)
  : base()
  {
    this.registryPath = keyPath;
    this.ReadConfigDir();
  }

  internal void ReadConfigDir()
  {
    // Starts as null so the finally block can tell whether OpenSubKey succeeded before closing.
    Microsoft.Win32.RegistryKey key = (Microsoft.Win32.RegistryKey) null;
    string str2;
    try
    {
      key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(this.registryPath);
      if (key == null)
        throw new IOException(RuleEngineResult.f("", 7) + this.registryPath);
      object valueCs;
      if ((valueCs = key.GetValue(RuleEngineResult.f("", 7))) == null)
      {
        // Closed here and again in finally; any error from the second close is discarded by the
        // empty catch.
        key.Close();
        throw new IOException(RuleEngineResult.f("", 7) + this.registryPath);
      }
      // The raw value is normalized as a folder before it is stored, so readers of this entry get
      // the normalized form.
      str2 = PathHelper.NormalizeFolder(valueCs.ToString());
      this[(object) RuleEngineResult.f("", 7)] = (object) str2;
    }
    finally
    {
      if (key != null)
      {
        try
        {
          key.Close();
        }
        catch
        {
        }
      }
    }
  }

  internal void ReadSettings()
  {
    object value = (object) null;
    string str1 = (string) null;
    Microsoft.Win32.RegistryKey registryKey1 = (Microsoft.Win32.RegistryKey) null;
    Microsoft.Win32.RegistryKey registryKey2 = (Microsoft.Win32.RegistryKey) null;
    Microsoft.Win32.RegistryKey registryKey3 = (Microsoft.Win32.RegistryKey) null;
    try
    {
      // The base key and the first suffixed key are required; the second suffixed key is optional
      // and only adds entries when present.
      registryKey1 = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(this.registryPath);
      registryKey2 = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(this.registryPath + RuleEngineResult.f("", 7));
      registryKey3 = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(this.registryPath + RuleEngineResult.f("", 7));
      if (registryKey1 == null)
        throw new IOException(RuleEngineResult.f("", 7) + this.registryPath);
      if (registryKey2 == null)
        throw new IOException(RuleEngineResult.f("", 7) + this.registryPath);
      value = (object) null;
      if (registryKey3 != null)
      {
        value = registryKey3.GetValue(RuleEngineResult.f("", 7));
        if (value != null)
        {
          // The cast requires a DWORD value, and a value of another type throws
          // InvalidCastException, which is not caught here. Integer division truncates, so 4500
          // becomes "4".
          string num7 = string.Concat((object) ((int) value / 1000));
          this[(object) RuleEngineResult.f("", 7)] = (object) num7;
        }
        value = registryKey3.GetValue(RuleEngineResult.f("", 7));
        if (value != null)
        {
          // Scaled up rather than down: a stored 30 becomes "30000".
          string num5 = string.Concat((object) ((int) value * 1000));
          this[(object) RuleEngineResult.f("", 7)] = (object) num5;
        }
        value = registryKey3.GetValue(RuleEngineResult.f("", 7));
        if (value != null)
        {
          string num6 = string.Concat((object) ((int) value * 1000));
          this[(object) RuleEngineResult.f("", 7)] = (object) num6;
        }
        value = registryKey3.GetValue(RuleEngineResult.f("", 7));
        // Empty strings are skipped, leaving any earlier entry under that key unchanged.
        if (value != null && !value.Equals((object) ""))
          this[(object) RuleEngineResult.f("", 7)] = (object) value.ToString();
        value = registryKey3.GetValue(RuleEngineResult.f("", 7));
        if (value != null && !value.Equals((object) ""))
        {
          str1 = value.ToString();
          // Appends the suffix only when it is absent, so the stored string ends with it exactly
          // once.
          if (!str1.EndsWith(RuleEngineResult.f("", 7)))
            str1 += RuleEngineResult.f("", 7);
          this[(object) RuleEngineResult.f("", 7)] = (object) str1;
        }
        value = registryKey3.GetValue(RuleEngineResult.f("", 7));
        if (value != null && !value.Equals((object) ""))
          this[(object) RuleEngineResult.f("", 7)] = (object) value.ToString();
      }
      value = registryKey2.GetValue(RuleEngineResult.f("", 7));
      if (value != null && !value.Equals((object) ""))
      {
        // Two entries are built from the same source value, each with its own text replacement.
        this[(object) RuleEngineResult.f("", 7)] = (object) value.ToString().Replace(RuleEngineResult.f("", 7), RuleEngineResult.f("", 7));
        this[(object) RuleEngineResult.f("", 7)] = (object) value.ToString().Replace(RuleEngineResult.f("", 7), RuleEngineResult.f("", 7));
      }
      // These entries always get fixed values, whatever the registry holds.
      this[(object) RuleEngineResult.f("", 7)] = (object) RuleEngineResult.f("", 7);
      this[(object) RuleEngineResult.f("", 7)] = (object) RuleEngineResult.f("", 7);
      this[(object) RuleEngineResult.f("", 7)] = (object) RuleEngineResult.f("", 7);
      this[(object) RuleEngineResult.f("", 7)] = (object) RuleEngineResult.f("", 7);
      this[(object) RuleEngineResult.f("", 7)] = (object) RuleEngineResult.f("", 7);
      this[(object) RuleEngineResult.f("", 7)] = (object) RuleEngineResult.f("", 7);
      // A missing value stores null; a value that is not a string throws InvalidCastException.
      this[(object) RuleEngineResult.f("", 7)] = (object) (string) registryKey1.GetValue(RuleEngineResult.f("", 7));
      this[(object) RuleEngineResult.f("", 7)] = (object) (string) registryKey1.GetValue(RuleEngineResult.f("", 7));
      this[(object) RuleEngineResult.f("", 7)] = (object) (string) registryKey1.GetValue(RuleEngineResult.f("", 7));
      this[(object) RuleEngineResult.f("", 7)] = (object) (string) registryKey1.GetValue(RuleEngineResult.f("", 7));
    }
    catch (SecurityException ex)
    {
      // Only a SecurityException is wrapped, with the key path added to its message. The
      // IOExceptions thrown above pass through unchanged.
      throw new BrowserHawkException(RuleEngineResult.f("", 7) + this.registryPath + RuleEngineResult.f("", 7) + ex.Message);
    }
    finally
    {
      if (registryKey1 != null)
      {
        try
        {
          registryKey1.Close();
        }
        catch
        {
        }
      }
      if (registryKey3 != null)
      {
        try
        {
          registryKey3.Close();
        }
        catch
        {
        }
      }
      if (registryKey2 != null)
      {
        try
        {
          registryKey2.Close();
        }
        catch
        {
        }
      }
    }
  }
}
