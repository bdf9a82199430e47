/*
 * Exposes one directory user object as typed, display-ready properties read from the searchResult
 * held by the base TopWrapper. Each property reads one or more attributes through helper methods
 * on searchResult: integer and multi-value string reads, account control flag checks through
 * GetAccountControlStatus, and Integer8 timestamps converted to local time. Many return nullable
 * values so that an absent attribute shows as empty. The POP3, IMAP, MAPI and OWA flags instead
 * default to true when nothing in their attribute says otherwise. LastLogon can be overridden by
 * the public TrueLastLogon field, and InactiveDays is computed from LastLogon, so setting that
 * field changes both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.DirectoryServices;
using System.Runtime.CompilerServices;
using ElreVan.Utilities;
using ElreVan.DirectoryServices;

namespace ADCleaner
{
    public class UserWrapper : TopWrapper
    {
        /// <summary>
        /// When set, this value replaces the lastLogon attribute in LastLogon and so also drives
        /// InactiveDays; null means the attribute is used.
        /// </summary>
        public DateTime? TrueLastLogon = null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UserWrapper(object searchResult)
            : base(searchResult)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UserWrapper(string ldapPath)
            : base(ldapPath)
        {
        }

        public string SAMAccountName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return searchResult.GetString("sAMAccountName");
            }
        }

        public string InactiveDays
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                Tracer.LogEntrace();
                // Returned as text so that an unknown last logon shows as an empty string instead
                // of a number.
                string inactiveDays = string.Empty;

                if (LastLogon != null)
                {
                    // Days counts whole days and drops the rest, so a logon 10 days and 20 hours
                    // ago gives "10"; the local clock is used, matching the local time that
                    // LastLogon returns.
                    inactiveDays = DateTime.Now.Subtract(LastLogon.Value).Days.ToString();
                }

                Tracer.LogExit(inactiveDays);
                return inactiveDays;
            }
        }

        public int? KeepDeletedItemForDays
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                Tracer.LogEntrace();
                // A value is produced only when garbageCollPeriod is greater than zero; otherwise
                // the result is null.
                if (searchResult.GetInteger("garbageCollPeriod") > 0)
                {
                    int? x = searchResult.GetInteger("tombstoneLifetime");

                    // A missing tombstoneLifetime gives 14; otherwise the stored value is divided
                    // by 86400 with integer division, so 1209600 gives 14 and any remainder is
                    // dropped.
                    if (x == null)
                    {
                        Tracer.LogExit();
                        return 14;
                    }
                    Tracer.LogExit(x);
                    return x / 86400;
                }
                Tracer.LogExit();
                return null;
            }
        }

        public bool? DontDeleteItemUntilBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                Tracer.LogEntrace();
                // Three states: null when systemFlags is absent, true only for the exact value 3,
                // and false for any other value such as 1 or 7.
                int? operation = searchResult.GetInteger("systemFlags");

                if (operation != null)
                {
                    if (operation == 3)
                    {
                        Tracer.LogExit(true);
                        return true;
                    }

                    Tracer.LogExit(false);
                    return false;
                }

                Tracer.LogExit(null);
                return null;
            }
        }

        public bool POP3Enabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                Tracer.LogEntrace();
                // Lines are matched case-insensitively, and the first line containing "pop" that
                // also contains "0:1" or "0:0" decides, with "0:1" checked first so a line holding
                // both gives true. A pop line with neither pattern is skipped, and when no line
                // decides, or there are no lines, the account counts as enabled.
                List<string> protocols = searchResult.GetMultiString("protocolSettings");

                foreach (string line in protocols)
                {
                    if (line.ToLower().Contains("pop"))
                    {
                        if (line.ToLower().Contains("0:1"))
                        {
                            Tracer.LogExit(true);
                            return true;
                        }
                        else if (line.ToLower().Contains("0:0"))
                        {
                            Tracer.LogExit(false);
                            return false;
                        }
                    }
                }

                Tracer.LogExit(true);
                return true;
            }
        }

        public bool IMPA4Enabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                Tracer.LogEntrace();
                // Follows the same rules as POP3Enabled but matches lines containing "imap".
                List<string> protocols = searchResult.GetMultiString("protocolSettings");

                foreach (string line in protocols)
                {
                    if (line.ToLower().Contains("imap"))
                    {
                        if (line.ToLower().Contains("0:1"))
                        {
                            Tracer.LogExit(true);
                            return true;
                        }
                        else if (line.ToLower().Contains("0:0"))
                        {
                            Tracer.LogExit(false);
                            return false;
                        }
                    }
                }

                Tracer.LogExit(true);
                return true;
            }
        }

        public bool MAPIEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                Tracer.LogEntrace();
                // Follows the same rules as POP3Enabled but matches lines containing "mapi".
                List<string> protocols = searchResult.GetMultiString("protocolSettings");

                foreach (string line in protocols)
                {
                    if (line.ToLower().Contains("mapi"))
                    {
                        if (line.ToLower().Contains("0:1"))
                        {
                            Tracer.LogExit(true);
                            return true;
                        }
                        else if (line.ToLower().Contains("0:0"))
                        {
                            Tracer.LogExit(false);
                            return false;
                        }
                    }
                }

                Tracer.LogExit(true);
                return true;
            }
        }

        public bool OWAEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                Tracer.LogEntrace();
                // Both switches start enabled and every matching line can set one of them, so a
                // later line overrides an earlier one. The result is true only when neither switch
                // ended up false, which includes an empty attribute. A line matching several
                // patterns only affects the first in the if-else order.
                List<string> features = searchResult.GetMultiString("msExchRecipientDisplayType");
                bool HTTPEnabled = true;
                bool OfflineAccessEnabled = true;

                foreach (string line in features)
                {
                    if (line.ToLower().Contains("enabledhttpprotocol::true"))
                        HTTPEnabled = true;
                    else if (line.ToLower().Contains("enabledhttpprotocol::false"))
                        HTTPEnabled = false;
                    else if (line.ToLower().Contains("offlineaccessenabled::true"))
                        OfflineAccessEnabled = true;
                    else if (line.ToLower().Contains("offlineaccessenabled::false"))
                        OfflineAccessEnabled = false;
                }

                if (!HTTPEnabled || !OfflineAccessEnabled)
                {
                    Tracer.LogExit(false);
                    return false;
                }

                Tracer.LogExit(true);
                return true;
            }
        }

        public bool? Disabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Inverts the enabled flag but keeps null, so an unknown status stays unknown
                // instead of reading as disabled.
                bool? x = searchResult.GetAccountControlStatus(AccountControlStatusType.Enabled);

                return x == null ? null : (bool?)!x.Value;
            }
        }

        public bool? AllowReversiblePasswordEncryption
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return searchResult.GetAccountControlStatus(AccountControlStatusType.AllowReversiblePasswordEncryption);
            }
        }

        public bool? DelegationPermitted
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return searchResult.GetAccountControlStatus(AccountControlStatusType.DelegationPermitted);
            }
        }

        public bool? PasswordNeverExpires
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return searchResult.GetAccountControlStatus(AccountControlStatusType.DontExpirePassword);
            }
        }

        public bool? PasswordNotRequired
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return searchResult.GetAccountControlStatus(AccountControlStatusType.PasswordNotRequired);
            }
        }

        public bool? SmartcardLogonRequired
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return searchResult.GetAccountControlStatus(AccountControlStatusType.SmartcardLogonRequired);
            }
        }

        public bool? UserCannotChangePassword
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return searchResult.GetAccountControlStatus(AccountControlStatusType.PasswordCanNotChange);
            }
        }

        /// <summary>
        /// The three token group properties differ only in the attribute name handed to
        /// ReportDataProcesser, which turns it into one string.
        /// </summary>
        public string TokenGroups
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ReportDataProcesser.ProcessTokenAttributes("tokenGroups", searchResult);
            }
        }

        public string TokenGroupsGlobalAndUniversal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ReportDataProcesser.ProcessTokenAttributes("tokenGroupsGlobalAndUniversal", searchResult);
            }
        }

        public string TokenGroupsNoGCAcceptable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ReportDataProcesser.ProcessTokenAttributes("tokenGroupsNoGCAcceptable", searchResult);
            }
        }

        public DateTime? LastLogon
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The override is checked first; only when it is null is the lastLogon attribute
                // read and converted to local time.
                if (TrueLastLogon != null)
                    return TrueLastLogon.Value;

                return searchResult.GetDateTimeFromInterger8("lastLogon", false).GetLocalTime();
            }
        }

        public DateTime? LastLogonTimeStamp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return searchResult.GetDateTimeFromInterger8("lastLogonTimestamp", false).GetLocalTime();
            }
        }

        public DateTime? LastBadPasswordAttempt
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return searchResult.GetDateTimeFromInterger8("badPasswordTime", false).GetLocalTime();
            }
        }

        public DateTime? PasswordLastSet
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return searchResult.GetDateTimeFromInterger8("pwdLastSet", false).GetLocalTime();
            }
        }

        public DateTime? AccountLockoutTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // lockoutTime and accountExpires pass true as the second argument to
                // GetDateTimeFromInterger8, while the other timestamps pass false.
                return searchResult.GetDateTimeFromInterger8("lockoutTime", true).GetLocalTime();
            }
        }

        public string AccountExpiryDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                Tracer.LogEntrace();

                // When no date comes back the text "Never" is returned. Otherwise the date is
                // shown in the current culture's short date format without the time.
                DateTime? ret = searchResult.GetDateTimeFromInterger8("accountExpires", true).GetLocalTime();

                if (ret != null)
                {
                    Tracer.LogExit();
                    return ret.Value.ToShortDateString();
                }

                Tracer.LogExit();
                return "Never";
            }
        }

        public int? BadLogonCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return searchResult.GetInteger("badPwdCount");
            }
        }
    }
}
