// Stand-in for System.DirectoryServices.AccountManagement (Windows): PrincipalContext,
// UserPrincipal and ComputerPrincipal with the members the program calls, over LDAP to the
// domain controller.
using Novell.Directory.Ldap;

namespace System.DirectoryServices.AccountManagement
{
    public enum ContextType { Machine = 0, Domain = 1, ApplicationDirectory = 2 }

    public enum IdentityType { SamAccountName = 0, Name = 1, UserPrincipalName = 2, DistinguishedName = 3, Sid = 4, Guid = 5 }

    /// <summary>A domain (default: the logged-on user's) to find principals in.</summary>
    public class PrincipalContext : IDisposable
    {
        public PrincipalContext(ContextType contextType) : this(contextType, null) { }

        public PrincipalContext(ContextType contextType, string name)
        {
            // This stub accepts only Domain contexts and throws for the others, unlike the real
            // PrincipalContext, which also opens Machine and ApplicationDirectory contexts.
            if (contextType != ContextType.Domain)
                throw new NotSupportedException("Only domain contexts are available.");
            Name = string.IsNullOrEmpty(name) ? LdapSession.CurrentDomain : name;
            if (Name == null)
                throw new PrincipalServerDownException("The server could not be contacted.");
        }

        internal string Name { get; private set; }

        internal LdapSession Session { get { return LdapSession.Get(Name, null, null); } }

        /// <summary>The DNS host name of the DC that answers the context's domain.</summary>
        public string ConnectedServer { get { return Session.RootDse["dnsHostName"]; } }

        /// <summary>Whether the DC accepts a bind with this account and password.</summary>
        public bool ValidateCredentials(string userName, string password)
        {
            if (string.IsNullOrEmpty(password)) return false;
            return LdapSession.TryBind(Name, userName, password);
        }

        /// <summary>
        /// Dispose releases nothing here, unlike the real PrincipalContext, which frees the
        /// directory connections it holds.
        /// </summary>
        public void Dispose() { }
    }

    /// <summary>A directory account found by identity.</summary>
    public abstract class Principal : IDisposable
    {
        internal PrincipalContext Context;
        internal string Dn;
        private int uac;
        private bool uacChanged;

        public string DistinguishedName { get { return Dn; } }

        internal int UserAccountControl
        {
            get { return uac; }
            set { uac = value; uacChanged = true; }
        }

        /// <summary>The first object of the class that matches the identity (null if none).</summary>
        internal static T Find<T>(PrincipalContext context, string classFilter, IdentityType? type, string identity) where T : Principal, new()
        {
            string v = LdapSession.FilterValue(identity);
            string match;
            switch (type)
            {
                case IdentityType.SamAccountName: match = "(sAMAccountName=" + v + ")"; break;
                case IdentityType.Name: match = "(name=" + v + ")"; break;
                case IdentityType.UserPrincipalName: match = "(userPrincipalName=" + v + ")"; break;
                case IdentityType.DistinguishedName: match = "(distinguishedName=" + v + ")"; break;
                case IdentityType.Sid: match = "(objectSid=" + v + ")"; break;
                case IdentityType.Guid: match = "(objectGUID=" + LdapSession.FilterBytes(new Guid(identity).ToByteArray()) + ")"; break;
                default:
                    match = "(|(sAMAccountName=" + v + ")(userPrincipalName=" + v + ")(distinguishedName=" + v + ")(name=" + v + ")";
                    Guid g;
                    if (Guid.TryParse(identity, out g)) match += "(objectGUID=" + LdapSession.FilterBytes(g.ToByteArray()) + ")";
                    if (identity.StartsWith("S-1-", StringComparison.OrdinalIgnoreCase)) match += "(objectSid=" + v + ")";
                    match += ")";
                    break;
            }
            LdapSession s = context.Session;
            // Only the first match is read (size limit 1), so an identity matching several objects
            // gives one of them; the real FindByIdentity throws MultipleMatchesException in that
            // case.
            var found = s.Search(s.RootDse["defaultNamingContext"], LdapConnection.SCOPE_SUB, "(&" + classFilter + match + ")",
                new[] { "userAccountControl" }, false, 0, 1);
            if (found.Count == 0) return null;
            var p = new T();
            p.Context = context;
            p.Dn = found[0].DN;
            p.uac = int.Parse(LdapSession.Value(found[0], "userAccountControl") ?? "0");
            return p;
        }

        /// <summary>Writes the changes (userAccountControl) to the directory.</summary>
        public void Save()
        {
            // Only userAccountControl is tracked and written here, whereas the real Save persists
            // every changed property.
            if (!uacChanged) return;
            string dn = Dn;
            var mod = new LdapModification(LdapModification.REPLACE, new LdapAttribute("userAccountControl", uac.ToString()));
            Context.Session.Run(c => { c.Modify(dn, mod); return 0; });
            uacChanged = false;
        }

        public void Dispose() { }
    }

    /// <summary>A principal that can log on: Enabled is the inverse of userAccountControl's ACCOUNTDISABLE bit (2).</summary>
    public abstract class AuthenticablePrincipal : Principal
    {
        public bool? Enabled
        {
            get { return (UserAccountControl & 2) == 0; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                UserAccountControl = value.Value ? UserAccountControl & ~2 : UserAccountControl | 2;
            }
        }
    }

    public class UserPrincipal : AuthenticablePrincipal
    {
        public static UserPrincipal FindByIdentity(PrincipalContext context, string identityValue)
        {
            return Find<UserPrincipal>(context, "(objectCategory=person)(objectClass=user)", null, identityValue);
        }

        public static UserPrincipal FindByIdentity(PrincipalContext context, IdentityType identityType, string identityValue)
        {
            return Find<UserPrincipal>(context, "(objectCategory=person)(objectClass=user)", identityType, identityValue);
        }
    }

    public class ComputerPrincipal : AuthenticablePrincipal
    {
        public static ComputerPrincipal FindByIdentity(PrincipalContext context, string identityValue)
        {
            return Find<ComputerPrincipal>(context, "(objectClass=computer)", null, identityValue);
        }

        public static ComputerPrincipal FindByIdentity(PrincipalContext context, IdentityType identityType, string identityValue)
        {
            return Find<ComputerPrincipal>(context, "(objectClass=computer)", identityType, identityValue);
        }
    }

    [Serializable]
    public class PrincipalServerDownException : Exception
    {
        public PrincipalServerDownException(string message) : base(message) { }
    }
}
