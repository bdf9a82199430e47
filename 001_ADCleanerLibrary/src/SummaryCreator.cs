/*
 * Builds one HTML report of a cleanup run by joining fragments into a single string, which the
 * method's own comment says is used as an email body. The constructor only stores the inputs, and
 * GetSummary is the one public entry point. GetSummary calls the private builders in a fixed
 * order: title, run time, deleted-users section, then notification section. Each table builder
 * returns an empty string when its list has no items. GetSummary relies on that empty string to
 * put a one-cell message in place of the missing table.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

#endregion

namespace ADCleanerLibrary
{
    public class SummaryCreator
    {
        #region Class level members
        /// <summary>
        /// Rows for the deleted-users table; the reference passed to the constructor is kept as is,
        /// so later changes the caller makes to the list appear in the report.
        /// </summary>
        private List<DeletedUsersDetail> deletedUserDetails;
        /// <summary>
        /// Rows for the email notification table; held by reference like the deleted-users list.
        /// </summary>
        private List<NotificationSummaryData> allNotificationSummaryData;
        /// <summary>
        /// Chooses which deleted-users table GetSummary builds: true gives four columns with the
        /// folder result, false gives three.
        /// </summary>
        private bool showFolderDeletionColumn;
        /// <summary>
        /// Used only by GetSummaryHeader, and only when summary is null or empty.
        /// </summary>
        private string description = string.Empty;
        private string scope = string.Empty;
        /// <summary>
        /// Ready-made header HTML; when it is not null or empty, GetSummary uses it in place of the
        /// title and scope block.
        /// </summary>
        private string summary = string.Empty;
        #endregion

        #region Constructor
        /// <summary>
        /// Both lists must be non-null, because their Count is read for tracing before anything is
        /// stored; a null list throws NullReferenceException here.
        /// </summary>
        public SummaryCreator(string description, string scope, List<DeletedUsersDetail> deletedUserDetail, string summary, List<NotificationSummaryData> allnotificationSummaryData, bool showFolderDeletionColumn)
        {
            ElreVan.Utilities.Tracer.LogEntrace(description, scope, deletedUserDetail.Count, allnotificationSummaryData.Count);
            this.description = description;
            this.scope = scope;
            this.deletedUserDetails = deletedUserDetail;
            this.allNotificationSummaryData = allnotificationSummaryData;
            this.summary = summary;
            this.showFolderDeletionColumn = showFolderDeletionColumn;
            ElreVan.Utilities.Tracer.LogExit();

        }
        #endregion

        #region Summary Page Creation

        /// <summary>
        /// Wraps the description and scope in centered div elements and adds two line breaks to
        /// separate them from the next table.
        /// </summary>
        private string GetSummaryHeader()
        {
            ElreVan.Utilities.Tracer.LogEntrace();
            StringBuilder summaryHeader = new StringBuilder();
            summaryHeader.Append("<div id=\"Title\" align=\"center\">");
            summaryHeader.Append(description);
            summaryHeader.Append("</div><div id=\"Description\" align=\"center\" \">");
            summaryHeader.Append(scope);
            summaryHeader.Append("</div></br></br>");
            ElreVan.Utilities.Tracer.LogExit(summaryHeader.ToString());
            return summaryHeader.ToString();
        }
        /// <summary>
        /// Takes the time from DateTime.Now each time it is called, so the report shows the local
        /// clock at the moment GetSummary runs. The time is formatted with the current culture's
        /// default pattern.
        /// </summary>
        private string GetRunTimeTable()
        {
            ElreVan.Utilities.Tracer.LogEntrace();
            StringBuilder runTimeTable = new StringBuilder();
            runTimeTable.Append("<Table align=\"center\"  border=\"1\" ><tr class=\"contenttable\"><td>Current system Date and Time (System in Dalien China)</td><td>");
            runTimeTable.Append(DateTime.Now.ToString());
            runTimeTable.Append("</td></tr></Table></br></br>");
            ElreVan.Utilities.Tracer.LogExit(runTimeTable.ToString());
            return runTimeTable.ToString();
        }
        /// <summary>
        /// Fixed one-cell heading that goes above the deleted-users table or its fallback message.
        /// </summary>
        private string GetDeletedUsersHeadingTable()
        {
            ElreVan.Utilities.Tracer.LogEntrace();
            StringBuilder deletedUserHeadingTable = new StringBuilder();
            deletedUserHeadingTable.Append("<table align=\"center\" border=\"1\" ><tr class=\"headingtable\"><td>");
            deletedUserHeadingTable.Append("Delted users detailed report");
            deletedUserHeadingTable.Append("</td></tr></table>");
            ElreVan.Utilities.Tracer.LogExit(deletedUserHeadingTable.ToString());
            return deletedUserHeadingTable.ToString();
        }
        /// <summary>
        /// Leading line breaks put space between this heading and the deleted-users section above
        /// it.
        /// </summary>
        private string GetNotificationSummaryHeading()
        {

            ElreVan.Utilities.Tracer.LogEntrace();
            StringBuilder notificationSummaryHeadingTable = new StringBuilder();
            notificationSummaryHeadingTable.Append("<br/><br/><table align=\"center\" border=\"1\"><tr class=\"headingtable\"><td>");
            notificationSummaryHeadingTable.Append("Email notification sent report");
            notificationSummaryHeadingTable.Append("</td></tr></table>");
            ElreVan.Utilities.Tracer.LogExit(notificationSummaryHeadingTable.ToString());
            return notificationSummaryHeadingTable.ToString();
        }
        /// <summary>
        /// Shared by both fallbacks in GetSummary; the message is wrapped in spaces inside a single
        /// cell styled with the ErrorTable class.
        /// </summary>
        private string GetTableWithOneRowAndOneColumn(string message)
        {
            ElreVan.Utilities.Tracer.LogEntrace();
            StringBuilder tableWithOneRowAndOneColumn = new StringBuilder();
            tableWithOneRowAndOneColumn.Append("<table align=\"center\"  border=\"1\"><tr class=\"ErrorTable\"><td> ");
            tableWithOneRowAndOneColumn.Append(message);
            tableWithOneRowAndOneColumn.Append(" </td></tr></table>");
            ElreVan.Utilities.Tracer.LogExit(tableWithOneRowAndOneColumn.ToString());
            return tableWithOneRowAndOneColumn.ToString();
        }

        /// <summary>
        /// Builds a two-column table with one row per notification. It returns an empty string when
        /// the list is empty, and GetSummary treats that as the cue to show its "Email not sent"
        /// message.
        /// </summary>
        private string GetNotificationSummaryTable()
        {
            ElreVan.Utilities.Tracer.LogEntrace();
            StringBuilder notificationSummaryTable = new StringBuilder();
            // Keeping the builder empty here is what makes the fallback work; emitting even the
            // header row would hide the message.
            if (0 < allNotificationSummaryData.Count)//check there is data to create email summary
            {
                notificationSummaryTable.Append("<table align=\"center\" border=\"1\"><tr  class=\"userdatatable\">");
                notificationSummaryTable.Append(" <th width=\"20%\">");
                notificationSummaryTable.Append("User Mail ID");
                notificationSummaryTable.Append("</th><th width=\"40\">");
                notificationSummaryTable.Append("Status");
                notificationSummaryTable.Append("</th></tr>");
                //add all email data row
                foreach (NotificationSummaryData eachMailData in allNotificationSummaryData)
                {
                    notificationSummaryTable.Append("<tr class=\"userdatatable\"><td>");
                    // A null mail ID or result leaves that cell empty instead of stopping the row.
                    if (null != eachMailData.MailID)
                        notificationSummaryTable.Append(eachMailData.MailID);
                    notificationSummaryTable.Append("</td><td>");
                    if (null != eachMailData.Result)
                        notificationSummaryTable.Append(eachMailData.Result);
                    notificationSummaryTable.Append("</td></tr>");
                }

                notificationSummaryTable.Append("</table>");
            }
            ElreVan.Utilities.Tracer.LogExit(notificationSummaryTable.ToString());
            return notificationSummaryTable.ToString();
        }
        /// <summary>
        /// Four-column version used when showFolderDeletionColumn is true. For example, three
        /// deleted users give one header row plus three data rows, each with name, distinguished
        /// name, deletion result and folder result.
        /// </summary>
        private string GetDeltedUsersTableWithFolderDeletionColumn()
        {
            ElreVan.Utilities.Tracer.LogEntrace();
            StringBuilder deletedUserTable = new StringBuilder();
            // An empty list returns an empty string, which GetSummary replaces with the "No users
            // found or deleted" cell.
            if (0 < deletedUserDetails.Count)
            {
                deletedUserTable.Append("<Table align=\"center\" border=\"1\"><tr  class=\"userdatatable\"><th width=\"30%\" >");
                deletedUserTable.Append("User Name");
                deletedUserTable.Append("</th>");
                deletedUserTable.Append("<th width=\"30%\">");
                deletedUserTable.Append("Distinguishde Name");
                deletedUserTable.Append("</th>");
                deletedUserTable.Append("<th width=\"20%\" >");
                deletedUserTable.Append("Deletion Result");
                deletedUserTable.Append("</th> <th width=\"20%\">");
                deletedUserTable.Append("Folder Deletion Result(Critical Users)");
                deletedUserTable.Append("</th></tr>");
                foreach (DeletedUsersDetail deletedUser in deletedUserDetails) //add all deleted user data row
                {
                    deletedUserTable.Append("<tr class=\"userdatatable\"><td>");
                    if (null != deletedUser.UserName)
                        deletedUserTable.Append(deletedUser.UserName);
                    deletedUserTable.Append("</td><td>");
                    if (null != deletedUser.DistinguishedName)
                        deletedUserTable.Append(deletedUser.DistinguishedName);
                    deletedUserTable.Append("</td><td>");
                    // Written with no null check, unlike the name columns above, so each row
                    // always gets whatever text Append produces for this value.
                    deletedUserTable.Append(deletedUser.UserDeletionResult);
                    deletedUserTable.Append("</td><td>");
                    deletedUserTable.Append(deletedUser.FolderDeletionResult);
                    deletedUserTable.Append("</td></tr>");
                }
                deletedUserTable.Append("</table>");
            }
            ElreVan.Utilities.Tracer.LogExit(deletedUserTable.ToString());
            return deletedUserTable.ToString();
        }
        /// <summary>
        /// Three-column version used when showFolderDeletionColumn is false. It writes the same
        /// rows as the four-column version without the folder result cell, and it also returns an
        /// empty string for an empty list.
        /// </summary>
        private string GetDeltedUsersTableWithoutFolderDeletionColumn()
        {
            ElreVan.Utilities.Tracer.LogEntrace();
            StringBuilder deletedUserTable = new StringBuilder();
            if (0 < deletedUserDetails.Count)
            {
                deletedUserTable.Append("<Table align=\"center\" border=\"1\"><tr  class=\"userdatatable\"><th width=\"45%\" width=\"40%\" >");
                deletedUserTable.Append("User Name");
                deletedUserTable.Append("</th>");
                deletedUserTable.Append("<th width=\"45%\" width=\"40%\">");
                deletedUserTable.Append("Distinguishde Name");
                deletedUserTable.Append("</th>");
                deletedUserTable.Append("<th width=\"20%\" width=\"20%\">");
                deletedUserTable.Append("Deletion Result");
                deletedUserTable.Append("</th></tr>");
                foreach (DeletedUsersDetail deletedUser in deletedUserDetails) //add all deleted user data row
                {
                    deletedUserTable.Append("<tr class=\"userdatatable\"><td>");
                    if (null != deletedUser.UserName)
                        deletedUserTable.Append(deletedUser.UserName);
                    deletedUserTable.Append("</td><td>");
                    if (null != deletedUser.DistinguishedName)
                        deletedUserTable.Append(deletedUser.DistinguishedName);
                    deletedUserTable.Append("</td><td>");
                    deletedUserTable.Append(deletedUser.UserDeletionResult);
                    deletedUserTable.Append("</td></tr>");
                }
                deletedUserTable.Append("</table>");
            }
            ElreVan.Utilities.Tracer.LogExit(deletedUserTable.ToString());
            return deletedUserTable.ToString();
        }
        /// <summary>
        /// This method create result summary as String,inits Member varibles to set in the email body
        /// </summary>
        /// <returns></returns>
        public string GetSummary()
        {
            ElreVan.Utilities.Tracer.LogEntrace();
            // Each fragment is added in report order, so reordering the appends below changes the
            // layout of the page.
            StringBuilder htmlResultSummary = new StringBuilder();
            //set header
            if (string.IsNullOrEmpty(summary))
                htmlResultSummary.Append(GetSummaryHeader());
            else
                htmlResultSummary.Append(summary);
            // Every report gets the run-time table, whether or not any users or notifications were
            // passed in.
            htmlResultSummary.Append(GetRunTimeTable());
            htmlResultSummary.Append(GetDeletedUsersHeadingTable());

            string deletedUserTable = string.Empty;
            // Exactly one table variant is built; the flag is not read anywhere else.
            if (true == showFolderDeletionColumn)
                deletedUserTable = GetDeltedUsersTableWithFolderDeletionColumn();
            else
                deletedUserTable = GetDeltedUsersTableWithoutFolderDeletionColumn();

            // A null check is not needed for this result, since both builders return at least an
            // empty string; empty means the deleted-users list had no items.
            if (string.IsNullOrEmpty(deletedUserTable))
                htmlResultSummary.Append(GetTableWithOneRowAndOneColumn("No users found or deleted "));
            else
                htmlResultSummary.Append(deletedUserTable);

            // The notification heading is added even when no mail was sent, so the fallback
            // message sits under it.
            htmlResultSummary.Append(GetNotificationSummaryHeading());
            string notificationSummaryTable = GetNotificationSummaryTable();
            // With zero notifications, the section becomes the heading followed by a single "
            // Email not sent " cell.
            if (string.IsNullOrEmpty(notificationSummaryTable))
                htmlResultSummary.Append(GetTableWithOneRowAndOneColumn(" Email not sent "));
            else
                htmlResultSummary.Append(notificationSummaryTable);
            ElreVan.Utilities.Tracer.LogExit();
            // The finished HTML is returned without being cached, so each call rebuilds it,
            // including a new time stamp.
            return htmlResultSummary.ToString();
        }
        #endregion
    }
}
