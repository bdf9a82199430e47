// Stand-in for System.DirectoryServices.DirectoryEntry and its collections (Windows ADSI):
// the members the program calls, over LDAP to the domain controller.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Novell.Directory.Ldap;

namespace System.DirectoryServices
{
    /// <summary>
    /// An object of the directory addressed by an ADsPath. Binds lazily: the first read of its
    /// properties (or NativeObject) contacts the server, as ADSI does.
    /// </summary>
    public class DirectoryEntry : Component
    {
        private string path;
        private AdsPath parsedPath;
        private readonly string username;
        private readonly string password;
        private string dn;
        private PropertyCollection properties;
        private bool loaded;
        private ActiveDirectorySecurity objectSecurity;
        private bool objectSecurityChanged;

        public DirectoryEntry(string path) : this(path, null, null) { }

        public DirectoryEntry(string path, string username, string password)
        {
            this.path = path;
            this.username = username;
            this.password = password;
        }

        /// <summary>The ADsPath as given (after MoveTo, the new place).</summary>
        public string Path { get { return path; } }

        internal string Username { get { return username; } }

        internal string Password { get { return password; } }

        /// <summary>The parsed path; a malformed path fails here, at first use, as ADSI fails at bind time.</summary>
        private AdsPath Parsed
        {
            get
            {
                if (parsedPath == null) parsedPath = AdsPath.Parse(path);
                return parsedPath;
            }
        }

        /// <summary>The server the path names, or null for a serverless path.</summary>
        internal string Server { get { return Parsed.Server; } }

        internal LdapSession Session { get { return LdapSession.Get(Parsed.Server, username, password); } }

        /// <summary>The object's DN, resolving &lt;GUID=..&gt;, &lt;SID=..&gt; and a bare server path on first use.</summary>
        internal string DistinguishedName
        {
            get
            {
                if (dn == null)
                {
                    if (Parsed.IsRootDse) dn = string.Empty;
                    else if (Parsed.SchemaClass != null)
                        dn = ActiveDs.SchemaClassObject.Find(Session, Parsed.SchemaClass);
                    else if (string.IsNullOrEmpty(Parsed.Object)) dn = Session.RootDse["defaultNamingContext"];
                    else if (Parsed.Object.StartsWith("<"))
                        dn = LdapSession.Value(Session.Read(Parsed.Object, new[] { "distinguishedName" }), "distinguishedName");
                    else dn = Parsed.Object;
                }
                return dn;
            }
        }

        /// <summary>The relative name, such as "CN=x".</summary>
        public string Name { get { return LdapSession.FirstRdn(DistinguishedName); } }

        /// <summary>objectGUID.</summary>
        public Guid Guid { get { return new Guid((byte[])Properties["objectGUID"].Value); } }

        /// <summary>The most specific objectClass.</summary>
        public string SchemaClassName
        {
            get
            {
                PropertyValueCollection oc = Properties["objectClass"];
                return oc.Count == 0 ? null : (string)oc[oc.Count - 1];
            }
        }

        public DirectoryEntry Parent
        {
            get { return new DirectoryEntry(AdsPath.Make(Parsed.Server, LdapSession.ParentDn(DistinguishedName)), username, password); }
        }

        public DirectoryEntries Children { get { return new DirectoryEntries(this); } }

        /// <summary>The property cache; filled with all attributes on first use.</summary>
        public PropertyCollection Properties
        {
            get
            {
                if (!loaded) Load(null);
                return properties;
            }
        }

        /// <summary>Fills the cache with the named attributes (constructed ones too) from the server.</summary>
        public void RefreshCache(string[] propertyNames)
        {
            Load(propertyNames);
        }

        private void Load(string[] names)
        {
            LdapEntry e = Session.Read(DistinguishedName, names);
            if (properties == null) properties = new PropertyCollection();
            var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (LdapAttribute a in e.getAttributeSet())
            {
                object[] values = Session.Convert(a);
                LdapSession.SchemaAttribute s;
                if (Session.Schema.TryGetValue(a.getBaseName(), out s) && s.AttributeSyntax == "2.5.5.15")
                    for (int i = 0; i < values.Length; i++)
                        values[i] = new ActiveDs.SecurityDescriptorValue((byte[])values[i]);
                properties.Set(a.Name, values);
                seen.Add(a.Name);
            }
            if (names != null)
                foreach (string n in names)
                    if (!seen.Contains(n)) properties.Set(n, new object[0]);
            if (names == null) loaded = true;
        }

        /// <summary>Writes the changed properties (and ObjectSecurity, if set) to the server.</summary>
        public void CommitChanges()
        {
            var mods = new List<LdapModification>();
            if (properties != null)
                foreach (PropertyValueCollection pvc in properties.Changed())
                    mods.Add(new LdapModification(LdapModification.REPLACE, LdapSession.ToLdap(pvc.PropertyName, pvc.Values())));
            if (objectSecurityChanged)
                mods.Add(new LdapModification(LdapModification.REPLACE,
                    LdapSession.ToLdap("nTSecurityDescriptor", new object[] { objectSecurity.GetSecurityDescriptorBinaryForm() })));
            if (mods.Count == 0) return;
            var cons = new LdapConstraints();
            cons.setControls(new LdapControl(LdapSession.SdFlagsOid, false, LdapSession.S(Ber.Sequence(Ber.Integer(7)))));
            string target = DistinguishedName;
            Session.Run(c => { c.Modify(target, mods.ToArray(), cons); return 0; });
            if (properties != null) properties.ClearChanged();
            objectSecurityChanged = false;
        }

