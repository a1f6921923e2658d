// Path and request-value helpers.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Web;

internal class PathHelper
{
	/// <summary>A relative path taken from the application's base folder.</summary>
	internal static string d(string path)
	{
		if (Path.IsPathRooted(path))
			return path;
		return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
	}

	internal static string CombinePath(string folder, string fileName)
	{
		return Path.Combine(folder, fileName);
	}

	/// <summary>The folder with a closing separator, ready to take a file name.</summary>
	internal static string NormalizeFolder(string folder)
	{
		if (folder.Length > 0 && !folder.EndsWith(Path.DirectorySeparatorChar.ToString()))
			return folder + Path.DirectorySeparatorChar;
		return folder;
	}

	/// <summary>The value of the request's cookie, or null.</summary>
	internal static string GetCookieValue(HttpRequest request, string name)
	{
		HttpCookie cookie = request.Cookies[name];
		if (cookie == null)
			return null;
		return cookie.Value;
	}

	/// <summary>The MD5 hash (hex) of the request's cookie, or null.</summary>
	internal static string GetCookieHash(HttpRequest request, string name)
	{
		string value = GetCookieValue(request, name);
		if (value == null)
			return null;
		StringBuilder hex = new StringBuilder();
		using (MD5 md5 = MD5.Create())
		{
			foreach (byte x in md5.ComputeHash(Encoding.UTF8.GetBytes(value)))
				hex.Append(x.ToString("x2"));
		}
		return hex.ToString();
	}
}
