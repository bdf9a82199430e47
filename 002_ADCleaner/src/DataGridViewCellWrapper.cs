/*
 * Builds, on first request, the display text for one attribute of one directory object, read from
 * either a DirectoryEntry or a SearchResult. The constructor only stores the source, the attribute
 * description and a wrapper object. The first ToString call picks a reader by the source's exact
 * runtime type and caches the text it returns. Both readers check cases in the same order:
 * custom-defined attributes are read by reflection from the wrapper object, memberof and
 * directreports go through the DN-list helpers, and any other schema attribute is converted by
 * DirectoryEntryUtility. Only the DirectoryEntry path reads accountExpirationDate through the
 * native ADSI user object.
 */
namespace ADCleaner
{
	using ElreVan.DirectoryServices;
	using ElreVan.Utilities;
	using System;
	using System.Collections.Generic;
	using System.DirectoryServices;
	using System.Reflection;
	using System.Runtime.CompilerServices;

	public class DataGridViewCellWrapper
    {
        private string attributeName = string.Empty;

        /// <summary>
        /// Cached cell text, where null means not yet computed. Once a reader returns, even an
        /// empty string, ToString never reads the directory again for this cell.
        /// </summary>
        private string attributeValue;

        /// <summary>
        /// Held as object, but ToString reads only when its exact type is DirectoryEntry or
        /// SearchResult; any other type leaves the text null.
        /// </summary>
        private object searchResultOrDirEntry;

        private AttributeInformation attributeInfo;

        /// <summary>
        /// Target of the reflection call for custom-defined attributes. It must be non-null, or
        /// ToString skips reading entirely and returns null.
        /// </summary>
        private object wrapperObject;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataGridViewCellWrapper(object searchResultOrDirEntry, AttributeInformation attributeInfo, object wrapperObject)
        {
            Tracer.LogEntrace();
            this.searchResultOrDirEntry = searchResultOrDirEntry;
            this.attributeInfo = attributeInfo;
            this.wrapperObject = wrapperObject;
            Tracer.LogExit();
        }

		/// <summary>
		/// ToString method returns the wrapper attribute value
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            Tracer.LogEntrace();
            // Reading happens only while nothing is cached and both the source and the wrapper are
            // set. Otherwise the current cached value, possibly null, is returned as is.
            if (this.attributeValue == null && this.searchResultOrDirEntry != null && this.wrapperObject != null)
            {
                // GetType().Equals compares exact types, so a subclass of either type matches
                // neither branch.
                if (this.searchResultOrDirEntry.GetType().Equals(typeof(DirectoryEntry)))
                {
                    DirectoryEntry de = this.searchResultOrDirEntry as DirectoryEntry;
                    this.attributeValue = ReadDataByDirectoryEntry(de);
                }
                else if (this.searchResultOrDirEntry.GetType().Equals(typeof(SearchResult)))
                {
                    SearchResult sr = this.searchResultOrDirEntry as SearchResult;
                    this.attributeValue = ReadDataBySearchResult(sr);
                }
            }
            Tracer.LogExit(this.attributeValue);
            return this.attributeValue;
        }

        /// <summary>
        ///  Method returns lastlogon time
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetLastLogonValue(object lastLogon)
        {
            Tracer.LogEntrace();
            string value = string.Empty;
            if (lastLogon != null)
            {
                // Text of the zero Integer8 timestamp after conversion to local time. A property
                // whose string form equals it is shown as "No last logon", the same as a null
                // property.
                var initialLastLogon = DirectoryEntryUtility.GetLocalTime(DirectoryEntryUtility.GetDateTimeFromInterger8(Convert.ToInt64(0))).ToString();
                if (initialLastLogon.Equals(lastLogon.ToString()))
                {
                	value = "No last logon";
                }
                else
                {
                	value = lastLogon.ToString();
                }
            }
            else
            {
            	value = "No last logon";
            }
            Tracer.LogExit(value);
            return value;
        }

