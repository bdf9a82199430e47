// Stand-in plumbing for System.DirectoryServices (Windows ADSI): who the program binds as, the
// LDAP connections to the domain controller (Novell.Directory.Ldap, from Mono), paged searches,
// ADsPath parsing, and value types taken from the directory's own schema.
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using Novell.Directory.Ldap;

namespace System.DirectoryServices
{
    /// <summary>
    /// One LDAP connection to a host, bound as one account, shared by every object that uses the
    /// same host and credentials. Each operation holds the connection's lock.
    /// </summary>
    internal sealed class LdapSession
    {
        /// <summary>The variable that holds the logged-on user's password (Windows keeps it in the logon ticket).</summary>
        internal const string PasswordVariable = "DIRECTORY_STUB_PASSWORD";
        internal const string PagedResultsOid = "1.2.840.113556.1.4.319";
        internal const string SdFlagsOid = "1.2.840.113556.1.4.801";
        internal const string TreeDeleteOid = "1.2.840.113556.1.4.805";

        private static readonly Dictionary<string, LdapSession> sessions = new Dictionary<string, LdapSession>(StringComparer.Ordinal);
        private static readonly Dictionary<string, Dictionary<string, SchemaAttribute>> schemas = new Dictionary<string, Dictionary<string, SchemaAttribute>>(StringComparer.OrdinalIgnoreCase);

        private LdapConnection connection;
        private readonly string bindDn;
        private readonly string password;
        private Dictionary<string, string> rootDse;

        /// <summary>The host name the connection was opened to.</summary>
        internal readonly string Host;

        private LdapSession(string host, string bindDn, string password)
        {
            Host = host;
            this.bindDn = bindDn;
            this.password = password;
        }

        /// <summary>The DNS name of the logged-on user's domain, or null outside a domain.</summary>
        internal static string CurrentDomain
        {
            get
            {
                string d = Environment.GetEnvironmentVariable("USERDNSDOMAIN");
                return string.IsNullOrEmpty(d) ? null : d.ToLowerInvariant();
            }
        }

        /// <summary>
        /// Returns the shared session for a host (null: the current domain) and credentials (null
        /// user: the logged-on user). Nothing is sent until the first operation.
        /// </summary>
        internal static LdapSession Get(string host, string user, string password)
        {
            if (string.IsNullOrEmpty(host)) host = CurrentDomain;
            if (host == null)
                throw new COMException("The specified domain either does not exist or could not be contacted.", unchecked((int)0x8007054B));
            string dn;
            if (string.IsNullOrEmpty(user))
            {
                dn = BindName(Environment.GetEnvironmentVariable("USERNAME"));
                password = Environment.GetEnvironmentVariable(PasswordVariable);
            }
            else
                dn = BindName(user);
            string key = host.ToLowerInvariant() + "|" + dn.ToLowerInvariant() + "|" + password;
            lock (sessions)
            {
                LdapSession s;
                if (!sessions.TryGetValue(key, out s))
                    sessions[key] = s = new LdapSession(host, dn, password ?? string.Empty);
                return s;
            }
        }

        /// <summary>
        /// Turns an account name as Windows takes it (user, DOMAIN\user, user@domain, a DN) into a
        /// name the DC binds: DOMAIN\user and user become user@dnsdomain.
        /// </summary>
        private static string BindName(string user)
        {
            if (string.IsNullOrEmpty(user)) return string.Empty;
            if (user.Contains("@") || user.Contains("=")) return user;
            string domain = CurrentDomain;
            int slash = user.IndexOf('\\');
            if (slash >= 0)
            {
                string given = user.Substring(0, slash);
                user = user.Substring(slash + 1);
                if (given.Contains(".") || domain == null || !given.Equals(Environment.GetEnvironmentVariable("USERDOMAIN"), StringComparison.OrdinalIgnoreCase))
                    domain = given;
            }
            return domain == null ? user : user + "@" + domain;
        }

        /// <summary>Tries a bind with the given account at a host, as a credential check.</summary>
        internal static bool TryBind(string host, string user, string password)
        {
            var c = new LdapConnection();
            try
            {
                c.Connect(host ?? CurrentDomain, 389);
                c.Bind(3, BindName(user), password ?? string.Empty);
                return true;
            }
            catch (LdapException)
            {
                return false;
            }
            finally
            {
                try { c.Disconnect(); } catch { }
            }
        }

