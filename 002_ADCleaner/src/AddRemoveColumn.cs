using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ElreVan.Utilities;

namespace ADCleaner
{
    /// <summary>
    /// Lets the user choose the columns of a report: the available columns on the left, the
    /// chosen ones on the right. Read selectedColumns after ShowDialog returns OK.
    /// </summary>
    public partial class AddRemoveColumn : Form
    {
        /// <summary>
        /// The chosen columns in the order shown; set when the dialog closes with OK.
        /// </summary>
        public List<string> selectedColumns;

        private ReportType reportType;
        private bool isDisplayFormat;

        /// <summary>
        /// columns are the columns chosen so far. With isDisplayFormat the available columns of the
        /// report table are listed by their display names, else by their schema attributes; "All
        /// attributes" lists every attribute of the schema class. In note, "&lt;Report Type&gt;" is
        /// replaced by the description of reportType.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AddRemoveColumn(List<string> columns, ReportType reportType, bool isDisplayFormat, string selectedCaption, string availableCaption, string note)
        {
            Tracer.LogEntrace(columns.Count, reportType, isDisplayFormat, selectedCaption, availableCaption, note);
            InitializeComponent();
            this.reportType = reportType;
            this.isDisplayFormat = isDisplayFormat;
            lbSelected.Text = selectedCaption;
            lbAvailable.Text = availableCaption;
            string description;
            lbNote.Text = ReportBase.ReportDescriptions.TryGetValue(reportType, out description) ? note.Replace("<Report Type>", description) : note;
            lbxSelected.Items.AddRange(columns.ToArray());
            FillAvailableColumns();
            Tracer.LogExit();
        }

        /// <summary>
        /// The columns in the right-hand list.
        /// </summary>
        private List<string> GetListedColumns()
        {
            Tracer.LogEntrace();
            List<string> columns = new List<string>();
            foreach (object item in lbxSelected.Items)
                columns.Add(item.ToString());
            Tracer.LogExit(columns.Count);
            return columns;
        }

        /// <summary>
        /// Lists the columns that the right-hand list does not hold yet.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillAvailableColumns()
        {
            Tracer.LogEntrace(cbAllAttributes.Checked);
            List<string> available;
            if (cbAllAttributes.Checked)
            {
                try
                {
                    available = AttributesHandler.GetSchemaPlusFormat(GetListedColumns(), reportType);
                }
                catch (Exception ex)
                {
                    // The schema class could not be read; the report table stays listed.
                    Tracer.LogException(ex);
                    MessageBox.Show(ex.Message, "All Attributes", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    cbAllAttributes.Checked = false;
                    return;
                }
            }
            else if (isDisplayFormat)
                available = AttributesHandler.GetDisplayFormat(GetListedColumns(), reportType);
            else
                available = AttributesHandler.GetRemainSchema(GetListedColumns(), reportType);
            lbxAvailable.Items.Clear();
            lbxAvailable.Items.AddRange(available.ToArray());
            Tracer.LogExit(available.Count);
        }

        private void btAdd_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace(lbxAvailable.SelectedItems.Count);
            foreach (object item in lbxAvailable.SelectedItems)
                lbxSelected.Items.Add(item);
            FillAvailableColumns();
            Tracer.LogExit();
        }

        private void btRemove_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace(lbxSelected.SelectedItems.Count);
            List<object> removed = new List<object>();
            foreach (object item in lbxSelected.SelectedItems)
                removed.Add(item);
            foreach (object item in removed)
                lbxSelected.Items.Remove(item);
            FillAvailableColumns();
            Tracer.LogExit();
        }

        private void cbAllAttributes_CheckedChanged(object sender, EventArgs e)
        {
            Tracer.LogEntrace(cbAllAttributes.Checked);
            FillAvailableColumns();
            Tracer.LogExit();
        }

        /// <summary>
        /// Closes with OK when at least one column is chosen.
        /// </summary>
        private void btOK_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace(lbxSelected.Items.Count);
            if (lbxSelected.Items.Count == 0)
            {
                MessageBox.Show("Select at least one column.", lbSelected.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                Tracer.LogExit(false);
                return;
            }
            selectedColumns = GetListedColumns();
            DialogResult = DialogResult.OK;
            Tracer.LogExit(true);
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            DialogResult = DialogResult.Cancel;
            Tracer.LogExit();
        }
    }
}
