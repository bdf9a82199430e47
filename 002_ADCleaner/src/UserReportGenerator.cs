/*
 * Builds user reports (all users, disabled, account-expired, never-logged-on, inactive, and a
 * named list) by running LDAP filters under the search roots that SearchScopeDetails derives from
 * the scope GUID and the licensed GUID list. The per-user last-logon merge goes through a
 * dictionary keyed by lowercased sAMAccountName that lives as long as the instance.
 * OverrideLastLogonValue fills this dictionary, and GetNeverLoggedUsers reads it, so that report
 * needs an earlier call such as GetAllUsers to have seeded it. When several domain controllers are
 * queried, the same filter runs against each DC not excluded in Settings. AndLastLogon then keeps
 * only the accounts that every successful DC returned, and failures are stored in ExceptionIgnored
 * instead of being thrown.
 */
#region References

using System;
using System.Collections.Generic;
using System.Text;
using System.DirectoryServices.AccountManagement;
using System.DirectoryServices;
using System.IO;
using System.Globalization;
using ADCleanerLibrary;
using ElreVan.Utilities;
using System.Linq;

#endregion

namespace ADCleaner
{
    public class UserReportGenerator
    {
        /// <summary>
        /// Keyed by domain controller name; the value is the exception caught while querying that
        /// DC in GetAllUsersByQueringAllDC.
        /// </summary>
        private Dictionary<string, object> exceptionIgnored;
        /// <summary>
        /// Lowercased sAMAccountName to the first wrapper seen for that account; later merges can
        /// raise the stored wrapper's TrueLastLogon but never replace the wrapper itself.
        /// </summary>
        private Dictionary<string, UserWrapper> userWithUserWrapper;


        /// <summary>
        /// Created on first read, so callers get an empty dictionary rather than null when no DC
        /// has failed yet.
        /// </summary>
        public Dictionary<string, object> ExceptionIgnored
        {
            get
            {
                if (this.exceptionIgnored == null)
                    this.exceptionIgnored = new Dictionary<string, object>();

                return this.exceptionIgnored;
            }
        }

        /// <summary>
        /// Lazily created and shared by every report method on this instance, so results from one
        /// report stay visible to the next.
        /// </summary>
        public Dictionary<string, UserWrapper> UserWithUserWrapper
        {
            get
            {
                if (this.userWithUserWrapper == null)
                    this.userWithUserWrapper = new Dictionary<string, UserWrapper>();

                return this.userWithUserWrapper;
            }
        }


        /// <summary>
        /// Read from the scope's properties to derive the domain name used to look up excluded DCs.
        /// </summary>
        const string dn_Attribute = "distinguishedname";
        const string logontimestamp_Attribute = "lastlogontimestamp";
        const string lastLogonSynInterval_Attribute = "msDS-LogonTimeSyncInterval";
        /// <summary>
        /// Root entry of the report; its Guid, Path, SchemaClassName and distinguishedname drive
        /// search roots, per-DC paths and the domain lookup.
        /// </summary>
        DirectoryEntry scope;

        /// <summary>
        /// Filled once in the constructor together with licensedObjectType; when that type is OU,
        /// every filter except the quick-mode one gets an extra clause built from this list.
        /// </summary>
        private List<string> licensedGuidList;
        ObjectType licensedObjectType;
        ObjectType targetObjectType;

        /// <summary>
        /// scope must not be null, because its Path is read for the trace before anything else.
        /// </summary>
        public UserReportGenerator(DirectoryEntry scope)
        {
            Tracer.LogEntrace(scope.Path);
            this.scope = scope;
            // The licensed type comes back through the out parameter straight into the field, so
            // both are fixed for the lifetime of the instance.
            this.licensedGuidList = AllDeletePolicy.GetLicensedScopeGuidList(out this.licensedObjectType);

            targetObjectType = GetObjectTypeFromSchemaClassName(scope.SchemaClassName);

            Tracer.LogExit();

        }