        /// <summary>Runs an operation on the bound connection, reconnecting once if it dropped.</summary>
        internal T Run<T>(Func<LdapConnection, T> op)
        {
            lock (this)
            {
                for (int attempt = 0; ; attempt++)
                {
                    try
                    {
                        if (connection == null || !connection.Connected)
                        {
                            var c = new LdapConnection();
                            try
                            {
                                c.Connect(Host, 389);
                                c.Bind(3, bindDn, password);
                            }
                            catch (Exception ex)
                            {
                                try { c.Disconnect(); } catch { }
                                if (ex is LdapException) throw;
                                throw new LdapException(ex.Message, LdapException.CONNECT_ERROR, null);
                            }
                            connection = c;
                        }
                        return op(connection);
                    }
                    catch (LdapException ex)
                    {
                        if (attempt == 0 && (ex.ResultCode == LdapException.CONNECT_ERROR || ex.ResultCode == LdapException.SERVER_DOWN) && connection != null)
                        {
                            connection = null;
                            continue;
                        }
                        throw ToComException(ex);
                    }
                }
            }
        }

        /// <summary>Maps an LDAP failure to the COM error Windows' ADSI raises for it.</summary>
        internal static Exception ToComException(LdapException ex)
        {
            int hr;
            string text;
            switch (ex.ResultCode)
            {
                case LdapException.NO_SUCH_OBJECT: hr = unchecked((int)0x80072030); text = "There is no such object on the server."; break;
                case LdapException.INVALID_CREDENTIALS: hr = unchecked((int)0x8007052E); text = "The user name or password is incorrect."; break;
                case LdapException.INSUFFICIENT_ACCESS_RIGHTS: hr = unchecked((int)0x80070005); text = "Access is denied."; break;
                case LdapException.CONNECT_ERROR:
                case LdapException.SERVER_DOWN: hr = unchecked((int)0x8007203A); text = "The server is not operational."; break;
                case LdapException.ENTRY_ALREADY_EXISTS: hr = unchecked((int)0x80071392); text = "The object already exists."; break;
                case LdapException.NOT_ALLOWED_ON_NONLEAF: hr = unchecked((int)0x8007208C); text = "The operation cannot be performed because child objects exist. This operation can only be performed on a leaf object."; break;
                case LdapException.UNWILLING_TO_PERFORM: hr = unchecked((int)0x80072035); text = "The server is unwilling to process the request."; break;
                case LdapException.CONSTRAINT_VIOLATION: hr = unchecked((int)0x8007202F); text = "A constraint violation occurred."; break;
                default: hr = unchecked((int)0x80072020); text = "An operations error occurred."; break;
            }
            if (!string.IsNullOrEmpty(ex.LdapErrorMessage)) text += " (" + ex.LdapErrorMessage + ")";
            return new DirectoryServicesCOMException(text, hr, ex.ResultCode);
        }

        /// <summary>The server's RootDSE attributes (first value of each), read once.</summary>
        internal Dictionary<string, string> RootDse
        {
            get
            {
                if (rootDse == null)
                {
                    var d = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    LdapEntry e = Run(c => c.Read("", new[] { "*" }));
                    foreach (LdapAttribute a in e.getAttributeSet())
                        d[a.Name] = a.StringValue;
                    rootDse = d;
                }
                return rootDse;
            }
        }

        /// <summary>
        /// A search that collects every entry (or the first limit ones), asking in pages
        /// (paged-results control) and skipping referrals. typesOnly returns names without values.
        /// </summary>
        internal List<LdapEntry> Search(string baseDn, int scope, string filter, string[] attrs, bool typesOnly, int pageSize, int limit = 0)
        {
            var found = new List<LdapEntry>();
            byte[] cookie = new byte[0];
            // AD takes the range option in any case ("member;Range=0-1499"); Samba only lower-case.
            if (attrs != null)
                attrs = Array.ConvertAll(attrs, a => System.Text.RegularExpressions.Regex.Replace(a, ";range=", ";range=", System.Text.RegularExpressions.RegexOptions.IgnoreCase));
            if (pageSize <= 0) pageSize = 1000;
            // Windows' LDAP client takes blanks between the parts of a filter ("(& (a=1) (b=2))"),
            // Novell's parser does not: drop those after "(", ")" and an operator (values keep theirs).
            if (filter != null)
                filter = System.Text.RegularExpressions.Regex.Replace(filter, @"(?<=[()]|\(\s*[&|!])\s+", "");
            do
            {
                var controls = new List<LdapControl>();
                controls.Add(new LdapControl(PagedResultsOid, false, S(Ber.Sequence(Ber.Integer(pageSize), Ber.OctetString(cookie)))));
                controls.Add(new LdapControl(SdFlagsOid, false, S(Ber.Sequence(Ber.Integer(7)))));
                cookie = Run(c =>
                {
                    var cons = new LdapSearchConstraints();
                    cons.MaxResults = 0;
                    cons.ReferralFollowing = false;
                    cons.BatchSize = 0;
                    cons.setControls(controls.ToArray());
                    LdapSearchResults results = c.Search(baseDn, scope, string.IsNullOrEmpty(filter) ? "(objectClass=*)" : filter, attrs, typesOnly, cons);
                    while (results.hasMore())
                    {
                        try { found.Add(results.next()); }
                        catch (LdapReferralException) { }
                    }
                    byte[] next = null;
                    if (results.ResponseControls != null)
                        foreach (LdapControl rc in results.ResponseControls)
                            if (rc.ID == PagedResultsOid)
                                next = Ber.PagedCookie(B(rc.getValue()));
                    return next;
                });
            } while (cookie != null && cookie.Length > 0 && (limit <= 0 || found.Count < limit));
            return found;
        }

