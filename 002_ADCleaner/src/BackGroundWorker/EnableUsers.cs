/*
 * Re-enables a list of directory user accounts on a background thread while a small window shows a
 * counter and a progress bar. Load starts the worker. For each item, DoWork posts the counter text
 * and a bar step to the UI thread, looks the user up in the current domain and saves it as
 * enabled, and it records a line for each failure. After the loop it refreshes the caller's report
 * through the supplied delegate. RunWorkerCompleted then closes the window and shows the failure
 * list or a success message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.Runtime.CompilerServices;
using Utilities = ElreVan.Utilities;

namespace ADCleaner.BackGroundWorker
{
    public partial class EnableUsers : Form
    {
        #region member
        private const string samAccountName = "samaccountname";
        private const string fullName = "name";
        private delegate void MessageDelegate(string message);
        /// <summary>
        /// Only DoWork writes this list, and RunWorkerCompleted reads it after DoWork returns; a
        /// non-empty list means the failure dialog replaces the success message.
        /// </summary>
        private List<string> error = new List<string>();
        private List<object> data;
        private delegate void StepBar();
        private StepBar _stepBar;
        private MessageDelegate messageDelegate;
        private UserControl userReportControl;
        private GenerateReport generateReport;
        private ReportType reportType;

        #endregion
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EnableUsers(List<object> data, UserControl userReportControl, GenerateReport generateReport, ReportType reportType)
        {
            Utilities.Tracer.LogEntrace();
            InitializeComponent();
            this.data = data;
            this.messageDelegate = new MessageDelegate(this.SetMessage);
            this.userReportControl = userReportControl;
            this.generateReport = generateReport;
            this.reportType = reportType;

            // The range is 1 to the item count, and each item steps once before its work. With 2
            // items the bar moves from 1 to 2 on the first item and stays at 2.
            progressBar2.Value = 1;
            progressBar2.Step = 1;
            progressBar2.Minimum = 1;
            progressBar2.Maximum = data.Count;
            this._stepBar = new StepBar(this.UpProBar);
            Utilities.Tracer.LogExit();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpProBar()
        {
            Utilities.Tracer.LogEntrace();
            this.progressBar2.PerformStep();
            Utilities.Tracer.LogExit();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetMessage(string message)
        {
            Utilities.Tracer.LogEntrace(message);
            lbMessage.Text = message;
            Utilities.Tracer.LogExit();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Utilities.Tracer.LogEntrace();
            Close();
            // Failures are listed even when the run was cancelled; the success message needs both
            // no failures and no cancel.
            if (error.Count > 0)
            {
                InfomationDialogWithList informationList = new InfomationDialogWithList();
                informationList.Text = "Enable failure users";
                informationList.SetLabel("Enable user failure list");
                informationList.SetContent(string.Join(Environment.NewLine, error.ToArray()));
                informationList.ShowDialog();
            }
            else if (!e.Cancelled)
                MessageBox.Show("All selected users are enabled successful.", "Enable Enabled Users Successful", MessageBoxButtons.OK, MessageBoxIcon.Information);
            Utilities.Tracer.LogExit();

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            Utilities.Tracer.LogEntrace();
            foreach (object obj in data)
            {
                if (backgroundWorker1.CancellationPending)
                {
                    // The check runs before each item, so a cancel lets the current item finish
                    // and marks the run as Cancelled for the completion handler.
                    e.Cancel = true;
                    break;
                }
                DirectoryEntry directoryEntry = null;
                try
                {
                    // BeginInvoke passes the update to the UI thread without blocking the worker.
                    // The counter is the 1-based position from IndexOf, which is the position of
                    // the first equal item.
                    this.BeginInvoke(this.messageDelegate, new object[] { string.Concat("Enabling objects：", data.IndexOf(obj) + 1, " / ", data.Count, "...") });
                    this.BeginInvoke(this._stepBar);
                    TopWrapper topWrapper = (TopWrapper)obj;
                    object targetObject = topWrapper.searchResult;
                    // A SearchResult is converted with GetDirectoryEntry so that both kinds of
                    // item share the same lookup.
                    if (targetObject is DirectoryEntry)
                        directoryEntry = targetObject as DirectoryEntry;
                    else
                    {
                        SearchResult sr = targetObject as SearchResult;
                        directoryEntry = sr.GetDirectoryEntry();
                    }
                    //为对象设为使用状态
                    PrincipalContext pc = new PrincipalContext(ContextType.Domain);
                    // The account is found by its sAMAccountName attribute; the Enabled change
                    // reaches the directory only when Save runs.
                    UserPrincipal up = UserPrincipal.FindByIdentity(pc, directoryEntry.Properties["samaccountname"].Value.ToString());
                    up.Enabled = true;
                    up.Save();

                }
                catch (Exception ex)
                {
                    Utilities.Tracer.LogException(ex);
                    error.Add(directoryEntry.Properties["name"].Value.ToString() + " Enable failure：" + ex.Message);
                }
            }
            // Invoke blocks the worker until the report is rebuilt on the control's thread, and it
            // is skipped when the control is not created.
            if (userReportControl.Created)
                userReportControl.Invoke(generateReport, new object[] { reportType, true });
            Utilities.Tracer.LogExit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnableUsers_Load(object sender, EventArgs e)
        {
            Utilities.Tracer.LogEntrace();
            backgroundWorker1.RunWorkerAsync();
            Utilities.Tracer.LogExit();

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btCancel_Click(object sender, EventArgs e)
        {
            Utilities.Tracer.LogEntrace();
            // This only requests a stop. The window stays open until RunWorkerCompleted closes it
            // after the worker returns.
            backgroundWorker1.CancelAsync();
            Utilities.Tracer.LogExit();
        }
    }
}
