/*
 * Shows a small progress dialog while a grid's contents are exported to Excel, CSV, HTML or PDF on
 * a BackgroundWorker thread. Loading the form starts the worker. The worker then switches the bar
 * to marquee and disables the Cancel button through BeginInvoke, because those controls belong to
 * the UI thread. Rows are read from the grid first, and cancellation is checked only once, between
 * reading and writing, so Cancel can take effect only before the export call begins. On normal
 * completion the form closes and a confirmation box appears. A cancelled run closes without one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ADCleanerLibrary;
using ElreVan;
using ElreVan.Reports;
using ElreVan.Utilities;
using ReportUtil = ElreVan.Reports.ReportUtil;

namespace ADCleaner.BackGroundWorker
{
    public partial class ExportReport : Form
    {
        #region Fields (8)

        /// <summary>
        /// Receives the actual save calls. This form only gathers the grid data and shows progress.
        /// </summary>
        private Export export;
        /// <summary>
        /// Built once in the constructor so that the worker thread can hand it to BeginInvoke and
        /// have it run on the UI thread.
        /// </summary>
        private MoveProgressBarDelegate moveProgressBar;
        private DisableCancelButtondelegate disableButton;
        private DataGridView dataGridView;
        ReportType reportType;
        string reportDescription;
        ExportOption exportOption;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Only stores the arguments and builds the two delegates. No export work starts until the
        /// Load event fires.
        /// </summary>
        public ExportReport(Export sender, 
            string reportdescription, 
            ReportType reporttype,
            DataGridView datagridView,
            ExportOption exportoption)
        {
            Tracer.LogEntrace();
            InitializeComponent();
            export = sender;
            dataGridView = datagridView;
            reportType = reporttype;
            reportDescription = reportdescription;
            exportOption = exportoption;
            moveProgressBar = new MoveProgressBarDelegate(MoveProgressBar);
            disableButton = new DisableCancelButtondelegate(DisableCancelButton);
            Tracer.LogExit();
        }

        #endregion Constructors

        #region Delegates and Events (2)

        // Events (2)

        private void MoveProgressBar()
        {
            Tracer.LogEntrace();
            // Marquee style is used because the worker never reports a percentage, so the bar only
            // animates.
            progressBar1.Style = ProgressBarStyle.Marquee;
            Tracer.LogExit();
        }

        private void ExportReport_Load(object sender, System.EventArgs e)
        {
            Tracer.LogEntrace();
            // Starting the worker from Load, rather than from the constructor, means the dialog is
            // already shown while the export runs.
            backgroundWorker1.RunWorkerAsync();
            Tracer.LogExit();
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            Tracer.LogEntrace();
            // BeginInvoke queues the style change on the UI thread and returns at once, so the
            // worker goes straight on to SaveReport.
            BeginInvoke(moveProgressBar);
            SaveReport(e);
            Tracer.LogExit();
        }

        private void SaveReport(DoWorkEventArgs e)
        {
            Tracer.LogEntrace(exportOption);
            // An option outside these four cases writes nothing, and the run still ends as not
            // cancelled.
            switch (exportOption)
            {
                case ExportOption.EXCEL:
                    List<Dictionary<string, object>> list = DataGridViewHelper.GetListOfDictFromDGV(dataGridView);
                    // This is the only cancellation check. After it the Cancel button is disabled,
                    // so the write itself cannot be cancelled.
                    if (!backgroundWorker1.CancellationPending)
                    {
                        BeginInvoke(disableButton);
                        // The file name is the report's description, " - ", the current date-time
                        // and ".xlsx". The row count passed is list.Count.
                        export.SaveToExcel(ReportUtil.GetDataAsStream(list, DataGridViewHelper.GetColumnNames(dataGridView).ToArray()),
                            ReportBase.ReportDescriptions[reportType] + @" - " + DateTime.Now + ".xlsx",
                            reportDescription,
                            list.Count);
                    }
                    else { e.Cancel = true; }
                    break;
                case ExportOption.CSV:
                    List<Dictionary<string, object>> listcsv = DataGridViewHelper.GetListOfDictFromDGV(dataGridView);
                    if (!backgroundWorker1.CancellationPending)
                    {
                        BeginInvoke(disableButton);
                        // CSV output is built from the column names and the collection form of the
                        // rows, not from the list read just above.
                        export.SaveCSV(DataGridViewHelper.GetColumnNames(dataGridView), DataGridViewHelper.GetCollectionOfDictFromDGV(dataGridView));

                    }
                    else { e.Cancel = true; }
                    break;
                case ExportOption.HTML:
                    var collection = DataGridViewHelper.GetCollectionOfDictFromDGV(dataGridView);
                    if (!backgroundWorker1.CancellationPending)
                    {
                        BeginInvoke(disableButton);
                        // HTML uses a fixed "ADCleaner - " file-name prefix, takes its title from
                        // reportType.ToString(), and takes its row count from the collection.
                        export.SaveToHTML(DataGridViewHelper.GetColumnNames(dataGridView).ToList(),
                             collection.ToList(),
                             @"ADCleaner - " + DateTime.Now + @".html",
                             reportType.ToString(),
                             collection.Count);
                    }
                    else { e.Cancel = true; }
                    break;
                case ExportOption.PDF:
                    var resultspdf = DataGridViewHelper.GetListOfDictFromDGV(dataGridView);
                    if (!backgroundWorker1.CancellationPending)
                    {
                        BeginInvoke(disableButton);
                        export.SaveToPDF(ReportUtil.GetDataAsStream(resultspdf, DataGridViewHelper.GetColumnNames(dataGridView).ToArray()), 
                            ReportBase.ReportDescriptions[reportType] + @" - " + DateTime.Now + ".pdf",
                            reportDescription, 
                            resultspdf.Count); 
                    }
                    else { e.Cancel = true; }
                    break;
            }
            Tracer.LogExit();

        }

        private void DisableCancelButton()
        {
            btCancel.Enabled = false;
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Tracer.LogEntrace();
            // Cancelled is true only when SaveReport set e.Cancel after seeing a pending
            // cancellation.
            if (!e.Cancelled) 
            {
                this.Close();
                System.Windows.Forms.MessageBox.Show(@"Report has been created!", @"ADCleaner",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Information);
            }
            Tracer.LogExit();
        }

        private void btCancel_Click(object sender, System.EventArgs e)
        {
            Tracer.LogEntrace();
            // CancelAsync only sets CancellationPending. The worker keeps running until it reaches
            // the check in SaveReport, while the form is closed immediately.
            backgroundWorker1.CancelAsync();
            this.Close();
            Tracer.LogExit();
        }

        #endregion Delegates and Events

        #region Delegates (2)

        private delegate void DisableCancelButtondelegate();

        private delegate void MoveProgressBarDelegate();

        #endregion Delegates
    }
}
