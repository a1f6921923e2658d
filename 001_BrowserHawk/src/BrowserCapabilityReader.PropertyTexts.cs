/*
 * Turns one named browser capability into display text for an ExtendedBrowserObj. It reads
 * client-reported values from that object and fallback values from the BrowserObj it wraps.
 * DescribeProperty runs a fixed chain of name tests: early gates for a null name, a low license
 * type and the UNSUPPORTED sentinel, then eight names that answer without JavaScript, then a
 * JavaScript gate, then every other named branch. Most branches first ask the object's RuleSet2
 * mask whether an entry is listed, and give a fixed text before reading any value when it is not.
 * Every literal text comes from RuleEngineResult.f with one shared key, and a name that no branch
 * claims is read through the object's indexer.
 */
using System;
using selraTec.BrowserHawk;

internal partial class BrowserCapabilityReader
{
    /// <summary>
    /// The only explicit null return is for a null name; other paths yield a RuleEngineResult.f
    /// result, a browser property, GetJavaScriptStatus output or the indexer fallback. Branch order
    /// matters: the first matching test wins, so a name that matches two tests is answered by the
    /// earlier one. Moving a branch across the JavaScript gate changes whether it can answer when
    /// scripting is off.
    /// </summary>
    public static string DescribeProperty(string propertyName, ExtendedBrowserObj browser)
    {
        // The same key is passed to every RuleEngineResult.f call in this method, so changing it
        // changes every returned text and every name test at once.
        int key = 18;

        // A null name must be rejected here, before the ToLower calls below, which would otherwise
        // throw NullReferenceException.
        if (propertyName == null)
        {
            return null;
        }

        // For license types below 3, two kinds of names get a fixed text before anything else,
        // even before the UNSUPPORTED check: any name whose lowercased form is a key of
        // RuleSet2.SecondaryPatterns, and one further name. License type 3 and above skips both
        // tests and continues normally.
        if (BrowserObj.License.LicType < 3)
        {
            // The lookup uses the lowercased name, so a key stored with capitals in
            // SecondaryPatterns is reached only if that dictionary compares case-insensitively.
            if (RuleSet2.SecondaryPatterns.ContainsKey(propertyName.ToLower()))
            {
                return RuleEngineResult.f("", key);
            }
            if (propertyName.ToLower().Equals(RuleEngineResult.f("BHErrorCode", key)))
            {
                return RuleEngineResult.f("", key);
            }
        }

        // This tests reference identity with the shared UNSUPPORTED instance, not value equality,
        // so only that exact object gets this text. Because it runs after the license gate, the
        // restricted names keep their license text even for the sentinel.
        if (ReferenceEquals(browser, ExtendedBrowserObj.UNSUPPORTED))
        {
            return RuleEngineResult.f("", key);
        }

        // serverBrowser is the BrowserObj carried by the extended object; several branches read a
        // field from it first and fall back to the same-named field on the extended object.
        BrowserObj serverBrowser = browser.BrowserObj;
        // The mask is consulted by nearly every later branch through IsListed; an unlisted entry
        // short-circuits that branch before any browser value is read.
        RuleSet2 propertyMask = browser.PropertyMask;
        // The caller's spelling is kept only for the indexer fallback at the end; every name test
        // below sees the lowercased copy.
        string originalName = propertyName;
        // ToLower() without arguments uses the current culture, so the lowercased form, and
        // therefore which branch matches, can vary with the thread culture for letters such as I.
        propertyName = propertyName.ToLower();

        // Each name test compares the lowercased name with RuleEngineResult.f's result for a
        // literal, so a branch can match only when that result is already entirely lowercase. This
        // branch and the seven after it sit above the JavaScript gate and answer even when
        // scripting is off.
        if (propertyName.Equals(RuleEngineResult.f("BHSessionID", key)))
        {
            bool sessionCookies = browser.SessionCookies;
            bool persistentCookies = browser.PersistentCookies;
            // bool.ToString gives "True" or "False"; each of these is replaced below by a fixed
            // text when its own mask entry is not listed.
            string sessionText = sessionCookies.ToString();
            string persistentText = persistentCookies.ToString();
            // The two visibility checks are independent, so one cookie state can be shown while
            // the other is masked.
            bool showSession = propertyMask.IsListed(RuleEngineResult.f("", key));
            bool showPersistent = propertyMask.IsListed(RuleEngineResult.f("", key));
            if (!showSession)
            {
                sessionText = RuleEngineResult.f("c_bsp=1;", key);
            }
            if (!showPersistent)
            {
                persistentText = RuleEngineResult.f("c_brc=1;", key);
            }
            // Four pieces are joined in fixed order: a text, the session part, a second text, the
            // persistent part. Example: both entries listed, session cookies on and persistent off
            // gives text, "True", text, "False".
            return string.Concat(RuleEngineResult.f("", key), sessionText, RuleEngineResult.f("", key), persistentText);
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            // When this entry is unlisted, TextSize is never read.
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // TextSize is a small code: -1 and each of 5 through 9 have their own text; any other
            // value, for example 12 or 0, takes the default case.
            int textSize = browser.TextSize;
            switch (textSize)
            {
                case -1:
                    return RuleEngineResult.f("FontSize_Unknown", key);
                case 5:
                    return RuleEngineResult.f("FontSize_Smallest", key);
                case 6:
                    return RuleEngineResult.f("FontSize_Small", key);
                case 7:
                    return RuleEngineResult.f("FontSize_Medium", key);
                case 8:
                    return RuleEngineResult.f("FontSize_Large", key);
                case 9:
                    return RuleEngineResult.f("FontSize_Largest", key);
                default:
                    // string.Concat formats the integer with its ToString, so 12 appears as the
                    // digits "12" between two texts.
                    return string.Concat(RuleEngineResult.f("", key), textSize, RuleEngineResult.f("", key));
            }
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            // Key sizes are tried in priority order: a positive value on the BrowserObj wins, then
            // a positive client value. Example: 0 on the BrowserObj and 128 on the client yields
            // "128" followed by a suffix text.
            int serverKeySize = serverBrowser.SSLKeySize;
            int clientKeySize = browser.SSLKeySize;
            if (serverKeySize > 0)
            {
                return string.Concat(serverKeySize, RuleEngineResult.f("", key));
            }
            if (clientKeySize > 0)
            {
                return string.Concat(clientKeySize, RuleEngineResult.f("", key));
            }
            // Only when neither size is positive and this entry is unlisted are the SSLActive
            // state and the 0 and -1 codes reported. With the entry listed, or with SSL active and
            // a size such as -2, control drops to the version, JavaScript and client checks below.
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                if (!serverBrowser.SSLActive)
                {
                    return RuleEngineResult.f("", key);
                }
                if (serverKeySize == -1)
                {
                    return RuleEngineResult.f("", key);
                }
                if (serverKeySize == 0)
                {
                    return RuleEngineResult.f("", key);
                }
            }
            // Major versions 3 and below of the compared browser names get a fixed text before the
            // JavaScript state or the client code is considered.
            if (RuleEngineResult.f("", key).Equals(serverBrowser.Browser) && serverBrowser.Majorver <= 3)
            {
                return RuleEngineResult.f("", key);
            }
            if (RuleEngineResult.f("", key).Equals(serverBrowser.Browser) && serverBrowser.Majorver <= 3)
            {
                return RuleEngineResult.f("", key);
            }
            // JavaScript state is checked before the client -1 code, so disabled scripting always
            // gets this text whatever the client value. The final return covers every remaining
            // case, such as a client value of 0 or -2.
            if (!browser.JavaScriptEnabled)
            {
                return RuleEngineResult.f("", key);
            }
            if (clientKeySize == -1)
            {
                return RuleEngineResult.f("", key);
            }
            return RuleEngineResult.f("", key);
        }

