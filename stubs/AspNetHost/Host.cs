// Stand-in for Debian's xsp4, whose mono-xsp4 4.2 does not start under Debian's Mono 6.8 (its server
// classes need TLS types that Mono.Security no longer has). It serves one ASP.NET application folder
// over HTTP on the given address, through Mono's own System.Web hosting, as xsp4 would.
// Usage: mono <app>/bin/AspNetHost.exe <address> <port> <app folder>   (the exe must sit in <app>/bin)
using System;
using System.IO;
using System.Net;
using System.Web;
using System.Web.Hosting;

public class Host : MarshalByRefObject
{
	static void Main(string[] args)
	{
		string root = Path.GetFullPath(args[2]);
		Host host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", root);
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://" + args[0] + ":" + args[1] + "/");
		listener.Start();
		Console.WriteLine("Listening on http://" + args[0] + ":" + args[1] + "/ for " + root);
		while (true)
		{
			HttpListenerContext context = listener.GetContext();
			string page = context.Request.Url.AbsolutePath.TrimStart('/');
			string query = context.Request.Url.Query.TrimStart('?');
			string[] response = host.Process(page, query, context.Request.UserAgent, context.Request.RemoteEndPoint.Address.ToString());
			context.Response.StatusCode = int.Parse(response[0]);
			context.Response.ContentType = response[1];
			byte[] body = context.Response.ContentEncoding.GetBytes(response[2]);
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}

	public string[] Process(string page, string query, string userAgent, string remoteAddress)
	{
		StringWriter output = new StringWriter();
		Request request = new Request(page, query, output, userAgent, remoteAddress);
		HttpRuntime.ProcessRequest(request);
		request.Done.WaitOne();
		return new string[] { request.Status.ToString(), request.ContentType, output.ToString() };
	}

	class Request : SimpleWorkerRequest
	{
		readonly string userAgent, remoteAddress;
		internal readonly System.Threading.ManualResetEvent Done = new System.Threading.ManualResetEvent(false);
		internal int Status = 200;
		internal string ContentType = "text/html";

		public Request(string page, string query, TextWriter output, string userAgent, string remoteAddress) : base(page, query, output)
		{
			this.userAgent = userAgent;
			this.remoteAddress = remoteAddress;
		}

		public override string GetKnownRequestHeader(int index)
		{
			return index == HeaderUserAgent ? userAgent : base.GetKnownRequestHeader(index);
		}

		public override string GetRemoteAddress() { return remoteAddress; }
		public override void SendStatus(int statusCode, string statusDescription) { Status = statusCode; }

		public override void SendKnownResponseHeader(int index, string value)
		{
			if (index == HeaderContentType)
				ContentType = value;
		}

		public override void EndOfRequest()
		{
			base.EndOfRequest();
			Done.Set();
		}
	}
}
