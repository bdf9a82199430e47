/*
 * A user control that shows license records in a grid and lets the user apply a license file and
 * choose the scope (whole domain, OUs or groups) the tool works on. On construction it fills the
 * grid from the stored license file. If there is no usable license, it shows a
 * MachineDetailsDialog and disables the scope controls. Applying a file checks each license
 * against this machine's domain and computer name before saving it. Scope choices are saved
 * through AllDeletePolicy.SaveLicensedScope and read back from
 * AllDeletePolicy.GetLicensedScopeName. The scope combo box, the scope text box and the browse
 * button are shared state that several methods enable, disable and overwrite, so the order of
 * these writes decides what the user finally sees.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ADCleanerLibrary;
using ADCleaner.Properties;
using System.Runtime.InteropServices;
using System.DirectoryServices;
using System.IO;
using ElreVan.DirectoryService;
using ElreVan.Utilities;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Linq;
using System.Text.RegularExpressions;
using System.DirectoryServices.ActiveDirectory;

namespace ADCleaner
{
    public partial class LicenseGridViewControl : UserControl
    {
        public LicenseGridViewControl()
        {
            // Columns must be created before GetRegisteredLicense adds rows. That method may also
            // open a modal dialog, so the constructor can block until the dialog is closed.
            Tracer.LogEntrace();
            InitializeComponent();
            InitializeGridView();
            GetRegisteredLicense();
            Tracer.LogExit();
        }

        private void InitializeGridView()
        {
            Tracer.LogEntrace();
            // The column order here must match the argument order of every Rows.Add call in this
            // control.
            this.dataGridLicense.Columns.Add(Resources.LicenseType, Resources.LicenseType);
            this.dataGridLicense.Columns.Add(Resources.DomainName, Resources.DomainName);
            this.dataGridLicense.Columns.Add(Resources.ComputerName, Resources.ComputerName);
            this.dataGridLicense.Columns.Add(Resources.NumberOfLicensesAvailable, Resources.NumberOfLicensesAvailable);
            this.dataGridLicense.Columns.Add(Resources.FromDate, Resources.FromDate);
            this.dataGridLicense.Columns.Add(Resources.ToDate, Resources.ToDate);
            Tracer.LogExit();
        }

        /// <summary>
        /// Returns true only if the license's domain matches the USERDOMAIN environment variable
        /// and its computer name matches Environment.MachineName, ignoring case. Either field may
        /// instead hold the name of LicenseType.Professional, which passes on any machine. The
        /// domain is checked first, so at most one warning is shown.
        /// </summary>
        private bool IsValidDomain(string licensedDomain, string licensedcomputerName)
        {
            Tracer.LogEntrace();
            string strdomainname = Environment.GetEnvironmentVariable("USERDOMAIN");
            string strMachineName = Environment.MachineName;
            if (!licensedDomain.Equals(strdomainname, StringComparison.InvariantCultureIgnoreCase) && !licensedDomain.Equals(LicenseType.Professional.ToString(), StringComparison.InvariantCultureIgnoreCase))
            {
                //If this machine is not part of license active directory domain then prompt warning message//
                MessageBox.Show("Your license is requested for the domain \"" + licensedDomain + "\" which is not the domain of this machine \"" + strdomainname + "\"., hence you can't proceed with this license file.Please contact support@vendor.example.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                Tracer.LogExit();
                return false;
            }

            if (!licensedcomputerName.Equals(strMachineName, StringComparison.InvariantCultureIgnoreCase) && !licensedcomputerName.Equals(LicenseType.Professional.ToString(), StringComparison.InvariantCultureIgnoreCase))
            {
                //If this machine is not part of license machine then prompt warning message//
                MessageBox.Show("Your license is requested for the computer name \"" + licensedcomputerName + "\" which is not this machine name \"" + strMachineName + "\"., hence you can't proceed with this license file.Please contact support@vendor.example.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                Tracer.LogExit();
                return false;
            }
            Tracer.LogExit(true);
            return true;
        }

        private void RegisterLicense(LicenseUtil licenseToRegiter)
        {
            Tracer.LogEntrace();
            // An expired license is never saved. If Save returns false, the method returns without
            // showing any message.
            if (licenseToRegiter.IsValidLicense == true)
            {
                if (!licenseToRegiter.Save())
                    return;
                // The combo box is enabled only after a successful save, so the scope can be
                // chosen for the applied license.
                cmbScopeType.Enabled = true;

                MessageBox.Show("License Applied Successfully", "Message", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                Tracer.Log("License Applied Successfully");
                return;
            }
            else
            {
                MessageBox.Show("License Expired!!", "License");
                Tracer.Log("License Expired!!");
            }
            Tracer.LogExit();
        }

        private void btBrowse_Click_1(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // The filter limits the dialog to files with the .adc extension.
            openFileDialog1.Filter = "Adc file(*.ADC)|*.adc";
            DialogResult lResult = openFileDialog1.ShowDialog();
            #region Add License START

            if (lResult == DialogResult.OK && !String.IsNullOrEmpty(openFileDialog1.FileName))
            {
                this.tbFilePath.Text = openFileDialog1.FileName;
                List<LicenseUtil> Licenses = LicenseUtil.LoadXml(openFileDialog1.FileName);
                // A file that loads but yields no licenses is reported as invalid, and nothing is
                // added to the grid.
                if (Licenses.Count > 0)
                {
                    foreach (LicenseUtil license in Licenses)
                    {
                        // Each loaded license gets a row before it is checked, so expired or
                        // mismatched licenses are shown too. Rows are appended to any rows already
                        // in the grid.
                        dataGridLicense.Rows.Add(license.LicenseType, license.DomainName, license.ComputerName, license.NumberOfLicenses, license.FromDate, license.ToDate);
                        if (!license.IsValidLicense)
                            MessageBox.Show("This license is expired. Please contact support@vendor.example", "Message", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        else if (IsValidDomain(license.DomainName, license.ComputerName))
                        {
                            // Setting index 0 raises SelectedIndexChanged when the index changes.
                            // This makes the current domain the saved default scope before the
                            // license is registered.
                            cmbScopeType.SelectedIndex = 0;
                            cmbScopeType.Enabled = true;
                            tbScope.Enabled = true;
                            btnBrowseScope.Enabled = true;
                            RegisterLicense(license);
                        }
                    }
                }

                else
                    MessageBox.Show("License file is invalid. Please contact support@vendor.example", "Validation", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            #endregion
            Tracer.LogExit();
        }

        private void btnBrowseScope_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // The combo box text must exactly match an ObjectType member name ("Domain", "OU" or
            // "Group"). Domain goes to the default branch because its scope is already saved when
            // it is picked in the combo box.
            switch ((ObjectType)Enum.Parse(typeof(ObjectType), cmbScopeType.Text))
            {
                case ObjectType.Group:
                    DSObjectPicker AdGroup = new DSObjectPicker();
                    AdGroup.SetScope(DSObjectPicker.ScopeFilter.Group);
                    AdGroup.MultiSelect = true;
                    AdGroup.Show(this.Handle);

                    if (AdGroup.SelectedObject != null)
                    {
                        if (AdGroup.SelectedObject.Count > 0)
                        {
                            List<string> allgroupname = new List<string>();
                            List<string> allgroupguid = new List<string>();
                            // The name and GUID lists grow together, so the same position in each
                            // refers to the same group.
                            foreach (DSObject obj in AdGroup.SelectedObject)
                            {
                                DirectoryEntry entry = new DirectoryEntry(obj.ADsPath);
                                allgroupname.Add(entry.Name);
                                byte[] BguidProperty = entry.Properties["objectGUID"].Value as byte[];
                                // objectGUID is read as a 16-byte array and turned into a Guid,
                                // whose string form is saved as the scope ID.
                                Guid guid = new Guid(BguidProperty);
                                allgroupguid.Add(guid.ToString());
                                String scopename = string.Join(",", allgroupname.ToArray());
                                String scopeID = string.Join(",", allgroupguid.ToArray());
                                this.tbScope.Text = scopename;
                                ObjectType type = ObjectType.Group;
                                // This save runs on every pass of the loop with the lists built so
                                // far. The last call therefore holds every selected group: picking
                                // A then B saves "A" first and then "A,B".
                                AllDeletePolicy.SaveLicensedScope(scopeID, scopename, type);
                            }
                            MessageBox.Show("Selected Scope is : " + tbScope.Text + ". All types of events would be filtered for the selected Scope.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                    break;
                case ObjectType.OU:
                    BrowseOU lBrowse = new BrowseOU();
                    lBrowse.ShowDialog();
                    if (lBrowse.DialogResult == DialogResult.OK)
                    {
                        // Each checked node's Text supplies the display name and its Tag supplies
                        // the ID, and both lists keep the same order.
                        List<TreeNode> lSelectedOUs = lBrowse.GetCheckedNodes();
                        List<string> allOunames = new List<string>();
                        List<string> alloudistinghuishnames = new List<string>();
                        foreach (TreeNode selectedou in lSelectedOUs)
                        {
                            string selectedouname = selectedou.Text.ToString();
                            allOunames.Add(selectedouname);
                            string selectedoudisplayname = selectedou.Tag.ToString();
                            alloudistinghuishnames.Add(selectedoudisplayname);
                        }
                        string licensedOUname = string.Join(",", allOunames.ToArray());
                        this.tbScope.Text = licensedOUname;
                        string licensedOUID = string.Join(",", alloudistinghuishnames.ToArray());
                        ObjectType scopetype = ObjectType.OU;
                        // This save runs even when no OU is checked, in which case it stores empty
                        // strings. The confirmation message is shown only when at least one OU
                        // name exists.
                        AllDeletePolicy.SaveLicensedScope(licensedOUID, licensedOUname, scopetype);
                        if (!string.IsNullOrEmpty(licensedOUname))
                            MessageBox.Show("Selected Scope is : " + licensedOUname + ". All types of events would be filtered for the selected Scope.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    break;
                default:
                    break;

            }
            Tracer.LogExit();
        }

        /// <summary>
        /// This method is used to get the registered license for the tool
        /// </summary>
        private void GetRegisteredLicense()
        {
            Tracer.LogEntrace();
            if (File.Exists(LicenseUtil.XMLPath))
            {
                List<LicenseUtil> licenses = LicenseUtil.LoadXml(LicenseUtil.XMLPath);
                foreach (LicenseUtil license in licenses)
                {
                    dataGridLicense.Rows.Add(license.LicenseType, license.DomainName, license.ComputerName, license.NumberOfLicenses, license.FromDate, license.ToDate);
                }
                // A stored file with no licenses is deleted. In that case, and when no file
                // exists, the user gets a MachineDetailsDialog instead of the grid rows.
                if (licenses.Count > 0)
                    SetLicensedScope();
                else
                {
                    File.Delete(LicenseUtil.XMLPath);
                    SetLicensedScope();
                    MachineDetailsDialog registred = new MachineDetailsDialog();
                    registred.ShowDialog();
                    // These lines run after SetLicensedScope, which may have enabled the controls.
                    // Doing them afterwards leaves scope selection disabled while no license is
                    // registered.
                    btnBrowseScope.Enabled = false;
                    cmbScopeType.Enabled = false;
                }
            }
            else
            {
                MachineDetailsDialog trial = new MachineDetailsDialog();
                trial.ShowDialog();
                SetLicensedScope();
                btnBrowseScope.Enabled = false;
                cmbScopeType.Enabled = false;
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// This method is used to get the licensed scope corresponding to the current applied license
        /// </summary>
        private void SetLicensedScope()
        {
            Tracer.LogEntrace();
            ObjectType oType = ObjectType.Domain;
            // The saved scope type, returned through the out parameter, decides which combo box
            // entry is selected. Indexes 0, 1 and 2 follow the order of the Items list: Domain,
            // OU, Group.
            string licensedscopename = AllDeletePolicy.GetLicensedScopeName(out oType);
            if (oType.Equals(ObjectType.Domain))
            {
                cmbScopeType.SelectedIndex = 0;
                cmbScopeType.Enabled = true;
                // Setting SelectedIndex to 0 can run the change handler, which enables this button
                // and saves the current domain again. Disabling the button here, after that
                // handler runs, keeps Browse off for domain scope.
                btnBrowseScope.Enabled = false;
            }
            else if (oType.Equals(ObjectType.OU))
            {
                cmbScopeType.SelectedIndex = 1;
                cmbScopeType.Enabled = true;
                btnBrowseScope.Enabled = true;
            }
            else if (oType.Equals(ObjectType.Group))
            {
                cmbScopeType.SelectedIndex = 2;
                cmbScopeType.Enabled = true;
                btnBrowseScope.Enabled = true;
            }
            // This runs after the SelectedIndex changes, so the saved scope name replaces the text
            // that the change handler may have written or cleared.
            tbScope.Text = licensedscopename;
            Tracer.LogExit();
        }

        /// <summary>
        /// This method is used to set the scope for each license
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing Domain saves its scope at once: the name of the current domain and the GUID
            // of its directory entry. The other choices only clear the text box and wait for
            // btnBrowseScope_Click to save a selection.
            if (cmbScopeType.SelectedIndex == 0)
            {
                string strdomain = Domain.GetCurrentDomain().Name;
                string distinguishedname = Domain.GetCurrentDomain().GetDirectoryEntry().Guid.ToString();
                tbScope.Text = strdomain;
                btnBrowseScope.Enabled = true;
                AllDeletePolicy.SaveLicensedScope(distinguishedname, strdomain, ObjectType.Domain);
            }
            else
            {
                btnBrowseScope.Enabled = true;
                tbScope.Text = string.Empty;
            }
        }
    }
}
