using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

// The README's stand-ins on 127.0.0.1, at the ports of tests/App.config:
// Python's http.server over a folder (the update server) and its smtpd sink (the mail server).
public sealed class StandIns : IDisposable
{
    public readonly string Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
    readonly StringBuilder mails = new StringBuilder();
    readonly Process http, smtp;

    public StandIns()
    {
        http = Start("-m http.server --bind 127.0.0.1 --directory \"" + Folder + "\" 18080");
        smtp = Start("-u -W ignore -m smtpd -n -c DebuggingServer 127.0.0.1:12525");
        smtp.OutputDataReceived += (s, e) => { lock (mails) mails.AppendLine(e.Data); };
        smtp.BeginOutputReadLine();
        http.BeginOutputReadLine();
        WaitFor(18080);
        WaitFor(12525);
    }

    // the mail text received since "before", waiting a while for the one that was just sent
    public string Mails(int before, string expected)
    {
        for (int i = 0; i < 50 && !Mails().Substring(before).Contains(expected); i++) Thread.Sleep(100);
        return Mails().Substring(before);
    }

    public string Mails()
    {
        lock (mails) return mails.ToString();
    }

    static Process Start(string args)
    {
        var info = new ProcessStartInfo("python3", args) { UseShellExecute = false, RedirectStandardOutput = true };
        return Process.Start(info);
    }

    static void WaitFor(int port)
    {
        for (int i = 0; i < 100; i++)
        {
            try { using (new TcpClient("127.0.0.1", port)) return; }
            catch (SocketException) { Thread.Sleep(100); }
        }
    }

    public void Dispose()
    {
        http.Kill();
        smtp.Kill();
    }
}
