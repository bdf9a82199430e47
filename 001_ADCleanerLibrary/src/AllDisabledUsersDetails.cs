/*
 * Finds user accounts under a directory object, addressed by its GUID, that are disabled and were
 * last changed at least a given number of days ago, and wraps each hit in a DisabledUsersDetails.
 */
using ElreVan.Utilities;
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;

namespace ADCleanerLibrary
{
    public class AllDisabledUsersDetails
    {
        private const int pageSize = 10000;

        /// <summary>
        /// Gets the disabled users.
        /// </summary>
        /// <returns>disabled user details.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static List<DisabledUsersDetails> GetDisabledUsers(string tag, int days)
        {
            Tracer.LogEntrace(tag, days);
            List<DisabledUsersDetails> userDetails = new List<DisabledUsersDetails>();
            DirectoryEntry de = new DirectoryEntry(@"LDAP://<GUID=" + tag + ">");
            DirectorySearcher searcher = new DirectorySearcher(de);
            // A non-zero page size makes the search paged, so results beyond one server page are
            // still returned.
            searcher.PageSize = pageSize;

            // Example: days = 30 gives a cutoff 30 days before now, written as UTC generalized
            // time.
            DateTime time = DateTime.Now.AddDays(-days);
            string specificDate = time.ToUniversalTime().ToString("yyyyMMddHHmmss.0Z");
            // The OID is the LDAP bitwise-AND matching rule; value 2 selects accounts with the
            // disabled flag set. WhenChanged<= keeps those not changed since the cutoff.
            searcher.Filter = "(&(objectCategory=user)(objectClass=user)(userAccountControl:1.2.840.113556.1.4.803:=2)(WhenChanged<=" + specificDate + "))";
            SearchResultCollection results = searcher.FindAll();
            DisabledUsersDetails adUser;
            foreach (SearchResult item in results)
            {
                adUser = new DisabledUsersDetails(item);
                userDetails.Add(adUser);
            }
            Tracer.LogExit(userDetails.Count);
            return userDetails;
        }
    }

}