        /// <summary>Reads one object's attributes (null or empty: all user attributes).</summary>
        internal LdapEntry Read(string dn, string[] attrs)
        {
            List<LdapEntry> r = Search(dn, LdapConnection.SCOPE_BASE, "(objectClass=*)", attrs == null || attrs.Length == 0 ? new[] { "*" } : attrs, false, 0);
            if (r.Count == 0)
                throw new DirectoryServicesCOMException("There is no such object on the server.", unchecked((int)0x80072030), LdapException.NO_SUCH_OBJECT);
            return r[0];
        }

        /// <summary>Bytes as the LDAP library takes them (a copy).</summary>
        internal static sbyte[] S(byte[] b)
        {
            if (b == null) return null;
            var r = new sbyte[b.Length];
            Buffer.BlockCopy(b, 0, r, 0, b.Length);
            return r;
        }

        /// <summary>Bytes as the LDAP library gives them, as a real byte[] (a copy).</summary>
        internal static byte[] B(sbyte[] b)
        {
            if (b == null) return null;
            var r = new byte[b.Length];
            Buffer.BlockCopy(b, 0, r, 0, b.Length);
            return r;
        }

        // ---------------------------------------------------------------- schema and value types

        /// <summary>One attributeSchema object of the directory.</summary>
        internal sealed class SchemaAttribute
        {
            internal string Name;
            internal string AttributeSyntax;
            internal int OMSyntax;
            internal bool SingleValued;
        }

        /// <summary>The attributeSchema objects of the host's schema naming context, by lDAPDisplayName, read once per host.</summary>
        internal Dictionary<string, SchemaAttribute> Schema
        {
            get
            {
                lock (schemas)
                {
                    Dictionary<string, SchemaAttribute> d;
                    if (schemas.TryGetValue(Host, out d)) return d;
                    d = new Dictionary<string, SchemaAttribute>(StringComparer.OrdinalIgnoreCase);
                    foreach (LdapEntry e in Search(RootDse["schemaNamingContext"], LdapConnection.SCOPE_ONE, "(objectClass=attributeSchema)",
                        new[] { "lDAPDisplayName", "attributeSyntax", "oMSyntax", "isSingleValued" }, false, 1000))
                    {
                        var a = new SchemaAttribute
                        {
                            Name = Value(e, "lDAPDisplayName"),
                            AttributeSyntax = Value(e, "attributeSyntax"),
                            OMSyntax = int.Parse(Value(e, "oMSyntax") ?? "0", CultureInfo.InvariantCulture),
                            SingleValued = "TRUE".Equals(Value(e, "isSingleValued"), StringComparison.OrdinalIgnoreCase)
                        };
                        if (a.Name != null) d[a.Name] = a;
                    }
                    schemas[Host] = d;
                    return d;
                }
            }
        }

        internal static string Value(LdapEntry e, string name)
        {
            LdapAttribute a = e.getAttribute(name);
            return a == null ? null : a.StringValue;
        }

