using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ADCleanerLibrary;
using ElreVan.Utilities;

namespace ADCleaner.DeletePolicyFiles
{
    /// <summary>
    /// Edits the mail server that delete policies send their notifications through. The values
    /// are loaded from mailserverconfig.xml when the dialog opens and saved there on OK
    /// (MailServerData, which stores the password encrypted). The user name is also the sender
    /// address of the mails.
    /// </summary>
    public partial class MailServerSettingsDlg : Form
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MailServerSettingsDlg()
        {
            Tracer.LogEntrace();
            InitializeComponent();
            LoadSettings();
            Tracer.LogExit();
        }

        /// <summary>
        /// Fills the fields from the saved file; without a file they keep their defaults.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadSettings()
        {
            Tracer.LogEntrace();
            MailServerData mailServerData = MailServerData.Load();
            tbSMTPServer.Text = mailServerData.SMTPServer ?? string.Empty;
            tbUserName.Text = mailServerData.UserName ?? string.Empty;
            tbPassword.Text = mailServerData.Password ?? string.Empty;
            cbUseSSL.Checked = mailServerData.UseSSL;
            int port;
            if (int.TryParse(mailServerData.SMTPPort, NumberStyles.Integer, CultureInfo.InvariantCulture, out port)
                && port >= nudSMTPPort.Minimum && port <= nudSMTPPort.Maximum)
                nudSMTPPort.Value = port;
            Tracer.LogExit();
        }

        /// <summary>
        /// Saves the fields and closes the dialog with OK.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btOk_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            MailServerData mailServerData = new MailServerData();
            mailServerData.SMTPServer = tbSMTPServer.Text.Trim();
            mailServerData.SMTPPort = ((int)nudSMTPPort.Value).ToString(CultureInfo.InvariantCulture);
            mailServerData.UserName = tbUserName.Text.Trim();
            mailServerData.Password = tbPassword.Text;
            mailServerData.UseSSL = cbUseSSL.Checked;
            MailServerData.Save(mailServerData);
            DialogResult = DialogResult.OK;
            Tracer.LogExit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btCancel_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            DialogResult = DialogResult.Cancel;
            Tracer.LogExit();
        }
    }
}
