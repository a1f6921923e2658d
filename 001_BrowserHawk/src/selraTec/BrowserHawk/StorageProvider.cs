// The capabilities database and the detection from it. The database is a text file: "Version = ..." and
// "Date = ..." first, then one "[pattern]" line per entry, in match order, each followed by the
// "Property = value" lines it sets.
using System;
using System.Collections;
using System.IO;

namespace selraTec.BrowserHawk
{
	internal class StorageProvider
	{
		internal ArrayList Entries = new ArrayList();
		private CacheOptions cache;

		internal StorageProvider()
		{
		}

		internal static StorageProvider Create(string spec)
		{
			StorageProvider storage = new StorageProvider();
			string path = PathHelper.d(spec);
			ArrayList current = null;
			string line;
			StreamReader reader;
			try
			{
				reader = new StreamReader(path);
			}
			catch (Exception e)
			{
				throw new BrowserHawkException("Unable to load the browser database \"" + path + "\": " + e.Message);
			}
			try
			{
				while ((line = reader.ReadLine()) != null)
				{
					line = line.Trim();
					if (line.Length == 0 || line[0] == '#')
						continue;
					if (line[0] == '[' && line[line.Length - 1] == ']')
					{
						current = new ArrayList();
						storage.Entries.Add(new object[] { line.Substring(1, line.Length - 2), current });
						continue;
					}
					int eq = line.IndexOf('=');
					if (eq < 0)
						throw new BrowserHawkException("Browser database \"" + path + "\": " + line);
					string name = line.Substring(0, eq).Trim();
					string value = line.Substring(eq + 1).Trim();
					if (current != null)
						current.Add(new string[] { name, value });
					else if (name.Equals("Version"))
						BrowserObj.DatabaseVersion = value;
					else if (name.Equals("Date"))
						BrowserObj.DatabaseDate = value;
				}
			}
			finally
			{
				reader.Close();
			}
			return storage;
		}

		internal void Attach(CacheOptions cache)
		{
			this.cache = cache;
		}
	}

	internal class ResponseReporter
	{
		private StorageProvider storage;

		internal ResponseReporter(StorageProvider storage)
		{
			this.storage = storage;
		}

		/// <summary>The browser of the first database entry whose pattern matches, or null. A pattern
		/// matches when each of its "*"-separated pieces does; its first piece that ends with "/" is the
		/// token that the version follows (Versionposstr).</summary>
		internal BrowserObj Match(string userAgent)
		{
			foreach (object[] entry in storage.Entries)
			{
				bool match = true;
				string token = null;
				foreach (string piece in ((string)entry[0]).Split('*'))
				{
					match = match && WildcardMatcher.IsWildcardMatch(userAgent, "*" + piece + "*", false);
					if (token == null && piece.EndsWith("/"))
						token = piece;
				}
				if (!match)
					continue;
				BrowserObj browser = new BrowserObj();
				browser.SetVersionposstr(token);
				foreach (string[] pair in (ArrayList)entry[1])
					ReflectionHelper.SetMemberFromText(browser, pair[0], pair[1]);
				return browser;
			}
			return null;
		}
	}
}
