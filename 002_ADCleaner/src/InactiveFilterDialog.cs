/*
 * Modal dialog that asks how many days without logon count as inactive. For whole-directory scans
 * it also asks whether to query only the current domain controller or all of them. The constructor
 * fits layout and wording to the SourceType. The OK handler copies the choices into NoOfDays and
 * isSearchOnlyInCurrentDomain before setting DialogResult, so callers read those properties after
 * ShowDialog returns OK.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ElreVan.Utilities;
using ElreVan.Security;

namespace ADCleaner
{
    public partial class InactiveFilterDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set before InitializeFormSize runs, since that method reads it, and read again by the OK
        /// handler.
        /// </summary>
        private bool IsShowQueryOptions;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public InactiveFilterDialog(SourceType sourceType, bool isShowQueryOption)
        {
            Tracer.LogEntrace();
            InitializeComponent();
            this.IsShowQueryOptions = isShowQueryOption;
            InitializeFormSize(sourceType);
            InitializeLabelText(sourceType);
            Tracer.LogExit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeFormSize(SourceType sourceType)
        {
            Tracer.LogEntrace(sourceType.ToString());
            // The mode choice appears only for AllUsers or AllComputers when options were
            // requested. Otherwise the form shrinks to 320 by 120 and the buttons move up under
            // the day picker.
            if ((sourceType.Equals(SourceType.AllUsers) || sourceType.Equals(SourceType.AllComputers)) && IsShowQueryOptions)
            {
                this.gbQueryOption.Visible = true;
                this.rbCurrentDC.Font = new System.Drawing.Font(rbCurrentDC.Font, System.Drawing.FontStyle.Bold);
                this.rbAllDc.Font = new System.Drawing.Font(rbAllDc.Font, System.Drawing.FontStyle.Bold);
                this.lbNote.Font = new System.Drawing.Font(lbNote.Font, System.Drawing.FontStyle.Italic);
                
            }
            else
            {
                this.Size = new System.Drawing.Size(320, 120);
                this.btOKInactiveUsers.Location = new System.Drawing.Point(100, 55);
                this.btCancel.Location = new System.Drawing.Point(170, 55);
                this.gbQueryOption.Visible = false;
                
                
            }
            Tracer.LogExit();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeLabelText(SourceType sourceType)
        {
            Tracer.LogEntrace();
            // AllUsers and SelectedUsers get user wording. Every other source type gets computer
            // wording and a day picker and caption shifted to the right.
            if (sourceType.Equals(SourceType.AllUsers) || sourceType.Equals(SourceType.SelectedUsers))
            {
                this.Text = S.FilterInactiveUsers;
                lblobjectname.Text = S.UsersNotLoggedOnMoreThanDays;
                lblQuikMode.Text = S.QuikMode;
                lblAccuracyMode.Text = S.AccuracyMode;
            }
            else
            {
                this.Text = S.FilterInactiveComputers;
                lblobjectname.Text = S.ComputersNotLoggedOnMoreThanDays;
                lblQuikMode.Text = S.QuikMode2;
                lblAccuracyMode.Text = S.AccuracyMode2;

                this.nudInactiveDays.Location = new System.Drawing.Point(217, 20);
                this.lbldaysstring.Location = new System.Drawing.Point(277, 24);
            }
            Tracer.LogExit();

        }

       
        public int NoOfDays { get; set; }
        public bool isSearchOnlyInCurrentDomain { get; set; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btOKInactiveUsers_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // The picker allows 0 to 10000 days with 7 as the default and no decimal places, so
            // the conversion always fits an int.
            NoOfDays = Convert.ToInt32(this.nudInactiveDays.Value);
            // When the options are hidden the result is always false, whatever the default Quick
            // Mode radio button shows.
            if(this.IsShowQueryOptions)
            isSearchOnlyInCurrentDomain = this.rbCurrentDC.Checked;
            else
                isSearchOnlyInCurrentDomain = false;
            // Setting DialogResult on a modal form closes it. The Cancel handler does the same
            // with Cancel and leaves NoOfDays and the flag unchanged.
            base.DialogResult = DialogResult.OK;
            Tracer.LogExit(S.NoOfDays, isSearchOnlyInCurrentDomain);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btCancel_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            base.DialogResult = DialogResult.Cancel;
            Tracer.LogExit();
        }

    }
}
