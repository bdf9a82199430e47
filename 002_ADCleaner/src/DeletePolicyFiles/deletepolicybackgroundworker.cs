using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ADCleanerLibrary;
using System.DirectoryServices;
using ADCleaner.ShowObjectProperties;
using System;
using ElreVan.Utilities;

namespace ADCleaner.DeletePolicyFiles
{
    /// <summary>
    /// Runs a delete policy in the background
    /// </summary>
    public partial class DeletePolicyBackGroundworker : Form
    {
        private DeletePolicyDetails deletePolicyDetails;
        private RefreshDeletePolicyList refreshDelegate;
        private UserControl deletePolicyList;
        /// <summary>
        /// Replaced by the constructor's savedDetails; SaveDeletePolicyDetails builds the new saved
        /// list from it.
        /// </summary>
        private List<DeletePolicyDetails> saveddeletePolicyDetails = new List<DeletePolicyDetails>();
        /// <summary>
        /// Parameterised constructor for this class
        /// </summary>
        /// <param name="details">Details of the policy to be executed</param>
        /// <param name="refreshdelegate">Delegate</param>
        /// <param name="deletePolicyList">Control to be refreshed</param>
        /// <param name="savedDetails">Previously saved delete policy details</param>
        public DeletePolicyBackGroundworker(DeletePolicyDetails details, RefreshDeletePolicyList refreshdelegate, UserControl deletePolicyList,List<DeletePolicyDetails> savedDetails)
        {
            Tracer.LogEntrace(details.Description, refreshdelegate, deletePolicyList);
            InitializeComponent();
           deletePolicyDetails = details;
            this.deletePolicyList = deletePolicyList;
            this.saveddeletePolicyDetails = savedDetails;
            refreshDelegate = refreshdelegate;
            // No progress is reported, so the bar only shows that the run is active.
            progressBar1.Style = ProgressBarStyle.Marquee;
            if (!details.Description.Equals(string.Empty))
                lbMessage.Text = ElementContainer.Messages[70] + details.Description + ElementContainer.Messages[71];
            else
                lbMessage.Text = ElementContainer.Messages[75];
            Tracer.LogExit();
        }

        /// <summary>
        /// Executes the delete policy in the background and saves its run details
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            Tracer.LogEntrace();
            try
            {
                DeletePolicyRunNow deletePolicyRunNow = new DeletePolicyRunNow(deletePolicyDetails);
                // Cancellation from btCancel reaches the run only through the worker and event
                // args passed here.
                deletePolicyRunNow.ExecuteDeletePolicy(backgroundWorker1, e);
                
                if (string.IsNullOrEmpty(deletePolicyRunNow.Status))
                    deletePolicyDetails.Status = ElementContainer.Messages[73];
                else
                    deletePolicyDetails.Status = deletePolicyRunNow.Status;

                Tracer.Log(deletePolicyDetails.Status);
                // Local time as a current-culture string.
                deletePolicyDetails.LastRunTime = DateTime.Now.ToString();
                deletePolicyDetails.SummaryData = deletePolicyRunNow.GetSummary;
                // Saving happens whenever the run returns, cancelled or not.
                SaveDeletePolicyDetails(deletePolicyDetails);
                // DoWork runs off the UI thread, so the list refresh is marshalled through Invoke
                // on the list control.
                deletePolicyList.Invoke(refreshDelegate);  
            }
            catch (Exception ex)
            {
                // A failure is only logged: status, run time and summary stay unsaved, and the
                // completion handler still runs.
                Tracer.LogException(ex);
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// Saving of the delete policy details which was executed in this policy class. the
        /// saved file is once again used in the form to update or modification. and the same
        /// data is used by the NT service to run the policy.
        /// </summary>
        private void SaveDeletePolicyDetails(DeletePolicyDetails modifedPolicyDetail)
        {
            Tracer.LogEntrace();
            // Entries with the modified ID are replaced in place and order is kept; with no match
            // it is appended. For saved [A, B, C], B' gives [A, B', C] and D gives [A, B, C, D].
            bool found = false;
            List<DeletePolicyDetails> deletePolicyList = new List<DeletePolicyDetails>();
            foreach (DeletePolicyDetails details in saveddeletePolicyDetails)
            {
                if (details.ID.Equals(modifedPolicyDetail.ID))
                {
                    deletePolicyList.Add(modifedPolicyDetail);
                    found = true;
                }
                else
                {
                    deletePolicyList.Add(details);
                }
            }
            if (!found)
                deletePolicyList.Add(modifedPolicyDetail);
            AllDeletePolicy.SaveNewNotification(deletePolicyList);
            Tracer.LogExit();
        }

        /// <summary>
        /// This event handler gets executed when the background running delete policy gets completed
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Tracer.LogEntrace();
            this.Close();
            // The else pairs with the description check, so a cancelled run shows neither message.
            if(!e.Cancelled)
            if (!deletePolicyDetails.Description.Equals(string.Empty))
                MessageBox.Show(  ElementContainer.Messages[72]+ deletePolicyDetails.Description + " completed.", ElementContainer.MessageBoxHeader[5], MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            else
                MessageBox.Show( ElementContainer.Messages[74], ElementContainer.MessageBoxHeader[5], MessageBoxButtons.OK, MessageBoxIcon.Information);
            Tracer.LogExit();
        }


        /// <summary>
        /// cancels the background work running
        /// </summary>
        private void btCancel_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // CancelAsync only requests a stop; the form closes at once while the work may still
            // be running.
            backgroundWorker1.CancelAsync();
            this.Close();
            Tracer.LogExit();

        }

        /// <summary>
        /// starts the background work when the form loads
        /// </summary>
        private void DeletePolicyBackGroundworker_Load(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            backgroundWorker1.RunWorkerAsync();
            Tracer.LogExit();

        }
    }
}
