using System;
using System.Collections.Generic;

namespace ADCleaner
{
    using ElreVan.CustomDialog;
    using ElreVan.Utilities;

    public partial class DomainControllersettings : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// This is the key for every Settings lookup and write in this control. It is null until
        /// Initialize has run.
        /// </summary>
        private string domainName;

        /// <summary>
        /// AD scope for default domain controller evaluation
        /// </summary>
        System.DirectoryServices.DirectoryEntry scope;
        /// <summary>
        /// Get and set  AD scope
        /// </summary>
        public System.DirectoryServices.DirectoryEntry Scope
        {
            get { return scope; }
            set { scope = value; }
        }

        /// <summary>
        /// Initializes the usercontrol
        /// </summary>
        public DomainControllersettings()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Initialize the available domain cotrollers and domain controllers not to be used
        /// </summary>
        public void Initialize()
        {
            Tracer.LogEntrace();
            try
            {
                // Any failure here, or while filling the lists, goes to the catch below, which
                // shows it. The lists then keep whatever was added before the failure.
                this.domainName = System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().ToString();
                this.InitializeAvailableDomainControllers();
                this.InitializeNotToUseDomainControllers();
            }
            catch (Exception exp)
            {
                ElreVan.CustomDialog.ExceptionDialog ex = new ExceptionDialog();
                ex.SetExceptionMessage(exp.Message);
                ex.SetExceptionTraceStack(exp.StackTrace);
                ex.ShowDialog();
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// Initialzie the available servers for the choosen domain
        /// </summary>
        private void InitializeAvailableDomainControllers()
        {
            Tracer.LogEntrace(domainName);
            // Names in the not-to-use list are taken out of the available list, so each domain
            // controller appears in only one list box. This match goes by Contains and Remove on
            // the returned collection, while the default check below ignores case.
            var availableDCs = ElreVan.Utilities.ActiveDirectoryUtility.GetDomainControllerNames(domainName, null, null);
            List<string> notTobeUsedList = ADCleaner.Settings.GetNotToUseDomainController(domainName);
            foreach (string s in notTobeUsedList)
            {
                if (availableDCs.Contains(s))
                    availableDCs.Remove(s);
            }

            string defaultDCName = ADCleaner.Settings.GetDefaultDomainController(domainName);
            foreach (string dc in availableDCs)
            {
                System.Windows.Controls.Label label = new System.Windows.Controls.Label();
                label.Content = dc;
                // A bold label is the only record of which controller is the default. Adding,
                // setting the default and saving all find it by its font weight.
                if (string.Compare(dc, defaultDCName, true) == 0)
                    label.FontWeight = System.Windows.FontWeights.Bold;
                this.lboxAvailableDomainControllers.Items.Add(label);
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// Initialize the servers not to be used for the task
        /// </summary>
        private void InitializeNotToUseDomainControllers()
        {
            Tracer.LogEntrace(domainName);
            var notTobeUsedList = ADCleaner.Settings.GetNotToUseDomainController(domainName);
            foreach (string s in notTobeUsedList)
            {
                System.Windows.Controls.Label label = new System.Windows.Controls.Label();
                label.Content = s;
                this.lboxDomainControllersnottobeused.Items.Add(label);
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// Move the selected server to the no to used servers list. The server will not be used for the task
        /// </summary>
        /// <param name="sender">button</param>
        /// <param name="e">event args</param>
        private void btADD_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Tracer.LogEntrace();
            if (this.lboxAvailableDomainControllers.SelectedIndex != -1)
            {
                // If any selected item is the default, the whole add is refused and nothing moves.
                foreach(System.Windows.Controls.Label l in this.lboxAvailableDomainControllers.SelectedItems)
                    if (System.Windows.FontWeights.Bold == l.FontWeight)
                    {
                        System.Windows.MessageBox.Show(
                            "Cannot add default domain controller to the list of domain controllers not used"
                            , "Domain Controller", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                        return;
                    }
                // The Label objects themselves move between the lists, so their font weight moves
                // with them.
                for(int i=0;i<this.lboxAvailableDomainControllers.SelectedItems.Count;i++)
                {
                    System.Windows.Controls.Label label = (System.Windows.Controls.Label)this.lboxAvailableDomainControllers.SelectedItems[i];
                    this.lboxAvailableDomainControllers.Items.Remove(label);
                    this.lboxDomainControllersnottobeused.Items.Add(label);
                }
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// Move the selected server from the no to used servers list. The server will be added to the available server
        /// </summary>
        /// <param name="sender">button</param>
        /// <param name="e">event args</param>
        private void btRemove_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Tracer.LogEntrace();
            if (this.lboxDomainControllersnottobeused.SelectedIndex != -1)
            {
                for (int i = 0; i < this.lboxDomainControllersnottobeused.SelectedItems.Count; i++)
                {
                    System.Windows.Controls.Label label = (System.Windows.Controls.Label)this.lboxDomainControllersnottobeused.SelectedItems[i];
                    this.lboxDomainControllersnottobeused.Items.Remove(label);
                    // Items coming back are always regular weight, because the default can never
                    // be added to the not-to-use list.
                    this.lboxAvailableDomainControllers.Items.Add(label);
                }
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// Change the choosen domain controller as default domain controller.
        /// </summary>
        /// <param name="sender">button</param>
        /// <param name="e">event args</param>
        private void btDefaultDomainControllers_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Tracer.LogEntrace();

            //Check if the selection is valid by trying to connect to the selected domain controller.
            //change the mouse to wait cursor

            this.Cursor = System.Windows.Input.Cursors.Wait;
            // The connection test runs only when something is selected. The default changes only
            // when that test returns true.
            if (this.lboxAvailableDomainControllers.SelectedIndex != -1 && this.TestDefaultDC() )
            {
                //reset the previously choosen default dc and make the selected one bold
                foreach (System.Windows.Controls.Label label in this.lboxAvailableDomainControllers.Items)
                {
                    // Stop at the first bold label, because at most one label is kept bold.
                    if (System.Windows.FontWeights.Bold == label.FontWeight)
                    {
                        label.FontWeight = System.Windows.FontWeights.Regular;
                        break;
                    }
                }
                
                // With several items selected, SelectedItem is the first selected one, and only it
                // becomes the default.
                System.Windows.Controls.Label l = (System.Windows.Controls.Label)lboxAvailableDomainControllers.SelectedItem;
                l.FontWeight = System.Windows.FontWeights.Bold;
            }
            this.Cursor = System.Windows.Input.Cursors.Arrow;
            Tracer.LogExit();
        }

        /// <summary>
        /// Get the domain contorller that need to be chosen as the default domain controller for the specific domain
        /// </summary>
        /// <returns>default domain controller name</returns>
        private string GetDefaultDomainController()
        {
            Tracer.LogEntrace();
            string defaultDomainController = null;
            // There is no break here, so if several labels were bold, the last one would win.
            foreach (System.Windows.Controls.Label label in this.lboxAvailableDomainControllers.Items)
            {
                if (System.Windows.FontWeights.Bold == label.FontWeight)
                    defaultDomainController = label.Content.ToString();
            }
            Tracer.LogExit(defaultDomainController);
            return defaultDomainController;
        }

        /// <summary>
        /// Get the list of domain controllers, the task will not be run on any of those domain controllers
        /// </summary>
        /// <returns>list of domain controllers</returns>
        private List<string> GetNotToUseDomainControllers()
        {
            Tracer.LogEntrace();
            List<string> domainControllers = new List<string>();
            foreach (System.Windows.Controls.Label label in this.lboxDomainControllersnottobeused.Items)
            {
                domainControllers.Add(label.Content.ToString());
            }
            Tracer.LogExit(domainControllers.Count);
            return domainControllers;
        }

        /// <summary>
        /// Save the domain controller settings to the xml
        /// </summary>
        public void Save()
        {
            Tracer.LogEntrace();
            // Nothing is saved unless a default is marked. Changes to the not-to-use list alone
            // are dropped.
            if (!String.IsNullOrEmpty(this.GetDefaultDomainController()))
            {
                // Settings are written before the scope is built, because the scope reads the
                // default back from Settings.
                ADCleaner.Settings.SetDefaultDomainController(this.GetDefaultDomainController(), this.domainName);
                ADCleaner.Settings.SetNotToUseDomainControllers(this.GetNotToUseDomainControllers(), this.domainName);
                System.DirectoryServices.DirectoryEntry rootDSE = new System.DirectoryServices.DirectoryEntry("LDAP://RootDSE");
                if (rootDSE != null)
                {
                    String choosenDomainControllerDN = rootDSE.Properties["DefaultNamingContext"][0].ToString();
					String tempName = Settings.GetDefaultDomainController(ElreVan.Utilities.ActiveDirectoryUtility.GetDomainNameFromDN(choosenDomainControllerDN));
					scope = new System.DirectoryServices.DirectoryEntry("LDAP://" + tempName + "/" +choosenDomainControllerDN);
                }
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// Test the seleected domain controller
        /// </summary>
        /// <returns></returns>
        public bool TestDefaultDC()
        {
            Tracer.LogEntrace();
            bool? result = null;
            try
            {
                System.Windows.Controls.Label label = (System.Windows.Controls.Label)this.lboxAvailableDomainControllers.SelectedItem;
                if (label != null)
                {
                    string temp = label.Content.ToString();
                    if (!String.IsNullOrEmpty(temp))
                    {
                        System.DirectoryServices.DirectoryEntry de = ElreVan.Utilities.ActiveDirectoryUtility.GetDomainDirectoryEntry(temp, null, null);
                        // DirectoryEntry binds lazily. Reading a property forces the connection,
                        // so an unreachable server fails here rather than at construction.
                        de.Properties["instanceType"][0].ToString();
                        System.Windows.MessageBox.Show("Could connect to server " + temp + " successfully.", "Domain controller", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                        result = true;
                    }
                }
            }
            catch (System.DirectoryServices.ActiveDirectory.ActiveDirectoryObjectNotFoundException exp)
            {
                // Only ActiveDirectoryObjectNotFoundException is turned into a message and a false
                // result. Any other exception leaves this method.
                string message = exp.Message + System.Environment.NewLine + "Please choose another domain controller";
                System.Windows.MessageBox.Show(message, "Domain Controller", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                result = false;
            }
            Tracer.LogExit(result.Value);
            return result.Value;
        }

        /// <summary>
        /// Test choosen domain controller as default domain controller
        /// </summary>
        public void TestSetting()
        {
            Tracer.LogEntrace();

            // The list buttons are disabled while the blocking connection test runs, so the lists
            // cannot change under it.
            this.btADD.IsEnabled = false;
            this.btRemove.IsEnabled = false;
            this.btDefaultDomainControllers.IsEnabled = false;
            //Check if the selection is valid by trying to connect to the selected domain controller.
            try
            {
                System.Windows.Controls.Label label = (System.Windows.Controls.Label)this.lboxAvailableDomainControllers.SelectedItem;
                if (label != null)
                {
                    string temp = label.Content.ToString();
                    if (!String.IsNullOrEmpty(temp))
                    {
                        System.DirectoryServices.DirectoryEntry de = ElreVan.Utilities.ActiveDirectoryUtility.GetDomainDirectoryEntry(temp, null, null);
                        // Reading instanceType forces the bind. Without this read, the success
                        // message would appear without the server ever being contacted.
                        de.Properties["instanceType"][0].ToString();
                        System.Windows.MessageBox.Show("Could connect to server", "Domain controller", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                    }
                }
            }
            catch (System.DirectoryServices.ActiveDirectory.ActiveDirectoryObjectNotFoundException exp)
            {
                string message = "Please chose a valid domain controller." + System.Environment.NewLine + exp.Message;
                System.Windows.MessageBox.Show(message, "Domain Controller", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);

            }

            this.btADD.IsEnabled = true;
            this.btRemove.IsEnabled = true;
            this.btDefaultDomainControllers.IsEnabled = true;

            Tracer.LogExit();
        }
    }
}