        /// <summary>
        /// organizationalUnit, container and builtinDomain map to Container, which is searched from
        /// the scope itself. Any other class maps to Domain.
        /// </summary>
        private ObjectType GetObjectTypeFromSchemaClassName(string schemaClassName)
        {
            ObjectType targetObjectType = ObjectType.Domain;

            // The string switch is case-sensitive, so only these exact spellings map to Container;
            // for example, "domainDNS" falls to the default and yields Domain.
            switch (schemaClassName)
            {
                case "organizationalUnit":
                    targetObjectType = ObjectType.Container;
                    break;
                case "container":
                    targetObjectType = ObjectType.Container;
                    break;
                case "builtinDomain":
                    targetObjectType = ObjectType.Container;
                    break;
                default:
                    targetObjectType = ObjectType.Domain;
                    break;
            }
            return targetObjectType;
        }

        /// <summary>
        /// Querying current DC only
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="attributesToLoad"></param>
        private void QueryCurrentDC(string filter, List<string> attributesToLoad)
        {

            Tracer.LogEntrace(filter, attributesToLoad.Count);

            // The search roots are recomputed on each call from the same four inputs, so the same
            // scope always gives the same roots.
            List<DirectoryEntry> searchRoots = SearchScopeDetails.GetSearchScopeRootEntryList(scope.Guid.ToString(), licensedGuidList, targetObjectType, this.licensedObjectType);

            List<UserWrapper> retVal = new List<UserWrapper>();
            foreach (DirectoryEntry searchScopeRoot in searchRoots)
                retVal.AddRange(ReportBase.GetADObjects<UserWrapper>(searchScopeRoot, filter, attributesToLoad));

            // The results are not returned; the only effect is that accounts not yet known are
            // added to UserWithUserWrapper with their TrueLastLogon set.
            OverrideLastLogonValue(retVal, false);
            Tracer.LogExit();

        }

        public List<UserWrapper> GetAllUsers(List<string> attributesToLoad)
        {
            Tracer.LogEntrace(attributesToLoad.Count);

            List<UserWrapper> retVal = new List<UserWrapper>();

            // Decides whether results are merged across domain controllers or taken from a single
            // search pass.
            bool isMultiDc = ReportBase.IsMultiDC();

            string filter = GetFilter(ReportType.AllUsers);

            // There are four paths, chosen by whether the configured password-last-set attribute
            // is present and whether several DCs are in use.
            if (ReportBase.IsPropertyFound(Settings.AttributeFor_PasswordLastSet))
            {
                if (isMultiDc)
                {
                    // Seeds the shared dictionary from the current DC with the all-users filter
                    // before the per-DC last-logon results are merged in.
                    QueryCurrentDC(filter, attributesToLoad);
                    // Only accounts whose replicated timestamp is older than the sync interval,
                    // and which every successful DC returned, take part. With false, only stored
                    // entries are updated, when a DC saw a later LastLogon.
                    OverrideLastLogonValue(GetAllUsersByQueringAllDC(GetFilterWithLastLogon(), attributesToLoad), false);
                    // Returns every entry in the shared dictionary, which also includes accounts
                    // added by earlier calls on this instance.
                    retVal.AddRange(this.UserWithUserWrapper.Values);
                }
                else
                {
                    // Single-DC path: one search per root, then a merge so that TrueLastLogon is
                    // set and the accounts are remembered for later reports.
                    List<DirectoryEntry> searchRoots = SearchScopeDetails.GetSearchScopeRootEntryList(scope.Guid.ToString(), licensedGuidList, targetObjectType, this.licensedObjectType);
                    foreach (DirectoryEntry searchScopeRoot in searchRoots)
                        retVal.AddRange(ReportBase.GetADObjects<UserWrapper>(searchScopeRoot, filter, attributesToLoad));

                    OverrideLastLogonValue(retVal, false);
                }
            }
            else
            {
                if (isMultiDc)
                {
                    // Without the attribute, the all-users filter itself runs on every DC, and
                    // only accounts returned by all successful DCs survive.
                    retVal = GetAllUsersByQueringAllDC(filter, attributesToLoad);
                    OverrideLastLogonValue(retVal, false);
                }
                else
                {
                    List<DirectoryEntry> searchRoots = SearchScopeDetails.GetSearchScopeRootEntryList(scope.Guid.ToString(), licensedGuidList, targetObjectType, this.licensedObjectType);
                    foreach (DirectoryEntry searchScopeRoot in searchRoots)
                        retVal.AddRange(ReportBase.GetADObjects<UserWrapper>(searchScopeRoot, filter, attributesToLoad));

                    OverrideLastLogonValue(retVal, false);
                }
            }
            Tracer.LogExit(retVal.Count);
            return retVal;
        }

