namespace ADCleaner
{
    partial class ComputerReportControl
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
            this.tsbAllComputers = new System.Windows.Forms.ToolStripButton();
            this.tsbDisabledComputers = new System.Windows.Forms.ToolStripButton();
            this.tsbInactiveComputers = new System.Windows.Forms.ToolStripButton();
            this.tsbWorkstations = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbDisable = new System.Windows.Forms.ToolStripButton();
            this.tsbDelete = new System.Windows.Forms.ToolStripButton();
            this.tsbMove = new System.Windows.Forms.ToolStripButton();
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
            this.tsbAllComputers,
            this.tsbDisabledComputers,
            this.tsbInactiveComputers,
            this.tsbWorkstations,
            this.toolStripSeparator1,
            this.tsbDisable,
            this.tsbDelete,
            this.tsbMove,
            this.tsbDisableAndMove});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(884, 25);
            this.toolStrip1.TabIndex = 0;
            // 
            // tsbAllComputers
            // 
            this.tsbAllComputers.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbAllComputers.Name = "tsbAllComputers";
            this.tsbAllComputers.Tag = ADCleaner.ReportType.AllComputers;
            this.tsbAllComputers.Text = "All Computers";
            this.tsbAllComputers.Click += new System.EventHandler(this.ReportButton_Click);
            // 
            // tsbDisabledComputers
            // 
            this.tsbDisabledComputers.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbDisabledComputers.Name = "tsbDisabledComputers";
            this.tsbDisabledComputers.Tag = ADCleaner.ReportType.DisabledComputers;
            this.tsbDisabledComputers.Text = "Disabled Computers";
            this.tsbDisabledComputers.Click += new System.EventHandler(this.ReportButton_Click);
            // 
            // tsbInactiveComputers
            // 
            this.tsbInactiveComputers.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbInactiveComputers.Name = "tsbInactiveComputers";
            this.tsbInactiveComputers.Tag = ADCleaner.ReportType.InactiveComputers;
            this.tsbInactiveComputers.Text = "Inactive Computers";
            this.tsbInactiveComputers.Click += new System.EventHandler(this.ReportButton_Click);
            // 
            // tsbWorkstations
            // 
            this.tsbWorkstations.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbWorkstations.Name = "tsbWorkstations";
            this.tsbWorkstations.Tag = ADCleaner.ReportType.Workstations;
            this.tsbWorkstations.Text = "Workstations";
            this.tsbWorkstations.Click += new System.EventHandler(this.ReportButton_Click);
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
            // tsbDelete
            // 
            this.tsbDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbDelete.Name = "tsbDelete";
            this.tsbDelete.Text = "Delete";
            this.tsbDelete.Click += new System.EventHandler(this.tsbDelete_Click);
            // 
            // tsbMove
            // 
            this.tsbMove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbMove.Name = "tsbMove";
            this.tsbMove.Text = "Move";
            this.tsbMove.Click += new System.EventHandler(this.tsbMove_Click);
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
            // ComputerReportControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.adUserList1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "ComputerReportControl";
            this.Size = new System.Drawing.Size(884, 670);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbAllComputers;
        private System.Windows.Forms.ToolStripButton tsbDisabledComputers;
        private System.Windows.Forms.ToolStripButton tsbInactiveComputers;
        private System.Windows.Forms.ToolStripButton tsbWorkstations;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbDisable;
        private System.Windows.Forms.ToolStripButton tsbDelete;
        private System.Windows.Forms.ToolStripButton tsbMove;
        private System.Windows.Forms.ToolStripButton tsbDisableAndMove;
        private ADUserList adUserList1;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
    }
}
