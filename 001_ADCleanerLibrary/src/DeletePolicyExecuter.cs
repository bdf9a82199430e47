/*
 * Carries out one delete policy. The constructor loads SMTP settings, and ExecuteDeletePolicy then
 * optionally mails a report of disabled users and optionally deletes disabled users past the
 * policy's day threshold. Each mail attempt adds an entry to a notification list, and each
 * completed deletion adds an entry to a deleted-user list. GetSummary combines both lists with the
 * policy details. Both lists only grow, so the summary is meaningful only after
 * ExecuteDeletePolicy has run.
 */
namespace ADCleanerLibrary
{
    using ElreVan.Utilities;
    using System;
    using System.Collections.Generic;
    using System.DirectoryServices;
    using System.Windows.Forms;

    public class DeletePolicyExecuter
    {
        /// <summary>
        /// Compared case-insensitively with the text that LicenseUtil.CheckLicense returns through
        /// its out parameter.
        /// </summary>
        private const string trial = "trial";
        private const string newVersion = "newVersion";
        private string smtp_userName;
        private string smtp_password;
        private string smtp_server;
        private int smtp_port;
        private bool smtp_useSSL;
        /// <summary>
        /// SendMail overwrites this with each mail result, while deletion failures append their
        /// messages. After a run it holds the last mail result followed by any deletion errors.
        /// </summary>
        private string status = string.Empty;
        private DeletePolicyDetails ad;

        private List<DeletedUsersDetail> allDeletedUserDetail;
        /// <summary>
        /// Created on first access, so it is never null when SummaryCreator reads it, even if no
        /// deletion ran.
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

        private List<NotificationSummaryData> notificationSummaryDataList;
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

        private DeletePolicyDetails deletePolicyDetails
        {
            get
            {
                return ad;
            }
            set
            {
                ad = value;
            }
        }

        public DeletePolicyExecuter(DeletePolicyDetails deletePolicyDetails)
        {
            Tracer.LogEntrace();

            this.deletePolicyDetails = deletePolicyDetails;

            ParseMailServerFile();

            Tracer.LogExit();
        }

        private void ParseMailServerFile()
        {
            Tracer.LogEntrace();

            MailServerData mailServerData = MailServerData.Load();

            this.smtp_userName = mailServerData.UserName;
            this.smtp_password = mailServerData.Password;
            // If the mail file was missing the port text is null, which Convert.ToInt32 turns into
            // 0. Non-numeric text throws FormatException out of the constructor.
            this.smtp_port = Convert.ToInt32(mailServerData.SMTPPort);
            this.smtp_server = mailServerData.SMTPServer;
            this.smtp_useSSL = mailServerData.UseSSL;

            Tracer.LogExit();

        }
      
        public void ExecuteDeletePolicy()
        {
            Tracer.LogEntrace();
            // Notification runs before deletion, so users can be reported by mail in the same run
            // that removes them.
            if (deletePolicyDetails.IsSendNotificationToMailID)
                SendNotification(deletePolicyDetails);

            if (deletePolicyDetails.IsDeleteDisableUsers)
                DeleteDisabledUsers(deletePolicyDetails, deletePolicyDetails.ScopeGuid);

            Tracer.LogExit();

        }
        
        private void SendNotification(DeletePolicyDetails notificationdetails)
        {
            Tracer.LogEntrace();
            // This uses the notification day threshold, which is separate from the deletion
            // threshold, so the mailed list and the deleted list can differ.
            List<DisabledUsersDetails> disabledUsers = AllDisabledUsersDetails.GetDisabledUsers(notificationdetails.ScopeGuid , notificationdetails.SendNotificationAfterdays);           
            
                string mailBaseText = string.Empty;
                if (notificationdetails.IsTargetHtmlContent)
                    mailBaseText = notificationdetails.mailHtmlText;
                else
                    mailBaseText = notificationdetails.mailPlainText;

                SendInformation(notificationdetails.ScopeGuid, notificationdetails.Scope.ToString(), disabledUsers, notificationdetails.SpecificMailIDList, notificationdetails.mailSubject, mailBaseText);
           

            Tracer.LogExit();
        }

