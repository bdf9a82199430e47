/*
 * Converts one cleanup policy between an XML element and an object. GetClassFromXElement reads the
 * element's attributes and its UserProfileCleanup child into the properties, and
 * GetXElementFromClass builds that same element shape from the properties. Both methods call
 * Tracer.LogEntrace first and Tracer.LogExit with their result just before returning. The
 * properties only pass values through to private fields. The list of mail addresses is held as a
 * list in memory and stored as one comma-joined attribute.
 */
using System;
using System.Xml.Linq;
using System.Linq;
using System.Collections.Generic;
using ElreVan.Utilities;
using System.Runtime.CompilerServices;

namespace ADCleanerLibrary
{
    /// <summary>
    /// One cleanup policy, read from and written to a DeletePolicyDetails element. Writing one out
    /// and reading it back gives the same values.
    /// </summary>
    public class DeletePolicyDetails
    {

        /// <summary>
        /// NoInlining keeps this method as its own frame on the call stack, so the JIT never folds
        /// it into a caller; every accessor below carries the same attribute.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static public DeletePolicyDetails GetClassFromXElement(XElement xElement)
        {
            Tracer.LogEntrace();

            DeletePolicyDetails deletePolicyDetails = new DeletePolicyDetails();

            // Each value is read as Attribute(name).Value, so a missing attribute makes Attribute
            // return null and the read throws; the element must carry every attribute that
            // GetXElementFromClass writes.
            deletePolicyDetails.ID = xElement.Attribute("ID").Value;
            deletePolicyDetails.Description = xElement.Attribute("Description").Value;
            deletePolicyDetails.Scope = xElement.Attribute("Scope").Value.ToString();
            deletePolicyDetails.ScopeGuid = xElement.Attribute("ScopeGuid").Value.ToString();
            // This assigns the backing field directly; the effect is the same as setting
            // SummaryData, because that property does nothing else.
            deletePolicyDetails.summaryData = xElement.Attribute("SummaryData").Value.ToString();
            deletePolicyDetails.Status = xElement.Attribute("Status").Value;
            deletePolicyDetails.LastRunTime = xElement.Attribute("LastRunTime").Value;

            // Convert.ToBoolean on a string ignores case, so it accepts both "true" (what
            // XAttribute writes for a bare bool) and "True" (what bool.ToString gives); any other
            // text throws FormatException.
            deletePolicyDetails.Enabled = Convert.ToBoolean(xElement.Attribute("Enabled").Value);

            deletePolicyDetails.IsDeleteDisableUsers = Convert.ToBoolean(xElement.Attribute("IsDeleteDisableUsers").Value);
            // Convert.ToInt32 throws FormatException for non-numeric text such as "30d" and
            // OverflowException for values outside the int range.
            deletePolicyDetails.DeleteDisableusersAfterdays = Convert.ToInt32(xElement.Attribute("DeleteDisableusersAfterdays").Value);

            deletePolicyDetails.IsSendNotificationToMailID = Convert.ToBoolean(xElement.Attribute("IsSendNotificationToMailID").Value);
            deletePolicyDetails.SendNotificationAfterdays = Convert.ToInt32(xElement.Attribute("SendNotificationAfterdays").Value);

            // bool.Parse follows the same case-insensitive rule as Convert.ToBoolean above.
            deletePolicyDetails.IsTargetHtmlContent = bool.Parse(xElement.Attribute("IsTargetHtmlContent").Value);
            deletePolicyDetails.mailSubject = xElement.Attribute("mailSubject").Value;
            deletePolicyDetails.mailPlainText = xElement.Attribute("mailPlainText").Value;
            deletePolicyDetails.mailHtmlText = xElement.Attribute("mailHtmlText").Value;

            // Empty entries are dropped, so an empty attribute gives an empty list, not one empty
            // address. Each entry is kept as written, with no trimming, so "a@x, b@x" yields "a@x"
            // and " b@x". An address that contains a comma would be split.
            List<string> list = xElement.Attribute("SpecificMailIDList").Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            deletePolicyDetails.SpecificMailIDList = list;

            // Element returns the first child with this name, or null if there is none, in which
            // case the next line throws; attributes and the child are matched by name, so their
            // order in the XML does not matter.
            XElement userProfileCleanupXElement = xElement.Element("UserProfileCleanup");

            deletePolicyDetails.IsDeleteRoamingProfiles = Convert.ToBoolean(userProfileCleanupXElement.Attribute("IsDeleteRoamingProfiles").Value);
            deletePolicyDetails.IsDeleteRemoteHomeFolders = Convert.ToBoolean(userProfileCleanupXElement.Attribute("IsDeleteRemoteHomeFolders").Value);
            deletePolicyDetails.IsDeleteTerminalRoamingProfiles = Convert.ToBoolean(userProfileCleanupXElement.Attribute("IsDeleteTerminalRoamingProfiles").Value);
            deletePolicyDetails.IsDeleteTerminalHomeFolders = Convert.ToBoolean(userProfileCleanupXElement.Attribute("IsDeleteTerminalHomeFolders").Value);

            Tracer.LogExit(deletePolicyDetails);

            return deletePolicyDetails;
        }

