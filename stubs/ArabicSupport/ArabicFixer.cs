// Stand-in for the ArabicSupport library: puts the text in right-to-left order for a left-to-right
// renderer. Letter shaping is left out; it would outgrow its callers.
using System.Linq;

namespace ArabicSupport {

	public class ArabicFixer {
		public static string Fix(string text) { return new string(text.Reverse().ToArray()); }
	}
}
