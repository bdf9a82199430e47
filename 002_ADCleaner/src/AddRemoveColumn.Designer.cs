namespace ADCleaner
{
    partial class AddRemoveColumn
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
            this.lbAvailable = new System.Windows.Forms.Label();
            this.lbSelected = new System.Windows.Forms.Label();
            this.lbxAvailable = new System.Windows.Forms.ListBox();
            this.lbxSelected = new System.Windows.Forms.ListBox();
            this.btAdd = new System.Windows.Forms.Button();
            this.btRemove = new System.Windows.Forms.Button();
            this.cbAllAttributes = new System.Windows.Forms.CheckBox();
            this.lbNote = new System.Windows.Forms.Label();
            this.btOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbAvailable
            // 
            this.lbAvailable.AutoSize = true;
            this.lbAvailable.Location = new System.Drawing.Point(12, 9);
            this.lbAvailable.Name = "lbAvailable";
            this.lbAvailable.Size = new System.Drawing.Size(95, 13);
            this.lbAvailable.TabIndex = 0;
            this.lbAvailable.Text = "Available Columns";
            // 
            // lbSelected
            // 
            this.lbSelected.AutoSize = true;
            this.lbSelected.Location = new System.Drawing.Point(312, 9);
            this.lbSelected.Name = "lbSelected";
            this.lbSelected.Size = new System.Drawing.Size(94, 13);
            this.lbSelected.TabIndex = 1;
            this.lbSelected.Text = "Selected Columns";
            // 
            // lbxAvailable
            // 
            this.lbxAvailable.FormattingEnabled = true;
            this.lbxAvailable.Location = new System.Drawing.Point(12, 27);
            this.lbxAvailable.Name = "lbxAvailable";
            this.lbxAvailable.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbxAvailable.Size = new System.Drawing.Size(200, 264);
            this.lbxAvailable.TabIndex = 2;
            // 
            // lbxSelected
            // 
            this.lbxSelected.FormattingEnabled = true;
            this.lbxSelected.Location = new System.Drawing.Point(312, 27);
            this.lbxSelected.Name = "lbxSelected";
            this.lbxSelected.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbxSelected.Size = new System.Drawing.Size(200, 264);
            this.lbxSelected.TabIndex = 5;
            // 
            // btAdd
            // 
            this.btAdd.Location = new System.Drawing.Point(224, 110);
            this.btAdd.Name = "btAdd";
            this.btAdd.Size = new System.Drawing.Size(76, 23);
            this.btAdd.TabIndex = 3;
            this.btAdd.Text = "Add >";
            this.btAdd.UseVisualStyleBackColor = true;
            this.btAdd.Click += new System.EventHandler(this.btAdd_Click);
            // 
            // btRemove
            // 
            this.btRemove.Location = new System.Drawing.Point(224, 145);
            this.btRemove.Name = "btRemove";
            this.btRemove.Size = new System.Drawing.Size(76, 23);
            this.btRemove.TabIndex = 4;
            this.btRemove.Text = "< Remove";
            this.btRemove.UseVisualStyleBackColor = true;
            this.btRemove.Click += new System.EventHandler(this.btRemove_Click);
            // 
            // cbAllAttributes
            // 
            this.cbAllAttributes.AutoSize = true;
            this.cbAllAttributes.Location = new System.Drawing.Point(12, 299);
            this.cbAllAttributes.Name = "cbAllAttributes";
            this.cbAllAttributes.Size = new System.Drawing.Size(87, 17);
            this.cbAllAttributes.TabIndex = 6;
            this.cbAllAttributes.Text = "All attributes";
            this.cbAllAttributes.UseVisualStyleBackColor = true;
            this.cbAllAttributes.CheckedChanged += new System.EventHandler(this.cbAllAttributes_CheckedChanged);
            // 
            // lbNote
            // 
            this.lbNote.Location = new System.Drawing.Point(12, 324);
            this.lbNote.Name = "lbNote";
            this.lbNote.Size = new System.Drawing.Size(500, 28);
            this.lbNote.TabIndex = 7;
            // 
            // btOK
            // 
            this.btOK.Location = new System.Drawing.Point(356, 358);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(75, 23);
            this.btOK.TabIndex = 8;
            this.btOK.Text = "OK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(437, 358);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 9;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // AddRemoveColumn
            // 
            this.AcceptButton = this.btOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(524, 393);
            this.Controls.Add(this.lbAvailable);
            this.Controls.Add(this.lbSelected);
            this.Controls.Add(this.lbxAvailable);
            this.Controls.Add(this.btAdd);
            this.Controls.Add(this.btRemove);
            this.Controls.Add(this.lbxSelected);
            this.Controls.Add(this.cbAllAttributes);
            this.Controls.Add(this.lbNote);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddRemoveColumn";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add/Remove Columns";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbAvailable;
        private System.Windows.Forms.Label lbSelected;
        private System.Windows.Forms.ListBox lbxAvailable;
        private System.Windows.Forms.ListBox lbxSelected;
        private System.Windows.Forms.Button btAdd;
        private System.Windows.Forms.Button btRemove;
        private System.Windows.Forms.CheckBox cbAllAttributes;
        private System.Windows.Forms.Label lbNote;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btCancel;
    }
}
