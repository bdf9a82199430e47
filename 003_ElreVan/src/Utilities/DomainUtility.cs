using System;
using System.DirectoryServices;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.DirectoryServices.ActiveDirectory;
using System.DirectoryServices.AccountManagement;
using System.Security;

using ElreVan.ElreVanSystem;
using ElreVan.DirectoryServices;

namespace ElreVan.Utilities
{
    /// <summary>
    /// Every member is static and no state is kept, so the methods can be called in any order.
    /// </summary>
    public class DomainUtility
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsADAuthenticatedUser(string userName, string domainName, string password)
        {
            Tracer.LogEntrace(userName, domainName);
            bool ret = false;

            // A null or empty password returns false before any domain contact.
            if (string.IsNullOrEmpty(password))
            {
                Tracer.LogExit(ret);
                return ret;
            }

            UserPrincipal user = null;
            PrincipalContext principalContext = new PrincipalContext(ContextType.Domain, domainName);

            try
            {
                
                ret = principalContext.ValidateCredentials(userName, password);
                Tracer.Log("First is AD Authenticated User", ret);

                if (!ret)
                {
                    Tracer.Log("this is second AD Authenticated User", new object[0]);

                    user = UserPrincipal.FindByIdentity(principalContext, IdentityType.SamAccountName, userName);

                    // The user's DN goes through HandleSpecialCharactersInDN before it is placed
                    // after the connected server's name.
                    DirectoryEntry dentry = new DirectoryEntry("LDAP://" + principalContext.ConnectedServer +
                                "/" + ActiveDirectoryUtility.HandleSpecialCharactersInDN(user.DistinguishedName),
                                domainName + @"\" + userName, password);

                    // Reading NativeObject forces the bind, and a rejected password throws here.
                    // So ret = true is reached only after a successful bind. If FindByIdentity
                    // found no user, user is null, the DistinguishedName access throws, and
                    // control moves to the catch.
                    object obj = dentry.NativeObject;

                    ret = true;

                    Tracer.Log("second is AD Authenticated User", ret);
                }
            }
            catch (Exception ex)
            {
                // The catch repeats the second step's bind with identical input. It runs both when
                // ValidateCredentials itself threw and when the second step failed.
                try
                {
                    Tracer.Log("this is third AD Authenticated User", new object[0]);

                    user = UserPrincipal.FindByIdentity(principalContext, IdentityType.SamAccountName, userName);

                    DirectoryEntry dentry = new DirectoryEntry("LDAP://" + principalContext.ConnectedServer +
                                "/" + ActiveDirectoryUtility.HandleSpecialCharactersInDN(user.DistinguishedName),
                                domainName + @"\" + userName, password);

                    object obj = dentry.NativeObject;

                    ret = true;
                }
                catch (Exception ex1)
                {
                    Tracer.LogException(ex1);
                }

                // The outer exception is logged after the retry, whatever the retry's outcome.
                Tracer.LogException(ex);
            }

            Tracer.LogExit(ret);
            return ret;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsADAuthenticatedUser(string userName, string domainName, SecureString securePassword)
        {
            // The SecureString is copied into an unmanaged BSTR and then into a managed string for
            // the string overload. The finally block zeroes and frees the BSTR even when that call
            // throws.
            IntPtr valuePtr = Marshal.SecureStringToBSTR(securePassword);
            try
            {
                string password = Marshal.PtrToStringBSTR(valuePtr);

                return IsADAuthenticatedUser(userName, domainName, password);
            }
            finally
            {
                Marshal.ZeroFreeBSTR(valuePtr);
            }
        }

        /// <summary>
        /// given a username & domainname,through NTAccount, this method finds zero or more references to the corresponding SecurityIdentifier(s).
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="domainName"></param>
        /// <param name="userDN"></param>
        /// <param name="sidSID"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void getUserDNAndSid(string userName, string domainName, out string userDN, out string sidSID)
        {
            Tracer.LogEntrace(userName, domainName);

            NTAccount ntaccount = new NTAccount(domainName, userName);
            // Translate throws when the account cannot be resolved. Nothing here catches it, so
            // the exception reaches the caller.
            SecurityIdentifier userSID = (SecurityIdentifier)ntaccount.Translate(typeof(SecurityIdentifier));

            sidSID = userSID.ToString();

            // Binding by SID lets the entry be found without knowing its DN. The DN is then read
            // from the bound entry.
            DirectoryEntry userEntry = new DirectoryEntry(@"LDAP://<SID=" + sidSID + @">");
            userDN = userEntry.Properties["distinguishedName"].Value.ToString();

            Tracer.LogExit(userDN, sidSID);
        }

        /// <summary>
        /// Returns true only when the LDAP lookup by SID succeeds. When it fails, the names come
        /// from NTAccount translation but the result stays false, so false does not mean the out
        /// values are empty.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool getUserNameAndDomainFromSid(string stringSID, out string userName, out string domainName)
        {
            Tracer.LogEntrace(stringSID);

            bool ret = false;
            try
            {
                DirectoryEntry entry = new DirectoryEntry(@"LDAP://<SID=" + stringSID + @">");
                userName = entry.Properties["sAMAccountName"][0].ToString();
                domainName = ActiveDirectoryUtility.GetDomainNameFromDN(
                    entry.Properties["distinguishedName"][0].ToString());
                ret = true;
            }
            catch (Exception)
            {
                // This Translate is not guarded, so a SID that cannot be mapped makes the whole
                // method throw.
                SecurityIdentifier secID = new SecurityIdentifier(stringSID);
                NTAccount ntaccount = (NTAccount)secID.Translate(typeof(NTAccount));

                //this may throw exception: Some or all identity references could not be translated.
                string userInfo = ntaccount.ToString();

                // The text is split at the backslash: DOMAIN\name gives domainName DOMAIN and
                // userName name. Text with no backslash, or with more than one, gives two empty
                // strings.
                string[] str = userInfo.Split('\\');
                if (str.Length == 2)
                {
                    domainName = str[0];
                    userName = str[1];
                }
                else
                {
                    domainName = string.Empty;
                    userName = string.Empty;
                }
            }

            Tracer.LogExit(domainName, userName);
            return ret;
        }

        /// <summary>
        /// Same NTAccount-to-SID translation as getUserDNAndSid, without the LDAP DN lookup.
        /// Translation failures propagate to the caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void getUserSid(string userName, string domainName, out string sidSID)
        {
            Tracer.LogEntrace(userName, domainName);

            NTAccount ntaccount = new NTAccount(domainName, userName);
            SecurityIdentifier userSID = (SecurityIdentifier)ntaccount.Translate(typeof(SecurityIdentifier));

            sidSID = userSID.ToString();

            Tracer.LogExit(sidSID);
        }

        /// <summary>
        /// ntaccount must not be null, because its Value is read for tracing before translation.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void getUserSid(NTAccount ntaccount, out string sidSID)
        {
            Tracer.LogEntrace(ntaccount.Value);

            SecurityIdentifier userSID = (SecurityIdentifier)ntaccount.Translate(typeof(SecurityIdentifier));
            sidSID = userSID.ToString();

            Tracer.LogExit(sidSID);
        }

        /// <summary>
        /// The change password next logon flag is set:
        /// We hit this when the Help Desk tech changes the password of a user in AD
        /// and checks the "User must change password on the next logon" flag or
        /// they didn't supply a password and checked the same flag in AD.
        /// We use this to flag a user who needs to change their password.
        /// The user changes their password via the ElreVan and the pwdLastSet property becomes greater than 0.
        /// </summary>        
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsChangePasswordNextLogonFlagSet(string userName, string domainName)
        {
            UserPrincipal user = null;
            PrincipalContext principalContext = new PrincipalContext(ContextType.Domain, domainName);
            // The lookup is by sAMAccountName. An unknown user leaves user null, and the next
            // statement then throws. This method catches no exceptions.
            user = UserPrincipal.FindByIdentity(principalContext, IdentityType.SamAccountName, userName);

            //cannot construct a new DirectoryEntry object! get from princiapcontext
            DirectoryEntry dentry = new DirectoryEntry("LDAP://" + principalContext.ConnectedServer +
                "/" + user.DistinguishedName);

            ElreVan.DirectoryServices.DirectoryEntryUtility.IADsLargeInteger iAdsLargeInteger =
                (ElreVan.DirectoryServices.DirectoryEntryUtility.IADsLargeInteger)dentry.Properties["pwdLastSet"].Value;

            // pwdLastSet arrives as two 32-bit halves. The high half is shifted left 32 bits and
            // the low half is added, so HighPart 2 and LowPart 5 give 8589934597. Only 0, with
            // both halves zero, returns true.
            long propertyValue = ((long)iAdsLargeInteger.HighPart << 32) + iAdsLargeInteger.LowPart;

            if (0L == propertyValue)
                return true;

            return false;
        }

        /// <summary>
        /// Finds the \\ldap\sysvol\domainName/policies path
        /// <para>also can be found using:</para>
        /// <para>DomainPolicies.GetDomainPoliciesDFSPath()</para>
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetDomainSysVolPoliciesPath()
        {
            //domain.Name does not work reliably!
            Tracer.LogEntrace();

            string name = null;
            try
            {
                // The DNS domain name ad.test would give \\ldap\sysvol\ad.test\policies. If
                // reading it throws, the message is logged and null is returned.
                name = string.Format(@"\\ldap\sysvol\{0}\policies",
                                 ADSystemInfo.GetInstance().DomainDNSName);
            }
            catch (Exception ex)
            {
                Tracer.Log(ex.Message);
            }

            Tracer.LogExit(name);
            return name;
        }

        /// <summary>
        /// Compares this machine's name, ignoring case, with the name attribute of the single
        /// controller that GetDomainControllerName finds. When the domain has several controllers,
        /// only that one is checked. Lookup failures propagate.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsThisDomainController()
        {
            Tracer.LogEntrace();

            bool ret = false;
            ret = Environment.MachineName.Equals(GetDomainControllerName(), StringComparison.InvariantCultureIgnoreCase);

            Tracer.LogExit(ret);
            return ret;
        }

        /// <summary>
        /// Is the specified user a member of Domain Admins group for the current domain?
        /// </summary>
        /// <param name="userDistinguishedName"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsMemberOfDomainAdmin(string userDistinguishedName)
        {
            Tracer.LogEntrace(userDistinguishedName);

            bool ret = false;

            // The current domain's objectSid bytes, read from offset 0, are combined with the
            // well-known Domain Admins type to build the group's SID. The group is then bound by
            // that SID, so its display name does not matter.
            SecurityIdentifier domainSid =
                new SecurityIdentifier((byte[])Domain.GetCurrentDomain().GetDirectoryEntry().Properties["objectSid"].Value, 0);
            SecurityIdentifier domainAdminsSid =
                new SecurityIdentifier(WellKnownSidType.AccountDomainAdminsSid, domainSid);

            DirectoryEntry dEntry = new DirectoryEntry(@"LDAP://<SID=" + domainAdminsSid.Value + @">");

            // Only DNs in the group's member attribute are compared, ignoring case. Nested groups
            // are not expanded, and the loop stops at the first match.
            foreach (string admUserDN in dEntry.Properties["member"])
                if (admUserDN.Equals(userDistinguishedName, StringComparison.InvariantCultureIgnoreCase))
                {
                    ret = true;
                    break;
                }

            Tracer.LogExit(ret);
            return ret;
        }

        /// <summary>
        /// Is the specified user a member of Domain Admins group for the provided domain?
        /// </summary>
        /// <param name="userDistinguishedName"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsMemberOfDomainAdmin(string userDistinguishedName, string domainName)
        {
            Tracer.LogEntrace(userDistinguishedName);

            bool ret = false;

            DirectoryContext domContext =
                new DirectoryContext(DirectoryContextType.Domain, domainName);
            // Same check as the other overload, but the domain is located from domainName. Putting
            // domainName before the SID in the bind path directs the lookup to that domain.
            DirectoryEntry domainRootEntry = Domain.GetDomain(domContext).GetDirectoryEntry();

            SecurityIdentifier domainSid =
                new SecurityIdentifier((byte[])domainRootEntry.Properties["objectSid"].Value, 0);
            SecurityIdentifier domainAdminsSid =
                new SecurityIdentifier(WellKnownSidType.AccountDomainAdminsSid, domainSid);

            DirectoryEntry dEntry = new DirectoryEntry("LDAP://" + domainName + @"/<SID=" + domainAdminsSid.Value + @">");

            foreach (string admUserDN in dEntry.Properties["member"])
                if (admUserDN.Equals(userDistinguishedName, StringComparison.InvariantCultureIgnoreCase))
                {
                    ret = true;
                    break;
                }

            Tracer.LogExit(ret);
            return ret;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetUserDNFromUserName(string userName, string domainName)
        {
            Tracer.LogEntrace(userName, domainName);

            string ret = string.Empty;

            try
            {
                // Any failure is swallowed and string.Empty is returned. This includes an unknown
                // user, where FindByIdentity returns null and DistinguishedName then throws.
                PrincipalContext principalContext = new PrincipalContext(ContextType.Domain, domainName);
                UserPrincipal user = UserPrincipal.FindByIdentity(principalContext, IdentityType.SamAccountName, userName);
                ret = user.DistinguishedName;
            }
            catch (Exception)
            {
            }

            Tracer.LogExit(ret);
            return ret;
        }

        // <summary>
        // Returns the full name of the domain controller in the current domain.
        // </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetDomainControllerName()
        {
            Tracer.LogEntrace();

            DomainController controller;
            DirectoryContext context;

            // Get the domain controller information.
            context = new DirectoryContext(DirectoryContextType.Domain);
            // A Domain context with no name targets the domain of the current security context.
            // FindOne throws if no controller is found, and nothing here catches it.
            controller = DomainController.FindOne(context);

            string name = controller.GetDirectoryEntry().Properties["name"].Value.ToString();

            Tracer.LogExit(name);
            return name;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsDomainReachable()
        {
            bool ret = true;
            Tracer.LogEntrace();

            // Reachability rests only on whether reading DomainDNSName throws. The value itself is
            // discarded, and any exception gives false.
            try
            {
                string domainName = ADSystemInfo.GetInstance().DomainDNSName;
            }
            catch
            {
                ret = false;
            }

            Tracer.LogExit(ret);
            return ret;
        }
    }
}
