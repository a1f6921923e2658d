/// <summary>
/// Derives from BrowserHawkException and adds a parameterless constructor and one that passes a
/// message to the base.
/// </summary>
internal class RuleEngineException : selraTec.BrowserHawk.BrowserHawkException
{
	public RuleEngineException()
	{
	}

	public RuleEngineException(string message)
		: base(message)
	{
	}
}
