using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.DirectoryServices;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ADCleaner.BackGroundWorker;
using ADCleanerLibrary;
using ElreVan.Utilities;

namespace ADCleaner
{
    /// <summary>
    /// Report screen of a user scan. An ADUserList shows the users of the scope (Scan All Users) or
    /// the picked users (Scan Selected Users), narrowed by the report type chosen on the tool
    /// strip; the actions work on the checked rows and regenerate the report when they end.
    /// </summary>
    public partial class UserReportControl : UserControl
    {
        private DirectoryEntry scope;
        private SourceType sourceType;
        private List<string> selectedObjects;
        /// <summary>
        /// The report on show; ClearFilter is shown as SelectedUsers.
        /// </summary>
        private ReportType reportType = ReportType.None;
        private int inactiveDays;
        /// <summary>
        /// Quick (true) or accuracy (false) mode of the inactive report; null where the domain has
        /// one domain controller, so the dialog does not ask.
        /// </summary>
        private bool? isQuickMode;
        /// <summary>
        /// A selected scan reads the picked users once and filters them in memory; they are read
        /// again after an action or a change of columns.
        /// </summary>
        private List<UserWrapper> pickedUsers;
        /// <summary>
        /// Domain controllers that failed during the last read, shown when it ends.
        /// </summary>
        private Dictionary<string, object> exceptionIgnored;

        /// <summary>
        /// Builds the screen for the scope; a selected scan gets Clear Filter in place of All
        /// Users.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UserReportControl(DirectoryEntry scope, SourceType sourceType, List<string> selectedObjects)
        {
            Tracer.LogEntrace(scope.Path, sourceType);
            InitializeComponent();
            this.scope = scope;
            this.sourceType = sourceType;
            this.selectedObjects = selectedObjects;
            if (sourceType == SourceType.SelectedUsers)
            {
                tsbAllUsers.Text = "Clear Filter";
                tsbAllUsers.Tag = ReportType.ClearFilter;
            }
            adUserList1.Scope = scope;
            adUserList1.objectType = ObjectType.User;
            Tracer.LogExit();
        }

        /// <summary>
        /// The screen of a user scan with its first report (all users of the scope, or the picked
        /// users) started; title becomes the window title through Tag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UserControl GetInstance(DirectoryEntry scope, SourceType sourceType, List<string> selectedObjects, string title)
        {
            Tracer.LogEntrace(scope.Path, sourceType, title);
            UserReportControl control = new UserReportControl(scope, sourceType, selectedObjects);
            control.Tag = title;
            control.GenerateReport(sourceType == SourceType.SelectedUsers ? ReportType.SelectedUsers : ReportType.AllUsers, true, true);
            Tracer.LogExit(control);
            return control;
        }

        /// <summary>
        /// Regenerates the report after an action (the GenerateReport delegate); the objects are
        /// read again from the directory.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GenerateReport(ReportType reportType, bool isGenerateListImm)
        {
            Tracer.LogEntrace(reportType, isGenerateListImm);
            GenerateReport(reportType, isGenerateListImm, true);
            Tracer.LogExit();
        }

        /// <summary>
        /// Starts the report of reportType on a background worker. Without isGenerateListImm the
        /// inactive report first asks for its days (and its mode where the domain has several domain
        /// controllers); with it, the last ones are used.
        /// isReadAgain makes a selected scan read the picked users again. Nothing starts while a
        /// report is being read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GenerateReport(ReportType reportType, bool isGenerateListImm, bool isReadAgain)
        {
            Tracer.LogEntrace(reportType, isGenerateListImm, isReadAgain);
            if (backgroundWorker1.IsBusy)
            {
                Tracer.LogExit(false);
                return;
            }
            if (reportType == ReportType.InactiveUsers && !isGenerateListImm)
            {
                // The query mode matters only where several domain controllers keep logons.
                bool isMultiDC = ReportBase.IsMultiDC();
                InactiveFilterDialog dialog = new InactiveFilterDialog(sourceType, isMultiDC);
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    Tracer.LogExit(false);
                    return;
                }
                inactiveDays = dialog.NoOfDays;
                isQuickMode = isMultiDC ? dialog.isSearchOnlyInCurrentDomain : (bool?)null;
            }
            if (reportType == ReportType.ClearFilter)
                reportType = ReportType.SelectedUsers;
            this.reportType = reportType;
            SetBusy(true);
            backgroundWorker1.RunWorkerAsync(isReadAgain);
            Tracer.LogExit(true);
        }

