/*
 * Shows the per-user outcome of a deletion run in a read-only grid that a combo box can filter.
 * The constructor runs InitializeComponent first so the controls exist, then builds the columns,
 * then stores the result list. Column layout and the fourth filter entry depend on the saved
 * folder-deletion options. Every filter builds a new list from the stored one and hands it to
 * SetDataInGridView, which rebuilds all rows and the count label.
 */
namespace ADCleaner
{
	using ADCleanerLibrary;
	using ElreVan.Utilities;
	using System;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;

	public partial class DeletedUsersReport : Form
    {
        /// <summary>
        /// A deletion result counts as successful when it equals the word Success, ignoring case.
        /// </summary>
        private const string success = "Success";

        private const string userNameColumn = "UserName";

        private const string distinguishedNameColumn = "DistinguishedName";

        private const string userDeletionResultColumn = "UserDeletionResult";

        private const string folderDeletionResultColumn = "FolderDeletionResult";

        private const string userNameColumnHeader = "User Name";

        private const string distinguishedNameColumnHeader = "Distinguished Name";

        private const string userDeletionResultColumnHeader = "User Deletion Result";

        private const string folderDeletionResultColumnHeader = "Folder Deletion Result";

        private const string noOfRecordsText = "Total no of records for this filter:";

		#region Field

		/// <summary>
		/// Supplied by the caller and never changed here; filters copy matching items into new
		/// lists instead.
		/// </summary>
		private List<ADCleanerLibrary.DeletedUsersDetail> deletedUsersDetails;

		#endregion

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DeletedUsersReport(List<DeletedUsersDetail> deleteDetails)
        {
            this.InitializeComponent();
            InitializeGridView();
            DeletedUsersDetails = deleteDetails;
        }

		#region Properties

