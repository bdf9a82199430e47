namespace ADCleaner.DeletePolicyFiles
{
    partial class AllDeletePolicyList
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle alternatingRowsStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle columnHeadersStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle defaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowHeadersStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgvNotification = new System.Windows.Forms.DataGridView();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btRefresh = new System.Windows.Forms.Button();
            this.btNew = new System.Windows.Forms.Button();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.btConfigureMailServer = new System.Windows.Forms.Button();
            this.pnlTaskRunTime = new System.Windows.Forms.Panel();
            this.btTaskTimeChange = new System.Windows.Forms.Button();
            this.taskRunTimePicker = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlRunAsName = new System.Windows.Forms.Panel();
            this.btChangeAuthentication = new System.Windows.Forms.Button();
            this.tbAuthenName = new System.Windows.Forms.TextBox();
            this.lbRunas = new System.Windows.Forms.Label();
            this.cmsHelp = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.userManualToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.customerFeedbackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.productHomeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.registerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.purchaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.dgvNotification)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.pnlTaskRunTime.SuspendLayout();
            this.pnlRunAsName.SuspendLayout();
            this.cmsHelp.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvNotification
            // 
            this.dgvNotification.AllowUserToAddRows = false;
            this.dgvNotification.AllowUserToDeleteRows = false;
            alternatingRowsStyle.BackColor = System.Drawing.Color.LightGray;
            this.dgvNotification.AlternatingRowsDefaultCellStyle = alternatingRowsStyle;
            this.dgvNotification.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            columnHeadersStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            columnHeadersStyle.BackColor = System.Drawing.SystemColors.Control;
            columnHeadersStyle.Font = new System.Drawing.Font(System.Windows.Forms.Control.DefaultFont.FontFamily, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            columnHeadersStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            columnHeadersStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            columnHeadersStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            columnHeadersStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvNotification.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
            this.dgvNotification.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.tableLayoutPanel1.SetColumnSpan(this.dgvNotification, 2);
            defaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            defaultCellStyle.BackColor = System.Drawing.SystemColors.Window;
            defaultCellStyle.Font = new System.Drawing.Font(System.Windows.Forms.Control.DefaultFont.FontFamily, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            defaultCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            defaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            defaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvNotification.DefaultCellStyle = defaultCellStyle;
            this.dgvNotification.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvNotification.Location = new System.Drawing.Point(3, 33);
            this.dgvNotification.Name = "dgvNotification";
            this.dgvNotification.ReadOnly = true;
            rowHeadersStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            rowHeadersStyle.BackColor = System.Drawing.SystemColors.Control;
            rowHeadersStyle.Font = new System.Drawing.Font(System.Windows.Forms.Control.DefaultFont.FontFamily, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            rowHeadersStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            rowHeadersStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            rowHeadersStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            rowHeadersStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvNotification.RowHeadersDefaultCellStyle = rowHeadersStyle;
            this.dgvNotification.RowHeadersVisible = false;
            this.dgvNotification.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvNotification.Size = new System.Drawing.Size(888, 338);
            this.dgvNotification.TabIndex = 0;
            this.dgvNotification.CellMouseMove += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvNotification_CellMouseMove);
            this.dgvNotification.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvNotification_CellContentClick);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 74.49664F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25.50336F));
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.dgvNotification, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel2, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(894, 374);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.btRefresh);
            this.flowLayoutPanel1.Controls.Add(this.btNew);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(665, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(229, 30);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // btRefresh
            // 
            this.btRefresh.Image = global::ADCleaner.Properties.Resources.refresh;
            this.btRefresh.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btRefresh.Location = new System.Drawing.Point(151, 3);
            this.btRefresh.Name = "btRefresh";
            this.btRefresh.Size = new System.Drawing.Size(75, 23);
            this.btRefresh.TabIndex = 0;
            this.btRefresh.Text = "Refresh";
            this.btRefresh.UseVisualStyleBackColor = true;
            this.btRefresh.Click += new System.EventHandler(this.btRefresh_Click);
            // 
            // btNew
            // 
            this.btNew.Image = global::ADCleaner.Properties.Resources.add;
            this.btNew.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btNew.Location = new System.Drawing.Point(6, 3);
            this.btNew.Name = "btNew";
            this.btNew.Size = new System.Drawing.Size(139, 23);
            this.btNew.TabIndex = 1;
            this.btNew.Text = "New Delete Policy";
            this.btNew.UseVisualStyleBackColor = true;
            this.btNew.Click += new System.EventHandler(this.btNew_Click);
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this.btConfigureMailServer);
            this.flowLayoutPanel2.Controls.Add(this.pnlTaskRunTime);
            this.flowLayoutPanel2.Controls.Add(this.pnlRunAsName);
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(665, 30);
            this.flowLayoutPanel2.TabIndex = 1;
            // 
            // btConfigureMailServer
            // 
            this.btConfigureMailServer.Image = global::ADCleaner.Properties.Resources.mail_server;
            this.btConfigureMailServer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btConfigureMailServer.Location = new System.Drawing.Point(3, 3);
            this.btConfigureMailServer.Name = "btConfigureMailServer";
            this.btConfigureMailServer.Size = new System.Drawing.Size(144, 23);
            this.btConfigureMailServer.TabIndex = 2;
            this.btConfigureMailServer.Text = "Mail Server Settings";
            this.btConfigureMailServer.UseVisualStyleBackColor = true;
            this.btConfigureMailServer.Click += new System.EventHandler(this.btConfigureMailServer_Click);
            // 
            // pnlTaskRunTime
            // 
            this.pnlTaskRunTime.Controls.Add(this.btTaskTimeChange);
            this.pnlTaskRunTime.Controls.Add(this.taskRunTimePicker);
            this.pnlTaskRunTime.Controls.Add(this.label1);
            this.pnlTaskRunTime.Location = new System.Drawing.Point(153, 3);
            this.pnlTaskRunTime.Name = "pnlTaskRunTime";
            this.pnlTaskRunTime.Size = new System.Drawing.Size(258, 23);
            this.pnlTaskRunTime.TabIndex = 4;
            // 
            // btTaskTimeChange
            // 
            this.btTaskTimeChange.Location = new System.Drawing.Point(194, 0);
            this.btTaskTimeChange.Name = "btTaskTimeChange";
            this.btTaskTimeChange.Size = new System.Drawing.Size(58, 23);
            this.btTaskTimeChange.TabIndex = 2;
            this.btTaskTimeChange.Text = "Change";
            this.btTaskTimeChange.UseVisualStyleBackColor = true;
            this.btTaskTimeChange.Click += new System.EventHandler(this.btTaskTimeChange_Click);
            // 
            // taskRunTimePicker
            // 
            this.taskRunTimePicker.CustomFormat = "HH:mm";
            this.taskRunTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.taskRunTimePicker.Location = new System.Drawing.Point(121, 2);
            this.taskRunTimePicker.Name = "taskRunTimePicker";
            this.taskRunTimePicker.ShowUpDown = true;
            this.taskRunTimePicker.Size = new System.Drawing.Size(69, 20);
            this.taskRunTimePicker.TabIndex = 1;
            this.taskRunTimePicker.Value = new System.DateTime(2009, 11, 14, 6, 30, 0, 0);
            this.taskRunTimePicker.ValueChanged += new System.EventHandler(this.taskRunTimePicker_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(122, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Task run time:";
            // 
            // pnlRunAsName
            // 
            this.pnlRunAsName.Controls.Add(this.btChangeAuthentication);
            this.pnlRunAsName.Controls.Add(this.tbAuthenName);
            this.pnlRunAsName.Controls.Add(this.lbRunas);
            this.pnlRunAsName.Location = new System.Drawing.Point(417, 3);
            this.pnlRunAsName.Name = "pnlRunAsName";
            this.pnlRunAsName.Size = new System.Drawing.Size(245, 23);
            this.pnlRunAsName.TabIndex = 5;
            // 
            // btChangeAuthentication
            // 
            this.btChangeAuthentication.Location = new System.Drawing.Point(173, 0);
            this.btChangeAuthentication.Name = "btChangeAuthentication";
            this.btChangeAuthentication.Size = new System.Drawing.Size(69, 23);
            this.btChangeAuthentication.TabIndex = 2;
            this.btChangeAuthentication.Text = "Change";
            this.btChangeAuthentication.UseVisualStyleBackColor = true;
            this.btChangeAuthentication.Click += new System.EventHandler(this.btChangeAuthentication_Click);
            // 
            // tbAuthenName
            // 
            this.tbAuthenName.Enabled = false;
            this.tbAuthenName.Location = new System.Drawing.Point(48, 2);
            this.tbAuthenName.Name = "tbAuthenName";
            this.tbAuthenName.Size = new System.Drawing.Size(119, 20);
            this.tbAuthenName.TabIndex = 1;
            // 
            // lbRunas
            // 
            this.lbRunas.AutoSize = true;
            this.lbRunas.Location = new System.Drawing.Point(6, 5);
            this.lbRunas.Name = "lbRunas";
            this.lbRunas.Size = new System.Drawing.Size(44, 13);
            this.lbRunas.TabIndex = 0;
            this.lbRunas.Text = "Run as:";
            // 
            // cmsHelp
            // 
            this.cmsHelp.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.userManualToolStripMenuItem,
            this.customerFeedbackToolStripMenuItem,
            this.productHomeToolStripMenuItem,
            this.registerToolStripMenuItem,
            this.purchaseToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.cmsHelp.Name = "cmsHelp";
            this.cmsHelp.Size = new System.Drawing.Size(170, 136);
            // 
            // userManualToolStripMenuItem
            // 
            this.userManualToolStripMenuItem.Name = "userManualToolStripMenuItem";
            this.userManualToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.userManualToolStripMenuItem.Text = "User Manual";
            // 
            // customerFeedbackToolStripMenuItem
            // 
            this.customerFeedbackToolStripMenuItem.Name = "customerFeedbackToolStripMenuItem";
            this.customerFeedbackToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.customerFeedbackToolStripMenuItem.Text = "Customer Feedback";
            // 
            // productHomeToolStripMenuItem
            // 
            this.productHomeToolStripMenuItem.Name = "productHomeToolStripMenuItem";
            this.productHomeToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.productHomeToolStripMenuItem.Text = "Product Home";
            // 
            // registerToolStripMenuItem
            // 
            this.registerToolStripMenuItem.Name = "registerToolStripMenuItem";
            this.registerToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.registerToolStripMenuItem.Text = "Register";
            // 
            // purchaseToolStripMenuItem
            // 
            this.purchaseToolStripMenuItem.Name = "purchaseToolStripMenuItem";
            this.purchaseToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.purchaseToolStripMenuItem.Text = "Purchase";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.aboutToolStripMenuItem.Text = "About";
            // 
            // AllDeletePolicyList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "AllDeletePolicyList";
            this.Size = new System.Drawing.Size(894, 374);
            ((System.ComponentModel.ISupportInitialize)(this.dgvNotification)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.pnlTaskRunTime.ResumeLayout(false);
            this.pnlTaskRunTime.PerformLayout();
            this.pnlRunAsName.ResumeLayout(false);
            this.pnlRunAsName.PerformLayout();
            this.cmsHelp.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btRefresh;
        private System.Windows.Forms.Button btNew;
        private System.Windows.Forms.Button btConfigureMailServer;
        private System.Windows.Forms.DataGridView dgvNotification;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.ContextMenuStrip cmsHelp;
        private System.Windows.Forms.ToolStripMenuItem userManualToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem customerFeedbackToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem productHomeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem registerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem purchaseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.Panel pnlTaskRunTime;
        private System.Windows.Forms.Button btTaskTimeChange;
        private System.Windows.Forms.DateTimePicker taskRunTimePicker;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel pnlRunAsName;
        private System.Windows.Forms.Label lbRunas;
        private System.Windows.Forms.Button btChangeAuthentication;
        private System.Windows.Forms.TextBox tbAuthenName;
    }
}
