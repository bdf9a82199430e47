/*
 * Wraps Active Directory lookups over ADSI and LDAP: it builds and takes apart distinguished names
 * and LDAP paths, resolves a domain from an optional server and credentials, and lists users,
 * domain controllers, domains and object DNs through paged directory searches. The lookup methods
 * share the string helpers. GetLDAPPathFromDN and GetLDAPPathWithServer escape slashes before
 * making a path, and GetGroupID and GetDomainNameFromDN cut a DN down to its DC part through
 * GetDomainDNFromThisDN. The class keeps no state. Where a server or domain name is empty, the
 * current domain of the running account is used and the given credentials are ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using System.Security.Principal;
using System.DirectoryServices.AccountManagement;
using System.Runtime.CompilerServices;

namespace ElreVan.Utilities
{
    public class ActiveDirectoryUtility
    {
        /// <summary>
        /// Reads configurationNamingContext from the RootDSE of the default directory server and
        /// returns its first value, so a reachable domain is needed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string getConfigurationNamingContext()
        {
            DirectoryEntry rootDSE = new DirectoryEntry("LDAP://RootDSE");
            return rootDSE.Properties["configurationNamingContext"][0].ToString();
        }

        /// <summary>
        /// Returns the value of the second RDN, skipping escaped commas. For
        /// "CN=u,OU=Sales,DC=x,DC=y" the first comma is at 4, the rest is "OU=Sales,DC=x,DC=y", its
        /// comma is at 8 and its '=' at 2, so Substring(3, 5) gives "Sales". A DN with fewer than
        /// three components leaves secondCommaPosition at -1 and the Substring call throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string getParentContainerName(string distinguishedName)
        {
            int firstCommaPosition = LocateComma(distinguishedName);
            string parentDistinguishedName = distinguishedName.Substring(firstCommaPosition + 1);
            int secondCommaPosition = LocateComma(parentDistinguishedName);
            int equalSignPosition = parentDistinguishedName.IndexOf('=');
            return parentDistinguishedName.Substring(equalSignPosition + 1, (secondCommaPosition - equalSignPosition) - 1);
        }

        /// <summary>
        /// Finds the first comma not preceded by a backslash, so an escaped "\," inside a value is
        /// skipped; returns -1 when there is none.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int LocateComma(string distinguishedName)
        {
            int commaPosition = distinguishedName.IndexOf(',');
            while (commaPosition != -1)
            {
                if (commaPosition > 0 && distinguishedName[commaPosition - 1] == '\\')
                    commaPosition = distinguishedName.IndexOf(',', commaPosition + 1);
                else
                    break;
            }
            return commaPosition;
        }

        /// <summary>
        /// this functions return the Domain Distinguished Name of format : LDAP://DC=example,DC=local
        /// </summary>
        /// <param name="domainName"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDomainDN(string domainName)
        {
            Tracer.LogEntrace(domainName);
            string domainDn = string.Empty;
            string[] s;
            try
            {
                s = domainName.Split('.');
                domainDn = "LDAP://DC=" + s[0] + ",DC=" + s[1];
            }
            catch (Exception)
            {

            }
            Tracer.LogExit(domainDn);
            return domainDn;
        }

        /// <summary>
        /// Collects the distinguishedName of every object matching the LDAP filter under
        /// searchRoot, which is a DN, or under the current domain root when searchRoot is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> GetObjectDNList(string searchRoot,string filter)
        {
            Tracer.LogEntrace(searchRoot,filter);
            List<string> result = new List<string>();
            DirectoryEntry searchRootEntry;
            if(searchRoot == null)
                searchRootEntry = Domain.GetCurrentDomain().GetDirectoryEntry();
            else
                searchRootEntry = new DirectoryEntry(GetLDAPPathFromDN(searchRoot));
            DirectorySearcher ds = new DirectorySearcher(searchRootEntry, filter);
            // A non-zero PageSize makes the searcher page through results, so result sets larger
            // than the server's per-query limit come back in full.
            ds.PageSize = 10000;

            foreach (SearchResult res in ds.FindAll())
            {
                result.Add(res.Properties["distinguishedName"][0].ToString());
            }
            Tracer.LogExit();
            return result;
        }

        /// <summary>
        /// Binds to ldapPath with the given credentials and reads the bound object's
        /// distinguishedName. The bind happens when Properties is first read, so a bad path or bad
        /// credentials fail there.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDNFromLDAPPath(string ldapPath,string userName,string password)
        {
            DirectoryEntry connection = new DirectoryEntry(ldapPath,userName,password);
            return  connection.Properties["distinguishedName"][0].ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetLDAPPathWithServer(string ldapPath, string serverName, string userName, string password)
        {
            string dn = GetDNFromLDAPPath(ldapPath, userName, password);
            dn = HandleSpecialCharactersInDN(dn);
            return string.Format("LDAP://{0}/{1}", serverName, dn);
        }

        /// <summary>
        /// Returns the group's relative ID. The domain root is found from the DC part of the
        /// group's DN, and its SID plus a trailing dash is removed from the group's SID. With a
        /// domain SID "S-1-5-21-x-y-z", the group SID "S-1-5-21-x-y-z-1105" becomes "1105".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetGroupID(DirectoryEntry groupDirectoryEntry)
        {
            string groupDistinguishedName = groupDirectoryEntry.Properties["distinguishedName"][0].ToString();
            DirectoryEntry domainDirectoryEntry = new DirectoryEntry("LDAP://" + GetDomainDNFromThisDN(groupDistinguishedName));
            SecurityIdentifier domainID = new SecurityIdentifier((byte[])domainDirectoryEntry.Properties["objectSid"].Value, 0);
            SecurityIdentifier groupID = new SecurityIdentifier((byte[])groupDirectoryEntry.Properties["objectSid"].Value, 0);
            return groupID.ToString().Replace(domainID.ToString() + "-", "");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetLDAPPathFromDN(string disitinguishedName)
        {
            return "LDAP://" + HandleSpecialCharactersInDN(disitinguishedName);
        }

        /// <summary>
        /// Returns null for a null or empty DN instead of throwing; the conversion assumes every
        /// component after the first DC starts with a three-character "DC=" prefix.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDomainNameFromDN(string domainDN)
        {
            string domainName = null;
            Tracer.LogEntrace(domainDN);
            if (!string.IsNullOrEmpty(domainDN))
            {
                // The domain part starts at the first "DC=" component; each component's value
                // becomes one label of the DNS name ("CN=x,DC=adc,DC=test" gives "adc.test").
                string s = GetDomainDNFromThisDN(domainDN);
                domainName = string.Join(".", s.Split(',').Select(component => component.Substring(3)));
            }
            Tracer.LogExit(domainName);
            return domainName;
        }

        /// <summary>
        /// Resolves the domain through a DirectoryContext. An empty serverName uses the current
        /// account's domain and ignores userName and password; otherwise the named server is asked
        /// with those credentials. Returns the domain's DNS name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDomainName( string serverName, string userName, string password)
        {
            Tracer.LogEntrace(serverName, userName);
            DirectoryContext domainContext = null;
            if (String.IsNullOrEmpty(serverName))
                domainContext = new DirectoryContext(DirectoryContextType.Domain);
            else
                domainContext = new DirectoryContext(DirectoryContextType.DirectoryServer, serverName, userName, password);
            Domain targetDomain = Domain.GetDomain(domainContext);
            Tracer.LogExit(targetDomain.Name);
            return targetDomain.Name;
        }

        /// <summary>
        /// Uses the same domain resolution as GetDomainName but returns the DirectoryEntry of the
        /// domain root object, and disposing it is left to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static System.DirectoryServices.DirectoryEntry GetDomainDirectoryEntry(string serverName, string userName, string password)
        {
            
            System.DirectoryServices.DirectoryEntry domainDirectoryEntry;
            Tracer.LogEntrace(serverName, userName);
            Domain targetDomain = null;
            DirectoryContext domainContext = null;
            if(String.IsNullOrEmpty(serverName))
                domainContext = new DirectoryContext(DirectoryContextType.Domain);
            else
                domainContext = new DirectoryContext(DirectoryContextType.DirectoryServer, serverName, userName, password);
            targetDomain = Domain.GetDomain(domainContext);

            domainDirectoryEntry = targetDomain.GetDirectoryEntry();
            Tracer.LogExit(domainDirectoryEntry.Name);
            return domainDirectoryEntry;

        }

        /// <summary>
        /// Cuts the DN at the first "DC=", matched case-insensitively, so "CN=a,OU=b,DC=x,DC=y"
        /// gives "DC=x,DC=y". Null or empty input throws; a DN with no DC component makes IndexOf
        /// return -1 and Substring throw.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDomainDNFromThisDN(string distinguishedName)
        {
            string domainDN = string.Empty;
            Tracer.LogEntrace(distinguishedName);
            if (!string.IsNullOrEmpty(distinguishedName))
                domainDN = distinguishedName.Substring(distinguishedName.IndexOf("DC=", StringComparison.OrdinalIgnoreCase));
            else
                throw new Exception("distinguishedName can Not be null or Empty");
            Tracer.LogExit(domainDN);
            return domainDN;
                
        }

        /// <summary>
        /// Uses the same domain resolution as GetDomainName but returns the root's
        /// distinguishedName, such as "DC=x,DC=y", instead of its DNS name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDomainDN(string serverName, string userName, string password)
        {
            string domainDistinguishedName;
            Tracer.LogEntrace(serverName, userName);
            Domain targetDomain = null;
            DirectoryContext domainContext = null;
            if(String.IsNullOrEmpty(serverName))
                domainContext = new DirectoryContext(DirectoryContextType.Domain);
            else
                domainContext = new DirectoryContext(DirectoryContextType.DirectoryServer, serverName, userName, password);
            targetDomain = Domain.GetDomain(domainContext);
            domainDistinguishedName = targetDomain.GetDirectoryEntry().Properties["distinguishedName"].Value.ToString();
            Tracer.LogExit(domainDistinguishedName);
            return domainDistinguishedName;
        }



        /// <summary>
        /// An empty domainName uses the current domain and ignores the credentials; otherwise the
        /// named domain is located with them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> GetDomainControllerNames(string domainName,string userName, string password)
        {
            List<string> result = new List<string>();
            Domain domain = null;

            if (string.IsNullOrEmpty(domainName))
                domain = Domain.GetCurrentDomain();
            else
            {
                DirectoryContext ctx = new DirectoryContext(DirectoryContextType.Domain, domainName, userName, password);
                domain = Domain.GetDomain(ctx);
            }

            // Only the domain's controllers (computers flagged SERVER_TRUST_ACCOUNT) match, and
            // each is named by the DNS host name that binds reach it by.
            DirectorySearcher ds = new DirectorySearcher(domain.GetDirectoryEntry(), "(&(objectCategory=computer)(userAccountControl:1.2.840.113556.1.4.803:=8192))");
            ds.PageSize = 10000;
            foreach (SearchResult res in ds.FindAll())
            {
                result.Add(res.Properties["dNSHostName"][0].ToString());
            }
            return result;
        }

        /// <summary>
        /// Counts user objects in the current domain, requesting only SAMAccountName to keep each
        /// result small. Any failure, such as no reachable domain, is swallowed and -1 is returned,
        /// so callers must read -1 as unknown rather than zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetUsersCount()
        {
            Tracer.LogEntrace();
            int userCount = -1;
            try
            {
                DirectoryEntry connection = (Domain.GetCurrentDomain()).GetDirectoryEntry();
                DirectorySearcher searcher = new DirectorySearcher(connection, "(objectCategory=user)",new string[] { "SAMAccountName" });
                searcher.PageSize = 10000;
                userCount = searcher.FindAll().Count;
            }
            catch { }
            Tracer.LogExit(userCount);
            return userCount;
        }

        /// <summary>
        /// Returns account names of all users in the current domain; unlike GetUsersCount, failures
        /// here reach the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> GetUsers()
        {
            return GetAllUsers(Domain.GetCurrentDomain());
        }

        /// <summary>
        /// Returns the DNS name of every domain in the current account's forest.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> GetAllDomainsInCurrentForest()
        {
            List<string> domains = new List<string>();
            Forest f = Forest.GetCurrentForest();
            foreach (Domain d in f.Domains)
                domains.Add(d.Name);
            return domains;
        }

        /// <summary>
        /// Pages through every object with objectCategory=user under the domain root and collects
        /// the first SAMAccountName value of each.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> GetAllUsers(Domain domain)
        {
            Tracer.LogEntrace();
            List<string> users = new List<string>();
            DirectoryEntry connection = domain.GetDirectoryEntry();
            DirectorySearcher searcher = new DirectorySearcher(connection, "(objectCategory=user)", new string[]{"SAMAccountName"} );
            searcher.PageSize = 10000;
            foreach(SearchResult searchResult in searcher.FindAll())
            {
                users.Add(searchResult.Properties["SAMAccountName"][0].ToString());
            }
            Tracer.LogExit(users.Count);
            return users;
        }

        /// <summary>
        /// Escapes a value for use inside an LDAP filter by turning each of the four special
        /// characters into a backslash and its two-digit hex code, so "a*(b)" becomes
        /// "a\2A\28b\29". The backslash itself is escaped too, so a value that is already escaped
        /// is escaped again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string HandleSpecialCharacterInFilterComponent(string filterComponent)
        {
            StringBuilder s = new StringBuilder(filterComponent.Length);
            foreach (char c in filterComponent)
            {
                switch(c)
                {
                    case '(':
                        s.Append("\\28");
                        break;
                    case ')':
                        s.Append("\\29");
                        break;
                    case '*':
                        s.Append("\\2A");
                        break;
                    case '\\':
                        s.Append("\\5C");
                        break;
                    default:
                        s.Append(c.ToString());
                        break;
                }
            }
            return s.ToString();
        }

        /// <summary>
        /// Only slashes are escaped, since an ADSI path would read a slash as the separator between
        /// server and DN.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string HandleSpecialCharactersInDN(string distinguishedName)
        {
            return distinguishedName.Replace("/", "\\/");
        }

        /// <summary>
        /// Returns the value of the first RDN. The first three characters, a two-letter type and
        /// '=' such as "CN=", are dropped, and the value runs to the first unescaped comma, so
        /// "CN=a\,b,OU=x" gives "a\,b" with the escape kept. A DN with only one component leaves i
        /// at -1 and Substring throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetNameFromDN(string distinguishedName)
        {
            Tracer.LogEntrace();
            string name = string.Empty;
            string s = distinguishedName.Substring(3);
            int i = s.IndexOf(',',0);
            while (i != -1)
            {
                if (s[i - 1] == '\\')
                    i = s.IndexOf(',', i + 1);
                else
                    break;
            }
            name = s.Substring(0, i);
            Tracer.LogExit(name);
            return name;
        }


        /// <summary>
        /// Finds a user by account name in the current domain and binds to it by its DN.
        /// FindByIdentity returns null when no user matches, so an unknown name throws
        /// NullReferenceException at the DistinguishedName read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DirectoryEntry GetDirectoryEntryFromSamAccountName(string samAccountName)
        {
            PrincipalContext pc = new PrincipalContext(ContextType.Domain);
            UserPrincipal p = UserPrincipal.FindByIdentity(pc, IdentityType.SamAccountName, samAccountName);
            string userDN = p.DistinguishedName;
            string ldapPath = GetLDAPPathFromDN(userDN);
            return new DirectoryEntry(ldapPath);
        }
    }
}
