/*
 * Wraps one Active Directory object and exposes its attributes as typed, read-only properties. The
 * object comes either from a search result handed to the constructor or from a DirectoryEntry
 * opened on first use from an LDAP path. Every attribute property reads through the searchResult
 * getter and converts the raw value with a DirectoryEntryUtility or ActiveDirectoryUtility helper.
 * Values are fetched again on each read; only the ping status is cached. ComputerWrapper adds
 * computer attributes, derived text such as inactive days and expiry, token group text from
 * ReportDataProcesser, and a one-time network reachability check.
 */
using System;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.Net.NetworkInformation;
using System.Security.Principal;
using System.Text;
using ElreVan.Utilities;
using ElreVan.DirectoryServices;

namespace ADCleaner
{
    /// <summary>
    /// Base having full ADObject properties
    /// </summary>
    public class TopWrapper
    {
        /// <summary>
        /// LDAP path used only when no search result object was supplied. The searchResult getter
        /// opens a DirectoryEntry on it at the first attribute read.
        /// </summary>
        protected string ldapPath;

        /// <summary>
        /// Backing object for every attribute read: either what the object constructor received or
        /// a DirectoryEntry created lazily from ldapPath. It is passed as a plain object to the
        /// DirectoryEntryUtility helpers, so both kinds of source go through the same calls.
        /// </summary>
        protected object sr;

