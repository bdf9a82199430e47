/*
 * Reads Active Directory attribute values from either a DirectoryEntry or a SearchResult, converts
 * them to .NET types or display strings, and collects a user's group memberships. Most readers
 * come in threes: an object overload routes by runtime type to a DirectoryEntry or a SearchResult
 * overload, and that overload takes the named property's first value or returns null or empty when
 * there is none. Large-integer attributes arrive either as a boxed Int64 or as a COM object with
 * HighPart and LowPart; the halves are joined into one 64-bit file time or interval before
 * conversion. GetActiveDirectoryValueAsString looks up each attribute's schema syntax once, caches
 * it in two static dictionaries, and picks a formatting path from that syntax and from whether the
 * attribute is single-valued. The membership methods find the user by sAMAccountName, add the
 * primary group from its SID, then follow memberOf links, directly or recursively, into one
 * dictionary keyed by group GUID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.DirectoryServices;
using System.Security.Principal;
using ElreVan.Utilities;

namespace ElreVan.DirectoryServices
{
    public static class DirectoryEntryUtility
    {
        /// <summary>
        /// Cache from lower-cased attribute name to its schema property.
        /// GetActiveDirectoryValueAsString fills it on demand, so each name is looked up in the
        /// schema once per process. It is created together with attributeSchemaSyntaxDict on first
        /// use and is never cleared here.
        /// </summary>
        private static Dictionary<string, System.DirectoryServices.ActiveDirectory.ActiveDirectorySchemaProperty> attributeSyntaxDict;
        /// <summary>
        /// Second cache, from schema property to its syntax, so adProperty.Syntax is read once per
        /// property. It is keyed by the same property objects stored in attributeSyntaxDict.
        /// </summary>
        private static Dictionary<System.DirectoryServices.ActiveDirectory.ActiveDirectorySchemaProperty, System.DirectoryServices.ActiveDirectory.ActiveDirectorySyntax> attributeSchemaSyntaxDict;

        /// <summary>
        /// COM view of an ADSI large integer. Casting a COM value to this interface, matched
        /// through the Guid attribute as a dual interface, exposes the two unsigned 32-bit halves
        /// that LargeIntToInt64 joins into one Int64.
        /// </summary>
        [System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.Guid("9068270b-0939-11D1-8be1-00c04fd8d503"),
         System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
        public interface IADsLargeInteger
        {
            uint HighPart { set; get; }

            uint LowPart { set; get; }
        }

        /// <summary>
        /// Declared with this, so it can be called on any object. The as-casts have static types
        /// DirectoryEntry and SearchResult, so each call binds at compile time to a typed overload
        /// rather than back to this one. A value of any other type, including null, reaches the
        /// SearchResult overload as a null reference. Every object overload below routes the same
        /// way.
        /// </summary>
        public static List<string> GetMultiString(this object searchResult, string propertyName)
        {
            if (searchResult is DirectoryEntry) return GetMultiString(searchResult as DirectoryEntry, propertyName);

            return GetMultiString(searchResult as SearchResult, propertyName);
        }

        /// <summary>
        /// Reads every value of a multi-valued attribute by asking for successive windows in the
        /// ranged name form attribute;Range=low-high, on a base-scope search of the entry itself.
        /// The window width comes from the value count already in the entry's property cache.
        /// currStart advances by one for each value received, so the windows follow on with no gap
        /// or overlap.
        /// </summary>
        private static List<string> MulitiStringWithRangeExpansion(DirectoryEntry entry, string attribute)
        {
            List<string> returnList = new List<string>();

            // Example: if the cache holds 1500 values of member, searchStep is 1499 and the first
            // request is member;Range=0-1499.
            int currStart = 0, searchStep = entry.Properties[attribute].Count - 1;
            // The doubled braces survive this first Format as {0} and {1}, leaving a template such
            // as member;Range={0}-{1} for the later calls.
            string searchFormat = string.Format("{0};Range={{0}}-{{1}}", attribute);
            string searchCurrentFormat = string.Format(searchFormat, currStart, searchStep);


            // Base scope with objectClass=* matches only the bound entry itself. The attribute
            // argument has no placeholder in this filter, so it does not appear there.
            DirectorySearcher searcher = new DirectorySearcher(entry, string.Format("(objectClass=*)", attribute), new string[] { searchCurrentFormat }, SearchScope.Base);
            // Once this is set, no further search is issued; the loop only re-reads the last
            // result under the open-ended name.
            bool hasNoMoreValues = false;
            SearchResult res = null;
            while (true)
            {
                if (!hasNoMoreValues)
                {
                    // Only the current ranged name is requested, replacing the previous one, so
                    // each result holds just this window.
                    searcher.PropertiesToLoad.Clear();
                    searcher.PropertiesToLoad.Add(searchCurrentFormat);
                    res = searcher.FindOne();
                }
                // A null result ends the loop and returns whatever values have been gathered so
                // far.
                if (res == null)
                    break;

                //Found the attribute in the search result
                if (res.Properties.Contains(searchCurrentFormat))
                {
                    // Each value in this window is kept as its string form and moves currStart on,
                    // so the next window starts right after the last value seen.
                    foreach (var resultPropVal in res.Properties[searchCurrentFormat])
                    {
                        returnList.Add(resultPropVal.ToString());
                        currStart++;
                    }
                    // The open-ended final window has been read, so the list is complete.
                    if (hasNoMoreValues)
                        break;
                    // The next window keeps the same width. Example: after 1500 values from
                    // 0-1499, currStart is 1500 and the request becomes member;Range=1500-2999.
                    searchCurrentFormat = string.Format(searchFormat, currStart, currStart + searchStep);
                }
                else
                {
                    // attribute not returned as part of attribute list, must have retrieved all values
                    hasNoMoreValues = true;
                    // When the exact requested name is missing, the last reply is read again
                    // without a new search, this time under the name whose upper bound is *.
                    // Active Directory ranged retrieval labels the last chunk that way, so a match
                    // there supplies the remaining values.
                    searchCurrentFormat = string.Format(searchFormat, currStart, "*");
                }
            } // end while
            return returnList;
        }

        /// <summary>
        /// Turns distinguished names into one comma-separated string of their first RDN values.
        /// Each name loses its first three characters, such as CN=, and is cut at the first comma
        /// not preceded by a backslash, so escaped commas stay inside the value. Example:
        /// CN=Sales\, East,OU=Groups,DC=corp gives Sales\, East, with the backslash kept. Each
        /// input needs an unescaped comma after its first RDN.
        /// </summary>
        public static string GetNamesFromDNList(List<string> dnList)
        {
            List<string> list = new List<string>();
            string attribute;
            int num;
            foreach (string str in dnList)
            {
                attribute = str.Substring(3);
                num = attribute.IndexOf(',', 0);
                // Skips each comma escaped with a backslash, searching again from the character
                // after it.
                while (num != -1 && attribute[num - 1] == '\\')
                {
                    num = attribute.IndexOf(',', num + 1);
                }
                list.Add(attribute.Substring(0, num));
            }
            // Names are joined with a comma and a space, in input order.
            return string.Join(", ", list.ToArray());
        }

        /// <summary>
        /// Always goes through range expansion on the entry, so values beyond the first window are
        /// fetched too.
        /// </summary>
        public static List<string> GetMultiString(DirectoryEntry directoryEntry, string propertyName)
        {
            return MulitiStringWithRangeExpansion(directoryEntry, propertyName);
        }

        /// <summary>
        /// Binds a DirectoryEntry for the result's object and expands from there. The values
        /// therefore come from new reads of that entry, not from the properties the search loaded.
        /// </summary>
        public static List<string> GetMultiString(SearchResult searchResult, string propertyName)
        {
            return MulitiStringWithRangeExpansion(searchResult.GetDirectoryEntry(), propertyName);
        }

        public static string GetString(this object searchResult, string propertyName)
        {
            if (searchResult is DirectoryEntry) return GetString(searchResult as DirectoryEntry, propertyName);

            return GetString(searchResult as SearchResult, propertyName);
        }

        /// <summary>
        /// Returns the first value's ToString form, or an empty string, never null, when the
        /// property has no values. Later values of a multi-valued property are ignored.
        /// </summary>
        public static string GetString(DirectoryEntry searchResult, string propertyName)
        {
            string retVal = string.Empty;
            PropertyValueCollection pc = searchResult.Properties[propertyName];

            if (pc.Count > 0) retVal = pc[0].ToString();

            return retVal;
        }

        /// <summary>
        /// Same rule as the DirectoryEntry overload, applied to the values held by the search
        /// result.
        /// </summary>
        public static string GetString(SearchResult searchResult, string propertyName)
        {
            string retVal = string.Empty;
            ResultPropertyValueCollection pc = searchResult.Properties[propertyName];

            if (pc.Count > 0) retVal = pc[0].ToString();

            return retVal;
        }

        /// <summary>
        /// Not an extension method, unlike GetString, but it routes by runtime type the same way.
        /// </summary>
        public static byte[] GetBinary(object searchResult, string propertyName)
        {
            if (searchResult is DirectoryEntry) return GetBinary(searchResult as DirectoryEntry, propertyName);

            return GetBinary(searchResult as SearchResult, propertyName);
        }

        /// <summary>
        /// Returns the first value as a byte array. It returns null when there is no value, and
        /// also when the first value is not a byte array, because as yields null instead of
        /// throwing.
        /// </summary>
        public static byte[] GetBinary(DirectoryEntry searchResult, string propertyName)
        {
            Tracer.LogEntrace(propertyName);
            byte[] retVal = null;
            PropertyValueCollection pc = searchResult.Properties[propertyName];

            if (pc.Count > 0) retVal = pc[0] as byte[];
            Tracer.LogExit(retVal);
            return retVal;
        }

        public static byte[] GetBinary(SearchResult searchResult, string propertyName)
        {
            Tracer.LogEntrace(propertyName);
            byte[] retVal = null;
            ResultPropertyValueCollection pc = searchResult.Properties[propertyName];

            if (pc.Count > 0) retVal = pc[0] as byte[];
            Tracer.LogExit(retVal);
            return retVal;
        }

        public static Boolean? GetBool(object searchResult, string propertyName)
        {
            if (searchResult is DirectoryEntry) return GetBool(searchResult as DirectoryEntry, propertyName);

            return GetBool(searchResult as SearchResult, propertyName);
        }

        /// <summary>
        /// The first value is unboxed straight to Boolean, so a value of any other runtime type
        /// throws InvalidCastException. Null means the property has no values.
        /// </summary>
        public static Boolean? GetBool(DirectoryEntry searchResult, string propertyName)
        {
            Tracer.LogEntrace(propertyName);
            Boolean? retVal = null;
            PropertyValueCollection pc = searchResult.Properties[propertyName];

            if (pc.Count > 0) retVal = (Boolean)pc[0];
            Tracer.LogExit(retVal);
            return retVal;
        }

        public static Boolean? GetBool(SearchResult searchResult, string propertyName)
        {
            Tracer.LogEntrace(propertyName);
            Boolean? retVal = null;
            ResultPropertyValueCollection pc = searchResult.Properties[propertyName];

            if (pc.Count > 0) retVal = (Boolean)pc[0];
            Tracer.LogExit(retVal);
            return retVal;
        }

        public static DateTime? GetGeneralizedTime(object searchResult, string propertyName)
        {
            if (searchResult is DirectoryEntry) return GetGeneralizedTime(searchResult as DirectoryEntry, propertyName);

            return GetGeneralizedTime(searchResult as SearchResult, propertyName);
        }

        /// <summary>
        /// Generalized-time values must already be DateTime and are unboxed directly. No time-zone
        /// conversion happens here; GetLocalTime does that on request.
        /// </summary>
        public static DateTime? GetGeneralizedTime(DirectoryEntry searchResult, string propertyName)
        {
            Tracer.LogEntrace(propertyName);
            DateTime? retVal = null;
            PropertyValueCollection pc = searchResult.Properties[propertyName];

            if (pc.Count > 0) retVal = (DateTime)pc[0];
            Tracer.LogExit(retVal);
            return retVal;
        }

        public static DateTime? GetGeneralizedTime(SearchResult searchResult, string propertyName)
        {
            Tracer.LogEntrace(propertyName);
            DateTime? retVal = null;
            ResultPropertyValueCollection pc = searchResult.Properties[propertyName];

            if (pc.Count > 0) retVal = (DateTime)pc[0];
            Tracer.LogExit(retVal);
            return retVal;
        }

        public static SecurityIdentifier GetSID(object searchResult, string propertyName)
        {
            if (searchResult is DirectoryEntry) return GetSID(searchResult as DirectoryEntry, propertyName);

            return GetSID(searchResult as SearchResult, propertyName);
        }        

        /// <summary>
        /// Parses the first value as a binary SID starting at offset 0. Null is returned only when
        /// there are no values.
        /// </summary>
        public static SecurityIdentifier GetSID(DirectoryEntry searchResult, string propertyName)
        {
            Tracer.LogEntrace(propertyName);
            SecurityIdentifier retVal = null;
            PropertyValueCollection pc = searchResult.Properties[propertyName];

            if (pc.Count > 0) retVal = new SecurityIdentifier(pc[0] as byte[], 0);
            Tracer.LogExit(retVal);
            return retVal;
        }

        public static SecurityIdentifier GetSID(SearchResult searchResult, string propertyName)
        {
            Tracer.LogEntrace(propertyName);
            SecurityIdentifier retVal = null;
            ResultPropertyValueCollection pc = searchResult.Properties[propertyName];

            if (pc.Count > 0) retVal = new SecurityIdentifier(pc[0] as byte[], 0);
            Tracer.LogExit(retVal);
            return retVal;
        }

        public static string GetOID(object searchResult, string propertyName)
        {
            if (searchResult is DirectoryEntry) return GetOID(searchResult as DirectoryEntry, propertyName);

            return GetOID(searchResult as SearchResult, propertyName);
        }

        /// <summary>
        /// Unlike the other readers, this takes the last value rather than the first. It returns
        /// that value only if it is a string, and null otherwise.
        /// </summary>
        public static string GetOID(DirectoryEntry searchResult, string propertyName)
        {
            Tracer.LogEntrace(propertyName);
            string retVal = null;
            PropertyValueCollection pc = searchResult.Properties[propertyName];

            if (pc.Count > 0) retVal = pc[pc.Count - 1] as string;
            Tracer.LogExit(retVal);
            return retVal;
        }

        public static string GetOID(SearchResult searchResult, string propertyName)
        {
            Tracer.LogEntrace(propertyName);
            string retVal = null;
            ResultPropertyValueCollection pc = searchResult.Properties[propertyName];

            if (pc.Count > 0) retVal = pc[pc.Count - 1] as string;
            Tracer.LogExit(retVal);
            return retVal;
        }

        public static Guid? GetOctetString(object searchResult, string propertyName)
        {
            if (searchResult is DirectoryEntry) return GetOctetString(searchResult as DirectoryEntry, propertyName);

            return GetOctetString(searchResult as SearchResult, propertyName);
        }

        /// <summary>
        /// The first value goes straight to the Guid constructor, so it must be a 16-byte array.
        /// Null is returned only when there are no values.
        /// </summary>
        public static Guid? GetOctetString(DirectoryEntry searchResult, string propertyName)
        {
            Tracer.LogEntrace(propertyName);
            Guid? retVal = null;
            PropertyValueCollection pc = searchResult.Properties[propertyName];

            if (pc.Count > 0) retVal = new Guid(pc[0] as byte[]);
            Tracer.LogExit(retVal);
            return retVal;
        }

        public static Guid? GetOctetString(SearchResult searchResult, string propertyName)
        {
            Tracer.LogEntrace(propertyName);
            Guid? retVal = null;
            ResultPropertyValueCollection pc = searchResult.Properties[propertyName];

            if (pc.Count > 0) retVal = new Guid(pc[0] as byte[]);
            Tracer.LogExit(retVal);
            return retVal;
        }

        public static TimeSpan? GetTimeSpanFromInteger8(object dir, string propertyName)
        {
           if (dir is DirectoryEntry) return  GetTimeSpanFromInteger8(dir as DirectoryEntry, propertyName);

           return GetTimeSpanFromInteger8(dir as SearchResult, propertyName);
        }

        /// <summary>
        /// The first value must be a COM object implementing IADsLargeInteger, because
        /// AbsValInterval casts it to that interface. An empty property gives null.
        /// </summary>
        public static TimeSpan? GetTimeSpanFromInteger8(DirectoryEntry dir, string propertyName)
        {
            TimeSpan? timespan = null;
            if (dir.Properties[propertyName].Count != 0)
                timespan = AbsValInterval(dir.Properties[propertyName][0]);
            return timespan;
        }

        public static TimeSpan? GetTimeSpanFromInteger8(SearchResult dir, string propertyName)
        {
            TimeSpan? timespan = null;
            if (dir.Properties[propertyName].Count != 0)
                timespan = AbsValInterval(dir.Properties[propertyName][0]);
            return timespan;
        }

        /// <summary>
        /// Builds a TimeSpan from the large integer read as 100-nanosecond ticks, using its
        /// absolute value so a negative stored interval becomes positive. Example: -864000000000
        /// becomes 864000000000 ticks, which is one day.
        /// </summary>
        private static TimeSpan AbsValInterval(Object longInt)
        {
            Int64 intervalSec = LargeIntToInt64((IADsLargeInteger)longInt);
            // Math.Abs throws OverflowException for Int64.MinValue, which has no positive
            // counterpart, so that one value is mapped to a zero span first.
            if (intervalSec <= Int64.MinValue)
                return new TimeSpan(0);
            return new TimeSpan(Math.Abs(intervalSec));
        }

        public static DateTime? GetDateTimeFromInterger8(this object dir, string propertyName, bool useAcctExpLogic)
        {
            if (dir is DirectoryEntry) return GetDateTimeFromInterger8(dir as DirectoryEntry, propertyName, useAcctExpLogic);

            return GetDateTimeFromInterger8(dir as SearchResult, propertyName, useAcctExpLogic);
        }

        /// <summary>
        /// Reads a file-time attribute stored either as a boxed Int64 or as an IADsLargeInteger COM
        /// object and converts it to a UTC DateTime. Zero always yields null. With useAcctExpLogic,
        /// Int64.MaxValue also yields null, so both marker values mean no date. Example: a value of
        /// 0 gives null either way, while a positive value below Int64.MaxValue becomes
        /// DateTime.FromFileTimeUtc of that value.
        /// </summary>
        public static DateTime? GetDateTimeFromInterger8(DirectoryEntry dir, string propertyName, bool useAcctExpLogic)
        {
            DateTime? date = null;
            if (dir.Properties[propertyName].Count != 0)
            {
                Int64 longInt;
                // Both storage forms are accepted, so the caller need not know whether the value
                // was unboxed or left as a COM large integer.
                if (dir.Properties[propertyName][0] is Int64)
                    longInt = (Int64)dir.Properties[propertyName][0];
                else
                    longInt = LargeIntToInt64((IADsLargeInteger)dir.Properties[propertyName][0]);

                if (!useAcctExpLogic && longInt == 0L)
                    date = null;
                else
                {
                    if (useAcctExpLogic && (longInt == 0L || longInt == Int64.MaxValue)) //User Account Control Logic - Refer to MSDN - IADsUser interface for more information.
                        date = null;
                    else
                        date = ADFileTimeToDateTime(longInt);
                }
            }
            return date;
        }

        /// <summary>
        /// Same rules as the DirectoryEntry overload, applied to the values held by the search
        /// result.
        /// </summary>
        public static DateTime? GetDateTimeFromInterger8(SearchResult searchResult, string propertyName, bool useAcctExpLogic)
        {
            DateTime? date = null;
            if (searchResult.Properties[propertyName].Count != 0)
            {
                Int64 longInt;
                if (searchResult.Properties[propertyName][0] is Int64)
                    longInt = (Int64)searchResult.Properties[propertyName][0];
                else
                    longInt = LargeIntToInt64((IADsLargeInteger)searchResult.Properties[propertyName][0]);

                if (!useAcctExpLogic && longInt == 0L)
                    date = null;
                else
                {
                    if (useAcctExpLogic && (longInt == 0L || longInt == Int64.MaxValue)) //User Account Control Logic - Refer to MSDN - IADsUser interface for more information.
                        date = null;
                    else
                        date = ADFileTimeToDateTime(longInt);
                }
            }
            return date;
        }

        /// <summary>
        /// Reads LowPart and HighPart through late-bound reflection, so it accepts any COM object
        /// exposing properties with those names, not only ones cast to IADsLargeInteger. A null
        /// object, or a combined value of 0, gives null; any other value is converted as a UTC file
        /// time.
        /// </summary>
        public static DateTime? GetDateTimeForComObject(object comObject)
        {

            DateTime? date = null;
            Int64 filetime = 0;

            if (comObject != null)
            {

                Object obj1LowPart = comObject.GetType().InvokeMember("LowPart", System.Reflection.BindingFlags.GetProperty, null, comObject, null);
                Object obj2HighPart = comObject.GetType().InvokeMember("HighPart", System.Reflection.BindingFlags.GetProperty, null, comObject, null);

                // The high half is shifted into the upper 32 bits and the low half added. Example:
                // HighPart 1 and LowPart 5 give 4294967301.
                filetime = ((Int64)Convert.ToInt64(obj2HighPart) << 32) + Convert.ToInt64(obj1LowPart);

                if (filetime != 0)
                {
                    date = ADFileTimeToDateTime(filetime);
                }
            }

            return date;

        }

        /// <summary>
        /// Joins the two unsigned halves into one signed value. The high half is widened before the
        /// shift, so a high half with its top bit set produces a negative result. Example: HighPart
        /// and LowPart both 0xFFFFFFFF give -4294967296 plus 4294967295, which is -1.
        /// </summary>
        public static Int64 LargeIntToInt64(IADsLargeInteger largeInt)
        {
            UInt32 lo = largeInt.LowPart;
            UInt32 hi = largeInt.HighPart;
            Int64 result = (Int64)hi;

            result <<= 32;
            result += lo;

            return result;
        }

        /// <summary>
        /// Same late-bound combination as GetDateTimeForComObject, but it returns the raw 64-bit
        /// number. A null object gives 0.
        /// </summary>
        public static Int64 GetIntegerForComObject(object comObject)
        {
            Int64 filetime = 0;

            if (comObject != null)
            {

                Object obj1LowPart = comObject.GetType().InvokeMember("LowPart", System.Reflection.BindingFlags.GetProperty, null, comObject, null);
                Object obj2HighPart = comObject.GetType().InvokeMember("HighPart", System.Reflection.BindingFlags.GetProperty, null, comObject, null);

                filetime = ((Int64)Convert.ToInt64(obj2HighPart) << 32) + Convert.ToInt64(obj1LowPart);
            }
            return filetime;
        }

        /// <summary>
        /// Reads the value as 100-nanosecond intervals since the file-time epoch and returns a UTC
        /// DateTime. FromFileTimeUtc throws for values outside the range DateTime can hold.
        /// </summary>
        internal static DateTime ADFileTimeToDateTime(Int64 filetime)
        {
            return DateTime.FromFileTimeUtc(filetime);
        }

        public static Int32? GetInteger(this object searchResult, string propertyName)
        {
            if (searchResult is DirectoryEntry) return GetInteger(searchResult as DirectoryEntry, propertyName);

            return GetInteger(searchResult as SearchResult, propertyName);
        }

        /// <summary>
        /// The first value is unboxed straight to Int32, so only 32-bit integer values work. A
        /// boxed Int64 or a string throws InvalidCastException.
        /// </summary>
        public static Int32? GetInteger(DirectoryEntry searchResult, string propertyName)
        {
            Tracer.LogEntrace(propertyName);
            Int32? retVal = null;
            PropertyValueCollection pc = searchResult.Properties[propertyName];

            if (pc.Count > 0) retVal = (Int32)pc[0];
            Tracer.LogExit(retVal);
            return retVal;
        }

        public static Int32? GetInteger(SearchResult searchResult, string propertyName)
        {
            Tracer.LogEntrace(propertyName);
            Int32? retVal = null;
            ResultPropertyValueCollection pc = searchResult.Properties[propertyName];

            if (pc.Count > 0) retVal = (Int32)pc[0];
            Tracer.LogExit(retVal);
            return retVal;
        }

        /// <summary>
        /// Reads userAccountControl through GetInteger and tests the one bit chosen by
        /// accountControlStatusType. Enabled and DelegationPermitted are true when their bit is
        /// clear; every other case is true when its bit is set. Example: a flag value of 514 is 512
        /// plus 2, so 514 &amp; 2 is 2 and Enabled is false. Null is returned when the attribute is
        /// absent or the type has no case here.
        /// </summary>
        public static Boolean? GetAccountControlStatus(this object searchResult, AccountControlStatusType accountControlStatusType)
        {
            Boolean? retVal = null;

            Int32? userAccountControlValue = GetInteger(searchResult, "userAccountControl");

            if (userAccountControlValue != null)
            {
                Int32 userFlag = userAccountControlValue.Value;

                switch (accountControlStatusType)
                {
                    case AccountControlStatusType.Enabled:
                        // By this test, a set bit 2 means the account is not enabled.
                        retVal = ((userFlag & 2) == 0 ? true : false);
                        break;
                    case AccountControlStatusType.SmartcardLogonRequired:
                        retVal = ((userFlag & 262144) != 0 ? true : false);
                        break;
                    case AccountControlStatusType.DelegationPermitted:
                        // By this test, a set bit 1048576 means delegation is not permitted.
                        retVal = ((userFlag & 1048576) == 0 ? true : false);
                        break;
                    case AccountControlStatusType.PasswordNotRequired:
                        retVal = ((userFlag & 32) != 0 ? true : false);
                        break;
                    case AccountControlStatusType.PasswordNeverExpires:
                        retVal = ((userFlag & 65536) != 0 ? true : false);
                        break;
                    case AccountControlStatusType.AllowReversiblePasswordEncryption:
                        retVal = ((userFlag & 128) != 0 ? true : false);
                        break;
                    case AccountControlStatusType.TrustedForDelegation:
                        retVal = ((userFlag & 524288) != 0 ? true : false);
                        break;
                }
            }
            return retVal;
        }
        /// <summary>
        /// Extension on a nullable DateTime. Null passes through unchanged; any other value goes
        /// through ToLocalTime, which treats a value of Unspecified kind as UTC.
        /// </summary>
        public static DateTime? GetLocalTime(this DateTime? dateTime)
        {
            DateTime? retVal = dateTime;
            if (retVal != null)
                retVal = retVal.Value.ToLocalTime();
            return retVal;
        }

        /// <summary>
        /// Formats a raw attribute value as display text according to the attribute's schema
        /// syntax. attributeVal may be a ResultPropertyValueCollection from a search, or a single
        /// value, an object array or a COM object from elsewhere, and each branch handles those
        /// shapes. Syntaxes with no case, multi-valued security descriptors and multi-valued Int64
        /// values all give an empty string. The first call for each name queries the current
        /// forest's schema, so a reachable directory is needed.
        /// </summary>
        public static string GetActiveDirectoryValueAsString(string attributeName, object attributeVal)
        {
            string retVal = string.Empty;
            System.DirectoryServices.ActiveDirectory.ActiveDirectorySchemaProperty adProperty;
            // Both caches are created together, so a non-null attributeSyntaxDict means
            // attributeSchemaSyntaxDict exists as well.
            if (attributeSyntaxDict == null)
            { 
                attributeSyntaxDict = new Dictionary<string, System.DirectoryServices.ActiveDirectory.ActiveDirectorySchemaProperty>(); 
                attributeSchemaSyntaxDict = new Dictionary<System.DirectoryServices.ActiveDirectory.ActiveDirectorySchemaProperty, System.DirectoryServices.ActiveDirectory.ActiveDirectorySyntax>();

            }
            System.DirectoryServices.ActiveDirectory.ActiveDirectorySyntax syntax;
            // Lower-casing the key makes cache hits case-insensitive. Example: pwdLastSet and
            // PWDLASTSET share one entry.
            if (attributeSyntaxDict.ContainsKey(attributeName.ToLower()))
                adProperty = attributeSyntaxDict[attributeName.ToLower()];
            else
            {
                // The schema is queried only on a miss, and the property found is stored under the
                // lower-cased name.
                adProperty = System.DirectoryServices.ActiveDirectory.ActiveDirectorySchema.GetCurrentSchema().FindProperty(attributeName);
                attributeSyntaxDict.Add(attributeName.ToLower(),adProperty);
            }
            if (attributeSchemaSyntaxDict.ContainsKey(adProperty))
                syntax = attributeSchemaSyntaxDict[adProperty];
            else
            {
                syntax = adProperty.Syntax;
                attributeSchemaSyntaxDict.Add(adProperty,syntax);
            }
            switch (syntax)
            {
                case System.DirectoryServices.ActiveDirectory.ActiveDirectorySyntax.CaseExactString:
                case System.DirectoryServices.ActiveDirectory.ActiveDirectorySyntax.CaseIgnoreString:
                case System.DirectoryServices.ActiveDirectory.ActiveDirectorySyntax.NumericString:
                case System.DirectoryServices.ActiveDirectory.ActiveDirectorySyntax.DirectoryString:
                case System.DirectoryServices.ActiveDirectory.ActiveDirectorySyntax.Int:
                case System.DirectoryServices.ActiveDirectory.ActiveDirectorySyntax.Bool:
                case System.DirectoryServices.ActiveDirectory.ActiveDirectorySyntax.Oid:
                case System.DirectoryServices.ActiveDirectory.ActiveDirectorySyntax.DN:
                case System.DirectoryServices.ActiveDirectory.ActiveDirectorySyntax.IA5String:
                case System.DirectoryServices.ActiveDirectory.ActiveDirectorySyntax.PrintableString:
                case System.DirectoryServices.ActiveDirectory.ActiveDirectorySyntax.ORName:
                    // For single-valued string-like syntaxes, the text is the first element of a
                    // search collection, or ToString of the value itself. For multi-valued ones, a
                    // search collection is joined with semicolons and other shapes go to
                    // GetMultiStringAsString, which joins arrays with a vertical bar.
                    if (adProperty.IsSingleValued)
                        if (attributeVal.GetType().Equals(typeof(System.DirectoryServices.ResultPropertyValueCollection)))
                        {
                            System.DirectoryServices.ResultPropertyValueCollection resultPropertyValueCollection = (System.DirectoryServices.ResultPropertyValueCollection)attributeVal;
                            retVal = resultPropertyValueCollection[0].ToString();
                        }
                        else
                            retVal = attributeVal.ToString();
                    else //Multivalue string
                        if (attributeVal.GetType().Equals(typeof(System.DirectoryServices.ResultPropertyValueCollection)))
                        {
                            List<string> retListOfStrings = new List<string>();
                            System.DirectoryServices.ResultPropertyValueCollection resultPropertyValueCollection = (System.DirectoryServices.ResultPropertyValueCollection)attributeVal;
                            foreach (object resultPropVal in resultPropertyValueCollection)
                                retListOfStrings.Add(resultPropVal.ToString());

                            retVal = String.Join(";", retListOfStrings.ToArray());
                        }
                        else
                            retVal = GetMultiStringAsString(attributeVal);
                    break;

                case System.DirectoryServices.ActiveDirectory.ActiveDirectorySyntax.Enumeration:
                    // An empty search collection leaves the text empty; otherwise the first
                    // value's text is used.
                    if (attributeVal.GetType().Equals(typeof(System.DirectoryServices.ResultPropertyValueCollection)))
                    {
                        System.DirectoryServices.ResultPropertyValueCollection pc = (System.DirectoryServices.ResultPropertyValueCollection)attributeVal;
                        if (pc.Count > 0) retVal = pc[0].ToString();

                    }
                    else
                        retVal = attributeVal.ToString();
                    break;
                case System.DirectoryServices.ActiveDirectory.ActiveDirectorySyntax.OctetString:
                    // Each byte array goes through GetOctetStringAsString, which picks GUID, SID
                    // or byte-list text by length. Multi-valued search collections are joined with
                    // a vertical bar, while object arrays are joined with semicolons by
                    // GetMultyOctetStringAsString.
                    if (adProperty.IsSingleValued)
                        if (attributeVal.GetType().Equals(typeof(System.DirectoryServices.ResultPropertyValueCollection)))
                        {
                            System.DirectoryServices.ResultPropertyValueCollection resultPropertyValueCollection = (System.DirectoryServices.ResultPropertyValueCollection)attributeVal;
                            byte[] byteArray = resultPropertyValueCollection[0] as byte[];
                            retVal = GetOctetStringAsString(byteArray);
                        }
                        else
                        {
                            byte[] byteArray = attributeVal as byte[];
                            retVal = GetOctetStringAsString(byteArray);
                        }
                    else //Multivalue string
                        if (attributeVal.GetType().Equals(typeof(System.DirectoryServices.ResultPropertyValueCollection)))
                        {
                            System.DirectoryServices.ResultPropertyValueCollection resultPropertyValueCollection = (System.DirectoryServices.ResultPropertyValueCollection)attributeVal;
                            List<string> retListOfOctetStrings = new List<string>();
                            foreach (object resultPropVal in resultPropertyValueCollection)
                            {
                                byte[] byteArray = resultPropVal as byte[];
                                retListOfOctetStrings.Add(GetOctetStringAsString(byteArray));
                            }
                            retVal = String.Join("|", retListOfOctetStrings.ToArray());
                        }
                        else
                            retVal = GetMultyOctetStringAsString(attributeVal);
                    break;
                case System.DirectoryServices.ActiveDirectory.ActiveDirectorySyntax.Sid:
                    // For a single value, a null or non-byte-array value leaves the text empty
                    // instead of throwing. For multiple values, the input must be an object array
                    // of byte arrays for GetMultiSidAsString to produce text.
                    if (adProperty.IsSingleValued)
                        if (attributeVal.GetType().Equals(typeof(System.DirectoryServices.ResultPropertyValueCollection)))
                        {
                            System.DirectoryServices.ResultPropertyValueCollection pc = (System.DirectoryServices.ResultPropertyValueCollection)attributeVal;
                            byte[] byteArray = pc[0] as byte[];
                            if (byteArray != null)
                                retVal = (new System.Security.Principal.SecurityIdentifier(byteArray, 0)).ToString();
                        }
                        else
                        {
                            byte[] byteArray = attributeVal as byte[];
                            if (byteArray != null)
                                retVal = (new System.Security.Principal.SecurityIdentifier(byteArray, 0)).ToString();
                        }
                    else if (adProperty.IsSingleValued == false)
                        retVal = GetMultiSidAsString(attributeVal);
                    break;

                case System.DirectoryServices.ActiveDirectory.ActiveDirectorySyntax.SecurityDescriptor:
                    // Search results carry the descriptor as bytes; any other shape is treated as
                    // an ActiveDs SecurityDescriptor COM object. Either way the output is SDDL
                    // text.
                    if (adProperty.IsSingleValued)
                        if (attributeVal.GetType().Equals(typeof(System.DirectoryServices.ResultPropertyValueCollection)))
                        {
                            System.DirectoryServices.ResultPropertyValueCollection pc = (System.DirectoryServices.ResultPropertyValueCollection)attributeVal;
                            retVal = GetSecurityDescriptorAsStringFromByteArray(pc[0] as byte[]);
                        }
                        else
                            retVal = GetSecurityDescriptorAsString(attributeVal);
                    break;

                case System.DirectoryServices.ActiveDirectory.ActiveDirectorySyntax.Int64:
                    // COM large integers go to ComObjectToDisplayFormat. A search collection holds
                    // a boxed Int64, shown as local time for the six named time attributes and as
                    // the plain number otherwise. Any exception, such as a failed cast or an
                    // out-of-range file time, is swallowed and leaves the text empty. Other value
                    // shapes also give empty text.
                    if (adProperty.IsSingleValued)
                    {
                        try
                        {
                            if (System.Runtime.InteropServices.Marshal.IsComObject(attributeVal))
                                retVal = ComObjectToDisplayFormat(attributeName, attributeVal).ToString();
                            else if (attributeVal.GetType().Equals(typeof(System.DirectoryServices.ResultPropertyValueCollection)))
                            {
                                System.DirectoryServices.ResultPropertyValueCollection pc = (System.DirectoryServices.ResultPropertyValueCollection)attributeVal;
                                // The name test ignores case and culture and matches the same six
                                // names as ComObjectToDisplayFormat, so a new time attribute has
                                // to be added to both lists.
                                if (attributeName.Equals("accountExpires", StringComparison.InvariantCultureIgnoreCase) ||
                                    attributeName.Equals("badPasswordTime", StringComparison.InvariantCultureIgnoreCase) ||
                                    attributeName.Equals("lastLogon", StringComparison.InvariantCultureIgnoreCase) ||
                                    attributeName.Equals("lastLogoff", StringComparison.InvariantCultureIgnoreCase) ||
                                    attributeName.Equals("lastLogonTimestamp", StringComparison.InvariantCultureIgnoreCase) ||
                                    attributeName.Equals("pwdLastSet", StringComparison.InvariantCultureIgnoreCase))
                                    retVal = GetLocalTime(GetDateTimeFromInterger8(pc[0])).ToString();
                                else
                                    retVal = pc[0].ToString();
                            }
                        }
                        catch { }

                    }
                    break;
                case System.DirectoryServices.ActiveDirectory.ActiveDirectorySyntax.GeneralizedTime:
                case System.DirectoryServices.ActiveDirectory.ActiveDirectorySyntax.UtcTime:
                    // Time values must already be DateTime. They are shown in local time, using
                    // the default ToString format of the current culture.
                    if (adProperty.IsSingleValued)
                        if(attributeVal.GetType().Equals(typeof(System.DirectoryServices.ResultPropertyValueCollection)))
                        {
                            System.DirectoryServices.ResultPropertyValueCollection pc = (System.DirectoryServices.ResultPropertyValueCollection)attributeVal;
                            DateTime resDateTime = (DateTime) pc[0];
                            retVal = resDateTime.ToLocalTime().ToString();
                         }                            
                        else 
                        {
                            DateTime resDateTime = (DateTime) attributeVal;
                            retVal = resDateTime.ToLocalTime().ToString();
                        }
                            
                    break;
                    
            }
            return retVal;
        }

        /// <summary>
        /// Unboxes the input as Int64 and converts it as a UTC file time. Unlike the overloads that
        /// take a property name, it gives 0 and Int64.MaxValue no special handling. A non-Int64
        /// input throws InvalidCastException.
        /// </summary>
        public static DateTime? GetDateTimeFromInterger8(object input)
        {
            DateTime? date = null;
            Int64 longInt = (Int64)input;
            
            date = ADFileTimeToDateTime(longInt);
            
            return date;
        }

        /// <summary>
        /// Loads the binary descriptor into an ActiveDirectorySecurity object with all sections and
        /// reads it back as SDDL. A null array gives an empty string.
        /// </summary>
        private static string GetSecurityDescriptorAsStringFromByteArray(byte[] byteArray)
        {
            string retStr = string.Empty;

            if (byteArray != null)
            {
                // We need to use Directory Services API to convert this value
                System.DirectoryServices.ActiveDirectorySecurity aSecurity = new System.DirectoryServices.ActiveDirectorySecurity();
                aSecurity.SetSecurityDescriptorBinaryForm(byteArray, System.Security.AccessControl.AccessControlSections.All);
                retStr = aSecurity.GetSecurityDescriptorSddlForm(System.Security.AccessControl.AccessControlSections.All);
            }
            return retStr;
        }
        /// <summary>
        /// Expects an ActiveDs SecurityDescriptor COM object, and any other input fails the cast.
        /// The ADsSecurityUtility call turns the descriptor into a byte array, which is then
        /// rendered as SDDL the same way GetSecurityDescriptorAsStringFromByteArray does.
        /// </summary>
        public static string GetSecurityDescriptorAsString(object inputObject)
        {
            string retStr = string.Empty;
            ActiveDs.SecurityDescriptor results = (ActiveDs.SecurityDescriptor)inputObject;
            ActiveDs.ADsSecurityUtility utility = new ActiveDs.ADsSecurityUtilityClass();
            object data = utility.ConvertSecurityDescriptor(results, 1, 2);
            System.DirectoryServices.ActiveDirectorySecurity aSecurity = new System.DirectoryServices.ActiveDirectorySecurity();
            aSecurity.SetSecurityDescriptorBinaryForm((byte[])data, System.Security.AccessControl.AccessControlSections.All);
            retStr = aSecurity.GetSecurityDescriptorSddlForm(System.Security.AccessControl.AccessControlSections.All);
            return retStr;
        }
        /// <summary>
        /// An object array becomes its items' text joined with a vertical bar; for example, items a
        /// and b give a|b. Any other object is shown with its own ToString.
        /// </summary>
        private static string GetMultiStringAsString(object multyString)
        {
            string retStr = string.Empty;

            object[] multystrings = multyString as object[];
            List<string> strings = new List<string>();

            if (multystrings != null)
            {
                foreach (object item in multystrings)
                    strings.Add(item.ToString());
                retStr = String.Join("|", strings.ToArray());
            }
            else
                retStr = multyString.ToString();

            return retStr;
        }

        /// <summary>
        /// Picks a rendering by length: 16 bytes as a GUID, 28 bytes as a SID (the size of a SID
        /// with five sub-authorities), and any other length as decimal bytes. A null array gives an
        /// empty string.
        /// </summary>
        private static string GetOctetStringAsString(byte[] byteArray)
        {
            string retStr = string.Empty;

            if (byteArray != null)
            {
                if (byteArray.Length == 16)
                    retStr = new Guid(byteArray).ToString();
                else
                    if (byteArray.Length == 28)
                        retStr = (new System.Security.Principal.SecurityIdentifier(byteArray, 0)).ToString();
                    else
                        retStr = GetStringFromByteArray(byteArray);
            }
            return retStr;
        }

        /// <summary>
        /// Example: bytes 1, 2 and 255 become 1,2,255. An empty array gives an empty string.
        /// </summary>
        private static string GetStringFromByteArray(byte[] byteArray)
        {
            string retStr = string.Empty;

            List<string> octetStrings = new List<string>();
            foreach (byte octet in byteArray)
                octetStrings.Add(octet.ToString());

            retStr = String.Join(",", octetStrings.ToArray());

            return retStr;
        }

        /// <summary>
        /// Only an object array is expanded. Each item is rendered by GetOctetStringAsString and
        /// the results are joined with semicolons; items that are not byte arrays become empty
        /// entries. Any other input gives an empty string.
        /// </summary>
        private static string GetMultyOctetStringAsString(object inputObject)
        {
            string retStr = string.Empty;
            object[] byteArrays = inputObject as object[];
            List<string> octetStringsArray = new List<string>();

            if (byteArrays != null)
            {
                foreach (object item in byteArrays)
                {
                    byte[] byteArray = item as byte[];
                    octetStringsArray.Add(GetOctetStringAsString(byteArray));
                }

                retStr = String.Join(";", octetStringsArray.ToArray());
            }
            return retStr;
        }

        /// <summary>
        /// Each byte array becomes SID text and the results are joined with semicolons; null items
        /// become empty entries. Input that is not an object array gives an empty string.
        /// </summary>
        private static string GetMultiSidAsString(object inputObject)
        {
            string retStr = string.Empty;
            object[] byteArrays = inputObject as object[];
            List<string> octetStringsArray = new List<string>();

            if (byteArrays != null)
            {
                foreach (object item in byteArrays)
                {
                    byte[] byteArray = item as byte[];
                    octetStringsArray.Add(GetSidAsString(byteArray));
                }

                retStr = String.Join(";", octetStringsArray.ToArray());
            }
            return retStr;
        }
        private static string GetSidAsString(byte[] byteArray)
        {
            string retStr = string.Empty;

            if (byteArray != null)
            {
                 retStr = (new System.Security.Principal.SecurityIdentifier(byteArray, 0)).ToString();
            }
            return retStr;
        }
        
        /// <summary>
        /// Binds to the object at the LDAP path built from the DN and reads grouptype through its
        /// string form. Only the three exact values listed count as security groups. Each is
        /// -2147483648, the top bit, plus 2, 4 or 8, so any other value, or a missing grouptype,
        /// returns false.
        /// </summary>
        public static bool IsSecurityGroup(string distinguishedName)
        {
            Tracer.LogEntrace(distinguishedName);
            bool returnValue = false;
            DirectoryEntry entry = new DirectoryEntry(ActiveDirectoryUtility.GetLDAPPathFromDN(distinguishedName));
            if (entry.Properties.Contains("grouptype"))
            {
                int groupFlags = int.Parse(entry.Properties["grouptype"][0].ToString());
                //Is Group Security group?
                if (groupFlags == -2147483646 || groupFlags == -2147483644 || groupFlags == -2147483640) returnValue = true;
            }
            Tracer.LogExit(returnValue);

            return returnValue;
        }

        /// <summary>
        /// Adds each group in the object's memberOf to memberships, keyed by the group's GUID
        /// string with its DN as the value. The object is bound by a GUID path. DNs already among
        /// the values are skipped, so only new groups are added to a dictionary that is already
        /// partly filled. Each added group costs one extra bind to read its objectguid.
        /// </summary>
        public static void GetDirectMemberships(string objectGuid, Dictionary<string, string> memberships)
        {
            Tracer.LogEntrace(objectGuid);
            DirectoryEntry entry = new DirectoryEntry("LDAP://<GUID=" + objectGuid + ">");
            PropertyValueCollection pvc = entry.Properties["memberof"];
            IEnumerator em = pvc.GetEnumerator();
            while (em.MoveNext())
            {
                // Values.ToList is rebuilt on every pass, so the check also sees groups added
                // earlier in this same loop.
                if (em.Current != null && !memberships.Values.ToList().Contains(em.Current.ToString()))
                {
                    DirectoryEntry entry1 = new DirectoryEntry(ActiveDirectoryUtility.GetLDAPPathFromDN(em.Current.ToString()));
                    byte[] objectArray = entry1.Properties["objectguid"][0] as byte[];
                    string GUID1 = new Guid(objectArray).ToString();
                    memberships.Add(GUID1, em.Current.ToString());
                }
            }
            Tracer.LogExit(memberships.Count);
        }
        /// <summary>
        /// Depth-first form of GetDirectMemberships: after adding a group, it recurses into that
        /// group's own memberOf using the same dictionary. A DN already among the values is never
        /// visited again, so circular nesting ends instead of recursing forever, and each group
        /// appears once.
        /// </summary>
        public static void GetNestedMemberships(string objectGuid, Dictionary<string, string> memberships)
        {
            Tracer.LogEntrace(objectGuid);
            DirectoryEntry entry = new DirectoryEntry("LDAP://<GUID=" + objectGuid + ">");
            PropertyValueCollection pvc = entry.Properties["memberof"];
            IEnumerator em = pvc.GetEnumerator();
            while (em.MoveNext())
            {
                if (em.Current != null && !memberships.Values.ToList().Contains(em.Current.ToString()))
                {
                    DirectoryEntry entry1 = new DirectoryEntry(ActiveDirectoryUtility.GetLDAPPathFromDN(em.Current.ToString()));
                    byte[] objectArray = entry1.Properties["objectguid"][0] as byte[];
                    string GUID1 = new Guid(objectArray).ToString();
                    memberships.Add(GUID1, em.Current.ToString());
                    // The new GUID is passed down, so the next level binds that group by GUID and
                    // reads its memberOf.
                    GetNestedMemberships(GUID1, memberships);
                }
            }
            Tracer.LogExit(memberships.Count);
        }

        /// <summary>
        /// Finds the user by sAMAccountName in the named domain and returns every group reached
        /// through memberOf, nested ones included, as a map from GUID string to DN. The primary
        /// group is added first, because memberOf does not list it. The searcher, user entry, root
        /// entry and domain are disposed before returning.
        /// </summary>
        public static Dictionary<string, string> GetAllMemberShipForUser(string userName, string domainName)
        {
            Tracer.LogEntrace(userName, domainName);
            Dictionary<string, string> memberships = new Dictionary<string, string>();
            //connect to the domain
            System.DirectoryServices.ActiveDirectory.Domain domain = System.DirectoryServices.ActiveDirectory.Domain.GetDomain(new System.DirectoryServices.ActiveDirectory.DirectoryContext(System.DirectoryServices.ActiveDirectory.DirectoryContextType.Domain, domainName));
            DirectoryEntry de1 = domain.GetDirectoryEntry();
            //build the searcher
            DirectorySearcher src = new DirectorySearcher(de1, "(sAMAccountName=" + EscapeLdapFilterValue(userName) + ")", new[] { "objectguid" });
            SearchResult result = src.FindOne();
            DirectoryEntry re = result.GetDirectoryEntry();
            //get the primary group
            var r = GetPrimaryGroup(re, de1);
            // Adding the primary group before the walk puts its DN among the values, so the
            // traversal will not add it a second time.
            memberships.Add(r.Key, r.Value);
            byte[] array = re.Properties["objectguid"][0] as byte[];
            GetNestedMemberships(new Guid(array).ToString(), memberships);
            src.Dispose();
            re.Dispose();
            de1.Dispose();
            domain.Dispose();
            Tracer.LogExit(memberships.Count());
            return memberships;
        }

        /// <summary>
        /// Same steps as GetAllMemberShipForUser, except that only the user's own memberOf groups
        /// are added, not the groups above them.
        /// </summary>
        public static Dictionary<string, string> GetAllDirectMemberShipForUser(string userName, string domainName)
        {
            Tracer.LogEntrace(userName, domainName);
            Dictionary<string, string> memberships = new Dictionary<string, string>();
            //connect to the domain
            System.DirectoryServices.ActiveDirectory.Domain domain = System.DirectoryServices.ActiveDirectory.Domain.GetDomain(new System.DirectoryServices.ActiveDirectory.DirectoryContext(System.DirectoryServices.ActiveDirectory.DirectoryContextType.Domain, domainName));
            DirectoryEntry de1 = domain.GetDirectoryEntry();
            //build the searcher
            DirectorySearcher src = new DirectorySearcher(de1, "(sAMAccountName=" + EscapeLdapFilterValue(userName) + ")", new[] { "objectguid" });
            SearchResult result = src.FindOne();
            DirectoryEntry re = result.GetDirectoryEntry();
            //get the primary group
            var r = GetPrimaryGroup(re, de1);
            memberships.Add(r.Key, r.Value);
            byte[] array = re.Properties["objectguid"][0] as byte[];
            GetDirectMemberships(new Guid(array).ToString(), memberships);
            src.Dispose();
            re.Dispose();
            de1.Dispose();
            domain.Dispose();
            Tracer.LogExit(memberships.Count());
            return memberships;
        }

        /// <summary>
        /// Replaces each character that has meaning in an LDAP filter value with a backslash and
        /// two hex digits, one character at a time, so a backslash written here is never escaped
        /// again. Example: a*b(c) becomes a\2ab\28c\29. Null is returned unchanged.
        /// </summary>
        private static string EscapeLdapFilterValue(string value)
        {
            if (value == null) return value;
            StringBuilder escaped = new StringBuilder();
            foreach (char ch in value)
            {
                switch (ch)
                {
                    case '\\': escaped.Append(@"\5c"); break;
                    case '*': escaped.Append(@"\2a"); break;
                    case '(': escaped.Append(@"\28"); break;
                    case ')': escaped.Append(@"\29"); break;
                    case '\0': escaped.Append(@"\00"); break;
                    default: escaped.Append(ch); break;
                }
            }
            return escaped.ToString();
        }

        /// <summary>
        /// Finds the user's primary group by building that group's SID. The domain part is the
        /// user's objectSid without its last four bytes, and the last four bytes are primaryGroupID
        /// written little-endian. Each byte is written as \XX so the filter matches the binary
        /// objectSid exactly. Returns the group's GUID string and distinguishedName, in the same
        /// key and value form as the membership dictionaries.
        /// </summary>
        private static KeyValuePair<string, string> GetPrimaryGroup(DirectoryEntry aEntry, DirectoryEntry aDomainEntry)
        {
            int rid = (int)aEntry.Properties["primaryGroupID"].Value;
            byte[] sidBytes = (byte[])aEntry.Properties["objectSid"].Value;
            StringBuilder builder = new StringBuilder();
            // The final four bytes of the user's SID are the user's own relative identifier; they
            // are dropped here and replaced below by the group's.
            for (uint i = 0; i < sidBytes.Length - 4; i++)
                builder.AppendFormat(@"\{0:X2}", sidBytes[i]);
            // Low byte first. Example: primaryGroupID 513, which is 0x201, gives \01\02\00\00.
            for (uint i = 0; i < 4; i++)
            {
                builder.AppendFormat(@"\{0:X2}", rid & 255);
                rid = rid >> 8;
            }
            DirectorySearcher groupSearcher = new DirectorySearcher();
            // Adding search root isn't really required, but is more efficient, since we already have it
            if (aDomainEntry != null)
                groupSearcher.SearchRoot = aDomainEntry;
            groupSearcher.Filter = "(objectSid=" + builder.ToString() + ")";
            groupSearcher.PropertiesToLoad.Add("distinguishedName");
            SearchResult result = groupSearcher.FindOne();

            string commonName = result.Properties["distinguishedName"][0].ToString();
            // DirectoryEntry.Guid is formatted with the same Guid.ToString used for the other
            // keys, so this key matches the form produced in GetNestedMemberships.
            string guid = result.GetDirectoryEntry().Guid.ToString();
            KeyValuePair<string, string> res = new KeyValuePair<string, string>(guid, commonName);
            return res;
        }
        /// <summary>
        /// Only the DNs are kept, in the dictionary's enumeration order.
        /// </summary>
        public static List<String> GetDirectMemberShipsDN(string userName, string domainName)
        {
            return GetAllDirectMemberShipForUser(userName, domainName).Values.ToList();
        }

        public static List<String> GetMemberShipsDN(string userName, string domainName)
        {
            return GetAllMemberShipForUser(userName, domainName).Values.ToList();
        }

        /// <summary>
        /// GUID strings of the same groups whose DNs GetMemberShipsDN returns.
        /// </summary>
        public static List<String> GetMemberShipsGuid(string userName, string domainName)
        {
            return GetAllMemberShipForUser(userName, domainName).Keys.ToList();
        }

        /// <summary>
        /// For the six named time attributes, returns a local DateTime, or the text Not set when
        /// the combined value is 0 or the object is null. For any other attribute, returns the
        /// combined Int64. The return type is object, so callers can call ToString on either form.
        /// </summary>
        public static object ComObjectToDisplayFormat(string attributeName, object attributeVal)
        {
            object retObject = null;
            if (attributeName.Equals("accountExpires", StringComparison.InvariantCultureIgnoreCase) ||
                attributeName.Equals("badPasswordTime", StringComparison.InvariantCultureIgnoreCase) ||
                attributeName.Equals("lastLogon", StringComparison.InvariantCultureIgnoreCase) ||
                attributeName.Equals("lastLogoff", StringComparison.InvariantCultureIgnoreCase) ||
                attributeName.Equals("lastLogonTimestamp", StringComparison.InvariantCultureIgnoreCase) ||
                attributeName.Equals("pwdLastSet", StringComparison.InvariantCultureIgnoreCase))
            {
                DateTime? dateTime = GetDateTimeForComObject(attributeVal);
                if (dateTime.HasValue)
                    retObject = dateTime.Value.ToLocalTime();
                else
                    retObject = "Not set";
            }
            else
                retObject = GetIntegerForComObject(attributeVal);
            return retObject;
        }

    }
}
