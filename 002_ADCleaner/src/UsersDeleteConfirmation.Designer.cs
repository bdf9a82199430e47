namespace ADCleaner
{
    partial class UsersDeleteConfirmation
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
            this.tbDeletingObjectList = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btCancel = new System.Windows.Forms.Button();
            this.btOk = new System.Windows.Forms.Button();
            this.lbConfirmation = new System.Windows.Forms.Label();
            this.gbDeleteOptions = new System.Windows.Forms.GroupBox();
            this.cbhomefolder = new System.Windows.Forms.CheckBox();
            this.cbterminalhomefolder = new System.Windows.Forms.CheckBox();
            this.cbProfie = new System.Windows.Forms.CheckBox();
            this.cbterminalprofile = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.gbDeleteOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbDeletingObjectList
            // 
            this.tbDeletingObjectList.AcceptsReturn = true;
            this.tbDeletingObjectList.AcceptsTab = true;
            this.tbDeletingObjectList.Location = new System.Drawing.Point(64, 36);
            this.tbDeletingObjectList.Multiline = true;
            this.tbDeletingObjectList.Name = "tbDeletingObjectList";
            this.tbDeletingObjectList.ReadOnly = true;
            this.tbDeletingObjectList.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbDeletingObjectList.Size = new System.Drawing.Size(281, 68);
            this.tbDeletingObjectList.TabIndex = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::ADCleaner.Properties.Resources.information1;
            this.pictureBox1.Location = new System.Drawing.Point(16, 52);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(34, 34);
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // btCancel
            // 
            this.btCancel.Location = new System.Drawing.Point(285, 188);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(60, 23);
            this.btCancel.TabIndex = 6;
            this.btCancel.Text = "&Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // btOk
            // 
            this.btOk.Location = new System.Drawing.Point(218, 188);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(61, 23);
            this.btOk.TabIndex = 7;
            this.btOk.Text = "&Ok";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // lbConfirmation
            // 
            this.lbConfirmation.AutoSize = true;
            this.lbConfirmation.Location = new System.Drawing.Point(13, 9);
            this.lbConfirmation.Name = "lbConfirmation";
            this.lbConfirmation.Size = new System.Drawing.Size(209, 13);
            this.lbConfirmation.TabIndex = 8;
            this.lbConfirmation.Text = "Are you sure you want to delete these users?";
            // 
            // gbDeleteOptions
            // 
            this.gbDeleteOptions.Controls.Add(this.cbhomefolder);
            this.gbDeleteOptions.Controls.Add(this.cbterminalhomefolder);
            this.gbDeleteOptions.Controls.Add(this.cbProfie);
            this.gbDeleteOptions.Controls.Add(this.cbterminalprofile);
            this.gbDeleteOptions.Location = new System.Drawing.Point(16, 111);
            this.gbDeleteOptions.Name = "gbDeleteOptions";
            this.gbDeleteOptions.Size = new System.Drawing.Size(328, 71);
            this.gbDeleteOptions.TabIndex = 9;
            this.gbDeleteOptions.TabStop = false;
            this.gbDeleteOptions.Text = "Delete options";
            // 
            // cbhomefolder
            // 
            this.cbhomefolder.AutoSize = true;
            this.cbhomefolder.Location = new System.Drawing.Point(6, 19);
            this.cbhomefolder.Name = "cbhomefolder";
            this.cbhomefolder.Size = new System.Drawing.Size(150, 17);
            this.cbhomefolder.TabIndex = 0;
            this.cbhomefolder.Text = "Delete remote home folder";
            this.cbhomefolder.UseVisualStyleBackColor = true;
            // 
            // cbterminalhomefolder
            // 
            this.cbterminalhomefolder.AutoSize = true;
            this.cbterminalhomefolder.Location = new System.Drawing.Point(156, 19);
            this.cbterminalhomefolder.Name = "cbterminalhomefolder";
            this.cbterminalhomefolder.Size = new System.Drawing.Size(154, 17);
            this.cbterminalhomefolder.TabIndex = 1;
            this.cbterminalhomefolder.Text = "Delete terminal home folder";
            this.cbterminalhomefolder.UseVisualStyleBackColor = true;
            // 
            // cbProfie
            // 
            this.cbProfie.AutoSize = true;
            this.cbProfie.Location = new System.Drawing.Point(6, 42);
            this.cbProfie.Name = "cbProfie";
            this.cbProfie.Size = new System.Drawing.Size(128, 17);
            this.cbProfie.TabIndex = 2;
            this.cbProfie.Text = "Delete remote profile";
            this.cbProfie.UseVisualStyleBackColor = true;
            // 
            // cbterminalprofile
            // 
            this.cbterminalprofile.AutoSize = true;
            this.cbterminalprofile.Location = new System.Drawing.Point(156, 42);
            this.cbterminalprofile.Name = "cbterminalprofile";
            this.cbterminalprofile.Size = new System.Drawing.Size(167, 17);
            this.cbterminalprofile.TabIndex = 3;
            this.cbterminalprofile.Text = "Delete terminal profile folder";
            this.cbterminalprofile.UseVisualStyleBackColor = true;
            // 
            // UsersDeleteConfirmation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(348, 215);
            this.Controls.Add(this.gbDeleteOptions);
            this.Controls.Add(this.lbConfirmation);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.tbDeletingObjectList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UsersDeleteConfirmation";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Confirmation";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.gbDeleteOptions.ResumeLayout(false);
            this.gbDeleteOptions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

        private System.Windows.Forms.TextBox tbDeletingObjectList;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Button btOk;
        private System.Windows.Forms.Label lbConfirmation;
        private System.Windows.Forms.GroupBox gbDeleteOptions;
        private System.Windows.Forms.CheckBox cbhomefolder;
        private System.Windows.Forms.CheckBox cbterminalhomefolder;
        private System.Windows.Forms.CheckBox cbProfie;
        private System.Windows.Forms.CheckBox cbterminalprofile;
    }
}
