/*
 * Runs one delete policy on demand. The constructor loads SMTP settings once, then
 * ExecuteDeletePolicy, driven by a BackgroundWorker, can email a report of disabled users to each
 * listed address and then delete disabled users with their folders, as the policy flags select.
 * Mail results and deleted-user details build up in two lazily created lists, which GetSummary
 * passes to SummaryCreator, so read the summary after execution. Both loops check for cancellation
 * before each recipient or user, set Cancel and stop.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.DirectoryServices;
using ElreVan.Utilities;
using ADCleanerLibrary;

namespace ADCleaner.DeletePolicyFiles
{
    public class DeletePolicyRunNow
    {
        #region const string

        /// <summary>
        /// Compared, ignoring case, with the message that LicenseUtil.CheckLicense returns through
        /// its out parameter.
        /// </summary>
        const string trial = "trial";
        const string newVersion = "newVersion";

        #endregion const string


        #region Private Variables

        /// <summary>
        /// Filled only after a deletion succeeds, so its count is both the summary data and the
        /// counter that limits how many users are deleted.
        /// </summary>
        private List<DeletedUsersDetail> allDeletedUserDetail;

        private List<NotificationSummaryData> notificationSummaryDataList;
        /// <summary>
        /// Overwritten by each SendMail call and appended to by deletion errors, so after a run it
        /// holds the last mail result followed by any deletion error messages.
        /// </summary>
        private string status = string.Empty;
        private string smtp_userName;
        private string smtp_password;
        private string smtp_server;
        private int smtp_port;
        private bool smtp_useSSL;

        #endregion


        #region Properties

        /// <summary>
        /// Created on first use, so callers never see null, even when no deletion ran.
        /// </summary>
        private List<DeletedUsersDetail> AllDeletedUserDetail
        {
            get
            {
                if (allDeletedUserDetail == null)
                    allDeletedUserDetail = new List<DeletedUsersDetail>();
                return allDeletedUserDetail;
            }
        }

        private List<NotificationSummaryData> NotificationSummaryDataList
        {
            get
            {
                if (notificationSummaryDataList == null)
                    notificationSummaryDataList = new List<NotificationSummaryData>();
                return notificationSummaryDataList;
            }
        }
        public string Status
        {
            get { return status; }
            set { status = value; }
        }

        private DeletePolicyDetails deletePolicyDetails { get; set; }

        #endregion


        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DeletePolicyRunNow" /> class.
        /// </summary>
        /// <param name="deletePolicyDetails">The delete policy details.</param>
        public DeletePolicyRunNow(DeletePolicyDetails deletePolicyDetails)
        {
            Tracer.LogEntrace();
            this.deletePolicyDetails = deletePolicyDetails;
            // SMTP settings are read here, before any mail is sent, and are reused for every
            // recipient.
            ParseMailServerFile();
            Tracer.LogExit();
        }

        /// <summary>
        /// Parses the mail server file.
        /// </summary>
        private void ParseMailServerFile()
        {
            Tracer.LogEntrace();
            MailServerData mailServerData = MailServerData.Load();
            smtp_userName = mailServerData.UserName;
            smtp_password = mailServerData.Password;
            // A port value that Convert.ToInt32 cannot convert throws here and makes the
            // constructor fail.
            smtp_port = Convert.ToInt32(mailServerData.SMTPPort);
            smtp_server = mailServerData.SMTPServer;
            smtp_useSSL = mailServerData.UseSSL;
            Tracer.LogExit();
        }

        #endregion

        #region [private mothod]
        /// <summary>
        /// Executes the delete policy.
        /// </summary>
        /// <param name="bgWorker">The bgworker.</param>
        /// <param name="doWorkeventArgs">The do workevent args.</param>
        public void ExecuteDeletePolicy(BackgroundWorker bgWorker, DoWorkEventArgs doWorkeventArgs)
        {
            Tracer.LogEntrace();

            // The notification runs first, so the mailed report lists disabled users before this
            // run deletes any of them.
            if (deletePolicyDetails.IsSendNotificationToMailID)
                SendNotification(deletePolicyDetails, bgWorker, doWorkeventArgs);
            // If the notification loop was cancelled, this still runs, but its loop sees the
            // pending cancellation at the first user and stops.
            if (deletePolicyDetails.IsDeleteDisableUsers)
                DeleteDisabledUsers(deletePolicyDetails, bgWorker, doWorkeventArgs);

            Tracer.LogExit();
        }

        private void SendNotification(DeletePolicyDetails notificationdetails, BackgroundWorker bgworker, DoWorkEventArgs doworkeventArgs)
        {
            Tracer.LogEntrace();
            // Uses the notification day threshold, so this list can differ from the one that
            // DeleteDisabledUsers gets with its own threshold.
            List<DisabledUsersDetails> disabledUsersListFromAD = AllDisabledUsersDetails.GetDisabledUsers(notificationdetails.ScopeGuid, notificationdetails.SendNotificationAfterdays);
            string newmailtext = notificationdetails.IsTargetHtmlContent ? notificationdetails.mailHtmlText : notificationdetails.mailPlainText;
            DisabledUsersReport disableuserdetails = new DisabledUsersReport(disabledUsersListFromAD, notificationdetails.ScopeGuid);
            string errormsg = string.Empty;
            string mailbody = string.Empty;
            // The body always ends with the scope, a list label and the HTML table of disabled
            // users. Only the license text in front of the scope changes with the license state.
            if (!LicenseUtil.CheckLicense(out errormsg))
            {
                if (errormsg.Equals(newVersion, StringComparison.CurrentCultureIgnoreCase))
                {
                    mailbody = newmailtext + ADCleanerLibrary.Resource.Resource.notificationMailContent_lblMessageForTarget + notificationdetails.Scope + ADCleanerLibrary.Resource.Resource.notificationMailContent_rtbSendNotificationUserList + disableuserdetails.DataAsHtmlTable;
                }
                else
                {
                    // Any failure message other than the new-version one is put into the trial
                    // wording.
                    mailbody = newmailtext + ADCleanerLibrary.Resource.Resource.notificationMailContent_lblMessageForTrialTarget + errormsg + ADCleanerLibrary.Resource.Resource.notificationMailContent_lblMessageForTrialTarget2 + notificationdetails.Scope + ADCleanerLibrary.Resource.Resource.notificationMailContent_rtbSendNotificationUserList + disableuserdetails.DataAsHtmlTable;
                }
            }
            else
            {
                string newVersionError = string.Empty;

                // With a valid license, the count check runs only in trial mode without an
                // unlimited license. A failed check adds a line such as "Only 3 out of 10 users…"
                // from the two out values.
                if (errormsg.Equals(trial, StringComparison.InvariantCultureIgnoreCase))
                {
                    if (!LicenseUtil.IsUnlimitedLicense)
                    {
                        int availableLicenses = 0;
                        int noUsedLicenses = 0;
                        if (!LicenseUtil.CheckNoofLicenseWithObjectsCount(notificationdetails.ScopeGuid.ToString(), out availableLicenses, out noUsedLicenses, ObjectType.User.ToString()))
                        {
                            newVersionError = "Only " + noUsedLicenses + " out of " + availableLicenses + " users are available in Active directory to work with subscription.";
                        }
                        else
                            newVersionError = string.Empty;
                    }
                }

                mailbody = newmailtext + ADCleanerLibrary.Resource.Resource.notificationMailContent_lblMessageForTargetVersion + newVersionError + ADCleanerLibrary.Resource.Resource.notificationMailContent_lblMessageForTargetVersion2 + notificationdetails.Scope + ADCleanerLibrary.Resource.Resource.notificationMailContent_rtbSendNotificationUserList + disableuserdetails.DataAsHtmlTable;
            }

            foreach (string mailid in notificationdetails.SpecificMailIDList)
            {

                // Checked before each recipient, so addresses that come after a cancellation get
                // no mail and no summary entry.
                if (bgworker.CancellationPending)
                {
                    doworkeventArgs.Cancel = true;
                    break;
                }
                else
                {
                    NotificationSummaryData summaryData = new NotificationSummaryData();
                    summaryData.MailID = mailid;
                    // The body is always sent as HTML, even when the plain-text content was
                    // chosen. SendMail returns a result string and does not throw, so one failing
                    // address does not stop the others.
                    summaryData.Result = SendMail(notificationdetails.mailSubject, mailbody, mailid, true);
                    NotificationSummaryDataList.Add(summaryData);
                }
            }
            Tracer.LogExit();
        }


        private void DeleteDisabledUsers(DeletePolicyDetails deletepolicydetails, BackgroundWorker bgWorker, DoWorkEventArgs doworkeventArgs)
        {
            Tracer.LogEntrace();

            List<DisabledUsersDetails> disabledUsersListFromAD = AllDisabledUsersDetails.GetDisabledUsers(deletepolicydetails.ScopeGuid, deletepolicydetails.DeleteDisableusersAfterdays);

            string errormsg = string.Empty;
            // A failed check does not stop the method. It limits deletion through the condition
            // inside the loop.
            bool result = LicenseUtil.CheckLicense(out errormsg);
            int availableLicenses = 0;
            int noUsedLicenses = 0;
            // Starts as true, so the count cap inside the loop applies only in trial mode without
            // an unlimited license, when the count check returns false.
            bool IsLicenseExceeded = true;
            if (errormsg.Equals(trial, StringComparison.InvariantCultureIgnoreCase) && !LicenseUtil.IsUnlimitedLicense)
            {
                if (LicenseUtil.CheckNoofLicenseWithObjectsCount(deletepolicydetails.ScopeGuid, out noUsedLicenses, out availableLicenses, ObjectType.User.ToString()))
                {
                    IsLicenseExceeded = true;
                }
                else
                {
                    IsLicenseExceeded = false;
                }
            }
            foreach (DisabledUsersDetails user in disabledUsersListFromAD)
            {
                if (bgWorker.CancellationPending)
                {
                    doworkeventArgs.Cancel = true;
                    break;
                }
                else
                {

                    // When the license check fails, users are tried only while nothing has been
                    // recorded. After one successful deletion the rest are skipped, and a deletion
                    // that throws lets the next user be tried.
                    if (result || AllDeletedUserDetail.Count < 1)
                    {
                        try
                        {
                            // Caps deletions at the availableLicenses value set by the count call.
                            // With 5, the loop breaks once 5 users have been recorded.
                            if (!IsLicenseExceeded && AllDeletedUserDetail.Count >= availableLicenses)
                            {
                                break;
                            }
                            else
                            {
                                DeleteUserAndFolders(user.UserDirectoryEntry);
                            }

                        }
                        catch (Exception ex)
                        {
                            Status += ex.Message;
                            Tracer.LogException(ex);
                        }
                    }
                }
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// Deletes the disabled user and associated home and profile folders
        /// </summary>
        /// <param name="userDirectoryEntry">The directory entry of the user.</param>
        private void DeleteUserAndFolders(DirectoryEntry userDirectoryEntry)
        {
            Tracer.LogEntrace(userDirectoryEntry.Path);
            // The four folder flags from the policy decide which profile and home folders are
            // removed with the account.
            UserDeletionWithFolders deleteuserwithfolders = new UserDeletionWithFolders(userDirectoryEntry, deletePolicyDetails.IsDeleteRoamingProfiles, deletePolicyDetails.IsDeleteRemoteHomeFolders, deletePolicyDetails.IsDeleteTerminalRoamingProfiles, deletePolicyDetails.IsDeleteTerminalHomeFolders);
            deleteuserwithfolders.DeleteUserAndFolders();
            // Reached only when the deletion call returns without throwing, so a user is counted
            // only after a successful deletion.
            AllDeletedUserDetail.Add(deleteuserwithfolders.GetDeletedUserDetail);
            Tracer.LogExit();
        }

        /// <summary>
        /// Sends the mail.
        /// </summary>
        /// <param name="subject">The subject.</param>
        /// <param name="mailText">The mail text.</param>
        /// <param name="mailID">The recipient mail ID.</param>
        /// <param name="isBodyHTML">Whether the body is HTML.</param>
        private string SendMail(string subject, string mailText, string mailID, bool isBodyHTML)
        {
            Tracer.LogEntrace(subject, mailText, mailID);
            string errorMessage = string.Empty;
            try
            {
                // A new client is built for each recipient with the settings cached by
                // ParseMailServerFile.
                SMTPMailClient smtpMailClient = new SMTPMailClient(smtp_userName, smtp_password, smtp_server, smtp_port, subject, mailText, smtp_useSSL, isBodyHTML);
                smtpMailClient.SendMail(mailID);
                // On success the result is the resource success message. On failure it is the
                // exception text, and the exception is logged rather than rethrown.
                errorMessage = ADCleanerLibrary.Resource.ProjectResource.mailsentsuccessfully;
            }
            catch (Exception ex)
            {

                Tracer.LogException(ex);
                errorMessage = ex.Message;
            }
            Tracer.LogExit(errorMessage);
            // Replaces any earlier status, so only the last mail result is kept.
            Status = errorMessage;
            return errorMessage;
        }

        #endregion

        /// <summary>
        /// Gets the Summary
        /// </summary>
        public string GetSummary
        {
            get
            {
                // A new SummaryCreator is built on every read, so the summary reflects the lists
                // as they are at that moment.
                SummaryCreator summaryCreator = new SummaryCreator(deletePolicyDetails.Description, deletePolicyDetails.Scope, AllDeletedUserDetail, deletePolicyDetails.SummaryData, NotificationSummaryDataList, IsUserDeleteOptionChecked());
                return summaryCreator.GetSummary();
            }
        }
        private bool IsUserDeleteOptionChecked()
        {
            Tracer.LogEntrace();
            bool res = false;
            // True when any of the four folder-deletion flags is set. The IsDeleteDisableUsers
            // flag is not part of this test.
            if (deletePolicyDetails.IsDeleteRoamingProfiles || deletePolicyDetails.IsDeleteRemoteHomeFolders || deletePolicyDetails.IsDeleteTerminalHomeFolders || deletePolicyDetails.IsDeleteTerminalRoamingProfiles)
                res = true;
            Tracer.LogExit(res);
            return res;
        }
    }
}