        /// <summary>
        /// With isChangeretValLastLogon true, wrappers from the list being processed can also
        /// receive the stored LastLogon as their own TrueLastLogon.
        /// </summary>
        private void OverrideLastLogonValue(List<UserWrapper> retVal, bool isChangeretValLastLogon)
        {
            Tracer.LogEntrace(retVal.Count, isChangeretValLastLogon);

            foreach (UserWrapper user in retVal)
            {
                // Keys are lowercased, so "JSmith" and "jsmith" are treated as the same account.
                if (this.UserWithUserWrapper.Keys.Contains(user.SAMAccountName.ToLower()))
                {
                    if (user.LastLogon != null)
                    {
                        // A later incoming LastLogon updates only the stored wrapper's
                        // TrueLastLogon; otherwise, when the flag is set, the incoming wrapper
                        // takes the stored LastLogon.
                        if (user.LastLogon.Value.CompareTo(this.UserWithUserWrapper[user.SAMAccountName.ToLower()].LastLogon.Value) > 0)
                            this.UserWithUserWrapper[user.SAMAccountName.ToLower()].TrueLastLogon = user.LastLogon;
                        else if (isChangeretValLastLogon)
                            user.TrueLastLogon = this.UserWithUserWrapper[user.SAMAccountName.ToLower()].LastLogon;
                    }
                    else if (isChangeretValLastLogon)
                        user.TrueLastLogon = this.UserWithUserWrapper[user.SAMAccountName.ToLower()].LastLogon;
                }
                else
                {
                    // For a new account, TrueLastLogon becomes the later of the two values. For
                    // example, LastLogon 1 March with a timestamp of 5 March gives 5 March. With
                    // no LastLogon, the timestamp is used, which may also be null.
                    if (user.LastLogon != null)
                    {
                        // When LastLogon is later than or equal to the timestamp, TrueLastLogon is
                        // left as the wrapper already holds it.
                        if (user.LastLogonTimeStamp != null && user.LastLogonTimeStamp > user.LastLogon)
                            user.TrueLastLogon = user.LastLogonTimeStamp;
                    }
                    else
                        user.TrueLastLogon = user.LastLogonTimeStamp;

                    // Added only after the Contains check, so a second wrapper with the same name
                    // in the same list takes the first branch instead.
                    this.UserWithUserWrapper.Add(user.SAMAccountName.ToLower(), user);
                }


            }
            Tracer.LogExit();
        }

