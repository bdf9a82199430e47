using System;
using System.DirectoryServices;

using ElreVan.DirectoryServices;
using ElreVan.ElreVanSystem;

using ElreVan.Utilities;


namespace ElreVan.ElreVanSystem.DirectoryServices
{
    public class MaxPasswordAge
    {
        /// <summary>
        /// Returns the password max age in days of the given policy.
        /// </summary>
        /// <param name="policyDN">The distinguured name of the policy.</param>
        /// <returns>age in days or null</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int? ForThePolicy(string policyDN)
        {
            Tracer.LogEntrace(policyDN);
            DirectoryEntry policy = new DirectoryEntry("LDAP://" + policyDN);
            //returned as days
            TimeSpan? maxAge = DirectoryEntryUtility.GetTimeSpanFromInteger8(policy, "msDS-MaximumPasswordAge");
            int? intAge = null;

            if (maxAge != null)
                intAge = maxAge.Value.Days;

            Tracer.LogExit(intAge.ToString());

            return intAge;
        }

        /// <summary>
        /// Returns the password max age in days using msDS-ResultantPSO
        /// <para>if the attribute not avaliable, tries its domain's maximum password age</para>
        /// </summary>
        /// <param name="userEntry">Set to only retrieve the DN of msDS-ResultantPSO attribute.</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int? ForUser(DirectoryEntry userEntry)
        {
            Tracer.LogEntrace(userEntry.Name);
            int? ret = null;

            try
            {
                userEntry.RefreshCache(new string[] { "msDS-ResultantPSO" });

                string policy = userEntry.Properties["msDS-ResultantPSO"][0].ToString();
                ret = ForThePolicy(policy);
            }
            catch (Exception ex)
            {
                Tracer.LogException(ex);
                string domainName =
                    userEntry.Properties["distinguishedName"][0].ToString();

                ret = ForDomain(domainName).Value;
            }

            Tracer.LogExit(ret.ToString());

            return ret;
        }

        /// <summary>
        /// Returns the password max age in days for the given domain.
        /// </summary>
        /// <param name="distinguishedName">The distingured name of the user or policy.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int? ForDomain(string distinguishedName)
        {
            int? ret = null;

            string domainDN = ActiveDirectoryUtility.GetDomainDNFromThisDN(distinguishedName);
            DirectoryEntry domainEntry =
                new DirectoryEntry(ActiveDirectoryUtility.GetLDAPPathFromDN(domainDN));

            TimeSpan? maxAge =
                DirectoryEntryUtility.GetTimeSpanFromInteger8(domainEntry, "maxPwdAge");

            if (maxAge != null)
                ret = maxAge.Value.Days;

            return ret;
        }
    }
}
