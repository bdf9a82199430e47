/*
 * Builds lists of computer accounts under one directory scope for reports: all, disabled,
 * workstations, selected and inactive computers. Each public method builds an LDAP filter,
 * searches every root entry that SearchScopeDetails returns for the scope and licence, and wraps
 * the hits as ComputerWrapper objects. When several domain controllers are queried, their results
 * are intersected by distinguished name and the copy with the latest LastLogon is kept. An
 * exception while querying one controller is stored in ExceptionIgnored and that controller is
 * skipped. OverrideLastLogonValue feeds a dictionary keyed by lower-cased SAMAccountName that
 * lives as long as the instance, so later calls merge into what earlier calls stored and
 * TrueLastLogon is raised to the latest value seen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ElreVan.Utilities;
using System.DirectoryServices;
using System.Globalization;
using System.Windows.Forms;
using System.Security.Principal;
using ADCleanerLibrary;

namespace ADCleaner
{
    public class ComputerReportGenerator
    {
        /// <summary>
        /// Key passed to the scope's Properties when reading its DN for the domain lookup.
        /// </summary>
        const string dn_Attribute = "distinguishedname";
        /// <summary>
        /// Domain attribute read by Getmsds_LastlogonSyncInterval; the read value is used as a
        /// number of days.
        /// </summary>
        const string lastLogonSynInterval_Attribute = "msDS-LogonTimeSyncInterval";
        /// <summary>
        /// Scope entry whose Guid, Path and distinguishedname drive every search; it is set once in
        /// the constructor.
        /// </summary>
        DirectoryEntry scope;

        /// <summary>
        /// Created on first read; maps a domain controller name to the exception raised while
        /// querying it, so callers can inspect which controllers were skipped.
        /// </summary>
        public Dictionary<string, object> ExceptionIgnored
        {
            get
            {
                return exceptionIgnored ?? (exceptionIgnored = new System.Collections.Generic.Dictionary<string, object>());
            }
        }

        /// <summary>
        /// Shared per-instance cache keyed by lower-cased SAMAccountName; entries added here stay
        /// across calls and are what GetAllComputers returns on its multi-DC path.
        /// </summary>
        public Dictionary<string, ComputerWrapper> ComputerWithComputerWrapper
        {
            get
            {
                return computerWithComputerWrapper ?? (computerWithComputerWrapper = new System.Collections.Generic.Dictionary<string, ComputerWrapper>());
            }
        }

        Dictionary<string, object> exceptionIgnored;
        Dictionary<string, ComputerWrapper> computerWithComputerWrapper;

        /// <summary>
        /// Licence data filled once by the constructor; when licensedObjectType is OU, every filter
        /// from GetFilter and GetFilterForComputerList gets an extra scope clause ANDed in.
        /// </summary>
        ObjectType licensedObjectType;
        List<string> licensedGuidList;
        ObjectType targetObjectType;
        /// <summary>
        /// A null scope throws at scope.Path before any field is set. The licence list and type
        /// come from AllDeletePolicy through the out parameter, and targetObjectType comes from the
        /// scope's schema class.
        /// </summary>
        public ComputerReportGenerator(DirectoryEntry scope)
        {
            Tracer.LogEntrace(scope.Path);
            this.scope = scope;
            licensedGuidList = AllDeletePolicy.GetLicensedScopeGuidList(out licensedObjectType);
            targetObjectType = GetObjectTypeFromSchemaClassName(scope.SchemaClassName);

            Tracer.LogExit();
        }


        /// <summary>
        /// Searches each root entry once and passes the hits to OverrideLastLogonValue with false;
        /// the hits list is not returned, so the only lasting effect is the entries added to
        /// ComputerWithComputerWrapper.
        /// </summary>
        void QueryCurrentDC(string filter, List<string> attributesToLoad)
        {
            Tracer.LogEntrace(filter, attributesToLoad.Count);

            List<DirectoryEntry> rootLDAPPath = SearchScopeDetails.GetSearchScopeRootEntryList(scope.Guid.ToString(), licensedGuidList, targetObjectType, licensedObjectType);

            List<ComputerWrapper> retVal = new List<ComputerWrapper>();
            foreach (DirectoryEntry de in rootLDAPPath)
            {
                retVal.AddRange(ReportBase.GetADObjects<ComputerWrapper>(de, filter, attributesToLoad));
            }
            OverrideLastLogonValue(retVal, false);
            Tracer.LogExit();
        }

        public List<ComputerWrapper> GetAllComputers(List<string> attributesToLoad)
        {
            Tracer.LogEntrace(attributesToLoad.Count);
            List<ComputerWrapper> retVal = new List<ComputerWrapper>();
            bool multiDC = ReportBase.IsMultiDC();
            string filter = GetFilter(ReportType.AllComputers);
            // The multi-DC branch under this check needs QueryCurrentDC to run first, so the cache
            // already holds entries that the all-DC pass below can raise.
            if (ReportBase.IsPropertyFound("msDS-LastSuccessfulInteractiveLogonTime"))
            {
                if (multiDC)
                {
                    QueryCurrentDC(GetFilter(ReportType.AllComputers), attributesToLoad);
                    // The intersected all-DC list is merged with true: a name already cached gets
                    // its TrueLastLogon raised when the DC copy is later, otherwise the DC copy
                    // receives the cached LastLogon.
                    OverrideLastLogonValue(GetAllComputersByQueringAllDC(GetFilterWithLastLogon(), attributesToLoad), true);
                    // The result is every cached value, including entries added by earlier calls
                    // on this same instance, not only those found by this call.
                    retVal.AddRange(ComputerWithComputerWrapper.Values);
                }
                else
                {
                    List<DirectoryEntry> rootLDAPPath = SearchScopeDetails.GetSearchScopeRootEntryList(scope.Guid.ToString(), licensedGuidList, targetObjectType, licensedObjectType);
                    foreach (DirectoryEntry de in rootLDAPPath)
                    {
                        retVal.AddRange(ReportBase.GetADObjects<ComputerWrapper>(de, filter, attributesToLoad));
                    }
                    OverrideLastLogonValue(retVal, false);
                }
            }
            else
            {
                if (multiDC)
                {
                    // Without the attribute, the multi-DC path keeps only computers every queried
                    // controller returned, each with its latest LastLogon, before caching them.
                    retVal = GetAllComputersByQueringAllDC(GetFilter(ReportType.AllComputers), attributesToLoad);
                    OverrideLastLogonValue(retVal, false);
                }
                else
                {
                    List<DirectoryEntry> rootLDAPPath = SearchScopeDetails.GetSearchScopeRootEntryList(scope.Guid.ToString(), licensedGuidList, targetObjectType, licensedObjectType);
                    foreach (DirectoryEntry de in rootLDAPPath)
                    {
                        retVal.AddRange(ReportBase.GetADObjects<ComputerWrapper>(de, filter, attributesToLoad));
                    }
                    OverrideLastLogonValue(retVal, false);
                }
            }

            Tracer.LogExit(retVal.Count);
            return retVal;

        }

        void OverrideLastLogonValue(List<ComputerWrapper> retVal, bool isChangeretValLastLogon)
        {
            Tracer.LogEntrace(retVal.Count, isChangeretValLastLogon);
            foreach (ComputerWrapper com in retVal)
            {
                // Lower-casing makes "PC1$" and "pc1$" share one cache entry; a duplicate name
                // inside retVal also lands in this branch because the first copy was added just
                // below.
                if (ComputerWithComputerWrapper.Keys.Contains(com.SAMAccountName.ToLower()))
                {
                    if (com.LastLogon != null)
                    {
                        // Example: cached LastLogon on day 5 and this copy's LastLogon on day 9
                        // sets the cached entry's TrueLastLogon to day 9; a copy from day 3 only
                        // matters when the flag is true.
                        if (com.LastLogon.HasValue && (!ComputerWithComputerWrapper[com.SAMAccountName.ToLower()].LastLogon.HasValue || com.LastLogon.Value.CompareTo(ComputerWithComputerWrapper[com.SAMAccountName.ToLower()].LastLogon.Value) > 0))
                        {
                            ComputerWithComputerWrapper[com.SAMAccountName.ToLower()].TrueLastLogon = com.LastLogon;
                        }
                        else if (isChangeretValLastLogon)
                        {
                            // Only the incoming object is changed here; the cached entry keeps its
                            // own values.
                            com.TrueLastLogon = ComputerWithComputerWrapper[com.SAMAccountName.ToLower()].LastLogon;
                        }
                    }

                }
                else
                {
                    // A name not yet cached: TrueLastLogon takes lastLogonTimestamp when that is
                    // later than LastLogon or LastLogon is missing. Example: LastLogon day 3 and
                    // timestamp day 10 give day 10; with no timestamp TrueLastLogon is left
                    // untouched.
                    if (com.LastLogonTimeStamp != null)
                    {
                        if (com.LastLogon != null)
                        {
                            if (com.LastLogonTimeStamp > com.LastLogon)
                                com.TrueLastLogon = com.LastLogonTimeStamp;
                        }
                        else
                        {
                            com.TrueLastLogon = com.LastLogonTimeStamp;
                        }
                    }

                    // The key was checked above, so this Add cannot hit a duplicate key.
                    ComputerWithComputerWrapper.Add(com.SAMAccountName.ToLower(), com);
                }
            }
            Tracer.LogExit();
        }

        string GetFilter(ReportType comReportType)
        {
            Tracer.LogEntrace(comReportType.ToString());
            string filter = string.Empty;
            switch (comReportType)
            {
                case ReportType.AllComputers:
                    // All computers include both enabled and disabled computers
                    filter = "(objectCategory=computer)";
                    break;
                case ReportType.DisabledComputers:
                    // The OID is the LDAP bitwise-AND matching rule, so this matches computers
                    // whose userAccountControl has bit value 2, the disabled-account flag, set.
                    filter = "(&(objectCategory=computer)(userAccountControl:1.2.840.113556.1.4.803:=2))";
                    break;
                case ReportType.Workstations:
                    // Excluding servers and domain controllers
                    filter = "(&(objectCategory=computer)(!(|(serverReferenceBL=*)(operatingSystem=*server*))))";
                    break;
                default:
                    // DisabledComputers, Workstations and AllComputers are the only types accepted
                    // here; InactiveComputers needs the overload that takes a date.
                    throw new ArgumentException(String.Format("Specified report type:{0}, is not supported", comReportType.ToString()));

            }
            // Example: with an OU licence, "(objectCategory=computer)" becomes
            // "(&(objectCategory=computer)" + scope clause + ")", so only objects matching both
            // are returned.
            if (licensedObjectType == ObjectType.OU)
            {
                string scopeFilter = SearchScopeDetails.GetFilter(licensedGuidList, licensedObjectType);
                filter = "(&" + filter + scopeFilter + ")";
            }
            Tracer.LogExit(filter);
            return filter;
        }

        string GetFilter(ReportType comReportType, DateTime dateTime)
        {
            Tracer.LogEntrace(comReportType.ToString());
            string filter = string.Empty;
            switch (comReportType)
            {
                case ReportType.InactiveComputers:
                    // lastLogon is stored as a Windows file time, so the threshold is converted
                    // with ToFileTimeUtc and written with invariant digits; objects at or before
                    // it match.
                    filter = string.Format("(&(objectCategory=computer)(lastlogon<={0}))", dateTime.ToFileTimeUtc().ToString(CultureInfo.InvariantCulture));
                    break;
                default:
                    throw new ArgumentException(String.Format("Specified report type:{0}, is not supported", comReportType.ToString()));

            }
            if (licensedObjectType == ObjectType.OU)
            {
                string scopeFilter = SearchScopeDetails.GetFilter(licensedGuidList, licensedObjectType);
                filter = "(&" + filter + scopeFilter + ")";
            }
            Tracer.LogExit(filter);
            return filter;
        }

        List<ComputerWrapper> GetAllComputersByQueringAllDC(string filter, List<string> attributesToLoad)
        {
            Tracer.LogEntrace(filter, attributesToLoad.Count);

            List<string> domainControllerNames = ActiveDirectoryUtility.GetDomainControllerNames(null, null, null);
            Tracer.Log("GetDomainControllerNames", domainControllerNames.Count);

            // Reads index 0 of the scope's distinguishedname, so the scope entry must have that
            // value loaded or this line throws.
            string domainName = ActiveDirectoryUtility.GetDomainNameFromDN(scope.Properties["distinguishedname"][0].ToString());
            List<string> dcNames = Settings.GetNotToUseDomainController(domainName);
            Tracer.Log("GetNotToUseDomainController", dcNames.Count);
            List<ComputerWrapper> retVal = null;
            List<List<ComputerWrapper>> allDCReports = new List<List<ComputerWrapper>>();
            foreach (string dcName in domainControllerNames)
            {
                // Controllers listed for the domain in Settings are skipped; List.Contains
                // compares names exactly, including case.
                if (!dcNames.Contains(dcName))
                {
                    try
                    {
                        // Builds a path that names this controller as the server, derived from the
                        // scope's path.
                        DirectoryEntry scadc = new DirectoryEntry(ActiveDirectoryUtility.GetLDAPPathWithServer(scope.Path, dcName, null, null));

                        Tracer.Log("DomainController", dcName, scadc.Path);
                        List<DirectoryEntry> rootLDAPPath = SearchScopeDetails.GetSearchScopeRootEntryList(scope.Guid.ToString(), licensedGuidList, targetObjectType, licensedObjectType);

                        List<ComputerWrapper> dcComputers = new List<ComputerWrapper>();
                        foreach (DirectoryEntry de in rootLDAPPath)
                        {

                            dcComputers.AddRange(ReportBase.GetADObjects<ComputerWrapper>(de, filter, attributesToLoad).ToArray());
                        }
                        // One list per controller that did not throw; failed controllers add no
                        // list, so they do not narrow the intersection below.
                        allDCReports.Add(dcComputers);
                    }
                    catch (Exception ex)
                    {
                        // Dictionary.Add throws if the same controller name is already stored from
                        // an earlier call on this instance.
                        ExceptionIgnored.Add(dcName, ex);
                    }

                }
            }

            // With no controller queried successfully, allDCReports is empty and the result is an
            // empty list.
            retVal = AndLastLogon(allDCReports);
            Tracer.LogExit();
            return retVal;
        }

        public List<ComputerWrapper> GetDisabledComputers(List<string> attributesToLoad)
        {
            Tracer.LogEntrace(attributesToLoad.Count);
            List<ComputerWrapper> retVal = new List<ComputerWrapper>();
            string filter = GetFilter(ReportType.DisabledComputers);
            List<DirectoryEntry> rootLDAPPath = ADCleanerLibrary.SearchScopeDetails.GetSearchScopeRootEntryList(scope.Guid.ToString(), licensedGuidList, targetObjectType, licensedObjectType);
            foreach (DirectoryEntry de in rootLDAPPath)
            {
                retVal.AddRange(ReportBase.GetADObjects<ComputerWrapper>(de, filter, attributesToLoad));
            }

            // True here so a computer already cached with a later LastLogon passes that value into
            // the returned object's TrueLastLogon.
            OverrideLastLogonValue(retVal, true);
            Tracer.LogExit(retVal.Count);
            return retVal;
        }


        public List<ComputerWrapper> GetSeletedComputers(List<string> computers, List<string> attributesToLoad)
        {
            Tracer.LogEntrace(computers.Count, attributesToLoad.Count);
            List<ComputerWrapper> retVal = new List<ComputerWrapper>();
            // Always queries every usable controller, whether or not ReportBase reports more than
            // one; the result is not passed through the cache.
            retVal = GetAllComputersByQueringAllDC(GetFilterForComputerList(computers), attributesToLoad);
            Tracer.LogExit(retVal.Count);
            return retVal;
        }


        public List<ComputerWrapper> GetWorkStations(List<string> attributesToLoad)
        {
            Tracer.LogEntrace(attributesToLoad.Count);
            List<ComputerWrapper> retVal = new List<ComputerWrapper>();
            List<DirectoryEntry> rootLDAPPath = ADCleanerLibrary.SearchScopeDetails.GetSearchScopeRootEntryList(scope.Guid.ToString(), licensedGuidList, targetObjectType, licensedObjectType);
            string filter = GetFilter(ReportType.Workstations);
            foreach (DirectoryEntry de in rootLDAPPath)
            {
                retVal.AddRange(ReportBase.GetADObjects<ComputerWrapper>(de, filter, attributesToLoad));
            }

            OverrideLastLogonValue(retVal, true);
            Tracer.LogExit(retVal.Count);
            return retVal;
        }


        /// <summary>
        /// Does not consult other controllers; it widens the window by the domain sync interval so
        /// a single controller's stale lastLogon still qualifies.
        /// </summary>
        public List<ComputerWrapper> GetInactiveComsByQuickMode(List<string> attributesToLoad, int inactiveDays)
        {
            Tracer.LogEntrace(attributesToLoad.Count, inactiveDays);
            List<ComputerWrapper> retVal = new List<ComputerWrapper>();
            // Example: a sync interval of 14 and inactiveDays of 30 give a threshold 44 days
            // before now; with the attribute unset the interval reads as 0.
            DateTime dateTime = (DateTime.Now.AddDays(-(Getmsds_LastlogonSyncInterval() + inactiveDays)));
            string filter = String.Format("(&(objectCategory=computer)(lastlogon<={0}))", dateTime.ToFileTimeUtc().ToString(CultureInfo.InvariantCulture));

            List<DirectoryEntry> rootLDAPPath = ADCleanerLibrary.SearchScopeDetails.GetSearchScopeRootEntryList(scope.Guid.ToString(), licensedGuidList, targetObjectType, licensedObjectType);
            foreach (DirectoryEntry de in rootLDAPPath)
            {
                retVal.AddRange(ReportBase.GetADObjects<ComputerWrapper>(de, filter, attributesToLoad));
            }
            Tracer.LogExit(retVal.Count);
            return retVal;
        }


        /// <summary>
        /// Results from this method and the two inactive-computer variants bypass the cache, so
        /// TrueLastLogon is not set by them.
        /// </summary>
        public List<ComputerWrapper> GetInactiveComputers(List<string> attributesToLoad, int inactiveDays)
        {
            Tracer.LogEntrace(attributesToLoad.Count, inactiveDays);
            List<ComputerWrapper> retVal = new List<ComputerWrapper>();
            bool multiDC = ReportBase.IsMultiDC();
            string filter = GetFilter(ReportType.InactiveComputers, DateTime.Now.AddDays(-inactiveDays));
            if (multiDC)
            {
                // Across controllers only computers that every queried controller reports as at or
                // before the threshold survive the intersection.
                retVal = GetAllComputersByQueringAllDC(GetFilter(ReportType.InactiveComputers, DateTime.Now.AddDays(-inactiveDays)), attributesToLoad);
            }
            else
            {
                List<DirectoryEntry> rootLDAPPath = ADCleanerLibrary.SearchScopeDetails.GetSearchScopeRootEntryList(scope.Guid.ToString(), licensedGuidList, targetObjectType, licensedObjectType);
                foreach (DirectoryEntry de in rootLDAPPath)
                {
                    retVal.AddRange(ReportBase.GetADObjects<ComputerWrapper>(de, filter, attributesToLoad));
                }
            }
            Tracer.LogExit(retVal.Count);
            return retVal;
        }

        public List<ComputerWrapper> GetInactiveComsByQueringAllDC(List<string> attributesToLoad, int inactiveDays)
        {
            Tracer.LogEntrace(attributesToLoad.Count, inactiveDays);
            List<ComputerWrapper> retVal = new List<ComputerWrapper>();
            retVal = GetAllComputersByQueringAllDC(GetFilter(ReportType.InactiveComputers, DateTime.Now.AddDays(-inactiveDays)), attributesToLoad);
            Tracer.LogExit(retVal.Count);
            return retVal;
        }


        /// <summary>
        /// Intersects per-controller lists by distinguished name, keeping the copy with the latest
        /// LastLogon. Example: DC A returns X at day 3; DC B returns X at day 7 and Y; the result
        /// is B's X, and Y is dropped because A did not return it.
        /// </summary>
        List<ComputerWrapper> AndLastLogon(List<List<ComputerWrapper>> allDCReports)
        {
            Tracer.LogEntrace();
            Dictionary<string, ComputerWrapper> reportDictionary = new Dictionary<string, ComputerWrapper>(); ;

            if (allDCReports.Count > 0)
            {
                // A duplicate distinguished name inside the first list makes Add throw.
                foreach (ComputerWrapper com in allDCReports[0])
                {
                    reportDictionary.Add(com.DistinguishedName, com);
                }

                // Each pass rebuilds the dictionary from the next list, so a name missing from any
                // later list falls out; with one list its entries are returned as is.
                for (int i = 1; i < allDCReports.Count; i++)
                {
                    Dictionary<string, ComputerWrapper> updatedDictionary = new Dictionary<string, ComputerWrapper>();
                    foreach (ComputerWrapper com in allDCReports[i])
                    {
                        if (reportDictionary.ContainsKey(com.DistinguishedName))
                        {
                            if (com.LastLogon.HasValue)
                            {
                                if (reportDictionary[com.DistinguishedName].LastLogon.HasValue)
                                {
                                    // On equal times CompareTo gives 0, so the copy already kept
                                    // stays.
                                    if (com.LastLogon.Value.CompareTo(reportDictionary[com.DistinguishedName].LastLogon.Value) > 0)
                                        updatedDictionary[com.DistinguishedName] = com;
                                    else
                                        updatedDictionary[com.DistinguishedName] = reportDictionary[com.DistinguishedName];
                                }
                                else
                                {
                                    updatedDictionary[com.DistinguishedName] = com;
                                }
                            }
                            else
                            {
                                // A copy with no LastLogon keeps the earlier copy, which stays in
                                // the intersection.
                                updatedDictionary[com.DistinguishedName] = reportDictionary[com.DistinguishedName];
                            }
                        }
                    }
                    reportDictionary = updatedDictionary;
                }
            }

            List<ComputerWrapper> retVal = new List<ComputerWrapper>();
            foreach (ComputerWrapper user in reportDictionary.Values)
            {
                retVal.Add(user);
            }
            Tracer.LogExit(retVal.Count);
            return retVal;
        }
        string GetFilterWithLastLogon()
        {
            Tracer.LogEntrace();
            string filter = string.Empty;
            // The threshold is now minus the sync interval only, so it matches computers whose
            // lastLogon is at least that many days old; with an interval of 0 it is simply now.
            filter = String.Format("(&(objectCategory=computer)(lastlogon<={0}))", DateTime.Now.AddDays(-Getmsds_LastlogonSyncInterval()).ToFileTimeUtc().ToString(CultureInfo.CurrentCulture));
            Tracer.LogExit(filter);
            return filter;
        }

        int Getmsds_LastlogonSyncInterval()
        {
            Tracer.LogEntrace();
            int lastLogonSynInterval = 0;
            // Takes the scope's own DN, derives the domain's DN from it and binds to the domain
            // head, where the interval attribute is read.
            DirectoryEntry de = new DirectoryEntry(ActiveDirectoryUtility.GetLDAPPathFromDN(ActiveDirectoryUtility.GetDomainDNFromThisDN(scope.Properties[dn_Attribute].Value.ToString())));

            // An unset attribute gives a null Value, which Convert.ToInt32 turns into 0.
            lastLogonSynInterval = Convert.ToInt32(de.Properties[lastLogonSynInterval_Attribute].Value);

            Tracer.LogExit();
            return lastLogonSynInterval;
        }

        /// <summary>
        /// Computer accounts carry a trailing "$" in SAMAccountName. For "PC1" and "PC2$" this
        /// builds "(&amp;(objectClass=computer)(|(SAMAccountName=PC1$)(SAMAccountName=PC2$)))". An
        /// empty list leaves an OR with no terms.
        /// </summary>
        string GetFilterForComputerList(List<string> computers)
        {
            Tracer.LogEntrace(computers.Count);
            string filter = "(&(objectClass=computer)(|";

            foreach (string computer in computers)
            {
                // A "$" the name already ends with (as the tree gives it) is dropped, and the name
                // is escaped before "$" is appended, so user text cannot add filter terms.
                filter = filter + "(SAMAccountName=" + EscapeLdapFilterValue(computer.TrimEnd('$')) + "$)";
            }
            // Closes the OR opened above and then the outer AND.
            filter = filter + "))";
            // Same OU licence narrowing as GetFilter, wrapping the whole name filter in another
            // AND with the scope clause.
            if (licensedObjectType == ObjectType.OU)
            {
                filter = "(&" + filter + ADCleanerLibrary.SearchScopeDetails.GetFilter(licensedGuidList, licensedObjectType) + ")";
            }
            Tracer.LogExit(filter);
            return filter;
        }

        /// <summary>
        /// Replaces each backslash, asterisk, parenthesis and NUL with a backslash plus its two hex
        /// digits; every other character is copied unchanged. Example: "a*b" becomes "a\2ab".
        /// </summary>
        static string EscapeLdapFilterValue(string value)
        {
            // Null and empty strings are returned unchanged, so a null name yields a filter term
            // with an empty value.
            if (string.IsNullOrEmpty(value))
                return value;
            StringBuilder escaped = new StringBuilder();
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\':
                        escaped.Append("\\5c");
                        break;
                    case '*':
                        escaped.Append("\\2a");
                        break;
                    case '(':
                        escaped.Append("\\28");
                        break;
                    case ')':
                        escaped.Append("\\29");
                        break;
                    case '\0':
                        escaped.Append("\\00");
                        break;
                    default:
                        escaped.Append(c);
                        break;
                }
            }
            return escaped.ToString();
        }

        /// <summary>
        /// An OU, a container and a domain head map to Container, which is searched from the scope
        /// itself. Any other class, including "top", maps to Root.
        /// </summary>
        ObjectType GetObjectTypeFromSchemaClassName(string schemaClassName)
        {
            // Defaults to Root, so a null or unrecognised class name gives Root as well.
            ObjectType objectType = ObjectType.Root;
            switch (schemaClassName)
            {
                case "top":

                    objectType = ObjectType.Root;
                    break;
                case "organizationalUnit":
                case "container":
                    objectType = ObjectType.Container;
                    break;
                case "domainDNS":
                    objectType = ObjectType.Container;
                    break;
                default:
                    objectType = ObjectType.Root;
                    break;

            }
            return objectType;
        }

    }
}
