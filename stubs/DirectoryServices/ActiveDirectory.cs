// Stand-in for System.DirectoryServices.ActiveDirectory (Windows): Domain, Forest,
// DomainController, DirectoryContext, the schema lookups and the exceptions the program uses,
// answered over LDAP by the domain controller.
using System.Collections;
using System.Collections.Generic;
using Novell.Directory.Ldap;

namespace System.DirectoryServices.ActiveDirectory
{
    public enum DirectoryContextType { Domain = 0, Forest = 1, DirectoryServer = 2, ConfigurationSet = 3, ApplicationPartition = 4 }

    /// <summary>Which domain or server to talk to, and as whom (null user: the logged-on user).</summary>
    public class DirectoryContext
    {
        public DirectoryContext(DirectoryContextType contextType) : this(contextType, null, null, null) { }

        public DirectoryContext(DirectoryContextType contextType, string name) : this(contextType, name, null, null) { }

        public DirectoryContext(DirectoryContextType contextType, string name, string username, string password)
        {
            ContextType = contextType;
            Name = name;
            UserName = username;
            Password = password;
        }

        /// <summary>
        /// The real DirectoryContext makes ContextType, Name and UserName public and exposes no
        /// Password; in this stub all four are internal.
        /// </summary>
        internal DirectoryContextType ContextType { get; private set; }

        internal string Name { get; private set; }

        internal string UserName { get; private set; }

        internal string Password { get; private set; }

        /// <summary>The host the context names; the current domain when it names none (throws outside a domain).</summary>
        internal string Host
        {
            get
            {
                if (!string.IsNullOrEmpty(Name)) return Name;
                if (LdapSession.CurrentDomain == null)
                    throw new ActiveDirectoryOperationException("Current security context is not associated with an Active Directory domain or forest.");
                return LdapSession.CurrentDomain;
            }
        }

        /// <summary>A bound session to the context's host, or ActiveDirectoryObjectNotFoundException if it cannot be reached.</summary>
        internal LdapSession Open(Type objectType)
        {
            string host = Host;
            try
            {
                LdapSession s = LdapSession.Get(host, UserName, Password);
                var probe = s.RootDse;
                return s;
            }
            catch (Exception ex)
            {
                if (ex is ActiveDirectoryOperationException) throw;
                string what = ContextType == DirectoryContextType.DirectoryServer ? "server" : "domain";
                throw new ActiveDirectoryObjectNotFoundException("The specified " + what + " does not exist or cannot be contacted.", objectType, host);
            }
        }
    }

    /// <summary>An Active Directory domain.</summary>
    public class Domain : IDisposable
    {
        private readonly DirectoryContext context;
        private readonly string dn;

        private Domain(DirectoryContext context, string name, string dn)
        {
            this.context = context;
            Name = name;
            this.dn = dn;
        }

        /// <summary>The DNS name, such as "adc.test".</summary>
        public string Name { get; private set; }

        /// <summary>The logged-on user's domain (USERDNSDOMAIN); throws ActiveDirectoryOperationException outside a domain.</summary>
        public static Domain GetCurrentDomain()
        {
            return GetDomain(new DirectoryContext(DirectoryContextType.Domain));
        }

        /// <summary>The domain a Domain or DirectoryServer context names.</summary>
        public static Domain GetDomain(DirectoryContext context)
        {
            // This stub does not check the context type, unlike the real GetDomain, which throws
            // ArgumentException for a context that is neither Domain nor DirectoryServer.
            LdapSession s = context.Open(typeof(Domain));
            string dn = s.RootDse["defaultNamingContext"];
            return new Domain(context, LdapSession.DnsNameOf(dn), dn);
        }

        /// <summary>The domain's root object, reached through the context's domain or server.</summary>
        public DirectoryEntry GetDirectoryEntry()
        {
            return new DirectoryEntry(AdsPath.Make(context.Host, dn), context.UserName, context.Password);
        }

        public override string ToString() { return Name; }

        public void Dispose() { }
    }

    /// <summary>The forest of the logged-on user's domain.</summary>
    public class Forest
    {
        private readonly DirectoryContext context;

        private Forest(DirectoryContext context) { this.context = context; }

