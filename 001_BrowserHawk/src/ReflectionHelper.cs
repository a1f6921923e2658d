/*
 * Sets properties on two known browser object types by name, using setter methods found through
 * reflection. The static constructor resolves both types, and the lookup methods build and cache,
 * per type, a table from the lowercased text after a "Set" prefix to either the method or its
 * single parameter type. SetMemberFromText finds the parameter type and converts the text to it,
 * then InvokeAccessor finds the method and calls it. Unknown names and other types are ignored
 * silently, while lookup, conversion and invocation failures mostly surface as AccessorException.
 */
using System;
using System.Reflection;
using System.Collections;
using selraTec.BrowserHawk;

internal class ReflectionHelper
{
	/// <summary>
	/// Lazily built caches, one per type and kind of lookup, keyed by lowercased setter suffix;
	/// each stays null until its first lookup succeeds.
	/// </summary>
	internal static Hashtable BrowserObjSetters,ExtendedBrowserObjSetters,BrowserObjSetterTypes,ExtendedBrowserObjSetterTypes;
    internal static Type BrowserObjType;
    internal static Type ExtendedBrowserObjType;

	internal static Hashtable MapAccessorMethods(Type type)
	{
		Hashtable map = new Hashtable();
		// DeclaredOnly excludes inherited setters, so only methods declared on the type itself are
		// mapped.
		MethodInfo[] methods = type.GetMethods(BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.Instance|BindingFlags.DeclaredOnly);
		int index = 0;
		while(index < methods.Length)
		{
			MethodInfo method = methods[index];
			string methodName = method.Name;
			string key = null;
			// The prefix test is case-sensitive and ignores the parameter count, so setters of any
			// arity are mapped here.
			if (methodName.StartsWith("Set"))
			{
				// For example, "SetScreenWidth" becomes the key "screenwidth".
				key = methodName.Substring(3).ToLower();
				// Hashtable.Add throws on a duplicate key, such as overloads of one setter;
				// FindAccessorMethod wraps that and leaves its cache unbuilt.
				map.Add(key,method);
				}
			index++;
			}
		return map;
		}

	internal static Hashtable MapSingleParameterTypes(Type type)
	{
		Hashtable map = new Hashtable();
		MethodInfo[] methods = type.GetMethods(BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.Instance|BindingFlags.DeclaredOnly);
		int index = 0;
		while(index < methods.Length)
		{
			MethodInfo method = methods[index];
			string methodName = method.Name;
			string key = null;
			Type parameterType = null;
			ParameterInfo[] parameters = method.GetParameters();
			// Only one-argument setters get a type entry, so this table can lack names present in
			// the accessor table.
			if (methodName.StartsWith("Set") && parameters.Length == 1)
			{
				parameterType = parameters[0].ParameterType;
				if (parameterType != null)
				{
					key = methodName.Substring(3).ToLower();
					map.Add(key,parameterType);
					}
				}
			index++;
			}
		return map;
		}

    public static MethodInfo FindAccessorMethod(Type type, string name)
    {
        try
        {
            if (type == BrowserObjType)
            {
                if (BrowserObjSetters == null)
                    BrowserObjSetters = MapAccessorMethods(BrowserObjType);
                // Lowercasing the requested name makes lookups case-insensitive, and a missing key
                // yields null.
                return (MethodInfo)BrowserObjSetters[name.ToLower()];
            }
            else if (type == ExtendedBrowserObjType)
            {
                if (ExtendedBrowserObjSetters == null)
                    ExtendedBrowserObjSetters = MapAccessorMethods(ExtendedBrowserObjType);
                return (MethodInfo)ExtendedBrowserObjSetters[name.ToLower()];
            }
        }
        catch (Exception exception)
        {
            throw new AccessorException("Unable to locate method set for " + type.FullName +
                    "\t" + exception.Message);
        }
        // Reached for any type other than the two resolved ones.
        return null;
    }

