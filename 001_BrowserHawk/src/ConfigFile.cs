/// <summary>
/// Loads a text file of key=value lines into this table when constructed, and Load clears and
/// rereads it. ParseLine skips blank and '#' lines, splits each other line at its first '=', and
/// throws IOException on a line without '=' or a repeated key. FindUnusedKey then picks the first
/// candidate key not yet loaded.
/// </summary>
internal class ConfigFile : TypedTable
{
  private string filePath;

  private ParseMode parseMode;

  internal ConfigFile(string path, ParseMode mode)
  {
    filePath = path;
    parseMode = mode;
    this.Load();
  }

  internal string FindUnusedKey(string keys)
  {
    string[] candidates;
    if (keys == null)
    {
        return "";
    }
    // A two-character argument is tested as one key without splitting; longer input is split on
    // spaces and commas, so "x1,x2" returns "x2" when only "x1" is loaded, and "" when both are.
    if (keys.Length == 2)
    {
        if (!base.ContainsKey(keys))
        {
            return keys;
        }
        return "";
    }
    candidates = keys.Split(System.Convert.ToChar(" "), System.Convert.ToChar(","));
    for (int i = 0; i < candidates.Length; i = i + 1)
    {
        if (!base.ContainsKey(candidates[i]))
        {
            return candidates[i];
        }
    }
    return "";
  }

  internal void Load()
  {
    string line;
    System.IO.StreamReader reader;
    this.Clear();
    reader = new System.IO.StreamReader(filePath);
    try
    {
        while ((line = reader.ReadLine()) != null)
        {
            this.ParseLine(line);
        }
    }
    finally
    {
        reader.Close();
    }
  }

  private void ParseLine(string line)
  {
    string[] parts;
    int partCount;
    string key;
    string value;
    line = line.Trim();
    if (line.Length == 0)
    {
        return;
    }
    if (line[0] == '#')
    {
        return;
    }
    parts = line.Split(new char[1]
    {
        '='
    }, 2);
    partCount = parts.GetLength(0);
    // Limiting the split to two parts keeps any later '=' inside the value, so a single part means
    // the line had no '='.
    if (partCount == 1)
    {
        throw new System.IO.IOException(string.Format("{0}: {1}", filePath, line));
    }
    key = parts[0].Trim();
    // Key case depends on the mode, so the duplicate check below ignores case in Strict and Quiet
    // but is exact in Default.
    if (parseMode == ParseMode.Strict)
    {
        key = key.ToLower();
    }
    else
    {
        if (parseMode == ParseMode.Quiet)
        {
            key = key.ToUpper();
        }
    }
    if (partCount == 2)
    {
        value = parts[1].Trim().Replace("\"", "");
    }
    else
    {
        value = "";
    }
    if (base.ContainsKey(key))
    {
        throw new System.IO.IOException(string.Format("{0}={1}", key, value));
    }
    int countBefore = this.Count;
    this[key] = value;
    if (this.Count != countBefore + 1)
    {
        throw new System.IO.IOException(string.Format("{0}={1} ({2})", key, value, filePath));
    }
  }

  internal enum ParseMode : int
  {
    Default = 0,
    Quiet = 1,
    Strict = 2,
  }
}
