using System;
using System.Windows.Forms;
using ADCleanerLibrary;
using System.DirectoryServices;
using ElreVan.DirectoryService;
using System.IO;
using ElreVan.Utilities;
using ADCleaner.ShowObjectProperties;

namespace ADCleaner
{
    public partial class MoveTo : Form
    {
        /// <summary>
        /// Assigned only in MoveTo_Load, so SetTargetContainer works only after the form has
        /// loaded.
        /// </summary>
        MoveObjectsTo moveObjectsTo;
        #region Variables

        private ObjectType objectType;

        #endregion Variables
        #region Constructor
        /// <summary>
        /// Constructor with parameter for initializing
        /// </summary>
        /// <param name="objectType">ObjectType as a parameter</param>
        public MoveTo(ObjectType objectType)
        {
            Tracer.LogEntrace(objectType.ToString());
            InitializeComponent();
            this.objectType = objectType;
            Tracer.LogExit();
        }
        /// <summary>
        /// Property to get target container path
        /// </summary>
        public string TargetContainerPath
        {
            // Tag holds the full container path; Text holds only its display name.
            get { return tbMoveTo.Tag.ToString(); }
        }

        #endregion Constructor
        #region Events

        /// <summary>
        /// Events fired while clicking Ok button
        /// Validates that a target container was chosen
        /// and saves it as the target container for the object type
        /// </summary>
        private void btOk_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // Text and Tag are set together on load and after a browse, so checking Text also
            // stands for the path passed to the save.
            if (string.IsNullOrEmpty(this.tbMoveTo.Text))
            {
                MessageBox.Show(ElementContainer.Validate[25], ElementContainer.LabelProperties[111], MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The choice is saved before DialogResult is set, because setting it closes the modal
            // dialog.
            SetTargetContainer(tbMoveTo.Text, tbMoveTo.Tag.ToString());
            this.DialogResult = DialogResult.OK;
            Tracer.LogExit();
        }
        /// <summary>
        /// Saves the target container details for the current object type
        /// </summary>
        /// <param name="targetName">Target container name</param>
        /// <param name="targetPath">Target container Path</param>
        private void SetTargetContainer(string targetName, string targetPath)
        {
            Tracer.LogEntrace(targetName, targetPath);
            // Only users and computers are stored; any other object type saves nothing but still
            // returns OK.
            switch (objectType)
            {
                case ObjectType.User:
                    moveObjectsTo.UserContainerName = targetName;
                    moveObjectsTo.UserContainerPath = targetPath;
                    // The whole settings object is saved, so the other object type's container,
                    // read in MoveTo_Load, is written back unchanged.
                    MoveObjectsTo.Save(moveObjectsTo);
                    break;
                case ObjectType.Computer:
                    moveObjectsTo.ComputerContainerName = targetName;
                    moveObjectsTo.ComputerContainerPath = targetPath;
                    MoveObjectsTo.Save(moveObjectsTo);
                    break;
                default:
                    break;
            }
            Tracer.LogExit();
        }
        /// <summary>
        /// This method closes the form
        /// </summary>
        private void btCancel_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            Close();
            Tracer.LogExit();
        }
        /// <summary>
        /// This event gets fired while clicking the move to button
        /// In this we call the DSbrowse container dialogbox which shows the target contaner
        /// </summary>
        private void btMoveto_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            DsBrowseContainer dsBrowseContainer = new DsBrowseContainer();
            string containerPath = dsBrowseContainer.Browse(ElementContainer.MessageBoxHeader[3], ElementContainer.LabelCaption[2]);

            // An empty path leaves the previous choice in place.
            if (!string.IsNullOrEmpty(containerPath))
            {
                DirectoryEntry de = new DirectoryEntry(containerPath);
                
                // The container's name attribute is shown; the path is kept in Tag for saving.
                tbMoveTo.Text = de.Properties["name"].Value.ToString();
                tbMoveTo.Tag = containerPath;
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// This event gets fired while form loads
        /// Sets the captions and the previously saved target container for the object type
        /// </summary>
        private void MoveTo_Load(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // Settings are read again each time the form loads, so a new dialog shows the last
            // saved choice.
            moveObjectsTo = MoveObjectsTo.Load();
            switch (objectType)
            {
                case ObjectType.User:
                    lbMessage.Text = ElementContainer.LabelCaption[0];
                    this.Text = ElementContainer.LabelProperties[207];
                    // loading the previously saved target container
                    tbMoveTo.Text = moveObjectsTo.UserContainerName;
                    tbMoveTo.Tag = moveObjectsTo.UserContainerPath;
                    break;
                case ObjectType.Computer:
                    lbMessage.Text = ElementContainer.LabelCaption[1];
                    this.Text = ElementContainer.LabelProperties[209];
                    // loading the previously saved target container
                    tbMoveTo.Text = moveObjectsTo.ComputerContainerName;
                    tbMoveTo.Tag = moveObjectsTo.ComputerContainerPath;
                    break;
                default:
                    break;
            }
            Tracer.LogExit();
        }

        #endregion Events
    }
}
