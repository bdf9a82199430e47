/*
 * Shows a dialog that asks to confirm deleting the selected users and lets the user pick which
 * related folders and profiles to delete too. The constructor must call InitializeComponent first,
 * because the later steps change the controls it creates. It then fills in the message and name
 * list from the selected users, and loads the saved options into the four check boxes. Ok saves
 * the check box states and closes with OK. Cancel closes with Cancel and saves nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ElreVan.Utilities;

namespace ADCleaner
{
    public partial class UsersDeleteConfirmation : Form
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public UsersDeleteConfirmation(List<object> selectedusers)
        {
            Tracer.LogEntrace();

            InitializeComponent();

            InitializeControls(selectedusers);

            InitializeDeleteOptions();

            Tracer.LogExit();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeControls(List<object> selectedUsers)
        {
            Tracer.LogEntrace(selectedUsers.Count);

            // With more than 100 users, no names are listed. The label shows only the count, the
            // text box is hidden, and the other controls move up while the form shrinks. For
            // example, 250 users gives the large message built around the number 250.
            if (selectedUsers.Count > 100)
            {
                lbConfirmation.Text = Properties.Resources.MSG_DELETE_LARGE_CONFIRMATION + selectedUsers.Count + Properties.Resources.MSG_DELETE_LARGE_MEMBER;
                tbDeletingObjectList.Visible = false;
                pictureBox1.Location = new System.Drawing.Point(16, 12);
                lbConfirmation.Location = new System.Drawing.Point(59, 22);
                gbDeleteOptions.Location = new System.Drawing.Point(16, 61);
                gbDeleteOptions.Text = Properties.Resources.MSG_DELETE_OPTIONS;

                btOk.Location = new System.Drawing.Point(207, 151);
                btCancel.Location = new System.Drawing.Point(284, 151);

                this.Size = new System.Drawing.Size(354, 205);
            }
            else
            {
                // A count of 1, or of 0, is not greater than 1, so it gets the single-user message
                // with no count.
                if (selectedUsers.Count > 1)
                    lbConfirmation.Text = Properties.Resources.MSG_DELETE_CONFIRMATION + selectedUsers.Count + Properties.Resources.MSG_DELETE_MEMBER;
                else
                    lbConfirmation.Text = Properties.Resources.MSG_DELETE_CONFIRMATION1;

                // Each element is cast to TopWrapper, so any other type in the list throws
                // InvalidCastException. The first name is written alone and each later one is
                // added after a newline, so there is no blank first line.
                foreach (TopWrapper t in selectedUsers)
                {
                    if (tbDeletingObjectList.Text.Equals(string.Empty))
                        tbDeletingObjectList.Text = t.Name;
                    else
                        tbDeletingObjectList.Text += Environment.NewLine + t.Name;
                }
            }

            Tracer.LogExit();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeDeleteOptions()
        {
            Tracer.LogEntrace();

            // The saved choices are loaded so the dialog reopens with the options picked last
            // time.
            UserDeleteOption userdeleteoption = UserDeleteOption.LoadUserDeleteOption();

            cbhomefolder.Checked = userdeleteoption.DeleteRemoteHomeFolder;
            cbProfie.Checked = userdeleteoption.DeleteProfile;
            cbterminalhomefolder.Checked = userdeleteoption.DeleteTerminalHomeFolder;
            cbterminalprofile.Checked = userdeleteoption.DeleteTerminalProfile;

            Tracer.LogExit();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btOk_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();

            UserDeleteOption userdeleteoption = new UserDeleteOption();

            userdeleteoption.DeleteRemoteHomeFolder = cbhomefolder.Checked;
            userdeleteoption.DeleteProfile = cbProfie.Checked;
            userdeleteoption.DeleteTerminalHomeFolder = cbterminalhomefolder.Checked;
            userdeleteoption.DeleteTerminalProfile = cbterminalprofile.Checked;

            // The options are saved before the result is set. This way the next dialog shows these
            // choices even if the deletion itself fails.
            UserDeleteOption.SaveUserDeleteOption(userdeleteoption);

            DialogResult = DialogResult.OK;

            Tracer.LogExit();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btCancel_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();

            // Cancel keeps the options that were saved before; the current check box states are
            // lost.
            DialogResult = DialogResult.Cancel;

            Tracer.LogExit();
        }
    }
}
