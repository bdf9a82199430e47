using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ADCleaner
{
    partial class DeletedUsersSummaryDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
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
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.lbdeletedusers = new System.Windows.Forms.Label();
            this.lbdeletionfailedusers = new System.Windows.Forms.Label();
            this.lbprofiledeletionfailedusers = new System.Windows.Forms.Label();
            this.lbseereport = new System.Windows.Forms.Label();
            this.btOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.gbdeleteduserssummary = new System.Windows.Forms.GroupBox();
            this.gbdeleteduserssummary.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbdeletedusers
            // 
            this.lbdeletedusers.AutoSize = true;
            this.lbdeletedusers.Location = new System.Drawing.Point(13, 19);
            this.lbdeletedusers.Name = "lbdeletedusers";
            this.lbdeletedusers.Size = new System.Drawing.Size(127, 13);
            this.lbdeletedusers.TabIndex = 0;
            this.lbdeletedusers.Text = "Number of deleted users: ";
            // 
            // lbdeletionfailedusers
            // 
            this.lbdeletionfailedusers.AutoSize = true;
            this.lbdeletionfailedusers.Location = new System.Drawing.Point(13, 48);
            this.lbdeletionfailedusers.Name = "lbdeletionfailedusers";
            this.lbdeletionfailedusers.Size = new System.Drawing.Size(157, 13);
            this.lbdeletionfailedusers.TabIndex = 1;
            this.lbdeletionfailedusers.Text = "Number of users failed to delete: ";
            // 
            // lbprofiledeletionfailedusers
            // 
            this.lbprofiledeletionfailedusers.AutoSize = true;
            this.lbprofiledeletionfailedusers.Location = new System.Drawing.Point(14, 73);
            this.lbprofiledeletionfailedusers.Name = "lbprofiledeletionfailedusers";
            this.lbprofiledeletionfailedusers.Size = new System.Drawing.Size(188, 13);
            this.lbprofiledeletionfailedusers.TabIndex = 2;
            this.lbprofiledeletionfailedusers.Text = "Number of profiles failed to delete: ";
            // 
            // lbseereport
            // 
            this.lbseereport.AutoSize = true;
            this.lbseereport.Location = new System.Drawing.Point(19, 123);
            this.lbseereport.Name = "lbseereport";
            this.lbseereport.Size = new System.Drawing.Size(204, 13);
            this.lbseereport.TabIndex = 3;
            this.lbseereport.Text = "See report for more detailed information";
            // 
            // btOK
            // 
            this.btOK.Location = new System.Drawing.Point(116, 152);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(74, 23);
            this.btOK.TabIndex = 4;
            this.btOK.Text = "OK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // btCancel
            // 
            this.btCancel.Location = new System.Drawing.Point(204, 152);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(72, 23);
            this.btCancel.TabIndex = 5;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // gbdeleteduserssummary
            // 
            this.gbdeleteduserssummary.Controls.Add(this.lbdeletedusers);
            this.gbdeleteduserssummary.Controls.Add(this.lbdeletionfailedusers);
            this.gbdeleteduserssummary.Controls.Add(this.lbprofiledeletionfailedusers);
            this.gbdeleteduserssummary.Location = new System.Drawing.Point(20, 12);
            this.gbdeleteduserssummary.Name = "gbdeleteduserssummary";
            this.gbdeleteduserssummary.Size = new System.Drawing.Size(259, 100);
            this.gbdeleteduserssummary.TabIndex = 6;
            this.gbdeleteduserssummary.TabStop = false;
            // 
            // DeletedUsersSummaryDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(299, 191);
            this.Controls.Add(this.gbdeleteduserssummary);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.lbseereport);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DeletedUsersSummaryDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Deleted Users Summary";
            this.gbdeleteduserssummary.ResumeLayout(false);
            this.gbdeleteduserssummary.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

        private System.Windows.Forms.Label lbdeletedusers;
        private System.Windows.Forms.Label lbdeletionfailedusers;
        private System.Windows.Forms.Label lbprofiledeletionfailedusers;
        private System.Windows.Forms.Label lbseereport;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.GroupBox gbdeleteduserssummary;
    }
}
