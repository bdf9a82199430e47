/*
 * Disables a list of directory computer accounts one at a time on a background thread and moves
 * each one under a single target container, while a small window shows progress. Load starts the
 * worker. For each item, DoWork posts the counter text and a bar step to the UI thread and records
 * one error line for each failure. After the loop it refreshes the caller's report through the
 * supplied delegate. RunWorkerCompleted then closes the window and shows the failure list or a
 * success message.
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
    public partial class DisableAndMoveComputers : Form
    {
        #region Variable
        private const string fullName = "name";
        private const string samAccountName = "samaccountname";
        /// <summary>
        /// DoWork fills this list on the worker thread, and RunWorkerCompleted reads it after
        /// DoWork has returned; any entry here makes the completion handler show the failure list
        /// instead of the success message.
        /// </summary>
        private List<string> error = new List<string>();
        private List<object> data;
        private DirectoryEntry targetDirectoryEntry;
        /// <summary>
        /// These delegate types let the worker thread pass label and progress updates to
        /// BeginInvoke, because controls may only be touched on the thread that created them.
        /// </summary>
        private delegate void MessageDelegate(string message);
        private delegate void StepBar();
        private StepBar _stepBar;
        private MessageDelegate messageDelegate;
        private UserControl comReportControl;
        private GenerateReport generateReport;
        private ReportType reportType;
        #endregion
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DisableAndMoveComputers(DirectoryEntry targetDirectoryEntry, List<object> data, UserControl comReportControl, GenerateReport generateReport, ReportType reportType)
        {
            Utilities.Tracer.LogEntrace(targetDirectoryEntry.Path);
            InitializeComponent();
            this.data = data;
            this.comReportControl = comReportControl;
            this.generateReport = generateReport;
            this.reportType = reportType;
            this.targetDirectoryEntry = targetDirectoryEntry;
            this.messageDelegate = new MessageDelegate(this.SetMessage);
            // Value is set while Minimum is still at its default of 0, and then the range becomes
            // 1 to the item count. Each item steps once before it is processed, so with 3 items
            // the bar reads 2, then 3, then stays at 3 because PerformStep stops at Maximum.
            progressBar1.Value = 1;
            progressBar1.Step = 1;
            progressBar1.Minimum = 1;
            progressBar1.Maximum = data.Count;
            this._stepBar = new StepBar(this.UpProBar);
            Utilities.Tracer.LogExit();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpProBar()
        {
            Utilities.Tracer.LogEntrace();
            this.progressBar1.PerformStep();
            Utilities.Tracer.LogExit();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btCancel_Click(object sender, EventArgs e)
        {
            Utilities.Tracer.LogEntrace();
            // CancelAsync only requests a stop. The worker checks CancellationPending at the start
            // of each item, so the item in progress still finishes.
            backgroundWorker1.CancelAsync();
            Close();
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
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            Utilities.Tracer.LogEntrace();
            foreach (object obj in data)
            {
                if (backgroundWorker1.CancellationPending)
                {
                    // Setting e.Cancel makes RunWorkerCompleted see Cancelled as true, which
                    // suppresses the success message.
                    e.Cancel = true;
                    break;
                }
                DirectoryEntry directoryEntry = null;
                try
                {
                    // BeginInvoke queues the update without waiting, so the worker keeps going.
                    // IndexOf returns the first match, so the position shown is that of the first
                    // equal item in the list.
                    this.BeginInvoke(this.messageDelegate, new object[] { string.Concat("Disabling and moving the object：", data.IndexOf(obj) + 1, " / ", data.Count, "...") });
                    this.BeginInvoke(this._stepBar);
                    TopWrapper topWrapper = (TopWrapper)obj;
                    object targetObject = topWrapper.searchResult;
                    // An item may hold either a DirectoryEntry or a SearchResult; a SearchResult
                    // is turned into an entry so that both kinds go through the same steps.
                    if (targetObject is DirectoryEntry)
                        directoryEntry = targetObject as DirectoryEntry;
                    else
                    {
                        SearchResult sr = targetObject as SearchResult;
                        directoryEntry = sr.GetDirectoryEntry();
                    }

                    // The computer is found in the current domain by its sAMAccountName attribute
                    // and is disabled and saved before the move. If that step throws, MoveTo is
                    // skipped for that item.
                    PrincipalContext pc = new PrincipalContext(ContextType.Domain);
                    ComputerPrincipal cp = ComputerPrincipal.FindByIdentity(pc, directoryEntry.Properties["samaccountname"].Value.ToString());
                    cp.Enabled = false;
                    cp.Save();
                    directoryEntry.MoveTo(targetDirectoryEntry);
                }
                catch (Exception ex)
                {
                    Utilities.Tracer.LogException(ex);
                    error.Add(directoryEntry.Properties["name"].Value.ToString() + " Disable failure：" + ex.Message);
                }
            }
            // Invoke runs the report refresh synchronously on the control's thread, passing the
            // report type and true. It is skipped when the control is no longer created.
            if (comReportControl.Created)
                comReportControl.Invoke(generateReport, new object[] { reportType, true });
            Utilities.Tracer.LogExit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Utilities.Tracer.LogEntrace();
            // Failures are listed even after a cancel; the success message appears only when there
            // were no failures and no cancel.
            Close();
            if (error.Count > 0)
            {
                InfomationDialogWithList informationList = new InfomationDialogWithList();
                informationList.Text = "Disable failure computers";
                informationList.SetLabel("Disable computers failure list");
                informationList.SetContent(string.Join(Environment.NewLine, error.ToArray()));
                informationList.ShowDialog();
            }
            else if (!e.Cancelled)
                MessageBox.Show("All selected computers are disabled successful.", "Disable Computers Successful", MessageBoxButtons.OK, MessageBoxIcon.Information);
            Utilities.Tracer.LogExit();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DisableAndMoveComputers_Load(object sender, EventArgs e)
        {
            Utilities.Tracer.LogEntrace();
            // The worker starts from Load, so the form's handle already exists when the worker
            // posts its first BeginInvoke.
            backgroundWorker1.RunWorkerAsync();
            Utilities.Tracer.LogExit();
        }
    }
}
