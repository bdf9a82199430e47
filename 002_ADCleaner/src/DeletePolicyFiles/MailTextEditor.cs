using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ElreVan.Utilities;

namespace ADCleaner.DeletePolicyFiles
{
    /// <summary>
    /// Edits the subject and the text of a policy's notification mail. The text is kept in two
    /// forms, plain and HTML; the radio buttons choose which one the mail uses and which box is
    /// shown. The table of disabled users is added after the text when the mail is sent.
    /// </summary>
    public partial class MailTextEditor : UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MailTextEditor()
        {
            Tracer.LogEntrace();
            InitializeComponent();
            Tracer.LogExit();
        }

        public string Subject
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return tbSubject.Text; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { tbSubject.Text = value; }
        }

        /// <summary>
        /// True when the mail uses the HTML text, false for the plain text.
        /// </summary>
        public bool IsHTMLContent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return rbHtml.Checked; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                rbHtml.Checked = value;
                rbPlainText.Checked = !value;
            }
        }

        public string PlainText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return tbPlainText.Text; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { tbPlainText.Text = value; }
        }

        public string HtmlText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return tbHtmlText.Text; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { tbHtmlText.Text = value; }
        }

        /// <summary>
        /// Shows the text box of the chosen form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void rbHtml_CheckedChanged(object sender, EventArgs e)
        {
            Tracer.LogEntrace(rbHtml.Checked);
            tbHtmlText.Visible = rbHtml.Checked;
            tbPlainText.Visible = !rbHtml.Checked;
            Tracer.LogExit();
        }
    }
}