        if (propertyName.Equals(RuleEngineResult.f("ContainerBrowser", key)))
        {
            // A non-empty container value on the BrowserObj is returned even when the mask does
            // not list the entry; the mask gates only the fallback to the client value.
            string containerBrowser = serverBrowser.ContainerBrowser;
            if (!string.IsNullOrEmpty(containerBrowser))
            {
                return containerBrowser;
            }
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // The client value is consulted only after the BrowserObj value was null or empty; if
            // both are, a fixed text is returned.
            containerBrowser = browser.ContainerBrowser;
            if (string.IsNullOrEmpty(containerBrowser))
            {
                return RuleEngineResult.f("", key);
            }
            return containerBrowser;
        }

        if (propertyName.Equals(RuleEngineResult.f("ContainerVersion", key)))
        {
            // Zero means no container version. A non-zero value is formatted with double.ToString,
            // which follows the current culture's decimal separator, so 7.5 can appear as "7,5".
            double containerVersion = serverBrowser.ContainerVersion;
            if (containerVersion != 0)
            {
                return containerVersion.ToString();
            }
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            containerVersion = browser.ContainerVersion;
            if (containerVersion != 0)
            {
                return containerVersion.ToString();
            }
            return RuleEngineResult.f("", key);
        }

        if (propertyName.Equals(RuleEngineResult.f("ContainerFullversion", key)))
        {
            // Same precedence as the container name: the BrowserObj string first, then the mask,
            // then the client string, with null and empty treated alike.
            string containerFullVersion = serverBrowser.ContainerFullversion;
            if (!string.IsNullOrEmpty(containerFullVersion))
            {
                return containerFullVersion;
            }
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            containerFullVersion = browser.ContainerFullversion;
            if (string.IsNullOrEmpty(containerFullVersion))
            {
                return RuleEngineResult.f("", key);
            }
            return containerFullVersion;
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            // This branch has no mask check, so the HighSecurity state is reported whatever the
            // mask lists.
            if (!browser.HighSecurity)
            {
                return RuleEngineResult.f("", key);
            }
            return RuleEngineResult.f("", key);
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // A null Referrer is replaced by String.Empty, so this branch never passes null back
            // to the caller.
            return browser.Referrer ?? "";
        }

        // JavaScript gate: with scripting off, every later name gets this one text, including
        // names that would only reach the indexer fallback. Everything below may assume
        // JavaScriptEnabled was true when it was read here.
        if (!browser.JavaScriptEnabled)
        {
            return RuleEngineResult.f("", key);
        }

