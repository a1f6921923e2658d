// The exception the library throws for its own errors.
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
