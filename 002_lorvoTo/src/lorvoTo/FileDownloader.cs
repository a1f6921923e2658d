using System;
using System.IO;
using System.Net;

namespace lorvoTo
{
    // Talks to the update server over HTTP: UpdateUrl is the update package's address.
    internal static class FileDownloader
    {
        // the date of the newest update on the server, kept for SaveLastCheck
        internal static DateTime GetRemoteDate(UpdateSettings settings)
        {
            settings.RemoteDate = DateTime.MinValue;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(settings.UpdateUrl);
                request.Method = "HEAD";
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    if (response.Headers[HttpResponseHeader.LastModified] != null)
                    {
                        settings.RemoteDate = response.LastModified;
                    }
                }
            }
            catch (WebException e)
            {
                HttpWebResponse response = e.Response as HttpWebResponse;
                if (response == null || response.StatusCode != HttpStatusCode.NotFound)
                {
                    throw new DownloadException(e.Message, DownloadException.ErrorKind.Retry);
                }
            }
            return settings.RemoteDate;
        }

        // downloads the named file from the update package's folder into ProductName
        internal static bool DownloadFile(UpdateSettings settings, string name)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.DownloadFile(new Uri(new Uri(settings.UpdateUrl), name), Path.Combine(settings.ProductName, name));
                }
                return true;
            }
            catch (Exception e)
            {
                EventLogWriter.WriteError(e.Message);
                return false;
            }
        }
    }
}
