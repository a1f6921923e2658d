/*
 * Writes fixed blocks of text lines to Output, one block per public method. Each line is the
 * string that RuleEngineResult.f returns for a literal and a number, and each method uses its own
 * number: 13, 15, 3 or 18. The lookup, summary and broadband writers first fetch a value from
 * Entries by finding a key, itself built with f, and taking the element after it. They then splice
 * that value into some of their lines. The broadband writer also reads Options.BroadbandImageURL
 * and picks one of two closing blocks by whether it is set, and none of the methods calls another.
 */
using selraTec.BrowserHawk;
using System;

internal partial class ReportWriter
{
	/// <summary>
	/// Writes six lines, each from one literal split into two concatenated parts and passed to f
	/// with 13; no value from Entries or Options goes into them.
	/// </summary>
	public void WriteBannerLines()
	{
		Output.WriteLine(RuleEngineResult.f("<Q−9>Ɯh/888£x÷+   \u202c\u2005\u2002 \u200c\u2002\u2004\t ­€  ŧ " + "   ⁜\u205d‌\u205e⁜⁝ ⁠\u2064⁠⁘⁠⁙\u2048⁛", 13));
		Output.WriteLine(RuleEngineResult.f("<Q−9>Ɯh/888£x÷+  ‫‪     ­  \u202b \u2006  " + "\u200e \u2007\u200c\f\u3000  ˽\u3001\u3000\"\u205f\u205f 9 ⁝ ⁠\u2064⁠\u2060⁠⁙\u2048⁛⁜\u205d‌ ", 13));
		Output.WriteLine(RuleEngineResult.f("<Q−9>Ɯh/888£x÷+   \u2009‍ \u200b \u2005\t \u2006 ­ \t⁠ \u2006\v \u2009 ȼ  ·ŧ " + "│ 1 3 ⁝ ⁙⁞\u205f2\u2002/1\u205f⁛0⁞⁠\u205d⁢⁣\u2064\u206b⁠", 13));
		Output.WriteLine(RuleEngineResult.f("<Q−9>Ɯh/888£x÷+ ͼ‬\u2004‏  \u2005\t\f⁠ \u200c‌\t‫ \u200a‍ ­ \u202a \f⁠ɠ Ƹ  Ӡ ŧ  " + "‏\u202d \u2007⁝‡ ⁜\u205d⁜⁝ʄʅʆʇʈ", 13));
		Output.WriteLine(RuleEngineResult.f("<Q−9>Ɯh/888£x÷+   \u200b\u2003\u202b¶‪\t‪Ŧ\u200c\f­\u200b\u200c­\u200c \u2066 \u205f Ɛá§\u2008 §Ç  " + "®\u3000 ‎\u3000Ȱ⁢\u2063\u2060⁠\u2062⁜⁝⁘⁙\u2048⁛⁜\u205d‌", 13));
		Output.WriteLine(RuleEngineResult.f("<Q−9>Ɯh/888£x÷+  \bË\u202a ͼŧ®\u200c­\f\f­\f  \u0093\u2004\u008a \u2066 \u205f\u1680¢ ×ˑ" + " \u2008 ‌\u205f»‫́ˏ\u1680̿\u202cˣ ŋˠ ȼ\u2005 ­", 13));
	}

