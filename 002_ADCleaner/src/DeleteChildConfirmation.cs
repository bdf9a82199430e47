using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ElreVan.Utilities;

namespace ADCleaner
{
    /// <summary>
    /// Asks whether an object that holds child objects is to be deleted with them. ShowDialog
    /// returns Yes, No, or Abort for yes to all; closing the window returns Cancel.
    /// </summary>
    public partial class DeleteChildConfirmation : Form
    {
        /// <summary>
        /// Shows the question above the Yes, Yes to All and No buttons.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DeleteChildConfirmation(string question)
        {
            Tracer.LogEntrace(question);
            InitializeComponent();
            lbQuestion.Text = question;
            Tracer.LogExit();
        }
    }
}
