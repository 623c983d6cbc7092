// Stand-in for the Facebook SDK: no network; the invite dialog reports every invite as sent.
using System;

namespace Facebook {
	public static class InviteDialog {
		public static void Open (string message, Action<bool> onClosed) => onClosed (true);
	}
}

// Only named by the scripts' usings.
namespace Facebook.MiniJSON { }