        /// <summary>
        /// Get filter based on report type
        /// </summary>
        /// <param name="userReportType"></param>
        /// <returns></returns>
        private string GetFilter(ReportType userReportType)
        {
            Tracer.LogEntrace(userReportType.ToString());

            string filter = string.Empty;

            // Each case builds one base filter. InactiveUsers belongs to the two-argument overload
            // and throws here.
            switch (userReportType)
            {
                case ReportType.AllUsers:
                    // Matches enabled and disabled person accounts alike.
                    filter = "(& (objectCategory=person) (objectClass=user))";//Active and disabled users
                    break;
                case ReportType.DisabledUsers:
                    // The bitwise-AND matching rule tests bit 2 of userAccountControl, which marks
                    // a disabled account.
                    filter = "(& (objectCategory=person) (objectClass=user)(userAccountControl:1.2.840.113556.1.4.803:=2))";//Disabled Users
                    break;
                case ReportType.AccountExpiredUsers:
                    // accountExpires holds FILETIME ticks; 0 and the maximum 64-bit value mean
                    // "never" and are excluded. A value from 1 up to the current UTC FILETIME
                    // means the account has expired, and disabled accounts are left out.
                    filter = string.Format("(& (objectCategory=person) (objectClass=user)(!(accountExpires=0))(!(accountExpires=9223372036854775807))(accountExpires<={0})(accountExpires>=1) (!(userAccountControl:1.2.840.113556.1.4.803:=2)))", DateTime.Now.ToFileTimeUtc().ToString(CultureInfo.InvariantCulture));
                    //Account Expired Users
                    break;
                case ReportType.UsersNeverLoggedOn:
                    // Requires lastlogontimestamp unset (or 0), an account that never expires, and
                    // userAccountControl exactly 512 (a normal, enabled account with no other
                    // flags).
                    filter = "(& (objectCategory=person) (objectClass=user)(|(lastlogontimestamp=0)(!(lastlogontimestamp=*)))( | (accountExpires=0) (accountExpires=9223372036854775807) (!(accountExpires=*)) ) (useraccountcontrol=512))";
                    //Users Never Logged On
                    break;
                // Any report type without a case here is rejected rather than producing an empty
                // filter.
                default:
                    throw new ArgumentException(string.Format(@"The report type '{0}' is undefined.", userReportType.ToString()));
            }

            //Object Type
            if (this.licensedObjectType == ObjectType.OU)
            {
                string searchRoots = SearchScopeDetails.GetFilter(this.licensedGuidList, this.licensedObjectType);
                filter = "(&" + filter + searchRoots + ")";
            }

            Tracer.LogExit(filter);
            return filter;
        }

        private string GetFilter(ReportType userReportType, DateTime dateTime)
        {
            Tracer.LogEntrace(userReportType.ToString());

            string filter = string.Empty;

            switch (userReportType)
            {
                case ReportType.InactiveUsers:
                    // The cutoff is the given date as UTC FILETIME. Accounts with no
                    // lastlogontimestamp at all do not satisfy a <= comparison in LDAP, so they
                    // are not returned.
                    filter = string.Format("(& (objectCategory=person) (objectClass=user) (lastlogontimestamp<={0}))", dateTime.ToFileTimeUtc().ToString(CultureInfo.InvariantCulture));
                    //Inactive Users
                    break;
                default:
                    throw new ArgumentException(string.Format(@"The report type '{0}' is undefined.", userReportType.ToString()));
            }

            // Here the clause is added when either the licensed type or the target type is OU.
            if (this.licensedObjectType == ObjectType.OU || this.targetObjectType == ObjectType.OU)
            {
                string searchRoots = SearchScopeDetails.GetFilter(this.licensedGuidList, this.licensedObjectType);
                filter = "(&" + filter + searchRoots + ")";
            }

            Tracer.LogExit(filter);
            return filter;
        }


