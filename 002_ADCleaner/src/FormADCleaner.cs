/*
 * Main window of an Active Directory cleanup tool: the user picks a scope (a directory container),
 * then opens user or computer scan reports, the delete-policy dialog or help items. When the form
 * is first shown, a worker thread binds to the current domain through the default domain
 * controller from Settings and queues the results back to the UI thread with BeginInvoke. The
 * chosen container is kept in the Scope property. A non-empty scope text box is the gate every
 * scan button checks before using Scope.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.DirectoryServices.AccountManagement;
using System.DirectoryServices;
using ElreVan;
using ElreVan.Utilities;
using ElreVan.Security;
using ElreVan.DirectoryService;
using System.Diagnostics;
using System.Security.Principal;
using System.Security.Permissions;
using System.Threading;
using System.Drawing;
using System.Reflection;
using System.IO;

using ADCleaner.Properties;
using ADCleaner.DeletePolicyFiles;
using ADCleanerLibrary;


namespace ADCleaner
{
    public class FormADCleaner : Form   
    {
        /// <summary>
        /// Relative path, joined to the executable's directory by ManualPath.
        /// </summary>
        private const string manualIndexFile = @"Help\ADCIndex.html";

        private System.ComponentModel.IContainer components;
        private Button btBrowse;
        private Button btDomainControllerSettings;
        private Label lbScope;
        private TextBox tbScope;
        private GroupBox groupBox1;
        private Button btScanSelectedComputers;
        private Button btScanSelectedUsers;
        private Button btScanAllComputers;
        private Button btScanAllUsers;
        private Button btDeletePolicy;
        private Button btnHelp;
        private GroupBox groupBox2;
        private GroupBox groupBox4;
        private Label lbUserInfo;
        private Label label1;
        private ContextMenuStrip cmsHelp;
        private ToolStripMenuItem productHomeToolStrip;
        private ToolStripMenuItem userManualToolStripMenuItem;
        private ToolStripMenuItem CustomerFeedbacktoolStripMenu;
        private ToolStripMenuItem registerToolStripMenuItem;
        private ToolStripMenuItem purcahseToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        
        /// <summary>
        /// These delegate types let the worker thread in SetDomainScope queue cursor, scope and
        /// dialog work onto the UI thread; SetScopeDelegate's signature matches SetScopeFun.
        /// </summary>
        delegate void DomainControllerSettingsDialog();
        delegate void SetWaitCursor();
        delegate void SetDefaultCursor();
        delegate void SetScopeDelegate(string scopename, string scopeTag, DirectoryEntry Scope);

        /// <summary>
        /// A new thread is created and started on each InitializeDomainScope call, replacing the
        /// earlier reference.
        /// </summary>
        System.Threading.Thread setDomainScopeThread;
        DomainControllerSettingsDialog dcSettingsDialog;
        SetWaitCursor setWaitCursor;
        SetDefaultCursor setDefaultCursor;
        SetScopeDelegate setScopeDelegate;

        /// <summary>
        /// Backing field for Scope: null until a domain lookup or a browse succeeds, and set back
        /// to null when the domain lookup fails.
        /// </summary>
        DirectoryEntry q;
        /// <summary>
        /// LDAP attribute whose first value is shown as the scope text.
        /// </summary>
        private const string fullName_Attribute = "name";

        /// <summary>
        /// Disposes the designer container, which owns cmsHelp, before the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; cmsHelp is built with the components container so it is released in
        /// Dispose.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormADCleaner));
            this.lbScope = new Label();
            this.tbScope = new TextBox();
            this.groupBox1 = new GroupBox();
            this.lbUserInfo = new Label();
            this.btScanAllUsers = new Button();
            this.btScanSelectedUsers = new Button();
            this.groupBox2 = new GroupBox();
            this.label1 = new Label();
            this.btScanAllComputers = new Button();
            this.btScanSelectedComputers = new Button();
            this.groupBox4 = new GroupBox();
            this.btBrowse = new Button();
            this.btnHelp = new Button();
            this.btDeletePolicy = new Button();
            this.btDomainControllerSettings = new Button();
            this.cmsHelp = new ContextMenuStrip(this.components);
            this.productHomeToolStrip = new ToolStripMenuItem();
            this.userManualToolStripMenuItem = new ToolStripMenuItem();
            this.CustomerFeedbacktoolStripMenu = new ToolStripMenuItem();
            this.registerToolStripMenuItem = new ToolStripMenuItem();
            this.purcahseToolStripMenuItem = new ToolStripMenuItem();
            this.aboutToolStripMenuItem = new ToolStripMenuItem();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.cmsHelp.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbScope
            // 
            this.lbScope.AutoSize = true;
            this.lbScope.Location = new Point(6, 14);
            this.lbScope.Name = "lbScope";
            this.lbScope.Size = new Size(41, 13);
            this.lbScope.TabIndex = 2;
            this.lbScope.Text = "Scope:";
            // 
            // tbScope
            // 
            this.tbScope.Location = new Point(51, 13);
            this.tbScope.Multiline = true;
            this.tbScope.Name = "tbScope";
            this.tbScope.ReadOnly = true;
            this.tbScope.Size = new Size(329, 20);
            this.tbScope.TabIndex = 3;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lbUserInfo);
            this.groupBox1.Controls.Add(this.btScanAllUsers);
            this.groupBox1.Controls.Add(this.btScanSelectedUsers);
            this.groupBox1.Location = new Point(5, 77);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(480, 95);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Users";
            // 
            // lbUserInfo
            // 
            this.lbUserInfo.AutoSize = true;
            this.lbUserInfo.Location = new Point(6, 27);
            this.lbUserInfo.Name = "lbUserInfo";
            this.lbUserInfo.Size = new Size(304, 39);
            this.lbUserInfo.TabIndex = 3;
            this.lbUserInfo.Text = "Scan the user accounts of the selected scope\r\nto find inactive, disabled or expired accounts\r\nand clean them up.";
            // 
            // btScanAllUsers
            // 
            this.btScanAllUsers.BackColor = SystemColors.Control;
            this.btScanAllUsers.FlatAppearance.BorderSize = 0;
            this.btScanAllUsers.FlatAppearance.MouseDownBackColor = Color.White;
            this.btScanAllUsers.FlatAppearance.MouseOverBackColor = Color.White;
            this.btScanAllUsers.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btScanAllUsers.Image = Resources.Allusers1;
            this.btScanAllUsers.ImageAlign = ContentAlignment.MiddleLeft;
            this.btScanAllUsers.Location = new Point(322, 16);
            this.btScanAllUsers.Name = "btScanAllUsers";
            this.btScanAllUsers.Size = new Size(152, 34);
            this.btScanAllUsers.TabIndex = 0;
            this.btScanAllUsers.Text = "Scan All Users";
            this.btScanAllUsers.UseVisualStyleBackColor = false;
            this.btScanAllUsers.Click += new EventHandler(this.btScanAllUsers_Click);
            // 
            // btScanSelectedUsers
            // 
            this.btScanSelectedUsers.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btScanSelectedUsers.Image = Resources.users3_preferences;
            this.btScanSelectedUsers.ImageAlign = ContentAlignment.MiddleLeft;
            this.btScanSelectedUsers.Location = new Point(322, 54);
            this.btScanSelectedUsers.Name = "btScanSelectedUsers";
            this.btScanSelectedUsers.Size = new Size(152, 34);
            this.btScanSelectedUsers.TabIndex = 2;
            this.btScanSelectedUsers.Text = "Scan Selected Users";
            this.btScanSelectedUsers.UseVisualStyleBackColor = true;
            this.btScanSelectedUsers.Click += new EventHandler(this.btScanSelectedUsers_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.btScanAllComputers);
            this.groupBox2.Controls.Add(this.btScanSelectedComputers);
            this.groupBox2.Location = new Point(5, 178);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(480, 106);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Computers";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(6, 29);
            this.label1.Name = "label1";
            this.label1.Size = new Size(304, 52);
            this.label1.TabIndex = 5;
            this.label1.Text = "Scan the computer accounts of the selected\r\nscope to find computers that have not\r\nlogged on for a long time or are disabled\r\nand clean them up.";
            // 
            // btScanAllComputers
            // 
            this.btScanAllComputers.BackColor = SystemColors.Control;
            this.btScanAllComputers.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btScanAllComputers.ForeColor = SystemColors.ControlText;
            this.btScanAllComputers.Image = Resources.clients;
            this.btScanAllComputers.ImageAlign = ContentAlignment.MiddleLeft;
            this.btScanAllComputers.Location = new Point(322, 18);
            this.btScanAllComputers.Name = "btScanAllComputers";
            this.btScanAllComputers.Size = new Size(152, 35);
            this.btScanAllComputers.TabIndex = 1;
            this.btScanAllComputers.Text = "Scan All Computers";
            this.btScanAllComputers.UseVisualStyleBackColor = false;
            this.btScanAllComputers.Click += new EventHandler(this.btScanAllComputers_Click);
            // 
            // btScanSelectedComputers
            // 
            this.btScanSelectedComputers.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btScanSelectedComputers.Image = Resources.clients_preferences2;
            this.btScanSelectedComputers.ImageAlign = ContentAlignment.MiddleLeft;
            this.btScanSelectedComputers.Location = new Point(322, 59);
            this.btScanSelectedComputers.Name = "btScanSelectedComputers";
            this.btScanSelectedComputers.Size = new Size(152, 35);
            this.btScanSelectedComputers.TabIndex = 3;
            this.btScanSelectedComputers.Text = "Scan Selected Computers";
            this.btScanSelectedComputers.UseVisualStyleBackColor = true;
            this.btScanSelectedComputers.Click += new EventHandler(this.btScanSelectedComputers_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.btBrowse);
            this.groupBox4.Controls.Add(this.tbScope);
            this.groupBox4.Controls.Add(this.lbScope);
            this.groupBox4.Location = new Point(5, 31);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new Size(480, 40);
            this.groupBox4.TabIndex = 8;
            this.groupBox4.TabStop = false;
            // 
            // btBrowse
            // 
            this.btBrowse.Image = Resources.view;
            this.btBrowse.ImageAlign = ContentAlignment.MiddleLeft;
            this.btBrowse.Location = new Point(386, 11);
            this.btBrowse.Name = "btBrowse";
            this.btBrowse.Size = new Size(88, 23);
            this.btBrowse.TabIndex = 0;
            this.btBrowse.Text = "Browse";
            this.btBrowse.UseVisualStyleBackColor = true;
            this.btBrowse.Click += new EventHandler(this.btBrowse_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Image = Resources.help2;
            this.btnHelp.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnHelp.Location = new Point(408, 8);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new Size(77, 23);
            this.btnHelp.TabIndex = 6;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new EventHandler(this.btnHelp_Click);
            // 
            // btDeletePolicy
            // 
            this.btDeletePolicy.Image = Resources.deletep;
            this.btDeletePolicy.ImageAlign = ContentAlignment.MiddleLeft;
            this.btDeletePolicy.Location = new Point(5, 8);
            this.btDeletePolicy.Name = "btDeletePolicy";
            this.btDeletePolicy.Size = new Size(157, 23);
            this.btDeletePolicy.TabIndex = 5;
            this.btDeletePolicy.Text = "Delete Policies";
            this.btDeletePolicy.UseVisualStyleBackColor = true;
            this.btDeletePolicy.Click += new EventHandler(this.btDeletePolicy_Click);
            // 
            // btDomainControllerSettings
            // 
            this.btDomainControllerSettings.Image = Resources.Server;
            this.btDomainControllerSettings.ImageAlign = ContentAlignment.MiddleLeft;
            this.btDomainControllerSettings.Location = new Point(239, 8);
            this.btDomainControllerSettings.Name = "btDomainControllerSettings";
            this.btDomainControllerSettings.Size = new Size(163, 23);
            this.btDomainControllerSettings.TabIndex = 1;
            this.btDomainControllerSettings.Text = "Domain Controller Settings";
            this.btDomainControllerSettings.TextAlign = ContentAlignment.MiddleRight;
            this.btDomainControllerSettings.UseVisualStyleBackColor = true;
            this.btDomainControllerSettings.Click += new EventHandler(this.btDomainControllerSettings_Click);
            // 
            // cmsHelp
            // 
            this.cmsHelp.Items.AddRange(new ToolStripItem[] {
            this.productHomeToolStrip,
            this.userManualToolStripMenuItem,
            this.CustomerFeedbacktoolStripMenu,
            this.registerToolStripMenuItem,
            this.purcahseToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.cmsHelp.Name = "cmsHelp";
            this.cmsHelp.Size = new Size(168, 136);
            // 
            // productHomeToolStrip
            // 
            this.productHomeToolStrip.Name = "productHomeToolStrip";
            this.productHomeToolStrip.Size = new Size(167, 22);
            this.productHomeToolStrip.Text = "Product Home";
            this.productHomeToolStrip.Click += new EventHandler(this.productHomeToolStrip_Click);
            // 
            // userManualToolStripMenuItem
            // 
            this.userManualToolStripMenuItem.Name = "userManualToolStripMenuItem";
            this.userManualToolStripMenuItem.Size = new Size(167, 22);
            this.userManualToolStripMenuItem.Text = "User Manual";
            this.userManualToolStripMenuItem.Click += new EventHandler(this.userManualToolStripMenuItem_Click);
            // 
            // CustomerFeedbacktoolStripMenu
            // 
            this.CustomerFeedbacktoolStripMenu.Name = "CustomerFeedbacktoolStripMenu";
            this.CustomerFeedbacktoolStripMenu.Size = new Size(167, 22);
            this.CustomerFeedbacktoolStripMenu.Text = "Customer Feedback";
            this.CustomerFeedbacktoolStripMenu.Click += new EventHandler(this.CustomerFeedbacktoolStripMenu_Click);
            // 
            // registerToolStripMenuItem
            // 
            this.registerToolStripMenuItem.Name = "registerToolStripMenuItem";
            this.registerToolStripMenuItem.Size = new Size(167, 22);
            this.registerToolStripMenuItem.Text = "Register";
            this.registerToolStripMenuItem.Click += new EventHandler(this.registerToolStripMenuItem_Click);
            // 
            // purcahseToolStripMenuItem
            // 
            this.purcahseToolStripMenuItem.Name = "purcahseToolStripMenuItem";
            this.purcahseToolStripMenuItem.Size = new Size(167, 22);
            this.purcahseToolStripMenuItem.Text = "Purchase";
            this.purcahseToolStripMenuItem.Click += new EventHandler(this.purcahseToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new Size(167, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // FormADCleaner
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(488, 291);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btDeletePolicy);
            this.Controls.Add(this.btDomainControllerSettings);
            this.ForeColor = SystemColors.ControlText;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormADCleaner";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "ADCleaner";
            this.Shown += new EventHandler(this.FormADCleaner_Shown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.cmsHelp.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Only builds the controls; the domain lookup waits for the Shown event.
        /// </summary>
        public FormADCleaner()
        {
            Tracer.LogEntrace();
            InitializeComponent();
            Tracer.LogExit();
        }

        /// <summary>
        /// Opens the container picker; an empty path (such as a cancelled browse) leaves the
        /// current scope untouched. Any exception while binding or reading the name offers to open
        /// the domain controller settings, and the cursor is reset before that dialog so it doesn't
        /// show the wait cursor.
        /// </summary>
        private void btBrowse_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            this.Cursor = Cursors.WaitCursor;
            DsBrowseContainer browser = new DsBrowseContainer();
            string ADSPath = browser.Browse("", "");
            try
            {
                if (!string.IsNullOrEmpty(ADSPath))
                {
                    // GetScope rebinds the picked path to the configured default controller;
                    // reading the "name" property on the next line is what actually contacts the
                    // server.
                    this.Scope = this.GetScope(ADSPath);
                    this.tbScope.Text = Scope.Properties[fullName_Attribute][0].ToString();
                    // Tag gets the object GUID as a string, the same form SetScopeFun stores.
                    tbScope.Tag = Scope.Guid.ToString();
                }
            }
            catch
            {
                string task = Resources.CreateNewMessage + Environment.NewLine + Environment.NewLine + Resources.AskConfigDefaultDomainControllerSettingsMessage;
                DialogResult result = MessageBox.Show(task, Resources.Information, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                this.Cursor = Cursors.Default;
                if (DialogResult.Yes == result)
                    ShowDCSettingsDialog();
            }
            this.Cursor = Cursors.Default;
            Tracer.LogExit();
        }

        private void btDomainControllerSettings_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            ShowDCSettingsDialog();

            Tracer.LogExit();
        }

        /// <summary>
        /// The report opens only if the importer dialog returns OK; its title is a resource prefix
        /// followed by the scope's distinguishedName.
        /// </summary>
        private void btScanSelectedUsers_Click(object sender, EventArgs e)
        {

            Tracer.LogEntrace();
            // The check looks at the text box, not at Scope itself.
            if (!this.IsEmptyScope())
            {
                ADObjectImporter importer = new ADObjectImporter(Scope, ObjectType.User);
                importer.Text = Resources.ScanSelectedUsersMessage;
                if (DialogResult.OK == importer.ShowDialog())
                    UserControlWrapperForm.Show(UserReportControl.GetInstance(this.Scope, SourceType.SelectedUsers, importer.SelectedObjects, Resources.UserScanner_Tab1_SubItem + Scope.Properties["distinguishedName"].Value.ToString()));
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// Passes null as the selection, since AllUsers covers the whole scope.
        /// </summary>
        private void btScanAllUsers_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            if (!this.IsEmptyScope())
                UserControlWrapperForm.Show(UserReportControl.GetInstance(this.Scope, SourceType.AllUsers, null, Resources.UserScanner_Tab2_SubItem + Scope.Properties["distinguishedName"].Value.ToString()));
            Tracer.LogExit();
        }

        /// <summary>
        /// Same pattern as the user scan, for every computer in the scope.
        /// </summary>
        private void btScanAllComputers_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            if (!this.IsEmptyScope())
                UserControlWrapperForm.Show(ComputerReportControl.GetInstance(this.Scope, SourceType.AllComputers, null, Resources.ComputerScanner_Tab1_SubItem + Scope.Properties["distinguishedName"].Value.ToString()));

            Tracer.LogExit();
        }

        /// <summary>
        /// The user picks computer objects under Scope first; cancelling the importer opens
        /// nothing.
        /// </summary>
        private void btScanSelectedComputers_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            if (!this.IsEmptyScope())
            {
                ADObjectImporter importer = new ADObjectImporter(Scope, ObjectType.Computer);
                importer.Text = Resources.ScanSelectedComputersMessage;
                if (DialogResult.OK == importer.ShowDialog())
                    UserControlWrapperForm.Show(ComputerReportControl.GetInstance(this.Scope, SourceType.SelectedComputers, importer.SelectedObjects, Resources.ComputerScanner_Tab2_SubItem + Scope.Properties["distinguishedName"].Value.ToString()));
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// Opens the policy dialog modally; it doesn't depend on the current scope.
        /// </summary>
        private void btDeletePolicy_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            AllDeletePolicyForm policyForm = new AllDeletePolicyForm();
            policyForm.ShowDialog();
            Tracer.LogExit();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();

            // Pops the help menu at the button's top-right corner, converted to screen
            // coordinates.
            cmsHelp.Show(btnHelp.PointToScreen(new Point(btnHelp.Width, 0)));
            Tracer.LogExit();
        }     

        private void registerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            LicenseRegister ltspmsRegisterDialog = new LicenseRegister();
            ltspmsRegisterDialog.ShowDialog();
            Tracer.LogExit();
        }

        private void CustomerFeedbacktoolStripMenu_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            Process.Start(Resources.URL_Feedback);
            Tracer.LogExit();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();

            AboutBox1 about = new AboutBox1();
            about.ShowDialog();

            Tracer.LogExit();
        }

        private void purcahseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            Process.Start(Resources.PurchaseUrl);
            Tracer.LogExit();
        }

        string manualPath;
        /// <summary>
        /// Computed on first use and cached; later calls return the same string.
        /// </summary>
        string ManualPath
        {
            get
            {
                if (null == manualPath)
                    manualPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), manualIndexFile);
                return manualPath;
            }
        }

        private void userManualToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // Checking first shows a message instead of letting Process.Start fail on a missing
            // file.
            if (File.Exists(ManualPath))
                Process.Start(ManualPath);
            else
                MessageBox.Show(Resources.ManualNotFound,Resources.ManualNotFoundTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);

            Tracer.LogExit();
        }

        private void productHomeToolStrip_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            Process.Start(Resources.ProductHomeUrl);
            Tracer.LogExit();
        }

        /// <summary>
        /// Running the lookup on Shown means the window handle already exists, which the worker's
        /// BeginInvoke calls need.
        /// </summary>
        private void FormADCleaner_Shown(object sender, EventArgs e)
        {
            Tracer.LogEntrace();

            InitializeDomainScope();

            Tracer.LogExit();
        }

        /// <summary>
        /// Called from the button, from the browse failure path and, through dcSettingsDialog, from
        /// the worker's failure path; on OK it restarts the domain lookup so the new controller
        /// takes effect.
        /// </summary>
        private void ShowDCSettingsDialog()
        {
            Tracer.LogEntrace();
            DomainControllerSettingForm objDomainSettingsForm = new DomainControllerSettingForm();
            DialogResult result = objDomainSettingsForm.ShowDialog();
            if (result == DialogResult.OK)
                InitializeDomainScope();

            Tracer.LogExit();
        }

        /// <summary>
        /// Rebuilds the delegates and starts a background SetDomainScope run, then returns at once
        /// without waiting for it.
        /// </summary>
        private void InitializeDomainScope()
        {
            Tracer.LogEntrace();
            this.dcSettingsDialog = new DomainControllerSettingsDialog(ShowDCSettingsDialog);
            this.setDefaultCursor = new SetDefaultCursor(SetDefaultCursorFn);
            this.setWaitCursor = new SetWaitCursor(SetWaitCursorFn);
            this.setScopeDelegate = new SetScopeDelegate(SetScopeFun);
            this.setDomainScopeThread = new Thread(new ThreadStart(SetDomainScope));
            this.setDomainScopeThread.Start();
            Tracer.LogExit();
        }

        /// <summary>
        /// Turns the LDAP path into a distinguished name, derives the domain name from it, asks
        /// Settings for that domain's default controller, and rebuilds the LDAP path with that
        /// server.
        /// </summary>
        private DirectoryEntry GetScope(string adsPath)
        {
            Tracer.LogEntrace(adsPath);
            string dn = ActiveDirectoryUtility.GetDNFromLDAPPath(adsPath, null, null);
            string domain = ActiveDirectoryUtility.GetDomainNameFromDN(dn);
            DirectoryEntry domainEntry = new DirectoryEntry(ActiveDirectoryUtility.GetLDAPPathWithServer(adsPath, Settings.GetDefaultDomainController(domain), null, null));
            Tracer.LogExit(domainEntry.Name);
            return domainEntry;
        }

        /// <summary>
        /// Runs on the worker thread, so every UI change is queued through BeginInvoke; the wait
        /// cursor is queued first and the default cursor last, so they run in that order on the UI
        /// thread.
        /// </summary>
        private void SetDomainScope()
        {
            Tracer.LogEntrace();
            this.BeginInvoke(this.setWaitCursor);
            DirectoryEntry Domain;
            try
            {
                // Throws when the current domain can't be found or reached, which lands in the
                // catch below.
                Domain = System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().GetDirectoryEntry();
                if (Domain != null)
                {
                    String distinguishedName = Domain.Properties["distinguishedName"][0].ToString();
                    string defaultDC = Settings.GetDefaultDomainController(ActiveDirectoryUtility.GetDomainNameFromDN(distinguishedName));
                    Scope = new DirectoryEntry("LDAP://" + defaultDC + @"/" + distinguishedName);
                }
                else
                    Scope = Domain;
                // Reading a property forces the bind, so a bad controller name fails here and goes
                // to the catch.
                string scopeName = Scope.Properties[fullName_Attribute][0].ToString();
                string scopeTag = Scope.Guid.ToString();
                this.BeginInvoke(this.setScopeDelegate, scopeName, scopeTag, Scope);

            }
            catch (Exception)
            {
                // Clearing Scope and emptying the text box makes IsEmptyScope block the scan
                // buttons until a scope is chosen.
                Scope = null;
                this.BeginInvoke(this.setScopeDelegate, string.Empty, string.Empty, Scope);
                string task;
                task = Resources.CreateNewMessage + Environment.NewLine;
                task += Environment.NewLine + Resources.AskConfigDefaultDomainControllerSettingsMessage + Environment.NewLine;
                DialogResult result = MessageBox.Show(task, Resources.Information, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                if (DialogResult.Yes == result)
                    this.BeginInvoke(this.dcSettingsDialog);
                
            }
            
            this.BeginInvoke(this.setDefaultCursor);
            Tracer.LogExit();


        }

        /// <summary>
        /// Returns true and shows an information message when no scope name is displayed; returns
        /// false silently otherwise.
        /// </summary>
        private bool IsEmptyScope()
        {
            if (!string.IsNullOrEmpty(tbScope.Text))
                return false;
            MessageBox.Show(Resources.EmptyScopeMessage, Resources.Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return true;
        }

        /// <summary>
        /// Runs on the UI thread through setScopeDelegate and sets only the text box's text and
        /// tag.
        /// </summary>
        private void SetScopeFun(string scopename, string scopeTag, DirectoryEntry Scope)
        {
            Tracer.LogEntrace(scopename);
            this.tbScope.Text = scopename;
            this.tbScope.Tag = scopeTag;
            Tracer.LogExit();
        }

        private void SetWaitCursorFn()
        {
            Tracer.LogEntrace();
            this.Cursor = Cursors.WaitCursor;
            Tracer.LogExit();
        }

        private void SetDefaultCursorFn()
        {
            Tracer.LogEntrace();
            this.Cursor = Cursors.Default;
            Tracer.LogExit();

        }

        /// <summary>
        /// Wraps q; it is written both by the worker thread in SetDomainScope and by the browse
        /// handler on the UI thread.
        /// </summary>
        private DirectoryEntry Scope
        {
            get { return q; }
            set { q = value; }
        }
    }
}
