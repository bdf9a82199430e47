/*
 * Turns a result object into rows for a WinForms grid and reads single directory attributes on
 * demand. The result object is reached only by reflection. Its TotalCountWithAlert property gives
 * the row count, and the indexed SortableList property gives each row's wrapper.
 * GetDataGridColumns builds the grid's columns. ConvertSortableListForUI builds one dictionary per
 * row, keyed by attribute name. ProcessTokenAttributes fetches one attribute's current value for a
 * SearchResult or a DirectoryEntry.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.Reflection;
using System.Windows.Forms;

using ElreVan.DirectoryServices;
using ElreVan.Utilities;

#endregion

namespace ADCleaner
{
    public class ReportDataProcesser
    {
        #region Public Method 

        /// <summary>
        /// Reads the count once, then fetches SortableList[i] for i from 0 to count minus 1. A
        /// count of zero gives an empty list. If data has no such properties, InvokeMember throws.
        /// </summary>
        public static List<object> GetListOfWrapper(object data)
        {
            Tracer.LogEntrace();

            List<object> returnListOfwrapper = new List<object>();

            // The property must return a boxed int, or the cast throws InvalidCastException.
            int countNumOfResult = (int)data.GetType().InvokeMember
                (
                "TotalCountWithAlert",
                 BindingFlags.GetProperty,
                 null, data, null
                );

            for (int i = 0; i < countNumOfResult; i++)
            {
                returnListOfwrapper.Add(data.GetType().InvokeMember
                    (
                    "SortableList",
                     BindingFlags.GetProperty,
                     null, data, new object[] { i }
                    ));
            }

            Tracer.LogExit(returnListOfwrapper.Count);
            return returnListOfwrapper;
        }

        /// <summary>
        /// Columns come out in this order: the checkbox, the hidden column, then one read-only text
        /// column per entry in userColumns, in list order. For example, three attributes give five
        /// columns.
        /// </summary>
        public static DataGridViewColumn[] GetDataGridColumns(List<string> userColumns)
        {
            Tracer.LogEntrace(userColumns.Count);

            List<DataGridViewColumn> dgvColumns = new List<DataGridViewColumn>();

            //Create Checkbox Column By Default
            DataGridViewCheckBoxColumn checkBoxColumn = new DataGridViewCheckBoxColumn();
            // The frozen columns must stay first. The checkbox is index 0, the hidden
            // column holding each row's wrapper is index 1, and user attributes start at index 2.
            checkBoxColumn.Frozen = true;
            checkBoxColumn.HeaderText = "";
            checkBoxColumn.Name = "SelectObject";
            checkBoxColumn.Width = 25;
            checkBoxColumn.Resizable = DataGridViewTriState.False;
            dgvColumns.Add(checkBoxColumn);

            //Create DistinguishedName Column By Default
            DataGridViewCheckBoxColumn DNHiddenColumn = new DataGridViewCheckBoxColumn();
            DNHiddenColumn.Frozen = true;
            DNHiddenColumn.HeaderText = "distinguishedName";
            DNHiddenColumn.Name = "Wrapper";
            DNHiddenColumn.ReadOnly = true;
            // .NET clamps a width under MinimumWidth to it; Mono throws, so the minimum is set as is.
            DNHiddenColumn.Width = DNHiddenColumn.MinimumWidth;
            DNHiddenColumn.Visible = false;
            dgvColumns.Add(DNHiddenColumn);

            //Create Columns as user config
            foreach (string attribute in userColumns)
            {
                DataGridViewTextBoxColumn textBoxColumn = new DataGridViewTextBoxColumn
                {
                    HeaderText = attribute,
                    Name = attribute,
                    ReadOnly = true
                };

                dgvColumns.Add(textBoxColumn);
            }

            Tracer.LogExit(dgvColumns.Count);
            return dgvColumns.ToArray();
        }

        /// <summary>
        /// Each row gets one cell per entry in attrWithInfo, keyed the same way. Since the keys
        /// come from a dictionary, Add never meets a duplicate within a row. For example, 10
        /// results and 4 attributes give 10 dictionaries of 4 cells each.
        /// </summary>
        public static List<Dictionary<string, DataGridViewCellWrapper>> ConvertSortableListForUI(object data, Dictionary<string, AttributeInformation> attrWithInfo)
        {
            Tracer.LogEntrace(attrWithInfo.Count);

            List<Dictionary<string, DataGridViewCellWrapper>> returnedResult = new List<Dictionary<string, DataGridViewCellWrapper>>();

            int countNumOfResult = (int)data.GetType().InvokeMember
                (
                "TotalCountWithAlert",
                 BindingFlags.GetProperty,
                 null, data, null
                );

            for (int i = 0; i < countNumOfResult; i++)
            {
                var wrapperObj = data.GetType().InvokeMember
                    (
                    "SortableList",
                     BindingFlags.GetProperty,
                     null, data, new object[] { i }
                    );

                // Each item is cast to TopWrapper, so any other item type throws
                // InvalidCastException here.
                var topWrapper = (TopWrapper)wrapperObj;
                object searchResult = topWrapper.searchResult;

                Dictionary<string, DataGridViewCellWrapper> userData = new Dictionary<string, DataGridViewCellWrapper>();

                //Dynamic Columns
                foreach (var attrInfo in attrWithInfo)
                {
                    // Each cell gets the row's search result, the attribute's information, and the
                    // whole wrapper, so it can reach the row's object later.
                    var cellWrapper = new DataGridViewCellWrapper(searchResult, attrInfo.Value, wrapperObj);
                    userData.Add(attrInfo.Key, cellWrapper);
                }

                returnedResult.Add(userData);
            }

            Tracer.LogExit(returnedResult.Count);
            return returnedResult;
        }

        /// <summary>
        /// Type matching uses exact GetType equality, so subclasses of either type fall through.
        /// Any other type returns an empty string, and a null argument throws at GetType.
        /// </summary>
        public static string ProcessTokenAttributes(string attribute, object searchResultOrDire)
        {
            Tracer.LogEntrace(attribute, searchResultOrDire);

            string userAttributeValue = string.Empty;

            if (searchResultOrDire.GetType().Equals(typeof(SearchResult)))
            {
                SearchResult searchResult = (searchResultOrDire as SearchResult);
                string objectPath = searchResult.Path;
                // A new entry is bound to the result's path, so the attribute is read live from
                // the directory rather than taken from the search result's own properties.
                DirectoryEntry directoryEntry = new DirectoryEntry(objectPath);
                // Refreshing with just this name loads only that attribute into the property cache
                // before Properties is read.
                directoryEntry.RefreshCache(new string[] { attribute });
                userAttributeValue = DirectoryEntryUtility.GetActiveDirectoryValueAsString(attribute, directoryEntry.Properties[attribute].Value);
            }
            else if (searchResultOrDire.GetType().Equals(typeof(DirectoryEntry)))
            {
                DirectoryEntry directoryEntry = (searchResultOrDire as DirectoryEntry);
                // The caller's own entry is refreshed in place, so its property cache changes for
                // the caller too.
                directoryEntry.RefreshCache(new string[] { attribute });
                userAttributeValue = DirectoryEntryUtility.GetActiveDirectoryValueAsString(attribute, directoryEntry.Properties[attribute].Value);
            }
            Tracer.LogExit(userAttributeValue);
            return userAttributeValue;
        }

      
        #endregion
    }
}
