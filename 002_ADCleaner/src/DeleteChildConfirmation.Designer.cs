using System.Windows.Forms;

namespace ADCleaner
{
    partial class DeleteChildConfirmation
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
        /// The buttons close the dialog through their DialogResult: Yes, Abort (yes to all), No.
        /// The dialog is shown from the deleting worker's thread without an owner, so it is centred
        /// on the screen and kept on top of the progress window.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbQuestion = new System.Windows.Forms.Label();
            this.btYes = new System.Windows.Forms.Button();
            this.btYesToAll = new System.Windows.Forms.Button();
            this.btNo = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbQuestion
            // 
            this.lbQuestion.AutoSize = true;
            this.lbQuestion.Location = new System.Drawing.Point(12, 12);
            this.lbQuestion.MaximumSize = new System.Drawing.Size(330, 0);
            this.lbQuestion.Name = "lbQuestion";
            this.lbQuestion.Size = new System.Drawing.Size(0, 13);
            this.lbQuestion.TabIndex = 0;
            // 
            // btYes
            // 
            this.btYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btYes.Location = new System.Drawing.Point(105, 68);
            this.btYes.Name = "btYes";
            this.btYes.Size = new System.Drawing.Size(75, 23);
            this.btYes.TabIndex = 1;
            this.btYes.Text = "&Yes";
            this.btYes.UseVisualStyleBackColor = true;
            // 
            // btYesToAll
            // 
            this.btYesToAll.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.btYesToAll.Location = new System.Drawing.Point(186, 68);
            this.btYesToAll.Name = "btYesToAll";
            this.btYesToAll.Size = new System.Drawing.Size(75, 23);
            this.btYesToAll.TabIndex = 2;
            this.btYesToAll.Text = "Yes to &All";
            this.btYesToAll.UseVisualStyleBackColor = true;
            // 
            // btNo
            // 
            this.btNo.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btNo.Location = new System.Drawing.Point(267, 68);
            this.btNo.Name = "btNo";
            this.btNo.Size = new System.Drawing.Size(75, 23);
            this.btNo.TabIndex = 3;
            this.btNo.Text = "&No";
            this.btNo.UseVisualStyleBackColor = true;
            // 
            // DeleteChildConfirmation
            // 
            this.AcceptButton = this.btYes;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btNo;
            this.ClientSize = new System.Drawing.Size(354, 103);
            this.Controls.Add(this.lbQuestion);
            this.Controls.Add(this.btYes);
            this.Controls.Add(this.btYesToAll);
            this.Controls.Add(this.btNo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DeleteChildConfirmation";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Confirmation";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbQuestion;
        private System.Windows.Forms.Button btYes;
        private System.Windows.Forms.Button btYesToAll;
        private System.Windows.Forms.Button btNo;
    }
}