        public static Forest GetCurrentForest()
        {
            var ctx = new DirectoryContext(DirectoryContextType.Forest);
            ctx.Open(typeof(Forest));
            return new Forest(ctx);
        }

        /// <summary>The domains of the forest: the crossRef objects of the partitions container that stand for domains.</summary>
        public DomainCollection Domains
        {
            get
            {
                LdapSession s = LdapSession.Get(context.Host, context.UserName, context.Password);
                var list = new List<Domain>();
                foreach (LdapEntry e in s.Search("CN=Partitions," + s.RootDse["configurationNamingContext"], LdapConnection.SCOPE_ONE,
                    "(&(objectClass=crossRef)(systemFlags:1.2.840.113556.1.4.803:=2))", new[] { "dnsRoot" }, false, 0))
                    list.Add(Domain.GetDomain(new DirectoryContext(DirectoryContextType.Domain, LdapSession.Value(e, "dnsRoot"), context.UserName, context.Password)));
                return new DomainCollection(list);
            }
        }
    }

    /// <summary>
    /// The real DomainCollection adds a typed indexer, Contains, IndexOf and CopyTo; this stub has
    /// only what ReadOnlyCollectionBase gives.
    /// </summary>
    public class DomainCollection : ReadOnlyCollectionBase
    {
        internal DomainCollection(List<Domain> domains) { InnerList.AddRange(domains); }
    }

    /// <summary>A domain controller of a domain.</summary>
    public class DomainController
    {
        private readonly DirectoryContext context;

        private DomainController(DirectoryContext context, string name)
        {
            this.context = context;
            Name = name;
        }

        /// <summary>The DC's DNS host name, such as "dc1.adc.test".</summary>
        public string Name { get; private set; }

        /// <summary>The DC the domain's name leads to (the one answering it).</summary>
        public static DomainController FindOne(DirectoryContext context)
        {
            // The real FindOne takes only a Domain context, throws ArgumentException for any
            // other, and picks a controller through the DC locator; this stub checks no type and
            // takes whichever server answers the context's name.
            LdapSession s = context.Open(typeof(DomainController));
            return new DomainController(context, s.RootDse["dnsHostName"]);
        }

        /// <summary>Every DC of the domain: its computer objects flagged SERVER_TRUST_ACCOUNT.</summary>
        public static DomainControllerCollection FindAll(DirectoryContext context)
        {
            // Like FindOne, the real FindAll throws ArgumentException for a context that is not of
            // type Domain; this stub checks no type.
            LdapSession s = context.Open(typeof(DomainController));
            var list = new List<DomainController>();
            foreach (LdapEntry e in s.Search(s.RootDse["defaultNamingContext"], LdapConnection.SCOPE_SUB,
                "(&(objectCategory=computer)(userAccountControl:1.2.840.113556.1.4.803:=8192))", new[] { "dNSHostName" }, false, 0))
            {
                string host = LdapSession.Value(e, "dNSHostName");
                if (host != null) list.Add(new DomainController(context, host));
            }
            return new DomainControllerCollection(list);
        }

        /// <summary>The DC's server object in the configuration's sites (name, dNSHostName, ...).</summary>
        public DirectoryEntry GetDirectoryEntry()
        {
            LdapSession s = LdapSession.Get(Name, context.UserName, context.Password);
            string dn = s.RootDse["serverName"];
            return new DirectoryEntry(AdsPath.Make(Name, dn), context.UserName, context.Password);
        }

    }

    /// <summary>
    /// The real DomainControllerCollection adds a typed indexer, Contains, IndexOf and CopyTo; this
    /// stub has only what ReadOnlyCollectionBase gives.
    /// </summary>
    public class DomainControllerCollection : ReadOnlyCollectionBase
    {
        internal DomainControllerCollection(List<DomainController> dcs) { InnerList.AddRange(dcs); }
    }

    public enum ActiveDirectorySyntax
    {
        CaseExactString = 0, CaseIgnoreString = 1, NumericString = 2, DirectoryString = 3, OctetString = 4,
        SecurityDescriptor = 5, Int = 6, Int64 = 7, Bool = 8, Oid = 9, GeneralizedTime = 10, UtcTime = 11,
        DN = 12, DNWithBinary = 13, DNWithString = 14, Enumeration = 15, IA5String = 16, PrintableString = 17,
        Sid = 18, AccessPointDN = 19, ORName = 20, PresentationAddress = 21, ReplicaLink = 22
    }

