/*
 * Deletes a list of directory user entries on a background worker while a small progress form is
 * shown, then reports the outcome. Loading the form starts the worker. DoWork walks the data items
 * and posts label and progress-bar updates to the UI thread through BeginInvoke. It resolves each
 * item to a DirectoryEntry and hands it to DeleteUserAndItsFolders, which collects a result per
 * user in deletedUserDetails. When the worker finishes or is cancelled, the completion handler
 * closes the form, counts successes and failures, shows a summary and an optional detailed report,
 * and asks the calling control to regenerate its report.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.DirectoryServices;
using System.Linq;
using System.Windows.Forms;
using ADCleanerLibrary;
using ElreVan.Utilities;


namespace ADCleaner.BackGroundWorker
{
    public partial class DeleteUsers : Form
    {
        /// <summary>
        /// Each data item must be a TopWrapper whose searchResult is a DirectoryEntry or a
        /// SearchResult. The bar runs from 1 to data.Count and starts at 1. With three items, the
        /// bar reaches its maximum after the second step, and the third step leaves it there.
        /// </summary>
        public DeleteUsers(List<object> data, UserControl userReportControl, GenerateReport generateReport, ReportType reportType)
        {
            Tracer.LogEntrace(new object[] {  });
            InitializeComponent();
            this.data = data;
            // The delete options are loaded once here, so every user in this run gets the same
            // folder settings.
            this.userDeleteOption = UserDeleteOption.LoadUserDeleteOption();
            this.userReportControl = userReportControl;
            this.generateReport = generateReport;
            this.reportType = reportType;
            // Both delegates are built once so the worker thread can post UI updates through
            // BeginInvoke.
            this.messageDelegate = new MessageDelegate(this.SetMessage);
            this.progressBar1.Value = 1;
            this.progressBar1.Step = 1;
            this.progressBar1.Minimum = 1;
            this.progressBar1.Maximum = data.Count;
            this._stepBar = new StepBar(UpProBar);
            Tracer.LogExit(new object[] {  });
        }
        /// <summary>
        /// Updates the Progress bar
        /// </summary>
        private void UpProBar()
        {
            Tracer.LogEntrace(new object[] {  });
            this.progressBar1.PerformStep();
            Tracer.LogExit(new object[] {  });
        }
        /// <summary>
        /// Sets the message of the label about the deletion process
        /// </summary>
        /// <param name="message"></param>
        private void SetMessage(string message)
        {
            Tracer.LogEntrace(new object[] {message });
            this.lbMessage.Text = message;
            Tracer.LogExit(new object[] {  });
        }

        /// <summary>
        /// Execute this when cancel button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btCancel_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace(new object[] {  });
            // CancelAsync only sets CancellationPending. DoWork checks it before each item, so a
            // user whose deletion has already begun is still finished, even though the form closes
            // at once.
            backgroundWorker1.CancelAsync();
            Close();
            Tracer.LogExit(new object[] {  });
        }

        /// <summary>
        /// Executed on the form load event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteUsers_Load(object sender, EventArgs e)
        {
            Tracer.LogEntrace(new object[] {  });
            // The worker starts in Load, so the form's handle already exists when DoWork calls
            // BeginInvoke.
            backgroundWorker1.RunWorkerAsync();
            Tracer.LogExit(new object[] {  });
        }
        
        /// <summary>
        /// Executed on the Background worker do work event...
        /// executes the work in the thread sepearately
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            Tracer.LogEntrace(new object[] {  });
            // deleteChild carries over from one item to the next. Once it becomes YesToAll, later
            // users with children are deleted without a prompt.
            DeleteChild deleteChild = DeleteChild.Yes;
            foreach (object item in this.data)
            {
                if (backgroundWorker1.CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }
                DirectoryEntry de = null;
                // BeginInvoke queues the update and does not wait for it. The counter is IndexOf
                // plus one, so the second of five items shows "(2 / 5)".
                this.BeginInvoke(messageDelegate, "Deleting the user (" + (data.IndexOf(item) + 1) + " / " + data.Count + ")");
                this.BeginInvoke(_stepBar);
                // The cast throws for any item that is not a TopWrapper. A searchResult that is
                // neither a DirectoryEntry nor a SearchResult leaves searchResult1 null.
                object searchResult = ((TopWrapper)item).searchResult;
                if (searchResult is DirectoryEntry)
                    de = searchResult as DirectoryEntry;
                else
                {
                    SearchResult searchResult1 = searchResult as SearchResult;
                    de = searchResult1.GetDirectoryEntry();
                }
                int noOfchildren = 0;
			    // Yes and No are handled the same way here. A No answer for one user therefore
			    // still leads to a prompt for the next user that has children.
			    if (deleteChild == DeleteChild.Yes || deleteChild == DeleteChild.No)
			    {
                    // Only whether the count is above zero matters; the exact number is not used.
                    foreach (DirectoryEntry child in de.Children)
                    {
                        noOfchildren++;
                    }

                    if (noOfchildren > 0)
                    {
                        string question = de.Properties["name"].Value.ToString() + " is containing deleted objects in it.\n"
                            + "Do you still want to delete ";

                        DeleteChildConfirmation confirmation = new DeleteChildConfirmation(question);
                        // Abort means yes to all, and the user is deleted. Yes deletes only this
                        // user. No skips this user. Any other result skips the user and leaves
                        // deleteChild unchanged.
                        DialogResult result = confirmation.ShowDialog();
                        if (result == DialogResult.Abort)
                        {
                            deleteChild = DeleteChild.YesToAll;
                            DeleteUserAndItsFolders(de);
                        }
                        else if (result == DialogResult.Yes)
                        {
                            deleteChild = DeleteChild.Yes;
                            DeleteUserAndItsFolders(de);
                        }
                        else if (result == DialogResult.No)
                            deleteChild = DeleteChild.No;
                    }
                    else if(noOfchildren == 0)
                        DeleteUserAndItsFolders(de);
			    }
                else if (deleteChild == DeleteChild.YesToAll)
                    DeleteUserAndItsFolders(de);

            }
            Tracer.LogExit(new object[] {  });
        }

        /// <summary>
        /// Delete the users and its folders, from here the actions are to be done further
        /// </summary>
        /// <param name="userDirectoryEntry"></param>
        private void DeleteUserAndItsFolders(DirectoryEntry userDirectoryEntry)
        {
            Tracer.LogEntrace(new object[] { userDirectoryEntry.Path });
            // A new UserDeletionWithFolders is built for each user and given the four folder flags
            // from the saved options.
            UserDeletionWithFolders userDeletionWithFolders = new UserDeletionWithFolders(userDirectoryEntry, userDeleteOption.DeleteProfile, 
                userDeleteOption.DeleteRemoteHomeFolder, userDeleteOption.DeleteTerminalProfile, userDeleteOption.DeleteTerminalHomeFolder);
            userDeletionWithFolders.DeleteUserAndFolders();
            // The list is created on the first deletion, so it stays null when no user reached
            // this method.
            if (this.deletedUserDetails == null)
            {
                deletedUserDetails = new List<DeletedUsersDetail>();
                deletedUserDetails.Add(userDeletionWithFolders.GetDeletedUserDetail);
            }
            else
                deletedUserDetails.Add(userDeletionWithFolders.GetDeletedUserDetail);
            Tracer.LogExit(new object[] {  });
        }

        /// <summary>
        /// Executes in the main UI thread when the background thread worker is completed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Tracer.LogEntrace(new object[] {  });
            // The progress form closes before the summary is shown modally.
            this.Close();
            // This covers empty data, a cancel before the first item, and every user being
            // skipped; all counts are then zero.
            if (deletedUserDetails == null)
                deletedUserDetails = new List<DeletedUsersDetail>();
            int noOfFolderDeletionFailedUsers;
            int noOfDeletionFailedUsers; 
            int NoOfDeletedUsers = GetNoOfDeletedUsers(deletedUserDetails, out noOfDeletionFailedUsers, out noOfFolderDeletionFailedUsers);
            DeletedUsersSummaryDialog deletedUsersSummaryDialog = new DeletedUsersSummaryDialog(NoOfDeletedUsers, noOfDeletionFailedUsers, noOfFolderDeletionFailedUsers);
            DialogResult result = deletedUsersSummaryDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                DeletedUsersReport deletedUsersReport = new DeletedUsersReport(deletedUserDetails);
                deletedUsersReport.ShowDialog();
            }
            // The report is regenerated only while the calling control still exists. Invoke runs
            // generateReport on that control's thread with the report type and true.
            if (this.userReportControl.Created)
                this.userReportControl.Invoke(this.generateReport, new object[] { this.reportType, true });
            Tracer.LogExit(new object[] {  });
        }

        /// <summary>
        /// Gets the number of User Deleted from the Deleted User Details
        /// </summary>
        /// <param name="deletedDetails"></param>
        /// <param name="noOfDeletionFailedUsers"></param>
        /// <param name="noOfFolderDeletionFailedUsers"></param>
        /// <returns></returns>
        private int GetNoOfDeletedUsers(List<DeletedUsersDetail> deletedDetails, out int noOfDeletionFailedUsers, out int noOfFolderDeletionFailedUsers)
        {
            // A detail counts as deleted when UserDeletionResult equals "Success", ignoring case;
            // any other value counts as a deletion failure. Folder failures are counted
            // separately, so one user can appear in both failure counts. Example: results
            // Success/Success, Success/Failed and Failed/Failed return 2, with one deletion
            // failure and two folder failures.
            Tracer.LogEntrace(new object[] { deletedUserDetails.Count });
            int count = 0;
            noOfDeletionFailedUsers = 0;
            noOfFolderDeletionFailedUsers = 0;
            foreach (DeletedUsersDetail deletedUsersDetail in deletedUserDetails)
            {
                if (deletedUsersDetail.UserDeletionResult.Equals(success,
                        StringComparison.InvariantCultureIgnoreCase))
                    count++;
                else
                    noOfDeletionFailedUsers = noOfDeletionFailedUsers + 1;

                if (!deletedUsersDetail.FolderDeletionResult.Equals(success,
                       StringComparison.InvariantCultureIgnoreCase))
                    noOfFolderDeletionFailedUsers = noOfFolderDeletionFailedUsers + 1;
            }

            Tracer.LogExit(new object[] { count });
            return count;
        }
    }
}
