// Stand-in for the ReportViewer control of Microsoft.Reporting.WinForms (Report Viewer for
// Windows Forms), which no package registry serves. Only the members the program calls are here.
// As a control it shows the report it is given in plain form: the report's title text boxes above
// a grid of its table, filled from the bound DataTable by LocalReport (nothing canned).
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    /// <summary>Where a report is processed; this stand-in processes every report locally.</summary>
    public enum ProcessingMode
    {
        Local,
        Remote
    }

    /// <summary>
    /// Shows a local report: its title text boxes in a label, its table in a read-only grid.
    /// </summary>
    public class ReportViewer : UserControl
    {
        private readonly LocalReport localReport = new LocalReport();
        private readonly Label titleLabel = new Label();
        private readonly DataGridView grid = new DataGridView();

        /// <summary>Lays out the (empty) title label and grid.</summary>
        public ReportViewer()
        {
            titleLabel.Dock = DockStyle.Top;
            titleLabel.AutoSize = true;
            titleLabel.Padding = new Padding(4);
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.RowHeadersVisible = false;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            Controls.Add(grid);
            Controls.Add(titleLabel);
        }

        public ProcessingMode ProcessingMode { get; set; }

        /// <summary>The report definition and data sources the viewer shows.</summary>
        public LocalReport LocalReport
        {
            get { return localReport; }
        }

        /// <summary>
        /// Processes the report (definition plus bound data) and fills the label and grid from it.
        /// </summary>
        public void RefreshReport()
        {
            ProcessedReport report = localReport.Process();
            titleLabel.Text = string.Join("\n", report.Titles.ToArray());
            grid.Rows.Clear();
            grid.Columns.Clear();
            for (int i = 0; i < report.ColumnCount; i++)
                grid.Columns.Add("column" + i, report.Header != null ? report.Header[i] : string.Empty);
            foreach (string[] row in report.Rows)
                grid.Rows.Add(row);
        }
    }
}
