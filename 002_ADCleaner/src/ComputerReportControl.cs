using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.DirectoryServices;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ADCleaner.BackGroundWorker;
using ADCleanerLibrary;
using ElreVan.Utilities;

namespace ADCleaner
{
    /// <summary>
    /// Report screen of a computer scan. An ADUserList shows the computers of the scope (Scan All
    /// Computers) or the picked computers (Scan Selected Computers), narrowed by the report type
    /// chosen on the tool strip; the actions work on the checked rows and regenerate the report
    /// when they end.
    /// </summary>
    public partial class ComputerReportControl : UserControl
    {
        private DirectoryEntry scope;
        private SourceType sourceType;
        private List<string> selectedObjects;
        /// <summary>
        /// The report on show.
        /// </summary>
        private ReportType reportType = ReportType.None;
        private int inactiveDays;
        /// <summary>
        /// Quick (true) or accuracy (false) mode of the inactive report; null where the domain has
        /// one domain controller, so the dialog does not ask.
        /// </summary>
        private bool? isQuickMode;
        /// <summary>
        /// A selected scan reads the picked computers once and filters them in memory; they are
        /// read again after an action or a change of columns.
        /// </summary>
        private List<ComputerWrapper> pickedComputers;
        /// <summary>
        /// Domain controllers that failed during the last read, shown when it ends.
        /// </summary>
        private Dictionary<string, object> exceptionIgnored;

        /// <summary>
        /// Builds the screen for the scope; a selected scan gets Selected Computers (the filter
        /// cleared) in place of All Computers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ComputerReportControl(DirectoryEntry scope, SourceType sourceType, List<string> selectedObjects)
        {
            Tracer.LogEntrace(scope.Path, sourceType);
            InitializeComponent();
            this.scope = scope;
            this.sourceType = sourceType;
            this.selectedObjects = selectedObjects;
            if (sourceType == SourceType.SelectedComputers)
            {
                tsbAllComputers.Text = "Selected Computers";
                tsbAllComputers.Tag = ReportType.SelectedComputers;
            }
            adUserList1.Scope = scope;
            adUserList1.objectType = ObjectType.Computer;
            Tracer.LogExit();
        }

        /// <summary>
        /// The screen of a computer scan with its first report (all computers of the scope, or the
        /// picked computers) started; title becomes the window title through Tag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UserControl GetInstance(DirectoryEntry scope, SourceType sourceType, List<string> selectedObjects, string title)
        {
            Tracer.LogEntrace(scope.Path, sourceType, title);
            ComputerReportControl control = new ComputerReportControl(scope, sourceType, selectedObjects);
            control.Tag = title;
            control.GenerateReport(sourceType == SourceType.SelectedComputers ? ReportType.SelectedComputers : ReportType.AllComputers, true, true);
            Tracer.LogExit(control);
            return control;
        }

        /// <summary>
        /// Regenerates the report after an action (the GenerateReport delegate); the objects are
        /// read again from the directory.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GenerateReport(ReportType reportType, bool isGenerateListImm)
        {
            Tracer.LogEntrace(reportType, isGenerateListImm);
            GenerateReport(reportType, isGenerateListImm, true);
            Tracer.LogExit();
        }

        /// <summary>
        /// Starts the report of reportType on a background worker. Without isGenerateListImm the
        /// inactive report first asks for its days (and its mode where the domain has several domain
        /// controllers); with it, the last ones are used.
        /// isReadAgain makes a selected scan read the picked computers again. Nothing starts while
        /// a report is being read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GenerateReport(ReportType reportType, bool isGenerateListImm, bool isReadAgain)
        {
            Tracer.LogEntrace(reportType, isGenerateListImm, isReadAgain);
            if (backgroundWorker1.IsBusy)
            {
                Tracer.LogExit(false);
                return;
            }
            if (reportType == ReportType.InactiveComputers && !isGenerateListImm)
            {
                // The query mode matters only where several domain controllers keep logons.
                bool isMultiDC = ReportBase.IsMultiDC();
                InactiveFilterDialog dialog = new InactiveFilterDialog(sourceType, isMultiDC);
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    Tracer.LogExit(false);
                    return;
                }
                inactiveDays = dialog.NoOfDays;
                isQuickMode = isMultiDC ? dialog.isSearchOnlyInCurrentDomain : (bool?)null;
            }
            this.reportType = reportType;
            SetBusy(true);
            backgroundWorker1.RunWorkerAsync(isReadAgain);
            Tracer.LogExit(true);
        }

