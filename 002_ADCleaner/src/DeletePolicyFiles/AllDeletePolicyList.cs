/*
 * Lets the user view and manage saved delete policies in a grid, and configure the single
 * scheduled task that runs them. Each grid row holds one policy, both as display text and as the
 * DeletePolicyDetails object in its Tag; every edit, toggle or delete is built from those Tags,
 * saved through AllDeletePolicy, and then the grid is cleared and reloaded from the saved file.
 * Each reload also syncs the scheduled task: it is created and read back when at least one policy
 * exists, and removed when none do. The task's run time and account are shown in two panels and
 * changed through credential prompts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ADCleaner.Properties;
using ADCleanerLibrary;
using ElreVan.Utilities;
using TaskScheduler;

namespace ADCleaner.DeletePolicyFiles
{
    public partial class AllDeletePolicyList : UserControl
    {
        /// <summary>
        /// Order matters: InitializeComponent creates the grid and pickers, InitializeGridView must
        /// add the columns before PopulateGridView adds rows, and the flag is cleared last because
        /// loading the task time into the picker can raise ValueChanged and set it.
        /// </summary>
        public AllDeletePolicyList()
        {
            Tracer.LogEntrace();
            InitializeComponent();
            InitializeGridView();
            PopulateGridView();
            tasktimeChanged = false;
            Tracer.LogExit();
        }

        private void btConfigureMailServer_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            MailServerSettingsDlg mailServerDlg = new MailServerSettingsDlg();
            mailServerDlg.ShowDialog();
            Tracer.LogExit();
        }

        /// <summary>
        /// Only pushes a new time when the picker was changed since the last load or save; the
        /// interval is always 1 here. The success message appears only when ChangeTaskTime returns
        /// true, so a cancelled prompt shows nothing.
        /// </summary>
        private void btTaskTimeChange_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            if (tasktimeChanged)
            {
                short hours = (short)taskRunTimePicker.Value.Hour;
                short minutes = (short)taskRunTimePicker.Value.Minute;
                short intervels = 1;
                if (ChangeTaskTime(hours, minutes, intervels))
                    MessageBox.Show(Resources.changeTaskTime, Resources.SchedulerConfig, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
                MessageBox.Show(Resources.noTimeChanged, Resources.SchedulerConfig, MessageBoxButtons.OK, MessageBoxIcon.Information);
            Tracer.LogExit();
        }

        /// <summary>
        /// Raised by user edits and also by code that assigns a different Value to the picker, such
        /// as a grid reload or a cancelled time change.
        /// </summary>
        private void taskRunTimePicker_ValueChanged(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            tasktimeChanged = true;
            Tracer.LogExit();
        }

        /// <summary>
        /// Repeats the credential prompt until the account change succeeds or the user cancels. The
        /// domain is used only for the logon check; ChangeAccount gets just the user name and
        /// password. After each valid logon the textbox and picker are reloaded from the task, even
        /// when ChangeAccount returned false.
        /// </summary>
        private void btChangeAuthentication_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            bool boolRetry = true;
            while (boolRetry)
            {
                AuthenticationForm authenticationForm = new AuthenticationForm();
                authenticationForm.ShowDialog();
                if (authenticationForm.DialogResult == DialogResult.OK)
                {
                    ScheduleTaskHandler scheduleTaskHandler = new ScheduleTaskHandler(ADCleanerLibrary.Constants.ScheduleName);
                    if (LogonToServer.IsInteractiveLogonUser(authenticationForm.DomainName, authenticationForm.UserName, authenticationForm.Password))
                    {
                        // Keep looping while the account change fails, so the user can enter other
                        // credentials.
                        boolRetry = (!scheduleTaskHandler.ChangeAccount(authenticationForm.UserName, authenticationForm.Password));
                        TaskInfo taskInfo = scheduleTaskHandler.GetTaskInformation;
                        tbAuthenName.Text = taskInfo.accountName;
                        taskRunTimePicker.Value = new DateTime(1990, 10, 10, taskInfo.hours, taskInfo.minutes, 0);
                    }
                    else
                        MessageBox.Show(Resources.wrongUserPwd, Resources.SchedulerConfig, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                    break;
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// NewDeletePolicy receives the current rows' policies and a RefreshGridView callback; once
        /// the modal dialog closes the grid is reloaded anyway, so changes show even if the
        /// callback was never called.
        /// </summary>
        private void btNew_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            RefreshDeletePolicyList refreshDelListObject = new RefreshDeletePolicyList(RefreshGridView);
            List<DeletePolicyDetails> oldDetailsList = GetSavedDeletePolicyDetails();
            NewDeletePolicy newDelPolicy = new NewDeletePolicy(refreshDelListObject, this, oldDetailsList);
            newDelPolicy.ShowDialog();
            dgvNotification.Rows.Clear();
            PopulateGridView();
            Tracer.LogExit();
        }

        private void btRefresh_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            RefreshGridView();
            Tracer.LogExit();
        }

        /// <summary>
        /// RowIndex is -1 for the header row, which has no Tag. The column numbers must match the
        /// insertion order in InitializeGridView: 0 toggle, 1 delete, 2 edit, 17 summary, 18 run
        /// now. Clicks on columns 3 to 16 do nothing.
        /// </summary>
        private void dgvNotification_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            Tracer.LogEntrace();
            if (e.RowIndex != -1)
            {
                DeletePolicyDetails DeletePolDetail = (DeletePolicyDetails)dgvNotification.Rows[e.RowIndex].Tag;
                if (e.ColumnIndex == 0)
                    HandleEnableDisable(DeletePolDetail);
                else if (e.ColumnIndex == 1)
                    HandleDelete(DeletePolDetail);
                else if (e.ColumnIndex == 2)
                    HandleEdit(DeletePolDetail);
                else if (e.ColumnIndex == 17)
                    HandleSummary(DeletePolDetail);
                else if (e.ColumnIndex == 18)
                    HandleRunNow(DeletePolDetail);
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// Builds all 19 columns by explicit index. The first three are frozen so the action icons
        /// stay visible while scrolling sideways. Each column sets AutoSizeMode None, which
        /// overrides the grid's Fill mode for that column.
        /// </summary>
        private void InitializeGridView()
        {
            Tracer.LogEntrace();
            // An image column shows its Image in any cell whose value is null, which is how the
            // delete, edit, summary and run-now icons appear without per-row values.
            DataGridViewImageColumn iconColumn = new DataGridViewImageColumn();
            iconColumn.Image = Resources.media_play_green;
            iconColumn.Name = "ncEnable";
            iconColumn.Frozen = true;
            iconColumn.HeaderText = "";
            iconColumn.Width = 25;
            iconColumn.ToolTipText = Resources.toggleToolTip;
            iconColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvNotification.Columns.Insert(0, iconColumn);

            iconColumn = new DataGridViewImageColumn();
            iconColumn.Image = Resources.delete;
            iconColumn.Name = "ncDelete";
            iconColumn.Frozen = true;
            iconColumn.HeaderText = "";
            iconColumn.Width = 25;
            iconColumn.ToolTipText = Resources.deleteToolTip;
            iconColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvNotification.Columns.Insert(1, iconColumn);

            iconColumn = new DataGridViewImageColumn();
            iconColumn.Image = Resources.edit;
            iconColumn.Name = "ncEdit";
            iconColumn.Frozen = true;
            iconColumn.HeaderText = "";
            iconColumn.Width = 25;
            iconColumn.ToolTipText = Resources.editToolTip;
            iconColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvNotification.Columns.Insert(2, iconColumn);

            // Hidden, but it still receives the policy ID in each row.
            DataGridViewTextBoxColumn IDColumn = new DataGridViewTextBoxColumn();
            IDColumn.Name = "ncID";
            IDColumn.HeaderText = Resources.kNCIDHeader;
            IDColumn.Visible = false;
            dgvNotification.Columns.Insert(3, IDColumn);

            DataGridViewTextBoxColumn descriptionColumn = new DataGridViewTextBoxColumn();
            descriptionColumn.Name = "ncDescription";
            descriptionColumn.HeaderText = Resources.kNCDescriptionHeader;
            descriptionColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvNotification.Columns.Insert(4, descriptionColumn);

            DataGridViewTextBoxColumn scopeColumn = new DataGridViewTextBoxColumn();
            scopeColumn.Name = "ncScope";
            scopeColumn.HeaderText = Resources.kNCScopeHeader;
            scopeColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvNotification.Columns.Insert(5, scopeColumn);

            DataGridViewTextBoxColumn deleteDisableUsersColumn = new DataGridViewTextBoxColumn();
            deleteDisableUsersColumn.Name = "ncDeleteDisableUsers";
            deleteDisableUsersColumn.HeaderText = Resources.kNCDeleteDisableUsersHeader;
            deleteDisableUsersColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvNotification.Columns.Insert(6, deleteDisableUsersColumn);

            DataGridViewTextBoxColumn deleteDisableUsersAfterDaysColumn = new DataGridViewTextBoxColumn();
            deleteDisableUsersAfterDaysColumn.Name = "ncDeleteDisableUsersAfterDays";
            deleteDisableUsersAfterDaysColumn.HeaderText = Resources.kNCDeleteDisableUsersAfterDaysHeader;
            deleteDisableUsersAfterDaysColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvNotification.Columns.Insert(7, deleteDisableUsersAfterDaysColumn);

            DataGridViewTextBoxColumn sendNotificationsColumn = new DataGridViewTextBoxColumn();
            sendNotificationsColumn.Name = "ncSendNotifications";
            sendNotificationsColumn.HeaderText = Resources.kNCSendNotificationsHeader;
            sendNotificationsColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvNotification.Columns.Insert(8, sendNotificationsColumn);

            DataGridViewTextBoxColumn sendNotificationAfterDaysColumn = new DataGridViewTextBoxColumn();
            sendNotificationAfterDaysColumn.Name = "ncSendNotificationAfterDays";
            sendNotificationAfterDaysColumn.HeaderText = Resources.kNCSendNotificationAfterDaysHeader;
            sendNotificationAfterDaysColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvNotification.Columns.Insert(9, sendNotificationAfterDaysColumn);

            DataGridViewTextBoxColumn specifiedMailIdsColumn = new DataGridViewTextBoxColumn();
            specifiedMailIdsColumn.Name = "ncSpecifiedMailIds";
            specifiedMailIdsColumn.HeaderText = Resources.kNCSpecifiedMailIdsHeader;
            specifiedMailIdsColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvNotification.Columns.Insert(10, specifiedMailIdsColumn);

            DataGridViewTextBoxColumn deleteRoamingProfilesColumn = new DataGridViewTextBoxColumn();
            deleteRoamingProfilesColumn.Name = "ncDeleteRoamingProfiles";
            deleteRoamingProfilesColumn.HeaderText = Resources.kNCDeleteRoamingProfilesHeader;
            deleteRoamingProfilesColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvNotification.Columns.Insert(11, deleteRoamingProfilesColumn);

            DataGridViewTextBoxColumn deleteRemoteHomeFoldersColumn = new DataGridViewTextBoxColumn();
            deleteRemoteHomeFoldersColumn.Name = "ncDeleteRemoteHomeFolders";
            deleteRemoteHomeFoldersColumn.HeaderText = Resources.kNCDeleteRemoteHomeFoldersHeader;
            deleteRemoteHomeFoldersColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvNotification.Columns.Insert(12, deleteRemoteHomeFoldersColumn);

            DataGridViewTextBoxColumn deleteTerminalRoamingProfilesColumn = new DataGridViewTextBoxColumn();
            deleteTerminalRoamingProfilesColumn.Name = "ncDeleteTerminalRoamingProfiles";
            deleteTerminalRoamingProfilesColumn.HeaderText = Resources.kNCDeleteTerminalRoamingProfilesHeader;
            deleteTerminalRoamingProfilesColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvNotification.Columns.Insert(13, deleteTerminalRoamingProfilesColumn);

            DataGridViewTextBoxColumn deleteTerminalHomeFoldersColumn = new DataGridViewTextBoxColumn();
            deleteTerminalHomeFoldersColumn.Name = "ncDeleteTerminalHomeFolders";
            deleteTerminalHomeFoldersColumn.HeaderText = Resources.kNCDeleteTerminalHomeFoldersHeader;
            deleteTerminalHomeFoldersColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvNotification.Columns.Insert(14, deleteTerminalHomeFoldersColumn);

            DataGridViewTextBoxColumn LastRunTimeColumn = new DataGridViewTextBoxColumn();
            LastRunTimeColumn.Name = "ncLastRunTime";
            LastRunTimeColumn.HeaderText = Resources.kNCLastRunTimeHeader;
            LastRunTimeColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvNotification.Columns.Insert(15, LastRunTimeColumn);

            DataGridViewTextBoxColumn statusColumn = new DataGridViewTextBoxColumn();
            statusColumn.Name = "ncNextRunTime";
            statusColumn.HeaderText = Resources.kNCNextRunTimeHeader;
            statusColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvNotification.Columns.Insert(16, statusColumn);

            // Summary and run-now columns get no values from PopulateGridView, so every row shows
            // these column images.
            iconColumn = new DataGridViewImageColumn();
            iconColumn.Name = "ncSummary";
            iconColumn.HeaderText = Resources.summary;
            iconColumn.ToolTipText = Resources.summaryToolTips;
            iconColumn.Image = Resources.document_zoom_in;
            iconColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvNotification.Columns.Insert(17, iconColumn);

            iconColumn = new DataGridViewImageColumn();
            iconColumn.Image = Resources.media_play_green;
            iconColumn.Name = "ncRunNow";
            iconColumn.HeaderText = Resources.kRun;
            iconColumn.Width = 60;
            iconColumn.ToolTipText = Resources.runNowToolTip;
            iconColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvNotification.Columns.Insert(18, iconColumn);
            Tracer.LogExit();
        }

        /// <summary>
        /// Reads the saved policies and adds one row per policy in file order. It does not clear
        /// existing rows, so callers clear first. The scheduled task is synced from the policy
        /// count before any row is added.
        /// </summary>
        private void PopulateGridView()
        {
            Tracer.LogEntrace();
            List<DeletePolicyDetails> notifications = AllDeletePolicy.GetNotificationList(AllDeletePolicy.DeletePolicyXMLPath);
            // With zero policies this removes the scheduled task and hides the time and account
            // panels.
            InitializeScheduledTask(notifications.Count);
            Image image;
            string mailIDs;
            foreach (DeletePolicyDetails details in notifications)
            {
                // Column 0 gets an explicit image per row, replacing the column's default play
                // icon with an enabled or disabled one.
                image = null;
                if (details.Enabled)
                {
                    image = Resources.enable;
                    Tracer.Log("Policy is Enabled");
                }
                else
                {
                    image = Resources.disable1;
                    Tracer.Log("Policy is Disabled");
                }
                // Joins the mail list with semicolons, e.g. two entries "a" and "b" become "a;b";
                // an empty list gives an empty string.
                mailIDs = string.Join(";", details.SpecificMailIDList.ToArray());

                // The 17 values fill columns 0 to 16 in order, with nulls in columns 1 and 2 so
                // their column icons show.
                dgvNotification.Rows.Add(image, null, null,
                    details.ID, details.Description, details.Scope,
                    details.IsDeleteDisableUsers ? Resources.yesValue : Resources.noValue,
                    details.DeleteDisableusersAfterdays, details.IsSendNotificationToMailID ?
                    Resources.yesValue : Resources.noValue, details.SendNotificationAfterdays, mailIDs,
                    details.IsDeleteRoamingProfiles ? Resources.yesValue : Resources.noValue,
                    details.IsDeleteRemoteHomeFolders ? Resources.yesValue : Resources.noValue,
                    details.IsDeleteTerminalRoamingProfiles ? Resources.yesValue : Resources.noValue,
                    details.IsDeleteTerminalHomeFolders ? Resources.yesValue : Resources.noValue,
                    details.LastRunTime, details.Status);
                // AllowUserToAddRows is false, so the last row is always the one just added; its
                // Tag is what the click handlers read back.
                dgvNotification.Rows[dgvNotification.Rows.Count - 1].Tag = details;
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// Returns the Tag of every row in grid order; an empty grid gives an empty list. Used to
        /// pass the current policies to the new, edit and run-now windows.
        /// </summary>
        private List<DeletePolicyDetails> GetSavedDeletePolicyDetails()
        {
            Tracer.LogEntrace();
            List<DeletePolicyDetails> detailslist = new List<DeletePolicyDetails>();
            DeletePolicyDetails temp;
            foreach (DataGridViewRow dgvRow in dgvNotification.Rows)
            {
                temp = (DeletePolicyDetails)dgvRow.Tag;
                detailslist.Add(temp);
            }
            Tracer.LogExit(detailslist.Count);
            return detailslist;
        }

        private const string summaryHTMLName = "Summary.html";

        /// <summary>
        /// Built once on first use, then cached: Summary.html in the folder of the running
        /// assembly.
        /// </summary>
        private string SummaryFilePath
        {
            get
            {
                if (summaryFilePath == null)
                    summaryFilePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                        summaryHTMLName);
                return summaryFilePath;
            }
        }

        /// <summary>
        /// Writes the policy's SummaryData as the whole file, replacing whatever an earlier summary
        /// click wrote, then opens it with the shell's default handler for .html files.
        /// </summary>
        private void HandleSummary(DeletePolicyDetails details)
        {
            Tracer.LogEntrace();
            FileStream htmlFileStream = new FileStream(SummaryFilePath, FileMode.Create, FileAccess.Write,
                FileShare.Write);
            StreamWriter htmlStreamWriter = new StreamWriter(htmlFileStream);
            htmlStreamWriter.Write(details.SummaryData);
            htmlStreamWriter.Close();
            Process.Start(SummaryFilePath);
            Tracer.LogExit();
        }

        /// <summary>
        /// Runs only when a mail server settings file exists and the policy is enabled. Otherwise
        /// it shows a message and returns early; with no mail settings, answering Yes opens the
        /// settings dialog owned by this control.
        /// </summary>
        private void HandleRunNow(DeletePolicyDetails details)
        {
            Tracer.LogEntrace();
            if (File.Exists(MailServerData.MailServerXMLPath))
            {
                if (details.Enabled)
                {
                    List<DeletePolicyDetails> oldDetailsList = GetSavedDeletePolicyDetails();
                    RefreshDeletePolicyList refreshDelListObject = new RefreshDeletePolicyList(RefreshGridView);
                    // Shown modelessly with Show, so this method returns at once and the grid is
                    // not reloaded here; the RefreshGridView callback is passed so the worker
                    // window can request a reload.
                    DeletePolicyBackGroundworker delPolicyBackgroungWroker = new DeletePolicyBackGroundworker(details,
                        refreshDelListObject, this, oldDetailsList);
                    delPolicyBackgroungWroker.Show();
                }
                else
                {
                    Tracer.Log(Resources.deletePolicyDisabled);
                    MessageBox.Show(Resources.deletePolicyDisabled, Resources.deletePolicyTitle, MessageBoxButtons.OK,
                         MessageBoxIcon.Information);
                    return;
                }
            }
            else
            {
                Tracer.Log("Mail setting not configured");
                DialogResult result = MessageBox.Show(Resources.ConfigureMail, Resources.mailConfig, MessageBoxButtons.YesNo,
                     MessageBoxIcon.Error);
                if (result == DialogResult.Yes)
                {
                    MailServerSettingsDlg mailServerDlg = new MailServerSettingsDlg();
                    mailServerDlg.ShowDialog(this);
                }
                return;
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// Same dialog as for a new policy, switched to edit mode with the chosen policy and an
        /// edit title. The grid is reloaded after the modal dialog closes, whatever the result.
        /// </summary>
        private void HandleEdit(DeletePolicyDetails details)
        {
            Tracer.LogEntrace();
            RefreshDeletePolicyList refreshDelListObject = new RefreshDeletePolicyList(RefreshGridView);
            List<DeletePolicyDetails> oldDetailsList = GetSavedDeletePolicyDetails();
            NewDeletePolicy newDelPolicy = new NewDeletePolicy(refreshDelListObject, this, oldDetailsList);
            newDelPolicy.EditModeHandler(details);
            newDelPolicy.Text = Resources.TitleDeleteEdit;
            newDelPolicy.ShowDialog();
            dgvNotification.Rows.Clear();
            PopulateGridView();
            Tracer.LogExit();
        }

        /// <summary>
        /// Clear then repopulate; passed as the RefreshDeletePolicyList callback to the dialogs and
        /// the run-now worker.
        /// </summary>
        private void RefreshGridView()
        {
            Tracer.LogEntrace();
            dgvNotification.Rows.Clear();
            PopulateGridView();
            Tracer.LogExit();
        }

        /// <summary>
        /// Flips Enabled, then rebuilds the full list from the row Tags in grid order, putting
        /// editDetail in place of the row with the same ID. The whole list is saved, so order and
        /// all other policies are kept. Example: rows A, B, C with B toggled save as A, B', C.
        /// </summary>
        private void HandleEnableDisable(DeletePolicyDetails editDetail)
        {
            Tracer.LogEntrace();
            editDetail.Enabled = !editDetail.Enabled;
            List<DeletePolicyDetails> details = new List<DeletePolicyDetails>();
            DeletePolicyDetails temp;
            foreach (DataGridViewRow dgvRow in dgvNotification.Rows)
            {
                temp = (DeletePolicyDetails)dgvRow.Tag;
                if (!temp.ID.Equals(editDetail.ID))
                    details.Add(temp);
                else
                    details.Add(editDetail);
            }
            AllDeletePolicy.SaveNewNotification(details);
            dgvNotification.Rows.Clear();
            PopulateGridView();
            Tracer.LogExit();
        }

        /// <summary>
        /// Asks for confirmation with the policy description inside the message. On Yes every row
        /// except the one whose ID matches is saved, so the saved file no longer holds that policy.
        /// </summary>
        private void HandleDelete(DeletePolicyDetails deletingDetails)
        {
            Tracer.LogEntrace();
            DialogResult result = MessageBox.Show(Resources.deletePolicyConfirmationMessage + deletingDetails.Description + Resources.deletePolicyQuery,
                Resources.deletePolicyConfimationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (result == DialogResult.Yes)
            {
                List<DeletePolicyDetails> details = new List<DeletePolicyDetails>();
                DeletePolicyDetails temp;
                foreach (DataGridViewRow dgvRow in dgvNotification.Rows)
                {
                    temp = (DeletePolicyDetails)dgvRow.Tag;
                    if (!temp.ID.Equals(deletingDetails.ID))
                        details.Add(temp);
                }

                AllDeletePolicy.SaveNewNotification(details);
                // When the last policy goes, the task is deleted here; the following reload also
                // calls InitializeScheduledTask with a count of zero, which hides the panels.
                if (details.Count == 0)
                {
                    ScheduledTasks tasks = new ScheduledTasks();
                    tasks.DeleteTask(ADCleanerLibrary.Constants.ScheduleName);
                }
                dgvNotification.Rows.Clear();
                PopulateGridView();
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// Runs on every reload. With policies present it calls CreateTask with fixed time values 6
        /// and 30 and interval 1, then shows the task's account and time as read back from the
        /// task; the picker change can raise ValueChanged.
        /// </summary>
        private void InitializeScheduledTask(int notificationListCount)
        {
            Tracer.LogEntrace(notificationListCount);
            if (0 < notificationListCount)
            {
                pnlTaskRunTime.Visible = true;
                pnlRunAsName.Visible = true;
                ScheduleTaskHandler scheduleTaskHandler = new ScheduleTaskHandler(ADCleanerLibrary.Constants.ScheduleName);
                scheduleTaskHandler.CreateTask(ADCleanerLibrary.Constants.ScheduleApplicationName, "",
                    null, AllDeletePolicy.DeletePolicyXMLPath, 6, 30, 1);
                TaskInfo taskInfo = scheduleTaskHandler.GetTaskInformation;
                tbAuthenName.Text = taskInfo.accountName;
                // The picker shows only HH:mm, so the date part is fixed and only hour and minute
                // carry meaning.
                taskRunTimePicker.Value = new DateTime(1990, 10, 10, taskInfo.hours, taskInfo.minutes, 0);
            }
            else
            {
                ScheduleTaskHandler scheduleTaskHandler = new ScheduleTaskHandler(ADCleanerLibrary.Constants.ScheduleName);
                scheduleTaskHandler.DeleteExistingScheduleTask();
                pnlTaskRunTime.Visible = false;
                pnlRunAsName.Visible = false;
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// If the task has an account, prompts with that user name filled in and retries until
        /// ChangeScheduleTime succeeds or the user cancels; cancel restores the picker to the
        /// task's stored time and returns false. With no account, the change is tried once with
        /// empty credentials.
        /// </summary>
        private bool ChangeTaskTime(short hour, short minutes, short interval)
        {
            Tracer.LogEntrace();
            bool result = false;
            ScheduleTaskHandler taskHandler = new ScheduleTaskHandler(ADCleanerLibrary.Constants.ScheduleName);
            TaskInfo taskInfo = taskHandler.GetTaskInformation;
            if (!string.IsNullOrEmpty(taskInfo.accountName))
            {
                while (!result)
                {
                    AuthenticationForm authenticationForm = new AuthenticationForm(Resources.ScheduleTask,
                         Resources.ScheduleConfigure, false);
                    authenticationForm.UserName = taskInfo.accountName;
                    DialogResult dialonResult = authenticationForm.ShowDialog();
                    if (dialonResult == DialogResult.OK)
                        result = taskHandler.ChangeScheduleTime(authenticationForm.UserName, authenticationForm.Password, hour, minutes, interval);
                    else
                    {
                        // Putting back the stored time raises ValueChanged and sets the flag
                        // again; it is cleared below before returning.
                        taskRunTimePicker.Value = new DateTime(1990, 10, 10, taskInfo.hours, taskInfo.minutes, 0);
                        break;
                    }
                }
            }
            else
                result = taskHandler.ChangeScheduleTime(string.Empty, string.Empty, hour, minutes, interval);

            // Cleared whether or not the change succeeded, so the next button click reports no
            // change until the picker is edited again.
            tasktimeChanged = false;
            Tracer.LogExit(result);
            return result;
        }

        /// <summary>
        /// True once the picker value has changed since the last load or time change;
        /// btTaskTimeChange_Click checks it before contacting the scheduler.
        /// </summary>
        private bool tasktimeChanged;

        /// <summary>
        /// Shows a hand cursor over data cells in the clickable columns 0, 1, 2, 17 and 18, and the
        /// default cursor elsewhere, including the header row where RowIndex is -1. Keep these
        /// numbers in step with dgvNotification_CellContentClick.
        /// </summary>
        private void dgvNotification_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            if ((e.ColumnIndex.Equals(0) && !e.RowIndex.Equals(-1)) || (e.ColumnIndex.Equals(1) && !e.RowIndex.Equals(-1)) ||
                (e.ColumnIndex.Equals(2) && !e.RowIndex.Equals(-1)) || (e.ColumnIndex.Equals(17) && !e.RowIndex.Equals(-1)) ||
                e.ColumnIndex.Equals(18) && !e.RowIndex.Equals(-1))
            {
                this.Cursor = Cursors.Hand;
            }
            else
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Cache behind SummaryFilePath; null until the property is first read.
        /// </summary>
        private string summaryFilePath;
    }
}
