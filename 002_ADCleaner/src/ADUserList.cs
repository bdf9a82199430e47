/*
 * Shows a report of directory objects in a grid, with search, column choice, header-name
 * switching, row selection, printing and export. Assigning ReportData runs SetDataInDataGridView
 * and then ProcessSortableList, which resolves the saved column list for MyUserReportType.
 * ShowResultAsCellWrapper then clears the grid, applies the license row cap and fills unbound rows
 * through ShowReportsInDataGridView. MyUserReportType has to be set before ReportData, because the
 * fill is skipped for ReportType.None and every settings lookup is keyed by it. The saved column
 * list in Settings is shared state: ProcessSortableList, the Add/Remove Columns dialog and both
 * header-format switches write it, and every fill reads it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.DirectoryServices;
using ADCleanerLibrary;
using ADCleaner.BackGroundWorker;
using System.Drawing.Printing;
using System.Linq;
using ElreVan;
using ElreVan.Utilities;

namespace ADCleaner
{
    public class ADUserList : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Only stored and returned through IsInitialized; nothing in this control reads it.
        /// </summary>
        private bool isInitialized = false;
        /// <summary>
        /// The property indicates that the control is already initialized or not
        /// True is the property is set to true.
        /// </summary>
        public bool IsInitialized
        {
            get
            {
                return isInitialized;
            }
            set
            {
                isInitialized = value;
            }
        }

        /// <summary>
        /// Stored and exposed through Scope only; no member here reads it.
        /// </summary>
        private DirectoryEntry scope;
        /// <summary>
        /// Used only to word the license-limit message in ShowResultAsCellWrapper, where "(s)" is
        /// appended to its text.
        /// </summary>
        public ObjectType objectType;
        public DirectoryEntry Scope
        {
            get { return scope; }
            set { scope = value; }
        }

        /// <summary>
        /// Get the property of progress bar.
        /// </summary>
        public ToolStripProgressBar MyProgressBar
        {
            // The progress bar starts hidden, as set in InitializeComponent.
            get { return tsProgressBar1; }
        }
      
        /// <summary>
        /// Get the property of statusbar
        /// </summary>
        public ToolStripStatusLabel StatusLabel
        {
            get { return this.tsStatusLabel; }
        }

        private UserControl currentReportControl;
        /// <summary>
        /// Starts as an empty instance so ReportData does not return null before a report is
        /// assigned.
        /// </summary>
        private ReportDetailedData list = new ReportDetailedData();
        private ReportType userReportType;

        /// <summary>
        /// Constructor of the class
        /// </summary>
        public ADUserList()
        {
            InitializeComponent();
        }

        public UserControl CurrentReportControl
        {
            get { return currentReportControl; }
            // Clearing the columns here makes the next fill rebuild them for the new report
            // control.
            set 
            { 
                currentReportControl = value;
                dataGridView2.Columns.Clear();
            }
        }

        public ReportDetailedData ReportData
        {
            get { return list; }
            set
            {
                // A null assignment is ignored, and the previous data and grid contents stay.
                if (value != null)
                {
                    list = value;
                    // The DataSource is detached first because rows are later created with
                    // Rows.Add, which only works while the grid is unbound.
                    dataGridView2.DataSource = null;
                    SetDataInDataGridView(value.data);
                }
            }
        }



        /// <summary>
        /// Very first method ,called when we want to show report in UI, this method passes the report data
        /// to the processing of the sortable list
        /// </summary>
        private void SetDataInDataGridView(object data)
        {
            Tracer.LogEntrace();
            // Nothing is drawn while the report type is None, since column settings and attribute
            // lists are keyed by it, and the grid keeps its old content.
            if (!this.MyUserReportType.Equals(ReportType.None))
                ProcessSortableList(data);
            Tracer.LogExit();
        }

        /// <summary>
        /// Method which does all the processing for sortable list
        /// </summary>
        public void ProcessSortableList(object data)
        {
            Tracer.LogEntrace();


            List<Dictionary<string, DataGridViewCellWrapper>> tableInformation = new List<Dictionary<string, DataGridViewCellWrapper>>();
            List<object> objArrOfWrapper = ReportDataProcesser.GetListOfWrapper(data);
            List<string> selectedAttributes = new List<string>();
            // The saved column list for this report type is used as it is. When none is saved,
            // every attribute known for the type becomes the selection and is persisted, so later
            // fills and the Add/Remove Columns dialog start from that list.
            selectedAttributes = Settings.GetSelectedColumns(this.MyUserReportType).ToList();
            if (selectedAttributes.Count == 0)
            {
                selectedAttributes = AttributesHandler.AttributesWithInformation(this.MyUserReportType).Keys.ToList();
                Settings.SaveSelectedColumns(this.MyUserReportType, selectedAttributes);
            }
            // colNames pairs each selected attribute with its information, and
            // ConvertSortableListForUI uses it to turn data into one dictionary per row, keyed by
            // the column name of the cell each value fills.
            Dictionary<string, AttributeInformation> colNames = AttributesHandler.SelectedAttToAttWithInfo(selectedAttributes, this.MyUserReportType);
            tableInformation = ReportDataProcesser.ConvertSortableListForUI(data, colNames);
            // The columns are built from the same selectedAttributes list, so their names match
            // the dictionary keys that ShowReportsInDataGridView uses to address cells.
            DataGridViewColumn[] dataGridViewColumn = ReportDataProcesser.GetDataGridColumns(selectedAttributes);



            ShowResultAsCellWrapper(dataGridViewColumn, tableInformation, objArrOfWrapper);

            Tracer.LogExit();
        }

        private void ShowResultAsCellWrapper(DataGridViewColumn[] dataGridViewColumn, List<Dictionary<string, DataGridViewCellWrapper>> records, List<object> objArrOfWrapper)
        {
            // Example: the license check passes, the license is not unlimited, NoOfLicenses is 50
            // and 120 records arrive, so isFullReport becomes false, the message is shown and only
            // 50 rows are added. When the check fails, isFullReport stays true and every record is
            // shown, but the SelectObject column is locked and only the first row is checked.
            Tracer.LogEntrace(records.Count);
            dataGridView2.Columns.Clear();
            dataGridView2.Rows.Clear();
            string exceptionDescription;
            bool isLicenseSatisfyUesrsCount = LicenseUtil.CheckLicense(out exceptionDescription);
            bool isFullReport = true;
            int objectsCount = 0;
            // The cap applies only when the license check passes and the license is limited;
            // otherwise objectsCount stays 0 and isFullReport stays true.
            if (isLicenseSatisfyUesrsCount && !LicenseUtil.IsUnlimitedLicense)
            {
                objectsCount = LicenseUtil.NoOfLicenses;
                if (records.Count > objectsCount)
                {
                    isFullReport = false;
                    ObjectType licensedObjectType;
                    // The out value of GetLicensedScopeName is not used; only the returned name
                    // goes into the message.
                    string generalMsg = String.Format("Only {0} " + objectType + "(s) are displayed in report due to license restriction. " +
                        "To view all objects in " + AllDeletePolicy.GetLicensedScopeName(out licensedObjectType) + ", please obtain " + objectType +
                        "(s) license to view all " + objectType + "(s).", objectsCount);
                    MessageBox.Show(generalMsg, "License Information", MessageBoxButtons.OK, MessageBoxIcon.Information);


                }
            }
            // When either list is empty, the grid is left cleared with no columns and the status
            // label keeps its old text.
            if ((records.Count > 0) && (objArrOfWrapper.Count > 0))
            {

                // Columns are added only after the clear above, so one grid never holds columns
                // from two fills.
                dataGridView2.Columns.AddRange(dataGridViewColumn);
                ShowReportsInDataGridView(records, objArrOfWrapper, isFullReport, objectsCount);
                // On a failed license check the SelectObject column is locked and row 0 is
                // pre-checked. This happens after the rows are filled, so exactly one object
                // starts out selected.
                if (!isLicenseSatisfyUesrsCount)
                {
                    //this is first checkbox column
                    dataGridView2.Columns["SelectObject"].ReadOnly = true;
                    if (dataGridView2.Rows.Count > 0)
                        dataGridView2.Rows[0].Cells["SelectObject"].Value = true;
                }
                // Runs after the columns and rows exist, so it counts the visible columns of this
                // fill.
                SetColumnSize();
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// The third parameter gets isFullReport from the caller. When it is true, records.Count
        /// rows are created; otherwise objectsCount rows are created and both loops stop at that
        /// count. The n-th wrapper goes into the "Wrapper" cell of the n-th row, so records and
        /// objArrOfWrapper must be in the same order. Cells are addressed by column name, so the
        /// grid needs columns named "SelectObject" and "Wrapper" plus one for every dictionary key,
        /// or the cell indexer throws.
        /// </summary>
        private void ShowReportsInDataGridView(List<Dictionary<string, DataGridViewCellWrapper>> records, List<object> objArrOfWrapper, 
            bool isLicenseSatisfyUesrsCount, int objectsCount)
        {
            if (isLicenseSatisfyUesrsCount)
                dataGridView2.Rows.Add(records.Count); //Rows are added first because add method works with only unbound mode.
            else
                dataGridView2.Rows.Add(objectsCount);
            int rowCounter = 0;
            foreach (Dictionary<string, DataGridViewCellWrapper> dicData in records)
            {
                foreach (KeyValuePair<string, DataGridViewCellWrapper> kvp in dicData)
                    dataGridView2.Rows[rowCounter].Cells[kvp.Key].Value = kvp.Value;
                // The checkbox of each filled row is made editable one cell at a time.
                dataGridView2.Rows[rowCounter].Cells["SelectObject"].ReadOnly = false;
                rowCounter++;
                if (!isLicenseSatisfyUesrsCount && (rowCounter >= objectsCount))
                {
                    break;
                }
            }

            int rIndex = 0;
            foreach (object o in objArrOfWrapper)
            {
                dataGridView2.Rows[rIndex].Cells["Wrapper"].Value = o;
                rIndex++;
                if (!isLicenseSatisfyUesrsCount && (rIndex >= objectsCount))
                {
                    break;
                }
            }
            // Counts the rows actually added, so under the license cap it shows the capped number,
            // for example "Results: 50".
            StatusLabel.Text = "Results: " + dataGridView2.Rows.Count;
        }

        /// <summary>
        /// Get and set the type of report which is using this control
        /// </summary>
        public ReportType MyUserReportType
        {
            get { return this.userReportType; }
            set
            {
                // Clearing the search box here fires tbSearch_TextChanged when the text actually
                // changes, which disables the search button and resets it to "Search".
                this.userReportType = value;
                tbSearch.Text = string.Empty;
            }
        }
       
        private void SetColumnSize()
        {
            // Spreads the grid width over the visible columns only when 1 to 9 are visible; with 0
            // or with 10 or more, widths stay as they are. Example: a width of 884 with 4 visible
            // columns gives colWidth 221 and adjustedPixel (221 - 25) / 4 = 49, so each text
            // column gets 270 pixels. Checkbox columns keep their own width but still count in the
            // divisor.
            Tracer.LogEntrace();
            dataGridView2.DefaultCellStyle.WrapMode = DataGridViewTriState.False;
            dataGridView2.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            dataGridView2.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            int numOfVisibleCols = 0;
            foreach (DataGridViewColumn column in dataGridView2.Columns)
                if (column.Visible)
                    numOfVisibleCols++;
            int colWidth = 0;
            if ((numOfVisibleCols > 0) && (numOfVisibleCols < 10))
            {
                colWidth = dataGridView2.Width / numOfVisibleCols;
                int adjustedPixel = (colWidth - 25) / numOfVisibleCols;
                foreach (DataGridViewColumn col in dataGridView2.Columns)
                {
                    if (!col.GetType().Equals(typeof(DataGridViewCheckBoxColumn)))
                        if (col.Visible)
                            col.Width = (colWidth + adjustedPixel);
                }
            }

            Tracer.LogExit();

        }

        private void Find()
        {
            // Toggles on the button caption. "Search" hides every row where no cell's ToString
            // contains the search text and then switches the button to "Show All"; any other
            // caption shows all rows again, restores "Search" and clears the box. The match is
            // String.Contains, which is ordinal and case-sensitive, so "smi" matches "smith" but
            // not "Smith".
            Tracer.LogEntrace();
            this.Cursor = Cursors.WaitCursor;
            if (btSearch.Text.Equals("Search"))
            {
                //currencyManager1 is used to suppress changes while hide and show rows
                CurrencyManager currencyManager1 = null;
                // A CurrencyManager is fetched only when the grid is data-bound; in the unbound
                // mode filled by ShowReportsInDataGridView it stays null and rows are hidden
                // directly.
                if (dataGridView2.DataSource != null)
                    currencyManager1 = (CurrencyManager)BindingContext[dataGridView2.DataSource];
                foreach (DataGridViewRow row in dataGridView2.Rows)
                {
                    bool isInSearchingSpace = false;
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        if (cell.Value != null)
                            if (cell.Value.ToString().Contains(this.tbSearch.Text))
                            {
                                isInSearchingSpace = true;
                                break;
                            }
                    }
                    if (!isInSearchingSpace)
                    {
                        // In a bound grid, WinForms will not hide the row at the currency
                        // manager's current position, so binding is suspended around each hide.
                        if(currencyManager1 != null)
                            currencyManager1.SuspendBinding();
                        row.Visible = false;
                        if (currencyManager1 != null)
                            currencyManager1.ResumeBinding();
                    }
                }
                this.Cursor = Cursors.Default;
                btSearch.Text = "Show All";
                btSearch.Image = global::ADCleaner.Properties.Resources.view_delete;
            }
            else
            {
                foreach (DataGridViewRow row in dataGridView2.Rows)
                    row.Visible = true;
                this.Cursor = Cursors.Default;
                btSearch.Text = "Search";
                btSearch.Image = global::ADCleaner.Properties.Resources.view1;
                tbSearch.Text = string.Empty;
            }
            Tracer.LogExit();

        }
        ///<summary>
        /// Event Handler for Add/Remove Columns button, it checks that a report type is set for this user list control
        /// and then calls AddOrRemoveColumnOperation
        /// </summary>
        private void AddRemoveColumn_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // Without a report type there is no column list to edit.
            if (this.userReportType == ReportType.None)
                return;
            AddOrRemoveColumnOperation();
            Tracer.LogExit();
        }
        private void ReGenerateReport()
        {
            // Calls a method named GenerateReport on CurrentReportControl through reflection,
            // passing the report type and two true flags. The control must be set and must expose
            // a method that accepts those arguments, or InvokeMember throws.
            Tracer.LogEntrace();
            Type reportType = currentReportControl.GetType();
            reportType.InvokeMember("GenerateReport", BindingFlags.InvokeMethod,
               null, currentReportControl, new object[] { this.userReportType, true,true });
            
            Tracer.LogExit();
        }

        /// <summary>
        /// Method for Add or remove columns in report
        /// </summary>
        private void AddOrRemoveColumnOperation()
        {
            Tracer.LogEntrace();

            List<string> presentColumns = new List<string>();

            presentColumns = Settings.GetSelectedColumns(this.MyUserReportType).ToList();
            if (presentColumns.Count == 0)
                presentColumns = AttributesHandler.AttributesWithInformation(this.MyUserReportType).Keys.ToList();
            // The dialog is seeded directly from the saved settings, and the last argument is its
            // explanatory caption.
            AddRemoveColumn form = new AddRemoveColumn(Settings.GetSelectedColumns(this.userReportType).ToList(), this.userReportType,
                true, "Selected Columns", "Available Columns", "Selected columns will be displayed in the <Report Type> generated.");
            DialogResult result = form.ShowDialog(this);
            // Settings are saved and the report regenerated only on OK; cancelling leaves the
            // columns untouched.
            if (result == DialogResult.OK)
            {
                Settings.SaveSelectedColumns(this.userReportType, form.selectedColumns);
                ReGenerateReport();
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// btPrint click event handler, send Report for printing, first make pageSetup form visible to set page settings
        /// and then show printPreview form
        /// </summary>
        private void btPrint_Click(object sender, System.EventArgs e)
        {
            Tracer.LogEntrace();
            // RowCount includes rows hidden by a search, so printing is allowed even when every
            // row is filtered out; the print window opens modally.
            if (this.dataGridView2.RowCount > 0)
            {
                ADCleaner.BackGroundWorker.PrintReport form = new PrintReport(ReportData.reportDescription, MyUserReportType, dataGridView2);
                form.Text = "Print Report";
                form.ShowDialog();
            }
            else
                MessageBox.Show("There are no records to display.", "No Records Found", MessageBoxButtons.OK, MessageBoxIcon.Information);
            Tracer.LogExit();
        }
      
        /// <summary>
        /// Event handler for CSV click, Export Manager spawns backGroundWorker to export report
        /// </summary>
        private void export1_CSVClick(Export sender)
        {
            Tracer.LogEntrace();
            if (!CheckIsEmptyReport())
            {
                // The export window opens modeless with Show, so the user can keep working with
                // the grid while it runs.
                ExportReport form = new ExportReport(sender, ReportData.reportDescription, MyUserReportType, dataGridView2, ExportOption.CSV);
                form.Text = "Export to CSV";
                form.Show();
            }
            Tracer.LogExit();
        }
     
        /// <summary>
        /// Export event handler for PDF format, Export Manager spawns backGroundWorker to export report
        /// </summary>
        private void export1_PDFClick(Export sender)
        {
            Tracer.LogEntrace();
            if (!CheckIsEmptyReport())
            {
                ExportReport form = new ExportReport(sender, ReportData.reportDescription, MyUserReportType, dataGridView2, ExportOption.PDF);
                form.Text = "Export to PDF";
                form.Show();
            }
            Tracer.LogExit();
        }

        /// <summary>
        ///  Export event handler for Excel format, Export Manager spawns backGroundWorker to export report
        /// </summary>
        private void export1_ExcelClick(Export sender)
        {
            Tracer.LogEntrace();
            if (!CheckIsEmptyReport())
            {
                ExportReport form = new ExportReport(sender, ReportData.reportDescription, MyUserReportType,
                    dataGridView2, ExportOption.EXCEL);
                form.Text = "Export to Excel";
                form.Show();
            }
            Tracer.LogExit();
        }
        /// <summary>
        ///  Export event handler for HTML format, Export Manager spawns backGroundWorker to export report
        /// </summary>
        private void export1_HTMLClick(Export sender)
        {
            Tracer.LogEntrace();
            if (!CheckIsEmptyReport())
            {
                ExportReport form = new ExportReport(sender, ReportData.reportDescription, MyUserReportType, dataGridView2, ExportOption.HTML);
                form.Text = "Export to HTML";
                form.Show();
            }
            Tracer.LogExit();
        }
        private bool CheckIsEmptyReport()
        {
            // Returns true and shows a message when the grid has no rows; like btPrint_Click, it
            // counts hidden rows too.
            if (this.dataGridView2.RowCount <= 0)
            {
                MessageBox.Show("There are no records to display.", "No Records Found", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }
            return false;
        }
        /// <summary>
        /// visible or invisible rows according to searching criteria
        /// </summary>
        private void btSearch_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            Find();
            Tracer.LogExit();
        }
        /// <summary>
        /// reverse the mapping control is using
        /// </summary>
        private void ShiftToSchemaFormat()
        {
            // Renames text-box column headers from display names to schema names, using the
            // attribute table keyed by header text. Custom-defined attributes and headers not
            // found in the table keep their text. Checkbox and other non-text columns are left out
            // of the header list, so it holds only the text columns in grid order.
            Tracer.LogEntrace();
            List<string> headers = new List<string>();
            Dictionary<string,AttributeInformation> Att = AttributesHandler.AttributesWithInformation(this.MyUserReportType);
            foreach (DataGridViewColumn column in dataGridView2.Columns)
                if (column.GetType().Equals(typeof(DataGridViewTextBoxColumn)))
                    if (Att.Keys.Contains(column.HeaderText))
                    {
                        if (!Att[column.HeaderText].IsCustomdefined)
                        {
                            string schemaName = Att[column.HeaderText].SchemaAttribute;
                            column.HeaderText = schemaName;
                            headers.Add(schemaName);
                        }
                        else
                            headers.Add(column.HeaderText);

                    }
                    else
                        headers.Add(column.HeaderText);
            // The renamed list becomes the saved column selection only when the grid has rows;
            // with none, headers change on screen but settings are not written.
            if (dataGridView2.Rows.Count > 0)
                Settings.SaveSelectedColumns(userReportType, headers);
            Tracer.LogExit();
        }

        /// <summary>
        /// apply mapping according what control is using
        /// </summary>
        private void ShiftToDisplayFormat()
        {
            Tracer.LogEntrace();
            List<string> headers = new List<string>();
            // Works the other way from ShiftToSchemaFormat: headers found in the mapping table
            // that are not custom-defined take the mapped display name, and the list is saved
            // under the same rows-present rule.
            Dictionary<string,MappingInformation> MapTable = AttributesHandler.MappingWithInformation(this.userReportType);
            
            foreach (DataGridViewColumn column in dataGridView2.Columns)
                if (column.GetType().Equals(typeof(DataGridViewTextBoxColumn)))
                    if (MapTable.Keys.Contains(column.HeaderText))
                    {
                        if (!MapTable[column.HeaderText].IsCustomdefined)
                        {

                            string dispName = MapTable[column.HeaderText].Mapping;
                            column.HeaderText = dispName;
                            headers.Add(dispName);
                        }
                        else
                            headers.Add(column.HeaderText);


                    }
                    else
                        headers.Add(column.HeaderText);
            if (dataGridView2.Rows.Count > 0)
                Settings.SaveSelectedColumns(userReportType, headers);
            Tracer.LogExit();
        }

        /// <summary>
        /// Method to set selection(determine which checkbox is checked or not) for backGroundWorkers
        /// </summary>
        public List<object> SelectedRowData
        {
            // Delegates to DataGridViewHelper with this grid to collect the wrapper objects of
            // checked rows.
            get { return DataGridViewHelper.GetSelectedRowWrapper(dataGridView2); }
        }

        /// <summary>
        /// select all items
        /// </summary>
        private void lbAll_Click_1(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            string exceptionDescription;
            // With a valid license, only visible rows are checked, so after a search only the
            // matching rows become selected. When the check fails, the description picks the
            // message: that exact text, ignoring case, gets a fixed note, and any other text is
            // shown as returned.
            if (LicenseUtil.CheckLicense(out exceptionDescription))
            {
                for (int i = 0; i < dataGridView2.RowCount; i++)
                    if (dataGridView2.Rows[i].Visible)
                        dataGridView2.Rows[i].Cells["SelectObject"].Value = true;
            }
            else if (exceptionDescription.Equals("Invalid or inactive licenses.", StringComparison.CurrentCultureIgnoreCase))
            {
                Tracer.Log("License Key is empty or invalid");
                MessageBox.Show("No license key is provided so you only can select list of users upto the licensed count.",
                    "License Information",MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            
            else
            {
                Tracer.Log(exceptionDescription);
                MessageBox.Show(exceptionDescription, "License Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// deselect all items
        /// </summary>
        private void lbNone_Click_1(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            string exceptionDescription;
            // Works like lbAll_Click_1 but sets false; when the license check fails, nothing is
            // cleared and a message is shown instead.
            if (LicenseUtil.CheckLicense(out exceptionDescription))
            {
                for (int i = 0; i < dataGridView2.RowCount; i++)
                    if (dataGridView2.Rows[i].Visible)
                        dataGridView2.Rows[i].Cells["SelectObject"].Value = false;
            }
            else if (exceptionDescription.Equals(string.Empty, StringComparison.CurrentCultureIgnoreCase))
               MessageBox.Show("No license key is provided so you only can select list of computers upto the licensed count.",
                   "License Information",MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                MessageBox.Show(exceptionDescription, "License Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            Tracer.LogExit();
        }

        private void cbChangeFormat_CheckedChanged_1(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // Checked shows display names and unchecked shows schema names; each switch rewrites
            // the headers and may resave the column list.
            if (this.cbChangeFormat.Checked)
                ShiftToDisplayFormat();
            else if(!this.cbChangeFormat.Checked)
                ShiftToSchemaFormat();
            Tracer.LogExit();
        }

        private void tbSearch_TextChanged(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // An empty box disables the search button and puts it back into "Search" mode with its
            // matching image.
            if (string.IsNullOrEmpty(tbSearch.Text))
            {
                btSearch.Enabled = false;
                btSearch.Text = "Search";
                btSearch.Image = global::ADCleaner.Properties.Resources.view1;
            }
            else
                btSearch.Enabled = true;
            Tracer.LogExit();
        }

        private void tbSearch_KeyDown(object sender, KeyEventArgs e)
        {
            Tracer.LogEntrace();
            // Enter runs Find only when there is text; because Find toggles, a second Enter shows
            // all rows again.
            if (e.KeyCode == Keys.Return)
                if (!string.IsNullOrEmpty(this.tbSearch.Text))
                    this.Find();
            Tracer.LogExit();
        }

        private void dataGridView2_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            string exceptionDescription;
            // Reacts only while the license check fails and the click lands in column 0, the
            // checkbox column, and then only shows a message. The lock itself comes from
            // ShowResultAsCellWrapper making SelectObject read-only.
            if (!LicenseUtil.CheckLicense(out exceptionDescription))
            {
                if (e.ColumnIndex == 0)
                {
                    if (exceptionDescription.Equals(string.Empty, StringComparison.InvariantCultureIgnoreCase))
                    {
                        Tracer.Log("License Key is empty or invalid");
                        MessageBox.Show("No license key is provided so you only can select list of users upto the licensed count.",
                            "License Information",MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        Tracer.Log(exceptionDescription);
                        MessageBox.Show(exceptionDescription, "License Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource userPrincipalBindingSource;
        private System.Windows.Forms.ContextMenuStrip cmsExportOptions;
        private System.Windows.Forms.ToolStripMenuItem pDFToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem excelToolStripMenuItem;
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.TextBox tbSearch;
        private System.Windows.Forms.Button btPrint;
        private System.Windows.Forms.ToolStripMenuItem cSVToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip cmsSelect;
        private System.Windows.Forms.ToolStripMenuItem toolstripAll;
        private System.Windows.Forms.ToolStripMenuItem toolStripNone;
        private Export export1;
        private System.Windows.Forms.Button btSearch;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel tsStatusLabel;
        private System.Windows.Forms.ToolStripProgressBar tsProgressBar1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.CheckBox cbChangeFormat;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
        private System.Windows.Forms.Panel panel2;
        public System.Windows.Forms.DataGridView dataGridView2;
        private System.Windows.Forms.Label lbAll;
        private System.Windows.Forms.Label lbNone;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components created by the designer are released only on explicit disposal.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a three-row table: a 30-pixel toolbar row, the grid filling the middle and a
        /// 30-pixel status row, with the right-hand toolbar flowing right to left. It also
        /// subscribes every event handler used above, so renaming a handler means changing its
        /// subscription here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ADUserList));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.button8 = new System.Windows.Forms.Button();
            this.tbSearch = new System.Windows.Forms.TextBox();
            this.cmsExportOptions = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.excelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pDFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cSVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsSelect = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolstripAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripNone = new System.Windows.Forms.ToolStripMenuItem();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tsStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.lbAll = new System.Windows.Forms.Label();
            this.lbNone = new System.Windows.Forms.Label();
            this.cbChangeFormat = new System.Windows.Forms.CheckBox();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this.btPrint = new System.Windows.Forms.Button();
            this.btSearch = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.dataGridView2 = new System.Windows.Forms.DataGridView();
            this.userPrincipalBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.export1 = new Export();
            this.cmsExportOptions.SuspendLayout();
            this.cmsSelect.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.userPrincipalBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // button8
            // 
            this.button8.Location = new System.Drawing.Point(432, 3);
            this.button8.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(140, 23);
            this.button8.TabIndex = 14;
            this.button8.Text = "Add/Remove Columns";
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += new System.EventHandler(this.AddRemoveColumn_Click);
            // 
            // tbSearch
            // 
            this.tbSearch.Location = new System.Drawing.Point(61, 5);
            this.tbSearch.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.Size = new System.Drawing.Size(172, 20);
            this.tbSearch.TabIndex = 11;
            this.tbSearch.TextChanged += new System.EventHandler(this.tbSearch_TextChanged);
            this.tbSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbSearch_KeyDown);
            // 
            // cmsExportOptions
            // 
            this.cmsExportOptions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.excelToolStripMenuItem,
            this.pDFToolStripMenuItem,
            this.cSVToolStripMenuItem});
            this.cmsExportOptions.Name = "cmsExportOptions";
            this.cmsExportOptions.ShowImageMargin = false;
            this.cmsExportOptions.Size = new System.Drawing.Size(75, 70);
            // 
            // excelToolStripMenuItem
            // 
            this.excelToolStripMenuItem.Name = "excelToolStripMenuItem";
            this.excelToolStripMenuItem.Size = new System.Drawing.Size(74, 22);
            this.excelToolStripMenuItem.Text = "Excel";
            // 
            // pDFToolStripMenuItem
            // 
            this.pDFToolStripMenuItem.Name = "pDFToolStripMenuItem";
            this.pDFToolStripMenuItem.Size = new System.Drawing.Size(74, 22);
            this.pDFToolStripMenuItem.Text = "PDF";
            // 
            // cSVToolStripMenuItem
            // 
            this.cSVToolStripMenuItem.Name = "cSVToolStripMenuItem";
            this.cSVToolStripMenuItem.Size = new System.Drawing.Size(74, 22);
            this.cSVToolStripMenuItem.Text = "CSV";
            // 
            // cmsSelect
            // 
            this.cmsSelect.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolstripAll,
            this.toolStripNone});
            this.cmsSelect.Name = "cmsSelect";
            this.cmsSelect.ShowImageMargin = false;
            this.cmsSelect.Size = new System.Drawing.Size(75, 48);
            // 
            // toolstripAll
            // 
            this.toolstripAll.Name = "toolstripAll";
            this.toolstripAll.Size = new System.Drawing.Size(74, 22);
            this.toolstripAll.Text = "All";
            // 
            // toolStripNone
            // 
            this.toolStripNone.Name = "toolStripNone";
            this.toolStripNone.Size = new System.Drawing.Size(74, 22);
            this.toolStripNone.Text = "None";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35.31469F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 64.68531F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel3, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(884, 645);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // panel1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.panel1, 2);
            this.panel1.Controls.Add(this.statusStrip1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 615);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(884, 30);
            this.panel1.TabIndex = 3;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsProgressBar1,
            this.tsStatusLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 8);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.statusStrip1.Size = new System.Drawing.Size(884, 22);
            this.statusStrip1.TabIndex = 3;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tsStatusLabel
            // 
            this.tsStatusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tsStatusLabel.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
            this.tsStatusLabel.Name = "tsStatusLabel";
            this.tsStatusLabel.Size = new System.Drawing.Size(0, 17);
            this.tsStatusLabel.Visible = false;
            // 
            // tsProgressBar1
            // 
            this.tsProgressBar1.Name = "tsProgressBar1";
            this.tsProgressBar1.Size = new System.Drawing.Size(100, 16);
            this.tsProgressBar1.Visible = false;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this.label1);
            this.flowLayoutPanel2.Controls.Add(this.lbAll);
            this.flowLayoutPanel2.Controls.Add(this.lbNone);
            this.flowLayoutPanel2.Controls.Add(this.cbChangeFormat);
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(312, 30);
            this.flowLayoutPanel2.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 7);
            this.label1.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Select:";
            // 
            // lbAll
            // 
            this.lbAll.AutoSize = true;
            this.lbAll.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbAll.Location = new System.Drawing.Point(49, 7);
            this.lbAll.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lbAll.Name = "lbAll";
            this.lbAll.Size = new System.Drawing.Size(21, 13);
            this.lbAll.TabIndex = 4;
            this.lbAll.Text = "All";
            this.lbAll.Click += new System.EventHandler(this.lbAll_Click_1);
            // 
            // lbNone
            // 
            this.lbNone.AutoSize = true;
            this.lbNone.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbNone.Location = new System.Drawing.Point(76, 7);
            this.lbNone.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lbNone.Name = "lbNone";
            this.lbNone.Size = new System.Drawing.Size(33, 13);
            this.lbNone.TabIndex = 5;
            this.lbNone.Text = "None";
            this.lbNone.Click += new System.EventHandler(this.lbNone_Click_1);
            // 
            // cbChangeFormat
            // 
            this.cbChangeFormat.AutoSize = true;
            this.cbChangeFormat.Location = new System.Drawing.Point(115, 7);
            this.cbChangeFormat.Margin = new System.Windows.Forms.Padding(3, 7, 3, 3);
            this.cbChangeFormat.Name = "cbChangeFormat";
            this.cbChangeFormat.Size = new System.Drawing.Size(160, 17);
            this.cbChangeFormat.TabIndex = 2;
            this.cbChangeFormat.Text = "Show Display Names";
            this.cbChangeFormat.UseVisualStyleBackColor = true;
            this.cbChangeFormat.CheckedChanged += new System.EventHandler(this.cbChangeFormat_CheckedChanged_1);
            // 
            // flowLayoutPanel3
            // 
            this.flowLayoutPanel3.Controls.Add(this.button8);
            this.flowLayoutPanel3.Controls.Add(this.export1);
            this.flowLayoutPanel3.Controls.Add(this.btPrint);
            this.flowLayoutPanel3.Controls.Add(this.btSearch);
            this.flowLayoutPanel3.Controls.Add(this.tbSearch);
            this.flowLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel3.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel3.Location = new System.Drawing.Point(312, 0);
            this.flowLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            this.flowLayoutPanel3.Size = new System.Drawing.Size(572, 30);
            this.flowLayoutPanel3.TabIndex = 5;
            // 
            // btPrint
            // 
            this.btPrint.Image = ((System.Drawing.Image)(resources.GetObject("btPrint.Image")));
            this.btPrint.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btPrint.Location = new System.Drawing.Point(301, 3);
            this.btPrint.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.btPrint.Name = "btPrint";
            this.btPrint.Size = new System.Drawing.Size(52, 23);
            this.btPrint.TabIndex = 15;
            this.btPrint.Text = "Print";
            this.btPrint.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btPrint.UseVisualStyleBackColor = true;
            this.btPrint.Click += new System.EventHandler(this.btPrint_Click);
            // 
            // btSearch
            // 
            this.btSearch.Enabled = false;
            this.btSearch.Image = global::ADCleaner.Properties.Resources.view1;
            this.btSearch.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btSearch.Location = new System.Drawing.Point(236, 3);
            this.btSearch.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.btSearch.Name = "btSearch";
            this.btSearch.Size = new System.Drawing.Size(62, 23);
            this.btSearch.TabIndex = 17;
            this.btSearch.Text = "Search";
            this.btSearch.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btSearch.UseVisualStyleBackColor = true;
            this.btSearch.Click += new System.EventHandler(this.btSearch_Click);
            // 
            // panel2
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.panel2, 2);
            this.panel2.Controls.Add(this.dataGridView2);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 30);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(884, 585);
            this.panel2.TabIndex = 6;
            // 
            // dataGridView2
            // 
            this.dataGridView2.AllowUserToAddRows = false;
            this.dataGridView2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView2.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView2.Location = new System.Drawing.Point(0, 0);
            this.dataGridView2.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.dataGridView2.Name = "dataGridView2";
            this.dataGridView2.RowHeadersVisible = false;
            this.dataGridView2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView2.Size = new System.Drawing.Size(884, 585);
            this.dataGridView2.TabIndex = 1;
            this.dataGridView2.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView2_CellContentClick);
            // 
            // export1
            // 
            this.export1.Location = new System.Drawing.Point(356, 3);
            this.export1.Margin = new System.Windows.Forms.Padding(3, 3, 0, 0);
            this.export1.Name = "export1";
            this.export1.Size = new System.Drawing.Size(73, 23);
            this.export1.TabIndex = 1;
            this.export1.HTMLClick += new Export.ExportEventHandler(this.export1_HTMLClick);
            this.export1.PDFClick += new Export.ExportEventHandler(this.export1_PDFClick);
            this.export1.ExcelClick += new Export.ExportEventHandler(this.export1_ExcelClick);
            this.export1.CSVClick += new Export.ExportEventHandler(this.export1_CSVClick);
            // 
            // ADUserList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ADUserList";
            this.Size = new System.Drawing.Size(884, 645);
            this.cmsExportOptions.ResumeLayout(false);
            this.cmsSelect.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.flowLayoutPanel3.ResumeLayout(false);
            this.flowLayoutPanel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.userPrincipalBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
