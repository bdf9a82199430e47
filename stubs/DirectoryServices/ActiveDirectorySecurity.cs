// Stand-in for System.DirectoryServices.ActiveDirectorySecurity, ActiveDirectoryAccessRule and
// ActiveDirectoryRights (Windows): built on System.Security.AccessControl.DirectoryObjectSecurity
// from the object's binary nTSecurityDescriptor.
using System.Security.AccessControl;
using System.Security.Principal;
using Novell.Directory.Ldap;

namespace System.DirectoryServices
{
    [Flags]
    public enum ActiveDirectoryRights
    {
        CreateChild = 1, DeleteChild = 2, ListChildren = 4, Self = 8, ReadProperty = 16, WriteProperty = 32,
        DeleteTree = 64, ListObject = 128, ExtendedRight = 256, Delete = 65536, ReadControl = 131072,
        GenericExecute = 131076, GenericWrite = 131112, GenericRead = 131220, WriteDacl = 262144,
        WriteOwner = 524288, GenericAll = 983551, Synchronize = 1048576, AccessSystemSecurity = 16777216
    }

    /// <summary>An allow/deny entry of a directory object's DACL.</summary>
    public class ActiveDirectoryAccessRule : ObjectAccessRule
    {
        public ActiveDirectoryAccessRule(IdentityReference identity, ActiveDirectoryRights adRights, AccessControlType type)
            : this(identity, (int)adRights, type, Guid.Empty, false, InheritanceFlags.None, PropagationFlags.None, Guid.Empty)
        {
        }

        internal ActiveDirectoryAccessRule(IdentityReference identity, int accessMask, AccessControlType type, Guid objectType,
            bool isInherited, InheritanceFlags inheritanceFlags, PropagationFlags propagationFlags, Guid inheritedObjectType)
            : base(identity, accessMask, isInherited, inheritanceFlags, propagationFlags, objectType, inheritedObjectType, type)
        {
        }

        public ActiveDirectoryRights ActiveDirectoryRights { get { return (ActiveDirectoryRights)AccessMask; } }
    }

    /// <summary>An audit entry of a directory object's SACL.</summary>
    public class ActiveDirectoryAuditRule : ObjectAuditRule
    {
        internal ActiveDirectoryAuditRule(IdentityReference identity, int accessMask, AuditFlags flags, Guid objectType,
            bool isInherited, InheritanceFlags inheritanceFlags, PropagationFlags propagationFlags, Guid inheritedObjectType)
            : base(identity, accessMask, isInherited, inheritanceFlags, propagationFlags, objectType, inheritedObjectType, flags)
        {
        }
    }

    /// <summary>A directory object's security descriptor.</summary>
    public class ActiveDirectorySecurity : DirectoryObjectSecurity
    {
        public ActiveDirectorySecurity() { }

        /// <summary>The server whose directory names NTAccount identities (null: the current domain).</summary>
        internal string Domain;

        /// <summary>
        /// Adds an entry. An NTAccount is named in the directory (its sAMAccountName's objectSid), as
        /// Windows names it through the domain.
        /// </summary>
        public void AddAccessRule(ActiveDirectoryAccessRule rule)
        {
            // Unlike Windows, which translates an NTAccount through the system's account lookup,
            // this stub looks the name up as a sAMAccountName in the directory. A name with no
            // such directory object, such as Everyone, throws IdentityNotMappedException here even
            // though Windows maps it.
            if (rule.IdentityReference is NTAccount)
                rule = new ActiveDirectoryAccessRule(ToSid((NTAccount)rule.IdentityReference), (int)rule.ActiveDirectoryRights, rule.AccessControlType,
                    rule.ObjectType, rule.IsInherited, rule.InheritanceFlags, rule.PropagationFlags, rule.InheritedObjectType);
            base.AddAccessRule(rule);
        }

        private SecurityIdentifier ToSid(NTAccount account)
        {
            string name = account.Value;
            int slash = name.IndexOf('\\');
            // The domain part is dropped, so "OTHER\name" is searched for in the default naming
            // context of Domain's server rather than in OTHER, as Windows would.
            if (slash >= 0) name = name.Substring(slash + 1);
            LdapSession s = LdapSession.Get(Domain, null, null);
            var found = s.Search(s.RootDse["defaultNamingContext"], LdapConnection.SCOPE_SUB,
                "(sAMAccountName=" + LdapSession.FilterValue(name) + ")", new[] { "objectSid" }, false, 0, 1);
            if (found.Count == 0)
                throw new IdentityNotMappedException("Some or all identity references could not be translated.");
            return new SecurityIdentifier(LdapSession.B(found[0].getAttribute("objectSid").ByteValue), 0);
        }

        public override Type AccessRightType { get { return typeof(ActiveDirectoryRights); } }

        public override Type AccessRuleType { get { return typeof(ActiveDirectoryAccessRule); } }

        public override Type AuditRuleType { get { return typeof(ActiveDirectoryAuditRule); } }

        public override AccessRule AccessRuleFactory(IdentityReference identityReference, int accessMask, bool isInherited,
            InheritanceFlags inheritanceFlags, PropagationFlags propagationFlags, AccessControlType type)
        {
            return new ActiveDirectoryAccessRule(identityReference, accessMask, type, Guid.Empty, isInherited, inheritanceFlags, propagationFlags, Guid.Empty);
        }

        public override AccessRule AccessRuleFactory(IdentityReference identityReference, int accessMask, bool isInherited,
            InheritanceFlags inheritanceFlags, PropagationFlags propagationFlags, AccessControlType type, Guid objectGuid, Guid inheritedObjectGuid)
        {
            return new ActiveDirectoryAccessRule(identityReference, accessMask, type, objectGuid, isInherited, inheritanceFlags, propagationFlags, inheritedObjectGuid);
        }

        public override AuditRule AuditRuleFactory(IdentityReference identityReference, int accessMask, bool isInherited,
            InheritanceFlags inheritanceFlags, PropagationFlags propagationFlags, AuditFlags flags)
        {
            return new ActiveDirectoryAuditRule(identityReference, accessMask, flags, Guid.Empty, isInherited, inheritanceFlags, propagationFlags, Guid.Empty);
        }

        public override AuditRule AuditRuleFactory(IdentityReference identityReference, int accessMask, bool isInherited,
            InheritanceFlags inheritanceFlags, PropagationFlags propagationFlags, AuditFlags flags, Guid objectGuid, Guid inheritedObjectGuid)
        {
            return new ActiveDirectoryAuditRule(identityReference, accessMask, flags, objectGuid, isInherited, inheritanceFlags, propagationFlags, inheritedObjectGuid);
        }
    }
}
