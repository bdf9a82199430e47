namespace ADCleaner
{
    partial class AboutBox1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbTitle = new System.Windows.Forms.Label();
            this.lbVersion = new System.Windows.Forms.Label();
            this.lbCopyright = new System.Windows.Forms.Label();
            this.tbDescription = new System.Windows.Forms.TextBox();
            this.btOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbTitle
            // 
            this.lbTitle.Location = new System.Drawing.Point(12, 12);
            this.lbTitle.Size = new System.Drawing.Size(360, 20);
            // 
            // lbVersion
            // 
            this.lbVersion.Location = new System.Drawing.Point(12, 36);
            this.lbVersion.Size = new System.Drawing.Size(360, 20);
            // 
            // lbCopyright
            // 
            this.lbCopyright.Location = new System.Drawing.Point(12, 60);
            this.lbCopyright.Size = new System.Drawing.Size(360, 20);
            // 
            // tbDescription
            // 
            this.tbDescription.Location = new System.Drawing.Point(12, 86);
            this.tbDescription.Multiline = true;
            this.tbDescription.ReadOnly = true;
            this.tbDescription.Size = new System.Drawing.Size(360, 110);
            // 
            // btOK
            // 
            this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOK.Location = new System.Drawing.Point(297, 206);
            this.btOK.Text = "OK";
            // 
            // AboutBox1
            // 
            this.AcceptButton = this.btOK;
            this.ClientSize = new System.Drawing.Size(384, 241);
            this.Controls.Add(this.lbTitle);
            this.Controls.Add(this.lbVersion);
            this.Controls.Add(this.lbCopyright);
            this.Controls.Add(this.tbDescription);
            this.Controls.Add(this.btOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbTitle;
        private System.Windows.Forms.Label lbVersion;
        private System.Windows.Forms.Label lbCopyright;
        private System.Windows.Forms.TextBox tbDescription;
        private System.Windows.Forms.Button btOK;
    }
}
