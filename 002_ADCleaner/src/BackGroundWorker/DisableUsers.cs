/*
 * Disables a list of Active Directory user accounts on a background thread while a progress window
 * tracks progress. The constructor captures the items, report callback and report control, and
 * sizes the bar. Loading the form starts the worker, which disables each user, collects failures
 * and then refreshes the report. The completion handler closes the window and shows the errors, or
 * a success message when nothing failed and the run was not cancelled. UI updates from the worker
 * are posted through BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.DirectoryServices.AccountManagement;
using ElreVan.Utilities;
using System.DirectoryServices;

namespace ADCleaner.BackGroundWorker
{
    public class DisableUsers : Form
    {
        /// <summary>
        /// Variable declaration for Directory Entry attribute "SamAccountName"
        /// </summary>
        const String samAccountName = "samaccountname";
        /// <summary>
        /// variable declaration for Directory Entry attribute "Name"
        /// </summary>
        const String fullName = "name";
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Label lbMessage;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        /// <summary>
        /// Each element must be a TopWrapper, and the list position drives the "n/total" label.
        /// </summary>
        List<object> data;
        StepBar _stepBar;
        MessageDelegate messageDelegate;
        /// <summary>
        /// Invoked through userReportControl with reportType and true after the loop, to rebuild
        /// the report.
        /// </summary>
        GenerateReport generateReport;
        UserControl userReportControl;
        ReportType reportType;

        delegate void MessageDelegate(String message);

        delegate void StepBar();

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DisableUsers));
            this.btCancel = new System.Windows.Forms.Button();
            this.lbMessage = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // btCancel
            // 
            this.btCancel.Location = new System.Drawing.Point(124, 47);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(124, 23);
            this.btCancel.TabIndex = 5;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // lbMessage
            // 
            this.lbMessage.AutoSize = true;
            this.lbMessage.Location = new System.Drawing.Point(9, 10);
            this.lbMessage.Name = "lbMessage";
            this.lbMessage.Size = new System.Drawing.Size(138, 13);
            this.lbMessage.TabIndex = 4;
            this.lbMessage.Text = "Disabling selected users....";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 26);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(363, 15);
            this.progressBar1.TabIndex = 3;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // DisableUsers
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(378, 73);
            this.ControlBox = false;
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.lbMessage);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DisableUsers";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Disable Users";
            this.Load += new System.EventHandler(this.DisableUsers_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Collects "name  message" for each user that could not be disabled, for display once the
        /// worker completes.
        /// </summary>
        List<String> error = new List<String>();

        /// <summary>
        /// Initiate progress bar for Disable users 
        /// </summary>
        /// <param name="data"></param>
        /// <param name="generateReport"></param>
        /// <param name="userReportControl"></param>
        /// <param name="reportType"></param>
        public DisableUsers(List<object> data, GenerateReport generateReport, UserControl userReportControl, ReportType reportType)
        {
            Tracer.LogEntrace(new object[] { });
            InitializeComponent();
            this.data = data;
            this.messageDelegate = new MessageDelegate(SetMessage);
            this.generateReport = generateReport;
            this.reportType = reportType;
            this.userReportControl = userReportControl;
            // The bar starts at 1 with Maximum equal to the item count, and UpProBar adds one step
            // per item.
            this.progressBar1.Value = 1;
            progressBar1.Step = 1;
            progressBar1.Minimum = 1;
            progressBar1.Maximum = data.Count;
            _stepBar = new StepBar(this.UpProBar);
            Tracer.LogExit(new object[] { });
        }

        private void UpProBar()
        {
            Tracer.LogEntrace(new object[] { });
            progressBar1.PerformStep();
            Tracer.LogExit(new object[] { });
        }

        private void SetMessage(String message)
        {
            Tracer.LogEntrace(new object[] { message });
            lbMessage.Text = message;
            Tracer.LogExit(new object[] { });
        }

        //Cancel button event 
        private void btCancel_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace(new object[] { });
            // Only requests cancellation; the window stays open until RunWorkerCompleted closes
            // it. DoWork stops before the next user.
            backgroundWorker1.CancelAsync();
            Tracer.LogExit(new object[] { });
        }

        //Function to disable user 
        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            Tracer.LogEntrace(new object[] { });
            DirectoryEntry entry = null;
            foreach (var list in data)
            {
                // Checked before each item, so the current user is always finished before the loop
                // breaks.
                if (backgroundWorker1.CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }
                entry = null;
                try
                {
                    // IndexOf plus one gives a one-based position, for example "3/10" for the
                    // third of ten items.
                    this.BeginInvoke(this.messageDelegate, new object[] { "正在禁用:" + (data.IndexOf(list) + 1) + "/" + data.Count });
                    this.BeginInvoke(this._stepBar);
                    var wrapList = (TopWrapper)list;
                    var topTearSearchResult = wrapList.searchResult;
                    // Accepts a DirectoryEntry directly, or resolves a SearchResult into one.
                    if (topTearSearchResult is DirectoryEntry) entry = topTearSearchResult as DirectoryEntry;
                    else { var result = topTearSearchResult as SearchResult; entry = result.GetDirectoryEntry(); }
                    var dc = new PrincipalContext(ContextType.Domain);
                    // Users are looked up by sAMAccountName in a fresh domain context, then
                    // disabled and saved.
                    var ad = UserPrincipal.FindByIdentity(dc, entry.Properties[samAccountName].Value.ToString());
                    ad.Enabled = false;
                    ad.Save();
                }
                catch (Exception ex)
                {
                    Tracer.LogException(ex);
                    // Records the failing user's name attribute with the exception text. Remaining
                    // users are still processed.
                    error.Add(entry.Properties[fullName].Value.ToString() + "  " + ex.Message);

                }
            }

            // Skipped when the report control's handle was never created. Invoke blocks the worker
            // until the report is regenerated.
            if (userReportControl.Created)
                userReportControl.Invoke(generateReport, reportType, true);
            Tracer.LogExit(new object[] { });
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            Tracer.LogEntrace(new object[] { });
            // Closing first means the result dialog appears after the progress window has gone.
            Close();
            if (error.Count > 0)
            {
                InfomationDialogWithList infomation = new InfomationDialogWithList();
                infomation.Text = "被禁用的帐户联系人名称";
                infomation.SetLabel("禁用账户明细");
                infomation.SetContent(String.Join(Environment.NewLine, error.ToArray()));
                infomation.ShowDialog();
            }
            else
            {
                // With no errors, a cancelled run ends silently and a completed run shows the
                // success message.
                if (!e.Cancelled)
                    MessageBox.Show("禁用帐户成功" +
                        "建议: " + Environment.NewLine +
                        "1. 禁用掉不使用的账户可避免垃圾账户进入系统，从而提升安全。" + Environment.NewLine +
                        "2. 禁用一定期限内没有任何活动信息的账户是避免垃圾账户进入系统最高效最安全可行的方法" + Environment.NewLine +
                        "3. 如果有不确定的账户，则先禁用，一定期限后进行观察。" + Environment.NewLine
                        , "成功", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            Tracer.LogExit(new object[] { });
        }

        private void DisableUsers_Load(object sender, EventArgs e)
        {
            Tracer.LogEntrace(new object[] { });
            // Starts DoWork when the form loads, so showing the form is enough to begin disabling.
            backgroundWorker1.RunWorkerAsync();
            Tracer.LogExit(new object[] { });
        }
    }
}
