using System;
using System.Collections.ObjectModel;

namespace ADCleaner
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    using ElreVan.CustomDialog;
    using ElreVan.Reports;
    using ElreVan.Utilities;

    /// <summary>
    /// A button that opens a menu of four export formats. Each menu item shows its own save dialog
    /// and raises the matching event. The handler for that event must then call the matching Save
    /// method, which reads the file name back from the same dialog.
    /// </summary>
    public class Export : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Handler for the export option events
        /// </summary>
        /// <param name="sender">export control</param>
        public delegate void ExportEventHandler(Export sender);

        /// <summary>
        /// Raised when the user has chosen a csv file
        /// </summary>
        public event ExportEventHandler CSVClick;

        /// <summary>
        /// Raised when the user has chosen an excel file
        /// </summary>
        public event ExportEventHandler ExcelClick;

        /// <summary>
        /// Raised when the user has chosen a pdf file
        /// </summary>
        public event ExportEventHandler PDFClick;

        /// <summary>
        /// Raised when the user has chosen a html file
        /// </summary>
        public event ExportEventHandler HTMLClick;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.SaveFileDialog csvFileDialog;
        private System.Windows.Forms.SaveFileDialog pdfFileDialog;
        private System.Windows.Forms.SaveFileDialog excelFileDialog;
        private System.Windows.Forms.ContextMenuStrip cmsExportOptions;
        private System.Windows.Forms.ToolStripMenuItem cSVToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem eXCELToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pDFToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem htmltoolstripmenuItem;
        private System.Windows.Forms.SaveFileDialog htmlFileDialog;

        /// <summary>
        /// Initializes the usercontrol
        /// </summary>
        public Export()
        {
            // Builds the button, the four save dialogs and the context menu. Only the menu is
            // added to the components container.
            this.InitializeComponent();
        }

        #region Export
        /// <summary>
        /// Save the csv file
        /// </summary>
        /// <param name="columnNames">List of column names in the file</param>
        /// <param name="data">list of records</param>
        public void SaveCSV(Collection<string> columnNames, Collection<Dictionary<string, string>> data)
        {
            // columnNames and data must not be null, because their Count is read for the trace
            // before any export work.
            Tracer.LogEntrace(columnNames.Count, data.Count);
            var csvData = new CSVData(columnNames, data);
            // The path comes from the CSV dialog, so this is only meaningful after the CSV menu
            // item has been confirmed and CSVClick has been raised.
            CSVExport.Export(csvData, this.csvFileDialog.FileName);
            Tracer.LogExit();
        }


        /// <summary>
        /// Save report as Pdf
        /// </summary>
        /// <param name="stream">report data</param>
        /// <param name="reportName">report name</param>
        /// <param name="reportDescription">report description, predefined tasks will have the description about the task</param>
        /// <param name="noOfRecords">results of the task</param>
        public void SaveToPDF(System.IO.Stream stream, string reportName, string reportDescription, int noOfRecords)
        {
            Tracer.LogEntrace(reportName, reportDescription, noOfRecords);
            //Save the report to the selected file name
            ReportUtil.SaveReportToFile(stream, this.pdfFileDialog.FileName, reportName, reportDescription, noOfRecords);
            Tracer.LogExit();
        }

        /// <summary>
        /// Save report to excel
        /// </summary>
        /// <param name="stream">report data</param>
        /// <param name="reportName">report name, used as the sheet name</param>
        /// <param name="reportDescription">report description, predefined tasks will have the description about the task</param>
        /// <param name="noOfRecords">results of the task</param>
        public void SaveToExcel(System.IO.Stream stream, string reportName, string reportDescription, int noOfRecords)
        {
            Tracer.LogEntrace(reportName, reportDescription, noOfRecords);
            //Save the report to the file
            ReportUtil.SaveReportToFile(stream, this.excelFileDialog.FileName, reportName, reportDescription, noOfRecords);
            Tracer.LogExit();
        }

        /// <summary>
        /// Save report to HTML 
        /// </summary>
        /// <param name="columns">list of properties</param>
        /// <param name="data">list of records</param>
        /// <param name="description">report description, predefined tasks will have the description about the task</param>
        /// <param name="header"> header of the repor</param>
        /// <param name="noOfRecords">results of the task</param>
        public void SaveToHTML(List<string> columns, List<Dictionary<string, string>> data, string description, string header, int noOfRecords)
        {
            // columns and data must not be null, because their Count is read for the trace.
            Tracer.LogEntrace(columns.Count, data.Count, header, description, noOfRecords);

            //Save the report to the selected file name
            HTMLReports.SaveReportToFile(columns, data, this.htmlFileDialog.FileName, description, header, noOfRecords);

            Tracer.LogExit();
        }


        #region EventHandlers

        /// <summary>
        /// Show the export option menu
        /// </summary>
        /// <param name="sender">button</param>
        /// <param name="e">event arguments</param>
        private void btnExport_Click(object sender, System.EventArgs e)
        {
            Tracer.LogEntrace();

            // ContextMenuStrip.Show(Point) takes screen coordinates, so the button-relative point
            // (Width, 0) is converted first. With the 73 px wide button, the menu opens at the
            // button's top right corner.
            this.cmsExportOptions.Show(this.btnExport.PointToScreen(new System.Drawing.Point(this.btnExport.Width, 0)));

            Tracer.LogExit();
        }

        /// <summary>
        /// Save the result as csv file
        /// </summary>
        /// <param name="sender">button</param>
        /// <param name="e">event arguments</param>
        private void cSVToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Tracer.LogEntrace();
            // CSVClick is raised only when the user pressed OK and a file name was chosen.
            // Cancelling leaves nothing to save.
            if (this.csvFileDialog.ShowDialog() == DialogResult.OK && !String.IsNullOrEmpty(this.csvFileDialog.FileName)) this.CSVClick(this);
            Tracer.LogExit();
        }

        /// <summary>
        /// Save the result as excel file
        /// </summary>
        /// <param name="sender">button</param>
        /// <param name="e">event arguments</param>
        private void eXCELToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Tracer.LogEntrace();
            // ExcelClick is raised only on OK with a non-empty file name. The dialog's default
            // extension is xls.
            if (this.excelFileDialog.ShowDialog() == DialogResult.OK && !String.IsNullOrEmpty(this.excelFileDialog.FileName)) this.ExcelClick(this);
            Tracer.LogExit();
        }

        /// <summary>
        /// Save the result as pdf file
        /// </summary>
        /// <param name="sender">button</param>
        /// <param name="e">event arguments</param>
        private void pDFToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Tracer.LogEntrace();

            // PDFClick is raised only on OK with a non-empty file name.
            if (this.pdfFileDialog.ShowDialog() == DialogResult.OK && !String.IsNullOrEmpty(this.pdfFileDialog.FileName)) this.PDFClick(this);

            Tracer.LogExit();
        }

        /// <summary>
        /// Save the result as html file
        /// </summary>
        /// <param name="sender">button</param>
        /// <param name="e">event arguments</param>
        private void htmltoolstripmenuItem_Click(object sender, System.EventArgs e)
        {
            Tracer.LogEntrace();

            // HTMLClick is raised only on OK with a non-empty file name.
            if (this.htmlFileDialog.ShowDialog() == DialogResult.OK && !String.IsNullOrEmpty(this.htmlFileDialog.FileName)) this.HTMLClick(this);

            Tracer.LogExit();
        }

        #endregion
        #endregion

        #region IDisposable Support
        /// <summary>
        /// Clean all the used resources
        /// </summary>
        /// <param name="disposing">yes or no</param>
        protected override void Dispose(bool disposing)
        {
            // Disposing the container also disposes the context menu, which was created with that
            // container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Create and lay out the controls
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Export));
            this.btnExport = new System.Windows.Forms.Button();
            this.csvFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.pdfFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.excelFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.cmsExportOptions = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cSVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.eXCELToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pDFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.htmltoolstripmenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.htmlFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.cmsExportOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnExport
            // 
            this.btnExport.Image = ((System.Drawing.Image)(resources.GetObject("btnExport.Image")));
            this.btnExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExport.Location = new System.Drawing.Point(0, 0);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(73, 23);
            this.btnExport.TabIndex = 8;
            this.btnExport.Text = "Export";
            this.btnExport.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // csvFileDialog
            // 
            this.csvFileDialog.DefaultExt = "csv";
            this.csvFileDialog.Filter = "CSV files (*.csv)|*.csv";
            // 
            // pdfFileDialog
            // 
            this.pdfFileDialog.DefaultExt = "pdf";
            this.pdfFileDialog.Filter = "PDF files (*.pdf)|*.pdf";
            // 
            // excelFileDialog
            // 
            this.excelFileDialog.DefaultExt = "xls";
            this.excelFileDialog.Filter = "Excel files (*.xls)|*.xls";
            // 
            // cmsExportOptions
            // 
            this.cmsExportOptions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cSVToolStripMenuItem,
            this.eXCELToolStripMenuItem,
            this.pDFToolStripMenuItem,
            this.htmltoolstripmenuItem});
            this.cmsExportOptions.Name = "cmsExportOptions";
            this.cmsExportOptions.Size = new System.Drawing.Size(101, 92);
            // 
            // cSVToolStripMenuItem
            // 
            this.cSVToolStripMenuItem.Name = "cSVToolStripMenuItem";
            this.cSVToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.cSVToolStripMenuItem.Text = "CSV";
            this.cSVToolStripMenuItem.Click += new System.EventHandler(this.cSVToolStripMenuItem_Click);
            // 
            // eXCELToolStripMenuItem
            // 
            this.eXCELToolStripMenuItem.Name = "eXCELToolStripMenuItem";
            this.eXCELToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.eXCELToolStripMenuItem.Text = "Excel";
            this.eXCELToolStripMenuItem.Click += new System.EventHandler(this.eXCELToolStripMenuItem_Click);
            // 
            // pDFToolStripMenuItem
            // 
            this.pDFToolStripMenuItem.Name = "pDFToolStripMenuItem";
            this.pDFToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.pDFToolStripMenuItem.Text = "PDF";
            this.pDFToolStripMenuItem.Click += new System.EventHandler(this.pDFToolStripMenuItem_Click);
            // 
            // htmltoolstripmenuItem
            // 
            this.htmltoolstripmenuItem.Name = "htmltoolstripmenuItem";
            this.htmltoolstripmenuItem.Size = new System.Drawing.Size(100, 22);
            this.htmltoolstripmenuItem.Text = "HTML";
            this.htmltoolstripmenuItem.Click += new System.EventHandler(this.htmltoolstripmenuItem_Click);
            // 
            // htmlFileDialog
            // 
            this.htmlFileDialog.Filter = "HTML files (*.html)|*.html";
            // 
            // Export
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnExport);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "Export";
            this.Size = new System.Drawing.Size(73, 23);
            this.cmsExportOptions.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