        /// <summary>
        /// Binds lazily. When sr is null (the path constructor was used), the first access creates
        /// a DirectoryEntry from ldapPath and stores it in sr, so later property reads reuse that
        /// entry instead of binding again.
        /// </summary>
        public object searchResult
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (sr == null)
                    sr = new DirectoryEntry(ldapPath);
                return sr;
            }
        }

        /// <summary>
        /// Returns the wrapper instance itself as a property value.
        /// </summary>
        public object This
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            { return this; }
        }

        private bool h;

        /// <summary>
        /// Plain read/write flag stored in h; nothing in this class reads or sets it.
        /// </summary>
        public bool Column1
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return h; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { h = value; }
        }

        #region Constructors

        /// <summary>
        /// Wraps a result that was already fetched. ldapPath stays null, so the supplied object is
        /// the only source of attribute values.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TopWrapper(object searchResult)
        {
            sr = searchResult;
        }

        /// <summary>
        /// Only stores the path; no directory call happens until a property first reads through
        /// searchResult.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TopWrapper(string ldapPath)
        {
            this.ldapPath = ldapPath;
        }
        #endregion Constructors

        #region Properties

        public string DistinguishedName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return DirectoryEntryUtility.GetString(searchResult, "distinguishedName"); }
        }

        public string DomainName
        {
            // Derived in two steps from DistinguishedName: the object's DN is first reduced to its
            // domain DN, then that DN is turned into a domain name. Nothing is cached, so each
            // read fetches distinguishedName again.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ActiveDirectoryUtility.GetDomainNameFromDN(ActiveDirectoryUtility.GetDomainDNFromThisDN(DistinguishedName)); }
        }

        /// <summary>
        /// When the account created
        /// </summary>
        public DateTime? WhenCreated
        {
            // whenCreated is read as generalized time and passed through GetLocalTime before it is
            // returned.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return DirectoryEntryUtility.GetLocalTime(DirectoryEntryUtility.GetGeneralizedTime(searchResult, "whenCreated")); }
        }

        /// <summary>
        /// When the info has been changed
        /// </summary>
        public DateTime? WhenChanged
        {
            // Same generalized-time to local-time conversion as WhenCreated, applied to
            // whenChanged.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return DirectoryEntryUtility.GetLocalTime(DirectoryEntryUtility.GetGeneralizedTime(searchResult, "whenChanged")); }
        }

        public SecurityIdentifier SID
        {
            // objectSid comes back from the helper already converted to a SecurityIdentifier.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return DirectoryEntryUtility.GetSID(searchResult, "objectSid"); }
        }

        public string ObjectClass
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return DirectoryEntryUtility.GetOID(searchResult, "objectClass"); }
        }

        public Guid? ObjectGUID
        {
            // The objectGUID octet string is converted to a nullable Guid by the helper.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return DirectoryEntryUtility.GetOctetString(searchResult, "objectGUID"); }
        }

        public virtual string Name
        {
            // Virtual, so a subclass can supply the name differently. The base reads the name
            // attribute.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return DirectoryEntryUtility.GetString(searchResult, "name"); }
        }

        #endregion Properties
    }

    /// <summary>
    /// Computer AD Object
    /// </summary>
    public class ComputerWrapper : TopWrapper
    {
        #region Constructors

        /// <summary>
        /// Accepts only a SearchResult, which binds to the object constructor of TopWrapper.
        /// Computer wrappers therefore never use the lazy LDAP path.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ComputerWrapper(SearchResult searchResult)
            : base(searchResult) { }
        #endregion End of Constructors

        #region Properties

        /// <summary>
        /// This property contains the SAMAccountName of the Computer
        /// </summary>
        public string SAMAccountName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return DirectoryEntryUtility.GetString(searchResult, "sAMAccountName"); }
        }

        /// <summary>
        /// This property contains the userAccountControl of the Computer
        /// </summary>
        public int? UserAccountControl
        {
            // Raw userAccountControl bit field as a nullable int. The bit checks behind Disabled
            // and TrustedForDelegation are done separately by GetAccountControlStatus.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return DirectoryEntryUtility.GetInteger(searchResult, "userAccountControl"); }
        }

        /// <summary>
        /// This property contains the Last Logon TimeStamp of the Computer
        /// </summary>
        public DateTime? LastLogonTimeStamp
        {
            // lastLogonTimeStamp is a large-integer (Integer8) value. It is converted to a
            // DateTime, with false passed as the helper's flag, then shifted to local time.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return DirectoryEntryUtility.GetLocalTime(DirectoryEntryUtility.GetDateTimeFromInterger8(searchResult, "lastLogonTimeStamp", false)); }
        }

        /// <summary>
        /// This property contains the Inactive Days of the Computer
        /// </summary>
        public string InactiveDays
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                Tracer.LogEntrace();
                string inactiveDays = string.Empty;
                // Whole days between DateTime.Now and LastLogon, not LastLogonTimeStamp. For
                // example, a LastLogon 10 days and 5 hours ago gives TimeSpan.Days = 10, so the
                // result is "10". With no LastLogon value the result is an empty string, so
                // callers that sort or parse this column must expect "".
                if (LastLogon.HasValue)
                    inactiveDays = DateTime.Now.Subtract(LastLogon.Value).Days.ToString();

                Tracer.LogExit(inactiveDays);
                return inactiveDays;
            }
        }

        /// <summary>
        /// This property contains the Account Expiry Date of the Computer
        /// </summary>
        public string AccountExpiryDate
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                Tracer.LogEntrace();
                // accountExpires is read with true as the helper's flag. Any value is formatted
                // with ToShortDateString, so the output follows the current culture. With no
                // value, the fixed sentence below is returned instead of a date.
                DateTime? accountExpiryDate = DirectoryEntryUtility.GetLocalTime(DirectoryEntryUtility.GetDateTimeFromInterger8(searchResult, "accountExpires", true));
                if (accountExpiryDate.HasValue)
                {
                    Tracer.LogExit(accountExpiryDate.Value.ToShortDateString());
                    return accountExpiryDate.Value.ToShortDateString();
                }

                Tracer.LogExit("Account Expiry Date Not Set");
                return "Account will never expire";
            }
        }

        /// <summary>
        /// This property returns whether the Computer is trusted for delegation or not
        /// </summary>
        public bool? TrustedForDelegation
        {
            // Delegation flag as reported by GetAccountControlStatus. It stays nullable when the
            // status cannot be determined.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return DirectoryEntryUtility.GetAccountControlStatus(searchResult, AccountControlStatusType.TrustedForDelegation); }
        }

        /// <summary>
        /// This property returns whether the Computer is userAccountControl Disabled
        /// </summary>
        public bool? Disabled
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                bool? enabled = DirectoryEntryUtility.GetAccountControlStatus(searchResult, AccountControlStatusType.AccountEnabled);
                // Inverts the AccountEnabled status: enabled true gives false, and enabled false
                // gives true. An unknown (null) status stays null rather than defaulting to either
                // state.
                return enabled.HasValue ? !enabled.Value : new bool?();
            }
        }

        /// <summary>
        /// This property contains the lastLogon of the Computer
        /// </summary>
        public DateTime? LastLogon
        {
            // lastLogon is read the same way as lastLogonTimeStamp. This is the value InactiveDays
            // counts from.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return DirectoryEntryUtility.GetLocalTime(DirectoryEntryUtility.GetDateTimeFromInterger8(searchResult, "lastLogon", false)); }
        }

        /// <summary>
        /// This property contains the TokenGroups of the Computer
        /// </summary>
        public string TokenGroups
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ReportDataProcesser.ProcessTokenAttributes("TokenGroups", searchResult); }
        }

        /// <summary>
        /// This property contains the Token Groups Global And Universal of the Computer
        /// </summary>
        public string TokenGroupsGlobalAndUniversal
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ReportDataProcesser.ProcessTokenAttributes("TokenGroupsGlobalAndUniversal", searchResult); }
        }

        /// <summary>
        /// This property contains the Token Groups No GC Acceptable of the Computer
        /// </summary>
        public string TokenGroupsNoGCAcceptable
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return ReportDataProcesser.ProcessTokenAttributes("tokenGroupsNoGCAcceptable", searchResult); }
        }

        /// <summary>
        /// Ping status of the computer
        /// </summary>
        private string pingStatus;

        /// <summary>
        /// Pings once per wrapper. The first read sends a single ICMP echo to dnsHostName and
        /// stores the text in pingStatus. Later reads return the stored text, so a failed ping is
        /// also kept for the object's lifetime.
        /// </summary>
        public string PingStatus
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                Tracer.LogEntrace();
                if (pingStatus == null)
                {
                    string machineName = DirectoryEntryUtility.GetString(searchResult, "dnsHostName");
                    // Set before the attempt, so an exception or any non-success reply leaves this
                    // text in place.
                    pingStatus = "Can Not Ping";

                    Ping pingSender = new Ping();
                    PingOptions options = new PingOptions();
                    options.DontFragment = true;

                    string data = "PINGSENDER";
                    byte[] buffer = Encoding.ASCII.GetBytes(data);
                    // Milliseconds allowed for the reply. A host slower than 120 ms is reported as
                    // not pingable.
                    int timeout = 120;

                    try
                    {
                        // Blocks the calling thread until a reply arrives or the timeout passes. A
                        // null or unresolvable dnsHostName makes Send throw, which the catch below
                        // handles.
                        PingReply reply = pingSender.Send(machineName, timeout, buffer, options);

                        if (reply.Status == IPStatus.Success)
                            pingStatus = "Can be Pinged";
                    }
                    catch (Exception exc)
                    {
                        // The exception is only logged; the property still returns the default
                        // text.
                        Tracer.LogException(exc);
                    }
                }

                Tracer.LogExit(pingStatus);
                return pingStatus;
            }
        }

        /// <summary>
        /// Variable which holds the TrueLastLogon of the Computer
        /// </summary>
        public DateTime? TrueLastLogon = null;

        #endregion End of Properties
    }

}