        // GetJavaScriptStatus is evaluated once and reused as the answer for detection codes that
        // are neither positive nor an explicit absent code, for example a Flash value of -1.
        string javaScriptStatus = GetJavaScriptStatus(browser);
        // These flags are derived for every property past the gate, whether or not the matching
        // branch uses them; a null Platform on the BrowserObj would throw here for any such
        // property.
        bool platformMatch1 = serverBrowser.Platform.ToLower().IndexOf(RuleEngineResult.f("", key)) != -1;
        bool platformMatch2 = serverBrowser.Platform.ToLower().IndexOf(RuleEngineResult.f("", key)) != -1;
        // majorVersion and version feed the Java plugin guess; other branches read
        // serverBrowser.Majorver directly.
        int majorVersion = serverBrowser.Majorver;
        double version = serverBrowser.Version;
        // Each browserMatch flag is true when Browser equals one RuleEngineResult.f result.
        // Matches 1 to 5 feed the Java plugin guess, match 1 also gates the ImagesEnabled branch,
        // and matches 6 and 7 form the family flag.
        bool browserMatch1 = RuleEngineResult.f("", key).Equals(serverBrowser.Browser);
        bool browserMatch2 = RuleEngineResult.f("", key).Equals(serverBrowser.Browser);
        bool browserMatch3 = RuleEngineResult.f("", key).Equals(serverBrowser.Browser);
        bool browserMatch4 = RuleEngineResult.f("", key).Equals(serverBrowser.Browser);
        bool browserMatch5 = RuleEngineResult.f("", key).Equals(serverBrowser.Browser);
        bool browserMatch6 = RuleEngineResult.f("", key).Equals(serverBrowser.Browser);
        bool browserMatch7 = RuleEngineResult.f("", key).Equals(serverBrowser.Browser);
        // The family flag feeds the threshold flags below: familyMajor4 and familyMajor5 need that
        // family at Majorver 4 or 5 and up, and the platform variants also need the first platform
        // substring.
        bool browserFamilyMatch = browserMatch6 | browserMatch7;
        bool familyMajor4 = browserFamilyMatch && serverBrowser.Majorver >= 4;
        bool familyMajor5 = browserFamilyMatch && serverBrowser.Majorver >= 5;
        // Example: a family browser at Majorver 4 whose Platform contains the first substring
        // makes this true but familyMajor5OnPlatform1 false, so the VBScript branch reads its flag
        // while the FontSmoothing branch answers its fixed text.
        bool familyMajor4OnPlatform1 = familyMajor4 & platformMatch1;
        bool familyMajor5OnPlatform1 = familyMajor5 & platformMatch1;

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // A positive Flash code puts the number itself into the result, and the wrapped
            // version is appended only when a second mask entry is listed. 0 gives the absent text
            // and any negative code the JavaScript status.
            int flash = browser.Plugin_Flash;
            string flashVersion = browser.Plugin_FlashVerEx;
            if (flash > 0)
            {
                // Example: a code of 11 with the second entry unlisted gives the prefix text
                // followed by "11" and nothing after it.
                return string.Concat(RuleEngineResult.f("", key), flash, propertyMask.IsListed(RuleEngineResult.f("", key)) ? WrapValueOrDefault(flashVersion) : "");
            }
            if (flash == 0)
            {
                return RuleEngineResult.f("", key);
            }
            return javaScriptStatus;
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // Unlike Flash, a positive Director code does not put the number into the text; only
            // the wrapped version follows the prefix.
            int director = browser.Plugin_Director;
            string directorVersion = browser.Plugin_DirectorVerEx;
            if (director > 0)
            {
                return string.Concat(RuleEngineResult.f("", key), WrapValueOrDefault(directorVersion));
            }
            if (director == 0)
            {
                return RuleEngineResult.f("", key);
            }
            return javaScriptStatus;
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // Same three-way split as Director: positive, exactly 0, or anything else, which
            // includes every negative code.
            int mediaPlayer = browser.Plugin_MediaPlayer;
            string mediaPlayerVersion = browser.Plugin_MediaPlayerVerEx;
            if (mediaPlayer > 0)
            {
                return string.Concat(RuleEngineResult.f("", key), WrapValueOrDefault(mediaPlayerVersion));
            }
            if (mediaPlayer == 0)
            {
                return RuleEngineResult.f("", key);
            }
            return javaScriptStatus;
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            int realPlayer = browser.Plugin_RealPlayer;
            string realPlayerBuild = browser.Plugin_RealPlayerBuild;
            // Codes 1 to 3 and 7 to 10 each select their own prefix before the wrapped build.
            // Codes 4, 5 and 6 match no case and, being neither above 10 nor 0, end at the
            // JavaScript status, as negative codes do.
            switch (realPlayer)
            {
                case 1:
                    return string.Concat(RuleEngineResult.f("", key), WrapValue(realPlayerBuild));
                case 2:
                    return string.Concat(RuleEngineResult.f("", key), WrapValue(realPlayerBuild));
                case 3:
                    return string.Concat(RuleEngineResult.f("", key), WrapValue(realPlayerBuild));
                case 7:
                    return string.Concat(RuleEngineResult.f("", key), WrapValue(realPlayerBuild));
                case 8:
                    return string.Concat(RuleEngineResult.f("", key), WrapValue(realPlayerBuild));
                case 9:
                    return string.Concat(RuleEngineResult.f("", key), WrapValue(realPlayerBuild));
                case 10:
                    return string.Concat(RuleEngineResult.f("", key), WrapValue(realPlayerBuild));
            }
            if (realPlayer > 10)
            {
                // Codes above 10, for example 11, place the raw build string between two texts
                // without WrapValue.
                return string.Concat(RuleEngineResult.f("", key), realPlayerBuild, RuleEngineResult.f("", key));
            }
            if (realPlayer == 0)
            {
                return RuleEngineResult.f("", key);
            }
            return javaScriptStatus;
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // Only exactly 1 counts as present here, so a code such as 2 gets the JavaScript
            // status rather than the present text.
            int acrobat = browser.Plugin_Acrobat;
            string acrobatVersion = browser.Plugin_AcrobatVerEx;
            if (acrobat == 1)
            {
                return string.Concat(RuleEngineResult.f("", key), WrapValueOrDefault(acrobatVersion));
            }
            if (acrobat == 0)
            {
                return RuleEngineResult.f("", key);
            }
            return javaScriptStatus;
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            int quickTime = browser.Plugin_QuickTime;
            string quickTimeVersion = browser.Plugin_QuickTimeVerEx;
            if (quickTime == 1)
            {
                return string.Concat(RuleEngineResult.f("", key), WrapValueOrDefault(quickTimeVersion));
            }
            // An absent QuickTime gets one of two texts: a distinct one when the first platform
            // substring matches and the browser is in the family, otherwise the general absent
            // text.
            if (quickTime == 0)
            {
                if (platformMatch1 & browserFamilyMatch)
                {
                    return RuleEngineResult.f("", key);
                }
                return RuleEngineResult.f("", key);
            }
            return javaScriptStatus;
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // This branch and the following single-flag plugin branches share one pattern with no
            // version text: 1 gives the present text, 0 the absent text, and any other code the
            // JavaScript status.
            int ipixViewer = browser.Plugin_IPIXViewer;
            if (ipixViewer == 1)
            {
                return RuleEngineResult.f("", key);
            }
            if (ipixViewer == 0)
            {
                return RuleEngineResult.f("", key);
            }
            return javaScriptStatus;
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // Same 1, 0, other split as the branch above, applied to Plugin_SVGViewer.
            int svgViewer = browser.Plugin_SVGViewer;
            if (svgViewer == 1)
            {
                return RuleEngineResult.f("", key);
            }
            if (svgViewer == 0)
            {
                return RuleEngineResult.f("", key);
            }
            return javaScriptStatus;
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // Same pattern for Plugin_CrystalReports; a code such as 2 or -1 gets the JavaScript
            // status.
            int crystalReports = browser.Plugin_CrystalReports;
            if (crystalReports == 1)
            {
                return RuleEngineResult.f("", key);
            }
            if (crystalReports == 0)
            {
                return RuleEngineResult.f("", key);
            }
            return javaScriptStatus;
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // Same pattern for Plugin_Viewpoint.
            int viewpoint = browser.Plugin_Viewpoint;
            if (viewpoint == 1)
            {
                return RuleEngineResult.f("", key);
            }
            if (viewpoint == 0)
            {
                return RuleEngineResult.f("", key);
            }
            return javaScriptStatus;
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // Same pattern for Plugin_Authorware.
            int authorware = browser.Plugin_Authorware;
            if (authorware == 1)
            {
                return RuleEngineResult.f("", key);
            }
            if (authorware == 0)
            {
                return RuleEngineResult.f("", key);
            }
            return javaScriptStatus;
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // Same pattern for Plugin_Citrix.
            int citrix = browser.Plugin_Citrix;
            if (citrix == 1)
            {
                return RuleEngineResult.f("", key);
            }
            if (citrix == 0)
            {
                return RuleEngineResult.f("", key);
            }
            return javaScriptStatus;
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // Same pattern for Plugin_MapGuide.
            int mapGuide = browser.Plugin_MapGuide;
            if (mapGuide == 1)
            {
                return RuleEngineResult.f("", key);
            }
            if (mapGuide == 0)
            {
                return RuleEngineResult.f("", key);
            }
            return javaScriptStatus;
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // A non-empty reported plugin version is returned as is; only without one does the
            // code guess from the BrowserObj flags.
            string javaPluginVersion = browser.Plugin_JavaVer;
            if (!string.IsNullOrEmpty(javaPluginVersion))
            {
                return javaPluginVersion;
            }
            // pluginLikely holds for browser 6 on the second platform at Majorver 5 or up, for the
            // family on the first platform at Majorver 6 or up, or for browser 5 at Version 1.2 or
            // up. Browsers 1 to 4 take the first text at any version; for example, browser 5 at
            // Version 1.1 with no other match gets the second text.
            bool pluginLikely = (browserMatch6 && platformMatch2 && majorVersion >= 5)
                || (browserFamilyMatch && platformMatch1 && majorVersion >= 6)
                || (browserMatch5 && version >= 1.2);
            if (pluginLikely | browserMatch1 | browserMatch2 | browserMatch3 | browserMatch4)
            {
                return RuleEngineResult.f("", key);
            }
            return RuleEngineResult.f("", key);
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // Null and empty builds are treated alike and replaced by a fixed text.
            string netMeetingBuild = browser.NetMeetingBuild;
            if (string.IsNullOrEmpty(netMeetingBuild))
            {
                return RuleEngineResult.f("", key);
            }
            return netMeetingBuild;
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // A positive MSXML value is appended after a text. 0 and negatives both give the
            // JavaScript status, because this branch has no separate absent code.
            int msxml = browser.MSXML;
            if (msxml > 0)
            {
                return string.Concat(RuleEngineResult.f("", key), msxml);
            }
            return javaScriptStatus;
        }

        if (propertyName.Equals(RuleEngineResult.f("ConnectionSpeed", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // Speed and latency combine only when both are positive: 1500 and 40 give formatted
            // 1500, a text, 40, a text. With latency 0, only the formatted speed is returned. 0
            // and -1 have their own texts, and other negatives fall to the JavaScript status.
            int connectionSpeed = browser.ConnectionSpeed;
            int connectionLatency = browser.ConnectionLatency;
            if (connectionSpeed > 0 && connectionLatency > 0)
            {
                return string.Concat(new object[] { FormatCompactNumber(connectionSpeed), RuleEngineResult.f("", key), connectionLatency, RuleEngineResult.f("", key) });
            }
            if (connectionSpeed > 0)
            {
                return FormatCompactNumber(connectionSpeed);
            }
            if (connectionSpeed == 0)
            {
                return RuleEngineResult.f("", key);
            }
            if (connectionSpeed == -1)
            {
                return RuleEngineResult.f("", key);
            }
            return javaScriptStatus;
        }

        if (propertyName.Equals(RuleEngineResult.f("ConnectionLatency", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // A latency of 0 is neither positive nor -1, so it returns the JavaScript status
            // rather than a measurement.
            int latency = browser.ConnectionLatency;
            if (latency > 0)
            {
                return string.Concat(latency, RuleEngineResult.f("", key));
            }
            if (latency == -1)
            {
                return RuleEngineResult.f("", key);
            }
            return javaScriptStatus;
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // The connection type string is passed through unchanged; null and empty share one
            // fixed text.
            string connectionType = browser.ConnectionType;
            if (string.IsNullOrEmpty(connectionType))
            {
                return RuleEngineResult.f("", key);
            }
            return connectionType;
        }

        if (propertyName.Equals(RuleEngineResult.f("Width", key)))
        {
            // Two mask entries must both be listed before the dimensions are read; the first
            // unlisted one decides which text comes back.
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            int width = browser.Width;
            int height = browser.Height;
            bool scriptEnabled = browser.JavaScriptEnabled;
            // Both dimensions must be positive: 1024 and 768 give "1024", a text, "768". A zero or
            // negative side falls to the script-state texts.
            if (width > 0 && height > 0)
            {
                return string.Concat(width, RuleEngineResult.f("", key), height);
            }
            if (scriptEnabled)
            {
                return RuleEngineResult.f("", key);
            }
            return RuleEngineResult.f("", key);
        }

        if (propertyName.Equals(RuleEngineResult.f("WidthAvail", key)))
        {
            // Same two-entry mask rule as the Width branch, applied to the available width and
            // height.
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            int widthAvail = browser.WidthAvail;
            int heightAvail = browser.HeightAvail;
            bool scriptEnabled = browser.JavaScriptEnabled;
            // Both available dimensions must be positive before they are joined; otherwise the
            // script-state texts apply.
            if (widthAvail > 0 && heightAvail > 0)
            {
                return string.Concat(widthAvail, RuleEngineResult.f("", key), heightAvail);
            }
            if (scriptEnabled)
            {
                return RuleEngineResult.f("", key);
            }
            return RuleEngineResult.f("", key);
        }

        // Either of two names reaches this branch. After the mask check, order decides the answer:
        // JavaApplets false on the BrowserObj wins over any client value, then client JavaEnabled,
        // then the scripting state, then an old-version check for one Browser match with Version
        // below 3.02.
        if (propertyName.Equals(RuleEngineResult.f("Java", key)) || propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            bool javaEnabled = browser.JavaEnabled;
            bool scriptEnabled = browser.JavaScriptEnabled;
            if (!serverBrowser.JavaApplets)
            {
                return RuleEngineResult.f("", key);
            }
            if (javaEnabled)
            {
                return RuleEngineResult.f("", key);
            }
            if (!scriptEnabled)
            {
                return RuleEngineResult.f("", key);
            }
            if (RuleEngineResult.f("", key).Equals(serverBrowser.Browser) && serverBrowser.Version < 3.02)
            {
                return RuleEngineResult.f("", key);
            }
            return RuleEngineResult.f("", key);
        }

        if (propertyName.Equals(RuleEngineResult.f("ColorDepth", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // Zero and negative depths are split only on scripting state. Depths 1, 4, 8, 12, 16,
            // 18, 24 and 32 each have their own text, and any other positive depth, such as 15, is
            // printed as the number followed by a suffix text.
            int colorDepth = browser.ColorDepth;
            bool scriptEnabled = browser.JavaScriptEnabled;
            if (colorDepth <= 0)
            {
                if (scriptEnabled)
                {
                    return RuleEngineResult.f("", key);
                }
                return RuleEngineResult.f("", key);
            }
            switch (colorDepth)
            {
                case 1:
                    return RuleEngineResult.f("", key);
                case 4:
                    return RuleEngineResult.f("", key);
                case 8:
                    return RuleEngineResult.f("", key);
                case 12:
                    return RuleEngineResult.f("", key);
                case 16:
                    return RuleEngineResult.f("", key);
                case 18:
                    return RuleEngineResult.f("", key);
                case 24:
                    return RuleEngineResult.f("", key);
                case 32:
                    return RuleEngineResult.f("", key);
                default:
                    return string.Concat(colorDepth, RuleEngineResult.f("", key));
            }
        }

        if (propertyName.Equals(RuleEngineResult.f("BrowserBuild", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // The client build string is passed through; null and empty share a fixed text.
            string browserBuild = browser.BrowserBuild;
            if (string.IsNullOrEmpty(browserBuild))
            {
                return RuleEngineResult.f("", key);
            }
            return browserBuild;
        }

        if (propertyName.Equals(RuleEngineResult.f("VBScript", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // The VBScript state is reported only for the family at Majorver 4 or later on the
            // first platform; every other browser gets a fixed text without VBScriptEnabled being
            // read.
            if (!familyMajor4OnPlatform1)
            {
                return RuleEngineResult.f("", key);
            }
            if (!browser.VBScriptEnabled)
            {
                return RuleEngineResult.f("", key);
            }
            return RuleEngineResult.f("", key);
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // Null and empty builds share one text; any other VBScriptBuild value is returned
            // unchanged.
            string vbScriptBuild = browser.VBScriptBuild;
            if (string.IsNullOrEmpty(vbScriptBuild))
            {
                return RuleEngineResult.f("", key);
            }
            return vbScriptBuild;
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // Same handling for JavaScriptBuild: a fixed text for null or empty, otherwise the raw
            // string.
            string javaScriptBuild = browser.JavaScriptBuild;
            if (string.IsNullOrEmpty(javaScriptBuild))
            {
                return RuleEngineResult.f("", key);
            }
            return javaScriptBuild;
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // Three specific reported values are each replaced by their own text; any other
            // non-empty value is returned unchanged.
            string javaVersion = browser.JavaVersion;
            if (string.IsNullOrEmpty(javaVersion))
            {
                return RuleEngineResult.f("", key);
            }
            if (javaVersion.Equals(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            if (javaVersion.Equals(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            if (javaVersion.Equals(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            return javaVersion;
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // Same shape as the JavaVersion branch: three specific values map to texts, null or
            // empty to one more, and the rest pass through.
            string javaVendor = browser.JavaVendor;
            if (string.IsNullOrEmpty(javaVendor))
            {
                return RuleEngineResult.f("", key);
            }
            if (javaVendor.Equals(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            if (javaVendor.Equals(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            if (javaVendor.Equals(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            return javaVendor;
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // The MSJVM build is looked up only for the family at Majorver 5 or later; other or
            // older browsers get a fixed text even when a build string is present.
            if (!browserFamilyMatch || serverBrowser.Majorver < 5)
            {
                return RuleEngineResult.f("", key);
            }
            string msjvmBuild = browser.MSJVMBuild;
            if (string.IsNullOrEmpty(msjvmBuild))
            {
                return RuleEngineResult.f("", key);
            }
            return msjvmBuild;
        }

        if (propertyName.Equals(RuleEngineResult.f("ActiveXEnabled", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // After the mask check the answer depends only on ActiveXEnabled, with one text for
            // each state.
            if (!browser.ActiveXEnabled)
            {
                return RuleEngineResult.f("", key);
            }
            return RuleEngineResult.f("", key);
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // The user language string is returned as reported; null and empty give a fixed text.
            string langUser = browser.LangUser;
            if (string.IsNullOrEmpty(langUser))
            {
                return RuleEngineResult.f("", key);
            }
            return langUser;
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // Same handling for the system language.
            string langSystem = browser.LangSystem;
            if (string.IsNullOrEmpty(langSystem))
            {
                return RuleEngineResult.f("", key);
            }
            return langSystem;
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // -99 marks an unknown offset and 0 has its own text. Otherwise the magnitude is
            // printed, a plural text is added unless it is exactly 1, and the sign picks one of
            // two closing texts. Example: -5 gives 5, the plural text and the negative-side text.
            double timeZoneDiff = browser.TimeZoneDiff;
            if (timeZoneDiff == -99)
            {
                return RuleEngineResult.f("", key);
            }
            if (timeZoneDiff == 0)
            {
                return RuleEngineResult.f("", key);
            }
            // hours is a double formatted with the current culture, so 5.5 can appear as "5,5";
            // 1.5 is not exactly 1 and so takes the plural text.
            double hours = Math.Abs(timeZoneDiff);
            return string.Concat(new object[]
            {
                RuleEngineResult.f("", key),
                hours,
                RuleEngineResult.f("", key),
                hours == 1 ? "" : RuleEngineResult.f("", key),
                timeZoneDiff < 0 ? RuleEngineResult.f("", key) : RuleEngineResult.f("", key)
            });
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // The browser date-time string is passed through unchanged; null and empty share a
            // fixed text.
            string browserDateTime = browser.BrowserDateTime;
            if (string.IsNullOrEmpty(browserDateTime))
            {
                return RuleEngineResult.f("", key);
            }
            return browserDateTime;
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // Only -1 marks a missing timestamp; every other value, including 0 and other
            // negatives, is printed followed by a suffix text.
            long browserDateTimeMs = browser.BrowserDateTimeMs;
            if (browserDateTimeMs != -1L)
            {
                return string.Concat(browserDateTimeMs, RuleEngineResult.f("", key));
            }
            return RuleEngineResult.f("", key);
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // FontSmoothing is read only for the family at Majorver 5 or later on the first
            // platform; any other browser gets a fixed text.
            if (!familyMajor5OnPlatform1)
            {
                return RuleEngineResult.f("", key);
            }
            if (!browser.FontSmoothing)
            {
                return RuleEngineResult.f("", key);
            }
            return RuleEngineResult.f("", key);
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // Same 1, 0, other pattern as the single-flag plugins, applied to Plugin_Custom.
            int customPlugin = browser.Plugin_Custom;
            if (customPlugin == 1)
            {
                return RuleEngineResult.f("", key);
            }
            if (customPlugin == 0)
            {
                return RuleEngineResult.f("", key);
            }
            return javaScriptStatus;
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // The service pack needs the family at Majorver 4 or later, one version lower than the
            // MSJVM and font-list branches require.
            if (!browserFamilyMatch || serverBrowser.Majorver < 4)
            {
                return RuleEngineResult.f("", key);
            }
            string servicePack = browser.ServicePack;
            if (string.IsNullOrEmpty(servicePack))
            {
                return RuleEngineResult.f("", key);
            }
            return servicePack;
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // Two old-version gates come first, each with its own text: browser match 1 at
            // Majorver 4 or lower, then the family at Majorver 3 or lower. Only browsers past both
            // gates have ImagesEnabled read.
            if (browserMatch1 && serverBrowser.Majorver <= 4)
            {
                return RuleEngineResult.f("", key);
            }
            if (browserFamilyMatch && serverBrowser.Majorver <= 3)
            {
                return RuleEngineResult.f("", key);
            }
            if (!browser.ImagesEnabled)
            {
                return RuleEngineResult.f("", key);
            }
            return RuleEngineResult.f("", key);
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // Family browsers at Majorver 3 or lower get a fixed text before Firewall is read.
            if (browserFamilyMatch && serverBrowser.Majorver <= 3)
            {
                return RuleEngineResult.f("", key);
            }
            if (!browser.Firewall)
            {
                return RuleEngineResult.f("", key);
            }
            return RuleEngineResult.f("", key);
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // The same family version gate runs before SSLEnabled is read.
            if (browserFamilyMatch && serverBrowser.Majorver <= 3)
            {
                return RuleEngineResult.f("", key);
            }
            if (!browser.SSLEnabled)
            {
                return RuleEngineResult.f("", key);
            }
            return RuleEngineResult.f("", key);
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // The stored port list goes through JoinCommaSeparated with a suffix text appended;
            // null or empty gives a fixed text instead.
            string openPorts = browser.OpenPorts;
            if (string.IsNullOrEmpty(openPorts))
            {
                return RuleEngineResult.f("", key);
            }
            return string.Concat(JoinCommaSeparated(openPorts), RuleEngineResult.f("", key));
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // After the mask check, PopupsBlocked alone selects one of two texts.
            if (!browser.PopupsBlocked)
            {
                return RuleEngineResult.f("", key);
            }
            return RuleEngineResult.f("", key);
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // The installed-font list needs the family at Majorver 5 or later, and is then joined
            // like the port list.
            if (!browserFamilyMatch || serverBrowser.Majorver < 5)
            {
                return RuleEngineResult.f("", key);
            }
            string fontsInstalled = browser.FontsInstalled;
            if (string.IsNullOrEmpty(fontsInstalled))
            {
                return RuleEngineResult.f("", key);
            }
            return string.Concat(JoinCommaSeparated(fontsInstalled), RuleEngineResult.f("", key));
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // Three specific OS names are mapped to their own texts; other non-empty names pass
            // through unchanged.
            string osName = browser.OSName;
            if (string.IsNullOrEmpty(osName))
            {
                return RuleEngineResult.f("", key);
            }
            if (osName.Equals(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            if (osName.Equals(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            if (osName.Equals(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            return osName;
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // Same mapping shape for the OS version.
            string osVersion = browser.OSVersion;
            if (string.IsNullOrEmpty(osVersion))
            {
                return RuleEngineResult.f("", key);
            }
            if (osVersion.Equals(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            if (osVersion.Equals(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            if (osVersion.Equals(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            return osVersion;
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // Same mapping shape for the OS details string.
            string osDetails = browser.OSDetails;
            if (string.IsNullOrEmpty(osDetails))
            {
                return RuleEngineResult.f("", key);
            }
            if (osDetails.Equals(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            if (osDetails.Equals(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            if (osDetails.Equals(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            return osDetails;
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // Same mapping shape for the OS architecture string.
            string osArch = browser.OSArch;
            if (string.IsNullOrEmpty(osArch))
            {
                return RuleEngineResult.f("", key);
            }
            if (osArch.Equals(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            if (osArch.Equals(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            if (osArch.Equals(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            return osArch;
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // Only positive DPI values are printed, followed by a suffix text; zero and negatives
            // share one fallback text, with no JavaScript status path.
            int xDpiActual = browser.DisplayXDPIActual;
            if (xDpiActual > 0)
            {
                return string.Concat(xDpiActual, RuleEngineResult.f("", key));
            }
            return RuleEngineResult.f("", key);
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // Same positive-only rule for the actual vertical DPI.
            int yDpiActual = browser.DisplayYDPIActual;
            if (yDpiActual > 0)
            {
                return string.Concat(yDpiActual, RuleEngineResult.f("", key));
            }
            return RuleEngineResult.f("", key);
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // Same positive-only rule for the logical horizontal DPI.
            int xDpiLogical = browser.DisplayXDPILogical;
            if (xDpiLogical > 0)
            {
                return string.Concat(xDpiLogical, RuleEngineResult.f("", key));
            }
            return RuleEngineResult.f("", key);
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // Same positive-only rule for the logical vertical DPI.
            int yDpiLogical = browser.DisplayYDPILogical;
            if (yDpiLogical > 0)
            {
                return string.Concat(yDpiLogical, RuleEngineResult.f("", key));
            }
            return RuleEngineResult.f("", key);
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // After the mask check, the Broadband flag alone selects one of two texts.
            if (!browser.Broadband)
            {
                return RuleEngineResult.f("", key);
            }
            return RuleEngineResult.f("", key);
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // This plugin value is a string rather than a code; null or empty counts as not
            // detected.
            string flip4Mac = browser.Plugin_Flip4Mac;
            if (string.IsNullOrEmpty(flip4Mac))
            {
                return RuleEngineResult.f("", key);
            }
            return flip4Mac;
        }

        if (propertyName.Equals(RuleEngineResult.f("Silverlight", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // Any positive code counts as present, as with Flash, but only the wrapped version
            // follows the prefix.
            int silverlight = browser.Plugin_Silverlight;
            string silverlightVersion = browser.Plugin_SilverlightVerEx;
            if (silverlight > 0)
            {
                return string.Concat(RuleEngineResult.f("", key), WrapValueOrDefault(silverlightVersion));
            }
            if (silverlight == 0)
            {
                return RuleEngineResult.f("", key);
            }
            return javaScriptStatus;
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            // This branch has no mask check and no fixed texts: it returns the raw Silverlight
            // version with null replaced by String.Empty, so it answers even when the Silverlight
            // branch above is masked.
            return browser.Plugin_SilverlightVerEx ?? "";
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // Mirrors the download speed branch with one extra code: -2 has its own text here,
            // whereas in the download branch -2 ends at the JavaScript status.
            int uploadSpeed = browser.UploadConnectionSpeed;
            int uploadLatency = browser.UploadConnectionLatency;
            if (uploadSpeed > 0 && uploadLatency > 0)
            {
                return string.Concat(new object[] { FormatCompactNumber(uploadSpeed), RuleEngineResult.f("", key), uploadLatency, RuleEngineResult.f("", key) });
            }
            if (uploadSpeed > 0)
            {
                return FormatCompactNumber(uploadSpeed);
            }
            if (uploadSpeed == 0)
            {
                return RuleEngineResult.f("", key);
            }
            if (uploadSpeed == -1)
            {
                return RuleEngineResult.f("", key);
            }
            if (uploadSpeed == -2)
            {
                return RuleEngineResult.f("", key);
            }
            return javaScriptStatus;
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // As with download latency, 0 is neither positive nor -1 and so returns the JavaScript
            // status.
            int uploadLatency = browser.UploadConnectionLatency;
            if (uploadLatency > 0)
            {
                return string.Concat(uploadLatency, RuleEngineResult.f("", key));
            }
            if (uploadLatency == -1)
            {
                return RuleEngineResult.f("", key);
            }
            return javaScriptStatus;
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // Positive sizes print with a suffix text and -1 has its own text. Of the remaining
            // codes only -3 continues; 0, -2 and the rest return the JavaScript status.
            int osBitSize = browser.OSBitSize;
            if (osBitSize > 0)
            {
                return string.Concat(osBitSize, RuleEngineResult.f("", key));
            }
            if (osBitSize == -1)
            {
                return RuleEngineResult.f("", key);
            }
            if (osBitSize != -3)
            {
                return javaScriptStatus;
            }
            // For -3, the result depends on a second mask entry being listed and
            // Plugin_FlashBlocked being exactly 1; otherwise the last text applies.
            if (propertyMask.IsListed(RuleEngineResult.f("", key)) && browser.Plugin_FlashBlocked == 1)
            {
                return RuleEngineResult.f("", key);
            }
            return RuleEngineResult.f("", key);
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // Both 1 and 0 print the code itself, each followed by a different suffix text; -1 has
            // a fixed text and any other code the JavaScript status.
            int flashBlocked = browser.Plugin_FlashBlocked;
            if (flashBlocked == 1)
            {
                return string.Concat(flashBlocked, RuleEngineResult.f("", key));
            }
            if (flashBlocked == 0)
            {
                return string.Concat(flashBlocked, RuleEngineResult.f("", key));
            }
            if (flashBlocked == -1)
            {
                return RuleEngineResult.f("", key);
            }
            return javaScriptStatus;
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            int browserBitSize = browser.BrowserBitSize;
            if (browserBitSize > 0)
            {
                return string.Concat(browserBitSize, RuleEngineResult.f("", key));
            }
            // After the positive test, this condition holds only for 0, which returns the
            // JavaScript status; every negative code shares the last text.
            if (browserBitSize >= 0)
            {
                return javaScriptStatus;
            }
            return RuleEngineResult.f("", key);
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // After the mask check, IECompatibilityMode alone selects one of two texts.
            if (!browser.IECompatibilityMode)
            {
                return RuleEngineResult.f("", key);
            }
            return RuleEngineResult.f("", key);
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // Same two-text choice driven by WindowsUI.
            if (!browser.WindowsUI)
            {
                return RuleEngineResult.f("", key);
            }
            return RuleEngineResult.f("", key);
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // Same two-text choice driven by WebStorageEnabled.
            if (!browser.WebStorageEnabled)
            {
                return RuleEngineResult.f("", key);
            }
            return RuleEngineResult.f("", key);
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // The resource list is joined like the open ports, with a suffix text appended; null
            // or empty gives a fixed text.
            string openWebResources = browser.OpenWebResources;
            if (string.IsNullOrEmpty(openWebResources))
            {
                return RuleEngineResult.f("", key);
            }
            return string.Concat(JoinCommaSeparated(openWebResources), RuleEngineResult.f("", key));
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // These device branches test the flag directly rather than negated, so the true text
            // comes first; the result still depends only on the mask entry and the flag.
            if (browser.Microphone)
            {
                return RuleEngineResult.f("", key);
            }
            return RuleEngineResult.f("", key);
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // The permission flag is reported separately from device presence, so a listed entry
            // can show permission without the device branch being listed.
            if (browser.MicrophonePermission)
            {
                return RuleEngineResult.f("", key);
            }
            return RuleEngineResult.f("", key);
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // Same two-text choice for the Webcam flag.
            if (browser.Webcam)
            {
                return RuleEngineResult.f("", key);
            }
            return RuleEngineResult.f("", key);
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // Same two-text choice for WebcamPermission.
            if (browser.WebcamPermission)
            {
                return RuleEngineResult.f("", key);
            }
            return RuleEngineResult.f("", key);
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // Same two-text choice for the Speakers flag.
            if (browser.Speakers)
            {
                return RuleEngineResult.f("", key);
            }
            return RuleEngineResult.f("", key);
        }

        if (propertyName.Equals(RuleEngineResult.f("", key)))
        {
            if (!propertyMask.IsListed(RuleEngineResult.f("", key)))
            {
                return RuleEngineResult.f("", key);
            }
            // The local address string is passed through unchanged; null and empty share a fixed
            // text.
            string localAddress = browser.IPAddrLocal;
            if (string.IsNullOrEmpty(localAddress))
            {
                return RuleEngineResult.f("", key);
            }
            return localAddress;
        }

        // A name that no branch claimed is looked up through the ExtendedBrowserObj indexer with
        // the caller's original spelling, not the lowercased copy. This is reached only when
        // JavaScript is enabled. If the indexer yields null, ToString throws
        // NullReferenceException.
        return browser[originalName].ToString();
    }
}
