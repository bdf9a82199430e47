/*
 * Shows a small progress dialog that, as soon as it loads, disables and moves a list of directory
 * user accounts on a BackgroundWorker thread. Each element of data is unwrapped from a TopWrapper
 * to a DirectoryEntry. Its account is looked up by samaccountname in the current domain through
 * UserPrincipal, then disabled and saved, and the entry is moved under targetDirectoryEntry. The
 * worker never touches controls directly: label text and bar steps reach the UI thread through
 * BeginInvoke with the two private delegates. Failures are gathered per item in error, and the
 * completion handler closes the form and reports either that list or success.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.DirectoryServices;
using System.ComponentModel;
using System.DirectoryServices.AccountManagement;
using System.Runtime.CompilerServices;
using ElreVan.Utilities;
using ElreVan.Security;
namespace ADCleaner.BackGroundWorker
{
    public partial class DisableAndMoveUsers : System.Windows.Forms.Form
    {
        /// <summary>
        /// Items to process; each must be a TopWrapper, and its Count sets the progress bar
        /// maximum.
        /// </summary>
        private List<Object> data;
        /// <summary>
        /// One line per failed item, holding its name plus the exception message; the worker fills
        /// it and the completion handler reads it after the worker ends.
        /// </summary>
        List<string> error = new List<string>();
        StepBar _stepBar;
        MessageDelegate messageDelegate;
        const string fullName = "name";
        const string samAccountName = "samaccountname";

        DirectoryEntry targetDirectoryEntry;

        UserControl userReportControl;
        GenerateReport generateReport;
        ReportType reportType;

        public DisableAndMoveUsers(DirectoryEntry targetDirectoryEntry, List<Object> data, UserControl userReportControl, GenerateReport generateReport, ReportType reportType)
        {
            Tracer.LogEntrace(targetDirectoryEntry.Path);
            InitializeComponent();
            this.data = data;
            this.targetDirectoryEntry = targetDirectoryEntry;
            this.userReportControl = userReportControl;
            this.generateReport = generateReport;
            this.reportType = reportType;
            // The delegates are built once here so the worker thread can hand label and bar
            // updates to the UI thread with BeginInvoke.
            messageDelegate = new MessageDelegate(SetMessage);
            //progress bar
            this.progressBar1.Value = 1;
            this.progressBar1.Step = 1;
            // The bar runs from 1 to data.Count in steps of 1 and starts at 1. With three items
            // the value goes 1 to 2 to 3, and PerformStep stops at the maximum, so the bar is
            // already full after the second item's step.
            this.progressBar1.Minimum = 1;
            this.progressBar1.Maximum = data.Count;
            _stepBar = new StepBar(UpProBar);
            Tracer.LogExit();

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpProBar()
        {
            Tracer.LogEntrace();
            progressBar1.PerformStep();
            Tracer.LogExit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btCancel_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // The worker checks for cancellation only at the top of each loop pass, so the item in
            // progress still finishes after the form closes.
            backgroundWorker1.CancelAsync();
            Close();
            Tracer.LogExit();
        }

        private delegate void MessageDelegate(string message);

        private delegate void StepBar();

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetMessage(string message)
        {
            Tracer.LogEntrace(message);
            this.lbMessage.Text = message;
            Tracer.LogExit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            Tracer.LogEntrace();
            DirectoryEntry objEntry = null;
            const string fullName = "name";
            const string samAccountName = "samaccountname";


            foreach (Object obj in data)
            {
                if (backgroundWorker1.CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }

                objEntry = null;
                try
                {
                    // BeginInvoke queues these updates without waiting. IndexOf returns the first
                    // matching position, so for the third of five items the label shows the search
                    // text, 3, the separator text and 5.
                    this.BeginInvoke(messageDelegate, new object[] { S.Search + (data.IndexOf(obj) + 1) + S.DisableMove + data.Count });
                    this.BeginInvoke(_stepBar);
                    TopWrapper topWrapper = (TopWrapper)obj;
                    object searchResult = topWrapper.searchResult;
                    // searchResult may hold a DirectoryEntry directly; every other value is taken
                    // as a SearchResult and resolved to its entry.
                    if (searchResult is DirectoryEntry)
                        objEntry = searchResult as DirectoryEntry;
                    else
                    {
                        SearchResult temp = searchResult as SearchResult;
                        objEntry = temp.GetDirectoryEntry();
                    }

                    // The account is disabled through AccountManagement against the current
                    // domain, found by the entry's samaccountname. The move runs only after Save
                    // succeeds, because any exception jumps straight to the catch.
                    PrincipalContext pc = new PrincipalContext(ContextType.Domain);
                    UserPrincipal up = UserPrincipal.FindByIdentity(pc, objEntry.Properties[samAccountName].Value.ToString());
                    up.Enabled = (false);
                    up.Save();

                    objEntry.MoveTo(this.targetDirectoryEntry);
                }
                catch (Exception ex)
                {
                    Tracer.LogException(ex);
                    // A failure drops the rest of that item's steps, and the loop goes on with the
                    // next item.
                    error.Add(objEntry.Properties[fullName].Value.ToString() + S.Dot + S.Space + ex.Message);
                }
            }
            // Invoke blocks the worker until the control's UI thread has run generateReport with
            // this report type. The call is skipped unless the control reports Created.
            if (this.userReportControl.Created)
                this.userReportControl.Invoke(this.generateReport, this.reportType, true);
            Tracer.LogExit();

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Tracer.LogEntrace();
            // Errors are listed even when the run was cancelled. The success message appears only
            // for an uncancelled run with no errors.
            Close();
            if (error.Count > 0)
            {
                InfomationDialogWithList infoDialog = new InfomationDialogWithList();
                infoDialog.Text = S.DisableAndMove;
                infoDialog.SetLabel(S.FolloiwngErrorOccured);
                infoDialog.SetContent(string.Join(Environment.NewLine, error.ToArray()));
                infoDialog.ShowDialog();
            }
            else if (!e.Cancelled)
                MessageBox.Show(S.DisableMoveSuccessfullyComplitedMessage, S.DisableAndMove, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            Tracer.LogExit();

            return;


        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DisableAndMoveUsers_Load(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // Work starts only once the form has loaded, so the form must be shown before anything
            // is processed.
            backgroundWorker1.RunWorkerAsync();
            Tracer.LogExit();

        }

    }
}
