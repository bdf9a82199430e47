/*
 * Modal dialog around a mail text editor control for editing a subject plus an HTML or plain-text
 * body. Callers set the properties before showing it, and each setter stores the value and also
 * pushes it into the editor. The getters return only the stored copies. Those copies are refreshed
 * from the editor only when OK is clicked, so after Cancel they still hold what the caller last
 * set. Both buttons end the modal loop by setting DialogResult.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ElreVan.Utilities;

namespace ADCleaner.DeletePolicyFiles
{
    public partial class MailTextEditorDialog : Form
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public MailTextEditorDialog()
		{
            InitializeComponent();
		}

        #region Public Properties

        private bool isHTMLContent = true;
        public bool IsHTMLContent
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                return isHTMLContent;
            }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set
            {
                isHTMLContent = value;
                mailTextEditor1.IsHTMLContent = value;
            }
        }

        private string subject = string.Empty;
        public string Subject
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                return subject;
            }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set
            {
                subject = value;
                mailTextEditor1.Subject = value;
            }
        }

        private string plainText = string.Empty;
        public string PlainText
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                return plainText;
            }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set
            {
                plainText = value;
                mailTextEditor1.PlainText = value;
            }
        }

        private string htmlText = string.Empty;
        public string HtmlText
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                return htmlText;
            }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set
            {
                htmlText = value;
                mailTextEditor1.HtmlText = value;
            }
        }
	        #endregion
        #region Event Handling

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        void btSaveMailText_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // Subject goes through its property setter, which writes the same value back into the
            // editor. The other three values are assigned straight to their fields, so only the
            // stored copies change.
            this.Subject = mailTextEditor1.Subject;
            isHTMLContent = mailTextEditor1.IsHTMLContent ;
            plainText = mailTextEditor1.PlainText;
            htmlText = mailTextEditor1.HtmlText;
            // Setting DialogResult on a form shown with ShowDialog closes it and returns OK to the
            // caller, which then reads the properties.
            DialogResult = DialogResult.OK;
            Tracer.LogExit();
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        void btCancelMailtext_Click(object sender, EventArgs e)
        {
            // The stored fields are not touched, so the properties keep returning the values set
            // before the dialog was shown.
            DialogResult = DialogResult.Cancel;
        }
        #endregion
	} 
}
