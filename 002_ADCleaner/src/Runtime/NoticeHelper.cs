/*
 * Shows a message box at most once per process, because the static flag is set before the modal
 * box opens and any later call returns at once.
 */
namespace ADCleaner.Runtime
{
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using aQSS7fFi4R2sm6MPls;

    internal class NoticeHelper
    {
        private static bool noticeShown;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowNotice()
        {
            if (!noticeShown)
            {
                noticeShown = true;
                MessageBox.Show(rmoCFk73NInM98RqPB.HBd7lfG1g(90438));
            }
        }
    }
}