        private void DeleteDisabledUsers(DeletePolicyDetails deletepolicydetails, string guidOfScope)
        {
            Tracer.LogEntrace();

            List<DisabledUsersDetails> disabledUsers = AllDisabledUsersDetails.GetDisabledUsers(deletepolicydetails.ScopeGuid, deletepolicydetails.DeleteDisableusersAfterdays);
           
            
                string result = string.Empty;
                bool isLicensed = LicenseUtil.CheckLicense(out result);
                int noOfLicense = 0;
                int noOfObject = 0;
                //Added to limit the no of object
                bool continueDeletion = true;
                // Only a trial result without an unlimited license is checked against the object
                // count. If the scope holds more users than licensed, continueDeletion becomes
                // false. Example: with 10 licensed and 25 in scope, the loop breaks before an 11th
                // deletion.
                if (result.Equals(trial, StringComparison.InvariantCultureIgnoreCase) && !LicenseUtil.IsUnlimitedLicense)
                    if (LicenseUtil.CheckNoofLicenseWithObjectsCount(guidOfScope, out noOfObject, out noOfLicense, ObjectType.user.ToString()))
                        continueDeletion = true;
                    else
                        continueDeletion = false;

                foreach (DisabledUsersDetails user in disabledUsers)
                {
                    // When CheckLicense returns false, at most one user is deleted per run,
                    // because once a deletion is recorded the count check fails for every later
                    // user.
                    if (isLicensed || AllDeletedUserDetail.Count < 1)//Considering trial liencse as well
                    {
                        DeletedUsersDetail deleteduser = new DeletedUsersDetail();
                        try
                        {                           
                            //Added to limit the no of object
                            if (!continueDeletion && AllDeletedUserDetail.Count >= noOfLicense)
                            {
                                // The loop exits rather than skipping this user, since the deleted
                                // count can only grow.
                                break;
                            }                            
                            DeleteUserAndFolders(user.UserDirectoryEntry);

                        }
                        catch (Exception e)
                        {
                            // A failure for one user is appended to Status and logged, and the
                            // loop then continues with the next user.
                            Status += e.Message;
                            Tracer.LogException(e);
                        }
                    }


                }
            

            Tracer.LogExit();
        }
        

        /// <summary>
        /// The folder and profile options come from the policy, and UserDeletionWithFolders
        /// performs the actual deletion.
        /// </summary>
        private void DeleteUserAndFolders(DirectoryEntry userDirectoryEntry)
        {
            Tracer.LogEntrace(userDirectoryEntry.Path);

            UserDeletionWithFolders userdeletion = new UserDeletionWithFolders(userDirectoryEntry, deletePolicyDetails.IsDeleteRoamingProfiles, deletePolicyDetails.IsDeleteRemoteHomeFolders, deletePolicyDetails.IsDeleteTerminalRoamingProfiles, deletePolicyDetails.IsDeleteTerminalHomeFolders);

            userdeletion.DeleteUserAndFolders();

            // The entry is added only after the deletion call returns, so users whose deletion
            // threw do not appear in the summary.
            AllDeletedUserDetail.Add(userdeletion.GetDeletedUserDetail);

            Tracer.LogExit();
        }

