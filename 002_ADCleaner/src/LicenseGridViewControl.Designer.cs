namespace ADCleaner
{
    partial class LicenseGridViewControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TextBox tbFilePath;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button btBrowse;
        private System.Windows.Forms.DataGridView dataGridLicense;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lbLicenseFilePath;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label lbRegisteredLicense;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lbScope;
        private System.Windows.Forms.Button btnBrowseScope;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.TextBox tbScope;
        private System.Windows.Forms.ComboBox cmbScopeType;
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tbFilePath = new System.Windows.Forms.TextBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btBrowse = new System.Windows.Forms.Button();
            this.panel4 = new System.Windows.Forms.Panel();
            this.lbRegisteredLicense = new System.Windows.Forms.Label();
            this.dataGridLicense = new System.Windows.Forms.DataGridView();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbLicenseFilePath = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lbScope = new System.Windows.Forms.Label();
            this.btnBrowseScope = new System.Windows.Forms.Button();
            this.panel5 = new System.Windows.Forms.Panel();
            this.tbScope = new System.Windows.Forms.TextBox();
            this.cmbScopeType = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridLicense)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 102F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel1.Controls.Add(this.tbFilePath, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel3, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel4, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.dataGridLicense, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnBrowseScope, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel5, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(676, 311);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // tbFilePath
            // 
            this.tbFilePath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbFilePath.Location = new System.Drawing.Point(102, 7);
            this.tbFilePath.Margin = new System.Windows.Forms.Padding(0, 7, 2, 3);
            this.tbFilePath.Name = "tbFilePath";
            this.tbFilePath.ReadOnly = true;
            this.tbFilePath.Size = new System.Drawing.Size(492, 20);
            this.tbFilePath.TabIndex = 14;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btBrowse);
            this.panel3.Location = new System.Drawing.Point(599, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(74, 26);
            this.panel3.TabIndex = 13;
            // 
            // btBrowse
            // 
            this.btBrowse.Location = new System.Drawing.Point(3, 3);
            this.btBrowse.Name = "btBrowse";
            this.btBrowse.Size = new System.Drawing.Size(69, 23);
            this.btBrowse.TabIndex = 7;
            this.btBrowse.Text = "Apply";
            this.btBrowse.UseVisualStyleBackColor = true;
            this.btBrowse.Click += new System.EventHandler(this.btBrowse_Click_1);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.lbRegisteredLicense);
            this.panel4.Location = new System.Drawing.Point(3, 63);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(96, 16);
            this.panel4.TabIndex = 11;
            // 
            // lbRegisteredLicense
            // 
            this.lbRegisteredLicense.AutoSize = true;
            this.lbRegisteredLicense.Location = new System.Drawing.Point(-1, 3);
            this.lbRegisteredLicense.Margin = new System.Windows.Forms.Padding(4, 0, 3, 0);
            this.lbRegisteredLicense.Name = "lbRegisteredLicense";
            this.lbRegisteredLicense.Size = new System.Drawing.Size(98, 13);
            this.lbRegisteredLicense.TabIndex = 9;
            this.lbRegisteredLicense.Text = "Registered License";
            // 
            // dataGridLicense
            // 
            this.dataGridLicense.AllowUserToAddRows = false;
            this.dataGridLicense.AllowUserToDeleteRows = false;
            this.dataGridLicense.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.LightGray;
            this.dataGridLicense.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridLicense.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridLicense.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridLicense.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridLicense.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.tableLayoutPanel1.SetColumnSpan(this.dataGridLicense, 3);
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridLicense.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridLicense.Location = new System.Drawing.Point(3, 93);
            this.dataGridLicense.MultiSelect = false;
            this.dataGridLicense.Name = "dataGridLicense";
            this.dataGridLicense.ReadOnly = true;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridLicense.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridLicense.RowHeadersVisible = false;
            this.dataGridLicense.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridLicense.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridLicense.Size = new System.Drawing.Size(670, 215);
            this.dataGridLicense.TabIndex = 10;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.panel1);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(96, 26);
            this.flowLayoutPanel1.TabIndex = 11;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lbLicenseFilePath);
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(93, 19);
            this.panel1.TabIndex = 1;
            // 
            // lbLicenseFilePath
            // 
            this.lbLicenseFilePath.AutoSize = true;
            this.lbLicenseFilePath.Location = new System.Drawing.Point(2, 1);
            this.lbLicenseFilePath.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lbLicenseFilePath.Name = "lbLicenseFilePath";
            this.lbLicenseFilePath.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.lbLicenseFilePath.Size = new System.Drawing.Size(91, 15);
            this.lbLicenseFilePath.TabIndex = 5;
            this.lbLicenseFilePath.Text = "License File Path";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lbScope);
            this.panel2.Location = new System.Drawing.Point(3, 35);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(96, 22);
            this.panel2.TabIndex = 15;
            // 
            // lbScope
            // 
            this.lbScope.AutoSize = true;
            this.lbScope.Location = new System.Drawing.Point(3, 0);
            this.lbScope.Name = "lbScope";
            this.lbScope.Size = new System.Drawing.Size(38, 13);
            this.lbScope.TabIndex = 0;
            this.lbScope.Text = "Scope";
            // 
            // btnBrowseScope
            // 
            this.btnBrowseScope.Enabled = false;
            this.btnBrowseScope.Image = global::ADCleaner.Properties.Resources.folder_closed;
            this.btnBrowseScope.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnBrowseScope.Location = new System.Drawing.Point(599, 35);
            this.btnBrowseScope.Name = "btnBrowseScope";
            this.btnBrowseScope.Size = new System.Drawing.Size(74, 22);
            this.btnBrowseScope.TabIndex = 17;
            this.btnBrowseScope.Text = "Browse";
            this.btnBrowseScope.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnBrowseScope.UseVisualStyleBackColor = true;
            this.btnBrowseScope.Click += new System.EventHandler(this.btnBrowseScope_Click);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.tbScope);
            this.panel5.Controls.Add(this.cmbScopeType);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(105, 35);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(488, 22);
            this.panel5.TabIndex = 18;
            // 
            // tbScope
            // 
            this.tbScope.Enabled = false;
            this.tbScope.Location = new System.Drawing.Point(130, 0);
            this.tbScope.Name = "tbScope";
            this.tbScope.ReadOnly = true;
            this.tbScope.Size = new System.Drawing.Size(355, 20);
            this.tbScope.TabIndex = 20;
            // 
            // cmbScopeType
            // 
            this.cmbScopeType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbScopeType.Enabled = false;
            this.cmbScopeType.FormattingEnabled = true;
            this.cmbScopeType.Items.AddRange(new object[] {
            "Domain",
            "OU",
            "Group"});
            this.cmbScopeType.Location = new System.Drawing.Point(3, 0);
            this.cmbScopeType.Name = "cmbScopeType";
            this.cmbScopeType.Size = new System.Drawing.Size(121, 21);
            this.cmbScopeType.TabIndex = 19;
            this.cmbScopeType.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // LicenseGridViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "LicenseGridViewControl";
            this.Size = new System.Drawing.Size(676, 311);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridLicense)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
