/*
 * Writes a block of lines to Output, choosing between a short form and a long form. The long form
 * embeds a timeout, two values that depend on the browser kind, the looked-up entry and, when
 * count is positive, the count.
 */
using System;

namespace selraTec.BrowserHawk {
	internal partial class ReportWriter {

		public void WriteFlashCheck() {
			// If rr()'s value is missing from Entries, IndexOf gives -1 and element 0 is taken; if
			// it is the last element, the index runs past the end.
			string entry = (string)Entries[Entries.IndexOf(rr()) + 1];
			int count = rc();

			// The short form needs all three: a positive count, IsBrowserKindC false and a false
			// Filter test.
			if (count > 0 && !IsBrowserKindC && !Filter.a((object)(rp()))) {
				Output.WriteLine(rr());
				Output.WriteLine(rr());
				Output.WriteLine(rr());
				Output.WriteLine(rr() + count + rr());
				Output.WriteLine(rr() + entry + rr());
				Output.WriteLine(rr());
				Output.WriteLine(rr());
				Output.WriteLine(rr());
				Output.WriteLine(rr());
				Output.WriteLine(rr());
				Output.WriteLine(rr());
				return;
			}

			int timeout = Options.FlashTimeout;
			string timeoutText;
			// Zero or negative FlashTimeout falls back to values from rr(), chosen further only
			// when HasPlatform.
			if (timeout > 0) {
				timeoutText = timeout.ToString();
			} else {
				timeoutText = rr();
				if (HasPlatform) {
					if (Filter.a((object)(rr()))
						|| Filter.a((object)(rr()))
						|| Filter.a((object)(rr()))
						|| Filter.a((object)(rr()))
						|| Filter.a((object)(rr()))
						|| Filter.a((object)(rp()))) {
						timeoutText = rr();
					} else {
						timeoutText = rr();
					}
				}
			}

			string first = "";
			string second = "";
			if (IsBrowserKindB || IsBrowserKindC) {
				if (IsBrowserKindB) {
					first = rr();
				} else {
					first = rp();
				}
				second = rr();
			} else {
				first = rp();
				second = rp();
				// Only this branch sets CookiesEnabled.
				CookiesEnabled = true;
			}

			Output.WriteLine(rr());
			Output.WriteLine(rr());
			Output.WriteLine(rr());
			Output.WriteLine(first);
			Output.WriteLine(rr());
			Output.WriteLine(rr());
			Output.WriteLine(second);
			Output.WriteLine(rr());
			Output.WriteLine(rr());
			Output.WriteLine(rr() + timeoutText + rr());
			Output.WriteLine(rr());
			Output.WriteLine(rr());
			Output.WriteLine(rr());
			Output.WriteLine(rr());
			Output.WriteLine(rr());
			Output.WriteLine(rr());
			Output.WriteLine(rr());
			Output.WriteLine(rr());
			Output.WriteLine(rr());
			Output.WriteLine(rr());

			if (count > 0) {
				Output.WriteLine(rp() + count + rp());
			}

			Output.WriteLine(rr());
			Output.WriteLine(rr());
			Output.WriteLine(entry + rr());
			Output.WriteLine(rr());
			Output.WriteLine(rr());
		}

	}

}
