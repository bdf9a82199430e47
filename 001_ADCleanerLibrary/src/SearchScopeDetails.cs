using ElreVan.Utilities;
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using System.Linq;
using System.Text;

namespace ADCleanerLibrary
{
    /// <summary>
    /// This library is to get the Search Scope details of a target.
    /// </summary>
    public class SearchScopeDetails
    {
        /// <summary>
        /// Gets the serach scope entries.
        /// </summary>
        /// <param name="targetGuid">License guid.</param>
        /// <param name="licensedObjectGuidList">Licensed object list.</param>
        /// <param name="targetType">Target object type.</param>
        /// <param name="licensedType">Licensed object type.</param>
        /// <returns>Search scope entries list.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static List<DirectoryEntry> GetSearchScopeRootEntryList(string targetGuid, List<string> licensedObjectGuidList, ObjectType targetType, ObjectType licensedType)
        {
            Tracer.LogEntrace();
            List<DirectoryEntry> rootentries = new List<DirectoryEntry>();
            List<DirectoryEntry> targetEntryList = GetDirectoryEntriesFromGuid(new List<string>() { targetGuid });
            List<DirectoryEntry> licensedEntryList = GetDirectoryEntriesFromGuid(licensedObjectGuidList);
            // For a domain target only the licensed entries and the licence type matter. The
            // target entries are used by the other two branches; a container target is searched
            // as an OU target is.
            if (targetType.Equals(ObjectType.Domain))
                rootentries = GetRootEntriesForDomainTarget(licensedEntryList, licensedType);
            else if (targetType.Equals(ObjectType.OrganizationalUnit) || targetType.Equals(ObjectType.Container))
                rootentries = GetRootEntriesForOUTarget(targetEntryList, licensedEntryList, licensedType);
            else if (targetType.Equals(ObjectType.Group))
                rootentries = GetRootEntriesForGroupTarget(targetEntryList, licensedEntryList, licensedType);
            Tracer.LogExit();
            return rootentries;
        }




        /// <summary>
        /// Gets the root entries for the domain target.
        /// </summary>
        /// <param name="licensedObjectEntryList">List of licensed object entries.</param>
        /// <param name="licenseType">Target license type.</param>
        /// <returns>Root directory entries list.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static List<DirectoryEntry> GetRootEntriesForDomainTarget(List<DirectoryEntry> licensedObjectEntryList, ObjectType licenseType)
        {
            Tracer.LogEntrace();
            List<DirectoryEntry> rootentries = new List<DirectoryEntry>();
          
            // A domain or group licence searches from the root of the current domain. An OU
            // licence narrows the search to the licensed OUs themselves. Any other licence type
            // yields no roots.
            if (licenseType.Equals(ObjectType.Domain))
                rootentries.Add(System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().GetDirectoryEntry());
            else if (licenseType.Equals(ObjectType.OrganizationalUnit))
                rootentries.AddRange(licensedObjectEntryList);
            else if (licenseType.Equals(ObjectType.Group))
                rootentries.Add(System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().GetDirectoryEntry());
            Tracer.LogExit(rootentries.Count);
            return rootentries;
        }

        /// <summary>
        /// Gets the root entries for ou targets.
        /// </summary>
        /// <param name="targetEntryObjectList">Target object entry list.</param>
        /// <param name="licensedObjectEntryList">Licensed oject entry list.</param>
        /// <param name="licenseType">Target license type.</param>
        /// <returns>Root directory entries list.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static List<DirectoryEntry> GetRootEntriesForOUTarget(List<DirectoryEntry> targetEntryObjectList, List<DirectoryEntry> licensedObjectEntryList, ObjectType licenseType)
        {
            Tracer.LogEntrace();
            List<DirectoryEntry> rootentries = new List<DirectoryEntry>();

            // A domain or group licence keeps the chosen OUs as roots. An OU licence keeps only
            // those target and licensed OUs that are nested in one another.
            if (licenseType.Equals(ObjectType.Domain))
                rootentries.AddRange(targetEntryObjectList);
            else if(licenseType.Equals(ObjectType.OrganizationalUnit))
                rootentries.AddRange(GetLicensedOUList(targetEntryObjectList, licensedObjectEntryList));
            else if(licenseType.Equals(ObjectType.Group))
                rootentries.AddRange(targetEntryObjectList);
            Tracer.LogExit(rootentries.Count);
            return rootentries;
        }

        /// <summary>
        /// Gets the root entries for group targets.
        /// </summary>
        /// <param name="targetEntryObjectList">Target object entry list.</param>
        /// <param name="licensedObjectEntryList">Licensed oject entry list.</param>
        /// <param name="licenseType">Target license type.</param>
        /// <returns>Root directory entries list.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static List<DirectoryEntry> GetRootEntriesForGroupTarget(List<DirectoryEntry> targetEntryObjectList, List<DirectoryEntry> licensedObjectEntryList, ObjectType licenseType)
        {
            Tracer.LogEntrace();
            List<DirectoryEntry> rootentries = new List<DirectoryEntry>();
            // Same mapping as for a domain target: a domain or group licence starts at the current
            // domain, and an OU licence starts at the licensed OUs.
            if (licenseType.Equals(ObjectType.Domain))
                rootentries.Add(System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().GetDirectoryEntry());
            else if (licenseType.Equals(ObjectType.OrganizationalUnit))
                rootentries.AddRange(licensedObjectEntryList);
            else if (licenseType.Equals(ObjectType.Group))
                rootentries.Add(System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().GetDirectoryEntry());
            Tracer.LogExit(rootentries.Count);
            return rootentries;
        }