        private List<UserWrapper> GetAllUsersByQueringAllDC(string filter, List<string> attributesToLoad)
        {


            Tracer.LogEntrace(filter, attributesToLoad.Count);

            // Names of every domain controller, read before the exclusions are applied.
            List<string> domainControllers = ActiveDirectoryUtility.GetDomainControllerNames(null, null, null);
            Tracer.Log("domainControllers.Count:", domainControllers.Count);

            // The domain name is taken from the scope's distinguished name and used to fetch the
            // DC exclusion list for that domain.
            string domainName = ActiveDirectoryUtility.GetDomainNameFromDN(scope.Properties[dn_Attribute][0].ToString());

            List<string> dcNotToUse = Settings.GetNotToUseDomainController(domainName);
            Tracer.Log("dcNotToUse.Count:", dcNotToUse.Count);

            List<UserWrapper> retVal = null;
            List<List<UserWrapper>> allDCReports = new List<List<UserWrapper>>();

            // Each allowed DC contributes one report list, in the order the DC names were
            // returned.
            foreach (string domainController in domainControllers)
            {
                if (!dcNotToUse.Contains(domainController))
                {
                    try
                    {
                        // The entry's path is only written to the trace; the searches below use
                        // the roots returned by SearchScopeDetails.
                        DirectoryEntry entry = new DirectoryEntry(ActiveDirectoryUtility.GetLDAPPathWithServer(scope.Path, domainController, null, null));
                        Tracer.Log("Search scope for dc :", domainController, entry.Path);

                        List<DirectoryEntry> searchRoots = SearchScopeDetails.GetSearchScopeRootEntryList(scope.Guid.ToString(), licensedGuidList, targetObjectType, this.licensedObjectType);


                        List<UserWrapper> report = new List<UserWrapper>();
                        foreach (DirectoryEntry searchScopeRoot in searchRoots)
                            report.AddRange(ReportBase.GetADObjects<UserWrapper>(searchScopeRoot, filter, attributesToLoad).ToArray());

                        // Even an empty report is added, and an empty list removes every account
                        // in AndLastLogon.
                        allDCReports.Add(report);
                    }
                    catch (Exception ex)
                    {
                        // The DC's results are omitted, so the intersection covers only the DCs
                        // that answered without an exception.
                        ExceptionIgnored.Add(domainController, ex);
                    }
                }
            }

            // Keeps only accounts found in every per-DC report, choosing the copy with the latest
            // LastLogon.
            retVal = AndLastLogon(allDCReports);
       
            Tracer.LogExit();
            return retVal;
        }

        public List<UserWrapper> GetDisabledUsers(List<string> attributesToLoad)
        {
            Tracer.LogEntrace(attributesToLoad.Count);

            List<UserWrapper> retVal = new List<UserWrapper>();
            string filter = GetFilter(ReportType.DisabledUsers);
            // Single search pass with no per-DC merge, whatever IsMultiDC reports.
            List<DirectoryEntry> searchRoots = SearchScopeDetails.GetSearchScopeRootEntryList(scope.Guid.ToString(), licensedGuidList, targetObjectType, this.licensedObjectType);
            foreach (DirectoryEntry searchScopeRoot in searchRoots)
                retVal.AddRange(ReportBase.GetADObjects<UserWrapper>(searchScopeRoot, filter, attributesToLoad));

            // With true, returned accounts that are already known take the stored LastLogon as
            // TrueLastLogon unless their own LastLogon is later.
            OverrideLastLogonValue(retVal, true);

            Tracer.LogExit(retVal.Count);
            return retVal;
        }

        public List<UserWrapper> GetSeletedUsers(List<string> users, List<string> attributesToLoad)
        {
            Tracer.LogEntrace(users.Count, attributesToLoad.Count);

            List<UserWrapper> retVal = new List<UserWrapper>();
            // Always queries every DC, regardless of IsMultiDC. An empty name list yields the
            // filter "(|)", and no OverrideLastLogonValue merge is applied.
            retVal = GetAllUsersByQueringAllDC(GetFilterForUserList(users), attributesToLoad);
            Tracer.LogExit(retVal.Count);
            return retVal;
        }

        public List<UserWrapper> GetNeverLoggedUsers(List<string> attributesToLoad)
        {
            Tracer.LogEntrace(attributesToLoad.Count);

            List<UserWrapper> retVal = new List<UserWrapper>();
            List<UserWrapper> tempUserList = new List<UserWrapper>();

            // The filter already requires an unset or zero timestamp; the dictionary check below
            // then also requires an empty stored LastLogon.
            string filter = GetFilter(ReportType.UsersNeverLoggedOn);

            List<DirectoryEntry> searchRoots = SearchScopeDetails.GetSearchScopeRootEntryList(scope.Guid.ToString(), licensedGuidList, targetObjectType, this.licensedObjectType);
            foreach (DirectoryEntry searchScopeRoot in searchRoots)
                tempUserList.AddRange(ReportBase.GetADObjects<UserWrapper>(searchScopeRoot, filter, attributesToLoad));

            // Indexing requires each returned account to be already present in
            // UserWithUserWrapper, as seeded by an earlier report call on this instance.
            foreach (UserWrapper user in tempUserList)
                if (!this.UserWithUserWrapper[user.SAMAccountName.ToLower()].LastLogon.HasValue)
                    retVal.Add(user);

            Tracer.LogExit(retVal.Count);
            return retVal;
        }

