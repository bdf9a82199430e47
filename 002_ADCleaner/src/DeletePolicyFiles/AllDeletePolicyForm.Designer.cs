namespace ADCleaner.DeletePolicyFiles
{
    partial class AllDeletePolicyForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AllDeletePolicyForm));
            this.notificationList1 = new ADCleaner.DeletePolicyFiles.AllDeletePolicyList();
            this.SuspendLayout();
            // 
            // notificationList1
            // 
            this.notificationList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.notificationList1.Location = new System.Drawing.Point(0, 0);
            this.notificationList1.Name = "notificationList1";
            this.notificationList1.Size = new System.Drawing.Size(935, 407);
            this.notificationList1.TabIndex = 0;
            // 
            // AllDeletePolicyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(935, 407);
            this.Controls.Add(this.notificationList1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AllDeletePolicyForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Files Deleted Successfully";
            this.ResumeLayout(false);

        }

        #endregion

        private AllDeletePolicyList notificationList1;
    }
}