	/// <summary>
	/// Writes thirteen lines, and the value read from Entries appears in two of them, each time
	/// between a prefix and a suffix made by f.
	/// </summary>
	public void WriteLookupReport()
	{
		// Entries is read as key followed by value: IndexOf finds the key built by f with 15, and
		// the element at the next index is cast to string. The key must sit right before its value
		// for the +1 to reach it, and a non-string element there makes the cast throw.
		string text = (string)Entries[Entries.IndexOf(RuleEngineResult.f("5ÛåÝ3ÆÝ2!wÔý\u0006ÔíYÿ\u0004Ö¢ÿÏèk¦" + "Á\u0094O\u009bó¦\u0084ÅIã¯\u0010åÈ\u0098+CzOèÝ\u008c\u0010 sáÝ¨\t\bÔí1 ", 15)) + 1];
		Output.WriteLine(RuleEngineResult.f("9ÉÿÂ9ÀÝÀ5;¿ö\u0004ÔØYû\u001dÖÙÿÐÉk¦\b¸\u009b±娑ÍI¤üû1óÝÆ" + "t:cIÆèà¨¤ H|\nø¬6¤ ", 15));
		Output.WriteLine(RuleEngineResult.f("9ì÷æ2ÖÝ2!wÔíÝ88\u001cÇß7#`ÙùÝÀ¦ã­ÖÖI" + "æýåÉ\\ç×ë¤¤LuÉü½úæ­«Ä¸¥° ", 15));
		Output.WriteLine(RuleEngineResult.f("ÇS2°éw\u007f1F°ôr)w¾\u001c¬§¤7ëé8¥ã¯òbFàØÒø·¸èó" + "\u0006M[Ü\n]غ3\"º¢zÇû\u0011}z\\w¸âð 4ýä£Ø÷ \u0010´íä/ ", 15));
		// The looked-up value is concatenated unchanged between two f results; a null value adds
		// nothing here, since C# string concatenation treats null as empty.
		Output.WriteLine(RuleEngineResult.f("¶ñÏ#Úéz&îæã42ûæpÇöT/±O¥ðÝå¡¸áà¡È¨óÔ1Û\u008fþ»,ñá¬\u008d" + "ý<ô¶¯Í@µ/îÑN¡çÇ£Ö`\u009bÍÄ±", 15) + text + RuleEngineResult.f("Æ\u009b²BÏé}),²ôK¾þLýI1J°îØ,¸Ä¢aùÜ6§¤ãòT\u007f", 15));
		Output.WriteLine(RuleEngineResult.f("Üßÿåph.jòçeù0A$\u0088Á¤Ñ»à¨Îê÷ß\u0091\f r)w¾\u001c¬§¤7ëé" + "ðÈí/¨Ó×C±î¤âÔ¼29ÞùÞîR÷þp</)cÂ·Î", 15));
		Output.WriteLine(RuleEngineResult.f("2~JÈqáOÊòáKÃýL5iÞÆ!ì\u0095ã×6\u009bûë\u0089uràæË7ÏÒ2A", 15));
		Output.WriteLine(RuleEngineResult.f("\"¿éæaêéz&îçæ41Ûô#Õ¡TßÜ·Ø´\u0083žÑóÙQ\u00ad¼\u0016\u009dÚ¿»°Ù", 15));
		Output.WriteLine(RuleEngineResult.f("sÝç6¼¨aÅ#}ßôq|ôÃB«µÓË¥âñ³Ô¾z¼¸÷ò<Ú", 15) + text + RuleEngineResult.f("Ð4¶¦ÚËåì\u0085âÙ{æôÙÔÚÐÂôÞ²ë¯\u009cþÑÂ1°ñþª‚", 15));
		Output.WriteLine(RuleEngineResult.f("Ùùï÷p|ôÃB«ëÛÓÙ¸ßÙde®½¨þúk<ýíßðæåà«¥±ô­", 15));
		Output.WriteLine(RuleEngineResult.f("[*r¶\u0001b`·\0øH¥ö_)~±\u001c¬§¤7ëé¼¤ãå5Óæä·", 15));
		Output.WriteLine(RuleEngineResult.f("[*r¶\u0001`i·\0øH¥ö_)N\u008c\u001c¬§¤7ëé¼¤æà³Ï#^", 15));
		Output.WriteLine(RuleEngineResult.f("[*r¶\u0001SWXú\u000fS­×d)N\u008c\u001c¬§¤7ëé¼¤æå·ýáÙÀ\u001d", 15));
		// The same literal closes WriteSummaryReport but is passed with 3 there, so the two
		// methods need not write the same closing line.
		Output.WriteLine(RuleEngineResult.f("Ø#²¹Â", 15));
	}