        /// <summary>
        /// Reads the users of the current report: from the directory for a scan of all users, by
        /// filtering the picked users for a selected scan.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<UserWrapper> ReadUsers(bool isReadAgain)
        {
            Tracer.LogEntrace(reportType, isReadAgain);
            List<string> attributesToLoad = AttributesHandler.GetAttributesToLoad(reportType);
            UserReportGenerator generator = new UserReportGenerator(scope);
            List<UserWrapper> users;
            if (sourceType == SourceType.SelectedUsers)
            {
                if (pickedUsers == null || isReadAgain)
                    pickedUsers = generator.GetSeletedUsers(selectedObjects, attributesToLoad);
                UserFiltering filtering = new UserFiltering(pickedUsers);
                switch (reportType)
                {
                    case ReportType.DisabledUsers: users = filtering.DisbledUsersWrappers; break;
                    case ReportType.AccountExpiredUsers: users = filtering.AccountExpiredUsers; break;
                    case ReportType.InactiveUsers: users = filtering.InactiveUsers(inactiveDays); break;
                    case ReportType.UsersNeverLoggedOn: users = filtering.NotLoggedUsers; break;
                    default: users = pickedUsers; break;
                }
            }
            else
            {
                switch (reportType)
                {
                    case ReportType.DisabledUsers: users = generator.GetDisabledUsers(attributesToLoad); break;
                    case ReportType.AccountExpiredUsers: users = generator.GetAccountExpiredUsers(attributesToLoad); break;
                    case ReportType.InactiveUsers:
                        if (!isQuickMode.HasValue)
                            users = generator.GetInactiveUsers(attributesToLoad, inactiveDays);
                        else if (isQuickMode.Value)
                            users = generator.GetInactiveUsersByQuickMode(attributesToLoad, inactiveDays);
                        else
                            users = generator.GetInactiveUsersByQueringAllDC(attributesToLoad, inactiveDays);
                        break;
                    case ReportType.UsersNeverLoggedOn:
                        // GetNeverLoggedUsers looks each user up in the cache that GetAllUsers fills.
                        generator.GetAllUsers(attributesToLoad);
                        users = generator.GetNeverLoggedUsers(attributesToLoad);
                        break;
                    default: users = generator.GetAllUsers(attributesToLoad); break;
                }
            }
            exceptionIgnored = generator.ExceptionIgnored;
            Tracer.LogExit(users.Count);
            return users;
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            Tracer.LogEntrace();
            e.Result = ReadUsers((bool)e.Argument);
            Tracer.LogExit();
        }

        /// <summary>
        /// Shows the users read in the grid, or the error that stopped the read or the display.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Tracer.LogEntrace();
            SetBusy(false);
            Exception error = e.Error;
            if (error == null)
            {
                try
                {
                    // Columns are rebuilt for each report, and the type must be set before the data.
                    adUserList1.CurrentReportControl = this;
                    adUserList1.MyUserReportType = reportType;
                    adUserList1.StatusLabel.Text = "Results: 0";
                    adUserList1.ReportData = new ReportDetailedData
                    {
                        data = new ReportWrapperList((List<UserWrapper>)e.Result),
                        reportDescription = ReportBase.GetCommonReportDescription(scope)
                    };
                    ReportBase.ShowExceptionMessage(exceptionIgnored);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            }
            if (error != null)
            {
                Tracer.LogException(error);
                MessageBox.Show(error.Message, "Report", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            foreach (ToolStripItem item in toolStrip1.Items)
                if (item.Tag is ReportType)
                    ((ToolStripButton)item).Checked = ((ReportType)item.Tag == reportType) || ((ReportType)item.Tag == ReportType.ClearFilter && reportType == ReportType.SelectedUsers);
            Tracer.LogExit();
        }

        /// <summary>
        /// Turns the buttons off and the progress bar on while a report is read.
        /// </summary>
        private void SetBusy(bool isBusy)
        {
            Tracer.LogEntrace(isBusy);
            toolStrip1.Enabled = !isBusy;
            adUserList1.Enabled = !isBusy;
            adUserList1.MyProgressBar.Style = ProgressBarStyle.Marquee;
            adUserList1.MyProgressBar.Visible = isBusy;
            adUserList1.StatusLabel.Visible = !isBusy;
            this.UseWaitCursor = isBusy;
            Tracer.LogExit();
        }

        /// <summary>
        /// A report button holds its report type in Tag.
        /// </summary>
        private void ReportButton_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            GenerateReport((ReportType)((ToolStripItem)sender).Tag, false, false);
            Tracer.LogExit();
        }

        /// <summary>
        /// The checked rows, or null after telling the user that none is checked.
        /// </summary>
        private List<object> GetCheckedUsers()
        {
            Tracer.LogEntrace();
            List<object> rows = adUserList1.SelectedRowData;
            if (rows.Count == 0)
            {
                MessageBox.Show("Check at least one user in the report.", "No User Selected", MessageBoxButtons.OK, MessageBoxIcon.Information);
                rows = null;
            }
            Tracer.LogExit(rows);
            return rows;
        }

        private void tsbDisable_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            List<object> rows = GetCheckedUsers();
            if (rows != null)
                new DisableUsers(rows, new GenerateReport(GenerateReport), this, reportType).ShowDialog(this);
            Tracer.LogExit();
        }

        private void tsbEnable_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            List<object> rows = GetCheckedUsers();
            if (rows != null)
                new EnableUsers(rows, this, new GenerateReport(GenerateReport), reportType).ShowDialog(this);
            Tracer.LogExit();
        }

        /// <summary>
        /// Deletes the checked users after UsersDeleteConfirmation, which also keeps the folder
        /// options DeleteUsers reads.
        /// </summary>
        private void tsbDelete_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            List<object> rows = GetCheckedUsers();
            if (rows != null && new UsersDeleteConfirmation(rows).ShowDialog(this) == DialogResult.OK)
                new DeleteUsers(rows, this, new GenerateReport(GenerateReport), reportType).ShowDialog(this);
            Tracer.LogExit();
        }

        /// <summary>
        /// Disables the checked users and moves them to the container chosen in MoveTo.
        /// </summary>
        private void tsbDisableAndMove_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            List<object> rows = GetCheckedUsers();
            if (rows != null)
            {
                MoveTo moveTo = new MoveTo(ObjectType.User);
                if (moveTo.ShowDialog(this) == DialogResult.OK)
                    new DisableAndMoveUsers(new DirectoryEntry(moveTo.TargetContainerPath), rows, this, new GenerateReport(GenerateReport), reportType).ShowDialog(this);
            }
            Tracer.LogExit();
        }
    }
}