        /// <summary>
        /// The values of one returned attribute, typed as ADSI types them: Integer8 Int64,
        /// Integer/Enumeration Int32, Boolean bool, GeneralizedTime/UTCTime DateTime (UTC), octet
        /// strings, SIDs and security descriptors byte[], everything else string.
        /// </summary>
        internal object[] Convert(LdapAttribute attr)
        {
            string baseName = attr.getBaseName();
            SchemaAttribute s;
            Schema.TryGetValue(baseName, out s);
            sbyte[][] raw = attr.ByteValueArray;
            var values = new object[raw.Length];
            for (int i = 0; i < raw.Length; i++)
            {
                byte[] bytes = B(raw[i]);
                string text = Encoding.UTF8.GetString(bytes);
                object v;
                if (s == null)
                    v = text;
                else if (s.AttributeSyntax == "2.5.5.16")
                    v = long.Parse(text, CultureInfo.InvariantCulture);
                else if (s.AttributeSyntax == "2.5.5.9")
                    v = unchecked((int)long.Parse(text, CultureInfo.InvariantCulture));
                else if (s.AttributeSyntax == "2.5.5.8")
                    v = "TRUE".Equals(text, StringComparison.OrdinalIgnoreCase);
                else if (s.AttributeSyntax == "2.5.5.11")
                    v = ParseTime(text, s.OMSyntax == 23);
                else if (s.AttributeSyntax == "2.5.5.10" || s.AttributeSyntax == "2.5.5.17" || s.AttributeSyntax == "2.5.5.15")
                    v = bytes;
                else
                    v = text;
                values[i] = v;
            }
            return values;
        }

        private static DateTime ParseTime(string text, bool utcTime)
        {
            string t = text.TrimEnd('Z', 'z');
            int dot = t.IndexOf('.');
            if (dot >= 0) t = t.Substring(0, dot);
            string format = utcTime ? "yyMMddHHmmss" : "yyyyMMddHHmmss";
            return DateTime.SpecifyKind(DateTime.ParseExact(t, format, CultureInfo.InvariantCulture), DateTimeKind.Utc);
        }

        /// <summary>A value as the directory stores it (the reverse of Convert).</summary>
        internal static LdapAttribute ToLdap(string name, IEnumerable<object> values)
        {
            var a = new LdapAttribute(name);
            foreach (object v in values)
            {
                if (v == null) continue;
                byte[] b = v as byte[];
                if (b != null) { a.addValue(S(b)); continue; }
                if (v is ActiveDs.SecurityDescriptor) { a.addValue(S(((ActiveDs.SecurityDescriptorValue)v).Bytes)); continue; }
                string s;
                if (v is bool) s = (bool)v ? "TRUE" : "FALSE";
                else if (v is DateTime) s = ((DateTime)v).ToUniversalTime().ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture) + ".0Z";
                else if (v is Guid) { a.addValue(S(((Guid)v).ToByteArray())); continue; }
                else s = System.Convert.ToString(v, CultureInfo.InvariantCulture);
                a.addValue(s);
            }
            return a;
        }

        // ---------------------------------------------------------------- distinguished names

        /// <summary>The parent of a DN (empty for a top entry), honouring escaped commas.</summary>
        internal static string ParentDn(string dn)
        {
            int i = RdnEnd(dn);
            return i < 0 ? string.Empty : dn.Substring(i + 1);
        }

        /// <summary>The first RDN of a DN, such as "CN=x".</summary>
        internal static string FirstRdn(string dn)
        {
            int i = RdnEnd(dn);
            return i < 0 ? dn : dn.Substring(0, i);
        }

        private static int RdnEnd(string dn)
        {
            for (int i = 0; i < dn.Length; i++)
            {
                if (dn[i] == '\\') { i++; continue; }
                if (dn[i] == ',') return i;
            }
            return -1;
        }

        /// <summary>The DNS name of a domain DN ("DC=adc,DC=test" -> "adc.test").</summary>
        internal static string DnsNameOf(string domainDn)
        {
            var parts = new List<string>();
            foreach (string p in domainDn.Split(','))
                if (p.Trim().StartsWith("DC=", StringComparison.OrdinalIgnoreCase))
                    parts.Add(p.Trim().Substring(3));
            return string.Join(".", parts.ToArray()).ToLowerInvariant();
        }

        /// <summary>The escaped form of a value inside an LDAP filter.</summary>
        internal static string FilterValue(string v)
        {
            var sb = new StringBuilder();
            foreach (char ch in v)
            {
                if (ch == '\\' || ch == '*' || ch == '(' || ch == ')' || ch == '\0') sb.AppendFormat("\\{0:x2}", (int)ch);
                else sb.Append(ch);
            }
            return sb.ToString();
        }

