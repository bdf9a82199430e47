using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.DirectoryServices;
using System.Linq;
using System.Windows.Forms;
using ADCleanerLibrary;
using ElreVan.Reports;
using ElreVan.Utilities;

namespace ADCleaner
{
    /**
    * purpose:Integrates functionalities of Browsing AD objects TreeView,Manually Adding AD Objects
    *         and Browsing CSV file,
    */

    public partial class ADObjectImporter : Form
    {
        DirectoryEntry scope;
        ObjectType objectType;
        /// <summary>
        /// Used both as the CSV column header and as the directory property read from tree nodes.
        /// Header matching ignores case.
        /// </summary>
        private string sAMAccountName = "SAMAccountName";
        /// <summary>
        /// Only checked as a CSV column header. Tree selections always read the SAMAccountName
        /// property instead.
        /// </summary>
        private string ComputerName = "Name";


        #region "Constructor - ADObjectImporter"
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="scope"></param>
        /// <param name="objectType"></param>
        public ADObjectImporter(DirectoryEntry scope,ObjectType objectType)
        {
            // scope is dereferenced here before anything else, so a null scope throws before the
            // form is built.
            Tracer.LogEntrace(new object[]{scope.Name,objectType});
            InitializeComponent();
            this.scope = scope;
            this.objectType = objectType;
            // To manually add Object
            lbAddManually.Text = "Manually Add " + objectType+" to import";

            // Add Selected Checked TreeViews
            btAddImportedusers.Enabled = false;

            // To import the selected objects from a csv files by providing location
            lbFromCsv.Text = "Choose the " + objectType + " from CSV file";
            // These stay disabled until the text box gets text or the selected list gets a
            // selection. The change handlers below switch them on and off.
            btManual.Enabled = false;
            btRemoveItems.Enabled = false;
            InitializeTreeView();


            Tracer.LogExit();
        }

        #endregion

        #region "Methods"

        /// <summary>
        /// To populate Tree view of AD structure
        /// </summary>
        private void InitializeTreeView()
        {
            Tracer.LogEntrace();

            // populate treeview
            this.adObjectTreeView1.InitializeTreeView(scope,objectType);

            Tracer.LogExit();

        }




        #endregion

        #region "User Defined Methods"

        /// <summary>
        /// Get Items to Import from ADObjectTreeview 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btTreeViewData_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();

            List<TreeNode> nodesList = adObjectTreeView1.GetCheckedNode();
            AddSelectedObjects(nodesList);


            Tracer.LogExit();
        }

