/*
 * Moves each directory object in a list into a target container on a background thread, while a
 * small window shows the current item and advances a progress bar. Loading the form starts the
 * worker, and Cancel only requests a stop, which the loop checks before each item. Failed items
 * are logged and collected instead of ending the run. After the loop, even after a cancel, the
 * report delegate runs on the report control, and completion closes the window and shows either
 * the failures or a success message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.DirectoryServices;
using System.Windows.Forms;
using System.DirectoryServices.ActiveDirectory;
using ElreVan.Utilities;

namespace ADCleaner.BackGroundWorker
{
 public class MoveComputers : Form
 {
 #region fields

 private const string fullName = "name";
 private System.ComponentModel.IContainer components;
 private System.Windows.Forms.Button btCancel;
 private System.Windows.Forms.Label lbMessage;
 private System.Windows.Forms.ProgressBar progressBar2;
 private System.ComponentModel.BackgroundWorker backgroundWorker1;
 private List<object> data;
 private delegate void StepBar();
 private StepBar _stepBar;
 private delegate void MessageDelegate(string message);
 private MessageDelegate messageDelegate;
 private DirectoryEntry targetDirectoryEntry;
 private GenerateReport generateReport;
 private UserControl comReportControl;
 private ReportType reportType;
 /// <summary>
 /// Filled on the worker thread, one line per failed item, and read only in the completion handler,
 /// once the loop has finished.
 /// </summary>
 private List<string> error = new List<string>();
 #endregion
 protected override void Dispose(bool disposing)
 {
 if (disposing && (components != null))
 {
 components.Dispose();
 }
 base.Dispose(disposing);
 }

 #region IntializeComponent
 private void InitializeComponent()
 {
 System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MoveComputers));
 this.btCancel = new System.Windows.Forms.Button();
 this.lbMessage = new System.Windows.Forms.Label();
 this.progressBar2 = new System.Windows.Forms.ProgressBar();
 this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
 this.SuspendLayout();
 // 
 // btCancel
 // 
 this.btCancel.Location = new System.Drawing.Point(124, 45);
 this.btCancel.Name = "btCancel";
 this.btCancel.Size = new System.Drawing.Size(124, 23);
 this.btCancel.TabIndex = 11;
 this.btCancel.Text = "&Cancel";
 this.btCancel.UseVisualStyleBackColor = true;
 this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
 // 
 // lbMessage
 // 
 this.lbMessage.AutoSize = true;
 this.lbMessage.Location = new System.Drawing.Point(9, 8);
 this.lbMessage.Name = "lbMessage";
 this.lbMessage.Size = new System.Drawing.Size(157, 13);
 this.lbMessage.TabIndex = 10;
 this.lbMessage.Text = "Start running, please wait ...";
 // 
 // progressBar2
 // 
 this.progressBar2.Location = new System.Drawing.Point(12, 24);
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
 // MoveComputers
 // 
 this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
 this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
 this.ClientSize = new System.Drawing.Size(378, 69);
 this.ControlBox = false;
 this.Controls.Add(this.btCancel);
 this.Controls.Add(this.lbMessage);
 this.Controls.Add(this.progressBar2);
 this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
 this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
 this.Name = "MoveComputers";
 this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
 this.Text = "Move Computer";
 this.Load += new System.EventHandler(this.MoveComputers_Load);
 this.ResumeLayout(false);
 this.PerformLayout();

 }
 #endregion
 /// <summary>
 /// data must not be null because its Count sets the bar maximum, and targetDirectoryEntry must not
 /// be null because its Path is logged first.
 /// </summary>
 public MoveComputers(DirectoryEntry targetDirectoryEntry, List<object> data, UserControl comReportControl, GenerateReport generateReport, ReportType reportType)
 {
 Tracer.LogEntrace(targetDirectoryEntry.Path);
 InitializeComponent();
 this.data = data;
 this.comReportControl = comReportControl;
 this.generateReport = generateReport;
 this.reportType = reportType;
 this.targetDirectoryEntry = targetDirectoryEntry;
 messageDelegate = new MessageDelegate(SetMessage);
 progressBar2.Value = 1;
 progressBar2.Step = 1;
 progressBar2.Minimum = 1;
 progressBar2.Maximum = data.Count;
 _stepBar = new StepBar(UpProBar);
 Tracer.LogExit();
 }
 private void SetMessage(string message)
 {
 Tracer.LogEntrace(message);
 lbMessage.Text = message;
 Tracer.LogExit();
 }
 private void UpProBar()
 {
 Tracer.LogEntrace();
 progressBar2.PerformStep();
 Tracer.LogExit();
 }
 private void MoveComputers_Load(object sender, EventArgs e)
 {
 Tracer.LogEntrace();
 backgroundWorker1.RunWorkerAsync();
 Tracer.LogExit();
 }
 private void btCancel_Click(object sender, EventArgs e)
 {
 Tracer.LogEntrace();
 backgroundWorker1.CancelAsync();
 Tracer.LogExit();
 }
 private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
 {
 Tracer.LogEntrace();
 foreach (object user in data)
 {
 // Checked once per item, so a move already under way finishes before the loop stops.
 if (backgroundWorker1.CancellationPending)
 {
 e.Cancel = true;
 break;
 }
 DirectoryEntry userEntry = null;
 try
 {
 // BeginInvoke queues the label and bar updates on the UI thread without waiting; for the first of
 // 5 items the text reads "User 1 of 5: converting ..".
 BeginInvoke(messageDelegate, new object[] { "User" + " " + (data.IndexOf(user) + 1) + " of " + data.Count + ": converting .." });
 BeginInvoke(_stepBar);
 // An item that is not a TopWrapper, or whose searchResult is neither a DirectoryEntry nor a
 // SearchResult, throws here and is recorded as a failure.
 TopWrapper tmp = ((TopWrapper)user);
 object searchResult = tmp.searchResult;
 if (searchResult is DirectoryEntry)
 userEntry = searchResult as DirectoryEntry;
 else
 {
 SearchResult result = searchResult as SearchResult;
 userEntry = result.GetDirectoryEntry();
 }
 userEntry.MoveTo(targetDirectoryEntry);
 }
 catch (Exception ex)
 {
 Tracer.LogException(ex);
 // The name is empty when the entry was never resolved.
 error.Add((userEntry != null ? userEntry.Properties[fullName].Value.ToString() : string.Empty) + " There is a error : " + ex.Message);
 continue;
 }
 }
 // Invoke runs generateReport synchronously on the control's thread with the report type and true;
 // it is skipped if the control's handle was never created.
 if (comReportControl.Created)
 comReportControl.Invoke(generateReport, new object[] { reportType, true });
 Tracer.LogExit();
 }
 private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
 {
 Tracer.LogEntrace();
 Close();
 if (error.Count > 0)
 {
 InfomationDialogWithList infomation = new InfomationDialogWithList();
 infomation.Text = "Failed to copy the computers listed below";
 infomation.SetLabel("Failed to copy these computers: ");
 infomation.SetContent(string.Join(Environment.NewLine, error.ToArray()));
 infomation.ShowDialog();
 }
 else
 {
 // The success box appears only when nothing failed and the run was not cancelled.
 if (!e.Cancelled)
 System.Windows.Forms.MessageBox.Show("Successed ! Check the results by opening the Report Tab.", "Copy", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
 }
 Tracer.LogExit();
 }
 }
}