        public List<UserWrapper> GetAccountExpiredUsers(List<string> attributesToLoad)
        {

            Tracer.LogEntrace(attributesToLoad.Count);

            List<UserWrapper> retVal = new List<UserWrapper>();
            // Expiry is judged against the current time at the moment the filter is built.
            string filter = GetFilter(ReportType.AccountExpiredUsers);

            List<DirectoryEntry> searchRoots = SearchScopeDetails.GetSearchScopeRootEntryList(scope.Guid.ToString(), licensedGuidList, targetObjectType, this.licensedObjectType);
            foreach (DirectoryEntry searchScopeRoot in searchRoots)
                retVal.AddRange(ReportBase.GetADObjects<UserWrapper>(searchScopeRoot, filter, attributesToLoad));

            // Same merge as the disabled report, so known accounts get the stored LastLogon copied
            // in when theirs is not later.
            OverrideLastLogonValue(retVal, true);

            Tracer.LogExit(retVal.Count);
            return retVal;

        }

        /// <summary>
        /// Gets inactive users (based on days)
        /// </summary>
        /// <param name="attributesToLoad"></param>
        /// <param name="inactiveDays"></param>
        /// <returns></returns>
        public List<UserWrapper> GetInactiveUsersByQuickMode(List<string> attributesToLoad, int inactiveDays)
        {
            Tracer.LogEntrace(attributesToLoad.Count, inactiveDays);

            List<UserWrapper> retVal = new List<UserWrapper>();

            // The replicated timestamp can lag the last logon by up to the sync interval, so with
            // an interval of 14 and inactiveDays of 90 only lastlogontimestamp values at least 104
            // days old match. The search runs once against scope itself, with no per-DC merge.
            DateTime rangeBegDate = DateTime.Now.AddDays(-(this.Getmsds_LastlogonSyncInterval() + inactiveDays));
            DateTime rangeEndDate = DateTime.Now.AddDays(-inactiveDays);
            string filter = string.Format("(& (objectCategory=person) (objectClass=user) (lastlogontimestamp<={0})(lastlogontimestamp<={1}))", rangeBegDate.ToFileTimeUtc().ToString(CultureInfo.InvariantCulture), rangeEndDate.ToFileTimeUtc().ToString(CultureInfo.InvariantCulture));

            // Searches the scope entry directly, without the licensed search roots or the OU
            // licence clause.
            retVal = ReportBase.GetADObjects<UserWrapper>(this.scope, filter, attributesToLoad);

            Tracer.LogExit(retVal.Count);
            return retVal;
        }

        /// <summary>
        /// Gets inactive users (based on days)
        /// </summary>
        /// <param name="attributesToLoad"></param>
        /// <param name="inactiveDays"></param>
        /// <returns></returns>
        public List<UserWrapper> GetInactiveUsers(List<string> attributesToLoad, int inactiveDays)
        {
            Tracer.LogEntrace(attributesToLoad.Count, inactiveDays);

            List<UserWrapper> retVal = new List<UserWrapper>();
            bool isMultiDc = ReportBase.IsMultiDC();


            // Accounts count as inactive when their replicated timestamp is at or before now minus
            // inactiveDays; for example, 90 days gives a cutoff 90 days ago.
            string filter = GetFilter(ReportType.InactiveUsers, DateTime.Now.AddDays(-inactiveDays));

            if (isMultiDc)
            {
                // On several DCs, an account is reported only if every successful DC returns it as
                // matching the cutoff.
                retVal = GetAllUsersByQueringAllDC(filter, attributesToLoad);
            }
            else
            {



                // Unlike the other single-DC paths, no OverrideLastLogonValue merge runs here, so
                // TrueLastLogon is not set by this class.
                List<DirectoryEntry> searchRoots = SearchScopeDetails.GetSearchScopeRootEntryList(scope.Guid.ToString(), licensedGuidList, targetObjectType, this.licensedObjectType);
                foreach (DirectoryEntry searchScopeRoot in searchRoots)
                    retVal.AddRange(ReportBase.GetADObjects<UserWrapper>(searchScopeRoot, filter, attributesToLoad));
            }
            Tracer.LogExit(retVal.Count);
            return retVal;
        }

