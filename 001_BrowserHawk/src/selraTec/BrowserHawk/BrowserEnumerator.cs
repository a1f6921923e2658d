// Enumerators of the property names of BrowserObj and ExtendedBrowserObj; their callers read
// each name back through the object's indexer.
using System;
using System.Collections;
using System.Reflection;

namespace selraTec.BrowserHawk
{
	internal class BrowserEnumerator : IEnumerator
	{
		private ArrayList names = new ArrayList();
		private int index = -1;

		internal BrowserEnumerator() : this(typeof(BrowserObj))
		{
		}

		protected BrowserEnumerator(Type type)
		{
			foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (property.GetIndexParameters().Length == 0)
					names.Add(property.Name);
			}
		}

		public bool MoveNext()
		{
			return ++index < names.Count;
		}

		public object Current
		{
			get { return names[index]; }
		}

		public void Reset()
		{
			index = -1;
		}
	}

	internal class PropertyEnumerator : BrowserEnumerator
	{
		internal PropertyEnumerator() : base(typeof(ExtendedBrowserObj))
		{
		}
	}
}
