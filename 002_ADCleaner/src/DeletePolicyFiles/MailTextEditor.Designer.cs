namespace ADCleaner.DeletePolicyFiles
{
    partial class MailTextEditor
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
            this.lbSubject = new System.Windows.Forms.Label();
            this.tbSubject = new System.Windows.Forms.TextBox();
            this.rbPlainText = new System.Windows.Forms.RadioButton();
            this.rbHtml = new System.Windows.Forms.RadioButton();
            this.tbPlainText = new System.Windows.Forms.TextBox();
            this.tbHtmlText = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lbSubject
            // 
            this.lbSubject.AutoSize = true;
            this.lbSubject.Location = new System.Drawing.Point(3, 6);
            this.lbSubject.Name = "lbSubject";
            this.lbSubject.Size = new System.Drawing.Size(46, 13);
            this.lbSubject.TabIndex = 0;
            this.lbSubject.Text = "Subject:";
            // 
            // tbSubject
            // 
            this.tbSubject.Location = new System.Drawing.Point(55, 3);
            this.tbSubject.Name = "tbSubject";
            this.tbSubject.Size = new System.Drawing.Size(403, 20);
            this.tbSubject.TabIndex = 1;
            // 
            // rbPlainText
            // 
            this.rbPlainText.AutoSize = true;
            this.rbPlainText.Location = new System.Drawing.Point(6, 29);
            this.rbPlainText.Name = "rbPlainText";
            this.rbPlainText.Size = new System.Drawing.Size(70, 17);
            this.rbPlainText.TabIndex = 2;
            this.rbPlainText.Text = "Plain text";
            this.rbPlainText.UseVisualStyleBackColor = true;
            // 
            // rbHtml
            // 
            this.rbHtml.AutoSize = true;
            this.rbHtml.Checked = true;
            this.rbHtml.Location = new System.Drawing.Point(90, 29);
            this.rbHtml.Name = "rbHtml";
            this.rbHtml.Size = new System.Drawing.Size(55, 17);
            this.rbHtml.TabIndex = 3;
            this.rbHtml.TabStop = true;
            this.rbHtml.Text = "HTML";
            this.rbHtml.UseVisualStyleBackColor = true;
            this.rbHtml.CheckedChanged += new System.EventHandler(this.rbHtml_CheckedChanged);
            // 
            // tbPlainText
            // 
            this.tbPlainText.Location = new System.Drawing.Point(3, 52);
            this.tbPlainText.Multiline = true;
            this.tbPlainText.Name = "tbPlainText";
            this.tbPlainText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbPlainText.Size = new System.Drawing.Size(455, 189);
            this.tbPlainText.TabIndex = 4;
            this.tbPlainText.Visible = false;
            // 
            // tbHtmlText
            // 
            this.tbHtmlText.Location = new System.Drawing.Point(3, 52);
            this.tbHtmlText.Multiline = true;
            this.tbHtmlText.Name = "tbHtmlText";
            this.tbHtmlText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbHtmlText.Size = new System.Drawing.Size(455, 189);
            this.tbHtmlText.TabIndex = 5;
            // 
            // MailTextEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbHtmlText);
            this.Controls.Add(this.tbPlainText);
            this.Controls.Add(this.rbHtml);
            this.Controls.Add(this.rbPlainText);
            this.Controls.Add(this.tbSubject);
            this.Controls.Add(this.lbSubject);
            this.Name = "MailTextEditor";
            this.Size = new System.Drawing.Size(461, 244);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbSubject;
        private System.Windows.Forms.TextBox tbSubject;
        private System.Windows.Forms.RadioButton rbPlainText;
        private System.Windows.Forms.RadioButton rbHtml;
        private System.Windows.Forms.TextBox tbPlainText;
        private System.Windows.Forms.TextBox tbHtmlText;
    }
}