        /// <summary>
        /// Gets inactive users (based on days) by querying all DCs.
        /// </summary>
        /// <param name="attributesToLoad"></param>
        /// <param name="inactiveDays"></param>
        /// <returns></returns>
        public List<UserWrapper> GetInactiveUsersByQueringAllDC(List<string> attributesToLoad, int inactiveDays)
        {
            Tracer.LogEntrace(attributesToLoad.Count, inactiveDays);

            List<UserWrapper> retVal = new List<UserWrapper>();

            // Always goes through every DC, even when IsMultiDC would report a single controller.
            retVal = GetAllUsersByQueringAllDC(GetFilter(ReportType.InactiveUsers, DateTime.Now.AddDays(-inactiveDays)), attributesToLoad);

            Tracer.LogExit(retVal.Count);
            return retVal;
        }


        /// <summary>
        /// Runs LDAP queries for each dc and ands based on last logon attribute
        /// </summary>
        /// <param name="allDCReports"></param>
        /// <returns></returns>
        private static List<UserWrapper> AndLastLogon(List<List<UserWrapper>> allDCReports)
        {
            // For example, if DC1 returns a (LastLogon 1 May) and b, and DC2 returns a (LastLogon
            // 3 May) and c, the result is DC2's copy of a. Keys are case-sensitive sAMAccountName,
            // unlike the shared dictionary.
            Tracer.LogEntrace();

            Dictionary<string, UserWrapper> retVal = new Dictionary<string, UserWrapper>();
            // With no reports at all, an empty list is returned.
            if (allDCReports.Count > 0)
            {
                foreach (UserWrapper user in allDCReports[0])
                    retVal.Add(user.SAMAccountName, user);

                for (int index = 1; index < allDCReports.Count; index++)
                {
                    Dictionary<string, UserWrapper> permanent = new Dictionary<string, UserWrapper>();
                    foreach (UserWrapper user in allDCReports[index])
                    {
                        if (retVal.ContainsKey(user.SAMAccountName))
                        {
                            // A copy with a LastLogon wins over one without. When both lack it, or
                            // the new one is not later, the earlier copy stays.
                            if (user.LastLogon != null)
                            {
                                if (retVal[user.SAMAccountName].LastLogon != null)
                                {
                                    if (user.LastLogon.Value.CompareTo(retVal[user.SAMAccountName].LastLogon.Value) > 0)
                                        permanent[user.SAMAccountName] = user;
                                    else
                                        permanent[user.SAMAccountName] = retVal[user.SAMAccountName];
                                }
                                else
                                    permanent[user.SAMAccountName] = user;
                            }
                            else
                                permanent[user.SAMAccountName] = retVal[user.SAMAccountName];
                        }
                    }
                    // Accounts absent from this DC's report are dropped by replacing the running
                    // set with the new dictionary.
                    retVal = permanent;
                }
            }
            List<UserWrapper> returnList = new List<UserWrapper>();
            foreach (UserWrapper user in retVal.Values)
            {
                returnList.Add(user);
            }
            Tracer.LogExit(returnList.Count);
            return returnList;
        }

