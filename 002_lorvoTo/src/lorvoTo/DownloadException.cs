using System;

namespace lorvoTo
{
    internal class DownloadException : Exception
    {
        internal enum ErrorKind2 { Retry, Failed, Unknown }

        internal ErrorKind2 Kind { get; }

        internal DownloadException(string message) : this(message, ErrorKind2.Failed)
        {
        }

        internal DownloadException(string message, ErrorKind2 kind) : base(message)
        {
            Kind = kind;
        }
    }
}