        /// <summary>
        /// Method read value of the attribute from searchResult
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string ReadDataBySearchResult(SearchResult searchResult)
        {
            string value;
			
            Tracer.LogEntrace(searchResult.Path);
            value = string.Empty;
            // Custom-defined attributes bypass Properties. InvokeMember with GetProperty reads the
            // public property named PropertyName from the wrapper object.
            if (this.attributeInfo.IsCustomdefined)
            {
                var propertyValue = this.wrapperObject.GetType().InvokeMember(this.attributeInfo.PropertyName, BindingFlags.GetProperty, null, this.wrapperObject, null);
                // A property named LastLogon, matched in any case, goes to GetLastLogonValue even
                // when null, so it never shows as empty.
                if (this.attributeInfo.PropertyName.Equals("LastLogon", StringComparison.InvariantCultureIgnoreCase))
                {
                	value = GetLastLogonValue(propertyValue);
                }
                else if (propertyValue != null)
                {
                	value = propertyValue.ToString();
                }
            }
            else if (this.attributeInfo.SchemaAttribute.Equals("memberof", StringComparison.InvariantCultureIgnoreCase) || this.attributeInfo.SchemaAttribute.Equals("directreports", StringComparison.InvariantCultureIgnoreCase))
            {
                if (searchResult.Properties.Contains(this.attributeInfo.SchemaAttribute))
                {
                	value = GetNameFromMultiDNAttribute(searchResult, this.attributeInfo.SchemaAttribute);
                }
            }
            else if (searchResult.Properties.Contains(this.attributeInfo.SchemaAttribute))
            {
            	// Unlike the DirectoryEntry path, this passes the whole
            	// ResultPropertyValueCollection rather than a single Value.
            	value = DirectoryEntryUtility.GetActiveDirectoryValueAsString(this.attributeInfo.SchemaAttribute, searchResult.Properties[this.attributeInfo.SchemaAttribute]);
            }
            Tracer.LogExit(value);
            return value;
        }

	

		/// <summary>
		/// Method read value of the attribute from directoryEntry
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private string ReadDataByDirectoryEntry(DirectoryEntry directoryEntry)
        {
            string value;
			
            Tracer.LogEntrace(directoryEntry.Name);
            value = string.Empty;
            if (this.attributeInfo.IsCustomdefined)
            {
                var propertyValue = this.wrapperObject.GetType().InvokeMember(this.attributeInfo.PropertyName, BindingFlags.GetProperty, null, this.wrapperObject, null);
                if (this.attributeInfo.PropertyName.Equals("LastLogon", StringComparison.InvariantCultureIgnoreCase))
                {
					value = GetLastLogonValue(propertyValue);
				}
				else if (propertyValue != null)
                {
					value = propertyValue.ToString();
				}
            }
            else if (this.attributeInfo.SchemaAttribute.Equals("accountExpirationDate", StringComparison.InvariantCultureIgnoreCase))
            {
				// The expiration date comes from the ADSI IADsUser interface rather than from
				// Properties. This branch is checked before the memberof test, and SearchResult
				// sources have no equivalent branch.
				var userNativeObject = (ActiveDs.IADsUser)directoryEntry.NativeObject;
                value = userNativeObject.AccountExpirationDate.ToString();
            }
            else if (this.attributeInfo.SchemaAttribute.Equals("memberof", StringComparison.InvariantCultureIgnoreCase) || this.attributeInfo.SchemaAttribute.Equals("directreports" , StringComparison.InvariantCultureIgnoreCase))
            {
                if (directoryEntry.Properties.Contains(this.attributeInfo.SchemaAttribute))
                {
                	value = GetNameFromMultiDNAttribute(directoryEntry, this.attributeInfo.SchemaAttribute);
                }
            }
            else if (directoryEntry.Properties.Contains(this.attributeInfo.SchemaAttribute))
            {
            	value = DirectoryEntryUtility.GetActiveDirectoryValueAsString(this.attributeInfo.SchemaAttribute, directoryEntry.Properties[this.attributeInfo.SchemaAttribute].Value);
            }
            Tracer.LogExit(value);
            return value;
        }

        /// <summary>
        /// Method returns new line seperated file names from multivalued DN attributes
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetNameFromMultiDNAttribute(object searchResultOrDir, string propertyName)
        {
            string value;
            Tracer.LogEntrace(propertyName);
            value = string.Empty;
            // Takes either source type as object and collects the multi-valued property into a
            // list before it is converted to names.
            List<string> multiDNAttribute = DirectoryEntryUtility.GetMultiString(searchResultOrDir, propertyName);
            value = DirectoryEntryUtility.GetNamesFromDNList(multiDNAttribute);
            Tracer.LogExit(value);
            return value;
        }
    }
}
