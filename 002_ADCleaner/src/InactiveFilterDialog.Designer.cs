namespace ADCleaner
{
    partial class InactiveFilterDialog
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
            this.lblobjectname = new System.Windows.Forms.Label();
            this.lbldaysstring = new System.Windows.Forms.Label();
            this.nudInactiveDays = new System.Windows.Forms.NumericUpDown();
            this.rbCurrentDC = new System.Windows.Forms.RadioButton();
            this.rbAllDc = new System.Windows.Forms.RadioButton();
            this.btOKInactiveUsers = new System.Windows.Forms.Button();
            this.pnlQueryOption = new System.Windows.Forms.Panel();
            this.lblAccuracyMode = new System.Windows.Forms.Label();
            this.lblQuikMode = new System.Windows.Forms.Label();
            this.lbNote = new System.Windows.Forms.Label();
            this.btCancel = new System.Windows.Forms.Button();
            this.gbQueryOption = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.nudInactiveDays)).BeginInit();
            this.pnlQueryOption.SuspendLayout();
            this.gbQueryOption.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblobjectname
            // 
            this.lblobjectname.AutoSize = true;
            this.lblobjectname.Location = new System.Drawing.Point(41, 24);
            this.lblobjectname.Name = "lblobjectname";
            this.lblobjectname.Size = new System.Drawing.Size(155, 13);
            this.lblobjectname.TabIndex = 0;
            this.lblobjectname.Text = "Users not logged on for last ";
            // 
            // lbldaysstring
            // 
            this.lbldaysstring.AutoSize = true;
            this.lbldaysstring.Location = new System.Drawing.Point(265, 24);
            this.lbldaysstring.Name = "lbldaysstring";
            this.lbldaysstring.Size = new System.Drawing.Size(32, 13);
            this.lbldaysstring.TabIndex = 1;
            this.lbldaysstring.Text = "days";
            // 
            // nudInactiveDays
            // 
            this.nudInactiveDays.Location = new System.Drawing.Point(200, 20);
            this.nudInactiveDays.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudInactiveDays.Name = "nudInactiveDays";
            this.nudInactiveDays.Size = new System.Drawing.Size(62, 20);
            this.nudInactiveDays.TabIndex = 2;
            this.nudInactiveDays.Value = new decimal(new int[] {
            7,
            0,
            0,
            0});
            // 
            // rbCurrentDC
            // 
            this.rbCurrentDC.AutoSize = true;
            this.rbCurrentDC.Checked = true;
            this.rbCurrentDC.Location = new System.Drawing.Point(7, 4);
            this.rbCurrentDC.Name = "rbCurrentDC";
            this.rbCurrentDC.Size = new System.Drawing.Size(82, 17);
            this.rbCurrentDC.TabIndex = 3;
            this.rbCurrentDC.TabStop = true;
            this.rbCurrentDC.Text = "&Quick Mode";
            this.rbCurrentDC.UseVisualStyleBackColor = true;
            // 
            // rbAllDc
            // 
            this.rbAllDc.AutoSize = true;
            this.rbAllDc.Location = new System.Drawing.Point(7, 39);
            this.rbAllDc.Name = "rbAllDc";
            this.rbAllDc.Size = new System.Drawing.Size(99, 17);
            this.rbAllDc.TabIndex = 4;
            this.rbAllDc.Text = "A&ccuracy Mode";
            this.rbAllDc.UseVisualStyleBackColor = true;
            // 
            // btOKInactiveUsers
            // 
            this.btOKInactiveUsers.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btOKInactiveUsers.Location = new System.Drawing.Point(216, 177);
            this.btOKInactiveUsers.Name = "btOKInactiveUsers";
            this.btOKInactiveUsers.Size = new System.Drawing.Size(65, 23);
            this.btOKInactiveUsers.TabIndex = 5;
            this.btOKInactiveUsers.Text = "OK";
            this.btOKInactiveUsers.UseVisualStyleBackColor = true;
            this.btOKInactiveUsers.Click += new System.EventHandler(this.btOKInactiveUsers_Click);
            // 
            // pnlQueryOption
            // 
            this.pnlQueryOption.Controls.Add(this.lblAccuracyMode);
            this.pnlQueryOption.Controls.Add(this.lblQuikMode);
            this.pnlQueryOption.Controls.Add(this.lbNote);
            this.pnlQueryOption.Controls.Add(this.rbAllDc);
            this.pnlQueryOption.Controls.Add(this.rbCurrentDC);
            this.pnlQueryOption.Location = new System.Drawing.Point(6, 13);
            this.pnlQueryOption.Name = "pnlQueryOption";
            this.pnlQueryOption.Size = new System.Drawing.Size(341, 109);
            this.pnlQueryOption.TabIndex = 6;
            // 
            // lblAccuracyMode
            // 
            this.lblAccuracyMode.AutoSize = true;
            this.lblAccuracyMode.Location = new System.Drawing.Point(20, 57);
            this.lblAccuracyMode.Name = "lblAccuracyMode";
            this.lblAccuracyMode.Size = new System.Drawing.Size(305, 13);
            this.lblAccuracyMode.TabIndex = 9;
            this.lblAccuracyMode.Text = "Lookup each user on all domain controllers to determine the true last logon time" +
                ".";
            // 
            // lblQuikMode
            // 
            this.lblQuikMode.AutoSize = true;
            this.lblQuikMode.Location = new System.Drawing.Point(20, 21);
            this.lblQuikMode.Name = "lblQuikMode";
            this.lblQuikMode.Size = new System.Drawing.Size(241, 13);
            this.lblQuikMode.TabIndex = 8;
            this.lblQuikMode.Text = "Lookup each user on this DC to determine last logon time.";
            // 
            // lbNote
            // 
            this.lbNote.AutoSize = true;
            this.lbNote.Location = new System.Drawing.Point(20, 79);
            this.lbNote.Name = "lbNote";
            this.lbNote.Size = new System.Drawing.Size(305, 26);
            this.lbNote.TabIndex = 7;
            this.lbNote.Text = "Note: This option increases time for query and issues queries to all the domain c" +
                "ontrollers.";
            // 
            // btCancel
            // 
            this.btCancel.Location = new System.Drawing.Point(290, 178);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 7;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // gbQueryOption
            // 
            this.gbQueryOption.Controls.Add(this.pnlQueryOption);
            this.gbQueryOption.Location = new System.Drawing.Point(12, 41);
            this.gbQueryOption.Name = "gbQueryOption";
            this.gbQueryOption.Size = new System.Drawing.Size(353, 128);
            this.gbQueryOption.TabIndex = 8;
            this.gbQueryOption.TabStop = false;
            // 
            // InactiveFilterDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(378, 208);
            this.Controls.Add(this.gbQueryOption);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOKInactiveUsers);
            this.Controls.Add(this.nudInactiveDays);
            this.Controls.Add(this.lbldaysstring);
            this.Controls.Add(this.lblobjectname);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InactiveFilterDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Filter Inactive Users";
            ((System.ComponentModel.ISupportInitialize)(this.nudInactiveDays)).EndInit();
            this.pnlQueryOption.ResumeLayout(false);
            this.pnlQueryOption.PerformLayout();
            this.gbQueryOption.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblobjectname;
        private System.Windows.Forms.Label lbldaysstring;
        private System.Windows.Forms.NumericUpDown nudInactiveDays;
        private System.Windows.Forms.RadioButton rbCurrentDC;
        private System.Windows.Forms.RadioButton rbAllDc;
        private System.Windows.Forms.Button btOKInactiveUsers;
        private System.Windows.Forms.Panel pnlQueryOption;
        private System.Windows.Forms.Label lbNote;
        private System.Windows.Forms.Label lblQuikMode;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Label lblAccuracyMode;
        private System.Windows.Forms.GroupBox gbQueryOption;
    }
}