        /// <summary>
        /// Gets the licensed OU list.
        /// </summary>
        /// <param name="targetEntries">Target directory entries list.</param>
        /// <param name="licensedEntries">Licensed oject directory entries list.</param>
        /// <returns>List of licensed objects entries.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static List<DirectoryEntry> GetLicensedOUList(List<DirectoryEntry> targetEntries, List<DirectoryEntry> licensedEntries)
        {
            Tracer.LogEntrace();
            List<DirectoryEntry> licensedChildAndParentOUList = new List<DirectoryEntry>();
            // Nesting is tested by whether one entry's distinguished name contains the other's
            // Name, which is its relative name. For example, target
            // "OU=East,OU=Sales,DC=corp,DC=local" contains licence name "OU=Sales", so the target
            // lies inside the licensed OU.
            foreach (DirectoryEntry target in targetEntries)
            {
                foreach (DirectoryEntry license in licensedEntries)
                {
                    if (target.Properties["distinguishedname"].Value.ToString().Contains(license.Name))
                    {
                        licensedChildAndParentOUList.Add(target);
                        // Once the target is kept, the remaining licences are not checked, so each
                        // target is added at most once by this branch.
                        break;
                    }
                    else if (license.Properties["distinguishedname"].Value.ToString().Contains(target.Name))
                        licensedChildAndParentOUList.Add(license);
                }
            }
            Tracer.LogExit();
            return licensedChildAndParentOUList;
        }

        /// <summary>
        /// Gets the directory entries from guid.
        /// </summary>
        /// <param name="guidList">Guid list.</param>
        /// <returns>List of directory entries.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static List<DirectoryEntry> GetDirectoryEntriesFromGuid(List<string> guidList)
        {
            Tracer.LogEntrace();
            List<DirectoryEntry> directoryEntryList = new List<DirectoryEntry>();
            DirectoryEntry de;
            foreach (string guid in guidList)
            {
                // Creating a DirectoryEntry does not contact the server. An unknown GUID only
                // fails when a property of the entry is first read. An empty list gives an empty
                // result.
                de = new DirectoryEntry(@"LDAP://<GUID=" + guid + ">");
                directoryEntryList.Add(de);
            }
            Tracer.LogExit();
            return directoryEntryList;
        }

        /// <summary>
        /// Gets group filter.
        /// </summary>
        /// <param name="licensedObjectGuidList">License guid list.</param>
        /// <param name="licensedType">License type.</param>
        /// <returns>filter string.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetFilter(List<string> licensedObjectGuidList, ObjectType licensedType)
        {
            Tracer.LogEntrace();
            string filter = string.Empty;
            List<DirectoryEntry> licensedEntryList = GetDirectoryEntriesFromGuid(licensedObjectGuidList);
            // The licensed entries are always treated as groups here, whatever licensedType says.
            filter = GetFilterForGroupTargetOrGroupLicense(licensedEntryList);
            Tracer.LogExit();
            return filter;
        }

       

        /// <summary>
        /// Gets the filter for group target or group license.
        /// </summary>
        /// <param name="groupEntries">Groups directory entries list.</param>
        /// <returns>filter string.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string GetFilterForGroupTargetOrGroupLicense(List<DirectoryEntry> groupEntries)
        {
            Tracer.LogEntrace();
            string filter = string.Empty;
            string filterString = string.Empty;
            string domain, primaryGroupToken;
           
            // Each group adds one AND term to an OR list. For example, two groups give
            // "(|(&...)(&...))", and no groups give "(|)".
            foreach(var deGroup in groupEntries)
            {
                domain = deGroup.Properties["distinguishedName"].Value.ToString();
                primaryGroupToken = ActiveDirectoryUtility.GetGroupID(deGroup);
                
                // Both values are escaped so that parentheses, asterisks or backslashes in a
                // distinguished name or group ID cannot change the structure of the filter.
                filterString = filterString + "(&(member=CN=" + EscapeLdapFilterValue(domain) + ",OU=" + EscapeLdapFilterValue(primaryGroupToken) + ")(objectclass=user))";
            }

            filter = "(|" + filterString + ")";
            Tracer.LogExit();
            return filter;
        }

        /// <summary>
        /// Escapes the special characters of a value used inside an LDAP filter.
        /// </summary>
        /// <param name="value">Value to escape.</param>
        /// <returns>Escaped value.</returns>
        private static string EscapeLdapFilterValue(string value)
        {
            // Null or empty input is returned unchanged.
            if (string.IsNullOrEmpty(value))
                return value;
            StringBuilder escaped = new StringBuilder();
            // Each special character becomes a backslash plus its two-digit hex code. For example,
            // "a(b)*" becomes "a\28b\29\2a".
            foreach (char c in value)
            {
                switch (c)
                {
                    // The backslash itself must be escaped, otherwise an existing backslash would
                    // be read as the start of an escape.
                    case '\\': escaped.Append(@"\5c"); break;
                    case '*': escaped.Append(@"\2a"); break;
                    case '(': escaped.Append(@"\28"); break;
                    case ')': escaped.Append(@"\29"); break;
                    case '\0': escaped.Append(@"\00"); break;
                    default: escaped.Append(c); break;
                }
            }
            return escaped.ToString();
        }
    }
}
