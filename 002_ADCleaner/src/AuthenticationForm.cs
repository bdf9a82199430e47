using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ElreVan.Utilities;

namespace ADCleaner
{
    /// <summary>
    /// Asks for the account that runs the scheduled task: domain, user name and password. OK and
    /// Cancel close it through their DialogResult.
    /// </summary>
    public partial class AuthenticationForm : Form
    {
        /// <summary>
        /// Asks for a new account: domain, user name and password are all entered.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AuthenticationForm()
        {
            Tracer.LogEntrace();
            InitializeComponent();
            Tracer.LogExit();
        }

        /// <summary>
        /// Shows title and caption. With isAccountEditable false the account stays as the caller
        /// sets it in UserName, and only the password is entered.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AuthenticationForm(string title, string caption, bool isAccountEditable)
        {
            Tracer.LogEntrace(title, caption, isAccountEditable);
            InitializeComponent();
            Text = title;
            lbCaption.Text = caption;
            tbDomainName.ReadOnly = !isAccountEditable;
            tbUserName.ReadOnly = !isAccountEditable;
            if (!isAccountEditable)
                ActiveControl = tbPassword;
            Tracer.LogExit();
        }

        public string DomainName
        {
            get { return tbDomainName.Text; }
        }

        public string UserName
        {
            get { return tbUserName.Text; }
            set { tbUserName.Text = value; }
        }

        public string Password
        {
            get { return tbPassword.Text; }
        }
    }
}
