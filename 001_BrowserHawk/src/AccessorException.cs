/*
 * Exception type used to report failures when locating or invoking setters.
 */
using selraTec.BrowserHawk;

internal class AccessorException : BrowserHawkException
{
	public AccessorException()
	{}
	
	public AccessorException( string message)
		: base (message)
	{}
}