		/// <summary>
		/// Deleted users details property
		/// </summary>
		List<ADCleanerLibrary.DeletedUsersDetail> DeletedUsersDetails
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.deletedUsersDetails;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.deletedUsersDetails = value;
			}
		}

		#endregion

		#region Events

		/// <summary>
		/// Load event of deleted users page to initialize the combobox and gridview
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void DeletedUsersReport_Load(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // Setting the index raises SelectedIndexChanged, which already fills the grid. The
            // explicit fill that follows repeats it, and Rows.Clear keeps rows from doubling.
            this.cmbFilter.SelectedIndex = 0;
            SetDataInGridView(DeletedUsersDetails);
            Tracer.LogExit();
        }

        /// <summary>
        /// Combobox selected indexchanged event to filter the records and display it in gridview
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cmbFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // Index 0 shows all rows, 1 shows rows where both results succeeded, 2 shows
            // user-deletion failures, and anything else shows folder-deletion failures. When
            // InitializeGridView has removed the fourth item, the last branch cannot be reached.
            if (this.cmbFilter.SelectedIndex.Equals(0))
            {
            	ShowAllReports();
            }
            else if (this.cmbFilter.SelectedIndex.Equals(1))
            {
            	ShowDeletedUsersReport();
            }
            else if (this.cmbFilter.SelectedIndex.Equals(2))
            {
            	ShowUserDeletionFailedReports();
            }
            else
            {
            	ShowFolderDeletionFailedReports();
            }
            Tracer.LogExit();
        }

		#endregion

		#region Methods

		/// <summary>
		/// set data to grid
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void SetDataInGridView(List<ADCleanerLibrary.DeletedUsersDetail> deletedDetails)
        {
            Tracer.LogEntrace(deletedDetails.Count);
            // The count reflects the list passed in, so after filtering it is the number of
            // filtered rows, not the total.
            this.lbTotalNoRecords.Text = "Total no of records for this filter:" + deletedDetails.Count;
            this.dataGridReport.Rows.Clear();
            foreach (DeletedUsersDetail details in deletedDetails)
            {
                // Cell values must stay in the same order as the columns added in
                // InitializeGridView.
                this.dataGridReport.Rows.Add(new object[]
                {
                    details.UserName,
                    details.DistinguishedName,
                    details.UserDeletionResult,
                    details.FolderDeletionResult
                });
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// initalize gridview
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeGridView()
        {
            Tracer.LogEntrace();
            this.dataGridReport.Columns.Add("UserName", "User Name");
            this.dataGridReport.Columns.Add("DistinguishedName", "Distinguished Name");
            this.dataGridReport.Columns.Add("UserDeletionResult", "User Deletion Result");
            this.dataGridReport.Columns.Add("FolderDeletionResult", "Folder Deletion Result");
            // Both layouts add up to 604 pixels: 150+284+170 with three visible columns, or
            // 140+184+140+140 with four. Without folder deletion, the folder column is hidden and
            // the fourth filter entry is removed, so index 3 no longer exists.
            if (!CheckUsersFolderDeleteOptions())
            {
                this.dataGridReport.Columns["UserName"].Width = 150;
                this.dataGridReport.Columns["DistinguishedName"].Width = 284;
                this.dataGridReport.Columns["UserDeletionResult"].Width = 170;
                this.dataGridReport.Columns["FolderDeletionResult"].Visible = false;
                this.cmbFilter.Items.RemoveAt(3);
            }
            else
            {
                this.dataGridReport.Columns["UserName"].Width = 140;
                this.dataGridReport.Columns["DistinguishedName"].Width = 184;
                this.dataGridReport.Columns["UserDeletionResult"].Width = 140;
                this.dataGridReport.Columns["FolderDeletionResult"].Width = 140;
                this.dataGridReport.Columns["FolderDeletionResult"].Visible = true;
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// check whether any of the users folder deletion is configured or not
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckUsersFolderDeleteOptions()
        {
            Tracer.LogEntrace();
            // Options are loaded from storage each time the form is built, so the layout reflects
            // the settings at that moment.
            UserDeleteOption userDeleteOption = UserDeleteOption.LoadUserDeleteOption();
            bool flag;
            // Any one of the four profile or home-folder options is enough to show the folder
            // column.
            if (userDeleteOption.DeleteProfile || userDeleteOption.DeleteRemoteHomeFolder || userDeleteOption.DeleteTerminalHomeFolder || userDeleteOption.DeleteTerminalProfile)
            {
                flag = true;
            }
            else
            {
                flag = false;
            }
            Tracer.LogExit(flag);
            return flag;
		}

		/// <summary>
		/// Show all reports in grid
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowAllReports()
        {
            Tracer.LogEntrace();
            SetDataInGridView(DeletedUsersDetails);
            Tracer.LogExit();
        }

        /// <summary>
        /// Show users delete sucessfully reports in grid
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowDeletedUsersReport()
        {
            Tracer.LogEntrace();
            List<DeletedUsersDetail> deletedDetails = new List<DeletedUsersDetail>();
            foreach (DeletedUsersDetail users in DeletedUsersDetails)
            {
                // A row qualifies only when both results equal Success, ignoring case. A null
                // result on any row throws, since Equals is called on the value itself.
                if (users.UserDeletionResult.Equals("Success", StringComparison.InvariantCultureIgnoreCase) && users.FolderDeletionResult.Equals("Success", StringComparison.InvariantCultureIgnoreCase))
                {
                	deletedDetails.Add(users);
                }
            }
            SetDataInGridView(deletedDetails);
            Tracer.LogExit(deletedDetails.Count);
        }

        /// <summary>
        /// Show users deletion failed report in grid
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowUserDeletionFailedReports()
        {
            Tracer.LogEntrace();
            List<DeletedUsersDetail> deletedDetails = new List<DeletedUsersDetail>();
            foreach (DeletedUsersDetail users in DeletedUsersDetails)
            {
            	// Any user result other than Success, ignoring case, counts as a failure; for
            	// example "success" passes but "Failed" is listed.
            	if (!users.UserDeletionResult.Equals("Success", StringComparison.InvariantCultureIgnoreCase))
            	{
            		deletedDetails.Add(users);
            	}
            }
            SetDataInGridView(deletedDetails);
            Tracer.LogExit();
        }

        /// <summary>
        /// Show this user's folders deletion failure details in grid
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowFolderDeletionFailedReports()
        {
            Tracer.LogEntrace();
            List<DeletedUsersDetail> deletedDetails = new List<DeletedUsersDetail>();
            foreach (DeletedUsersDetail users in DeletedUsersDetails)
            {
            	// Selects rows by folder result alone, regardless of whether deleting the user
            	// succeeded.
            	if (!users.FolderDeletionResult.Equals("Success", StringComparison.InvariantCultureIgnoreCase))
            	{
            		deletedDetails.Add(users);
            	}
            }
            SetDataInGridView(deletedDetails);
            Tracer.LogExit();
        }

        #endregion

    }
}