        /// <summary>The escaped form of bytes inside an LDAP filter.</summary>
        internal static string FilterBytes(byte[] b)
        {
            var sb = new StringBuilder();
            foreach (byte x in b) sb.AppendFormat("\\{0:x2}", x);
            return sb.ToString();
        }
    }

    /// <summary>
    /// A parsed ADsPath: LDAP://[server[:port]/](RootDSE | DN | &lt;GUID=...&gt; | &lt;SID=...&gt;),
    /// or LDAP://[server/]schema/className.
    /// </summary>
    internal sealed class AdsPath
    {
        internal string Server;
        internal string Object;
        internal bool IsRootDse;
        internal string SchemaClass;

        internal static AdsPath Parse(string path)
        {
            if (path == null || !path.StartsWith("LDAP://", StringComparison.OrdinalIgnoreCase))
                throw new COMException("Unknown error (0x80005000)", unchecked((int)0x80005000));
            string rest = path.Substring(7);
            var p = new AdsPath();
            int slash = IndexOfUnescapedSlash(rest);
            string first = slash < 0 ? rest : rest.Substring(0, slash);
            bool schemaPath = slash >= 0 && first.Equals("schema", StringComparison.OrdinalIgnoreCase);
            if (!schemaPath && (slash >= 0 || (!first.Contains("=") && !first.StartsWith("<") && !first.Equals("RootDSE", StringComparison.OrdinalIgnoreCase))))
            {
                p.Server = first;
                int colon = p.Server.IndexOf(':');
                if (colon >= 0) p.Server = p.Server.Substring(0, colon);
                rest = slash < 0 ? string.Empty : rest.Substring(slash + 1);
            }
            if (rest.Equals("RootDSE", StringComparison.OrdinalIgnoreCase))
                p.IsRootDse = true;
            else if (rest.StartsWith("schema/", StringComparison.OrdinalIgnoreCase))
                p.SchemaClass = rest.Substring(7);
            else
                p.Object = rest.Replace("\\/", "/");
            return p;
        }

        private static int IndexOfUnescapedSlash(string s)
        {
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\') { i++; continue; }
                if (s[i] == '<') { int close = s.IndexOf('>', i); if (close > 0) i = close; continue; }
                if (s[i] == '/') return i;
            }
            return -1;
        }

        /// <summary>An ADsPath for a DN, "/" escaped as ADSI writes it.</summary>
        internal static string Make(string server, string dn)
        {
            return "LDAP://" + (string.IsNullOrEmpty(server) ? string.Empty : server + "/") + dn.Replace("/", "\\/");
        }
    }

    /// <summary>Just enough BER for the controls' values.</summary>
    internal static class Ber
    {
        private static byte[] Tlv(byte tag, byte[] content)
        {
            var b = new List<byte> { tag };
            int n = content.Length;
            if (n < 128) b.Add((byte)n);
            else if (n < 256) { b.Add(0x81); b.Add((byte)n); }
            else { b.Add(0x82); b.Add((byte)(n >> 8)); b.Add((byte)n); }
            b.AddRange(content);
            return b.ToArray();
        }

        internal static byte[] Integer(int v)
        {
            var b = new List<byte>();
            do { b.Insert(0, (byte)(v & 0xff)); v >>= 8; } while (v != 0 && v != -1);
            if ((b[0] & 0x80) != 0) b.Insert(0, 0);
            return Tlv(0x02, b.ToArray());
        }

        internal static byte[] OctetString(byte[] v) { return Tlv(0x04, v); }

        internal static byte[] Sequence(params byte[][] items)
        {
            var b = new List<byte>();
            foreach (byte[] i in items) b.AddRange(i);
            return Tlv(0x30, b.ToArray());
        }

        /// <summary>The cookie of a paged-results response value: SEQUENCE { INTEGER, OCTET STRING }.</summary>
        internal static byte[] PagedCookie(byte[] v)
        {
            if (v == null) return null;
            int pos = 0;
            ReadHeader(v, ref pos);               // sequence
            int len = ReadHeader(v, ref pos);     // integer
            pos += len;
            len = ReadHeader(v, ref pos);         // octet string
            var cookie = new byte[len];
            Array.Copy(v, pos, cookie, 0, len);
            return cookie;
        }

        private static int ReadHeader(byte[] v, ref int pos)
        {
            pos++;
            int len = v[pos++];
            if ((len & 0x80) != 0)
            {
                int count = len & 0x7f;
                len = 0;
                for (int i = 0; i < count; i++) len = (len << 8) | v[pos++];
            }
            return len;
        }
    }

    /// <summary>The exception ADSI raises for a failed directory operation.</summary>
    [Serializable]
    public class DirectoryServicesCOMException : COMException
    {
        internal DirectoryServicesCOMException(string message, int hr, int extendedError) : base(message, hr)
        {
            ExtendedError = extendedError;
        }

        /// <summary>The LDAP result code.</summary>
        public int ExtendedError { get; private set; }
    }
}
