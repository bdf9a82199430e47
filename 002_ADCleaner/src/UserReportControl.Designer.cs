namespace ADCleaner
{
    partial class UserReportControl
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbAllUsers = new System.Windows.Forms.ToolStripButton();
            this.tsbDisabledUsers = new System.Windows.Forms.ToolStripButton();
            this.tsbAccountExpiredUsers = new System.Windows.Forms.ToolStripButton();
            this.tsbInactiveUsers = new System.Windows.Forms.ToolStripButton();
            this.tsbUsersNeverLoggedOn = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbDisable = new System.Windows.Forms.ToolStripButton();
            this.tsbEnable = new System.Windows.Forms.ToolStripButton();
            this.tsbDelete = new System.Windows.Forms.ToolStripButton();
            this.tsbDisableAndMove = new System.Windows.Forms.ToolStripButton();
            this.adUserList1 = new ADCleaner.ADUserList();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAllUsers,
            this.tsbDisabledUsers,
            this.tsbAccountExpiredUsers,
            this.tsbInactiveUsers,
            this.tsbUsersNeverLoggedOn,
            this.toolStripSeparator1,
            this.tsbDisable,
            this.tsbEnable,
            this.tsbDelete,
            this.tsbDisableAndMove});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(884, 25);
            this.toolStrip1.TabIndex = 0;
            // 
            // tsbAllUsers
            // 
            this.tsbAllUsers.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbAllUsers.Name = "tsbAllUsers";
            this.tsbAllUsers.Tag = ADCleaner.ReportType.AllUsers;
            this.tsbAllUsers.Text = "All Users";
            this.tsbAllUsers.Click += new System.EventHandler(this.ReportButton_Click);
            // 
            // tsbDisabledUsers
            // 
            this.tsbDisabledUsers.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbDisabledUsers.Name = "tsbDisabledUsers";
            this.tsbDisabledUsers.Tag = ADCleaner.ReportType.DisabledUsers;
            this.tsbDisabledUsers.Text = "Disabled Users";
            this.tsbDisabledUsers.Click += new System.EventHandler(this.ReportButton_Click);
            // 
            // tsbAccountExpiredUsers
            // 
            this.tsbAccountExpiredUsers.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbAccountExpiredUsers.Name = "tsbAccountExpiredUsers";
            this.tsbAccountExpiredUsers.Tag = ADCleaner.ReportType.AccountExpiredUsers;
            this.tsbAccountExpiredUsers.Text = "Account Expired Users";
            this.tsbAccountExpiredUsers.Click += new System.EventHandler(this.ReportButton_Click);
            // 
            // tsbInactiveUsers
            // 
            this.tsbInactiveUsers.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbInactiveUsers.Name = "tsbInactiveUsers";
            this.tsbInactiveUsers.Tag = ADCleaner.ReportType.InactiveUsers;
            this.tsbInactiveUsers.Text = "Inactive Users";
            this.tsbInactiveUsers.Click += new System.EventHandler(this.ReportButton_Click);
            // 
            // tsbUsersNeverLoggedOn
            // 
            this.tsbUsersNeverLoggedOn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbUsersNeverLoggedOn.Name = "tsbUsersNeverLoggedOn";
            this.tsbUsersNeverLoggedOn.Tag = ADCleaner.ReportType.UsersNeverLoggedOn;
            this.tsbUsersNeverLoggedOn.Text = "Never Logged On";
            this.tsbUsersNeverLoggedOn.Click += new System.EventHandler(this.ReportButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // tsbDisable
            // 
            this.tsbDisable.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbDisable.Name = "tsbDisable";
            this.tsbDisable.Text = "Disable";
            this.tsbDisable.Click += new System.EventHandler(this.tsbDisable_Click);
            // 
            // tsbEnable
            // 
            this.tsbEnable.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbEnable.Name = "tsbEnable";
            this.tsbEnable.Text = "Enable";
            this.tsbEnable.Click += new System.EventHandler(this.tsbEnable_Click);
            // 
            // tsbDelete
            // 
            this.tsbDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbDelete.Name = "tsbDelete";
            this.tsbDelete.Text = "Delete";
            this.tsbDelete.Click += new System.EventHandler(this.tsbDelete_Click);
            // 
            // tsbDisableAndMove
            // 
            this.tsbDisableAndMove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbDisableAndMove.Name = "tsbDisableAndMove";
            this.tsbDisableAndMove.Text = "Disable and Move";
            this.tsbDisableAndMove.Click += new System.EventHandler(this.tsbDisableAndMove_Click);
            // 
            // adUserList1
            // 
            this.adUserList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.adUserList1.Location = new System.Drawing.Point(0, 25);
            this.adUserList1.Name = "adUserList1";
            this.adUserList1.Size = new System.Drawing.Size(884, 645);
            this.adUserList1.TabIndex = 1;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // UserReportControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.adUserList1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "UserReportControl";
            this.Size = new System.Drawing.Size(884, 670);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbAllUsers;
        private System.Windows.Forms.ToolStripButton tsbDisabledUsers;
        private System.Windows.Forms.ToolStripButton tsbAccountExpiredUsers;
        private System.Windows.Forms.ToolStripButton tsbInactiveUsers;
        private System.Windows.Forms.ToolStripButton tsbUsersNeverLoggedOn;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbDisable;
        private System.Windows.Forms.ToolStripButton tsbEnable;
        private System.Windows.Forms.ToolStripButton tsbDelete;
        private System.Windows.Forms.ToolStripButton tsbDisableAndMove;
        private ADUserList adUserList1;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
    }
}
