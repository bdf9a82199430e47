/*
 * Shows the result counts of a user deletion run. The constructor appends each count to a label
 * caption set by InitializeComponent, so it must run after that call. For example, a deletedUsers
 * of 5 turns "Number of deleted users: " into "Number of deleted users: 5". OK and Cancel close
 * the dialog with the matching DialogResult.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ADCleaner
{
    public partial class DeletedUsersSummaryDialog : Form
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public DeletedUsersSummaryDialog(int deletedUsers, int deletionFailedUsers,int profiledeletionfailedusers)
        {
            InitializeComponent();
            lbdeletedusers.Text += deletedUsers.ToString();
            lbdeletionfailedusers.Text += deletionFailedUsers.ToString();
            lbprofiledeletionfailedusers.Text += profiledeletionfailedusers.ToString();
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void btOK_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void btCancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
    }
}
