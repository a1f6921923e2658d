// Collection helpers of the rule engine:
// a collection copied into an array of the template's element type, and the test that one list holds
// all items of another.
using System;
using System.Collections;

internal class CollectionUtil
{
	internal static object ToArray(ICollection items, Array template)
	{
		Array result = Array.CreateInstance(template.GetType().GetElementType(), items.Count);
		items.CopyTo(result, 0);
		return result;
	}

	internal static object ToBoolArray(ICollection flags)
	{
		return ToArray(flags, new bool[0]);
	}

	internal static bool ContainsAll(ArrayList items, ArrayList wanted)
	{
		foreach (object item in wanted)
		{
			if (!items.Contains(item))
				return false;
		}
		return true;
	}
}

// The transform a rules string passes before it is parsed. Like the string helpers
// it hands back what it is given.
internal class ByteTransform
{
	internal static byte[] a(byte[] data)
	{
		return data;
	}
}