    /// <summary>The schema of the current forest.</summary>
    public class ActiveDirectorySchema
    {
        private readonly LdapSession session;

        private ActiveDirectorySchema(LdapSession session) { this.session = session; }

        public static ActiveDirectorySchema GetCurrentSchema()
        {
            return new ActiveDirectorySchema(new DirectoryContext(DirectoryContextType.Forest).Open(typeof(ActiveDirectorySchema)));
        }

        /// <summary>An attributeSchema object by lDAPDisplayName; ActiveDirectoryObjectNotFoundException when there is none.</summary>
        public ActiveDirectorySchemaProperty FindProperty(string ldapDisplayName)
        {
            LdapSession.SchemaAttribute a;
            if (!session.Schema.TryGetValue(ldapDisplayName, out a))
                throw new ActiveDirectoryObjectNotFoundException("The object was not found.", typeof(ActiveDirectorySchemaProperty), ldapDisplayName);
            return new ActiveDirectorySchemaProperty(a);
        }
    }

    /// <summary>An attribute of the schema: its syntax (from attributeSyntax and oMSyntax) and whether it is single-valued.</summary>
    public class ActiveDirectorySchemaProperty
    {
        private readonly LdapSession.SchemaAttribute attribute;

        internal ActiveDirectorySchemaProperty(LdapSession.SchemaAttribute attribute) { this.attribute = attribute; }

        public bool IsSingleValued { get { return attribute.SingleValued; } }

        public ActiveDirectorySyntax Syntax
        {
            get
            {
                int om = attribute.OMSyntax;
                switch (attribute.AttributeSyntax)
                {
                    case "2.5.5.1": return ActiveDirectorySyntax.DN;
                    case "2.5.5.2": return ActiveDirectorySyntax.Oid;
                    case "2.5.5.3": return ActiveDirectorySyntax.CaseExactString;
                    case "2.5.5.4": return ActiveDirectorySyntax.CaseIgnoreString;
                    case "2.5.5.5": return om == 22 ? ActiveDirectorySyntax.IA5String : ActiveDirectorySyntax.PrintableString;
                    case "2.5.5.6": return ActiveDirectorySyntax.NumericString;
                    case "2.5.5.7": return ActiveDirectorySyntax.DNWithBinary;
                    case "2.5.5.8": return ActiveDirectorySyntax.Bool;
                    case "2.5.5.9": return om == 10 ? ActiveDirectorySyntax.Enumeration : ActiveDirectorySyntax.Int;
                    case "2.5.5.10": return om == 127 ? ActiveDirectorySyntax.ReplicaLink : ActiveDirectorySyntax.OctetString;
                    case "2.5.5.11": return om == 23 ? ActiveDirectorySyntax.UtcTime : ActiveDirectorySyntax.GeneralizedTime;
                    case "2.5.5.12": return ActiveDirectorySyntax.DirectoryString;
                    case "2.5.5.13": return ActiveDirectorySyntax.PresentationAddress;
                    case "2.5.5.14": return ActiveDirectorySyntax.DNWithString;
                    case "2.5.5.15": return ActiveDirectorySyntax.SecurityDescriptor;
                    case "2.5.5.16": return ActiveDirectorySyntax.Int64;
                    case "2.5.5.17": return ActiveDirectorySyntax.Sid;
                    default: return ActiveDirectorySyntax.CaseIgnoreString;
                }
            }
        }

        public override string ToString() { return attribute.Name; }
    }

    [Serializable]
    public class ActiveDirectoryObjectNotFoundException : Exception
    {
        public ActiveDirectoryObjectNotFoundException(string message, Type type, string name) : base(message)
        {
            Type = type;
            Name = name;
        }

        public Type Type { get; private set; }

        public string Name { get; private set; }
    }

    [Serializable]
    public class ActiveDirectoryOperationException : Exception
    {
        public ActiveDirectoryOperationException(string message) : base(message) { }
    }
}
