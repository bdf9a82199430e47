/*
 * Deletes a list of directory objects on a background worker while this small form shows progress,
 * then asks a report control to rebuild its report. Loading the form starts the worker. The worker
 * walks the data list, posts a status message and a progress step to the UI thread for each item,
 * resolves the item to a DirectoryEntry and deletes its tree, asking the user first when it has
 * children. Failures go into the shared error list, which the completion handler reads to close
 * the form and show either the errors or a success message. The cancel button sets a flag that is
 * checked before each item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.DirectoryServices;
using System.Windows.Forms;
using System.DirectoryServices.AccountManagement;
using System.Security;
using System.Security.Principal;
using System.Xml.Serialization;
 
namespace ADCleaner.BackGroundWorker
{
    public partial class DeleteComputers : Form
    {
        const string fullName = "name";

        /// <summary>
        /// Filled by the worker thread and read only in RunWorkerCompleted, after the worker has
        /// finished. Each entry is the entry name plus the exception message, or the message alone
        /// when no entry was resolved.
        /// </summary>
        List<string> error = new List<string>();

        /// <summary>
        /// Each item is cast to TopWrapper during the work loop, and its count sets the progress
        /// bar maximum.
        /// </summary>
        List<object> data;

        delegate void MessageDelegate(string message);
        MessageDelegate messageDelegate;

        delegate void StepBar();
        StepBar _stepBar;

        UserControl comReportControl;
        GenerateReport generateReport;
        ReportType reportType;
        
        public DeleteComputers(List<object> data, UserControl comReportControl, GenerateReport generateReport, ReportType reportType)
        {
            ElreVan.Utilities.Tracer.LogEntrace();

            InitializeComponent();

            this.data = data;
            messageDelegate = new MessageDelegate(SetMessage);

            this.comReportControl = comReportControl;

            this.generateReport = generateReport;

            this.reportType = reportType;//报表类型

            // The bar starts at its minimum of 1, and each item steps it before deleting. With
            // four items the value goes 2, 3 and 4, and the fourth step stays at the maximum.
            progressBar1.Value = 1;
            progressBar1.Step = 1;
            progressBar1.Minimum = 1;
            progressBar1.Maximum = data.Count;
            _stepBar = new StepBar(UpProBar);
            ElreVan.Utilities.Tracer.LogExit();
        }

        void UpProBar()
        {
            ElreVan.Utilities.Tracer.LogEntrace();
            progressBar1.PerformStep();
            ElreVan.Utilities.Tracer.LogExit();
        }

        void SetMessage(string message)
        {
            ElreVan.Utilities.Tracer.LogEntrace(message);
            lbMessage.Text = message;
            ElreVan.Utilities.Tracer.LogExit();
        }
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            ElreVan.Utilities.Tracer.LogEntrace();
           
            // Remembers the user's last answer across items. After YesToAll, later items skip both
            // the child count and the dialog.
            DeleteChild boo = DeleteChild.Yes;

            foreach (object obj in data)
            {
                if (backgroundWorker1.CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }

                DirectoryEntry deCom = null;
                try
                {
                    // Controls belong to the UI thread, so the label and bar updates are queued
                    // with BeginInvoke. The position shown comes from IndexOf, which returns the
                    // first matching item.
                    this.BeginInvoke(messageDelegate, String.Concat(new object[] { "正在删除第 ", data.IndexOf(obj) + 1, "/",data.Count, " 个对象" }));
                    this.BeginInvoke(_stepBar);
                
                    TopWrapper wrapper = (TopWrapper)obj;
                    object searchResult = wrapper.searchResult;
                    // The wrapped result may be a DirectoryEntry already or a SearchResult that
                    // must be turned into one.
                    if (searchResult is DirectoryEntry)
                        deCom = searchResult as DirectoryEntry;
                    else
                    {
                        SearchResult searchResult1 = searchResult as SearchResult;
                        deCom = searchResult1.GetDirectoryEntry();
                    }

                    int count = 0;
                    if ((boo == DeleteChild.Yes) || (boo == DeleteChild.No))
                    {
                        // Children are counted only to decide whether to ask before DeleteTree.
                        foreach (object oldChild in deCom.Children)
                        {
                            DirectoryEntry childDirectoryEntry = (DirectoryEntry)oldChild;
                            count++;
                        }

                        if (count > 0)
                        {
                            string name = deCom.Properties["name"].Value.ToString() + "有子对象，确认删除？";
                            DeleteChildConfirmation deleteOUConfirmation = new DeleteChildConfirmation(name);
                            DialogResult dialogResult = deleteOUConfirmation.ShowDialog();
                            // Abort stands for "delete all", so this object is deleted and the
                            // dialog is not shown again. No skips only this object, and later
                            // objects with children still prompt.
                            if (dialogResult == DialogResult.Abort) //全部删除
                            {
                                boo = DeleteChild.YesToAll;
                                deCom.DeleteTree(); 
                            }
                            else if (dialogResult == DialogResult.Yes) //删除
                            {
                                boo = DeleteChild.Yes;
                                deCom.DeleteTree();
                            }
                            else if (dialogResult == DialogResult.No) //不删除
                                boo = DeleteChild.No;
                        }
                        else if (count == 0)
                            deCom.DeleteTree();
                    }
                    else if (boo == DeleteChild.YesToAll)
                        deCom.DeleteTree();
                    
                }
                catch (Exception ex)
                {
                    ElreVan.Utilities.Tracer.LogException(ex);
                    if (deCom != null)
                        error.Add(deCom.Name + "：" + ex.Message);
                    else
                        error.Add(ex.Message);
                }
            }

            //Delete后重新生成Report
            if (comReportControl.Created)
                comReportControl.Invoke(generateReport, reportType, true);

            ElreVan.Utilities.Tracer.LogExit();
        }

        /// <summary>
        /// Runs on the UI thread after DoWork returns, whether it finished or stopped on
        /// cancellation.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ElreVan.Utilities.Tracer.LogEntrace();

            // The form closes first, so the result dialog is shown without the progress window.
            this.Close();

            if (error.Count > 0)
            {
                InfomationDialogWithList info = new InfomationDialogWithList();
                info.Text = "设置错误信息";

                info.SetLabel("确定所选计算机账户已删除。\n但是有些信息显示删除出错，信息如下：");

                info.SetContent(string.Join(Environment.NewLine, error.ToArray()));
                info.ShowDialog();
            }
            else
            {
                // On cancellation with no errors, no message is shown at all.
                if (!e.Cancelled)
                    MessageBox.Show("选中的计算机账户已被删除！", "删除计算机账户", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            ElreVan.Utilities.Tracer.LogExit();
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            ElreVan.Utilities.Tracer.LogEntrace();

            // CancelAsync only sets CancellationPending. The item in progress still finishes, and
            // RunWorkerCompleted still runs.
            backgroundWorker1.CancelAsync();
            this.Close();

            ElreVan.Utilities.Tracer.LogExit();
        }
        private void DeleteComputers_Load(object sender, EventArgs e)
        {
            ElreVan.Utilities.Tracer.LogEntrace();
            // Starting the worker in Load means the form handle already exists when DoWork calls
            // BeginInvoke.
            backgroundWorker1.RunWorkerAsync();
            ElreVan.Utilities.Tracer.LogExit();
        }
    }
}
