namespace ADCleaner
{
    partial class BrowseOU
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
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.btokOU = new System.Windows.Forms.Button();
            this.btcancelOU = new System.Windows.Forms.Button();
            this.gbOU = new System.Windows.Forms.GroupBox();
            this.gbOU.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.Location = new System.Drawing.Point(18, 19);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(203, 202);
            this.treeView1.TabIndex = 0;
            this.treeView1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseClick);
            // 
            // btokOU
            // 
            this.btokOU.Location = new System.Drawing.Point(100, 254);
            this.btokOU.Name = "btokOU";
            this.btokOU.Size = new System.Drawing.Size(75, 23);
            this.btokOU.TabIndex = 1;
            this.btokOU.Text = "OK";
            this.btokOU.UseVisualStyleBackColor = true;
            this.btokOU.Click += new System.EventHandler(this.btokOU_Click);
            // 
            // btcancelOU
            // 
            this.btcancelOU.Location = new System.Drawing.Point(181, 254);
            this.btcancelOU.Name = "btcancelOU";
            this.btcancelOU.Size = new System.Drawing.Size(75, 23);
            this.btcancelOU.TabIndex = 2;
            this.btcancelOU.Text = "Cancel";
            this.btcancelOU.UseVisualStyleBackColor = true;
            this.btcancelOU.Click += new System.EventHandler(this.btcancelOU_Click);
            // 
            // gbOU
            // 
            this.gbOU.Controls.Add(this.treeView1);
            this.gbOU.Location = new System.Drawing.Point(17, 12);
            this.gbOU.Name = "gbOU";
            this.gbOU.Size = new System.Drawing.Size(239, 236);
            this.gbOU.TabIndex = 3;
            this.gbOU.TabStop = false;
            this.gbOU.Text = "Select OU";
            // 
            // BrowseOU
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(274, 284);
            this.Controls.Add(this.gbOU);
            this.Controls.Add(this.btcancelOU);
            this.Controls.Add(this.btokOU);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BrowseOU";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Browse OU";
            this.gbOU.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.Button btokOU;
        private System.Windows.Forms.Button btcancelOU;
        private System.Windows.Forms.GroupBox gbOU;
    }
}