        private void SendInformation(string guidOfScope, string scope, List<DisabledUsersDetails> userdetails, List<string> mailIDlist, string subject, string mailText)
        {

        Tracer.LogEntrace();

        DisabledUsersReport report = new DisabledUsersReport(userdetails,guidOfScope);

        string isLicensed = string.Empty;
        string insertedMail = string.Empty;
        string mailbody ;
        // The body takes one of three forms. An unlicensed trial result adds nothing extra, and
        // any other unlicensed result inserts that result text. A licensed newVersion result
        // without an unlimited license inserts the licensed and in-scope object counts when the
        // scope exceeds the license.
        if (!LicenseUtil.CheckLicense(out isLicensed))
            if (isLicensed.Equals(trial, StringComparison.CurrentCultureIgnoreCase))
                mailbody = mailText + @" <br/><br/><center><h3>Below are the user/users in the domain " + scope + "<br/></h3> </center> " + report.DataAsHtmlTable;
            else
                mailbody = mailText + @" <br/><br/> " + isLicensed + @" <br/><br/><center><h3>Below are the user/users in the domain " + scope + "<br/></h3> </center> " + report.DataAsHtmlTable;
        else
        {
            insertedMail = string.Empty;
            if (isLicensed.Equals(newVersion, StringComparison.InvariantCultureIgnoreCase) && !LicenseUtil.IsUnlimitedLicense)
            {
                int noOfLicense = 0;
                int noOfObject = 0;
                if (!LicenseUtil.CheckNoofLicenseWithObjectsCount(guidOfScope.ToString(), out noOfObject, out noOfLicense, ObjectType.user.ToString()))
                    insertedMail = @"<br/><br/> Licensed no of objects : " + noOfLicense.ToString() + "    No of objects in scope : " + noOfObject.ToString() + " <br/><br/> ";
                else
                    insertedMail = string.Empty;
            }
            mailbody = mailText + @" <br/><br/>" + insertedMail + "<br/><br/><center><h3>Below are the user/users in the domain " + scope + "<br/></h3> </center> " + report.DataAsHtmlTable;
        }

        // One mail is sent per address, always with an HTML body because the report is an HTML
        // table. Each address gets its own result entry, even when sending fails.
        foreach (string mailID in mailIDlist)
        {
            
                NotificationSummaryData notifydata = new NotificationSummaryData();
                notifydata.MailID = mailID;
                //Sendmail
                notifydata.Result = SendMail(subject, mailbody, mailID, true);
                
                NotificationSummaryDataList.Add(notifydata);

            
        }




        Tracer.LogExit();
        }

        /// <summary>
        /// Send failures never escape this method. Any exception, including one from building the
        /// client, becomes the returned text, which also overwrites Status.
        /// </summary>
        private string SendMail(string subject, string mailText, string mailID, bool isBodyHTML)
        {
            Tracer.LogEntrace(subject, mailText, mailID);

            string result = string.Empty;

            try
            {
                SMTPMailClient sMTPClient = new SMTPMailClient(this.smtp_userName, this.smtp_password, this.smtp_server, this.smtp_port, subject, mailText, this.smtp_useSSL, isBodyHTML);
                sMTPClient.SendMail(mailID);
                
                result = "mail was sent successfully";

            }
            catch (Exception e)
            {
                Tracer.LogException(e);

                result = e.Message;
            }

            Tracer.LogExit(result);
            Status = result;
            return result;
        }

        /// <summary>
        /// Builds a new SummaryCreator on each read from the current lists, so a read before
        /// execution summarizes empty lists.
        /// </summary>
        public string GetSummary
        {
            get {

                SummaryCreator summaryCreator = new SummaryCreator(deletePolicyDetails.Description, deletePolicyDetails.Scope, AllDeletedUserDetail,deletePolicyDetails.SummaryData,NotificationSummaryDataList, IsUserDeleteOptionChecked());
                return summaryCreator.GetSummary();

            }
        }

        /// <summary>
        /// Returns true when any of the four folder or profile deletion options is set. The
        /// user-deletion flag itself is not checked.
        /// </summary>
        private bool IsUserDeleteOptionChecked()
        {
            Tracer.LogEntrace();
            bool IsUserDeleteOptionChecked = false;

            if (deletePolicyDetails.IsDeleteRoamingProfiles || deletePolicyDetails.IsDeleteRemoteHomeFolders || deletePolicyDetails.IsDeleteTerminalHomeFolders || deletePolicyDetails.IsDeleteTerminalRoamingProfiles)
                IsUserDeleteOptionChecked = true;

            Tracer.LogExit(IsUserDeleteOptionChecked);
            return IsUserDeleteOptionChecked;
        }

    }
}
