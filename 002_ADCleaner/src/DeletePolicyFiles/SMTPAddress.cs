/*
 * Modal dialog that asks for one email address and shows a fixed, read-only type of "SMTP". A
 * caller can prefill the address with SetEmailAddress or empty it with ClearTextBox, show the form
 * with ShowDialog, and then read GetEmailAddress and GetEmailType. Both the OK button and the
 * Enter key accept the address only when SMTPValidator.IsValidAddress passes. Accepting sets
 * DialogResult to OK, which closes a modal form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ElreVan.Utilities;
using ADCleaner.Properties;

namespace ADCleaner.DeletePolicyFiles
{
    public class SMTPAddress : Form
    {
        private IContainer components;
        private Label lbEmailAddress;
        private Label label2;
        private TextBox tbemailAddress;
        private TextBox tbEmailType;
        private Button btok;
        private Button btcancel;

        /// <summary>
        /// Constructor
        /// </summary>
        public SMTPAddress()
        {
            Tracer.LogEntrace();
            InitializeComponent();
            Tracer.LogExit();
        }

        /// <summary>
        /// Get email Address
        /// </summary>
        /// <returns></returns>
        public string GetEmailAddress()
        {
            Tracer.LogEntrace();
            Tracer.Log("TextBox == {0}", this.tbemailAddress.Text);
            // The text is returned as typed, with no validation here, so callers should check for
            // a DialogResult of OK before trusting it.
            Tracer.LogExit(this.tbemailAddress.Text);
            return this.tbemailAddress.Text;
        }

        /// <summary>
        /// Get email type
        /// </summary>
        /// <returns></returns>
        public string GetEmailType()
        {
            Tracer.LogEntrace();
            Tracer.Log("EmailType == {0}", this.tbEmailType.Text);
            Tracer.LogExit(this.tbEmailType.Text);
            // tbEmailType is read-only and starts as "SMTP", so this returns "SMTP" unless code
            // changes its Text.
            return this.tbEmailType.Text;
        }

        /// <summary>
        /// On click on cancel button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btcancel_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // Closing a modal dialog this way leaves DialogResult as Cancel for the caller.
            this.Close();
            Tracer.LogExit();
        }

        /// <summary>
        /// On click on OK button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btok_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();

            //email validation
            if (SMTPValidator.IsValidAddress(tbemailAddress.Text))
                this.DialogResult = DialogResult.OK;
            Tracer.LogExit();
        }

        /// <summary>
        /// Clear text box
        /// </summary>
        public void ClearTextBox()
        {
            Tracer.LogEntrace();
            // Only the address box is cleared, and the type box keeps its value.
            this.tbemailAddress.Text = string.Empty;
            Tracer.Log(tbemailAddress.Text);
        }

        /// <summary>
        /// Set Email Address
        /// </summary>
        /// <param name="email"></param>
        public void SetEmailAddress(string email)
        {
            Tracer.LogEntrace(email);
            this.tbemailAddress.Text = email;
            Tracer.Log("EmailAddress == {0}", tbemailAddress.Text);
            Tracer.LogExit(this.tbemailAddress.Text);
        }

        /// <summary>
        /// On key down event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbemailAddress_KeyDown(object sender, KeyEventArgs e)
        {
            Tracer.LogEntrace();

            //email validation
            if ((e.KeyCode == Keys.Return)
                && SMTPValidator.IsValidAddress(this.tbemailAddress.Text))
                this.DialogResult = DialogResult.OK;
            Tracer.LogExit();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbEmailAddress = new Label();
            this.label2 = new Label();
            this.tbemailAddress = new TextBox();
            this.tbEmailType = new TextBox();
            this.btok = new Button();
            this.btcancel = new Button();
            this.SuspendLayout();
            // 
            // lbEmailAddress
            // 
            this.lbEmailAddress.AutoSize = true;
            this.lbEmailAddress.Location = new Point(9, 11);
            this.lbEmailAddress.Name = "lbEmailAddress";
            this.lbEmailAddress.Size = new Size(80, 13);
            this.lbEmailAddress.TabIndex = 0;
            this.lbEmailAddress.Text = "Email address :";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(9, 62);
            this.label2.Name = "label2";
            this.label2.Size = new Size(66, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Email type :";
            // 
            // tbemailAddress
            // 
            this.tbemailAddress.Location = new Point(12, 27);
            this.tbemailAddress.Name = "tbemailAddress";
            this.tbemailAddress.Size = new Size(355, 20);
            this.tbemailAddress.TabIndex = 1;
            this.tbemailAddress.KeyDown += new KeyEventHandler(this.tbemailAddress_KeyDown);
            // 
            // tbEmailType
            // 
            this.tbEmailType.Location = new Point(12, 78);
            this.tbEmailType.Name = "tbEmailType";
            this.tbEmailType.ReadOnly = true;
            this.tbEmailType.Size = new Size(355, 20);
            this.tbEmailType.TabIndex = 3;
            this.tbEmailType.Text = "SMTP";
            // 
            // btok
            // 
            this.btok.Image = Resources.Ok;
            this.btok.ImageAlign = ContentAlignment.MiddleLeft;
            this.btok.Location = new Point(211, 107);
            this.btok.Name = "btok";
            this.btok.Size = new Size(75, 23);
            this.btok.TabIndex = 4;
            this.btok.Text = "OK";
            this.btok.UseVisualStyleBackColor = true;
            this.btok.Click += new EventHandler(this.btok_Click);
            // 
            // btcancel
            // 
            this.btcancel.Image = Resources.exit;
            this.btcancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.btcancel.Location = new Point(292, 107);
            this.btcancel.Name = "btcancel";
            this.btcancel.Size = new Size(75, 23);
            this.btcancel.TabIndex = 5;
            this.btcancel.Text = "Cancel";
            this.btcancel.UseVisualStyleBackColor = true;
            this.btcancel.Click += new EventHandler(this.btcancel_Click);
            // 
            // SMTPAddress
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(379, 136);
            this.Controls.Add(this.btcancel);
            this.Controls.Add(this.btok);
            this.Controls.Add(this.tbEmailType);
            this.Controls.Add(this.tbemailAddress);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lbEmailAddress);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SMTPAddress";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "SMTP address";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
