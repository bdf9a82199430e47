/*
 * A fixed-size tool window that shows a caption above a read-only, vertically scrolling multi-line
 * text box, and closes when OK is pressed. Callers create it, set the caption with SetLabel and
 * the body with SetContent, then show it centred on its parent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ADCleaner
{
    public class InfomationDialogWithList : Form
    {
        private IContainer components;
        private TextBox tbList;
        private Label label1;
        private Button button1;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public InfomationDialogWithList()
        {
            InitializeComponent();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetLabel(string text)
        {
            label1.Text = text;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetContent(string text)
        {
            // The text replaces the whole body; in a multi-line TextBox, separate lines need \r\n
            // between them.
            tbList.Text = text;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose, not when called from
            // the finalizer.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.tbList = new TextBox();
            this.label1 = new Label();
            this.button1 = new Button();
            this.SuspendLayout();
            // 
            // tbList
            // 
            this.tbList.Location = new Point(12, 34);
            this.tbList.Multiline = true;
            this.tbList.Name = "tbList";
            this.tbList.ReadOnly = true;
            this.tbList.ScrollBars = ScrollBars.Vertical;
            this.tbList.Size = new Size(401, 133);
            this.tbList.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0, 13);
            this.label1.TabIndex = 3;
            // 
            // button1
            // 
            this.button1.Location = new Point(333, 182);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 4;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // InfomationDialogWithList
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(420, 217);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbList);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "InfomationDialogWithList";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
