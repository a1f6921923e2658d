namespace selraTec.BrowserHawk
{
    public class CountryHawkNotFoundException : BrowserHawkException
    {
        /// <summary>
        /// Initializes a new instance of the CountryHawkNotFoundException class.
        /// </summary>
        public CountryHawkNotFoundException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the CountryHawkNotFoundException class with a specified message.
        /// </summary>
        /// <param name="msg">The error message that explains the reason for the exception.</param>
        public CountryHawkNotFoundException(string msg)
            : base(msg)
        {
        }
    }
}
