/*
 * Carries a download failure and its kind; the one-argument constructor marks it Failed, while
 * GetRemoteDate throws Retry.
 */
using System;

namespace lorvoTo
{
    internal class DownloadException : Exception
    {
        internal enum ErrorKind { Retry, Failed, Unknown }

        internal ErrorKind Kind { get; }

        internal DownloadException(string message) : this(message, ErrorKind.Failed)
        {
        }

        internal DownloadException(string message, ErrorKind kind) : base(message)
        {
            Kind = kind;
        }
    }
}
