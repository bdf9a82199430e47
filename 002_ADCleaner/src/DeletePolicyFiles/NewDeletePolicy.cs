/*
 * A dialog that gathers one delete policy from its controls and from fields that keep what the
 * scope browser, the address dialog and the mail text editor returned. EditModeHandler copies a
 * saved policy into the controls and into editDetails; GetDetailsFromForm later reads editDetails
 * to decide whether the ID and run data are carried over or a new ID is made. btSave_Click checks
 * the input, builds a fresh policy object and rebuilds the whole list from
 * savedDeletePolicyDetails, matching by ID. GetNewID checks the same saved list, so a new ID never
 * repeats one that is already saved.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ADCleaner.Properties;
using ADCleanerLibrary;
using ElreVan.DirectoryService;
using ElreVan.Utilities;

namespace ADCleaner.DeletePolicyFiles
{
    /// <summary>
    /// Makes a new delete policy or, after EditModeHandler, edits one. On Save the whole policy
    /// list is written back (AllDeletePolicy.SaveNewNotification) with the new policy appended
    /// or the edited one in its place, and the refresh delegate is called. An edit keeps the
    /// policy's ID, Status, LastRunTime and SummaryData.
    /// </summary>
    public partial class NewDeletePolicy : Form
    {
        private RefreshDeletePolicyList refreshDelegate;
        private UserControl deletePolicyList;
        /// <summary>
        /// The list passed in is only read here: Save builds a new list from it, and GetNewID
        /// checks it for taken IDs.
        /// </summary>
        private List<DeletePolicyDetails> savedDeletePolicyDetails;
        /// <summary>
        /// The policy being edited; null for a new policy.
        /// </summary>
        private DeletePolicyDetails editDetails;
        /// <summary>
        /// GUID of the chosen scope; empty until a scope is chosen.
        /// </summary>
        private string scopeGuid = string.Empty;
        /// <summary>
        /// The mail fields have no controls of their own; they change only through the mail text
        /// editor and are copied into the policy on Save.
        /// </summary>
        private string mailSubject = string.Empty;
        private string mailPlainText = string.Empty;
        private string mailHtmlText = string.Empty;
        /// <summary>
        /// A new policy starts with HTML mail selected until the editor or EditModeHandler changes
        /// it.
        /// </summary>
        private bool isTargetHtmlContent = true;

        /// <summary>
        /// Opens the dialog for a new policy.
        /// </summary>
        /// <param name="refreshDelegate">Called after the list has been saved.</param>
        /// <param name="deletePolicyList">The list control that opened the dialog.</param>
        /// <param name="savedDetails">The policies saved so far, in list order.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NewDeletePolicy(RefreshDeletePolicyList refreshDelegate, UserControl deletePolicyList, List<DeletePolicyDetails> savedDetails)
        {
            // savedDetails must not be null, because its Count is read here and the list is walked
            // again on Save and in GetNewID.
            Tracer.LogEntrace(refreshDelegate, deletePolicyList, savedDetails.Count);
            InitializeComponent();
            this.refreshDelegate = refreshDelegate;
            this.deletePolicyList = deletePolicyList;
            this.savedDeletePolicyDetails = savedDetails;
            Tracer.LogExit();
        }

        /// <summary>
        /// Fills the dialog with a saved policy; Save then replaces that policy (same ID).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EditModeHandler(DeletePolicyDetails details)
        {
            Tracer.LogEntrace(details.ID, details.Description);
            editDetails = details;
            tbDescription.Text = details.Description;
            tbScope.Text = details.Scope;
            scopeGuid = details.ScopeGuid;
            cbEnabled.Checked = details.Enabled;
            cbSendNotification.Checked = details.IsSendNotificationToMailID;
            // NumericUpDown.Value throws for a value outside Minimum..Maximum, so the saved day
            // count is clamped first. For example, with a range of 1 to 365, a saved 0 shows as 1
            // and 400 shows as 365. Saving then writes the clamped value back.
            nudNotifyAfterDays.Value = Math.Min(Math.Max(details.SendNotificationAfterdays, (int)nudNotifyAfterDays.Minimum), (int)nudNotifyAfterDays.Maximum);
            lstRecipients.Items.Clear();
            // Empty addresses are dropped here, so an edited policy saves without them.
            foreach (string mailID in details.SpecificMailIDList)
                if (!string.IsNullOrEmpty(mailID))
                    lstRecipients.Items.Add(mailID);
            // These values can be null; GetDetailsFromForm turns a null into an empty string when
            // it saves.
            mailSubject = details.mailSubject;
            mailPlainText = details.mailPlainText;
            mailHtmlText = details.mailHtmlText;
            isTargetHtmlContent = details.IsTargetHtmlContent;
            cbDeleteDisabledUsers.Checked = details.IsDeleteDisableUsers;
            nudDeleteAfterDays.Value = Math.Min(Math.Max(details.DeleteDisableusersAfterdays, (int)nudDeleteAfterDays.Minimum), (int)nudDeleteAfterDays.Maximum);
            cbDeleteRoamingProfiles.Checked = details.IsDeleteRoamingProfiles;
            cbDeleteRemoteHomeFolders.Checked = details.IsDeleteRemoteHomeFolders;
            cbDeleteTerminalRoamingProfiles.Checked = details.IsDeleteTerminalRoamingProfiles;
            cbDeleteTerminalHomeFolders.Checked = details.IsDeleteTerminalHomeFolders;
            Tracer.LogExit();
        }

        /// <summary>
        /// Chooses the scope container: its name is shown, its GUID kept. Cancel keeps the
        /// previous scope.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btBrowseScope_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            DsBrowseContainer browser = new DsBrowseContainer();
            // A cancelled browse returns an empty path, and the check below then leaves tbScope
            // and scopeGuid as they were.
            string adsPath = browser.Browse("", "");
            if (!string.IsNullOrEmpty(adsPath))
            {
                try
                {
                    DirectoryEntry scope = new DirectoryEntry(adsPath);
                    // This throws when the container has no name value, and the catch logs the
                    // error and shows the message. The GUID on the next line is stored only after
                    // the name has been read.
                    tbScope.Text = scope.Properties["name"][0].ToString();
                    // Save checks scopeGuid, so a scope counts as chosen only once its GUID is
                    // stored.
                    scopeGuid = scope.Guid.ToString();
                }
                catch (Exception ex)
                {
                    Tracer.LogException(ex);
                    MessageBox.Show(Resources.CreateNewMessage, Resources.deletePolicyTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            Tracer.LogExit(tbScope.Text, scopeGuid);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btAddRecipient_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            SMTPAddress smtpAddress = new SMTPAddress();
            if (smtpAddress.ShowDialog(this) == DialogResult.OK)
            {
                string mailID = smtpAddress.GetEmailAddress();
                // Items.Contains uses string equality, which is case-sensitive, so the same
                // address in another case is added as a separate entry.
                if (!lstRecipients.Items.Contains(mailID))
                    lstRecipients.Items.Add(mailID);
            }
            Tracer.LogExit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btEditRecipient_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            int index = lstRecipients.SelectedIndex;
            if (index != -1)
            {
                SMTPAddress smtpAddress = new SMTPAddress();
                // The selected address is loaded into the dialog; on OK it is replaced at the same
                // index, so the list order does not change.
                smtpAddress.SetEmailAddress(lstRecipients.Items[index].ToString());
                if (smtpAddress.ShowDialog(this) == DialogResult.OK)
                    lstRecipients.Items[index] = smtpAddress.GetEmailAddress();
            }
            Tracer.LogExit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btRemoveRecipient_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // Nothing happens when no row is selected.
            if (lstRecipients.SelectedIndex != -1)
                lstRecipients.Items.RemoveAt(lstRecipients.SelectedIndex);
            Tracer.LogExit();
        }

        /// <summary>
        /// Edits the mail subject and text; Cancel keeps them as they were.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btMailText_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // The editor receives the current values. On OK all four are taken back together; on
            // Cancel none of them change.
            MailTextEditorDialog mailTextEditorDialog = new MailTextEditorDialog();
            mailTextEditorDialog.Subject = mailSubject;
            mailTextEditorDialog.PlainText = mailPlainText;
            mailTextEditorDialog.HtmlText = mailHtmlText;
            mailTextEditorDialog.IsHTMLContent = isTargetHtmlContent;
            if (mailTextEditorDialog.ShowDialog(this) == DialogResult.OK)
            {
                mailSubject = mailTextEditorDialog.Subject;
                mailPlainText = mailTextEditorDialog.PlainText;
                mailHtmlText = mailTextEditorDialog.HtmlText;
                isTargetHtmlContent = mailTextEditorDialog.IsHTMLContent;
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// Refuses an empty description and a missing scope; otherwise saves the list with this
        /// policy, calls the refresh delegate and closes with OK.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btSave_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // Trim makes a description of only spaces count as empty. The saved description is
            // trimmed as well.
            if (string.IsNullOrEmpty(tbDescription.Text.Trim()))
            {
                MessageBox.Show(Resources.deletePolicyEmptyDescription, Resources.deletePolicyTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tbDescription.Focus();
                Tracer.LogExit(false);
                return;
            }
            // A scope can come only from the browser or from the edited policy, and both the name
            // and the GUID are required.
            if (string.IsNullOrEmpty(scopeGuid) || string.IsNullOrEmpty(tbScope.Text))
            {
                MessageBox.Show(Resources.EmptyScopeMessage, Resources.deletePolicyTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                btBrowseScope.Focus();
                Tracer.LogExit(false);
                return;
            }
            DeletePolicyDetails details = GetDetailsFromForm();
            // The saved list is copied rather than changed, so every policy keeps its position.
            // For example, with saved IDs A, B, C, editing B gives A, B', C, while a new policy D
            // gives A, B, C, D.
            List<DeletePolicyDetails> deletePolicyDetailsList = new List<DeletePolicyDetails>();
            bool found = false;
            foreach (DeletePolicyDetails saved in savedDeletePolicyDetails)
            {
                if (saved.ID.Equals(details.ID))
                {
                    deletePolicyDetailsList.Add(details);
                    found = true;
                }
                else
                    deletePolicyDetailsList.Add(saved);
            }
            // No ID matched, which is the case for a new policy, so the policy is appended at the
            // end.
            if (!found)
                deletePolicyDetailsList.Add(details);
            // The list is written before the refresh so that the list control reloads the saved
            // data. If this call throws, the refresh is skipped and the dialog stays open.
            AllDeletePolicy.SaveNewNotification(deletePolicyDetailsList);
            refreshDelegate();
            // Setting DialogResult on a modal form closes it, and ShowDialog returns OK to the
            // caller.
            DialogResult = DialogResult.OK;
            Tracer.LogExit(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btCancel_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // Nothing is saved; the fields, editDetails and the saved list are left unchanged.
            DialogResult = DialogResult.Cancel;
            Tracer.LogExit();
        }

        /// <summary>
        /// A new DeletePolicyDetails from the fields. An edited policy keeps its ID, Status,
        /// LastRunTime and SummaryData; a new one gets an ID no saved policy has.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DeletePolicyDetails GetDetailsFromForm()
        {
            Tracer.LogEntrace();
            // A new object is built each time, so editDetails itself is never changed; Save puts
            // this object into the list in place of the edited one.
            DeletePolicyDetails details = new DeletePolicyDetails();
            if (editDetails != null)
            {
                details.ID = editDetails.ID;
                details.Status = editDetails.Status;
                details.LastRunTime = editDetails.LastRunTime;
                details.SummaryData = editDetails.SummaryData;
            }
            else
                details.ID = GetNewID();
            details.Description = tbDescription.Text.Trim();
            details.Scope = tbScope.Text;
            details.ScopeGuid = scopeGuid;
            details.Enabled = cbEnabled.Checked;
            details.IsSendNotificationToMailID = cbSendNotification.Checked;
            details.SendNotificationAfterdays = (int)nudNotifyAfterDays.Value;
            // Addresses are stored in the order the list box shows them.
            details.SpecificMailIDList = new List<string>();
            foreach (object mailID in lstRecipients.Items)
                details.SpecificMailIDList.Add(mailID.ToString());
            // Null mail texts become empty strings, so the saved policy never holds a null here.
            details.mailSubject = mailSubject ?? string.Empty;
            details.mailPlainText = mailPlainText ?? string.Empty;
            details.mailHtmlText = mailHtmlText ?? string.Empty;
            details.IsTargetHtmlContent = isTargetHtmlContent;
            details.IsDeleteDisableUsers = cbDeleteDisabledUsers.Checked;
            details.DeleteDisableusersAfterdays = (int)nudDeleteAfterDays.Value;
            details.IsDeleteRoamingProfiles = cbDeleteRoamingProfiles.Checked;
            details.IsDeleteRemoteHomeFolders = cbDeleteRemoteHomeFolders.Checked;
            details.IsDeleteTerminalRoamingProfiles = cbDeleteTerminalRoamingProfiles.Checked;
            details.IsDeleteTerminalHomeFolders = cbDeleteTerminalHomeFolders.Checked;
            Tracer.LogExit(details.ID);
            return details;
        }

        /// <summary>
        /// A new GUID string that no saved policy uses as its ID.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetNewID()
        {
            Tracer.LogEntrace();
            string id;
            // A freshly generated GUID is checked against every saved ID, and the loop tries again
            // while any saved policy already uses it.
            do
                id = Guid.NewGuid().ToString();
            while (savedDeletePolicyDetails.Exists(saved => id.Equals(saved.ID)));
            Tracer.LogExit(id);
            return id;
        }
    }
}