        /// <summary>
        /// Builds the element that GetClassFromXElement reads; the attribute names must match the
        /// names used there exactly, or a saved policy cannot be loaded back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static public XElement GetXElementFromClass(DeletePolicyDetails details)
        {
            Tracer.LogEntrace();

            // SpecificMailIDList has no default, so it must be set before this call or ToArray
            // throws.
            string joinedMailIDstring = string.Empty;
            // For ["a@x", "b@x"] this gives "a@x,b@x"; an empty list gives "", which the reader
            // turns back into an empty list.
            joinedMailIDstring = string.Join("," , details.SpecificMailIDList.ToArray());

            // XAttribute rejects a null value, so Description, Scope, ScopeGuid and ID, which
            // start as null, must be set first; Status, SummaryData and LastRunTime start as empty
            // strings and need not be. Bools passed as they are come out as "true", while those
            // passed through ToString come out as "True"; the reader accepts both. Ints are
            // written as plain digits, for example 30 as "30".
            XElement deleteDisabledUserpolicyNode = new XElement("DeletePolicyDetails" ,
                                new XAttribute("Enabled", details.Enabled),
                                new XAttribute("Description", details.Description),
                                new XAttribute("Scope", details.Scope),
                                new XAttribute("ScopeGuid", details.ScopeGuid),
                                new XAttribute("ID", details.ID),
                                new XAttribute("Status", details.Status),
                                new XAttribute("LastRunTime", details.LastRunTime),
                                new XAttribute("IsDeleteDisableUsers", details.IsDeleteDisableUsers),
                                new XAttribute("DeleteDisableusersAfterdays", details.DeleteDisableusersAfterdays),
                                new XAttribute("IsSendNotificationToMailID", details.IsSendNotificationToMailID.ToString()),
                                 new XAttribute("IsTargetHtmlContent", details.IsTargetHtmlContent.ToString()),
                                new XAttribute("mailSubject", details.mailSubject.ToString()),
                                new XAttribute("mailPlainText", details.mailPlainText.ToString()),
                                new XAttribute("mailHtmlText", details.mailHtmlText.ToString()),
                                new XAttribute("SendNotificationAfterdays", details.SendNotificationAfterdays),
                                new XAttribute("SummaryData", details.SummaryData),
                                new XAttribute("SpecificMailIDList", joinedMailIDstring)
                                );

            // Profile cleanup flags go on a child element rather than on the policy element; the
            // reader looks for this exact child name.
            deleteDisabledUserpolicyNode.Add(new XElement("UserProfileCleanup",
                                                new XAttribute("IsDeleteRoamingProfiles", details.IsDeleteRoamingProfiles.ToString()),
                                                new XAttribute("IsDeleteRemoteHomeFolders", details.IsDeleteRemoteHomeFolders.ToString()),
                                                new XAttribute("IsDeleteTerminalRoamingProfiles", details.IsDeleteTerminalRoamingProfiles.ToString()),
                                                new XAttribute("IsDeleteTerminalHomeFolders", details.IsDeleteTerminalHomeFolders.ToString())
                                            ));

            Tracer.LogExit(deleteDisabledUserpolicyNode);
            return deleteDisabledUserpolicyNode;
        }
        /// <summary>
        /// Each field below backs exactly one public property of a matching name.
        /// </summary>
        private bool enabled;
        private string description;
        private string id;
        private string scope;
        private string scopeGuid;
        /// <summary>
        /// Status, SummaryData and LastRunTime default to empty strings, so a new policy can be
        /// written before any run has filled them.
        /// </summary>
        private string status = string.Empty;
        private string summaryData = string.Empty;
        private string lastRunTime = string.Empty;

        /// <summary>
        /// Whether disabled users are removed, and the day count that goes with it; both are stored
        /// as attributes of the policy element.
        /// </summary>
        private bool isDeleteDisableUsers;
        private int deleteDisableusersAfterdays;
        /// <summary>
        /// These four flags are stored on the UserProfileCleanup child element, not on the policy
        /// element.
        /// </summary>
        private bool isDeleteRoamingProfiles;
        private bool isDeleteRemoteHomeFolders;
        private bool isDeleteTerminalRoamingProfiles;
        private bool isDeleteTerminalHomeFolders;
        /// <summary>
        /// Whether a notification is sent, and the day count that goes with it; both are stored as
        /// attributes of the policy element.
        /// </summary>
        private bool isSendNotificationToMailID;
        private int sendNotificationAfterdays;
        private bool isTargetHtmlContent;
        /// <summary>
        /// subject, plainText and htmlText back the mailSubject, mailPlainText and mailHtmlText
        /// properties; they are written with ToString, so a null here throws when the element is
        /// built.
        /// </summary>
        private string subject;
        private string plainText;
        private string htmlText;
        /// <summary>
        /// With no initializer this stays null until it is set, either by GetClassFromXElement or
        /// by a caller.
        /// </summary>
        private List<string> specificMailIDList;

