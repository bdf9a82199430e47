// Stand-in for the ADSI COM interfaces the program casts DirectoryEntry.NativeObject to
// (ActiveDs.IADsUser, ActiveDs.IADsClass, TSUSEREXLib.IADsTSUserEx) and for ActiveDs'
// SecurityDescriptor/ADsSecurityUtility: plain interfaces answered from the directory over LDAP.
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Runtime.InteropServices;
using Novell.Directory.Ldap;

namespace ActiveDs
{
    /// <summary>The ADSI user object (the member the program reads).</summary>
    public interface IADsUser
    {
        /// <summary>accountExpires as a local date; 1/1/1970 when the account never expires, as ADSI gives it.</summary>
        DateTime AccountExpirationDate { get; }
    }

    /// <summary>The ADSI schema class object (the members the program reads).</summary>
    public interface IADsClass
    {
        /// <summary>object[] of the attribute names every object of the class must have.</summary>
        object MandatoryProperties { get; }

        /// <summary>object[] of the attribute names an object of the class may have.</summary>
        object OptionalProperties { get; }
    }

    /// <summary>The ADSI security descriptor object that DirectoryEntry.Properties gives for nTSecurityDescriptor.</summary>
    public interface SecurityDescriptor
    {
    }

    /// <summary>ADSI's security descriptor conversions.</summary>
    public interface ADsSecurityUtility
    {
        /// <summary>Converts a descriptor; from the SecurityDescriptor object (format 1) to raw bytes (format 2) is the one the program uses.</summary>
        object ConvertSecurityDescriptor(object varSD, int lDataFormat, int lOutFormat);
    }

    public class ADsSecurityUtilityClass : ADsSecurityUtility
    {
        public object ConvertSecurityDescriptor(object varSD, int lDataFormat, int lOutFormat)
        {
            if (lDataFormat == 1 && lOutFormat == 2)
                return ((SecurityDescriptorValue)varSD).Bytes;
            throw new NotSupportedException("Only the security descriptor object to raw bytes conversion is available.");
        }
    }

    /// <summary>nTSecurityDescriptor as it sits in a DirectoryEntry's cache.</summary>
    internal sealed class SecurityDescriptorValue : SecurityDescriptor
    {
        internal readonly byte[] Bytes;

        internal SecurityDescriptorValue(byte[] bytes) { Bytes = bytes; }
    }

    /// <summary>The ADSI object of a bound user: IADsUser and the Terminal Services extension.</summary>
    internal sealed class UserObject : IADsUser, TSUSEREXLib.IADsTSUserEx
    {
        private readonly DirectoryEntry entry;

        internal UserObject(DirectoryEntry entry) { this.entry = entry; }

        public DateTime AccountExpirationDate
        {
            get
            {
                object v = entry.Properties["accountExpires"].Value;
                if (v == null)
                    throw new COMException("The directory property cannot be found in the cache.", unchecked((int)0x8000500D));
                long ft = (long)v;
                if (ft == 0 || ft == long.MaxValue) return new DateTime(1970, 1, 1);
                return DateTime.FromFileTime(ft);
            }
        }

        public string TerminalServicesProfilePath { get { return (string)entry.Properties["msTSProfilePath"].Value ?? string.Empty; } }

        public string TerminalServicesHomeDirectory { get { return (string)entry.Properties["msTSHomeDirectory"].Value ?? string.Empty; } }
    }

    /// <summary>The ADSI object of a schema class path (LDAP://schema/className): its attributes, inherited ones included.</summary>
    internal sealed class SchemaClassObject : IADsClass
    {
        private readonly List<object> mandatory = new List<object>();
        private readonly List<object> optional = new List<object>();

        /// <summary>The classSchema object's DN for an lDAPDisplayName; throws as ADSI does when there is none.</summary>
        internal static string Find(LdapSession s, string className)
        {
            LdapEntry e = FindClass(s, className);
            if (e == null)
                throw new COMException("The directory property cannot be found in the cache.", unchecked((int)0x80005000));
            return e.DN;
        }

        private static LdapEntry FindClass(LdapSession s, string className)
        {
            var r = s.Search(s.RootDse["schemaNamingContext"], LdapConnection.SCOPE_ONE,
                "(&(objectClass=classSchema)(lDAPDisplayName=" + LdapSession.FilterValue(className) + "))",
                new[] { "lDAPDisplayName", "subClassOf", "auxiliaryClass", "systemAuxiliaryClass", "mustContain", "systemMustContain", "mayContain", "systemMayContain" },
                false, 0, 1);
            return r.Count == 0 ? null : r[0];
        }

        internal SchemaClassObject(LdapSession s, string dn)
        {
            var done = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var todo = new Queue<LdapEntry>();
            todo.Enqueue(s.Read(dn, new[] { "lDAPDisplayName", "subClassOf", "auxiliaryClass", "systemAuxiliaryClass", "mustContain", "systemMustContain", "mayContain", "systemMayContain" }));
            while (todo.Count > 0)
            {
                LdapEntry c = todo.Dequeue();
                if (!done.Add(LdapSession.Value(c, "lDAPDisplayName"))) continue;
                Collect(c, mandatory, "mustContain", "systemMustContain");
                Collect(c, optional, "mayContain", "systemMayContain");
                foreach (string link in new[] { "subClassOf", "auxiliaryClass", "systemAuxiliaryClass" })
                {
                    LdapAttribute a = c.getAttribute(link);
                    if (a == null) continue;
                    foreach (string name in a.StringValueArray)
                        if (!done.Contains(name))
                        {
                            LdapEntry next = FindClass(s, name);
                            if (next != null) todo.Enqueue(next);
                        }
                }
            }
        }

        private static void Collect(LdapEntry c, List<object> into, params string[] names)
        {
            foreach (string n in names)
            {
                LdapAttribute a = c.getAttribute(n);
                if (a == null) continue;
                foreach (string v in a.StringValueArray)
                    if (!into.Contains(v)) into.Add(v);
            }
        }

        public object MandatoryProperties { get { return mandatory.ToArray(); } }

        public object OptionalProperties { get { return optional.ToArray(); } }
    }
}

namespace TSUSEREXLib
{
    /// <summary>The Terminal Services extension of the ADSI user object (msTSProfilePath, msTSHomeDirectory).</summary>
    public interface IADsTSUserEx
    {
        string TerminalServicesProfilePath { get; }

        string TerminalServicesHomeDirectory { get; }
    }
}
