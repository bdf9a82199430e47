/*
 * Dialog that hosts a WPF DomainControllersettings control in an ElementHost, with Save, Cancel
 * and Test settings buttons around it. The constructor builds the controls and then initializes
 * the hosted control. Save writes the settings, copies the control's Scope into this form's Scope
 * property and closes with OK, so the caller can read Scope afterwards.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ElreVan.Utilities;
using ADCleaner.Properties;

namespace ADCleaner
{
    public class DomainControllerSettingForm : Form
    {
        /// <summary>
        /// Keeps whatever the caller set (or null) until Save replaces it with the hosted control's
        /// Scope.
        /// </summary>
        private System.DirectoryServices.DirectoryEntry scope;

        private IContainer components;
        private Button btSave;
        private Button btCancel;
        private Button btTestSettings;
        private System.Windows.Forms.Integration.ElementHost elementHost1;
        private DomainControllersettings domainControllersettings1;

        public System.DirectoryServices.DirectoryEntry Scope
        {
            get { return scope; }
            set { scope = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DomainControllerSettingForm()
        {
            Tracer.LogEntrace();
            InitializeComponent();
            // Runs after InitializeComponent because the hosted control is only created there.
            this.domainControllersettings1.Initialize();
            Tracer.LogExit();
        }


        private void btTestSettings_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // TestSetting runs synchronously on the UI thread, so the form shows a wait cursor and
            // disables Save and Cancel until it returns.
            this.Cursor = Cursors.WaitCursor;
            this.btSave.Enabled = false;
            this.btCancel.Enabled = false;

            this.domainControllersettings1.TestSetting();

            this.btSave.Enabled = true;
            this.btCancel.Enabled = true;
            this.Cursor = Cursors.Default;
            Tracer.LogExit();
        }

        //on click on save button
        private void btSave_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // Scope is read only after Save has run, and setting DialogResult to OK then closes
            // the modal dialog.
            this.domainControllersettings1.Save();
            if (this.domainControllersettings1 != null)
                this.scope = this.domainControllersettings1.Scope;
            DialogResult = DialogResult.OK;
            Tracer.LogExit();
        }

        //on click on cancel button
        private void btCancel_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // DialogResult is set before the close, so ShowDialog returns Cancel.
            DialogResult = DialogResult.Cancel;
            FindForm().Close();
            Tracer.LogExit();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DomainControllerSettingForm));
            this.btSave = new Button();
            this.btCancel = new Button();
            this.btTestSettings = new Button();
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.domainControllersettings1 = new DomainControllersettings();
            this.SuspendLayout();
            // 
            // btSave
            // 
            this.btSave.Image = Resources.Save;
            this.btSave.ImageAlign = ContentAlignment.MiddleLeft;
            this.btSave.Location = new Point(298, 312);
            this.btSave.Name = "btSave";
            this.btSave.Size = new Size(75, 23);
            this.btSave.TabIndex = 1;
            this.btSave.Text = "Save";
            this.btSave.UseVisualStyleBackColor = true;
            this.btSave.Click += new EventHandler(this.btSave_Click);
            // 
            // btCancel
            // 
            this.btCancel.Image = Resources.exit;
            this.btCancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.btCancel.Location = new Point(379, 312);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new Size(75, 23);
            this.btCancel.TabIndex = 2;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new EventHandler(this.btCancel_Click);
            // 
            // btTestSettings
            // 
            this.btTestSettings.Location = new Point(12, 312);
            this.btTestSettings.Name = "btTestSettings";
            this.btTestSettings.Size = new Size(100, 23);
            this.btTestSettings.TabIndex = 3;
            this.btTestSettings.Text = "Test settings";
            this.btTestSettings.UseVisualStyleBackColor = true;
            this.btTestSettings.Click += new EventHandler(this.btTestSettings_Click);
            // 
            // elementHost1
            // 
            this.elementHost1.Location = new Point(12, 12);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new Size(442, 294);
            this.elementHost1.TabIndex = 4;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = this.domainControllersettings1;
            // 
            // DomainControllerSettingForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(455, 341);
            this.Controls.Add(this.elementHost1);
            this.Controls.Add(this.btTestSettings);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btSave);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DomainControllerSettingForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Domain controller settings";
            this.ResumeLayout(false);
        }
    }
}
