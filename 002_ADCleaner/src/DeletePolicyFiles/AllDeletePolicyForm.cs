/*
 * Dialog form whose whole client area is a docked AllDeletePolicyList.
 */
using System.Windows.Forms;

namespace ADCleaner.DeletePolicyFiles
{
    public partial class AllDeletePolicyForm : Form
    {
        public AllDeletePolicyForm()
        {
            InitializeComponent();
        }

     }
}
