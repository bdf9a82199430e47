/*
 * Disables a list of Active Directory computer accounts on a background thread while a small
 * progress window shows how far it has got. The constructor stores the items and report callback
 * and sizes the progress bar, and the Load handler starts the worker. DoWork disables each
 * computer in turn and records failures in the error list, then asks the report control to
 * regenerate its report. RunWorkerCompleted closes the window and shows either the collected
 * errors or a success message. Progress and label updates go through delegates posted with
 * BeginInvoke, because DoWork runs off the UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.DirectoryServices.AccountManagement;
using ElreVan.Utilities;
using System.DirectoryServices;

namespace ADCleaner.BackGroundWorker
{
    public class DisableComputers : Form
    {
        /// <summary>
        /// Declare distinguished name string value used for query
        /// </summary>
        const String distinguishedName = "distinguishedname";
        /// <summary>
        /// Declare Full name value for query
        /// </summary>
        const String fullName = "name";
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Label lbMessage;
        private System.Windows.Forms.ProgressBar progressBar2;

        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        /// <summary>
        /// Items are cast to TopWrapper in DoWork, and their list order sets the "n/total"
        /// numbering shown to the user.
        /// </summary>
        List<object> data;

        /// <summary>
        /// These delegates are posted with BeginInvoke from DoWork, so the bar and label change
        /// only on the UI thread.
        /// </summary>
        StepBar _stepBar;
        MessageDelegate messageDelegate;
        UserControl comReportControl;
        /// <summary>
        /// Called on comReportControl's thread with reportType and true once the loop ends.
        /// </summary>
        GenerateReport generateReport;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DisableComputers));
            this.btCancel = new System.Windows.Forms.Button();
            this.lbMessage = new System.Windows.Forms.Label();
            this.progressBar2 = new System.Windows.Forms.ProgressBar();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // btCancel
            // 
            this.btCancel.Location = new System.Drawing.Point(114, 45);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(124, 23);
            this.btCancel.TabIndex = 11;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // lbMessage
            // 
            this.lbMessage.AutoSize = true;
            this.lbMessage.Location = new System.Drawing.Point(-1, 8);
            this.lbMessage.Name = "lbMessage";
            this.lbMessage.Size = new System.Drawing.Size(165, 13);
            this.lbMessage.TabIndex = 10;
            this.lbMessage.Text = "Disabling selected computers";
            // 
            // progressBar2
            // 
            this.progressBar2.Location = new System.Drawing.Point(2, 24);
            this.progressBar2.Name = "progressBar2";
            this.progressBar2.Size = new System.Drawing.Size(363, 15);
            this.progressBar2.TabIndex = 9;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // DisableComputers
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(367, 74);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.lbMessage);
            this.Controls.Add(this.progressBar2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DisableComputers";
            this.Text = "Disable Computers";
            this.Load += new System.EventHandler(this.DisableComputers_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Holds one "name  message" line per failed computer. It is filled on the worker thread
        /// and read only in RunWorkerCompleted, after the worker has finished.
        /// </summary>
        List<String> error = new List<String>();
        /// <summary>
        /// Declare variable for report generation of disable computers
        /// </summary>
        /// <param name="data"></param>
        /// <param name="comReportControl"></param>
        /// <param name="generateReport"></param>
        /// <param name="reportType"></param>
        public DisableComputers(List<object> data, UserControl comReportControl, GenerateReport generateReport, ReportType reportType)
        {
            Tracer.LogEntrace(new object[] { });
            InitializeComponent();
            this.data = data;
            this.messageDelegate = new MessageDelegate(SetMessage);
            this.comReportControl = comReportControl;
            this.generateReport = generateReport;
            this.reportType = reportType;


            // With Minimum 1, Value 1 and Step 1, three items step the bar from 1 to 2, then 3,
            // and the third step stays clamped at Maximum 3.
            this.progressBar2.Value = 1;
            progressBar2.Step = 1;
            progressBar2.Minimum = 1;
            progressBar2.Maximum = data.Count;
            _stepBar = new StepBar(this.UpProBar);
            Tracer.LogExit(new object[] { });
        }

        private void UpProBar()
        {
            Tracer.LogEntrace(new object[] { });
            progressBar2.PerformStep();
            Tracer.LogExit(new object[] { });
        }

        private void SetMessage(String message)
        {
            Tracer.LogEntrace(new object[] { message });
            lbMessage.Text = message;
            Tracer.LogExit(new object[] { });
        }
        /// <summary>
        /// Functionality to disable computers
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            Tracer.LogEntrace(new object[] { });
            DirectoryEntry entry = null;
            foreach (var list in data)
            {

                // Cancellation is only checked between items, so a computer already being disabled
                // finishes first.
                if (backgroundWorker1.CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }
                entry = null;
                try
                {
                    // IndexOf finds the first match, so a repeated item reports the position of
                    // its first occurrence.
                    this.BeginInvoke(this.messageDelegate, new object[] { "Disabling\n(" + (data.IndexOf(list) + 1) + "/" + data.Count + ")" });
                    this.BeginInvoke(this._stepBar);
                    var wrapList = (TopWrapper)list;
                    var topTearSearchResult = wrapList.searchResult;
                    // The wrapped result may already be a DirectoryEntry or a SearchResult that
                    // must be resolved into one; both paths end with entry set.
                    if (topTearSearchResult is DirectoryEntry) entry = topTearSearchResult as DirectoryEntry;
                    else { var result = topTearSearchResult as SearchResult; entry = result.GetDirectoryEntry(); }
                    // A new domain context is created for every computer.
                    var dc = new PrincipalContext(ContextType.Domain);
                    // Looks up the computer by the entry's distinguished name before setting
                    // Enabled false and saving it back to the directory.
                    var ad = ComputerPrincipal.FindByIdentity(dc, entry.Properties[distinguishedName].Value.ToString());
                    ad.Enabled = false;
                    ad.Save();
                }
                catch (Exception ex)
                {
                    Tracer.LogException(ex);
                    // Uses the entry's name attribute so the error list can tell the user which
                    // computer failed.
                    error.Add(entry.Properties[fullName].Value.ToString() + "  " + ex.Message);

                }

            }
            // Runs after cancellation or errors as well. Invoke waits for the report to finish
            // before DoWork returns and RunWorkerCompleted fires.
            if (comReportControl.Created)
                comReportControl.Invoke(generateReport, reportType, true);
            Tracer.LogExit(new object[] { });
        }
        /// <summary>
        /// When computers are disabled successfully, a popup message is shown 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            Tracer.LogEntrace(new object[] { });
            // The progress window closes before any result dialog appears.
            Close();
            // Errors take precedence: the success box appears only when nothing failed and the run
            // was not cancelled.
            if (error.Count > 0)
            {
                InfomationDialogWithList infomation = new InfomationDialogWithList();
                infomation.Text = "列出被禁用的计算机帐户";
                infomation.SetLabel("禁用计算机帐户, 下面的列表中显示有关或错误明细");
                infomation.SetContent(String.Join(Environment.NewLine, error.ToArray()));
                infomation.ShowDialog();
            }
            else
            {
                if (!e.Cancelled)
                    MessageBox.Show("禁用帐户成功。" +
                        "建议: " + Environment.NewLine +
                        "1. 禁用掉不使用的计算机账户可避免垃圾账户进入系统，从而提升安全性。" + Environment.NewLine +
                        "2. 禁用一定期限内没有任何活动信息的计算机账户是最高效最安全的方法。" + Environment.NewLine +
                        "3. 如果有不确定的账户，先禁用，一定期限后进行观察。" + Environment.NewLine
                        , "成功", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            Tracer.LogExit(new object[] { });
        }
        /// <summary>
        /// Cancel button if user opts to cancel Disable computers
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btCancel_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace(new object[] { });
            // Sets the pending flag that DoWork checks before the next item, and the window closes
            // without waiting for the worker.
            backgroundWorker1.CancelAsync();
            Close();
            Tracer.LogExit(new object[] { });
        }

        private void DisableComputers_Load(object sender, EventArgs e)
        {
            Tracer.LogEntrace(new object[] { });
            // Starting the worker from Load begins the work as soon as the window is shown.
            backgroundWorker1.RunWorkerAsync();
            Tracer.LogExit(new object[] { });
        }


    }
}