        /// <summary>
        /// Ok to close the form and return result
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btOK_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // Setting DialogResult on a modal form closes it, so an empty list keeps the dialog
            // open instead.
            if (lbxSelectedObject.Items.Count > 0)
                this.DialogResult = DialogResult.OK;
            else
            {
                MessageBox.Show("Select atleast one item to import", "Better select something here :)", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// To get the list of Objects to Import
        /// </summary>
        public List<string> SelectedObjects
        {
            get
            {
                Tracer.LogEntrace();
                List<string> selectedObj = new List<string>();
                // Every path that fills this list adds strings, so the cast in foreach holds.
                foreach (string item in this.lbxSelectedObject.Items)
                    selectedObj.Add(item);
                Tracer.LogExit(new object[] { selectedObj.Count });
                return selectedObj;
            }
        }

        /// <summary>
        /// Add Manually Item selected as a Selected Object
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btManual_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            string Txt = tbManual.Text.ToString();
            // Entries are not trimmed, so "a; b" yields " b" with its leading space.
            List<string> items= Txt.Split(';').ToList();
            foreach (string item in items)
            {
                // Empty pieces from "a;;b" or a trailing ';' are dropped. The duplicate test after
                // it is an exact, case-sensitive match, so "Bob" and "bob" are both added.
                if (!string.IsNullOrEmpty(item))
                    if (!lbxSelectedObject.Items.Contains((object)item))
                        lbxSelectedObject.Items.Add(item);
            }
            // Clearing the box raises TextChanged, which disables btManual again.
            tbManual.Text=string.Empty;
            Tracer.LogExit(new object[]{tbManual.Text});
        }

        /// <summary>
        /// Click event to Get File for Import from CSV
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btBrowseCSV_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();

            OpenFileDialog openfileDialog = new OpenFileDialog();
            openfileDialog.Filter = "CSV files (*.csv)|*.csv";
            DialogResult result = openfileDialog.ShowDialog();

            if (result == DialogResult.OK)
            {
                if (!string.IsNullOrEmpty(openfileDialog.FileName))
                {
                    tbImportCSV.Text = openfileDialog.FileName;

                    CSVData csvArray = CSVImport.Import(tbImportCSV.Text);

                    var ColumnNames = csvArray.ColumnNames;
                    Collection<Dictionary<string, string>> data = csvArray.Data;

                    // Cleared before filling, so a newly chosen file replaces the previous file's
                    // entries rather than adding to them.
                    lboxImportedItemCSVfile.Items.Clear();
                    foreach (Dictionary<string, string> dc in data)
                    {
                        foreach (KeyValuePair<string, string> dd in dc)
                        {
                            // Either header is accepted whatever objectType is. A row with both
                            // columns adds two entries, and repeated values are not removed here.
                            if (dd.Key.Equals(sAMAccountName, StringComparison.InvariantCultureIgnoreCase) || dd.Key.Equals(ComputerName, StringComparison.InvariantCultureIgnoreCase))
                                lboxImportedItemCSVfile.Items.Add(dd.Value);
                        }
                    }
                }
                // When nothing was found, the path box is reset too, so it never shows a file that
                // yielded no entries.
                if (lboxImportedItemCSVfile.Items.Count <= 0)
                {
                  tbImportCSV.Text = string.Empty;
                    if  (objectType.Equals(ObjectType.User ))
                  MessageBox.Show("No Valid user name Found. You will find users when you can see \"SAMAccountName\" Column header", "Select Valid CSV", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    else
                  MessageBox.Show("No Valid Computer name Found. You will find computers when you can see \"Name\" Column header", "Select Valid CSV", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// Add Items Selected from *.CSV
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btAddImportedusers_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();

            // Only highlighted CSV entries move across. Ones already in the selected list are
            // skipped.
            foreach (string item in lboxImportedItemCSVfile.SelectedItems)
                if (!lbxSelectedObject.Items.Contains((object)item))
                    lbxSelectedObject.Items.Add(item);

            Tracer.LogExit();
        }

        /// <summary>
        /// Remove Items form Objects selection List
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btRemoveItems_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();

            // Removes one selected item per pass instead of iterating SelectedItems, because that
            // collection changes as items are removed.
            while (lbxSelectedObject.SelectedItems.Count > 0)
                lbxSelectedObject.Items.Remove(lbxSelectedObject.SelectedItem);

            Tracer.LogExit();
        }

        #endregion

        #region "Event Handlers"
        /// <summary>
        /// Close the form with returning Cancel as it's result
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btCancel_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            this.DialogResult = DialogResult.Cancel;
            Tracer.LogExit();
        }

        /// <summary>
        /// Change List box properties : Use to enable or disable the option to Add Items Manually
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbManual_TextChanged(object sender, EventArgs e)
        {
            Tracer.LogEntrace();

            // Any text enables the button, even ";", which then adds nothing.
            if (!string.IsNullOrEmpty(tbManual.Text))
                btManual.Enabled = true;
            else
                btManual.Enabled = false;

            Tracer.LogExit();
        }

        /// <summary>
        /// Whenever an Item Selected from CSV - Enable Button Add to selected Users
        /// Otherwise - Remain isable.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lboxImportedItemCSVfile_SelectedValueChanged(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // Add Option enable if selected alteast one item.
            if (lboxImportedItemCSVfile.SelectedItems.Count > 0)
                btAddImportedusers.Enabled = true;
            else
                btAddImportedusers.Enabled = false;

            Tracer.LogExit();

        }

        /// <summary>
        /// Check whether any users selected to remove or not - 
        /// To change the state of Remove Options
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbxSelectedObject_SelectedValueChanged(object sender, EventArgs e)
        {
            Tracer.LogEntrace();

            if (lbxSelectedObject.SelectedItems.Count > 0)
                btRemoveItems.Enabled = true;
            else
                btRemoveItems.Enabled = false;

            Tracer.LogExit();

        }
        #endregion

        /// <summary>
        /// Add Selected nodes item
        /// </summary>
        /// <param name="selectedNodes"></param>
        private void AddSelectedObjects(List<System.Windows.Forms.TreeNode> selectedNodes)
        {
            Tracer.LogEntrace(new object[]{selectedNodes.Count});

            foreach (TreeNode item in selectedNodes)
            {
               // Each node's Tag must hold a DirectoryEntry. Any other Tag type throws
               // InvalidCastException here.
               DirectoryEntry te = (DirectoryEntry)item.Tag; 
               //AD User in Organization Unit Verification
               string schema = this.objectType.ToString() ;
                // A node with child nodes is treated as a container. Only its direct directory
                // children whose schema class matches objectType.ToString(), ignoring case, are
                // added. The container itself and deeper levels are never added. The enum name
                // must therefore equal the schema class name apart from case.
                if (item.Nodes.Count > 0)
                {
                    foreach (DirectoryEntry child in te.Children)
                    {
                        if (child.SchemaClassName.Equals(schema, StringComparison.InvariantCultureIgnoreCase))
                        {
                            // Throws if the child has no sAMAccountName value. If a child also
                            // appears as its own checked node, the Contains test keeps it from
                            // being added twice.
                            string txt = child.Properties[sAMAccountName][0].ToString();
                            if(!lbxSelectedObject.Items.Contains(txt))
                                lbxSelectedObject.Items.Add(txt);
                        }
                    }
                }
                // Just an user in organization units
                else if (te.SchemaClassName.Equals(schema, StringComparison.InvariantCultureIgnoreCase))
                {
                    string txt = te.Properties[sAMAccountName][0].ToString();
                    if (!lbxSelectedObject.Items.Contains(txt))
                    {
                        lbxSelectedObject.Items.Add(txt);

                        Tracer.Log("Added in Selected List +"+lbxSelectedObject.Items.Count);
                    }
                }

                Tracer.LogExit();
            }
        }
    }
}
