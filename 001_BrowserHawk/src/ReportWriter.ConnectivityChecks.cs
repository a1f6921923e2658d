/*
 * Generates client-side script for a report: CheckPorts writes a portCheckResults function with
 * one entry per port plus image-based checks, and CheckWebResources writes a poResults function
 * that registers each configured web resource. Both take the base URL from the Entries element
 * right after "VendorID", write every line straight to Output, pass the if2form form through
 * ADD_EVENT, and always return true.
 */
using System;
using System.Collections;
using selraTec.BrowserHawk;

internal partial class ReportWriter
{
	public bool CheckPorts()
	{
		// Counts every emitted check; the final total is written on the same line as the firewall
		// timeout.
		int idx = 0;          // number of checks written
		string epsilon = "";  // for timestamp
		int[] portsToCheck;   // ports to check
		int portsIndex, epsilonIndex;  // the index of the list of ports
		string baseURL;
		ArrayList resultPortsToCheckArray;
		long FWTimeout;

		baseURL = (string)Entries[Entries.IndexOf("VendorID") + 1];

		Output.WriteLine("<script>");
		Output.WriteLine("<!--");
		Output.WriteLine("function portCheckResults(result, error) {");

		resultPortsToCheckArray = new ArrayList();
		// Ports are added only when the filter lists "Firewall", each stored as its string form so
		// it can be concatenated into the script.
		if (Filter.IsListed("Firewall"))
		{
			// get ports to check as array of port numbers
			portsToCheck = Options.PortsToCheckArray; portsIndex = 0;
			while (portsIndex < portsToCheck.Length)
			{
				resultPortsToCheckArray.Add(portsToCheck[portsIndex].ToString());
				portsIndex++;
			}
		}
		if (Filter.IsListed(""))
			resultPortsToCheckArray.Add("");

		idx = 0;

		// milliseconds since 1970, used as timestamp
		DateTime dt = DateTime.UtcNow;
		// Ticks are 100-nanosecond units, so dividing the span since the Unix epoch by 10000 gives
		// milliseconds; one second after 1970 is 10,000,000 ticks, giving "1000". The same value
		// is reused by every check written in this call.
		epsilon = System.Convert.ToString(((dt.Ticks - new DateTime(1970, 1, 1).Ticks) / 10000));

		// Each list entry writes two lines and adds one to idx; with three firewall ports listed,
		// idx is 3 before the image checks below.
		for (epsilonIndex = 0; epsilonIndex < resultPortsToCheckArray.Count; epsilonIndex++)
		{
			string sResult = (string)resultPortsToCheckArray[epsilonIndex];

			Output.WriteLine("" + sResult + "");
			Output.WriteLine("" + sResult + "" + sResult + "" + sResult + "" + sResult + "" + sResult + "" + sResult + "" + Options.PortCheckURL + "" + sResult + Options.PortCheckResource + "" + epsilon + "");
			idx++;
		}

		if (Filter.IsListed(""))
		{
			Output.WriteLine("");
			// Uses the port-check URL; the SSL check below uses the SSL-check URL with the same
			// resource path and timestamp, and each adds one to idx.
			Output.WriteLine("    ev_bs_checkviaimg(\"" + Options.PortCheckURL + Options.PortCheckResource + "\", " + epsilon + ", if2form);");
			idx++;
		}

		if (Filter.IsListed(""))
		{
			Output.WriteLine("");
			Output.WriteLine("    ev_bs_checkviaimg(\"" + Options.SSLCheckURL + Options.PortCheckResource + "\", " + epsilon + ", if2form);");
			idx++;
		}

		Output.WriteLine("    result(4, 4);");
		Output.WriteLine("}");
		Output.WriteLine("if2form = ADD_EVENT(document.forms[if2form]);");

		FWTimeout = Options.FirewallTimeout;

		Output.WriteLine("");
		Output.WriteLine("" + idx + "" + FWTimeout + "");
		Output.WriteLine("" + baseURL + "");
		Output.WriteLine("");
		Output.WriteLine("");
		Output.WriteLine("");
		Output.WriteLine("");
		Output.WriteLine("");
		return true;
	}

	public bool CheckWebResources()
	{
		string baseURL;
		IEnumerator en1;
		string webResourceToCheckName, webResourceToCheck;

		baseURL = (string)Entries[Entries.IndexOf("VendorID") + 1];

		Output.WriteLine("<script>");
		Output.WriteLine("<!--");
		Output.WriteLine("function poResults(result, error) {");
		Output.WriteLine("    var val;");
		Output.WriteLine("    var total = 0;");

		Output.WriteLine("    async = 1;");

		Output.WriteLine("    ev_bspo_begin();");
		Output.WriteLine("    ev_bspo_begin();");
		Output.WriteLine("    ev_bspo_begin();");
		Output.WriteLine("");
		Output.WriteLine("");
		Output.WriteLine("");
		Output.WriteLine("");
		Output.WriteLine("");
		Output.WriteLine("");
		Output.WriteLine("");
		Output.WriteLine("");
		Output.WriteLine("");
		Output.WriteLine("");
		Output.WriteLine("");
		Output.WriteLine("");
		Output.WriteLine("");
		Output.WriteLine("");
		Output.WriteLine("");
		Output.WriteLine("");
		Output.WriteLine("");
		Output.WriteLine("");
		Output.WriteLine("");
		Output.WriteLine("");
		Output.WriteLine("");
		Output.WriteLine("");
		Output.WriteLine("");
		Output.WriteLine("");

		// Each name is looked up for its value, and both pass through HtmlEncoder.a before going
		// into single-quoted script arguments; the enumeration order sets the order of the
		// ev_bspo_add calls.
		en1 = Options.GetWebResourceToCheckNames().GetEnumerator();
		while (en1.MoveNext())
		{
			webResourceToCheckName = (string)en1.Current;
			webResourceToCheck = Options.GetWebResourceToCheck(webResourceToCheckName);

			Output.WriteLine("    ev_bspo_add('" + HtmlEncoder.a(webResourceToCheckName) + "', '" + HtmlEncoder.a(webResourceToCheck) + "');");
		}

		Output.WriteLine("    ev_bspo_begin();");
		Output.WriteLine("    ev_bspo_begin();");

		Output.WriteLine("    ev_bspo_end(if2form);");
		Output.WriteLine("};");

		Output.WriteLine("if2form = ADD_EVENT(document.forms[if2form]);");
		Output.WriteLine("");
		Output.WriteLine("" + baseURL + "");
		Output.WriteLine("");
		Output.WriteLine("");
		Output.WriteLine("");
		Output.WriteLine("");
		Output.WriteLine("");
		Output.WriteLine("");
		return true;
	}
}