        /// <summary>
        /// Runs LDAP queries for each dc and concatenate based on last logon attribute
        /// </summary>
        /// <param name="allDCReports"></param>
        /// <returns></returns>
        private List<UserWrapper> OrLastLogon(List<List<UserWrapper>> allDCReports)
        {
            Tracer.LogEntrace();

            Dictionary<string, UserWrapper> retVal = new Dictionary<string, UserWrapper>();

            // Unlike AndLastLogon, every account from any report is kept: a union in which the
            // copy with the latest LastLogon wins and a null LastLogon never displaces an existing
            // copy.
            foreach (List<UserWrapper> report in allDCReports)
            {
                foreach (UserWrapper user in report)
                {
                    if (retVal.ContainsKey(user.SAMAccountName))
                    {
                        if (user.LastLogon != null)
                            if (retVal[user.SAMAccountName].LastLogon != null)
                            {
                                if (user.LastLogon.Value.CompareTo(retVal[user.SAMAccountName].LastLogon.Value) > 0)
                                    retVal[user.SAMAccountName] = user;
                            }
                            else
                                retVal[user.SAMAccountName] = user;
                    }
                    else
                        retVal[user.SAMAccountName] = user;
                }
            }

            List<UserWrapper> returnList = new List<UserWrapper>();

            foreach (UserWrapper user in retVal.Values)
            {
                returnList.Add(user);
            }
            Tracer.LogExit(returnList.Count);
            return returnList;
        }

        private string GetFilterWithLastLogon()
        {
            Tracer.LogEntrace();

            string filter = string.Empty;

            // Matches users whose replicated timestamp is at least the sync interval old; for
            // example, an interval of 14 means older than 14 days. An interval of 0 gives a cutoff
            // of now.
            filter = string.Format("(&(objectCategory=person)(objectClass=user)(lastlogontimestamp<={0}))", DateTime.Now.AddDays(-this.Getmsds_LastlogonSyncInterval()).ToFileTimeUtc().ToString(CultureInfo.CurrentCulture));

            Tracer.LogExit(filter);
            return filter;
        }

        private int Getmsds_LastlogonSyncInterval()
        {
            Tracer.LogEntrace();
            int intLastlogonSyncValue = 0;
            // Opens the domain root derived from the scope's distinguished name on every call. The
            // result is not cached, and each caller triggers a fresh directory read.
            DirectoryEntry entryroot = new DirectoryEntry(ActiveDirectoryUtility.GetLDAPPathFromDN(ActiveDirectoryUtility.GetDomainDNFromThisDN(this.scope.Properties["distinguishedname"].Value.ToString())));
            // Convert.ToInt32 turns a missing (null) value into 0, so an unset interval adds no
            // extra days.
            intLastlogonSyncValue = Convert.ToInt32(entryroot.Properties["msds-logontimesyncinterval"].Value);
            Tracer.LogExit(intLastlogonSyncValue);
            return intLastlogonSyncValue;
        }

        private string GetFilterForUserList(List<string> users)
        {
            Tracer.LogEntrace(users.Count);

            // For example, the names "a(b" and "c" give
            // "(|(sAMAccountName=a\28b)(sAMAccountName=c))".
            string filter = @"(|";

            foreach (string user in users)
                filter += @"(sAMAccountName=" + EscapeLdapFilterValue(user) + ")";

            filter += @")";

            //Object Type
            if (this.licensedObjectType == ObjectType.OU)
                filter = "(&" + filter + SearchScopeDetails.GetFilter(this.licensedGuidList, this.licensedObjectType) + ")";

            Tracer.LogExit(filter);
            return filter;
        }

        private static string EscapeLdapFilterValue(string value)
        {
            // A null or empty value is returned unchanged.
            if (string.IsNullOrEmpty(value))
                return value;

            StringBuilder escaped = new StringBuilder();
            foreach (char character in value)
            {
                // Backslash, asterisk, both parentheses and NUL become a backslash followed by
                // their two-digit hex code, so a name such as "a*" is matched literally instead of
                // as a wildcard; all other characters pass through.
                switch (character)
                {
                    case '\\':
                        escaped.Append(@"\5c");
                        break;
                    case '*':
                        escaped.Append(@"\2a");
                        break;
                    case '(':
                        escaped.Append(@"\28");
                        break;
                    case ')':
                        escaped.Append(@"\29");
                        break;
                    case '\0':
                        escaped.Append(@"\00");
                        break;
                    default:
                        escaped.Append(character);
                        break;
                }
            }
            return escaped.ToString();
        }


    }
}
