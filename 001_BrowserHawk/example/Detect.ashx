<%@ WebHandler Language="C#" Class="Detect" %>
// The library's example: detects the browser of the request, as a page would, and writes the result
// or the library's message. On a real start it ends at the licence check (no licence can pass).
using System.Web;
using selraTec.BrowserHawk;

public class Detect : IHttpHandler
{
	public bool IsReusable { get { return true; } }

	public void ProcessRequest(HttpContext context)
	{
		context.Response.ContentType = "text/plain";
		try
		{
			BrowserObj browser = BrowserObj.GetBrowser();
			context.Response.Write(browser.Browser + " " + browser.Fullversion + "\n");
		}
		catch (BrowserHawkException e)
		{
			context.Response.Write("BrowserHawk: " + e.Message + "\n");
		}
	}
}