    public static Type FindParameterType(Type type, string name)
    {
        try
        {
            if (type == BrowserObjType)
            {
                if (BrowserObjSetterTypes == null)
                    BrowserObjSetterTypes = MapSingleParameterTypes(BrowserObjType);
                return (Type)BrowserObjSetterTypes[name.ToLower()];
            }
            else if (type == ExtendedBrowserObjType)
            {
                if (ExtendedBrowserObjSetterTypes == null)
                    ExtendedBrowserObjSetterTypes = MapSingleParameterTypes(ExtendedBrowserObjType);
                // A setter with zero or several parameters has no entry here and returns null.
                return (Type)ExtendedBrowserObjSetterTypes[name.ToLower()];
            }
        }
        catch (Exception exception)
        {
            throw new AccessorException("Unable to locate method set for " + type.FullName +
                    "\t" + exception.Message);
        }
        return null;
    }
	
	public static object[] ParseToArgumentArray(string text, Type targetType)
	{
		object value;
        // Strings pass through unconverted and return immediately.
        if (targetType == typeof(string))
        {
            value = text;
            return new object[] { value };
        }
        else if (targetType == typeof(double))
            value = double.Parse(text, BrowserObj.NumberFormat);
        else if (targetType == typeof(float))
            value = float.Parse(text, BrowserObj.NumberFormat);
        else if (targetType == typeof(bool))
            value = text.ToUpper().Equals("TRUE");
        else if (targetType == typeof(int))
            value = int.Parse(text);
        else if (targetType == typeof(char))
            value = (char)(int.Parse(text));
        else if (targetType == typeof(long))
            value = Int64.Parse(text);
        else if (targetType == typeof(sbyte))
            value = sbyte.Parse(text);
		else
            throw new AccessorException ("Unable to parse \"" + text + "\" into a " + targetType.FullName + ".");
        // Parse failures from the numeric branches propagate unwrapped, not as AccessorException.
        return new object[] {value};
        }

	public static void SetMemberFromText(object target, string name, string text)
    {
        Type parameterType = FindParameterType(target.GetType(),name);
        // Names without a one-argument setter are skipped without error.
        if (parameterType == null)
            return;
        SetMemberConverted(target,name,text,parameterType);
        }

	/// <summary>
	/// Lets the caller choose the conversion type instead of reading it from the setter.
	/// </summary>
	public static void SetMemberConverted(object target, string name, string text, Type targetType)
	{
		InvokeAccessor(target,name,ParseToArgumentArray(text,targetType));
		}
		
	public static void InvokeAccessor(object target, string name, object[] arguments)
	{
		MethodInfo method = FindAccessorMethod(target.GetType(),name);
		// An unknown setter name is ignored rather than reported.
		if (method == null)
			return;
		try
		{
			method.Invoke(target,arguments);
			}
		catch (UnauthorizedAccessException accessException)
		{
			throw new AccessorException ("Unable to call method " + target.GetType().FullName + "." + name + ". " + accessException.Message);
			}
		catch (TargetInvocationException invocationException)
		{
			throw new AccessorException ("Unable to call method " + target.GetType().FullName + "." + name + ". " + invocationException.Message);
			}
		catch (TargetParameterCountException countException)
		{
			string detail = "";
			// The detail describes the argument array, showing the single value itself when
			// exactly one was passed.
			if (arguments == null)
				detail = "Parameters is null";
			else if (arguments.Length == 0)
				detail = "Zero parameters";
			else if (arguments.Length > 1)
				detail = "Parameter count " + arguments.Length;
			else
				detail = arguments[0].ToString();
			throw new AccessorException ("Unable to call method " + target.GetType().FullName + "." + name + ". " + detail + " " + countException.Message);
		}
		}
		
	/// <summary>
	/// Runs before any static member is used, so both type fields are set before the first
	/// comparison; Type.GetType returns null for a type it cannot find, which then matches no
	/// target.
	/// </summary>
	static ReflectionHelper()
	{
        BrowserObjType = Type.GetType("selraTec.BrowserHawk.BrowserObj");
        ExtendedBrowserObjType = Type.GetType("selraTec.BrowserHawk.ExtendedBrowserObj");
	}
}
