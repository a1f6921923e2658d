/*
 * Builds a RuleSet from an XML document, read either from a file path or from a string that is
 * encoded and run through ByteTransform.a twice before loading. ParseDocument walks the root
 * element's children, skips whitespace-only text and comments, and throws a BrowserHawkException
 * for any other non-element node or unaccepted element name. Depending on its name, a child
 * element becomes either the BrowserSettings, through ParseSettings, or a ConfigNode, through
 * ParseNode. ParseNode in turn turns each child into a ConfigElement that groups ConditionSet
 * entries. Every element and attribute name is compared against RuleEngineResult.f results, not
 * literals.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections;

using selraTec.BrowserHawk;

internal class ServerConfigLoader
{
    /// <summary>
    /// Turns the string into bytes with the encoding named by RuleEngineResult.f, transforms those
    /// bytes twice and parses them from an in-memory stream; any load error from XmlDocument
    /// reaches the caller.
    /// </summary>
    public static RuleSet LoadFromEncodedString(string xml) {
		XmlDocument d = new XmlDocument();
		// A null XmlResolver keeps the loader from fetching external entities or DTDs referenced
		// by the document.
		d.XmlResolver = null;
		d.Load(new System.IO.MemoryStream(ByteTransform.a(ByteTransform.a(Encoding.GetEncoding(RuleEngineResult.f("", 16)).GetBytes(xml)))));
		return ParseDocument(d);
	}

	/// <summary>
	/// Differs from LoadFromEncodedString only in where the XML comes from; both end in
	/// ParseDocument.
	/// </summary>
	public static RuleSet LoadFromPath(string file) {
		XmlDocument d = new XmlDocument();
		d.XmlResolver = null;
		d.Load(file);
		return ParseDocument(d);
	}

	/// <summary>
	/// If no settings element appears, the RuleSet gets a BrowserSettings from its default
	/// constructor; ConfigNodes keep document order.
	/// </summary>
	public static RuleSet ParseDocument(XmlDocument xmld) {
		ArrayList cumulativeResults = new ArrayList();
		BrowserSettings cws = new BrowserSettings();

        XmlElement root = xmld.DocumentElement;
		// The root element's name must match, or the whole document is rejected.
		if(RuleEngineResult.f("", 7).Equals(root.Name)) {
			XmlNodeList childNodes = root.ChildNodes;
			for(int i = 0; i < childNodes.Count; i++) {
				XmlNode n = childNodes.Item(i);

				//no whitespace, folks! Or comments!
				if(n.NodeType == XmlNodeType.Text && n.InnerText.Trim().Equals("")) {
					continue;
				}
				if(n.NodeType == XmlNodeType.Comment) {
					continue;
				}
				// Any remaining node, such as non-blank text, CDATA or a processing instruction,
				// throws, and the node's string form is appended to the message.
				if(n.NodeType != XmlNodeType.Element) { //only elements
					throw new BrowserHawkException(RuleEngineResult.f("", 7) + n);
				}

				if(n.Name.Equals(RuleEngineResult.f("", 7)) || n.Name.Equals(RuleEngineResult.f("", 7))) {
					if(RuleEngineResult.f("", 7).Equals(n.Name)) {
						// A second settings element replaces the result of the first, because cws
						// is simply reassigned.
						cws = ParseSettings((XmlElement)n);
					} else {
						cumulativeResults.Add(ParseNode((XmlElement)n));
					}
				} else {
					throw new BrowserHawkException(RuleEngineResult.f("", 7) + n);
				}
			}
		} else {
			throw new BrowserHawkException(RuleEngineResult.f("", 7));
		}
		// ToArray with typeof(ConfigNode) gives a typed array, so the cast holds because only
		// ParseNode results were added.
		return new RuleSet(cws, (ConfigNode[]) cumulativeResults.ToArray(typeof(ConfigNode)));
	}


	/// <summary>
	/// GetElementsByTagName searches all descendants, not only direct children, so a deeper tag
	/// with the same name also counts. No match gives null, more than one match throws, and a
	/// single match gives its InnerXml, so any markup inside it is kept as text.
	/// </summary>
	private static string GetChildText(XmlElement element, string tagName) {
		XmlNodeList nodes = element.GetElementsByTagName(tagName);
                int size = nodes.Count;
		if(size == 0) {
			return null;
		}
		if(size > 1) {
			throw new BrowserHawkException(RuleEngineResult.f("", 15) + tagName);
		}

		return nodes.Item(0).InnerXml;
	}

	private static BrowserSettings ParseSettings(XmlElement root) {

		//Set up the list file results
	    BrowserSettings cw = new BrowserSettings();

		// Every value is read first as a string or null, and only then copied onto a fresh
		// BrowserSettings, so absent tags keep the constructor's defaults.
		string valueA = GetChildText(root, RuleEngineResult.f("", 7));
		string valueB = GetChildText(root, RuleEngineResult.f("", 7));
		// If the first tag for valueB is absent, a second tag name is tried as a fallback.
		if(valueB == null) {
			valueB = GetChildText(root, RuleEngineResult.f("", 7));
		}

		string valueC = GetChildText(root, RuleEngineResult.f("", 7));
		string valueD = GetChildText(root, RuleEngineResult.f("", 7));
		string valueE = GetChildText(root, RuleEngineResult.f("", 7));
		string valueF = GetChildText(root, RuleEngineResult.f("", 7));
		string valueG = GetChildText(root, RuleEngineResult.f("", 7));
		string valueH = GetChildText(root, RuleEngineResult.f("", 7));
		string valueI = GetChildText(root, RuleEngineResult.f("", 7));
		string bodyTag = GetChildText(root, RuleEngineResult.f("", 7));
		string doctypeTag = GetChildText(root, RuleEngineResult.f("", 7));
		string pageMessage = GetChildText(root, RuleEngineResult.f("", 7));
		string pageTitle = GetChildText(root, RuleEngineResult.f("", 7));
		string headData = GetChildText(root, RuleEngineResult.f("", 7));
		string pluginCustomId = GetChildText(root, RuleEngineResult.f("", 7));
		string fontsToCheck = GetChildText(root, RuleEngineResult.f("", 7));
		string portsToCheck = GetChildText(root, RuleEngineResult.f("", 7));
		string portCheckUrl = GetChildText(root, RuleEngineResult.f("", 7));
		string backDelay = GetChildText(root, RuleEngineResult.f("", 7));
		string highSecurityMessage = GetChildText(root, RuleEngineResult.f("", 7));
		string highSecurityLink = GetChildText(root, RuleEngineResult.f("", 7));
		string cacheToken = GetChildText(root, RuleEngineResult.f("", 7));
		string cacheForceRefresh = GetChildText(root, RuleEngineResult.f("", 7));
		string cookieDomain = GetChildText(root, RuleEngineResult.f("", 7));
		string requestType = GetChildText(root, RuleEngineResult.f("", 7));
		string serverUrl = GetChildText(root, RuleEngineResult.f("", 7));
		string broadbandMaxWait = GetChildText(root, RuleEngineResult.f("", 7));
		string javaCheckType = GetChildText(root, RuleEngineResult.f("", 7));
		string speedCheckType = GetChildText(root, RuleEngineResult.f("", 7));
		string speedCheckMaxWait = GetChildText(root, RuleEngineResult.f("", 7));
		string speedCheckTestSeconds = GetChildText(root, RuleEngineResult.f("", 7));
		string speedCheckMaxBpsCutoff = GetChildText(root, RuleEngineResult.f("", 7));
		string supportFilesRoot = GetChildText(root, RuleEngineResult.f("", 7));
		string uploadTestSeconds = GetChildText(root, RuleEngineResult.f("", 7));
		string uploadFirstDataSize = GetChildText(root, RuleEngineResult.f("", 7));
		string uploadMaxDataSize = GetChildText(root, RuleEngineResult.f("", 7));
		string uploadMaxWait = GetChildText(root, RuleEngineResult.f("", 7));
		string valueJ = GetChildText(root, RuleEngineResult.f("", 7));

		// Only null skips the assignment; an empty tag gives an empty InnerXml string, which does
		// overwrite the default.
		if(valueA != null) cw.a = valueA;
		if(valueB != null) cw.b = valueB;
		if(valueC != null) cw.c = valueC;
		if(valueD != null) cw.d = valueD;
		if(valueE != null) cw.e = valueE;
		if(valueF != null) cw.f = valueF;
		if(valueG != null) cw.g = valueG;
		if(valueH != null) cw.RedirectMode = valueH;
		if(valueI != null) cw.RedirectUrl = valueI;
		if(bodyTag != null) cw.hv.BodyTag = bodyTag;
		if(doctypeTag != null) cw.hv.DoctypeTag = doctypeTag;
		if(pageMessage != null) cw.hv.PageMessage = pageMessage;
		if(pageTitle != null) cw.hv.PageTitle = pageTitle;
		if(headData != null) cw.hv.HeadData = headData;
		if(pluginCustomId != null) cw.hv.PluginCustomID = pluginCustomId;
		if(fontsToCheck != null) cw.hv.FontsToCheck = fontsToCheck;
		if(portsToCheck != null) cw.hv.PortsToCheck = portsToCheck;
		if(portCheckUrl != null) cw.hv.PortCheckURL = portCheckUrl;

		//invalid numbers are ignored
		try {
			// Convert.ToInt32 throws FormatException for text like "abc" and OverflowException for
			// "3000000000", which is beyond Int32 range; either one leaves the default in place.
			if(backDelay != null) cw.hv.BackDelay = Convert.ToInt32(backDelay);
		} catch {
		}

		if(highSecurityMessage != null) cw.hv.HighSecurityMessage = highSecurityMessage;
		if(highSecurityLink != null) cw.hv.HighSecurityLink = highSecurityLink;
		if(cacheToken != null) cw.hv.CacheToken = cacheToken;
		// IsFlagValue is checked before bool.Parse so that other text never reaches the parse;
		// such text is then rejected by the separate check further down.
		if(cacheForceRefresh != null && IsFlagValue(cacheForceRefresh)) cw.hv.CacheForceRefresh = bool.Parse(cacheForceRefresh);
		if(cookieDomain != null) cw.hv.CookieDomain = cookieDomain;
		// The request type is stored as its int code only when ParseRequestType recognises it;
		// unknown text is rejected by the check further down.
		if(requestType != null && IsKnownRequestType(requestType)) cw.hv.RequestType = ParseRequestType(requestType);
		if(serverUrl != null) cw.hv.ServerURL = serverUrl;

		try {
			if(broadbandMaxWait != null) cw.hv.BroadbandMaxWait = Convert.ToInt32(broadbandMaxWait);
		} catch {
		}
		try {
			if(javaCheckType != null) cw.hv.JavaCheckType = Convert.ToInt32(javaCheckType);
		} catch {
		}
		try {
			if(speedCheckType != null) cw.hv.SpeedCheckType = Convert.ToInt32(speedCheckType);
		} catch {
		}
		try {
			if(speedCheckMaxWait != null) cw.hv.SpeedCheckMaxWait = Convert.ToInt32(speedCheckMaxWait);
		} catch {
		}
		try {
			if(speedCheckTestSeconds != null) cw.hv.SpeedCheckTestSeconds = Convert.ToInt32(speedCheckTestSeconds);
		} catch {
		}
		try {
			if(speedCheckMaxBpsCutoff != null) cw.hv.SpeedCheckMaxBpsCutoff = Convert.ToInt32(speedCheckMaxBpsCutoff);
		} catch {
		}

		if(supportFilesRoot != null) cw.hv.SupportFilesRoot = supportFilesRoot;

		try {
			if(uploadTestSeconds != null) cw.hv.UploadSpeedCheckTestSeconds = Convert.ToInt32(uploadTestSeconds);
		} catch {
		}
		try {
			if(uploadFirstDataSize != null) cw.hv.UploadSpeedCheckFirstDataSize = Convert.ToInt32(uploadFirstDataSize);
		} catch {
		}
		try {
			if(uploadMaxDataSize != null) cw.hv.UploadSpeedCheckMaxDataSize = Convert.ToInt32(uploadMaxDataSize);
		} catch {
		}
		try {
			if(uploadMaxWait != null) cw.hv.UploadSpeedCheckMaxWait = Convert.ToInt32(uploadMaxWait);
		} catch {
		}

		if(valueJ != null) cw.j = valueJ;

		// Validation runs after all assignments, but any failure throws, so no partly checked
		// settings object is returned. When present, valueH must equal one of four accepted
		// strings.
		if(valueH != null
			&& !valueH.Equals(RuleEngineResult.f("", 7))
			&& !valueH.Equals(RuleEngineResult.f("", 7))
			&& !valueH.Equals(RuleEngineResult.f("", 7))
			&& !valueH.Equals(RuleEngineResult.f("", 7))) {
			throw new BrowserHawkException(RuleEngineResult.f("", 7) + valueH);
		}

		// This reads cw.RedirectMode rather than valueH, so it also covers the default mode:
		// unless the mode matches the given string, a RedirectUrl tag is required.
		if(!cw.RedirectMode.Equals(RuleEngineResult.f("", 7)) && valueI == null) {
			throw new BrowserHawkException(RuleEngineResult.f("", 7));
		}

		if(cacheForceRefresh != null
			&& !cacheForceRefresh.Equals(RuleEngineResult.f("", 7))
			&& !cacheForceRefresh.Equals(RuleEngineResult.f("", 7))) {
			throw new BrowserHawkException(RuleEngineResult.f("", 7) + cacheForceRefresh);
		}

		if(requestType != null && !IsKnownRequestType(requestType)) {
			throw new BrowserHawkException(RuleEngineResult.f("", 7) + requestType);
		}

		//overlay extended options
		LoadJSEvals(cw.hv, root);
		// Web resource entries are applied after the JS eval entries; both searches cover all
		// descendants of the settings element.
		LoadWebResources(cw.hv, root);

		return cw;
	}

	/// <summary>
	/// Returns true when s exactly equals either of two strings, case-sensitively; a null s gives
	/// false, since string.Equals(null) is false.
	/// </summary>
	private static bool IsFlagValue(string s) {
		if(RuleEngineResult.f("", 19).Equals(s)) {
			return true;
		} else {
			return RuleEngineResult.f("", 19).Equals(s);
		}
	}

	/// <summary>
	/// A negative code from ParseRequestType means the text is unknown.
	/// </summary>
	private static bool IsKnownRequestType(string c) {
		return ParseRequestType(c) >= 0;
	}

	/// <summary>
	/// Lower-cases the input first, so letter case in the XML does not matter. Returns 0 to 3 on a
	/// match, with two spellings both mapping to 2, and -1 for null or unmatched text.
	/// </summary>
	private static int ParseRequestType(string c) {
		if(c == null) {
			return -1;
		}
		c = c.ToLower();
		if(c.Equals(RuleEngineResult.f("", 2))) {
			return 0;
		}
		if(c.Equals(RuleEngineResult.f("", 2))) {
			return 1;
		}
		if(c.Equals(RuleEngineResult.f("", 2)) || c.Equals(RuleEngineResult.f("", 2))) {
			return 2;
		}
		if(c.Equals(RuleEngineResult.f("", 2))) {
			return 3;
		}
		return -1;
	}

	/// <summary>
	/// For every matching tag anywhere under root, the attribute supplies the key and the element's
	/// InnerText, with markup stripped, supplies the value. GetAttribute returns an empty string
	/// when the attribute is absent, so the empty check catches a missing key as well.
	/// </summary>
	private static void LoadJSEvals(ExtendedOptions options, XmlElement root) {
		XmlNodeList alltags = root.GetElementsByTagName(RuleEngineResult.f("", 15));
		int n = alltags.Count;
		for(int i = 0; i < n; i++) {
			XmlElement thisTag = (XmlElement)alltags.Item(i);
			string key = thisTag.GetAttribute(RuleEngineResult.f("", 15));
			if(key == null || key.Equals("")) {
				throw new BrowserHawkException(RuleEngineResult.f("", 15));
			}
			string value = thisTag.InnerText;
			options.SetJSEval(key, value);
		}
	}

	/// <summary>
	/// Works like LoadJSEvals, but each key and text goes to SetWebResourceToCheck.
	/// </summary>
	private static void LoadWebResources(ExtendedOptions options, XmlElement root) {
		XmlNodeList alltags = root.GetElementsByTagName(RuleEngineResult.f("", 19));
		int n = alltags.Count;
		for(int i = 0; i < n; i++) {
			XmlElement thisTag = (XmlElement)alltags.Item(i);
			string key = thisTag.GetAttribute(RuleEngineResult.f("", 19));
			if(key == null || key.Equals("")) {
				throw new BrowserHawkException(RuleEngineResult.f("", 19));
			}
			string value = thisTag.InnerText;
			options.SetWebResourceToCheck(key, value);
		}
	}

	/// <summary>
	/// The name and value attributes must both be non-empty. Blank text and comments are skipped;
	/// each other child whose name is on the accepted list becomes a ConfigElement in document
	/// order, and any other child throws with both names in the message.
	/// </summary>
	private static ConfigNode ParseNode(XmlElement e) {
		ArrayList al = new ArrayList();

		string name = e.GetAttribute(RuleEngineResult.f("", 19));
		if(name == null || name.Equals("")) {
			throw new BrowserHawkException(RuleEngineResult.f("", 19));
		}

		string val = e.GetAttribute(RuleEngineResult.f("", 19));
		if(val == null || val.Equals("")) {
			throw new BrowserHawkException(RuleEngineResult.f("", 19) + name + RuleEngineResult.f("", 19));
		}

		XmlNodeList nl = e.ChildNodes;
		int nlSize = nl.Count;
		for(int i = 0; i < nlSize; i++) {
			XmlNode child = nl.Item(i);
			if(child.NodeType == XmlNodeType.Text && child.InnerText.Trim().Equals(""))
	{
				;
			} else if (child.NodeType == XmlNodeType.Comment) {
				;
			} else {
				string childName = child.Name;
				if (childName.Equals(RuleEngineResult.f("", 19))
					|| childName.Equals(RuleEngineResult.f("", 19))
					|| childName.Equals(RuleEngineResult.f("", 19))
					|| childName.Equals(RuleEngineResult.f("", 19))
					|| childName.Equals(RuleEngineResult.f("", 19)))
	{
					al.Add(ParseElement((XmlElement) child));
        	    	} else {
					throw new BrowserHawkException(RuleEngineResult.f("", 19) + name + RuleEngineResult.f("", 19) + childName + RuleEngineResult.f("", 19));
				}
			}
		}
		return new ConfigNode(name, val, (ConfigElement[]) al.ToArray(typeof(ConfigElement)));
	}

	/// <summary>
	/// Each child that is neither blank text nor a comment is read by name. Two names set container
	/// and inner, and a later duplicate overwrites the earlier one. Every other name becomes a
	/// condition in the ConditionSet kept under that name, so two children with the same name add a
	/// second value to one set.
	/// </summary>
	private static ConfigElement ParseElement(XmlElement e) {
		XmlNodeList nl = e.ChildNodes;
		Hashtable ht = new Hashtable();

		string tagname = e.Name;
		string container = null;
		string inner = null;

		for(int i = 0; i < nl.Count; i++) {
			XmlNode child = nl.Item(i);
			if(child.NodeType == XmlNodeType.Text && child.InnerText.Trim().Equals("")) {
				;
			} else if(child.NodeType == XmlNodeType.Comment) {
				;
			} else {
				//it's an attribute
				String name = child.Name;
				// InnerXml keeps any markup inside the child as raw text.
				String val = child.InnerXml;
				if(RuleEngineResult.f("", 7).Equals(name)) {
					container = val;
				} else if (RuleEngineResult.f("", 7).Equals(name)) {
					inner = val;
				} else {
					// IsPattern runs for every condition child, so an invalid attribute value
					// throws even on a name's first occurrence.
					bool isPattern = IsPattern(child);
					ConditionSet sleem = (ConditionSet)ht[name];
					if(sleem == null) { //we haven't seen this one yet
						ConditionSet newGuy = new ConditionSet(name, new String[] {val}, new bool[] {isPattern});
						ht[name] = newGuy;
					} else {
						sleem.AddCondition(val, isPattern);
					}
				}
			}
		}

		// An element must carry a container or an inner value unless its tag has the one exempt
		// name.
		if(container == null && inner == null && !tagname.Equals(RuleEngineResult.f("", 7))) {
			throw new BrowserHawkException(RuleEngineResult.f("", 7));
		}

		// Hashtable values come out in no defined order, so the order of ConditionSets in the
		// ConfigElement does not follow the document.
		ConditionSet[] children = (ConditionSet[])CollectionUtil.ToArray(ht.Values, new ConditionSet[0]);

		return new ConfigElement(tagname, children, container, inner);
	}

	/// <summary>
	/// Returns false when the node has no attribute collection or lacks the attribute, and true
	/// only when the attribute holds the one accepted value; any other value throws.
	/// </summary>
	private static bool IsPattern(XmlNode n) {
		XmlAttributeCollection xmlac = n.Attributes;
		if(xmlac == null)
			return false;

		XmlAttribute xmla = xmlac[RuleEngineResult.f("", 10)];
		if(xmla == null)
			return false;

		String val = xmla.Value;
		if(RuleEngineResult.f("", 10).Equals(val)) {
			return true;
		} else {
			throw new BrowserHawkException(RuleEngineResult.f("", 10) + val);
		}
	}


} //end class