        /// <summary>Moves the object under another container, keeping its name.</summary>
        public void MoveTo(DirectoryEntry newParent)
        {
            string oldDn = DistinguishedName, rdn = Name, parentDn = newParent.DistinguishedName;
            Session.Run(c => { c.Rename(oldDn, rdn, parentDn, true); return 0; });
            dn = rdn + "," + parentDn;
            path = AdsPath.Make(Parsed.Server, dn);
            Parsed.Object = dn;
        }

        /// <summary>Deletes the object and everything under it (tree-delete control).</summary>
        public void DeleteTree()
        {
            string target = DistinguishedName;
            var cons = new LdapConstraints();
            cons.setControls(new LdapControl(LdapSession.TreeDeleteOid, true, null));
            Session.Run(c => { c.Delete(target, cons); return 0; });
        }

        /// <summary>The object's nTSecurityDescriptor (owner, group, DACL) as ActiveDirectorySecurity.</summary>
        public ActiveDirectorySecurity ObjectSecurity
        {
            get
            {
                if (objectSecurity == null)
                {
                    LdapEntry e = Session.Read(DistinguishedName, new[] { "nTSecurityDescriptor" });
                    LdapAttribute a = e.getAttribute("nTSecurityDescriptor");
                    var sec = new ActiveDirectorySecurity();
                    sec.Domain = Parsed.Server;
                    if (a != null)
                        sec.SetSecurityDescriptorBinaryForm(LdapSession.B(a.ByteValue), System.Security.AccessControl.AccessControlSections.Owner
                            | System.Security.AccessControl.AccessControlSections.Group | System.Security.AccessControl.AccessControlSections.Access);
                    objectSecurity = sec;
                }
                return objectSecurity;
            }
            set
            {
                objectSecurity = value;
                objectSecurityChanged = true;
            }
        }

        /// <summary>
        /// Binds (throws as ADSI does when the object or the account is not found) and returns the
        /// ADSI object: an IADsUser/IADsTSUserEx view, or IADsClass for a schema/className path.
        /// </summary>
        public object NativeObject
        {
            get
            {
                if (Parsed.SchemaClass != null)
                    return new ActiveDs.SchemaClassObject(Session, DistinguishedName);
                if (!loaded) Load(null);
                return new ActiveDs.UserObject(this);
            }
        }
    }

    /// <summary>The children one level below an entry.</summary>
    public class DirectoryEntries : IEnumerable
    {
        private readonly DirectoryEntry parent;

        internal DirectoryEntries(DirectoryEntry parent) { this.parent = parent; }

        public IEnumerator GetEnumerator()
        {
            var list = new List<DirectoryEntry>();
            foreach (LdapEntry e in parent.Session.Search(parent.DistinguishedName, LdapConnection.SCOPE_ONE, "(objectClass=*)", new[] { "1.1" }, false, 1000))
                list.Add(new DirectoryEntry(AdsPath.Make(parent.Server, e.DN), parent.Username, parent.Password));
            return list.GetEnumerator();
        }
    }

    /// <summary>An entry's property cache: one PropertyValueCollection per attribute name, names case-insensitive.</summary>
    public class PropertyCollection
    {
        private readonly Dictionary<string, PropertyValueCollection> values = new Dictionary<string, PropertyValueCollection>(StringComparer.OrdinalIgnoreCase);

        internal PropertyCollection() { }

        /// <summary>The values of an attribute; an empty collection when the object has none.</summary>
        public PropertyValueCollection this[string propertyName]
        {
            get
            {
                PropertyValueCollection v;
                if (!values.TryGetValue(propertyName, out v))
                    values[propertyName] = v = new PropertyValueCollection(propertyName);
                return v;
            }
        }

        public bool Contains(string propertyName)
        {
            PropertyValueCollection v;
            return values.TryGetValue(propertyName, out v) && v.Count > 0;
        }

        internal void Set(string name, object[] vals)
        {
            PropertyValueCollection v = this[name];
            v.Load(vals);
        }

        internal IEnumerable<PropertyValueCollection> Changed()
        {
            var l = new List<PropertyValueCollection>();
            foreach (var v in values.Values) if (v.Modified) l.Add(v);
            return l;
        }

        internal void ClearChanged()
        {
            foreach (var v in values.Values) v.Modified = false;
        }
    }

    /// <summary>The values of one attribute in an entry's cache; changes are written by CommitChanges.</summary>
    public class PropertyValueCollection : IEnumerable
    {
        private readonly List<object> list = new List<object>();

        internal PropertyValueCollection(string name) { PropertyName = name; }

        internal bool Modified;

        internal string PropertyName { get; private set; }

        public int Count { get { return list.Count; } }

        /// <summary>null without values, the value itself for one, object[] for several (as ADSI).</summary>
        public object Value
        {
            get
            {
                if (list.Count == 0) return null;
                if (list.Count == 1) return list[0];
                return list.ToArray();
            }
            set
            {
                list.Clear();
                if (value is object[]) list.AddRange((object[])value);
                else if (value != null) list.Add(value);
                Modified = true;
            }
        }

        public object this[int index] { get { return list[index]; } }

        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }

        internal IEnumerable<object> Values() { return list; }

        internal void Load(object[] values)
        {
            list.Clear();
            list.AddRange(values);
            Modified = false;
        }
    }
}