	/// <summary>
	/// Follows the pattern of WriteLookupReport with 3 as the number: one value fetched from
	/// Entries is written into two of the thirteen lines.
	/// </summary>
	public void WriteSummaryReport()
	{
		// The key literal differs from the one in the lookup report, so each report reads its own
		// entry; the value is again the element just after the key.
		string text = (string)Entries[Entries.IndexOf(RuleEngineResult.f("ÍÉòYÔäx Íü×ÇÊí[Ö¤ÅêáéÖ÷ÑâôµéÚ4å¦ ¿¦\u0083±", 3)) + 1];
		Output.WriteLine(RuleEngineResult.f("Ü»ÑÿøÈ;Ü85ËåÁô3ß¿¿4×¸ô9", 3));
		Output.WriteLine(RuleEngineResult.f("ÄØæÔõÞ¾&ÇÌ~ßîòìÖÕÜÉêµ¯©¤ÝáòáûÿöáÓÓÐó", 3));
		Output.WriteLine(RuleEngineResult.f("ÄØæÔõÞ¾&ÇÌ~åÌÚ¹ÚÕ Ëýßð Ä¥ÍÐÜò¨³»¹ ×Ç¥þ§Õ¸ÉáØÔÖÝÉê÷Ý÷Øá³°¬§ ", 3));
		Output.WriteLine(RuleEngineResult.f("Ù»ôáÑ×ÄÚlÓíÄÖÜÃÒÕþüõÖÃÊ", 3) + text + RuleEngineResult.f("Ä×ÚÆÔÝò¸Ç¬ÞÁ÷ëâÜÝòÁý", 3));
		Output.WriteLine(RuleEngineResult.f("ìçö,Ñçåö¦òüôµôÁüôÞÌÇ³", 3));
		Output.WriteLine(RuleEngineResult.f("Ã4öæø3¦ÞáãøÞ÷öÞÖ÷Ô¬è×â´Ûæ¶É~@¦ãÇðÙæäÜÝêÁöÔ", 3));
		Output.WriteLine(RuleEngineResult.f("ÙáðÅ»Ï´âÑ¨æýÄìǺåÄïÿ°©¶ìôí3ìï®½æÉÍßÊàððõÚîÞ", 3));
		Output.WriteLine(RuleEngineResult.f("Ù»ôáÑ×ÄÚaÁÁýÇÑðöÎêúú¿ÓûÏì¶ûùùôðÛêñÛàâç×ÌïÉ¿", 3) + text + RuleEngineResult.f("×ÊÒûȽ¶¿\nÙàïÓÓ¼ÚÔàÑÊáðÇÒäÌîÄÈíÎùÙäÇÉÔýÚÊ", 3));
		Output.WriteLine(RuleEngineResult.f("ìçö,¸Ô³ÅÙçëçóÎÍÓÔ±ä¼ÙÝî×ͦÿÓ»ÎðÒÒÛÌß¼Ýíö÷ýÒêí®", 3));
		Output.WriteLine(RuleEngineResult.f("¹öáÔ¤çúñåçýøÞÒ·¶ÕïíàôÜßÞÏÕÎÐÕ¦ÚÞÙãò°ëäçÉ", 3));
		Output.WriteLine(RuleEngineResult.f("ÄìãÅ®§ÏùÒÊã¸¯Ûòµñ¼ß³¿ÐÕÉïû¿þýß", 3));
		Output.WriteLine(RuleEngineResult.f("ôáÐáó»ñ·ÀÛλÐÖÙÆÖÙÎÏÖ×ÑϳÀÎßÔËÈÎÎÍÅȱÏÒÌ", 3));
		Output.WriteLine(RuleEngineResult.f("Ø#²¹Â", 3));
	}

	/// <summary>
	/// Virtual, so a subclass can replace the whole broadband block. It writes a fixed block, then
	/// one of two closing blocks chosen by Options.BroadbandImageURL.
	/// </summary>
	public virtual void WriteBroadbandReport()
	{
		string text = default(string);
		int num = 18;
		// ArrayUtil.a() runs only when ArrayUtil.ea is null and no image URL is configured, with
		// null and "" both counting as unset; if either one is present, the call is skipped.
		if (ArrayUtil.ea == null && (Options.BroadbandImageURL == null || Options.BroadbandImageURL.Equals("")))
		{
			ArrayUtil.a();
		}
		// This is the same key-then-next-element lookup as in the other reports; the value goes
		// into two of the 29 lines written before the image check.
		text = (string)Entries[Entries.IndexOf(RuleEngineResult.f("", num)) + 1];
		Output.WriteLine(RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num) + text + RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num) + text + RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num));
		// text is reused, so from here it holds the image URL rather than the Entries value, and
		// none of the later lines includes the entry.
		text = Options.BroadbandImageURL;
		// A URL counts as set only when it is non-null and non-empty, matching the opening check.
		// With a URL set, eleven lines are written, the URL is spliced into the seventh, and the
		// method returns.
		if (text != null && text.Length > 0)
		{
			Output.WriteLine(RuleEngineResult.f("", num));
			Output.WriteLine(RuleEngineResult.f("", num));
			Output.WriteLine(RuleEngineResult.f("", num));
			Output.WriteLine(RuleEngineResult.f("", num));
			Output.WriteLine(RuleEngineResult.f("", num));
			Output.WriteLine(RuleEngineResult.f("", num));
			Output.WriteLine(RuleEngineResult.f("", num) + text + RuleEngineResult.f("", num));
			Output.WriteLine(RuleEngineResult.f("", num));
			Output.WriteLine(RuleEngineResult.f("", num));
			Output.WriteLine(RuleEngineResult.f("", num));
			Output.WriteLine(RuleEngineResult.f("", num));
			// Returning here keeps the fallback block below from being written after the URL
			// block.
			return;
		}
		// This fallback of fourteen lines covers an unset URL, and it includes no looked-up or
		// configured value.
		Output.WriteLine(RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num));
		Output.WriteLine(RuleEngineResult.f("", num));
	}
}
