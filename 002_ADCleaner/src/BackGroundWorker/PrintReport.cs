/*
 * Shows a small progress dialog while the rows of a DataGridView are copied into a list of
 * dictionaries, then closes and opens a report built from that list. Loading the form starts the
 * background worker. The worker switches the bar to marquee and gathers the rows. On completion
 * the form closes and, unless the run was cancelled, hands ReportUtil the data, the grid's column
 * names, a title with the report type description and the current time, and the row count.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using ElreVan.Reports;
using System.Linq;
using ElreVan.Utilities;

namespace ADCleaner.BackGroundWorker
{
    public partial class PrintReport : Form
    {
        private delegate void MoveProgressBarDelegate();

        /// <summary>
        /// Created once in the constructor so that DoWork can post the progress bar change to the
        /// UI thread.
        /// </summary>
        private MoveProgressBarDelegate moveProgressBar;
        private DataGridView dataGridView;
        /// <summary>
        /// Written by DoWork and read by the completion handler, which runs only after DoWork has
        /// returned.
        /// </summary>
        List<Dictionary<string, object>> dataToShow;
        ReportType reportType;
        string reportDescription;

        public PrintReport(string reportdescription, ReportType reporttype, DataGridView datagridView)
        {
            Tracer.LogEntrace(reportdescription);
            InitializeComponent();
            this.dataGridView = datagridView;
            this.reportType = reporttype;
            this.reportDescription = reportdescription;
            moveProgressBar = new MoveProgressBarDelegate(MoveProgressBar);
            Tracer.LogExit();
        }

        private void PrintReport_Load(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            backgroundWorker1.RunWorkerAsync();
            Tracer.LogExit();
        }

        private void backgroundWorker1_DoWork_1(object sender, DoWorkEventArgs e)
        {
            Tracer.LogEntrace();
            // DoWork runs off the UI thread, so the marquee switch is posted to the form's thread
            // without waiting for it.
            this.BeginInvoke(moveProgressBar);
            dataToShow = DataGridViewHelper.GetListOfDictFromDGV(dataGridView);
            // Checked once, after the copy. A cancel during the copy lets the copy finish but
            // suppresses the report.
            if (backgroundWorker1.CancellationPending)
                e.Cancel = true;
            Tracer.LogExit();
        }

        private void backgroundWorker1_RunWorkerCompleted_1(object sender, RunWorkerCompletedEventArgs e)
        {
            Tracer.LogEntrace();
            this.Close();
            if (!e.Cancelled)
            {
                // The title joins the report type's description with the current time; the row
                // count is taken from the copied list.
                ReportUtil.ShowReport(ReportUtil.GetDataAsStream(dataToShow, DataGridViewHelper.GetColumnNames(dataGridView).ToArray()),
                    ReportBase.ReportDescriptions[reportType] + " on " + DateTime.Now.ToString() + "", reportDescription, dataToShow.Count);
            }
            Tracer.LogExit();
        }

        private void MoveProgressBar()
        {
            Tracer.LogEntrace();
            progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            Tracer.LogExit();
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // Requests cancellation, then closes at once without waiting for the worker to finish.
            backgroundWorker1.CancelAsync();
            this.Close();
            Tracer.LogExit();
        }
    }
}
