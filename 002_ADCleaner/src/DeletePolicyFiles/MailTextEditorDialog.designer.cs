using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ADCleaner.DeletePolicyFiles
{
    partial class MailTextEditorDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MailTextEditorDialog));
            this.btCancelMailtext = new System.Windows.Forms.Button();
            this.btSaveMailText = new System.Windows.Forms.Button();
            this.mailTextEditor1 = new MailTextEditor();
            this.SuspendLayout();
            // 
            // btCancelMailtext
            // 
            this.btCancelMailtext.Image = ADCleaner.Properties.Resources.exit;
            this.btCancelMailtext.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btCancelMailtext.Location = new System.Drawing.Point(396, 262);
            this.btCancelMailtext.Name = "btCancelMailtext";
            this.btCancelMailtext.Size = new System.Drawing.Size(75, 23);
            this.btCancelMailtext.TabIndex = 2;
            this.btCancelMailtext.Text = "       Cancel";
            this.btCancelMailtext.UseVisualStyleBackColor = true;
            this.btCancelMailtext.Click += new System.EventHandler(this.btCancelMailtext_Click);
            // 
            // btSaveMailText
            // 
            this.btSaveMailText.Image = ADCleaner.Properties.Resources.Save;
            this.btSaveMailText.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btSaveMailText.Location = new System.Drawing.Point(305, 262);
            this.btSaveMailText.Name = "btSaveMailText";
            this.btSaveMailText.Size = new System.Drawing.Size(75, 23);
            this.btSaveMailText.TabIndex = 1;
            this.btSaveMailText.Text = "      Ok";
            this.btSaveMailText.UseVisualStyleBackColor = true;
            this.btSaveMailText.Click += new System.EventHandler(this.btSaveMailText_Click);
            // 
            // mailTextEditor1
            // 
            this.mailTextEditor1.HtmlText = "";
            this.mailTextEditor1.IsHTMLContent = true;
            this.mailTextEditor1.Location = new System.Drawing.Point(12, 12);
            this.mailTextEditor1.Name = "mailTextEditor1";
            this.mailTextEditor1.PlainText = "";
            this.mailTextEditor1.Size = new System.Drawing.Size(461, 244);
            this.mailTextEditor1.Subject = "";
            this.mailTextEditor1.TabIndex = 0;
            // 
            // MailTextEditorDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(483, 296);
            this.Controls.Add(this.btCancelMailtext);
            this.Controls.Add(this.btSaveMailText);
            this.Controls.Add(this.mailTextEditor1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MailTextEditorDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Mail Text";
            this.ResumeLayout(false);

		}

		#endregion


        private Button btCancelMailtext;
        private Button btSaveMailText;
        private MailTextEditor mailTextEditor1;

    }
}