        /// <summary>
        /// Reads the computers of the current report: from the directory for a scan of all
        /// computers, by filtering the picked computers for a selected scan.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<ComputerWrapper> ReadComputers(bool isReadAgain)
        {
            Tracer.LogEntrace(reportType, isReadAgain);
            List<string> attributesToLoad = AttributesHandler.GetAttributesToLoad(reportType);
            ComputerReportGenerator generator = new ComputerReportGenerator(scope);
            List<ComputerWrapper> computers;
            if (sourceType == SourceType.SelectedComputers)
            {
                if (pickedComputers == null || isReadAgain)
                    pickedComputers = generator.GetSeletedComputers(selectedObjects, attributesToLoad);
                ComputerFiltering filtering = new ComputerFiltering(pickedComputers);
                switch (reportType)
                {
                    case ReportType.DisabledComputers: computers = filtering.DisabledComputers; break;
                    case ReportType.InactiveComputers: computers = filtering.InactiveComputers(inactiveDays); break;
                    case ReportType.Workstations: computers = filtering.WorkStations; break;
                    default: computers = pickedComputers; break;
                }
            }
            else
            {
                switch (reportType)
                {
                    case ReportType.DisabledComputers: computers = generator.GetDisabledComputers(attributesToLoad); break;
                    case ReportType.InactiveComputers:
                        if (!isQuickMode.HasValue)
                            computers = generator.GetInactiveComputers(attributesToLoad, inactiveDays);
                        else if (isQuickMode.Value)
                            computers = generator.GetInactiveComsByQuickMode(attributesToLoad, inactiveDays);
                        else
                            computers = generator.GetInactiveComsByQueringAllDC(attributesToLoad, inactiveDays);
                        break;
                    case ReportType.Workstations: computers = generator.GetWorkStations(attributesToLoad); break;
                    default: computers = generator.GetAllComputers(attributesToLoad); break;
                }
            }
            exceptionIgnored = generator.ExceptionIgnored;
            Tracer.LogExit(computers.Count);
            return computers;
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            Tracer.LogEntrace();
            e.Result = ReadComputers((bool)e.Argument);
            Tracer.LogExit();
        }

        /// <summary>
        /// Shows the computers read in the grid, or the error that stopped the read or the display.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Tracer.LogEntrace();
            SetBusy(false);
            Exception error = e.Error;
            if (error == null)
            {
                try
                {
                    // Columns are rebuilt for each report, and the type must be set before the data.
                    adUserList1.CurrentReportControl = this;
                    adUserList1.MyUserReportType = reportType;
                    adUserList1.StatusLabel.Text = "Results: 0";
                    adUserList1.ReportData = new ReportDetailedData
                    {
                        data = new ReportWrapperList((List<ComputerWrapper>)e.Result),
                        reportDescription = ReportBase.GetCommonReportDescription(scope)
                    };
                    ReportBase.ShowExceptionMessage(exceptionIgnored);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            }
            if (error != null)
            {
                Tracer.LogException(error);
                MessageBox.Show(error.Message, "Report", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            foreach (ToolStripItem item in toolStrip1.Items)
                if (item.Tag is ReportType)
                    ((ToolStripButton)item).Checked = (ReportType)item.Tag == reportType;
            Tracer.LogExit();
        }

        /// <summary>
        /// Turns the buttons off and the progress bar on while a report is read.
        /// </summary>
        private void SetBusy(bool isBusy)
        {
            Tracer.LogEntrace(isBusy);
            toolStrip1.Enabled = !isBusy;
            adUserList1.Enabled = !isBusy;
            adUserList1.MyProgressBar.Style = ProgressBarStyle.Marquee;
            adUserList1.MyProgressBar.Visible = isBusy;
            adUserList1.StatusLabel.Visible = !isBusy;
            this.UseWaitCursor = isBusy;
            Tracer.LogExit();
        }

        /// <summary>
        /// A report button holds its report type in Tag.
        /// </summary>
        private void ReportButton_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            GenerateReport((ReportType)((ToolStripItem)sender).Tag, false, false);
            Tracer.LogExit();
        }

        /// <summary>
        /// The checked rows, or null after telling the user that none is checked.
        /// </summary>
        private List<object> GetCheckedComputers()
        {
            Tracer.LogEntrace();
            List<object> rows = adUserList1.SelectedRowData;
            if (rows.Count == 0)
            {
                MessageBox.Show("Check at least one computer in the report.", "No Computer Selected", MessageBoxButtons.OK, MessageBoxIcon.Information);
                rows = null;
            }
            Tracer.LogExit(rows);
            return rows;
        }

        /// <summary>
        /// The container chosen in MoveTo, or null when the dialog was cancelled.
        /// </summary>
        private DirectoryEntry GetTargetContainer()
        {
            Tracer.LogEntrace();
            DirectoryEntry target = null;
            MoveTo moveTo = new MoveTo(ObjectType.Computer);
            if (moveTo.ShowDialog(this) == DialogResult.OK)
                target = new DirectoryEntry(moveTo.TargetContainerPath);
            Tracer.LogExit(target);
            return target;
        }

        private void tsbDisable_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            List<object> rows = GetCheckedComputers();
            if (rows != null)
                new DisableComputers(rows, this, new GenerateReport(GenerateReport), reportType).ShowDialog(this);
            Tracer.LogExit();
        }

        private void tsbDelete_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            List<object> rows = GetCheckedComputers();
            if (rows != null)
                new DeleteComputers(rows, this, new GenerateReport(GenerateReport), reportType).ShowDialog(this);
            Tracer.LogExit();
        }

        private void tsbMove_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            List<object> rows = GetCheckedComputers();
            DirectoryEntry target = rows == null ? null : GetTargetContainer();
            if (target != null)
                new MoveComputers(target, rows, this, new GenerateReport(GenerateReport), reportType).ShowDialog(this);
            Tracer.LogExit();
        }

        private void tsbDisableAndMove_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            List<object> rows = GetCheckedComputers();
            DirectoryEntry target = rows == null ? null : GetTargetContainer();
            if (target != null)
                new DisableAndMoveComputers(target, rows, this, new GenerateReport(GenerateReport), reportType).ShowDialog(this);
            Tracer.LogExit();
        }
    }
}
