/// <summary>
/// Adds typed getters over a Hashtable of string values, each returning the caller's default when
/// the key has no usable value.
/// </summary>
internal class TypedTable : System.Collections.Hashtable
{
  internal string GetString(string key, string defaultValue)
  {
    string value;
    value = (string) this[key];
    if (value != null)
    {
        return value;
    }
    return defaultValue;
  }

  internal int GetInt(string key, int defaultValue)
  {
    int value;
    try
    {
        // A missing key, a non-string value or unparsable text all throw here, and the catch turns
        // each into the default.
        value = int.Parse((string) this[key]);
    }
    catch
    {
        value = defaultValue;
    }
    return value;
  }

  internal long GetLong(string key, long defaultValue)
  {
    long value;
    try
    {
        value = long.Parse((string) this[key]);
    }
    catch
    {
        value = defaultValue;
    }
    return value;
  }
}
