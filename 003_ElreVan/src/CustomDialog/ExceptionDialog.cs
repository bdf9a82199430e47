/*
 * Builds an error window with three parts: a read-only message line at the top, a scrollable
 * read-only stack-trace box filling the middle, and an OK button at the bottom. Each of the two
 * setters fills one box and passes the same text to the Tracer.
 */
using System.Windows.Forms;
using ElreVan.Utilities;

namespace ElreVan.CustomDialog
{
    /// <summary>
    /// Shows an exception that the program could not handle: its message and its stack trace.
    /// </summary>
    public class ExceptionDialog : Form
    {
        private readonly TextBox txtMessage = new TextBox();
        private readonly TextBox txtTraceStack = new TextBox();

        public ExceptionDialog()
        {
            Text = "Error";
            ClientSize = new System.Drawing.Size(520, 300);
            StartPosition = FormStartPosition.CenterScreen;
            txtMessage.Dock = DockStyle.Top;
            txtMessage.ReadOnly = true;
            txtTraceStack.Dock = DockStyle.Fill;
            txtTraceStack.Multiline = true;
            txtTraceStack.ReadOnly = true;
            txtTraceStack.ScrollBars = ScrollBars.Both;
            // With DialogResult set, a click closes a modal dialog with OK and needs no handler.
            Button btOK = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            // The Fill box is added first because WinForms docks the last-added controls first, so
            // it gets only the space left by the Top and Bottom controls.
            Controls.Add(txtTraceStack);
            Controls.Add(txtMessage);
            Controls.Add(btOK);
            AcceptButton = btOK;
        }

        /// <summary>Shows the exception's message.</summary>
        public void SetExceptionMessage(string message)
        {
            Tracer.LogEntrace(message);
            txtMessage.Text = message;
            Tracer.LogExit();
        }

        /// <summary>Shows the exception's stack trace.</summary>
        public void SetExceptionTraceStack(string traceStack)
        {
            Tracer.LogEntrace(traceStack);
            txtTraceStack.Text = traceStack;
            Tracer.LogExit();
        }
    }
}
