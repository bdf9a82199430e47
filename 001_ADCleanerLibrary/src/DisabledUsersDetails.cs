/*
 * Wraps one directory search result for a disabled user account and exposes its details as
 * strings. Name and mail come from the properties loaded with the result. Distinguished name,
 * change time and the Terminal Services paths instead bind to the live directory object through
 * GetDirectoryEntry. The search result is the only state and is set once in the constructor. The
 * home, profile and Terminal Services getters swallow lookup errors and return an empty string,
 * while DistinguishedName, Name and DisabledDate let errors from missing values reach the caller.
 */
using System;
using System.Text;
using System.DirectoryServices;
using ElreVan.Utilities;
using ElreVan.DirectoryServices;

namespace ADCleanerLibrary
{
    public class DisabledUsersDetails
    {
        #region private Member Variables
        /// <summary>
        /// Every property reads from this result, so the search that produced it must load cn,
        /// mail, HomeDirectory and profilepath for the cached-property getters to find values.
        /// </summary>
        private SearchResult disabledUserResult;
        #endregion

        #region constructor
        /// <summary>
        /// NoInlining keeps this constructor, and each accessor marked the same way below, as its
        /// own frame in stack traces.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DisabledUsersDetails(SearchResult searchResult)
        {
            Tracer.LogEntrace();
            disabledUserResult = searchResult;
            Tracer.LogExit();
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Reads from the bound directory object, not the search result's cache, so each call goes
        /// to the server and throws if distinguishedName has no value.
        /// </summary>
        public string DistinguishedName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return disabledUserResult.GetDirectoryEntry().Properties["distinguishedName"].Value.ToString(); }
        }

        /// <summary>
        /// Takes the first cn value from the search result with no guard, so a result without cn
        /// throws instead of returning empty text.
        /// </summary>
        public string Name
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return disabledUserResult.Properties["cn"][0].ToString(); }
        }

        public string EmailID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return DirectoryEntryUtility.GetString(disabledUserResult, "mail"); }
        }

        /// <summary>
        /// Reports whenChanged, the time of the object's latest change, as a local-time string.
        /// </summary>
        public string DisabledDate
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                Tracer.LogEntrace();
                DirectoryEntry entry = disabledUserResult.GetDirectoryEntry();
                string retValue = string.Empty;
                // RefreshCache fetches whenChanged from the server so the value is current rather
                // than whatever the bound entry already held.
                entry.RefreshCache(new string[] { "whenChanged" });
                string whenChanged = entry.Properties["whenChanged"].Value.ToString();
                // The value is turned to text and parsed back; the parsed DateTime has unspecified
                // kind, which ToLocalTime treats as UTC, so 12:00 UTC shows as 14:00 on a machine
                // at UTC+2, formatted in the current culture.
                retValue = DateTime.Parse(whenChanged).ToLocalTime().ToString();
                Tracer.LogExit(retValue);
                return retValue;
            }
        }

        public string RemoteHomefolderPath
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                Tracer.LogEntrace();
                string retValue = string.Empty;
                // A missing HomeDirectory value makes the [0] index throw; the empty catch turns
                // that into the empty string.
                try
                {
                    retValue = disabledUserResult.Properties["HomeDirectory"][0].ToString();
                }
                catch { }
                Tracer.LogExit(retValue);
                return retValue;
            }
        }

        public string RoamingProfilePath
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                Tracer.LogEntrace();
                string retValue = string.Empty;
                // Same pattern as RemoteHomefolderPath: a missing profilepath value yields an
                // empty string.
                try
                {
                    retValue = disabledUserResult.Properties["profilepath"][0].ToString();
                }
                catch { }
                Tracer.LogExit(retValue);
                return retValue;
            }
        }

        /// <summary>
        /// Exposes the bound directory object so callers can read or change attributes not wrapped
        /// by this class.
        /// </summary>
        public DirectoryEntry UserDirectoryEntry
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return disabledUserResult.GetDirectoryEntry(); }
        }

        public string TerminalHomeDirectory
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                Tracer.LogEntrace();
                string retValue = string.Empty;
                try
                {
                    // Terminal Services paths are not in the search result; the native ADSI object
                    // is cast to the IADsTSUserEx COM interface, and any failure, from the cast or
                    // an unset value, leaves the empty string.
                    TSUSEREXLib.IADsTSUserEx TSUser = (TSUSEREXLib.IADsTSUserEx)disabledUserResult.GetDirectoryEntry().NativeObject;
                    retValue = TSUser.TerminalServicesHomeDirectory;
                }
                catch { }
                Tracer.LogExit(retValue);
                return retValue;
            }
        }

        public string TerminalProfileDirectory
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                Tracer.LogEntrace();
                string retValue = string.Empty;
                try
                {
                    // Same COM route as TerminalHomeDirectory, reading the profile path instead.
                    TSUSEREXLib.IADsTSUserEx TSUser = (TSUSEREXLib.IADsTSUserEx)disabledUserResult.GetDirectoryEntry().NativeObject;
                    retValue = TSUser.TerminalServicesProfilePath;
                }
                catch { }
                Tracer.LogExit(retValue);
                return retValue;
            }
        }
        #endregion
    }
}
