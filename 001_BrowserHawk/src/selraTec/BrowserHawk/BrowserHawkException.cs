// The exception the library throws for its own errors (missing from the first commit; written from its callers).
using System;

namespace selraTec.BrowserHawk
{
	[Serializable]
	public class BrowserHawkException : Exception
	{
		public BrowserHawkException()
		{
		}

		public BrowserHawkException(string message) : base(message)
		{
		}
	}
}
