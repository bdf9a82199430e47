using System.Windows.Forms;

namespace ADCleaner
{
    public partial class MoveTo : Form
    {
        #region Required designer variable.

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lbMessage;
        private System.Windows.Forms.TextBox tbMoveTo;
        private System.Windows.Forms.Button btMoveto;
        private System.Windows.Forms.Button btOk;
        private System.Windows.Forms.Button btCancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MoveTo));
            this.lbMessage = new System.Windows.Forms.Label();
            this.tbMoveTo = new System.Windows.Forms.TextBox();
            this.btMoveto = new System.Windows.Forms.Button();
            this.btOk = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbMessage
            // 
            this.lbMessage.AutoSize = true;
            this.lbMessage.Location = new System.Drawing.Point(12, 9);
            this.lbMessage.Name = "lbMessage";
            this.lbMessage.Size = new System.Drawing.Size(35, 13);
            this.lbMessage.TabIndex = 0;
            this.lbMessage.Text = "label1";
            // 
            // tbMoveTo
            // 
            this.tbMoveTo.Location = new System.Drawing.Point(15, 25);
            this.tbMoveTo.Name = "tbMoveTo";
            this.tbMoveTo.ReadOnly = true;
            this.tbMoveTo.Size = new System.Drawing.Size(256, 20);
            this.tbMoveTo.TabIndex = 1;
            // 
            // btMoveto
            // 
            this.btMoveto.Location = new System.Drawing.Point(277, 23);
            this.btMoveto.Name = "btMoveto";
            this.btMoveto.Size = new System.Drawing.Size(75, 23);
            this.btMoveto.TabIndex = 2;
            this.btMoveto.Text = "Browse...";
            this.btMoveto.UseVisualStyleBackColor = true;
            this.btMoveto.Click += new System.EventHandler(this.btMoveto_Click);
            // 
            // btOk
            // 
            this.btOk.Location = new System.Drawing.Point(196, 52);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(75, 23);
            this.btOk.TabIndex = 3;
            this.btOk.Text = "OK";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // btCancel
            // 
            this.btCancel.Location = new System.Drawing.Point(277, 52);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 4;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // MoveTo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(359, 79);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.btMoveto);
            this.Controls.Add(this.tbMoveTo);
            this.Controls.Add(this.lbMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MoveTo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Move To";
            this.Load += new System.EventHandler(this.MoveTo_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
