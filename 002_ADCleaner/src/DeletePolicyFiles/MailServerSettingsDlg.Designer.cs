namespace ADCleaner.DeletePolicyFiles
{
    partial class MailServerSettingsDlg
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
            this.lbSMTPServer = new System.Windows.Forms.Label();
            this.tbSMTPServer = new System.Windows.Forms.TextBox();
            this.lbSMTPPort = new System.Windows.Forms.Label();
            this.nudSMTPPort = new System.Windows.Forms.NumericUpDown();
            this.lbUserName = new System.Windows.Forms.Label();
            this.tbUserName = new System.Windows.Forms.TextBox();
            this.lbPassword = new System.Windows.Forms.Label();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.cbUseSSL = new System.Windows.Forms.CheckBox();
            this.btOk = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudSMTPPort)).BeginInit();
            this.SuspendLayout();
            // 
            // lbSMTPServer
            // 
            this.lbSMTPServer.AutoSize = true;
            this.lbSMTPServer.Location = new System.Drawing.Point(12, 15);
            this.lbSMTPServer.Name = "lbSMTPServer";
            this.lbSMTPServer.Size = new System.Drawing.Size(70, 13);
            this.lbSMTPServer.TabIndex = 0;
            this.lbSMTPServer.Text = "SMTP server:";
            // 
            // tbSMTPServer
            // 
            this.tbSMTPServer.Location = new System.Drawing.Point(160, 12);
            this.tbSMTPServer.Name = "tbSMTPServer";
            this.tbSMTPServer.Size = new System.Drawing.Size(220, 20);
            this.tbSMTPServer.TabIndex = 1;
            // 
            // lbSMTPPort
            // 
            this.lbSMTPPort.AutoSize = true;
            this.lbSMTPPort.Location = new System.Drawing.Point(12, 41);
            this.lbSMTPPort.Name = "lbSMTPPort";
            this.lbSMTPPort.Size = new System.Drawing.Size(29, 13);
            this.lbSMTPPort.TabIndex = 2;
            this.lbSMTPPort.Text = "Port:";
            // 
            // nudSMTPPort
            // 
            this.nudSMTPPort.Location = new System.Drawing.Point(160, 39);
            this.nudSMTPPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.nudSMTPPort.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudSMTPPort.Name = "nudSMTPPort";
            this.nudSMTPPort.Size = new System.Drawing.Size(80, 20);
            this.nudSMTPPort.TabIndex = 3;
            this.nudSMTPPort.Value = new decimal(new int[] {
            25,
            0,
            0,
            0});
            // 
            // lbUserName
            // 
            this.lbUserName.AutoSize = true;
            this.lbUserName.Location = new System.Drawing.Point(12, 67);
            this.lbUserName.Name = "lbUserName";
            this.lbUserName.Size = new System.Drawing.Size(142, 13);
            this.lbUserName.TabIndex = 4;
            this.lbUserName.Text = "User name (sender address):";
            // 
            // tbUserName
            // 
            this.tbUserName.Location = new System.Drawing.Point(160, 64);
            this.tbUserName.Name = "tbUserName";
            this.tbUserName.Size = new System.Drawing.Size(220, 20);
            this.tbUserName.TabIndex = 5;
            // 
            // lbPassword
            // 
            this.lbPassword.AutoSize = true;
            this.lbPassword.Location = new System.Drawing.Point(12, 93);
            this.lbPassword.Name = "lbPassword";
            this.lbPassword.Size = new System.Drawing.Size(56, 13);
            this.lbPassword.TabIndex = 6;
            this.lbPassword.Text = "Password:";
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new System.Drawing.Point(160, 90);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.Size = new System.Drawing.Size(220, 20);
            this.tbPassword.TabIndex = 7;
            this.tbPassword.UseSystemPasswordChar = true;
            // 
            // cbUseSSL
            // 
            this.cbUseSSL.AutoSize = true;
            this.cbUseSSL.Location = new System.Drawing.Point(160, 116);
            this.cbUseSSL.Name = "cbUseSSL";
            this.cbUseSSL.Size = new System.Drawing.Size(68, 17);
            this.cbUseSSL.TabIndex = 8;
            this.cbUseSSL.Text = "Use SSL";
            this.cbUseSSL.UseVisualStyleBackColor = true;
            // 
            // btOk
            // 
            this.btOk.Image = global::ADCleaner.Properties.Resources.Ok;
            this.btOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btOk.Location = new System.Drawing.Point(224, 145);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(75, 23);
            this.btOk.TabIndex = 9;
            this.btOk.Text = "OK";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Image = global::ADCleaner.Properties.Resources.exit;
            this.btCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btCancel.Location = new System.Drawing.Point(305, 145);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 10;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // MailServerSettingsDlg
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(392, 180);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.cbUseSSL);
            this.Controls.Add(this.tbPassword);
            this.Controls.Add(this.lbPassword);
            this.Controls.Add(this.tbUserName);
            this.Controls.Add(this.lbUserName);
            this.Controls.Add(this.nudSMTPPort);
            this.Controls.Add(this.lbSMTPPort);
            this.Controls.Add(this.tbSMTPServer);
            this.Controls.Add(this.lbSMTPServer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MailServerSettingsDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Mail Server Settings";
            ((System.ComponentModel.ISupportInitialize)(this.nudSMTPPort)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbSMTPServer;
        private System.Windows.Forms.TextBox tbSMTPServer;
        private System.Windows.Forms.Label lbSMTPPort;
        private System.Windows.Forms.NumericUpDown nudSMTPPort;
        private System.Windows.Forms.Label lbUserName;
        private System.Windows.Forms.TextBox tbUserName;
        private System.Windows.Forms.Label lbPassword;
        private System.Windows.Forms.TextBox tbPassword;
        private System.Windows.Forms.CheckBox cbUseSSL;
        private System.Windows.Forms.Button btOk;
        private System.Windows.Forms.Button btCancel;
    }
}
