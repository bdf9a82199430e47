/*
 * Shows a message box once per process, taking its text from a string lookup call.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace hSMemhKuKpwQGkHmvF
{
	internal class ProtectionNotice
	{
		private static bool noticeShown;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ShowNotice()
		{
			if (!noticeShown)
			{
				// Set before the box is shown, so repeat calls return silently.
				noticeShown = true;
				MessageBox.Show(aQSS7fFi4R2sm6MPls.rmoCFk73NInM98RqPB.HBd7lfG1g(12354));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProtectionNotice()
		{
		}
	}
}