        /// <summary>
        /// Each accessor only reads or writes its field, with no validation or change notification,
        /// so any value, including null, is accepted.
        /// </summary>
        public bool Enabled { [MethodImpl(MethodImplOptions.NoInlining)] get => enabled; [MethodImpl(MethodImplOptions.NoInlining)] set => enabled = value; }

        public string Description { [MethodImpl(MethodImplOptions.NoInlining)] get => description; [MethodImpl(MethodImplOptions.NoInlining)] set => description = value; }

        public string ID { [MethodImpl(MethodImplOptions.NoInlining)] get => id; [MethodImpl(MethodImplOptions.NoInlining)] set => id = value; }

        public string Scope { [MethodImpl(MethodImplOptions.NoInlining)] get => scope; [MethodImpl(MethodImplOptions.NoInlining)] set => scope = value; }

        public string ScopeGuid { [MethodImpl(MethodImplOptions.NoInlining)] get => scopeGuid; [MethodImpl(MethodImplOptions.NoInlining)] set => scopeGuid = value; }

        public string Status { [MethodImpl(MethodImplOptions.NoInlining)] get { return status ; } [MethodImpl(MethodImplOptions.NoInlining)] set { status = value ; } }

        public string SummaryData { [MethodImpl(MethodImplOptions.NoInlining)] get { return summaryData ; } [MethodImpl(MethodImplOptions.NoInlining)] set { summaryData = value ; } }

        public string LastRunTime { [MethodImpl(MethodImplOptions.NoInlining)] get { return lastRunTime ; } [MethodImpl(MethodImplOptions.NoInlining)] set { lastRunTime = value ; } }

        public bool IsDeleteDisableUsers { [MethodImpl(MethodImplOptions.NoInlining)] get => isDeleteDisableUsers; [MethodImpl(MethodImplOptions.NoInlining)] set => isDeleteDisableUsers = value; }

        public int DeleteDisableusersAfterdays { [MethodImpl(MethodImplOptions.NoInlining)] get => deleteDisableusersAfterdays; [MethodImpl(MethodImplOptions.NoInlining)] set => deleteDisableusersAfterdays = value; }

        public bool IsDeleteRoamingProfiles { [MethodImpl(MethodImplOptions.NoInlining)] get => isDeleteRoamingProfiles; [MethodImpl(MethodImplOptions.NoInlining)] set => isDeleteRoamingProfiles = value; }

        public bool IsDeleteRemoteHomeFolders { [MethodImpl(MethodImplOptions.NoInlining)] get => isDeleteRemoteHomeFolders; [MethodImpl(MethodImplOptions.NoInlining)] set => isDeleteRemoteHomeFolders = value; }

        public bool IsDeleteTerminalRoamingProfiles { [MethodImpl(MethodImplOptions.NoInlining)] get => isDeleteTerminalRoamingProfiles; [MethodImpl(MethodImplOptions.NoInlining)] set => isDeleteTerminalRoamingProfiles = value; }

        public bool IsDeleteTerminalHomeFolders { [MethodImpl(MethodImplOptions.NoInlining)] get => isDeleteTerminalHomeFolders; [MethodImpl(MethodImplOptions.NoInlining)] set => isDeleteTerminalHomeFolders = value; }

        public bool IsSendNotificationToMailID { [MethodImpl(MethodImplOptions.NoInlining)] get => isSendNotificationToMailID; [MethodImpl(MethodImplOptions.NoInlining)] set => isSendNotificationToMailID = value; }

        public int SendNotificationAfterdays { [MethodImpl(MethodImplOptions.NoInlining)] get => sendNotificationAfterdays; [MethodImpl(MethodImplOptions.NoInlining)] set => sendNotificationAfterdays = value; }

        public bool IsTargetHtmlContent { [MethodImpl(MethodImplOptions.NoInlining)] get => isTargetHtmlContent; [MethodImpl(MethodImplOptions.NoInlining)] set => isTargetHtmlContent = value; }

        public string mailSubject { [MethodImpl(MethodImplOptions.NoInlining)] get => subject; [MethodImpl(MethodImplOptions.NoInlining)] set => subject = value; }

        public string mailPlainText { [MethodImpl(MethodImplOptions.NoInlining)] get => plainText; [MethodImpl(MethodImplOptions.NoInlining)] set => plainText = value; }

        public string mailHtmlText { [MethodImpl(MethodImplOptions.NoInlining)] get => htmlText; [MethodImpl(MethodImplOptions.NoInlining)] set => htmlText = value; }

        /// <summary>
        /// The setter stores the caller's list itself, so later changes the caller makes to that
        /// list show up here.
        /// </summary>
        public List<string> SpecificMailIDList { [MethodImpl(MethodImplOptions.NoInlining)] get => specificMailIDList; [MethodImpl(MethodImplOptions.NoInlining)] set => specificMailIDList = value; }
    }
}
