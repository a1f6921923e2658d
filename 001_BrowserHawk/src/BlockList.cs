// The property names a rules file mentions, each once and in the order first named.
// RuleSet.PropertiesToTest/PropertiesToLog fill it.
using System.Collections;

internal class BlockList
{
	private ArrayList names = new ArrayList();

	internal void Add(string name)
	{
		if (!names.Contains(name))
			names.Add(name);
	}

	internal void Remove(string name)
	{
		names.Remove(name);
	}

	internal IEnumerator GetEnumerator()
	{
		return names.GetEnumerator();
	}
}

internal class PropertyCollection : BlockList
{
}
