/*
 * Holds string pairs set once at type initialization and read back through Lookup.
 */
using System.Collections;
using System.Web;
using Microsoft.Win32;
using System.Runtime.CompilerServices;

internal class StringResolver
{
	private static Hashtable ht = new Hashtable();

	static StringResolver()
	{
		ht[C3770t.f(1294329849)] = C3770t.f(1294329858);
		ht[C3770t.f(1294329869)] = C3770t.f(1294329878);
	}

	internal static string Lookup(string key)
	{
		// An unknown key yields null, since Hashtable returns null on a miss.
		return (string)ht[key];
	}
}
